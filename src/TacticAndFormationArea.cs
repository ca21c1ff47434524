/*
 * Drives the tactic and formation panel of a lineup board: it shows the formation name and the
 * summed ability totals, plays an up or down arrow and a counting animation when the total
 * changes, and handles the panel's buttons. Start waits for the game state, wires the buttons and
 * calls reload; reload caches the board's lineup and match type, waits briefly, then calls
 * OnCardPositionChanged, which recomputes totals and compares them with the values kept from the
 * previous call. The one-key button builds a full starting list, one card id per formation slot,
 * then reloads the board and this panel. The update-state button asks for confirmation, syncs with
 * the server and reloads the board from the player club's stored lineups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class TacticAndFormationArea : BaseLeftAnimationBehaviour
{
    /// <summary>
    /// Found among the parent transforms on every reload; most methods read lineup data, cards and
    /// starting ids through it.
    /// </summary>
    private LineupBoard lineupBoard_;

    [SerializeField]
    protected Text totalAbility_;
    [SerializeField]
    protected Text totalAbilityMoQi_;

    [SerializeField]
    protected Text memoMoQiText_;

    [SerializeField]
    protected Text formation_;
    [SerializeField]
    protected Image abilityChangeImage_;
    [SerializeField]
    protected  Sprite upSprite_;
    [SerializeField]
    protected  Sprite downSprite_;

    [SerializeField]
    protected Button placementBallersButton_;
    [SerializeField]
    protected GameObject placementBallersRedPoint_;
    [SerializeField]
    protected Button skillSettingButton_;
    [SerializeField]
    protected GameObject skillSettingRedPoint_;
    [SerializeField]
    protected Button coachButton_;
    [SerializeField]
    protected Button tacticsButton_;
    [SerializeField]
    protected GameObject tacticsRedPoint_;

    private Lineup lineup_;
    private Vector3 startPos_;
    /// <summary>
    /// Totals from the previous OnCardPositionChanged call; zero means there is nothing to compare
    /// against, so no change animation plays.
    /// </summary>
    private int oldAbility_, oldAbilityMoQi_;
    /// <summary>
    /// Set by reload and consumed by the next OnCardPositionChanged, which then clears the stored
    /// totals instead of animating.
    /// </summary>
    private bool flagOfRefresh;

    private LineupMatchType lineupMatchType_;

    [SerializeField]
    protected Button oneKeyButton_;
    [SerializeField]
    protected Button updateButton_;

    /// <summary>
    /// Despite the names, all of these except captainCardIndex_ hold slot indices from List.IndexOf
    /// in the current starting ids, or -1 when the id is not found.
    /// </summary>
    private int captainCardIndex_, freeKickCardId_, rightLineThrowCardId_, rightCornerKickCardId_, penaltyKickCardId_, leftLineThrowCardId_;
    /// <summary>
    /// Card id per formation slot built by the one-key placement; -99 marks a slot that has no card
    /// yet.
    /// </summary>
    private List<int> PositionCardIdList = new List<int>();
    /// <summary>
    /// Cards already chosen by the one-key placement, used to skip shared mutuallyId values and
    /// passed to getPrepCards.
    /// </summary>
    private List<Card> rightCardList = new List<Card>();

    IEnumerator Start()
    {
        // Polls once per frame until both globals exist, so no listener or reload runs against
        // missing state.
        while (GM.current.playerClub == null || CMM.current.ui == null)
        {
            yield return new WaitForEndOfFrame();
        }
        placementBallersButton_.onClick.AddListener(placementBallersClick);

        coachButton_.onClick.AddListener(coachButtonClick);

        skillSettingButton_.onClick.AddListener(skillSettingButton_click);

        tacticsButton_.onClick.AddListener(tacticsButton__click);

        oneKeyButton_.onClick.AddListener(oneKeyButton_click);
        updateButton_.onClick.AddListener(updateStateClick);
        reload();

        // Runs after reload has already set lineupMatchType_, because IEreload executes
        // synchronously up to its first yield.
        loadRedPoint();
    }

    void loadRedPoint()
    {
        // Red points show only for LineupMatchType.None; the one-key button hides only in Battle,
        // and the update button shows only in None.
        placementBallersRedPoint_.SetActive(CCGlobalVariable.notifyLineupPlacementBallers && lineupMatchType_ == LineupMatchType.None);
        skillSettingRedPoint_.SetActive(CCGlobalVariable.notifyLineupSkill && lineupMatchType_ == LineupMatchType.None);
        tacticsRedPoint_.SetActive(CCGlobalVariable.notifyLineupTactics && lineupMatchType_ == LineupMatchType.None);
        oneKeyButton_.gameObject.SetActive(lineupMatchType_ != LineupMatchType.Battle);
        updateButton_.gameObject.SetActive(lineupMatchType_ == LineupMatchType.None);
    }


    public void reload(bool isRefresh = false)
    {
        this.flagOfRefresh = isRefresh;
        StartCoroutine(IEreload());
    }
    private IEnumerator IEreload()
    {
        lineupBoard_ = UIExtend.CCFindInParents<LineupBoard>(transform);
        lineup_ = lineupBoard_.getLineupData();
        lineupMatchType_ = lineupBoard_.getLineupMatchType();
        // Records the arrow's resting position before any animation moves it; both change
        // animations bounce around this point.
        isShow_ = true;

        startPos_ = abilityChangeImage_.transform.localPosition;
        abilityChangeImage_.gameObject.SetActive(false);
        float deltaTime = 0;
        // Waits at least 0.04 seconds of unscaled time, so a time scale of zero does not stall the
        // reload.
        while (deltaTime <= 0.04f)
        {
            deltaTime += Time.unscaledDeltaTime;
            yield return new WaitForEndOfFrame();
        }
        OnCardPositionChanged();
    }

    int getLineupCardsAbillity(Card[] cards)
    {
        // Sums each card's ability for its slot index in the current formation and multiplies by
        // 7; cards scoring 10 and 12 give (10 + 12) * 7 = 154.
        return cards.Select((a, i) => a.getAbilityValueByFormation(lineup_.formation, i)).Sum() * 7;
    }

    int getLineupCardsAbillityMoQi(Card[] cards)
    {
        return cards.Select((a, i) => a.getAbilityValueByFormationMoQi(lineup_.formation, i)).Sum() * 7;
    }
    int getLineupCardsAbillityZhanShu(Card[] cards)
    {
        return cards.Select((a, i) => a.getAbilityValueByFormationZhanShu(lineup_.formation, i)).Sum() * 7;
    }

    public void OnCardPositionChanged()
    {
        // Stores the board's current starting ids on the player club before any totals are
        // computed.
        var cardItems = lineupBoard_.lineupArea.GetComponentsInChildren<CardItem>();
        GM.current.playerClub.gameCardStartingIds = lineupBoard_.generateCardStartingIds();

        foreach (var item in cardItems)
        {
            item.resetAbilityValue();
        }

        if (GM.current.playerClub.gameFormationBuff != null && GM.current.playerClub.gameFormationBuff.isEffective)
        {
            formation_.text = lineup_.formation.buffedName;
        }
        else
        {
            formation_.text = lineup_.formation.typeName + "(" + lineup_.formation.name + ")";
        }

        var cards = cardItems.Select(a => a.getBagCard()).ToArray();
        int abilityValue = 0;
        // None and Battle use the plain ability sum; every other match type uses the ZhanShu sum,
        // while the MoQi sum is always shown.
        if (lineupMatchType_ == LineupMatchType.None || lineupMatchType_ == LineupMatchType.Battle)
        {
            abilityValue = getLineupCardsAbillity(cards);
        }
        else
        {
            abilityValue = getLineupCardsAbillityZhanShu(cards);
        }

        int abilityMoQiValue = getLineupCardsAbillityMoQi(cards);
        totalAbility_.text = abilityValue.ToString();
        totalAbilityMoQi_.text = abilityMoQiValue.ToString();

        // Keeps the memo text directly right of the MoQi total by adding that text's preferred
        // width to its x position.
        memoMoQiText_.transform.localPosition = new Vector3(totalAbilityMoQi_.transform.localPosition.x, memoMoQiText_.transform.localPosition.y, memoMoQiText_.transform.localPosition.z) + new Vector3(totalAbilityMoQi_.preferredWidth, 0, 0);
        // After a refresh both stored totals become zero and the method returns, so the next call
        // still shows no change and only the call after that animates.
        if (flagOfRefresh)
        {
            oldAbility_ = 0;
            oldAbilityMoQi_ = 0;
            flagOfRefresh = false;
            return;
        }
        if (oldAbility_ != 0)
        {
            if (abilityValue > oldAbility_)
            {
                CMM.current.playSoundEffectBackup1("Audio/lineupAbilityUp");
                abilityChangeImage_.sprite = upSprite_;
                abilityChangeImage_.gameObject.SetActive(true);
                abilityChangeImage_.transform.stopAllAction();
                abilityChangeImage_.transform.CCSetAllAlpha(1);

                // Arrow starts 5 units below its rest point and moves 10 units up over 0.2
                // seconds, then snaps back, ten times, roughly two seconds in all.
                var originalPos = startPos_ - Vector3.up * 5f;
                abilityChangeImage_.transform.runAction(new CCSequence(
                    new CCRepeat(
                        new CCSequence(
                            new CCMoveTo(originalPos + Vector3.up * 10, 0.2f),
                            new CCMoveTo(originalPos, 0)
                        ), 10)
                ));
                // Runs alongside the bounce: after 2 seconds the arrow fades to zero over 0.1
                // seconds and is hidden.
                abilityChangeImage_.transform.runAction(new CCSequence(
                    new CCDelayTime(2),
                    new CCFadeTo(0, 0.1f),
                    new CCCallFunc(() => abilityChangeImage_.gameObject.SetActive(false))
                ));
            }
            else if (abilityValue < oldAbility_)
            {
                CMM.current.playSoundEffect("Audio/lineupAbilityDown");
                abilityChangeImage_.sprite = downSprite_;
                abilityChangeImage_.gameObject.SetActive(true);
                abilityChangeImage_.transform.stopAllAction();
                abilityChangeImage_.transform.CCSetAllAlpha(1);

                // Mirror of the rise: starts 5 units above the rest point and moves 10 units down
                // each repeat.
                var originalPos = startPos_ + Vector3.up * 5f;
                abilityChangeImage_.transform.runAction(new CCSequence(
                    new CCRepeat(
                        new CCSequence(
                            new CCMoveTo(originalPos - Vector3.up * 10, 0.2f),
                            new CCMoveTo(originalPos, 0)
                        ), 10)
                ));
                abilityChangeImage_.transform.runAction(new CCSequence(
                    new CCDelayTime(2),
                    new CCFadeTo(0, 0.1f),
                    new CCCallFunc(() => abilityChangeImage_.gameObject.SetActive(false))
                ));
            }
            // Counts the label from the old value to the new one only when they differ, so an
            // unchanged total keeps its text.
            if (abilityValue != oldAbility_)
            {
                totalAbility_.startProgressAnimation(oldAbility_, abilityValue, 10, 0.05f);
            }

            if (abilityMoQiValue != oldAbilityMoQi_)
            {
                totalAbilityMoQi_.startProgressAnimation(oldAbilityMoQi_, abilityMoQiValue, 10, 0.05f);
            }

            lineupBoard_.lineupTip.show(oldAbility_, abilityValue);
        }

        oldAbility_ = abilityValue;
        oldAbilityMoQi_ = abilityMoQiValue;
    }

    public int getAbilityValue()
    {
        // Holds the latest total after a normal update, but 0 right after a refresh.
        return oldAbility_;
    }

    public void placementBallersClick()
    {
        lineupBoard_.hideSameImage();

        CMM.current.playSoundEffect("Audio/hitButton");
        // Every panel opened by these buttons is parented two levels above this transform.
        CMM.current.ui.show<PlacementBallersBoard>(transform.parent.parent);
        // First click clears the red point and saves the lineup notice flags; later clicks skip
        // the save.
        if (CCGlobalVariable.notifyLineupPlacementBallers == true)
        {
            CCGlobalVariable.notifyLineupPlacementBallers = false;
            placementBallersRedPoint_.SetActive(CCGlobalVariable.notifyLineupPlacementBallers);
            GM.current.UpdateLineupDiskData(CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
        }
        // Guide steps are checked in order: 2501 is closed first, then the next guide board shows
        // only when 2502 also reports no need.
        if (!GM.current.playerClub.needGuide(2501))
        {
            GM.current.playerClub.closeGuide(2501);
            if (!GM.current.playerClub.needGuide(2502))
            {
                CMM.current.ui.show<GuideStepPalacemen>();
            }
        }
    }

    private void coachButtonClick()
    {
        lineupBoard_.hideSameImage();
        CMM.current.ui.showSingletonMessage(l.localize("敬请期待！"), 1.5f);
        CMM.current.playSoundEffect("Audio/hitButton");
    }
    void skillSettingButton_click()
    {
        lineupBoard_.hideSameImage();
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<SkillSettingBoard>(transform.parent.parent);
        if (CCGlobalVariable.notifyLineupSkill == true)
        {
            CCGlobalVariable.notifyLineupSkill = false;
            skillSettingRedPoint_.SetActive(CCGlobalVariable.notifyLineupSkill);
            GM.current.UpdateLineupDiskData(CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
        }
    }

    void tacticsButton__click()
    {
        lineupBoard_.hideSameImage();
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<TacticsSettingBorad>(transform.parent.parent);
        if (CCGlobalVariable.notifyLineupTactics == true)
        {
            CCGlobalVariable.notifyLineupTactics = false;
            tacticsRedPoint_.SetActive(CCGlobalVariable.notifyLineupTactics);
            GM.current.UpdateLineupDiskData(CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
        }
    }

    public void oneKeyButton_click()
    {
        var localData = lineupBoard_.getLineupData();
        var formation = lineup_.formation;

        PositionCardIdList.Clear();
        rightCardList.Clear();
        // Slot indices of the captain and kickers must be saved before the starting list is
        // rebuilt, so SetplacementBallers can map them to the new cards.
        SaveOldPlacementCardIndex(localData);

        var curCards = lineupBoard_.getCards();

        // Walks positions from last to first, so PositionCardIdList is built in reverse slot
        // order; it is reversed again before being stored, so until then list index i matches
        // formation.positions[Length - 1 - i].
        for (int index = formation.positions.Length - 1; index >= 0; index--)
        {
            var cardPosition = formation.positions[index].cardPosition;
            // Passing the ids chosen so far keeps one card from filling two slots.
            var rightCard = getCardHighest(curCards, PositionCardIdList.ToArray(), cardPosition);
            if (rightCard != null)
            {
                PositionCardIdList.Add(rightCard.id);
                rightCardList.Add(rightCard);

            }
            else
            {
                PositionCardIdList.Add(-99);
            }
        }
        var PrepCards = GM.current.playerClub.getPrepCards(lineupBoard_.getCards(), rightCardList.ToArray());
        // Second pass fills each empty slot with the strongest free card of the same broad
        // position group; i maps back to formation.positions[Length - 1 - i].
        for (int i = PositionCardIdList.Count - 1; i >= 0; i--)
        {
            if (PositionCardIdList[i] == -99)
            {
                SetNearCard(PrepCards, PositionCardIdList.ToArray(), formation.positions[formation.positions.Length - 1 - i].cardPosition, i);
            }
        }
        for (int i = PositionCardIdList.Count - 1; i >= 0; i--)
        {
            // Rebuilt on every pass with the grown rightCardList; only ids below rentIdAdds are
            // kept, and one is picked at random for a slot still marked -99.
            var leftCards = GM.current.playerClub.getPrepCards(lineupBoard_.getCards(), rightCardList.ToArray()).Where(a => a.id < GM.current.playerClub.rentIdAdds).ToArray();

            if (PositionCardIdList[i] == -99)
            {
                var rightCard = leftCards[UnityEngine.Random.Range(0, leftCards.Length)];
                PositionCardIdList[i] = rightCard.id;
                rightCardList.Add(rightCard);
            }
        }
        // Restores slot order, so index 0 of the list is formation.positions[0].
        PositionCardIdList.Reverse();
        // An unchanged starting list shows a message and leaves the lineup untouched.
        if (lineupBoard_.generateCardStartingIds().SequenceEqual(PositionCardIdList))
        {
            CMM.current.ui.showSingletonMessage(l.localize("没有可上阵的球员"), 1.5f);
            return;
        }


        localData.cardStartingIds = PositionCardIdList.ToArray();
        SetplacementBallers(localData);
        lineupBoard_.isOneKeyClick = true;
        // Guest players load the rebuilt lineup as the guest side and keep the home data; other
        // players load it as the home side.
        if (GM.current.playerClub.isGuest)
        {
            lineupBoard_.loadData(lineupBoard_.getLineupHomeData(), localData, curCards, lineupMatchType_, MatchType.None);
        }
        else
        {
            lineupBoard_.loadData(localData, lineupBoard_.getLineupGuestData(), curCards, lineupMatchType_, MatchType.None);
        }
        lineupBoard_.refreshCaptainSkill(true);
        reload(false);
        lineupBoard_.hideSameImage();
        // After this guide step, the guide id is sent to the server and the skill-setting guide
        // may follow.
        if (!GM.current.playerClub.needGuide(6301))
        {
            GM.current.SendGuideTaskId("一键上阵");
            StartCoroutine(updateToServer("6301"));
            if (!GM.current.playerClub.needGuide(2501))
            {
                CMM.current.ui.show<GuideStepSkillSetting>();
            }
        }
    }

    void SaveOldPlacementCardIndex(Lineup lineup)
    {
        List<int> cardStartings = lineupBoard_.generateCardStartingIds().ToList();

        if (lineupMatchType_ == LineupMatchType.None || lineupMatchType_ == LineupMatchType.Battle)
        {
            // The captain slot is saved only for None and Battle, matching the check in
            // SetplacementBallers.
            captainCardIndex_ = cardStartings.IndexOf(lineup.captainCardId);
        }
        freeKickCardId_ = cardStartings.IndexOf(lineup.freeKickCardId);
        rightLineThrowCardId_ = cardStartings.IndexOf(lineup.rightLineThrowCardId);
        rightCornerKickCardId_ = cardStartings.IndexOf(lineup.rightCornerKickCardId);
        penaltyKickCardId_ = cardStartings.IndexOf(lineup.penaltyKickCardId);
        leftLineThrowCardId_ = cardStartings.IndexOf(lineup.leftLineThrowCardId);
    }
    void SetplacementBallers(Lineup lineup)
    {
        if (lineupMatchType_ == LineupMatchType.None || lineupMatchType_ == LineupMatchType.Battle)
        {
            // Keeps the captain if he is still in the new list; otherwise the card now in his old
            // slot becomes captain.
            if (PositionCardIdList.IndexOf(lineup.captainCardId) < 0)
            {
                lineup.captainCardId = PositionCardIdList[captainCardIndex_];
            }
        }
        // For each kicker, a saved slot of 0 always reassigns the role to the card at list index
        // 5; any other slot keeps a kicker who is still starting, or hands the role to the card
        // now in his old slot.
        if (freeKickCardId_ == 0)
        {
            lineup.freeKickCardId = PositionCardIdList[5];
        }
        else if (PositionCardIdList.IndexOf(lineup.freeKickCardId) < 0)
        {
            lineup.freeKickCardId = PositionCardIdList[freeKickCardId_];

        }
        if (rightLineThrowCardId_ == 0)
        {
            lineup.rightLineThrowCardId = PositionCardIdList[5];
        }
        else if (PositionCardIdList.IndexOf(lineup.rightLineThrowCardId) < 0)
        {
            lineup.rightLineThrowCardId = PositionCardIdList[rightLineThrowCardId_];
        }
        if (rightCornerKickCardId_ == 0)
        {
            lineup.rightCornerKickCardId = PositionCardIdList[5];
        }
        else if (PositionCardIdList.IndexOf(lineup.rightCornerKickCardId) < 0)
        {
            lineup.rightCornerKickCardId = PositionCardIdList[rightCornerKickCardId_];
        }
        if (penaltyKickCardId_ == 0)
        {
            lineup.penaltyKickCardId = PositionCardIdList[5];
        }
        else if (PositionCardIdList.IndexOf(lineup.penaltyKickCardId) < 0)
        {
            lineup.penaltyKickCardId = PositionCardIdList[penaltyKickCardId_];
        }
        if (leftLineThrowCardId_ == 0)
        {
            lineup.leftLineThrowCardId = PositionCardIdList[5];
        }
        else if (PositionCardIdList.IndexOf(lineup.leftLineThrowCardId) < 0)
        {
            lineup.leftLineThrowCardId = PositionCardIdList[leftLineThrowCardId_];
        }
    }

    IEnumerator updateToServer(string ids)
    {
        var wrapper = new GFDataCenter.GuideNotForceWrapper();
        wrapper.guideIds = ids;
        // Stops on a server error, so neither memory nor the lineup is updated; on success it
        // waits one frame before saving the lineup.
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        yield return new WaitForEndOfFrame();
        lineupBoard_.SaveToServer();

    }

    public Card[] getAllpCards()
    {
        var cards = lineupBoard_.getCards();
        Dictionary<int, Card> dic = new Dictionary<int, Card>();
        for (int i = 0; i < cards.Length; i++)
        {
            var card = cards[i];
            // Keys cards by id, so a repeated id makes Dictionary.Add throw; the values are then
            // sorted with CardOrderComparer.
            dic.Add(card.id, card);
        }
        var cardss = dic.Values.ToArray();
        Array.Sort(cardss, new CardOrderComparer());
        return cardss;
    }


    void SetNearCard(Card[] PrepCards, int[] startingIds, CardPostion cardPostion, int index)
    {
        var mini = GetMini(cardPostion);
        // Matches only the card's first position, reduced by mini(), against the slot's group from
        // GetMini, so a central back slot can take any card of the same group.
        var NearCards = PrepCards.Where(a => a.footballerPosition1.mini() == mini).ToArray();
        var NearCardss = new List<Card>();
        for (int i = 0; i < NearCards.Length; i++)
        {
            var Nearcard = NearCards[i];
            NearCardss.Add(Nearcard);
        }
        Card[] godCardsss = NearCardss.ToArray().OrderByDescending(a => a.abilityValue).ToArray();


        for (int i = 0; i < godCardsss.Length; i++)
        {
            // Takes the highest-ability card that is not already placed and not rented; unlike
            // getCardHighest it ignores mutuallyId, and if none qualifies the slot stays -99.
            if (!startingIds.Contains(godCardsss[i].id) && !GM.current.playerClub.isRentCardId(godCardsss[i].id))
            {
                PositionCardIdList[index] = godCardsss[i].id;
                rightCardList.Add(godCardsss[i]);
                return;
            }
        }
    }

    public CardPostionMini GetMini(CardPostion cp)
    {
        // Relies on the order of CardPostion values: GK is tested first, values below CD map to B,
        // values below CM map to M and the rest to ST.
        if (cp == CardPostion.GK)
            return CardPostionMini.GK;
        else if (cp < CardPostion.CD)
            return CardPostionMini.B;
        else if (cp < CardPostion.CM)
            return CardPostionMini.M;
        else
            return CardPostionMini.ST;
    }

    Card getCardHighest(Card[] allCards, int[] startingIds, CardPostion cardPostion)
    {
        // A card qualifies if any of its three positions equals the slot's position exactly.
        var cards = allCards.Where((a) => a.footballerPosition1 == cardPostion || a.footballerPosition2 == cardPostion || a.footballerPosition3 == cardPostion).ToArray();
        var cardss = new List<Card>();
        foreach (var card in cards)
        {
            cardss.Add(card);
        }
        var godCards = cardss.ToArray().OrderByDescending(a => a.abilityValue).ToArray();


        for (int i = 0; i < godCards.Length; i++)
        {
            // Skips a card whose nonzero mutuallyId is shared by a card already chosen; with A
            // (90, mutuallyId 3) placed, B (85, mutuallyId 3) is passed over.
            if (godCards[i].mutuallyId != 0)
            {
                if (rightCardList.FirstOrDefault(a => a.mutuallyId == godCards[i].mutuallyId)!= null)
                {
                    continue;
                }
            }

            // Because the list is sorted by ability descending, the first card that is neither
            // placed nor rented is the strongest eligible one; null means none.
            if (!startingIds.Contains(godCards[i].id) && !GM.current.playerClub.isRentCardId(godCards[i].id))
            {
                return godCards[i];
            }
        }
        return null;
    }
    private void updateStateClick()
    {
        String contractInfo;
        // Free refreshes come first; otherwise the prompt shows how many of item 704 the player
        // owns, shown as 0 for a negative count.
        if (GM.current.playerClub.updateStateFreeTimes > 0)
        {
            contractInfo = $"是否免费刷新球员状态？";
        }
        else
        {
            Item item;
            item = GM.current.playerClub.getSpecificItem(ClassType.ConsumeItem, 704);
            contractInfo = $"是否使用1个 <sprite=ConsumeItem/ConsumeItem{704} size=25/> 刷新今天球员状态？\n 拥有 <sprite=ConsumeItem/ConsumeItem{704} size=25/> ：{(item.number <= 0 ? 0 : item.number)}个";
        }

        // Nothing is sent unless the player confirms the dialog.
        CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", contractInfo, "").OnConfirm = () => StartCoroutine(IEUpdateState());
    }
    IEnumerator IEUpdateState()
    {
        var wrapper = new UpdateStateWrapper();
        // Sends the board's current starting ids so the server refreshes the state of those cards.
        wrapper.lineupCardIds = this.lineupBoard_.generateCardStartingIds();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        // Reloads the board from the player club's stored home and guest lineups as match type
        // None, then recomputes the totals against the previous values.
        lineupBoard_.loadData(GM.current.playerClub.lineup, GM.current.playerClub.lineupGuest, GM.current.playerClub.cards, LineupMatchType.None, MatchType.None);
        OnCardPositionChanged();
        
    }
}
