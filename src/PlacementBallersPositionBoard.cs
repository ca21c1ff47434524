/*
 * Lets the player pick which starter takes one set-piece role and saves that choice. The roles are
 * captain skill, free kick, right throw-in, corner, penalty and left throw-in. onload builds one
 * PlacementBallersPositionItem per starter from the enclosing LineupBoard, sorts them for the role
 * and highlights the current holder. Clicking an item calls back into rush, which moves the
 * highlight and writes the picked id into the shared lineup data. The confirm button runs sure,
 * which may push all role ids to the server, refreshes the parent PlacementBallersBoard, advances
 * guide steps and closes the board. onload must run before rush or sure, since both rely on
 * lineupBoard and skillIndex_ set there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SimpleJson;
using System.Linq;
using GFDataCenter;

public class PlacementBallersPositionBoard : MonoBehaviour
{

    [SerializeField]
    protected Text title_;
    [SerializeField]
    protected RectTransform contentTrans_;
    [SerializeField]
    protected Button sureBtn_;
    LineupBoard lineupBoard;
    DataToGrade[] dataToGrades;
    /// <summary>
    /// Id of the role holder found while onload built the list; rush compares each new pick against
    /// it to decide whether the lineup changed. It stays 0 on a fresh board when no starter matched
    /// the stored role id.
    /// </summary>
    int cardId_;
	/// <summary>
	/// Role chosen in onload: 1 captain, 2 free kick, 3 right throw-in, 4 corner, 5 penalty, 6 left
	/// throw-in, matching the lineup fields each branch reads and writes.
	/// </summary>
	int skillIndex_ = 0;
	int cardIndex_ = 0;
    /// <summary>
    /// Item currently highlighted; rush turns it off before highlighting the new pick, so at most
    /// one item shows as selected.
    /// </summary>
    PlacementBallersPositionItem placementBallersPositionItem;
    Card[] cardItems;

    void Awake()
    {
        sureBtn_.onClick.AddListener(this.sureClick);
        //新手完成
        if (GM.current.playerClub.needGuide(2501) && !GM.current.playerClub.needGuide(2502))
        {
            // Runs only when guide step 2501 is still pending and 2502 is not: 2502 is closed, and
            // the caption guide opens only if 2503 is not pending.
            GM.current.playerClub.closeGuide(2502);
            if (!GM.current.playerClub.needGuide(2503))
            {
                CMM.current.ui.show<GuideStepPalacementCaption>();
            }

        }
    }

    /// <summary>
    /// Returns a new array; the input order is left untouched. Roles 2 and 5 rank by shoot sum,
    /// role 1 uses its own two-stage order, and every other index ranks by passBall sum.
    /// </summary>
    public Card[] sortCards(Card[] cards,int skillIndex)
    {
        Card[] cards2;
        if (skillIndex==1)
        {
            cards2 = cards.OrderByDescending(a =>
            {
                return a.captainSkill;
            }).ToArray();
            // Bubble pass over the captain-skill order: a card moves one place forward only when
            // it has captainSkill above 0 and a higher FIFAAbility than its left neighbour. For
            // example, A(skill 5, ability 60), B(skill 3, ability 80), C(skill 0, ability 90)
            // becomes B, A, C. B passes A, but C never moves ahead.
            for (int i = 0; i < cards2.Length; i++)
            {
                for (int j = 0; j < cards2.Length - i - 1; j++)
                {
                    if (cards2[j].FIFAAbility < cards2[j + 1].FIFAAbility)
                    {
                        if (cards2[j + 1].captainSkill > 0)
                        {
                            Card card = cards2[j + 1];
                            cards2[j + 1] = cards2[j];
                            cards2[j] = card;
                        }
                    }
                }
            }
            return cards2;
        }
        if (skillIndex == 2 || skillIndex == 5)
        {
            return cards.OrderByDescending(a =>
            {
                return a.getAttributeSum("shoot");
            }).ToArray();
        }
        // Roles 3, 4 and 6, plus any index outside 1 to 6, fall through to this passBall order.
        return cards.OrderByDescending(a =>
        {
            return a.getAttributeSum("passBall");
        }).ToArray();
    }

    public void onload(int skillIndex)
    {
        setTitle(skillIndex);
        dataToGrades = CCEntityFactory.createBySource<DataToGrade>();
        lineupBoard = this.CCFindInParents<LineupBoard>();
        // The goalkeeper id is read from index 0 of this array before sortCards reorders it. The
        // mode methods receive it so they can hide that player.
        cardItems = lineupBoard.generateCardStartings();

        //获取守门员id
        int GkId = cardItems[0].id;

        skillIndex_ = skillIndex;
        cardItems = sortCards(cardItems, skillIndex);
        //创建
        for (int i = 0; i < cardItems.Length; i++)
        {
            var a = CMM.current.ui.show<PlacementBallersPositionItem>(contentTrans_);
            // Each item gets the full card list from getCards, because it looks its own card up by
            // id rather than receiving the card itself.
            a.loadCards(lineupBoard.getCards());
            // Each branch configures the item for the role and highlights the one whose id equals
            // the stored lineup field, remembering it for rush. Role 4 compares only the right
            // corner id. Every role except captain hides the goalkeeper's item, though rushItem is
            // still called on it.
            if (skillIndex == 1)
            {
                a.isCaptionSkill(cardItems[i].id);
                if (cardItems[i].id == lineupBoard.getLineupData().captainCardId)
                {
                    a.rushItem(true);
                    cardId_ = lineupBoard.getLineupData().captainCardId;
                    placementBallersPositionItem = a;
                }
                else
                {
                    a.rushItem(false);
                }
            }
            else if (skillIndex==2)
            {
                a.isFreeKick(cardItems[i].id,GkId);
                if (cardItems[i].id == lineupBoard.getLineupData().freeKickCardId)
                {
                    a.rushItem(true);
                    cardId_ = lineupBoard.getLineupData().freeKickCardId;
                    placementBallersPositionItem = a;
                }
                else
                {
                    a.rushItem(false);
                }
            }
            else if (skillIndex == 3)
            {
                a.isRightThrow(cardItems[i].id, GkId);
                if (cardItems[i].id == lineupBoard.getLineupData().rightLineThrowCardId)
                {
                    a.rushItem(true);
                    cardId_ = lineupBoard.getLineupData().rightLineThrowCardId;
                    placementBallersPositionItem = a;
                }
                else
                {
                    a.rushItem(false);
                }
            }
            else if (skillIndex == 4)
            {
                a.isCornerKick(cardItems[i].id, GkId);
                if (cardItems[i].id == lineupBoard.getLineupData().rightCornerKickCardId)
                {
                    a.rushItem(true);
                    cardId_ = lineupBoard.getLineupData().rightCornerKickCardId;
                    placementBallersPositionItem = a;
                }
                else
                {
                    a.rushItem(false);
                }
            }
            else if (skillIndex == 5)
            {
                a.isPenaltyKick(cardItems[i].id, GkId);
                if (cardItems[i].id == lineupBoard.getLineupData().penaltyKickCardId)
                {
                    a.rushItem(true);
                    cardId_ = lineupBoard.getLineupData().penaltyKickCardId;
                    placementBallersPositionItem = a;
                }
                else
                {
                    a.rushItem(false);
                }
            }
            else if (skillIndex == 6)
            {
                a.isLeftThrow(cardItems[i].id, GkId);
                if (cardItems[i].id == lineupBoard.getLineupData().leftLineThrowCardId)
                {
                    a.rushItem(true);
                    cardId_ = lineupBoard.getLineupData().leftLineThrowCardId;
                    placementBallersPositionItem = a;
                }
                else
                {
                    a.rushItem(false);
                }
            }
        }
    }

    public void rush(int cardId,PlacementBallersPositionItem item) {
        Card[] cards = lineupBoard.rentCards;
        // A card found among the rented cards cannot be made captain. The message is shown and
        // nothing changes, including the current highlight.
        if (GM.current.playerClub.rentCardsContains(cards, cardId) && skillIndex_==1)
        {
            CMM.current.ui.showSingletonMessage(l.localize("外援不能成为队长!"), 1.5f);
            return;
        }
        if (null != placementBallersPositionItem)
        {
            placementBallersPositionItem.rushItem(false);
        }
        placementBallersPositionItem = item;
        placementBallersPositionItem.rushItem(true);
        if (skillIndex_==1)
        {
            lineupBoard.getLineupData().captainCardId = cardId;
        }
        else if (skillIndex_ == 2)
        {
            lineupBoard.getLineupData().freeKickCardId = cardId;
        }
        else if (skillIndex_ == 3)
        {
            lineupBoard.getLineupData().rightLineThrowCardId = cardId;
        }
        else if (skillIndex_ == 4)
        {
            // One pick sets both corner sides, so the left and right corner ids always stay equal
            // after a role-4 choice.
            lineupBoard.getLineupData().rightCornerKickCardId = cardId;
            lineupBoard.getLineupData().leftCornerKickCardId = cardId;
        }
        else if (skillIndex_ == 5)
        {
            lineupBoard.getLineupData().penaltyKickCardId = cardId;
        }
        else if (skillIndex_ == 6)
        {
            lineupBoard.getLineupData().leftLineThrowCardId = cardId;
        }
        // The flag is only ever set here, never cleared. Picking a different player and then
        // returning to the original leaves it true.
        if (cardId_ != cardId)
        {
            GM.current.playerClub.isChangeBaller = true;
        }
    }


    /// <summary>
    /// Any index outside 1 to 6 leaves the title empty.
    /// </summary>
    void setTitle(int index)
    {
        string str = "";
        if (index==1)
        {
            str = "队长技";
        }
        if (index == 2)
        {
            str = "任意球";
        }
        if (index == 3)
        {
            str = "右边线球";
        }
        if (index == 4)
        {
            str = "角球";
        }
        if (index == 5)
        {
            str = "点球";
        }
        if (index == 6)
        {
            str = "左边线球";
        }
        title_.text = str;
    }

    void sureClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(sure());
    }

    /// <summary>
    /// The server save runs only for a US lineup in a common match; other lineups keep the choice
    /// only in local lineup data. The parent board is refreshed after the save coroutine finishes,
    /// so it reads the synced state.
    /// </summary>
    IEnumerator sure()
    {
        if (lineupBoard.getLinupType() == LineupType.US && lineupBoard.getLineupMatchType() == LineupMatchType.common)
        {
            yield return StartCoroutine(this.returnDataToServer());
        }

        this.GetComponentInParent<PlacementBallersBoard>().onload();

        //引导同步
        if (!GM.current.playerClub.needGuide(2504))
        {
            // Syncs the whole listed range of guide ids with the server before closing and
            // resetting steps locally, so local guide state only changes after a successful sync.
            GuideNotForceWrapper syner = new GuideNotForceWrapper();
            syner.guideIds = "6300,2501,2502,2503,2504,2505,2506";
            yield return StartCoroutine(syner.sync());
            if (syner.hasServerError)
            {
                // On a guide sync error the coroutine stops here and the board stays open.
                yield break;
            }
            syner.syncToMemory();
            GM.current.playerClub.closeGuide(2504);
            GM.current.playerClub.resetGuides(new int[] { 2505, 2506 });
            GM.current.SendGuideTaskId("队长技");
            if (!GM.current.playerClub.needGuide(2505))
            {
                CMM.current.ui.show<GuideStepPalacemenSet>();
            }
            syner = null;
        }
        // Waits a frame so the refresh and guide UI are shown before this board closes itself.
        yield return new WaitForEndOfFrame();
        UIExtend.CCClose(transform, true);
    }

    /// <summary>
    /// Sends all seven role ids at once, not only the one edited on this board, along with whether
    /// the club plays as guest (1) or home (0).
    /// </summary>
    IEnumerator returnDataToServer()
    {
        
        PlacementBallersWrapper wrapper = new PlacementBallersWrapper();
        wrapper.homeOrGuest = GM.current.playerClub.isGuest ? 1 : 0;
        wrapper.captainId = lineupBoard.getLineupData().captainCardId;
        wrapper.penaltyKickCardId = lineupBoard.getLineupData().penaltyKickCardId;
        wrapper.freeKickCardId = lineupBoard.getLineupData().freeKickCardId;
        wrapper.rightCornerKickCardId = lineupBoard.getLineupData().rightCornerKickCardId;
        wrapper.leftCornerKickCardId = lineupBoard.getLineupData().leftCornerKickCardId;
        wrapper.rightLineThrowCardId = lineupBoard.getLineupData().rightLineThrowCardId;
        wrapper.leftLineThrowCardId = lineupBoard.getLineupData().leftLineThrowCardId;
        wrapper.isAlreadyCopyLineup = GM.current.playerClub.isAlreadyCopyLineup;
        yield return StartCoroutine(wrapper.sync());
        // An error only skips syncToMemory. sure waits for this coroutine to end and then
        // continues either way, so the local lineup edits stay in place.
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        yield return new WaitForEndOfFrame();
    }

	

}
