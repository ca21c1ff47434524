/*
 * One selectable row in BuyCardBySpecialItemBoard: it shows an item's quality frame, icon, count
 * and name, and on click reports its item to the board, which then tells every row whether to show
 * its highlight.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyCardItem : MonoBehaviour
{
    [SerializeField]
    protected Image qualityAvatar_;
    [SerializeField]
    protected Image itemAvatar_;
    [SerializeField]
    protected Text count_;
    [SerializeField]
    protected Button ItemButton_;
    [SerializeField]
    protected Text nameText_;
    [SerializeField]
    protected GameObject needFX;

    protected Item item_;

    public BuyCardBySpecialItemBoard boardParent = null;


    void Awake()
    {
        ItemButton_.onClick.AddListener(itemClick);
    }


    public void loadData(Item item, BuyCardBySpecialItemBoard boardParent, bool isFirst)
    {
        item_ = item;
        this.boardParent = boardParent;
        qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
        itemAvatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
        count_.text = "X" + item_.number.ToString();
        nameText_.text = item.name;

        // The first row selects itself while loading, which also plays the click sound.
        if (isFirst)
            itemClick();
    }


    protected void itemClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        boardParent.showIntroduce(item_);
    }
    public void ShowFx(Item costItem)
    {
        // The effect shows only when the selected item's id equals this row's.
        needFX.SetActive(costItem.id == item_.id);
    }

}
