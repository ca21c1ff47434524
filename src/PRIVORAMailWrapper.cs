/*
 * Request for the getSysMail route. After the inherited syncToMemory, it copies the response's
 * mails into the player club. A null response leaves the club's earlier mails in place.
 */
using UnityEngine;

/// <summary>
/// 邮件相关
/// </summary>
public class PRIVORAMailWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse] public PRIVORAMail[] mails;

    public PRIVORAMailWrapper() {
        route = "game.mailHandler.getSysMail";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        if (mails != null)
        {
            DFCGM.current.PRIVORAPlayerClub.mails = mails;
        }
    }
}
