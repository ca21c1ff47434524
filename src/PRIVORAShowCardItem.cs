/*
 * Card view that fills in the portrait, name, positions, country flag, ability-coloured sprites,
 * first skill name and fetter items from a PRIVORACard. loadStarCard and loadRestCard both call
 * loadData and then reveal their own marker, either the star state icon or the rest overlay.
 * Neither one hides the other's marker. Clicking opens the lineup card tip, but only while the
 * club's isQualify check passes.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 卡牌
/// </summary>
public class PRIVORAShowCardItem : MonoBehaviour
{
    [SerializeField] protected Image cardBgImg_;
    [SerializeField] protected Image cardItemImg_;
    [SerializeField] protected Text name_;
    [SerializeField] protected Image avatarImg_;
    [SerializeField] protected Text position_;
    [SerializeField] protected Image countryImage_;
    [SerializeField] protected Text skillTxt_;
    [SerializeField] protected Image stateBuffImage_;
    [SerializeField] protected Image starState_;
    [SerializeField] protected Sprite[] stateIcons_;
    [SerializeField] protected GameObject rest_;
    [SerializeField] protected Button cardBtn_;
    [SerializeField] protected RectTransform cardFetterTransform;

    PRIVORACard privoRaCard_;


    void Start()
    {
        cardBtn_.onClick.AddListener(cardClick);
    }

    /// <summary>
    /// 加载卡牌
    /// </summary>
    /// <param name="privoRaCard"></param>
    /// <param name="starCard"></param>
    public void loadStarCard(PRIVORACard privoRaCard, PRIVORAStarCard starCard)
    {
        loadData(privoRaCard);
        starState_.gameObject.SetActive(true);
        // starCard.state starts at 1, so state 1 uses stateIcons_[0]. A state of 0, or one above
        // the array length, throws.
        starState_.sprite = stateIcons_[starCard.state - 1];
    }


    /// <summary>
    /// 加载后补席卡牌
    /// </summary>
    /// <param name="privoRaCard"></param>
    public void loadRestCard(PRIVORACard privoRaCard)
    {
        loadData(privoRaCard);
        rest_.SetActive(true);
    }

    /// <summary>
    /// 加载卡牌
    /// </summary>
    /// <param name="privoRaCard"></param>
    void loadData(PRIVORACard privoRaCard)
    {
        privoRaCard_ = privoRaCard;
        avatarImg_.sprite = CMM.current.ui.createSprite<PRIVORACardNew>(privoRaCard.resId);
        name_.text = privoRaCard.name;
        // A position value of 0 means no position. Each non-zero extra position is added after a
        // "/", and the third is checked even when the second is 0.
        string posname = DFCGM.current.PRIVORAPlayerClub.getCardPosChName(privoRaCard.footballerPosition1);
        if (privoRaCard.footballerPosition2 != 0)
        {
            posname += "/" + DFCGM.current.PRIVORAPlayerClub.getCardPosChName(privoRaCard.footballerPosition2);
        }

        if (privoRaCard.footballerPosition3 != 0)
        {
            posname += "/" + DFCGM.current.PRIVORAPlayerClub.getCardPosChName(privoRaCard.footballerPosition3);
        }
        position_.text = posname;
        countryImage_.sprite = CMM.current.ui.createSprite<PRIVORACardCountry>(privoRaCard.countryId);
        // The ability value picks three sprites from one colour set: cardAv, cardAv + 100 and
        // cardAv + 200. For example, 80 gives the keys 80, 180 and 280.
        int cardAv = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(privoRaCard, true);
        cardBgImg_.sprite = CMM.current.ui.createSprite<PRIVORANewCardColor>(cardAv);
        cardItemImg_.sprite = CMM.current.ui.createSprite<PRIVORANewCardColor>(cardAv + 100);
        stateBuffImage_.sprite = CMM.current.ui.createSprite<PRIVORANewCardColor>(cardAv + 200);
        // Only the first skill id is shown.
        var skillBase = PRIVORAEntityFactory.create<PRIVORACardSkill>(privoRaCard.skillId1);
        skillTxt_.text = skillBase.name;

        UpdateCardFetter(privoRaCard.fetters);
    }

    public void UpdateCardFetter( PRIVORACardFetter[] fetters)
    {
        // While fetters are closed, the existing fetter children are left as they are. Otherwise
        // they are cleared first, so a card with no fetters shows none.
        if (!DFCGM.current.PRIVORAPlayerClub.fetterOpen) return;
        UIDFCExtend.PRIVORARemoveAllChildren(cardFetterTransform);

        if (fetters == null || fetters.Length == 0) return;
        PRIVORALineUpFetterItem fetterItem;
        for (int i = 0, imax = fetters.Length; i < imax; i++)
        {
            fetterItem = CMM.current.ui.show<PRIVORALineUpFetterItem>("Prefabs/UI/Lineup/", cardFetterTransform);
            // Every fetter item is given this card's transform and a zero offset.
            fetterItem.LoadData(fetters[i], transform, Vector2.zero, DFCGM.current.PRIVORAPlayerClub.fetterOpen, false);
        }
    }

    void cardClick()
    {
        // Taps do nothing while the club's isQualify check is false.
        if (!DFCGM.current.PRIVORAPlayerClub.isQualify()) return;
        CMM.current.ui.showPRIVORAScale<PRIVORALineupCardTip>("Prefabs/UI/Lineup/")
            .loadData(privoRaCard_, privoRaCard_.newAbilityValue, DFCGM.current.PRIVORAPlayerClub.fetterOpen, true);
    }
}
