/*
 * Shows a guild league ranking with round and season tabs. Each time it is enabled, it fetches
 * both rankings, stores the lists and the player's own entries, and opens the round tab. If the
 * request fails, it opens the season tab with whatever lists are already stored. A tab click sets
 * the rank type, toggles the tab visuals and the empty-list tip, and restarts a coroutine that
 * rebuilds the list, pairing each row with a reward from the table loaded in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using System.Collections;

public class GuildLeagueRankBoard : CCMaskBehaviour {
    [SerializeField]
    private Button roundBtn_;
    [SerializeField]
    private Button seasonBtn_;
    [SerializeField]
    private GameObject roundSelect_;
    [SerializeField]
    private GameObject seasonSelect_;
    [SerializeField]
    private GameObject roundTitle_;
    [SerializeField]
    private GameObject seasonTitle_;

    [SerializeField]
    private Text tip_;
    [SerializeField]
    private RectTransform conter_;

    private GuildMatchRank myRoundScoreRank_;
    private GuildMatchRank mySeasonScoreRank_;
    private GuildMatchRank[] roundRankList_;
    private GuildMatchRank[] seasonRankList_;
    private IEnumerator reloadGuildLeagueRankIEnumerator_ = null;
    private SocietyMatchReward[] societyMatchReward;
    GuildMatchesRankType guildMatchesRankType_;

    void Awake()
    {
        seasonBtn_.onClick.AddListener(seasonClick);
        roundBtn_.onClick.AddListener(roundClick);
        societyMatchReward = CCEntityFactory.createBySource<SocietyMatchReward>();
    }
    void OnEnable()
    {
        StartCoroutine(guildLeagueRank());
    }
    //获取联赛排名
    IEnumerator guildLeagueRank()
    {

        var activityRequest = new GuildMatchScoreRankWrapper();
        yield return StartCoroutine(activityRequest.sync());
        if (activityRequest.hasServerError)
        {
            // On failure the season tab still opens, showing lists kept from an earlier fetch, or
            // the empty tip when there are none.
            seasonClick();
             yield break;
        }
       activityRequest.syncToMemory();
        myRoundScoreRank_ = activityRequest.myRoundScoreRank;
        mySeasonScoreRank_ = activityRequest.mySeasonScoreRank;
        seasonRankList_ = activityRequest.seasonRankList;
        roundRankList_ = activityRequest.roundRankList;
        roundClick();
    }
    private void buttonSelect(bool round)
    {
        roundSelect_.SetActive(round);
        seasonSelect_.SetActive(!round);
        roundTitle_.SetActive(round);
        seasonTitle_.SetActive(!round);
    }
    //本轮选择
    void roundClick()
    {
        // The type is set before load because the reward lookup and every item built by IELoad
        // read it.
        guildMatchesRankType_ = GuildMatchesRankType.Round;
        buttonSelect(true);
        tip_.gameObject.SetActive(roundRankList_  == null  ||  roundRankList_.Length == 0);
        tip_.text = "本轮无比赛消息！";
        load(roundRankList_, myRoundScoreRank_);
    }
    //本赛季选择
    void seasonClick()
    {
        // Same order as roundClick: the season type must be in place before rows and rewards are
        // built.
        guildMatchesRankType_ = GuildMatchesRankType.Season;
        buttonSelect(false);
        tip_.gameObject.SetActive(seasonRankList_ == null || seasonRankList_.Length == 0);
        tip_.text = "本季无比赛消息！";
        load(seasonRankList_, mySeasonScoreRank_);
    }
    public void load(GuildMatchRank[] guildMatchRank, GuildMatchRank myGuildMatchRank)
    {
        // Stopping the previous build keeps rows from two tabs from mixing when the tab is
        // switched mid-build.
        if (reloadGuildLeagueRankIEnumerator_ != null)
        {
            StopCoroutine(reloadGuildLeagueRankIEnumerator_);
        }
        reloadGuildLeagueRankIEnumerator_ = IELoad( guildMatchRank,  myGuildMatchRank);
        StartCoroutine(reloadGuildLeagueRankIEnumerator_);
    }
    IEnumerator IELoad(GuildMatchRank[] guildMatchRank, GuildMatchRank myGuildMatchRank)
    {
        UIExtend.CCRemoveAllChildren(conter_);
        // The player's own row goes first and only when its rank is nonzero; the other rows
        // follow, one per frame.
        if (myGuildMatchRank != null && myGuildMatchRank.rank != 0)
        {
            CMM.current.ui.show<GuildLeagueRankItem>(conter_).load(myGuildMatchRank , GetGuildMatchesReward(myGuildMatchRank.rank) , guildMatchesRankType_ , true);
        }

        if (guildMatchRank != null)
        {
            for (int i = 0, m = guildMatchRank.Length; i < m; i++)
            {
                CMM.current.ui.show<GuildLeagueRankItem>(conter_).load(guildMatchRank[i] ,GetGuildMatchesReward( guildMatchRank[i].rank) , guildMatchesRankType_, false);
                yield return new WaitForEndOfFrame();
            }
        } 
    }

    //奖励
    private SocietyMatchReward GetGuildMatchesReward(int rank)
    {
        // Returns the first reward whose type equals the current tab's value and whose inclusive
        // range holds the rank; for example, rank 5 matches a 4 to 10 entry. Returns null when
        // none does.
        for (int i = 0; i < societyMatchReward.Length; i++)
        {
            if (societyMatchReward[i].type == (int)guildMatchesRankType_ && rank >= societyMatchReward[i].rankMin && rank <= societyMatchReward[i].rankMax)
            {
                return societyMatchReward[i];
            }
        }
        return null;

    }

}
