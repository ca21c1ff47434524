/*
 * Button whose click only shows a localized notice for 1.5 seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BtnKingCup : CCButtonClickBehaviour
{	
   	protected override IEnumerator SyncClick(){			
			CMM.current.ui.showSingletonMessage(l.localize("暂未开启，敬请期待！"),1.5f);	
			yield return new WaitForEndOfFrame();
    }
  
}
