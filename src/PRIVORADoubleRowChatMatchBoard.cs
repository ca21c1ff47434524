/*
 * Chat board for a double-row match. It extends the base chat board with a team tab and two
 * channel buttons. Awake subscribes to the "updateMatchChatInfo" push event, and OnDestroy
 * unsubscribes. Start hides the close button, sets the chat channel to DoubleRowTeam, wires every
 * button and loads cached names. loadData sets the chat on/off icons and reopens the stored tab,
 * falling back to Team. The channel buttons switch the shared chatManager channel and reload
 * through onDataChanged.
 */
using UnityEngine;
using UnityEngine.UI;

//双排聊天
public class PRIVORADoubleRowChatMatchBoard : PRIVORAChatMatchBoard
{
    [SerializeField]
    protected Button channelTeamBtn;        //大厅组队标签按钮
    [SerializeField]
    protected Button channelAllBtn;         //综合标签按钮
    [SerializeField]
    protected Button teamBtn;               //组队按钮
    [SerializeField]
    protected PRIVORAChatMatchCooperation teamObj;          //组队频道obj
    private bool isTeam = true;

    void Awake()
    {
        //频道聊天回调
        DFCGM.current.PRIVORAPlayerClub.addPushEventListener("updateMatchChatInfo", onDataChanged);
    }

    void Start()
    {
        closeBtn.gameObject.SetActive(false);
        DFCGM.current.chatManager.chatChannel = PRIVORAChatChannel.DoubleRowTeam;
        chatBtn.onClick.AddListener(chatClick);
        closeBtn.onClick.AddListener(closeClick);
        quickBtn.onClick.AddListener(quickClick);
        emojiBtn.onClick.AddListener(emojiClick);
        allChatBtn.onClick.AddListener(allChatClick);
        onChatBtn.onClick.AddListener(onChatClick);
        offChatBtn.onClick.AddListener(offChatClick);
        sendBtn.onClick.AddListener(sendClick);
        atButton.onClick.AddListener(atClick);
        teamBtn.onClick.AddListener(teamClick);
        channelTeamBtn.onClick.AddListener(channelTeamClick);
        channelAllBtn.onClick.AddListener(channelAllClick);
        loadNameData();          //加载本地缓存数据
    }

    /// <summary>
    /// SetObjActive may return early if Team is already the active tab, but teamObj.loadData still
    /// runs, so clicking Team always reloads its data.
    /// </summary>
    protected void teamClick()
    {
        SetObjActive(ChatMatchType.Team);
        teamObj.loadData();
    }

    public override void loadData()
    {
        onChatBtn.image.enabled = DFCGM.current.PRIVORAPlayerClub.isChatMatchOpen;
        offChatBtn.image.enabled = !DFCGM.current.PRIVORAPlayerClub.isChatMatchOpen;
        // Any tab type not listed here, including an unset one, opens the team tab.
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
            case ChatMatchType.Team:
                teamClick();
                break;
            default:
                teamClick();
                break;
        }
    }

    protected override void SetObjActive(ChatMatchType chatMatchType)
    {
        // Choosing the active tab again does nothing: no sound, no visibility change and no
        // AllChat reload.
        if (chatMatchType == chatMatchType_) return;

        CMM.current.playSoundEffect("Audio/hitButton");
        this.chatMatchType_ = chatMatchType;
        this.quickBtn.image.enabled = chatMatchType == ChatMatchType.Quick;
        this.emojiBtn.image.enabled = chatMatchType == ChatMatchType.Emoji;
        this.allChatBtn.image.enabled = chatMatchType == ChatMatchType.AllChat;
        this.teamBtn.image.enabled = chatMatchType == ChatMatchType.Team;
        this.quickObj.SetActive(chatMatchType == ChatMatchType.Quick);
        this.emojiObj.SetActive(chatMatchType == ChatMatchType.Emoji);
        this.allChatObj.SetActive(chatMatchType == ChatMatchType.AllChat);
        this.teamObj.gameObject.SetActive(chatMatchType == ChatMatchType.Team);

        // allChatLoadData receives true only the first time AllChat is shown. After that, isFirst
        // is false.
        if (chatMatchType == ChatMatchType.AllChat)
        {
            allChatLoadData(isFirst);
            isFirst = false;
        }

    }

    //组队频道按钮
    private void channelTeamClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The selection marker and the label are found by the child names "isSelect" and "Text".
        // The unselected label is set to light grey and the selected one to white.
        channelAllBtn.PRIVORAGetComponentInChildren<Image>("isSelect").enabled = false;
        channelTeamBtn.PRIVORAGetComponentInChildren<Image>("isSelect").enabled = true;
        channelAllBtn.PRIVORAGetComponentInChildren<Text>("Text").color = new Color(0.9137255f, 0.9137255f, 0.9137255f);
        channelTeamBtn.PRIVORAGetComponentInChildren<Text>("Text").color = Color.white;
        // The channel is set before onDataChanged so the reload reads the new channel.
        DFCGM.current.chatManager.chatChannel = PRIVORAChatChannel.DoubleRowTeam;
        onDataChanged();
    }

    //综合频道按钮
    private void channelAllClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        channelAllBtn.PRIVORAGetComponentInChildren<Image>("isSelect").enabled = true;
        channelTeamBtn.PRIVORAGetComponentInChildren<Image>("isSelect").enabled = false;
        channelTeamBtn.PRIVORAGetComponentInChildren<Text>("Text").color = new Color(0.9137255f, 0.9137255f, 0.9137255f);
        channelAllBtn.PRIVORAGetComponentInChildren<Text>("Text").color = Color.white;
        DFCGM.current.chatManager.chatChannel = PRIVORAChatChannel.MatchRoom;
        onDataChanged();
    }

    void OnDestroy()
    {
        // Removal is skipped when DFCGM is no longer alive or has no club object.
        if ((DFCGM.IsAlive) && (DFCGM.current.PRIVORAPlayerClub != null))
        {
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("updateMatchChatInfo");
        }
    }
}
