/*
 * Recycles GameObjects and components instead of destroying them. push parks an object, inactive,
 * under a hidden root and files it in a dictionary of per-name lists. pop hands back the most
 * recently parked one, reactivated under a given parent, or creates a new instance when that list
 * is empty. Two independent caches share this scheme, pool under rootContent_ and poolCurrent
 * under currentRootContent_, each with its own clear that empties the dictionary and destroys the
 * root's children. Awake must run before any push or clear, since those dereference the roots it
 * creates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class PRIVORAObjectPool : MonoBehaviour
{


    const string content_ = "_CachePrefab";
    /// <summary>
    /// Static, so every pool instance shares one root; Awake creates it only under the first pool
    /// to wake.
    /// </summary>
    static GameObject rootContent_ = null;
    Dictionary<string, ArrayList> pool = new Dictionary<string, ArrayList>();
    void Awake()
    {
        if (rootContent_ == null)
        {
            rootContent_ = new GameObject(content_);
            rootContent_.transform.SetParent(this.gameObject.transform);
        }
        if (currentRootContent_ == null)
        {
            currentRootContent_ = new GameObject(currentContent_);
            currentRootContent_.transform.SetParent(this.gameObject.transform);
        }
    }

    Dictionary<string, ArrayList> poolCurrent = new Dictionary<string, ArrayList>();
    const string currentContent_ = "_CurrentCachePrefab";
    static GameObject currentRootContent_ = null;
    public void pushCurrent(string prefabName, GameObject prefabGameObject)
    {
        // An object already under the current root is treated as already cached, so pushing it
        // twice adds no second list entry.
        if (prefabGameObject.transform.parent == currentRootContent_.transform)
        {
            return;
        }
        string name = prefabName;

        if (poolCurrent.ContainsKey(name))
        {
            poolCurrent[name].Add(prefabGameObject);
        }
        else
        {
            poolCurrent[name] = new ArrayList() { prefabGameObject };
        }
        prefabGameObject.transform.SetParent(currentRootContent_.transform, false);
        prefabGameObject.gameObject.SetActive(false);
    }
    public GameObject popCurrent(string prefabName, Transform contentTrans)
    {
        return null;
    }

    public void push<T>(T o) where T : Component
    {
        string name = o.name;

        if (pool.ContainsKey(name))
        {
            pool[name].Add(o);
        }
        else
        {
            pool[name] = new ArrayList() { o };
        }
        o.transform.SetParent(rootContent_.transform);
        o.gameObject.SetActive(false);
    }

    public T pop<T>(string path, Transform contentTrans, GameObject prefab = null) where T : Component
    {
        // The key is derived from the type, so for a component class Foo the lookup is
        // "Foo(Clone)"; it only finds objects that push<T> filed under a matching object name.
        string name = typeof(T).ToString() + "(Clone)";
        T o;
        if (pool.ContainsKey(name) && pool[name].Count > 0)
        {
            ArrayList list = pool[name];
            // Takes the last entry, so each list works as a stack and the newest pushed object is
            // reused first.
            int index = list.ToArray().Length - 1;
            o = list[index] as T;
            list.RemoveAt(index);
            
            o.transform.SetParent(contentTrans);
            o.transform.localPosition = Vector3.zero;
            o.gameObject.SetActive(true);
        }
        else
        {
            // On an empty or missing list, a new object comes from CMM.current.ui.show and is not
            // taken from the pool.
            o = CMM.current.ui.show<T>(path, contentTrans);
        }

        return o;
    }

    /// <summary>
    /// Prefab 缓存
    /// </summary>
    public void push(string prefabName, GameObject prefabGameObject)
    {
        if (prefabGameObject.transform.parent == rootContent_.transform)
        {
            return;
        }
        string name = prefabName;

        if (pool.ContainsKey(name))
        {
            pool[name].Add(prefabGameObject);
        }
        else
        {
            pool[name] = new ArrayList() { prefabGameObject };
        }
        prefabGameObject.transform.SetParent(rootContent_.transform, false);
        prefabGameObject.gameObject.SetActive(false);
    }


    public GameObject pop(string prefabName, string path, Transform contentTrans)
    {
        string name = prefabName;
        GameObject instance;
        if (pool.ContainsKey(name) && pool[name].Count > 0)
        {
            ArrayList list = pool[name];
            int index = list.ToArray().Length - 1;
            instance = list[index] as GameObject;
            list.RemoveAt(index);

            instance.gameObject.SetActive(true);

        }
        else
        {
            instance = Instantiate(PRIVORAGameManager.loadAsset<GameObject>(path));            
        }
        // Runs for both reused and new instances; worldPositionStays is false, so local values are
        // kept relative to the new parent before localPosition is zeroed.
        instance.transform.SetParent(contentTrans, false);
        instance.transform.localPosition = Vector3.zero;
        return instance;
    }

    public GameObject pop(string prefabName, GameObject prefabGameObject, Transform contentTrans)
    {
        string name = prefabName;
        GameObject instance;
        if (pool.ContainsKey(name) && pool[name].Count > 0)
        {
            ArrayList list = pool[name];
            int index = list.ToArray().Length - 1;
            instance = list[index] as GameObject;
            list.RemoveAt(index);

            instance.gameObject.SetActive(true);

        }
        else
        {
            instance = Instantiate(prefabGameObject);
        }
        instance.transform.SetParent(contentTrans, false);
        instance.transform.localPosition = Vector3.zero;
        return instance;
    }

    public void clear()
    {
        // Objects already popped out are neither in the dictionary nor under the root, so clearing
        // leaves them alone.
        pool.Clear();

        Transform trans = rootContent_.transform;
        // Walks children from the last index down, because DestroyImmediate removes each child at
        // once and would shift the indices of a forward loop.
        for (int i = trans.childCount - 1; i >= 0; --i)
        {
            DestroyImmediate(trans.GetChild(i).gameObject);
        }
    }
    public void clearPoolCurrent()
    {
        poolCurrent.Clear();

        Transform trans = currentRootContent_.transform;
        for (int i = trans.childCount - 1; i >= 0; --i)
        {
            DestroyImmediate(trans.GetChild(i).gameObject);
        }
    }
}
