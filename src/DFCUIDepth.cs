/*
 * Sets this object's sorting order once at Start. For UI it uses a Canvas that overrides sorting,
 * adding the Canvas if it is missing. For non-UI it sets the order on every Renderer underneath.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/*
 * 控制UI界面深度排序
*/ 
public class DFCUIDepth : MonoBehaviour
{
    public bool isUI = true;
    public int order = 0;
    public bool isGraphic = false;

    void Start()
    {
        if (isUI)
        {
            try
            {
                Canvas canvas = this.GetComponent<Canvas>();
                if (canvas == null)
                {
                    canvas = this.gameObject.AddComponent<Canvas>();
                }
                // Without overrideSorting, a nested Canvas ignores its own sortingOrder and
                // follows its parent canvas.
                canvas.overrideSorting = true;
                canvas.sortingOrder = order;
                // isGraphic adds a GraphicRaycaster so this separate Canvas still receives clicks.
                if (isGraphic && this.GetComponent<GraphicRaycaster>() == null)
                {
                    this.gameObject.AddComponent<GraphicRaycaster>();
                }
            }
            catch (Exception err)
            {
                Debug.Log("DFCUIDepth start " + err);
            }
        }
        else
        {
            // GetComponentsInChildren includes this object's own Renderer and inactive-excluded
            // children.
            Renderer[] list = base.GetComponentsInChildren<Renderer>();
            foreach (var item in list)
            {
                item.sortingOrder = order;
            }
        }
    }
}
