/*
 * Shows one player card of an ArenaClub's home or guest lineup: its name, position, art, a colour
 * frame chosen by ability tier, stars, level, arrows for how well it fits its slot, and a set of
 * buff badges. loadData stores the card, club and side, then calls resetAbilityValue for the
 * arrows and captain mark and reloadImages for the badges. The item's sibling index under its
 * parent is taken as its formation slot, so the order of child objects matters. reloadImages and
 * getAbilityValue both write formation state onto the card and onto the shared
 * GM.current.playerClub.gameFormationBuff, so the item that ran last decides that buff.
 * NotShowSecretary and setIsShopClick only take effect if called before loadData and before a
 * click.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UniLinq;

public class RankCardItem : MonoBehaviour
{
	[SerializeField]
	protected Image colorImage_;

	[SerializeField]
	protected Image colorCellImage_;

	[SerializeField]
	protected Image clubImage_;

	[SerializeField]
	protected Image countryImage_;

	[SerializeField]
	protected Text nameText_;

	[SerializeField]
	protected Image avatarImage_;

	[SerializeField]
	protected Text position1Text_;

	[SerializeField]
	protected Text levelText_;

	[SerializeField]
	protected RectTransform yellowArrows_;

	[SerializeField]
	protected RectTransform orangeArrows_;

	[SerializeField]
	protected RectTransform redArrows_;

	[SerializeField]
	protected StarProgress stars_;

	[SerializeField]
	protected Image stepImg_;

	[SerializeField]
	protected Button button_;

	[SerializeField]
	protected Image captain_;

	[SerializeField]
	protected Image rent_;

	[SerializeField]
	protected Image girlBuffImage_;

	[SerializeField]
	protected Image captainBuffImage_;

	[SerializeField]
	protected Image formationBuffImage_;

	[SerializeField]
	protected Image[] WYBuffImages_;

	[SerializeField]
	protected Image lotBuffImage_;

	[SerializeField]
	protected Sprite ClubImage_;

	[SerializeField]
	protected Sprite rentClubImage_;

	[SerializeField]
	protected GameObject effectYellow_;

	[SerializeField]
	protected GameObject effectPurplr_;

	[SerializeField]
	protected Image GuildBuffImage_;

	[SerializeField]
	protected Image composeYear_;

	[SerializeField]
	protected Image stateBuffImage_;

	/// <summary>
	/// Ability tier of the card. loadData first stores the value for argument false to pick the
	/// glow effect, then overwrites it with the value for true. That second value picks the frame
	/// and is compared by the captain and rent badges, where any value above 6 counts as a match.
	/// </summary>
	private int showFIFAAbility = 1;

	private Card card_;

	/// <summary>
	/// Taken from the club's tmpLendCardIdInfos only when that array is non-empty, otherwise it
	/// keeps its previous value. It is passed to LineupCardTip on click.
	/// </summary>
	private Card[] rentCards_;

	private ArenaClub clubData_;

	private bool b_isShopClick_;

	/// <summary>
	/// When true, hides the state image and the captain mark, and makes reloadImages stop after the
	/// formation badge. It also makes getAbilityValue use the ZhanShu variant.
	/// </summary>
	private bool notShowSecretary_;

	/// <summary>
	/// Chooses between clubData_.lineup (true) and clubData_.lineupGuest (false) everywhere in this
	/// class.
	/// </summary>
	private bool isHome_;

	private void Awake()
	{
		// Both glow effects start hidden, and loadData only ever switches on at most one of them.
		button_.onClick.AddListener(button_click);
		effectPurplr_.gameObject.SetActive(value: false);
		effectYellow_.gameObject.SetActive(value: false);
	}

	public void NotShowSecretary(bool state)
	{
		notShowSecretary_ = state;
	}

	/// <summary>
	/// clubData is dereferenced right away in resetAbilityValue, so callers must pass a club even
	/// though the parameter defaults to null.
	/// </summary>
	public void loadData(Card card, ArenaClub clubData = null, bool isHome = true)
	{
		card_ = card;
		isHome_ = isHome;
		clubData_ = clubData;
		// Runs after the three fields above are set because it reads all of them and
		// notShowSecretary_.
		resetAbilityValue();
		if (clubData_.commonAttribute.tmpLendCardIdInfos != null && clubData_.commonAttribute.tmpLendCardIdInfos.Length != 0)
		{
			rentCards_ = clubData_.commonAttribute.tmpLendCardIdInfos;
		}

		nameText_.text = card.name;
		position1Text_.text = GM.current.playerClub.getCardPosChName(card.footballerPosition1);
		position1Text_.color = CardPostionMiniExtend.color(CardPositionExtend.mini(card.footballerPosition1));
		base.gameObject.name = card.name;
		// The state sprite is always assigned, but it is shown only while the secretary is shown.
		stateBuffImage_.sprite = CMM.current.ui.createSprite<CardState>(card.CardState);
		stateBuffImage_.gameObject.SetActive(!notShowSecretary_);
		avatarImage_.sprite = CMM.current.ui.createSprite<CardNew>(card.resId);
		countryImage_.sprite = CMM.current.ui.createSprite<CardCountry>(card.countryId);
		showFIFAAbility = GM.current.playerClub.getCardFIFAAbility(card, false);
		// Tier 4 from the first query shows the purple effect and tier 5 shows the yellow one. Any
		// other tier shows neither.
		if (showFIFAAbility == 4)
		{
			effectPurplr_.gameObject.SetActive(value: true);
		}
		else if (showFIFAAbility == 5)
		{
			effectYellow_.gameObject.SetActive(value: true);
		}
		showFIFAAbility = GM.current.playerClub.getCardFIFAAbility(card, true);
		// The cell sprite id is the frame id plus 100. Composed cards add 10 first: tier 3 gives
		// ids 3 and 103 for a plain card, and 13 and 113 for a composed one.
		if (card_.composeId == 0)
		{
			colorImage_.sprite = CMM.current.ui.createSprite<CardColor>(showFIFAAbility);
			colorCellImage_.sprite = CMM.current.ui.createSprite<CardColor>(showFIFAAbility + 100);
		}
		else
		{
			int id = 10 + showFIFAAbility;
			colorImage_.sprite = CMM.current.ui.createSprite<CardColor>(id);
			colorCellImage_.sprite = CMM.current.ui.createSprite<CardColor>(id + 100);
		}
		// A composeYear of 0 means no year badge.
		if (card_.composeYear != 0)
		{
			composeYear_.sprite = CMM.current.ui.createSprite<ComposeYear>(card_.composeYear);
			composeYear_.gameObject.SetActive(value: true);
		}
		else
		{
			composeYear_.gameObject.SetActive(value: false);
		}
		levelText_.text = card.level.ToString();
		stars_.value = card.star;
		// A borderResId of 0 hides the step border.
		if (card.stepsLayer.borderResId == 0)
		{
			stepImg_.gameObject.SetActive(value: false);
		}
		else
		{
			stepImg_.gameObject.SetActive(value: true);
			stepImg_.sprite = CMM.current.ui.createSprite<StepsLayer>(card.stepsLayer.borderResId);
		}
		// Runs last so the badge checks see the final tier stored in showFIFAAbility.
		reloadImages();
	}

	public void setIsShopClick(bool b_isShopClick)
	{
		b_isShopClick_ = b_isShopClick;
	}

	public Card getBagCard()
	{
		return card_;
	}

	/// <summary>
	/// Shows at most one arrow for how well the card fits its slot, using thresholds from
	/// PositionCutImageRange 1. A cut up to level1 shows red, above level1 up to level2 shows
	/// orange, and above level2 but below level3 shows yellow. At level3 or higher no arrow shows.
	/// With level1 0.5, level2 0.8 and level3 1.0, a cut of 0.9 shows yellow and 1.0 shows none.
	/// </summary>
	public void resetAbilityValue()
	{
		int formationId = (isHome_ ? clubData_.lineup.formationId : clubData_.lineupGuest.formationId);
		int index = getLineupFormationIndex();
		Formation formation = CCEntityFactory.create<Formation>(formationId);
		float positionCut = card_.getPositionCutByFormation(formation, index);
		// All three arrows are hidden first, so the branches below can only turn one on.
		yellowArrows_.gameObject.SetActive(value: false);
		orangeArrows_.gameObject.SetActive(value: false);
		redArrows_.gameObject.SetActive(value: false);
		PositionCutImageRange pos_cut_range = CCEntityFactory.create<PositionCutImageRange>(1);
		if (positionCut <= pos_cut_range.level1)
		{
			redArrows_.gameObject.SetActive(value: true);
		}
		else if (positionCut > pos_cut_range.level1 && positionCut <= pos_cut_range.level2)
		{
			orangeArrows_.gameObject.SetActive(value: true);
		}
		else if (positionCut > pos_cut_range.level2 && positionCut < pos_cut_range.level3)
		{
			yellowArrows_.gameObject.SetActive(value: true);
		}

		if (!notShowSecretary_)
		{
			// Reads the chosen side's captain directly, since reloadImages copies it onto
			// clubData_ only later.
			showCaptain((isHome_ ? clubData_.lineup.captainCardId : clubData_.lineupGuest.captainCardId) == card_.id);
		}
	}

	public void showCaptain(bool show)
	{
		captain_.gameObject.SetActive(show);
	}

	/// <summary>
	/// Computed on click. It sets the same formation id, the formationIsSelf flag and the shared
	/// gameFormationBuff as reloadImages, then asks the card for its value at this slot.
	/// </summary>
	private int getAbilityValue()
	{
		int index = getLineupFormationIndex();
		int formationId = (isHome_ ? clubData_.lineup.formationId : clubData_.lineupGuest.formationId);
		GM.current.playerClub.gameFormationBuff = (isHome_ ? clubData_.lineup.tmpFormationBuff : clubData_.lineupGuest.tmpFormationBuff);
		card_.formationIsSelf = false;
		card_.newFormationId = formationId;
		Formation formation = CCEntityFactory.create<Formation>(formationId);
		if (notShowSecretary_)
		{
			return card_.getAbilityValueByFormationZhanShu(formation, index);
		}
		return card_.getAbilityValueByFormation(formation, index);
	}

	/// <summary>
	/// The slot index is the item's position among its siblings, so reordering children changes
	/// both the arrows and the ability value.
	/// </summary>
	private int getLineupFormationIndex()
	{
		return base.transform.GetSiblingIndex();
	}

	private void button_click()
	{
		// Shop mode wraps the card in a one-element array with index 0 for BallerInfoBoard.
		if (b_isShopClick_)
		{
			BagCardUIWrapper bagCardUIWrapper = new BagCardUIWrapper(new Card[1] { card_
			}, 0);
			CMM.current.ui.show<BallerInfoBoard>().loadData(bagCardUIWrapper, true);
		}
		else
		{
			// calArmor and isOnFetterAll run before getAbilityValue, which is evaluated as the
			// last argument of the tip's loadData. The fetter check uses the player club's game
			// card lists with the enemy's rented cards included.
			card_.calArmor();
			TotalCards[] tcs = GM.current.playerClub.GetEnemyRentTotalCards(GM.current.playerClub.gameTotalCardList, GM.current.playerClub.gameLendCardIds);
			card_.isOnFetterAll(tcs, RefreshFetterType.AllCards);
			CMM.current.ui.show<LineupCardTip>().loadData(card_, rentCards_, base.transform.parent, getAbilityValue());
		}
	}

	/// <summary>
	/// Only ever turns the secretary badge on, never off; reloadImages hides it beforehand.
	/// showFashion picks the fashion property and lists over the regular ones. Club and CardId
	/// compare int.Parse of effectValue, which throws on non-numeric text. Country and CardPosition
	/// match if any listed id equals the card's country or one of its three positions. Types not
	/// listed leave the badge as it is.
	/// </summary>
	private void girlBuffActive(bool showFashion, AssistantPropertyEffectType effectType)
	{
		switch (effectType)
		{
		case AssistantPropertyEffectType.NotLimited:
			girlBuffImage_.gameObject.SetActive(value: true);
			break;
		case AssistantPropertyEffectType.Club:
		{
			if (showFashion)
			{
				if (int.Parse(card_.assistantJerseyPropertyFashion.effectValue) == card_.cardClubId)
				{
					girlBuffImage_.gameObject.SetActive(value: true);
				}
			}
			else if (int.Parse(card_.assistantJerseyProperty.effectValue) == card_.cardClubId)
			{
				girlBuffImage_.gameObject.SetActive(value: true);
			}
			break;
		}
		case AssistantPropertyEffectType.Country:
		{
			if (showFashion)
			{
				int[] fashionCountryIds = card_.assistantFashionNeedAllCountryIds;
				foreach (int fashionCountryId in fashionCountryIds)
				{
					if (fashionCountryId == card_.countryId)
					{
						girlBuffImage_.gameObject.SetActive(value: true);
					}
				}
				break;
			}
			int[] countryIds = card_.assistantNeedAllCountryIds;
			foreach (int countryId in countryIds)
			{
				if (countryId == card_.countryId)
				{
					girlBuffImage_.gameObject.SetActive(value: true);
				}
			}
			break;
		}
		case AssistantPropertyEffectType.CardId:
		{
			if (showFashion)
			{
				if (int.Parse(card_.assistantJerseyPropertyFashion.effectValue) == card_.id)
				{
					girlBuffImage_.gameObject.SetActive(value: true);
				}
			}
			else if (int.Parse(card_.assistantJerseyProperty.effectValue) == card_.id)
			{
				girlBuffImage_.gameObject.SetActive(value: true);
			}
			break;
		}
		case AssistantPropertyEffectType.CardPosition:
			if (showFashion)
			{
				int[] fashionPosIds = card_.assistantFashionNeedAllPosIds;
				foreach (int fashionPosId in fashionPosIds)
				{
					if ((int)card_.footballerPosition1 == fashionPosId || (int)card_.footballerPosition2 == fashionPosId || (int)card_.footballerPosition3 == fashionPosId)
					{
						girlBuffImage_.gameObject.SetActive(value: true);
					}
				}
				break;
			}
			int[] posIds = card_.assistantNeedAllPosIds;
			foreach (int posId in posIds)
			{
				if ((int)card_.footballerPosition1 == posId || (int)card_.footballerPosition2 == posId || (int)card_.footballerPosition3 == posId)
				{
					girlBuffImage_.gameObject.SetActive(value: true);
				}
			}
			break;
		}
	}

	/// <summary>
	/// Hides four badges first, then each check below can switch them back on, so a badge shows
	/// only if a current rule matches.
	/// </summary>
	public void reloadImages()
	{
		girlBuffImage_.gameObject.SetActive(value: false);
		captainBuffImage_.gameObject.SetActive(value: false);
		formationBuffImage_.gameObject.SetActive(value: false);
		lotBuffImage_.gameObject.SetActive(value: false);
		// Copies the chosen side's starting ids and captain onto the club data, and the
		// FormationPosition and captain checks below read those copies.
		if (isHome_)
		{
			clubData_.cardStartingIds = clubData_.lineup.cardStartingIds;
			clubData_.captainCardId = clubData_.lineup.captainCardId;
		}
		else
		{
			clubData_.cardStartingIds = clubData_.lineupGuest.cardStartingIds;
			clubData_.captainCardId = clubData_.lineupGuest.captainCardId;
		}

		int formationId = (isHome_ ? clubData_.lineup.formationId : clubData_.lineupGuest.formationId);
		card_.formationIsSelf = false;
		card_.newFormationId = formationId;
		GM.current.playerClub.gameFormationBuff = (isHome_ ? clubData_.lineup.tmpFormationBuff : clubData_.lineupGuest.tmpFormationBuff);
		int i = 0;
		// Each formation property of the card can switch the badge on and none switches it off, so
		// one matching property is enough.
		for (int propertyCount = card_.formationProperty.Length; i < propertyCount; i++)
		{
			FormationPropertyEffectType effectType = card_.formationProperty[i].effectType;
			switch (effectType)
			{
			// NotLimited leaves the badge as the other properties of the list set it.
			case FormationPropertyEffectType.NotLimited:
				break;
			case FormationPropertyEffectType.Club:
				if (int.Parse(card_.formationProperty[i].effectValue) != card_.cardClubId)
				{
					break;
				}
				formationBuffImage_.gameObject.SetActive(value: true);
				break;
			case FormationPropertyEffectType.Country:
			{
				int[] countryIds = card_.formationNeedAllCountryIds;
				foreach (int countryId in countryIds)
				{
					if (countryId == card_.countryId)
					{
						formationBuffImage_.gameObject.SetActive(value: true);
						break;
					}
				}
				break;
			}
			case FormationPropertyEffectType.CardId:
			{
				int[] cardIds = card_.formationNeedAllCardIds;
				foreach (int cardId in cardIds)
				{
					if (cardId == card_.id)
					{
						formationBuffImage_.gameObject.SetActive(value: true);
						break;
					}
				}
				break;
			}
			case FormationPropertyEffectType.CardPosition:
				{
					int[] posIds = card_.formationNeedAllCardPosIds;
					foreach (int posId in posIds)
					{
						if ((int)card_.footballerPosition1 == posId || (int)card_.footballerPosition2 == posId || (int)card_.footballerPosition3 == posId)
						{
							formationBuffImage_.gameObject.SetActive(value: true);
							break;
						}
					}
					break;
				}
			// Each listed lineup position is an index into the starting ids. With 11 starting ids
			// and list {3, 12}, slot 3 compares startingIds[3], while 12 is past the end and
			// yields -99 instead of throwing.
			case FormationPropertyEffectType.FormationPosition:
				{
					int[] lineupPosIds = card_.formationNeedAllLineupPosIds;
					int[] startingIds = clubData_.cardStartingIds;
					int startingId;
					for (int j = 0; j < lineupPosIds.Length; j++)
					{
						startingId = -99;
						if (lineupPosIds[j] < startingIds.Length)
						{
							startingId = startingIds[lineupPosIds[j]];
						}
						if (card_.id == startingId)
						{
							formationBuffImage_.gameObject.SetActive(value: true);
							break;
						}
					}
					break;
				}
			}
		}
		// With the secretary hidden, the secretary, lot and captain badges stay hidden from above,
		// and the rent and guild images are left as they were.
		if (notShowSecretary_)
		{
			return;
		}

		// The fashion jersey is checked first. The regular jersey below runs only if the fashion
		// one did not switch the badge on, and it then also replaces the badge sprite. Each cloth
		// id must exist in its source, because FirstOrDefault's result is dereferenced.
		if (clubData_.commonAttribute.secretaryFashionClothId > 0)
		{
			AssistantJerseyFashion assistantJerseyFashion = CCEntityFactory.createBySource<AssistantJerseyFashion>().FirstOrDefault((AssistantJerseyFashion fashion) => fashion.id == clubData_.commonAttribute.secretaryFashionClothId);
			girlBuffImage_.sprite = CMM.current.ui.createSprite<AssistantJerseyFashion>(assistantJerseyFashion.badgeId);
			// The card's secretary fields are set before its jersey property is read.
			card_.isSelfFashion = false;
			card_.newSecretaryFashionClothId = clubData_.commonAttribute.secretaryFashionClothId;
			AssistantPropertyEffectType fashionEffectType = card_.assistantJerseyPropertyFashion.effectType;
			girlBuffActive(showFashion: true, fashionEffectType);
		}

		if (!girlBuffImage_.gameObject.activeSelf && clubData_.commonAttribute.secretaryClothId > 0)
		{
			AssistantJersey assistantJersey = CCEntityFactory.createBySource<AssistantJersey>().FirstOrDefault((AssistantJersey jersey) => jersey.id == clubData_.commonAttribute.secretaryClothId);
			girlBuffImage_.sprite = CMM.current.ui.createSprite<AssistantJersey>(assistantJersey.badgeId);
			card_.isSelf = false;
			card_.newSecretaryClothId = clubData_.commonAttribute.secretaryClothId;
			AssistantPropertyEffectType clothEffectType = card_.assistantJerseyProperty.effectType;
			girlBuffActive(showFashion: false, clothEffectType);
		}

		// lotBuffActive runs only when the player club has a positive lot item that resolves to a
		// ConsumeItem; otherwise the lot badge stays hidden.
		if (GM.current.playerClub.gameLotBuffInfo != null && GM.current.playerClub.gameLotBuffInfo.itemId > 0)
		{
			ConsumeItem consumeItem = CCEntityFactory.create<ConsumeItem>(GM.current.playerClub.gameLotBuffInfo.itemId);
			if (consumeItem != null)
			{
				lotBuffImage_.sprite = CMM.current.ui.createSprite<ConsumeItem>(consumeItem.resId);
				lotBuffActive(card_.drawLotsProperty.effectType);
			}
		}
		// The captain counts only if its id is among the side's starting ids, so a benched captain
		// leaves the badge hidden.
		Card captain_card = null;
		for (int k = 0; k < clubData_.cardStartingIds.Length; k++)
		{
			if (clubData_.captainCardId == clubData_.cardStartingIds[k])
			{
				captain_card = CCEntityFactory.create<Card>(clubData_.captainCardId);
			}
		}
		if (captain_card != null && captain_card.captainSkill != 0)
		{
			CaptainSkill captainSkill = CCEntityFactory.create<CaptainSkill>(captain_card.captainSkill);
			// Type 1 matches the card's club, type 2 its country, type 3 its normal id, and type 4
			// its tier. A tier above 6 matches every type. A miss still shows the badge, with
			// ComposeImage 999. For type 4 with buffIds {4, 5}, tier 5 shows the captain's compose
			// image and tier 3 shows 999. Other types leave the badge hidden.
			if (captainSkill.type == 1)
			{
				captainBuffImage_.sprite = ClubImage_;
				if (captainSkill.buffIdOneEffect == card_.cardClubId || showFIFAAbility > 6)
				{
					captainBuffImage_.gameObject.SetActive(value: true);
				}
				else
				{
					captainBuffImage_.sprite = CMM.current.ui.createSprite<ComposeImage>(999);
					captainBuffImage_.gameObject.SetActive(value: true);
				}
			}
			else if (captainSkill.type == 2)
			{
				CardCountry cardCountry = CCEntityFactory.create<CardCountry>(captainSkill.resId);
				captainBuffImage_.sprite = CMM.current.ui.createSprite(ClassType.CardCountry, cardCountry.resId);
				if (captainSkill.buffIdOneEffect == card_.countryId || showFIFAAbility > 6)
				{
					captainBuffImage_.gameObject.SetActive(value: true);
				}
				else
				{
					captainBuffImage_.sprite = CMM.current.ui.createSprite<ComposeImage>(999);
					captainBuffImage_.gameObject.SetActive(value: true);
				}
			}
			else if (captainSkill.type == 3)
			{
				int normalIdByCardId = GM.current.playerClub.GetNormalIdByCardId(card_.id);
				bool noMatch = true;
				int j = 0;
				for (int buffCount = captainSkill.buffIds.Length; j < buffCount; j++)
				{
					if (captainSkill.buffIds[j] == normalIdByCardId || showFIFAAbility > 6)
					{
						captainBuffImage_.sprite = CMM.current.ui.createSprite<ComposeImage>(captain_card.composeId);
						captainBuffImage_.gameObject.SetActive(value: true);
						noMatch = false;
						break;
					}
				}
				if (noMatch)
				{
					captainBuffImage_.sprite = CMM.current.ui.createSprite<ComposeImage>(999);
					captainBuffImage_.gameObject.SetActive(value: true);
				}
			}
			else if (captainSkill.type == 4)
			{
				bool noAbilityMatch = true;
				int l = 0;
				for (int buffCount = captainSkill.buffIds.Length; l < buffCount; l++)
				{
					if (captainSkill.buffIds[l] == showFIFAAbility || showFIFAAbility > 6)
					{
						captainBuffImage_.sprite = CMM.current.ui.createSprite<ComposeImage>(captain_card.composeId);
						captainBuffImage_.gameObject.SetActive(value: true);
						noAbilityMatch = false;
						break;
					}
				}
				if (noAbilityMatch)
				{
					captainBuffImage_.sprite = CMM.current.ui.createSprite<ComposeImage>(999);
					captainBuffImage_.gameObject.SetActive(value: true);
				}
			}
		}
		else
		{
			captainBuffImage_.gameObject.SetActive(value: false);
		}
		// Rent cards come from the enclosing RankLineupBoard. When that list is null, the rent
		// mark and rent buff images keep their previous state.
		Card[] lineupRentCards = UIExtend.CCFindInParents<RankLineupBoard>(this).rentCards;
		if (lineupRentCards != null)
		{
			rent_.gameObject.SetActive(GM.current.playerClub.rentCardsContains(lineupRentCards, card_.id));
			// Slot m of WYBuffImages_ pairs with rent card m. Slots past the rent list, or whose
			// rent card has no captain skill, are hidden. Matching follows the captain rules, but
			// a miss shows ComposeImage 998 and type 4 shows composeId + 1000, so compose id 7
			// gives 1007.
			for (int m = 0; m < WYBuffImages_.Length; m++)
			{
				if (m < lineupRentCards.Length && lineupRentCards[m].captainSkill != 0)
				{
					CaptainSkill rentSkill = CCEntityFactory.create<CaptainSkill>(lineupRentCards[m].captainSkill);
					if (rentSkill.type == 1)
					{
						if (rentSkill.buffIdOneEffect == card_.cardClubId || showFIFAAbility > 6)
						{
							WYBuffImages_[m].gameObject.SetActive(value: true);
							WYBuffImages_[m].sprite = rentClubImage_;
						}
						else
						{
							WYBuffImages_[m].sprite = CMM.current.ui.createSprite<ComposeImage>(998);
							WYBuffImages_[m].gameObject.SetActive(value: true);
						}
					}
					else if (rentSkill.type == 2)
					{
						if (rentSkill.buffIdOneEffect == card_.countryId || showFIFAAbility > 6)
						{
							WYBuffImages_[m].gameObject.SetActive(value: true);
							CardCountry rentCountry = CCEntityFactory.create<CardCountry>(rentSkill.resId);
							WYBuffImages_[m].sprite = CMM.current.ui.createSprite(ClassType.CardCountry, rentCountry.resId);
						}
						else
						{
							WYBuffImages_[m].sprite = CMM.current.ui.createSprite<ComposeImage>(998);
							WYBuffImages_[m].gameObject.SetActive(value: true);
						}
					}
					else if (rentSkill.type == 3)
					{
						bool noRentMatch = true;
						int n = 0;
						for (int rentBuffCount = rentSkill.buffIds.Length; n < rentBuffCount; n++)
						{
							int rentNormalId = GM.current.playerClub.GetNormalIdByCardId(card_.id);
							if (rentSkill.buffIds[n] == rentNormalId || showFIFAAbility > 6)
							{
								WYBuffImages_[m].gameObject.SetActive(value: true);
								WYBuffImages_[m].sprite = CMM.current.ui.createSprite<ComposeImage>(lineupRentCards[m].composeId);
								noRentMatch = false;
								break;
							}
						}
						if (noRentMatch)
						{
							WYBuffImages_[m].sprite = CMM.current.ui.createSprite<ComposeImage>(998);
							WYBuffImages_[m].gameObject.SetActive(value: true);
						}
					}
					else if (rentSkill.type == 4)
					{
						bool noRentAbilityMatch = true;
						int buffIndex = 0;
						for (int rentBuffCount = rentSkill.buffIds.Length; buffIndex < rentBuffCount; buffIndex++)
						{
							if (rentSkill.buffIds[buffIndex] == showFIFAAbility || showFIFAAbility > 6)
							{
								WYBuffImages_[m].sprite = CMM.current.ui.createSprite<ComposeImage>(lineupRentCards[m].composeId + 1000);
								WYBuffImages_[m].gameObject.SetActive(value: true);
								noRentAbilityMatch = false;
								break;
							}
						}
						if (noRentAbilityMatch)
						{
							WYBuffImages_[m].sprite = CMM.current.ui.createSprite<ComposeImage>(998);
							WYBuffImages_[m].gameObject.SetActive(value: true);
						}
					}
				}
				else
				{
					WYBuffImages_[m].gameObject.SetActive(value: false);
				}
			}
		}

		// The guild cloth id is written onto the card before its guild property is read. A value
		// of -99 skips the badge, and only a NotLimited effect shows it; the image is never hidden
		// here.
		card_.isGuildSelf = false;
		card_.newGuildBuffId = clubData_.guildSecretaryClothId;
		if (clubData_.guildSecretaryClothId != -99)
		{
			AssistantJersey guildJersey = CCEntityFactory.create<AssistantJersey>(clubData_.guildSecretaryClothId);
			GuildBuffImage_.sprite = CMM.current.ui.createSprite<AssistantJersey>(guildJersey.badgeId);
			AssistantPropertyEffectType guildEffectType = card_.assistantJerseyPropertyGuild.effectType;
			if (guildEffectType == AssistantPropertyEffectType.NotLimited)
			{
				GuildBuffImage_.gameObject.SetActive(value: true);
			}
		}
	}

	/// <summary>
	/// Unlike girlBuffActive, this sets the lot badge both on and off. A Country effect lights it
	/// when any listed country equals the card's, and a CardPosition effect when any listed
	/// position is one of the card's three positions.
	/// </summary>
	private void lotBuffActive(DrawLotsPropertyEffectType type)
	{
		bool active = false;
		switch (type)
		{
		case DrawLotsPropertyEffectType.NotLimited:
			active = true;
			break;
		case DrawLotsPropertyEffectType.Club:
			if (int.Parse(card_.drawLotsProperty.effectValue) == card_.cardClubId)
			{
				active = true;
			}
			break;
		case DrawLotsPropertyEffectType.Country:
			{
				int[] countryIds = card_.lotNeedAllCountryIds;
				foreach (int countryId in countryIds)
				{
					if (countryId == card_.countryId)
					{
						active = true;
					}
				}
				break;
			}
		case DrawLotsPropertyEffectType.CardId:
			if (int.Parse(card_.drawLotsProperty.effectValue) == card_.id)
			{
				active = true;
			}
			break;
		case DrawLotsPropertyEffectType.CardPosition:
			{
				int[] posIds = card_.lotNeedAllPosIds;
				foreach (int posId in posIds)
				{
					if ((int)card_.footballerPosition1 == posId || (int)card_.footballerPosition2 == posId || (int)card_.footballerPosition3 == posId)
					{
						active = true;
					}
				}
				break;
			}
		}
		lotBuffImage_.gameObject.SetActive(active);
	}
}
