/*
 * Shows the twelve-match speed-challenge map with a countdown of the club's remaining play time.
 * Start sets up music, the info button and a first-entry guide once the player club exists. Each
 * enable runs reload, which syncs a TopspeedWrapper, keeps it in topspeedWrapper_, sets up the
 * countdown and rebuilds the match items. Update counts the shared mm/ss fields down once per
 * second while timeStart is set, also lowering the club's closeTopSpeedTime. confirmBoardHitButton
 * repeats the countdown setup with the stored wrapper, so reload must have finished first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class TopspeedMatchBoard : CCMaskBehaviour {

	[SerializeField] protected RectTransform parentTrans_;
	[SerializeField] protected Button infoButton_;
	[SerializeField] protected Text memoInfoText_;
	[SerializeField] protected Text remainTimeText_;
	[SerializeField] protected Text remainCountText_;
	[SerializeField] protected GuideBoard805Close buttonBack_;
	/// <summary>
	/// Index of the furthest unlocked match, taken from the wrapper and capped at 11 in reload.
	/// </summary>
	private int topspeed;
	private TopspeedMatch[] topspeedMatch_;
	private TopspeedWrapper topspeedWrapper_;
	[SerializeField] protected GameObject DoubleObject_;
	/// <summary>
	/// Gates the per-second countdown in Update; cleared whenever the time runs out or the
	/// challenge is not open.
	/// </summary>
	private bool timeStart = false;
	private int mm;
	private int ss;
	/// <summary>
	/// Seconds gathered since the last countdown tick; reset to zero on each tick.
	/// </summary>
	float elapsedTime_;

	/// <summary>
	///   <para>Start is called on the frame when a script is enabled just before 
	/// any of the Update methods is called the first time.</para>
	/// </summary>
	IEnumerator Start ()
    {
		// Passes the stored previous music name to the back button, then starts this board's own
		// track.
		buttonBack_.loadData(CMM.current.oldBackgroundMusicName);
		CMM.current.playBackgroudMusic("Audio/topSpeedMatchBGMusic");
		infoButton_.onClick.AddListener(infoButton_click);

		// Polls once per frame until the player club is available, because the calls after this
		// loop read it.
		while(GM.current.playerClub == null)
        {
			yield return new WaitForEndOfFrame();
		}

		if(GM.current.playerClub.isJiSuSaiFirstEnter()){
			CMM.current.ui.show<GuideCommunitySpeak>().loadData(new int[]{1003});
		}
		DoubleObject_.SetActive(CCGlobalVariable.notifyDoubleTopspeed);
	}


	private void OnEnable()
    {
		StartCoroutine( reload() );
	}
	public void confirmBoardHitButton()
    {
		// closeTopSpeedTime is in milliseconds, and -99 skips the countdown setup. Example: 125000
		// gives ss 125, which splits into mm 2 and ss 5 and shows "2 : 5" with no zero padding.
		if(GM.current.playerClub.closeTopSpeedTime != -99)
        {
			timeStart = true;
			ss = GM.current.playerClub.closeTopSpeedTime / 1000;
			mm = 0;
			// A value of exactly 60 and values from 1 to 59 leave the texts untouched here, yet
			// timeStart is set, so Update takes over and shows them with no minutes.
			if(ss > 60)
            {
				mm = ss/60;
				ss = ss%60;
				remainTimeText_.text = "剩余时间："+@"<color=yellow>" +mm+" : "+ss + "</color>";
				remainCountText_.text = string.Format("剩余次数：{0}/{1}",GM.current.playerClub.lastTopSpeedCount,GM.current.playerClub.maxTopSpeedCount);
			}
			else if(ss <= 0)
            {
				timeStart = false;
				// Uses the wrapper stored by reload, so this branch needs reload to have
				// completed.
				if(topspeedWrapper_.isTwelve == 1)
                {
					remainTimeText_.text = "比赛时间已耗尽，12:00 AM重置比赛";
					remainCountText_.text = "";
				}
				else if(topspeedWrapper_.isTwelve == 0)
                {
					remainTimeText_.text = "比赛时间已耗尽，18:00 PM重置比赛";
					remainCountText_.text = "";
				}
			}
		}
		// A club with the challenge closed clears both texts and stops the countdown, whatever the
		// branch above did.
		if(GM.current.playerClub.isOpenTopSpeed == 0)
        {
			timeStart = false;
			remainTimeText_.text = "";
			remainCountText_.text = "";
		}
	}
	protected IEnumerator reload()
    {
		TopspeedWrapper wrapper = new TopspeedWrapper();
		wrapper.matchType = (int)MatchType.MatchType_Topspeed;
		// Waits for the server sync; on an error the board keeps its previous items and texts.
		yield return StartCoroutine(wrapper.sync());
		
		if(wrapper.hasServerError) {
			yield break;
		}
		
		wrapper.syncToMemory();
		topspeedWrapper_ = wrapper;
		if(GM.current.playerClub.closeTopSpeedTime != -99)
        {
			timeStart = true;
			ss = GM.current.playerClub.closeTopSpeedTime / 1000;
			mm = 0;
			if(ss > 60)
            {
				mm = ss/60;
				ss = ss%60;
				remainTimeText_.text = "剩余时间："+@"<color=yellow>" +mm+" : "+ss + "</color>";
				remainCountText_.text = string.Format("剩余次数：{0}/{1}",GM.current.playerClub.lastTopSpeedCount,GM.current.playerClub.maxTopSpeedCount);
			}
			else if(ss <= 0)
            {
				timeStart = false;
				if(wrapper.isTwelve == 1)
                {
					remainTimeText_.text = "比赛时间已耗尽，12:00 AM重置比赛";
					remainCountText_.text = "";
				}
				else if(wrapper.isTwelve == 0)
                {
					remainTimeText_.text = "比赛时间已耗尽，18:00 PM重置比赛";
					remainCountText_.text = "";
				}
			}
		}
		// Unlike confirmBoardHitButton, this shows a fixed prompt in the time text rather than
		// clearing it.
		if(GM.current.playerClub.isOpenTopSpeed == 0)
        {
			timeStart = false;
			remainTimeText_.text = "可开启";
			remainCountText_.text = "";
		}
		topspeed = wrapper.topspeed;
		topspeedMatch_ = CCEntityFactory.createBySource<TopspeedMatch>();
		for(int i=0;i<topspeedMatch_.Length;i++)
        {
			// Every match gets the same week from the wrapper.
			topspeedMatch_[i].week = wrapper.week;
		}
		// Week 0 maps to case 1. Weeks 0 to 6 choose the reward-card label, and any other value
		// leaves the previous text.
		int weekNumber = wrapper.week + 1;
		switch(weekNumber)
        {
		case 1:
			memoInfoText_.text = "前锋训练卡";
			break;
		case 2:
			memoInfoText_.text = "中场训练卡";
			break;
		case 3:
			memoInfoText_.text = "后卫训练卡";
			break;
		case 4:
			memoInfoText_.text = "门将训练卡";
			break;
		case 5:
			memoInfoText_.text = "前锋训练卡";
			break;
		case 6:
			memoInfoText_.text = "中场训练卡";
			break;
		case 7:
			memoInfoText_.text = "后卫训练卡";
			break;
		}
		// Caps the unlock index so the highlight below stays on one of the twelve built items.
		if(topspeed >= topspeedMatch_.Length)
        {
			topspeed = 11;
		}
		UIExtend.CCRemoveAllChildren(parentTrans_);
		// Builds exactly twelve items. Items with index up to topspeed are unlocked, and only the
		// one at topspeed plays the effect. Example: topspeed 3 unlocks items 0 to 3 and
		// highlights item 3.
		for(int i=0,max=12;i<max; ++i) {
			TopspeedMatch match = topspeedMatch_[i];
			TopspeedMatchItem item = CMM.current.ui.show<TopspeedMatchItem>(parentTrans_);
			item.loadData(match,this.transform,topspeedWrapper_,topspeed >= i);
			if(topspeed == i)
            {
				item.isOpenFx(true);
			}
            else
            {
				item.isOpenFx(false);
			}
		}
		yield return new WaitForEndOfFrame();
	}
	void infoButton_click()
    {
		CMM.current.ui.show<TopspeedMatchRule>().loadData(RuleType.Topspeed);
	}
	/// <summary>
	///   <para>Update is called every frame, if the MonoBehaviour is enabled.</para>
	/// </summary>
	void Update ()
    {
		if(timeStart)
        {
			// Both texts are rewritten every frame while the countdown runs. Once timeStart is
			// cleared, the exhausted message set below stays.
			remainTimeText_.text = "剩余时间："+@"<color=yellow>" +mm+" : "+ss + "</color>";
			remainCountText_.text = string.Format("剩余次数：{0}/{1}",GM.current.playerClub.lastTopSpeedCount,GM.current.playerClub.maxTopSpeedCount);
			elapsedTime_ += Time.deltaTime;
			// Ticks at most once a frame after more than one second has gathered; any extra time
			// past one second is dropped.
			if(elapsedTime_ > 1){
				elapsedTime_ = 0.0f;
				if(ss <= 0){
					if(mm <= 0){
						timeStart = false;
						if(topspeedWrapper_.isTwelve == 1){
							remainTimeText_.text = "比赛时间已耗尽，12:00 AM重置比赛";
							remainCountText_.text = "";
						}else if(topspeedWrapper_.isTwelve == 0){
							remainTimeText_.text = "比赛时间已耗尽，18:00 PM重置比赛";
							remainCountText_.text = "";
						}
					}else{
						mm -- ;
						ss = 59;
					}
				}else{
					// Each tick takes 1000 ms off the club's stored time and recomputes the total
					// seconds from it. Example: 125000 becomes 124000, giving 124 s, which splits
					// into mm 2 and ss 4.
					GM.current.playerClub.closeTopSpeedTime -= 1000;
					ss = GM.current.playerClub.closeTopSpeedTime / 1000;
					if(ss < 0)
                    {
						Debug.Log("ss < 0 ____________");
						timeStart = false;
						if(topspeedWrapper_.isTwelve == 1){
							remainTimeText_.text = "比赛时间已耗尽，12:00 AM重置比赛";
							remainCountText_.text = "";
						}else if(topspeedWrapper_.isTwelve == 0){
							remainTimeText_.text = "比赛时间已耗尽，18:00 PM重置比赛";
							remainCountText_.text = "";
						}
					}
					// Recomputes minutes above sixty seconds, as in the branches of reload; otherwise no minutes remain.
					if(ss > 60){
						mm = ss/60;
						ss = ss%60;
					}else{
						mm = 0;
					}
				}
			}
		}
	}
}
