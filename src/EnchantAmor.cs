/*
 * Shows one armor slot on the enchant board and passes taps on it to the parent EnchantBoard.
 * loadData must run before the slot is tapped. It stores the armor and slot index, picks the frame
 * and icon sprites, decides canEnchat_, and builds a star row whose length follows quality and
 * whose lit stars follow enchantment level. Start wires the button to click, which reads
 * canEnchat_ and either hands the armor to the board or shows a notice and closes the board's
 * panels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnchantAmor : CCMaskBehaviour
{
    [SerializeField]
    protected Image color_;                                 //背景颜色
    [SerializeField]
    protected Image avatar_;                                //装备图标

    [SerializeField]
    protected RectTransform rectHaveWearing_;               //装备了该盔甲，并且满足附魔条件
    [SerializeField]
    protected RectTransform rectHaveWearingLevelNotEnouth_; //装备了该盔甲，但是不满足附魔条件
    [SerializeField]
    protected RectTransform rectNoWearing_;                 //没有装备该盔甲

    [SerializeField]
    protected Button enchantAmorButton_;                    //盔甲按钮

    [SerializeField]
    protected StarProgress starProgress_;                   //盔甲主动技能等级                   

    [SerializeField]
    protected Image star0_;                                 //一星
    [SerializeField]
    protected Image star1_;                                 //二星
    [SerializeField]
    protected Image star2_;                                 //三星
    /// <summary>
    /// The fourth and fifth stars are only shown for quality 4.
    /// </summary>
    [SerializeField]
    protected Image star3_;
    [SerializeField]
    protected Image star4_;


    private Armor armor_;                                   //盔甲
    /// <summary>
    /// The slot index is passed to Card.isWearing and, together with armor_, to setCurrentArmor.
    /// </summary>
    private int idxStartFromOne_;                           //盔甲的位置
    /// <summary>
    /// Only loadData sets this. It is true exactly when the armor has a nonzero enchantmentTypeId
    /// and the card wears it at this index.
    /// </summary>
    private bool canEnchat_;                                //能否附魔

    /// <summary>
    /// The listener is added once here, so loadData can refresh the slot many times without
    /// stacking handlers.
    /// </summary>
    void Start ()
    {
        enchantAmorButton_.onClick.AddListener(click);
    }

    /// <summary>
    /// Rebuilds the whole slot view from the card and the armor. Every path sets canEnchat_, and
    /// armor.enchantment is read only for worn, enchantable armor of quality 2, 3 or 4.
    /// </summary>
    public void loadData(Card card,Armor armor,int idxStartFromOne)
    {
        armor_ = armor;
        idxStartFromOne_ = idxStartFromOne;

        rectHaveWearing_.gameObject.SetActive(false);
        rectHaveWearingLevelNotEnouth_.gameObject.SetActive(false);
        rectNoWearing_.gameObject.SetActive(false);
        // The icon comes from resId. The frame starts as the quality-1 color sprite and is
        // replaced below by the armor's own quality color only if the armor is worn.
        avatar_.sprite = CMM.current.ui.createSprite(ClassType.Armor, armor.resId);
        color_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 1);
        if(card.isWearing(armor, idxStartFromOne))
        {
            avatar_.color = Color.white;
            color_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, armor.qualityId);
        }
        else
        {
            // Unworn armor keeps the default frame and gets a black-tinted, hidden icon.
            avatar_.color = Color.black;
            avatar_.gameObject.SetActive(false);
        }

        // Enchanting needs a nonzero enchantment type and the armor worn here. Quality sets the
        // row length: 2 gives one star, 3 gives three, 4 gives five, and anything else gives none.
        if(armor.enchantmentTypeId != 0 && card.isWearing(armor, idxStartFromOne))
        {
            canEnchat_ = true;
            enchantAmorButton_.GetComponent<Button>().enabled = true;
            if (armor.qualityId == 2)
            {
                // With quality 2, the single star lights only at level 1.
                if(armor.enchantment.level == 1)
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
            }
            else if(armor.qualityId == 3)
            {
                // Stars up to the level are white and the rest black. For example, level 2 lights
                // star0_ and star1_ and leaves star2_ black. Any level outside 1 to 3, including
                // 0, leaves all three black.
                if (armor.enchantment.level == 1)
                {
                    star0_.color = Color.white;
                    star1_.color = Color.black;
                    star2_.color = Color.black;
                }
                else if(armor.enchantment.level == 2)
                {
                    star0_.color = Color.white;
                    star1_.color = Color.white;
                    star2_.color = Color.black;
                }
                else if(armor.enchantment.level == 3)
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
            }
            else if(armor.qualityId == 4)
            {
                // The same rule applies over five stars. Level 4 lights star0_ to star3_ and
                // leaves star4_ black, and levels outside 1 to 5 give five black stars.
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
            }
            else
            {
                // Other qualities can still be enchanted but show no stars.
                star0_.gameObject.SetActive(false);
                star1_.gameObject.SetActive(false);
                star2_.gameObject.SetActive(false);
                star3_.gameObject.SetActive(false);
                star4_.gameObject.SetActive(false);
            }
        }
        else
        {
            // The icon is tinted black here even when the armor is worn but has no enchantment
            // type.
            canEnchat_ = false;
            avatar_.color = Color.black;
            star0_.gameObject.SetActive(false);
            star1_.gameObject.SetActive(false);
            star2_.gameObject.SetActive(false);
            star3_.gameObject.SetActive(false);
            star4_.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the icon Image itself, so changes made through it show on this slot.
    /// </summary>
    public Image getAvatar()
    {
        return avatar_;
    }

    protected void click()
    {
        // The board is looked up through the parents on every tap, and the click sound plays in
        // both branches.
        EnchantBoard enchantBoard = transform.CCFindInParents<EnchantBoard>();

        CMM.current.playSoundEffect("Audio/hitButton");

        if (canEnchat_)
        {
            enchantBoard.showButtonContext();
            StartCoroutine(OnEnchantCardItemClick());
        }
        else
        {
            // The board text is set to a notice that only green quality or above can be enchanted,
            // and both of its panels are closed.
            enchantBoard.setItemsContentText("绿色品质以上的装备才可以附魔");
            enchantBoard.closeButtonContext();
            enchantBoard.closeItemsContext();
        }
    }

    /// <summary>
    /// setCurrentArmor comes before the first yield, so it runs synchronously inside
    /// StartCoroutine. The end-of-frame wait follows it and delays nothing.
    /// </summary>
    protected IEnumerator OnEnchantCardItemClick()
    {
        transform.CCFindInParents<EnchantBoard>().setCurrentArmor(armor_, idxStartFromOne_);
        yield return new WaitForEndOfFrame();
    }
}
