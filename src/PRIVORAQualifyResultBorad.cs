/*
 * Shows a match result panel for the player's club and walks the player through follow-up screens
 * before it closes. loadDada fills the texts, the level bar and the star animation from a result
 * wrapper and stores that wrapper. It chooses the star display by match type, and through
 * getCoreGame it decides whether the next button first opens an attribute screen. nextClick then
 * reads the stored wrapper: each click either opens one follow-up board and returns with the panel
 * still open, or runs the closing steps and closes it. loadGuideData is the tutorial path, which
 * builds a result itself and passes it to loadDada.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
public class PRIVORAQualifyResultBorad : PRIVORAMaskBehaviour
{
[SerializeField]
protected Transform clubBorderTrans_;//俱乐部边框Trans
[SerializeField]
protected Text nameTxt;//名字
[SerializeField]
protected Text levelTxt;//等级
[SerializeField]
protected Text expTxt;//经验值
[SerializeField]
protected Text qualifyRankTxt;//排位排名
[SerializeField]
protected PRIVORAQualifyStar qualifyStar;//星级
[SerializeField]
protected PRIVORALoadingBar privoRaLoadingBar;//进度条
[SerializeField]
protected PRIVORAQualityStarSSSGroup starGroup_;
[SerializeField]
protected Text getScore;//获得积分
[SerializeField]
protected Text getExp;//获得经验
[SerializeField]
protected Text getRankScore;//获得排名积分
[SerializeField]
protected Text getRank;//获得排名
[SerializeField]
protected Text getMoney;//获得金币
[SerializeField]
protected Text getRecord;//获得战绩
[SerializeField]
protected Text getWin;//获得净胜球
[SerializeField]
protected Button nextBtn;//下一步
[SerializeField]
protected Text nextBtnTxt;
[SerializeField]
protected PRIVORADisplayItem reward_;//排位表演赛奖励(图标,+数量)
[SerializeField]
protected PRIVORAOneOnOneRankInfo oneOnOneRankInfo_;//一对一对战结果界面战绩排名相关信息


    /// <summary>
    /// Only loadDada sets this field, and Start reads its rank when it is already set; it stays
    /// null in Start if loadDada runs later, as with the tutorial result.
    /// </summary>
    private PRIVORAQualifyResulthWrapper privoRaQualifyResulthWrapper;
    /// <summary>
    /// Runs when the component starts. The chat message can only go out if loadDada has already
    /// run, because it checks the stored wrapper's rank.
    /// </summary>
    private void Start()
    {
        // The listener is added once here. nextClick reads the wrapper stored by loadDada, so the
        // panel must be loaded before the first click.
        nextBtn.onClick.AddListener(nextClick);
        // A win in a ranked match (rank 1 in a Qualify match) posts a world chat line naming the
        // club's last qualify level.
        if (DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.Qualify && privoRaQualifyResulthWrapper != null && privoRaQualifyResulthWrapper.rank == 1)
        {
            PRIVORAChatQualifyingMsg msg = new PRIVORAChatQualifyingMsg();
            msg.levelName = DFCGM.current.PRIVORAPlayerClub.lastQualifyName;
            string str = string.Format("实力象征!获得{0}级排位赛胜利!", msg.levelName);
            DFCGM.current.chatManager.SendChatInfo(str, PRIVORAChatChannel.World, PRIVORAChatType.Qualifying, 0, null, null, null, null, null, msg);
        }
    }

    //是否是第一次显示这个界面(有奖励的内层活动)
    bool isFirst = true;
    /// <summary>
    /// 加载数据
    /// </summary>
    /// <param name="privoRaQualifyResulth"></param>
    public void loadDada(PRIVORAQualifyResulthWrapper privoRaQualifyResulth)
    {
        // The reward icon starts hidden and is shown only by the Friendly, City and OneOnOne
        // branches below, and only when a reward exists.
        reward_.gameObject.SetActive(false);
        PRIVORAPlayerClubData privoRaPlayerClubData = DFCGM.current.PRIVORAPlayerClub;
        privoRaQualifyResulthWrapper = privoRaQualifyResulth;
        nameTxt.text = DFCGM.current.PRIVORAPlayerClub.name;
        if (oneOnOneRankInfo_ != null)
        {
            oneOnOneRankInfo_.LoadRankData(DFCGM.current.PRIVORAPlayerClub.id);
        }
        // Default label; the isFirst check further down may replace it with the confirm label.
        nextBtnTxt.text = DFCI.MatchCodelocalize("下一步");
        PRIVORAClubLevel[] privoRaClubLevels = PRIVORAEntityFactory.createBySource<PRIVORAClubLevel>();
        levelTxt.text = DFCI.MatchCodelocalize("俱乐部等级：") + privoRaQualifyResulth.level;
        // A rank of zero or below shows as 0, so a qualifyRank of -5 displays "0".
        qualifyRankTxt.text = DFCI.MatchCodelocalize("排位赛排名") + (privoRaQualifyResulth.qualifyRank > 0 ? privoRaQualifyResulth.qualifyRank : 0);
        // Looks up the club level whose id equals the result's level. If no level matches, the exp
        // text and the bar keep their previous values.
        for (int i = 0, max = privoRaClubLevels.Length; i < max; i++)
        {
            if (privoRaQualifyResulth.level == privoRaClubLevels[i].id)
            {
                expTxt.text = string.Format("({0} / {1})", privoRaQualifyResulth.exp, privoRaClubLevels[i].levelUpExp);
                privoRaLoadingBar.setValue(privoRaQualifyResulth.exp, privoRaClubLevels[i].levelUpExp);
            }
        }
        getRankScore.text = DFCI.MatchCodelocalize("排位积分") + privoRaQualifyResulth.getRankScore;
        getExp.text = DFCI.MatchCodelocalize("经验值") + privoRaQualifyResulth.getExp;
        getMoney.text = DFCI.MatchCodelocalize("金币") + privoRaQualifyResulth.getMoney;
        getRank.text = string.Format(DFCI.MatchCodelocalize("本场排名：<color=blue>{0}</color>"), privoRaQualifyResulth.rank);
        getScore.text = string.Format(DFCI.MatchCodelocalize("本场积分：<color=blue>{0}</color>"), privoRaQualifyResulth.getScore);
        // getRecord is read as wins, draws and losses at indices 0, 1 and 2, so it needs at least
        // three entries.
        getRecord.text = string.Format(DFCI.MatchCodelocalize("战绩：{0}胜{1}平{2}负"), privoRaQualifyResulth.getRecord[0], privoRaQualifyResulth.getRecord[1], privoRaQualifyResulth.getRecord[2]);
        getWin.text = string.Format(DFCI.MatchCodelocalize("净胜球：{0}"), privoRaQualifyResulth.getWinBall);
        // Double-row matches use the double-row score and doubleBorderId; every other match type
        // uses the qualify score and borderId.
        if (DFCGM.current.PRIVORAPlayerClub.IsDoubleRowMatch())
        {
            qualifyStar.loadData(privoRaPlayerClubData.gameDoubleRow.doubleRowSocre, false);
            // The club's stored score is read here as the animation's starting point, before
            // privoRaQualifyResulth.syncToMemory() runs further down; keep that order.
            qualifyStar.changeScore(privoRaPlayerClubData.gameDoubleRow.doubleRowSocre, privoRaQualifyResulth.gameDoubleRow.doubleRowSocre);
            // oldScore keeps the result's score so that changeScore can later animate from it.
            oldScore = privoRaQualifyResulth.gameDoubleRow.doubleRowSocre;
            DFCGM.current.PRIVORAPlayerClub.loadBorder(DFCGM.current.PRIVORAPlayerClub.id, privoRaQualifyResulth.doubleBorderId, DFCGM.current.PRIVORAPlayerClub.badgeId, clubBorderTrans_, PRIVORAMatchType.None, false);
        }
        else
        {
            qualifyStar.loadData(privoRaPlayerClubData.gameQualify.qualifySocre, false);
            qualifyStar.changeScore(privoRaPlayerClubData.gameQualify.qualifySocre, privoRaQualifyResulth.gameQualify.qualifySocre);
            oldScore = privoRaQualifyResulth.gameQualify.qualifySocre;
            DFCGM.current.PRIVORAPlayerClub.loadBorder(DFCGM.current.PRIVORAPlayerClub.id, privoRaQualifyResulth.borderId, DFCGM.current.PRIVORAPlayerClub.badgeId, clubBorderTrans_, PRIVORAMatchType.None, false);
        }

        if (isFirst)
        {
            // The || short-circuits, so a rank score of 0 never reaches getCoreGame. Otherwise a
            // false from getCoreGame means no attribute screen will follow, so the button shows
            // the confirm label at once.
            if (privoRaQualifyResulth.getRankScore == 0 || !getCoreGame(privoRaQualifyResulth.getRankScore))
            {
                nextBtnTxt.text = DFCI.MatchCodelocalize("确定");
                isFirst = false;
            }
        }
        nextBtn.gameObject.SetActive(true);
        // Runs after every read of the club's stored scores above. changeScore reads the club's
        // scores only after this point.
        privoRaQualifyResulth.syncToMemory();
        //好友赛状态 明星球员奖励
        if (DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.Friendly)
        {
            getRankScore.gameObject.SetActive(false);
            getMoney.gameObject.SetActive(false);
            getExp.gameObject.SetActive(false);
            if (privoRaQualifyResulth.itemGroup != null && privoRaQualifyResulth.itemGroup.groupItems != null && privoRaQualifyResulth.itemGroup.groupItems.Length > 0)
            {
                reward_.gameObject.SetActive(true);
                reward_.loadData(privoRaQualifyResulth.itemGroup.firstGroupItem, true);
            }
            // The third argument here is the fixed value 8, whereas ranked results further down
            // pass the match rank.
            starGroup_.loadStars(privoRaQualifyResulth.gameQualify.qualifySocre,privoRaQualifyResulth.gameQualify.qualifyStarNum,8);
            isFirst = false;
        }
        else if (DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.City)
        {
            getRankScore.gameObject.SetActive(false);
            getMoney.gameObject.SetActive(false);
            getExp.gameObject.SetActive(false);
            if (privoRaQualifyResulth.itemGroup != null && privoRaQualifyResulth.itemGroup.groupItems != null && privoRaQualifyResulth.itemGroup.groupItems.Length > 0)
            {
                reward_.gameObject.SetActive(true);
                reward_.loadData(privoRaQualifyResulth.itemGroup.firstGroupItem, true);
            }
            starGroup_.loadStars(privoRaQualifyResulth.gameQualify.qualifySocre, privoRaQualifyResulth.gameQualify.qualifyStarNum, 8);
            isFirst = false;
        }
        //一对一对战 明星球员奖励
        else if (DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.OneOnOne)
        {
            getRankScore.gameObject.SetActive(false);
            getMoney.gameObject.SetActive(false);
            getExp.gameObject.SetActive(false);
            if (privoRaQualifyResulth.itemGroup != null && privoRaQualifyResulth.itemGroup.groupItems != null && privoRaQualifyResulth.itemGroup.groupItems.Length > 0)
            {
                reward_.gameObject.SetActive(true);
                reward_.loadData(privoRaQualifyResulth.itemGroup.firstGroupItem, true);
            }
            starGroup_.loadStars(privoRaQualifyResulth.gameQualify.qualifySocre, privoRaQualifyResulth.gameQualify.qualifyStarNum, 8);
            isFirst = false;
        }
        else
        {
            // Any other match type keeps the reward texts and isFirst as set above and passes the
            // match rank to the star group.
            if (DFCGM.current.PRIVORAPlayerClub.IsDoubleRowMatch())
            {
                starGroup_.loadStars(privoRaQualifyResulth.gameDoubleRow.doubleRowSocre, privoRaQualifyResulth.gameDoubleRow.doubleRowStarNum, privoRaQualifyResulth.rank);
            }
            else
            {
                starGroup_.loadStars(privoRaQualifyResulth.gameQualify.qualifySocre, privoRaQualifyResulth.gameQualify.qualifyStarNum, privoRaQualifyResulth.rank);
            }
        }

    }

    /// <summary>
    /// 有没有解锁的内层活动
    /// </summary>
    /// <param name="RankScore"></param>
    /// <returns></returns>
    public bool getCoreGame(int RankScore)
    {
        PRIVORACoreGamePropType coreGamePropType;
        bool b = false;

        // Returns true for 0 without any lookup. A positive score selects the win type and a
        // negative one the lose type; for example, -3 selects resyktLose.
        if (RankScore == 0) return true;

        if (RankScore > 0)
        {
            coreGamePropType = PRIVORACoreGamePropType.resultWin;
        }
        else
        {
            coreGamePropType = PRIVORACoreGamePropType.resyktLose;
        }

        // The result is true only when the club's coreGamePror array holds at least one item whose
        // propType equals the selected type. A null or empty array gives false.
        if (DFCGM.current.PRIVORAPlayerClub.coreGamePror != null && DFCGM.current.PRIVORAPlayerClub.coreGamePror.Length > 0)
        {
            IEnumerable<PRIVORALineupItem> query = DFCGM.current.PRIVORAPlayerClub.coreGamePror.Where(a =>
            {
                return a.propType == (int)coreGamePropType;
            });
            if (query != null)
            {
                // Ordering by id does not change the outcome, which depends only on whether any
                // item matched.
                PRIVORALineupItem[] privoRaLineupItems = query.OrderByDescending(a =>
                {
                    return a.id;
                }).ToArray();
                if (privoRaLineupItems != null && privoRaLineupItems.Length > 0)
                {
                    return true;
                }
            }
        }

        return b;
    }
    /// <summary>
    /// Set while nextClick runs and cleared before each exit, so a repeated click during one run is
    /// ignored.
    /// </summary>
    bool isClick = false;

    private void nextClick()
    {
        if (isClick) return;
        isClick = true;
       

        //首次获得内层活动时弹出属性得分界面
        if (isFirst && privoRaQualifyResulthWrapper.getRankScore != 0 )
        {
            nextBtnTxt.text = DFCI.MatchCodelocalize("确定");
            PRIVORAQualifyResultItemBorad privoRaQualifyResultItemBorad = CMM.current.ui.show<PRIVORAQualifyResultItemBorad>("Prefabs/UI/Lineup/", transform);
            if (privoRaQualifyResulthWrapper.getRankScore > 0)
            {
                privoRaQualifyResultItemBorad.loadData(PRIVORACoreGamePropType.resultWin, this, privoRaQualifyResulthWrapper);
            }
            else
            {
                privoRaQualifyResultItemBorad.loadData(PRIVORACoreGamePropType.resyktLose, this, privoRaQualifyResulthWrapper);
            }
            isFirst = false;
            isClick = false;
            return;
        }
        else if(privoRaQualifyResulthWrapper.itemGroup!=null && privoRaQualifyResulthWrapper.itemGroup.groupItems != null && privoRaQualifyResulthWrapper.itemGroup.groupItems.Length > 0
             && DFCGM.current.PRIVORAPlayerClub.matchType != PRIVORAGameMatchType.Friendly
             && DFCGM.current.PRIVORAPlayerClub.matchType != PRIVORAGameMatchType.City
             && DFCGM.current.PRIVORAPlayerClub.matchType != PRIVORAGameMatchType.OneOnOne)//友谊赛没有彩蛋开箱界面
        {
            UIDFCExtend.PRIVORARemoveAllChildren(CMM.current.uiStay.transform);
            PRIVORAColoredEggBoard privoRaColoredEggBoard = CMM.current.ui.show<PRIVORAColoredEggBoard>("Prefabs/UI/Lineup/", transform);
            privoRaColoredEggBoard.loadData(privoRaQualifyResulthWrapper.itemGroup, this);
            isClick = false;
            return;
        }
        else if (privoRaQualifyResulthWrapper.rank < 4 && DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.City)
        {
            // Sorting by ascending rank puts the entry with the lowest rank value at index 0, and
            // that entry's lineup cards are shown.
            PRIVORAResultLogClubInfo[] privoRaResultLogClubInfos = privoRaQualifyResulthWrapper.resultLogClubInfos.OrderBy(a => a.rank).ToArray();
            PRIVORACupMatchWin privoRaCupMatchWin = CMM.current.ui.show<PRIVORACupMatchWin>("Prefabs/UI/CupMatch/");
            privoRaCupMatchWin.ShowReward(privoRaQualifyResulthWrapper.rank,privoRaQualifyResulthWrapper.itemGroup.firstGroupItem,privoRaQualifyResulthWrapper.cityMatchTypeId);
            privoRaCupMatchWin.loadData(privoRaResultLogClubInfos[0].lineupCards);
        }
        else
        {
            // Closing path for all other results: clears the club's result flag, switches back to
            // the home music, and syncs lineup and room data.
            DFCGM.current.PRIVORAPlayerClub.isQualifyResult = false;
            CMM.current.playBackgroudMusic("Audio/Home/community");
            DFCGM.current.PRIVORAPlayerClub.synLineupData();
            DFCGM.current.PRIVORAPlayerClub.ResetRoomData();
        }
        // Every path that reaches here runs the guide prompts. Speech 1107 opens when guide 1106
        // is passed and 1108 is not. Speech 1400 opens while 1402 is not passed and softGuideLevel
        // is false. Speech 10300 opens while 10304 is not passed and fetterOpen is true.
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1106) && !DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1108))
        {
            CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(1107);
        }
        if (!DFCGM.current.PRIVORAPlayerClub.passGuide(1402) && !DFCGM.current.PRIVORAPlayerClub.softGuideLevel)
        {
            CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(1400);
        }
        if (!DFCGM.current.PRIVORAPlayerClub.passGuide(10304) && DFCGM.current.PRIVORAPlayerClub.fetterOpen)
        {
            CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(10300);
        }
        isClick = false;
        UIDFCExtend.PRIVORAClose(transform);
    }

    /// <summary>
    /// 改变分数
    /// </summary>
    /// <param name="rankScore">赛后积分</param>
    public void changeScore(int rankScore)
    {
        // Writes the rank score label, then replays the star animation from oldScore, the result
        // score stored by loadDada, to the club's current double-row or qualify score.
        getRankScore.text = DFCI.MatchCodelocalize("排位积分：") + rankScore;
        if (DFCGM.current.PRIVORAPlayerClub.IsDoubleRowMatch())
        {
            qualifyStar.changeScore(oldScore, DFCGM.current.PRIVORAPlayerClub.gameDoubleRow.doubleRowSocre);
        }
        else
        {
            qualifyStar.changeScore(oldScore, DFCGM.current.PRIVORAPlayerClub.gameQualify.qualifySocre);
        }
        // Clearing isFirst keeps nextClick from opening the attribute board again.
        isFirst = false;
    }

    /// <summary>
    /// Set only in loadDada, from the result's double-row or qualify score depending on the match
    /// type.
    /// </summary>
    int oldScore;

    /// <summary>
    /// 新手引导加载
    /// </summary>
    public void loadGuideData()
    {
        // Cleared before loading so the tutorial result never opens the attribute board; loadDada
        // can clear this flag but never sets it.
        isFirst = false;
        StartCoroutine(IEloadGuideData());
    }

    IEnumerator IEloadGuideData()
    {
        CMM.current.playBackgroudMusic("Audio/Home/community");
        PRIVORAQualifyGuideResulthWrapper privoRaQualifyGuideResulthWrapper = new PRIVORAQualifyGuideResulthWrapper();
        privoRaQualifyGuideResulthWrapper.matchType = PRIVORAGameMatchType.Qualify;
        // Waits for the guide wrapper's sync. On a server error the coroutine ends and the panel
        // stays unfilled.
        yield return StartCoroutine(privoRaQualifyGuideResulthWrapper.sync());
        if (privoRaQualifyGuideResulthWrapper.hasServerError)
        {
            yield break;
        }
        // The record, goal difference and match score are set here after the sync: 2 wins, 0 draws
        // and 0 losses, a goal difference of 6 and a score of 10.
        privoRaQualifyGuideResulthWrapper.getRecord = new int[] { 2, 0, 0 };
        privoRaQualifyGuideResulthWrapper.getWinBall = 6;
        privoRaQualifyGuideResulthWrapper.getScore = 10;
        loadDada(privoRaQualifyGuideResulthWrapper);
        // The tutorial speech for 1000 and 1001 opens only after loadDada has filled the panel.
        CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(1000, 1001);
    }
}
