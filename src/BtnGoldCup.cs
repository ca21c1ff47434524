/*
 * Opens the young cup match board when clicked and records it as the last shown board. Once
 * cupYoung is above 2, clicks show a short notice instead. At cupYoung 1 or 2, a guide effect
 * appears while guide 550 is needed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BtnGoldCup : CCButtonClickBehaviour
{	
	public GameObject GuideFX;
   	protected override IEnumerator SyncClick(){
			GM.current.resetLastShowBoard();
			GM.current.lastShowBoard = "YoungCupMatchBoard";
			CMM.current.ui.showScale<YoungCupMatchBoard>();
			yield return new WaitForEndOfFrame();
    }
   
   void OnEnable(){
      if(GM.current.playerClub.cupYoung > 2){
		  // Swapping the listener means clicks no longer reach the board.
		  btn_.onClick.RemoveListener(Click);
		  btn_.onClick.AddListener(tip);
	  }else{
		  if(GM.current.playerClub.needGuide(550)){
			if(GM.current.playerClub.cupYoung == 1 ||GM.current.playerClub.cupYoung == 2){
				if(GuideFX != null){
				    GuideFX.SetActive(true);
			    }
			}
		 }
	  }
   }
   void tip(){
	   // Shows the localized notice for 1.5 seconds.
	   CMM.current.ui.showSingletonMessage(l.localize("目前暂无新赛事"),1.5f);
   }
  
}
