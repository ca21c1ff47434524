/*
 * Shows one daily task as a list row and handles its buttons, and fetches the daily task list into
 * the player club. loadData must run first: it stores the task that the two click handlers read.
 * It fills in the icon, text, progress, up to three reward slots and buttons, with the task state
 * first and then the reach type deciding what is shown. A claim click sends a reward request,
 * applies the reply locally and then opens a confirm board. The list wrapper splits the server's
 * tasks at taskId 100 into two arrays on the player club, and completed tasks go first in each.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One daily task row. The serialized references are set on the prefab, and loadData may be called
/// again on the same row, so every branch sets the visibility of the parts it uses.
/// </summary>
public class PRIVORATaskDailyItem : PRIVORAMaskBehaviour
{
	/// <summary>
	/// Hides the claimed label and the score and extra reward slots until loadData turns them on.
	/// Both claim buttons call the same handler, which rejects Energy tasks that are not yet
	/// complete.
	/// </summary>
	protected void Awake()
	{
		text_.gameObject.SetActive(false);
		rewardGroupText3_.transform.parent.gameObject.SetActive(false);
		goToButton_.onClick.AddListener(goToClick);
		successButton_.onClick.AddListener(click);
        successNotOKButton_.onClick.AddListener(click);
		rewardGroupText4_.transform.parent.gameObject.SetActive(false);
	}

	[UnityEngine.SerializeField]
	protected Image itemAvatar_;
	[UnityEngine.SerializeField]
	protected Button successButton_;
    [UnityEngine.SerializeField]
    protected Button successNotOKButton_;
    [UnityEngine.SerializeField]
	protected Text titleText_;
	[UnityEngine.SerializeField]
	protected Text dailyTaskDescriptionText_;
	[UnityEngine.SerializeField]
	protected Text progressText_;
	[UnityEngine.SerializeField]
	protected Button goToButton_;
	[UnityEngine.SerializeField]
	protected Text text_;
	[UnityEngine.SerializeField]
	protected Text rewardGroupText1_;
	[UnityEngine.SerializeField]
	protected Image rewardGroupImage1_;
	[UnityEngine.SerializeField]
	protected PRIVORATaskAwardItem taskAwardItem1_;
	[UnityEngine.SerializeField]
	protected Text rewardGroupText2_;
	[UnityEngine.SerializeField]
	protected Image rewardGroupImage2_;
	[UnityEngine.SerializeField]
	protected PRIVORATaskAwardItem taskAwardItem2_;
	[UnityEngine.SerializeField]
	protected Text rewardGroupText3_;
	[UnityEngine.SerializeField]
	protected Text unreachedText_;
	[UnityEngine.SerializeField]
	protected Image mask_;
	[UnityEngine.SerializeField]
	protected Image bgBorder1_;
	[UnityEngine.SerializeField]
	protected Image bgBorder2_;
	[UnityEngine.SerializeField]
	protected Image taskNewImage_;
	/// <summary>
	/// The task last passed to loadData; click, OnTaskDailyItemClick and goToClick all read it, so
	/// a button press before loadData has no task to act on.
	/// </summary>
	protected PRIVORAAsyncTaskDaily taskDaily_;

	[PRIVORAAsyncResponse]
	protected PRIVORAPlayerClubData playerClubData_;
	[UnityEngine.SerializeField]
	protected Text rewardText_;
	[UnityEngine.SerializeField]
	protected Text rewardText2_;
	[UnityEngine.SerializeField]
	protected HorizontalLayoutGroup hor;

	[UnityEngine.SerializeField]
	protected Text rewardGroupText4_;
	[UnityEngine.SerializeField]
	protected PRIVORATaskAwardItem taskAwardItem4_;

    /// <summary>
    /// Sets the view in three passes, and later passes override earlier ones. First the task state
    /// picks the progress/go-to/claim/claimed parts, then an Energy reach type overrides the
    /// buttons, then a week package or month card changes the go-to label and the extra slot. For
    /// example, an Energy task that is not completed first shows progress and go-to, then the
    /// Energy pass hides both and shows successNotOKButton_ and unreachedText_.
    /// </summary>
    public void loadData(PRIVORAAsyncTaskDaily taskDaily, bool isShowJiFen)
	{
        bgBorder1_.gameObject.SetActive(false);//不显示 边框背景
        bgBorder2_.gameObject.SetActive(false);
        taskDaily_ = taskDaily;
		         
		itemAvatar_.sprite = CMM.current.ui.createSprite("Task/", taskDaily.taskDailyTabs.resId);
		titleText_.text = taskDaily.taskDailyTabs.name;
		dailyTaskDescriptionText_.text = taskDaily.taskDailyTabs.memo;
		// With progress 3 and reachParameter2 10 this reads "3 / 10", using the format that
		// DFClocalize returns.
		progressText_.text = string.Format(DFCI.DFClocalize("{0} / {1}"), taskDaily.progress, taskDaily.taskDailyTabs.reachParameter2);
		// Rewarded shows only the claimed label and the mask. Completed shows the claim button and
		// the mask. Any other state shows progress and the go-to button without the mask.
		if (taskDaily.state == PRIVORATaskDailyState.Rewarded)
		{
			progressText_.gameObject.SetActive(false);
			goToButton_.gameObject.SetActive(false);
			successButton_.gameObject.SetActive(false);
			text_.gameObject.SetActive(true);
			mask_.gameObject.SetActive(true);
		}
		else if (taskDaily.state == PRIVORATaskDailyState.Completed)
		{
			progressText_.gameObject.SetActive(false);
			goToButton_.gameObject.SetActive(false);
			successButton_.gameObject.SetActive(true);
			text_.gameObject.SetActive(false);
			mask_.gameObject.SetActive(true);
		}
		else
		{
			progressText_.gameObject.SetActive(true);
			goToButton_.gameObject.SetActive(true);
			successButton_.gameObject.SetActive(false);
			text_.gameObject.SetActive(false);
			mask_.gameObject.SetActive(false);
		}

		// The first reward item is read without a length check, so an empty groupItems throws
		// here.
		var rewardType1 = taskDaily.taskDailyTabs.itemGroup.groupItems[0].type;
		taskAwardItem1_.loadData(taskDaily.taskDailyTabs.itemGroup.groupItems[0]);
        // Currency-like types get a sprite keyed by type alone and no quality border.
        if (rewardType1 == PRIVORAClassType.ClubExp
            || rewardType1 == PRIVORAClassType.Money
            || rewardType1 == PRIVORAClassType.Diamond
            || rewardType1 == PRIVORAClassType.TacticsMoney
            || rewardType1 == PRIVORAClassType.QualifyScore
            || rewardType1 == PRIVORAClassType.DoubleScore
            || rewardType1 == PRIVORAClassType.Energy
            || rewardType1 == PRIVORAClassType.PopularityNumbers
            || rewardType1 == PRIVORAClassType.LeagueCount
            || rewardType1 == PRIVORAClassType.HonorCup
            || rewardType1 == PRIVORAClassType.SocietyCount
            || rewardType1 == PRIVORAClassType.ExpeditionMoney
            || rewardType1 == PRIVORAClassType.GoldenAwardsCount)
        {
            // If the image was not set on the prefab, it is found by child name. The true argument
            // also searches inactive children, and the result is cached in the field for later
            // calls.
            if (rewardGroupImage1_ == null)
            {
                var images1 = this.transform.GetComponentsInChildren<Image>(true);
                foreach (var item in images1)
                {
                    if (item.gameObject.name.Equals("TaskDailyAward1Image"))//根据名称查找图片
                    {
                        rewardGroupImage1_ = item;
                        break;
                    }
                }
            }

            if (rewardGroupImage1_ != null)
            {
                rewardGroupImage1_.sprite = CMM.current.ui.createSprite(rewardType1);
            }
            bgBorder1_.gameObject.SetActive(false);
        }
        else if (rewardType1 == PRIVORAClassType.PRIVORAArmorDebris || rewardType1 == PRIVORAClassType.PRIVORADesignScrollDebris || rewardType1 == PRIVORAClassType.PRIVORAConsumeItemDebris || rewardType1 == PRIVORAClassType.PRIVORAFreeArmorDebris || rewardType1 == PRIVORAClassType.PRIVORACoreGameProp || rewardType1 == PRIVORAClassType.PRIVORACoreGameSkillBook || rewardType1 == PRIVORAClassType.PRIVORAConsumeItem)
        {
            // Debris, prop, skill book and consume item types take their icon from the created
            // item's resId and a border from its qualityId. No name lookup runs in this branch, so
            // rewardGroupImage1_ must already be assigned.
            var item = PRIVORAEntityFactory.create(rewardType1, taskDaily.taskDailyTabs.itemGroup.groupItems[0].id) as PRIVORAItem;
            rewardGroupImage1_.sprite = CMM.current.ui.createSprite(rewardType1, item.resId);
            bgBorder1_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
            bgBorder1_.gameObject.SetActive(true);
        }
        else
		{
            // Every other type builds the item only to read its qualityId for the border; the icon
            // sprite is keyed by the group item's id rather than by resId.
            var item = PRIVORAEntityFactory.create(rewardType1, taskDaily.taskDailyTabs.itemGroup.groupItems[0].id) as PRIVORAItem;
            if (rewardGroupImage1_ == null)
            {
                var images1 = this.transform.GetComponentsInChildren<Image>(true);
                foreach (var childImage in images1)
                {
                    if (childImage.gameObject.name.Equals("TaskDailyAward1Image"))//根据名称查找图片
                    {
                        rewardGroupImage1_ = childImage;
                        break;
                    }
                }
            }
            if (rewardGroupImage1_ != null)
            {
                rewardGroupImage1_.sprite = CMM.current.ui.createSprite(rewardType1, taskDaily.taskDailyTabs.itemGroup.groupItems[0].id);
            }
            bgBorder1_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
            bgBorder1_.gameObject.SetActive(true);
        }
        // A first reward with number 50 shows "X 50".
        rewardGroupText1_.text = "X " + taskDaily.taskDailyTabs.itemGroup.groupItems[0].number.ToString();

        // Only the first two group items get slots; a third or later item is not shown in these
        // two slots.
        if (taskDaily.taskDailyTabs.itemGroup.groupItems.Length >= 2)//檢測再加載 显示资源
        {
            // The second slot is turned on explicitly because a row reused for a one-item task
            // turned it off.
            rewardGroupText2_.transform.parent.gameObject.SetActive(true);
            rewardGroupText2_.gameObject.SetActive(true);

            if (rewardGroupImage2_ == null)
            {
                var images2 = this.transform.GetComponentsInChildren<Image>(true);
                foreach (var item in images2)
                {
                    if (item.gameObject.name.Equals("TaskDailyAward2Image"))//根据名称查找图片
                    {
                        rewardGroupImage2_ = item;
                        break;
                    }
                }
            }
            rewardGroupText2_.gameObject.SetActive(true);
            if(rewardGroupImage2_ != null)
            {
                rewardGroupImage2_.gameObject.SetActive(true);

            }

            var rewardType2 = taskDaily.taskDailyTabs.itemGroup.groupItems[1].type;
            taskAwardItem2_.loadData(taskDaily.taskDailyTabs.itemGroup.groupItems[1]);
            // The same three-way choice as the first slot; here the image is used with no null
            // check, so it must be assigned or found by the lookup above.
            if (rewardType2 == PRIVORAClassType.ClubExp
           || rewardType2 == PRIVORAClassType.Money
           || rewardType2 == PRIVORAClassType.Diamond
           || rewardType2 == PRIVORAClassType.TacticsMoney
            || rewardType2 == PRIVORAClassType.QualifyScore
           || rewardType2 == PRIVORAClassType.DoubleScore
           || rewardType2 == PRIVORAClassType.Energy
           || rewardType2 == PRIVORAClassType.PopularityNumbers
           || rewardType2 == PRIVORAClassType.LeagueCount
           || rewardType2 == PRIVORAClassType.HonorCup
           || rewardType2 == PRIVORAClassType.SocietyCount
           || rewardType2 == PRIVORAClassType.ExpeditionMoney
           || rewardType2 == PRIVORAClassType.GoldenAwardsCount)
            {
                rewardGroupImage2_.sprite = CMM.current.ui.createSprite(rewardType2);
                bgBorder2_.gameObject.SetActive(false);
            }
            else if (rewardType2 == PRIVORAClassType.PRIVORAArmorDebris || rewardType2 == PRIVORAClassType.PRIVORADesignScrollDebris || rewardType2 == PRIVORAClassType.PRIVORAConsumeItemDebris || rewardType2 == PRIVORAClassType.PRIVORAFreeArmorDebris || rewardType2 == PRIVORAClassType.PRIVORACoreGameProp || rewardType2 == PRIVORAClassType.PRIVORACoreGameSkillBook || rewardType2 == PRIVORAClassType.PRIVORAConsumeItem)
            {
                var item = PRIVORAEntityFactory.create(rewardType2, taskDaily.taskDailyTabs.itemGroup.groupItems[1].id) as PRIVORAItem;
                rewardGroupImage2_.sprite = CMM.current.ui.createSprite(rewardType2, item.resId);
                bgBorder2_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
                bgBorder2_.gameObject.SetActive(true);
            }
            else
            {
                var item = PRIVORAEntityFactory.create(rewardType2, taskDaily.taskDailyTabs.itemGroup.groupItems[1].id) as PRIVORAItem;
                rewardGroupImage2_.sprite = CMM.current.ui.createSprite(rewardType2, taskDaily.taskDailyTabs.itemGroup.groupItems[1].id);
                bgBorder2_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
                bgBorder2_.gameObject.SetActive(true);
            }
            rewardGroupText2_.text = "X " + taskDaily.taskDailyTabs.itemGroup.groupItems[1].number.ToString();
        }
        else
        {
            // Hides the whole second slot, parent included, so a reused row does not keep a
            // previous task's second reward.
            rewardGroupText2_.transform.parent.gameObject.SetActive(false);
            rewardGroupText2_.gameObject.SetActive(false);
            rewardGroupImage2_.gameObject.SetActive(false);
        }

        // Shows the third slot with the task's integral value when the caller asks for it, and
        // hides it otherwise.
        if (isShowJiFen) {
            rewardGroupText3_.transform.parent.gameObject.SetActive(true);
            rewardGroupText3_.text = "X " + taskDaily.taskDailyTabs.integral.ToString();//另外一项资源 
        }
        else
        {
            rewardGroupText3_.transform.parent.gameObject.SetActive(false);//未开启积分之前关闭积分的显示
        }
        // An Energy task that is completed keeps the claim button from the state pass and hides
        // the not-ready button and the unreached text.
        if (taskDaily.taskDailyTabs.reachType == PRIVORATaskDailyType.Energy 
            && taskDaily.state == PRIVORATaskDailyState.Completed)
        {
            progressText_.gameObject.SetActive(false);
            goToButton_.gameObject.SetActive(false);
            unreachedText_.gameObject.SetActive(false);
            successNotOKButton_.gameObject.SetActive(false);
        }
        else if (taskDaily.taskDailyTabs.reachType == PRIVORATaskDailyType.Energy)
        {
            // An Energy task in any other state hides the real claim button and shows
            // successNotOKButton_, which leads to the "not yet" message in OnTaskDailyItemClick.
            successButton_.gameObject.SetActive(false);
            successNotOKButton_.gameObject.SetActive(true);
            progressText_.gameObject.SetActive(false);
            goToButton_.gameObject.SetActive(false);
            unreachedText_.gameObject.SetActive(true);
        }
        else
        {
            // Non-Energy tasks never use the not-ready button or the unreached text here; the
            // month card branch below may show the text again.
            successNotOKButton_.gameObject.SetActive(false);
            unreachedText_.gameObject.SetActive(false);
        }
        //充值特惠礼包 展示
        if (taskDaily.taskDailyTabs.reachType == PRIVORATaskDailyType.limitWeekPackage)
        {
            // Week package: hides progress, shows the extra reward slot and widens the reward
            // layout. The diamond amount comes from recharge entry 9.
            progressText_.gameObject.SetActive(false);
            rewardGroupText4_.transform.parent.gameObject.SetActive(true);

            hor.padding.left = 20;
            hor.spacing = 100;
            //奖励资源 
            var recharge = PRIVORAEntityFactory.create<PRIVORARecharge>(9);
            rewardGroupText4_.text = "X" + recharge.diamond;

            // Loads the extra slot's award view with a Diamond type and the value 5, whatever the
            // recharge entry's amount is.
            taskAwardItem4_.loadData(PRIVORAClassType.Diamond, 5);//奖励显示

            // A completed task has its go-to button hidden by the state pass, so only
            // non-completed tasks get their label changed.
            if (taskDaily.state != PRIVORATaskDailyState.Completed)
                goToButton_.GetComponentInChildren<Text>().text = DFCI.DFClocalize("充值");
        }
        else if (taskDaily.taskDailyTabs.reachType == PRIVORATaskDailyType.MonthCard)
        {
            // Month card: same layout as the week package, but the amount comes from recharge
            // entry 1 and the label depends on the card's end time.
            progressText_.gameObject.SetActive(false);
            rewardGroupText4_.transform.parent.gameObject.SetActive(true);

            hor.padding.left = 20;
            hor.spacing = 100;
            //奖励资源
            var month = PRIVORAEntityFactory.create<PRIVORARecharge>(1);
            rewardGroupText4_.text = "X" + month.diamond;
            taskAwardItem4_.loadData(PRIVORAClassType.Diamond, 5);//奖励显示 
            // When the end time equals this fixed date, the else branch below only sets the
            // recharge label and shows no remaining days.
            if (DFCGM.current.PRIVORAPlayerClub.monthOfCardEndTime != new System.DateTime(2010, 1, 1, 1, 1, 1))
            {
                // Both DateTimes become TimeSpans of their tick counts so they can be subtracted.
                // The Compare just below runs the days branch only when the end time is later.
                System.TimeSpan t1 = new System.TimeSpan(DFCGM.current.PRIVORAPlayerClub.monthOfCardEndTime.Ticks);
                System.TimeSpan t2 = new System.TimeSpan(DFCGM.current.PRIVORAPlayerClub.serverCurrentTime.Ticks);
                if (System.DateTime.Compare(DFCGM.current.PRIVORAPlayerClub.monthOfCardEndTime, DFCGM.current.PRIVORAPlayerClub.serverCurrentTime) > 0)
                {
                    string dayTime = null;
                    // Days is the whole-day part of the difference: an end time 3 days and 5 hours
                    // after server time gives 3.
                    var jianTime = t1.Subtract(t2).Duration();
                    dayTime = jianTime.Days.ToString() + "天";//计算出相差几天
                    unreachedText_.text = DFCI.DFClocalize("剩余") + dayTime;
                    unreachedText_.gameObject.SetActive(true);
                    // The label is changed only for non-completed tasks, and only if the button
                    // has a Text child.
                    if (taskDaily.state != PRIVORATaskDailyState.Completed)
                        if (goToButton_.GetComponentInChildren<Text>() != null)
                            goToButton_.GetComponentInChildren<Text>().text = DFCI.DFClocalize("续费");
                }
                else
                {
                    // An end time at or before server time hides the remaining-days text and sets
                    // the recharge label.
                    unreachedText_.gameObject.SetActive(false);//关闭显示
                    //领取按钮
                    if (taskDaily.state != PRIVORATaskDailyState.Completed)
                        if (goToButton_.GetComponentInChildren<Text>() != null)
                            goToButton_.GetComponentInChildren<Text>().text = DFCI.DFClocalize("充值");

                }

            }
            else
            {
                // Unlike the other branches, this label is set without checking the state or
                // whether the Text child exists.
                goToButton_.GetComponentInChildren<Text>().text = DFCI.DFClocalize("充值");
            }
        }
        else
        {
            // Other reach types show the plain reward label and hide the second reward label and
            // the extra slot.
            rewardText_.text = DFCI.DFClocalize("奖励：");
            rewardText2_.gameObject.SetActive(false);
            rewardGroupText4_.transform.parent.gameObject.SetActive(false);

        }
		// taskNewImage_ is optional on the prefab, so it is toggled only when assigned.
		if (taskDaily.taskDailyTabs.isNew)
		{
			if (taskNewImage_ != null)
			{
				taskNewImage_.gameObject.SetActive(true);
			}
		}
		else
		{
			if (taskNewImage_ != null)
			{
				taskNewImage_.gameObject.SetActive(false);
			}
		}

	}

	/// <summary>
	/// Set while a claim request is in flight, so repeated clicks do not send the same request
	/// twice. It is cleared on server error or after the board opens.
	/// </summary>
	private bool isClicked = false;
	/// <summary>
	/// Plays the click sound and runs the claim as a coroutine so that it can wait for the server.
	/// </summary>
	protected void click()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		StartCoroutine(OnTaskDailyItemClick());
	}
	/// <summary>
	/// Claims the reward: checks, sends the request, applies the reply, then opens the confirm
	/// board with the task's item group.
	/// </summary>
	protected IEnumerator OnTaskDailyItemClick()
	{

		// Energy tasks not yet completed show a short message and send no request; this is the
		// path from successNotOKButton_.
		if (taskDaily_.taskDailyTabs.reachType == PRIVORATaskDailyType.Energy
			&& taskDaily_.state != PRIVORATaskDailyState.Completed)
		{
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("时间未到"), 1.5f);
			yield break;
		}

		if (taskDaily_ == null)
		{
			yield break;
		}

		if (isClicked)
		{
			yield break;
		}
		isClicked = true;
		var playerLvl = DFCGM.current.PRIVORAPlayerClub.level;
		var playerEnergy = DFCGM.current.PRIVORAPlayerClub.energy;

        var wrapper = new PRIVORAGetTaskDailyRewardGroupWrapper();

		wrapper.taskId = taskDaily_.taskId;

		// Waits for the server reply before anything is changed locally.
		yield return StartCoroutine(wrapper.sync());
		
		// On server error the flag is cleared so the player can try again, and no board opens.
		if (wrapper.hasServerError)
		{
			isClicked = false;
			yield break;
		}
		// Applies the reply to local memory before the board opens, so the board sees the updated
		// data.
		wrapper.syncToMemory();

		var board = CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard>("Prefabs/Common/");
		// The board's loadData runs as its own coroutine and is not awaited, so the steps below
		// run before it finishes.
		StartCoroutine(board.loadData(taskDaily_.taskDailyTabs.itemGroup));
		// Looks for a PRIVORATaskBoard among the board's parents; Unity returns null when there is
		// none, and SetTask receives that value.
		var tb = board.transform.GetComponentInParent<PRIVORATaskBoard>();//领取后的界面 
		board.SetTask(tb ,"Audio/commonAward");
		isClicked = false;

        yield return new WaitForEndOfFrame();
	}

	/// <summary>
	/// Sends the player to another screen based on the task's gotoType code. Codes 1, 2, 3, 4, 5,
	/// 14, 15 and 16 are handled, and any other code shows the development message.
	/// </summary>
	protected void goToClick()
	{
        CMM.current.playSoundEffect("Audio/hitButton");
        if (taskDaily_.taskDailyTabs.gotoType == 1)
        {
            CMM.current.ui.showPRIVORAScale<PRIVORAMoneyExchangeBoard>("Prefabs/UI/Currency/");
        }
        //充值界面
        else if (taskDaily_.taskDailyTabs.gotoType == 2)
        {
            CMM.current.ui.showScale<PRIVORARechargeDiamondBoard>("Prefabs/UI/RechargeDiamond/");
        }
        else if (taskDaily_.taskDailyTabs.gotoType == 4)
        {
            // Guild codes 4 and 5 assume this row sits under a PRIVORATaskBoard.
            this.GetComponentInParent<PRIVORATaskBoard>().GotoGuild(PRIVORAGuildGoto.GuildRent);

        }
        else if (taskDaily_.taskDailyTabs.gotoType == 5)
        {
            this.GetComponentInParent<PRIVORATaskBoard>().GotoGuild(PRIVORAGuildGoto.GuildTask);

        }
        else if (taskDaily_.taskDailyTabs.gotoType == 3)
        {

            // Unless guide step Guide1106 has been passed, all children of uiStay are removed
            // before the task board moves to qualifying.
            if (!DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1106))
                CMM.current.uiStay.transform.PRIVORARemoveAllChildren();
          this.GetComponentInParent<PRIVORATaskBoard>().GotoQualitying();

        }
        else if (taskDaily_.taskDailyTabs.gotoType == 14)
        {
            CMM.current.playSoundEffect("Audio/hitButton");
            CMM.current.ui.showPRIVORAScale<PRIVORACountDownAllBorad>("Prefabs/UI/Hotspot/");
        }
        else if (taskDaily_.taskDailyTabs.gotoType == 15)
        {
            CMM.current.playSoundEffect("Audio/hitButton");
            CMM.current.ui.showPRIVORAScale<PRIVORACityMatchListBoard>("Prefabs/UI/CityMatch/");
            // Opens the city match list and then calls saveCityMatch.
            DFCGM.current.saveCityMatch();

        }
        else if (taskDaily_.taskDailyTabs.gotoType == 16)
        {
            CMM.current.playSoundEffect("Audio/hitButton");
            // Code 16 needs match info 19 and a non-zero oneOnOneSign; otherwise it shows a
            // message and returns without opening the board.
            PRIVORAMatchItemInfo oneOnOneItem = DFCGM.current.PRIVORAPlayerClub.GetMatchItemInfo(19);
            if (DFCGM.current.PRIVORAPlayerClub.oneOnOneSign == 0 || oneOnOneItem == null)
            {
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("1V1单挑赛暂未开启"), 1.5f);
                return;
            }
            //启动1V1界面
            CMM.current.ui.showPRIVORAScale<PRIVORAOneOnOneMatchBoard>("Prefabs/UI/Hotspot/OneOnOne/");
            DFCGM.current.saveOneOnOneMatch();

        }
        else
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("[DEBUG ONLY]功能开发中!"), 1.5f);
        }
        
	}
}

/// <summary>
/// Tab button for the daily task list, acting as a DFCITaskTypeData.
/// </summary>
public class PRIVORATaskDailyTab : PRIVORATabButton, DFCITaskTypeData
{
    /// <summary>
    /// Sets the player club's flagOfTask to 0 and returns the value read back from it.
    /// </summary>
    public int getTaskTye()
    {
        DFCGM.current.PRIVORAPlayerClub.flagOfTask = 0;
        return DFCGM.current.PRIVORAPlayerClub.flagOfTask;
    }
}

/// <summary>
/// Request for the daily task list; the fields marked as async responses receive the server reply.
/// </summary>
public class PRIVORATaskDailyWrapper : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncResponse]
	public PRIVORAAsyncTaskDaily[] taskDaily;
    [PRIVORAAsyncResponse]
    public int scoreCount;
    [PRIVORAAsyncResponse]
    public System.DateTime serverCurrentTime = PRIVORAObj.default_time;
    [PRIVORAAsyncResponse]
    public int isNewSeven;
	[PRIVORAAsyncResponse]
	public PRIVORAAsyncTaskDailyAward[] taskDailyAward;
	public PRIVORATaskDailyWrapper()
	{
		route = "game.taskDailyHandler.getTaskDailyList";
	}

	/// <summary>
	/// Calls the base first. When taskDaily is null nothing more happens, and serverCurrentTime is
	/// not copied either.
	/// </summary>
	override public void syncToMemory()
	{
		base.syncToMemory();
		if (taskDaily != null)
		{
			//进行排序显示的数据
			System.Collections.Generic.List<PRIVORAAsyncTaskDaily> list_task = new System.Collections.Generic.List<PRIVORAAsyncTaskDaily>();
			// Tasks below id 100 go to taskDailys, with completed ones first. For example, ids 3
			// (completed), 7 (in progress) and 105 (completed) give taskDailys [3, 7] and
			// taskDailysAward [105].
			PRIVORAAsyncTaskDaily[] completeList = taskDaily.Where(a => a.taskId < 100).Where(a => a.state == PRIVORATaskDailyState.Completed).ToArray();
			PRIVORAAsyncTaskDaily[] notCompleteList = taskDaily.Where(a => a.taskId < 100).Where(a => a.state != PRIVORATaskDailyState.Completed).ToArray();
			// Only the completed tasks are sorted, first by one comparer and then by the other;
			// the rest keep the order in which the server sent them.
			System.Array.Sort(completeList, new PRIVORATaskDailyOrderComparer());
			System.Array.Sort(completeList, new PRIVORATaskDailyOrderComparerById());

			list_task.AddRange(completeList);
			list_task.AddRange(notCompleteList);
			DFCGM.current.PRIVORAPlayerClub.taskDailys = list_task.ToArray();

			//进行翻页要显示的数据
			System.Collections.Generic.List<PRIVORAAsyncTaskDaily> list_taskAward = new System.Collections.Generic.List<PRIVORAAsyncTaskDaily>();
			// Tasks with id 100 or more fill taskDailysAward the same way: completed first, sorted
			// by the two comparers in turn.
			PRIVORAAsyncTaskDaily[] completeList2 = taskDaily.Where(a => a.taskId >= 100).Where(a => a.state == PRIVORATaskDailyState.Completed).ToArray();
			PRIVORAAsyncTaskDaily[] notCompleteList2 = taskDaily.Where(a => a.taskId >= 100).Where(a => a.state != PRIVORATaskDailyState.Completed).ToArray();
			System.Array.Sort(completeList2, new PRIVORATaskDailyOrderComparer());
			System.Array.Sort(completeList2, new PRIVORATaskDailyOrderComparerById());

			list_taskAward.AddRange(completeList2);
			list_taskAward.AddRange(notCompleteList2);
			DFCGM.current.PRIVORAPlayerClub.taskDailysAward = list_taskAward.ToArray();

			// The server time that loadData later reads for the month card is copied here.
			DFCGM.current.PRIVORAPlayerClub.serverCurrentTime = this.serverCurrentTime;

		}
	}

}

/// <summary>
/// Request for the seven-day reward. rewardId is both sent and filled from the reply, and
/// syncToMemory adds nothing to the base.
/// </summary>
public class PRIVORAGetTaskDaily7DayAwardWrapper : PRIVORASyncToMemoryObject
{
	//查询的奖励id
	[PRIVORAAsyncRequest]
	[PRIVORAAsyncResponse]
	public int rewardId;

	public PRIVORAGetTaskDaily7DayAwardWrapper()
	{
		route = "game.taskDailyHandler.getTaskDailySevenDayReward";
	}
	override public void syncToMemory()
	{
		base.syncToMemory();
	}
}
