/*
 * A click fetches the unit's content rows and game rows and clones the LessPage template. It fills
 * the page with one LessonListing button per content row and one GameListing button per game, each
 * carrying its own query. It then slides the page in over the last page of
 * MovementManager.pageList.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

public class UnitListing : BaseListingScript
{
    public string playlist_id = "";

    /// <summary>
    /// Must be set through InitGameListingParameters before the first click, because
    /// DeserializeJson reads it for the game query.
    /// </summary>
    public QueryParameters gameQueryParameters;

    private List<ContentData> contentData;
    private List<GameData> gameData;

    public void InitGameListingParameters(QueryParameters parameters)
    {
        gameQueryParameters = parameters;
    }

    /// <summary>
    /// jsonData, read after the base call, holds the unit's content rows; the game rows are asked
    /// for only afterwards, so the two requests run one after the other.
    /// </summary>
    public override async Task DeserializeJson()
    {
        await base.DeserializeJson();
        contentData = JsonHelper.FromJson<ContentData>(fixJson(jsonData)).ToList();

        string gameJsonData = await DatabaseManager.Instance.GetDataFromSite(gameQueryParameters.tableName, gameQueryParameters.columnNames, gameQueryParameters.conditions);
        gameData = JsonHelper.FromJson<GameData>(fixJson(gameJsonData)).ToList();
    }

    public async Task OnUnitButtonClicked()
    {
        MovementManager movementManager = MovementManager.Instance;

        // For one second the canvas takes no clicks, so a quick second tap cannot start another
        // copy of this page.
        movementManager.DisableButtonsTemporarily(1f);

        await DeserializeJson();

        var page = Instantiate(Prefabs.Instance.lessPagePrefab, Prefabs.Instance.canvas).GetComponent<LessPage>();

        page.titleText.SetText(title);
        page.titleImage.sprite = Prefabs.Instance.currentBackgroundData.otherBG;
        page.unitButton = GetComponent<UnitButton>();
        page.websiteID = playlist_id;

        page.normalContentParent.SetActive(!hasTwoContent);
        page.twoContentParent.SetActive(hasTwoContent);

        // Each content row gives a normal lesson button, plus a with-help one when there are two
        // content lists: three rows give three or six buttons.
        foreach (var content in contentData)
        {
            AddLessonButton(content, page.contentNormal, false);

            if (hasTwoContent)
            {
                AddLessonButton(content, page.contentWithHelp, true);
            }
        }

        foreach (var game in gameData)
        {
            var gameButton = Instantiate(Prefabs.Instance.gameButtonPrefab, page.contentGame).GetComponent<GameButton>();
            gameButton.SetTitleTextArea(game.game_type);

            GameListing gameListing = gameButton.gameObject.AddComponent<GameListing>();
            gameListing.gameId = game.gameid;
            gameListing.gameType = game.game_type;

            QueryParameters queryParameters = new QueryParameters();
            // The same useSecondTables flag picks the questions table, and the game id is escaped
            // before it goes into the condition.
            queryParameters.tableName = useSecondTables ? "gamequestions2" : "gamequestions";
            queryParameters.columnNames = "imageid, correct_answer";
            queryParameters.conditions = $"gameid = '{DegreeListing.EscapeSqlValue(game.gameid)}'";
            gameListing.InitListingParameters(queryParameters);
        }

        // Move Page
        movementManager.MoveToExitPoint(movementManager.pageList[movementManager.pageList.Count - 1].transform);

        // The old top page was read and sent out before this page is added. The new page starts at
        // the entry point and, once added, is the top of the stack as it slides to mid.
        page.transform.position = movementManager.entryPoint.position;
        movementManager.pageList.Add(page);
        movementManager.MoveToMidPoint(page.transform);
    }

    private void AddLessonButton(ContentData content, Transform parent, bool isWithHelp)
    {
        var lessonButton = Instantiate(Prefabs.Instance.lessonButtonPrefab, parent).GetComponent<LessonButton>();
        lessonButton.SetTitleTextArea(content.title);

        LessonListing lessonListing = lessonButton.gameObject.AddComponent<LessonListing>();
        lessonListing.id = content.id;
        lessonListing.isWithHelp = isWithHelp;

        QueryParameters queryParameters = new QueryParameters();
        queryParameters.tableName = useSecondTables ? "konuanlatim2" : "konuanlatim";
        queryParameters.columnNames = "uniqid, id, title";
        queryParameters.conditions = $"id = '{DegreeListing.EscapeSqlValue(content.id)}'";
        lessonListing.InitListingParameters(queryParameters);
    }
}
