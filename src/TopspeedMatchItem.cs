/*
 * One match marker on the speed-challenge map. The board calls loadData and then isOpenFx.
 * loadData fills in the badge, name, position and lock icon. isOpenFx runs a three-second effect,
 * and only at its 2.5-second mark is flagOfFx_ set from the unlocked state, so clicks before then
 * show the locked message. A valid click either opens a confirm dialog, which calls back into
 * confirmButonHit, or re-syncs from the server and opens the small match board.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class TopspeedMatchItem : CCMaskBehaviour {

	[SerializeField] protected Image npcBagdeImage_;
	[SerializeField] protected Text npcNameText_;
	[SerializeField] protected Button challegeButton_;
	[SerializeField] protected Text curNumberText_;
	[SerializeField] protected GameObject itemFx_;
	[SerializeField] protected Animator itemInfoAnimator_;
	protected TopspeedMatch topspeedMatch_ ;
	private Transform parentTran_;

	[SerializeField] protected GameObject suo_;
	void Start () {
		challegeButton_.onClick.AddListener(click);
	}
	
	public void loadData ( TopspeedMatch topspeedMatch,Transform parentTran,TopspeedWrapper topspeedWrapper,bool isOpen) {
		topspeedMatch_ = topspeedMatch;
		parentTran_ = parentTran;
		curNumberText_.text = topspeedMatch.badgeId.ToString();
		npcBagdeImage_.sprite = CMM.current.ui.createSprite<TopspeedMatch>(topspeedMatch_.badgeId);
		npcNameText_.text = topspeedMatch_.name;
		// Positions the marker from the match's own map coordinates.
		transform.localPosition = topspeedMatch_.posOnEarth;
		itemInfoAnimator_.enabled = false;
		isOpen_ = isOpen;
		suo_.gameObject.SetActive(!isOpen);
	}

	public void isOpenFx(bool showFx)
    {
		itemInfoAnimator_.enabled = showFx;
		// Hides the info animator's object while the effect plays; the coroutine shows it again at
		// 2.2 seconds.
		itemInfoAnimator_.gameObject.SetActive(!showFx);
		itemFx_.gameObject.SetActive(showFx);
		StartCoroutine(isOpenFxIe());
	}
	IEnumerator isOpenFxIe()
	{
		CMM.current.playSoundEffect("Audio/topspeedItems");
		float time_ = 0;
		while(time_ < 3.0f)
        {
			// Counts time with GM's deltaTime rather than Unity's, once per frame.
			time_ += GM.current.deltaTime;
			if(time_ >= 2.5f)
            {
				itemFx_.gameObject.SetActive(false);
				// Set at every frame from 2.5 seconds on, so a locked item never becomes
				// clickable.
				flagOfFx_ = isOpen_;
			}
			if(time_ >= 2.2f)
            {
				itemInfoAnimator_.gameObject.SetActive(true);
			}
			yield return new WaitForEndOfFrame();
		}
	}

	private bool flagOfFx_ ;
	private bool isOpen_ ;
	protected void click()
	{
		if(flagOfFx_)
        {
			CMM.current.playSoundEffect("Audio/hitButton");

			// A club with the challenge closed gets a confirm dialog instead, which uses this item
			// to continue.
			if(GM.current.playerClub.isOpenTopSpeed == 0)
            {
                CMM.current.ui.show<TopspeedEnterComfirm>(parentTran_).loadData(this);

                return;
			}

			if(GM.current.playerClub.closeTopSpeedTime <= 0)
			{
				CMM.current.ui.showSingletonMessage(l.localize("时间已耗尽"),1.5f);
				return;
			}
			StartCoroutine(OnChallegeClick());
		}
        else
        {
			CMM.current.ui.showSingletonMessage(l.localize(@"需要上一关卡达到三星才能开启本关卡"),1.5f);
		}
	}

	protected IEnumerator OnChallegeClick() 
    {
		TopspeedWrapper wrapper = new TopspeedWrapper();
		wrapper.matchType = (int)MatchType.MatchType_Topspeed;
		yield return StartCoroutine(wrapper.sync());
		
		if(wrapper.hasServerError) {
			yield break;
		}
		
		wrapper.syncToMemory();
		
		
		// Rechecks the remaining time after the sync, since the server data may have changed it
		// since the click.
		if(GM.current.playerClub.closeTopSpeedTime <= 0)
		{
			CMM.current.ui.showSingletonMessage(l.localize("时间已耗尽"),1.5f);
			yield break;
		}

		if (topspeedMatch_ == null)
        {
			yield break;
		}
		// Opens the match board under the parent of the transform the board passed in.
		CMM.current.ui.showScale<TopspeedSmallMatchBoard>(parentTran_.parent).loadData(topspeedMatch_,parentTran_);
	}
	public void confirmButonHit()
    {
		StartCoroutine(OnChallegeClick());
	}
}
