/*
 * Base for list buttons: Awake wires the button to OnButtonClick, which plays the click sound and
 * is extended by subclasses, while the setters change the background, title text and tick mark.
 */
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

    /// <summary>
    /// Replaces &amp;#39 with an apostrophe, then keeps the trimmed text between the first and
    /// second hyphen when there is one: "3 - Fractions - Part" yields "Fractions", while
    /// "Fractions" is returned unchanged.
    /// </summary>
    private string TrimText(string text)
    {
        string decodedText = text.Replace("&#39", "'");
        string[] parts = decodedText.Split('-');

        if (parts.Length > 1)
        {        
            return parts[1].Trim();
        }
        else
        {
            return decodedText;
        }
    }

    public virtual void SetTickVisibility(bool visible)
    {   
        tick.gameObject.SetActive(visible);
    }
}
