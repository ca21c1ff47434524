using UnityEngine;
using System.Collections;

/// <summary>
/// The chat component GM carries (GM.current.im). It keeps one queue of unread messages per chat
/// channel for the chat boards, the marquee queues for the horse boards, sends the player's world,
/// guild and big-horn messages to the game server and loads the world and guild history from it.
/// A channel id is "areaId=Channel", for the guild "areaId=Channel=societyId".
/// </summary>
public class IMChat : MonoBehaviour
{
    public CCChatManager<ChatData> allChannelChats = new CCChatManager<ChatData>();
    public CCChatManager<ChatData> worldChannelChats = new CCChatManager<ChatData>();
    public CCChatManager<ChatData> sWorldChannelChats = new CCChatManager<ChatData>();
    public CCChatManager<ChatData> unionChannelChats = new CCChatManager<ChatData>();
    public CCChatManager<ChatData> sUnionChannelChats = new CCChatManager<ChatData>();
    public CCChatManager<ChatData> bigHornChannelChats = new CCChatManager<ChatData>();
    public CCChatManager<ChatData> systemChannelChats = new CCChatManager<ChatData>();
    public CCChatManager<ChatData> flashChannelChats = new CCChatManager<ChatData>();
    public CCChatManager<ChatData> P2PChannelChats = new CCChatManager<ChatData>();
    public CCChatManager<ChatData> leagueMatchChannelChats = new CCChatManager<ChatData>();

    /// <summary>
    /// Marquee queues read by HorseBoard and LeagueHorseBoard.
    /// </summary>
    public CCChatManager<ChatData> horseCatch = new CCChatManager<ChatData>();
    public CCChatManager<ChatData> gmHorseCatch = new CCChatManager<ChatData>();
    public CCChatManager<ChatData> leagueHorseCatch = new CCChatManager<ChatData>();

    /// <summary>
    /// Which channels the small chat panel shows (ChatSysSet).
    /// </summary>
    public bool worldChannelOn = true;
    public bool unionChannelOn = true;
    public bool bigHornChannelOn = true;
    public bool systemChannelOn = true;
    public bool leagueChannelOn = true;

    /// <summary>
    /// True while a history page asked for by the big or the small chat panel is loading.
    /// </summary>
    public bool loadingBusy;
    public bool loadingBusySmall;
    public bool isGetHistorying;
    /// <summary>
    /// True once the history of the current login has been loaded.
    /// </summary>
    public bool isGetHistoryOK;
    public bool bigChatPanelCanGetHistory = true;
    public bool hasLoginUnion;
    /// <summary>
    /// The first big-horn message of a club opens the big horn (FirstBigHornWrapper) for 50 diamonds.
    /// </summary>
    public bool isFirstBigHorn = true;

    /// <summary>
    /// History pages loaded per channel.
    /// </summary>
    public int worldSlideCount;
    public int unionSlideCount;
    public int bigHornSlideCount;
    public int leagueMatchSlideCount;
    public int systemSlideCount;
    public int smallSlideCount;

    /// <summary>
    /// Requests from the boards to show or hide the community's small chat panel.
    /// </summary>
    public bool showPanel;
    public bool hidePanel;
    private SmallChatPanelNew hiddenPanel_;

    /// <summary>
    /// The voice message being played.
    /// </summary>
    public ChatData currentPlayingData;

    void Update()
    {
        if (hidePanel)
        {
            hidePanel = false;
            var panel = FindObjectOfType<SmallChatPanelNew>();
            if (panel != null)
            {
                hiddenPanel_ = panel;
                panel.gameObject.SetActive(false);
            }
        }
        if (showPanel)
        {
            showPanel = false;
            if (hiddenPanel_ != null)
            {
                hiddenPanel_.gameObject.SetActive(true);
                hiddenPanel_ = null;
            }
        }
    }

    /// <summary>
    /// Logs in to the chat: loads the world history and, for a club in a guild, the guild history.
    /// </summary>
    public void gtImLogin()
    {
        StartCoroutine(loginHistory());
    }

    private IEnumerator loginHistory()
    {
        isGetHistorying = true;
        yield return StartCoroutine(loadWorldHistory(sWorldChannelChats));
        if (GM.current.playerClub != null && GM.current.playerClub.IsJointUnion())
        {
            hasLoginUnion = true;
            yield return StartCoroutine(loadUnionHistory(sUnionChannelChats));
        }
        isGetHistorying = false;
        isGetHistoryOK = true;
    }

    public void gtImLogOut()
    {
        hasLoginUnion = false;
        isGetHistoryOK = false;
        reset();
    }

    /// <summary>
    /// Joins the guild channel after the club joined or created a guild.
    /// </summary>
    public void loginUnion()
    {
        hasLoginUnion = true;
        StartCoroutine(loadUnionHistory(sUnionChannelChats));
    }

