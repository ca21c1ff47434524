/*
 * Sends a secretary fashion cloth id to the reviseSecretaryFashionClothId route, with no response
 * handling.
 */
using UnityEngine;


public class PRIVORAReviseSecretaryFashionClothIdWrapper : PRIVORASyncToMemoryObject
{
    public PRIVORAReviseSecretaryFashionClothIdWrapper()
    {
        route = "game.clothRoomHandler.reviseSecretaryFashionClothId";
    }
	
	[PRIVORAAsyncRequest]
	public int secretaryFashionClothId;

   
}
