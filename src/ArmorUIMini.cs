/*
 * Compact armor slot icon that shows state without any labels. loadData hides the avatar and both
 * overlays, then follows the same order of level, wearing, ownership and composition checks as
 * ArmorUI. Only a worn armor shows its avatar and quality frame, and an unowned, uncomposable
 * armor shows nothing. isShowRedPoint reports the flag that loadData raises when the slot can be
 * acted on.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 装备UI
/// </summary>
public class ArmorUIMini : MonoBehaviour
{
    [SerializeField]
    private Image color_;
    [SerializeField]
    Image avatar_;

    [SerializeField]
    RectTransform rectHaveWearing_;
    [SerializeField]
    RectTransform rectHaveWearingLevelNotEnouth_;

    /// <summary>
    /// Set to true in loadData when owned armor can go on a card with stars, or when the unowned
    /// armor's tree can be fully composed.
    /// </summary>
    bool flagOfRedPoint_ = false;

    void Start()
    {
    }

    public void loadData(Card card, Armor armor, int idxStartFromOne)
    {
        bool hasArmor = GM.current.playerClub.exist(ClassType.Armor, armor.id);

        avatar_.sprite = CMM.current.ui.createSprite(ClassType.Armor, armor.resId);
        // Hidden by default; only the worn branch shows it.
        avatar_.gameObject.SetActive(false);
        rectHaveWearing_.gameObject.SetActive(false);
        rectHaveWearingLevelNotEnouth_.gameObject.SetActive(false);
        color_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 1);

        // Example: card level 5 with limitLevel 10 shows only the level-blocked overlay, and only
        // if the armor is owned or obtainable.
        if (card.level < armor.limitLevel)
        {//等级不够
            avatar_.color = Color.black;
            if (hasArmor)
            {
                rectHaveWearingLevelNotEnouth_.gameObject.SetActive(true);
            }
            else
            {
                var tree = armor.getComTree();
                if (tree.children == null)//无底层に進める余地のないアイテム
                {
                    if (tree.getOwnItemNumber() > 0)
                    {
                        rectHaveWearingLevelNotEnouth_.gameObject.SetActive(true);
                    }
                }
                else if (tree.canBeComposedAll())
                {
                    rectHaveWearingLevelNotEnouth_.gameObject.SetActive(true);
                }
            }

        }
        else if (card.isWearing(armor, idxStartFromOne))
        {//装备着
            avatar_.gameObject.SetActive(true);
            color_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, armor.qualityId);
            avatar_.color = Color.white;
        }
        else
        {//装备没有着

            if (hasArmor)
            {//有装备
                if (card.star > 0)
                {//可以装备了
                    rectHaveWearing_.gameObject.SetActive(true);
                    // Owned and wearable raises the red point, just like a fully composable tree
                    // below.
                    flagOfRedPoint_ = true;
                }
                else
                {
                    rectHaveWearingLevelNotEnouth_.gameObject.SetActive(true);
                }
            }
            else
            {//没装备
                var tree = armor.getComTree();
                if (tree.children == null)//无底層に進める余地のないアイテム
                {
                    if (tree.getOwnItemNumber() > 0)
                    {
                        rectHaveWearing_.gameObject.SetActive(true);
                    }
                }
                else if (tree.canBeComposedAll())
                {
                    rectHaveWearing_.gameObject.SetActive(true);
                    flagOfRedPoint_ = true;
                }
            }
        }

        // Hides the overlays for rented cards, but the red point flag set above is kept.
        if (GM.current.playerClub.isRentCardId(card.id))//借りたトレカなら
        {
            rectHaveWearing_.gameObject.SetActive(false);
            rectHaveWearingLevelNotEnouth_.gameObject.SetActive(false);
        }
    }

    public bool isShowRedPoint()
    {
        return flagOfRedPoint_;
    }
}
