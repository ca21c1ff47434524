/*
 * Confirmation dialog for buying one more challenge with diamonds. load shows the doubling price
 * and records guild or personal mode. The button sends the matching purchase request, refreshes
 * the sibling board's counts, and destroys the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using SimpleJson;

public class CupMatchTimeTitle : CCMaskBehaviour
{
	[SerializeField] protected Button confirmBtn;
	[SerializeField] protected Text content;
	private Transform parent_;
	private bool isGuild_;

	private void Start()
	{
		confirmBtn.onClick.AddListener(confirmClick);
	}

	public void load(int num,bool isRankbtn,int jic,bool isGuild = false)
	{
		isGuild_ = isGuild;
		// The price doubles with each step of num: jic 10 and num 3 give 10 * 2^3 = 80.
		var cardNum =  jic * Mathf.Pow(2,num);
		string word = "";
		if(isRankbtn)
		{
			word = string.Format(l.localize("挑战次数不足，是否花费\n{0}钻石增加一次挑战?"),cardNum);
		}
		else
		{
			word = string.Format(l.localize("是否花费{0}钻石增加一次挑战?"),cardNum);
		}
		content.text = word;
	}

	private void confirmClick()
	{
		StartCoroutine(click() );
	}

	IEnumerator click()
	{
		if(isGuild_)//公会杯赛增加次数协议发送
		{
			var launch = new buyPreSocietyCupMatchTime();
			launch.matchId = GM.current.playerClub.matchId;
			yield return StartCoroutine( launch.sync() );
			if(launch.hasServerError)
			{
				DestroyObject(gameObject);
				yield break;
			}
			launch.syncToMemory();
			// On success, the board found under the same parent refreshes its time display; a
			// server error destroys the dialog without that refresh.
			transform.parent.GetComponentInChildren<CupMatchGuildBorad>().UpdataTime();
		}
		else
		{
			//个人杯赛增加次数协议发送
			var launch = new buyPreCupMatchTime();
			launch.matchId = GM.current.playerClub.matchId;
			yield return StartCoroutine( launch.sync() );
			if(launch.hasServerError)
			{
				DestroyObject(gameObject);
				yield break;
			}
			launch.syncToMemory();
			transform.parent.GetComponentInChildren<CupMatchBorad>().UpdataTime();
		}
		CCEntityFactory.destroy(this);
		DestroyObject(gameObject);
	}
}
