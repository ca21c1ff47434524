/*
 * Declares the request and response shapes for the honor room and card server routes, plus the
 * table row for one honor room trophy. Each wrapper sets its route in its constructor and marks
 * its fields as request or response data; callers fill the request fields, run the sync, and then
 * call syncToMemory. Most wrappers only defer to the base sync. Setting the cup icon and fetching
 * unshown card info also write their results into the shared player club.
 */
using UnityEngine;

public class DFCgetHonorRoomWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORAAsyncHonorRoom[] honorRoom;
    [PRIVORAAsyncRequest]
    public int clubId;
    public DFCgetHonorRoomWrapper()
    {
        route = "game.honorRoomHandler.getHonorRoom";
    }
    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
public class DFCgetOtherHonorRoomWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORAAsyncHonorRoom[] honorRoom;
    [PRIVORAAsyncRequest]
    public int otherClubId;
    public DFCgetOtherHonorRoomWrapper()
    {
        route = "game.honorRoomHandler.getOtherHonorRoom";
    }
    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
public class DFCgetHonorRoomRewardWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORAAsyncHonorRoom[] honorRoom;
    [PRIVORAAsyncRequest]
    public int typeId;
    [PRIVORAAsyncRequest]
    public int number;
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroupStr;
    public DFCgetHonorRoomRewardWrapper()
    {
        route = "game.honorRoomHandler.getHonorRoomReward";
    }
    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
public class DFCsetHonorCupIconWrapper:PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int cupIconId;
    public DFCsetHonorCupIconWrapper()
    {
        route = "game.honorRoomHandler.setHonorCupIcon";
    }
    public override void syncToMemory()
    {
        base.syncToMemory();
        // The requested cupIconId is copied into the player club, which is where the honor room
        // button reads it when it loads the cup sprite.
        DFCGM.current.PRIVORAPlayerClub.cupIconId = cupIconId;
    }
}
public class DFCgetAllHonorRoomRewardWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroupStr;
    public DFCgetAllHonorRoomRewardWrapper()
    {
        route = "game.honorRoomHandler.getAllHonorRoomReward";
    }
    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
public class DFCgetUnShowCardInfoWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public string[] unShowCardIdArray;
    [PRIVORAAsyncResponse]
    public string[] unShowTeamCardIdArray;
    public DFCgetUnShowCardInfoWrapper()
    {
        route = "game.cardHandler.getUnShowCardInfo";
    }
    public override void syncToMemory()
    {
        base.syncToMemory();
        // A null array in the response leaves the club's previously stored ids in place rather
        // than clearing them.
        if (unShowTeamCardIdArray != null)
        {
            DFCGM.current.PRIVORAPlayerClub.unShowTeamCardIds = unShowTeamCardIdArray;
        }
        if (unShowCardIdArray != null)
        {
            DFCGM.current.PRIVORAPlayerClub.unShowCardIds = unShowCardIdArray;
        }
        // allCards is rebuilt from source on every call, so any displayLevelLimit values set by an
        // earlier call are dropped before the marks are applied again.
        DFCGM.current.PRIVORAPlayerClub.allCards = PRIVORAEntityFactory.createBySource<PRIVORACard>();
        if (DFCGM.current.PRIVORAPlayerClub.unShowCardIds!=null)
        {
            for (int i=0,l=DFCGM.current.PRIVORAPlayerClub.unShowCardIds.Length;i<l;i++)
            {
                for (int j=0,k= DFCGM.current.PRIVORAPlayerClub.allCards.Length;j<k;j++)
                {
                    // Each stored id string is parsed with Convert.ToInt32, so a non-numeric id
                    // throws a FormatException. For example, ids ["12"] match the card whose id is
                    // 12, its displayLevelLimit becomes 999, and the inner loop stops at that
                    // first match.
                    if (DFCGM.current.PRIVORAPlayerClub.allCards[j].id == System.Convert.ToInt32(DFCGM.current.PRIVORAPlayerClub.unShowCardIds[i]))
                    {
                        DFCGM.current.PRIVORAPlayerClub.allCards[j].displayLevelLimit = 999;
                        break;
                    }
                }
            }
        }
    }
}

/// <summary>
/// A trophy of the honor room: its tier (qualityId), its place in the tier (order) and the score
/// one trophy is worth.
/// </summary>
public class HonorRoom : CCTableEnity
{
    [CCTableCol]
    public string name;
    [CCTableCol]
    public int score;
    [CCTableCol]
    public int qualityId;
    [CCTableCol]
    public int resId;
    [CCTableCol]
    public int order;
}
