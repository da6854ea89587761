/*
 * Opens the string held in url through Application.OpenURL when called.
 */
using UnityEngine;
using UnityEngine.UI;

public class urlbutton : MonoBehaviour
{


    public string url;
 
    public void OpenURL()
    {
        Application.OpenURL(url);
    }

   

}
