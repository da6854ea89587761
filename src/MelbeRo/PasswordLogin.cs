/*
 * Logs in with a typed code. The button handler checks the input and starts a coroutine that posts
 * the code, the app version and the device identifier to a server script. The reply is treated
 * either as a JSON error or as a user ID. On success, it swaps the login panel for the welcome
 * panel and hands the ID to UserDataManager. A value saved in PlayerPrefs fills the field on
 * start, and it is written or removed after every successful, non-404 request, whatever the reply
 * says.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class PasswordLogin : MonoBehaviour
{
    [SerializeField] private GameObject welcomePanel;
    [SerializeField] private GameObject loginPanel;

    [Space]

    [SerializeField] private TMP_InputField password;
    [SerializeField] private TMP_Text errorMessages;
    [SerializeField] private Button loginButton;
    [SerializeField] private Toggle rememberMeToggle;

    public string phpScriptURL = "https://login-host.example/components/loginscript.php";

    private void Start()
    {
        LoadLoginData();
    }

    private void LoadLoginData()
    {
        // Only the presence of the saved key sets the toggle, so remember-me stays on across
        // launches until a login with it turned off deletes the key.
        if (PlayerPrefs.HasKey("savedPassword"))
        {
            password.text = PlayerPrefs.GetString("savedPassword");
            rememberMeToggle.isOn = true;
            return;
        }

        rememberMeToggle.isOn = false;
    }

    public void OnLoginButtonClicked()
    {
        if (string.IsNullOrEmpty(password.text))
        {
            DisplayErrorMessage("Şifre gereklidir!");
            return;
        }

        // Login turns the button back on at its end, on every outcome, so this button cannot start
        // a second request while one is pending.
        loginButton.interactable = false;
        StartCoroutine(Login());
    }

    private IEnumerator Login()
    {
        WWWForm form = new WWWForm();
        form.AddField("activationcode", password.text);
        string version = Application.version;
        form.AddField("version", version);
        string deviceId = SystemInfo.deviceUniqueIdentifier;
        form.AddField("device_id", deviceId);

        using (UnityWebRequest www = UnityWebRequest.Post(phpScriptURL, form))
        {
            yield return www.SendWebRequest();

            if (www.result != UnityWebRequest.Result.Success)
            {
                DisplayErrorMessage("Network Error: " + www.error);
            }
            else if (www.responseCode == 404L)
            {
                DisplayErrorMessage("404 Not Found!");
            }
            else
            {
                Debug.Log("Server Response: " + www.downloadHandler.text);
                HandleLoginResponse(www.downloadHandler.text);

                if (rememberMeToggle.isOn)
                {
                    PlayerPrefs.SetString("savedPassword", password.text);
                }
                else
                {
                    PlayerPrefs.DeleteKey("savedPassword");
                }

                PlayerPrefs.Save();
            }

            loginButton.interactable = true;
        }
    }

    private async void HandleLoginResponse(string responseText)
    {
        // Any reply containing the substring "error" is parsed as JSON with an error field. Any
        // other reply is trimmed and used as the user ID, so " 42\n" becomes "42".
        if (responseText.Contains("error"))
        {
            ErrorResponse errorResponse = JsonUtility.FromJson<ErrorResponse>(responseText);
            DisplayErrorMessage(errorResponse.error);
        }
        else
        {
            string userID = responseText.Trim();
            loginPanel.SetActive(false);
            welcomePanel.SetActive(true);
            UserDataManager.Instance.SetUserID(userID);
            await UserDataManager.Instance.LoadCompletedInfo();
        }
    }

    private void DisplayErrorMessage(string message)
    {
        errorMessages.text = message;
        Debug.LogError(message);
    }

    [Serializable]
    public class ErrorResponse
    {
        public string error;
    }
}
