/*
 * Holds a question row's correct_answer and imageid, as gamequestions queries request.
 */
using System;

[Serializable]
public class QuestionData
{
    public string correct_answer;
    public string imageid;
}
