/*
 * Waits frame by frame until the player's club is loaded, then initializes the board with item-bag
 * entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemBagBoard: BagBoard {

	IEnumerator Start(){
		
		while (GM.current.playerClub == null) {
			
			yield return new WaitForEndOfFrame ();
		}

		init (BagItemType.ItemBagItem);
	}

}
