/*
 * Drives a button's red dot from the shared CCGlobalVariable.notifyHotMatch flag. Enabling the
 * button starts a coroutine that loads per-account data from disk, fetches all match items from
 * the server and sets that flag. Update copies the flag onto the dot every frame. Clicking opens
 * CountDownAllBorad only while guide 204 is needed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BtnGame : CCButtonClickBehaviour
{	
	[SerializeField]
	private Image redImage;
   	/// <summary>
   	/// When needGuide(204) is false the coroutine ends at once and the click does nothing.
   	/// </summary>
   	protected override IEnumerator SyncClick(){
		if (GM.current.playerClub.needGuide(204)){
			CMM.current.ui.show<CountDownAllBorad>();
			yield return new WaitForEndOfFrame();
		}
    }
   void Update(){
       redImage.gameObject.SetActive(CCGlobalVariable.notifyHotMatch);
   }
	
   /// <summary>
   /// Hides the dot before the check starts; from the next frame on, Update shows whatever the flag
   /// holds.
   /// </summary>
   void OnEnable(){
      redImage.gameObject.SetActive(false);
      StartCoroutine(getRedNotice());
   }
   
   IEnumerator GetBtnState(){
        
		var c = new GetAllMatchItems();
		yield return StartCoroutine(c.sync());
		if(c.hasServerError){
			yield break;
		}
		c.syncToMemory();
   }
	
   IEnumerator getRedNotice(){
	    // The key joins channel, area and account with underscores, so 3, 12 and 1001 give
	    // "3_12_1001" and each account keeps its own record.
	    var customId = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId,CMM.current.user.areaId,CMM.current.user.accountId);
		var sysActiveData = DiskDataFactory.createFromDisk<SysDiskActiveData>(customId+"_SysDiskActiveData");
		// With no stored record, a new one is made with every enter flag at 1 and no remembered
		// hot-match items, then saved.
		if(sysActiveData == null){
			sysActiveData = new SysDiskActiveData();
			sysActiveData.notifyFirstRechargeEnter = 1;
			sysActiveData.notifyEveryDayRechargeEnter = 1;
			sysActiveData.notifySevenDayRechargeEnter = 1;
			sysActiveData.notifyTotalRechargeEnter = 1;
			sysActiveData.notifyAccumulatedCostEnter = 1;
			sysActiveData.notifyOutCardEnter = 1;
			sysActiveData.notifyAccumulatedStrengthEnter = 1;
			sysActiveData.notifyAccumulatedLevelUpEnter = 1;
			sysActiveData.notifyAccumulatedLevelDiamondEnter = 1;
			sysActiveData.notifyDoubleDropEnter = 1;
			sysActiveData.notifyLevelRankRewordEnter = 1;
			sysActiveData.notifyStrengthRankRewordEnter = 1;
			sysActiveData.notifyLeagueMatchRewardEnter = 1;
			sysActiveData.notifyDrawCardDiscountEnter = 1;
			sysActiveData.notifyGoldenPigEnter = 1;
			sysActiveData.notifySpringChangeDressEnter = 1;
			sysActiveData.notifyFirstRechargeEnter648 = 1;
			sysActiveData.notifyGoldenDropEnter = 1;
			sysActiveData.notifyTurntableFixedEnter = 1;
			sysActiveData.notifyTurntableBestOpenEnter = 1;
			sysActiveData.notifyTurntableSequenceChangeEnter = 1;
			sysActiveData.notifyLevelRechargeEnter = 1;
			sysActiveData.notifyShopDiscountedEnter = 1;
			sysActiveData.notifyTurntableCardDebrisEnter = 1;
			sysActiveData.notifyHotMatchItems = null;
			sysActiveData.saveResponse(customId);
		}
	   var c = new GetAllMatchItems();
	   yield return StartCoroutine(c.sync());
	   // On a server error the flag and the stored items stay as they were.
	   if(c.hasServerError)
	   {
		   yield break;
	   } 
	   c.syncToMemory();
	   // With no matches the dot is cleared and the stored items are forgotten, so the next
	   // non-empty list counts as new.
	   if(c.matchItems == null || c.matchItems.Length < 1){
		   CCGlobalVariable.notifyHotMatch = false;
		   sysActiveData.notifyHotMatchItems = null;
		   sysActiveData.saveResponse(customId);
		   yield break;
	   }
	   // More matches than remembered, such as 3 fetched against 2 stored, lights the dot and
	   // stores the new list.
	   if(sysActiveData.notifyHotMatchItems != null && sysActiveData.notifyHotMatchItems.Length < c.matchItems.Length){
		   CCGlobalVariable.notifyHotMatch = true;
		   sysActiveData.notifyHotMatchItems = c.matchItems;
		   sysActiveData.saveResponse(customId);
		   yield break;
	   }
	   // When nothing is remembered, the loop breaks at once and contain stays false, so the
	   // fetched list lights the dot and is saved. Any matchId or type match found in the
	   // comparison keeps the dot off.
	   if(!CCGlobalVariable.notifyHotMatch){
		  bool  contain = false;
		  for(int i = 0,len = c.matchItems.Length;i < len;i++){
			  if(sysActiveData.notifyHotMatchItems == null){	
				  break;
			  }
			  for(int j=0;j < sysActiveData.notifyHotMatchItems.Length; j++){
				  if(c.matchItems[i].matchId == sysActiveData.notifyHotMatchItems[i].matchId || 
				  c.matchItems[i].type == sysActiveData.notifyHotMatchItems[i].type){
					contain = true;
				  }
			  }
		  }
		  if(!contain && c.matchItems.Length!= 0){
			   CCGlobalVariable.notifyHotMatch = true;
			   sysActiveData.notifyHotMatchItems = c.matchItems;
			   sysActiveData.saveResponse(customId);
		  }
	   }
   }

}
