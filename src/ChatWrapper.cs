/*
 * Wrappers for sending and pulling world and union chat, all using ChatHistoryData as the message
 * shape. The send classes override syncToMemory with an empty body and skip the base call. The
 * pull classes replace the stored history on the player club.
 */
using UnityEngine;

//发送世界聊天接口    聊天信息：0：玩家聊天，1:系统通知
public class SendWorldChatInfoWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public ChatHistoryData chatInfo;

    public SendWorldChatInfoWrapper()
    {
        route = "game.chatHandler.sendWorldChatInfo";
    }
    public override void syncToMemory()
    {
    }
}

//拉取世界聊天接口
public class GetWorldChatInfoWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public ChatHistoryData[] chatInfo;
    public GetWorldChatInfoWrapper()
    {
        route = "game.chatHandler.getWorldChatInfo";
    }
    public override void syncToMemory()
    {
        // Assigned unconditionally, so a response without chatInfo leaves the stored world history
        // null.
        GM.current.playerClub.chatInfoWorld = chatInfo;
    }
}

//发送公会聊天接口
public class SendUnionChatInfoWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public ChatHistoryData chatInfo;

    public SendUnionChatInfoWrapper()
    {
        route = "game.chatHandler.sendSocietyChatInfo";
    }
    public override void syncToMemory()
    {
    }
}

//拉取公会聊天接口
public class GetUnionChatInfoWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public ChatHistoryData[] chatInfo;
    public GetUnionChatInfoWrapper()
    {
        route = "game.chatHandler.getSocietyChatInfo";
    }
    public override void syncToMemory()
    {
        // Same overwrite as the world pull: a null array clears the stored union history.
        GM.current.playerClub.chatInfoUnion = chatInfo;
    }
}



/// <summary>
/// Each field carries both the request and the response tag, so one shape serves sending and
/// pulling.
/// </summary>
public class ChatHistoryData : CCAsyncNetEntity
{
    [CCAsyncRequest]
    [CCAsyncResponse]
    public string message;
    [CCAsyncRequest]
    [CCAsyncResponse]
    public string expand;
    [CCAsyncRequest]
    [CCAsyncResponse]
    public int id;
    [CCAsyncRequest]
    [CCAsyncResponse]
    public string name;
}
