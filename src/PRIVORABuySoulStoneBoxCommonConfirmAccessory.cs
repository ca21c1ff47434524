/*
 * Fills one reward slot of a confirmation popup from a PRIVORAItemGroupItem. The coroutine
 * loadData picks a branch by the item's type and looks up the matching entity through
 * PRIVORAEntityFactory. Each branch sets the main sprite, a quality-coloured border, an optional
 * debris overlay and the name through CMM.current.ui.createSprite. After the branch, setTextNumber
 * writes the item's count, and a subclass can override how that count is shown. A separate int
 * overload shows a club badge by id, and loadFxPodition gives the main image's world position.
 */
using System.Linq;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORABuySoulStoneBoxCommonConfirmAccessory : PRIVORAMaskBehaviour
{
    /// <summary>
    /// Count label; the Badge and Jersey branches and the int overload of loadData hide it.
    /// </summary>
    [SerializeField]
    protected Text rewardGroupCountText_;
    [SerializeField]
    protected Image rewardGroupImage_;//物品图片
    [SerializeField]
    protected Image bgBorder_;//物品背景
    
    [SerializeField]
    protected Image debirsAvatar_; //碎片图片
    [SerializeField]
    protected Text name_;//名字

    /// <summary>
    /// Kept after loadData so setTextNumber can read the number; it stays null until the coroutine
    /// overload has run.
    /// </summary>
    protected PRIVORAItemGroupItem itemGroupItem_;
    /// <summary>
    /// Copied from the item at the start of loadData, and all branch selection reads this copy.
    /// </summary>
    PRIVORAClassType groupItemType;//物品类型

    [SerializeField]
    protected Image propCardImage_;//转球员卡片

    [SerializeField]
    protected GameObject Fx_;

    /// <summary>
    /// World position of the main reward image, read by callers that place an effect over the slot.
    /// </summary>
    public Vector3 loadFxPodition()
    {
        return rewardGroupImage_.transform.position;
    }

    public IEnumerator loadData(PRIVORAItemGroupItem itemGroupItem)
    {
        groupItemType = itemGroupItem.type;
        // Loaded once per call and used by both soul-stone branches to map a card id to its resId.
        var cardList = PRIVORAEntityFactory.createBySource<PRIVORACard>();
        int resId = 0;
        itemGroupItem_ = itemGroupItem;
        // Border and debris overlay start hidden, so any branch that never enables them leaves
        // them off.
        debirsAvatar_.gameObject.SetActive(false);
        bgBorder_.gameObject.SetActive(false);
        // Currency-like types: the sprite is chosen by type alone, the border always uses quality
        // 1, and the name comes from the PRIVORAItemType row whose id equals the enum's integer
        // value.
        if (groupItemType == PRIVORAClassType.ClubExp || groupItemType == PRIVORAClassType.Money || groupItemType == PRIVORAClassType.Diamond
            || groupItemType == PRIVORAClassType.TacticsMoney || groupItemType == PRIVORAClassType.QualifyScore
            || groupItemType == PRIVORAClassType.DoubleScore || groupItemType == PRIVORAClassType.Energy || groupItemType == PRIVORAClassType.PopularityNumbers
            || groupItemType == PRIVORAClassType.LeagueCount|| groupItemType==PRIVORAClassType.HonorCup || groupItemType == PRIVORAClassType.SocietyCount
            ||groupItemType==PRIVORAClassType.ExpeditionMoney || groupItemType == PRIVORAClassType.GoldenAwardsCount || groupItemType == PRIVORAClassType.PVPScore
            ||groupItemType==PRIVORAClassType.SocietySum|| groupItemType == PRIVORAClassType.SocietyLeaguePoints || groupItemType == PRIVORAClassType.SocietyReputationPoints
            || groupItemType == PRIVORAClassType.SocietyMoney)
        {
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(groupItemType);
            
            bgBorder_.gameObject.SetActive(true);
            bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, 1);
            var item=PRIVORAEntityFactory.createBySource<PRIVORAItemType>().FirstOrDefault(a => { return a.id == (int)groupItemType; });
            name_.text = item.name;
        }
        else if (groupItemType == PRIVORAClassType.PRIVORACardSoulStone)
        {
            var item = PRIVORAEntityFactory.create(groupItemType, itemGroupItem.id) as PRIVORAItem;
            // For id 99999 the overlay stays off, no card is looked up, and 99999 itself is passed
            // as the sprite resource id.
            if (itemGroupItem.id == 99999)
            {
                debirsAvatar_.gameObject.SetActive(false);
                resId = 99999;
            }
            else
            {
                debirsAvatar_.gameObject.SetActive(true);
                for (int i = 0, length = cardList.Length; i < length; i++)
                {
                    // resId comes from the card whose id equals the item id, so the soul stone
                    // shows that card's art.
                    resId = cardList.FirstOrDefault(a => { return a.id == itemGroupItem.id; }).resId;
                }
            }
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(groupItemType, resId);
            // The border and the debris overlay both take the soul stone item's qualityId.
            bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
            
            debirsAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.DebrisColor, item.qualityId);
            bgBorder_.gameObject.SetActive(true);
            name_.text = item.name;
        }
        else if (groupItemType == PRIVORAClassType.PRIVORAArmorDebris || groupItemType == PRIVORAClassType.PRIVORADesignScrollDebris 
            ||groupItemType == PRIVORAClassType.PRIVORAConsumeItemDebris || PRIVORAClassType.PRIVORAFreeArmorDebris== groupItemType)
        {
            var item = PRIVORAEntityFactory.create(groupItemType, itemGroupItem.id) as PRIVORAItem;

            rewardGroupImage_.sprite = CMM.current.ui.createSprite(groupItemType, item.resId);
            bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
            
            debirsAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.DebrisColor, item.qualityId);
            debirsAvatar_.gameObject.SetActive(true);
            bgBorder_.gameObject.SetActive(true);
            name_.text = item.name;
        }
        else if (groupItemType == PRIVORAClassType.Badge)
        {
            // The sprite category is logo.resType cast to PRIVORAClassType, and name_ is not
            // written in this branch.
            rewardGroupCountText_.gameObject.SetActive(false);
            debirsAvatar_.gameObject.SetActive(false);
            var logo = PRIVORAEntityFactory.create<PRIVORAClubTeamLogo>(itemGroupItem.id);
            rewardGroupImage_.sprite = CMM.current.ui.createSprite((PRIVORAClassType)logo.resType, logo.resId);
           
            bgBorder_.gameObject.SetActive(true);
            bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, logo.qualityId);
        }
        else if (groupItemType == PRIVORAClassType.Jersey)
        {
            // Jerseys get their sprite through the typed createSprite overload keyed by the
            // jersey's resId.
            rewardGroupCountText_.gameObject.SetActive(false);
            debirsAvatar_.gameObject.SetActive(false);
            var jersey = PRIVORAEntityFactory.create<PRIVORACardJersey>(itemGroupItem.id);
            rewardGroupImage_.sprite = CMM.current.ui.createSprite<PRIVORACardJersey>(jersey.resId);
            bgBorder_.gameObject.SetActive(true);
            bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, jersey.qualityId);
            name_.text = jersey.name;
        }
        else if (groupItemType == PRIVORAClassType.Card)
        {
            var item = PRIVORAEntityFactory.create<PRIVORACard>(itemGroupItem.id);

            debirsAvatar_.gameObject.SetActive(false);
            bgBorder_.gameObject.SetActive(true);
            rewardGroupImage_.gameObject.SetActive(true);
            // The border quality comes from getCardFIFAAbility(item, true), not from a stored
            // quality field.
            var cardQuilty =  DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(item, true);
            bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, cardQuilty);
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Card, item.resId);
            name_.text = item.name;
        }
        else if (groupItemType == PRIVORAClassType.PRIVORACoreGameProp)
        {
            var item = PRIVORAEntityFactory.create(groupItemType, itemGroupItem.id) as PRIVORACoreGameProp;
            debirsAvatar_.gameObject.SetActive(false);
            bgBorder_.gameObject.SetActive(true);
            bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
            name_.text = item.name;
            // Only when propCardImage_ is assigned and goodsType is 10 does the main image show
            // the transferCard's card art with propCardImage_ turned on; otherwise this branch
            // leaves rewardGroupImage_'s sprite unchanged.
            if (propCardImage_ != null && item.goodsType == 10)
            {
                var tran = PRIVORAEntityFactory.create<PRIVORACard>(item.transferCard);
               
                rewardGroupImage_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Card, tran.resId);
                propCardImage_.gameObject.SetActive(true);
            }
        }
        else if (groupItemType == PRIVORAClassType.CardToCardSoulStone)
        {
            if (itemGroupItem.type == PRIVORAClassType.CardToCardSoulStone)
            {
                // Rewritten to PRIVORACardSoulStone so the factory call and the sprite below treat
                // this as an ordinary soul stone, while the branch itself was chosen through
                // groupItemType.
                itemGroupItem.type = PRIVORAClassType.PRIVORACardSoulStone;
            }
            var item = PRIVORAEntityFactory.create(itemGroupItem.type, itemGroupItem.id)as PRIVORAItem;
            for (int i = 0, length = cardList.Length; i < length; i++)
            {
                resId = cardList.FirstOrDefault(a => { return a.id == itemGroupItem.id; }).resId;
            }
            debirsAvatar_.gameObject.SetActive(true);
            bgBorder_.gameObject.SetActive(true);
            rewardGroupImage_.gameObject.SetActive(true);
            
            bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
            debirsAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.DebrisColor, item.qualityId);
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(itemGroupItem.type, resId);
            name_.text = item.name;
        }
        else if (groupItemType == PRIVORAClassType.SecretaryCloth)
        {
            // Secretary clothing uses badgeId for its sprite and a fixed quality of 5 for the
            // border.
            var item = PRIVORAEntityFactory.create < PRIVORAAssistantJerseyFashion>(itemGroupItem.id);
            rewardGroupImage_.sprite = CMM.current.ui.createSprite<PRIVORAAssistantJerseyFashion>(item.badgeId);
            name_.text = item.name;
            bgBorder_.gameObject.SetActive(true);
            bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, 5);
        }
        else if(groupItemType == PRIVORAClassType.PRIVORAConsumeItem)
        {
            var item = PRIVORAEntityFactory.create(groupItemType, itemGroupItem.id) as PRIVORAItem;
            
            bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
            
            // The sprite category is the loaded entity's own type, not groupItemType.
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
            bgBorder_.gameObject.SetActive(true);
            name_.text = item.name;
        }
        else
        {
            var item = PRIVORAEntityFactory.create(groupItemType, itemGroupItem.id) as PRIVORAItem;
            bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
            // Fallback: the group item's id is passed as the sprite resource id, and the border
            // uses the item's qualityId.
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(groupItemType, itemGroupItem.id);
            bgBorder_.gameObject.SetActive(true);
            name_.text = item.name;
        }

        // The count is written after every branch, including Badge and Jersey, where the label is
        // hidden.
        setTextNumber();
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Badge-only variant that runs synchronously. resType 202 maps to CardCountry, 21 to Card and
    /// 203 to ClubAvatar; any other value leaves the sprite as it was. The border always uses
    /// quality 5. It does not set itemGroupItem_.
    /// </summary>
    public void loadData(int badge)
    {
        rewardGroupCountText_.gameObject.SetActive(false);
        debirsAvatar_.gameObject.SetActive(false);
        var logo = PRIVORAEntityFactory.createBySource<PRIVORAClubTeamLogo>().FirstOrDefault(a => { return a.id == badge; });
        
        if (logo.resType == 202)
        {
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.CardCountry, logo.resId);
        }

        else if (logo.resType == 21)
        {
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Card, logo.resId);
        }

        else if (logo.resType == 203)
        {
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.ClubAvatar, logo.resId);
        }

        bgBorder_.gameObject.SetActive(true);
        bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, 5);
    }
    /// <summary>
    /// Requires itemGroupItem_, so it is only valid after the coroutine overload has assigned it.
    /// </summary>
    protected virtual void setTextNumber()
    {
        rewardGroupCountText_.text = itemGroupItem_.number.ToString();
    }

    /// <summary>
    /// The board calls this with true for the slot that matches its bastItem; this class does
    /// nothing with it.
    /// </summary>
    public void setBastFx(bool isBset=false)
    {
    }
}
