/*
 * Keeps two pools of inactive objects keyed by string, each parented under its own hidden root
 * that Awake creates as a child of this object. Push methods file an object under a key, reparent
 * it to that root and deactivate it. Pop methods take the most recently pushed entry, reactivate
 * it and parent it under a given container. Most of them create a new object when the key has
 * none, while popCurrent returns null. The roots are static and shared across instances, but each
 * instance has its own dictionaries. clear and clearPoolCurrent each empty one dictionary and
 * destroy that root's children.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObjectPool : MonoBehaviour
{
    //原本的缓存池
    private Dictionary<string, ArrayList> pool = new Dictionary<string, ArrayList>();

    private const string content_ = "_CachePrefab";

    /// <summary>
    /// Static, so every ObjectPool shares one root. Awake builds a new root only when the reference
    /// compares as null, which Unity also reports for a destroyed object.
    /// </summary>
    private static GameObject rootContent_;

    //-----------------------------------
    //单例到当前Unity实例的缓存池
    private Dictionary<string, ArrayList> poolCurrent = new Dictionary<string, ArrayList>();

    private const string currentContent_ = "_CurrentCachePrefab";

    private static GameObject currentRootContent_;


    //-----------------------------------

    void Awake()
    {
        if (rootContent_ == null)
        {
            rootContent_ = new GameObject(content_);
            rootContent_.transform.SetParent(gameObject.transform);
        }
        if (currentRootContent_ == null)
        {
            currentRootContent_ = new GameObject(currentContent_);
            currentRootContent_.transform.SetParent(gameObject.transform);
        }
    }

    public void pushCurrent(string prefabName,GameObject prefabGameObject)
    {
        // An object already under the current root is treated as pooled, so it is not added to the
        // list a second time.
        if (prefabGameObject.transform.parent == currentRootContent_.transform)
        {
            return;
        }

        string tem = prefabName;
        if (poolCurrent.ContainsKey(tem))
        {
            poolCurrent[tem].Add(prefabGameObject);
        }
        else
        {
            poolCurrent[tem] = new ArrayList { prefabGameObject };
        }

        // Passing false keeps the object's local transform values instead of adjusting them to
        // hold its world placement.
        prefabGameObject.transform.SetParent(currentRootContent_.transform, false);

        prefabGameObject.gameObject.SetActive(false);
    }
    public GameObject popCurrent(string prefabName,Transform contentTrans)
	{
        string tem = prefabName;
        if (poolCurrent.ContainsKey(tem) && poolCurrent[tem].Count > 0)
		{
            ArrayList target = poolCurrent[tem];
			// ToArray().Length equals Count, so i is the last index and the newest pushed object
			// is handed out.
			int i = target.ToArray().Length - 1;
			var item = target[i] as GameObject;
			target.RemoveAt(i);
            item.gameObject.SetActive(true);

            // The item is activated first, so GetComponentInChildren can find these boards in its
            // children. Only the first board of each type is destroyed before reuse.
            CareerSmallMatchBoard match = item.GetComponentInChildren<CareerSmallMatchBoard>();
          
            if (match != null)
            {
                DestroyImmediate(match.gameObject);
            }


            EliteCarrerSmallMatchBoard eliteMatch = item.GetComponentInChildren<EliteCarrerSmallMatchBoard>();

            if (eliteMatch != null)
            {
                DestroyImmediate(eliteMatch.gameObject);
            }


			item.transform.SetParent (contentTrans, false);
            item.transform.localPosition = Vector3.zero; 
			return item;
		}
		else
		{
		    // Nothing is created here: when the key has no pooled object, callers get null.
		    return null;
		}
	}

	public void push<T>(T o) where T : Component
	{//释放放回缓存池
        string tem = o.name;
		if(pool.ContainsKey(tem))
		{
			pool[tem].Add(o);
		}
		else
		{
			pool[tem] = new ArrayList {o};
		}
		// Unlike the string overload, this push does not skip objects already under the root. It
		// also uses the default SetParent, which keeps world position.
		o.transform.SetParent (rootContent_.transform);
		o.gameObject.SetActive(false);
	}
	public T pop<T>(RectTransform contentTrans, GameObject prefab = null) where T : Component
	{
		// The lookup key is the type's name followed by (Clone), so an object pushed by push<T> is
		// found again only when its name has exactly that form.
		string tem = typeof(T).ToString()+"(Clone)";
		if (pool.ContainsKey (tem) && pool [tem].Count > 0) {
			ArrayList target = pool [tem];
			int i = target.ToArray().Length - 1;
			var item = target [i] as T;
			target.RemoveAt (i);
			item.transform.SetParent (contentTrans.transform);
			item.gameObject.SetActive (true);
			return item;
		}else {
			// When nothing is pooled, the object comes from CMM.current.ui.show for the container
			// instead.
			var tem2 = CMM.current.ui.show<T>(contentTrans);
			return tem2;
		}
	}
    public void push(string prefabName, GameObject prefabGameObject)
    {
	    if(prefabGameObject.transform.parent == rootContent_.transform)
	    {
		    return;
	    }
	    string tem = prefabName;
	    if(pool.ContainsKey(tem))
	    {
		    pool[tem].Add(prefabGameObject);
	    }
	    else
	    {
		    pool[tem] = new ArrayList { prefabGameObject };
	    }
	    prefabGameObject.transform.SetParent (rootContent_.transform, false);
	    prefabGameObject.gameObject.SetActive(false);
    }
    [IFix.Core.IDTag(1)]
    public GameObject pop(string prefabName, string path, Transform contentTrans)
    {
        string tem = prefabName;
		GameObject item;
		if (pool.ContainsKey (tem) && pool [tem].Count > 0) {
		    ArrayList target = pool [tem];
		    int i = target.ToArray().Length - 1;
		    item = target [i] as GameObject;
		    target.RemoveAt (i);
		    item.gameObject.SetActive (true);
		} else {
            // When the key has no pooled object, the prefab is loaded from path through
            // ZalsaRexManager and a copy is instantiated.
            item = Instantiate(ZalsaRexManager.loadAsset<GameObject>(path)) ;
		}
		item.transform.SetParent (contentTrans, false);
        // Both branches end parented with local values kept, then moved to the container's origin.
        item.transform.localPosition = Vector3.zero;
		return item;
	}

    [IFix.Core.IDTag(0)]
    public GameObject pop(string prefabName, GameObject prefabGameObject, Transform contentTrans)
    {
        string tem = prefabName;
        GameObject item;
        if (pool.ContainsKey(tem) && pool[tem].Count > 0)
        {
            ArrayList target = pool[tem];
            int i = target.ToArray().Length - 1;
            item = target[i] as GameObject;
            target.RemoveAt(i);
            item.gameObject.SetActive(true);
        }
        else
        {
            item = Instantiate(prefabGameObject);
        }
        item.transform.SetParent(contentTrans, false);
        item.transform.localPosition = Vector3.zero;
        return item;
    }

    public void clear()
    {//清空缓存池

        // Only the original pool is emptied; poolCurrent and its root keep their entries.
        pool.Clear();

        Transform rootTransform = rootContent_.transform;

        // Children are destroyed from the last index down because DestroyImmediate removes them at
        // once, which would shift the indices still to come.
        for (int i = rootTransform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(rootTransform.GetChild(i).gameObject);
        }

    }

    public void clearPoolCurrent()
    {
        poolCurrent.Clear();

        Transform currentRootTransform = currentRootContent_.transform;

        for (int i = currentRootTransform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(currentRootTransform.GetChild(i).gameObject);
        }
    }

}
