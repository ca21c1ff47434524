using UnityEngine;
using UnityEngine.UI;
#if SharedDLL
using UnityEngine.UI.Extensions;
#endif
using UniLinq;
using Spine.Unity;
#pragma warning disable

public class PRIVORAFirstRechargeItem : MonoBehaviour {
	[SerializeField]
	protected Text rewardGroupCountText_;

	[SerializeField]
	protected Image rewardGroupImage_;

	[SerializeField]
	protected Image bgBorder_;

	[SerializeField]
	protected Image debirsAvatar_;

	[SerializeField]
	protected Text name_;

	[SerializeField]
	protected Button itemButton_;

	[SerializeField]
	protected GameObject fx_;

	[SerializeField]
	protected Image propCardImage_;

	[SerializeField]
	protected GameObject infoBoard_;
	[SerializeField]
	protected Text info_;
	PRIVORAItemGroupItem itemGroupItem_;
	void Awake () {
		fx_.gameObject.SetActive(false);
	}

	void Start () {
		itemButton_.onClick.AddListener(click);
	}

	void click(){
        CMM.current.playSoundEffect("Audio/hitButton");
        base.GetComponentInParent<PRIVORAFirstRechargeBoard>().rushItemInfo(this);
    }

    public void setInfoBoard(bool state)
    {
        this.infoBoard_.SetActive(state);
    }

