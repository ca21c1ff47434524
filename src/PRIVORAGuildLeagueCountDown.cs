/*
 * Shows a guild league countdown banner whose label, background sprite and target time depend on
 * the match stage, and reloads the enclosing league board when the count reaches zero. Show stops
 * any running countdown, picks a target DateTime from the wrapper or the player club, and starts
 * TimeCountDown. TimeCountDown measures against server time, rewrites the text once per second,
 * then clears both labels and calls Refresh. For stages other than prepare and fighting, the left
 * background is hidden and no countdown starts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using UniLinq;

public class PRIVORAGuildLeagueCountDown : MonoBehaviour
{
	[SerializeField]
	protected Image bgLeft_;
	[SerializeField]
	protected Image bgRight_;
	[SerializeField]
	protected Text desc_;
	[SerializeField]
	protected Text timeText_;
	[SerializeField]
	protected Sprite[] sprites_;

	/// <summary>
	/// Handle of the running countdown, kept so Show can stop it first; otherwise two coroutines
	/// would both write timeText_ and both call Refresh.
	/// </summary>
	protected Coroutine timeCoroutine_;


	void Refresh ()//刷新UI
	{
		// Searches up the parent transforms; if no league board is found, the countdown simply
		// ends without reloading anything.
		PRIVORAGuildLeagueBoard guildleaguelBoard = UIExtend.CCFindInParents<PRIVORAGuildLeagueBoard>(transform);

		if (guildleaguelBoard != null)
		{
			guildleaguelBoard.Load ();
		}
	}
 
	public void Show (PRIVORAGuildMatchStage stage ,PRIVORAGetSocietyMatchReadyInfoWrapper wrapper2){

		if (timeCoroutine_ != null) {
			StopCoroutine (timeCoroutine_);
		}
		this.bgLeft_.gameObject.SetActive (true);
		if (stage == PRIVORAGuildMatchStage.GLPrepare) {
			desc_.text = "开赛倒计时";
			desc_.color = new Color (0, 0, 0);
			bgLeft_.sprite = sprites_ [0];
			bgRight_.sprite = sprites_ [0];
			timeCoroutine_ = StartCoroutine (TimeCountDown (wrapper2.fightStartTime));
		} else if (stage == PRIVORAGuildMatchStage.GLFighting)
		{
			desc_.color = new Color (0, 0, 0);
			bgLeft_.sprite = sprites_ [1];
			bgRight_.sprite = sprites_ [1];
			// A waitJoinState of 0 counts down to waitMatchBeginTime under the waiting label; any
			// other value counts down to the fight end time.
			if (DFCGM.current.PRIVORAPlayerClub.waitJoinState == 0)
			{//存在观战状态
				desc_.text = "待战";
				timeCoroutine_ = StartCoroutine (TimeCountDown (DFCGM.current.PRIVORAPlayerClub.waitMatchBeginTime));
			}
			else
			{
				desc_.text = "比赛进行中";
				timeCoroutine_ = StartCoroutine (TimeCountDown (wrapper2.fightEndTime));
			}

		}
		else{
			this.bgLeft_.gameObject.SetActive (false);
		}
	}


	IEnumerator TimeCountDown(DateTime time){
		var totalSecond = (time - DFCGM.current.PRIVORAPlayerClub.serverTime).TotalSeconds;//注意这里要获取服务器时间
		// A target already in the past exits at once, leaving the old text in place and skipping
		// Refresh.
		if (totalSecond <= 0)
			yield break;
	
		// Subtracts one per tick instead of re-reading the clock; e.g. 2.4 seconds shows 2.4, then
		// 1.4, then 0.4, then drops to -0.6 and ends.
		while(totalSecond > 0){
			timeText_.text = PRIVORAMath.TimeSecondToDDHHMMSS ((float)totalSecond);
			yield return new WaitForSeconds (1);
			totalSecond--;
		}
		timeText_.text = "";
		desc_.text = "";
		Refresh ();
	}
	
}
