/*
 * Shows one system mail in a popup. loadData fills the title and body. If the mail has
 * attachments, it lists them with a claim button; if not, it picks a set of buttons by mail type.
 * Claiming runs OnConfirm, which asks the server for the attachments and then swaps the board for
 * a received panel that lists them again. Deleting, closing, replying and joining each run a
 * coroutine that syncs a server wrapper and copies its result with syncToMemory; on success most
 * of them destroy the popup. loadData must run before any button is pressed, because every handler
 * reads mail_.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SysMailItemConfirm : CCMaskBehaviour {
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
    protected Mail mail_;
    [SerializeField]
    protected RectTransform line_;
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

    private bool clickConfirm;

    /// <summary>
    /// Both delete buttons share one handler. GetButton_ destroys the popup directly, without the
    /// server calls that closeClick makes.
    /// </summary>
    private void Awake() {
        confirmButton_.onClick.AddListener(confirmClick);
        closeButton_.onClick.AddListener(closeClick);
        GetButton_.onClick.AddListener(Close);
        detButton_.onClick.AddListener(detete);
        detXButton_.onClick.AddListener(detete);
        callBackButton_.onClick.AddListener(callBack);
        joinButton_.onClick.AddListener(OnJoinClick);
    }

    /// <summary>
    /// Attachment rows are added under accessoryContentTrans_ and existing children are not
    /// cleared, so a second call adds a second set of rows.
    /// </summary>
    public void loadData(Mail mail) {
        mail_ = mail;
        // The title is hidden only for type 3 mails.
        titleText_.gameObject.SetActive(!(mail.type == 3));
        titleText_.text = mail.title;
        sendContextText_.text = mail.content;

        if (mail.accessory.Length >= 1) {
            confirmButton_.gameObject.SetActive(true);
            noAccessory_.gameObject.SetActive(true);
            detButton_.gameObject.SetActive(false);
            for (int i = 0, imax = mail.accessory.Length; i < imax; i++) {

                Accessory accessory = mail.accessory[i];
                SysMailItemConfirmAccessory item = CMM.current.ui.show<SysMailItemConfirmAccessory>(accessoryContentTrans_);
                item.loadData(accessory);
                // The popup's own transform is handed to each row, so the row's tip opens inside
                // this popup.
                item.boardParent = transform;
            }
        } else {
            confirmButton_.gameObject.SetActive(false);
            noAccessory_.gameObject.SetActive(false);

            // Mail without attachments picks buttons by type. Type 1 puts the sender name in the
            // title and shows reply and delete. Types 0 and 2 show only the X delete. Any other
            // type also shows join, but only while the player's club has societyId -1.
            if (mail.type == 0) {
                detButton_.gameObject.SetActive(false);
                detXButton_.gameObject.SetActive(true);
            } else if (mail.type == 1) {
                titleText_.text = mail.sendName;
                callBackButton_.gameObject.SetActive(true);
                detButton_.gameObject.SetActive(true);
                detXButton_.gameObject.SetActive(false);
                line_.gameObject.SetActive(true);
            } else if (mail.type == 2) {
                detButton_.gameObject.SetActive(false);
                detXButton_.gameObject.SetActive(true);
                callBackButton_.gameObject.SetActive(false);
                line_.gameObject.SetActive(false);
            } else {
                detButton_.gameObject.SetActive(false);
                detXButton_.gameObject.SetActive(true);
                callBackButton_.gameObject.SetActive(false);
                line_.gameObject.SetActive(false);
                joinButton_.gameObject.SetActive(GM.current.playerClub.societyId == -1);
            }
        }
    }

    private void callBack() {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(IECallBack());
    }
    /// <summary>
    /// The sender's club id is looked up first. If that lookup fails, clubId_ keeps its previous
    /// value and the send window still opens. closeClick then runs this popup's own close path.
    /// </summary>
    private IEnumerator IECallBack() {
        yield return StartCoroutine(IECheckID());
        SysSendMailItem SendBoardWindowItem = CMM.current.ui.show<SysSendMailItem>();
        MailItem item = new MailItem();
        item.badgeId = mail_.badgeId;
        item.borderId = mail_.borderId;
        item.clubId = clubId_;
        item.clubName = mail_.sendName;
        SendBoardWindowItem.onLoad(item);
        closeClick();
    }
    private IEnumerator IECheckID() {
        SearchClubIdByClubNameWrapper wrapper = new SearchClubIdByClubNameWrapper();
        wrapper.clubName = mail_.sendName;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError) {
            yield break;
        }
        wrapper.syncToMemory();
        clubId_ = wrapper.clubId;
    }
    private void detete() {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(IEdetete());
    }
    protected void closeClick() {
        StartCoroutine(OnClose());
    }
    /// <summary>
    /// A mail with no attachments and state 0 first gets its flag refreshed on the server, and a
    /// type 0 mail is then also deleted. A server error ends the coroutine and leaves the popup
    /// open.
    /// </summary>
    protected IEnumerator OnClose() {
        if (mail_.accessory.Length == 0 && mail_.state == 0) {
            RefreshClubFlagSysMailWrapper wrapper = new RefreshClubFlagSysMailWrapper();
            wrapper.mailId = mail_.id;
            yield return StartCoroutine(wrapper.sync());
            if (wrapper.hasServerError) {
                yield break;
            }
            wrapper.syncToMemory();
            if (mail_.type == 0) {
                yield return StartCoroutine(IEdetete());
            }
        }
        CMM.current.playSoundEffect("Audio/hitButton");
        Close();
        yield return new WaitForEndOfFrame();
    }
    /// <summary>
    /// The popup is destroyed only when the server delete succeeds; on error it stays open.
    /// </summary>
    private IEnumerator IEdetete() {
        DeleteClubSysMailWrapper wrapper = new DeleteClubSysMailWrapper();
        wrapper.mailId = mail_.id;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError) {
            yield break;
        }
        wrapper.syncToMemory();
        Close();
    }
    /// <summary>
    /// Destroying the GameObject also destroys its attachment rows and stops coroutines running on
    /// this behaviour.
    /// </summary>
    protected void Close() {
        DestroyImmediate(transform.gameObject);
    }

    protected void confirmClick() {
        CMM.current.playSoundEffect("Audio/receiveItems");
        StartCoroutine(OnConfirm());
    }
    /// <summary>
    /// Polls each frame until playerClub exists.
    /// </summary>
    protected IEnumerator OnConfirm() {
        while (GM.current.playerClub == null) {
            yield return new WaitForEndOfFrame();
        }
        if (mail_ == null) {
            yield break;
        }
        // clickConfirm blocks a second claim while one request is pending. It is cleared on error
        // and after success, so the claim can be retried.
        if (clickConfirm) {
            yield break;
        }
        clickConfirm = true;
        GetMailAccessoryWrapper wrapper = new GetMailAccessoryWrapper();
        wrapper.mailId = mail_.id;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError) {
            clickConfirm = false;
            yield break;
        }
        wrapper.syncToMemory();
        // Capital-L LoadData, not loadData: it shows the received panel built from the same mail_.
        LoadData(mail_);
        clickConfirm = false;
    }

    /// <summary>
    /// Hides the board, shows Get_, and adds a row per attachment under GetContent_, each bound to
    /// this popup as its tip parent.
    /// </summary>
    protected void LoadData(Mail mail) {
        Board_.gameObject.SetActive(false);
        Get_.gameObject.SetActive(true);
        for (int i = 0, imax = mail.accessory.Length; i < imax; i++) {

            Accessory accessory = mail.accessory[i];
            SysMailItemConfirmAccessory item = CMM.current.ui.show<SysMailItemConfirmAccessory>(GetContent_);
            item.loadData(accessory);
            item.boardParent = transform;
        }
    }

    protected void OnJoinClick() {
        StartCoroutine(IEJoin());
    }

    /// <summary>
    /// The request pairs the player's club id with the mail's societyId. On success the join button
    /// is hidden so it cannot be pressed again, and a localized message shows for 1.5 seconds.
    /// </summary>
    protected IEnumerator IEJoin() {
        AgreeInviteWrapper wrapper = new AgreeInviteWrapper();
        wrapper.clubId = GM.current.playerClub.id;
        wrapper.societyId = mail_.societyId;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError) {
            yield break;
        }
        wrapper.syncToMemory();
        joinButton_.gameObject.SetActive(false);
        CMM.current.ui.showSingletonMessage(l.localize("已加入公会！"), 1.5f);
    }





}
