/*
 * Renders one player card tile from a Card: its text, country, avatar, quality backgrounds, year
 * badge and effect overlays. Every optional overlay is switched off first and turned on again only
 * when its condition holds, so a tile reused for another card keeps nothing from the previous one.
 * The ability tier is fetched twice: once to choose the effects, and once with the second flag to
 * pick the score image and the backgrounds.
 */
using UnityEngine;
using UnityEngine.UI;

public class DrawCardItem : MonoBehaviour {
	[SerializeField]
	protected Image qulityImage_;
	[SerializeField]
	protected Image qulityCellImage_;
	[SerializeField]
	protected Text name_;
	[SerializeField]
	protected Text position_;
	[SerializeField]
	protected Image country_;
	[SerializeField]
	protected Image avatar_;
	[SerializeField]
	protected Image FIFAAbility_;
	[SerializeField]
	protected GameObject yellowFx_;//黄色橙色球员特效
	[SerializeField]
	protected GameObject purpleFx_;//紫色球员特效
	[SerializeField]
	protected GameObject Fx_;//用于金色门和金色球员特效
	[SerializeField]
	protected Image fetterImage_;
	[SerializeField]
	protected Image debirsAvatar_;
	[SerializeField]
	protected Image composeYear_;
	public void loadData(Card card, DrawCard drawCard, ClassType classType) {
		//隐藏卡牌中可能出现的状态列表
		this.fetterImage_.gameObject.SetActive(false);
		this.debirsAvatar_.gameObject.SetActive(false);
		purpleFx_.gameObject.SetActive(false);
		yellowFx_.gameObject.SetActive(false);
		Fx_.gameObject.SetActive(false);
		this.name_.text=card.name;
		this.position_.text=GM.current.playerClub.getCardPosChName(card.footballerPosition1);
		this.country_.sprite=CMM.current.ui.createSprite<CardCountry>(card.countryId);
		this.avatar_.sprite=CMM.current.ui.createSprite<CardNew>(card.resId);
		//计算球员仓库中的球员隐藏质量等级，判断是否生成特效和加载特效
		int FIFAAbilityID=GM.current.playerClub.getCardFIFAAbility(card);
		// Tier 4 shows the purple effect for any class type; tiers 5 and 6 add effects only when
		// the item is a card or a card converted to soul stones.
		if (FIFAAbilityID==4) {
			this.purpleFx_.gameObject.SetActive(true);
		} else {
			if (FIFAAbilityID==5&&(classType==ClassType.Card||classType==ClassType.CardToCardSoulStone)) {
				this.yellowFx_.gameObject.SetActive(true);
				// Fx_ is hidden at the top, so a reused card shows it only for ability 5 or 6.
				Fx_.gameObject.SetActive(true);
			} else if (FIFAAbilityID==6&&(classType==ClassType.Card||classType==ClassType.CardToCardSoulStone)) {
				Fx_.gameObject.SetActive(true);
			}
		}
		//计算球员仓库中的球员隐藏数值等级，用于底部分值的显示
		FIFAAbilityID=GM.current.playerClub.getCardFIFAAbility(card,true);
		this.FIFAAbility_.sprite=CMM.current.ui.createSprite<DrawCardTextImage>(FIFAAbilityID);
		// Uncomposed cards use the tier directly, so tier 3 gives backgrounds 3 and 103; composed
		// cards shift it by 10, giving 13 and 113.
		if (card.composeId==0) {
			this.qulityImage_.sprite=CMM.current.ui.createSprite<CardColor>(FIFAAbilityID);
			this.qulityCellImage_.sprite=CMM.current.ui.createSprite<CardColor>(FIFAAbilityID+100);
		} else {
			int composeQid=10+FIFAAbilityID;//10后为升级过的球员背景
			this.qulityImage_.sprite=CMM.current.ui.createSprite<CardColor>(composeQid);
			this.qulityCellImage_.sprite=CMM.current.ui.createSprite<CardColor>(composeQid+100);
		}
		//加载卡牌的年份
		if (card.composeYear!=0) {
			this.composeYear_.sprite=CMM.current.ui.createSprite<ComposeYear>(card.composeYear);
			composeYear_.gameObject.SetActive(true);
		} else {
			composeYear_.gameObject.SetActive(false);
		}
		//加载卡牌的状态，有身价碎片、亲密度碎片等
		if (classType==ClassType.CardSoulStone)
			this.debirsAvatar_.gameObject.SetActive(true);
		if (classType==ClassType.FetterLevelUpDebris)
			this.fetterImage_.gameObject.SetActive(true);
	}
}
