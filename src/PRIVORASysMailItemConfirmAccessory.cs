/*
 * Shows one mail attachment. loadData picks a branch by the accessory type, sets the item icon,
 * quality frame and name, shows or hides the debris, soul-stone and prop-card overlays, and shows
 * the count only above one. The accessory is kept so that the tip button can open a common tip
 * board under boardParent for the same type and id. loadData must run before a tip click, or the
 * click opens nothing.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 邮件附件显示类
/// </summary>
public class PRIVORASysMailItemConfirmAccessory : PRIVORAMaskBehaviour
{
    #region 数据




    [UnityEngine.SerializeField]
    protected Image qualityAvatar_;

    [UnityEngine.SerializeField]
    protected Image itemAvatar_;

    [UnityEngine.SerializeField]
    protected Image debirsAvatar_;

    [UnityEngine.SerializeField]
    protected Image soulStoneAvatar_;

    [UnityEngine.SerializeField]
    protected Text count_;

    [UnityEngine.SerializeField]
    protected Text name_;

    //百变大侠头像外框
    [UnityEngine.SerializeField]
    protected Image propCardImage_;

    [UnityEngine.SerializeField]
    protected Button tipButton_;
    #endregion

    #region 操作

    public void loadData(PRIVORAAccessory accessory)
    {
        // Hidden first because only the design-card prop branch turns it back on; a reused item
        // would otherwise keep it from an earlier attachment.
        propCardImage_.gameObject.SetActive(false);
        accessory_ = accessory;
        var type = accessory.type;
        // Stays empty for a type no branch handles, which leaves the name blank and the icons as
        // they were.
        string cardName = "";
        if (type == PRIVORAClassType.Card)
        {
            //显示卡
            var card = PRIVORAEntityFactory.createBySource<PRIVORACard>().FirstOrDefault(a => a.id == accessory.id);
            itemAvatar_.sprite = CMM.current.ui.createSprite(type, card.resId);
            // For cards, the quality frame comes from the ability grade that getCardFIFAAbility
            // returns, not from a stored quality id.
            var resId = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(card, true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, resId);
            cardName = card.name;
            debirsAvatar_.gameObject.SetActive(false);
            soulStoneAvatar_.gameObject.SetActive(false);
        }
        else if (type == PRIVORAClassType.Money || type == PRIVORAClassType.Diamond ||
                 type == PRIVORAClassType.TacticsMoney ||
                 type == PRIVORAClassType.QualifyScore ||
                 type == PRIVORAClassType.DoubleScore ||
                 type == PRIVORAClassType.ClubExp ||
                 type == PRIVORAClassType.Energy ||
                 type == PRIVORAClassType.PopularityNumbers ||
                 type == PRIVORAClassType.LeagueCount ||
                 type == PRIVORAClassType.SocietyCount ||
                 type == PRIVORAClassType.ExpeditionMoney ||
                 type == PRIVORAClassType.VIPExp ||
                 type == PRIVORAClassType.GoldenAwardsCount ||
                 type == PRIVORAClassType.SocietyReputationPoints ||
                 type == PRIVORAClassType.SocietyMoney
                 )
        {
            //获得道具。如果是货币，显示货币
            itemAvatar_.sprite = CMM.current.ui.createSprite(type);
            // Currencies hide both overlays and set only the icon and name here; the quality frame
            // is not changed.
            debirsAvatar_.gameObject.SetActive(false);
            soulStoneAvatar_.gameObject.SetActive(false);
            // English and Chinese both set 2, and every other system language keeps 1.
            int languageType = 1;
            if (CMM.current.useSystemLanguage == SystemLanguage.English)
            {
                languageType = 2;
            }
            else if (CMM.current.useSystemLanguage == SystemLanguage.Chinese)
            {
                languageType = 2;
            }

            // The name is looked up in the currency data for that language number, keyed by the
            // enum name of the type.
            cardName = PRIVORAEntityFactory.create<PRIVORACurrencyData>(languageType).getValue<string>(type.ToString());
        }
        else if (type == PRIVORAClassType.PRIVORACardSoulStone //卡魂
                 || type == PRIVORAClassType.PRIVORAConsumeItem //战术手册
                 || type == PRIVORAClassType.PRIVORAConsumeItemDebris //战术手册碎片
                 || type == PRIVORAClassType.PRIVORADesignScroll //设计边框卷轴
                 || type == PRIVORAClassType.PRIVORADesignScrollDebris //设计边框卷轴碎片
                 || type == PRIVORAClassType.PRIVORAFetterLevelUpDebris //实力升级材料碎片
                 || type == PRIVORAClassType.PRIVORAFreeArmorDebris //战术装备其他材料碎片
                 || type == PRIVORAClassType.FreeArmorMaterial // 战术装备其他材料
                 || type == PRIVORAClassType.PRIVORACoreGameProp // 核心玩法道具
                 || type == PRIVORAClassType.PRIVORACoreGameSkillBook // 技能书

        )
        {
            //显示道具
            var itemCard = PRIVORAEntityFactory.create(type, accessory.id) as PRIVORAItem;
            // Items use qualityId for both the quality frame and the debris frame, but the debris
            // frame only becomes visible for the debris types below.
            qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, itemCard.qualityId);
            itemAvatar_.sprite = CMM.current.ui.createSprite(itemCard.type, itemCard.resId);

            debirsAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.DebrisColor, itemCard.qualityId);


            cardName = itemCard.name;

            // The three debris types turn the debris overlay on; every other item type hides both
            // overlays.
            switch (type)
            {
                case PRIVORAClassType.PRIVORAConsumeItemDebris: //战术手册碎片
                case PRIVORAClassType.PRIVORADesignScrollDebris: //设计边框卷轴碎片
                case PRIVORAClassType.PRIVORAFreeArmorDebris: //战术装备其他材料碎片
                    debirsAvatar_.gameObject.SetActive(true);

                    if (type == PRIVORAClassType.PRIVORAConsumeItemDebris)
                    {
                        debirsAvatar_.gameObject.SetActive(true);
                        soulStoneAvatar_.gameObject.SetActive(false);
                    }

                    break;
                default:
                    debirsAvatar_.gameObject.SetActive(false);
                    soulStoneAvatar_.gameObject.SetActive(false);
                    // A core-game prop whose goodsType is DESIGN_CARD swaps its icon for the card
                    // it transfers into and shows the prop-card frame over it.
                    if (type == PRIVORAClassType.PRIVORACoreGameProp)
                    {
                        // This cast holds only while the factory returns a PRIVORACoreGameProp for
                        // this type.
                        var cgp = (PRIVORACoreGameProp)itemCard;
                        if (cgp.goodsType == (int) GoodsType.DESIGN_CARD)
                        {
                            var card = PRIVORAEntityFactory.create<PRIVORACard>(cgp.transferCard);
                            itemAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Card, card.resId);
                            propCardImage_.gameObject.SetActive(true);
                        }
                    }

                    break;
            }
        }
        else if (type == PRIVORAClassType.Badge)
        {
            //俱乐部队徽
            var card = PRIVORAEntityFactory.create<PRIVORAClubTeamLogo>(accessory.id);
            // The badge's own resType picks the sprite family, so a badge can draw its icon from
            // any class type's sprites.
            itemAvatar_.sprite = CMM.current.ui.createSprite((PRIVORAClassType) card.resType, card.resId);
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, card.qualityId);
            soulStoneAvatar_.gameObject.SetActive(false);
            debirsAvatar_.gameObject.SetActive(false);
            cardName = card.name;
        }
        else if (type == PRIVORAClassType.SecretaryCloth) //助理服装
        {
            var card = PRIVORAEntityFactory.create<PRIVORAAssistantJerseyFashion>(accessory.id);
            // The assistant outfit icon is taken from its badgeId rather than a resId.
            itemAvatar_.sprite = CMM.current.ui.createSprite<PRIVORAAssistantJerseyFashion>(card.badgeId);
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, card.qualityId);
            soulStoneAvatar_.gameObject.SetActive(false);
            debirsAvatar_.gameObject.SetActive(false);
            cardName = card.name;
        }
        else if (type == PRIVORAClassType.Jersey)
        {
            //球衣
            debirsAvatar_.gameObject.SetActive(false);
            var card = PRIVORAEntityFactory.create<PRIVORACardJersey>(accessory.id);
            itemAvatar_.sprite = CMM.current.ui.createSprite<PRIVORACardJersey>(card.resId);
            // Jersey icons are sized to 75 by 75. No other branch resets sizeDelta, so a reused
            // item keeps that size for later types.
            itemAvatar_.rectTransform.sizeDelta = new Vector2(75, 75);
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, card.qualityId);
            soulStoneAvatar_.gameObject.SetActive(false);
            cardName = card.name;
        }

        name_.text = cardName;
        // A number of 1 or less hides the label; for example, 1 shows nothing and 3 shows "3".
        if (accessory.number > 1)
        {
            this.count_.gameObject.SetActive(true);
            this.count_.text = accessory.number.ToString();
        }
        else
        {
            this.count_.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Holds the tip board opened by the latest tip click.
    /// </summary>
    protected PRIVORACommonTip tip_; //道具提示框
    public Transform boardParent; //界面挂载的父节点

    void Awake()
    {
        tipButton_.onClick.AddListener(click);
    }

    protected PRIVORAAccessory accessory_;

    protected void click()
    {
        StartCoroutine(OnTipClick());
    }

    protected IEnumerator OnTipClick()
    {
        if (accessory_ != null)
        {
            // The tip opens under boardParent and loads the stored accessory's type and id,
            // matching what loadData displayed.
            tip_ = CMM.current.ui.showPRIVORAScale<PRIVORACommonTip>("Prefabs/Common/", boardParent);

            tip_.loadData(accessory_.type, accessory_.id);
        }

        // Waits one frame in both cases, whether or not an accessory is loaded.
        yield return null;
    }
    #endregion
}
