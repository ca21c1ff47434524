/*
 * Data types for chat networking. PRIVORAChatData is one message whose fields are marked as sent,
 * received or both. Each wrapper class names a server route and, after a response, pushes the
 * results into the chat manager and the player's club. Receiving chat history applies the limit
 * config, merges world and union history, adds the club's red packs and then raises two push
 * events. The GM command wrapper and the talk-ban wrapper update the club in the same way.
 */
using System;
using UnityEngine;

/// <summary>
/// 聊天中，gif表情定义
/// </summary>
public class PRIVORAGifEmoji : PRIVORATableEnity {
}

/// <summary>
/// 聊天中，新表情定义
/// </summary>
public class PRIVORANewEmoji : PRIVORATableEnity {
}

/// <summary>
/// One chat message. Each per-channel payload is a separate field, and the display helpers wrap
/// parts of the message in rich-text color tags taken from the channel's config.
/// </summary>
public class PRIVORAChatData : PRIVORAAsyncNetEntity {
    //发送，并返回的字段
    [PRIVORAAsyncResponse]
    [PRIVORAAsyncRequest]
    public string message;
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public PRIVORAChatChannel chatChannel;
    [PRIVORAAsyncResponse]
    [PRIVORAAsyncRequest]
    public PRIVORAChatType chatType;
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public PRIVORAChatClubMsg chatClubMsg;//俱乐部信息频道
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public PRIVORAChatRedPackMsg chatRedPackMsg;//红包消息
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public PRIVORAChatSocietyRecruitMsg chatSocietyRecruitMsg;//工会招募频道
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public PRIVORAChatSocietyMatchMsg chatSocietyMatchMsg;//工会比赛发布频道
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public PRIVORAChatDoubleRowMsg chatDoubleRowMsg;//双蹄频道
    [PRIVORAAsyncResponse]
    [PRIVORAAsyncRequest]
    public PRIVORAChatCityMsg chatCityMsg;//城市频道
    [PRIVORAAsyncResponse]
    [PRIVORAAsyncRequest]
    public PRIVORAChatQualifyingMsg chatQualifyingMsg;//晋级赛
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int isFirst;//是否是第一条聊天记录
    /// <summary>
    /// Response-only: cTime is never sent. It stays PRIVORAObj.default_time until a response sets it.
    /// </summary>
    [PRIVORAAsyncResponse]

    public DateTime cTime = PRIVORAObj.default_time;
    /// <summary>
    /// Cache kept out of serialization; privoraConfig refills it.
    /// </summary>
    [CCIgnore]
    private PRIVORAChatConfig config_;
    /// <summary>
    /// Cached per channel: the config is looked up again only when none is cached or the cached id
    /// differs from chatChannel, for example after the message's channel changes.
    /// </summary>
    public PRIVORAChatConfig privoraConfig {
        get {
            if (config_ == null || config_.id != (int)chatChannel) {
                config_ = PRIVORAChatConfig.getConfig((int)chatChannel);
            }
            return config_;
        }
    }
    public string getChatText() {
        string text = message;
        return string.Format("<color={0}>{1}</color>", privoraConfig.textColor, text);
    }
    public string getClubName() {
        if (privoraConfig == null || chatClubMsg == null) {
            return "";
        }
        return string.Format("<color={0}>{1}</color>", privoraConfig.userNickNameColor, chatClubMsg.clubName);
    }
    public string getChannelText() {
        if (privoraConfig == null) {
            return "";
        }
        return string.Format("<color={0}>{1}</color>", privoraConfig.channelColor, privoraConfig.channelName);
    }
    public string getCTime() {
        if (privoraConfig == null) {
            return "";
        }
        // HH gives a 24-hour clock, so 3:05:09 pm is shown as 15:05:09.
        return string.Format("<color={0}>{1}</color>", privoraConfig.timeColor, cTime.ToString("HH:mm:ss"));
    }
}

