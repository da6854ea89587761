/*
 * Lets the player choose a login method. Each button, wired in Start, turns on its matching panel
 * and then hides the object this script sits on.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginSelection : MonoBehaviour
{
    [SerializeField] private GameObject passwordLoginPanel;
    [SerializeField] private GameObject activationCodeLoginPanel;
    [SerializeField] private Button passwordLoginButton;
    [SerializeField] private Button activationCodeLoginButton;

    private void Start()
    {
        passwordLoginButton.onClick.AddListener(OnPasswordLoginSelected);
        activationCodeLoginButton.onClick.AddListener(OnActivationCodeLoginSelected);
    }

    private void OnPasswordLoginSelected()
    {
        passwordLoginPanel.SetActive(true);
        // Start runs only once per component, so showing this object again later does not add the
        // button listeners a second time.
        gameObject.SetActive(false);
    }

    private void OnActivationCodeLoginSelected()
    {
        activationCodeLoginPanel.SetActive(true);
        gameObject.SetActive(false);
    }
}
