/*
 * Builds the end-of-match screen for a league game and plays it in as a short animated sequence.
 * loadData stores the opponent and the previous league chip count, then starts
 * loadDataByAniamtion. That coroutine fills both club panels, goal markers and scores, and marks a
 * lineup card that can gain a star or has unworn armor. It then shows the chip change and animates
 * the club experience bar, and waits for loadOutputData to list card experience and rewards before
 * revealing the confirm button and calling switchBoard. The flags isLoadOutputData_,
 * isLoadAnalysisData_, isCardExpsContentShow and isSwitchBoardBusy make each list load at most
 * once and keep view toggles from overlapping; confirmOK hands the post-match
 * ExitLeagueMatchWrapper to syncToMemory, clears the delivery and loads the Community scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using DG.Tweening;
using System;

/// <summary>
/// 联赛战斗获得
/// 2015年12月12日12:09:20
/// </summary>
public class LeagueGameResultBoard : MonoBehaviour
{
    [SerializeField]
    protected Transform clubBorderTransA_ = null;
    [SerializeField]
    protected GameObject clubBorderA_ = null;
    [SerializeField]
    protected Text clubNameOur_ = null;
    [SerializeField]
    protected Image scoreOur_ = null;
    [SerializeField]
    protected Transform clubBorderTransB_ = null;
    [SerializeField]
    protected GameObject clubBorderB_ = null;
    [SerializeField]
    protected Text clubNameVS_ = null;
    [SerializeField]
    protected Image scoreVS_ = null;
    [SerializeField]
    protected Text clubLV_ = null;
    [SerializeField]
    protected CCLoadingBar clubExps_ = null;

    /// <summary>
    /// Shows the league chip total followed by the signed change against tmpLeagueNumbers_.
    /// </summary>
    [SerializeField]
    protected Text leagueNumbers_ = null;
    [SerializeField]
    protected RectTransform cardExpsRealContent_ = null;
    [SerializeField]
    protected RectTransform outputs_ = null;

    [SerializeField]
    protected RectTransform analysisRealContent_ = null;

    [SerializeField]
    protected Text analysisButtonText_ = null;
    [SerializeField]
    protected Button analysisButton_ = null;

    [SerializeField]
    protected RectTransform confirmButton_ = null;
    /// <summary>
    /// Opponent set by loadData; its border, badge and name fill the B side of the board.
    /// </summary>
    protected ArenaClub arenaClub_ = null;

    /// <summary>
    /// League chip count from before the match, used only to compute the "+n" or "-n" shown after
    /// the new total.
    /// </summary>
    private int tmpLeagueNumbers_ = 0;

    /// <summary>
    /// Every star image is hidden during loading, and nothing in this class shows one again.
    /// </summary>
    [SerializeField]
    protected Image[] stars_ = null;
    [SerializeField]
    protected GameObject[] starsParticleSystem_ = null;
    /// <summary>
    /// Result word effects by index: 0 is shown for a win, 1 for a loss and 2 for a draw.
    /// </summary>
    [SerializeField]
    protected GameObject[] resultImageWordFx_ = null;
    [SerializeField]
    protected GameObject GuideFX_ = null;

    [SerializeField]
    protected Text teamNameOur_ = null;
    [SerializeField]
    protected Text teamNameVS_ = null;
    [SerializeField]
    protected Text clubNameA_ = null;
    [SerializeField]
    protected Text clubNameB_ = null;
    [SerializeField]
    protected Text closerTime_ = null;
    /// <summary>
    /// Parent for the goal-time markers; marker x positions are computed in this transform's local
    /// space.
    /// </summary>
    [SerializeField]
    protected Transform line = null;
    //布局商，星球，装备关键词
    [SerializeField]
    protected Button starUpBtn_ = null;
    [SerializeField]
    protected GameObject starUpFx_ = null;
    [SerializeField]
    protected Button tiShengBtn_ = null;
    [SerializeField]
    protected GameObject tiShengFx_ = null;
    [SerializeField]
    protected Button shengJieBtn_ = null;
    [SerializeField]
    protected GameObject shengJieFx_ = null;


    /// <summary>
    /// Index into the sorted lineup array built in loadDataByAniamtion of the first card with
    /// enough soul stones to gain a star; stays -99 when there is none.
    /// </summary>
    private int StarPromoteCard = -99;
    /// <summary>
    /// Index into the same sorted lineup array of the first card with armor it is not wearing; -99
    /// when there is none.
    /// </summary>
    private int clothWearCard_ = -99;
    private bool isStarStone_ = false;
    private bool isClothWear_ = false;
    /// <summary>
    /// Goals copied from the wrapper so confirmOK can tell a non-win (ourGoal_ &lt;= npcGoal_)
    /// without reading the delivery again.
    /// </summary>
    private int ourGoal_ = -99;
    private int npcGoal_ = -99;
    /// <summary>
    /// Starts true, so the first switchBoard call, made at the end of loadDataByAniamtion, flips
    /// the board to the analysis view.
    /// </summary>
    private bool isCardExpsContentShow = true;//是否显示卡片信息界面
    private bool isLoadOutputData_ = false;
    private bool isLoadAnalysisData_ = false;
    /// <summary>
    /// Set while switchBoard runs its waits, so a second call during that time returns at once.
    /// </summary>
    private bool isSwitchBoardBusy = false;
    //微信朋友圈分享截图
    [SerializeField]
    protected Image logoImage_ = null;
    [SerializeField]
    protected Button shareButton_ = null;


    /// <summary>
    /// Wires the share and confirm buttons and hides the logo, the share button and the three
    /// promote effects; loadDataByAniamtion later shows the effects that have a candidate card.
    /// </summary>
    private void Awake()
    {
        this.shareButton_.onClick.AddListener(shareButton_click);
        this.logoImage_.gameObject.SetActive(false);
        this.shareButton_.gameObject.SetActive(false);
        this.confirmButton_.GetComponent<Button>().onClick.AddListener(confirmClick);


        this.starUpFx_.gameObject.SetActive(false);
        this.tiShengFx_.gameObject.SetActive(false);
        this.shengJieFx_.gameObject.SetActive(false);
    }

    /// <summary>
    /// Entry point: the previous chip count must be stored before the coroutine starts, because the
    /// coroutine uses it to compute the chip change.
    /// </summary>
    public void loadData(ArenaClub arenaClub, int tmpLeagueNumbers)
    {
        this.tmpLeagueNumbers_ = tmpLeagueNumbers;

        this.arenaClub_ = arenaClub;
        this.StartCoroutine(this.loadDataByAniamtion());
    }
    /// <summary>
    /// Drives the whole reveal; the confirm button stays hidden and the analysis button disabled
    /// until the output list has been loaded.
    /// </summary>
    IEnumerator loadDataByAniamtion()
    {

        this.confirmButton_.gameObject.SetActive(false);
        this.analysisButton_.interactable = false;

        GameResultItem resultItem = transform.CCFindInParents<GameResultItem>();
        // Post-match results (goals, experience, level, chips, rewarded items) are read from this
        // delivery, while GM.current.playerClub still holds the values from before the match.
        ExitLeagueMatchWrapper wrapper = GM.current.getDelivery<ExitLeagueMatchWrapper>();

        // The player's border prefab is chosen by its border id and placed under the A anchor
        // without keeping world position.
        GameObject borderPrefab = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.borderId);
        clubBorderA_ = UnityEngine.Object.Instantiate(borderPrefab);
        clubBorderA_.transform.SetParent(this.clubBorderTransA_.transform, false);
        BorderAvter temp = clubBorderA_.GetComponent<BorderAvter>();
        temp.load(GM.current.playerClub.badgeId, MatchType.None, false, true, true);
        temp.loadWorldRank(-99, -99);

        //暂时还没有经理人头衔称号，先用玩家本身的名字来当(...暂时先不改)
        this.clubNameOur_.text = GM.current.playerClub.name;
        this.teamNameOur_.text = GM.current.playerClub.name;
        this.clubNameA_.text = GM.current.playerClub.name;
        this.scoreOur_.sprite = CMM.current.ui.createSprite<GameResultScore>(wrapper.ourGoal);

        this.closerTime_.text = "90'";
        // Each goal time is mapped linearly onto a 500-unit track offset by -195: a goal at half
        // of showGameTime gives 0.5*500+110-305 = 55, time 0 gives -195 and full time gives 305.
        // Team A markers sit at y 12.5 and team B markers at y -12.5.
        foreach (float i in CoreGameManager.current.matchScoreTimeTeamA)
        {
            GameBall gameBall = CMM.current.ui.show<GameBall>(this.line);
            gameBall.transform.SetParent(this.line);
            float x = i / CoreGameManager.current.showGameTime * 500f + 110 - 305;
            Vector3 point = new Vector3(x, 12.5f, 0);
            gameBall.transform.localPosition = point;
        }
        foreach (float i in CoreGameManager.current.matchScoreTimeTeamB)
        {
            GameBall gameBall = CMM.current.ui.show<GameBall>(this.line);
            gameBall.transform.SetParent(this.line);
            float x = i / CoreGameManager.current.showGameTime * 500f + 110 - 305;
            Vector3 point = new Vector3(x, -12.5f, 0);
            gameBall.transform.localPosition = point;
        }


        //我方球员阵容 按照守门员，后卫，中场，前锋排列  阵容内的排列按FIFA排列  数据包中不显示替补上场的球队进球数据
        Card[] cards = GM.current.playerClub.getTeamALineupCards().OrderByDescending(a => a.footballerPosition1).ThenByDescending(a => a.FIFAAbility).ThenBy(a => a.abilityValue).ToArray();

        /*-------------卡牌进阶逻辑---------*/
        for (int i = 0; i < cards.Length; ++i)
        {
            // cards is the lineup sorted by footballerPosition1 descending, then FIFAAbility
            // descending, then abilityValue ascending, and the stored button indexes refer to this
            // order. Only cards below five stars are checked; the needed soul stone count comes
            // from the CardStarEvolution row matching the card's FIFA ability and current star, a
            // missing stone item counts as zero, and the first card that qualifies ends the
            // search.
            if (cards[i].star < 5)
            {
                int showFIFAAbility = GM.current.playerClub.getCardFIFAAbility(cards[i], false);
                Item wrapperItem = GM.current.playerClub.items.FirstOrDefault(a => a.type == ClassType.CardSoulStone && a.id == cards[i].id);
                int nowStarSoulStoneCount = wrapperItem != null ? wrapperItem.number : 0;
                int needSoulStoneCount = CCEntityFactory.createBySource<CardStarEvolution>().Where(a => a.FIFAAbilityLevel == showFIFAAbility).FirstOrDefault(a => a.starLevel == cards[i].star).soulStoneCount;

                if (nowStarSoulStoneCount >= needSoulStoneCount)
                {
                    this.StarPromoteCard = i;
                    this.isStarStone_ = true;
                    break;
                }
            }
        }
        // calArmor runs before isHasArmorNoWear on each card until the first card with unworn
        // armor is found; cards after that one are not recalculated here.
        for (int i = 0; i < cards.Length; i++)
        {
            //客户端刷新对应的套装属性
            cards[i].calArmor();
            if (cards[i].isHasArmorNoWear())
            {
                this.isClothWear_ = true;
                this.clothWearCard_ = i;
                break;
            }
        }
        // Without a candidate card the promote buttons are tinted black; with one, their effects
        // are switched on.
        if (!this.isClothWear_)
        {
            this.tiShengBtn_.GetComponent<UnityEngine.UI.Image>().color = UnityEngine.Color.black;
            this.shengJieBtn_.GetComponent<UnityEngine.UI.Image>().color = UnityEngine.Color.black;
        }
        else
        {
            this.tiShengFx_.gameObject.SetActive(true);
            this.shengJieFx_.gameObject.SetActive(true);
        }

        if (!this.isStarStone_)
        {
            this.starUpBtn_.GetComponent<UnityEngine.UI.Image>().color = UnityEngine.Color.black;
        }
        else
        {
            this.starUpFx_.gameObject.SetActive(true);
        }

        this.ourGoal_ = wrapper.ourGoal;
        this.npcGoal_ = wrapper.npcGoal;
        // Only a non-win (draw or loss) wires the star and promote buttons to their handlers;
        // after a win they get no listener here. On a win the reward container is emptied before
        // loadOutputData fills it.
        if (wrapper.ourGoal > wrapper.npcGoal)
        {
            this.outputs_.CCRemoveAllChildren();
            CMM.current.playSoundEffectBackup1("Audio/winGame");
            CMM.current.soundEffect.volume = 1f;
        }
        else
        {
            this.starUpBtn_.onClick.AddListener(this.clickStarPromoteCard);
            this.tiShengBtn_.onClick.AddListener(this.clickPromoteCard);
            this.shengJieBtn_.onClick.AddListener(this.clickPromoteCard);

            CMM.current.playSoundEffectBackup1("Audio/failGame");
            CMM.current.soundEffect.volume = 1f;
        }

        // The opponent border id goes through GetBorderId together with the opponent id rather
        // than being used directly as the player's is.
        GameObject borderPrefabA = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.GetBorderId(this.arenaClub_.borderId, this.arenaClub_.id));
        clubBorderB_ = UnityEngine.Object.Instantiate(borderPrefabA);
        clubBorderB_.transform.SetParent(this.clubBorderTransB_.transform, false);
        BorderAvter temp02 = clubBorderB_.GetComponent<BorderAvter>();
        temp02.load(this.arenaClub_.badgeId, MatchType.None, false, true, true);
        temp02.loadWorldRank(this.arenaClub_.id, -99);

        //对方球会名字，我们天梯对手现在目前没有经理信息，先暂时用球会名
        this.clubNameVS_.text = this.arenaClub_.clubName;

        this.scoreVS_.sprite = CMM.current.ui.createSprite<GameResultScore>(wrapper.npcGoal);

        this.clubNameB_.text = this.arenaClub_.clubName;
        this.teamNameVS_.text = this.arenaClub_.clubName;


        // All three result words are hidden first so exactly one is shown by the sign of goalGap
        // below.
        this.resultImageWordFx_[0].gameObject.SetActive(false);
        this.resultImageWordFx_[1].gameObject.SetActive(false);
        this.resultImageWordFx_[2].gameObject.SetActive(false);

        int goalGap = wrapper.ourGoal - wrapper.npcGoal;

        foreach (var i in stars_)
        {
            i.gameObject.SetActive(false);
        }

        //胜利字母fx
        if (goalGap > 0)
        {
            this.resultImageWordFx_[0].gameObject.SetActive(true);
        }
        else if (goalGap == 0)
        {
            this.resultImageWordFx_[2].gameObject.SetActive(true);
        }
        else
        {
            this.resultImageWordFx_[1].gameObject.SetActive(true);
        }

        //联赛筹码数据显示
        if (wrapper.leagueMoney >= this.tmpLeagueNumbers_)
        {
            // With 120 chips now and 100 before, the label reads "120 (+20)"; with 80 against 100
            // the else branch gives "80 (-20)". Equal counts take this branch and show "(+0)".
            this.leagueNumbers_.text = wrapper.leagueMoney + " (+" + (wrapper.leagueMoney - this.tmpLeagueNumbers_) + ")";
        }
        else
        {
            this.leagueNumbers_.text = wrapper.leagueMoney + " (-" + ((this.tmpLeagueNumbers_) - wrapper.leagueMoney) + ")";
        }

        //球会经验条
        PlayerClubData us = GM.current.playerClub;
        // The wrapper's experience and level are passed as the current values and the in-memory
        // club's as the old values. This bar animates in parallel and is not awaited.
        this.StartCoroutine(startProgressAnimation<ClubLevel>(this.clubExps_, this.clubLV_, wrapper.exp, us.exp, wrapper.level, us.level));

        // The output list is loaded at most once; the coroutine waits for it so the confirm button
        // appears only after every card and item has been added.
        if (!this.isLoadOutputData_)
        {
            yield return this.StartCoroutine(this.loadOutputData());
        }
        this.confirmButton_.gameObject.SetActive(true);
        this.confirmButton_.localScale = Vector3.zero;
        // The confirm button pops in from zero scale, and switchBoard then turns to the analysis
        // view.
        this.confirmButton_.runAction(new CCScaleTo(1f, 0.1f));
        this.StartCoroutine(switchBoard());
        this.analysisButton_.interactable = true;
    }

    /// <summary>
    /// Card version of the level bar animation; unlike the club version below, it calls
    /// cardItem.loadFX when the last level reached is above oldLevel. An early exit on a missing or
    /// maxed level skips that call.
    /// </summary>
    IEnumerator startProgressAnimation<T>(GameResultCardItem cardItem, CCLoadingBar loadingBar, Text lvText, float currentExp, float oldExp, int currentLevel, int oldLevel) where T : UpgradeLevel, new()
    {
        // -99 marks missing experience and is shown as zero.
        if (currentExp == -99)
        {
            currentExp = 0f;
        }
        lvText.text = "LV" + oldLevel.ToString();
        var clubLevels = CCEntityFactory.createBySource<T>();
        int symbol = 0;
        int newLevel;
        T currentEntiyLevel;
        do
        {
            // Steps one level per pass from oldLevel up to currentLevel, looking up each level row
            // by id; a missing row means the top level is passed, so the bar shows the max-level
            // text and is filled.
            newLevel = oldLevel + symbol;
            currentEntiyLevel = clubLevels.FirstOrDefault(a => a.id == newLevel);
            if (currentEntiyLevel == null)
            {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1;
                yield break;
            }
            lvText.text = "LV" + currentEntiyLevel.id;
            // newLevel always equals the row id found above, so this branch runs whenever oldExp
            // reaches that level's levelUpExp, and it ends the animation as max level.
            if (newLevel == currentEntiyLevel.id && oldExp >= currentEntiyLevel.levelUpExp)
            {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1;
                yield break;
            }
            loadingBar.setValue(oldExp, currentEntiyLevel.levelUpExp);
            // Only the first pass pauses 0.25 seconds before animating.
            if (symbol == 0)
            {
                yield return new WaitForSeconds(0.25f);
            }
            float tmpCurrentExp = currentExp;
            float tmpOldExp = oldExp;
            // Levels below currentLevel are animated up to a full bar, and the final level up to
            // currentExp. Only the first pass starts from oldExp; later passes start from 0.
            // Example with oldLevel 3, currentLevel 4, oldExp 50, currentExp 20 and levelUpExp 100
            // for level 3: the first pass animates 50 to 100, the second animates 0 to 20 against
            // level 4's levelUpExp.
            if (newLevel < currentLevel)
            {
                tmpCurrentExp = currentEntiyLevel.levelUpExp;
                if (newLevel != oldLevel)
                {
                    tmpOldExp = 0;
                }
            }
            else if (newLevel != oldLevel)
            {
                tmpOldExp = 0;
            }
            yield return this.StartCoroutine(loadingBar.setAnimationValue(tmpCurrentExp, tmpOldExp, currentEntiyLevel.levelUpExp));
            symbol++;
        }
        while (currentLevel > newLevel);

        if (currentEntiyLevel.id > oldLevel)
        {
            cardItem.loadFX();
        }
    }

    /// <summary>
    /// Same stepping as the card version without the level-up effect; used for the club experience
    /// bar. When currentLevel is below oldLevel the loop runs once.
    /// </summary>
    IEnumerator startProgressAnimation<T>(CCLoadingBar loadingBar, Text lvText, float currentExp, float oldExp, int currentLevel, int oldLevel) where T : UpgradeLevel, new()
    {
        if (currentExp == -99)
        {
            currentExp = 0f;
        }
        lvText.text = "LV" + oldLevel.ToString();
        var clubLevels = CCEntityFactory.createBySource<T>();
        int symbol = 0;
        int newLevel;
        do
        {
            newLevel = oldLevel + symbol;
            var currentEntiyLevel = clubLevels.FirstOrDefault(a => a.id == newLevel);
            if (currentEntiyLevel == null)
            {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1;
                yield break;
            }
            lvText.text = "LV" + currentEntiyLevel.id;
            if (newLevel == currentEntiyLevel.id && oldExp >= currentEntiyLevel.levelUpExp)
            {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1;
                yield break;
            }
            loadingBar.setValue(oldExp, currentEntiyLevel.levelUpExp);
            if (symbol == 0)
            {
                yield return new WaitForSeconds(0.25f);
            }
            float tmpCurrentExp = currentExp;
            float tmpOldExp = oldExp;
            if (newLevel < currentLevel)
            {
                tmpCurrentExp = currentEntiyLevel.levelUpExp;
                if (newLevel != oldLevel)
                {
                    tmpOldExp = 0;
                }
            }
            else if (newLevel != oldLevel)
            {
                tmpOldExp = 0;
            }
            yield return this.StartCoroutine(loadingBar.setAnimationValue(tmpCurrentExp, tmpOldExp, currentEntiyLevel.levelUpExp));
            symbol++;
        }
        while (currentLevel > newLevel);
    }




    /// <summary>
    /// 提升按钮(弹出装备进阶页)
    /// </summary>
    public void clickPromoteCard()
    {
        // Without an unworn-armor card this only shows a short message. Otherwise the card index
        // and a flag are left on GM before confirmOK changes scene.
        if (this.isClothWear_ == false)
        {
            CMM.current.ui.showSingletonMessage(l.localize("没有可进阶球员!"), 1.5f);
            return;
        }

        GM.current.needPromoteCardIndex = this.clothWearCard_;
        GM.current.needPromoteCard = true;
        this.StartCoroutine(this.confirmOK());
    }

    /// <summary>
    /// 星级按钮(弹出球员详细页)
    /// </summary>
    private void clickStarPromoteCard()
    {
        // Same pattern for the star button: the sorted-lineup index of the card that can gain a
        // star is stored on GM before leaving.
        if (this.isStarStone_ == false)
        {
            CMM.current.ui.showSingletonMessage(l.localize("没有可升星球员!"), 1.5f);
            return;
        }

        GM.current.needStarPromoteCard = true;
        GM.current.starPromoteCardIndex = this.StarPromoteCard;
        this.StartCoroutine(this.confirmOK());
    }

    /// <summary>
    /// The button sound plays after the coroutine starts; the scene change waits at least one
    /// frame, so the sound still starts.
    /// </summary>
    public void confirmClick()
    {
        this.StartCoroutine(confirmOK());
        CMM.current.playSoundEffect("Audio/hitButton");
    }
    /// <summary>
    /// Shared exit path for the confirm and promote buttons. Calling it more than once starts
    /// another scene load each time.
    /// </summary>
    public IEnumerator confirmOK()
    {

        // On a non-win the promote effects are hidden before leaving.
        if (this.ourGoal_ <= this.npcGoal_)
        {
            this.starUpFx_.gameObject.SetActive(false);
            this.tiShengFx_.gameObject.SetActive(false);
            this.shengJieFx_.gameObject.SetActive(false);
        }

        // Waits one frame before reading and clearing the delivery.
        yield return new WaitForEndOfFrame();

        // The delivery is synced and cleared only once; a later call finds null and skips straight
        // to the loading board.
        ExitLeagueMatchWrapper wrapper = GM.current.getDelivery<ExitLeagueMatchWrapper>();
        if (wrapper != null)
        {
            //可更新数据
            wrapper.syncToMemory();
            GM.current.clearDelivery();
        }

        CMM.current.ui.show<LoadingBoard>();
        yield return new WaitForSeconds(.7f);

        // The loading board is shown for 0.7 seconds before the Community scene is loaded.
        CMM.current.LoadSceneLevel(CMSceneLevel.Community); //进入联赛返回主页面，以前没必要回到launcher页面 
    }

    /// <summary>
    /// Prepares the board for a screenshot: shows the logo and hides the share and confirm buttons;
    /// waitForScreenShot holds the reverse steps.
    /// </summary>
    private void shareButton_click()
    {
        if (!this.logoImage_.gameObject.activeSelf)
            this.logoImage_.gameObject.SetActive(true);
        if (this.shareButton_.gameObject.activeSelf)
            this.shareButton_.gameObject.SetActive(false);
        if (this.confirmButton_.gameObject.activeSelf)
            this.confirmButton_.gameObject.SetActive(false);
    }
    /// <summary>
    /// After 0.2 seconds it shows a wait message, then after 1.5 seconds more restores the share
    /// and confirm buttons, hides the logo and opens ShareChooseSceneBoard.
    /// </summary>
    private IEnumerator waitForScreenShot()
    {
        yield return new WaitForSeconds(0.2f);
        CMM.current.ui.showSingletonMessage(l.localize("准备分享中，请稍后"), 1.5f);
        yield return new WaitForSeconds(1.5f);
        if (!this.shareButton_.gameObject.activeSelf)
        {
            this.shareButton_.gameObject.SetActive(true);
        }
        if (this.logoImage_.gameObject.activeSelf)
        {
            this.logoImage_.gameObject.SetActive(false);
        }
        if (!this.confirmButton_.gameObject.activeSelf)
        {
            this.confirmButton_.gameObject.SetActive(true);
        }
        CMM.current.ui.show<ShareChooseSceneBoard>();

    }



    /// <summary>
    /// The flag is set at the start, so a switchBoard call made while this coroutine is still
    /// running does not start a second load.
    /// </summary>
    IEnumerator loadOutputData()
    {
        this.isLoadOutputData_ = true;
        ExitLeagueMatchWrapper wrapper = GM.current.getDelivery<ExitLeagueMatchWrapper>();
        PlayerClubData playerSelfdata = GM.current.playerClub;

        //卡片经验条---出场球员
        Card[] lineupCards = wrapper.cards;
        // Lineup cards are laid out two per row: x is 226.4 plus 448 for odd slots, y is -22 minus
        // 28 per row, so slot 3 lands at (674.4, -50). A card missing from the player's cards is
        // skipped but its slot stays empty because i still advances.
        if (lineupCards != null)
        {
            Vector2 firstItemPosition = new Vector2(226.4f, -22f);
            Vector2 itemSpacing = new Vector2(448f, -28f);
            int maxCountX = 2;
            GameObject cardItemPrefab = CMM.current.ui.createPrefab<GameResultCardItem>();
            for (int i = 0; i < lineupCards.Length; ++i)
            {
                Card wrapperItem = lineupCards[i];
                // Goals come from the live baller with the same id. If no baller matches, they
                // come from teamA's statistics dictionary, and only when the id is among
                // originalCardIds.
                Baller baller = CoreGameManager.current.teamA.ballers.FirstOrDefault(a => a.data.id == wrapperItem.id);
                int goalCount = 0;
                if (baller != null)
                {
                    goalCount = baller.statisticData.goalCount;
                }
                else
                {
                    for (int j = 0, count = GM.current.playerClub.originalCardIds.Count; j < count; j++)
                    {
                        int originalCardId = GM.current.playerClub.originalCardIds[j];
                        if (originalCardId == wrapperItem.id && CoreGameManager.current.teamA.dicMatchStatisticsData_.ContainsKey(originalCardId))
                        {
                            goalCount = CoreGameManager.current.teamA.dicMatchStatisticsData_[originalCardId].goalCount;
                        }
                    }
                }
                Card selfCard = playerSelfdata.cards.FirstOrDefault(a => a.id == wrapperItem.id);
                if (selfCard == null)
                {
                    continue;
                }
                GameResultCardItem cardResItem = CMM.current.ui.show<GameResultCardItem>(this.cardExpsRealContent_, cardItemPrefab);
                cardResItem.loadData(selfCard, goalCount);
                // The wrapper card's experience and level are the new values and the player's
                // stored card the old ones, so a gain animates and a level-up triggers the item's
                // effect.
                this.StartCoroutine(this.startProgressAnimation<CardLevel>(cardResItem, cardResItem.expsLoadingBar, cardResItem.LV, wrapperItem.exp, selfCard.exp, wrapperItem.level, selfCard.level));

                RectTransform itemRectT = cardResItem.transform as RectTransform;
                itemRectT.anchoredPosition = firstItemPosition + new Vector2(i % maxCountX * itemSpacing.x, i / maxCountX * itemSpacing.y);
                itemRectT.CCSetAllAlpha(0);
                itemRectT.runAction(new CCFadeAllTo(1f, 0.1f));
                yield return new WaitForSeconds(0.05f);
            }
        }

        //卡片经验条---被替换下场的球员
        if (GM.current.playerClub.nowCardIds.Count > 0)
        {
            // This grid continues after the lineup slots at the same origin, so the substituted
            // cards follow the lineup rows in the same content.
            Vector2 firstItemPosition = new Vector2(226.4f, -22f);
            Vector2 itemSpacing = new Vector2(448f, -28f);
            int maxCountX = 2;
            GameObject cardItemPrefab = CMM.current.ui.createPrefab<GameResultCardItem>();
            // Substituted cards use only the live baller for goals. Their old and current
            // experience and level are the same stored values, so their bars show no gain and no
            // level-up effect.
            int changeCount = GM.current.playerClub.nowCardIds.Count;
            for (int i = 0; i < changeCount; ++i)
            {
                int changeCardId = GM.current.playerClub.nowCardIds[i];
                Baller baller = CoreGameManager.current.teamA.ballers.FirstOrDefault(a => a.data.id == changeCardId);
                int goalCount = 0;
                if (baller != null)
                {
                    goalCount = baller.statisticData.goalCount;
                }
                Card selfCard = playerSelfdata.cards.FirstOrDefault(a => a.id == changeCardId);
                if (selfCard == null)
                {
                    continue;
                }
                GameResultCardItem cardResItem = CMM.current.ui.show<GameResultCardItem>(this.cardExpsRealContent_, cardItemPrefab);
                cardResItem.loadData(selfCard, goalCount);
                this.StartCoroutine(this.startProgressAnimation<CardLevel>(cardResItem, cardResItem.expsLoadingBar, cardResItem.LV, selfCard.exp, selfCard.exp, selfCard.level, selfCard.level));

                RectTransform itemRectT = cardResItem.transform as RectTransform;
                int slot = i + (lineupCards != null ? lineupCards.Length : 0);
                itemRectT.anchoredPosition = firstItemPosition + new Vector2(slot % maxCountX * itemSpacing.x, slot / maxCountX * itemSpacing.y);
                itemRectT.CCSetAllAlpha(0);
                itemRectT.runAction(new CCFadeAllTo(1f, 0.1f));
                yield return new WaitForSeconds(0.05f);
            }
        }

        //物品数据---球队下场和未上场的那些球员战斗获得
        if (wrapper.items != null && wrapper.items.Length > 0)
        {
            // Each reward item is added to the outputs container with a 0.05 second stagger.
            for (int i = 0; i < wrapper.items.Length; ++i)
            {
                Item item = wrapper.items[i];
                CMM.current.ui.show<GameResultItem>(outputs_).loadData(item);
                yield return new WaitForSeconds(0.05f);
            }
        }
    }
    /// <summary>
    /// Builds one row per key of MatchData.NameKeys, in the dictionary's key order, and only when
    /// the delivery holds both teams' data; the flag is set first so switchBoard never starts it
    /// twice.
    /// </summary>
    IEnumerator loadAnalysisData()
    {
        this.isLoadAnalysisData_ = true;
        ExitLeagueMatchWrapper wrapper = GM.current.getDelivery<ExitLeagueMatchWrapper>();
        if (wrapper != null)
        {
            if (wrapper.our != null && wrapper.their != null)
            {
                //1.StartingPosition, 2.Perfomance, 3.GK, 4.Ratings, 5.Experience
                Vector2 FirstLinePositon = new Vector2(0f, 111f);
                Vector2 lastLinePositon = new Vector2(0f, -37f);
                int maxCountX = 1;
                // Rows form a single column: row i sits at y 111 - 37*i, so row 2 is at 37.
                string[] keys = MatchData.NameKeys.Keys.ToArray();
                GameObject analysisItemPrefab = CMM.current.ui.createPrefab<GameResultAnalysisItem>();


                for (int i = 0; i < keys.Length; ++i)
                {
                    string key = keys[i];
                    string our;
                    string their;

                    if (wrapper.our.isType<float>(key))
                    {
                        // Float values are ratios shown as whole percentages clamped to 0-100:
                        // 0.456 becomes "46%", 1.3 becomes "100%" and -0.2 becomes "0%". Other
                        // keys are read as integers and shown as plain numbers.
                        float ourPlayerValue = wrapper.our.getValue<float>(key) * 100;
                        if (ourPlayerValue > 100)
                        {
                            ourPlayerValue = 100;
                        }
                        else if (ourPlayerValue < 0)
                        {
                            ourPlayerValue = 0;
                        }
                        float npcValue = wrapper.their.getValue<float>(key) * 100;
                        if (npcValue > 100)
                        {
                            npcValue = 100;
                        }
                        else if (npcValue < 0)
                        {
                            npcValue = 0;
                        }
                        our = string.Format("{0:f0}%", ourPlayerValue);
                        their = string.Format("{0:f0}%", npcValue);
                    }
                    else
                    {
                        our = string.Format("{0}", wrapper.our.getValue<int>(key));

                        their = string.Format("{0}", wrapper.their.getValue<int>(key));
                    }

                    GameResultAnalysisItem item = CMM.current.ui.show<GameResultAnalysisItem>(this.analysisRealContent_, analysisItemPrefab);
                    item.loadData(MatchData.NameKeys[key], our, their);
                    // Even rows turn their background off, so the rows alternate.
                    if (i % 2 == 0)
                    {
                        item.bgEnable = false;
                    }

                    RectTransform itemRectT = item.transform as RectTransform;

                    itemRectT.anchoredPosition = FirstLinePositon + new Vector2(i % maxCountX * lastLinePositon.x, i / maxCountX * lastLinePositon.y);

                    itemRectT.CCSetAllAlpha(0);
                    itemRectT.runAction(new CCFadeAllTo(1f, 0.1f));
                    yield return new WaitForSeconds(0.05f);
                }
            }
        }

    }
    /// <summary>
    /// Toggles between the card/reward view and the analysis view: it flips isCardExpsContentShow,
    /// sets the button label and loads the target list the first time it is needed. The sound plays
    /// even when a busy call is rejected.
    /// </summary>
    public IEnumerator switchBoard()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (isSwitchBoardBusy)
        {
            yield break;
        }
        isSwitchBoardBusy = true;
        // Leaving the card view sets the label to the loot text and starts the analysis rows
        // without waiting for them; the busy flag clears about 0.6 seconds later.
        if (isCardExpsContentShow)
        {
            this.isCardExpsContentShow = false;
            this.analysisButtonText_.text = l.localize("战利品");

            yield return new WaitForSeconds(0.1f);

            if (!isLoadAnalysisData_)
            {
                this.StartCoroutine(loadAnalysisData());
            }
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            this.isCardExpsContentShow = true;

            this.analysisButtonText_.text = l.localize("数据统计");

            yield return new WaitForSeconds(0.1f);

            // Going back to the card view normally finds the outputs already loaded, since
            // loadDataByAniamtion loads them before its first switchBoard call.
            if (!isLoadOutputData_)
            {
                this.StartCoroutine(loadOutputData());
            }
            yield return new WaitForSeconds(0.5f);
        }
        isSwitchBoardBusy = false;
    }
}
