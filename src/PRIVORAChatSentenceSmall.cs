/*
 * Renders one small chat line as rich text and resizes the row to fit it. LoadData builds the
 * string, then AutoFit sets the row's height from the text.
 */
using UnityEngine;
using UnityEngine.UI;
using SuperScrollView;

public class PRIVORAChatSentenceSmall : MonoBehaviour {
    [SerializeField]
    protected Text messageText_;

    protected float minHight = 22;
    protected string replaceStr1 = "<color=#00000000>，，，，，，，，，</color>";
    protected string replaceStr2 = "<color=#00000000>，，，，</color>";

    protected bool isSystem;

    public void Init()
    {
    }

    public void LoadData(PRIVORAChatData data, int itemIndex)
    {
        // A null entry leaves the previous text in place.
        if (data == null)
        {
            return;
        }
        // Only the colon separator is tinted with the configured nickname colour. The club name
        // and message are appended exactly as PRIVORAChatData returns them.
        string name = string.Format("<color={0}>:</color>", data.privoraConfig.userNickNameColor);
        string message = data.getClubName() + name + data.getChatText();
        messageText_.text = message;
        AutoFit();
    }

    private void AutoFit()
    {
        // Forces the fitter to measure the new text before its height is read.
        messageText_.GetComponent<ContentSizeFitter>().SetLayoutVertical();
        float v = messageText_.GetComponent<RectTransform>().sizeDelta.y;
        // The height is floored at minHight: a 15-high text gives a 22-high row.
        if (v < minHight)
        {
            v = minHight;
        }
        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, v);
    }
}