public class PRIVORASendChatInfoWrapper : PRIVORASyncToMemoryObject {
    [PRIVORAAsyncRequest]
    public PRIVORAChatData chatData;
    /// <summary>
    /// Only the chatData request field is sent, and syncToMemory adds nothing beyond the base
    /// class.
    /// </summary>
    public PRIVORASendChatInfoWrapper() {
        route = "game.chatHandler.sendChatInfo";
    }
    public override void syncToMemory() {
        base.syncToMemory();
    }
}

public class PRIVORAGetChatInfoWrapper : PRIVORASyncToMemoryObject {
    [PRIVORAAsyncResponse]
    public PRIVORAChatLimitConfig chatLimitConfig;
    [PRIVORAAsyncResponse]
    public PRIVORAChatData[] worldChatDatas;
    [PRIVORAAsyncResponse]
    public PRIVORAChatData[] unionChatDatas;
    public PRIVORAGetChatInfoWrapper() {
        route = "game.chatHandler.getChatInfo";
    }
    /// <summary>
    /// Limits are applied first, then history and red packs are merged, and only then are the two
    /// refresh events raised, so listeners read the merged data.
    /// </summary>
    public override void syncToMemory() {
        base.syncToMemory();
        DFCGM.current.chatManager.SetAllConfig(chatLimitConfig);
        DFCGM.current.chatManager.UpdateChatDatasByHistory(worldChatDatas);
        DFCGM.current.chatManager.UpdateChatDatasByHistory(unionChatDatas);
        DFCGM.current.chatManager.AddHistoryRedPacks(DFCGM.current.PRIVORAPlayerClub.redPacks);
        DFCGM.current.PRIVORAPlayerClub.invokePushEventListeners("updateChatInfo");
        DFCGM.current.PRIVORAPlayerClub.invokePushEventListeners("updateBigChatInfo");
    }
}

/// <summary>
/// Chat count limits, filled only from the server response.
/// </summary>
public class PRIVORAChatLimitConfig : PRIVORAAsyncNetEntity {
    [PRIVORAAsyncResponse]
    public int chatLimitCount;
    [PRIVORAAsyncResponse]
    public int chatMaxCount;
    [PRIVORAAsyncResponse]
    public int displayLimitCount;
}

public class DFCGMCommond : PRIVORASyncToMemoryObject {
    [PRIVORAAsyncRequest]
    public string command;
    /// <summary>
    /// Has the same value as the "GM " prefix that the big chat panel strips from typed text.
    /// </summary>
    public const string Prefix = "GM ";
    public DFCGMCommond() {
        route = "game.gmHandler.cmd";
    }
    /// <summary>
    /// After the command's response, every listener registered on the club's events is invoked.
    /// </summary>
    public override void syncToMemory() {
        base.syncToMemory();
        DFCGM.current.PRIVORAPlayerClub.invokeEventListeners();
    }
}

/// <summary>
/// Talk-ban window pushed into the player's club. syncToMemory treats any field left at
/// default_time as absent.
/// </summary>
public class PRIVORAUpdateProhibitTimeWrapper : PRIVORASyncToMemoryObject {
    [PRIVORAAsyncResponse]
    public DateTime prohibitTalkStartTime = PRIVORAObj.default_time;
    [PRIVORAAsyncResponse]
    public DateTime prohibitTalkEndTime = PRIVORAObj.default_time;
    public override void syncToMemory() {
        // PRIVORAObj.default_time marks a field missing from this push. Only received times overwrite
        // the club's, so one can change without clearing the other.
        if (prohibitTalkStartTime != PRIVORAObj.default_time) {
            DFCGM.current.PRIVORAPlayerClub.prohibitTalkStartTime = prohibitTalkStartTime;
        }
        if (prohibitTalkEndTime != PRIVORAObj.default_time) {
            DFCGM.current.PRIVORAPlayerClub.prohibitTalkEndTime = prohibitTalkEndTime;
        }
    }
}
