/*
 * Drives a two-tab Unity panel: a mailbox and a feedback chat, both fed from the club data on
 * DFCGM.current.PRIVORAPlayerClub. The mail tab syncs mail through a server wrapper, then rebuilds
 * one item per mail over successive frames; its buttons claim every attachment or delete read mail
 * and re-sync. The feedback tab lists conversation ids in a history column and shows one
 * conversation in a LoopListView2 chat, asking the server again when a refresh flag is set or the
 * first message is three or more days old. Start must wait for the club data, sync mail, open the
 * mail tab and only then register listeners, which OnDestroy removes before saving the latest GM
 * reply ids to disk.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using SuperScrollView;

public class PRIVORASysMailBoard : PRIVORAMaskBehaviour {
	[SerializeField]
	protected GameObject leftImageButtons_;
	[SerializeField]
	protected GameObject rightBoard_;
    [SerializeField]
    protected Text title_;
	[SerializeField]
	private Button[] btn_;
	[SerializeField]
	private GameObject[] select_;
	[SerializeField]
	private GameObject[] board_;
    [SerializeField]
    protected RectTransform contentEmailTrans_;
    [SerializeField]
    private Button clearReadMailBtn_;
    [SerializeField]
    protected Text noMoreEmailsText_;
    [SerializeField]
    private Button btnAllRecive_;
    [SerializeField]
    protected GameObject redPoint_;

    [SerializeField]
    protected RectTransform contentHistoryTrans_;
    [SerializeField]
    protected GameObject listBoard_;
    [SerializeField]
    protected LoopListView2 mLoopListView;
    [SerializeField]
    protected RectTransform contentOpinionTrans_;
    [SerializeField]
    protected InputField inputText_;
    [SerializeField]
    protected Button btnSend_;
    [SerializeField]
    private GameObject startTip_;
    [SerializeField]
    private Button btnNewOpinion_;
    [SerializeField]
    private GameObject newOpinionTip_;

    /// <summary>
    /// Held so a new reload can stop a running one before starting, keeping two coroutines from
    /// filling the same container at once.
    /// </summary>
    private IEnumerator reloadMailsIEnumerator_;
    private IEnumerator reloadSuggestIEnumerator_;
    private List<PRIVORASuggestionId> suggestIdList_;
    /// <summary>
    /// Row 0 of the history list after GetSuggestionList, or whichever row ChangeSelect last
    /// received.
    /// </summary>
    private PRIVORAOpinionSelectItem lastOpinionSelectItem_;
    /// <summary>
    /// The list bound to the chat view; OnGetItemByIndex indexes into it, so it must not shrink
    /// below opinionCount while the view is live.
    /// </summary>
    private List<PRIVORASuggestionInfo> suggestionInfos_;
    /// <summary>
    /// Item count last handed to the list view, used as the bounds check in OnGetItemByIndex.
    /// </summary>
    protected int opinionCount;
    /// <summary>
    /// The first LoadChat call must run InitListView; every later call only resizes the list.
    /// </summary>
    private bool init_ = true;
    /// <summary>
    /// Forces the next LoadChat to scroll to the newest message whatever the current scroll
    /// position.
    /// </summary>
    private bool jumpToLast;
    /// <summary>
    /// Set once the feedback tab is opened; OnDestroy writes suggestion data to disk only then.
    /// </summary>
    private bool saveData;

    private void Awake() {
		btn_[0].onClick.AddListener(clickEmail);
        btn_[1].onClick.AddListener(clickOpinion);
        clearReadMailBtn_.onClick.AddListener(clearReadMail);
        btnAllRecive_.onClick.AddListener(AllReciveMail);
        btnSend_.onClick.AddListener(SendButtonClick);
        btnNewOpinion_.onClick.AddListener(NewOpinionButtonClick);
        redPoint_.SetActive(DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.OpinionNew));
	}
	
	private IEnumerator Start() {
        for (int i = 0; i < select_.Length; i++) {
			select_[i].SetActive(false);
		}
        // Waits until the club data exists, since the listeners and mail list below all go through
        // PRIVORAPlayerClub. Awake reads PRIVORAPlayerClub before this wait runs.
        while (DFCGM.current.PRIVORAPlayerClub == null) { yield return new WaitForEndOfFrame(); }
        UIDFCExtend.PRIVORAPlayLeftAnimator (leftImageButtons_.transform);
		UIDFCExtend.PRIVORAPlayRightAnimator (rightBoard_.transform);
		// The mail sync finishes before clickEmail reads the sorted mails, so the first render
		// shows server data.
		yield return StartCoroutine(rushMail ());
        clickEmail();
        // Listeners are added after the first load; later club data changes rerun onDataChanged
        // and the suggestion push goes to onDataOpinionChanged.
        DFCGM.current.PRIVORAPlayerClub.addEventListener(onDataChanged);
        DFCGM.current.PRIVORAPlayerClub.addPushEventListener("notifyClubSuggestionReback", onDataOpinionChanged);
        yield return new WaitForEndOfFrame();
    }

    // 邮件

    private void clickEmail() {
        title_.text = "收件箱";
        SelectImage(0);
        board_[0].SetActive(true);
        board_[1].SetActive(false);
        // Rebuilds the mail list each time the tab is opened.
        onDataChanged();
    }

    private void clickOpinion() {
        title_.text = "意见反馈";
        SelectImage(1);
        board_[1].SetActive(true);
        board_[0].SetActive (false); 
        jumpToLast = true;
        LoadOpinionData();
        redPoint_.SetActive(false);
        DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.OpinionNew);
        saveData = true;
    }

    private void SelectImage(int index) {
        if (index > select_.Length) {
            return;
        }
        for (int i = 0; i < select_.Length; i++) {
            select_[i].SetActive(index == i);
        }
    }

    private void onDataChanged() {
        if (reloadMailsIEnumerator_ != null) {
            StopCoroutine(reloadMailsIEnumerator_);
        }
        // The sorted mail array is read now and handed to the coroutine, so mail changes after
        // this point need another onDataChanged call.
        reloadMailsIEnumerator_ = reloadEmail(DFCGM.current.PRIVORAPlayerClub.getSortedMails());
        StartCoroutine(reloadMailsIEnumerator_);
    }

    private IEnumerator rushMail() {
        PRIVORAMailWrapper privoraMailWrapper = new PRIVORAMailWrapper();
        yield return StartCoroutine(privoraMailWrapper.sync());
        // On a server error memory is left untouched and the caller carries on with the data it
        // already holds.
        if(privoraMailWrapper.hasServerError) {
            yield break;
        }
        privoraMailWrapper.syncToMemory();
    }

    protected IEnumerator reloadEmail(PRIVORAMail[] mails) {
        if (mails == null) {
            yield break;
        }
        // An empty array shows the no-mail text and changes the MAIL_NEW red point state.
        noMoreEmailsText_.gameObject.SetActive(mails.Length == 0);
        if (mails.Length == 0)
        {
            DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.MAIL_NEW);
        }
        UIDFCExtend.PRIVORARemoveAllChildren(contentEmailTrans_);
        bool haveUncheckAccessory = false;
        for (int i = 0, il = mails.Length; i < il; ++i)
        {
            PRIVORAMail mail = mails[i];
            // Items are created one per frame, so 20 mails take 20 frames to appear.
            CMM.current.ui.show<PRIVORASysMailItem>("Prefabs/UI/Mail/", contentEmailTrans_).loadData(mail);
            // Set at most once; if no mail carries a non-empty accessory array, the
            // MAIL_Recive_NEW red point state is changed after the loop.
            if (!haveUncheckAccessory && mail.accessory != null && mail.accessory.Length != 0)
            {
                haveUncheckAccessory = true;
            }
            yield return new WaitForEndOfFrame();
        }
        if (!haveUncheckAccessory)
        {
            DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.MAIL_Recive_NEW);
        }

    }

    private void AllReciveMail() {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(IEAllReciveMail());
    }

    private IEnumerator IEAllReciveMail()
    {
        PRIVORAGetAllMailAccessoryWrapper m = new PRIVORAGetAllMailAccessoryWrapper();
        yield return StartCoroutine(m.sync());
        if (m.hasServerError)
        {
            yield break;
        }
        m.syncToMemory();
        // The confirm board with the claimed item group opens only when the server returned at
        // least one mail id; otherwise a message is shown.
        if (m.mailIds != null && m.mailIds.Length > 0)
        {
            PRIVORACommonConfirmBoard confirmBoard = CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard>("Prefabs/Common/");
            StartCoroutine(confirmBoard.loadData(m.itemGroup));
        }
        else
        {
            CMM.current.ui.showSingletonMessage(string.Format(DFCI.DFClocalize("没有可以领取的邮件！")), 1.5f);
        }
    }

    private void clearReadMail() {
        CMM.current.playSoundEffect("Audio/hitButton");
        base.StartCoroutine(IEClearReadMail());
    }

    private IEnumerator IEClearReadMail()
    {
        PRIVORADeleteReadedMailsByClubIdWrapper m = new PRIVORADeleteReadedMailsByClubIdWrapper();
        yield return StartCoroutine(m.sync());
        if (m.hasServerError)
        {
            yield break;
        }
        m.syncToMemory();
        // After deletion the mail is synced again and the tab redrawn, so the list drops the
        // removed mail.
        yield return StartCoroutine(rushMail());
        clickEmail();
        CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已读邮件已清空！"), 1.5f);
    }

    /// <summary>
    /// True when a conversation with at least one message is loaded.
    /// </summary>
    private bool isConstainCurrentSuggestion
    {
        get
        {
            return suggestionInfos_ != null && suggestionInfos_.Count > 0;
        }
    }

    // 意见反馈

    private void LoadOpinionData() {

        if (reloadSuggestIEnumerator_ != null) {
            StopCoroutine(reloadSuggestIEnumerator_);
        }
        reloadSuggestIEnumerator_ = GetSuggestionList();
        StartCoroutine(reloadSuggestIEnumerator_);
    }

    private void onDataOpinionChanged() {
        suggestionInfos_ = DFCGM.current.PRIVORAPlayerClub.suggestionInfos;
        if (isConstainCurrentSuggestion)
        {
            if (board_[0].activeSelf)
            {
                redPoint_.SetActive(DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.OpinionNew));
            }
            else
            {
                // With the feedback tab open, the chat reloads only when the selected history
                // row's id matches the suggestion id of the first message, so an older
                // conversation being viewed is not replaced.
                if (lastOpinionSelectItem_.suggestionId_.Id == suggestionInfos_[0].suggestionId)
                {
                    LoadCurrentSuggestionInfos(suggestionInfos_);
                }
            }
        }
        else
        {
            // With no current messages the whole history list is rebuilt, which may ask the server
            // again.
            if (reloadSuggestIEnumerator_ != null)
            {
                StopCoroutine(reloadSuggestIEnumerator_);
            }
            reloadSuggestIEnumerator_ = GetSuggestionList();
            StartCoroutine(reloadSuggestIEnumerator_);
        }
    }

    private IEnumerator GetSuggestionList() {
        suggestIdList_ = DFCGM.current.PRIVORAPlayerClub.suggestIdList;
        suggestionInfos_ = DFCGM.current.PRIVORAPlayerClub.suggestionInfos;
        if (isConstainCurrentSuggestion)
        {
            // If serverTime is five days after the first message, Days is 5, which is at least 3,
            // so a server refresh is forced.
            TimeSpan timeSpan = DFCGM.current.PRIVORAPlayerClub.serverTime - suggestionInfos_[0].time;
            if(timeSpan.Days >= 3)
            {
                DFCGM.current.PRIVORAPlayerClub.toRequestSuggestion = true;
            }
        }
        if (DFCGM.current.PRIVORAPlayerClub.toRequestSuggestion)
        {
            // Cleared before the request, so a server error leaves it false and later calls use
            // the cached lists.
            DFCGM.current.PRIVORAPlayerClub.toRequestSuggestion = false;
            PRIVORAGetSuggestionIdListWrapper wrapper = new PRIVORAGetSuggestionIdListWrapper();
            yield return StartCoroutine(wrapper.sync());
            if (wrapper.hasServerError)
            {
                yield break;
            }
            wrapper.syncToMemory();
            suggestIdList_ = DFCGM.current.PRIVORAPlayerClub.suggestIdList;
            // Only when the first id has status 0 are its messages fetched as the current
            // conversation; otherwise the cached messages are cleared.
            if (suggestIdList_ != null && suggestIdList_.Count > 0 && suggestIdList_[0].status == 0)
            {
                PRIVORAGetSuggestionInfoWrapper wrapper1 = new PRIVORAGetSuggestionInfoWrapper();
                wrapper1.suggestionId = suggestIdList_[0].Id;
                wrapper1.isCurrent = true;
                yield return StartCoroutine(wrapper1.sync());
                if (wrapper1.hasServerError)
                {
                    yield break;
                }
                wrapper1.syncToMemory();
                suggestionInfos_ = DFCGM.current.PRIVORAPlayerClub.suggestionInfos;
            }
            else
            {
                if (DFCGM.current.PRIVORAPlayerClub.suggestionInfos != null)
                {
                    DFCGM.current.PRIVORAPlayerClub.suggestionInfos.Clear();
                }
            }
        }

        if (!isConstainCurrentSuggestion)
        {
            // With no messages loaded and either no ids or a first id of status 1, a row with Id 0
            // and status 0 is put on top so the history list offers a new conversation;
            // OnSendButtonClick later swaps in the server's id.
            if (suggestIdList_.Count == 0 || (suggestIdList_.Count > 0 && suggestIdList_[0].status == 1))
            {
                PRIVORASuggestionId privoRaSuggestionId = new PRIVORASuggestionId();
                privoRaSuggestionId.Id = 0;
                privoRaSuggestionId.status = 0;
                suggestIdList_.Insert(0, privoRaSuggestionId);
            }
        }

        UIDFCExtend.PRIVORARemoveAllChildren(contentHistoryTrans_);
        for (int i = 0, count = suggestIdList_.Count; i < count; ++i)
        {
            PRIVORAOpinionSelectItem privoRaOpinionSelectItem 
                = CMM.current.ui.show<PRIVORAOpinionSelectItem>("Prefabs/UI/Mail/", contentHistoryTrans_);
            privoRaOpinionSelectItem.LoadData(suggestIdList_[i]
                , this);
            // Row 0 becomes the selected row, matching the conversation loaded next.
            if(i == 0)
            {
                lastOpinionSelectItem_ = privoRaOpinionSelectItem;
            }
            yield return new WaitForEndOfFrame();
        }
        // Binds whatever messages remain, which may be none, in which case the new-opinion prompt
        // shows instead of the chat.
        LoadCurrentSuggestionInfos(suggestionInfos_);
    }

    /// <summary>
    /// Shows the chat with input controls when messages exist, or only the new-opinion button when
    /// none do; clear empties the list view before reloading.
    /// </summary>
    public void LoadCurrentSuggestionInfos(List<PRIVORASuggestionInfo> suggestionInfos, bool clear = false)
    {
        suggestionInfos_ = suggestionInfos;
        listBoard_.gameObject.SetActive(isConstainCurrentSuggestion);
        newOpinionTip_.SetActive(!isConstainCurrentSuggestion);
        btnNewOpinion_.gameObject.SetActive(!isConstainCurrentSuggestion);
        if (isConstainCurrentSuggestion)
        {
            startTip_.gameObject.SetActive(true);
            inputText_.gameObject.SetActive(true);
            btnSend_.gameObject.SetActive(true);
            if(clear)
            {
                Clear();
            }
            LoadChat(init_);
            init_ = false;
        }
        else
        {
            btnNewOpinion_.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows an older conversation read-only by hiding the input, send button, tip and new-opinion
    /// controls.
    /// </summary>
    public void LoadHistorySuggestionInfos(List<PRIVORASuggestionInfo> suggestionInfos)
    {
        suggestionInfos_ = suggestionInfos;
        listBoard_.gameObject.SetActive(true);
        startTip_.gameObject.SetActive(false);
        inputText_.gameObject.SetActive(false);
        btnSend_.gameObject.SetActive(false);
        newOpinionTip_.SetActive(false);
        btnNewOpinion_.gameObject.SetActive(false);
        Clear();
        LoadChat(init_);
        init_ = false;
    }

    /// <summary>
    /// Hides the previous row's highlight, stores the new row and makes the next LoadChat jump to
    /// the newest message.
    /// </summary>
    public void ChangeSelect(PRIVORAOpinionSelectItem privoRaOpinionSelectItem)
    {
        if(lastOpinionSelectItem_ != null)
        {
            lastOpinionSelectItem_.HideSelect();
        }
        lastOpinionSelectItem_ = privoRaOpinionSelectItem;
        jumpToLast = true;
    }

    public PRIVORAOpinionSelectItem lastOpinionSelectItem
    {
        get
        {
            return lastOpinionSelectItem_;
        }
    }

    /// <summary>
    /// Keeps the chat at the bottom on new data: it scrolls to the last item when jumpToLast is set
    /// or the view is already within 0.01 of the bottom.
    /// </summary>
    public void LoadChat(bool init = false)
    {
        opinionCount = suggestionInfos_.Count;
        if (init)
        {
            mLoopListView.InitListView(opinionCount, OnGetItemByIndex);
        }
        else
        {
            mLoopListView.SetListItemCount(opinionCount, false);
        }

        if (jumpToLast || mLoopListView.ScrollRect.verticalNormalizedPosition <= 0.01f)
        {
            jumpToLast = false;
            // With 12 messages this moves to index 11 at offset 0; with none it passes index -1.
            mLoopListView.MovePanelToItemIndex(opinionCount - 1, 0);
        }
    }

    /// <summary>
    /// Item factory for LoopListView2; returns null for an index outside 0 to opinionCount - 1 or
    /// for a null entry.
    /// </summary>
    protected LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
    {
        if (index < 0 || index >= opinionCount)
        {
            return null;
        }

        PRIVORASuggestionInfo item = suggestionInfos_[index];
        if (item == null)
        {
            return null;
        }

        LoopListViewItem2 loopListViewItem = null;

        // A non-empty replyGm picks the GM prefab and anything else the player prefab; both names
        // must match templates set on the list view.
        if (item.replyGm != string.Empty)
        {
            loopListViewItem = listView.NewListViewItem("PRIVORAOpinionItemGm");
        }
        else
        {
            loopListViewItem = listView.NewListViewItem("PRIVORAOpinionItemSelf");
        }
        PRIVORAOpinionItem opinionItem = loopListViewItem.GetComponent<PRIVORAOpinionItem>();

        if (loopListViewItem.IsInitHandlerCalled == false)
        {
            loopListViewItem.IsInitHandlerCalled = true;
        }

        opinionItem.LoadData(item, index);

        return loopListViewItem;
    }

    public virtual void Clear()
    {
        mLoopListView.SetListItemCount(0, false);
    }

    private void SendButtonClick()
    {
        // Whitespace-only input is rejected with a warning sound before the forbidden-word check.
        if (inputText_.text.Trim() == "")
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("输入的内容为空！"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }

        // Starts true and turns false when the trimmed text contains any forbidden word from the
        // configured table; sending happens only while it stays true.
        Boolean isContainIllegalWord = true;
        PRIVORAForbidWord[] privoRaForbidWords = PRIVORAEntityFactory.createBySource<PRIVORAForbidWord>();
        for (int i = 0, count = privoRaForbidWords.Length; i < count; ++i)
        {
            if (inputText_.text.Trim().Contains(privoRaForbidWords[i].character))
            {
                isContainIllegalWord = false;
            }
        }
        if (isContainIllegalWord)
        {
            StartCoroutine(OnSendButtonClick());
        }
        else
        {
            CMM.current.ui.showSingletonMessage(
                    string.Format(DFCI.DFClocalize("输入内容包含不文明字符!或不能识别符号")), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
        }
    }

    private IEnumerator OnSendButtonClick()
    {
        PRIVORAOpinionWrapper privoRaOpinionWrapper = new PRIVORAOpinionWrapper();
        privoRaOpinionWrapper.opinionContent = inputText_.text;
        yield return StartCoroutine(privoRaOpinionWrapper.sync());
        if (privoRaOpinionWrapper.hasServerError)
        {
            yield break;
        }
        inputText_.text = "";
        // When the server returns a different id, such as the placeholder 0 becoming a real id,
        // the top row is reloaded with it and a server refresh is flagged.
        if (suggestIdList_[0].Id != privoRaOpinionWrapper.suggestionId)
        {
            suggestIdList_[0].Id = privoRaOpinionWrapper.suggestionId;
            lastOpinionSelectItem_.LoadData(suggestIdList_[0], this);
            DFCGM.current.PRIVORAPlayerClub.toRequestSuggestion = true;
        }
        privoRaOpinionWrapper.syncToMemory();
    }

    private void NewOpinionButtonClick()
    {
        // Drops the cached current messages, then shows an empty chat with input so a new
        // conversation can begin.
        if (isConstainCurrentSuggestion)
        {
            if(DFCGM.current.PRIVORAPlayerClub.suggestionInfos != null)
            {
                DFCGM.current.PRIVORAPlayerClub.suggestionInfos.Clear();
            }
        }
        btnNewOpinion_.gameObject.SetActive(false);
        newOpinionTip_.SetActive(false);
        listBoard_.gameObject.SetActive(true);
        startTip_.gameObject.SetActive(true);
        inputText_.gameObject.SetActive(true);
        btnSend_.gameObject.SetActive(true);
        Clear();
        LoadChat(init_);
        init_ = false;
    }

    private void OnDestroy() {
        if (DFCGM.IsAlive 
            && DFCGM.current.PRIVORAPlayerClub != null)
        { 
            DFCGM.current.PRIVORAPlayerClub.removeEventListener(onDataChanged);
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("notifyClubSuggestionReback");
        }
        // Stores the suggestion and message ids of the last message with a non-empty GM reply.
        if(saveData && suggestionInfos_ != null && suggestionInfos_.Count > 0)
        {
            PRIVORASuggestionInfo item = suggestionInfos_.Where(a => a.replyGm != string.Empty).LastOrDefault();
            if (item != null)
            {
                // channelId 3, areaId 12 and accountId 900 give "3_12_900", so the file key is
                // "3_12_900_PRIVORASuggestData".
                string loginKey = string.Format("{0}_{1}_{2}",
                   CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
                PRIVORASuggestData privoRaSuggestData = PRIVORADiskDataFactory.createFromDisk<PRIVORASuggestData>(loginKey + "_PRIVORASuggestData");
                if (privoRaSuggestData == null)
                {
                    privoRaSuggestData = new PRIVORASuggestData();
                }
                privoRaSuggestData.suggestId = item.suggestionId;
                privoRaSuggestData.chatId = item.Id;
                privoRaSuggestData.saveResponse(loginKey);
            }
        }
    }
}
