using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Posts text to the game's HTTP service.
/// </summary>
public class HttpTool : MonoBehaviour
{
    private const string OBJ_NAME = "_HttpTool";

    private static HttpTool instance_;
    public static HttpTool Instance
    {
        get
        {
            if (!instance_)
            {
                GameObject toolObject = GameObject.Find(OBJ_NAME);
                if (!toolObject)
                {
                    toolObject = new GameObject(OBJ_NAME);
                    toolObject.hideFlags = HideFlags.HideAndDontSave;
                    DontDestroyOnLoad(toolObject);
                }
                instance_ = toolObject.AddComponent<HttpTool>();
            }
            return instance_;
        }
    }

    /// <summary>
    /// Sends data as the form field "data" to CCM.REALSERVER/methodName. The callback gets the
    /// reply
    /// text, or null when the request failed.
    /// </summary>
    public void Post(string methodName, string data, Action<string> callback)
    {
        StartCoroutine(post(CCM.REALSERVER + "/" + methodName, data, callback));
    }

    private IEnumerator post(string url, string data, Action<string> callback)
    {
        WWWForm form = new WWWForm();
        form.AddField("data", data);
        WWW www = new WWW(url, form);
        yield return www;
        string result = null;
        if (www.error == null)
        {
            result = www.text;
        }
        else
        {
            Debug.Log("HttpTool::Post " + url + " error:" + www.error);
        }
        if (null != callback)
        {
            callback(result);
        }
    }
}
