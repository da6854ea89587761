/*
 * Shows a loading page with a fill bar while content loads; other code reaches it through the
 * static Instance set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingManager : MonoBehaviour
{
    public static LoadingManager Instance;

    public GameObject loadingPage;
    public Image fillImage;

    private void Awake()
    {
        Instance = this;
    }

    public void OpenLoadingPage()
    {
        fillImage.fillAmount = 0;
        loadingPage.SetActive(true);
    }

    public void FillImage(int loadedCount, int totalCount)
    {
        // 3 of 4 loaded fills 0.75, and the page hides once loadedCount reaches totalCount.
        fillImage.fillAmount = (float)loadedCount / totalCount;

        if (loadedCount >= totalCount)
        {
            loadingPage.SetActive(false);
        }
    }
}
