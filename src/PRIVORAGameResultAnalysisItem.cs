/*
 * One row of a result comparison: loadData writes a title, our value and their value into three
 * Text fields, and bgEnable reads or switches the row's background Image directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAGameResultAnalysisItem : MonoBehaviour{

    [SerializeField]
    protected Image image_;

    [SerializeField]
    protected Text title_;

    [SerializeField]
    protected Text our_;

    [SerializeField]
    protected Text their_;
    /// <summary>
    /// 设置背景的开关
    /// </summary>
    public bool bgEnable
    {
        get
        {
            return image_.enabled;
        }
        set
        {
            image_.enabled = value;
        }
    }
    /// <summary>
    /// 传入要加载的数据
    /// </summary>
    /// <param name="title"></param>
    /// <param name="our"></param>
    /// <param name="their"></param>
    public void loadData(string title, string our, string their)
    {
        // The strings are shown as given, so callers format any numbers.
        title_.text = title;
        our_.text = our;
        their_.text = their;
    }
}
