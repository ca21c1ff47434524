/*
 * Start sets parent_ to the parent, or to the masked grandparent unless closeSelf_ is set. A click
 * calls RefreshData, which by default closes this object's own transform. Subclasses can override
 * it and use parent_.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// close self base
/// </summary>
public class CCCloseSelfBase : MonoBehaviour
{
    [SerializeField]
    protected bool closeSelf_ = false; //点击关闭按钮后是否关闭自身


    Button button_;


    protected Transform parent_;



    // Use this for initialization
    void Start()
    {
        button_ = GetComponent<Button>();

        parent_ = transform.parent;
        if (!closeSelf_)
        {
            //只关闭最高级面板
            if (parent_.parent != null && parent_.parent.GetComponent<CCMaskBehaviour>() != null)
            {
                parent_ = parent_.parent;
            }
        }
        button_.onClick.AddListener(RefreshData);
    }
    protected virtual void RefreshData()
    {
        transform.CCClose();
    }
}
