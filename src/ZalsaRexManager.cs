using UnityEngine;
using System.Collections.Generic;
using System;

public abstract class ZalsaRexManager : MonoBehaviour {
    /// <summary>
    /// 根节点名称。
    /// </summary>
    private const string rootName_ = "_GM";

    /// <summary>
    /// 根节点。
    /// </summary>
    static GameObject rootGameObject_;

    /// <summary>
    /// 找到根节点。
    /// </summary>
    /// <returns>返回根节点</returns>
	protected internal static GameObject findRootGameObject(){

		// The cached reference is checked with Unity's implicit bool, so a destroyed root counts
		// as missing and is looked up again.
		if (rootGameObject_) {
			return rootGameObject_;
		}

		// An existing object with the same name is reused before one is created, so only one root
		// exists.
		rootGameObject_ = GameObject.Find(rootName_);

		if (rootGameObject_) {
			return rootGameObject_;
		}

		rootGameObject_ = new GameObject (rootName_);
		// The root survives scene loads, so one root serves the whole session.
		DontDestroyOnLoad (rootGameObject_);

		return rootGameObject_;
	}

    /// <summary>
    /// Types are kept last-in first-out, so the most recently pushed type pops first.
    /// </summary>
    private Stack<Type> delayDisplayStack_ = new Stack<Type>();

    public void pushDelayType<T>() where T : Component {

        var t = typeof(T);

        this.delayDisplayStack_.Push(t);
    }
    public bool needDelayPop {

        get {

            return this.delayDisplayStack_.Count > 0;
        }
    }
    public Type popDelayType() {

        // An empty stack yields null instead of throwing.
        if (1 > this.delayDisplayStack_.Count) {

            return null;
        }

        return this.delayDisplayStack_.Pop();
    }
    public void clearDelayTypes() {

        this.delayDisplayStack_.Clear();
    }

    private const string ResumeScaleTimeMethodName = "ResumeScaleTime";

    [IFix.Core.IDTag(1)]
    public void ScaleTimeTemporarily() {
        ScaleTimeTemporarily(0.1f, 2);
    }

    [IFix.Core.IDTag(0)]
    public void ScaleTimeTemporarily(float timeScale, float delay) {
        // Cancelling a pending resume first means overlapping calls restart the wait instead of
        // resuming early.
        if (IsInvoking(ResumeScaleTimeMethodName)) {
            CancelInvoke(ResumeScaleTimeMethodName);
        }
        Time.timeScale = timeScale;
        // Invoke counts scaled time, so the wait is multiplied by the scale to last about delay
        // real seconds: 2 × 0.1 gives 0.2 scaled seconds.
        Invoke(ResumeScaleTimeMethodName, delay * timeScale);
    }
    public void StopScaleTime() {
        if (IsInvoking(ResumeScaleTimeMethodName)) {
            CancelInvoke(ResumeScaleTimeMethodName);
        }
        ResumeScaleTime();
    }
    private void ResumeScaleTime() {
        float timeScale = 1.0f;
        // The key joins channel, area and account, so each account on each area keeps its own
        // saved speed.
        string tag = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
        UserLocalDiskData data = DiskDataFactory.createFromDisk <UserLocalDiskData>(tag + "_UserLocalDiskData");
        if (null == data) {

            // With no saved data or an empty saved value, the default speed from GM is used.
            timeScale = GM.current.TIME_SCALE;
        }
        else if (data.timeScaleNumber != "") {

            // float.Parse throws if the saved text is not a number.
            timeScale = float.Parse(data.timeScaleNumber);
        } else {
            timeScale = GM.current.TIME_SCALE;
        }
        Time.timeScale = timeScale;
    }

    /// <summary>
    /// 加载资源。
    /// </summary>
    /// <param name="path">资源路径</param>
    /// <typeparam name="T">资源类型</typeparam>
    /// <returns>加载到的资源</returns>
    new public static T loadAsset<T>( string path ) where T : UnityEngine.Object {

        return CMMBaseManager.loadAsset<T>( path );
    }

    /// <summary>
    /// Takes the transform out of its parent, to the top of the scene, keeping its world pose.
    /// </summary>
    public static void removeFromParent(Transform trans)
    {
        trans.SetParent(null, true);
    }

    /// <summary>
    /// 角度传球: the velocity that carries a ball over delta (target minus start) when launched
    /// angle degrees above the horizontal, under gravity without drag, and the flight time.
    /// rising tells that the target is above the start; lift is added to the target's height.
    /// When the angle is too flat to reach the target the ball is aimed straight at it.
    /// </summary>
    public static AnglePass anglePassToVector(Vector3 delta, int angle, bool rising, float lift)
    {
        AnglePass pass = new AnglePass();
        Vector3 flat = new Vector3(delta.x, 0f, delta.z);
        float d = flat.magnitude;
        float h = (rising ? Mathf.Abs(delta.y) : -Mathf.Abs(delta.y)) + lift;
        float g = Mathf.Abs(Physics.gravity.y);
        float rad = angle * Mathf.Deg2Rad;
        float cos = Mathf.Cos(rad);
        float below = 2f * cos * cos * (d * Mathf.Tan(rad) - h);
        if (d <= 0f || below <= 0f)
        {
            pass.velocity = delta;
            pass.time = 1f;
            return pass;
        }
        float speed = Mathf.Sqrt(g * d * d / below);
        pass.velocity = flat.normalized * speed * cos + Vector3.up * speed * Mathf.Sin(rad);
        pass.time = d / (speed * cos);
        return pass;
    }

    /// <summary>
    /// 释放所有缓存的资源。
    /// </summary>
    public static void ReleaseAllCache() {

        assetCache_.Clear();
    }

    private static List<AssetBundle> upgradeAssetBundle_ = new List<AssetBundle>();
    private static Dictionary<string, int> assetCache_ = new Dictionary<string, int>();

}
