/*
 * Shows a red dot when the shared honor flag is raised. Clicking opens HonorBoard only while guide
 * 204 is needed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BtnHonor : CCButtonClickBehaviour
{	
	[SerializeField]
	private Image redImage;
	
   void OnEnable(){
	  redImage.gameObject.SetActive(false);	
   }
   	protected override IEnumerator SyncClick(){
		if(GM.current.playerClub.needGuide(204)){
			CMM.current.ui.show<HonorBoard>();
			yield return new WaitForEndOfFrame();
		}
    }
   void Update(){
	   if(CCGlobalVariable.notifyHonor){
		   redImage.gameObject.SetActive(true);
		   // Clearing the flag makes each raise light the dot once; the dot then stays lit until
		   // the next OnEnable.
		   CCGlobalVariable.notifyHonor = false;
		}
   }
}
