using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One goods cell of the shop board: the item, its price and whether it is sold out. Tapping it
/// selects it and shows it in the board's buy panel.
/// </summary>
public class PRIVORAShopItem : MonoBehaviour
{
    [SerializeField]
    protected Image qualityAvatar_;
    [SerializeField]
    protected Image itemAvatar_;
    [SerializeField]
    protected Image debirsAvatar_;
    [SerializeField]
    protected Text itemNameText_;
    [SerializeField]
    protected Text itemNumberText_;
    [SerializeField]
    protected Image priceIcon_;
    [SerializeField]
    protected Text priceText_;
    [SerializeField]
    protected GameObject soldOut_;
    [SerializeField]
    protected GameObject select_;
    [SerializeField]
    protected Button button_;

    private PRIVORAItemsContext context_;
    private PRIVORAShopBoardType shopBoardType_;

    void Start()
    {
        button_.onClick.AddListener(click);
    }

    public void loadData(PRIVORAItemsContext context, PRIVORAShopBoardType shopBoardType)
    {
        context_ = context;
        shopBoardType_ = shopBoardType;
        PRIVORAItemGroupItem goods = new PRIVORAItemGroupItem { type = context.itemType, id = context.itemId, number = context.itemNumber };
        DFCGM.current.loadItemGroupData(goods, qualityAvatar_, itemAvatar_, itemNumberText_, null, null, itemNameText_, debirsAvatar_);
        priceIcon_.sprite = CMM.current.ui.createSprite(context.consumeItemType);
        priceText_.text = context.consumeItemNumber.ToString();
        soldOut_.SetActive(context.isSoldOut);
    }

    /// <summary>
    /// Shows or hides the selection frame.
    /// </summary>
    public void loadData(bool isSelected)
    {
        select_.SetActive(isSelected);
    }

    private void click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        PRIVORAShopBoard board = GetComponentInParent<PRIVORAShopBoard>();
        board.selectItem(this);
        board.loadShopItem(context_, shopBoardType_);
    }
}
