/*
 * Hides the assigned Button object by deactivating it rather than destroying it.
 */
using UnityEngine;

public class ButtonDestroy : MonoBehaviour

{
    public GameObject Button;

    public void DestroyButton()
    {
       Button.SetActive(false);
    }





}
