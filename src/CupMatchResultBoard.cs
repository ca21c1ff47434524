/*
 * Builds the post-match result screen for a club match: both clubs' border avatars, names and
 * score sprites, goal-time markers, the win/draw/loss banner, per-card experience rows and a
 * side-by-side statistics table. loadData stores the match inputs and starts loadDataByAniamtion,
 * which fills the header, waits for loadOutputData to lay out the card rows, then reveals the
 * confirm button and starts switchBoard. switchBoard toggles between the card-experience view and
 * the statistics view, loading each one at most once through the isLoad flags. The promote buttons
 * and the confirm button all end in confirmOK, which writes any requested promotion target into
 * GM.current and loads the Community scene. loadIntegral and loadWorldBossData are separate entry
 * points that add the cup score or the club level bar.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class CupMatchResultBoard : MonoBehaviour
{
    [SerializeField]
    protected Transform clubBorderTransA_;//大本营艺术字头像
    [SerializeField]
    protected GameObject clubBorderA_;//大本营艺术字头像
    [SerializeField]
    protected Text clubNameOur_;//俱乐部名字
    [SerializeField]
    protected Image scoreOur_;//俱乐部比赛比分
    [SerializeField]
    protected Image clubImageVS_;//敌方俱乐部图标
    [SerializeField]
    protected Transform clubBorderTransB_;//俱乐部艺术字头像
    [SerializeField]
    protected GameObject clubBorderB_;//俱乐部艺术字头像
    [SerializeField]
    protected Text clubNameVS_;//俱乐部名字
    [SerializeField]
    protected Image scoreVS_;//俱乐部比赛比分
    [SerializeField]
    protected Text clubLV_;//俱乐部等级
    [SerializeField]
    protected CCLoadingBar clubExps_; //俱乐部经验
    [SerializeField]
    protected Text cupNumbers_; //杯赛积分
    [SerializeField]
    protected RectTransform cardExpsRealContent_;
    [SerializeField]
    protected RectTransform outputs_;
    [SerializeField]
    protected RectTransform analysisRealContent_;
    [SerializeField]
    protected Text analysisButtonText_;
    [SerializeField]
    protected Button analysisButton_;
    [SerializeField]
    protected RectTransform confirmButton_;
    [SerializeField]
    protected Image[] stars_;//胜负星星显示
    [SerializeField]
    protected GameObject[] starsParticleSystem_;//得队员星星特效
    [SerializeField]
    protected GameObject[] resultImageWordFx_;//胜负字体特效
    [SerializeField]
    protected GameObject GuideFX_;
    [SerializeField]
    protected Text teamNameOur_;//我方球队名字
    [SerializeField]
    protected Text teamNameVS_;//敌方球队名字
    [SerializeField]
    protected Text clubNameA_;//前锋位置显示名字
    [SerializeField]
    protected Text clubNameB_;//后场位置显示名字
    [SerializeField]
    protected Text closerTime_;//结束时间
    [SerializeField]
    protected Transform line;//进球时刻表分割线
    [SerializeField]
    protected Button starUpBtn_;//升星按钮
    [SerializeField]
    protected GameObject starUpFx_;//升星特效
    [SerializeField]
    protected Button tiShengBtn_; //提升按钮
    [SerializeField]
    protected GameObject tiShengFx_;//提升特效
    [SerializeField]
    protected Button shengJieBtn_; //升阶按钮
    [SerializeField]
    protected GameObject shengJieFx_;//升阶按钮特效
    [SerializeField]
    protected Image logoImage_;//logo
    [SerializeField]
    protected Button shareButton_;//分享
    [SerializeField]
    protected Text scoreTxt_;
    [SerializeField]
    protected Text addTxt_;
    /// <summary>
    /// Set only by the match inputs below; isGroup_ and tmpCupNumbers_ are not read anywhere in
    /// this class.
    /// </summary>
    bool isGroup_;
    int tmpCupNumbers_;
    int ourGoal_;//进球数
    int enemyGoal_;
    MatchData our_;//我方比赛数据
    MatchData their_;//对方比赛数据
    int borderId_;//艺术字ID
    int badgeId_;//徽章ID
    int clubAreaId_;
    int clubId_;//俱乐部ID
    string name_;
    /// <summary>
    /// Set together with StarPromoteCard, which keeps -99 while no card qualifies; the index points
    /// into the sorted lineup array built in loadDataByAniamtion.
    /// </summary>
    bool isStarStone_;//是否有可升星卡牌
    int StarPromoteCard = -99;
    /// <summary>
    /// Pairs with clothWearCard_ the same way: -99 means no card with unworn armour was found.
    /// </summary>
    bool isClothWear_;//是否有可提升或升阶装备
    int clothWearCard_ = -99;
    bool isWorldBoss_;

    /// <summary>
    /// Registers the share and confirm handlers and hides the logo, share button, cup score and the
    /// three promote effects until later steps turn them on.
    /// </summary>
    void Awake()
    {
        shareButton_.onClick.AddListener(shareButton_click);
        logoImage_.gameObject.SetActive(false);
        shareButton_.gameObject.SetActive(false);
        cupNumbers_.gameObject.SetActive(false);
        confirmButton_.GetComponent<Button>().onClick.AddListener(confirmClick);
        starUpFx_.gameObject.SetActive(false);
        tiShengFx_.gameObject.SetActive(false);
        shengJieFx_.gameObject.SetActive(false);
    }

    /// <summary>
    /// Only stores the inputs and starts the animated fill, so every field used by
    /// loadDataByAniamtion must be passed here first; -99 for clubAreaId is passed through
    /// unchanged to GetBorderId and loadWorldRank.
    /// </summary>
    public void loadData(int badgeId, int borderId, string name, int ourGoal, int enemyGoal, MatchData our, MatchData their, int clubId, int clubAreaId = -99, bool isWorldBoss = false)
    {
        ourGoal_ = ourGoal;
        enemyGoal_ = enemyGoal;
        our_ = our;
        their_ = their;
        borderId_ = borderId;
        badgeId_ = badgeId;
        name_ = name;
        clubAreaId_ = clubAreaId;
        clubId_ = clubId;
        isWorldBoss_ = isWorldBoss;
        StartCoroutine(loadDataByAniamtion());
    }

    /// <summary>
    /// Shows the total after the match and the gain as back minus front, e.g. front 100 and back
    /// 120 give a total of 120 with "+20".
    /// </summary>
    public void loadIntegral(int front, int back)
    {
        cupNumbers_.gameObject.SetActive(true);
        cupNumbers_.text = string.Format("个人积分：{0}（+{1}）", back, back - front);
    }

    /// <summary>
    /// Both isLoad flags are set at the start of their loaders, so switchBoard never starts a
    /// second copy of a list that is already filling in.
    /// </summary>
    bool isSwitchBoardBusy = false;
    bool isCardExpsContentShow = true;
    bool isLoadOutputData_ = false;
    bool isLoadAnalysisData_ = false;
    /// <summary>
    /// Keeps the confirm button hidden and the analysis toggle disabled until the card rows have
    /// finished appearing, so neither can be used mid-animation.
    /// </summary>
    IEnumerator loadDataByAniamtion()
    {
        confirmButton_.gameObject.SetActive(false);
        analysisButton_.interactable = false;

        UIExtend.CCFindInParents<GameResultItem>(transform);
        //加载艺术字
        GameObject clubBorder = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.borderId);
        clubBorderA_ = Instantiate(clubBorder);
        clubBorderA_.transform.SetParent(clubBorderTransA_.transform, false);

        BorderAvter clubBorderBoardA = clubBorderA_.GetComponent<BorderAvter>();//我方艺术字
        clubBorderBoardA.load(GM.current.playerClub.badgeId, MatchType.None, false, true, true);
        // -99 for both arguments is the value this class passes for our own club; the opponent
        // gets its real club and area ids.
        clubBorderBoardA.loadWorldRank(-99, -99);

        clubNameOur_.text = GM.current.playerClub.name;
        teamNameOur_.text = GM.current.playerClub.name;
        clubNameA_.text = GM.current.playerClub.name;
        closerTime_.text = "90'";
        scoreOur_.sprite = CMM.current.ui.createSprite<GameResultScore>(ourGoal_);

        //进球时刻表
        foreach (float matchScoreTime in CoreGameManager.current.matchScoreTimeTeamA)
        {
            GameBall ball;
            ball = CMM.current.ui.show<GameBall>(line);
            ball.transform.SetParent(line);
            float length = matchScoreTime / CoreGameManager.current.showGameTime * 500f + 110f - 305;
            Vector3 pos = new Vector3(length, 12.5f, 0);
            ball.transform.localPosition = pos;
        }
        foreach (float matchScoreTime in CoreGameManager.current.matchScoreTimeTeamB)
        {
            GameBall ball;
            ball = CMM.current.ui.show<GameBall>(line);
            ball.transform.SetParent(line);
            float length = matchScoreTime / CoreGameManager.current.showGameTime * 500f + 110f - 305;
            Vector3 pos = new Vector3(length, -12.5f, 0);
            ball.transform.localPosition = pos;
        }

        // Sort order matters: the index i stored in StarPromoteCard and clothWearCard_ is a
        // position in this sorted array, and it is handed to GM.current as a card index, so
        // changing the sort changes which card gets promoted.
        var cards = GM.current.playerClub.getTeamALineupCards().OrderByDescending(a => a.footballerPosition1).ThenByDescending(a => a.FIFAAbility).ThenBy(a => a.abilityValue).ToArray();
        // Picks the first card below 5 stars whose soul stones of the matching id cover the
        // CardStarEvolution entry for its FIFA ability level and current star; a missing stone
        // item counts as 0.
        for (int i = 0, j = cards.Length; i < j; i++)
        {
            if (cards[i].star < 5)
            {
                Item item = GM.current.playerClub.items.FirstOrDefault(a => a.type == ClassType.CardSoulStone && a.id == cards[i].id);
                var starStoneCount = item == null ? 0 : item.number;
                var showFIFAAbility = GM.current.playerClub.getCardFIFAAbility(cards[i], false);
                var need = CCEntityFactory.createBySource<CardStarEvolution>().Where(a => a.FIFAAbilityLevel == showFIFAAbility).FirstOrDefault(a => a.starLevel == cards[i].star).soulStoneCount;
                if (starStoneCount >= need)
                {
                    StarPromoteCard = i;
                    isStarStone_ = true;
                    break;
                }
            }
        }
        // With no card to star up, the button is tinted black; clickStarPromoteCard then shows a
        // message instead of navigating.
        if (!isStarStone_)
        {
            starUpBtn_.GetComponent<Image>().color = Color.black;
        }
        else
        {
            starUpFx_.gameObject.SetActive(true);
        }
        // Stops at the first card that has armour not worn, so calArmor runs only on the cards up
        // to and including that one.
        for (int i = 0; i < cards.Length; i++)
        {
            cards[i].calArmor();
            if (cards[i].isHasArmorNoWear())
            {
                isClothWear_ = true;
                clothWearCard_ = i;
                break;
            }
        }
        if (!isClothWear_)
        {
            tiShengBtn_.GetComponent<Image>().color = Color.black;
            shengJieBtn_.GetComponent<Image>().color = Color.black;
        }
        else
        {
            tiShengFx_.gameObject.SetActive(true);
            shengJieFx_.gameObject.SetActive(true);
        }
        // On a win the outputs container is emptied and the promote buttons get no listeners; they
        // only respond on a draw or loss, which matches confirmOK hiding their effects only in
        // that case.
        if (ourGoal_ > enemyGoal_)//赢得比赛输出产出物接口
        {
            UIExtend.CCRemoveAllChildren(outputs_);
            CMM.current.playSoundEffectBackup1("Audio/winGame");
            CMM.current.soundEffect.volume = 1;
        }
        else
        {
            starUpBtn_.onClick.AddListener(clickStarPromoteCard);
            tiShengBtn_.onClick.AddListener(clickPromoteCard);
            shengJieBtn_.onClick.AddListener(clickPromoteCard);
            CMM.current.playSoundEffectBackup1("Audio/failGame");
            CMM.current.soundEffect.volume = 1;
        }

        //载入艺术字 头像
        if (isWorldBoss_)
        {
            GoldenAwardsTeam team = GM.current.playerClub.worldBossTeam;
            if (team != null)
            {
                clubImageVS_.enabled = false;
                clubImageVS_.sprite = CMM.current.ui.createSprite<CardCountry>(team.resId);
                clubImageVS_.enabled = true;
            }
        }
        else
        {
            // Border ids below 25 are raised to 25 before GetBorderId picks the prefab path.
            if (borderId_ < 25)
                borderId_ = 25;
            GameObject go = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.GetBorderId(borderId_, clubId_, clubAreaId_));
            clubBorderB_ = Instantiate(go);
            clubBorderB_.transform.SetParent(clubBorderTransB_.transform, false);

            BorderAvter clubBorderBoardB = clubBorderB_.GetComponent<BorderAvter>();//敌方艺术字

            clubBorderBoardB.load(badgeId_, MatchType.None, false, true, true);
            clubBorderBoardB.loadWorldRank(clubId_, clubAreaId_);
        }

        clubNameVS_.text = name_;
        scoreVS_.sprite = CMM.current.ui.createSprite<GameResultScore>(enemyGoal_);
        clubNameB_.text = name_;
        teamNameVS_.text = name_;
        resultImageWordFx_[0].gameObject.SetActive(false);
        resultImageWordFx_[1].gameObject.SetActive(false);
        resultImageWordFx_[2].gameObject.SetActive(false);
        // Goal difference picks the banner: 2-1 gives 1 and shows index 0, 1-1 gives 0 and shows
        // index 2, 0-2 gives -2 and shows index 1; all stars are hidden first and nothing here
        // shows them again.
        int ourScore = ourGoal_ - enemyGoal_;
        foreach (Image star in stars_)
        {
            star.gameObject.SetActive(false);
        }
        if (ourScore > 0)
        {
            resultImageWordFx_[0].gameObject.SetActive(true);//胜利
        }
        else if (ourScore == 0)
        {
            resultImageWordFx_[2].gameObject.SetActive(true);//平局
        }
        else
        {
            resultImageWordFx_[1].gameObject.SetActive(true);//败北
        }
        if (!isLoadOutputData_) //判断是否载入产出物
        {
            // Waiting on the nested coroutine means the confirm button appears only after every
            // card row has faded in.
            yield return StartCoroutine(loadOutputData());
        }
        confirmButton_.gameObject.SetActive(true);
        // Starting at zero scale lets CCScaleTo grow the button into view.
        confirmButton_.transform.localScale = Vector3.zero;
        confirmButton_.runAction(new CCScaleTo(1, 0.1f));

        // isCardExpsContentShow starts true, so this first switch moves straight to the statistics
        // view and loads it.
        StartCoroutine(switchBoard());
        analysisButton_.interactable = true;
    }

    /// <summary>
    /// Shows the world-boss score and gained exp, animates the club level bar from old to new
    /// values, and opens ClubLevelUpBoard at once when the level rose, while the bar is still
    /// animating.
    /// </summary>
    public void loadWorldBossData(int oldExp, int oldLevel, int newExp, int newLevel, int score, int tmpEnergy, int addexp)
    {
        scoreTxt_.gameObject.SetActive(true);
        scoreTxt_.text = score.ToString();

        addTxt_.gameObject.SetActive(true);
        addTxt_.text = addexp.ToString();


        StartCoroutine(startProgressAnimation<ClubLevel>(clubExps_, clubLV_, newExp, oldExp, newLevel, oldLevel));

        if (newLevel > oldLevel)
        {
            CMM.current.ui.show<ClubLevelUpBoard>().loadData(oldLevel, tmpEnergy);
        }
    }

    /// <summary>
    /// Lays the lineup rows out in two columns: slot i goes to column i % 2 and row i / 2 from
    /// (226.4, -22) with steps of 448 across and -28 down, e.g. i = 3 lands at (674.4, -50).
    /// </summary>
    IEnumerator loadOutputData()
    {
        isLoadOutputData_ = true;

        PlayerClubData pcd = GM.current.playerClub;
        Card[] cards = GM.current.playerClub.getLineupCards();

        if (cards != null)
        {
            Vector2 startPosition = new Vector2(226.4f, -22);
            Vector2 intervalValue = new Vector2(448f, -28);
            const int NUMBER = 2;
            GameObject go = CMM.current.ui.createPrefab<GameResultCardItem>();
            for (int i = 0; i < cards.Length; i++)
            {
                Card card = cards[i];
                // Goals come from the live baller when the card is still on team A; otherwise the
                // card is looked up among originalCardIds in the team's per-id statistics, and a
                // card found in neither scores 0.
                Baller baller = CoreGameManager.current.teamA.ballers.FirstOrDefault(a => a.data.id == card.id);
                int goalCount = 0;
                if (baller != null)
                {
                    goalCount = baller.statisticData.goalCount;
                }
                else
                {
                    for (int k = 0, l = GM.current.playerClub.originalCardIds.Count; k < l; k++)
                    {
                        int id = GM.current.playerClub.originalCardIds[k];
                        if (id == card.id && CoreGameManager.current.teamA.dicMatchStatisticsData_.ContainsKey(id))
                        {
                            goalCount = CoreGameManager.current.teamA.dicMatchStatisticsData_[id].goalCount;
                        }
                    }
                }

                // The club's stored card holds the new exp and level, while the lineup card
                // supplies the old ones that the bar animates from.
                Card c = pcd.cards.FirstOrDefault(a => a.id == card.id);

                if (c != null)
                {
                    GameResultCardItem item = CMM.current.ui.show<GameResultCardItem>(cardExpsRealContent_, go);
                    item.loadData(c, goalCount);
                    StartCoroutine(startProgressAnimation<CardLevel>(item, item.expsLoadingBar, item.LV, c.exp, card.exp, c.level, card.level));
                    RectTransform t = item.transform as RectTransform;
                    t.anchoredPosition = startPosition + new Vector2((i % NUMBER) * intervalValue.x, (i / NUMBER) * intervalValue.y);
                    t.CCSetAllAlpha(0);
                    t.runAction(new CCFadeAllTo(1, 0.1f));
                    yield return new WaitForSeconds(0.05f);
                }
            }
        }

        // Cards listed in nowCardIds get extra rows that continue after the lineup cards' slots.
        // Old and new exp/level are passed as the same values, so their bars do not move.
        if (GM.current.playerClub.nowCardIds.Count > 0)
        {
            Vector2 startPosition = new Vector2(226.4f, -22);
            Vector2 intervalValue = new Vector2(448f, -28);
            const int NUMBER = 2;
            GameObject go = CMM.current.ui.createPrefab<GameResultCardItem>();
            for (int i = 0, l = GM.current.playerClub.nowCardIds.Count; i < l; i++)
            {
                int changeCardId = GM.current.playerClub.nowCardIds[i];
                Baller baller = CoreGameManager.current.teamA.ballers.FirstOrDefault(a => a.data.id == changeCardId);
                int goalCount = 0;
                if (baller != null)
                {
                    goalCount = baller.statisticData.goalCount;
                }

                Card c = pcd.cards.FirstOrDefault(a => a.id == changeCardId);

                if (c != null)
                {
                    GameResultCardItem item = CMM.current.ui.show<GameResultCardItem>(cardExpsRealContent_, go);
                    item.loadData(c, goalCount);
                    StartCoroutine(startProgressAnimation<CardLevel>(item, item.expsLoadingBar, item.LV, c.exp, c.exp, c.level, c.level));
                    RectTransform t = item.transform as RectTransform;
                    // Offsets by the full lineup length, so a lineup card skipped for having no
                    // club match still reserves its slot; with 5 lineup cards the first extra row
                    // goes to slot 5, at (674.4, -78).
                    int slot = i + (cards != null ? cards.Length : 0);
                    t.anchoredPosition = startPosition + new Vector2((slot % NUMBER) * intervalValue.x, (slot / NUMBER) * intervalValue.y);
                    t.CCSetAllAlpha(0);
                    t.runAction(new CCFadeAllTo(1, 0.1f));
                    yield return new WaitForSeconds(0.05f);
                }
            }
        }
    }

    /// <summary>
    /// Builds one row per MatchData.NameKeys entry in a single column from y = 111 down in steps of
    /// 37, e.g. the fourth row (i = 3) at y = 0; if either side's data is null nothing is shown,
    /// yet the flag stays set so it is not retried.
    /// </summary>
    IEnumerator loadAnalysisData()
    {
        isLoadAnalysisData_ = true;

        MatchData md1 = our_;
        MatchData md2 = their_;

        if (md1 != null && md2 != null)
        {
            Vector2 startPosition = new Vector2(0, 111);
            Vector2 intervalValue = new Vector2(0, -37);
            const int NUMBER = 1;

            string[] nameKeys = MatchData.NameKeys.Keys.ToArray();

            GameObject go = CMM.current.ui.createPrefab<GameResultAnalysisItem>();
            for (int i = 0; i < nameKeys.Length; i++)
            {
                string key = nameKeys[i];
                string v1;
                string v2;
                // Float statistics are shown as whole percentages clamped to 0-100, e.g. 0.634
                // becomes "63%"; other keys are shown as plain integers.
                if (md1.isType<float>(key))
                {
                    float value = Mathf.Clamp(md1.getValue<float>(key) * 100, 0, 100);
                    float v = Mathf.Clamp(md2.getValue<float>(key) * 100, 0, 100);
                    v1 = string.Format("{0:f0}%", value);
                    v2 = string.Format("{0:f0}%", v);
                }
                else
                {
                    v1 = string.Format("{0}", md1.getValue<int>(key));
                    v2 = string.Format("{0}", md2.getValue<int>(key));
                }

                GameResultAnalysisItem item = CMM.current.ui.show<GameResultAnalysisItem>(analysisRealContent_, go);
                item.loadData(MatchData.NameKeys[key], v1, v2);
                // Even rows have their background turned off, giving alternating row shading.
                if (i % 2 == 0)
                {
                    item.bgEnable = false;
                }
                RectTransform t = item.transform as RectTransform;
                t.anchoredPosition = startPosition + new Vector2((i % NUMBER) * intervalValue.x, (i / NUMBER) * intervalValue.y);
                t.CCSetAllAlpha(0);
                t.runAction(new CCFadeAllTo(1, 0.1f));
                yield return new WaitForSeconds(0.05f);
            }
        }
    }

    /// <summary>
    /// Steps through levels from oldLevel up to currentLevel, refilling the bar once per level; the
    /// do-while runs at least once even when the level did not change.
    /// </summary>
    IEnumerator startProgressAnimation<T>(GameResultCardItem cardItem, CCLoadingBar loadingBar, Text lvText, float currentExp, float oldExp, int currentLevel, int oldLevel) where T : UpgradeLevel, new()
    {
        // An exp of -99 is treated as 0.
        if (currentExp == -99)
        {
            currentExp = 0;
        }
        lvText.text = "LV" + oldLevel.ToString();
        T[] clubLevels = CCEntityFactory.createBySource<T>();

        int i = 0;
        int newLevel;
        T currentEntiyLevel;
        do
        {

            newLevel = (oldLevel + i);
            currentEntiyLevel = clubLevels.FirstOrDefault(a => a.id == newLevel);
            // A level id missing from the table, or old exp at or above that level's levelUpExp,
            // ends the animation with a full bar and the max-level text, skipping loadFX.
            if (currentEntiyLevel == null)
            {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1;
                yield break;
            }
            lvText.text = "LV" + currentEntiyLevel.id.ToString();
            if (newLevel == currentEntiyLevel.id && oldExp >= currentEntiyLevel.levelUpExp)
            {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1;
                yield break;
            }
            loadingBar.setValue(oldExp, currentEntiyLevel.levelUpExp);
            if (i == 0)
            {
                yield return new WaitForSeconds(0.25f);
            }
            // Intermediate levels fill to their full levelUpExp and every level after the first
            // starts from 0; e.g. old level 3 at 40 of 100 rising to level 4 at 10 animates 40 to
            // 100, then 0 to 10 on level 4's bar.
            float c = currentExp;
            float o = oldExp;
            if (newLevel < currentLevel)
            {
                c = currentEntiyLevel.levelUpExp;
                if (newLevel != oldLevel)
                    o = 0;
            }
            else if (newLevel != oldLevel)
                o = 0;
            yield return StartCoroutine(loadingBar.setAnimationValue(c, o, currentEntiyLevel.levelUpExp));
            i++;
        } while (currentLevel > newLevel);
        // The level-up effect plays only when the loop actually reached a level above the starting
        // one.
        if (currentEntiyLevel.id > oldLevel)
        {
            cardItem.loadFX();
        }

    }

    /// <summary>
    /// Same level walk as the card version, used for the club bar, but with no item to play a
    /// level-up effect on.
    /// </summary>
    IEnumerator startProgressAnimation<T>(CCLoadingBar loadingBar, Text lvText, float currentExp, float oldExp, int currentLevel, int oldLevel) where T : UpgradeLevel, new()
    {
        if (currentExp == -99)
        {
            currentExp = 0;
        }
        lvText.text = "LV" + oldLevel.ToString();
        T[] clubLevels = CCEntityFactory.createBySource<T>();

        int i = 0;
        int newLevel;
        do
        {

            newLevel = (oldLevel + i);
            var currentEntiyLevel = clubLevels.FirstOrDefault(a => a.id == newLevel);
            if (currentEntiyLevel == null)
            {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1;
                yield break;
            }
            lvText.text = "LV" + currentEntiyLevel.id.ToString();
            if (newLevel == currentEntiyLevel.id && oldExp >= currentEntiyLevel.levelUpExp)
            {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1;
                yield break;
            }
            loadingBar.setValue(oldExp, currentEntiyLevel.levelUpExp);
            if (i == 0)
            {
                yield return new WaitForSeconds(0.25f);
            }

            float c = currentExp;
            float o = oldExp;
            if (newLevel < currentLevel)
            {
                c = currentEntiyLevel.levelUpExp;
                if (newLevel != oldLevel)
                    o = 0;
            }
            else if (newLevel != oldLevel)
                o = 0;

            yield return StartCoroutine(loadingBar.setAnimationValue(c, o, currentEntiyLevel.levelUpExp));
            i++;
        } while (currentLevel > newLevel);
    }

    /// <summary>
    /// The click sound plays before the busy check, so a click during a switch still sounds but
    /// changes nothing; the busy flag clears after about 0.6 seconds.
    /// </summary>
    public IEnumerator switchBoard()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (isSwitchBoardBusy)
        {
            yield break;
        }
        isSwitchBoardBusy = true;
        // The button label names the view the next click will open, so it reads the loot label
        // while statistics are shown and the statistics label while card rows are shown.
        if (isCardExpsContentShow)
        {
            isCardExpsContentShow = false;
            analysisButtonText_.text = l.localize("战利品");
            yield return new WaitForSeconds(0.1f);
            if (!isLoadAnalysisData_)
            {
                StartCoroutine(loadAnalysisData());
            }
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            isCardExpsContentShow = true;
            analysisButtonText_.text = l.localize("数据统计");
            yield return new WaitForSeconds(0.1f);
            if (!isLoadOutputData_)
            {
                StartCoroutine(loadOutputData());
            }
            yield return new WaitForSeconds(0.5f);
        }
        isSwitchBoardBusy = false;
    }
    /// <summary>
    /// Records the first card with unworn armour as the promotion target in GM.current before
    /// leaving the scene through confirmOK.
    /// </summary>
    public void clickPromoteCard()//系统引导点击提升和升阶界面
    {
        if (!isClothWear_)
        {
            CMM.current.ui.showSingletonMessage(l.localize("没有可进阶球员!"), 1.5f);
            return;
        }
        GM.current.needPromoteCardIndex = clothWearCard_;
        GM.current.needPromoteCard = true;
        StartCoroutine(confirmOK());
    }

    /// <summary>
    /// Records the star-up card index from the sorted lineup in GM.current, then leaves through
    /// confirmOK.
    /// </summary>
    void clickStarPromoteCard()//系统引导点击升星界面
    {
        if (!isStarStone_)
        {
            CMM.current.ui.showSingletonMessage(l.localize("没有可升星球员!"), 1.5f);
            return;
        }
        GM.current.needStarPromoteCard = true;
        GM.current.starPromoteCardIndex = StarPromoteCard;
        StartCoroutine(confirmOK());
    }
    public void confirmClick()
    {
        StartCoroutine(confirmOK());
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    /// <summary>
    /// Waits for the end of the frame and clears deliveries, then shows the loading board and loads
    /// the Community scene 0.7 seconds later.
    /// </summary>
    public IEnumerator confirmOK()
    {
        if (ourGoal_ <= enemyGoal_)
        {
            starUpFx_.gameObject.SetActive(false);
            tiShengFx_.gameObject.SetActive(false);
            shengJieFx_.gameObject.SetActive(false);
        }
        yield return new WaitForEndOfFrame();
        int goingFlags = 1;
        GM.current.clearDelivery();

        if (goingFlags != 0)
        {
            CMM.current.ui.show<LoadingBoard>();
            yield return new WaitForSeconds(0.7f);
            CMM.current.LoadSceneLevel(CMSceneLevel.Community);
        }
        else
        {
            UIExtend.CCClose(transform, true);
        }
    }


    /// <summary>
    /// Shows the logo and hides the share and confirm buttons so the board is ready for a
    /// screenshot.
    /// </summary>
    void shareButton_click()
    {
        if (!logoImage_.gameObject.activeSelf)
        {
            logoImage_.gameObject.SetActive(true);
        }
        if (shareButton_.gameObject.activeSelf)
        {
            shareButton_.gameObject.SetActive(false);
        }
        if (confirmButton_.gameObject.activeSelf)
        {
            confirmButton_.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// After about 1.7 seconds restores the share and confirm buttons, hides the logo again, and
    /// opens the share-target board.
    /// </summary>
    IEnumerator waitForScreenShot()
    {
        yield return new WaitForSeconds(0.2f);
        CMM.current.ui.showSingletonMessage(l.localize("准备分享中，请稍后"), 1.5f);
        yield return new WaitForSeconds(1.5f);
        if (!shareButton_.gameObject.activeSelf)
        {
            shareButton_.gameObject.SetActive(true);
        }
        if (logoImage_.gameObject.activeSelf)
        {
            logoImage_.gameObject.SetActive(false);
        }
        if (!confirmButton_.gameObject.activeSelf)
        {
            confirmButton_.gameObject.SetActive(true);
        }
        CMM.current.ui.show<ShareChooseSceneBoard>();
    }
}
