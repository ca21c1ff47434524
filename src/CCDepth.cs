/*
 * Applies the serialized sort order to this object. UI objects with a CanvasRenderer get an
 * override-sorting Canvas, which is added if missing. Other objects set sortingOrder on every
 * Renderer on themselves and their children. maxOrder is shared by all instances and keeps the
 * highest order seen.
 */
using UnityEngine;
using System.Linq;

public class CCDepth : MonoBehaviour
{
    public int order;
    static int maxOrder = 0;

    // Use this for initialization
    void Start()
    {
        maxOrder = Mathf.Max(order, maxOrder);
        if (GetComponent<CanvasRenderer>() != null)
        {
            Canvas c = GetComponent<Canvas>();
            if (c == null)
            {
                c = gameObject.AddComponent<Canvas>();
            }
            c.overrideSorting = true;
            c.sortingOrder = order;
        }
        else
        {
            Renderer[] renders = GetComponentsInChildren<Renderer>();
            foreach (Renderer render in renders)
            {
                render.sortingOrder = order;
            }
            Renderer[] renders2 = GetComponents<Renderer>();
            foreach (Renderer render in renders2)
            {
                UnityEngine.Debug.Log(render.sortingOrder);
            }
        }

    }


}
