/*
 * Closes this object's own transform when it is clicked, adding a Button in Start if none exists.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 绑定点击关闭按钮后行为
/// </summary>
public class CCClickCloseSelfController : MonoBehaviour
{

    private Button backBtn_;



    // Use this for initialization
    void Start()
    {
        backBtn_ = GetComponent<Button>();
        if (backBtn_ == null)
        {
            backBtn_ = gameObject.AddComponent<Button>();
        }
        backBtn_.onClick.AddListener(close);
    }

    void close()
    {

        transform.CCClose();
    }
}
