/*
 * Clears the last shown board record, then opens the item bag board with a scale effect.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BtnItemBag : CCButtonClickBehaviour
{	
   	protected override IEnumerator SyncClick(){
			GM.current.resetLastShowBoard();
			CMM.current.ui.showScale<ItemBagBoard>();
			yield return new WaitForEndOfFrame();
    }
   
  
}
