/*
 * Sends the chosen bgImageId on its route; syncToMemory adds nothing beyond the base call.
 */
using UnityEngine;

 //设置背景图片
public class SetBackgroundImageWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int bgImageId;

    public SetBackgroundImageWrapper()
    {
        route = "game.playerHandler.setBackgroundImage";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();

    }

} 
