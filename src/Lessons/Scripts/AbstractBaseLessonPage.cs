/*
 * Base for lesson pages that show LessonImage entries one at a time, each with a sprite, text, an
 * "n/max" counter and an optional sound. InitPage stores the list, sets maxIndex to its count and
 * shows the entry whose index is 1. GetLessonImage finds entries by their index field and records
 * that index as currentImageIndex, which subclasses step through. FinishLesson posts the user and
 * lesson IDs to phpScriptURL and, on success, shows a tick on lessonButton.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using System.Linq;
using UnityEngine.UI;
using TMPro;


/// <summary>
/// index is 1-based and matched by value, not by list position.
/// </summary>
[System.Serializable]
public class LessonImage
{
    public string title;
    public string questionText;
    public int index;
    public AudioClip soundClip;
    public Sprite sprite;
}

public abstract class AbstractBaseLessonPage : MonoBehaviour
{
    [Space(10)]
    public string phpScriptURL = "https://courses.example/components/completeCourse.php";

    [Header("Page Properties")]
    public UnityEngine.UI.Image lessonImage;
    public TextMeshProUGUI imageText;
    public TextMeshProUGUI indexText;

    //1,2,3... Sayılarını Temsil Eder
    public int maxIndex;

    //İleri - Geri Butonları
    public Button nextButton;
    public Button prevButton;

    //Ses Butonu
    public Button soundButton;

    public List<LessonImage> lessonImageList = new List<LessonImage>();
    public Button finishButton;
    public Button endButton;

    /// <summary>
    /// Must be set through SetLessonID before FinishLesson, which posts it.
    /// </summary>
    private string lessonID;

    public LessonButton lessonButton;
    [HideInInspector]
    public int currentImageIndex;

    public virtual void InitPage(List<LessonImage> lessonImageList, bool  shouldPlaySound = true)
    {

        GetAllLessonImages(lessonImageList);
        // maxIndex assumes indexes run 1..Count, e.g. 5 entries give maxIndex 5.
        maxIndex = lessonImageList.Count;
        AdjustPage(GetLessonImage(1), shouldPlaySound);

    }

    public virtual void EndPage()
    {
        // Implementation in derived classes
    }
    public virtual void EndPage(UnityEngine.Video.VideoPlayer vp = null)
    {
        // Implementation in derived classes
    }


    public virtual void AdjustPage(LessonImage imageData, bool shouldPlaySound = true)
    {

        lessonImage.sprite = imageData.sprite;
        imageText.SetText(imageData.questionText);
        // The counter uses the entry's own index, e.g. index 2 of 5 entries shows "2/5".
        indexText.SetText(imageData.index + "/" + maxIndex);

        if (shouldPlaySound) 
        {
            PlaySound(imageData);
        }
    }



    public virtual void FinishLesson()
    {
        string userID = UserDataManager.Instance.GetUserID();
        StartCoroutine(SendCompletionData(userID, lessonID));
    }
    public void SetLessonID(string id)
    {
        lessonID = id;
    }
    public IEnumerator SendCompletionData(string userID, string lessonID)
    {
        WWWForm form = new WWWForm();
        form.AddField("user_id", userID);
        form.AddField("lesson_id", lessonID);

        using (UnityWebRequest www = UnityWebRequest.Post(phpScriptURL, form))
        {
            yield return www.SendWebRequest();

            // Any non-success result only logs, and the tick stays hidden.
            if (www.result != UnityWebRequest.Result.Success)
            {
                Debug.LogError("Error sending completion data: " + www.error);
            }
            else
            {

                lessonButton.SetTickVisibility(true);

            }
        }
    }
    public void PlaySound(LessonImage lessonImage)
    {

        VolumeOnOff.instance.StopSound();
        VolumeOnOff.instance.PlaySound(lessonImage.soundClip);
    }

    public void GetAllLessonImages(List<LessonImage> lessonList)
    {
        // If lessonList is the list already held, this Clear empties it before it is reassigned.
        lessonImageList.Clear();
        lessonImageList = lessonList;

    }

    public LessonImage GetLessonImage(int index = 1)
    {
        
        // Yields null when no entry has this index, yet currentImageIndex is set anyway, so
        // callers keep indexes within 1..maxIndex.
        LessonImage data = lessonImageList.Where(image => image.index == index).FirstOrDefault();

        currentImageIndex = index;

        return data;
    }


}
