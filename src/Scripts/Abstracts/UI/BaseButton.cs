using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BaseButton : MonoBehaviour
{
    public Button button;
    public Image backgroundImage;
    public TextMeshProUGUI titleTextArea;
    public GameObject tick;

    private void Awake()
    {
        button.onClick.AddListener(OnButtonClick);
    }

    public virtual void OnButtonClick()
    {   
        VolumeOnOff.instance.PlaySound("Click");
    }

    public void SetBackgroundImage(Sprite sprite)
    {
        backgroundImage.sprite = sprite;
    }

    public void SetTitleTextArea(string text, bool shouldTrimText = true)
    {
        if (shouldTrimText)
        {   
            text = TrimText(text);
        }
        
        titleTextArea.SetText(text);
    }

    private string TrimText(string text)
    {
        string k = text.Replace("&#39", "'");
        string[] str = k.Split('-');

        if (str.Length > 1)
        {        
            string y = str[1];

            y = y.Trim();

            return y;
        }
        else
        {
            return k;
        }
    }

    public virtual void SetTickVisibility(bool visible)
    {   
        tick.gameObject.SetActive(visible);
    }
}
