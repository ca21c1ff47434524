/*
 * Collects chat messages into per-channel pools and builds outgoing chat messages for the server.
 * Incoming entries, live or from history, pass through UpdateChatDatas. It picks a pool by channel
 * and drops union red packets not addressed to the player's club. It hands system notices to a UI
 * board instead of storing them. GetChatInfoAllChannel loads history once per Init by starting a
 * coroutine that fetches society red packets first and then general chat history. Sending builds a
 * PRIVORAChatData through CreatePRIVORAChatData, which filters the text and fills in sender club
 * details, then posts it through a wrapper coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;

public class PRIVORAChatManager : MonoBehaviour
{
	/// <summary>
	/// Starts true and is set true again by Init; GetChatInfoAllChannel clears it before starting
	/// the history request and nothing here sets it back on a failed request.
	/// </summary>
	private bool  needLoadHostoryChat = true;

	/// <summary>
	/// Selected channel; PRIVORAChatSwitch.OnRedPack sets it to Union before opening the big panel.
	/// </summary>
	public PRIVORAChatChannel chatChannel;

    /// <summary>
    /// One pool per channel; UpdateChatDatas fills them and GetChatDatas maps a channel back to its
    /// pool.
    /// </summary>
    public PRIVORAChatPool<PRIVORAChatData> worldChannelChats = new PRIVORAChatPool<PRIVORAChatData>();
    public PRIVORAChatPool<PRIVORAChatData> unionChannelChats = new PRIVORAChatPool<PRIVORAChatData>();

    /// <summary>
    /// SystemHorse entries, split by isFirst: isFirst == 1 goes to firstHorseCatchs, any other
    /// value to horseCatchs, both through AddLimit rather than Add.
    /// </summary>
    public PRIVORAChatPool<PRIVORAChatData> horseCatchs = new PRIVORAChatPool<PRIVORAChatData>();
    public PRIVORAChatPool<PRIVORAChatData> firstHorseCatchs = new PRIVORAChatPool<PRIVORAChatData>();

    public PRIVORAChatPool<PRIVORAChatData> systemNotices = new PRIVORAChatPool<PRIVORAChatData>();

    public PRIVORAChatPool<PRIVORAChatData> matchRoomChannelChats = new PRIVORAChatPool<PRIVORAChatData>();

    public PRIVORAChatPool<PRIVORAChatData> doubleRowRoomChannelChats = new PRIVORAChatPool<PRIVORAChatData>();

    /// <summary>
    /// Latest MatchRoom or DoubleRowTeam entry, overwritten by each one, including DoubleRow-type
    /// entries that never reach a pool.
    /// </summary>
    public PRIVORAChatData matchRoomHorseCatchs = new PRIVORAChatData();

    /// <summary>
    /// Routes one entry to its channel's store; null input and channels without a case are ignored.
    /// </summary>
    public void UpdateChatDatas(PRIVORAChatData chatData)
    {
        if (chatData == null)
            return;
        switch (chatData.chatChannel)
        {
            case PRIVORAChatChannel.World: worldChannelChats.Add(chatData); break;
            case PRIVORAChatChannel.Union:
                {
                    // A union red packet is kept only when its clubIdArr contains the player's
                    // club id; e.g. clubIdArr {5, 9} with club id 7 returns without adding. A red
                    // packet whose chatRedPackMsg is null is still added.
                    if (chatData.chatType == PRIVORAChatType.RedPacket &&
                        chatData.chatRedPackMsg != null &&
                        !chatData.chatRedPackMsg.clubIdArr.Contains(DFCGM.current.PRIVORAPlayerClub.id))
                    {
                        return;
                    }
                    unionChannelChats.Add(chatData);
                    break;
                }
            case PRIVORAChatChannel.SystemHorse:
                {
                    if (chatData.isFirst == 1)
                    {
                        firstHorseCatchs.AddLimit(chatData);
                    }
                    else
                    {
                        horseCatchs.AddLimit(chatData);
                    }
                    break;
                }
            case PRIVORAChatChannel.MatchRoom:
                {
                    // The entry is both kept as the latest one and appended to the room pool.
                    matchRoomHorseCatchs = chatData;
                    matchRoomChannelChats.Add(chatData);
                }
                break;
            case PRIVORAChatChannel.DoubleRowTeam:
                {
                    matchRoomHorseCatchs = chatData;

                    // DoubleRow entries only raise the updateMatchChatSellCardInfo push event on
                    // the player club; this break leaves the switch, so they are not added to the
                    // pool.
                    if (chatData.chatType == PRIVORAChatType.DoubleRow)
                    {
                        DFCGM.current.PRIVORAPlayerClub.invokePushEventListeners("updateMatchChatSellCardInfo");
                        break;
                    }

                    doubleRowRoomChannelChats.Add(chatData);
                }
                break;
            case PRIVORAChatChannel.SystemNotice:
				if (chatData != null)
				{
					// Notices are not pooled; each one opens the PRIVORASystemNoticeBoard from the
					// given prefab folder and loads the message text into it.
					CMM.current.ui.show<PRIVORASystemNoticeBoard>("Prefabs/UI/ClubInfo/").LoadData(chatData.message);
				}
                break;
        }
    }

    /// <summary>
    /// Red packets are skipped here because they arrive through AddHistoryRedPacks, which rebuilds
    /// them from PRIVORARedPack records.
    /// </summary>
    public void UpdateChatDatasByHistory(PRIVORAChatData[] chatDatas)
    {
        if (chatDatas == null)
            return;
        // Each remaining entry goes through UpdateChatDatas, so history follows the same routing
        // and club filtering as live messages.
        for(int i = 0; i < chatDatas.Length; ++i)
        {
            if (chatDatas[i].chatType != PRIVORAChatType.RedPacket )
            {
                UpdateChatDatas(chatDatas[i]);
            }
        }
    }

    /// <summary>
    /// Turns each PRIVORARedPack into a union red-packet chat entry and routes it like a live one.
    /// The built entry's clubIdArr holds only the player's own club id, so it passes the union
    /// filter in UpdateChatDatas.
    /// </summary>
    public void AddHistoryRedPacks(PRIVORARedPack[] redPacks)
    {
        if (redPacks == null)
            return;
        for (int i = 0; i < redPacks.Length; ++i)
        {
            PRIVORAChatData chatData = CreateRedPackChatData(redPacks[i]);
            UpdateChatDatas(chatData);
        }
    }

    /// <summary>
    /// Sender details come from the record rather than the current player, and the text is one of
    /// two fixed messages chosen by whether redPack.type is 0.
    /// </summary>
    private PRIVORAChatData CreateRedPackChatData(PRIVORARedPack redPack )
    {
        PRIVORAChatRedPackMsg redPackMsg = DFCGM.current.chatManager.CreatePRIVORAChatRedPackMsg(redPack.id, redPack.state, redPack.clubState, redPack.content, new int[]{ DFCGM.current.PRIVORAPlayerClub.id });
        string message = redPack.type == 0? "我发送了一个红包" : "我发送了一个红包，快来抢啊";
        PRIVORAChatData chatData =  CreatePRIVORAChatData(message, 
                              PRIVORAChatChannel.Union, 
                              PRIVORAChatType.RedPacket, 
                              0,
                              redPackMsg,
                              null,null,null,
                              CreatePRIVORAChatClubMsgByRedPacket(redPack));
        return chatData;
    }

    /// <summary>
    /// Sender details taken from the red pack record; clubLevel is fixed at 0 and isFeedback keeps
    /// its default, while areaId comes from the current player's club, not the record.
    /// </summary>
    public PRIVORAChatClubMsg CreatePRIVORAChatClubMsgByRedPacket(PRIVORARedPack redPack)
    {
        return new PRIVORAChatClubMsg
        {
            clubId = redPack.sendClubId,
            clubName = redPack.sendClubName,
            clubBadgeId = redPack.badgeId,
            clubBorderId = redPack.borderId,
            clubLevel = 0,
            clubVipLevel = redPack.vipLevel,
            societyPrivilegeId = (PRIVORASocietyPrivilege)redPack.societyPrivilegeId,
            worldRank = redPack.worldRank,
            areaId = DFCGM.current.PRIVORAPlayerClub.getAreaId(),
        };
    }

    /// <summary>
    /// Passes the limit config to the world, union and both horse pools; a null config leaves every
    /// pool unchanged.
    /// </summary>
    public void SetAllConfig(PRIVORAChatLimitConfig config)
    {
        if (config == null)
            return;
        worldChannelChats.SetConfig(config);
        unionChannelChats.SetConfig(config);
        horseCatchs.SetConfig(config);
        firstHorseCatchs.SetConfig(config);
    }

    /// <summary>
    /// Returns the pool for a channel; SystemHorse and any channel without a case give null, so
    /// callers must check the result.
    /// </summary>
    public PRIVORAChatPool<PRIVORAChatData> GetChatDatas(PRIVORAChatChannel chatChannel)
    {
        switch(chatChannel)
        {
            case PRIVORAChatChannel.World: return worldChannelChats;
            case PRIVORAChatChannel.Union: return unionChannelChats;
            case PRIVORAChatChannel.MatchRoom: return matchRoomChannelChats;
            case PRIVORAChatChannel.SystemNotice: return systemNotices;
            case PRIVORAChatChannel.DoubleRowTeam: return doubleRowRoomChannelChats;
        }

        return null;
    }

    /// <summary>
    /// Re-arms the one-time history load and empties the pools, so the next GetChatInfoAllChannel
    /// fetches history again.
    /// </summary>
    public void Init()
    {
        needLoadHostoryChat = true;
        ClearAll();
    }

    /// <summary>
    /// Empties the world, union, both horse, match room and double-row pools; systemNotices and
    /// matchRoomHorseCatchs are left as they are.
    /// </summary>
    void ClearAll()
    {
        worldChannelChats.ClearAll();
        unionChannelChats.ClearAll();

        horseCatchs.ClearAll();
        firstHorseCatchs.ClearAll();

        matchRoomChannelChats.ClearAll();
        doubleRowRoomChannelChats.ClearAll();
    }

    /// <summary>
    /// Empties only the two room pools, leaving world, union and horse chats intact.
    /// </summary>
    public void clearMatchRoom()
    {
        matchRoomChannelChats.ClearAll();
        doubleRowRoomChannelChats.ClearAll();
    }

    /// <summary>
    /// Runs the request as a coroutine on this component, so it stops if this object is deactivated
    /// or destroyed.
    /// </summary>
    public void SendGMCommed(string cmd)
    {
        StartCoroutine(IESendGMCommed(cmd));
    }

    /// <summary>
    /// Sends the command string, waits for the server reply, and applies the result through
    /// syncToMemory only when hasServerError is false.
    /// </summary>
    IEnumerator IESendGMCommed(string cmd)
    {
        DFCGMCommond gmc = new DFCGMCommond();
        gmc.command = cmd;
        Debug.Log(" gmc.command=="+gmc.command);
        yield return StartCoroutine(gmc.sync());

        if (gmc.hasServerError)
            yield break;

        gmc.syncToMemory();
    }

    /// <summary>
    /// Returns at once; the caller gets no report of whether the server accepted the message.
    /// </summary>
    public void SendChatInfo(string message,
                            PRIVORAChatChannel chatChannel,
                            PRIVORAChatType chatType = PRIVORAChatType.Text,
                            int isFirst = 0,
                            PRIVORAChatRedPackMsg chatRedPackMsg = null,
                            PRIVORAChatSocietyRecruitMsg chatSocietyRecruitMsg = null,
                            PRIVORAChatSocietyMatchMsg chatSocietyMatchMsg = null,
                            PRIVORAChatDoubleRowMsg chatDoubleRowMsg = null,
                            PRIVORAChatCityMsg chatCityMsg = null,
                            PRIVORAChatQualifyingMsg chatQualifyingMsg = null)
    {
        StartCoroutine(IESendChatInfo(message, chatChannel, chatType, isFirst, chatRedPackMsg, chatSocietyRecruitMsg, chatSocietyMatchMsg, chatDoubleRowMsg, chatCityMsg, chatQualifyingMsg));
    }

	/// <summary>
	/// chatClubMsg is passed as null so CreatePRIVORAChatData fills in the current player's club
	/// details.
	/// </summary>
	IEnumerator IESendChatInfo(string message,
							   PRIVORAChatChannel chatChannel,
							   PRIVORAChatType chatType,
							   int isFirst = 0,
							   PRIVORAChatRedPackMsg chatRedPackMsg = null,
							   PRIVORAChatSocietyRecruitMsg chatSocietyRecruitMsg = null,
							   PRIVORAChatSocietyMatchMsg chatSocietyMatchMsg = null,
							   PRIVORAChatDoubleRowMsg chatDoubleRowMsg = null,
							   PRIVORAChatCityMsg chatCityMsg = null,
							   PRIVORAChatQualifyingMsg chatQualifyingMsg = null)
	{
        // Arguments are positional: the null sits in the chatClubMsg slot, between
        // chatDoubleRowMsg and chatCityMsg.
        PRIVORAChatData chatData = CreatePRIVORAChatData(message,
                                                chatChannel,
                                                chatType,
                                                isFirst,
                                                chatRedPackMsg,
                                                chatSocietyRecruitMsg,
                                                chatSocietyMatchMsg,
                                                chatDoubleRowMsg,
                                                null,
                                                chatCityMsg,
                                                chatQualifyingMsg);
		PRIVORASendChatInfoWrapper wrapper = new PRIVORASendChatInfoWrapper();
		wrapper.chatData = chatData;
		yield return StartCoroutine(wrapper.sync());

		// On a server error the message is dropped without syncToMemory and is not retried.
		if (wrapper.hasServerError)
			yield break;

		wrapper.syncToMemory();
	}

    /// <summary>
    /// Plain factory; the clubIdArr array is the list UpdateChatDatas checks for union red packets.
    /// </summary>
    public PRIVORAChatRedPackMsg CreatePRIVORAChatRedPackMsg(int redPackId,int state,int clubState,string word,int[] clubIdArr)
    {
        return new PRIVORAChatRedPackMsg
        {
            redPackId = redPackId,
            state = state,
            clubState = clubState,
            word = word,
            clubIdArr = clubIdArr
        };
    }

    /// <summary>
    /// Plain factory that copies its arguments and reads no player state.
    /// </summary>
    public PRIVORAChatCityMsg CreatePRIVORAChatCityMsg(string cityName, int resId, int num,int rank)
    {
        return new PRIVORAChatCityMsg
        {
            cityName = cityName,
            resId = resId,
            num = num,
            rank = rank
        };
    }

    /// <summary>
    /// Society details come from the player's current club and society; only the recruit text comes
    /// from the caller.
    /// </summary>
    public PRIVORAChatSocietyRecruitMsg CreatePRIVORAChatSocietyRecruitMsg(string societyText)
    {
        return new PRIVORAChatSocietyRecruitMsg
        {
            societyId = DFCGM.current.PRIVORAPlayerClub.societyId,
            societyRank = DFCGM.current.PRIVORAPlayerClub.society.societyRank,
            societyName = DFCGM.current.PRIVORAPlayerClub.society.name,
            supportClubId = DFCGM.current.PRIVORAPlayerClub.society.supportClubId,
            isApproval = DFCGM.current.PRIVORAPlayerClub.society.isApproval,
            societyText = societyText,
        };
    }

    /// <summary>
    /// Plain factory; ids is stored as sellIds, and score later picks a border through
    /// doubleQualifyBorder.
    /// </summary>
    public PRIVORAChatDoubleRowMsg CreatePRIVORAChattDoubleRowMsg(int teamId,int score,int[] ids, PRIVORAGameMatchType matchType)
    {
        return new PRIVORAChatDoubleRowMsg
        {
            doubleRowTeamId = teamId,
            doubleRowScore = score,
            sellIds = ids,
            matchType = matchType,
        };
    }

    /// <summary>
    /// The own side's society name and supportClubId come from the player's society; both scores
    /// and the opponent's name and club id come from the caller.
    /// </summary>
    public PRIVORAChatSocietyMatchMsg CreatePRIVORAChatSocietyMatchMsg(int societyScore,int societyScoreVs,string societyNameVs,int supportClubIdVs)
    {
        return new PRIVORAChatSocietyMatchMsg
        {
            societyScore = societyScore,
            societyScoreVs = societyScoreVs,
            societyName = DFCGM.current.PRIVORAPlayerClub.society.name,
            societyNameVs = societyNameVs,
            supportClubId = DFCGM.current.PRIVORAPlayerClub.society.supportClubId,
            supportClubIdVs = supportClubIdVs,
        };
    }

    /// <summary>
    /// Snapshot of the player's club at call time, used as sender details when
    /// CreatePRIVORAChatData receives no chatClubMsg.
    /// </summary>
    public PRIVORAChatClubMsg CreatePRIVORAChatClubMsg()
    {
        return new PRIVORAChatClubMsg
        {
            clubId = DFCGM.current.PRIVORAPlayerClub.id,
            clubName = DFCGM.current.PRIVORAPlayerClub.name,
            clubBadgeId = DFCGM.current.PRIVORAPlayerClub.badgeId,
            clubBorderId = DFCGM.current.PRIVORAPlayerClub.borderId,
            clubLevel = DFCGM.current.PRIVORAPlayerClub.level,
            clubVipLevel = DFCGM.current.PRIVORAPlayerClub.vipLevel,
            societyPrivilegeId = (PRIVORASocietyPrivilege)DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId,
            worldRank = DFCGM.current.PRIVORAPlayerClub.worldRank,
            areaId = DFCGM.current.PRIVORAPlayerClub.getAreaId(),
        };
    }
	/// <summary>
	/// Both sending and red-pack history build entries here, so the text of each passes through
	/// PRIVORASensitiveWord.filter, and a null chatClubMsg is replaced by the current player's club
	/// details.
	/// </summary>
	public PRIVORAChatData CreatePRIVORAChatData(string message,
										 PRIVORAChatChannel chatChannel,
										 PRIVORAChatType chatType,
										 int isFirst = 0,
										 PRIVORAChatRedPackMsg chatRedPackMsg = null,
										 PRIVORAChatSocietyRecruitMsg chatSocietyRecruitMsg = null,
										 PRIVORAChatSocietyMatchMsg chatSocietyMatchMsg = null,
										 PRIVORAChatDoubleRowMsg chatDoubleRowMsg = null,
										 PRIVORAChatClubMsg chatClubMsg = null,
										 PRIVORAChatCityMsg chatCityMsg = null,
										 PRIVORAChatQualifyingMsg chatQualifyingMsg = null)
	{
		return new PRIVORAChatData
		{
			message = PRIVORASensitiveWord.filter(message),
			chatChannel = chatChannel,
			chatType = chatType,
            chatClubMsg = chatClubMsg != null ? chatClubMsg : CreatePRIVORAChatClubMsg(),
			chatRedPackMsg= chatRedPackMsg,
	        chatSocietyRecruitMsg = chatSocietyRecruitMsg,
	        chatSocietyMatchMsg = chatSocietyMatchMsg,
	        chatDoubleRowMsg = chatDoubleRowMsg,
	        chatCityMsg = chatCityMsg,
	        chatQualifyingMsg = chatQualifyingMsg,
			isFirst = isFirst,
		};
	}

    /// <summary>
    /// Only the first call after creation or Init starts a load; later calls return without doing
    /// anything.
    /// </summary>
    public void GetChatInfoAllChannel()
    {
        if (needLoadHostoryChat)
        {
            needLoadHostoryChat = false;
            StartCoroutine(IEGetChatInfo());
        }
    }

    /// <summary>
    /// Society red packets are requested first, and only when societyId is not -1; a server error
    /// there ends the coroutine, so the general chat history is not requested either.
    /// </summary>
    IEnumerator IEGetChatInfo()
    {
        if (DFCGM.current.PRIVORAPlayerClub.societyId != -1)
        {
            PRIVORAFindRedPackBySocietyIdWrapper findRedPackWrapper = new PRIVORAFindRedPackBySocietyIdWrapper();
            findRedPackWrapper.clubId = DFCGM.current.PRIVORAPlayerClub.id;
            findRedPackWrapper.societyId = DFCGM.current.PRIVORAPlayerClub.societyId;
            yield return StartCoroutine(findRedPackWrapper.sync());

            if (findRedPackWrapper.hasServerError)
                yield break;
            findRedPackWrapper.syncToMemory();
            findRedPackWrapper = null;
        }

        PRIVORAGetChatInfoWrapper wrapper = new PRIVORAGetChatInfoWrapper();
        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
            yield break;
        wrapper.syncToMemory();
    }
}

/// <summary>
/// Red-packet payload attached to a union chat entry; each field carries both PRIVORAAsyncRequest
/// and PRIVORAAsyncResponse.
/// </summary>
public class PRIVORAChatRedPackMsg : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int redPackId;
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int state;
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int clubState;
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public string word;
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int[] clubIdArr;
}

/// <summary>
/// Society recruiting payload, filled by CreatePRIVORAChatSocietyRecruitMsg.
/// </summary>
public class PRIVORAChatSocietyRecruitMsg : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int societyId;
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int societyRank;
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public string societyName;
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public string societyText;
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int supportClubId;
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int isApproval;
}

/// <summary>
/// Society match result payload, comparing the player's society with an opponent.
/// </summary>
public class PRIVORAChatSocietyMatchMsg : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int societyScore;
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int societyScoreVs;
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public string societyName;
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public string societyNameVs;
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int supportClubId;
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int supportClubIdVs;
}

/// <summary>
/// Sender details shown with a chat entry; neither factory in PRIVORAChatManager sets isFeedback.
/// </summary>
public class PRIVORAChatClubMsg : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int clubId;
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public string clubName;
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int clubBadgeId;
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int clubBorderId;
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int clubLevel;
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int clubVipLevel;
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int worldRank;
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public PRIVORASocietyPrivilege societyPrivilegeId;
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int areaId;
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int isFeedback;
}

/// <summary>
/// Double-row team payload; doubleQualifyBorder derives a border id from doubleRowScore.
/// </summary>
public class PRIVORAChatDoubleRowMsg : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int doubleRowTeamId;
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int doubleRowScore;
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public PRIVORAGameMatchType matchType;
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int[] sellIds;

    /// <summary>
    /// Computed on each read by scanning PRIVORATeamMatchScore records from PRIVORAEntityFactory;
    /// the result is not cached.
    /// </summary>
    public int doubleQualifyBorder
    {
        get
        {
            // Picks the first score band where integralDown <= score < integralUp; e.g. with band
            // 100-200, score 150 matches and 200 does not. A score in no band yields the default
            // border id 0.
            PRIVORATeamMatchScore band = PRIVORAEntityFactory.createBySource<PRIVORATeamMatchScore>().FirstOrDefault(a => a.integralDown <= doubleRowScore && a.integralUp > doubleRowScore);
            return band != null ? band.borderId : 0;
        }
    }
}

/// <summary>
/// City payload built by CreatePRIVORAChatCityMsg from caller values.
/// </summary>
public class PRIVORAChatCityMsg : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public string cityName;
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int resId;
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int num;
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int rank;
}

public class PRIVORAChatQualifyingMsg : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public string levelName;
}

public class PRIVORAEmoji : PRIVORATableEnity
{
}

public class PRIVORAChatQuick : PRIVORABaseTipData 
{
}
