/*
 * Builds the result screen of a pata match challenge from the delivered
 * GetLaunchPataMatchChallengeResult and the player club. loadData stores the opponent club and
 * starts one coroutine that fills both club panels, places goal balls on the time line, checks the
 * lineup for a card that can star up or wear armor, shows the result word, and starts the club exp
 * bar. That coroutine then waits for loadOutputData to fade in card rows and reward items, and
 * after that starts switchBoard to build the analysis rows. Flags make each list load only once.
 * confirmOK and the promote buttons store their choice in GM, save the result, clear the delivery
 * and load the Community scene.
 */
using System.Collections;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 比赛结算界面(pataMatch)
/// </summary>
public class PataMatchResultBoard : MonoBehaviour
{
    // 俱乐部徽章容器
    [SerializeField]
    protected Transform clubBorderTransA_;
    /// <summary>
    /// Replaced at runtime by the instance of the player's border prefab; clubBorderB_ below is
    /// replaced the same way for the opponent.
    /// </summary>
    [SerializeField]
    protected GameObject clubBorderA_;
    // 左边的俱乐部名字
    [SerializeField]
    protected Text clubNameOur_;
    // 左边的比分图片
    [SerializeField]
    protected Image scoreOur_;
    // 俱乐部徽章容器
    [SerializeField]
    protected Transform clubBorderTransB_;
    [SerializeField]
    protected GameObject clubBorderB_;
    // 右边的俱乐部名字
    [SerializeField]
    protected Text clubNameVS_;
    // 右边的比分图片
    [SerializeField]
    protected Image scoreVS_;
    // 俱乐部等级
    [SerializeField]
    protected Text clubLV_;
    /// <summary>
    /// Driven by the club overload of startProgressAnimation, from the result's exp and level to
    /// the club's current exp and level.
    /// </summary>
    [SerializeField]
    protected CCLoadingBar clubExps_;
    // 奖杯数量
    [SerializeField]
    protected Text cupNumbers_;
    // 左边球员经验的真实容器
    [SerializeField]
    protected RectTransform cardExpsRealContent_;
    // 球员升级的容器
    [SerializeField]
    protected RectTransform outputs_;
    // 分析数据的容器
    [SerializeField]
    protected RectTransform analysisRealContent_;
    // 分析数据的按键文字
    [SerializeField]
    protected Text analysisButtonText_;
    // 分析数据的按键
    [SerializeField]
    protected Button analysisButton_;
    // 确定按扭
    [SerializeField]
    protected RectTransform confirmButton_;
    // 比赛结果为胜利,则显示一定数量的亮度星
    [SerializeField]
    protected Image[] stars_;
    [SerializeField]
    protected GameObject[] starsParticleSystem_;
    //[0]胜利字样特效,[1]失败字样特效,[2]平局字样特效
    [SerializeField]
    protected GameObject[] resultImageWordFx_;
    [SerializeField]
    protected GameObject GuideFX_;
    //队伍名称
    [SerializeField]
    protected Text teamNameOur_;
    [SerializeField]
    protected Text teamNameVS_;
    //比赛时间曲线
    //left,top,right,down的修正值
    private const float OFFSET_X = 110f;
    /// <summary>
    /// Y of the first analysis row. Each later row sits 37 lower, so row 2 is at 111 - 74 = 37.
    /// </summary>
    private float VALIDATE_Y = 111;
    //每一段的尺寸
    private const float ParagraphWidth = 500.0f;

    [SerializeField]
    protected UnityEngine.UI.Text clubNameA_;
    [SerializeField]
    protected UnityEngine.UI.Text clubNameB_;
    /// <summary>
    /// Only ever set to 90' in loadDataByAniamtion, whatever the goal times are.
    /// </summary>
    [SerializeField]
    protected UnityEngine.UI.Text closerTime_;

    //左边和右边的比赛时间曲线容器
    [SerializeField]
    protected Transform line;
    /// <summary>
    /// Opponent club, taken from the player club's qualifyChallengers in loadData. Its borderId is
    /// raised to at least 25 before its border prefab is picked.
    /// </summary>
    protected QualifyChallengersClub qualifyClub_;
    private int tmpCupNumbers_;

