/*
 * Holds the logged-in user's id and the playlist ids of units they have completed, shared through
 * the static Instance. LoadCompletedInfo asks DatabaseManager for completed_units rows that match
 * the escaped id and replaces the list, and IsUnitCompleted looks an id up in it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

public class UserDataManager : MonoBehaviour
{
    public static UserDataManager Instance;

    private string userID;
    private List<string> completedUnits = new List<string>();

    private void Awake()
    {
        Instance = this;
    }

    public void SetUserID(string id)
    {
        userID = id;
    }

    public string GetUserID()
    {
        return userID;
    }

    // Asks the site for the units whose lessons the user has all completed.
    public async Task LoadCompletedInfo()
    {
        string jsonData = await DatabaseManager.Instance.GetDataFromSite("completed_units", "playlist_id", $"user_id = '{DegreeListing.EscapeSqlValue(userID)}'");

        if (jsonData == null)
        {
            return;
        }

        // The reply is a bare JSON array, so it is wrapped as {"Items": ...} for JsonHelper; a
        // null reply above keeps the old list.
        completedUnits = JsonHelper.FromJson<ContentData>("{\"Items\":" + jsonData + "}").Select(x => x.playlist_id).ToList();
    }

    public bool IsUnitCompleted(string playlistId)
    {
        return completedUnits.Contains(playlistId);
    }
}
