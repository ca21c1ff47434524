/*
 * Redeem-code panel: confirm sends the entered code to the server. On success it stores the
 * result, shows the rewarded item group in a common confirm board and destroys itself. Close
 * returns to the settings board.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// 兑换码的面板
/// </summary>
public class PRIVORARedeemCodeBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Button confirmButton_;
    [SerializeField]
    protected InputField codeText_;

    [SerializeField]
    protected Button close_;

    void Awake()
    {
        confirmButton_.onClick.AddListener(click);
        close_.onClick.AddListener(clickClose);
    }

    void clickClose()
    {
        UIDFCExtend.PRIVORAClose(transform, true);
        CMM.current.ui.showPRIVORAScale<PRIVORASetBoard>("Prefabs/UI/Set/");
    }

    void click()
    {
        // An empty code is never sent: it plays a warning sound and shows a prompt for 1.5 seconds
        // instead.
        if (codeText_.text != "")
        {
            StartCoroutine(OnClick());
        }
        else
        {
            CMM.current.ui.showSingletonMessage(string.Format(DFCI.DFClocalize("请输入兑换码!")), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
        }
    }


    protected IEnumerator OnClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        PRIVORARedeemCodeWrapper wrapper = new PRIVORARedeemCodeWrapper();
        wrapper.redeemCode = codeText_.text;
        yield return this.StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
        {
            // On a server error the panel stays open, so the code can be edited and sent again.
            yield break;
        }

        wrapper.syncToMemory();

        PRIVORACommonConfirmBoard board = CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard>("Prefabs/Common/");
        board.StartCoroutine(board.loadData(wrapper.itemGroupStr));
        // The panel is destroyed only after the confirm board has started loading the reward data.
        DestroyImmediate(this.gameObject);
    }
}