    //升星
    [SerializeField]
    protected Button starUpBtn_;
    [SerializeField]
    protected GameObject starUpFx_;
    //提升
    [SerializeField]
    protected Button tiShengBtn_;
    [SerializeField]
    protected GameObject tiShengFx_;
    //升阶
    [SerializeField]
    protected Button shengJieBtn_;
    [SerializeField]
    protected GameObject shengJieFx_;

    /// <summary>
    /// Set when a lineup card under 5 stars has enough soul stones. It decides the star-up button's
    /// tint and effect, and whether clickStarPromoteCard goes on.
    /// </summary>
    private bool isStarStone_;
    /// <summary>
    /// Set when a lineup card has armor it does not wear. It gates both the tiSheng and shengJie
    /// buttons through clickPromoteCard.
    /// </summary>
    private bool isClothWear_;
    /// <summary>
    /// Goals are cached so confirmOK can hide the three promote effects when the player did not
    /// win.
    /// </summary>
    private int ourGoal_;
    private int npcGoal_;
    /// <summary>
    /// Each flag is set when its loader starts, so the list is built at most once however often
    /// switchBoard toggles.
    /// </summary>
    private bool isLoadOutputData_;
    private bool isLoadAnalysisData_;
    /// <summary>
    /// While true, switchBoard returns at once, so a call during its waits cannot toggle the board
    /// again.
    /// </summary>
    private bool isSwitchBoardBusy;

    void Awake()
    {
        // Only the share and confirm buttons are wired here. The promote buttons are wired later,
        // and only on a non-win result.
        this.shareButton_.onClick.AddListener(this.shareButton_click);

        this.logoImage_.gameObject.SetActive(false);
        this.shareButton_.gameObject.SetActive(false);

        this.confirmButton_.GetComponent<Button>().onClick.AddListener(this.confirmClick);

        // The hint effects start hidden, and loadDataByAniamtion turns them on only when it finds
        // a matching card.
        this.starUpFx_.gameObject.SetActive(false);
        this.tiShengFx_.gameObject.SetActive(false);
        this.shengJieFx_.gameObject.SetActive(false);

    }

    /// <summary>
    /// Index into the sorted lineup array built in loadDataByAniamtion, not a card id. It stays -99
    /// when no card qualifies, and the click handlers check the matching flag before copying it
    /// into GM.
    /// </summary>
    private int StarPromoteCard = -99;
    private int clothWearCard_ = -99;

    /// <summary>
    /// 加载数据
    /// </summary>
    public void loadData()
    {
        // qualifyClub_ must be set before the coroutine starts, because the coroutine reads the
        // opponent's border, badge and name from it.
        this.qualifyClub_ = GM.current.playerClub.qualifyChallengers;
        this.StartCoroutine(this.loadDataByAniamtion());

    }

    /// <summary>
    /// 播放动画
    /// </summary>
    /// <returns></returns>
    private IEnumerator loadDataByAniamtion()
    {

        // The confirm button stays hidden and the analysis button disabled until the output list
        // has loaded, so the player cannot leave or switch views mid-animation.
        this.confirmButton_.gameObject.SetActive(false);
        this.analysisButton_.interactable = false;

        this.transform.CCFindInParents<GameResultItem>();
        // loadOutputData, loadAnalysisData and confirmOK read this same delivered result again.
        // confirmOK clears it, so it must stay delivered until then.
        var resultData = GM.current.getDelivery<GetLaunchPataMatchChallengeResult>();

        //左边的
        var clubBorderPrefab = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.borderId.ToString());
        // The instance is parented without keeping world position, so it takes the container's
        // local layout.
        this.clubBorderA_ = GameObject.Instantiate(clubBorderPrefab);
        this.clubBorderA_.transform.SetParent(this.clubBorderTransA_.transform, false);
        var borderA = this.clubBorderA_.GetComponent<BorderAvter>();
        borderA.load(GM.current.playerClub.badgeId, MatchType.None, false, true, true);
        borderA.loadWorldRank(-99, -99);
        this.clubNameOur_.text = GM.current.playerClub.name;
        this.teamNameOur_.text = GM.current.playerClub.name;
        this.clubNameA_.text = GM.current.playerClub.name;
        this.scoreOur_.sprite = CMM.current.ui.createSprite<GameResultScore>(resultData.ourGoal);
        this.closerTime_.text = "90'";
        foreach (var poss in CoreGameManager.current.matchScoreTimeTeamA)
        {
            // Each goal time of team A becomes a ball on the line at y 12.5, and team B's goals go
            // below at -12.5. x maps the fraction of showGameTime onto ParagraphWidth and shifts
            // it by OFFSET_X - 305. A goal at the start lands at -195, one at the full time at
            // 305, and one at half time at 250 + 110 - 305 = 55.
            var ball = CMM.current.ui.show<GameBall>(this.line);
            ball.transform.SetParent(this.line);
            var posX = poss / CoreGameManager.current.showGameTime * ParagraphWidth + OFFSET_X - 305f;
            var offY = 12.5f;
            var v = new Vector3(posX, offY, 0);
            ball.transform.localPosition = v;
        }

