/*
 * Hooks the serialized tacticianButton_ to tacticianClick, registering the listener once in Start
 * so every later click of that button invokes the handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnTactician : MonoBehaviour
{
    #region 字段&属性

    [SerializeField]
    protected Button tacticianButton_;

    #endregion

    #region  对外Unity方法

    ///
    /// Start
    /// 
    void Start()
    {
        tacticianButton_.onClick.AddListener(tacticianClick);
    }

    ///
    /// Update
    /// 
    void Update()
    {

    }

    #endregion

    #region  按钮事件

    protected void tacticianClick()
    {

    }

    #endregion
}
