/*
 * Shows the privacy policy and records the user's consent. Start wires the three buttons, decrypts
 * the text asset (the En variant when the system language is English) into a single
 * LoginNoticeItemMemo, and unticks the toggle. Agree does nothing but show a message until that
 * toggle is ticked; it then syncs the agreement for the current user, if any, and closes the board
 * unless the server reports an error. Refuse switches to the UpgradeApp scene level and loads
 * scene 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GamePactPrivacyBoard : CCMaskBehaviour {

    [SerializeField]
    protected RectTransform contentTrans_;
    [SerializeField]
    protected GameObject valueBoard_;

    [SerializeField]
    protected Button agreeBtn_;

    [SerializeField]
    protected Button refuseBtn_;

    [SerializeField]
    protected Toggle pactToggle_;

    [SerializeField]
    protected Button closeBtn_;

    void Start()
    {
        closeBtn_.onClick.AddListener(closeClick);
        agreeBtn_.onClick.AddListener(agreeClick);
        refuseBtn_.onClick.AddListener(refuseClick);
        UIExtend.CCRemoveAllChildren(contentTrans_);

        string path = "Data/Tables/GamePactPrivacy";
        if (CMM.current.useSystemLanguage == SystemLanguage.English)  //国际化
        {
            path = "Data/Tables/GamePactPrivacyEn";
        }
        string content = CMMBaseManager.loadAsset<TextAsset>(path).text;
        content = CCComTools.DecryptDES(content);
        CMM.current.ui.show<LoginNoticeItemMemo>(contentTrans_).loadData(content);
        // Unticked on every Start, so the user must tick it again before agree goes through.
        pactToggle_.isOn = false;
    }

    public void NewOrOldUser(bool isNew)
    {
        // New users get the close button and no valueBoard_; existing users get the opposite.
        valueBoard_.SetActive(!isNew);
        closeBtn_.gameObject.SetActive(isNew);
    }

    void closeClick()
    {
        // Looks only among active objects under the same parent; if no register board is found,
        // the board just closes.
        AccountRegisterBoard boardTip = transform.parent.GetComponentInChildren<AccountRegisterBoard>();
        if (boardTip != null)
        {
            boardTip.pactToggle_.isOn = true;
        }
        UIExtend.CCClose(transform, true);
    }

    void agreeClick()
    {
        if (pactToggle_.isOn)
        {
            StartCoroutine(IEAgreeClick());
        }
        else
        {
            CMM.current.ui.showSingletonMessage(DFCI.Loginlocalize("需勾选用隐私政策"), 1.5f);
        }
    }

    /// <summary>
    /// Unlike GamePactBoard, this syncs even when the user is already signed, and it ticks no
    /// toggle.
    /// </summary>
    IEnumerator IEAgreeClick()
    {
        // Before entering a server (signToken makes CMM.user) there is no user to sign for yet.
        if (CMM.current.user != null)
        {
            CMUserAgreement cma = new CMUserAgreement();
            cma.channelId = CMM.current.user.channelId;
            cma.cuid = CMM.current.user.cuid;
            cma.isSign = 1;
            cma.tdid2 = CMM.current.getIOSFCUUID();
            yield return StartCoroutine(cma.sync());
            // On a server error the coroutine ends here, so the board stays open and the user can
            // retry.
            if (cma.hasServerError)
                yield break;
            
        }

        UIExtend.CCClose(transform, true);
    }

    void refuseClick()
    {
        CMM.current.setCurrentSceneLevel(CMSceneLevel.UpgradeApp);
        Application.LoadLevel(1);
        UIExtend.CCClose(transform, true);
    }
}
