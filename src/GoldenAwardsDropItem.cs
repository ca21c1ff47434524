/*
 * Shows one dropped reward in the golden awards view and opens a detail tip when it is tapped. A
 * caller fills it either with an item through loadData or with a money amount through
 * loadMoneyData. Both tint all three images white when the flag is true and black otherwise.
 * loadData hands sprite and count setup to displayLoadData, which picks the quality frame and
 * debris overlay by item type. The click handler reads flagOfMoneyHit, set by loadMoneyData, to
 * choose between the money tip and the item tip keyed by the stored item's type and id.
 */
using IFix;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 联赛金光闪闪之夜掉落物品
/// </summary>
public class GoldenAwardsDropItem: MonoBehaviour
{
    [SerializeField]
    protected Image qualityAvatar_;
    [SerializeField]
    protected Image itemAvatar_;
    [SerializeField]
    protected Image debirsAvatar_;
    [SerializeField]
    private Button btnItem_;
    [SerializeField]
    protected Text numberCount_;
    private ItemGroupItem itemGroupItem_;
    /// <summary>
    /// Set to true by loadMoneyData; nothing in this class sets it back to false, so after a money
    /// load every click shows the money tip.
    /// </summary>
    private bool flagOfMoneyHit = false;

    // Use this for initialization
    void Start()
    {
        // The listener is added in Start, so taps are handled only once the component has started.
        btnItem_.onClick.AddListener(click);
    }

    void click()
    {
        //显示物品信息界面
        CommonTip commonTipBoard = CMM.current.ui.show<CommonTip>();
        if (flagOfMoneyHit)
        {
            commonTipBoard.loadData(ClassType.Money);
        }
        else
        {
            // Relies on the item stored by loadData, so loadData must have run before a non-money
            // click.
            commonTipBoard.loadData(itemGroupItem_.type, itemGroupItem_.id);
        }
    }

    /// <summary>
    /// 掉落物品装载  传入：物品元数据，是否达到金光次数上限
    /// </summary>
    /// <param name="itemGroupItem">Item group item.</param>
    /// <param name="flagOfLimitCount">If set to <c>true</c> flag of limit count.</param>
    public void loadData(ItemGroupItem itemGroupItem,bool flagOfLimitCount)
    {
        itemGroupItem_ = itemGroupItem;
        // The shown count comes from itemGroupItem.number; the images' colours are set only after
        // the sprites are assigned.
        displayLoadData(itemGroupItem.type, itemGroupItem.id,itemGroupItem.number);

        // Image.color multiplies the sprite, so white shows it as drawn and black turns it into a
        // dark silhouette.
        if (flagOfLimitCount)
        {
            qualityAvatar_.color = Color.white;
            itemAvatar_.color = Color.white;
            debirsAvatar_.color = Color.white;
        }
        else
        {
            qualityAvatar_.color = Color.black;
            itemAvatar_.color = Color.black;
            debirsAvatar_.color = Color.black;
        }
    }

    /// <summary>
    /// 掉落物品装载，传入物品金钱数额,是否达到金光次数上限
    /// </summary>
    /// <param name="flagOfLimitCount">If set to <c>true</c> flag of limit count.</param>
    public void loadMoneyData(float money,bool flagOfLimitCount)
    {
        itemAvatar_.sprite = CMM.current.ui.createSprite(ClassType.Money);
        numberCount_.text = money.ToString();
        // Money has no quality of its own, so the frame always uses ItemColor quality 1.
        qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 1);
        if (flagOfLimitCount)
        {
            qualityAvatar_.color = Color.white;
            itemAvatar_.color = Color.white;
            debirsAvatar_.color = Color.white;
        }
        else
        {
            qualityAvatar_.color = Color.black;
            itemAvatar_.color = Color.black;
            debirsAvatar_.color = Color.black;
        }

        flagOfMoneyHit = true;        
    }

    private void displayLoadData(ClassType itemType, int itemId, int itemNumber)
    {
        // Whole items get a quality frame, their icon and the count; every other type hides the
        // frame here.
        if (itemType == ClassType.Armor ||
            itemType == ClassType.ConsumeItem ||
            itemType == ClassType.CardSoulStone ||
            itemType == ClassType.DesignScroll ||
            itemType == ClassType.FreeArmorMaterial
            )
        {
            var item = CCEntityFactory.create(itemType, itemId) as Item;
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
            itemAvatar_.sprite = CMM.current.ui.createSprite(itemType, itemId);
            //数量
            numberCount_.text = itemNumber.ToString();
        }
        else
        {
            // The debris branch below turns the frame back on, so debris types still end up with
            // one.
            qualityAvatar_.gameObject.SetActive(false);
        }

        //是否碎片
        if (itemType == ClassType.ArmorDebris ||
            itemType == ClassType.CardSoulStone ||
            itemType == ClassType.ConsumeItemDebris ||
            itemType == ClassType.DesignScrollDebris ||
            itemType == ClassType.FreeArmorDebris)
        {
            // CardSoulStone is in both lists and passes through both branches. For five soul
            // stones, the first branch shows the frame and sets the text to "5". This branch then
            // adds the debris overlay and resets the icon from the entity's resId.
            var item = CCEntityFactory.create(itemType, itemId) as Item;
            debirsAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, item.qualityId);
            debirsAvatar_.gameObject.SetActive(true);
            // The icon comes from the created entity's type and resId, not from the itemId that
            // was passed in.
            itemAvatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
            numberCount_.text = itemNumber.ToString();
        }
        else
        {
            // Hidden for every non-debris type, so a reused item does not keep an old overlay.
            debirsAvatar_.gameObject.SetActive(false);
        }
    }
}
