/*
 * Shows the detail panel for one bag item and keeps its owned count in step with the player's
 * club. loadData fills the labels and sprites from an Item and moves the panel under boardParent.
 * Start wires the sell button and subscribes onDataChanged to the club, and OnDestroy removes that
 * listener. Each club change runs reload, which finds the matching club entry by id and type. It
 * closes the panel when the entry is missing or its number is zero or less, and otherwise
 * refreshes the count and the fragment progress text. Selling goes through an item confirm board,
 * and one already under boardParent's parent is reused.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class BagItemDetail : CCMaskBehaviour {
    /// <summary>
    /// Starts at -99; after each reload that finds the item it holds the club's current count, and
    /// within this class it is only written.
    /// </summary>
    public int oldItemNumber = -99;
    [SerializeField]
    protected Text SellNumberText_;

    [SerializeField]
    protected Text userHaveNumberText_;

    [SerializeField]
    protected Text itemNameText_;

    [SerializeField]
    protected Text menoText_;

    [SerializeField]
    protected Text attributeText_;

    [SerializeField]
    protected Button sellButton_;

    [SerializeField]
    protected Image qualityAvatar_;

    [SerializeField]
    protected Image fetterImage_;

    [SerializeField]
    protected Image itemAvatar_;

    [SerializeField]
    protected Image debirsAvatar_;

    [SerializeField]
    protected Text count_;

    [SerializeField]
    protected Image fetterIconImage_;

    /// <summary>
    /// The item last passed to loadData; reload and sellClick dereference it without a null check,
    /// so loadData must run before a club change or a sell click arrives.
    /// </summary>
    protected Item item_;
    /// <summary>
    /// The panel is moved under this transform in loadData, and OnSell searches this transform's
    /// parent for an existing confirm board.
    /// </summary>
    public Transform boardParent;
    public DebrisBagItem selectItem;

    private void Start() {
        sellButton_.onClick.AddListener(sellClick);
        // Every club data change now reaches reload, so the shown count follows the club until
        // OnDestroy removes the listener.
        GM.current.playerClub.addEventListener(onDataChanged);
    }

    public virtual void loadData(Item item) {
        // 隐藏icon
        fetterImage_.gameObject.SetActive(false);
        fetterIconImage_.gameObject.SetActive(false);

        item_ = item;

        SellNumberText_.text = item.price + "";
        // A negative number is shown as owning 0.
        if (item.number >= 0)
            userHaveNumberText_.text = "拥有 " + item.number.ToString() + " 件";
        else
            userHaveNumberText_.text = "拥有 0 件";
        itemNameText_.text = item.name;

        // Armor builds an entity through the factory to get its attribute text and keeps the memo
        // in the memo label; every other type puts the memo in the attribute label and clears the
        // memo label.
        if (item.type == ClassType.Armor) {
            var armor = CCEntityFactory.create(item.type, item.id)
                as Armor;
            attributeText_.text = armor.getFriendlyAttributeText();
            menoText_.text = item.memo;
        } else if (item.type == ClassType.ConsumeItem) {
            CCEntityFactory.create(item.type, item.id);
            attributeText_.text = item.memo;
            menoText_.text = "";
        } else {
            attributeText_.text = item.memo;
            menoText_.text = "";
        }
        transform.SetParent(boardParent);

        qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
        itemAvatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);

        // The corner debris sprite is set from the quality colour for every type; the switch below
        // decides whether it is visible.
        debirsAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, item.qualityId);

        count_.text = "X" + item.number; //显示碎片数量

        // The five fragment types show the corner badge, except a CardSoulStone with id 99999. All
        // other types hide it, and FetterLevelUpDebris shows both fetter images unless its id is
        // 99999; for any other type those images stay hidden from the top of loadData.
        switch (item.type) {
            case ClassType.ArmorDebris:
            case ClassType.CardSoulStone:
            case ClassType.ConsumeItemDebris:
            case ClassType.DesignScrollDebris:
            case ClassType.FreeArmorDebris:
                debirsAvatar_.gameObject.SetActive(true);
                // 判断是战魂石碎片，就把右下角icon隐藏
                if (item.type == ClassType.CardSoulStone && item.id == 99999)
                    debirsAvatar_.gameObject.SetActive(false);
                break;
            default:
                debirsAvatar_.gameObject.SetActive(false);
                if (item.type == ClassType.FetterLevelUpDebris) {
                    fetterImage_.sprite = CMM.current.ui.createSprite<FetterLevelUpDebris>(item_.qualityId);

                    fetterImage_.gameObject.SetActive(item_.id != 99999);
                    fetterIconImage_.gameObject.SetActive(item_.id != 99999);
                }
                break;
        }
    }

    private void OnDestroy() {
        // The listener is removed only while GM reports alive and the club still exists.
        if (GM.IsAlive && GM.current.playerClub != null)
            GM.current.playerClub.removeEventListener(onDataChanged);
    }

    private void onDataChanged() {
        reload();
    }

    protected void reload() {
        Item tmpItem = new Item();
        // FreeArmor entries sit in their own list, so the list is chosen by type; both lookups
        // match id and type together.
        if (item_.type == ClassType.FreeArmor) {
            tmpItem = GM.current.playerClub.freeArmors.FirstOrDefault(a => a.id == item_.id && a.type == item_.type);
        } else {
            tmpItem = GM.current.playerClub.items.FirstOrDefault(a => a.id == item_.id && a.type == item_.type);
        }

        if (tmpItem != null) {
            if (tmpItem.number <= 0)
                UIExtend.CCClose(transform, true);
            else
                userHaveNumberText_.text = "拥有 " + tmpItem.number + " 件";
        }

        // With no match the item is gone from the club, so the panel closes.
        if (tmpItem == null) {
            UIExtend.CCClose(transform, true);
            return;
        }

        // For ArmorDebris, ConsumeItemDebris and DesignScrollDebris the attribute label shows the
        // memo plus owned and required counts, e.g. 3 owned of 10 ends in "3/10". The required
        // count is cast from item_, the object given to loadData, so that object must be of the
        // matching fragment class.
        int consumeNum = 0;
        switch (tmpItem.type) {
            case ClassType.ArmorDebris: {
                consumeNum = ((ArmorDebris)item_).consumeNumber;
                if (attributeText_ != null) {
                    string txt = tmpItem.memo + "\n\n合成需要碎片: " + tmpItem.number + "/" + consumeNum;
                    attributeText_.text = txt;
                }
                break;
            }
            case ClassType.ConsumeItemDebris: {
                consumeNum = ((ConsumeItemDebris)item_).consumeNumber;
                if (attributeText_ != null) {
                    string txt = tmpItem.memo + "\n\n合成需要碎片: " + tmpItem.number + "/" + consumeNum;
                    attributeText_.text = txt;
                }
                break;
            }
            case ClassType.DesignScrollDebris: {
                consumeNum = ((DesignScrollDebris)item_).consumeNumber;
                if (attributeText_ != null) {
                    string txt = tmpItem.memo + "\n\n合成需要碎片: " + tmpItem.number + "/" + consumeNum;
                    attributeText_.text = txt;
                }
                break;
            }
        }

        oldItemNumber = tmpItem.number;
    }

    protected void sellClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        // A locked item (isLock == 1) only shows a message for 1.5 seconds and never reaches the
        // confirm board.
        if (item_.isLock == 1) {
            CMM.current.ui.showSingletonMessage(l.localize("该物品已锁定，不能解约！"), 1.5f);
            return;
        }
        StartCoroutine(OnSell());
    }

    protected IEnumerator OnSell() {
        if (item_ == null) yield break;

        // An existing confirm board is reloaded with this item; otherwise a new one is shown and
        // given this panel's transform as its boardParent.
        var itemBagItemConfirm_ = boardParent.parent.GetComponentInChildren<ItemBagItemConfirm>();
        if (itemBagItemConfirm_ != null) {
            itemBagItemConfirm_.loadData(item_);
        } else {
            var itemBagItemConfirm = CMM.current.ui.show<ItemBagItemConfirm>();
            itemBagItemConfirm.boardParent = transform;
            itemBagItemConfirm.loadData(item_);
        }

        yield return new WaitForEndOfFrame();
    }
}
