/*
 * Base for game manager behaviours, with five parts. It provides one shared root GameObject that
 * is kept across scene loads. It offers temporary slow motion that a delayed Invoke restores. It
 * holds a last-in-first-out stack of component types to display later, and a device identifier
 * read on first use. Asset loading is passed straight to CMMBaseManager.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class PRIVORAGameManager : MonoBehaviour
{
    const string rootName_ = "_PRIVORA_GM";
    static GameObject rootGameObject_;
    /// <summary>
    /// Checks the static field first, then the scene by name, and creates and marks a new root only
    /// when neither finds one, so repeated calls yield the same object.
    /// </summary>
    protected internal static GameObject findRootGameObject()
    {
        if (rootGameObject_)
        {
            return rootGameObject_;
        }

        rootGameObject_ = GameObject.Find(rootName_);
        if (rootGameObject_)
        {
            return rootGameObject_;
        }

        rootGameObject_ = new GameObject(rootName_);
        GameObject.DontDestroyOnLoad(rootGameObject_);
        return rootGameObject_;
    }

    /*
    for time scale control
    */
    const string ResumeScaleTimeMethodName = "ResumeScaleTime";
    public void ScaleTimeTemporarily()
    {
        ScaleTimeTemporarily(0.1f, 2);
    }

    /*
     用于按游戏过程的时间慢下来
     * timeScale：时间流逝的倍率
     * delay：游戏中的相对时间
    */
    public void ScaleTimeTemporarily(float timeScale, float delay)
    {
        // Any pending restore is cancelled first, so only the latest call decides when time
        // resumes.
        if (IsInvoking(ResumeScaleTimeMethodName))
        {
            CancelInvoke(ResumeScaleTimeMethodName);
        }

        Time.timeScale = timeScale;
        // Invoke counts scaled time, so the delay is multiplied by the scale: 0.1 and 2 give 0.2
        // scaled seconds, which is two real seconds.
        Invoke(ResumeScaleTimeMethodName, delay * timeScale);
    }

    /*
    停掉缓慢时间。调用到该函数后会把时间直接当回正常。
    */
    public void StopScaleTime()
    {
        if (IsInvoking(ResumeScaleTimeMethodName))
        {
            CancelInvoke(ResumeScaleTimeMethodName);
        }

        ResumeScaleTime();
    }

    /*
     隐藏接口，由Invoke调用
    */
    void ResumeScaleTime()
    {
        // Restores the scale configured in DFCGM.current rather than a fixed 1.
        Time.timeScale = DFCGM.current.TIME_SCALE;
    }


    /*
     delay push Type
     * push的对象必须为一个Component，方便进入某个界面后候延迟设置一个界面可以弹出
    */
    Stack<System.Type> delayDisplayStack_ = new Stack<System.Type>();
    public void pushDelayType<T> () where T : Component
    {
        System.Type type = typeof(T);
        delayDisplayStack_.Push(type);
    }

    /*
      有可以弹出标识
     */
    public bool needDelayPop
    {
        get
        {
            return delayDisplayStack_.Count > 0;
        }
    }

    /*
     pop push过的Type
    */
    public System.Type popDelayType()
    {
        // Returns null instead of throwing when nothing was pushed.
        if (delayDisplayStack_.Count > 0)
        {
            return delayDisplayStack_.Pop();
        }

        return null;
    }

    /*
     清空界面弹出信息
     */
    public void clearDelayTypes()
    {
        delayDisplayStack_.Clear();
    }

    static Dictionary<string, int> assetCache_ = new Dictionary<string, int>();
    public static T loadAsset<T>(string path) where T : UnityEngine.Object
    {
        return CMMBaseManager.loadAsset<T>(path);
    }
    

    public string deviceUniqueIdentifier
    {
        get
        {
            if(deviceUniqueIdentifier_ == null)
            {
                deviceUniqueIdentifier_ = SystemInfo.deviceUniqueIdentifier;
            }
            return deviceUniqueIdentifier_;
        }
    }
    string deviceUniqueIdentifier_;
    public static void ReleaseAllCache()
    {
        assetCache_.Clear();
    }

    
}
