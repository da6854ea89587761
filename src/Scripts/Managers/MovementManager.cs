/*
 * Slides pages along world x toward three marker transforms with DOTween over moveDuration, and
 * keeps pageList, the stack of open pages whose last entry is the one on screen. Listings and
 * pages share it through the static Instance set in Awake, and DisableButtonsTemporarily blocks
 * canvas clicks while a slide runs.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class MovementManager : MonoBehaviour
{
    public static MovementManager Instance;

    public Transform entryPoint;
    public Transform midPoint;
    public Transform exitPoint;
    public float moveDuration = 0.5f;

    public List<BasePage> pageList = new List<BasePage>();
    public Transform degreeParentTransform;

    // On the canvas: no click gets through while it is not interactable.
    public CanvasGroup canvasGroup;

    private void Awake()
    {
        Instance = this;
    }

    public void MoveToEntryPoint(Transform page)
    {
        page.DOMoveX(entryPoint.position.x, moveDuration);
    }

    public void MoveToMidPoint(Transform page)
    {
        page.DOMoveX(midPoint.position.x, moveDuration);
    }

    public void MoveToExitPoint(Transform page)
    {
        page.DOMoveX(exitPoint.position.x, moveDuration);
    }

    public void DisableButtonsTemporarily(float seconds)
    {
        // Stopping a running wait first makes the lock last from the latest call; canvasGroup
        // stays non-interactable until the new wait ends.
        StopAllCoroutines();
        StartCoroutine(IEDisableButtons(seconds));
    }

    IEnumerator IEDisableButtons(float seconds)
    {
        canvasGroup.interactable = false;

        yield return new WaitForSeconds(seconds);

        canvasGroup.interactable = true;
    }
}
