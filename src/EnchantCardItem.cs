/*
 * Shows one card's quality frame and artwork. On click, it hands the card to the enclosing
 * EnchantBoard and switches that board to equipment selection. It then returns all listed card
 * items to the pool and closes the card board. The spawning board must set boardParent and the
 * content area before any click.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class EnchantCardItem : CCMaskBehaviour
{
    [SerializeField]
    protected Image qualityAvatar_;
    [SerializeField]
    protected Image itemAvatar_;
    [SerializeField]
    protected Button chooseCardButton_;
    [SerializeField]
    Card card_;

    public Transform boardParent;
    RectTransform contentTrans_;

    void Start()
    {
        chooseCardButton_.onClick.AddListener(click);
    }

    public void loadData(Card card)
    {
        card_ = card;
        qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, card.stepsLayer.colorId);
        itemAvatar_.sprite = CMM.current.ui.createSprite(ClassType.Card, card.resId);
    }

    protected void click()
    {
        StartCoroutine(OnEnchantCardItemClick());
    }

    protected IEnumerator OnEnchantCardItemClick()
    {
        var parentBoard = transform.CCFindInParents<EnchantBoard>();
        parentBoard.setCardInfo(card_);
        parentBoard.setItemsContentText("请选择需要附魔的装备");
        parentBoard.closeButtonContext();
        // Clears the whole list, this item included.
        UIExtend.CCRemoveAllChildrenToObjectPool<EnchantCardItem>(contentTrans_);
        UIExtend.CCClose(boardParent.transform, true);
        yield return new WaitForEndOfFrame();
    }

    public void content(RectTransform content)
    {
        contentTrans_ = content;
    }
}
