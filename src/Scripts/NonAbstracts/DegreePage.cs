/*
 * Degree-level page with no behavior beyond BasePage.
 */
using UnityEngine;

public class DegreePage : BasePage
{

}
