/*
 * Fills a system mail popup's title and body text and sizes its layout height. Awake must fetch
 * the LayoutElement before loadData uses it.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 系统邮箱确认弹窗
/// </summary>
public class SysMailItemConfirmContext : MonoBehaviour
{
    [SerializeField]
    protected Text titleText_;

    [SerializeField]
    protected Text sendContextText_;

    protected Mail mail_;

    private LayoutElement layoutEle_;

    //单行文本高度
    private const float single_line_height=27.0f;

    private void Awake()
    {
        layoutEle_ = GetComponent<LayoutElement>();
    }

    public void loadData(Mail mail)
    {
        mail_ = mail;
        titleText_.text = mail.title;
        sendContextText_.text = mail.content;
        var lineCount = sendContextText_.cachedTextGenerator.lineCount;
        // Because lineCount is set to 15 here, the minimum and preferred heights are always 27 ×
        // 15 = 405.
        lineCount = 15;
        layoutEle_.minHeight = single_line_height * lineCount;
        layoutEle_.preferredHeight = layoutEle_.minHeight;
    }
}
