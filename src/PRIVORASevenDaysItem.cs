/*
 * Shows one day of a seven-day login reward and handles claiming it. loadData fills the child
 * reward slots from the day's item group and sets the button's look from the player's claimed-day
 * list and login count. A click starts onButtonClick as a coroutine, which rechecks the same
 * state, asks the server to grant the day, then opens a confirm board with the granted items.
 * canClick is shared between click and onButtonClick so only one claim runs at a time, while the
 * mask button advances a guide step instead of claiming.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORASevenDaysItem : PRIVORAMaskBehaviour
{
	[SerializeField]
	protected Button receiveButton_;

    [SerializeField]
    protected GameObject buttonMask_;

	[SerializeField]
	protected GameObject hasReceiveObj;
	/// <summary>
	/// Taken from sevenDay.id; compared with the claimed-day list and the player's sevenDay count,
	/// and sent to the server as the reward to claim.
	/// </summary>
	private int day_;

    [SerializeField]
    public RectTransform itemGroupItem_;

    [SerializeField]
    protected GameObject tx_;

    [SerializeField]
    protected Button hetongButton_;

    /// <summary>
    /// The day's first group item, kept for the hetong button's tip even on days where the slot
    /// loop below skips it.
    /// </summary>
    private PRIVORAItemGroupItem hetongItemGroupItem_;

    public void loadData(PRIVORASevenDays sevenDay)
    {
        day_ = sevenDay.id;
        hetongItemGroupItem_ = sevenDay.itemGroup.firstGroupItem;
        int count = sevenDay.itemGroup.groupItems.Length;
        
        int childCount = itemGroupItem_.childCount;
        for (int i = 0; i < childCount; i++)
        {
            PRIVORASevenDaysItemGroupItem item = itemGroupItem_.GetChild(i).GetComponent<PRIVORASevenDaysItemGroupItem>();

            // Day 1 fills slots from group item 0 and every other day starts at item 1. Example:
            // day 2 with 3 group items and 3 slots maps slots 0 and 1 to items 1 and 2, and hides
            // slot 2.
            int groupItemIndex = day_ == 1 ? i : i + 1;
            if (groupItemIndex < count)
            {
                item.loadData(sevenDay.itemGroup.groupItems[groupItemIndex]);
            }
            else
            {
                item.gameObject.SetActive(false);
            }
        }
        
        int index = 0;
        int[] reward_s = DFCGM.current.PRIVORAPlayerClub.sevenDayReward;
        int recRewardNum = 0;
        bool hasReceive = false;
        // recRewardNum ends as the largest claimed day, 0 when the list is empty, and hasReceive
        // as whether this day is in the list.
        for (int i = 0; i < reward_s.Length; i++)
        {
            if (recRewardNum < reward_s[i])
            {
                recRewardNum = reward_s[i];
            }

            if (day_ == reward_s[i])
            {
                hasReceive = true;
            }
        }

        if (hasReceive)
        {
            tx_.gameObject.SetActive(false);
            buttonMask_.SetActive(true);
            receiveButton_.GetComponentInChildren<Text>().text = DFCI.DFClocalize("已领取");
        }
        else
        {
            // An unclaimed day shows as claimable if it is at or below the highest claimed day, or
            // if the player's sevenDay count has reached it. Example: claimed {1,3} makes day 2
            // claimable; with sevenDay 4, day 5 falls to the last branch, where tx_ is hidden.
            if (day_ <= recRewardNum)
            {
                tx_.gameObject.SetActive(true);
                buttonMask_.SetActive(false);
                receiveButton_.GetComponentInChildren<Text>().text = DFCI.DFClocalize("领取");
            }
            else
            {
                if (DFCGM.current.PRIVORAPlayerClub.sevenDay >= day_)
                {
                    tx_.gameObject.SetActive(true);
                    buttonMask_.SetActive(false);
                    receiveButton_.GetComponentInChildren<Text>().text = DFCI.DFClocalize("领取");    
                }
                else
                {
                    tx_.gameObject.SetActive(false);
                    buttonMask_.SetActive(false);
                    receiveButton_.GetComponentInChildren<Text>().text = DFCI.DFClocalize("领取");
                }
            }
        }
    }

    private void Start()
	{
		receiveButton_.onClick.AddListener(click);
		Button maskButton = buttonMask_.GetComponent<Button>();
		if (maskButton != null)
		{
			maskButton.onClick.AddListener(maskClick);
		}

        if (hetongButton_ != null)
        {
            hetongButton_.onClick.AddListener(hetongclick);
        }
	}

	private void OnDestroy()
	{
		receiveButton_.onClick.RemoveListener(click);
	}

    private void hetongclick()
    {
        if (hetongItemGroupItem_ != null)
        {
            CMM.current.playSoundEffect("Audio/hitButton");
            CMM.current.ui.showPRIVORAScale<PRIVORACommonTip>("Prefabs/Common/").loadData(hetongItemGroupItem_.type, hetongItemGroupItem_.id);
        }
    }

    /// <summary>
    /// Cleared by click and set back by onButtonClick when it ends or on a server error, so taps
    /// during a running claim are ignored.
    /// </summary>
    private bool canClick = true;

    private void click()
	{
        if (canClick == true)
        {
            canClick = false;
            StartCoroutine(onButtonClick());
        }
	}

	private void maskClick()
	{
        // Acts only while Guide1003 is passed and Guide1013 is not. After closing Guide1012 it
        // opens the guide speech with id 1014 if 1010, 1011 and 1012 all count as passed.
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1003) && !DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1013))
        {
            DFCGM.current.PRIVORAPlayerClub.closeGuide(PRIVORAGuideStateType.Guide1012);
            if (DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1010) && DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1011) && DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1012))
            {
                CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(new int[] { 1014 });
            }
        }
	}

	protected IEnumerator onButtonClick()
	{
		// Recomputes the claim state from current player data instead of reusing what loadData
		// saw.
		int[] reward_s = DFCGM.current.PRIVORAPlayerClub.sevenDayReward;
		int recRewardNum = 0;
		bool hasReceive = false;
		for (int i = 0; i < reward_s.Length; i++)
		{
			if (recRewardNum < reward_s[i])
			{
				recRewardNum = reward_s[i];
			}
			
			if (day_ == reward_s[i])
			{
				hasReceive = true;
			}
		}

        if (hasReceive)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已领取!"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
        }
        else
        {
            // The same claimable test as the two middle branches of loadData.
            if (day_ <= recRewardNum || DFCGM.current.PRIVORAPlayerClub.sevenDay >= day_)
            {
                CMM.current.playSoundEffect("Audio/hitButton");
                var wrapper = new PRIVORASevenDaysWrapper();
                wrapper.rewardNum = day_;
                yield return StartCoroutine(wrapper.sync());
                // canClick is restored here because the yield break skips the reset at the end.
                if (wrapper.hasServerError)
                {
                    canClick = true;
                    yield break;
                }

                wrapper.syncToMemory();
               
                bool firstReceive = false;
                //新手引导7天登录ID 
                if (DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1010) && DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1011) && !DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1012))
                {
                    // The local guide updates below run whether or not this sync failed, since
                    // updateToServer returns no result.
                    yield return StartCoroutine(updateToServer("1010,1011,1012,1013,1014,1015"));

                    DFCGM.current.PRIVORAPlayerClub.closeGuide(PRIVORAGuideStateType.Guide1012);
                    DFCGM.current.PRIVORAPlayerClub.resetGuide(PRIVORAGuideStateType.Guide1013);
                    DFCGM.current.PRIVORAPlayerClub.resetGuide(PRIVORAGuideStateType.Guide1014);
                    DFCGM.current.PRIVORAPlayerClub.resetGuide(PRIVORAGuideStateType.Guide1015);
                    firstReceive = true;
                    DFCGM.current.SendGuideTaskId(1012);
                }

                PRIVORACommonConfirmBoard board = CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard>("Prefabs/Common/");
                // The board's item loading is started but not awaited, so SetSevenDays may run
                // while it is still in progress.
                StartCoroutine(board.loadData(wrapper.itemGroup));
                PRIVORASevenDaysBoard sevenDaysBoard = this.transform.GetComponentInParent<PRIVORASevenDaysBoard>();
                board.SetSevenDays(sevenDaysBoard, day_, "Audio/receiveItems");
                if (firstReceive)
                {
                    board.FromOpenEgg(true);
                }
            }
            else
            {
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("未达到领取条件!"), 1.5f);
                CMM.current.playSoundEffect("Audio/waringEffect");
            }
        }

        canClick = true;
    }

    private IEnumerator updateToServer(string ids)
    {
        var wrapper = new PRIVORAGuideNotForceWrapper();
        wrapper.guideIds = ids;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }

        wrapper.syncToMemory();
        // Waits for the end of the frame after applying the result before the caller goes on.
        yield return new WaitForEndOfFrame();
    }
}
