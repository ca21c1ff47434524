/*
 * Shows one reward choice as a cell on a choose-reward board and relays taps on it. One of four
 * loadData overloads fills the cell from a card, an item, a card-position property or a coin
 * amount. Each overload stores the reward info and the parent board, hides the select, prop-card
 * and red-point overlays, then sets the quality frame, icon and name. The item button opens a tip
 * chosen by the reward's itemType, the select button passes the reward index to the board, and
 * selectItem toggles the highlight. For cards, getAbilityValue and haveRecommendPos compare the
 * card with the current lineup to decide whether to show the recommend mark.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1500:Variable names should not match field names", MessageId =
    "privoRaLineupBoard")]
public class PRIVORAChooseRewardBoardItem : MonoBehaviour
{
    [SerializeField]
    protected Image qualityAvatar_;
    [SerializeField]
    protected Image itemAvatar_;

    [SerializeField]
    protected Image redPoint_;

    [SerializeField]
    protected Button ItemButton_;

    [SerializeField]
    protected Text nameText_;

    [SerializeField]
    protected Image propCardImage_;

    /// <summary>
    /// 单张图片选中
    /// </summary>
    [SerializeField]
    protected GameObject selectImage_;

    /// <summary>
    /// 单张选择按钮
    /// </summary>
    [SerializeField]
    protected Button selectButton_;

    /// <summary>
    /// 角标选中
    /// </summary>
    [SerializeField]
    protected GameObject btnSelectImage_;

    [SerializeField]
    protected Image recommendImg_;

    /// <summary>
    /// 卡片数据
    /// </summary>
    private PRIVORACard card_;

    /// <summary>
    /// 道具数据
    /// </summary>
    private PRIVORAItem item_;

    /// <summary>
    /// 卡片位置数据
    /// </summary>
    private PRIVORACardPositionProperty cardPositionProperty_;

    /// <summary>
    /// 奖励数据
    /// </summary>
    private PRIVORARewardInfo privoraRewardInfo_;

    /// <summary>
    /// 奖励界面数据
    /// </summary>
    private PRIVORAChooseRewardBoard privoraChooseRewardBoard_;

    private bool b_isClicked;

    // Use this for initialization
    private void Start()
    {
        // Listeners are added once per instance, and the handlers read the fields stored by the
        // most recent loadData call, so clicks depend on loadData having run first.
        ItemButton_.onClick.AddListener(ItemButton_click);
        selectButton_.onClick.AddListener(selectClick);
    }


    /// <summary>
    /// 卡片
    /// </summary>
    /// <param name="card"></param>
    /// <param name="privoraRewardInfo"></param>
    /// <param name="privoraChooseRewardBoard"></param>
    public void loadData(PRIVORACard card, PRIVORARewardInfo privoraRewardInfo, PRIVORAChooseRewardBoard privoraChooseRewardBoard)
    {
        card_ = card;
        privoraRewardInfo_ = privoraRewardInfo;
        privoraChooseRewardBoard_ = privoraChooseRewardBoard;
        // Each overload hides these overlays first, so a cell that is loaded again does not keep
        // the select, prop-card or red-point markers from its previous reward.
        selectImage_.gameObject.SetActive(false);
        propCardImage_.gameObject.SetActive(false);
        redPoint_.gameObject.SetActive(false);
        // The ability level from getCardFIFAAbility with true picks the quality-frame sprite, so
        // for cards the frame follows that level rather than a stored quality id as in the other
        // overloads.
        int level = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(card, true);
        qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, level);

        // A second lookup with false gives the level that is tested against 6 below to choose the
        // frame tint.
        level = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(card, false);
        // Unity Color takes components from 0 to 1, so each byte value is divided by 255, e.g.
        // 163/255 ≈ 0.64 and the alpha 151/255 ≈ 0.59.
        Color bottomColor = new Color(163.0f / 255.0f, 157.0f / 255.0f, 157.0f / 255.0f, 151.0f / 255.0f);
        if (level == 6)
        {
            qualityAvatar_.color = bottomColor;
        }
        else
        {
            qualityAvatar_.color = Color.white;
        }

        itemAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Card, card.resId);
        nameText_.text = card.name;

        itemAvatar_.color = Color.white;
        qualityAvatar_.color =  Color.white;
        // The recommend check reads the formation and lineup area from the lineup board held by
        // the parent board, so that board must already have lineup data.
        PRIVORAFormation formation = privoraChooseRewardBoard.privoRaLineupBoard.getLineupData().formation;
        if (haveRecommendPos(formation, card, privoraChooseRewardBoard.privoRaLineupBoard.lineupArea))
        {
            recommendImg_.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 该卡片是否属于推荐卡片
    /// </summary>
    /// <returns><c>true</c>, if recommend pos was haved, <c>false</c> otherwise.</returns>
    /// <param name="formation">Formation.</param>
    /// <param name="card">Card.</param>
    public bool haveRecommendPos(PRIVORAFormation formation, PRIVORACard card, PRIVORALineupArea lineupArea)
    {
        // Scans the formation slots in order and stops at the first slot that qualifies. The card
        // must list the slot's cardPosition among its three positions, beat the ability of the
        // card shown in the matching lineup child, and have its id in the slot's cardIds. Example:
        // if slot 3 matches footballerPosition2, the card there scores 80, this card scores 85,
        // and cardIds contains card.id, the result is true.
        bool result = false;
        if (formation.positions.Length > 0)
        {
            for (int i = 0; i < formation.positions.Length; i++)
            {
                PRIVORAFormationPosInfo formationPosInfo_ = formation.positions[i];
                if (card.footballerPosition1 == formationPosInfo_.cardPosition
                    || card.footballerPosition2 == formationPosInfo_.cardPosition
                    || card.footballerPosition3 == formationPosInfo_.cardPosition)
                {
                    if (lineupArea != null)
                    {
                        // getAbilityValue rates card_, the card stored by loadData, not the card
                        // parameter; when called from loadData these are the same card.
                        int cardAbilityValue = getAbilityValue();
                        // Child i of lineupArea is taken as the display for slot i, so the area's
                        // children must follow formation.positions order. GetChild throws if there
                        // are fewer children than slots, while a child without a PRIVORACardItem
                        // is skipped.
                        PRIVORACardItem cardItem = lineupArea.transform.GetChild(i).GetComponent<PRIVORACardItem>();
                        if (cardItem != null)
                        {
                            int posCardAbilityValue = cardItem.getAbilityValue();
                            // Ties do not count: an equal ability leaves the slot unrecommended.
                            if (cardAbilityValue > posCardAbilityValue)
                            {
                                if (formationPosInfo_.cardIds != null && formationPosInfo_.cardIds.Length > 0)
                                {
                                    for (int j = 0; j < formationPosInfo_.cardIds.Length; j++)
                                    {
                                        if (card.id == formationPosInfo_.cardIds[j])
                                        {
                                            result = true;
                                            // This break leaves only the id loop; the result check
                                            // at the end of the outer body then stops the slot
                                            // loop.
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (result)
                {
                    break;
                }
            }
        }
        return result;
    }


    /// <summary>
    /// 取卡牌属性值
    /// </summary>
    /// <returns>The ability value.</returns>
    public int getAbilityValue()
    {
        // Scores the stored card against the formation of the current lineup. It needs both card_
        // and the parent board, so it works only after the card overload of loadData.
        return card_.getAbilityValueByFormation(privoraChooseRewardBoard_.privoRaLineupBoard.getLineupData().formation, -1);
    }

    /// <summary>
    /// 道具
    /// </summary>
    /// <param name="item"></param>
    /// <param name="privoraRewardInfo"></param>
    /// <param name="privoraChooseRewardBoard"></param>
    public void loadData(PRIVORAItem item, PRIVORARewardInfo privoraRewardInfo, PRIVORAChooseRewardBoard privoraChooseRewardBoard)
    {
        item_ = item;
        privoraRewardInfo_ = privoraRewardInfo;
        privoraChooseRewardBoard_ = privoraChooseRewardBoard;
        selectImage_.gameObject.SetActive(false);
        propCardImage_.gameObject.SetActive(false);
        redPoint_.gameObject.SetActive(false);
        // Items use their own qualityId for the frame and their own type for the icon sprite.
        qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
        itemAvatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);

        // The reward's itemType, not the item's runtime class, decides the cast below; if itemType
        // says core game prop but item is another class, the cast throws InvalidCastException.
        if (privoraRewardInfo_.itemType == PRIVORAClassType.PRIVORACoreGameProp)
        {
            PRIVORACoreGameProp PRIVORACoreGameProp_ = (PRIVORACoreGameProp)item;
            // When goodsType is 10, the icon is replaced with the card built from transferCard,
            // and the prop-card overlay is shown over it.
            if (PRIVORACoreGameProp_.goodsType == 10)
            {
                PRIVORACard card = PRIVORAEntityFactory.create<PRIVORACard>(PRIVORACoreGameProp_.transferCard);
                itemAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Card, card.resId);
                propCardImage_.gameObject.SetActive(true);
            }
        }
        nameText_.text = item.name;
    }

    /// <summary>
    /// 卡牌位置
    /// </summary>
    /// <param name="cardPositionProperty"></param>
    /// <param name="privoraRewardInfo"></param>
    /// <param name="privoraChooseRewardBoard"></param>
    public void loadData(PRIVORACardPositionProperty cardPositionProperty, PRIVORARewardInfo privoraRewardInfo, PRIVORAChooseRewardBoard privoraChooseRewardBoard)
    {
        cardPositionProperty_ = cardPositionProperty;
        privoraRewardInfo_ = privoraRewardInfo;
        privoraChooseRewardBoard_ = privoraChooseRewardBoard;
        selectImage_.gameObject.SetActive(false);
        propCardImage_.gameObject.SetActive(false);
        redPoint_.gameObject.SetActive(false);
        // Card-position properties take the frame and icon from their own qualityId and resId.
        qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, cardPositionProperty.qualityId);
        itemAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.PRIVORACoreGameCardPositionProperty, cardPositionProperty.resId);
        nameText_.text = cardPositionProperty.name;
    }

    /// <summary>
    /// 战术币
    /// </summary>
    /// <param name="privoraRewardInfo"></param>
    /// <param name="privoraChooseRewardBoard"></param>
    public void loadData(PRIVORARewardInfo privoraRewardInfo, PRIVORAChooseRewardBoard privoraChooseRewardBoard)
    {
        privoraRewardInfo_ = privoraRewardInfo;
        privoraChooseRewardBoard_ = privoraChooseRewardBoard;
        selectImage_.gameObject.SetActive(false);
        propCardImage_.gameObject.SetActive(false);
        redPoint_.gameObject.SetActive(false);
        // The coin reward has no entity of its own, so the frame index is fixed at 7 and the icon
        // is requested by type alone.
        qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, 7);
        itemAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.PRIVORACoreGameMatchCurrency);
        // The name shows the amount, e.g. itemNumber 50 gives "战术币 50".
        nameText_.text = string.Format("战术币 {0}", privoraRewardInfo.itemNumber);
    }
        


    /// <summary>
    /// 打开对应的tip
    /// </summary>
    private void ItemButton_click()
    {
        // Cards get the lineup card tip and the five item-like types share the common tip; for any
        // other itemType the tap does nothing.
        if (privoraRewardInfo_.itemType == PRIVORAClassType.Card)
        {
            //打开卡片tip
            PRIVORALineupCardTip PRIVORALineupCardTip_ = CMM.current.ui.showPRIVORAScale<PRIVORALineupCardTip>(
                                                     "Prefabs/UI/Lineup/",
                                                     privoraChooseRewardBoard_.privoRaLineupBoard.transform);
            // The tip is parented to the lineup board's transform and given that board before
            // loadData.
            PRIVORALineupCardTip_.privoRaLineupBoard = privoraChooseRewardBoard_.privoRaLineupBoard;

            // This is the same rating as getAbilityValue, so the tip shows the value that the
            // recommend check compared.
            int abilityValue = card_.getAbilityValueByFormation(privoraChooseRewardBoard_.privoRaLineupBoard.getLineupData().formation, -1);

            PRIVORALineupCardTip_.loadData(card_, abilityValue, DFCGM.current.PRIVORAPlayerClub.fetterOpen, true);
        }
        else if (privoraRewardInfo_.itemType == PRIVORAClassType.PRIVORACoreGameArmor
                    || privoraRewardInfo_.itemType == PRIVORAClassType.PRIVORACoreGameSkillBook
                    || privoraRewardInfo_.itemType == PRIVORAClassType.PRIVORACoreGameProp
                    || privoraRewardInfo_.itemType == PRIVORAClassType.PRIVORACoreGameCardPositionProperty
                    || privoraRewardInfo_.itemType == PRIVORAClassType.PRIVORACoreGameMatchCurrency)
        {
            // The common tip is looked up by itemType and itemId from the reward info, not from
            // the loaded entity.
            CMM.current.ui.showPRIVORAScale<PRIVORACommonTip>("Prefabs/Common/").loadData(privoraRewardInfo_.itemType, privoraRewardInfo_.itemId);
        }
    }

    /// <summary>
    /// 单张选中按钮
    /// </summary>
    private void selectClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The board is handed the reward's index, not this cell, to mark the selection.
        privoraChooseRewardBoard_.setSelectImg(privoraRewardInfo_.index);
    }

    /// <summary>
    /// 获取当前显示奖励
    /// </summary>
    /// <returns>The reward info.</returns>
    public PRIVORARewardInfo getRewardInfo()
    {
        // Returns the reward info stored by the last loadData call, or null before any call.
        return privoraRewardInfo_;
    }

    /// <summary>
    ///  设置角标选中
    /// </summary>
    /// <param name="show">If set to <c>true</c> show.</param>
    public void selectItem(bool show)
    {
        // The full-cell highlight and the corner mark are always switched together.
        selectImage_.SetActive(show);
        btnSelectImage_.SetActive(show);

    }

    /// <summary>
    /// 抽到卡片的入场动画
    /// </summary>
    /// <returns></returns>
    private IEnumerator lightCardAward()
    {
        yield return new WaitForEndOfFrame();
    }
}
