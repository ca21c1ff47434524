/*
 * Opens the guild creation/join board when the player has no society (societyId -1), otherwise the
 * guild info board on its info page.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BtnGuild : CCButtonClickBehaviour
{	
    void Start(){
		
	}
   	protected override IEnumerator SyncClick(){
			if(GM.current.playerClub.societyId == -1){
				CMM.current.ui.show<GuildBaseInfoBoard>();
			}else{
			    CMM.current.ui.show<GuildInfoBoard>().Show(GuildGoto.GuildInfo);
			}
			yield return new WaitForEndOfFrame();
    }
   
   void OnEnable(){
   }
 
}
