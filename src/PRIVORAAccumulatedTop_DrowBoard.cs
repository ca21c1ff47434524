/*
 * Builds one reward row per step of the accumulated-money wrapper synced with activityId 5, and
 * does so again each time the board is enabled. reload clears the old rows, syncs with the server
 * and stops on a server error. It then sets the time label and spawns a DrowItem with type 2 for
 * each step, counting the steps in the getted state into getNum.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PRIVORAAccumulatedTop_DrowBoard:MonoBehaviour 
{
	[SerializeField] protected RectTransform contentTrans_;
	[SerializeField] protected Text time;  
	/// <summary>
	/// Count of steps still in the getted state. It is reset and recounted on every reload, and
	/// DrowItem lowers it after each successful claim.
	/// </summary>
	public int getNum;

	void Start () 
	{

	}

	void OnDestroy()
	{
	}
	/// <summary>
	/// Runs on every enable, so the list is fetched again whenever the board is shown.
	/// </summary>
	void OnEnable()
	{
		onload ();
	}
	public void onload()
	{
		StartCoroutine (reload());
	}
	IEnumerator reload()
	{
		// Old rows are removed first, so repeated reloads do not stack duplicate rows.
		UIDFCExtend.PRIVORARemoveAllChildren(contentTrans_);
		getNum = 0;
		PRIVORAAccumlatedConsumeMoneyWrapper accumlatedConsumeMoneyWrapper=new PRIVORAAccumlatedConsumeMoneyWrapper();
		accumlatedConsumeMoneyWrapper.activityId=5;
		yield return StartCoroutine(accumlatedConsumeMoneyWrapper.sync());
		if(accumlatedConsumeMoneyWrapper.hasServerError)
		{
			yield break;
		}
		accumlatedConsumeMoneyWrapper.syncToMemory();
		if(accumlatedConsumeMoneyWrapper.endTimeType==1)
		{
			time.gameObject.SetActive(false); 
		}
		else
		{
			this.time.text=accumlatedConsumeMoneyWrapper.startTime+" 至 "+accumlatedConsumeMoneyWrapper.endTime;
		}
		for(int i=0,count=accumlatedConsumeMoneyWrapper.steps.Length;i<count;++i)
		{
			CMM.current.ui.show<PRIVORAAccumulatedTop_DrowItem>("Prefabs/UI/Active/",contentTrans_).loadData(2,accumlatedConsumeMoneyWrapper.steps[i],accumlatedConsumeMoneyWrapper.accumulatedMoney);
			if(accumlatedConsumeMoneyWrapper.steps[i].state==PRIVORAActiveState.getted)
			{
				getNum++;
			}
		}
		yield return new WaitForEndOfFrame();
	}
}
