/*
 * Shows one armor slot of a card and drives the animation that plays when the armor is put on.
 * loadData compares the card's level, what it wears in this slot, what the club owns and the
 * armor's composition tree, then shows at most one of three overlay rects with a label and tints
 * the avatar black unless the armor is worn. A click opens an ArmorInfoBoard with this slot's
 * armor, card, index and wearing flag. For a wear, call setOldAbility and then startWearing:
 * wearingAnimation lights the avatar, pops one NumberFX per attribute line and finally reloads the
 * enclosing BallerInfoBoard.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 装备UI
/// </summary>
public class ArmorUI : CCButtonClickBehaviour
{
    /// <summary>
    /// Quality frame behind the avatar: loadData sets it to the ItemColor sprite 1, and only a worn
    /// armor gets its own qualityId frame.
    /// </summary>
    [SerializeField]
    private Image color_;
    [SerializeField]
    Image avatar_;

    /// <summary>
    /// The three overlay rects are all hidden before any state is chosen, so at most one of them is
    /// visible. Their label Text is child 0 for the first two and any child Text for
    /// rectNoWearing_.
    /// </summary>
    [SerializeField]
    RectTransform rectHaveWearing_;
    [SerializeField]
    RectTransform rectHaveWearingLevelNotEnouth_;
    [SerializeField]
    RectTransform rectNoWearing_;

    [SerializeField]
    protected Image star0_;
    [SerializeField]
    protected Image star1_;
    [SerializeField]
    protected Image star2_;
    [SerializeField]
    protected Image star3_;
    [SerializeField]
    protected Image star4_;
    [SerializeField]
    protected Image starBg_;

    /// <summary>
    /// Cached by loadData for SyncClick and wearingAnimation, which run later without arguments.
    /// </summary>
    Armor armor_;
    Card card_;

    int idxStartFromOne_;//装备位置的有效值是从 1开始
    /// <summary>
    /// Result of playerClub.exist for this armor id, taken at the last loadData.
    /// </summary>
    bool hasArmor_;
    /// <summary>
    /// Passed to ArmorInfoBoard on click. Only the worn branch of loadData and startWearing set it
    /// to true.
    /// </summary>
    bool wearing_;
    bool canCom_;

    /// <summary>
    /// 装备前的球员属性
    /// </summary>
    int oldAbility_ = 0;

    /// <summary>
    /// 一键装备时不刷新球员面板
    /// </summary>
    bool b_isWearAll_ = false;

    /// <summary>
    /// Labels picked by loadData: s1_ nothing owned and no tree, s2_ tree not fully composable, s3_
    /// ready to wear, s4_ tree fully composable, s5_ owned but blocked by card level or zero stars.
    /// </summary>
    private string s1_ = l.localize("无装备");
    private string s2_ = l.localize("需合成");
    private string s3_ = l.localize("可装备");
    private string s4_ = l.localize("可合成");
    //等级不够下的文字
    private string s5_ = l.localize("未装备");
    /// <summary>
    /// idxStartFromOne selects the slot passed to card.isWearing. The level check runs before the
    /// wearing check, so a card below armor.limitLevel shows the slot as not worn even if isWearing
    /// would be true.
    /// </summary>
    public void loadData(Card card, Armor armor, int idxStartFromOne)
    {
        // Returns before any field is assigned, so a slot under an inactive parent keeps the
        // armor, card and index from its previous call.
        if (!transform.parent.gameObject.activeSelf)
        {
            return;
        }
        // Cleared first because only the worn branch below sets it again.
        wearing_ = false;
        armor_ = armor;
        card_ = card;
        idxStartFromOne_ = idxStartFromOne;

        rectHaveWearing_.gameObject.SetActive(false);
        rectHaveWearingLevelNotEnouth_.gameObject.SetActive(false);
        rectNoWearing_.gameObject.SetActive(false);

        hasArmor_ = GM.current.playerClub.exist(ClassType.Armor, armor.id);

        avatar_.sprite = CMM.current.ui.createSprite(ClassType.Armor, armor.resId);
        color_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 1);

        // Example: card level 10 with limitLevel 20 takes this branch whatever is worn, giving a
        // black avatar and the level-blocked overlay or rectNoWearing_.
        if (card.level < armor.limitLevel)
        {//等级不够
            avatar_.color = Color.black;

            if (hasArmor_)
            {
                rectHaveWearingLevelNotEnouth_.gameObject.SetActive(true);
                rectHaveWearingLevelNotEnouth_.GetChild(0).GetComponent<Text>().text = s5_;
            }
            else
            {
                // The composition tree decides unowned cases: a tree without children is judged by
                // how many of the item are owned, otherwise by whether every part can be composed.
                var tree = armor_.getComTree();
                if (tree.children == null)//无底层に進める余地のないアイテム
                {
                    if (tree.getOwnItemNumber() > 0)
                    {
                        rectHaveWearingLevelNotEnouth_.gameObject.SetActive(true);
                        rectHaveWearingLevelNotEnouth_.GetChild(0).GetComponent<Text>().text = s3_;
                    }
                    else
                    {
                        rectNoWearing_.gameObject.SetActive(true);
                        rectNoWearing_.GetComponentInChildren<Text>().text = s1_;
                    }
                }
                else if (tree.canBeComposedAll())
                {
                    rectHaveWearingLevelNotEnouth_.gameObject.SetActive(true);
                    rectHaveWearingLevelNotEnouth_.GetChild(0).GetComponent<Text>().text = s4_;
                }
                else
                {
                    rectNoWearing_.gameObject.SetActive(true);
                    rectNoWearing_.GetComponentInChildren<Text>().text = s2_;
                }
            }
            
        }
        else if (card.isWearing(armor, idxStartFromOne))
        {//装备着
            wearing_ = true;
            avatar_.color = Color.white;
            color_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, armor.qualityId);
        }
        else
        {//装备没有着
            avatar_.color = Color.black;
            if (hasArmor_)
            {//有装备

                // Owned armor is offered for wearing only to a card with at least one star; a
                // zero-star card gets the blocked overlay with s5_.
                if (card.star > 0)
                {//可以装备了
                    rectHaveWearing_.gameObject.SetActive(true);
                    rectHaveWearing_.GetChild(0).GetComponent<Text>().text = s3_;
                }
                else
                {
                    rectHaveWearingLevelNotEnouth_.gameObject.SetActive(true);
                    rectHaveWearingLevelNotEnouth_.GetChild(0).GetComponent<Text>().text = s5_;
                }
            }
            else
            {//没装备
                var tree = armor_.getComTree();
                if (tree.children == null)//无底層に進める余地のないアイテム
                {
                    if (tree.getOwnItemNumber() > 0)
                    {
                        rectHaveWearing_.gameObject.SetActive(true);
                        rectHaveWearing_.GetChild(0).GetComponent<Text>().text = s3_;
                    }
                    else
                    {
                        rectNoWearing_.gameObject.SetActive(true);
                        rectNoWearing_.GetComponentInChildren<Text>().text = s1_;
                    }
                }
                else if (tree.canBeComposedAll())
                {
                    rectHaveWearing_.gameObject.SetActive(true);
                    rectHaveWearing_.GetChild(0).GetComponent<Text>().text = s4_;
                }
                else
                {
                    rectNoWearing_.gameObject.SetActive(true);
                    rectNoWearing_.GetComponentInChildren<Text>().text = s2_;
                }
            }
        }

        // Runs after all branches, so a rented card hides every overlay whatever state was chosen
        // above.
        if (GM.current.playerClub.isRentCardId(card.id))//借りたトレカなら
        {
            rectHaveWearing_.gameObject.SetActive(false);
            rectHaveWearingLevelNotEnouth_.gameObject.SetActive(false);
            rectNoWearing_.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shown only for an enchanted armor worn in this slot. Quality 2 shows one star, 3 shows three
    /// and 4 shows five; the first enchantment.level stars are white and the rest black, and a
    /// level outside the range turns them all black. Example: quality 3 at level 2 gives star0 and
    /// star1 white, star2 black, star3 and star4 hidden.
    /// </summary>
    void showStarts(Armor armor, Card card)
    {
        if (armor.enchantmentTypeId != 0 && card.isWearing(armor, idxStartFromOne_))
        {
            if (armor.qualityId == 2)
            {
                if (armor.enchantment.level == 1)
                {
                    star0_.color = Color.white;
                }
                else
                {
                    star0_.color = Color.black;
                }
                star0_.gameObject.SetActive(true);
                star1_.gameObject.SetActive(false);
                star2_.gameObject.SetActive(false);
                star3_.gameObject.SetActive(false);
                star4_.gameObject.SetActive(false);
                starBg_.gameObject.SetActive(true);

            }
            else if (armor.qualityId == 3)
            {
                if (armor.enchantment.level == 1)
                {
                    star0_.color = Color.white;
                    star1_.color = Color.black;
                    star2_.color = Color.black;
                }
                else if (armor.enchantment.level == 2)
                {
                    star0_.color = Color.white;
                    star1_.color = Color.white;
                    star2_.color = Color.black;
                }
                else if (armor.enchantment.level == 3)
                {
                    star0_.color = Color.white;
                    star1_.color = Color.white;
                    star2_.color = Color.white;
                }
                else
                {
                    star0_.color = Color.black;
                    star1_.color = Color.black;
                    star2_.color = Color.black;
                }

                star0_.gameObject.SetActive(true);
                star1_.gameObject.SetActive(true);
                star2_.gameObject.SetActive(true);
                star3_.gameObject.SetActive(false);
                star4_.gameObject.SetActive(false);
                starBg_.gameObject.SetActive(true);
            }
            else if (armor.qualityId == 4)
            {
                if (armor.enchantment.level == 1)
                {
                    star0_.color = Color.white;
                    star1_.color = Color.black;
                    star2_.color = Color.black;
                    star3_.color = Color.black;
                    star4_.color = Color.black;
                }
                else if (armor.enchantment.level == 2)
                {
                    star0_.color = Color.white;
                    star1_.color = Color.white;
                    star2_.color = Color.black;
                    star3_.color = Color.black;
                    star4_.color = Color.black;
                }
                else if (armor.enchantment.level == 3)
                {
                    star0_.color = Color.white;
                    star1_.color = Color.white;
                    star2_.color = Color.white;
                    star3_.color = Color.black;
                    star4_.color = Color.black;
                }
                else if (armor.enchantment.level == 4)
                {
                    star0_.color = Color.white;
                    star1_.color = Color.white;
                    star2_.color = Color.white;
                    star3_.color = Color.white;
                    star4_.color = Color.black;
                }
                else if (armor.enchantment.level == 5)
                {
                    star0_.color = Color.white;
                    star1_.color = Color.white;
                    star2_.color = Color.white;
                    star3_.color = Color.white;
                    star4_.color = Color.white;
                }
                else
                {
                    star0_.color = Color.black;
                    star1_.color = Color.black;
                    star2_.color = Color.black;
                    star3_.color = Color.black;
                    star4_.color = Color.black;
                }

                star0_.gameObject.SetActive(true);
                star1_.gameObject.SetActive(true);
                star2_.gameObject.SetActive(true);
                star3_.gameObject.SetActive(true);
                star4_.gameObject.SetActive(true);
                starBg_.gameObject.SetActive(true);
            }
            else
            {
                star0_.gameObject.SetActive(false);
                star1_.gameObject.SetActive(false);
                star2_.gameObject.SetActive(false);
                star3_.gameObject.SetActive(false);
                star4_.gameObject.SetActive(false);
                starBg_.gameObject.SetActive(false);
            }
        }
        else
        {
            star0_.gameObject.SetActive(false);
            star1_.gameObject.SetActive(false);
            star2_.gameObject.SetActive(false);
            star3_.gameObject.SetActive(false);
            star4_.gameObject.SetActive(false);
            starBg_.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// 获取装入图
    /// </summary>
    /// <returns></returns>
    public Image getAvatar()
    {
        return avatar_;
    }

    /// <summary>
    /// Does nothing for rented cards or below club level 3. Otherwise the board is parented four
    /// transforms up, so the slot must sit at least that deep in the hierarchy.
    /// </summary>
    protected override IEnumerator SyncClick()
    {//方便新手引导的时候 不需要调用者创建 ArmorInfoBoard

        if (GM.current.playerClub.isRentCardId(card_.id))
        {//借りたトレカなら何もしない
            yield break;
        }

        //俱乐部等级不足3级时不打开
        if (GM.current.playerClub.level < 3)
        {
            yield break;
        }

        var board = CMM.current.ui.showScale<ArmorInfoBoard>(transform.parent.parent.parent.parent);
        // Passes this slot itself, with its cached state, so the board can act on it.
        board.loadData(this, armor_, card_, idxStartFromOne_, wearing_);

        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// 装備前のステータスを覚えておく   0=一斉着用時など、この情報を上書きしてはいけない場合だけ0
    /// </summary>
    public void setOldAbility(int oldAbility)
    {
        // Stores the ability value that wearingAnimation hands to BallerInfoBoard before reloading
        // it.
        oldAbility_ = oldAbility;
    }
    /// <summary>
    /// Hides the overlays and sets wearing_ at once, so a click during the animation already opens
    /// the board as worn. The visual change waits for wearingAnimation.
    /// </summary>
    public void startWearing(bool isWearAll = false)
    {
        // When true, the final board reload is skipped.
        b_isWearAll_ = isWearAll;

        rectHaveWearing_.gameObject.SetActive(false);
        rectHaveWearingLevelNotEnouth_.gameObject.SetActive(false);
        rectNoWearing_.gameObject.SetActive(false);
        wearing_ = true;

        // The effect is spawned under this slot's transform while the avatar is still black.
        CMM.current.ui.show<ArmorFX>(transform);
        StartCoroutine(wearingAnimation(0.5f));
    }

    IEnumerator wearingAnimation(float d)
    {
        // The avatar and frame change only after the delay d.
        yield return new WaitForSeconds(d);

        avatar_.color = Color.white;
        color_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, armor_.qualityId);

        // The slot must have a BallerInfoBoard among its parents: its card rect hosts the numbers
        // and the board itself is reloaded at the end.
        var board2 = UIExtend.CCFindInParents<BallerInfoBoard>(transform);
        var trans = board2.cardRectTrans;
        // One NumberFX per line of the attribute text, 0.5 s apart. Example: two lines with d =
        // 0.5 take about 1.5 s before the reload.
        string[] ss = armor_.getFriendlyAttributeText().Split('\n');
        for (int i = 0; i < ss.Length; i++)
        {
            CMM.current.ui.show<NumberFX>(trans).text = ss[i];
            yield return new WaitForSeconds(0.5f);
        }

        // During a wear-all the board is not refreshed per slot, and oldAbility_ is not forwarded.
        if (false == b_isWearAll_)
        {
            if (oldAbility_ != 0)
            {
                board2.setOldAbility(oldAbility_);
            }
            board2.reload();
        }
    }
}
