/*
 * Turns a degree's playlists into a unit page. On click it fetches the playlist rows, sorts them
 * by date, creates a UnitPage and adds one UnitButton per playlist. Each button gets its own
 * UnitListing, set up to query that playlist's active content rows and game rows. The new page
 * then slides to the middle and is registered with MovementManager, and the degree list moves out
 * through the exit point. useSecondTables is passed down and switches both queries to the
 * alternate tables.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Unity.VisualScripting;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class DegreeListing : BaseListingScript
{
    private List<PlaylistData> playlistData;

    public Transform degreeParent;

    public override async Task DeserializeJson()
    {
        await base.DeserializeJson();

        playlistData = JsonHelper.FromJson<PlaylistData>(fixJson(jsonData)).ToList();
        // date is a string, so rows are compared as text; the result is chronological only when
        // the dates use a sortable form such as year-month-day.
        playlistData = playlistData.OrderBy(x => x.date).ToList();
    }

    public async Task OnDegreeButtonClicked()
    {
        MovementManager.Instance.DisableButtonsTemporarily(1f);

        await DeserializeJson();

        var page = Instantiate(Prefabs.Instance.unitPagePrefab, Prefabs.Instance.canvas).GetComponent<UnitPage>();

        for (int i = 0; i < playlistData.Count; i++)
        {
            var data = playlistData[i];

            // Picks the background whose name equals bgImageTitle and stores it as the current
            // one, which is read again after the loop for the page's title image.
            var backgroundData = Prefabs.Instance.backgroundDataList.Where(x => x.name == bgImageTitle).FirstOrDefault();
            Prefabs.Instance.currentBackgroundData = backgroundData;

            var unit = Instantiate(Prefabs.Instance.unitButtonPrefab, page.contentTransform).GetComponent<UnitButton>();
            // Each unit button gets a new UnitListing with this playlist's id and both flags, so
            // its own click can load that playlist.
            UnitListing unitListing = unit.AddComponent<UnitListing>();
            unitListing.playlist_id = data.id;

            unitListing.hasTwoContent = hasTwoContent;
            unitListing.useSecondTables = useSecondTables;

            // Units are numbered by their position after sorting, so the third-oldest playlist
            // shows U3.
            unit.SetUnitTextArea($"U{i + 1}");
            unit.SetTitleTextArea(data.title);
            unit.SetTickVisibility(UserDataManager.Instance.IsUnitCompleted(data.id));
            unit.backgroundImage.sprite = backgroundData.unitBG;

            // Reads back the displayed title, so the unit keeps the form trimmed by
            // SetTitleTextArea.
            unitListing.title = unit.titleTextArea.text;


            QueryParameters queryParameters = new QueryParameters();
            queryParameters.tableName = useSecondTables ? "content2" : "content";
            queryParameters.columnNames = "id, playlist_id, title, date, status";
            // EscapeSqlValue doubles single quotes, so an id such as 7'a ends up as '7''a' inside
            // the quoted literal; only rows whose status is active are requested.
            queryParameters.conditions = $"playlist_id = '{EscapeSqlValue(unitListing.playlist_id)}' AND status = 'active'";

            QueryParameters gameQueryParameters = new QueryParameters();
            gameQueryParameters.tableName = useSecondTables ? "gameinfos2" : "gameinfos";
            gameQueryParameters.columnNames = "playlist_id, gameid, game_type, status";
            gameQueryParameters.conditions = $"playlist_id = '{EscapeSqlValue(unitListing.playlist_id)}' AND status = 'active'";

            unitListing.InitListingParameters(queryParameters);
            unitListing.InitGameListingParameters(gameQueryParameters);

        }

        // Uses the background chosen in the last loop pass; with no playlists the loop never runs,
        // and this reads whatever currentBackgroundData already held.
        page.titleImage.sprite = Prefabs.Instance.currentBackgroundData.otherBG;
        page.titleText.SetText(title);

        // Move Page
        page.transform.position = MovementManager.Instance.entryPoint.position;

        MovementManager.Instance.pageList.Add(page);

        MovementManager.Instance.MoveToMidPoint(page.transform);

        MovementManager.Instance.degreeParentTransform = degreeParent;
        // Slot 0 of pageList is overwritten with the BasePage on degreeParent.
        MovementManager.Instance.pageList[0] = this.degreeParent.GetComponent<BasePage>();

        MovementManager.Instance.MoveToExitPoint(MovementManager.Instance.degreeParentTransform);
    }

    /// <summary>
    /// Returns null for null and doubles each single quote, so it's becomes it''s.
    /// </summary>
    public static string EscapeSqlValue(string value)
    {
        return value?.Replace("'", "''");
    }
}
