/*
 * Fills one daily-task row with a task's icon, texts, progress, up to four reward slots and button
 * states, and handles its two buttons. Awake hides the optional parts and wires the buttons;
 * loadData must run before any click, since both handlers read the task it stores. A reward click
 * sends a server request, syncs the result into memory and then opens a confirm board, with a flag
 * blocking repeat clicks until that finishes. The go-to button opens a board chosen by the task's
 * gotoType, or starts a preset match scene.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TaskDailyItem : CCMaskBehaviour {
	#region Properties

	[SerializeField]
	protected  Image itemAvatar_;
	[SerializeField]
	protected  Button successButton_;
	[SerializeField]
	protected  Text titleText_;
	[SerializeField]
	protected  Text dailyTaskDescriptionText_;
	[SerializeField]
	protected  Text progressText_;
	[SerializeField]
	protected  Button goToButton_;
	[SerializeField]
	protected  Text text_;
	[SerializeField]
	protected  Text rewardGroupText1_;
	[SerializeField]
	protected  Image rewardGroupImage1_;
	[SerializeField]
	protected  Text rewardGroupText2_;
	[SerializeField]
	protected  Image rewardGroupImage2_;
	[SerializeField]
	protected  Text rewardGroupText3_;
	[SerializeField]
	protected  Text unreachedText_;
	[SerializeField]
	protected  Image mask_;
	[SerializeField]
	protected  Image bgBorder1_;
	[SerializeField]
	protected  Image bgBorder2_;
	[SerializeField]
	protected  Image taskNewImage_;
	[SerializeField]
	protected Text rewardText_;
	[SerializeField]
	protected HorizontalLayoutGroup hor;
	[SerializeField]
	protected Text rewardGroupText4_;
	/// <summary>
	/// Set by loadData and read by both click handlers, so a click before the first loadData has no
	/// task to act on.
	/// </summary>
	protected AsyncTaskDaily taskDaily_;
	[CCAsyncResponse]
	protected PlayerClubData playerClubData_;
	/// <summary>
	/// Guards OnTaskDailyItemClick so a second tap during the server round trip starts no second
	/// request.
	/// </summary>
	bool isClicked = false;
	#endregion

	#region Function
	/// <summary>
	/// The third and fourth reward slots start hidden at the parent level; loadData shows them
	/// again only when isShowJiFen is true or the task is a package or card type.
	/// </summary>
	private void Awake() {

		text_.gameObject.SetActive (false);
        rewardGroupText3_.transform.parent.gameObject.SetActive(false);
        goToButton_.onClick.AddListener(goToClick);
		successButton_.onClick.AddListener (click);
        rewardGroupText4_.transform.parent.gameObject.SetActive(false);
	}


	/// <summary>
	/// Visibility is decided in layers, and the order matters: first by state, then by reachType
	/// (Energy, ClubLevel, limitWeekPackage, MonthCard), with later blocks overriding earlier ones.
	/// isShowJiFen controls the third slot, which shows the task's integral.
	/// </summary>
	public void loadData(AsyncTaskDaily taskDaily, bool isShowJiFen)
	{
		// The label and both quality borders are reset on each call, so a reused row keeps no
		// border or label from the task it showed before.
		rewardText_.text = "奖励：";
		bgBorder1_.gameObject.SetActive (false);
		bgBorder2_.gameObject.SetActive (false);
		taskDaily_ = taskDaily;
		itemAvatar_.sprite = CMM.current.ui.createSprite<TaskDaily> (taskDaily.taskDailyTabs.resId);
		titleText_.text = taskDaily.taskDailyTabs.name;
		dailyTaskDescriptionText_.text = taskDaily.taskDailyTabs.memo;
		progressText_.text = string.Format (l.localize ("{0} / {1}"), taskDaily.progress, taskDaily.taskDailyTabs.reachParameter2);
		// Rewarded shows only the finished text, Completed shows the claim button, and any other
		// state shows progress and the go-to button; the mask is shown for both finished states.
		if (taskDaily.state == TaskDailyState.Rewarded) {
			progressText_.gameObject.SetActive (false);
			goToButton_.gameObject.SetActive (false);
			successButton_.gameObject.SetActive (false);
			text_.gameObject.SetActive (true);
			mask_.gameObject.SetActive (true);
		} else if (taskDaily.state == TaskDailyState.Completed) {
			progressText_.gameObject.SetActive (false);
			goToButton_.gameObject.SetActive (false);
			successButton_.gameObject.SetActive (true);
			text_.gameObject.SetActive (false);
			mask_.gameObject.SetActive (true);
		} else {
			progressText_.gameObject.SetActive (true);
			goToButton_.gameObject.SetActive (true);
			successButton_.gameObject.SetActive (false);
			text_.gameObject.SetActive (false);
			mask_.gameObject.SetActive (false);
		}
			// Slot one always reads groupItems[0], so the reward group must hold at least one
			// item.
			ClassType type = taskDaily.taskDailyTabs.itemGroup.groupItems [0].type;
			// These types take a sprite by type alone and get no quality border; every other type
			// is built as an Item so its qualityId can choose a border sprite.
			if (type == ClassType.ClubExp || type == ClassType.Money || type == ClassType.Diamond || type == ClassType.TacticsMoney || type == ClassType.Energy || type == ClassType.PopularityNumbers || type == ClassType.LeagueCount || type == ClassType.Cup || type == ClassType.SocietyCount || type == ClassType.ExpeditionMoney || type == ClassType.GoldenAwardsCount)
			{
				// The image is looked up lazily among all children, inactive ones included, by the
				// exact object name when the serialized reference is empty; the found image is
				// kept for later calls.
				if (rewardGroupImage1_ == null)
				{
					foreach (Image image in transform.GetComponentsInChildren<Image>(true))
					{
						if (image.gameObject.name.Equals("TaskDailyAward1Image"))
						{
							rewardGroupImage1_ = image;
							break;
						}
					}
				}
				
				if (rewardGroupImage1_ != null)
				{
				rewardGroupImage1_.sprite = CMM.current.ui.createSprite (type);
				}
				bgBorder1_.gameObject.SetActive (false);
			} 
			else
			{
				// The cast result is read for qualityId below, so this type and id must build an
				// Item.
				Item item = CCEntityFactory.create (type, taskDaily.taskDailyTabs.itemGroup.groupItems [0].id) as Item;
				if (rewardGroupImage1_ == null)
				{
					foreach (Image image in transform.GetComponentsInChildren<Image>(true))
					{
						if (image.gameObject.name.Equals("TaskDailyAward1Image"))
						{
							rewardGroupImage1_ = image;
							break;
						}
					}
				}
				
				if (rewardGroupImage1_ != null)
				{
				rewardGroupImage1_.sprite = CMM.current.ui.createSprite (type, taskDaily.taskDailyTabs.itemGroup.groupItems [0].id);
				}
				bgBorder1_.sprite = CMM.current.ui.createSprite (ClassType.ItemColor, item.qualityId);
				bgBorder1_.gameObject.SetActive (true);
			}
			// For example, a number of 50 gives "X 50".
			rewardGroupText1_.text = "X "+taskDaily.taskDailyTabs.itemGroup.groupItems [0].number.ToString ();



			// The second slot is filled only from groupItems[1]; a third or later group item is
			// not shown.
			if (taskDaily.taskDailyTabs.itemGroup.groupItems.Length >= 2) {
				rewardGroupText2_.transform.parent.gameObject.SetActive (true);
				rewardGroupText2_.gameObject.SetActive (true);
				ClassType type2 = taskDaily.taskDailyTabs.itemGroup.groupItems [1].type;
				if (rewardGroupImage2_ == null)
				{
					foreach (Image image in transform.GetComponentsInChildren<Image>(true))
					{
						if (image.gameObject.name.Equals("TaskDailyAward2Image"))
						{
							rewardGroupImage2_ = image;
							break;
						}
					}
				}
				rewardGroupText2_.gameObject.SetActive (true);
				
				if (rewardGroupImage2_ != null)
				{
					rewardGroupImage2_.gameObject.SetActive(true);
				}
				// Same split as slot one: plain types get no border, item types get a quality
				// border from qualityId.
				if (type2 == ClassType.ClubExp || type2 == ClassType.Money || type2 == ClassType.Diamond || type2 == ClassType.TacticsMoney || type2 == ClassType.Energy || type2 == ClassType.PopularityNumbers || type2 == ClassType.LeagueCount || type2 == ClassType.Cup || type2 == ClassType.SocietyCount || type2 == ClassType.ExpeditionMoney || type2 == ClassType.GoldenAwardsCount)
				{
					rewardGroupImage2_.sprite = CMM.current.ui.createSprite (type2);
					bgBorder2_.gameObject.SetActive (false);
				} 
				else
				{
					Item item = CCEntityFactory.create (type2, taskDaily.taskDailyTabs.itemGroup.groupItems [1].id) as Item;
					rewardGroupImage2_.sprite = CMM.current.ui.createSprite (type2, taskDaily.taskDailyTabs.itemGroup.groupItems [1].id);
					bgBorder2_.sprite = CMM.current.ui.createSprite (ClassType.ItemColor, item.qualityId);
					bgBorder2_.gameObject.SetActive (true);
				}
				rewardGroupText2_.text = "X "+taskDaily.taskDailyTabs.itemGroup.groupItems [1].number.ToString ();
			} else {
				// The whole second slot, parent included, is hidden when there is one reward.
				rewardGroupText2_.transform.parent.gameObject.SetActive (false);
				rewardGroupText2_.gameObject.SetActive (false);
				rewardGroupImage2_.gameObject.SetActive (false);
			}
		// When shown, the third slot reads the task's integral, so 20 gives "X 20".
		if (isShowJiFen)
		{
			rewardGroupText3_.transform.parent.gameObject.SetActive (true);
			rewardGroupText3_.text = "X "+ taskDaily.taskDailyTabs.integral.ToString ();
		}
		else 
		{
			rewardGroupText3_.transform.parent.gameObject.SetActive (false);
		}
		// For these reach types the left number is always 0; otherwise it is the task's progress,
		// so progress 3 and rateAdvance 5 give "3 / 5". Either way this replaces the text set near
		// the top of the method.
		if (taskDaily.taskDailyTabs.reachType == TaskDailyType.PassTest || taskDaily.taskDailyTabs.reachType == TaskDailyType.PassEliteTest || taskDaily.taskDailyTabs.reachType == TaskDailyType.PassYoungCup 
			|| taskDaily.taskDailyTabs.reachType == TaskDailyType.Qualitying || taskDaily.taskDailyTabs.reachType == TaskDailyType.PKMatch || taskDaily.taskDailyTabs.reachType == TaskDailyType.HotActive) {
			progressText_.text = string.Format (l.localize ("0 / {0}"), taskDaily.taskDailyTabs.rateAdvance); 
		} else{
			progressText_.text = string.Format (l.localize ("{0} / {1}"), taskDaily.progress, taskDaily.taskDailyTabs.rateAdvance);
		}

		// A completed Energy task keeps the claim button from the state block and hides the rest;
		// an unfinished one still shows the claim button, tinted black, and the unreached text,
		// and OnTaskDailyItemClick then only shows a message for it.
		if (taskDaily.taskDailyTabs.reachType == TaskDailyType.Energy && taskDaily.state == TaskDailyState.Completed) {
			progressText_.gameObject.SetActive (false);
			goToButton_.gameObject.SetActive (false);
			unreachedText_.gameObject.SetActive (false);
		} else if (taskDaily.taskDailyTabs.reachType == TaskDailyType.Energy) {
			successButton_.gameObject.SetActive (true);
			successButton_.GetComponent<Image> ().color = Color.black;
			progressText_.gameObject.SetActive (false);
			goToButton_.gameObject.SetActive (false);
			unreachedText_.gameObject.SetActive (true);
		} else {
			unreachedText_.gameObject.SetActive (false);
		}

		// An unfinished ClubLevel task also shows a black-tinted claim button, but with its
		// progress text and without the go-to button.
		if (taskDaily.taskDailyTabs.reachType == TaskDailyType.ClubLevel && taskDaily.state == TaskDailyState.Completed) {
			goToButton_.gameObject.SetActive (false);
		} else if (taskDaily.taskDailyTabs.reachType == TaskDailyType.ClubLevel) {
			successButton_.gameObject.SetActive (true);
			successButton_.GetComponent<Image> ().color = Color.black;
			progressText_.gameObject.SetActive (true);
			goToButton_.gameObject.SetActive (false);
		}
		// Package-type tasks switch the reward label, widen the reward layout and show a fourth
		// slot with the diamond amount of a Recharge entity built from a fixed id.
		if (taskDaily.taskDailyTabs.reachType == TaskDailyType.limitWeekPackage) {
			rewardText_.text = "购买奖励:\t\t\t\t每日领取:";
            rewardGroupText4_.transform.parent.gameObject.SetActive(true);
            hor.padding.left = 20;
			hor.spacing = 100;
			Recharge recharge = CCEntityFactory.create<Recharge> (9);
            rewardGroupText4_.text = "X"+recharge.diamond;
			// The go-to label and progress text are swapped only while the task is not Completed.
			if(taskDaily.state != TaskDailyState.Completed)
			{
				goToButton_.GetComponentInChildren<Text>().text = "充 值";
				progressText_.text = "未充值";
			}
		} else if (taskDaily.taskDailyTabs.reachType == TaskDailyType.MonthCard) {
			progressText_.gameObject.SetActive (false);
			rewardGroupText4_.transform.parent.gameObject.SetActive (true);
			rewardText_.text = "购买奖励:\t\t\t\t每日领取:";
            hor.padding.left = 20;
			hor.spacing = 100;
            Recharge recharge = CCEntityFactory.create<Recharge> (1);
            rewardGroupText4_.text = "X"+recharge.diamond;
			
			// Unless the card end time equals the fixed DateTime it is compared with, the
			// unreached text shows either the whole days left or the not-bought text.
			if(GM.current.playerClub.monthOfCardEndTime != new DateTime(2010, 1, 1,1,1,1))
			{
				TimeSpan currentmontheTime = new TimeSpan(GM.current.playerClub.monthOfCardEndTime.Ticks);
				TimeSpan servertime = new TimeSpan(GM.current.playerClub.serverCurrentTime.Ticks);
				if(DateTime.Compare(GM.current.playerClub.monthOfCardEndTime,GM.current.playerClub.serverCurrentTime) > 0)
				{	
					string timestr = null;
					// Duration gives an absolute span, and Days drops the partial day: an end time
					// 10 days 6 hours after server time gives 10 and the text "剩余10天".
					timestr = currentmontheTime.Subtract(servertime).Duration().Days.ToString() + "天";
					unreachedText_.text = "剩余"+timestr;
					// The button label changes only for tasks that are not Completed and only when
					// the go-to button has a child Text.
					if(taskDaily.state != TaskDailyState.Completed && goToButton_.GetComponentInChildren<Text>() != null)
						goToButton_.GetComponentInChildren<Text>().text = "续 费";
				}
				else
				{
					unreachedText_.text = "未购买";
					if(taskDaily.state != TaskDailyState.Completed && goToButton_.GetComponentInChildren<Text>() != null)
						goToButton_.GetComponentInChildren<Text>().text = "充 值";
				}
			}
			// The unreached text is shown for every MonthCard task, whichever branch above ran.
			unreachedText_.gameObject.SetActive (true);
		} else {
			rewardGroupText4_.transform.parent.gameObject.SetActive (false);
		}

		// taskNewImage_ may be unassigned, so it is toggled only when present.
		if (taskDaily.taskDailyTabs.isNew) {
			if (taskNewImage_ != null) {
				taskNewImage_.gameObject.SetActive (true);
			}
		} else {
			if (taskNewImage_ != null) {
				taskNewImage_.gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Plays the click sound at once, then runs the request as a coroutine so the row is not
	/// blocked while the server responds.
	/// </summary>
	protected void click()
	{		
		CMM.current.playSoundEffect ("Audio/hitButton");
		StartCoroutine (OnTaskDailyItemClick ());
	}

	/// <summary>
	/// Order of steps: guard checks, set the flag, sync with the server, show a level-up board if
	/// the level changed, stop on error, write the result into memory, then wait for the confirm
	/// board before clearing the flag.
	/// </summary>
	protected IEnumerator OnTaskDailyItemClick()
	{
		// An unfinished Energy task stops here with a short message before the flag is set, so it
		// can be tapped again.
		if (taskDaily_.taskDailyTabs.reachType == TaskDailyType.Energy && taskDaily_.state != TaskDailyState.Completed) {
			CMM.current.ui.showSingletonMessage(l.localize("时间未到"),1.5f);
			yield break;
		}
		if (taskDaily_ == null)
			yield break;
		if (isClicked)
			yield break;
		isClicked = true;
		// Level and energy are read before the request so the level-up board can be given the
		// values from before the reward.
		int clubLevel = GM.current.playerClub.level;
		int clubEnergy = GM.current.playerClub.energy;
		var operation = new GetTaskDailyRewardGroupWrapper ();
		operation.taskId = taskDaily_.taskId;
		yield return StartCoroutine (operation.sync());
		// This compares against playerClub.level before syncToMemory runs, so it sees the level
		// from before the reward; the board can open even when hasServerError is then set.
		if (operation.level > GM.current.playerClub.level) {
			CMM.current.ui.show<ClubLevelUpBoard> ().loadData (clubLevel, clubEnergy);
		}
		// Clearing the flag on a server error lets the player try again; no data is written to
		// memory in that case.
		if (operation.hasServerError) {
			isClicked = false;
			yield break;
		}
		operation.syncToMemory ();
		TaskDailyItemConfirm confirm = CMM.current.ui.show<TaskDailyItemConfirm> ();
		// The flag stays set until the confirm board's loadData coroutine ends and one more frame
		// passes, so taps in that window are ignored.
		yield return this.StartCoroutine(confirm.loadData (taskDaily_));
		yield return new WaitForEndOfFrame ();
		isClicked = false;
	}
		
	/// <summary>
	/// Dispatches on gotoType; a value with no branch here only plays the click sound.
	/// </summary>
	protected void goToClick()
	{
		CMM.current.playSoundEffect ("Audio/hitButton");
		if (taskDaily_.taskDailyTabs.gotoType == 1) {
			CMM.current.ui.showScale<CareerMatchBoard> ();
		} else if (taskDaily_.taskDailyTabs.gotoType == 2) {
            // The elite board opens only when the current open career id is above 1 and the club
            // level reaches the task's unlockLevel; otherwise a message is shown.
            if (GM.current.playerClub.getCurrentOpenCareerBigId() > 1 &&GM.current.playerClub.level >= taskDaily_.taskDailyTabs.unlockLevel)
            {
                CMM.current.ui.showScale<EliteCarrerMatchBoard>();
            }
            else 
            {
                CMM.current.ui.showSingletonMessage(l.localize("精英赛尚未开启!"), 1.5f);
            }

		} else if (taskDaily_.taskDailyTabs.gotoType == 3) {
			CMM.current.ui.showScale<ArenaMatchBBoard> ();
		} else if (taskDaily_.taskDailyTabs.gotoType == 7) {
			CMM.current.ui.showScale<DrawBoard> ();
		} else if (taskDaily_.taskDailyTabs.gotoType == 8) {
			CMM.current.ui.showScale<CardBagBoard> (); 
		} else if (taskDaily_.taskDailyTabs.gotoType == 9) {
			CMM.current.ui.showScale<EnchantBoard> ();
		} else if (taskDaily_.taskDailyTabs.gotoType == 10) {
			CMM.current.ui.showScale<MoneyExchangeBoard> ();
		} else if (taskDaily_.taskDailyTabs.gotoType == 11) {
			CMM.current.ui.showScale<RechargeDiamondBoard> ();
		} else if (taskDaily_.taskDailyTabs.gotoType == 12) {
			// Types 12, 20 and 21 go through the TaskBoard above this row, so the row must sit
			// under a TaskBoard for them.
			this.GetComponentInParent<TaskBoard> ().GotoGuild (GuildGoto.GuildRent);
		} else if (taskDaily_.taskDailyTabs.gotoType == 20) {
			this.GetComponentInParent<TaskBoard> ().GotoGuild (GuildGoto.GuildTask);
		}else if (taskDaily_.taskDailyTabs.gotoType == 13) {
			CMM.current.ui.showScale<GoldenAwardsBoard> ();
			// Records TaskBoard as the board to return to after the awards board closes.
			GM.current.lastShowBoard = "TaskBoard";
		}  else if (taskDaily_.taskDailyTabs.gotoType == 14) {
			CMM.current.ui.showScale<TopspeedMatchBoard> ();
		} else if (taskDaily_.taskDailyTabs.gotoType == 15) {
			CMM.current.ui.showScale<CardBagBoard> ();
		} else if (taskDaily_.taskDailyTabs.gotoType == 16) {  //联赛
			// isLeagueSign 0 opens the sign-up notice, or the race table while that guide step is
			// still needed; 1 and 2 show fixed notices; any other value opens the sign-up board.
			if (GM.current.playerClub.isLeagueSign == 0) {
				if (!GM.current.playerClub.needGuide (GuideStep.LeagueRaceTable)) {
					CMM.current.ui.show<LeagueSignUpNoticeBoard> ();
				}else
					CMM.current.ui.show<leagueRaceTableBoard> ();
			} else if (GM.current.playerClub.isLeagueSign == 1)
				CMM.current.ui.show<ConfirmSingleBoard>("Prefabs/UI/DynamicReading/", "联赛正在结算");
			else if (GM.current.playerClub.isLeagueSign == 2)
				CMM.current.ui.show<ConfirmSingleBoard>("Prefabs/UI/DynamicReading/", "联赛将在05：00开启！");
			else 
				CMM.current.ui.show<LeagueSignUpBoard> ();

		}  else if (taskDaily_.taskDailyTabs.gotoType == 17) {
			CMM.current.ui.showScale<GengYiShi> ();
		}  else if (taskDaily_.taskDailyTabs.gotoType == 19) {
			StartCoroutine (startGame ());

		} else if (taskDaily_.taskDailyTabs.gotoType == 18) {
			CMM.current.ui.show<CareerMatchBoard> ();
			GM.current.resetLastShowBoard();
		}else if (taskDaily_.taskDailyTabs.gotoType == 21) {
			GetComponentInParent<TaskBoard> ().GotoQualitying ();
		} else if (taskDaily_.taskDailyTabs.gotoType == 23) {   //大乱斗
			CMM.current.ui.showScale<CountDownAllBorad> ();
		}else if (taskDaily_.taskDailyTabs.gotoType == 22) {   //pk赛
			CMM.current.ui.showScale<PKMatchBorad> ();
		}

	}



	/// <summary>
	/// Shows the loading board and waits 0.7 seconds before building two preset teams from NPC
	/// lineups, storing them as teamDataA and teamDataB, marking a training game and loading the
	/// core game scene.
	/// </summary>
	protected IEnumerator startGame()
	{ 
		CMM.current.ui.show<LoadingBoard>();
		yield return new WaitForSeconds(0.7f);
		var npcTeamTran = CCEntityFactory.create<NPCTeamTrain>(8003);
		var teamDataOne = new TeamData ();
		teamDataOne.name = "南美明星";
		teamDataOne.badgeId = 159;
		teamDataOne.jerseyId = npcTeamTran.jerseyId;
		teamDataOne.borderId = 1;
		var coach = CCEntityFactory.create<Coach> (npcTeamTran.coachId);
		int points = coach.points;
		teamDataOne.points = points;
		teamDataOne.lineup = npcTeamTran;
		// totalAbility is read from the lineup, so the lineup must be assigned first.
		teamDataOne.totalAbility = teamDataOne.lineup.getTotalAbillity();
		GM.current.playerClub.teamDataA = teamDataOne;

		// The match type is a static value that the core game scene reads after it loads.
		CoreGameManager.currentMatchType = MatchType.Guide;
		
		var npcTeamTrain = CCEntityFactory.create<NPCTeamTrain> (8004);
		var secondTeamData = new TeamData ();
		secondTeamData.name = "欧洲明星";
		secondTeamData.badgeId = 160;
		secondTeamData.jerseyId = npcTeamTrain.jerseyId;
		// Both jerseyIds are assigned before this check, so the colors compared are those of the
		// two chosen jerseys; on a match the second team switches to its backup jersey.
		if (teamDataOne.jersey.colorType == secondTeamData.jersey.colorType) {
			secondTeamData.jerseyId = secondTeamData.jersey.backupId;
		}
		secondTeamData.borderId = 1;
		// Unlike the first team, whose points come from its coach, the second team's points are a
		// fixed 100.
		secondTeamData.points = 100;
		secondTeamData.lineup = npcTeamTrain;
		secondTeamData.totalAbility = secondTeamData.lineup.getTotalAbillity();

		GM.current.playerClub.teamDataB = secondTeamData;
		GM.current.playerClub.isTrainGame = true;
		// The team data and flags are all set before the scene load starts, so the core game finds
		// them when it opens.
		GM.current.playerClub.LoadingBusy = true;
		CMM.current.LoadSceneLevel (CMSceneLevel.CoreGame);
	}




	#endregion
}
