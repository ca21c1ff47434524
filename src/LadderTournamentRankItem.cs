/*
 * Fills one row of a ranking list from a SuperArenaData entry and, for the tactician ranks, makes
 * the row clickable to show that club's lineup. load sets the highlight, rank, a spawned border,
 * the names and the grade, then branches on HotspotRankType to add rewards or pick a cup
 * background. The entry is kept in superArenaData_ so that a later click can start
 * tacticianlineupClickValue. That coroutine fetches the club's data, builds an ArenaClub with
 * getRankLineUp and hands it to a ShareBoard. load therefore has to run before any click.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LadderTournamentRankItem : CCMaskBehaviour
{
    [SerializeField]
    protected GameObject star_;
    [SerializeField]
    private Image bg_;
    [SerializeField]
    protected Sprite[] bgGroup_;
    [SerializeField]
    protected RankIndexShow rankIndex_;
    [SerializeField]
    protected Transform clubBorderTrans_;
    [SerializeField]
    protected GameObject clubBorder_;
    [SerializeField]
    protected Text clubName_;
    [SerializeField]
    protected Text server_;
    [SerializeField]
    protected Text grade_;
    [SerializeField]
    private RectTransform contert_;
    [SerializeField]
    protected Button itemBtn_;
    [SerializeField]
    protected Text cupServer_;
    /// <summary>
    /// Indexed by myTacticianCurRound, so round 1 reads 32 and round 5 reads 2. A round above 5
    /// would throw IndexOutOfRangeException.
    /// </summary>
    private int[] cupMatchNumber = new int[] { 0, 32, 16, 8, 4, 2 };
    private SuperArenaData superArenaData_;

    public void load(SuperArenaData superArenaData, HotspotRankType type, bool isFirstMe = false)
    {
        this.superArenaData_ = superArenaData;
        // The star needs both club id and area id to match the player's. The background below
        // checks only club id plus isFirstMe.
        this.star_.gameObject.SetActive(superArenaData.clubId == GM.current.playerClub.id && superArenaData.areaId == CMM.current.user.areaId);
        this.bg_.sprite = superArenaData.clubId == GM.current.playerClub.id && isFirstMe? this.bgGroup_[0] :this.bgGroup_[1];
        this.rankIndex_.loadData(superArenaData.rank);
        // The prefab path ends with the id from GetBorderId. Passing false to SetParent keeps the
        // instance's local layout under clubBorderTrans_.
        GameObject origin = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.GetBorderId(superArenaData.borderId,superArenaData.clubId,superArenaData.areaId));
        this.clubBorder_ = (GameObject)UnityEngine.Object.Instantiate(origin);
        this.clubBorder_.transform.SetParent(this.clubBorderTrans_.transform, false);
        BorderAvter borderAvter = this.clubBorder_.GetComponent<BorderAvter>();
        borderAvter.load(superArenaData.badgeId, MatchType.None, false, true,true);
        borderAvter.loadWorldRank(superArenaData.clubId, superArenaData.areaId);
        this.clubName_.text = superArenaData.clubName;
        this.server_.text = superArenaData.serverName;
        this.cupServer_.text = superArenaData.serverName;
        this.grade_.text = superArenaData.grade.ToString();
        // Exactly one of the two server labels is visible. Cup mode shows cupServer_ and every
        // other type shows server_.
        this.cupServer_.gameObject.SetActive(type == HotspotRankType.TacticianRankCup);
        this.server_.gameObject.SetActive(!(type == HotspotRankType.TacticianRankCup));
        // Rewards are cleared before the switch so items from an earlier load do not pile up in
        // contert_.
        this.contert_.CCRemoveAllChildren();
        switch (type)
		{
            case HotspotRankType.LadderTournamentRank:
                // Ranks are 1-based here: rank 3 reads rewardList[2], and it is shown only when
                // the list has at least 3 entries.
                int rewardIndex = superArenaData.rank - 1;
                if (GM.current.playerClub.rewardList != null && GM.current.playerClub.rewardList.Length > rewardIndex)
                {
                     ShowReward(GM.current.playerClub.rewardList[rewardIndex]);
                }
                break;
            case HotspotRankType.TacticianRank:
                this.itemBtn_.onClick.AddListener(new UnityAction(this.itemClick));
                if (GM.current.playerClub.tacticianRewardList != null)
                {
                    foreach (var item in GM.current.playerClub.tacticianRewardList)
                    {
                        // Both bounds are inclusive. Every bracket that contains the rank adds its
                        // items, so overlapping brackets show all of their rewards.
                        if (superArenaData.rank >= item.rankMin && superArenaData.rank <= item.rankMax)
                        {
                            ShowReward(item.itemGroup);
                        }
                    }
                }
                break;
            case HotspotRankType.TacticianRankCup:
                // Example: in round 2, 16 / 2 = 8, so ranks 1 to 8 get bgGroup_[2]. The round > 0
                // check keeps round 0, whose entry is 0, from matching.
                if (superArenaData.rank <= this.cupMatchNumber[GM.current.playerClub.myTacticianCurRound] / 2
                    && GM.current.playerClub.myTacticianCurRound > 0)
                {
                    this.bg_.sprite = this.bgGroup_[2];
                }
                this.itemBtn_.onClick.AddListener(new UnityAction(this.itemClick));
                // Cup rows show no rewards, and the grade text is moved to a fixed local position
                // instead.
                this.contert_.gameObject.SetActive(false);
                this.grade_.transform.localPosition = new Vector3(-333, 6, 0);
                break;
            }
    }
    /// <summary>
    /// Adds one RewardItem under contert_ for each item in the group. A null groupItems adds
    /// nothing.
    /// </summary>
    private void ShowReward(ItemGroup itemGroup)
    {
        if (itemGroup.groupItems != null)
        {
            foreach (var item in itemGroup.groupItems)
            {
                CMM.current.ui.show<RewardItem>(this.contert_).loadData(item, true);
            }
        }
    }

    private void itemClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Uses the ids stored by load, not values passed in by the click.
        StartCoroutine(this.tacticianlineupClickValue(this.superArenaData_.clubId, this.superArenaData_.areaId));
    }

    public IEnumerator tacticianlineupClickValue(int clubId, int areaId)
    {
        GetTacticianClubInfoWrapper wrapper = new GetTacticianClubInfoWrapper();
        wrapper.clubId = clubId;
        wrapper.areaId = areaId;
        wrapper.cupMatch = GM.current.playerClub.tacticianCupMatch;
        // Waits for the request to finish. On a server error the coroutine ends without writing
        // memory or opening any board.
        yield return this.StartCoroutine(wrapper.sync());
        if (!wrapper.hasServerError)
        {
            wrapper.syncToMemory();
            // Both lineups are resolved against the same tacticianCards set returned for this
            // club.
            Card[] cardlistself = GM.current.playerClub.getLineupCards(wrapper.tacticianLineup, wrapper.tacticianCards);
            Card[] chardlist = GM.current.playerClub.getLineupCards(wrapper.tacticianLineupGuest, wrapper.tacticianCards);
            // Assembles the club shown on the board from tacticianClub's fields and both converted
            // lineups.
            ArenaClub arenaClub = new ArenaClub();
            arenaClub.id = wrapper.clubId;
            arenaClub.borderId = wrapper.tacticianClub.borderId;
            arenaClub.clubName = wrapper.tacticianClub.clubName;
            arenaClub.badgeId = wrapper.tacticianClub.badgeId;
            arenaClub.commonAttribute = new CommonAttribute();
            arenaClub.commonAttribute.jerseyId = wrapper.tacticianClub.jerseyId;
            arenaClub.commonAttribute.clubLevel = wrapper.tacticianClub.level;
            arenaClub.commonAttribute.societyName = wrapper.tacticianClub.societyName;
            arenaClub.commonAttribute.societyId = wrapper.tacticianClub.societyId;
            arenaClub.commonAttribute.vipLevel = wrapper.tacticianClub.vipLevel;
            arenaClub.tmpTotalCardList = wrapper.tacticianTotalCardList;
            arenaClub.lineup = this.getRankLineUp(wrapper.tacticianLineup);
            arenaClub.lineupGuest = this.getRankLineUp(wrapper.tacticianLineupGuest);
            arenaClub.lineupGuestCards = chardlist;
            arenaClub.lineupCards = cardlistself;
            arenaClub.clubAreaId = wrapper.tacticianClub.areaId;
            ShareBoard shareBoard = CMM.current.ui.show<ShareBoard>();
            // The flag is set after the board is shown but before its data is loaded, and the
            // board's secretary is hidden first.
            GM.current.playerClub.isShareBoard = true;
            shareBoard.NotShowSecretary();
            shareBoard.loadDataFromGuildMatch(arenaClub, cardlistself, wrapper.tacticianClub.serverName, false);
        }
    }
    /// <summary>
    /// Copies the eight lineup fields the board needs into a new RankLineUpData. It is used for
    /// both the own and the guest lineup.
    /// </summary>
    public RankLineUpData getRankLineUp(Lineup lineup)
    {
        RankLineUpData rankLineUpData = new RankLineUpData();
        rankLineUpData.strength = lineup.strength;
        rankLineUpData.captainCardId = lineup.captainCardId;
        rankLineUpData.formationId = lineup.formationId;
        rankLineUpData.cardStartingIds = lineup.cardStartingIds;
        rankLineUpData.coachId = lineup.coachId;
        rankLineUpData.tmpFormationBuff = lineup.tmpFormationBuff;
        rankLineUpData.newTacticsAttackId = lineup.newTacticsAttackId;
        rankLineUpData.newTacticsDefendId = lineup.newTacticsDefendId;
        return rankLineUpData;
    }
}
