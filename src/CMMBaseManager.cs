/*
 * Abstract base for the game's manager: subclasses load scene levels, while the base tracks
 * target, current and last scene levels, wraps the application frame rate and caches the device
 * identifier. Static registries are shared by every instance: upgrade asset bundles searched
 * newest first with a path-to-index cache, and ABLiist entries keyed by source path that loadAsset
 * tries before Resources. A stack of component types queues delayed displays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class CMMBaseManager : MonoBehaviour {
    /// <summary>
    /// 创建场景等级
    /// </summary>
    public abstract void LoadSceneLevel(CMSceneLevel newLevel);
    
    const string rootName_ = "_CM_";
    static GameObject rootGameObject_ = null;
    /// <summary>
    /// Resolves the shared root lazily: cached field first, then a scene object named _CM_,
    /// otherwise creates one and marks it DontDestroyOnLoad so it survives scene loads.
    /// </summary>
    protected internal static GameObject findRootGameObject() {
        
        if (null != rootGameObject_) {
            return rootGameObject_;
        }

        rootGameObject_ = GameObject.Find(rootName_);
        if (null != rootGameObject_) {
            return rootGameObject_;
        }

        rootGameObject_ = new GameObject(rootName_);
        DontDestroyOnLoad(rootGameObject_);

        return rootGameObject_;
    }
    
    private string deviceUniqueIdentifier_;
	public string deviceUniqueIdentifier
	{
		get
		{
			// Read from SystemInfo once and reused on later gets.
			if (deviceUniqueIdentifier_ == null)
			{
				deviceUniqueIdentifier_ = SystemInfo.deviceUniqueIdentifier;
			}
			return deviceUniqueIdentifier_;
		}
	}
    /// <summary>
    /// 设置游戏目标桢率。
    /// </summary>
    /// <value>The target frame rate.</value>
    public int TargetFrameRate {
        get {
            return Application.targetFrameRate;
        }
        set {
            Application.targetFrameRate = value;
        }
    }

    /// <summary>
    /// 目标场景等级
    /// </summary>
    public CMSceneLevel TargetSceneLevel {get;protected set;}

    /// <summary>
    /// 当前场景的等级
    /// </summary>
    public CMSceneLevel CurrentSceneLevel {get;protected set;}
    public void setCurrentSceneLevel(CMSceneLevel currentSceneLevel) {
        CurrentSceneLevel = currentSceneLevel;
    }
    
    /// <summary>
    /// 上一个场景的等级
    /// </summary>
    public CMSceneLevel LastSceneLevel {get;protected set;}
    
    private static List<AssetBundle> upgradeAssetBundle_ = new List<AssetBundle>();

    /// <summary>
    /// Re-adding a bundle moves it to the end, which loadUpgradeAsset searches first; the cache is
    /// cleared because the move shifts stored indices.
    /// </summary>
    public void addUpgradeAssetBundle(AssetBundle assetBundle) {
        if (upgradeAssetBundle_.Contains(assetBundle)) {
            upgradeAssetBundle_.Remove(assetBundle);
        }
        upgradeAssetBundle_.Add(assetBundle);
        assetCache_.Clear();
    }
    private static Dictionary<string, ABLiist> abList_ = new Dictionary<string, ABLiist>();
    public void addABList(ABLiist abList)
    {
        // A duplicate abSource is ignored, so the first entry registered for a path wins.
        if (!abList_.ContainsKey(abList.abSource))
        {
            abList_.Add(abList.abSource, abList);
        }
    }
    /// <summary>
    /// Example: for a registered path ui/Panel, the bundle file at dataPath is loaded, asset Panel
    /// is taken from it, and the bundle is unloaded with false so the loaded asset stays alive;
    /// unregistered paths or a failed bundle load fall back to Resources.Load.
    /// </summary>
    public static T loadAsset<T>(string path) where T : UnityEngine.Object
    {
        if (abList_.ContainsKey(path))
        {
            string assetName = path.Substring(path.LastIndexOf('/') + 1);
            AssetBundle assetBundle = AssetBundle.LoadFromFile(abList_[path].dataPath);
            if (assetBundle!=null)
            {
                T t = assetBundle.LoadAsset<T>(assetName);
                assetBundle.Unload(false);
                return t;
            }
        }
		return Resources.Load<T>(path);
    }
    
    /// <summary>
    /// The asset name is the text after the last slash, or the whole path without one. Bundles are
    /// searched from the last added back to the first, and the index of the first hit is cached for
    /// that path.
    /// </summary>
    static T loadUpgradeAsset<T>(string path) {
        // 相对路径
        var assetName = path.Substring(path.LastIndexOf('/') + 1);
        string origpath = path;

        object asset = null;
        // The cached index is tied to list positions, so addUpgradeAssetBundle clears the cache
        // whenever the list changes; ReleaseAllCache also clears it.
        if (assetCache_.ContainsKey(origpath))
        {
            int index = assetCache_[origpath];
            asset = upgradeAssetBundle_[index].LoadAsset(assetName, (typeof(T)));
            return (T)asset;
        }
        for (int i = upgradeAssetBundle_.Count - 1; i >= 0; i--)
        {
            asset = upgradeAssetBundle_[i].LoadAsset(assetName, (typeof(T)));
            if (asset != null)
            {
                assetCache_.Add(origpath, i);
                break;
            }
        }
        return (T)asset;
    }

    /// <summary>
    /// Untyped counterpart of loadUpgradeAsset&lt;T&gt;, loading by name alone and sharing the same
    /// cache.
    /// </summary>
    static object loadUpgradeAsset(string path) {
        // 相对路径
        var assetName = path.Substring(path.LastIndexOf('/') + 1);
        string origpath = path;
        //如果cache里面存在，则直接返回
        object asset = null;
        if (assetCache_.ContainsKey(origpath))
        {
            int index = assetCache_[origpath];
            asset = upgradeAssetBundle_[index].LoadAsset(assetName);
            return asset;
        }
        for (int i = upgradeAssetBundle_.Count - 1; i >= 0; i--)
        {
            asset = upgradeAssetBundle_[i].LoadAsset(assetName);
            if (asset != null)
            {
                assetCache_.Add(origpath, i);
                break;
            }
        }
        return asset;
    }
	
    /// <summary>
    /// Maps a requested path to the index in upgradeAssetBundle_ where its asset was found.
    /// </summary>
    private static Dictionary<string, int> assetCache_ = new Dictionary<string, int>();

    public static void ReleaseAllCache() {
        assetCache_.Clear();
    }
    
    /// <summary>
    /// Last in, first out: popDelayType returns the most recently pushed type, and null once empty.
    /// </summary>
    private Stack<Type> delayDisplayStack_ = new Stack<Type>();
    public void pushDelayType<T>() where T : Component {
        Type type = typeof(T);
        delayDisplayStack_.Push(type);
    }
    public bool needDelayPop {
        get {
            return delayDisplayStack_.Count > 0;
        }
    }
    public Type popDelayType() {
        if (delayDisplayStack_.Count > 0) {
            return delayDisplayStack_.Pop();
        }
        return null;
    }
    public void clearDelayTypes() {
        delayDisplayStack_.Clear();
    }
}
