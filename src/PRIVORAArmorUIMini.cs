/*
 * Sets up one small armor slot for a card. Every call first hides the avatar and both overlays and
 * resets the frame. It then shows at most one overlay, based on the card's level against the
 * armor's limit, whether the armor is worn in the given slot, whether it is owned, and what its
 * composition tree says. isShowRedPoint reports a flag that only loadData sets, so it means
 * something only after loading.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAArmorUIMini : MonoBehaviour
{
    [SerializeField]
    private Image color_;

    [SerializeField]
    private Image avatar_;

    [SerializeField]
    private RectTransform rectHaveWearing_;

    [SerializeField]
    private RectTransform rectHaveWearingLevelNotEnouth_;

    private bool flagOfRedPoint_;
    void Start()
    {

    }

    /// <summary>
    /// idxStartFromOne is passed unchanged to card.isWearing to pick the slot being checked.
    /// </summary>
    public void loadData(PRIVORACard card, PRIVORAArmor armor, int idxStartFromOne)
    {
        var isHaveArmor = DFCGM.current.PRIVORAPlayerClub.exist(PRIVORAClassType.PRIVORAArmor, armor.id);
        avatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.PRIVORAArmor, armor.resId);

        // Resetting every child and using the quality-1 frame means only the branches below decide
        // what is visible for this call.
        avatar_.gameObject.SetActive(false);
        rectHaveWearing_.gameObject.SetActive(false);
        rectHaveWearingLevelNotEnouth_.gameObject.SetActive(false);
        color_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, 1);

        // Below the level limit the avatar is tinted black. The "level not enough" overlay appears
        // if the armor is owned, or could be obtained from the tree, but it never raises the red
        // point.
        if (card.level < armor.limitLevel)
        {
            avatar_.color = Color.black;
            if (isHaveArmor)
            {
                rectHaveWearingLevelNotEnouth_.gameObject.SetActive(true);//级别不够
            }
            else
            {
                // A tree with no children counts as obtainable when any copy is held; a tree with
                // children counts only when all of it can be composed.
                var itemTree = armor.getComTree();
                if (itemTree.children == null)
                {
                    if (itemTree.getOwnItemNumber() > 0)
                    {
                        rectHaveWearingLevelNotEnouth_.gameObject.SetActive(true);//级别不够
                    }
                }
                else
                {
                    if (itemTree.canBeComposedAll())
                    {
                        rectHaveWearingLevelNotEnouth_.gameObject.SetActive(true);//级别不够
                    }
                }
            }
        }
        else
        {
            // At or above the limit, a worn armor shows its avatar in white with a frame matching
            // its quality.
            if (card.isWearing(armor, idxStartFromOne))
            {
                avatar_.gameObject.SetActive(true);
                color_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, armor.qualityId);
                avatar_.color = Color.white;
            }
            else
            {
                if (isHaveArmor)
                {
                    // An owned but unworn armor shows the "unequipped" overlay and raises the red
                    // point only when the card has at least one star; at zero stars it shows the
                    // other overlay instead.
                    if (card.star > 0)
                    {
                        rectHaveWearing_.gameObject.SetActive(true);//未装备
                        flagOfRedPoint_ = true;

                    }
                    else
                    {
                        rectHaveWearingLevelNotEnouth_.gameObject.SetActive(true);//星级不够
                    }
                }
                else
                {
                    // For an armor not owned, a held leaf item shows the overlay without a red
                    // point, while a fully composable tree also raises the red point.
                    var itemTree = armor.getComTree();
                    if (itemTree.children == null)
                    {
                        if (itemTree.getOwnItemNumber() > 0)
                        {
                            rectHaveWearing_.gameObject.SetActive(true);//未装备
                        }
                    }
                    else
                    {
                        if (itemTree.canBeComposedAll())
                        {
                            rectHaveWearing_.gameObject.SetActive(true);//可合成
                            flagOfRedPoint_ = true;
                        }
                    }
                }
            }
        }
    }
    public bool isShowRedPoint()
    {
        return flagOfRedPoint_;
    }
}
