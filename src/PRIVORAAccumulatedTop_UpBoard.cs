/*
 * Builds the same kind of reward list as DrowBoard, but for activityId 4 through the accumulated
 * charge-money wrapper. Each enable clears contentTrans_, syncs with the server, sets the time
 * label and spawns an UpItem with type 1 for each step. Steps in the getted state are counted into
 * getNum, which UpItem lowers after a successful type-1 claim. The board's button opens the
 * recharge diamond board.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class PRIVORAAccumulatedTop_UpBoard : MonoBehaviour 
{
	[SerializeField] protected RectTransform contentTrans_;
	[SerializeField] protected Button btn_;
	[SerializeField] protected Text time;  
	/// <summary>
	/// Count of steps still claimable. It is reset and recounted on every reload and lowered by
	/// UpItem after each claim.
	/// </summary>
	public int getNum;

	// Use this for initialization
	void Start () 
	{
		btn_.onClick.AddListener (OnAccumulated);
	}

	void OnEnable()
	{
		onload ();
	}
	void OnDestroy()
	{
	}
	public void onload()
	{
		StartCoroutine (reload());
	}
	IEnumerator reload()
	{
		// Clearing first keeps the rows from doubling when the board is enabled again.
		UIDFCExtend.PRIVORARemoveAllChildren(contentTrans_);
		getNum = 0;
		PRIVORAAccumlatedChargeMoneyWrapper accumlatedwrapper=new PRIVORAAccumlatedChargeMoneyWrapper();
		accumlatedwrapper.activityId=4;
		yield return StartCoroutine(accumlatedwrapper.sync());
		if(accumlatedwrapper.hasServerError)
		{
			yield break;
		}
		accumlatedwrapper.syncToMemory();
		// An endTimeType of 1 hides the time label; any other value shows the start and end time.
		if(accumlatedwrapper.endTimeType==1)
		{
			time.gameObject.SetActive(false); 
		}
		else
		{
			this.time.text=accumlatedwrapper.startTime+" 至 "+accumlatedwrapper.endTime;
		}
		for(int i=0,count=accumlatedwrapper.steps.Length;i<count;++i)
		{
			CMM.current.ui.show<PRIVORAAccumulatedTop_UpItem>("Prefabs/UI/Active/",contentTrans_).loadData(1,accumlatedwrapper.steps[i],accumlatedwrapper.accumulatedMoney);
			if(accumlatedwrapper.steps[i].state==PRIVORAActiveState.getted)
			{
				getNum++;
			}
		}
		yield return new WaitForEndOfFrame();
	}
	private void OnAccumulated()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		CMM.current.ui.show<PRIVORARechargeDiamondBoard>("Prefabs/UI/RechargeDiamond/");
	}
}
