/*
 * Base for components that fetch one table from the server. queryParameters names the table, the
 * columns and the condition. GetDataFromServer sends them through DatabaseManager and stores the
 * raw reply in jsonData. Subclasses override DeserializeJson, call the base version first, and
 * then parse jsonData into their own row type. The sprite and audio helpers only forward an ID to
 * DatabaseManager and return its result.
 */
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Networking;

public abstract class BaseListingScript : MonoBehaviour
{
    [Header("SQL Query Parameters")] 
    public QueryParameters queryParameters;
    
    [Header("Page Datas")]
    public string title;
    public string bgImageTitle;
    public bool hasTwoContent = false;
    public bool useSecondTables = false;
    
    [HideInInspector]
    public string jsonData;

    [HideInInspector]
    public Sprite sprite;

    [HideInInspector]
    public AudioClip audioClip;

    public void InitListingParameters(QueryParameters parameters)
    {
        queryParameters = parameters;
    }
    
    public async Task GetDataFromServer()
    {   
        // jsonData takes whatever GetDataFromSite returns, including null when the request fails
        // or throws.
        jsonData = await DatabaseManager.Instance.GetDataFromSite(queryParameters.tableName, queryParameters.columnNames, queryParameters.conditions);
    }

    public async Task<Sprite> GetSpriteFromServer(string imageID, bool isGameSprite = false)
    {   
        return await DatabaseManager.Instance.GetSpriteFromSite(imageID, isGameSprite);
    }

    public async Task<AudioClip> GetAudioClipFromServer(string audioID)
    {
        return await DatabaseManager.Instance.GetAudioClipFromSite(audioID);
    }

    public virtual async Task DeserializeJson()
    {
        await GetDataFromServer();

        Debug.Log("JSON Data: " + jsonData);
    }

    /// <summary>
    /// Wraps the server's bare array so JsonHelper.FromJson can read it, since JsonUtility cannot
    /// parse a top-level array; for example [{"id":"1"}] becomes {"Items":[{"id":"1"}]}.
    /// </summary>
    public string fixJson(string value)
    {
        value = "{\"Items\":" + value + "}";
        return value;
    }
}

[System.Serializable]
public class QueryParameters
{
    public string tableName;
    public string columnNames;
    public string conditions;
}
