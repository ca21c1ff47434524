/*
 * Fills one drawn-card tile from a PRIVORACard. loadData first hides the fetter image, the debris
 * shine and both colour effects. It then sets the name, position, country and avatar, and derives
 * the effects and frame sprites from the card's ability tier, which PRIVORAPlayerClub computes.
 * The classType passed in decides whether the highlight effects apply and which overlay, if any,
 * is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PRIVORADrawCardItem : MonoBehaviour
{
    [SerializeField] protected Image qulityImage_; //外框
    [SerializeField] protected Image qulityCellImage_; //底图
    [SerializeField] protected Text name_;
    [SerializeField] protected Text position_;
    [SerializeField] protected Image country_;
    [SerializeField] protected Image avatar_;
    [SerializeField] protected Image FIFAAbility_;
    [SerializeField] protected GameObject yellowFx_; //卡牌特效
    [SerializeField] protected GameObject purpleFx_; //卡牌特效
    [SerializeField] protected GameObject Fx_; //白色高亮特效
    [SerializeField] protected Image fetterImage_; 
    [SerializeField] protected Image debirsAvatar_; //碎片闪亮效果
    [SerializeField] protected Image composeYear_; //赛季图标


    public void loadData(PRIVORACard card, PRIVORADrawCard drawCard, PRIVORAClassType classType)
    {
        fetterImage_.gameObject.SetActive(false);
        debirsAvatar_.gameObject.SetActive(false);

        purpleFx_.gameObject.SetActive(false);
        yellowFx_.gameObject.SetActive(false);

        name_.text = card.name;
        position_.text = DFCGM.current.PRIVORAPlayerClub.getCardPosChName(card.footballerPosition1);
        country_.sprite = CMM.current.ui.createSprite<PRIVORACardCountry>(card.countryId);
        avatar_.sprite = CMM.current.ui.createSprite<PRIVORACardNew>(card.resId);

        // The tier picks the effects. Last always turns on the purple effect. SuperStrong turns on
        // the yellow effect plus the white highlight, and Strong turns on only the highlight; both
        // of these apply only for Card or CardToCardSoulStone.
        int type = (int)DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(card);
        if (type == (int)PRIVORACardFIFAAbilityType.Last)
        {
            purpleFx_.gameObject.SetActive(true);
        }
        else if (type == (int)PRIVORACardFIFAAbilityType.SuperStrong)
        {
            if (classType == PRIVORAClassType.Card || classType == PRIVORAClassType.CardToCardSoulStone)
            {
                yellowFx_.gameObject.SetActive(true);
                Fx_.gameObject.SetActive(true);
            }
        }
        else if (type == (int)PRIVORACardFIFAAbilityType.Strong)
        {
            if (classType == PRIVORAClassType.Card || classType == PRIVORAClassType.CardToCardSoulStone)
            {
                Fx_.gameObject.SetActive(true);
            }
        }

        // The tier is recomputed with the second argument true and reused as a colour sprite id:
        // base cards use type and type+100, and composed cards are shifted by 10, so type 3 gives
        // frame 13 and cell 113.
        type = (int)DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(card, true);
        if (card.composeId == 0)
        {
            qulityImage_.sprite = CMM.current.ui.createSprite<PRIVORACardColor>(type);
            qulityCellImage_.sprite = CMM.current.ui.createSprite<PRIVORACardColor>(type + 100);
        }
        else
        {
            int compseTypeId = 10 + type;
            qulityImage_.sprite = CMM.current.ui.createSprite<PRIVORACardColor>(compseTypeId);
            qulityCellImage_.sprite = CMM.current.ui.createSprite<PRIVORACardColor>(compseTypeId + 100);
        }

        //赛季
        if (card.composeYear != 0)
        {
            composeYear_.sprite = CMM.current.ui.createSprite<PRIVORAComposeYear>(card.composeYear);
            composeYear_.gameObject.SetActive(true);
        }
        else
        {
            composeYear_.gameObject.SetActive(false);
        }

        // These overlays are only ever switched on here; the reset at the top of the method is
        // what keeps them hidden for other class types.
        if (classType == PRIVORAClassType.PRIVORACardSoulStone)
        {
            debirsAvatar_.gameObject.SetActive(true);
        }
        if (classType == PRIVORAClassType.PRIVORAFetterLevelUpDebris)
        {
            fetterImage_.gameObject.SetActive(true);
        }
    }
}
