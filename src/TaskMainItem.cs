/*
 * Renders one main-task row and handles its two buttons. loadData fills the title, progress,
 * button visibility and up to two reward icons from an AsyncTaskMain, and keeps that task in
 * taskMain_ for the click handlers. The claim button runs a coroutine that sends a reward request,
 * applies the result and opens a TaskMainItemConfirm board. The go-to button branches on gotoType
 * to open another board, start a training match or submit a group task. The flags isClicked,
 * b_goToIsClick and isExe block repeated presses, and needToRefresh makes Update ask the parent
 * TaskBoard to reload half a second after the group task succeeds.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using GFDataCenter;
public class TaskMainItem : CCMaskBehaviour
{
    /// <summary>
    /// These references are assigned on the prefab. Awake and loadData use every one of them except
    /// taskNewImage_ with no null check, so each must be set.
    /// </summary>
    [SerializeField]
    protected Image itemAvatar_;
    [SerializeField]
    protected Button successButton_;
    [SerializeField]
    protected Text titleText_;
    [SerializeField]
    protected Text taskMainDescriptionText_;
    [SerializeField]
    protected Text progressText_;
    [SerializeField]
    protected Button goToButton_;
    /// <summary>
    /// Slot 1 shows groupItems[0] and slot 2 shows groupItems[1]. A third or later reward item is
    /// never displayed.
    /// </summary>
    [SerializeField]
    protected Text rewardGroupText1_;
    [SerializeField]
    protected Image rewardGroupImage1_;
    [SerializeField]
    protected Text rewardGroupText2_;
    [SerializeField]
    protected Image rewardGroupImage2_;
    /// <summary>
    /// Quality frames are hidden at the start of loadData and shown again only by reward branches
    /// that have a quality to draw.
    /// </summary>
    [SerializeField]
    protected Image bgBorder1_;
    [SerializeField]
    protected Image bgBorder2_;
    /// <summary>
    /// Receives a quality sprite from slot 1, and several slot 2 branches assign it again, so the
    /// last branch that runs decides what it shows.
    /// </summary>
    [SerializeField]
    protected Image itemObject_;
    /// <summary>
    /// Debris overlays start hidden in loadData and are shown only for the debris reward types.
    /// </summary>
    [SerializeField]
    protected Image debirsRewardGroupAvatar1_;
    [SerializeField]
    protected Image debirsRewardGroupAvatar2_;

    /// <summary>
    /// Optional: this is the only field checked for null before use.
    /// </summary>
    [SerializeField]
    protected Image taskNewImage_;     //新功能开启的提示

    /// <summary>
    /// Effect object that loadData hides first and then shows only for a fixed set of task ids.
    /// </summary>
    [SerializeField]
    protected GameObject fx_;

    /// <summary>
    /// Set by loadData and read by both button handlers. OnTaskMainItemClick returns early when it
    /// is null, but goToClick reads it directly, so loadData must run before the go-to button is
    /// pressed.
    /// </summary>
    protected AsyncTaskMain taskMain_;

    /// <summary>
    /// Set by SubmitQQgroupTask after success. While it is true, Update adds frame time to
    /// elapsedTime_ until the refresh fires.
    /// </summary>
    public bool needToRefresh=false;
    public float elapsedTime_ = 0f;

    /// <summary>
    /// Guards the reward claim. It is set just before the request and cleared on a server error or
    /// after the confirm board has loaded.
    /// </summary>
    private bool isClicked = false;
    /// <summary>
    /// Set and cleared inside a single goToClick call, so it only blocks a nested call made during
    /// that same call.
    /// </summary>
    private bool b_goToIsClick = false;
    
    /// <summary>
    /// Listeners are added once per instance, so loadData can be called again for new tasks without
    /// stacking handlers.
    /// </summary>
    void Awake()
    {
        goToButton_.onClick.AddListener(goToClick);
        successButton_.onClick.AddListener(click);
    }

    /// <summary>
    /// Hides the effect, the debris overlays and the frames first, so a row loaded again for
    /// another task does not keep the previous task's visuals.
    /// </summary>
    public void loadData(AsyncTaskMain taskMain)
    {
        fx_.gameObject.SetActive(false);
        debirsRewardGroupAvatar1_.gameObject.SetActive(false);
        debirsRewardGroupAvatar2_.gameObject.SetActive(false);
        bgBorder1_.gameObject.SetActive(false);
        bgBorder2_.gameObject.SetActive(false);

        taskMain_ = taskMain;
        titleText_.text = taskMain.taskMainTabs.taskCaption;
        taskMainDescriptionText_.text = taskMain.taskMainTabs.explain;

        // For reachType 6, 7, 8, 15 or 22 the progress count is not used. A target (rateAdvance)
        // of 10 shows "0 / 10". Other types format the real progress, so 3 out of 10 shows "3 /
        // 10". Both patterns pass through l.localize before formatting.
        if (taskMain.taskMainTabs.reachType == 6 || taskMain.taskMainTabs.reachType == 7 || taskMain.taskMainTabs.reachType == 8 || taskMain.taskMainTabs.reachType == 15||taskMain.taskMainTabs.reachType==22)
        {
            progressText_.text = string.Format(l.localize("0 / {0}"), taskMain.taskMainTabs.rateAdvance);
        }
        else
        {
            progressText_.text = string.Format(l.localize("{0} / {1}"), taskMain.progress, taskMain.taskMainTabs.rateAdvance);
        }

        // A completed task swaps the progress text and go-to button for the claim button, and an
        // unfinished task shows the reverse.
        if (taskMain.state == TaskMainState.Completed)
        {
            progressText_.gameObject.SetActive(false);
            goToButton_.gameObject.SetActive(false);
            successButton_.gameObject.SetActive(true);
        }
        else
        {
            successButton_.gameObject.SetActive(false);
            progressText_.gameObject.SetActive(true);
            goToButton_.gameObject.SetActive(true);
        }

        if(taskMain.taskMainTabs.isNew)
        {
            if(taskNewImage_!=null)
                taskNewImage_.gameObject.SetActive(true);
        }else
        {
            if(taskNewImage_ != null)
                taskNewImage_.gameObject.SetActive(false);
        }


        // reachType 5 overrides the layout above. When completed, it only hides the go-to button
        // again. Otherwise it shows the claim button tinted black beside the progress, and
        // pressing it ends with a message in OnTaskMainItemClick instead of a claim.
        if (taskMain.taskMainTabs.reachType == 5 && taskMain.state == TaskMainState.Completed)
        {
            goToButton_.gameObject.SetActive(false);
        }
        else if (taskMain.taskMainTabs.reachType == 5)   //俱乐部等级
        {
            successButton_.gameObject.SetActive(true);
            successButton_.GetComponent<Image>().color = Color.black;
            progressText_.gameObject.SetActive(true);
            goToButton_.gameObject.SetActive(false);
        }

        // Loaded on every call. Its only use is to map a CardSoulStone reward id to a card's resId
        // for the icon.
        Card[] allCard = CCEntityFactory.createBySource<Card>();
        int allCardIndex = 0;
        // Index 0 is read with no length check, so the reward group must contain at least one
        // item. The type chosen here decides where the icon and frame sprites come from.
        ClassType type =taskMain.taskMainTabs.itemGroup.groupItems[0].type;
        // Currency-like types use a sprite keyed by type alone and show no quality frame.
        if (type == ClassType.ClubExp || type == ClassType.Money || type == ClassType.Diamond || type == ClassType.TacticsMoney || type == ClassType.Energy || type == ClassType.PopularityNumbers || type == ClassType.LeagueCount || type == ClassType.Cup
|| type == ClassType.SocietyCount || type==ClassType.ExpeditionMoney || type == ClassType.GoldenAwardsCount)
        {
            rewardGroupImage1_.sprite = CMM.current.ui.createSprite(type);
            itemAvatar_.sprite = CMM.current.ui.createSprite(type);
            bgBorder1_.gameObject.SetActive(false);
        }
        else if (type == ClassType.CardSoulStone)
        {
            // The reward id is matched against card ids, and the matching card's resId selects the
            // icon. For example, reward id 12 matching a card with resId 305 gives
            // createSprite(CardSoulStone, 305). The Item's qualityId selects the frame.
            Item item = CCEntityFactory.create(taskMain.taskMainTabs.itemGroup.groupItems[0].type, taskMain.taskMainTabs.itemGroup.groupItems[0].id) as Item;
            allCardIndex = allCard.FirstOrDefault(a => a.id == taskMain.taskMainTabs.itemGroup.groupItems[0].id).resId;
            rewardGroupImage1_.sprite = CMM.current.ui.createSprite(type, allCardIndex);
            itemAvatar_.sprite = CMM.current.ui.createSprite(type, allCardIndex);

            bgBorder1_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
            itemObject_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
            bgBorder1_.gameObject.SetActive(true);
        }
        else if (type == ClassType.ConsumeItem|| type == ClassType.FetterLevelUpDebris)
        {
            // The icon comes from the item's resId and the frame from its qualityId. No debris
            // overlay is shown.
            Item item = CCEntityFactory.create(taskMain.taskMainTabs.itemGroup.groupItems[0].type, taskMain.taskMainTabs.itemGroup.groupItems[0].id) as Item;
            rewardGroupImage1_.sprite = CMM.current.ui.createSprite(type, item.resId);
            itemAvatar_.sprite = CMM.current.ui.createSprite(type, item.resId);
            bgBorder1_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
            itemObject_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
            bgBorder1_.gameObject.SetActive(true);
        }
        else if (type == ClassType.ArmorDebris || type == ClassType.DesignScrollDebris || type == ClassType.ConsumeItemDebris)
        {
            // Same as the branch above, plus the debris overlay coloured by the same qualityId.
            Item item = CCEntityFactory.create(taskMain.taskMainTabs.itemGroup.groupItems[0].type, taskMain.taskMainTabs.itemGroup.groupItems[0].id) as Item;
            rewardGroupImage1_.sprite = CMM.current.ui.createSprite(type, item.resId);
            itemAvatar_.sprite = CMM.current.ui.createSprite(type, item.resId);
            bgBorder1_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
            itemObject_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
            debirsRewardGroupAvatar1_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, item.qualityId);
            debirsRewardGroupAvatar1_.gameObject.SetActive(true);
            bgBorder1_.gameObject.SetActive(true);
        }
        else if (type == ClassType.Card)
        {
            // For cards, the frame colour comes from the club's FIFA ability value for the card,
            // not from an item quality.
            var card = CCEntityFactory.create<Card>(taskMain.taskMainTabs.itemGroup.groupItems[0].id);
            itemAvatar_.sprite = CMM.current.ui.createSprite<Card>(card.resId);
            rewardGroupImage1_.sprite = CMM.current.ui.createSprite<Card>(card.resId);
            var fifaAbility = GM.current.playerClub.getCardFIFAAbility(card, true);
            bgBorder1_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, fifaAbility);   
            bgBorder1_.gameObject.SetActive(true);
        }
        else
        {
            // Fallback: the icon is requested by type and reward id directly, not by a resolved
            // resId.
            Item item = CCEntityFactory.create(taskMain.taskMainTabs.itemGroup.groupItems[0].type, taskMain.taskMainTabs.itemGroup.groupItems[0].id) as Item;
            itemObject_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
            bgBorder1_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
            rewardGroupImage1_.sprite = CMM.current.ui.createSprite(taskMain.taskMainTabs.itemGroup.groupItems[0].type, taskMain.taskMainTabs.itemGroup.groupItems[0].id);
            itemAvatar_.sprite = CMM.current.ui.createSprite(taskMain.taskMainTabs.itemGroup.groupItems[0].type, taskMain.taskMainTabs.itemGroup.groupItems[0].id);
            bgBorder1_.gameObject.SetActive(true);
        }
        // Quantity label, so a number of 50 shows "X 50".
        rewardGroupText1_.text = "X " + taskMain.taskMainTabs.itemGroup.groupItems[0].number;                  
        // The second slot is shown only when the group holds two or more items. Otherwise its text
        // and image are hidden.
        if (taskMain.taskMainTabs.itemGroup.groupItems.Length >= 2)
        {
            rewardGroupText2_.gameObject.SetActive(true);
            rewardGroupImage2_.gameObject.SetActive(true);
            // This mirrors slot 1 but sets only rewardGroupImage2_, so itemAvatar_ keeps slot 1's
            // icon. Card and FetterLevelUpDebris have no branch of their own here and fall through
            // to the final else.
            ClassType type2 = taskMain.taskMainTabs.itemGroup.groupItems[1].type;
            if (type2 == ClassType.ClubExp || type2 == ClassType.Money || type2 == ClassType.Diamond || type2 == ClassType.TacticsMoney ||type2==ClassType.Energy||type2==ClassType.PopularityNumbers||type2==ClassType.LeagueCount||type2==ClassType.Cup
|| type2 == ClassType.SocietyCount || type2 == ClassType.ExpeditionMoney || type2== ClassType.GoldenAwardsCount)
            {
                rewardGroupImage2_.sprite = CMM.current.ui.createSprite(type2);
                bgBorder2_.gameObject.SetActive(false);
            }
            else if (type2 == ClassType.CardSoulStone)
            {
                Item item = CCEntityFactory.create(type2,taskMain.taskMainTabs.itemGroup.groupItems[1].id) as Item;
                for (int i = 0, l = allCard.Length; i < l; i += 1) {
                    allCardIndex = allCard.FirstOrDefault(a => a.id == taskMain.taskMainTabs.itemGroup.groupItems[1].id).resId;
                }
                rewardGroupImage2_.sprite = CMM.current.ui.createSprite(type2, allCardIndex);
                bgBorder2_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
                itemObject_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
                debirsRewardGroupAvatar2_.gameObject.SetActive(false);
                bgBorder2_.gameObject.SetActive(true);
            }
            else if (type2 == ClassType.ConsumeItem)
            {
                Item item = CCEntityFactory.create(type2, taskMain.taskMainTabs.itemGroup.groupItems[1].id) as Item;
                rewardGroupImage2_.sprite = CMM.current.ui.createSprite(type2, item.resId);
                bgBorder2_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
                itemObject_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.resId);
                bgBorder2_.gameObject.SetActive(true);
            }
            else if (type2 == ClassType.ArmorDebris || type2 == ClassType.DesignScrollDebris || type2 == ClassType.ConsumeItemDebris)
            {
                Item item = CCEntityFactory.create(type2, taskMain.taskMainTabs.itemGroup.groupItems[1].id) as Item;
                rewardGroupImage2_.sprite = CMM.current.ui.createSprite(type2, item.resId);
                bgBorder2_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
                itemObject_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
                debirsRewardGroupAvatar2_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, item.qualityId);
                debirsRewardGroupAvatar2_.gameObject.SetActive(true);
                bgBorder2_.gameObject.SetActive(true);
            }
            else
            {
                Item item = CCEntityFactory.create(type2, taskMain.taskMainTabs.itemGroup.groupItems[1].id) as Item;
                bgBorder2_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
                rewardGroupImage2_.sprite = CMM.current.ui.createSprite(type2, taskMain.taskMainTabs.itemGroup.groupItems[1].id);
                bgBorder2_.gameObject.SetActive(true);
            }
            rewardGroupText2_.text = "X " + taskMain.taskMainTabs.itemGroup.groupItems[1].number;
        }
        else
        {
            rewardGroupText2_.gameObject.SetActive(false);
            rewardGroupImage2_.gameObject.SetActive(false);
        }
        // The effect is turned on only for task ids 2, 3, 249 and 219. For every other id it stays
        // hidden from the reset at the top.
        if (taskMain.taskMainTabs.id == 2 || taskMain.taskMainTabs.id == 3 || taskMain.taskMainTabs.id == 249 || taskMain.taskMainTabs.id == 219)
        {
            fx_.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Plays the sound on every press. All gating happens inside the coroutine.
    /// </summary>
    protected void click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(OnTaskMainItemClick());
    }
    /// <summary>
    /// Claims the reward in order: check the reach condition, lock, send the request, apply it to
    /// memory, open the confirm board, then unlock.
    /// </summary>
    protected IEnumerator OnTaskMainItemClick()
    {
        if (taskMain_ == null)
        {
            yield break;
        }
        // A reachType 5 task that is not completed shows a 1.5 second message and stops. This
        // check runs before isClicked is set, so every such press shows the message again.
        if (taskMain_.taskMainTabs.reachType == 5)
        {
            if(taskMain_.state != TaskMainState.Completed)
            {
                CMM.current.ui.showSingletonMessage(l.localize("等级未到"), 1.5f);
                yield break;
            }
        }

        if (isClicked)
        {
            yield break;
        }

        isClicked = true;
        // sync runs as a nested coroutine, so the following lines wait for the server reply.
        GetTaskMainRewardGroupWrapper rewardRequest = new GetTaskMainRewardGroupWrapper();
        rewardRequest.taskId = taskMain_.taskId;
        
        yield return StartCoroutine(rewardRequest.sync());

        // Releasing the lock without applying anything lets the player press again to retry.
        if( rewardRequest.hasServerError)
        {
            isClicked = false;
            yield break;
        }
        
        // The server result is applied locally before the confirm board reads taskMain_.
        rewardRequest.syncToMemory();
        
        // The lock is released only after the board's own loadData coroutine finishes and the
        // frame ends, so presses during that time are ignored.
        TaskMainItemConfirm tmic  = CMM.current.ui.show<TaskMainItemConfirm>();
        yield return StartCoroutine(tmic.loadData(taskMain_ ));

        yield return new WaitForEndOfFrame();
        isClicked = false;
    }

    /// <summary>
    /// Handles the go-to button by opening the destination for the task's gotoType. A gotoType with
    /// no branch here only plays the click sound.
    /// </summary>
    protected void goToClick()
    {
        if (b_goToIsClick)
        {
            return;
        }

        // When guide 574 is still needed and 575 is not, updateToServer runs alongside the
        // navigation below.
        if (GM.current.playerClub.needGuide(574) && !GM.current.playerClub.needGuide(575))
        {
            StartCoroutine(updateToServer());
        }
        // Set before the branches and cleared at the end. Coroutines started here keep running
        // after it is cleared.
        b_goToIsClick = true;
        CMM.current.playSoundEffect("Audio/hitButton");
        if (taskMain_.taskMainTabs.gotoType == 8)
        {
            CMM.current.ui.showScale<CardBagBoard>();
        }
        else if (taskMain_.taskMainTabs.gotoType == 3)
        {
            CMM.current.ui.showScale<YoungCupMatchBoard>();
            GM.current.resetLastShowBoard();
            GM.current.playerClub.flagOfTask = 1;
            GM.current.playerClub.flagOfTaskGoto = 1;
            GM.current.lastShowBoard = "TaskBoard";
        }
        else if (taskMain_.taskMainTabs.gotoType == 9)    //传球训练游戏入口
        {
            // The three training entries differ only in the game type passed to startGame and the
            // label sent by SendGuideTaskId. The label is sent only while getResetState returns
            // false.
            StartCoroutine(startGame(TaskMainGotoType.PassTraining));
            if (!GM.current.playerClub.getResetState())
            {
                GM.current.SendGuideTaskId("主线任务传球训练赛进入");
            }
        }
        else if (taskMain_.taskMainTabs.gotoType == 13)    //下底传中游戏入口
        {
            StartCoroutine(startGame(TaskMainGotoType.DownPassCenterTraining));
            if (!GM.current.playerClub.getResetState())
            {
                GM.current.SendGuideTaskId("主线任务下底传中训练赛进入");
            }
        }
        else if (taskMain_.taskMainTabs.gotoType == 14)    //长传身后
        {
            StartCoroutine(startGame(TaskMainGotoType.LongPassBallTraining));
            if (!GM.current.playerClub.getResetState())
            {
                GM.current.SendGuideTaskId("主线任务长传身后训练赛进入");
            }
        }
        else if (taskMain_.taskMainTabs.gotoType == 11)
        {
            // Types 11 and 12 run identical code. They mark the league as reached from a task and
            // close the parent TaskBoard, which must exist above this row, before showing the next
            // board.
            GM.current.playerClub.taskLeagueMatch = true;
            this.GetComponentInParent<TaskBoard>().transform.CCClose(true);
            // 0 opens the notice board, or the race table while guide 5144 is still needed. 1 and
            // 2 show a fixed message in ConfirmSingleBoard. Any other value opens the sign-up
            // board.
            switch (GM.current.playerClub.isLeagueSign)
            {
                case 0:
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
        else if (taskMain_.taskMainTabs.gotoType == 12)
        {
            GM.current.playerClub.taskLeagueMatch = true;
            this.GetComponentInParent<TaskBoard>().transform.CCClose(true);
            switch (GM.current.playerClub.isLeagueSign)
            {
                case 0:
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
        else if (taskMain_.taskMainTabs.gotoType == 15)
        {
            CMM.current.ui.showScale<ArenaMatchBBoard>();
        }
        else if (taskMain_.taskMainTabs.gotoType == 16)
        {
            CMM.current.ui.showScale<CardBagBoard>().loadData();
        }
        else if (taskMain_.taskMainTabs.gotoType == 19)
        {
            CMM.current.ui.showScale<IdentityBindingBoard>();
        }
        else if (taskMain_.taskMainTabs.gotoType == 1) //跳转主线关卡
        {
            // The career board opens and jumps to the CareerSmall given by gotoId even when that
            // stage is not open yet. In that case a warning message and sound are added on top.
            CareerMatchBoard board = CMM.current.ui.show<CareerMatchBoard>();

            var smallCareer = CCEntityFactory.create<CareerSmall>(taskMain_.taskMainTabs.gotoId);
            board.jumpTo(smallCareer);
            
            GM.current.resetLastShowBoard();
            if (!GM.current.playerClub.isCareerOpen(taskMain_.taskMainTabs.gotoId)) 
            {
                CMM.current.ui.showSingletonMessage(l.localize("关卡尚未开启!"), 1.5f);
                CMM.current.playSoundEffect("Audio/waringEffect");
            }
        }else if(taskMain_.taskMainTabs.gotoType==2)//跳转精英赛关卡
        {
            // Elite stages need the current open career big id above 1 and club level 11 or more.
            // For example, level 10 with big id 3 gets only the not-open message.
            if (GM.current.playerClub.getCurrentOpenCareerBigId()>1 && GM.current.playerClub.level >= 11)
            {
                EliteCarrerMatchBoard board = CMM.current.ui.show<EliteCarrerMatchBoard>();

                var smallCareer = CCEntityFactory.create<CareerSmall>(taskMain_.taskMainTabs.gotoId);
                board.jumpTo(smallCareer);
                
                GM.current.resetLastShowBoard();
                if (!GM.current.playerClub.isEliteCareerOpen(taskMain_.taskMainTabs.gotoId))
                {
                    CMM.current.ui.showSingletonMessage(l.localize("关卡尚未开启!"), 1.5f);
                    CMM.current.playSoundEffect("Audio/waringEffect");
                }
            }
            else
            {
                CMM.current.ui.showSingletonMessage(l.localize("精英赛尚未开启!"), 1.5f);
            }
        }
        else if(taskMain_.taskMainTabs.gotoType==10)
        {
            // Level 3 or above opens the career board, and anything lower opens the young cup
            // board. Either way the return target is set to TaskBoard afterwards.
            if (GM.current.playerClub.level >= 3)
            {
                CMM.current.ui.show<CareerMatchBoard>();
                GM.current.resetLastShowBoard();
            }
            else
            {
                CMM.current.ui.show<YoungCupMatchBoard>();
                GM.current.resetLastShowBoard();
            }
            GM.current.lastShowBoard = "TaskBoard";
            GM.current.playerClub.flagOfTaskGoto = 1;
        }
        else if (taskMain_.taskMainTabs.gotoType == 17)
        {
            // Guild and qualifying navigation are handled by the parent TaskBoard.
            this.GetComponentInParent<TaskBoard>().GotoGuild(GuildGoto.GuildInfo);
        }
        else if(taskMain_.taskMainTabs.gotoType == 18)
        {
            this.GetComponentInParent<TaskBoard>().GotoQualitying();
        }
        else if (taskMain_.taskMainTabs.gotoType == 20)
        {
            // The parent task board is closed before the club info board is shown.
            this.GetComponentInParent<TaskBoard>().transform.CCClose(true);   //将俱乐部任务面板关掉
            CMM.current.ui.showScale<ClubInfoBoard>();
        }
        else if (taskMain_.taskMainTabs.gotoType == 21)//阵容界面
        {
           var board=CMM.current.ui.showScale<LineupBoard>();
           // Loads the club's current lineups and cards with no match type attached.
           board.loadData(GM.current.playerClub.lineup, GM.current.playerClub.lineupGuest, GM.current.playerClub.cards, LineupMatchType.None, MatchType.None);
        }
        else if(taskMain_.taskMainTabs.gotoType == 22)//加QQ群的任务
        {
            // The group submission spans a server round trip, so it runs as a coroutine with its
            // own guard.
            StartCoroutine(SubmitQQgroupTask());
        }
		else if( taskMain_.taskMainTabs.gotoType == 30 )
		{
			CMM.current.ui.show<CareerMatchBoard>();
			GM.current.resetLastShowBoard();
		}
        b_goToIsClick = false;
    }

    /// <summary>
    /// Blocks a second submission while a request is in flight. It is cleared on a server error and
    /// after success.
    /// </summary>
    private bool isExe = false;
    /// <summary>
    /// Sends the group task request and applies the result. It then flags the list for refresh and
    /// opens the group through the SDK when a group value is configured.
    /// </summary>
    protected IEnumerator SubmitQQgroupTask()
    {
        if (isExe)
        {
            yield break;
        }
        isExe = true;

        AddQQgroupTaskWrapper rewardRequest = new AddQQgroupTaskWrapper();

        yield return StartCoroutine(rewardRequest.sync());

        if (rewardRequest.hasServerError)
        {
            isExe = false;
            yield break;
        }

        rewardRequest.syncToMemory();

        isExe = false;
        // Update picks this up and reloads the task list after more than 0.5 seconds.
        needToRefresh = true;

        if (GM.current.configData.officialQQ != null)
        {
            CCSDKManager.current.addQQGroup(GM.current.configData.officialQQ);
        }
        rewardRequest = null;
    }

    /// <summary>
    /// Records TaskBoard as the return target and shows the loading board. After a 0.7 second wait
    /// it builds two NPC teams for the chosen training type and loads the CoreGame scene.
    /// </summary>
    protected IEnumerator startGame(TaskMainGotoType gotoType)
    {
        GM.current.resetLastShowBoard();
        GM.current.lastShowBoard = "TaskBoard";
        GM.current.playerClub.flagOfTaskGoto = 1;

        CMM.current.ui.show<LoadingBoard>();
        yield return new WaitForSeconds(0.7f);

        // These defaults serve PassTraining. The other two types replace both team ids and
        // score_1, while score_2 is always 100. For example, LongPassBallTraining uses teams 8007
        // and 8008 with 6 and 100 points.
        int teamId_1 = 8003;
        int teamId_2 = 8004;
        int score_1 = 30;
        int score_2 = 100;
        if (gotoType == TaskMainGotoType.PassTraining)
        {
            // Besides the team values, each type sets its own flag on playerClub.
            GM.current.playerClub.isTrainGame = true;    //可以完成任务标志
        }
        else if (gotoType == TaskMainGotoType.DownPassCenterTraining)
        {
            score_1 = 20;
            teamId_1 = 8005;
            teamId_2 = 8006;
            GM.current.playerClub.isDownPassCenterGame = true;
        }
        else if (gotoType == TaskMainGotoType.LongPassBallTraining)
        {
            score_1 = 6;
            teamId_1 = 8007;
            teamId_2 = 8008;
            GM.current.playerClub.isLongPassBallGame = true;
        }

        NPCTeamTrain npc = CCEntityFactory.create<NPCTeamTrain>(teamId_1);
        TeamData team_1 = new TeamData();
        team_1.name = "南美明星";
        team_1.badgeId = 159;
        team_1.jerseyId = npc.jerseyId;
        team_1.borderId = 1;
        team_1.points = score_1;
        team_1.lineup = npc;
        // The total ability is read from the lineup only after lineup has been assigned.
        team_1.totalAbility = team_1.lineup.getTotalAbillity();
        GM.current.playerClub.teamDataA = team_1;

        // Both teams are played as a Guide-type match.
        CoreGameManager.currentMatchType = MatchType.Guide;


        npc = CCEntityFactory.create<NPCTeamTrain>(teamId_2);
        TeamData team_2 = new TeamData();
        team_2.name = "欧洲明星";
        team_2.badgeId = 160;
        team_2.jerseyId = npc.jerseyId;
        // If both teams' jerseys share a colorType, team B switches to its backup jersey id.
        if (team_1.jersey.colorType == team_2.jersey.colorType)
            team_2.jerseyId = team_2.jersey.backupId;
        team_2.borderId = 1;
        team_2.points = score_2;
        team_2.lineup = npc;
        team_2.totalAbility = team_2.lineup.getTotalAbillity();
        GM.current.playerClub.teamDataB = team_2;

        // LoadingBusy is set before the scene load starts.
        GM.current.playerClub.LoadingBusy = true;
        CMM.current.LoadSceneLevel(CMSceneLevel.CoreGame);
    }

    /// <summary>
    /// Resets guide 576 locally before sending the guide id list to the server. On a server error
    /// it stops without syncToMemory, and the local reset stays in place.
    /// </summary>
    private IEnumerator updateToServer()
    {
        GuideNotForceWrapper request = new GuideNotForceWrapper();
        request.guideIds = "572,573,574,575,576";
        GM.current.playerClub.resetGuide(576);
        yield return StartCoroutine(request.sync());

        if (request.hasServerError)
        {
            yield break;
        }
        request.syncToMemory();
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Does nothing when the row has no TaskBoard parent.
    /// </summary>
    public void RefreshList()
    {
        var board = GetComponentInParent<TaskBoard>();
        if (board != null)
            board.getTaskMainData(true);
    }

    /// <summary>
    /// Counts frame time only while a refresh is pending and fires once elapsedTime_ passes 0.5
    /// seconds. At about 0.016 seconds per frame that takes roughly 32 frames, after which the
    /// timer and flag are reset.
    /// </summary>
    void Update()
    {
        if (needToRefresh)
        {
            elapsedTime_ += Time.deltaTime;
            if (elapsedTime_ > 0.5f)
            {
                needToRefresh = false;
                elapsedTime_ = 0f;
                RefreshList();
            }
        }
    }
}
