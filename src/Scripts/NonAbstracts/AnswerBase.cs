/*
 * One answer of a game question: InitAnswer shows answerString, and ChooseAnswer reports isCorrect
 * to the nearest AbstractBaseGamePage above it through OnCorrectAnswer or OnWrongAnswer.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AnswerBase : MonoBehaviour
{
    public string answerString;
    public bool isCorrect;

    public TextMeshProUGUI answerText;

    // Set on the multiple-choice game's answers: a tap chooses the answer.
    public Button answerButton;

    private void Awake()
    {
        // Only answers that have a Button get a listener; drag answers call ChooseAnswer
        // themselves.
        if (answerButton != null)
        {
            answerButton.onClick.AddListener(ChooseAnswer);
        }
    }

    public void InitAnswer()
    {
        answerText.SetText(answerString);
    }

    public void ChooseAnswer()
    {
        AbstractBaseGamePage page = GetComponentInParent<AbstractBaseGamePage>();

        if (isCorrect)
        {
            page.OnCorrectAnswer();
        }
        else
        {
            page.OnWrongAnswer();
        }
    }
}