	public void loadData(PRIVORAItemGroupItem itemGroupItem) {
		this.propCardImage_.gameObject.SetActive(false);
        PRIVORAClassType groupItemType = itemGroupItem.type;
        PRIVORACard[] cards = PRIVORAEntityFactory.createBySource<PRIVORACard>();
		int cardResId = 0;
        this.itemGroupItem_ = itemGroupItem;
		this.debirsAvatar_.gameObject.SetActive(false);
		bgBorder_.gameObject.SetActive (false);
		if (groupItemType == PRIVORAClassType.ClubExp || groupItemType == PRIVORAClassType.Money || groupItemType == PRIVORAClassType.Diamond || groupItemType == PRIVORAClassType.TacticsMoney || groupItemType == PRIVORAClassType.QualifyScore || groupItemType == PRIVORAClassType.DoubleScore || groupItemType == PRIVORAClassType.Energy || groupItemType == PRIVORAClassType.PopularityNumbers || groupItemType == PRIVORAClassType.LeagueCount || groupItemType == PRIVORAClassType.HonorCup || groupItemType == PRIVORAClassType.SocietyCount || groupItemType == PRIVORAClassType.ExpeditionMoney || groupItemType == PRIVORAClassType.GoldenAwardsCount) {
			this.rewardGroupImage_.sprite = CMM.current.ui.createSprite(groupItemType);
            this.bgBorder_.gameObject.SetActive(true);
            this.bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, 1);
            PRIVORAItemType itemType = PRIVORAEntityFactory.createBySource<PRIVORAItemType>().FirstOrDefault(a => a.id == (int)groupItemType);
            this.name_.text = itemType.name;
            this.info_.text = itemType.memo;
        }else if (groupItemType == PRIVORAClassType.PRIVORACardSoulStone || groupItemType == PRIVORAClassType.PRIVORAFetterLevelUpDebris) {
			PRIVORAItem item = PRIVORAEntityFactory.create(groupItemType, itemGroupItem.id) as PRIVORAItem;
            if (itemGroupItem.id == 99999)
            {
                if (groupItemType == PRIVORAClassType.PRIVORAFetterLevelUpDebris)
				{
					cardResId = 99998;
				}
                else
                {
                    this.debirsAvatar_.gameObject.SetActive(false);
                    cardResId = 99999;
                }
            }
            else
            {
                this.debirsAvatar_.gameObject.SetActive(true);
			    foreach (PRIVORACard card in cards)
			    {
				    cardResId = cards.FirstOrDefault(a => a.id == itemGroupItem.id).resId;
			    }
                if (groupItemType == PRIVORAClassType.PRIVORAFetterLevelUpDebris)
                {
                    this.debirsAvatar_.gameObject.SetActive(false);
                }
            }
			this.rewardGroupImage_.sprite = CMM.current.ui.createSprite (groupItemType, cardResId);
			this.bgBorder_.sprite = CMM.current.ui.createSprite (PRIVORAClassType.NewItemColor, item.qualityId);
			this.debirsAvatar_.sprite = CMM.current.ui.createSprite (PRIVORAClassType.DebrisColor, item.qualityId);
			this.bgBorder_.gameObject.SetActive (true);
			this.name_.text = item.name;
			this.info_.text = item.memo;
		} else if (groupItemType == PRIVORAClassType.PRIVORAArmorDebris || groupItemType == PRIVORAClassType.PRIVORADesignScrollDebris || groupItemType == PRIVORAClassType.PRIVORAConsumeItemDebris || groupItemType == PRIVORAClassType.PRIVORAFreeArmorDebris || groupItemType == PRIVORAClassType.PRIVORACoreGameProp || groupItemType == PRIVORAClassType.PRIVORACoreGameSkillBook) {
			PRIVORAItem item = PRIVORAEntityFactory.create(groupItemType, itemGroupItem.id) as PRIVORAItem;
			this.rewardGroupImage_.sprite =  CMM.current.ui.createSprite(item.type, item.resId);
			this.bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
			this.debirsAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.DebrisColor, item.qualityId);
			if (groupItemType == PRIVORAClassType.PRIVORAArmorDebris || groupItemType == PRIVORAClassType.PRIVORAConsumeItemDebris || groupItemType == PRIVORAClassType.PRIVORADesignScrollDebris || groupItemType == PRIVORAClassType.PRIVORAFreeArmorDebris)
            {
				this.debirsAvatar_.gameObject.SetActive(true);
			} else {
				this.debirsAvatar_.gameObject.SetActive(false);
			}
			this.bgBorder_.gameObject.SetActive(true);
			this.name_.text = item.name;
			this.info_.text = item.memo;
            if (groupItemType == PRIVORAClassType.PRIVORACoreGameProp)
            {
                PRIVORACoreGameProp coreProp = (PRIVORACoreGameProp)(item as PRIVORACoreGameProp);
                if (coreProp.goodsType == 10)
                {
                    PRIVORACard card = PRIVORAEntityFactory.create<PRIVORACard>(coreProp.transferCard);
                    this.rewardGroupImage_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Card,card.resId);
                    this.propCardImage_.gameObject.SetActive(true);
                }
            }
		} else if (groupItemType == PRIVORAClassType.Badge) {
            this.rewardGroupCountText_.gameObject.SetActive(false);
			this.debirsAvatar_.gameObject.SetActive (false);
			PRIVORAClubTeamLogo tl = PRIVORAEntityFactory.create<PRIVORAClubTeamLogo>(itemGroupItem.id);
            this.rewardGroupImage_.sprite = CMM.current.ui.createSprite ((PRIVORAClassType)tl.resType,tl.resId);
			this.bgBorder_.gameObject.SetActive (true);
            this.bgBorder_.sprite = CMM.current.ui.createSprite (PRIVORAClassType.NewItemColor, tl.qualityId);
		} else if (groupItemType == PRIVORAClassType.Jersey) {
            this.rewardGroupCountText_.gameObject.SetActive(false);
			this.debirsAvatar_.gameObject.SetActive (false);
			PRIVORACardJersey cardJersey = PRIVORAEntityFactory.create<PRIVORACardJersey>(itemGroupItem.id);
            this.rewardGroupImage_.sprite = CMM.current.ui.createSprite<PRIVORACardJersey>(cardJersey.resId);
			this.bgBorder_.gameObject.SetActive (true);
            this.bgBorder_.sprite = CMM.current.ui.createSprite (PRIVORAClassType.NewItemColor, cardJersey.qualityId);
			this.name_.text = cardJersey.name;
			this.info_.text = cardJersey.memo;
		} else if (groupItemType == PRIVORAClassType.Card) {
			PRIVORACard card = PRIVORAEntityFactory.create<PRIVORACard>(itemGroupItem.id);
			this.debirsAvatar_.gameObject.SetActive(false);
			this.bgBorder_.gameObject.SetActive(true);
			this.rewardGroupImage_.gameObject.SetActive(true);
            int fifaAbility = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(card,true);
            bgBorder_.sprite = CMM.current.ui.createSprite (PRIVORAClassType.NewItemColor, fifaAbility);
            this.rewardGroupImage_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Card, card.resId);
			this.name_.text = card.name;
			this.info_.text = card.memo;
			if (fifaAbility > 6) {
				fx_.gameObject.SetActive (true);
			}
		} else if (groupItemType == PRIVORAClassType.CardToCardSoulStone) {
			if (itemGroupItem.type == PRIVORAClassType.CardToCardSoulStone) {
                itemGroupItem.type = PRIVORAClassType.PRIVORACardSoulStone;
			}
            PRIVORAItem item = PRIVORAEntityFactory.create(itemGroupItem.type, itemGroupItem.id) as PRIVORAItem;
			foreach (PRIVORACard card in cards) {
				cardResId = cards.FirstOrDefault (a => (a.id == itemGroupItem.id)).resId;
			}
			this.debirsAvatar_.gameObject.SetActive(true);
            bgBorder_.gameObject.SetActive(true);
            this.rewardGroupImage_.gameObject.SetActive(true);
			this.bgBorder_.sprite = CMM.current.ui.createSprite (PRIVORAClassType.NewItemColor, item.qualityId);
			this.debirsAvatar_.sprite = CMM.current.ui.createSprite (PRIVORAClassType.DebrisColor, item.qualityId);
			this.rewardGroupImage_.sprite = CMM.current.ui.createSprite (itemGroupItem.type, cardResId);
			this.name_.text = item.name;
			this.info_.text = item.memo;
		} else if (groupItemType == PRIVORAClassType.SecretaryCloth) {
			PRIVORAAssistantJerseyFashion jersey = PRIVORAEntityFactory.create<PRIVORAAssistantJerseyFashion>(itemGroupItem.id);
            this.rewardGroupImage_.sprite = CMM.current.ui.createSprite<PRIVORAAssistantJerseyFashion>(jersey.badgeId);
			this.name_.text = jersey.name;
			this.info_.text = jersey.memo;
			this.bgBorder_.gameObject.SetActive(true);
            this.bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, 5);
		} else if (groupItemType == PRIVORAClassType.PRIVORAConsumeItem) {
			PRIVORAItem item = PRIVORAEntityFactory.create(groupItemType, itemGroupItem.id) as PRIVORAItem;
			this.bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
			this.rewardGroupImage_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
			this.bgBorder_.gameObject.SetActive(true);
			this.name_.text = item.name;
			this.info_.text = item.memo;
			if (itemGroupItem.id == 7003 || itemGroupItem.id == 7004 || itemGroupItem.id == 7005 || itemGroupItem.id == 7009 || itemGroupItem.id == 7010) {
				this.fx_.gameObject.SetActive(true);
			}
		} else {
			PRIVORAItem item = PRIVORAEntityFactory.create(groupItemType, itemGroupItem.id) as PRIVORAItem;
			this.bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
			this.rewardGroupImage_.sprite = CMM.current.ui.createSprite(groupItemType, itemGroupItem.id);
			this.bgBorder_.gameObject.SetActive(true);
			this.name_.text = item.name;
			this.info_.text = item.memo;
		}
		this.bgBorder_.gameObject.SetActive (true);
        this.setTextNumber();
	}
    protected void setTextNumber () {
        this.rewardGroupCountText_.text = itemGroupItem_.number.ToString();
    }
}
