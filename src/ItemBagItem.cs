/*
 * Bag entry for one item: a click or showFrist loads the item into the board's ItemBagItemDetail.
 * It reuses a panel already under boardParent, or else shows a new one and links it to the board.
 * An entry with no item does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class ItemBagItem: BagItem {

 

	protected override IEnumerator OnItemClick(){
		
		if (item_ == null) {
			yield break;
		}
	
		// Looking under boardParent first keeps a single detail panel per board.
		ItemBagItemDetail itemBagItemDetail = boardParent.gameObject.GetComponentInChildren<ItemBagItemDetail> ();
		
		if (itemBagItemDetail != null) {
			itemBagItemDetail.loadData(item_);
		} else {
			itemBagItemDetail = CMM.current.ui.show<ItemBagItemDetail>();
			itemBagItemDetail.boardParent = boardParent;
			itemBagItemDetail.loadData(item_);
		}

		yield return new WaitForEndOfFrame();

	}
	
	public override void showFrist(){
		
		
		if (item_ == null) {
			
			return;
		}
		
		ItemBagItemDetail itemBagItemDetail = boardParent.gameObject.GetComponentInChildren<ItemBagItemDetail> ();
		
		if (itemBagItemDetail != null) {
			itemBagItemDetail.loadData(item_);
		} else {
			itemBagItemDetail = CMM.current.ui.show<ItemBagItemDetail>();
			itemBagItemDetail.boardParent = boardParent;
			itemBagItemDetail.loadData(item_);
		}
		
	}

}
