/*
 * Shows one ranking row. loadData displays the club's border, name and grade, or a placeholder
 * when the entry is null. It then clears and refills the reward icons based on the rank type.
 * Ladder rows take their reward by row index from the player club's rewardList. Tactician rows
 * show every reward group whose rank range contains the club's rank. For PVP arena and tactician
 * rows, a tap fetches that club's tactician info and opens ShareBoard; getRankLineUp converts each
 * Lineup for that view.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
public class LadderTournamentItem : MonoBehaviour
{
    [SerializeField]
    protected Text NameText_;
    [SerializeField]
    protected Text GradeText_;
    [SerializeField]
    protected RectTransform clubBorderTrans_;
    [SerializeField]
    protected GameObject clubBorder_;
    [SerializeField]
    protected GameObject Group_;
    [SerializeField]
    protected GameObject Nothing_;
    [SerializeField]
    protected RectTransform contentRewards;
    [SerializeField]
    protected Button itemBtn_;
    /// <summary>
    /// Kept so that itemClick can read the club and area ids. It is null for empty rows, and
    /// tapping such a row does nothing.
    /// </summary>
    private SuperArenaData superArenaData_;
    public void loadData(SuperArenaData superArenaData, int index, HotspotRankType type)
    {
        superArenaData_ = superArenaData;
        // Exactly one of the two groups is active, which depends only on whether an entry was
        // passed.
        Group_.SetActive(superArenaData != null);
        Nothing_.SetActive(superArenaData == null);
        if (superArenaData != null)
        {
            // The border id is resolved through the player club from the entry's border, club and
            // area ids.
            string prefabPath_ = "Prefabs/Border/" + GM.current.playerClub.GetBorderId(
            superArenaData.borderId, superArenaData.clubId, superArenaData.areaId);
            UIExtend.CCRemoveAllChildren(clubBorderTrans_);
            GameObject prbBorder = ZalsaRexManager.loadAsset<GameObject>(prefabPath_);
            clubBorder_ = UnityEngine.Object.Instantiate(prbBorder) as GameObject;
            clubBorder_.transform.SetParent(clubBorderTrans_.transform, false);
            BorderAvter borderAvter_ = clubBorder_.GetComponent<BorderAvter>();
            borderAvter_.load(superArenaData.badgeId, MatchType.None, false, true, true);
            borderAvter_.loadWorldRank(superArenaData.clubId, superArenaData.areaId);
            // Text
            NameText_.text = superArenaData.clubName;
            GradeText_.text = superArenaData.grade.ToString();
        }
        // The reward icons are cleared on every call, even for a null entry, so a reused row never
        // keeps the rewards it showed before.
        UIExtend.CCRemoveAllChildren(contentRewards);
        switch (type)
        {
            case HotspotRankType.LadderTournamentRank:
                {
                    // Ladder rewards are matched by position: row 0 uses rewardList[0]. A row
                    // whose index is past the end of the list shows no rewards.
                    if (GM.current.playerClub.rewardList != null && GM.current.playerClub.rewardList.Length > index)
                    {
                        //奖励
                        if (GM.current.playerClub.rewardList[index].groupItems != null)
                        {
                            ItemGroupItem[] itemGroupItems = GM.current.playerClub.rewardList[index].groupItems;
                            for (int i = 0; i < itemGroupItems.Length; i++)
                            {
                                NoBgRewardItem itemVar = CMM.current.ui.show<NoBgRewardItem>(contentRewards);
                                itemVar.loadData(itemGroupItems[i], true);
                                itemVar.changeNumColor(Color.white);
                                itemVar.changeNumPos(new Vector3(-25f, -10f, 0f));
                                itemVar.ShowSpecialNum("x" + itemGroupItems[i].number);
                                itemVar.changeNumScale(new Vector3(0.9f, 0.9f, 0.9f));
                                itemVar.changeNumStyle(FontStyle.Bold);
                            }
                        }
                    }
                    break;
                }
            case HotspotRankType.PVPArenaRank:
            case HotspotRankType.TacticianRank:
                {
                    // The listener is replaced on every load, so loading the same row more than once
                    // keeps a single handler.
                    if (itemBtn_ != null)
                    {
                        // Removing the listener first keeps a single handler even when the same
                        // row is loaded again.
                        itemBtn_.onClick.RemoveListener(itemClick);
                        itemBtn_.onClick.AddListener(itemClick);
                    }
                    // Only the tactician type shows rewards in this branch. PVP arena rows get the
                    // click handler but no reward icons.
                    if (GM.current.playerClub.tacticianRewardList != null && superArenaData != null &&
                        type == HotspotRankType.TacticianRank)
                    {
                        //奖励
                        TacticianReward[] itemGroupItems = GM.current.playerClub.tacticianRewardList;
                        for (int i = 0; i < itemGroupItems.Length; i++)
                        {
                            // Both range ends are inclusive. For example, rank 3 with ranges 1–3
                            // and 3–10 shows both groups, one after the other.
                            if (superArenaData.rank >= itemGroupItems[i].rankMin &&
                                superArenaData.rank <= itemGroupItems[i].rankMax)
                            {
                                ShowReward(itemGroupItems[i].itemGroup);
                            }
                        }
                    }
                    break;
                }
        }
    }
    /// <summary>
    /// Adds icons to contentRewards without clearing it first, because loadData has already cleared
    /// it. The styling matches the ladder branch in loadData.
    /// </summary>
    private void ShowReward(ItemGroup itemGroup)
    {
        //奖励
        if (itemGroup.groupItems != null)
        {
            ItemGroupItem[] itemGroupItems = itemGroup.groupItems;
            for (int i = 0; i < itemGroupItems.Length; i++)
            {
                NoBgRewardItem itemVar = CMM.current.ui.show<NoBgRewardItem>(contentRewards);
                itemVar.loadData(itemGroupItems[i], true);
                itemVar.changeNumColor(Color.white);
                itemVar.changeNumPos(new Vector3(-25f, -10f, 0f));
                itemVar.ShowSpecialNum("x" + itemGroupItems[i].number);
                itemVar.changeNumScale(new Vector3(0.9f, 0.9f, 0.9f));
                itemVar.changeNumStyle(FontStyle.Bold);
            }
        }
    }
    private void itemClick()
    {
        if (superArenaData_ == null)
        {
            return;
        }
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(tacticianlineupClickValue(superArenaData_.clubId, superArenaData_.areaId));
    }
    /// <summary>
    /// Asks the server for the club's tactician data using the player club's tacticianCupMatch. A
    /// server error ends the coroutine without any message.
    /// </summary>
    public IEnumerator tacticianlineupClickValue(int clubId, int areaId)
    {
        GetTacticianClubInfoWrapper getTacticianClubInfoWrapper = new GetTacticianClubInfoWrapper();
        getTacticianClubInfoWrapper.clubId = clubId;
        getTacticianClubInfoWrapper.areaId = areaId;
        getTacticianClubInfoWrapper.cupMatch = GM.current.playerClub.tacticianCupMatch;
        yield return StartCoroutine(getTacticianClubInfoWrapper.sync());
        if (getTacticianClubInfoWrapper.hasServerError)
        {
            yield break;
        }
        getTacticianClubInfoWrapper.syncToMemory();
        // The starting lineup and the guest lineup are both resolved against the same
        // tacticianCards pool.
        Card[] clickLineup = GM.current.playerClub.getLineupCards(getTacticianClubInfoWrapper.tacticianLineup, getTacticianClubInfoWrapper.tacticianCards);
        Card[] clickLineupGuest = GM.current.playerClub.getLineupCards(getTacticianClubInfoWrapper.tacticianLineupGuest, getTacticianClubInfoWrapper.tacticianCards);
        ArenaClub clickClub = new ArenaClub();
        clickClub.id = getTacticianClubInfoWrapper.clubId;
        clickClub.borderId = getTacticianClubInfoWrapper.tacticianClub.borderId;
        clickClub.clubName = getTacticianClubInfoWrapper.tacticianClub.clubName;
        clickClub.badgeId = getTacticianClubInfoWrapper.tacticianClub.badgeId;
        // commonAttribute is built here from the tacticianClub fields, unlike the board's own-club
        // view, which takes it from its response.
        clickClub.commonAttribute = new CommonAttribute();
        clickClub.commonAttribute.jerseyId = getTacticianClubInfoWrapper.tacticianClub.jerseyId;
        clickClub.commonAttribute.clubLevel = getTacticianClubInfoWrapper.tacticianClub.level;
        clickClub.commonAttribute.societyName = getTacticianClubInfoWrapper.tacticianClub.societyName;
        clickClub.commonAttribute.societyId = getTacticianClubInfoWrapper.tacticianClub.societyId;
        clickClub.commonAttribute.vipLevel = getTacticianClubInfoWrapper.tacticianClub.vipLevel;
        clickClub.tmpTotalCardList = getTacticianClubInfoWrapper.tacticianTotalCardList;
        clickClub.lineup = getRankLineUp(getTacticianClubInfoWrapper.tacticianLineup);
        clickClub.lineupGuest = getRankLineUp(getTacticianClubInfoWrapper.tacticianLineupGuest);
        clickClub.lineupGuestCards = clickLineupGuest;
        clickClub.lineupCards = clickLineup;
        clickClub.clubAreaId = getTacticianClubInfoWrapper.tacticianClub.areaId;
        ShareBoard shareBoard = CMM.current.ui.show<ShareBoard>();
        shareBoard.NotShowSecretary();

        // Only the starting lineup cards are passed here, together with the club's server name.
        // The guest cards reach the view through clickClub.
        shareBoard.loadDataFromGuildMatch(clickClub, clickLineup, getTacticianClubInfoWrapper.tacticianClub.serverName, false);
        // The flag is set on the player club after ShareBoard has been shown and loaded.
        GM.current.playerClub.isShareBoard = true;
    }
    //转换
    public RankLineUpData getRankLineUp(Lineup lineup)
    {
        // Copies the fields one by one into the rank data type. lineup must not be null, since its
        // fields are read directly.
        RankLineUpData rankLineUp = new RankLineUpData();
        rankLineUp.strength = lineup.strength;
        rankLineUp.captainCardId = lineup.captainCardId;
        rankLineUp.formationId = lineup.formationId;
        rankLineUp.cardStartingIds = lineup.cardStartingIds;
        rankLineUp.coachId = lineup.coachId;
        rankLineUp.tmpFormationBuff = lineup.tmpFormationBuff;
        rankLineUp.newTacticsAttackId = lineup.newTacticsAttackId;
        rankLineUp.newTacticsDefendId = lineup.newTacticsDefendId;
        return rankLineUp;
    }
}
