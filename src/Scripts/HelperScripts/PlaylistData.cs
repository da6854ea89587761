/*
 * Holds one playlist row's id, title and date as strings.
 */
using System;

[Serializable]
public class PlaylistData
{
    public string id;
    public string title;
    public string date;
}
