/*
 * When the object starts, loads the stored world chat history into the chat lists. The union
 * history is loaded too, but only when the club is in a union. Each coroutine waits for its server
 * request and stops on a server error, which leaves the lists as they were. Otherwise it clears
 * both lists of its channel and refills them with one ChatData per history record.
 */
using UnityEngine;
using System.Collections;

public class GetHistoryChat : MonoBehaviour {
	// Use this for initialization
	private void Start () {
		StartCoroutine(GetWorldChatInfo());
        if (GM.current.playerClub.societyId != -1)//Joined a union
        {
            StartCoroutine(GetUnionChatInfo());
        }
	}
	//取历史记录缓存
	IEnumerator GetWorldChatInfo()
	{
		GetWorldChatInfoWrapper chatInfo = new GetWorldChatInfoWrapper();
        yield return StartCoroutine(chatInfo.sync());

        if (chatInfo.hasServerError)
        {
            //if error happened,not send other request
            yield break;
        }
        chatInfo.syncToMemory();

        // Both the s-prefixed and the plain world lists are cleared. Each record then adds the
        // same ChatData object to both lists.
        GM.current.im.sWorldChannelChats.clearAll();
        GM.current.im.worldChannelChats.clearAll();
        for (int i = 0; i < GM.current.playerClub.chatInfoWorld.Length; i++ )
        {
            // The channel id is the area id and the world channel's number joined by "=".
            string channel = GM.current.playerClub.getAreaId().ToString() + "=" + (int) ChatChannel.Wolrd;
            ChatHistoryData chatHistoryData = GM.current.playerClub.chatInfoWorld[i];
            ChatData mChatData = new ChatData() { message = chatHistoryData.message, userNickName = chatHistoryData.name, channel = ChatChannel.Wolrd, channelId = channel, expand = chatHistoryData.expand, };
            GM.current.im.sWorldChannelChats.add(mChatData);
            GM.current.im.worldChannelChats.add(mChatData);
        }
	}

    //取公会历史记录
    IEnumerator GetUnionChatInfo()
    {
        GetUnionChatInfoWrapper chatInfo = new GetUnionChatInfoWrapper();
        yield return StartCoroutine(chatInfo.sync());

        if (chatInfo.hasServerError)
        {
            //if error happened,not send other request
            yield break;
        }
        chatInfo.syncToMemory();

        GM.current.im.sUnionChannelChats.clearAll();
        GM.current.im.unionChannelChats.clearAll();
        for (int i = 0; i < GM.current.playerClub.chatInfoUnion.Length; i++)
        {
            // The union channel id adds the union id. For example, area 12 and union 7 give
            // "12=<union channel number>=7".
            string channelId = (GM.current.playerClub.getAreaId().ToString() + "=" + (int)ChatChannel.Union) + "=" + GM.current.playerClub.societyId;
            ChatHistoryData chatHistoryData = GM.current.playerClub.chatInfoUnion[i];
            ChatData mChatData = new ChatData() { message = chatHistoryData.message, userNickName = chatHistoryData.name, channel = ChatChannel.Union, channelId = channelId, expand = chatHistoryData.expand, };
            GM.current.im.sUnionChannelChats.add(mChatData);
            GM.current.im.unionChannelChats.add(mChatData);
        }
    }
}
