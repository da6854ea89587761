/*
 * Holds one row with id, playlist_id, title, date and status; JsonUtility fills each field from
 * the JSON key of the same name.
 */
using System;

[Serializable]
public class ContentData
{
    public string id;
    public string playlist_id;
    public string title;
    public string date;
    public string status;
}
