/*
 * Loads a game's questions and opens its page. It fetches the question rows and picks the drag
 * page prefab when gameType is "drag", the multiple-choice prefab otherwise. It then downloads
 * each question's game image in order while updating the loading bar, and finally passes the built
 * Question list to InitPage.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

public class GameListing : BaseListingScript
{   
    public string gameId = "";
    public string gameType = "";

    private List<QuestionData> questionData;

    public override async Task DeserializeJson()
    {
        await base.DeserializeJson();
        questionData = JsonHelper.FromJson<QuestionData>(fixJson(jsonData)).ToList();
    }

    public async Task OnGameButtonClicked()
    {
        VolumeOnOff.instance.StopSound();

        // Fetch JSON data
        await DeserializeJson();

        // Instantiate the second page
        AbstractBaseGamePage page;

        if(gameType == "drag")
        {
            page = Instantiate(Prefabs.Instance.dragGamePagePrefab, Prefabs.Instance.canvas).GetComponent<AbstractBaseGamePage>();
        }
        else
        {
            page = Instantiate(Prefabs.Instance.multipleChoiceGamePagePrefab, Prefabs.Instance.canvas).GetComponent<AbstractBaseGamePage>();
        }

        // The page is created before the loading screen opens and then activated again; images are
        // then fetched one at a time, each awaited before the next.
        page.gameObject.SetActive(false);
        LoadingManager.Instance.OpenLoadingPage();
        page.gameObject.SetActive(true); 
            
        List<Question> questionDataList = new List<Question>();

        // Adjust the second page's content
        for (int i = 0; i < this.questionData.Count; i++)
        {
            QuestionData item = this.questionData[i];

            Question question = new Question();

            question.correctAnswer = item.correct_answer;
            question.questionSprite = await GetSpriteFromServer(item.imageid, true);
           
            questionDataList.Add(question);

           // Progress counts finished downloads: with 4 questions it reports 1/4 through 4/4.
           LoadingManager.Instance.FillImage(i+1, this.questionData.Count);
        }

        page.InitPage(questionDataList);
    }
}