        foreach (var poss in CoreGameManager.current.matchScoreTimeTeamB)
        {
            var ball = CMM.current.ui.show<GameBall>(this.line);
            ball.transform.SetParent(this.line);
            var posX = poss / CoreGameManager.current.showGameTime * ParagraphWidth + OFFSET_X - 305f;
            var offY = -12.5f;
            var v = new Vector3(posX, offY, 0);
            ball.transform.localPosition = v;

        }

        // Cards are ordered by footballerPosition1 and FIFAAbility descending, then by
        // abilityValue ascending. StarPromoteCard and clothWearCard_ hold positions in this order,
        // not card ids.
        var cards = GM.current.playerClub.getTeamALineupCards().OrderByDescending(a => a.footballerPosition1).ThenByDescending(a => a.FIFAAbility).ThenBy(a => a.abilityValue).ToArray();

        //滤出星石足够的卡牌
        for (var i = 0; i < cards.Length; i++)
        {
            var a = cards[i];
            // Only cards under 5 stars are checked. The owned soul stone count, 0 when the item is
            // missing, is compared with the CardStarEvolution row for the card's shown FIFA
            // ability and current star. The first card that has enough ends the search.
            if (a.star < 5)
            {

                var soulStone = GM.current.playerClub.items.FirstOrDefault(b => b.type == ClassType.CardSoulStone && b.id == cards[i].id);
                var itemStoneCount = soulStone == null ? 0 : soulStone.number;
                var showFIFAAbility = GM.current.playerClub.getCardFIFAAbility(cards[i], false);
                var soulStoneCount = CCEntityFactory.createBySource<CardStarEvolution>().Where(aa => aa.FIFAAbilityLevel == showFIFAAbility).FirstOrDefault(c => c.starLevel == cards[i].star).soulStoneCount;
                if (itemStoneCount >= soulStoneCount)
                {

                    //记录升星卡牌的信息
                    this.StarPromoteCard = i;
                    this.isStarStone_ = true;
                    break;
                }
            }
        }
        //星石不足的情况
        if (this.isStarStone_ == false)
        {
            // A black tint marks the button as having no candidate. On a non-win, clicking it
            // still reaches clickStarPromoteCard, which then shows a message.
            this.starUpBtn_.GetComponent<Image>().color = new Color(0f, 0f, 0f);
        }
        else
        {
            this.starUpFx_.gameObject.SetActive(true);
        }


        // calArmor runs on each card before isHasArmorNoWear is asked. The loop stops at the first
        // card with unworn armor, and that one index serves both the tiSheng and shengJie buttons.
        for (int i = 0; i < cards.Length; i++)
        {
            cards[i].calArmor();
            if (cards[i].isHasArmorNoWear())
            {
                //记录可穿衣的卡牌的信息
                this.isClothWear_ = true;
                this.clothWearCard_ = i;
                break;
            }
        }
        if (this.isClothWear_ == false)
        {
            this.tiShengBtn_.GetComponent<Image>().color = new Color(0f, 0f, 0f);
            this.shengJieBtn_.GetComponent<Image>().color = new Color(0f, 0f, 0f);
        }
        else
        {
            this.tiShengFx_.gameObject.SetActive(true);
            this.shengJieFx_.gameObject.SetActive(true);
        }

        this.ourGoal_ = resultData.ourGoal;
        this.npcGoal_ = resultData.enemyGoal;

