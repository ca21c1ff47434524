/*
 * Shows one entry from an item group: its count, quality frame, icon and name, with a debris
 * overlay for soul stones. loadData builds the item from the entry's type and id to read those
 * values. The optional tip button opens a CommonTip for the same item.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CardBagReleaseExpItem : MonoBehaviour
{
    [SerializeField]
    protected Image qualityAvatar_;
    [SerializeField]
    protected Image itemAvatar_;
    [SerializeField]
    protected Image debirsAvatar_;
    [SerializeField]
    protected Text count_;
    [SerializeField]
    protected Text nameText_;
    ItemGroupItem itemGroupItem_;
    [SerializeField]
    protected Button tipButton_;
    protected CommonTip tip_;
    void Start()
    {
        if (this.tipButton_ != null)
        {
            this.tipButton_.onClick.AddListener(click);
        }
    }
    public void loadData(ItemGroupItem itemGroupItem)
    {
        // The overlay starts hidden on each load; only a CardSoulStone entry whose id is not 99999
        // turns it on.
        this.debirsAvatar_.gameObject.SetActive(false);
        this.itemGroupItem_ = itemGroupItem;
        this.count_.text = "X" + itemGroupItem.number;
        
        Item item = CCEntityFactory.create(itemGroupItem.type, itemGroupItem.id) as Item;
        this.qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
        this.itemAvatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);

        this.nameText_.text = item.name;
        if (itemGroupItem.type == ClassType.CardSoulStone)
        {
            this.debirsAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, item.qualityId);
            if (itemGroupItem.id != 99999)
            {
                this.debirsAvatar_.gameObject.SetActive(true);
            }
        }

    }

    protected void click()
    {
        StartCoroutine(OnTipClick());
        CMM.current.playSoundEffect("Audio/hitButton");
    }
    /// <summary>
    /// Does nothing until loadData has run. A tip opened earlier by this item is destroyed first,
    /// so at most one tip from this item is open at a time.
    /// </summary>
    protected IEnumerator OnTipClick() 
    {
        if (this.itemGroupItem_ == null)
        {
            yield break;
        }
        if (tip_ != null)
        {
            GameObject.DestroyImmediate(this.tip_.gameObject);
            tip_ = null;
        }
        tip_ = CMM.current.ui.show<CommonTip>();
        tip_.loadData(this.itemGroupItem_.type, itemGroupItem_.id);
	}
}
