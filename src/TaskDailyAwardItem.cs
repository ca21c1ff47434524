/*
 * Renders one daily-task row and handles its two buttons. loadData fills the row from an
 * AsyncTaskDaily. It first sets button and mask visibility from the task state, then draws up to
 * two reward icons plus an optional points reward. After that, checks on the reach type (energy,
 * club level, month card) override the visibility set earlier, so the order of those blocks
 * decides what the player finally sees. The claim button runs click, which starts a coroutine that
 * requests the reward and shows a level-up or confirmation board. The go-to button dispatches on
 * gotoType to open another board or start a scripted exhibition match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TaskDailyAwardItem : CCMaskBehaviour
{
    [SerializeField]
    protected Image itemAvatar_;
    [SerializeField]
    protected Button successButton_;
    [SerializeField]
    protected Text titleText_;
    [SerializeField]
    protected Text dailyTaskDescriptionText_;
    [SerializeField]
    protected Text progressText_;
    [SerializeField]
    protected Button goToButton_;
    [SerializeField]
    protected Text text_;
    [SerializeField]
    protected Text rewardGroupText1_;
    [SerializeField]
    protected Image rewardGroupImage1_;
    [SerializeField]
    protected Text rewardGroupText2_;
    [SerializeField]
    protected Image rewardGroupImage2_;
    [SerializeField]
    protected Text rewardGroupText3_;
    [SerializeField]
    protected Text unreachedText_;
    [SerializeField]
    protected Image mask_;
    [SerializeField]
    protected Image bgBorder1_;
    [SerializeField]
    protected Image bgBorder2_;
    [SerializeField]
    protected Image taskNewImage_;

    /// <summary>
    /// Set by loadData and read by both button handlers, so loadData has to run before either
    /// button can be pressed.
    /// </summary>
    protected AsyncTaskDaily taskDaily_;
    [CCAsyncResponse]
    protected PlayerClubData playerClubData_;
    /// <summary>
    /// True while a reward request is in flight. Repeat taps are ignored until the coroutine clears
    /// it on success or on server error.
    /// </summary>
    private bool isClicked;

    /// <summary>
    /// Hides the claimed label and the second and third reward groups until loadData decides on
    /// them. Listeners are added here once per instance, so calling loadData again on a reused row
    /// does not stack handlers.
    /// </summary>
    private void Awake()
    {
        text_.gameObject.SetActive(false);
        rewardGroupText2_.transform.parent.gameObject.SetActive(false);
        rewardGroupText3_.transform.parent.gameObject.SetActive(false);
        goToButton_.onClick.AddListener(goToClick);
        successButton_.onClick.AddListener(click);
    
    }
    /// <summary>
    /// isShowJiFen decides whether the third reward group, which shows the task's integral value,
    /// is visible.
    /// </summary>
    public void loadData(AsyncTaskDaily taskDaily,bool isShowJiFen)
    {

        // Both borders start hidden. Only the non-currency branches turn them back on, so a row
        // reloaded with a currency reward keeps no stale quality border.
        bgBorder1_.gameObject.SetActive(false);
        bgBorder2_.gameObject.SetActive(false);
        this.taskDaily_ = taskDaily;
        this.itemAvatar_.sprite = CMM.current.ui.createSprite<TaskDaily>(taskDaily.taskDailyTabs.resId);
        this.titleText_.text = taskDaily.taskDailyTabs.name;
        this.dailyTaskDescriptionText_.text = taskDaily.taskDailyTabs.memo;
        // This text is provisional. The reach-type block further down always overwrites it using
        // rateAdvance instead of reachParameter2.
        progressText_.text = string.Format(l.localize("{0} / {1}"), taskDaily.progress, taskDaily.taskDailyTabs.reachParameter2);
        // Rewarded shows only the text_ label. Completed shows the claim button. Any other state
        // shows progress and the go-to button.
        if (taskDaily.state == TaskDailyState.Rewarded)
        {
            progressText_.gameObject.SetActive(false);
            goToButton_.gameObject.SetActive(false);
            successButton_.gameObject.SetActive(false);
            text_.gameObject.SetActive(true);
            mask_.gameObject.SetActive(true);
        }
        else if (taskDaily.state == TaskDailyState.Completed)
        {
            progressText_.gameObject.SetActive(false);
            goToButton_.gameObject.SetActive(false);
            successButton_.gameObject.SetActive(true);
            mask_.gameObject.SetActive(true);
        }
        else 
        {
            // The colour is reset to white because the energy and club-level paths below tint the
            // claim button black, and a reused row would otherwise keep that tint.
            successButton_.gameObject.SetActive(false);
            successButton_.GetComponent<Image>().color = Color.white;
            progressText_.gameObject.SetActive(true);
            goToButton_.gameObject.SetActive(true);
            text_.gameObject.SetActive(false);
            mask_.gameObject.SetActive(false);
        }
        // Requires groupItems to hold at least one entry; indexing an empty array throws
        // IndexOutOfRangeException.
        ClassType type = taskDaily.taskDailyTabs.itemGroup.groupItems[0].type;
        // These types are drawn from their type alone and get no quality border. Every other type
        // is built as an Item so its qualityId can choose a border.
        if (type == ClassType.ClubExp || type == ClassType.Money || type == ClassType.Diamond || type == ClassType.TacticsMoney || type == ClassType.Energy || type == ClassType.PopularityNumbers || type == ClassType.LeagueCount || type == ClassType.Cup || type == ClassType.SocietyCount || type == ClassType.ExpeditionMoney || type == ClassType.GoldenAwardsCount)
        {
            // Falls back to finding the child named TaskDailyAward1Image, including inactive
            // children, when the serialized reference is empty. The match is cached in the field,
            // so the search runs only on the first load.
            if (this.rewardGroupImage1_ == null)
            {
                foreach (Image item in this.transform.GetComponentsInChildren<Image>(true))
                {
                    if (item.gameObject.name.Equals("TaskDailyAward1Image"))
                    {
                        this.rewardGroupImage1_ = item;
                        break;
                    }
                }
            }
            if (this.rewardGroupImage1_ != null)
            {
                this.rewardGroupImage1_.sprite = CMM.current.ui.createSprite(type);
            }
            bgBorder1_.gameObject.SetActive(false);
        }
        else
        {
            // The created entity is only used to read qualityId for the border sprite.
            Item item = CCEntityFactory.create(type, taskDaily.taskDailyTabs.itemGroup.groupItems[0].id) as Item;
            if (this.rewardGroupImage1_ == null)
            {
                foreach (Image childImage in this.transform.GetComponentsInChildren<Image>(true))
                {
                    if (childImage.gameObject.name.Equals("TaskDailyAward1Image"))
                    {
                        this.rewardGroupImage1_ = childImage;
                        break;
                    }
                }
            }
            if (this.rewardGroupImage1_ != null)
            {
                this.rewardGroupImage1_.sprite = CMM.current.ui.createSprite(type, taskDaily.taskDailyTabs.itemGroup.groupItems[0].id);
            }

            // qualityId picks the border sprite from the ItemColor set, so the border colour
            // follows the item's quality.
            bgBorder1_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
            bgBorder1_.gameObject.SetActive(true);
        }
        // For example, a group item with number 50 shows "X 50".
        this.rewardGroupText1_.text = "X " + taskDaily.taskDailyTabs.itemGroup.groupItems[0].number;

        // Only the first two group items are shown; entries beyond the second get no UI.
        if (taskDaily.taskDailyTabs.itemGroup.groupItems.Length >= 2)
        {
            if (this.rewardGroupImage2_ == null)
            {
                foreach (Image item in this.transform.GetComponentsInChildren<Image>(true))
                {
                    if (item.gameObject.name.Equals("TaskDailyAward2Image"))
                    {
                        this.rewardGroupImage2_ = item;
                        break;
                    }
                }
            }
            // The parent container and the text are re-enabled because Awake and the single-reward
            // branch both hide them.
            rewardGroupText2_.transform.parent.gameObject.SetActive(true);
            rewardGroupText2_.gameObject.SetActive(true);
            if (rewardGroupImage2_ != null)
            {
                rewardGroupImage2_.gameObject.SetActive(true);
            }

            // Uses the same currency-or-item split as the first reward, applied to the second
            // group item.
            var type2 = taskDaily.taskDailyTabs.itemGroup.groupItems[1].type;
            if (type2 == ClassType.ClubExp || type2 == ClassType.Money || type2 == ClassType.Diamond || type2 == ClassType.TacticsMoney || type2 == ClassType.Energy || type2 == ClassType.PopularityNumbers || type2 == ClassType.LeagueCount || type2 == ClassType.Cup || type2 == ClassType.SocietyCount || type2 == ClassType.ExpeditionMoney || type2 == ClassType.GoldenAwardsCount)
            {
                this.rewardGroupImage2_.sprite = CMM.current.ui.createSprite(type2);
                bgBorder2_.gameObject.SetActive(false);
            }
            else
            {
                var item = CCEntityFactory.create(type2, taskDaily.taskDailyTabs.itemGroup.groupItems[1].id) as Item;
                this.rewardGroupImage2_.sprite = CMM.current.ui.createSprite(type2, taskDaily.taskDailyTabs.itemGroup.groupItems[1].id);
                bgBorder2_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
                bgBorder2_.gameObject.SetActive(true);
            }
            rewardGroupText2_.text = "X " + taskDaily.taskDailyTabs.itemGroup.groupItems[1].number;
        }
        else
        {
            // A one-reward task hides the whole second group, including anything a previous load
            // turned on.
            rewardGroupText2_.transform.parent.gameObject.SetActive(false);
            rewardGroupText2_.gameObject.SetActive(false);
            rewardGroupImage2_.gameObject.SetActive(false);
        }
        // Shows the task's integral value as the third reward. For example, integral 10 reads "X
        // 10".
        if (isShowJiFen)
        {
            rewardGroupText3_.transform.parent.gameObject.SetActive(true);
            rewardGroupText3_.text = "X " + taskDaily.taskDailyTabs.integral.ToString();
        }
        else
        {
            rewardGroupText3_.transform.parent.gameObject.SetActive(false);
        }
        // For energy tasks in any state other than Completed or Rewarded, the claim button stays
        // visible but black, next to the unreached text. Pressing it still does nothing, because
        // click refuses every state except Completed.
        if (taskDaily.taskDailyTabs.reachType == TaskDailyType.Energy)
        {
            if (taskDaily.state == TaskDailyState.Completed)
            {
                progressText_.gameObject.SetActive(false);
                goToButton_.gameObject.SetActive(false);
                unreachedText_.gameObject.SetActive(false);

            }
            else if (taskDaily.state != TaskDailyState.Rewarded)
            {
                successButton_.gameObject.SetActive(true);
                successButton_.GetComponent<Image>().color = Color.black;
                progressText_.gameObject.SetActive(false);
                goToButton_.gameObject.SetActive(false);
                unreachedText_.gameObject.SetActive(true);
            }
        }
        // Pass-type tasks always show zero progress. For example, rateAdvance 3 reads "0 / 3",
        // while another task with progress 2 and rateAdvance 5 reads "2 / 5".
        if (taskDaily.taskDailyTabs.reachType == TaskDailyType.PassTest ||
            taskDaily.taskDailyTabs.reachType == TaskDailyType.PassEliteTest ||
            taskDaily.taskDailyTabs.reachType == TaskDailyType.PassYoungCup)
        {
            progressText_.text = string.Format(l.localize("0 / {0}"), taskDaily.taskDailyTabs.rateAdvance);
        }
        else
        {
            progressText_.text = string.Format(l.localize("{0} / {1}"), taskDaily.progress, taskDaily.taskDailyTabs.rateAdvance);
        }
        // Club-level tasks adjust the visibility set by the state branch. Unfinished ones show the
        // black claim button alongside progress instead of the go-to button.
        if (taskDaily.taskDailyTabs.reachType == TaskDailyType.ClubLevel)
        {
            if (taskDaily.state == TaskDailyState.Completed)
            {
                goToButton_.gameObject.SetActive(false);
            }
            else if (taskDaily.state == TaskDailyState.Rewarded)
            {
                successButton_.gameObject.SetActive(false);
                successButton_.GetComponent<Image>().color = Color.black;
                progressText_.gameObject.SetActive(false);
                goToButton_.gameObject.SetActive(false);
                text_.gameObject.SetActive(true);
            }
            else
            {
                successButton_.gameObject.SetActive(true);
                successButton_.GetComponent<Image>().color = Color.black;
                progressText_.gameObject.SetActive(true);
                goToButton_.gameObject.SetActive(false);
            }
        }
        // Month-card rows never show progress. They show the remaining days or a not-purchased
        // label in unreachedText_, and relabel the go-to button.
        if (taskDaily.taskDailyTabs.reachType == TaskDailyType.MonthCard)
        {
            this.progressText_.gameObject.SetActive(false);
            // When the end time equals this fixed DateTime, the whole block is skipped and
            // unreachedText_ keeps whatever text it already had.
            if (GM.current.playerClub.monthOfCardEndTime != new DateTime(2010,1,1,1,1,1))
            {
                    // The end time and server time are wrapped as TimeSpans built from ticks, so
                    // subtracting them yields the time remaining.
                    var endtime = new TimeSpan(GM.current.playerClub.monthOfCardEndTime.Ticks);
                    var now =  new TimeSpan(GM.current.playerClub.serverCurrentTime.Ticks);
                // A result above zero means the card's end time is still later than the server's
                // current time.
                if (DateTime.Compare(GM.current.playerClub.monthOfCardEndTime, GM.current.playerClub.serverCurrentTime) > 0)
                {
                    string dateDiff = null;
                    // Duration makes the span positive, and Days drops the remainder. For example,
                    // 2 days 20 hours remaining shows 2.
                    TimeSpan ts1 = endtime.Subtract(now).Duration();
                    dateDiff = ts1.Days.ToString() + "天";
                        unreachedText_.text = "剩余" + dateDiff ;
                      if(taskDaily.state !=TaskDailyState.Completed)
                        {
                            // The button label changes only while the task is not Completed.
                            goToButton_.GetComponentInChildren<Text>().text = "续 费";
                        }
                   
                }
                else
                {
                    unreachedText_.text = "未购买" ;
                    if(taskDaily.state !=TaskDailyState.Completed)
                    {
                        goToButton_.GetComponentInChildren<Text>().text = "充 值";
                    }
                }
            }
            // The label is shown for month-card tasks in every branch, after its text has been
            // chosen.
            this.unreachedText_.gameObject.SetActive(true);
         }

        
        // taskNewImage_ is optional on the prefab, so both branches check for null first.
        if (taskDaily.taskDailyTabs.isNew)
        {

            if (this.taskNewImage_ != null)
            {
                this.taskNewImage_.gameObject.SetActive(true);
            }
        }
        else
        {

            if (this.taskNewImage_ != null)
            {
                this.taskNewImage_.gameObject.SetActive(false);
            }
        }
        
    }

    /// <summary>
    /// Plays the button sound first, then refuses with a short message unless the task is
    /// Completed, before starting the claim coroutine.
    /// </summary>
    protected void click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (taskDaily_.state != TaskDailyState.Completed)
        {
            CMM.current.ui.showSingletonMessage(l.localize("暂时不能领取!"), 1.5f);
            return;
        }
        StartCoroutine(this.OnTaskDailyItemClick());
    }

    protected IEnumerator OnTaskDailyItemClick()
    {
        // Energy tasks get their own message when the task is not yet complete.
        if (taskDaily_.taskDailyTabs.reachType == TaskDailyType.Energy && taskDaily_.state != TaskDailyState.Completed)
        {
            CMM.current.ui.showSingletonMessage(l.localize("时间未到"), 1.5f);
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
        // Level and energy are captured before the request so ClubLevelUpBoard can compare the old
        // values with the new ones.
        var beforeLevel = GM.current.playerClub.level;
        var beforeEnergy = GM.current.playerClub.energy;
        GetTaskDailyRewardGroupWrapper wrapper = new GetTaskDailyRewardGroupWrapper();
        wrapper.taskId = taskDaily_.taskId;
        // Waits until the reward request coroutine has finished before reading its results.
        yield return StartCoroutine(wrapper.sync());
        // The local club has not been updated yet at this point, so a higher level in the response
        // means the reward caused a level-up.
        if (wrapper.level > GM.current.playerClub.level)
        {
            CMM.current.ui.show<ClubLevelUpBoard>().loadData(beforeLevel, beforeEnergy);
        }
        if (wrapper.hasServerError)//如果出错 则返回
        {
            isClicked = false;
            yield break;
        }
        // syncToMemory copies the response into local state before the confirmation board loads
        // the same task.
        wrapper.syncToMemory();
        TaskDailyAwardItemConfirm confirm = CMM.current.ui.show<TaskDailyAwardItemConfirm>();
        StartCoroutine(confirm.loadData(taskDaily_));
        isClicked = false;
        yield return new WaitForEndOfFrame();//用这个代替yield break;
    }

    /// <summary>
    /// 转到相应的按钮的对应功能界面
    /// </summary>
    protected void goToClick()
    {
        // Dispatches on the numeric gotoType. Values not listed do nothing, and 8 and 15 both open
        // CardBagBoard.
        CMM.current.playSoundEffect("Audio/hitButton");
        if (taskDaily_.taskDailyTabs.gotoType == 1)
        {
            CMM.current.ui.showScale<CareerMatchBoard>();
        }
        else if (taskDaily_.taskDailyTabs.gotoType == 2)
        {
            // The elite board opens only when the current career big id is above 1 and the club
            // level has reached the task's unlockLevel.
            if (GM.current.playerClub.getCurrentOpenCareerBigId() > 1 && GM.current.playerClub.level >= taskDaily_.taskDailyTabs.unlockLevel)
            {
                CMM.current.ui.showScale<EliteCarrerMatchBoard>();
            }
            else
            {
                CMM.current.ui.showSingletonMessage(l.localize("精英赛尚未开启!"), 1.5f); 
            }
        }
        else if (taskDaily_.taskDailyTabs.gotoType == 3)
        {
            CMM.current.ui.showScale<ArenaMatchBBoard>();
        }
        else if (taskDaily_.taskDailyTabs.gotoType == 7)
        {
            CMM.current.ui.showScale<DrawBoard>();
        }
        else if (taskDaily_.taskDailyTabs.gotoType == 8)
        {
            CMM.current.ui.showScale<CardBagBoard>();
        }
        else if (taskDaily_.taskDailyTabs.gotoType == 9)
        {
            CMM.current.ui.showScale<EnchantBoard>();
        }
        else if (taskDaily_.taskDailyTabs.gotoType == 10)
        {
            CMM.current.ui.showScale<MoneyExchangeBoard>();
        }
        else if (taskDaily_.taskDailyTabs.gotoType == 11)
        {
            CMM.current.ui.showScale<RechargeDiamondBoard>();
        }
        else if (taskDaily_.taskDailyTabs.gotoType == 12)
        {
            // Guild destinations go through the enclosing TaskBoard, so this row must sit under a
            // TaskBoard in the hierarchy.
            base.GetComponentInParent<TaskBoard>().GotoGuild(GuildGoto.GuildRent);
        }
        else if (taskDaily_.taskDailyTabs.gotoType == 20)
        {
            base.GetComponentInParent<TaskBoard>().GotoGuild(GuildGoto.GuildTask);
        }
        else if (taskDaily_.taskDailyTabs.gotoType == 13)
        {
            CMM.current.ui.showScale<GoldenAwardsBoard>();
        }
        else if (taskDaily_.taskDailyTabs.gotoType == 14)
        {
            CMM.current.ui.showScale<TopspeedMatchBoard>();
        }
        else if (taskDaily_.taskDailyTabs.gotoType == 15)
        {
            CMM.current.ui.showScale<CardBagBoard>();
        }
        else if (taskDaily_.taskDailyTabs.gotoType == 16)
        {
            // Sets the league-task flag and closes the task board before choosing a league screen
            // from isLeagueSign. Values 0, 1 and 2 have their own screens, and any other value
            // opens the sign-up board.
            GM.current.playerClub.taskLeagueMatch = true;
            UIExtend.CCClose(base.GetComponentInParent<TaskBoard>().transform, true);
            switch (GM.current.playerClub.isLeagueSign)
            {
                case 0:
                    // When the guide check returns false, the sign-up notice is shown; otherwise
                    // the race table opens.
                    if (!GM.current.playerClub.needGuide(5144))
                    {
                        CMM.current.ui.show<LeagueSignUpNoticeBoard>();
                    }
                    else
                    {
                        CMM.current.ui.show<leagueRaceTableBoard>();
                    }
                    break;
                case 1:
                    CMM.current.ui.show<ConfirmSingleBoard>("Prefabs/UI/DynamicReading/", "联赛正在结算");
                    break;
                case 2:
                    CMM.current.ui.show<ConfirmSingleBoard>("Prefabs/UI/DynamicReading/", "联赛将在05：00开启！");
                    break;
                default:
                    CMM.current.ui.show<LeagueSignUpBoard>();
                    break;
            }
        }
        else if (this.taskDaily_.taskDailyTabs.gotoType == 17)
        {
            CMM.current.ui.showScale<GengYiShi>(); 
        }
        else if (this.taskDaily_.taskDailyTabs.gotoType == 19)
        {
            // Runs as a coroutine because startGame waits before building the match.
            StartCoroutine(this.startGame());
        }
        else if (taskDaily_.taskDailyTabs.gotoType == 18)
        {
            // Opens the career board and then calls resetLastShowBoard on the game manager.
            CMM.current.ui.show<CareerMatchBoard>();
            GM.current.resetLastShowBoard();
        }
    }

    /// <summary>
    /// Shows the loading board, waits 0.7 seconds, builds two NPC teams from fixed entity ids into
    /// teamDataA and teamDataB, marks the match as a guide training game, and loads the CoreGame
    /// scene.
    /// </summary>
    protected IEnumerator startGame()
    {   
        CMM.current.ui.show<LoadingBoard>();
        yield return new WaitForSeconds(0.7f);
        NPCTeamTrain NPC2 = CCEntityFactory.create<NPCTeamTrain>(8003);
        TeamData teamData2 = new TeamData();
        teamData2.name = "南美明星";
        teamData2.badgeId = 159;
        teamData2.jerseyId = NPC2.jerseyId;
        teamData2.borderId = 1;
        // Team A's points come from its lineup's coach, whereas team B gets a fixed 100.
        int coatCoachPoints = CCEntityFactory.create<Coach>(NPC2.coachId).points;
        teamData2.points = coatCoachPoints;
        teamData2.lineup = NPC2;
        teamData2.totalAbility = teamData2.lineup.getTotalAbillity();
        GM.current.playerClub.teamDataA = teamData2;

        CoreGameManager.currentMatchType = MatchType.Guide;

        NPCTeamTrain NPC1 = CCEntityFactory.create<NPCTeamTrain>(8004);

        TeamData teamData1 = new TeamData();
        teamData1.name = "欧洲明星";
        teamData1.badgeId = 160;
        teamData1.jerseyId = NPC1.jerseyId;
        // If both teams' jerseys share a colour type, team B switches to its backup jersey so the
        // two sides can be told apart.
        if (teamData2.jersey.colorType == teamData1.jersey.colorType)
        {
            teamData1.jerseyId = teamData1.jersey.backupId;
        }
        teamData1.borderId = 1;
        teamData1.points = 100;
        teamData1.lineup = NPC1;
        teamData1.totalAbility = teamData1.lineup.getTotalAbillity();
        GM.current.playerClub.teamDataB = teamData1;

        GM.current.playerClub.isTrainGame = true;

        // LoadingBusy is set just before the scene load request.
        GM.current.playerClub.LoadingBusy = true;
        CMM.current.LoadSceneLevel(CMSceneLevel.CoreGame);
    }
}
