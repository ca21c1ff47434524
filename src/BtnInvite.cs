/*
 * Button whose click does nothing except wait for the end of the frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BtnInvite : CCButtonClickBehaviour
{	
   	protected override IEnumerator SyncClick(){
		yield return new WaitForEndOfFrame();
    }

}
