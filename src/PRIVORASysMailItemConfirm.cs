/*
 * Shows one club system mail in a popup and, depending on whether it carries accessories and on
 * its type, offers claiming, replying, deleting or joining a society. loadData fills the texts and
 * toggles the buttons. Each button handler wired in Awake starts a coroutine that calls a server
 * wrapper's sync, stops on hasServerError, and otherwise calls syncToMemory before acting. Most of
 * these handlers then destroy the popup through Close. The handlers read the mail stored by
 * loadData, so loadData has to run before any button is clicked.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORASysMailItemConfirm : PRIVORAMaskBehaviour
{

    [SerializeField]
    protected Button confirmButton_;

    [SerializeField]
    protected Button closeButton_;

    [SerializeField]
    protected RectTransform accessoryContentTrans_;

    [SerializeField]
    protected Text titleText_;

    [SerializeField]
    protected Text sendContextText_;

    [SerializeField]
    protected RectTransform noAccessory_;

    protected PRIVORAMail mail_;

    [SerializeField]
    protected GameObject Board_;

    [SerializeField]
    protected GameObject Get_;

    [SerializeField]
    protected RectTransform GetContent_;

    [SerializeField]
    protected Button GetButton_;

    [SerializeField]
    protected Button callBackButton_;

    [SerializeField]
    protected Button detButton_;

    [SerializeField]
    protected Button detXButton_;

    [SerializeField]
    protected Button joinButton_;

    private int clubId_;


    /// <summary>
    /// detButton_ and detXButton_ share one delete handler, while GetButton_ destroys the popup
    /// without any server call.
    /// </summary>
    private void Awake()
    {
        confirmButton_.onClick.AddListener(confirmClick);
        closeButton_.onClick.AddListener(closeClick);
        GetButton_.onClick.AddListener(Close);
        detButton_.onClick.AddListener(detete);
        detXButton_.onClick.AddListener(detete);
        callBackButton_.onClick.AddListener(callBack);
        joinButton_.onClick.AddListener(OnJoinClick);
    }

    public void loadData(PRIVORAMail mail) {
        mail_ = mail;
        // The title is hidden only for type 3 mails.
        titleText_.gameObject.SetActive(mail.type != 3);
        titleText_.text = mail.title_;
        sendContextText_.text = mail.content_;

        // With accessories, one accessory prefab is created under accessoryContentTrans_ per
        // entry, and the early return leaves the reply, delete-X and join buttons as the prefab
        // set them; noAccessory_ is activated in this branch and deactivated in the other.
        if (mail.accessory.Length >= 1)
        {
            confirmButton_.gameObject.SetActive(true);
            noAccessory_.gameObject.SetActive(true);
            detButton_.gameObject.SetActive(false);
            for (int i = 0, imax = mail.accessory.Length; i < imax; i++)
            {
                PRIVORAAccessory accessory = mail.accessory[i];
                PRIVORASysMailItemConfirmAccessory om = CMM.current.ui.show<PRIVORASysMailItemConfirmAccessory>("Prefabs/UI/Mail/", accessoryContentTrans_);
                om.loadData(accessory);
                // Each accessory item gets this popup's transform as its boardParent.
                om.boardParent = transform;
            }
            return;
        }

        confirmButton_.gameObject.SetActive(false);
        noAccessory_.gameObject.SetActive(false);

        if (mail.type == 0)
        {
            detButton_.gameObject.SetActive(false);
            detXButton_.gameObject.SetActive(true);
        }
        else if (mail.type == 1)
        {
            // For type 1 the title shows the sender name instead, and both reply and delete are
            // offered.
            titleText_.text = mail.sendName;
            callBackButton_.gameObject.SetActive(true);
            detButton_.gameObject.SetActive(true);
            detXButton_.gameObject.SetActive(false);
        }
        else if (mail.type == 2)
        {

            detButton_.gameObject.SetActive(false);
            detXButton_.gameObject.SetActive(true);
            callBackButton_.gameObject.SetActive(false);
        }
        else
        {

            detButton_.gameObject.SetActive(false);
            detXButton_.gameObject.SetActive(true);
            callBackButton_.gameObject.SetActive(false);
            // Any type other than 0, 1 or 2 reaches here, and join is shown only while the
            // player's club societyId is -1.
            joinButton_.gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.societyId == -1);
        }
    }

    private void callBack()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(IECallBack());
    }

    /// <summary>
    /// Waits one frame, then opens a send-mail popup prefilled with the sender's club id, name,
    /// badge and border. It then runs closeClick, so an unread mail may also be flagged or deleted.
    /// </summary>
    private IEnumerator IECallBack()
    {
        yield return null;
        PRIVORASysSendMailItem om = CMM.current.ui.showPRIVORAScale<PRIVORASysSendMailItem>("Prefabs/UI/Mail/");
        PRIVORAMailItem sendMail = new PRIVORAMailItem();
        sendMail.badgeId = mail_.badgeId;
        sendMail.borderId = mail_.borderId;
        sendMail.clubId = mail_.sendId;

        sendMail.clubName = mail_.sendName;
        om.onLoad(sendMail);
        closeClick();
    }

    /// <summary>
    /// clubId_ is assigned only when the lookup succeeds; on a server error it keeps its previous
    /// value.
    /// </summary>
    private IEnumerator IECheckID()
    {
        var wrapper = new PRIVORASearchClubIdByClubNameWrapper();
        wrapper.clubName = mail_.sendName;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
            yield break;

        wrapper.syncToMemory();
        clubId_ = wrapper.clubId;
    }

    private void detete()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(IEdetete());
    }

    protected void closeClick() {
        StartCoroutine(OnClose());
    }

    protected IEnumerator OnClose()
    {
        // Only unread (state 0) mails without accessories are flagged on the server, and a server
        // error aborts here, leaving the popup open.
        if (mail_.accessory.Length == 0 && mail_.state == 0)
        {
            var wrapper = new PRIVORARefreshClubFlagSysMailWrapper();
            wrapper.mailId = mail_.id;
            yield return StartCoroutine(wrapper.sync());
            if (wrapper.hasServerError)
                yield break;

            wrapper.syncToMemory();

            if (mail_.type == 0)
            {
                // A flagged type 0 mail is also deleted, and IEdetete destroys the popup itself on
                // success.
                yield return StartCoroutine(IEdetete());
            }

        }

        CMM.current.playSoundEffect("Audio/hitButton");
        Close();
        yield return new WaitForEndOfFrame();
    }


    private IEnumerator IEdetete()
    {
        var wrapper = new PRIVORADeleteClubSysMailWrapper();
        wrapper.mailId = mail_.id;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
            yield break;

        wrapper.syncToMemory();
        Close();
    }

    protected void Close()
    {
        // DestroyImmediate removes the object at once, which also stops coroutines running on this
        // component.
        DestroyImmediate(transform.gameObject);
    }

    protected void confirmClick()
    {
        CMM.current.playSoundEffect("Audio/receiveItems");
        StartCoroutine(OnConfirm());
    }

    private bool clickConfirm;

    protected IEnumerator OnConfirm()
    {
        // Waits frame by frame until the player's club data is loaded.
        while (DFCGM.current.PRIVORAPlayerClub == null)
        {
            yield return new WaitForEndOfFrame();
        }

        if (mail_ == null)
            yield break;
        // clickConfirm drops repeated clicks while a claim is in flight, and it is reset on a
        // server error so the user can retry.
        if (clickConfirm)
            yield break;
        clickConfirm = true;
        PRIVORAGetMailAccessoryWrapper wrapper = new PRIVORAGetMailAccessoryWrapper();
        wrapper.mailId = mail_.id;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            clickConfirm = false;
            yield break;
        }

        wrapper.syncToMemory();

        PRIVORACommonConfirmBoard board = CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard>("Prefabs/Common/");
        // The reward board runs its own coroutine, so it keeps working after this popup is
        // destroyed on the next line.
        board.StartCoroutine(board.loadData(wrapper.itemGroup));

        Close();
        clickConfirm = false;
    }


    protected void OnJoinClick()
    {
        StartCoroutine(IEJoin());
    }

    protected IEnumerator IEJoin()
    {
        // Joins using the player's club id and the society id carried by the mail. On success it
        // hides the join button and shows a localized message for 1.5 seconds, and the popup stays
        // open.
        var wrapper = new PRIVORAAgreeInviteWrapper();
        wrapper.clubId = DFCGM.current.PRIVORAPlayerClub.id;
        wrapper.societyId = mail_.societyId;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
            yield break;

        wrapper.syncToMemory();

        joinButton_.gameObject.SetActive(false);
        CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已加入公会！"), 1.5f);
    }
}
