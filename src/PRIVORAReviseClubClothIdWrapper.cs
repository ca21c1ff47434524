/*
 功能：修改球衣ID
*/
using UnityEngine;


public class PRIVORAReviseClubClothIdWrapper : PRIVORASyncToMemoryObject
{
    public PRIVORAReviseClubClothIdWrapper()
    {
        route = "game.clothRoomHandler.reviseClubClothId";
    }
	
	/// <summary>
	/// The value sent to reviseClubClothId; both reply fields start at -99.
	/// </summary>
	[PRIVORAAsyncRequest]
	public int societyIconId;
	
	[PRIVORAAsyncResponse]
	public int clothId = -99;

    [PRIVORAAsyncResponse]
    public int supportClubId = -99;

    public override void syncToMemory()
	{
		base.syncToMemory();
		// -99 means not returned; a returned id updates both jerseyId and clothId on the club, and
		// supportClubId is handled the same way.
		if(clothId!=-99)
		{
			DFCGM.current.PRIVORAPlayerClub.jerseyId=clothId;
			DFCGM.current.PRIVORAPlayerClub.clothId=clothId;
		}

        if (supportClubId!=-99)
        {
            DFCGM.current.PRIVORAPlayerClub.supportClubId = supportClubId;
        }
	}
}
