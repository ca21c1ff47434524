/*
 * Draws one item slot with its quality frame, icon, name, count, debris mark and quality stars,
 * and turns a tap into a detail popup. loadData or ShowNone sets the content and whether taps
 * count. itemClick then opens a FreeArmorInfoBoard for a free armor or a FreeArmorOutputBoard for
 * free armor debris, both under the parent board given by SetParent. It does nothing for other
 * items or when no parent is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FreeArmorItem : MonoBehaviour
{
    [SerializeField]
    protected Image qualityAvatar_;  //品质头像
    [SerializeField]
    protected Image itemAvatar_;     //物品头像
    [SerializeField]
    protected Button ItemButton_;
    [SerializeField]
    protected Text nameText_;

	[SerializeField]
	protected Text numText_;

	[SerializeField]
	protected GameObject debirs_;

	[SerializeField]
	protected GameObject qualityObj_;

    [SerializeField]
    protected Image[] qualitys_;

    /// <summary>
    /// Defaults to true; loadData and ShowNone overwrite it on each call.
    /// </summary>
    private bool canClick_ = true;

    private Card card_;
    private FreeArmor freeArmor_;
    private Item item_;
    private BallerInfoBoard ballerInfoBoard_;
    
    void Awake()
    {
        // Registered once; the canClick_ check inside itemClick decides whether a tap does
        // anything.
        ItemButton_.onClick.AddListener(itemClick);
    }

    public void SetParent(BallerInfoBoard ballerInfoBoard)
    {
        ballerInfoBoard_ = ballerInfoBoard;
    }

    /// <summary>
    /// A FreeArmor fills freeArmor_ and anything else fills item_; the other reference is cleared,
    /// so the click acts only on the item currently shown.
    /// </summary>
    public void loadData(Card card, Item item, bool canClick = true)
    {
        if (item.type == ClassType.FreeArmor)
        {
            freeArmor_ = item as FreeArmor;
            item_ = null;
        }
        else
        {
            item_ = item;
            freeArmor_ = null;
        }
        card_ = card;
        canClick_ = canClick;
        // The quality frame sprite comes from qualityId, and the icon comes from the item's own
        // type and resId.
        qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
        itemAvatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
        itemAvatar_.gameObject.SetActive(true);
        if (nameText_ != null)
        {
            nameText_.gameObject.SetActive(true);
            nameText_.text = item.name;
        }
        if (debirs_ != null)
        {
            debirs_.SetActive(item.type == ClassType.FreeArmorDebris);
        }

        if (qualityObj_ != null)
        {
            qualityObj_.SetActive(item.type == ClassType.FreeArmor);
        }

        if (numText_ != null)
        {
            numText_.gameObject.SetActive(true);
            numText_.text = item.number.ToString();
        }

        if (item.type == ClassType.FreeArmor && freeArmor_ != null)
        {
            // Stars are shown by count: with quality 3 and five images, indices 0 to 2 are shown
            // and indices 3 and 4 are hidden.
            for (int i = 0; i < qualitys_.Length; ++i)
            {
                qualitys_[i].gameObject.SetActive(i < freeArmor_.extra.quality);
            }
        }
    }

    /// <summary>
    /// Empty slot: quality frame 1 with icon and texts hidden; loadData shows them again.
    /// </summary>
    public void ShowNone(bool canClick = true)
    {
        canClick_ = canClick;
        item_ = null;
        freeArmor_ = null;
        qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 1);
        itemAvatar_.gameObject.SetActive(false);

        if (nameText_ != null)
        {
            nameText_.gameObject.SetActive(false);
        }

        if (debirs_ != null)
        {
            debirs_.SetActive(false);
        }
        if (qualityObj_ != null)
        {
            qualityObj_.SetActive(false);
        }
        if (numText_ != null)
        {
            numText_.gameObject.SetActive(false);
        }
    }

    protected void itemClick()
    {
        if (canClick_)
        {
            CMM.current.playSoundEffect("Audio/hitButton");
            // The two branches never both run, because loadData and ShowNone leave at most one of
            // freeArmor_ and item_ set.
            if (ballerInfoBoard_ != null && freeArmor_ != null)
            {
                FreeArmorInfoBoard b = CMM.current.ui.showScale<FreeArmorInfoBoard>(ballerInfoBoard_.gameObject.transform);
                b.SetParent(ballerInfoBoard_);
                b.loadData(freeArmor_, card_, OpenFreeArmorInfoPos.FreeArmor);
            }

            if (ballerInfoBoard_ != null && item_ != null && item_.type == ClassType.FreeArmorDebris)
            {
                FreeArmorOutputBoard b = CMM.current.ui.showScale<FreeArmorOutputBoard>(ballerInfoBoard_.gameObject.transform);
                var id = item_.getTargetFreeArmorId();
                var fa = CCEntityFactory.create(ClassType.FreeArmor, id) as FreeArmor;
                // number and itemId are set on the ShallowCopy result rather than on the entity
                // returned by the factory, and itemId takes the debris target's id.
                fa = fa.ShallowCopy();
                fa.number = 1;
                fa.itemId = id;
                b.SetParent(ballerInfoBoard_);
                b.loadData(fa);
            }
        }
    }
}
