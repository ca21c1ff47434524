/*
 * Mail body view: loadData sets the title and content text and sizes the LayoutElement to a fixed
 * 15 lines of 27 units, giving 405, whatever line count the text generator reports.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORASysMailItemConfirmContext : MonoBehaviour
{
    #region 数据

    [UnityEngine.SerializeField]
    protected Text titleText_;
    [UnityEngine.SerializeField]
    protected Text sendContextText_;
    #endregion

    protected PRIVORAMail mail_;
    private LayoutElement layoutEle_;
    private const float single_line_height = 27;
    void Awake()
    {

        // The LayoutElement must be on the same GameObject, because loadData writes both heights
        // to it.
        layoutEle_ = GetComponent<LayoutElement>();
    }

    #region 操作

    public void loadData(PRIVORAMail mail)
    {
        mail_ = mail;
        titleText_.text = mail.title_;

        sendContextText_.text = mail.content_;
        // 这个延迟导致不能调整
        var cnt = sendContextText_.cachedTextGenerator.lineCount;
        cnt = 15;
        layoutEle_.minHeight = single_line_height * cnt;
        layoutEle_.preferredHeight = layoutEle_.minHeight;
    }
    #endregion
}
