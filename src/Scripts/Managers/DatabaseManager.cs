/*
 * Single scene-wide gateway to the content server. Awake keeps the first instance in the static
 * Instance field and destroys any later copy. GetDataFromSite posts the table, column and
 * condition fields to the script URL and returns the reply text. GetSpriteFromSite and
 * GetAudioClipFromSite download files from the uploads folder by ID. Every request has a 15-second
 * timeout, and failures are logged and returned as null rather than thrown, so callers must handle
 * null results.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Networking;

public class DatabaseManager : MonoBehaviour
{
    public static DatabaseManager Instance;

    public string scriptURL = "https://content-host.example/components/script.php";
    public string uploadedFilesURL = "https://www.content-host.example/uploaded_files/";

    /// <summary>
    /// Only the first DatabaseManager to wake becomes Instance; a duplicate destroys its whole
    /// GameObject.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Returns the raw response body, or null on a non-success result, a timeout or an exception;
    /// the three arguments are sent as the form fields table, columns and condition.
    /// </summary>
    public async Task<string> GetDataFromSite(string tableName, string columnNames, string conditions)
    {
        WWWForm form = new WWWForm();

        form.AddField("table", tableName);
        form.AddField("columns", columnNames);
        form.AddField("condition", conditions);

        // The using block disposes the request on every return path, including the catch branch.
        using (UnityWebRequest www = UnityWebRequest.Post(scriptURL, form))
        {
            www.timeout = 15;
            try
            {
                await www.SendWebRequestAsync();

                if (www.result != UnityWebRequest.Result.Success)
                {
                    Debug.Log("Error: " + www.error);
                    return null;
                }

                return www.downloadHandler.text;
            }
            catch (Exception ex)
            {
                Debug.Log("Error: " + ex.Message);
                return null;
            }
        }
    }

    public async Task<Sprite> GetSpriteFromSite(string imageID, bool isGameImage = false)
    {
        string imageURL = "";

        // isGameImage picks the folder: ID 42 maps to images/42.png or to gameimages/42.png under
        // uploadedFilesURL, and the extension is always .png.
        if(!isGameImage)
        {   
            imageURL = $"{uploadedFilesURL}images/{imageID}.png";
        }
        else
        {            
            imageURL = $"{uploadedFilesURL}gameimages/{imageID}.png";
        }

        using (UnityWebRequest request = UnityWebRequestTexture.GetTexture(imageURL))
        {
            request.timeout = 15;

            try
            {
                await request.SendWebRequestAsync();  // Asynchronously wait for the image to download

                if (request.result != UnityWebRequest.Result.Success)
                {
                    Debug.Log("Error downloading image: " + request.error);
                    Debug.Log("Image URL: " + imageURL);  // Add the imageURL to the log

                    return null;
                }

                Texture2D texture = DownloadHandlerTexture.GetContent(request);
                // Uses the whole texture as the sprite rectangle, with the pivot at the center
                // (0.5, 0.5).
                return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.one * 0.5f);
            }
            catch (Exception ex)
            {
                Debug.Log("Error: " + ex.Message);
                return null;
            }
        }
    }

    /// <summary>
    /// Tries ID.mp3 first and tries ID.wav only if that attempt throws; a plain non-success result
    /// on the mp3 request returns null without trying the wav file.
    /// </summary>
    public async Task<AudioClip> GetAudioClipFromSite(string audioID)
    {
        // Construct the URL
        string url = $"{uploadedFilesURL}audio/{audioID}.mp3"; 

        using (UnityWebRequest request = UnityWebRequestMultimedia.GetAudioClip(url, AudioType.MPEG))
        {
            request.timeout = 15;
            try
            {
                await request.SendWebRequestAsync();  // Asynchronously wait for the audio to download

                if (request.result != UnityWebRequest.Result.Success)
                {
                    Debug.Log("Error downloading audio: " + request.error);
                    return null;
                }

                return DownloadHandlerAudioClip.GetContent(request);
            }
            catch (Exception)
            {
                // Construct the URL
                string wavURL = $"{uploadedFilesURL}audio/{audioID}.wav"; 

                // Reached only when the mp3 attempt raised an exception; the wav request uses the
                // same 15-second timeout and the same null-on-failure handling.
                using (UnityWebRequest secondRequest = UnityWebRequestMultimedia.GetAudioClip(wavURL, AudioType.WAV))
                {
                    secondRequest.timeout = 15;
                    try
                    {
                        await secondRequest.SendWebRequestAsync();

                        if (secondRequest.result != UnityWebRequest.Result.Success)
                        {
                            Debug.Log("Error downloading audio: " + secondRequest.error);
                            return null;
                        }

                        return DownloadHandlerAudioClip.GetContent(secondRequest);
                    }
                    catch (Exception ex)
                    {
                        Debug.Log("Error: " + ex.Message);
                        return null;
                    }
                }
            }
        }
    }
}
