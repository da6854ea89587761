/*
 * Common page base: Awake wires the return button to OnReturnButtonClicked, which does nothing
 * until a subclass overrides it; subclasses that override Awake must call the base.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public abstract class BasePage : MonoBehaviour
{
    public Image titleImage;
    public TextMeshProUGUI titleText;
    public Transform contentTransform;
    public Button returnButton;

    public virtual void Awake()
    {
        returnButton.onClick.AddListener(OnReturnButtonClicked);
    }

    public virtual void OnReturnButtonClicked() { }
}
