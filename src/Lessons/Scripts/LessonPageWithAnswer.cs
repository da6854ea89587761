/*
 * Lesson page with no members of its own; it uses the base page behaviour unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
public class LessonPageWithAnswer : AbstractBaseLessonPage
{
    
}
