/*
 * Confirm board for special awards. It plays an award sound on Start and fills its accessory area
 * with one SpecialConfirmAccessory per group item.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpecialConfirmAccessory : CommonConfirmAccessory
{

}

public class SpecialConfirmBoard : CommonConfirmBoard
{
	public override void Start()
	{
		CMM.current.playSoundEffect ("Audio/specialAward");
	}

	public override IEnumerator loadData(ItemGroup itemGroup)
	{
		itemGroup_ = itemGroup;
		// Cleared first so reloading does not duplicate accessories.
		accessoryContentTrans_.CCRemoveAllChildren ();
		for (int i = 0, I = itemGroup.groupItems.Length; i < I; ++i) {
			ItemGroupItem itemT = itemGroup.groupItems [i];
			SpecialConfirmAccessory accessory = CMM.current.ui.show<SpecialConfirmAccessory> (accessoryContentTrans_);
			// Accessories load in their own coroutines; this one does not wait for them.
			StartCoroutine(accessory.loadData (itemT));
		}
		yield return new WaitForEndOfFrame ();
	}
}