        // A win clears outputs_ and plays the win sound. Any other result, a draw included, wires
        // the three promote buttons and plays the fail sound, so on a win they get no click
        // listener here.
        if (resultData.ourGoal > resultData.enemyGoal)
        {
            this.outputs_.CCRemoveAllChildren();
            CMM.current.playSoundEffectBackup1("Audio/winGame");
            CMM.current.soundEffect.volume = 1.0f;
        }
        else
        {
            this.starUpBtn_.onClick.AddListener(this.clickStarPromoteCard);
            this.tiShengBtn_.onClick.AddListener(this.clickPromoteCard);
            this.shengJieBtn_.onClick.AddListener(this.clickPromoteCard);

            CMM.current.playSoundEffectBackup1("Audio/failGame");
            CMM.current.soundEffect.volume = 1.0f;
        }
        // The raised border id is passed to GetBorderId along with the opponent's club id, and the
        // returned value picks the prefab path.
        if (this.qualifyClub_.borderId < 25)
        {
            this.qualifyClub_.borderId = 25;
        }

        var rightBorderPrefab = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.GetBorderId(this.qualifyClub_.borderId, qualifyClub_.clubID, -99));
        this.clubBorderB_ = GameObject.Instantiate(rightBorderPrefab);
        this.clubBorderB_.transform.SetParent(this.clubBorderTransB_.transform, false);
        var borderB = this.clubBorderB_.GetComponent<BorderAvter>();
        borderB.load(this.qualifyClub_.badgeId, MatchType.None, false, true, true);
        borderB.loadWorldRank(this.qualifyClub_.clubID, -99);
        this.clubNameVS_.text = this.qualifyClub_.clubName;
        this.scoreVS_.sprite = CMM.current.ui.createSprite<GameResultScore>(resultData.enemyGoal);
        this.clubNameB_.text =this.qualifyClub_.clubName;
        this.teamNameVS_.text = this.qualifyClub_.clubName;
        // All three result words are hidden first, then one is shown from the goal difference:
        // positive shows [0], zero shows [2] and negative shows [1]. The stars are hidden, and
        // nothing here shows them again.
        this.resultImageWordFx_[0].gameObject.SetActive(false);
        this.resultImageWordFx_[1].gameObject.SetActive(false);
        this.resultImageWordFx_[2].gameObject.SetActive(false);
        var winState = resultData.ourGoal - resultData.enemyGoal;

        foreach (var star in this.stars_)
        {
            star.gameObject.SetActive(false);
        }
        if (winState > 0)
        {
            this.resultImageWordFx_[0].gameObject.SetActive(true);
        }
        else if (winState == 0)
        {
            this.resultImageWordFx_[2].gameObject.SetActive(true);
        }
        else
        {
            this.resultImageWordFx_[1].gameObject.SetActive(true);
        }
        // With ourRanking 120 and up 5 the text reads 120(+5).
        this.cupNumbers_.text = resultData.ourRanking + "(+" + resultData.up + ")";
        var playerClub = GM.current.playerClub;
        // 俱乐部升级动画
        this.StartCoroutine(this.startProgressAnimation<ClubLevel>(this.clubExps_, this.clubLV_, resultData.exp, playerClub.exp, resultData.level, playerClub.level));

        // Awaiting here means the confirm button appears only after every card row and reward item
        // has faded in.
        if (this.isLoadOutputData_ == false)
            yield return this.StartCoroutine(this.loadOutputData());

        this.confirmButton_.gameObject.SetActive(true);
        // Scale starts at zero so the CCScaleTo action grows the button into view.
        this.confirmButton_.localScale = Vector3.zero;
        this.confirmButton_.runAction(new CCScaleTo(1f, 0.1f));

        // On this first call isCardExpsContentShow is true, so switchBoard flips to the analysis
        // view and builds the analysis rows. The analysis button is enabled only after the call
        // has started.
        this.StartCoroutine(this.switchBoard());
        this.analysisButton_.interactable = true;
        yield break;
    }

    private IEnumerator loadOutputData()
    {
        // The flag is set before the first yield, so a switchBoard call that arrives meanwhile
        // will not start a second load.
        this.isLoadOutputData_ = true;

        var resultData = GM.current.getDelivery<GetLaunchPataMatchChallengeResult>();
        //球员升级动画
        var playerClub = GM.current.playerClub;


        #region 球队球员
        var cards = resultData.cards;
        if (cards != null)
        {
            // Rows sit on a two-column grid. Index 3 is column 1, row 1, at (226.4 + 448, -22 -
            // 28) = (674.4, -50).
            var cardLocation = new Vector2(226.4f, -22.0f);
            var cardOffset = new Vector2(448, -28);
            int CardNumbersPerRow = 2;
            var ownerPrefab = CMM.current.ui.createPrefab<GameResultCardItem>();
            for (int i = 0; i < cards.Length; i++)
            {
                var wrapperItem = cards[i];
                // Goals come from the live baller when the card is still in teamA. Otherwise the
                // card is looked up in originalCardIds, and its goals are read from
                // dicMatchStatisticsData_ under that id if an entry exists, else they stay 0.
                var baller = CoreGameManager.current.teamA.ballers.FirstOrDefault(a => a.data.id == wrapperItem.id);
                var goal = 0;
                if (baller != null)
                {
                    goal = baller.statisticData.goalCount;
                }
                else
                {
                    var dic = GM.current.playerClub.originalCardIds;

                    for (int j = 0, max1 = dic.Count; j < max1; j++)
                    {
                        var b = dic[j];
                        if (b == wrapperItem.id)
                        {
                            if (CoreGameManager.current.teamA.dicMatchStatisticsData_.ContainsKey(b))
                            {
                                goal = CoreGameManager.current.teamA.dicMatchStatisticsData_[b].goalCount;
                            }
                        }
                    }
                }

                var changeCardId = wrapperItem.id;
                var card = playerClub.cards.FirstOrDefault(a => a.id == changeCardId);
                // Result cards the club no longer holds are skipped, but they still use up their
                // grid index.
                if (card != null)
                {
                    var cardItem = CMM.current.ui.show<GameResultCardItem>(cardExpsRealContent_, ownerPrefab);
                    cardItem.loadData(card, goal);

                    // The bar animates from the result's exp and level to the card's current ones,
                    // and the row plays its effect when the level went up.
                    StartCoroutine(startProgressAnimation<CardLevel>(cardItem, cardItem.expsLoadingBar, cardItem.LV, wrapperItem.exp, card.exp, wrapperItem.level, card.level));
                    RectTransform cardItemRect = cardItem.transform as RectTransform;

                    cardItemRect.anchoredPosition = cardLocation + new Vector2((i % CardNumbersPerRow) * cardOffset.x, (i / CardNumbersPerRow) * cardOffset.y);

                    cardItemRect.CCSetAllAlpha(0);
                    cardItemRect.runAction(new CCFadeAllTo(1f, 0.1f));
                    // A 0.05 second stagger makes the rows pop in one after another.
                    yield return new WaitForSeconds(0.05f);
                }
            }
        }

        // The substituted players continue the index after the lineup cards, from the same origin
        // as the lineup cards above.
        var nowCardIds = GM.current.playerClub.nowCardIds;//被替换下来的球员
        // Substituted players get rows with their live goal count, or 0 when they are not in
        // teamA.
        if (nowCardIds.Count > 0)
        {
            var cardLocation = new Vector2(226.4f, -22.0f);
            var cardOffset = new Vector2(448, -28);
            int CardNumbersPerRow = 2;
            var ownerPrefab = CMM.current.ui.createPrefab<GameResultCardItem>();
            for (int i = 0, length = nowCardIds.Count; i < length; i++)
            {
                var changeCardId = nowCardIds[i];
                var baller = CoreGameManager.current.teamA.ballers.FirstOrDefault(a => a.data.id == changeCardId);
                var goal = 0;
                if (baller != null)
                {
                    goal = baller.statisticData.goalCount;
                }
                var card = playerClub.cards.FirstOrDefault(a => a.id == changeCardId);
                if (card != null)
                {
                    var cardItem = CMM.current.ui.show<GameResultCardItem>(cardExpsRealContent_, ownerPrefab);
                    cardItem.loadData(card, goal);
                    // Start and end use the card's own exp and level, so the bar just shows
                    // current progress with no level-up effect.
                    StartCoroutine(startProgressAnimation<CardLevel>(cardItem, cardItem.expsLoadingBar, cardItem.LV, card.exp, card.exp, card.level, card.level));
                    RectTransform cardItemRect = cardItem.transform as RectTransform;
                    // With 11 result cards, the first substitute uses slot 11, which is column 1,
                    // row 5, at (674.4, -22 - 140) = (674.4, -162).
                    int slot = i + (cards != null ? cards.Length : 0);
                    cardItemRect.anchoredPosition = cardLocation + new Vector2((slot % CardNumbersPerRow) * cardOffset.x, (slot / CardNumbersPerRow) * cardOffset.y);

                    cardItemRect.CCSetAllAlpha(0);
                    cardItemRect.runAction(new CCFadeAllTo(1f, 0.1f));
                    yield return new WaitForSeconds(0.05f);
                }
            }
        }
        #endregion
        #region 奖励物品
        // One reward item is added to outputs_ every 0.05 seconds, and a null items array adds
        // none.
        if (resultData.items != null)
        {
            for (int i = 0; i < resultData.items.Length; i++)
            {
                var item = resultData.items[i];
                CMM.current.ui.show<GameResultItem>(outputs_).loadData(item);
                yield return new WaitForSeconds(0.05f);
            }
        }
        #endregion

    }

    private bool isCardExpsContentShow = true;
    private IEnumerator loadAnalysisData()
    {
        // The flag is set before the first yield, so a repeated switchBoard call will not build
        // the rows twice.
        this.isLoadAnalysisData_ = true;

        //播放数据:每个数据都算单独的动画，一个个慢慢跳出来
        var resultData = GM.current.getDelivery<GetLaunchPataMatchChallengeResult>();
        // Rows are built only when both teams' statistics exist, and nothing is shown otherwise.
        if (resultData != null && resultData.our != null && resultData.their != null)
        {
            var analysisLocation = new Vector2(0f, VALIDATE_Y);
            var analysisOffset = new Vector2(0f, -37);
            int numberOfRow = 1;
            // Row order follows the key order of MatchData.NameKeys, and the same key reads both
            // teams' values.
            var keys = MatchData.NameKeys.Keys.ToArray();

            var ownerPrefab = CMM.current.ui.createPrefab<GameResultAnalysisItem>();
            for (int i = 0, length = keys.Length; i < length; i++)
            {
                var key = keys[i];
                string value1;
                string value2;
                if (resultData.our.isType<float>(key))
                {
                    // A float stat is treated as a ratio: it is scaled by 100, clamped to 0..100
                    // and printed with no decimals. 0.456 gives 46%, and 1.2 gives 100%.
                    var oldRadio = resultData.our.getValue<float>(key) * 100;
                    if (oldRadio > 100) oldRadio = 100;
                    else if (oldRadio < 0) oldRadio = 0;

                    var oldRadio2 = resultData.their.getValue<float>(key) * 100;
                    if (oldRadio2 > 100) oldRadio2 = 100;
                    else if (oldRadio2 < 0) oldRadio2 = 0;

                    value1 = string.Format("{0:f0}%", oldRadio);
                    value2 = string.Format("{0:f0}%", oldRadio2);
                }
                else
                {
                    value1 = string.Format("{0}", resultData.our.getValue<int>(key));
                    value2 = string.Format("{0}", resultData.their.getValue<int>(key));
                }
                var item = CMM.current.ui.show<GameResultAnalysisItem>(analysisRealContent_, ownerPrefab);
                item.loadData(MatchData.NameKeys[key],value1,value2);
                // Even rows turn their background off, which gives alternating row shading.
                if (i % 2 == 0)
                {
                    item.bgEnable = false;
                }

                RectTransform cardItemRect = item.transform as RectTransform;

                // numberOfRow is 1, so x never shifts and each row only moves down by 37.
                cardItemRect.anchoredPosition = analysisLocation + new Vector2((i % numberOfRow) * analysisOffset.x, (i / numberOfRow) * analysisOffset.y);

                cardItemRect.CCSetAllAlpha(0);
                cardItemRect.runAction(new CCFadeAllTo(1f, 0.1f));

                yield return new WaitForSeconds(0.05f);
            }
        }
    }

    // 球员升级动画
    private IEnumerator startProgressAnimation<T>(GameResultCardItem cardItem, CCLoadingBar loadingBar, Text lvText, float currentExp, float oldExp, int currentLevel, int oldLevel) where T : UpgradeLevel, new()
    {

        // 这里处理一下由于优化按经验算级数后会出现没有经验卡，导致入参数currentExp==-99的情况；
        if (currentExp == -99)
        {
            currentExp = 0;
        }

        // The text starts at the old level and then steps through each level crossed. The loop
        // always runs at least once, animating one bar fill per level from oldLevel to
        // currentLevel.
        lvText.text = "LV" + oldLevel.ToString();
        //at least once
        var clubLevels = CCEntityFactory.createBySource<T>();
        int newLevel;
        T currentEntiyLevel;
        int i = 0;
        do
        {
            newLevel = oldLevel + i;
            currentEntiyLevel = clubLevels.FirstOrDefault(a => a.id == newLevel);
            // Missing level data, or old exp already at or past the level's levelUpExp, shows the
            // max-level text with a full bar and ends the animation without the level-up effect.
            if (currentEntiyLevel == null)
            {
                //"已满级"
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1;
                yield break;
            }

            lvText.text = "LV" + currentEntiyLevel.id;

            if (newLevel == currentEntiyLevel.id && oldExp >= currentEntiyLevel.levelUpExp)
            {
                //"已满级"
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1;
                yield break;
            }

            loadingBar.setValue(oldExp, currentEntiyLevel.levelUpExp);
            // Only the first level waits 0.25 seconds, letting the bar show its starting fill
            // before it moves.
            if (i == 0)
                yield return new WaitForSeconds(0.25f);

            var tempCurrentExp = currentExp;
            var tempOldExp = oldExp;
            // For levels crossed on the way, the fill goes to levelUpExp; only the last level uses
            // currentExp. After the first level the fill starts from 0. For oldLevel 3,
            // currentLevel 5 and oldExp 40, level 3 runs from 40 to full, level 4 from 0 to full,
            // and level 5 from 0 to currentExp. When the level is unchanged there is one pass,
            // from oldExp to currentExp.
            if (newLevel < currentLevel)
            {
                tempCurrentExp = currentEntiyLevel.levelUpExp;
                if (newLevel != oldLevel)
                {
                    tempOldExp = 0;
                }
            }
            else if (newLevel != oldLevel)
            {
                tempOldExp = 0;
            }
            yield return StartCoroutine(loadingBar.setAnimationValue(tempCurrentExp, tempOldExp, currentEntiyLevel.levelUpExp));

            i++;
        } while (currentLevel > newLevel);
        // The level-up effect plays only if the last level reached is above oldLevel.
        if (currentEntiyLevel.id > oldLevel)
        {
            cardItem.loadFX();
        }


    }
    // 俱乐部升级动画
    private IEnumerator startProgressAnimation<T>(CCLoadingBar loadingBar, Text lvText, float currentExp, float oldExp, int currentLevel, int oldLevel) where T : UpgradeLevel, new()
    {
        // 这里处理一下由于优化按经验算级数后会出现没有经验卡，导致入参数currentExp==-99的情况；
        if (currentExp == -99)
        {
            currentExp = 0;
        }
        // The steps match the card overload, but there is no card item and no effect at the end.
        lvText.text = "LV" + oldLevel.ToString();
        //at least once
        var clubLevels = CCEntityFactory.createBySource<T>();
        int newLevel;
        int i = 0;
        do
        {
            newLevel = oldLevel + i;
            var currentEntiyLevel = clubLevels.FirstOrDefault(a => a.id == newLevel);
            if (currentEntiyLevel == null)
            {
                //"已满级"
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1;
                yield break;
            }

            lvText.text = "LV" + currentEntiyLevel.id;

            if (newLevel == currentEntiyLevel.id && oldExp >= currentEntiyLevel.levelUpExp)
            {
                //"已满级"
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1;
                yield break;
            }

            loadingBar.setValue(oldExp, currentEntiyLevel.levelUpExp);
            if (i == 0)
                yield return new WaitForSeconds(0.25f);

            var tempCurrentExp = currentExp;
            var tempOldExp = oldExp;
            if (newLevel < currentLevel)
            {
                tempCurrentExp = currentEntiyLevel.levelUpExp;
                if (newLevel != oldLevel)
                {
                    tempOldExp = 0;
                }
            }
            else if (newLevel != oldLevel)
            {
                tempOldExp = 0;
            }
            yield return StartCoroutine(loadingBar.setAnimationValue(tempCurrentExp, tempOldExp, currentEntiyLevel.levelUpExp));

            i++;
        } while (currentLevel > newLevel);
    }

    /// <summary>
    /// Toggles between the card rows and the analysis rows, relabels the analysis button, and loads
    /// the list that is about to be shown the first time it is needed.
    /// </summary>
    public IEnumerator switchBoard()
    {
        // The click sound plays before the busy check, so it is heard even when the call is
        // ignored.
        CMM.current.playSoundEffect("Audio/hitButton");
        if (this.isSwitchBoardBusy)
            yield break;

        this.isSwitchBoardBusy = true;

        // When the cards are showing, the button switches to offer the rewards view and the
        // analysis loads; otherwise it switches back and offers the statistics view. Each branch
        // clears the busy flag only after its 0.6 seconds of waiting.
        if (this.isCardExpsContentShow)
        {
            this.isCardExpsContentShow = false;
            //显示详细过程
            this.analysisButtonText_.text = l.localize("战利品");
            yield return new WaitForSeconds(0.1f);
            if (this.isLoadAnalysisData_ == false)
                this.StartCoroutine(this.loadAnalysisData());
            yield return new WaitForSeconds(0.5f);

            this.isSwitchBoardBusy = false;
            yield break;
        }
        this.isCardExpsContentShow = true;
        this.analysisButtonText_.text = l.localize("数据统计");
        //显示简化过程
        yield return new WaitForSeconds(0.1f);
        if (this.isLoadOutputData_ == false)
            this.StartCoroutine(this.loadOutputData());
        yield return new WaitForSeconds(0.5f);
       
        this.isSwitchBoardBusy = false;
        yield break;
    }


    public void clickPromoteCard()
    {
        if (this.isClothWear_ == false)
        {
            CMM.current.ui.showSingletonMessage(l.localize("没有可进阶球员!"), 1.5f);
            return;
        }
        // The index and flag are stored in GM before confirmOK loads the Community scene.
        GM.current.needPromoteCardIndex = this.clothWearCard_;
        GM.current.needPromoteCard = true;
        this.StartCoroutine(this.confirmOK());

    }

    private void clickStarPromoteCard()
    {
        if (this.isStarStone_ == false)
        {
            CMM.current.ui.showSingletonMessage(l.localize("没有可升星球员!"), 1.5f);
            return;
        }
        // This copies the same kind of state as clickPromoteCard, but for starring up, and then
        // leaves through confirmOK.
        GM.current.needStarPromoteCard = true;
        GM.current.starPromoteCardIndex = this.StarPromoteCard;
        this.StartCoroutine(this.confirmOK());
    }

    public void confirmClick()
    {
        // The coroutine starts first; the sound plays in the same call.
        this.StartCoroutine(this.confirmOK());
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    public IEnumerator confirmOK()
    {
        // The player did not win, which includes draws, so the three promote effects are hidden
        // before the loading board appears.
        if (this.ourGoal_ <= this.npcGoal_)
        {
            this.starUpFx_.gameObject.SetActive(false);
            this.tiShengFx_.gameObject.SetActive(false);
            this.shengJieFx_.gameObject.SetActive(false);
        }
        yield return new WaitForEndOfFrame();

        var match = GM.current.getDelivery<GetLaunchPataMatchChallengeResult>();
        var autoSave = true;

        // The result is synced into memory and the delivery is then cleared, so the loaders on
        // this board can no longer read it.
        if (match != null)
        {
            match.syncToMemory();
            GM.current.clearDelivery();
        }

        // autoSave is set true just above, so the loading board shows, there is a 0.7 second wait,
        // and the Community scene is loaded.
        if (autoSave)
        {
            CMM.current.ui.show<LoadingBoard>();
            yield return new WaitForSeconds(0.7f);
            CMM.current.LoadSceneLevel(CMSceneLevel.Community);
        }
        else
        {
            this.transform.CCClose(true);
        }
        yield break;
    }

    //分享/截屏

    [SerializeField]
    protected Image logoImage_;
    [SerializeField]
    protected Button shareButton_;

    /// <summary>
    /// The logo is shown and the share and confirm buttons are hidden so a screenshot captures only
    /// the result. waitForScreenShot restores them.
    /// </summary>
    private void shareButton_click()
    {
        if (!this.logoImage_.gameObject.activeSelf)
        {
            this.logoImage_.gameObject.SetActive(true);
        }

        if (this.shareButton_.gameObject.activeSelf)
        {
            this.shareButton_.gameObject.SetActive(false);
        }

        if (this.confirmButton_.gameObject.activeSelf)
        {
            this.confirmButton_.gameObject.SetActive(false);
        }
    }

    private IEnumerator waitForScreenShot()
    {
        // After 0.2 seconds a message shows for 1.5 seconds. Then the share and confirm buttons
        // come back, the logo hides, and the share chooser opens.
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

        yield break;
    }
}
