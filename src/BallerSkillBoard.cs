/*
 * Shows a card's skill rows and captain skill, and keeps a skill-point pool in step with the
 * server. loadData copies the card's four skill ids into the shared cardSkillUpgradeWrapper_,
 * clears the pending add counts and fills the rows. The autoUpgradeSkillNumber loop then runs
 * every frame: it submits pending upgrades when the wrapper asks for a reset, and it advances a
 * regeneration timer. When that timer runs past the server's remaining time, sreload fetches fresh
 * point counts, and buySkillPoints does the same after a diamond purchase. Both of these, and the
 * upgrade path, write the same wrapper fields and then redraw the rows.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UniLinq;

public class BallerSkillBoard : BalerInfoBoardBase
{
    [SerializeField]
    public RectTransform skillItemContent_;
    [SerializeField]
    protected Text captainSkill_;
    [SerializeField]
    private Image captionImage;
    [SerializeField]
    private Image cuble_;
    [SerializeField]
    protected RectTransform captainSkillParent_;

    /// <summary>
    /// Shared state for the board: loadData sets the skill ids and add counts, while the server
    /// paths overwrite the point counters and the remaining time.
    /// </summary>
    public CardSkillUpgradeWrapper cardSkillUpgradeWrapper_ = new CardSkillUpgradeWrapper();
    private Card card_;
    /// <summary>
    /// Seconds counted since the last reload, compared in milliseconds against skillSurplusTime;
    /// only sreload resets it to zero.
    /// </summary>
    private float elpaseTime_;
    /// <summary>
    /// Set while a timer-triggered reload is running, so the loop stops advancing the timer and
    /// changeTimer cannot start a second reload; sreload clears it at its end.
    /// </summary>
    private bool isEXE;

    /// <summary>
    /// Waits until the player club exists, then starts autoUpgradeSkillNumber.
    /// </summary>
    private IEnumerator Start()
    {
        while(GM.current.playerClub == null)
        {
            yield return new WaitForEndOfFrame();
        }
        StartCoroutine(autoUpgradeSkillNumber());
    }

    public override void loadData(Card card)
    {
        // refreshUI reads card_, and the upgrade path writes card_ too, so loadData must run
        // before either of them.
        card_ = card;

        cardSkillUpgradeWrapper_.cardId = card_.id;
        cardSkillUpgradeWrapper_.cardSkillId1 = card_.skillId1;
        cardSkillUpgradeWrapper_.cardSkillId2 = card_.skillId2;
        cardSkillUpgradeWrapper_.cardSkillId3 = card_.skillId3;
        cardSkillUpgradeWrapper_.cardSkillId4 = card_.skillId4;

        // Clearing the add counts drops any pending upgrades left over from a card shown before.
        cardSkillUpgradeWrapper_.addNumber1 = 0;
        cardSkillUpgradeWrapper_.addNumber2 = 0;
        cardSkillUpgradeWrapper_.addNumber3 = 0;
        cardSkillUpgradeWrapper_.addNumber4 = 0;

        // A captainSkill of 0 means the card has no captain skill, so the captain section is
        // hidden.
        if (card_.captainSkill != 0)
        {
            CaptainSkill skill = CCEntityFactory.create<CaptainSkill>(card_.captainSkill);
            captainSkill_.text = skill.memo;
            int resId = 0;
            // The icon depends on skill.type: type 1 reuses the sprite already on cuble_, type 2
            // looks up the country entity for its resource id, and types 3 and 4 both use the
            // card's compose image; any other type keeps the previous sprite.
            if (skill.type == 1)
            {
                captionImage.sprite = cuble_.sprite;
            }
            else if (skill.type == 2)
            {
                resId = CCEntityFactory.create<CardCountry>(skill.resId).resId;
                captionImage.sprite = CMM.current.ui.createSprite(ClassType.CardCountry, resId);
            }
            else if (skill.type == 3)
            {
                captionImage.sprite = CMM.current.ui.createSprite<ComposeImage>(card_.composeId);
            }
            else if (skill.type == 4)
            {
                captionImage.sprite = CMM.current.ui.createSprite<ComposeImage>(card_.composeId);
            }
            captainSkillParent_.gameObject.SetActive(true);
        }
        else
        {
            captainSkillParent_.gameObject.SetActive(false);
        }
        
        refreshUI();
    }

    private void reload()
    {
        StartCoroutine(sreload());
    }

    private IEnumerator sreload()
    {
        GetSkillNumberInfoWrapper wrapper = new GetSkillNumberInfoWrapper();
        yield return StartCoroutine(wrapper.sync());

        // On a server error the method stops before it changes the wrapper, the timer or the rows.
        if (wrapper.hasServerError) yield break;
        wrapper.syncToMemory();

        // Rest, current and total points all get the same server value, so no points are pending
        // after a reload.
        cardSkillUpgradeWrapper_.totolAddMoney = 0;
        cardSkillUpgradeWrapper_.restSkillNumbers = wrapper.skillNumbers;
        cardSkillUpgradeWrapper_.currentSkillNumbers = wrapper.skillNumbers;
        cardSkillUpgradeWrapper_.skillNumbers = wrapper.skillNumbers;
        cardSkillUpgradeWrapper_.maxSkillNumbers = wrapper.maxSkillNumbers;
        cardSkillUpgradeWrapper_.skillSurplusTime = wrapper.skillSurplusTime;
        cardSkillUpgradeWrapper_.nextDiamond = wrapper.nextDiamond;
        cardSkillUpgradeWrapper_.everyBuySkillTimes = wrapper.everyBuySkillTimes;
        cardSkillUpgradeWrapper_.skillBuyTimes = wrapper.skillBuyTimes;

        // Restarts the countdown against the skillSurplusTime just received.
        elpaseTime_ = 0.0f;
        refreshUI();

        isEXE = false;

    }

    IEnumerator autoUpgradeSkillNumber()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();
            // needReset decides when the pending upgrades are sent; a server error ends this
            // coroutine, which stops both upgrade submission and timing for this board.
            if(cardSkillUpgradeWrapper_.needReset())
            {
                yield return StartCoroutine(cardSkillUpgradeWrapper_.sync());
                if (cardSkillUpgradeWrapper_.hasServerError) yield break;
                cardSkillUpgradeWrapper_.syncToMemory();

                // After a successful upgrade the card's new ability becomes its current one.
                card_.abilityValue = card_.newAbilityValue;

                cardSkillUpgradeWrapper_.totolAddMoney = 0;
                cardSkillUpgradeWrapper_.restSkillNumbers = cardSkillUpgradeWrapper_.skillNumbers;
                cardSkillUpgradeWrapper_.currentSkillNumbers = cardSkillUpgradeWrapper_.skillNumbers;
                cardSkillUpgradeWrapper_.addNumber1 = 0;
                cardSkillUpgradeWrapper_.addNumber2 = 0;
                cardSkillUpgradeWrapper_.addNumber3 = 0;
                cardSkillUpgradeWrapper_.addNumber4 = 0;
                refreshUI();

                // The enclosing BallerInfoBoard reloads so the rest of the info panel shows the
                // upgraded card.
                UIExtend.CCFindInParents<BallerInfoBoard>(this).reload();
            }

            // Time advances only when no reload is pending, currentSkillNumbers is not negative
            // and restSkillNumbers is still below the maximum.
            if (!isEXE && cardSkillUpgradeWrapper_.currentSkillNumbers >= 0 && cardSkillUpgradeWrapper_.restSkillNumbers < cardSkillUpgradeWrapper_.maxSkillNumbers)
            {
                elpaseTime_ += GM.current.deltaTime;
                changeTimer();
            }
        }
    }
    
    public void refreshHeadUI()
    {
    }

    private void refreshUI()
    {
        // Child i is skill slot i+1, whose id and level are read from the card by field name, such
        // as "skillId1" and "skillLevel1".
        for (int i = 0, max = skillItemContent_.childCount; i < max; ++i)
        {
            int index = i + 1;
            int skillId = card_.getValue<int>("skillId" + index);
            int skillLevel = card_.getValue<int>("skillLevel" + index);
            skillItemContent_.GetChild(i).GetComponent<SkillItem>().loadData(card_, skillId, skillLevel, index, true);
        }
        refreshHeadUI();
    }

    private void changeTimer()
    {
        // Remaining milliseconds minus elapsed milliseconds. With skillSurplusTime 5000 and 6.2 s
        // elapsed, timetoken is -1200, which is at most -1000, so a reload starts; at 5.9 s it is
        // -900 and nothing happens yet.
        int timetoken = cardSkillUpgradeWrapper_.skillSurplusTime - (int)Mathf.Floor(elpaseTime_ * 1000);
        if (timetoken < 0 && !isEXE && timetoken <= -1000)
        {
            // When current already equals the maximum, no reload is requested.
            if(cardSkillUpgradeWrapper_.currentSkillNumbers != cardSkillUpgradeWrapper_.maxSkillNumbers)
            {
                // Set before the reload starts, so from the next frame the loop stops timing.
                isEXE = true;

                reload();
                return;
            }
        }
    }

    public void buySkillPoints()
    {
        StartCoroutine(ssuySkillPoints());
    }

    private IEnumerator ssuySkillPoints()
    {
        var wrapper = new BuySkillTimesWrapper();
        // The prompt fills in, in order, the points per purchase, the diamond cost and the
        // purchases made so far.
        yield return StartCoroutine(CMM.current.ui.showConfirm(string.Format(l.localize("购买{0}点技能点, 需要花费{1}钻石, 是否继续? (已购买{2}次)"), cardSkillUpgradeWrapper_.everyBuySkillTimes, cardSkillUpgradeWrapper_.nextDiamond, cardSkillUpgradeWrapper_.skillBuyTimes)));

        // Cancelling ends the purchase with no server call.
        if (!CMM.current.ui.lastConfirm)  yield break;

        // A local diamond check runs before the request; if the player is short, the board shows
        // the currency prompt and a warning sound.
        if (GM.current.playerClub.diamond < cardSkillUpgradeWrapper_.nextDiamond)
        {
            CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, "钻石不足！前往充值？");
            CMM.current.playSoundEffect("Audio/waringEffect");
            yield break;
        }

        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError) yield break;
        wrapper.syncToMemory();

        // Copies the same fields as sreload but leaves elpaseTime_ as it is.
        cardSkillUpgradeWrapper_.totolAddMoney = 0;
        cardSkillUpgradeWrapper_.restSkillNumbers = wrapper.skillNumbers;
        cardSkillUpgradeWrapper_.currentSkillNumbers = wrapper.skillNumbers;
        cardSkillUpgradeWrapper_.skillNumbers = wrapper.skillNumbers;
        cardSkillUpgradeWrapper_.maxSkillNumbers = wrapper.maxSkillNumbers;
        cardSkillUpgradeWrapper_.skillSurplusTime = wrapper.skillSurplusTime;
        cardSkillUpgradeWrapper_.nextDiamond = wrapper.nextDiamond;
        cardSkillUpgradeWrapper_.everyBuySkillTimes = wrapper.everyBuySkillTimes;
        cardSkillUpgradeWrapper_.skillBuyTimes = wrapper.skillBuyTimes;

        refreshUI();
    }
}
