using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Shows the user agreement and records acceptance with the server; the toggle must be ticked
/// before agreeing does anything.
/// </summary>
public class GamePactBoard : CCMaskBehaviour {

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
	
	void Start ()
	{
        closeBtn_.onClick.AddListener(closeClick);
        agreeBtn_.onClick.AddListener(agreeClick);
        refuseBtn_.onClick.AddListener(refuseClick);
        UIExtend.CCRemoveAllChildren(contentTrans_);

        string path = "Data/Tables/GamePact";
        if (CMM.current.useSystemLanguage == SystemLanguage.English)  //国际化
        {
            path = "Data/Tables/GamePactEn";
        }
        string content = CMMBaseManager.loadAsset<TextAsset>(path).text;
        // The table asset is stored DES-encrypted, so it must be decrypted before display.
        content = CCComTools.DecryptDES(content);
        CMM.current.ui.show<LoginNoticeItemMemo>(contentTrans_).loadData(content);
        // Starts unticked so every opening needs an explicit tick.
        pactToggle_.isOn = false;
    }
	
	public void NewOrOldUser(bool isNew) {
        // New users get a close button, while existing users get the value board instead.
        valueBoard_.SetActive(! isNew);
        closeBtn_.gameObject.SetActive(isNew);
	}

    void closeClick()
    {
        AccountRegisterBoard boardTip = transform.parent.GetComponentInChildren<AccountRegisterBoard>();
        if (boardTip != null)
        {
            // Closing counts as acceptance on the register board, whose own toggle is ticked.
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
            CMM.current.ui.showSingletonMessage(DFCI.Loginlocalize("需勾选用户协议"), 1.5f);
        }
    }

    IEnumerator IEAgreeClick()
    {
        // Skips the server call when the user is already signed, so agreeing again sends nothing; before
        // entering a server (signToken makes CMM.user) there is no user to sign for yet.
        if (CMM.current.user != null && CMM.current.user.isSign != 1)
        {
            CMUserAgreement cma = new CMUserAgreement();
            cma.channelId = CMM.current.user.channelId;
            cma.cuid = CMM.current.user.cuid;
            cma.isSign = 1;
            cma.tdid2 = CMM.current.getIOSFCUUID();
            yield return StartCoroutine(cma.sync());
            // On a server error the board stays open and the login box's toggle stays unticked, so
            // the user can retry.
            if (cma.hasServerError)
                yield break;
            cma = null;
        }
        // The login box's toggle is the one phone login reads (the board hides it behind this one).
        LoginBox board = transform.parent.GetComponentInChildren<LoginBox>(true);
        if (board != null) {
            board.pactToggle_.isOn = true;
        }
        
        UIExtend.CCClose(transform, true);
    }

    void refuseClick() {
        // Setting the scene level before loading scene 1 lets that scene start at the update
        // screen.
        CMM.current.setCurrentSceneLevel(CMSceneLevel.UpgradeApp);
        Application.LoadLevel(1);
        UIExtend.CCClose(transform, true);
	}
}
