/*
 功能：修改服装ID
*/
using UnityEngine;


public class PRIVORAReviseClothIdWrapper : PRIVORASyncToMemoryObject
{
    public PRIVORAReviseClothIdWrapper()
    {
        route = "game.clothRoomHandler.reviseClothId";
    }
	
	/// <summary>
	/// The only request field for reviseClothId; no reply is copied to memory.
	/// </summary>
	[PRIVORAAsyncRequest]
	public int clothId;


}
