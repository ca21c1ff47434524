/*
 * Adds a name label and two exclusive markers, selected and next, switched by `setSelect` and
 * `setNext`.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using IFix;
using IFix.Core;

public class PRIVORAItemComposedDisplayItem : PRIVORAItemComposeDisplayItem
{
    [SerializeField]
    protected RectTransform selectedTrans_;

    [SerializeField]
    protected RectTransform nextTrans_;

    [SerializeField]
    protected Text nameText_;

    /// <summary>
    /// The base `loadData(ct)` dispatches here, so the name is filled on both load paths.
    /// </summary>
    public override void loadData(PRIVORAItem item)
    {
        base.loadData(item);
        nameText_.text = item.name;
    }

    public void setSelect()
    {
        selectedTrans_.gameObject.SetActive(true);
        nextTrans_.gameObject.SetActive(false);
    }

    public void setNext()
    {
        selectedTrans_.gameObject.SetActive(false);
        nextTrans_.gameObject.SetActive(true);
    }
}
