/*
 * Holds an ordered list of chat entries with size caps. Add lets the list grow to chatMaxCount
 * before trimming it back to chatLimitCount, sparing some union red packets. AddLimit keeps only
 * the newest displayLimitCount entries, and Next removes from the front like a queue. SetConfig
 * replaces the default caps of 50, 100 and 10, and SortChat orders entries by cTime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Security.Cryptography;

public class PRIVORAChatPool<T>
{
    public int chatLimitCount { get; private set; }
    public int chatMaxCount { get; private set; }
    public int displayLimitCount { get; private set; }

    List<T> chatList_ = new List<T>();

	public PRIVORAChatPool()
	{
        //聊天数量上限
        chatLimitCount = 50;
        //全部聊天数量上限
        chatMaxCount = 100;
        //限制显示聊天数量上限
        displayLimitCount = 10;

        ClearAll();
    }

    public void SetConfig(PRIVORAChatLimitConfig config)
    {
        // A null config keeps the current caps.
        if (config != null)
        {
            chatLimitCount = config.chatLimitCount;
            chatMaxCount = config.chatMaxCount;
            displayLimitCount = config.displayLimitCount;
        }
    }

    public void Add(T t)
    {
        chatList_.Add(t);
        // Trimming waits until the list passes chatMaxCount, then cuts it down to chatLimitCount.
        // With caps of 100 and 50, the 101st add removes the 51 oldest entries.
        if (chatList_.Count > chatMaxCount)
        {
            // Only works when T is PRIVORAChatData; any other T gives null here and the next line
            // throws.
            PRIVORAChatData data = t as PRIVORAChatData;
            ClearExtra(data.chatChannel);
        }
    }

    public void AddLimit(T t)
    {
        chatList_.Add(t);

        // Drops the oldest entry so the list never exceeds displayLimitCount. With a cap of 10,
        // the 11th add removes the first entry.
        if (chatList_.Count > displayLimitCount)
        {
            chatList_.RemoveAt(0);
        }
    }

    public T Next()
	{
		// An empty pool returns default(T), which is null for PRIVORAChatData, instead of
		// throwing.
		if(chatList_.Count == 0)
		{
			return default(T);
		}
		T result = chatList_[0];
		chatList_.RemoveAt(0);
		return result;
	}
	
	public void ClearAll()
    {
		chatList_.Clear();
    }

	void ClearExtra(PRIVORAChatChannel chatChannel)
	{
		if(chatList_.Count > chatLimitCount)
		{
			int count = chatList_.Count;

            // For the union channel, the removed entries are checked and some are put back; other
            // channels simply drop them.
            if (chatChannel == PRIVORAChatChannel.Union)
            {
                List<T> range = chatList_.GetRange(0, count - chatLimitCount);
                chatList_.RemoveRange(0, count - chatLimitCount);

                for (int i = 0, length = range.Count; i < length; i++)
                {
                    // A removed entry is kept only if it is a red packet with state 0, a clubState
                    // other than 1, and a club id list that contains the player's club id.
                    PRIVORAChatData data = range[i] as PRIVORAChatData;
                    //检查特殊消息 保留权限
                    if (data.chatType == PRIVORAChatType.RedPacket
                        && data.chatRedPackMsg != null
                        && data.chatRedPackMsg.clubState != 1
                        && data.chatRedPackMsg.state == 0)
                    {
                        if (data.chatRedPackMsg == null
                            || data.chatRedPackMsg.clubIdArr.Contains(DFCGM.current.PRIVORAPlayerClub.id))
                        {
                            // Kept entries go back to the front, each one ahead of those kept
                            // before it, so the list can end up above chatLimitCount.
                            chatList_.Insert(0, range[i]);
                        }
                    }
                }
            }
            else
            {
                chatList_.RemoveRange(0, count - chatLimitCount);
            }
		}
	}

	public int Count
	{
		get
		{
			return chatList_.Count;
		}
	}

	/// <summary>
	/// Returns the live list rather than a copy, so changes made by callers alter the pool.
	/// </summary>
	public List<T> ChatList
	{
		get
		{
            return chatList_;
		}
	}

    public void SortChat()
    {
        chatList_.Sort(new ChatTimeComparer());
    }

    public class ChatTimeComparer : IComparer<T>
    {
        public int Compare(T a, T b)
        {
            PRIVORAChatData aData = a as PRIVORAChatData;
            PRIVORAChatData bData = b as PRIVORAChatData;

            // Orders by ascending cTime, so SortChat puts the oldest message first.
            if (aData.cTime == bData.cTime)
                return 0;
            else if (aData.cTime > bData.cTime)
                return 1;
            else
                return -1;
        }
    }

}
