/*
 * Builds the answer row for each drag question. After the base page shows the question, button 0
 * gets the correct answer and buttons 1 and 2 get distractors drawn from the page's answer pool.
 * The button list is then shuffled and the transforms are reordered to match, so the correct
 * button lands at a random position. answerButtonList must hold at least three buttons.
 */
using System.Linq;
using UnityEngine;

public class DragGamePage : AbstractBaseGamePage
{
    private string usedAnswer;

    public override void AdjustPage(Question question, bool shouldPlaySound = true)
    {
        base.AdjustPage(question, shouldPlaySound);
       
        AdjustCorrectAnswer();
        AdjustRandomAnswers();

        ShuffleList();
        AdjustSiblingIndexes();
    }

    private void AdjustCorrectAnswer()
    {   
        // The list was shuffled for the previous question, so index 0 is a random button each
        // time; resetting every flag and showing every button first leaves exactly one marked
        // correct.
        usedAnswer = "";

        foreach (var answer in answerButtonList)
        {
            answer.isCorrect = false;
            answer.gameObject.SetActive(true);
        }   

        answerButtonList[0].answerString = activeQuestion.correctAnswer;
        answerButtonList[0].isCorrect = true;

        answerButtonList[0].InitAnswer();
    }

    private DragAnswer GetRandomAnswer()
    {
        // Excludes the correct answer and the last distractor picked, both compared by text; with
        // pool [cat, dog, cow] and correct answer cat, the first pick is dog or cow and the second
        // pick is the other one.
        var availableAnswers = answerListForRandomization.Where(answer => answer != activeQuestion.correctAnswer && answer != usedAnswer).ToList();
        
        if (availableAnswers.Count == 0)
        {
            Debug.LogError("No available answers to choose from.");
            return null;
        }
        
        int randomIndex = Random.Range(0, availableAnswers.Count);
        string answerString = availableAnswers[randomIndex];
        
        usedAnswer = answerString;

        return new DragAnswer() { answerString = answerString };
    }

    private void AdjustRandomAnswers()
    {
        for (int i = 0; i < 2; i++)
        {
            var answer = GetRandomAnswer();
            if (answer == null)
            {
                // With too few distinct answers the extra button is hidden; in a two-question game
                // the second distractor call finds nothing, so only two buttons show.
                answerButtonList[i+1].gameObject.SetActive(false);
                continue;
            }

            answerButtonList[i+1].answerString = answer.answerString;
            answerButtonList[i+1].isCorrect = answer.isCorrect;

            answerButtonList[i+1].InitAnswer();
        }
    }

    /// <summary>
    /// Fisher–Yates shuffle: each i, counting down from the end, swaps with a random index from 0
    /// to i inclusive, which is why the exclusive upper bound is i + 1.
    /// </summary>
    private void ShuffleList()
    {
        for (int i = answerButtonList.Count - 1; i > 0; i--)
        {
            int randomIndex = Random.Range(0, i + 1);
            
            AnswerBase temp = answerButtonList[i];
            answerButtonList[i] = answerButtonList[randomIndex];
            answerButtonList[randomIndex] = temp;
        }
    }

    /// <summary>
    /// Sibling order sets the left-to-right order in the layout group, so this puts the shuffled
    /// order on screen.
    /// </summary>
    private void AdjustSiblingIndexes()
    {
        for (int i = 0; i < answerButtonList.Count; i++)
        {
            answerButtonList[i].transform.SetSiblingIndex(i);
        }
    }
}