    /// <summary>
    /// Drops every queued message and the history page counts.
    /// </summary>
    public void reset()
    {
        allChannelChats.clearAll();
        worldChannelChats.clearAll();
        sWorldChannelChats.clearAll();
        unionChannelChats.clearAll();
        sUnionChannelChats.clearAll();
        bigHornChannelChats.clearAll();
        systemChannelChats.clearAll();
        flashChannelChats.clearAll();
        P2PChannelChats.clearAll();
        leagueMatchChannelChats.clearAll();
        horseCatch.clearAll();
        gmHorseCatch.clearAll();
        leagueHorseCatch.clearAll();
        worldSlideCount = 0;
        unionSlideCount = 0;
        bigHornSlideCount = 0;
        leagueMatchSlideCount = 0;
        systemSlideCount = 0;
        smallSlideCount = 0;
        loadingBusy = false;
        loadingBusySmall = false;
        currentPlayingData = null;
    }

    /// <summary>
    /// Puts a message into the queues of its channel. A message of the player (isReceived false) is
    /// signed with the player's club (expand) and also sent to the server on the channels it has a
    /// route for: world, guild and big horn.
    /// </summary>
    public void addChat(ChatData chat, bool isReceived = false)
    {
        if (!isReceived)
        {
            if (string.IsNullOrEmpty(chat.expand) && GM.current.playerClub != null) chat.expand = expandOf(GM.current.playerClub);
            StartCoroutine(send(chat));
        }
        switch (chat.channel)
        {
            case ChatChannel.Wolrd:
                worldChannelChats.add(chat);
                sWorldChannelChats.add(chat);
                if (worldChannelOn) allChannelChats.add(chat);
                break;
            case ChatChannel.Union:
            case ChatChannel.Sociaty:
                unionChannelChats.add(chat);
                sUnionChannelChats.add(chat);
                if (unionChannelOn) allChannelChats.add(chat);
                break;
            case ChatChannel.BigHorn:
                bigHornChannelChats.add(chat);
                horseCatch.add(chat);
                if (bigHornChannelOn) allChannelChats.add(chat);
                break;
            case ChatChannel.System:
            case ChatChannel.SystemHorse:
                systemChannelChats.add(chat);
                if (chat.channel == ChatChannel.SystemHorse) horseCatch.add(chat);
                if (systemChannelOn) allChannelChats.add(chat);
                break;
            case ChatChannel.GM:
                gmHorseCatch.add(chat);
                break;
            case ChatChannel.NewsFlash:
                flashChannelChats.add(chat);
                break;
            case ChatChannel.Private:
                P2PChannelChats.add(chat);
                break;
            case ChatChannel.LeagueMatch:
                leagueMatchChannelChats.add(chat);
                leagueHorseCatch.add(chat);
                if (leagueChannelOn) allChannelChats.add(chat);
                break;
        }
    }

    /// <summary>
    /// The sender's club as the chat rows read it from a message's expand (PlayerClubData.getClubId and the
    /// getters after it): id, name, badge, border, level, VIP level, world rank, then the red packet, guild
    /// privilege, guild recruiting, guild match, time and first-horn slots.
    /// </summary>
    static string expandOf(PlayerClubData club)
    {
        return string.Join("=", club.id, club.name, club.badgeId, club.borderId, club.level, club.vipLevel, club.worldRank,
            "", club.societyPrivilegeId, "", "", "", "");
    }

    /// <summary>
    /// Sends a line the player typed as world chat (ChatInput), the way the small chat panel does.
    /// </summary>
    public void send(string message)
    {
        addChat(new ChatData
        {
            message = message,
            userNickName = GM.current.playerClub.name,
            channel = ChatChannel.Wolrd,
            channelId = string.Format("{0}={1}", GM.current.playerClub.getAreaId(), ChatChannel.Wolrd.ToString())
        }, false);
    }

    private IEnumerator send(ChatData chat)
    {
        if (GM.current.playerClub == null)
        {
            yield break;
        }
        ChatHistoryData info = new ChatHistoryData
        {
            message = chat.message,
            expand = chat.expand,
            id = GM.current.playerClub.id,
            name = chat.userNickName
        };
        if (chat.channel == ChatChannel.Wolrd)
        {
            SendWorldChatInfoWrapper wrapper = new SendWorldChatInfoWrapper { chatInfo = info };
            yield return StartCoroutine(wrapper.sync());
        }
        else if (chat.channel == ChatChannel.Union)
        {
            SendUnionChatInfoWrapper wrapper = new SendUnionChatInfoWrapper { chatInfo = info };
            yield return StartCoroutine(wrapper.sync());
        }
        else if (chat.channel == ChatChannel.BigHorn)
        {
            BigHornWrapper wrapper = new BigHornWrapper { chatInfo = chat.message };
            yield return StartCoroutine(wrapper.sync());
            if (!wrapper.hasServerError)
            {
                wrapper.syncToMemory();
            }
        }
    }

