/*
 * Runs a three-page panel that passes one card's resources onto another card. loadData stores the
 * source card, resets to page 1 and starts two coroutines. One builds the sorted list of eligible
 * target cards, two per row, and preselects the first. The other asks the server how many coupons
 * each inheritance mode needs and counts the coupons the player holds. Page 1 checks there is a
 * target whose ability does not exceed the source's, then opens page 2 in normal or perfect mode.
 * Page 2 confirms, offering a diamond purchase when coupons are short, sends the request, and page
 * 3 then lists any returned items.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UniLinq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the shared selection in targetCard_, which every check, the request and the final view
/// read.
/// </summary>
public class CardInheritClassicCardBoard : MonoBehaviour
{
    /// <summary>
    /// 第一页
    /// </summary>
    [SerializeField] protected RectTransform page1_;
    [SerializeField] protected RectTransform page2_;
    [SerializeField] protected RectTransform page3_;
    [SerializeField] protected Button page1NormalButton_;
    [SerializeField] protected Button page1PerfectButton_;
    [SerializeField] protected RectTransform cardsContent_;
    [SerializeField] protected Text page1NormalText_;
    [SerializeField] protected Text page1PerfectText_;
    [SerializeField] protected Button page2NormalButton_;
    [SerializeField] protected Button page2PerfectButton_;
    [SerializeField] protected Text page2NormalText_;
    [SerializeField] protected Text page2PerfectText_;
    [SerializeField] protected Text page2NormalInfoText_;
    [SerializeField] protected Text page2PerfectInfoText_;
    [SerializeField] protected CardInheritClassicCardItem sourceCardItem_;
    [SerializeField] protected CardInheritClassicCardItem targetCardItem_;

    /// <summary>
    /// 第二页
    /// </summary>
    [SerializeField] protected Button page2BackButton_;

    /// <summary>
    /// 第三页
    /// </summary>
    [SerializeField] protected RectTransform itemsContent_;
    [SerializeField] protected RectTransform returnBackInfo_;
    [SerializeField] protected Button page3ConfirmButton_;
    [SerializeField] protected Button infoButton_;
    [SerializeField] protected GameObject Effect_;

    /// <summary>
    /// Card whose resources are passed on; its id is dropped from the target list and sent as
    /// oldCardId.
    /// </summary>
    private Card sourceCard_;
    /// <summary>
    /// Coupon requirements from the server; both stay at their previous value, initially 0, until a
    /// request succeeds.
    /// </summary>
    private int normalCoupomNum_;
    private int perfectCoupomNum_;
    /// <summary>
    /// First held coupon item found in the club's items, or null when none is held, which the page
    /// 2 handlers treat as a shortfall.
    /// </summary>
    private ConsumeItem inheritCoupomItem_;
    /// <summary>
    /// Eligible targets; the click handlers read its Length, so it must be built by loadData first.
    /// </summary>
    private Card[]     cards_;

    /// <summary>
    /// 被传承的卡
    /// </summary>
    public Card      targetCard_;

    /// <summary>
    /// 可选卡牌列表
    /// </summary>
    private Card card1, card2;

    // Start is called before the first frame update
    void Start()
    {
        page1NormalButton_.onClick.AddListener(page1NormalButton_click);
        page1PerfectButton_.onClick.AddListener(page1PerfectButton_click);
        
        page2NormalButton_.onClick.AddListener(page2NormalButton_click);
        page2PerfectButton_.onClick.AddListener(page2PerfectButton_click);
        page2BackButton_.onClick.AddListener(page2BackButton_click);
        
        page3ConfirmButton_.onClick.AddListener(page3ConfirmButton_click);

        infoButton_.onClick.AddListener(infoButton_click);
    }

    /// <summary>
    /// 被被传承卡显示
    /// </summary>
    public void loadData(Card card)
    {
        sourceCard_ = card;

        page1_.gameObject.SetActive(true);
        page2_.gameObject.SetActive(false);
        page3_.gameObject.SetActive(false);
        
        page2NormalButton_.gameObject.SetActive(false);
        // The normal button on page 2 starts hidden. Each page 1 path shows its own page 2 button
        // and hides the other.
        page2PerfectButton_.gameObject.SetActive(true);

        Effect_.SetActive(false);

        // Unity runs a coroutine synchronously up to its first yield, so cards_ and the
        // preselected targetCard_ are already set when loadData returns.
        StartCoroutine(loadCard());
        // The coupon texts change only after the server replies, so they may show stale values
        // briefly.
        StartCoroutine(cardPerfectInheritNeedCoupom());

        sourceCardItem_.loadData(sourceCard_);
    }

    /// <summary>
    /// 获取可玩对象
    /// </summary>
    /// <returns></returns>
    private IEnumerator loadCard()
    {
        // Clears rows from an earlier loadData call so repeated loads do not stack duplicate rows.
        UIExtend.CCRemoveAllChildren(cardsContent_);
        
        // Keeps four ability tiers and sorts by FIFAAbility descending, then by newAbilityValue
        // ascending within equal values.
        cards_ = GM.current.playerClub.cards.Where(a =>
                     a.FIFAAbilityEnumValue == FIFAAbilityEnum.GodCard ||
                     a.FIFAAbilityEnumValue == FIFAAbilityEnum.DiamondCard ||
                     a.FIFAAbilityEnumValue == FIFAAbilityEnum.Legend ||
                     a.FIFAAbilityEnumValue == FIFAAbilityEnum.Master)
                 .OrderByDescending(a => a.FIFAAbility).ThenBy(a => a.newAbilityValue).ToArray();

        // Removes the source card itself and any card whose id is not below rentIdAdds.
        cards_ = cards_.Where(a => a.id != sourceCard_.id && a.id < GM.current.playerClub.rentIdAdds).ToArray();
        // With an empty list no selection is made, and targetCard_ keeps whatever it held before.
        if (cards_.Length != 0) setSelectedCard(cards_[0]);

        // Steps two cards at a time, using the i++ inside plus the loop's own increment; five
        // cards give rows (0,1), (2,3) and (4,null).
        for (int i = 0, count = cards_.Length; i < count; i++)
        {
            card1 = cards_[i];
            if (i + 1 < count)
            {
                card2 = cards_[i+1];
                i++;
            }
            else
                card2 = null;

            CardInheritClassicCardCell cell = CMM.current.ui.show<CardInheritClassicCardCell>(cardsContent_);
            StartCoroutine(cell.loadData(this, card1,card2));

            // Waits one frame per row, spreading the cell creation over several frames.
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// 普通传承
    /// </summary>
    private void page1NormalButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        // Checked before targetCard_ is used, since no selection exists when the list is empty.
        if (cards_.Length == 0)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(l.localize("没有可传承的球员！"), 1.5f);
            return;
        }

        // An equal value passes; for example, a source at 90 with a target at 92 is rejected.
        if (sourceCard_.newAbilityValue < targetCard_.newAbilityValue)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(l.localize("球员实力力低于被传承方不可传承！"), 1.5f);
            return;
        }
        
        page1_.gameObject.SetActive(false);
        page2_.gameObject.SetActive(true);
        page3_.gameObject.SetActive(false);
        
        page2NormalButton_.gameObject.SetActive(true);
        page2PerfectButton_.gameObject.SetActive(false);

        page2NormalInfoText_.gameObject.SetActive(true);
        page2PerfectInfoText_.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// 完美传承
    /// </summary>
    private void page1PerfectButton_click()
    {
        // Same checks as the normal path; only the page 2 button and info text shown differ.
        CMM.current.playSoundEffect("Audio/hitButton");

        if (cards_.Length == 0)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(l.localize("没有可传承的球员！"), 1.5f);
            return;
        }

        if (sourceCard_.newAbilityValue < targetCard_.newAbilityValue)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(l.localize("球员实力力低于被传承方不可传承！"), 1.5f);
            return;
        }
        
        page1_.gameObject.SetActive(false);
        page2_.gameObject.SetActive(true);
        page3_.gameObject.SetActive(false);
        
        page2NormalButton_.gameObject.SetActive(false);
        page2PerfectButton_.gameObject.SetActive(true);

        page2NormalInfoText_.gameObject.SetActive(false);
        page2PerfectInfoText_.gameObject.SetActive(true);
    }

    /// <summary>
    /// Changes the target used by all later checks and by the inheritance request, and refreshes
    /// its preview.
    /// </summary>
    public void setSelectedCard(Card card)
    {
        targetCard_ = card;
        targetCardItem_.loadData(targetCard_);
    }

    /// <summary>
    /// 卡牌完美传承所需道具
    /// </summary>
    private IEnumerator cardPerfectInheritNeedCoupom()
    {
        // Asks for the coupon cost of inheriting from the source card.
        CardPerfectInheritNeedCoupomWrapper wrapper = new CardPerfectInheritNeedCoupomWrapper
        {
            cardId = sourceCard_.id,
        };
        yield return StartCoroutine(wrapper.sync());

        // On error the counts and texts keep their previous values.
        if (wrapper.hasServerError)
            yield break;

        wrapper.syncToMemory();
        normalCoupomNum_ = wrapper.normonCoupom;
        perfectCoupomNum_ = wrapper.needCoupom;
        // Reset before the scan so a coupon item from an earlier load is not kept once it is gone.
        inheritCoupomItem_ = null;

        foreach (Item item in GM.current.playerClub.items)
        {
            // Only the first matching item is kept; later matches are ignored.
            if (inheritCoupomItem_ == null && item.type == ClassType.ConsumeItem && item.id == 4001)
                inheritCoupomItem_ = (ConsumeItem)item;
        }
        
        // Shows 0 held when no coupon item exists.
        int myNum = 0;
        if (inheritCoupomItem_ != null)
            myNum = inheritCoupomItem_.number;

        // Both pages show held over required counts for the perfect mode only.
        page1PerfectText_.text = string.Format(l.localize("{0}/{1}"), myNum, perfectCoupomNum_);
        page2PerfectText_.text = string.Format(l.localize("{0}/{1}"), myNum, perfectCoupomNum_);
    }

    /// <summary>
    /// 卡牌普通传承
    /// </summary>
    private void page2NormalButton_click()
    {
        {
            // Repeats the page 1 checks, because the selection could have changed, before anything
            // is spent.
            if (cards_.Length == 0)
            {
                CMM.current.playSoundEffect("Audio/waringEffect");
                CMM.current.ui.showSingletonMessage(l.localize("没有可传承的球员！"), 1.5f);
                return;
            }

            if (sourceCard_.newAbilityValue < targetCard_.newAbilityValue)
            {
                CMM.current.playSoundEffect("Audio/waringEffect");
                CMM.current.ui.showSingletonMessage(l.localize("球员实力力低于被传承方不可传承！"), 1.5f);
                return;
            }

            // Shortfall in coupons; for example, needing 5 and holding 2 gives 3, and holding none
            // gives the full requirement.
            int costNum = normalCoupomNum_;
            if (inheritCoupomItem_ != null)
                costNum = normalCoupomNum_ - inheritCoupomItem_.number;

            // 钻石购买
            if (inheritCoupomItem_ == null || (inheritCoupomItem_.goodsType == 37 && inheritCoupomItem_.number < normalCoupomNum_))
            {
                CMM.current.playSoundEffect("Audio/waringEffect");
                CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/",
                    string.Format(l.localize("当前传承券不足，是否要花费{0}钻石购买{1}张传承券？"), costNum, costNum),
                    "").OnConfirm = delegate {
                    // Diamonds are checked only after the player accepts the purchase offer,
                    // against costNum.
                    if (GM.current.playerClub.diamond < costNum)
                    {
                        CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, "钻石不足！前往充值？");
                        return;
                    }

                    // A second confirmation is required before the request is sent.
                    CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/",
                        string.Format(l.localize("将A卡资源传承到B卡上，是否继续传承？"), ""),
                        "").OnConfirm = delegate { StartCoroutine(cardInheritClassicCard(InheritType.normal)); };
                };

                // Stops here so the plain confirmation below is not also opened.
                return;
            }


            // Enough coupons are held, so only the inheritance itself is confirmed.
            CMM.current.playSoundEffect("Audio/hitButton");
            CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/",
                string.Format(l.localize("将A卡资源传承到B卡上，是否继续传承？"), ""),
                "").OnConfirm = delegate
            {
                StartCoroutine(cardInheritClassicCard(InheritType.normal));
            };
        }
    }

    /// <summary>
    /// Mirrors page2NormalButton_click but uses the perfect coupon count and InheritType.perfect.
    /// </summary>
    private void page2PerfectButton_click()
    {
        {
            if (cards_.Length == 0)
            {
                CMM.current.playSoundEffect("Audio/waringEffect");
                CMM.current.ui.showSingletonMessage(l.localize("没有可传承的球员！"), 1.5f);
                return;
            }

            if (sourceCard_.newAbilityValue < targetCard_.newAbilityValue)
            {
                CMM.current.playSoundEffect("Audio/waringEffect");
                CMM.current.ui.showSingletonMessage(l.localize("球员实力力低于被传承方不可传承！"), 1.5f);
                return;
            }

            // For example, needing 10 and holding 4 gives a shortfall of 6.
            int costNum = perfectCoupomNum_;
            if (inheritCoupomItem_ != null)
                costNum = perfectCoupomNum_ - inheritCoupomItem_.number;

            if (inheritCoupomItem_ == null ||(inheritCoupomItem_.goodsType == 37 &&  inheritCoupomItem_.number < perfectCoupomNum_))
            {
                CMM.current.playSoundEffect("Audio/waringEffect");
                CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/",
                    string.Format(l.localize("当前传承券不足，是否要花费{0}钻石购买{1}张传承券？"), costNum, costNum),
                    "").OnConfirm = delegate {
                    if (GM.current.playerClub.diamond < costNum)
                    {
                        CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, "钻石不足！前往充值？");
                        return;
                    }

                    CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/",
                        string.Format(l.localize("将A卡资源传承到B卡上，是否继续传承？"), ""),
                        "").OnConfirm = delegate { StartCoroutine(cardInheritClassicCard(InheritType.perfect)); };
                };
                
                return;
            }

            CMM.current.playSoundEffect("Audio/hitButton");
            CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/",
                string.Format(l.localize("将A卡资源传承到B卡上，是否继续传承？"), ""),
                "").OnConfirm = delegate
            {
                StartCoroutine(cardInheritClassicCard(InheritType.perfect));
            };
        }
    }

    /// <summary>
    /// 卡牌传承
    /// </summary>
    /// <param name="inheritType"></param>
    /// <returns></returns>
    private IEnumerator cardInheritClassicCard(InheritType inheritType)
    {
        // Sends the source id, the selected target id and the mode as its integer value.
        CardInheritClassicCardWrapper wrapper = new CardInheritClassicCardWrapper
        {
            oldCardId = sourceCard_.id,
            classicCardId = targetCard_.id,
            inheritType = (int) inheritType
        };
        yield return StartCoroutine(wrapper.sync());

        // On error the panel stays on page 2 and nothing is refreshed.
        if (wrapper.hasServerError)
            yield break;

        wrapper.syncToMemory();
        
        // Pages 1 and 2 are hidden while the effect plays for one second, then page 3 appears.
        page1_.gameObject.SetActive(false);
        page2_.gameObject.SetActive(false);

        // Sets the club flag and reloads the enclosing info board so the changed cards refresh.
        GM.current.playerClub.refreshCardFetterInfo = true;
        UIExtend.CCFindInParents<BallerInfoBoard>(this.transform).reload();

        CMM.current.playSoundEffect("Audio/gameOverVictory");
        Effect_.SetActive(true);
        yield return new WaitForSeconds(1f);

        page3_.gameObject.SetActive(true);
        // With no returned items the returned-items block is hidden.
        if (wrapper.itemGroup.groupItems != null)
        {
            returnBackInfo_.gameObject.SetActive(true);
            for (var i = 0; i < wrapper.itemGroup.groupItems.Length; i++)
            {
                //下一个道具
                var giItem = wrapper.itemGroup.groupItems[i];

                //显示奖励
                var card = CMM.current.ui.show<CommonConfirmAccessory>(itemsContent_);
                // Each returned item is fully loaded before the next one is created, keeping their
                // order.
                yield return StartCoroutine(card.loadData(giItem));
            }
        }
        else
        {
            returnBackInfo_.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 第二页－返回按钮
    /// </summary>
    private void page2BackButton_click()
    {
        // The page 2 button visibility is left as it was; the next page 1 click sets it again.
        CMM.current.playSoundEffect("Audio/hitButton");
        page1_.gameObject.SetActive(true);
        page2_.gameObject.SetActive(false);
        page3_.gameObject.SetActive(false);
    }

    /// <summary>
    /// 查看传承卡信息
    /// </summary>
    private void page3ConfirmButton_click()
    {
        // Closes the enclosing info board, then opens a new one showing only the target card at
        // index 0.
        UIExtend.CCClose(UIExtend.CCFindInParents<BallerInfoBoard>(this.transform).transform, true);

        BagCardUIWrapper wrapper = new BagCardUIWrapper(new Card[] { targetCard_ }, 0);
        CMM.current.ui.show<BallerInfoBoard>().loadData(wrapper, true);
    }
    
    private void infoButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Opens the rules popup loaded with this feature's rule text.
        LeagueRule rule = CMM.current.ui.show<LeagueRule>();
        rule.load(RuleType.CardInheritClassicCard);
        rule.setTitleText("规则说明");
    }
}
