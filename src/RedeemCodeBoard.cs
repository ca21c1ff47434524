/*
 * Redeem-code dialog: confirm sends the typed code to the server through RedeemCodeWrapper, and on
 * success shows a CommonConfirmBoard that loads the returned item group, then destroys this board.
 * An empty field shows a localized warning for 1.5 seconds instead. Closing reopens ClubInfoBoard.
 */
using UnityEngine;
using UnityEngine.UI;

public class RedeemCodeBoard : CCMaskBehaviour {

    [SerializeField]
    protected Button confirmButton_;

    [SerializeField]
    protected InputField codeText_;
    
    [SerializeField]
    protected Button close_;
	
	void Awake () {
	    confirmButton_.onClick.AddListener(click);
        close_.onClick.AddListener(clickClose);
    }

    private void clickClose()
    {
        UIExtend.CCClose(transform,true);
        CMM.current.ui.show<ClubInfoBoard>();
    }

    void click()
    {
        // Only an exactly empty string is rejected; whitespace is sent as typed.
        if(codeText_.text != "")
        {
            StartCoroutine(OnClick());
        }
        else
        {
            CMM.current.ui.showSingletonMessage(string.Format(l.localize("请输入兑换码!")), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
        }
    }

    protected System.Collections.IEnumerator OnClick()
    {

        CMM.current.playSoundEffect("Audio/hitButton");
        // 兑换码的兑换处理
        var redeemCodeWrapper = new RedeemCodeWrapper();
        redeemCodeWrapper.redeemCode = codeText_.text;
        yield return StartCoroutine(redeemCodeWrapper.sync());
        if (redeemCodeWrapper.hasServerError)
        {
            // On a server error the board stays open with the code still entered.
            yield break;
        }
        redeemCodeWrapper.syncToMemory();

        var confirm = CMM.current.ui.show<CommonConfirmBoard>();
        // The coroutine runs on the confirm board, so it keeps going after this object is
        // destroyed below.
        confirm.StartCoroutine(confirm.loadData(redeemCodeWrapper.itemGroupStr));

        DestroyImmediate(gameObject);
    }

}
