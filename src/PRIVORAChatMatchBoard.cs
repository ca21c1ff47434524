/*
 * Runs the in-match chat panel. A toggle button opens or collapses the large panel, three tabs
 * switch between quick phrases, emoji and the full chat log, and an input field sends text through
 * the shared chat manager. The full log is a virtualized LoopListView2 whose rows are built on
 * demand from the chat pool of the current channel, and an "updateMatchChatInfo" push reloads it
 * while the panel is open on that tab. The current tab is held in chatMatchType_, and isFirst
 * makes the first log load initialize the list while later loads only resize it. Club names from
 * the rank list feed an @-mention picker that calls back into addAtName.
 */
using SuperScrollView;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAChatMatchBoard : MonoBehaviour
{
    [SerializeField] protected GameObject bigObj;
    [SerializeField] protected Button chatBtn;
    [SerializeField] protected Button closeBtn;
    [SerializeField] protected GameObject bgObj;
    [SerializeField] protected Button quickBtn;
    [SerializeField] protected Button emojiBtn;
    [SerializeField] protected Button allChatBtn;
    [SerializeField] protected GameObject quickObj;
    [SerializeField] protected GameObject emojiObj;
    [SerializeField] protected GameObject allChatObj;
    [SerializeField] protected Button onChatBtn;
    [SerializeField] protected Button offChatBtn;
    [SerializeField] protected InputField sendConet;
    [SerializeField] protected Button sendBtn;
    [SerializeField] protected LoopListView2 mLoopListView;
    [SerializeField] protected Button atButton;
    [SerializeField] protected PRIVORAChatMatchAt privoRaChatMatchAt;

    protected PRIVORAChatPool<PRIVORAChatData> chatData_;
    /// <summary>
    /// While true, allChatLoadData is called with Init so the list view gets InitListView; every
    /// caller clears it right after that call, so later loads go through SetListItemCount.
    /// </summary>
    protected bool isFirst = true;
    /// <summary>
    /// Forces the next log load to scroll to the newest message; allChatLoadData clears it once it
    /// has scrolled.
    /// </summary>
    protected bool jumpToLast = true;
    protected int lastchatCount;
    protected int chatCount;
    /// <summary>
    /// Set by chatClick and cleared by closeClick; onDataChanged ignores pushes while this is
    /// false.
    /// </summary>
    private bool isOpen = false;
    protected ChatMatchType chatMatchType_;
    /// <summary>
    /// Names offered by the @ picker; addAtName removes each name it inserts, and the list is only
    /// refilled by loadNameData.
    /// </summary>
    List<String> clubNames = new List<String>();
    /// <summary>
    /// Tracks whether the @ picker is showing so atClick can toggle it; opening the panel or
    /// inserting a name resets it.
    /// </summary>
    protected bool isAtClick = false;
    public bool isAt = false;

    private void Awake()
    {
        // The listener is registered in Awake so it exists before Start runs, and OnDestroy
        // removes it by the same event name.
        DFCGM.current.PRIVORAPlayerClub.addPushEventListener("updateMatchChatInfo", onDataChanged);
    }

    void Start()
    {
        closeBtn.gameObject.SetActive(false);
        // Sending and GetChatDatas both read chatChannel, so this sets which pool the log shows
        // and where messages go.
        DFCGM.current.chatManager.chatChannel = PRIVORAChatChannel.MatchRoom;
        chatBtn.onClick.AddListener(chatClick);
        closeBtn.onClick.AddListener(closeClick);
        quickBtn.onClick.AddListener(quickClick);
        emojiBtn.onClick.AddListener(emojiClick);
        allChatBtn.onClick.AddListener(allChatClick);
        onChatBtn.onClick.AddListener(onChatClick);
        offChatBtn.onClick.AddListener(offChatClick);
        sendBtn.onClick.AddListener(sendClick);
        atButton.onClick.AddListener(atClick);
        loadNameData();
    }

    protected void chatClick()
    {
        isOpen = true;
        bigObj.SetActive(true);
        chatBtn.gameObject.SetActive(false);
        closeBtn.gameObject.SetActive(true);
        isAtClick = false;
        privoRaChatMatchAt.gameObject.SetActive(false);
        // SetObjActive returns early when the tab is already current, so loadData alone would not
        // reload the log; the explicit AllChat load below covers reopening on the log tab.
        loadData();
        if (chatMatchType_ == ChatMatchType.AllChat)
        {
            allChatLoadData(isFirst);
            isFirst = false;
        }
    }

    public void closeClick()
    {
        isAt = false;
        isOpen = false;
        bigObj.SetActive(false);
        sendConet.text = "";
        chatBtn.gameObject.SetActive(true);
        closeBtn.gameObject.SetActive(false);
    }

    public virtual void loadData()
    {
        // The on/off buttons mirror the saved chat setting each time the panel opens.
        onChatBtn.image.enabled = DFCGM.current.PRIVORAPlayerClub.isChatMatchOpen;
        offChatBtn.image.enabled = !DFCGM.current.PRIVORAPlayerClub.isChatMatchOpen;
        switch (chatMatchType_)
        {
            case ChatMatchType.Quick:
                quickClick();
                break;
            case ChatMatchType.Emoji:
                emojiClick();
                break;
            case ChatMatchType.AllChat:
                allChatClick();
                break;
            default:
                quickClick();
                break;
        }
    }

    protected void quickClick()
    {
        SetObjActive(ChatMatchType.Quick);
    }

    protected void emojiClick()
    {
        SetObjActive(ChatMatchType.Emoji);
    }

    protected void allChatClick()
    {
        // Set before switching tabs so the log opens scrolled to its newest message.
        jumpToLast = true;
        SetObjActive(ChatMatchType.AllChat);
    }

    protected virtual void SetObjActive(ChatMatchType chatMatchType)
    {
        // Choosing the tab already shown plays no sound and triggers no reload.
        if (chatMatchType == chatMatchType_)
        {
            return;
        }
        CMM.current.playSoundEffect("Audio/hitButton");
        chatMatchType_ = chatMatchType;
        quickBtn.image.enabled = chatMatchType == ChatMatchType.Quick;
        emojiBtn.image.enabled = chatMatchType == ChatMatchType.Emoji;
        allChatBtn.image.enabled = chatMatchType == ChatMatchType.AllChat;
        quickObj.SetActive(chatMatchType == ChatMatchType.Quick);
        emojiObj.SetActive(chatMatchType == ChatMatchType.Emoji);
        allChatObj.SetActive(chatMatchType == ChatMatchType.AllChat);
        if (chatMatchType == ChatMatchType.AllChat)
        {
            allChatLoadData(isFirst);
            isFirst = false;
        }
    }

    protected void onChatClick()
    {
        onChatBtn.image.enabled = true;
        offChatBtn.image.enabled = false;
        loadNameData();
        DFCGM.current.PRIVORAPlayerClub.saveChatMatchActive(true);
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    protected void offChatClick()
    {
        onChatBtn.image.enabled = false;
        offChatBtn.image.enabled = true;
        DFCGM.current.PRIVORAPlayerClub.saveChatMatchActive(false);
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    public void OnEnterClick()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            OnInputEnd();
        }
    }

    protected void sendClick()
    {
        OnInputEnd();
    }

    public void OnInputEnd()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Trimming means text made only of whitespace counts as empty and gets the warning below.
        string content = sendConet.text.Trim();
        sendConet.text = "";
        bool IsGmCommed = false;
        if (content.Length > 0)
        {
            // Accepts the prefix "GM " or "gm "; Remove(0, 3) drops those three characters, so "GM
            // additem 5" becomes "additem 5".
            if (content.StartsWith("GM ") || content.StartsWith("GM ".ToLower()))
            {
                IsGmCommed = true;
                content = content.Remove(0, 3);
            }
            if (IsGmCommed && DFCGM.current.PRIVORAPlayerClub.isGM())
            {
                DFCGM.current.chatManager.SendGMCommed(content);
            }
            else
            {
                addChatInfos(content);
            }
        }
        else
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("输入的信息不能为空"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
        }
    }

    private void addChatInfos(string content)
    {
        DFCGM.current.chatManager.SendChatInfo(content, DFCGM.current.chatManager.chatChannel);
        // A sent message also clears the input and collapses the panel.
        closeClick();
    }

    protected void onDataChanged()
    {
        // Pushes that arrive while the panel is closed or on another tab are dropped; the next
        // chatClick or tab switch reloads the pool.
        if (chatMatchType_ == ChatMatchType.AllChat && isOpen)
        {
            allChatLoadData();
        }
    }

    public void allChatLoadData(bool Init = false)
    {
        chatData_ = DFCGM.current.chatManager.GetChatDatas(DFCGM.current.chatManager.chatChannel);
        chatCount = chatData_.Count;
        if (Init)
        {
            mLoopListView.InitListView(chatCount, OnGetItemByIndex);
        }
        else
        {
            mLoopListView.SetListItemCount(chatCount, false);
        }
        // Auto-scrolls when forced, or when the view is already near the bottom (a normalized
        // position of 0 is the bottom, so at most 0.01 counts as following the newest messages); a
        // reader scrolled higher keeps their place.
        if (jumpToLast || mLoopListView.ScrollRect.verticalNormalizedPosition <= 0.01f)
        {
            jumpToLast = false;
            mLoopListView.MovePanelToItemIndex(chatCount - 1, 0);
        }
        lastchatCount = chatCount;
    }

    protected LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
    {
        // Indexes are checked against chatCount as captured at the last load, not against the live
        // pool size.
        if (index < 0 || index >= chatCount)
        {
            return null;
        }
        PRIVORAChatData chatData = chatData_.ChatList[index];
        if (chatData == null)
        {
            return null;
        }
        LoopListViewItem2 item = null;
        // A message counts as the player's own only when both its area id and club id match the
        // player's, which selects the self-styled prefab.
        if (chatData.chatClubMsg.areaId == DFCGM.current.PRIVORAPlayerClub.getAreaId() && chatData.chatClubMsg.clubId == DFCGM.current.PRIVORAPlayerClub.id)
        {
            item = listView.NewListViewItem("PRIVORAChatMatchSentenceSelf");
        }
        else
        {
            item = listView.NewListViewItem("PRIVORAChatMatchSentence");
        }
        PRIVORAChatMatchSentence itemScript = item.GetComponent<PRIVORAChatMatchSentence>();
        // No extra setup runs here; the flag is only marked as handled.
        if (item.IsInitHandlerCalled == false)
        {
            item.IsInitHandlerCalled = true;
        }
        itemScript.LoadData(chatData, index);
        return item;
    }

    public void loadNameData()
    {
        clubNames.Clear();
        for (int i = 0; i < DFCGM.current.PRIVORAPlayerClub.privoRaRankClubInfos.Length; i++)
        {
            PRIVORARankClubInfo privoRaRankClubs = DFCGM.current.PRIVORAPlayerClub.privoRaRankClubInfos[i];
            clubNames.Add(privoRaRankClubs.name);
        }
    }

    protected void atClick()
    {
        // Mentions are disabled on the double-row team channel and on the Team tab.
        if (DFCGM.current.chatManager.chatChannel == PRIVORAChatChannel.DoubleRowTeam || chatMatchType_ == ChatMatchType.Team)
        {
            return;
        }
        CMM.current.playSoundEffect("Audio/hitButton");
        if (isAtClick)
        {
            setAtActive(false);
            isAtClick = false;
        }
        else
        {
            isAtClick = true;
            setAtActive(true);
            // The picker gets this board, for the addAtName callback, and an array of the names
            // still available.
            privoRaChatMatchAt.loadData(this, clubNames.ToArray());
        }
    }

    public void setAtActive(bool isActive)
    {
        privoRaChatMatchAt.gameObject.SetActive(isActive);
    }

    public string getInputTxt()
    {
        return sendConet.text;
    }

    public void addAtName(string atName)
    {
        setAtActive(false);
        // Appends the mention after the current text, so "hi" with name "Lions" becomes "hi@Lions
        // ", and removes the name so it is not offered again.
        sendConet.text = sendConet.text + "@" + atName + " ";
        clubNames.Remove(atName);
        isAt = true;
        isAtClick = false;
    }

    void OnDestroy()
    {
        // Guarded because the manager or club may already be torn down when this object is
        // destroyed.
        if(DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null)
        {
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("updateMatchChatInfo");
        }
    }
}
