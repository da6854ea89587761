/*
 * Opens a lesson page. It fetches the lesson rows and sorts them by the number after the first
 * underscore in uniqid. For each row it then downloads an image and an audio clip named by uniqid,
 * reporting progress to the loading screen. It picks the plain or the with-help page prefab from
 * isWithHelp and passes in the lesson id and its own LessonButton. InitPage is called with sound
 * playback on only for the plain page.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

public class LessonListing : BaseListingScript
{
    public string id = "";

    public bool isWithHelp = false;

    public List<KonuAnlatimData> konuAnlatimData;

    public override async Task DeserializeJson()
    {
        await base.DeserializeJson();
        
        konuAnlatimData = JsonHelper.FromJson<KonuAnlatimData>(fixJson(jsonData)).ToList();
    
        // Rows whose uniqid lacks an underscore or a numeric suffix get -1 and sort first; OrderBy
        // is stable, so ties keep the server's order.
        konuAnlatimData = konuAnlatimData.OrderBy(x => GetIndexFromUniqID(x.uniqid)).ToList();
    }

    public async Task OnLessonButtonClicked()
    {
        VolumeOnOff.instance.StopSound();

        // Fetch JSON data
        await DeserializeJson();

        // Instantiate the second page
        AbstractBaseLessonPage page;
        
        if(!isWithHelp)
        {
            page = Instantiate(Prefabs.Instance.subjectPagePrefab, Prefabs.Instance.canvas).GetComponent<AbstractBaseLessonPage>();
        }
        else
        {
            page = Instantiate(Prefabs.Instance.subjectPageWithHelpPrefab, Prefabs.Instance.canvas).GetComponent<AbstractBaseLessonPage>();
        }

        page.gameObject.SetActive(false);
        LoadingManager.Instance.OpenLoadingPage();
        page.gameObject.SetActive(true); 
            
        List<LessonImage> lessonDataList = new List<LessonImage>();

        // Adjust the second page's content
        for (int i = 0; i < konuAnlatimData.Count; i++)
        {
            KonuAnlatimData item = konuAnlatimData[i];

            LessonImage lessonData = new LessonImage();

            // index is 1-based and follows the sorted order; the row's title fills both
            // questionText and title.
            lessonData.index = i + 1;
            lessonData.questionText = item.title;
            lessonData.title = item.title;
           
            lessonData.sprite = await GetSpriteFromServer(item.uniqid);
            lessonData.soundClip = await GetAudioClipFromServer(item.uniqid);
           
            lessonDataList.Add(lessonData);

           LoadingManager.Instance.FillImage(i+1, this.konuAnlatimData.Count);
        }

        page.SetLessonID(id);
        page.lessonButton = GetComponent<LessonButton>();
        page.InitPage(lessonDataList, !isWithHelp);
    }

    private int GetIndexFromUniqID(string uniqid)
    {
        // İlk underscore'dan sonraki kısmı al
        int underscoreIndex = uniqid.IndexOf('_');
        // "a1_12" gives 12, while "a1_x" or "a1" gives -1; a suffix such as "3_4" fails to parse
        // and also gives -1.
        if (underscoreIndex != -1 && int.TryParse(uniqid.Substring(underscoreIndex + 1), out int index))
        {
            return index;
        }
        return -1; // Eğer dönüşüm başarısız olursa -1 döndür
    }
}
