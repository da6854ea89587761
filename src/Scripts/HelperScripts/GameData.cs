/*
 * Holds one row of these columns; JsonUtility fills each field from the JSON key of the same name.
 */
using System;

[Serializable]
public class GameData
{
    public string playlist_id;
    public string gameid;
    public string game_type;
    public string status;
    public string audioid;
}
