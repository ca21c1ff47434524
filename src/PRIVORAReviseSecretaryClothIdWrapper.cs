/*
 功能：修改经济人ID
*/
using UnityEngine;


public class PRIVORAReviseSecretaryClothIdWrapper : PRIVORASyncToMemoryObject
{
    public PRIVORAReviseSecretaryClothIdWrapper()
    {
        route = "game.clothRoomHandler.reviseSecretaryClothId";
    }
	
	/// <summary>
	/// The only request field for reviseSecretaryClothId; no reply is copied into memory.
	/// </summary>
	[PRIVORAAsyncRequest]
	public int secretaryClothId;

   
}
