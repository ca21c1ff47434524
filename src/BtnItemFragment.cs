/*
 * Clears the last shown board record, then opens the fragment bag board with a scale effect.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BtnItemFragment : CCButtonClickBehaviour
{	
   	protected override IEnumerator SyncClick(){
			GM.current.resetLastShowBoard();
			CMM.current.ui.showScale<DebrisBagBoard>();
			yield return new WaitForEndOfFrame();
    }
}