    #region history
    /// <summary>
    /// Loads the next page of world history into the world channel.
    /// </summary>
    public void GetSlideHistory()
    {
        StartCoroutine(slideHistory(ChatChannel.Wolrd));
    }

    public void GetSlideUnionHistory()
    {
        StartCoroutine(slideHistory(ChatChannel.Union));
    }

    public void GetSlideBigHornHistory()
    {
        StartCoroutine(slideHistory(ChatChannel.BigHorn));
    }

    public void GetSlideLeagueMatchHistory()
    {
        StartCoroutine(slideHistory(ChatChannel.LeagueMatch));
    }

    /// <summary>
    /// The server keeps history for the world and guild channels only; the big-horn and league
    /// pages count as loaded with nothing in them.
    /// </summary>
    private IEnumerator slideHistory(ChatChannel channel)
    {
        isGetHistorying = true;
        switch (channel)
        {
            case ChatChannel.Wolrd:
                yield return StartCoroutine(loadWorldHistory(worldChannelChats));
                worldSlideCount++;
                break;
            case ChatChannel.Union:
                yield return StartCoroutine(loadUnionHistory(unionChannelChats));
                unionSlideCount++;
                break;
            case ChatChannel.BigHorn:
                bigHornSlideCount++;
                break;
            case ChatChannel.LeagueMatch:
                leagueMatchSlideCount++;
                break;
        }
        isGetHistorying = false;
        loadingBusy = false;
        loadingBusySmall = false;
    }

    private IEnumerator loadWorldHistory(CCChatManager<ChatData> target)
    {
        GetWorldChatInfoWrapper chatInfo = new GetWorldChatInfoWrapper();
        yield return StartCoroutine(chatInfo.sync());
        if (chatInfo.hasServerError)
        {
            yield break;
        }
        chatInfo.syncToMemory();
        if (GM.current.playerClub.chatInfoWorld == null)
        {
            yield break;
        }
        string channelId = GM.current.playerClub.getAreaId().ToString() + "=" + ChatChannel.Wolrd.ToString();
        for (int i = 0; i < GM.current.playerClub.chatInfoWorld.Length; i++)
        {
            target.add(historyChat(GM.current.playerClub.chatInfoWorld[i], ChatChannel.Wolrd, channelId));
        }
    }

    private IEnumerator loadUnionHistory(CCChatManager<ChatData> target)
    {
        GetUnionChatInfoWrapper chatInfo = new GetUnionChatInfoWrapper();
        yield return StartCoroutine(chatInfo.sync());
        if (chatInfo.hasServerError)
        {
            yield break;
        }
        chatInfo.syncToMemory();
        if (GM.current.playerClub.chatInfoUnion == null)
        {
            yield break;
        }
        string channelId = GM.current.playerClub.getAreaId().ToString() + "=" + ChatChannel.Union.ToString() + "=" + GM.current.playerClub.societyId;
        for (int i = 0; i < GM.current.playerClub.chatInfoUnion.Length; i++)
        {
            target.add(historyChat(GM.current.playerClub.chatInfoUnion[i], ChatChannel.Union, channelId));
        }
    }

    private ChatData historyChat(ChatHistoryData history, ChatChannel channel, string channelId)
    {
        return new ChatData
        {
            message = history.message,
            userNickName = history.name,
            channel = channel,
            channelId = channelId,
            expand = history.expand,
            isLoginGetHistory = true
        };
    }
    #endregion

    #region voice
    /// <summary>
    /// Plays a voice message from its url; currentPlayingData names it while it plays.
    /// </summary>
    public void playRecord(ChatData data)
    {
        StartCoroutine(play(data));
    }

    private IEnumerator play(ChatData data)
    {
        currentPlayingData = data;
        WWW www = new WWW(data.url);
        yield return www;
        if (www.error == null)
        {
            AudioSource source = GetComponent<AudioSource>();
            if (source == null)
            {
                source = gameObject.AddComponent<AudioSource>();
            }
            source.clip = www.GetAudioClip(false);
            source.Play();
            yield return new WaitForSeconds(data.duration);
        }
        if (currentPlayingData == data)
        {
            currentPlayingData = null;
        }
    }

    /// <summary>
    /// Ends a voice recording. Recording is closed in this build (SpeakInput only shows a notice),
    /// so there is never one running.
    /// </summary>
    public void endRecording()
    {
    }
    #endregion
}
