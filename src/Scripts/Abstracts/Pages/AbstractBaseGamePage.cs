/*
 * Shared logic for quiz pages. InitPage takes a question list, pools every correct answer as
 * material for wrong choices, shows a random question and hooks up the return button. GetQuestion
 * draws questions without replacement: it removes each drawn one from questionList and keeps it in
 * activeQuestion. OnCorrectAnswer and OnWrongAnswer play a clip and flash a reaction sprite for
 * two seconds. A correct answer also moves on to the next question after 2.5 seconds, and once no
 * questions remain a congratulations prefab is spawned and the page destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public abstract class AbstractBaseGamePage : MonoBehaviour
{
    public Image gamePageImage;
    public Image reactionImage;
    public Button returnButton;

    public Transform entryPoint;
    public Transform endPoint;
    public Transform answerParent;

    public List<ReactionImageData> reactionSpriteList;

    public List<AnswerBase> answerButtonList;

    public List<Question> questionList = new List<Question>();
    public Question activeQuestion;

    public List<string> answerListForRandomization = new List<string>();

    public AudioSource audioSource;
    public AudioClip correctAnswerClip;
    public AudioClip wrongAnswerClip;

    private HorizontalLayoutGroup horizontalLayoutGroup;
    private CanvasGroup canvasGroup;

    /// <summary>
    /// Order matters: FillAnswerList reads questionList before GetQuestion removes the first drawn
    /// question, so the pool holds every question's answer; the layout and canvas groups are looked
    /// up only after AdjustPage has run.
    /// </summary>
    public virtual void InitPage(List<Question> questionList, bool shouldPlaySound = true)
    {
        GetAllQuestions(questionList);
        FillAnswerList();
        AdjustPage(GetQuestion(), shouldPlaySound);
        returnButton.onClick.AddListener(OnReturnButtonClicked);

        horizontalLayoutGroup = GetComponentInChildren<HorizontalLayoutGroup>();
        canvasGroup = GetComponentInChildren<CanvasGroup>();
    }

    public virtual void AdjustPage(Question question, bool shouldPlaySound = true)
    {
        gamePageImage.sprite = question.questionSprite;
        answerParent.DOLocalMoveX(endPoint.localPosition.x, 2);

        if (shouldPlaySound)
        {
            PlaySound(question);
        }
    }

    public void PlaySound(Question question)
    {
        VolumeOnOff.instance.StopSound();
        VolumeOnOff.instance.PlaySound(question.soundClip);
    }

    /// <summary>
    /// Keeps a reference to the caller's list rather than a copy, so each later draw by GetQuestion
    /// also removes that item from the caller's list.
    /// </summary>
    public void GetAllQuestions(List<Question> questionList)
    {
        this.questionList.Clear();
        this.questionList = questionList;
    }

    /// <summary>
    /// Returns null when no questions remain; the int overload of Random.Range excludes its upper
    /// bound, so with 3 questions the index is 0, 1 or 2.
    /// </summary>
    public Question GetQuestion()
    {
        if (questionList.Count < 1)
        {
            return null;
        }

        int questionIndex = Random.Range(0, questionList.Count);
        Question question = questionList[questionIndex];

        questionList.Remove(question);

        activeQuestion = question;
        return question;
    }

    /// <summary>
    /// If questions remain, shows the next one and plays its sound; otherwise spawns the congrats
    /// prefab under the shared canvas and destroys this page one second later.
    /// </summary>
    public void NextQuestion()
    {
        if (questionList.Count < 1)
        {
            Instantiate(Prefabs.Instance.congratsPrefab, Prefabs.Instance.canvas);
            Destroy(gameObject, 1);

            return;
        }

        AdjustPage(GetQuestion()); 
    }

    public void ChangeReactionImage(ReactionType currentReaction, ReactionType nextReaction)
    {
        StartCoroutine(IEChangeReactionImages(currentReaction, nextReaction));
    }

    public void OnCorrectAnswer()
    {
        // StopAllCoroutines cancels any pending reaction reset or pending advance started by an
        // earlier answer, so only the timing of the latest answer applies.
        StopAllCoroutines();
        StartCoroutine(IEOnCorrectAnswer());  
    }

    IEnumerator IEOnCorrectAnswer()
    {
        if (audioSource != null && correctAnswerClip != null)
        {
            audioSource.PlayOneShot(correctAnswerClip);
        }

        // Snaps the answer row back to the entry point, so the tween in the next AdjustPage slides
        // it in toward endPoint again.
        answerParent.localPosition = entryPoint.localPosition;

        ChangeReactionImage(ReactionType.Neutral, ReactionType.Happy);

        // The 2.5-second wait outlasts the two-second reaction swap, so the neutral sprite is back
        // before the next question appears.
        yield return new WaitForSeconds(2.5f);

        NextQuestion();

        // Turning the layout group off and on again marks it dirty, so the answer buttons are laid
        // out again for the new question.
        horizontalLayoutGroup.enabled = false;
        horizontalLayoutGroup.enabled = true;
    }

    public void OnWrongAnswer()
    {
        StopAllCoroutines();
        StartCoroutine(IEOnWrongAnswer());
    }

    IEnumerator IEOnWrongAnswer()
    {
        if (audioSource != null && wrongAnswerClip != null)
        {
            audioSource.PlayOneShot(wrongAnswerClip);
        }

        ChangeReactionImage(ReactionType.Neutral, ReactionType.Sad);
        yield return new WaitForSeconds(2);
    }

    /// <summary>
    /// Shows the sprite for nextReaction, then restores the one for currentReaction two seconds
    /// later; each lookup uses the first entry in reactionSpriteList whose type matches.
    /// </summary>
    IEnumerator IEChangeReactionImages(ReactionType currentReaction, ReactionType nextReaction)
    {
        reactionImage.sprite = reactionSpriteList.Find(x => x.reactionType == nextReaction).sprite;

        yield return new WaitForSeconds(2);

        reactionImage.sprite = reactionSpriteList.Find(x => x.reactionType == currentReaction).sprite;
    }

    /// <summary>
    /// Adds each question's correct answer in list order and keeps duplicates; the pool grows on
    /// each call and is never cleared here.
    /// </summary>
    private void FillAnswerList()
    {
        foreach (var question in questionList)
        {
            answerListForRandomization.Add(question.correctAnswer);
        }
    }

    /// <summary>
    /// Destroys the page at once, without showing the congratulations prefab.
    /// </summary>
    public void OnReturnButtonClicked()
    {   
        Destroy(gameObject);
    }
}

[System.Serializable]
public class ReactionImageData
{
    public ReactionType reactionType;
    public Sprite sprite;
}
