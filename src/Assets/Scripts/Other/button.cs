/*
 * Slides one UI screen out and another in along the local x axis with DOTween, in two directions
 * and with two sets of positions. The plain pair reads entry, middle and exit x values from a
 * CanvasDisiButon on CurrentScreen, keeps them in fields afterwards, and takes the target middle
 * from one on AnotherScreen; the IS pair uses fixed values. Each transition sets isAnimating and
 * disables AnotherScreen's buttons until AnotherScreen's one-second tween ends, so calls made
 * meanwhile are ignored. Alongside, the Sayac coroutine swaps the CustomFalse and CustomTrue
 * objects and deactivates CurrentScreen after 1.4 seconds.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using DG.Tweening;


public class button : MonoBehaviour
{
    public GameObject CurrentScreen;
    public GameObject AnotherScreen;
    public GameObject CustomTrue;
    public GameObject CustomFalse;

    /// <summary>
    /// Set at the start of a transition and cleared only when AnotherScreen's tween completes;
    /// while it is true every Change method returns at once.
    /// </summary>
    private bool isAnimating = false;
    private Button[] anotherScreenButtons;

    private void Start()
    {
        // Collected once, so Start must run before any Change method, because
        // SetButtonsInteractable iterates this array.
        anotherScreenButtons = AnotherScreen.GetComponentsInChildren<Button>();
    }
    //Buton ile İlk Yeri Gönderme
    private float entrypoint = 1202;
    /// <summary>
    /// Defaults that hold only until a CurrentScreen with CanvasDisiButon overwrites all three; the
    /// overwritten values then persist for later calls on screens without one.
    /// </summary>
    private float midpoint = -960;
    private float exitpoint = -3134;

    public void ChangeToTheNewScreen()
    {
        if (isAnimating)
            return;

        StartCoroutine(Sayac());
        isAnimating = true;

        SetButtonsInteractable(false); 

        CanvasDisiButon canvasDisiButon;

        // Captured before the overwrite below, so without a CanvasDisiButon on AnotherScreen the
        // target is the previous midpoint, not CurrentScreen's new one.
        float targetMidpoint = midpoint;

        if (CurrentScreen.TryGetComponent(out canvasDisiButon))
        {
            entrypoint = canvasDisiButon.entrypoint;
            midpoint = canvasDisiButon.midpoint;
            exitpoint = canvasDisiButon.exitpoint;
        }
        CanvasDisiButon anotherCanvasDisiButon;
        
        if (AnotherScreen.TryGetComponent(out anotherCanvasDisiButon))
        {
         
            targetMidpoint = anotherCanvasDisiButon.midpoint;
           
        }
        // CurrentScreen leaves toward exitpoint, e.g. with the defaults it moves to x = -3134 over
        // one second and is then hidden.
        CurrentScreen.transform.DOLocalMoveX(exitpoint, 1f, false).OnComplete(() =>
        {
            CurrentScreen.SetActive(false);
        });


        Vector3 newPosition = AnotherScreen.transform.localPosition;

        // AnotherScreen is placed at entrypoint (1202 by default) before activation, so it slides
        // in from that side to targetMidpoint.
        newPosition.x = entrypoint;
        AnotherScreen.transform.localPosition = newPosition;
        AnotherScreen.SetActive(true);

        // Only this tween's completion unlocks isAnimating and re-enables the buttons;
        // CurrentScreen's tween ends at the same moment but unlocks nothing.
        AnotherScreen.transform.DOLocalMoveX(targetMidpoint, 1f, false).OnComplete(() =>
        {
            isAnimating = false;
       
        SetButtonsInteractable(true); 
        });
    }
    /// <summary>
    /// Mirror of ChangeToTheNewScreen: AnotherScreen enters from exitpoint and CurrentScreen leaves
    /// toward entrypoint, so the motion runs the other way.
    /// </summary>
    public void ChangeToTheOldScreen()
    {
        if (isAnimating)
            return;

        StartCoroutine(Sayac());
        isAnimating = true;

        SetButtonsInteractable(false);

        CanvasDisiButon canvasDisiButon;

        float targetMidpoint = midpoint;

        if (CurrentScreen.TryGetComponent(out canvasDisiButon))
        {
            entrypoint = canvasDisiButon.entrypoint;
            midpoint = canvasDisiButon.midpoint;
            exitpoint = canvasDisiButon.exitpoint;
        }
        CanvasDisiButon anotherCanvasDisiButon;

        if (AnotherScreen.TryGetComponent(out anotherCanvasDisiButon))
        {

            targetMidpoint = anotherCanvasDisiButon.midpoint;

        }
        // Calculate the new position for AnotherScreen

        Vector3 newPosition = AnotherScreen.transform.localPosition;

        // Starting from exitpoint instead of entrypoint is what reverses the direction of the
        // slide.
        newPosition.x = exitpoint;
        AnotherScreen.transform.localPosition = newPosition;
        AnotherScreen.SetActive(true);

        AnotherScreen.transform.DOLocalMoveX(targetMidpoint, 1f, false).OnComplete(() =>
        {
            isAnimating = false;
            SetButtonsInteractable(true);
        });

        // Animate CurrentScreen's movement

        CurrentScreen.transform.DOLocalMoveX(entrypoint, 1f, false).OnComplete(() =>
        {
            CurrentScreen.SetActive(false);
        });
    }


    // Başlangıç noktası değişkenleri
    private readonly float ISentrypoint = 2166f;
    /// <summary>
    /// Fixed positions for the IS methods, independent of CanvasDisiButon; e.g.
    /// ISChangeToTheNewScreen moves CurrentScreen to -2169 while AnotherScreen travels from 2166 to
    /// 3.
    /// </summary>
    private readonly float ISmidpoint = 3f;
    private readonly float ISexitpoint = -2169f;

    public void ISChangeToTheNewScreen()
    {
        if (isAnimating)
        {
            return;
        }

        StartCoroutine(Sayac());
        isAnimating = true;

        SetButtonsInteractable(false);

        // Mevcut ekranın konumunu güncelliyoruz
        CurrentScreen.transform.DOLocalMoveX(ISexitpoint, 1f, false).OnComplete(() =>
        {
            CurrentScreen.SetActive(false);
        });

        // Diğer ekranın başlangıç konumunu "entrypoint" konumuna getiriyoruz
        Vector3 newPosition = AnotherScreen.transform.localPosition;
        newPosition.x = ISentrypoint;
        AnotherScreen.transform.localPosition = newPosition;
        AnotherScreen.SetActive(true);

        // Diğer ekranın hedef konumunu "midpoint" konumuna getiriyoruz
        AnotherScreen.transform.DOLocalMoveX(ISmidpoint, 1f, false).OnComplete(() =>
        {
            isAnimating = false;
            SetButtonsInteractable(true);
        });
    }

    /// <summary>
    /// Reverse of ISChangeToTheNewScreen: AnotherScreen enters from -2169 and CurrentScreen leaves
    /// toward 2166.
    /// </summary>
    public void ISChangeToTheOldScreen()
    {
        if (isAnimating)
        {
            return;
        }

        StartCoroutine(Sayac());
        isAnimating = true;

        SetButtonsInteractable(false);

        // Diğer ekranın başlangıç konumunu "exitpoint" konumuna getiriyoruz
        Vector3 newPosition = AnotherScreen.transform.localPosition;
        newPosition.x = ISexitpoint;
        AnotherScreen.transform.localPosition = newPosition;
        AnotherScreen.SetActive(true);

        // Diğer ekranın hedef konumunu "midpoint" konumuna getiriyoruz
        AnotherScreen.transform.DOLocalMoveX(ISmidpoint, 1f, false).OnComplete(() =>
        {
            isAnimating = false;
            SetButtonsInteractable(true);
        });

        // Mevcut ekranın konumunu güncelliyoruz
        CurrentScreen.transform.DOLocalMoveX(ISentrypoint, 1f, false).OnComplete(() =>
        {
            CurrentScreen.SetActive(false);
        });
    }

    /// <summary>
    /// Started by every transition; the 1.4 s wait outlasts the 1 s tweens, so CurrentScreen is
    /// deactivated again after its tween's own OnComplete has already hidden it.
    /// </summary>
    IEnumerator Sayac()
    {
        // CustomFalse and CustomTrue are optional, and a null one is simply skipped.
        if (CustomFalse != null)
        {
            CustomFalse.SetActive(false);
        }

        yield return new WaitForSeconds(1.4f);

  
        if (CustomTrue != null)
        {
            CustomTrue.SetActive(true);
        }

        CurrentScreen.SetActive(false);
    }
    /// <summary>
    /// Toggles only the buttons cached from AnotherScreen in Start, not CurrentScreen's.
    /// </summary>
    private void SetButtonsInteractable(bool interactable)
    {
        foreach (Button button in anotherScreenButtons)
        {
            button.interactable = interactable;
        }
    }
}
