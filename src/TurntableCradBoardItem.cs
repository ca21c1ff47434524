/*
 * Fills a card cell from one reward entry, and opens an item tip when its button is pressed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TurntableCradBoardItem : DrawCardItem
{
    #region UnityMethod

    public ItemGroupItem ItemGroupItem_;
    [SerializeField]
    protected Button tipButton_;
    protected CommonTip tip_;

    /// <summary>
    /// The tip button is optional. With none assigned, the cell never opens a tip.
    /// </summary>
    void Awake()
    {
        if (tipButton_ != null)
        {
            tipButton_.onClick.AddListener(click);
        }
    }

    #endregion
    /// <summary>
    /// Builds a Card entity from the item id to read its display data. It hides all overlays and
    /// effects first, so a reused cell keeps nothing from its last entry.
    /// </summary>
    public void loadData(ItemGroupItem itemGroupItem)
    {
        ItemGroupItem_ = itemGroupItem;
        var card = CCEntityFactory.create<Card>(itemGroupItem.id);
        ClassType classType = itemGroupItem.type;
        fetterImage_.gameObject.SetActive(false);
        debirsAvatar_.gameObject.SetActive(false);
        
        purpleFx_.gameObject.SetActive(false);
        yellowFx_.gameObject.SetActive(false);
        name_.text = card.name;
        position_.text = GM.current.playerClub.getCardPosChName(card.footballerPosition1);
        country_.sprite = CMM.current.ui.createSprite<CardCountry>(card.countryId);
        avatar_.sprite = CMM.current.ui.createSprite<CardNew>(card.resId);
        int grad = GM.current.playerClub.getCardFIFAAbility(card, true);
        FIFAAbility_.sprite = CMM.current.ui.createSprite<DrawCardTextImage>(grad);
        // The frame sprite key is the ability grade, shifted by 10 for composed cards, and the
        // inner frame key adds 100. For example, grade 3 gives 3 and 103, and a composed grade 3
        // gives 13 and 113.
        if (card.composeId == 0)
        {
            qulityImage_.sprite = CMM.current.ui.createSprite<CardColor>(grad);
            qulityCellImage_.sprite = CMM.current.ui.createSprite<CardColor>(grad + 100);
        }
        else
        {
            var befToGreatGrad = 10 + grad;
            qulityImage_.sprite = CMM.current.ui.createSprite<CardColor>(befToGreatGrad);
            qulityCellImage_.sprite = CMM.current.ui.createSprite<CardColor>(befToGreatGrad + 100);
        }
        

        // The year badge shows only when composeYear is non-zero.
        if (card.composeYear != 0)
        {
            composeYear_.sprite = CMM.current.ui.createSprite<ComposeYear>(card.composeYear);
            composeYear_.gameObject.SetActive(true);
        }
        else
        {
            composeYear_.gameObject.SetActive(false);
        }
        // Soul-stone items get the debris overlay, and fetter level-up debris gets the fetter
        // image. Any other type shows neither.
        if (classType == ClassType.CardSoulStone)
        {
            debirsAvatar_.gameObject.SetActive(true);
        }

        if (classType == ClassType.FetterLevelUpDebris)
        {
            fetterImage_.gameObject.SetActive(true);
        }
    }

    void click()
    {
        StartCoroutine(OnTipClick());
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    /// <summary>
    /// Does nothing until loadData has set ItemGroupItem_. Any tip already open from this cell is
    /// destroyed at once before a new one is shown, so each cell has at most one tip.
    /// </summary>
    protected IEnumerator OnTipClick()
    {
        if (ItemGroupItem_ == null)
        {
            yield break;
        }
        if (tip_ != null)
        {
            DestroyImmediate(tip_.gameObject);
            tip_ = null;
        }
        tip_ = CMM.current.ui.show<CommonTip>();
        tip_.loadData(ItemGroupItem_.type, ItemGroupItem_.id);
    }
}
