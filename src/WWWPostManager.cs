/*
 * Keeps one hidden, scene-persistent manager that queues JSON messages and feeds them one at a
 * time from Update to the posting coroutine. Update also calls the online log method after each 60
 * seconds of accumulated frame time. The instance is created on first access to current.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;


/// <summary>
/// 业务数据的post上传
/// </summary>
public class WWWPostManager : MonoBehaviour
{
    private const string OBJ_NAME = "_WWWPostManager";
    private static string url = "http://bi.analytics.example/track/businessAnalysis";
    private static WWWPostManager current_;
    private Queue<JsonData> messageQueue_;
    private JsonData currentMessage_;
    private string IDFAstr_ = "";
    /// <summary>
    /// Unity's null check treats a destroyed component as missing. The object is looked up by name
    /// before a new one is made, and a component is then added to it.
    /// </summary>
    public static WWWPostManager current
    {
        get
        {
            if (!current_) {
                var managerObject = GameObject.Find(OBJ_NAME);
                if (!managerObject) {
                    managerObject = new GameObject(OBJ_NAME);
                    managerObject.hideFlags = HideFlags.HideAndDontSave;
                    DontDestroyOnLoad(managerObject);
                }
                current_ = managerObject.AddComponent<WWWPostManager>();
            }
            return current_;
        }
    }

    public bool busy { get; private set; }

    /// <summary>
    /// Awake runs inside AddComponent, so the queue exists before any Enqueue or Update uses it.
    /// </summary>
    private void Awake() {
        messageQueue_ = new Queue<JsonData>();
    }

    public void initIOSIDFA() {
        iOSIDFAValue(SDK360Manager.getIOSIDFA());
    }

    private void iOSIDFAValue(string IDFAstr) {
    }

    public string getIDFAStr() {
        return IDFAstr_;
    }

    public void activeLogFor360IOS()
    {
    }

    public void registerbutLogFor360IOS()
    {
    }

    public void registerLogFor360IOS()
    {
    }


    public void loginbutLogFor360IOS()
    {
    }

    public void loginLogFor360IOS()
    {
    }

    public void onlineLogFor360IOS()
    {
    }

    public void rechargebutLogFor360IOS()
    {
    }

    public void startLogFor360IOS()
    {
    }

    public void sdkStartLogFor360IOS()
    {
    }

    public void converstepLogFor360IOS(string stepnumid, string userId = "0", string rolelevel = "0")
    {
    }

    public void gameeventLogFor360IOS(string logname)
    {
    }

    private void Enqueue(JsonData msg)
    {
        messageQueue_.Enqueue(msg);
    }

    public IEnumerator ieWWWPost(JsonData jsonData)
    {
        yield return new WaitForEndOfFrame();
    }


    private float elapsedTime_;
    /// <summary>
    /// Handing off a message takes two frames. With A and B queued, frame one dequeues A and sets
    /// busy. Frame two clears busy, starts the coroutine for A and drops the reference. Frame three
    /// dequeues B.
    /// </summary>
    private void Update()
    {
        if (busy) {
            if (currentMessage_ != null) {
                busy = false;
                StartCoroutine(ieWWWPost(currentMessage_));
                currentMessage_ = null;
            }
        } else if (messageQueue_.Count > 0) {
            currentMessage_ = messageQueue_.Dequeue();
            busy = true;
        }

        elapsedTime_ += Time.deltaTime;
        // The strict comparison fires on the first frame past 60 seconds, and resetting to zero
        // drops any overshoot.
        if (elapsedTime_ > 60f) {
            onlineLogFor360IOS();
            elapsedTime_ = 0f;
        }
    }
}
