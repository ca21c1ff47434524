/*
 * Shows the player's own entry on a ranking screen, on top of RankItem. loadData resets the
 * effects, the stats panel and the cup text, removes the tap listener, and lets the base class
 * load the data. It then writes para1 as the highest value and picks a display by RankType.
 * Strength types compare the rank with oldRankValue to show an up or down effect. Star and
 * collection types only show the value. The live arena cup type hides the value and lists weekly
 * cup rewards, plus extra rewards for ranks 1 to 3. All of these types make the button open the
 * club's lineup on a ShareBoard; other types keep only the reset state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class RankSelfInfoType : RankItem
{   
    [SerializeField]
    protected Text describeText_;
    [SerializeField]
    protected Text highestText_;
    [SerializeField]
    protected RectTransform goodEffect_;
    [SerializeField]
    protected RectTransform badEffect_;
   
    [SerializeField]
    protected Text oldRankNumberText_;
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
    protected Button button_;
    [SerializeField]
    RectTransform conter_;
    RankData rankSelfData_;

    public override void loadData(RankData rankSelfData)
    {
        rankSelfData_ = rankSelfData;
        goodEffect_.gameObject.SetActive(false);
        badEffect_.gameObject.SetActive(false);
        winGoalText_.transform.parent.gameObject.SetActive(false);
        cupNumberText_.gameObject.SetActive(false);
        // Effects and panels are reset before the switch, so a reused row keeps nothing from the
        // previous rank type.
        button_.onClick.RemoveListener(showLineupClick);
        base.loadData(rankSelfData);
        // para1 is written for every rank type, including the cup type, which then hides this
        // text.
        highestText_.text = rankSelfData.para1.ToString();
        // The Chinese strings are the on-screen labels for each ranking. Cases with only a break
        // show just what the base class and the resets above leave.
        switch ((RankType)rankSelfData.rankType)
        {
            case RankType.RankStrengthStart:        //阵容实力
                describeText_.text = "阵容实力：";
                showType1Value();
                // The listener is removed at the start of every load, so one tap starts the
                // request once.
                button_.onClick.AddListener(showLineupClick);
                break;
            case RankType.RankStrengthAll:      //全员战斗力
                describeText_.text = "全员战斗力：";
                showType1Value();
                button_.onClick.AddListener(showLineupClick);
                break;
            case RankType.RankStrengthStar://球员总星级
                describeText_.text = "球员总星级：";
				showType1_1Value();
                button_.onClick.AddListener(showLineupClick);
                break;
            case RankType.RankCarrerStar:
                describeText_.text = "生涯赛总星级：";
				showType1_1Value();
                button_.onClick.AddListener(showLineupClick);
                break;
            case RankType.RankCarrerEliteStar:
                describeText_.text = "精英生涯赛总星级：";
				showType1_1Value();
				button_.onClick.AddListener(showLineupClick);
                break;
		case RankType.RankCollectBadge:
			describeText_.text = "队徽总数：";
			showType1_1Value();
			button_.onClick.AddListener(showLineupClick);
			break;
		case RankType.RankCollectCloth:
			describeText_.text = "球衣总数：";
			showType1_1Value();
			button_.onClick.AddListener(showLineupClick);
			break;

		case RankType.RankArenaCupRealTime://奖杯
                showType2Value();
                button_.onClick.AddListener(showLineupClick);
                break;

            case RankType.RankArena://精英杯
            case RankType.RankArenaCupLastTime:
            case RankType.RankArenaBigWinNow:
            case RankType.RankArenaShootNow:
            case RankType.RankArenaAssistNow:
            case RankType.RankCarrer:
            case RankType.RankTopic:       //专题
            case RankType.RankTopicActive:      //专题赛事积分
            case RankType.RankCollect:      //藏品数
            case RankType.RankCollectBoarder:      //边框个数
            case RankType.RankSociety:      //公会
            case RankType.RankSocietyActive:
                break;

            default:
                break;
        }       
    }
    
    void showType1Value()
    {
        highestText_.gameObject.SetActive(true);
        describeText_.gameObject.SetActive(true);
        // The comparison is purely numeric: rank 8 with oldRankValue 5 shows goodEffect_, rank 3
        // with 5 shows badEffect_, and equal values show neither.
        if (rankSelfData_.rank > rankSelfData_.oldRankValue)
        {
            goodEffect_.gameObject.SetActive(true);
        }
        else if (rankSelfData_.rank < rankSelfData_.oldRankValue)
        {
            badEffect_.gameObject.SetActive(true);
        }

    }

    void showType2Value()
    {
        goodEffect_.gameObject.SetActive(false);
        badEffect_.gameObject.SetActive(false);
        oldRankNumberText_.gameObject.SetActive(false);
        // The stats panel is switched on, but each of its five texts is filled from para1 to para5
        // and then deactivated below.
        winGoalText_.transform.parent.gameObject.SetActive(true);
        describeText_.gameObject.SetActive(false);
        cupNumberText_.gameObject.SetActive(true);
        highestText_.gameObject.SetActive(false);
        winGoalText_.text = rankSelfData_.para4.ToString();
        loseGoalText_.text = rankSelfData_.para5.ToString();
        winTimesText_.text = rankSelfData_.para1.ToString();
        loseTimesText_.text = rankSelfData_.para2.ToString();
        drawTimesText_.text = rankSelfData_.para3.ToString();
        winGoalText_.gameObject.SetActive(false);
        loseGoalText_.gameObject.SetActive(false);
        winTimesText_.gameObject.SetActive(false);
        loseTimesText_.gameObject.SetActive(false);
        drawTimesText_.gameObject.SetActive(false);
        //显示奖杯章节奖励
        ArenaSettlement[] arenaSettlements = CCEntityFactory.createBySource<ArenaSettlement>();
        int index = 0;
        for (int i = 0; i < arenaSettlements.Length; i++)
        {
            if (rankSelfData_.cupNumbers >= arenaSettlements[i].rankMin && rankSelfData_.cupNumbers <= arenaSettlements[i].rankMax)
            {
                index = i;
                break;
            }
        }
        ItemGroupItem[] itemGroup = null;
        // Existing reward items are removed from conter_ before new ones are added, so reloading
        // does not stack rewards.
        UIExtend.CCRemoveAllChildren(conter_);
        itemGroup = arenaSettlements[index].itemGroupWeek.groupItems;
        //显示奖杯排名额外奖励
        if (rankSelfData_.rank > 0 && rankSelfData_.rank < 4)
        {
            ArenaSettlementExtra[] arenaSettlementExtras = CCEntityFactory.createBySource<ArenaSettlementExtra>();
            ItemGroupItem[] itemGroupWeek = null;
            if (rankSelfData_.rank == 1)
            {
                itemGroupWeek = arenaSettlementExtras[0].itemGroupWeek.groupItems;
            }
            else if (rankSelfData_.rank == 2)
            {
                itemGroupWeek = arenaSettlementExtras[1].itemGroupWeek.groupItems;
            }
            else if (rankSelfData_.rank == 3)
            {
                itemGroupWeek = arenaSettlementExtras[2].itemGroupWeek.groupItems;
            }

            // The base rewards are copied into new ItemGroupItem objects, so the merge below
            // writes to these copies and not to the settlement's groupItems.
            List<ItemGroupItem> listItemG = new List<ItemGroupItem>();
            for (int i = 0; i < itemGroup.Length; i++)
            {
                ItemGroupItem itemGTemp = new ItemGroupItem();
                itemGTemp.type = itemGroup[i].type;
                itemGTemp.id = itemGroup[i].id;
                itemGTemp.number = itemGroup[i].number;
                listItemG.Add(itemGTemp);
            }
            // listItemG still holds the copies; unmatched extra items are appended to it, and
            // itemGroup is rebuilt from it afterwards.
            itemGroup = listItemG.ToArray();

            for (int i = 0; i < itemGroupWeek.Length; i++)
            {
                bool isHave = false;
                for (int j = 0; j < itemGroup.Length; j++)
                {
                    // Items match on both type and id: if the base has item (type 1, id 5) with
                    // 100 and the extra has the same with 50, that entry's number becomes 150.
                    // Otherwise the extra item is added as a new entry.
                    if (itemGroupWeek[i].type == itemGroup[j].type && itemGroupWeek[i].id == itemGroup[j].id)
                    {
                        isHave = true;
                        itemGroup[j].number += itemGroupWeek[i].number;
                        break;
                    }
                }
                if (!isHave)
                {
                    ItemGroupItem itemGTemp = new ItemGroupItem();
                    itemGTemp.type = itemGroupWeek[i].type;
                    itemGTemp.id = itemGroupWeek[i].id;
                    itemGTemp.number = itemGroupWeek[i].number;
                    listItemG.Add(itemGTemp);
                }
            }
            itemGroup = listItemG.ToArray();
            listItemG.Clear();

            // One NoBgRewardItem is shown under conter_ for each merged item; the branch below
            // shows the unmerged base rewards the same way.
            for (int i = 0; i < itemGroup.Length; i++)
            {
                CMM.current.ui.show<NoBgRewardItem>(conter_).loadData(itemGroup[i], true);
            }
        }
        else
        {
            for (int i = 0; i < itemGroup.Length; i++)
            {
                CMM.current.ui.show<NoBgRewardItem>(conter_).loadData(itemGroup[i], true);
            }
        }
    }

	void showType1_1Value()
	{
		highestText_.gameObject.SetActive(true);
		describeText_.gameObject.SetActive(true);
	}

    void showLineupClick()
    {
        StartCoroutine(lineupClickValue());
    }

    /// <summary>
    /// rankData_ belongs to the base class, which holds the same data passed to base.loadData.
    /// Every tap starts a new request, because nothing blocks repeats.
    /// </summary>
    IEnumerator lineupClickValue()
    {
        GetSocietyClubInfoByIdWrapper wr = new GetSocietyClubInfoByIdWrapper();
        wr.societyClubId = rankData_.clubId;
        yield return StartCoroutine(wr.sync());
        if (wr.hasServerError)
        {
            yield break;
        }

        wr.syncToMemory();
        {
            ArenaClub enemy = new ArenaClub();
            enemy.id = rankData_.clubId;
            enemy.borderId = rankData_.borderId;
            enemy.clubName = rankData_.clubName;
            enemy.badgeId = rankData_.badgeId;
            enemy.commonAttribute = wr.commonAttribute;
            enemy.tmpTotalCardList = wr.tmpTotalCardList;
            enemy.lineup = wr.lineup;
            enemy.lineupGuest = wr.lineupGuest;
            enemy.lineupGuestCards = wr.lineupGuestCards;
            enemy.lineupCards = wr.lineupCards;
            // The area id comes from the current user, not from the rank data.
            enemy.clubAreaId = CMM.current.user.areaId;
            CMM.current.ui.show<ShareBoard>().loadData(enemy,wr.lineupCards);
        }
    }
}
