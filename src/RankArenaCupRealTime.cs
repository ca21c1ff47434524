/*
 * Ranking row for the current arena cup. loadData fills the same five para texts as the
 * previous-cup row, then works out the weekly reward. It takes the ArenaSettlement tier whose
 * rankMin to rankMax range holds cupNumbers, and for ranks 1 to 3 merges in the matching
 * ArenaSettlementExtra items before showing them in conter_. The row's button fetches the club by
 * clubId and opens its lineup in a ShareBoard; the star marks the player's own club.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class RankArenaCupRealTime : RankItem
{
    [SerializeField]
    protected Text winGoalText_;
    [SerializeField]
    protected Text loseGoalText_;
    [SerializeField]
    protected Text winTimesText_;
    [SerializeField]
    protected Text loseTimesText_;
    [SerializeField]
    protected Text drawTimesText_;
    [SerializeField]
    private RectTransform conter_;
    [SerializeField]
    protected Button button_;
    [SerializeField]
    protected GameObject Star_;
    public override void loadData(RankData rankData)
    {
        if (IFix.WrappersManagerImpl.IsPatched(33992))
        {
            IFix.WrappersManagerImpl.GetPatch(33992).__Gen_Wrap_7(this, rankData); return;
        }

        // Stored because lineupClickValueRoutine and the star check read clubId, name, badge and
        // border from it.
        rankData_ = rankData;
        base.loadData(rankData);
        winGoalText_.text = rankData.para4.ToString();
        loseGoalText_.text = rankData.para5.ToString();
        winTimesText_.text = rankData.para1.ToString();
        loseTimesText_.text = rankData.para2.ToString();
        drawTimesText_.text = rankData.para3.ToString();
        ArenaSettlement[] arenaS = CCEntityFactory.createBySource<ArenaSettlement>();
        // Tier 0 is the default, used when no range holds cupNumbers.
        int lenth = 0;
        for (int i = 0; i < arenaS.Length; i++)
        {
            // Both bounds are inclusive and the first matching tier wins; with tiers 1-10 and
            // 11-50, cupNumbers 30 picks index 1.
            if (rankData.cupNumbers >= arenaS[i].rankMin && rankData.cupNumbers <= arenaS[i].rankMax)
            {
                lenth = i;
                break;
            }
        }
        ItemGroupItem[] items = null;
        UIExtend.CCRemoveAllChildren(conter_);

        items = arenaS[lenth].itemGroupWeek.groupItems;

        // Ranks 1, 2 and 3 take entries 0, 1 and 2 of the extra table, added on top of the tier
        // rewards.
        if (rankData.rank < 4)
        {      //前三名
            ArenaSettlementExtra[] arenaSe = CCEntityFactory.createBySource<ArenaSettlementExtra>();
            ItemGroupItem[] itemse = null;
            if (rankData.rank == 1)
            {
                itemse = arenaSe[0].itemGroupWeek.groupItems;
            }
            else if (rankData.rank == 2)
            {
                itemse = arenaSe[1].itemGroupWeek.groupItems;
            }
            else if (rankData.rank == 3)
            {
                itemse = arenaSe[2].itemGroupWeek.groupItems;
            }
            // The tier items are copied into new objects, so the merge below does not write into
            // the tier's own entries.
            ArrayList temp = new ArrayList();
            for (int i=0;i<items.Length;i++)
            {
                 ItemGroupItem item = new ItemGroupItem();
                item.type = items[i].type;
                item.id = items[i].id;
                item.number = items[i].number;
                temp.Add(item);
            }
            ItemGroupItem[] items1=(ItemGroupItem[])temp.ToArray(typeof(ItemGroupItem));
            // A bonus entry with the same type and id as a listed item adds its number to that
            // item (100 of A plus 50 of A gives 150). A bonus entry with no match is appended as a
            // new item.
            for (int i = 0; i < itemse.Length; i++)
            {
                bool isSame = false;
                for(int s=0;s< items1.Length; s++)
                {
                    if (itemse[i].type == items1[s].type && itemse[i].id == items1[s].id)
                    {
                        isSame = true;
                        items1[s].number += itemse[i].number;
                        break;
                    }
                }
                if (!isSame)
                {
                    ItemGroupItem item = new ItemGroupItem();
                    item.type = itemse[i].type;
                    item.id = itemse[i].id;
                    item.number = itemse[i].number;
                    temp.Add(item);
                }
            }
            // Rebuilt from temp so the appended bonus items are included; the earlier items1 held
            // only the tier copies.
            items1 = (ItemGroupItem[])temp.ToArray(typeof(ItemGroupItem));
            temp.Clear();
            for (int i = 0, n = items1.Length; i < n; i++)
            {
                CMM.current.ui.show<NoBgRewardItem>(conter_).loadData(items1[i], true);
            }
        }
        else
        {
            // From rank 4 on, the tier items are shown unchanged.
            for (int i = 0, n = items.Length; i < n; i++)
            {
                CMM.current.ui.show<NoBgRewardItem>(conter_).loadData(items[i], true);
            }
        }
        button_.onClick.AddListener(showLineupClick);
        // The star shows only when the row's club is the player's club.
        Star_.SetActive(rankData_.clubId == GM.current.playerClub.id);
    }

    void showLineupClick()
    {
        if (IFix.WrappersManagerImpl.IsPatched(33993))
        {
            IFix.WrappersManagerImpl.GetPatch(33993).__Gen_Wrap_2(this); return;
        }

        StartCoroutine(lineupClickValue());
    }

    IEnumerator lineupClickValue()
    {
        if (IFix.WrappersManagerImpl.IsPatched(33994))
        {
            return IFix.WrappersManagerImpl.GetPatch(33994).__Gen_Wrap_11(this);
        }

        return lineupClickValueRoutine();
    }

    IEnumerator lineupClickValueRoutine()
    {
        var sme = new GetSocietyClubInfoByIdWrapper();
        sme.societyClubId = rankData_.clubId;
        // If the server returns an error, nothing opens.
        yield return StartCoroutine(sme.sync());
        if (!sme.hasServerError)
        {
            sme.syncToMemory();
            // The ShareBoard club combines the row's name, badge and border with the lineup and
            // attributes just fetched.
            ArenaClub arenaClub = new ArenaClub();
            arenaClub.id = rankData_.clubId;
            arenaClub.borderId = rankData_.borderId;
            arenaClub.clubName = rankData_.clubName;
            arenaClub.badgeId = rankData_.badgeId;
            arenaClub.commonAttribute = sme.commonAttribute;
            arenaClub.tmpTotalCardList = sme.tmpTotalCardList;
            arenaClub.lineup = sme.lineup;
            arenaClub.lineupGuest = sme.lineupGuest;
            arenaClub.lineupGuestCards = sme.lineupGuestCards;
            arenaClub.lineupCards = sme.lineupCards;
            // The area id comes from the current user, not from the row.
            arenaClub.clubAreaId = CMM.current.user.areaId;
            
            CMM.current.ui.show<ShareBoard>().loadData(arenaClub, sme.lineupCards);

    }

}
}
