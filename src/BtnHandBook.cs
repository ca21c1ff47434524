/*
 * Opens the card collection board with a click sound and shows a red dot from the club's
 * allCardsRedPoint.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BtnHandBook : CCButtonClickBehaviour
{	
	[SerializeField]
	private Image redImage;
    void Start(){
		
	}
   	protected override IEnumerator SyncClick(){
		CMM.current.playSoundEffect("Audio/hitButton");
		CMM.current.ui.show<CardAllBoard>();
		yield return new WaitForEndOfFrame();
    }
   
   void Update(){
	   // Update only turns the dot on, so it stays lit until OnEnable hides it again.
	   if(GM.current.playerClub.allCardsRedPoint){
		   redImage.gameObject.SetActive(true);
		}
   }
   void OnEnable(){
       redImage.gameObject.SetActive(false);	
   }
  
}
