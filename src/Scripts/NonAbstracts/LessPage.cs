/*
 * Page for one unit's lessons, with a button that opens an external website. Its return handler
 * closes the page only when it is the last entry in MovementManager's page list. It then brings
 * the previous page back to the middle and reloads completion data to refresh the unit button's
 * tick. On Start, if nothing was added under contentGame, it resizes the viewport to match a
 * reference, hides the games section and scrollbar, and fixes the grid to three columns.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LessPage : BasePage
{
    public GameObject normalContentParent;
    public GameObject twoContentParent;
    public Transform contentNormal;
    public Transform contentWithHelp;
    public Transform contentGame;
    public Image contentNormalTitleImage;
    public Image contentWithHelpTitleImage;
    public UnitButton unitButton;

    [Header("Redirecting Datas")]
    public Button websiteButton;

    public string websiteURL;
    public string websiteID;

    [Header("Viewport and Visibility Settings")]
    public RectTransform viewportToResize;
    public RectTransform referenceViewport;
    public GameObject objectToHide; // Inspector'dan elle atanabilir
    public Scrollbar scrollbarToHide; // Inspector'dan elle atanabilir

    [Header("Grid Layout and ScrollRect Settings")]
    public GameObject targetGameObject;
    public ScrollRect targetScrollRect;
    public GridLayoutGroup targetGridLayoutGroup;

    public override void Awake()
    {
        base.Awake();

        websiteButton.onClick.AddListener(OnWebsiteButtonClicked);
    }

    public void OnWebsiteButtonClicked()
    {
        // The link is websiteURL with websiteID appended directly, with no separator added.
        Application.OpenURL(websiteURL + websiteID);
    }

    public async override void OnReturnButtonClicked()
    {
        MovementManager movementManager = MovementManager.Instance;

        // Runs before the checks below, so it applies even when the click is then ignored.
        movementManager.DisableButtonsTemporarily(1f);

        if (movementManager.pageList.Count < 1)
        {
            return;
        }

        // Ignores the click unless this page is last in pageList, so only the front page can
        // close.
        if (movementManager.pageList[movementManager.pageList.Count - 1] != this)
        {
            return;
        }

        movementManager.MoveToEntryPoint(this.transform);
        movementManager.pageList.Remove(this);

        if (movementManager.pageList.Count > 0)
        {
            movementManager.MoveToMidPoint(movementManager.pageList[movementManager.pageList.Count - 1].transform);
        }

        // Completion data is reloaded after the slide starts, and websiteID is the id passed to
        // IsUnitCompleted for the tick.
        await UserDataManager.Instance.LoadCompletedInfo();
        unitButton.SetTickVisibility(UserDataManager.Instance.IsUnitCompleted(websiteID));
    }

    // Start is called before the first frame update
    void Start()
    {
        AdjustUI();
    }

    private void AdjustUI()
    {
        // Runs once from Start, so it sees only children added to contentGame before the first
        // frame.
        if (contentGame.childCount == 0)
        {
            if (viewportToResize != null && referenceViewport != null)
            {
                viewportToResize.sizeDelta = referenceViewport.sizeDelta;
                viewportToResize.anchoredPosition = referenceViewport.anchoredPosition;
            }

            if (objectToHide != null)
            {
                objectToHide.SetActive(false);
            }

            // targetGameObject is only checked for null; the column settings go to
            // targetGridLayoutGroup.
            if (targetGameObject != null && targetGridLayoutGroup != null)
            {
                targetGridLayoutGroup.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
                targetGridLayoutGroup.constraintCount = 3;
            }

            if (scrollbarToHide != null)
            {
                scrollbarToHide.gameObject.SetActive(false);
            }
        }
    }
}
