/*
 * Shows one card in a lineup slot and reacts to taps on it. loadData stores the card and team data
 * that the other methods read, then fills the name, avatar, ability-keyed color sprites, skill,
 * state icon, equipment icons, fetter items and a position-fit arrow. The slot's place in the
 * formation comes from the object's sibling index, so the order of items under their parent must
 * match the formation's position order. reloadImages, called separately, sets the formation and
 * assistant buff badges, and a tap opens a card tip for the same slot and formation.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class PRIVORARankCardItem : MonoBehaviour
{
	
	[SerializeField]
	protected Image colorImage_;
	
	[SerializeField]
	protected Image colorCellImage_;
	
	[SerializeField]
	protected Text nameText_;
	
	[SerializeField]
	protected Image avatarImage_;
	
	[SerializeField]
	protected Text position1Text_;
	
	[SerializeField]
	protected RectTransform yellowArrows_;
	
	[SerializeField]
	protected RectTransform orangeArrows_;
	
	[SerializeField]
	protected RectTransform redArrows_;
	
	[SerializeField]
	protected Button button_;
	
	[SerializeField]
	protected Image girlBuffImage_;
	
	[SerializeField]
	protected Image formationBuffImage_;
	
	[SerializeField]
	protected Image starState_;
	
	[SerializeField]
	protected Button starCardButton_;
	
	/// <summary>
	/// Indexed by card state minus one, so state 1 uses the first sprite; state 0 hides the icon
	/// instead.
	/// </summary>
	[SerializeField]
	protected Sprite[] stateIcons_;
	
	[SerializeField]
	protected Text skillTxt_;
	
	/// <summary>
	/// Paired by index with armorImg and with the card's coreGameItems, so both arrays need at
	/// least as many entries as the card has items.
	/// </summary>
	[SerializeField]
	protected Image[] armorBgImg;

	[SerializeField]
	private Image[] armorImg;

	[SerializeField]
	protected Image stateBuffImage_;
	
	/// <summary>
	/// Ability value from the player club; it keys the color sprites, and offsets of 100 and 200
	/// select the cell and state variants.
	/// </summary>
	private int showFIFAAbility = 1;
	
	[SerializeField]
	protected RectTransform cardFetterTransform;
	
	private PRIVORACard card_;
	
	private PRIVORATeamData teamData_;
	
	/// <summary>
	/// Nearest parent board, or null when the item is not under one; the tip panel is parented to
	/// it when present.
	/// </summary>
	protected PRIVORALineupBoard lineupBoard;
	
	void Awake()
	{
		button_.onClick.AddListener(button_click);
		starCardButton_.onClick.AddListener(starCardButton_click);
	}
	
	private void starCardButton_click()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		CMM.current.ui.show<PRIVORAStarCardBorad>("Prefabs/UI/Lineup/");
	}
	
	
	/// <summary>
	/// card_ and teamData_ are set first because every later call reads them; resetAbilityValue and
	/// UpdateCardFetter read the team data without a check, so a value is needed despite the null
	/// default.
	/// </summary>
	public void loadData(PRIVORACard card,PRIVORATeamData privoRaTeamData = null)
	{
		this.card_ = card;
		this.teamData_ = privoRaTeamData;

        resetAbilityValue();
		lineupBoard = this.PRIVORAFindInParents<PRIVORALineupBoard>();
		
		nameText_.text = card.name;

        resetCardPosText(card);//effected by lien up board

        gameObject.name = card.name;
		
		avatarImage_.sprite = CMM.current.ui.createSprite<PRIVORACardNew>(card.resId);
		
		showFIFAAbility = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(card,false);
		
		colorImage_.sprite = CMM.current.ui.createSprite<PRIVORANewCardColor>(showFIFAAbility);
		
		colorCellImage_.sprite = CMM.current.ui.createSprite<PRIVORANewCardColor>((showFIFAAbility + 100));
		
		stateBuffImage_.sprite = CMM.current.ui.createSprite<PRIVORANewCardColor>((showFIFAAbility + 200));
		
		PRIVORACardSkill cardSkill1 = PRIVORAEntityFactory.create<PRIVORACardSkill>(card.skillId1);
		
		skillTxt_.text = cardSkill1.name;
		
		starState_.gameObject.SetActive(card.state > 0);
		
		if (card.state > 0)
		{
			starState_.sprite = stateIcons_[card.state - 1];
		}
		
		//装备icon显示
		loadArmorImage();
		
		UpdateCardFetter(card.fetters);
	}
	
	public void resetCardPosText(PRIVORACard card)
	{
		int cardFormationIndex = getLineupFormationIndex();
		
		// A negative index or one past the formation's positions falls back to the card's primary
		// position.
		if (cardFormationIndex >= 0 && teamData_.lineup.formation.positions.Length > cardFormationIndex)
		{
			PRIVORACardPostion position = teamData_.lineup.formation.positions[cardFormationIndex].cardPosition;
			
			// The first of the card's three positions that equals the slot position is shown in
			// its own color, and a position of 0 counts as unset; a card whose second position
			// matches the slot shows that second position.
			if ((int)card.footballerPosition1 != 0 && card.footballerPosition1 == position)
			{
				position1Text_.text = DFCGM.current.PRIVORAPlayerClub.getCardPosChName(card.footballerPosition1);
				position1Text_.color = card.footballerPosition1.mini().color();
			}
			else if ((int)card.footballerPosition2 != 0 && card.footballerPosition2 == position)
			{
				position1Text_.text = DFCGM.current.PRIVORAPlayerClub.getCardPosChName(card.footballerPosition2);
				position1Text_.color = card.footballerPosition2.mini().color();
			}
			else if ((int)card.footballerPosition3 != 0 && card.footballerPosition3 == position)
			{
				position1Text_.text = DFCGM.current.PRIVORAPlayerClub.getCardPosChName(card.footballerPosition3);
				position1Text_.color = card.footballerPosition3.mini().color();
			}
			else
			{
				// No card position fits the slot, so the slot's own position is shown in grey.
				position1Text_.text = DFCGM.current.PRIVORAPlayerClub.getCardPosChName(position);
				position1Text_.color = Color.grey;
			}
		}
		else
		{
			position1Text_.text = DFCGM.current.PRIVORAPlayerClub.getCardPosChName(card.footballerPosition1);
			position1Text_.color = card.footballerPosition1.mini().color();
		}
	}
	
	public void loadArmorImage()
	{
		// A card without items leaves the equipment images as they were.
		if (card_.coreGameItems != null)
		{
			for (int i = 0; i < card_.coreGameItems.Length; i++)
			{
				// An id above 0 marks a filled slot; an empty slot hides only its background
				// image.
				if (card_.coreGameItems[i].id > 0)
				{
					PRIVORAItem itemData1 = PRIVORAEntityFactory.create(card_.coreGameItems[i].itemType, card_.coreGameItems[i].itemId) as PRIVORAItem;
					armorBgImg[i].gameObject.SetActive(true);
					armorBgImg[i].sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, itemData1.qualityId);
					armorImg[i].sprite = CMM.current.ui.createSprite(card_.coreGameItems[i].itemType, itemData1.resId);
				}
				else
				{
					armorBgImg[i].gameObject.SetActive(false);
				}
			}
		}
	}
	
	public void UpdateCardFetter(PRIVORACardFetter[] fetters)
	{
		// With team fetters off this returns before clearing, so fetter items from an earlier load
		// stay in place.
		if (!teamData_.teamFetterOpen)
		{
			return;
		}
		// Old items are cleared before the empty check, so a card without fetters ends with none
		// shown.
		cardFetterTransform.PRIVORARemoveAllChildren();
		if (fetters == null || fetters.Length == 0)
		{
			return;
		}
		for (int i = 0, count = fetters.Length; i < count; i++)
		{
			PRIVORALineUpFetterItem tempitem = CMM.current.ui.show<PRIVORALineUpFetterItem>("Prefabs/UI/Lineup/", cardFetterTransform);
			tempitem.LoadData(fetters[i], transform, Vector2.zero, teamData_.teamFetterOpen, false);

		}
	}
	
	public PRIVORACard getBagCard()
	{
		return card_;
	}
	
	/// <summary>
	/// Chooses at most one arrow from the card's position cut for this slot and formation, using
	/// the thresholds of the position cut range table. With level1 0.5, level2 0.8 and level3 1.0,
	/// a cut of 0.4 shows red, 0.7 shows orange, 0.9 shows yellow, and 1.0 or more shows none.
	/// </summary>
	public void resetAbilityValue()
	{
        int formationId = teamData_.lineup.formationId;

        int lineInPostionIndex = getLineupFormationIndex();
        PRIVORAFormation PRIVORAFormation = PRIVORAEntityFactory.create<PRIVORAFormation>(formationId);

        float cutValue = card_.getPositionCutByFormation(PRIVORAFormation,lineInPostionIndex);

        // All arrows are hidden first so a reload never leaves two showing.
        yellowArrows_.gameObject.SetActive(false);
       orangeArrows_.gameObject.SetActive(false);
        redArrows_.gameObject.SetActive(false);

        PRIVORAPositionCutImageRange positionCutImageRange =  PRIVORAEntityFactory.create<PRIVORAPositionCutImageRange>(1);
		
		if (cutValue <= positionCutImageRange.level1) {
				redArrows_.gameObject.SetActive(true);
		} else if (cutValue > positionCutImageRange.level1 && cutValue <= positionCutImageRange.level2) {
				orangeArrows_.gameObject.SetActive(true);
		} else if (cutValue > positionCutImageRange.level2 && cutValue < positionCutImageRange.level3) {
				yellowArrows_.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Writes the team's formation into the card's formation fields before asking for the value, so
	/// the card is valued with this lineup's formation at this slot's index.
	/// </summary>
	private int getAbilityValue()
	{
        int lineInPostionIndex = getLineupFormationIndex();
        int formationId = teamData_.lineup.formationId;

		card_.formationIsSelf = false;
		card_.newFormationId = formationId;

		PRIVORAFormation PRIVORAFormation = PRIVORAEntityFactory.create<PRIVORAFormation>(formationId);
			
        return card_.getAbilityValueByFormation(PRIVORAFormation, lineInPostionIndex);
	}
	
	/// <summary>
	/// The sibling index serves as the formation position index, so reordering siblings changes the
	/// position every other method uses.
	/// </summary>
	private int getLineupFormationIndex()
	{
		return transform.GetSiblingIndex();
	}
	
	private void button_click()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		
		// Equipment is recalculated before the tip reads the card.
		card_.calArmor();
		
		PRIVORALineupCardTip ui = null;
		
		// The tip is parented to the board when there is one; otherwise show is called without a
		// parent.
		if (lineupBoard != null)
		{
			ui = CMM.current.ui.showPRIVORAScale<PRIVORALineupCardTip>("Prefabs/UI/Lineup/", lineupBoard.transform);
		}
		else
		{
			ui = CMM.current.ui.showPRIVORAScale<PRIVORALineupCardTip>("Prefabs/UI/Lineup/");
		}
		
		// Index and formation are set before loadData, which also receives the ability value
		// computed for this slot.
		ui.setFormationIndex(getLineupFormationIndex());
		
		PRIVORAFormation PRIVORAFormation = PRIVORAEntityFactory.create<PRIVORAFormation>(teamData_.lineup.formationId);

        ui.setFormation(PRIVORAFormation);
		
		ui.loadData(card_,getAbilityValue(), teamData_.teamFetterOpen, true);
	}
	
	/// <summary>
	/// Only ever turns the assistant badge on, never off, so reloadImages hides it first.
	/// showFashion picks the fashion property set over the jersey one. Club and card id checks
	/// parse effectValue with int.Parse, which throws on a non-numeric string, and country or
	/// position checks show the badge when any listed id matches the card.
	/// </summary>
	private void girlBuffActive(bool showFashion, PRIVORAAssistantPropertyEffectType effectType)
	{
		switch (effectType) 
		{
		    
			case PRIVORAAssistantPropertyEffectType.NotLimited:
				girlBuffImage_.gameObject.SetActive(true);
				break;
				
			case PRIVORAAssistantPropertyEffectType.Club:
				if (showFashion)
				{
					if (int.Parse(card_.assistantJerseyPropertyFashion.effectValue) == card_.cardClubId)
					{
						girlBuffImage_.gameObject.SetActive(true);
					}
				}
				else
				{
					if (int.Parse(card_.assistantJerseyProperty.effectValue) == card_.cardClubId)
					{
						girlBuffImage_.gameObject.SetActive(true);
					}
				}
				break;
				
			case PRIVORAAssistantPropertyEffectType.Country:
				 
				if (showFashion)
				{
					int[] fashionCountries = card_.assistantFashionNeedAllCountryIds;
					for (int i = 0, count = fashionCountries.Length; i < count; i++)
					{
						if (fashionCountries[i] == card_.countryId)
						{
							girlBuffImage_.gameObject.SetActive(true);
						}
					}
				}
				else
				{
					int[] assistantCountries = card_.assistantNeedAllCountryIds;
					for (int n = 0, length = assistantCountries.Length; n < length; n++)
					{
						if (assistantCountries[n] == card_.countryId)
						{
							girlBuffImage_.gameObject.SetActive(true);
						}
					}
				}
				break;
				
			case PRIVORAAssistantPropertyEffectType.CardId:
				
				if (showFashion)
				{
					if (int.Parse(card_.assistantJerseyPropertyFashion.effectValue) == card_.id)
					{
						girlBuffImage_.gameObject.SetActive(true);
					}
				}
				else
				{
					if (int.Parse(card_.assistantJerseyProperty.effectValue) == card_.id)
					{
						girlBuffImage_.gameObject.SetActive(true);
					}
				}
				break;
			
			case PRIVORAAssistantPropertyEffectType.CardPosition:
				
				if (showFashion)
				{
					int[] fashionPoss = card_.assistantFashionNeedAllPosIds;
					for (int i = 0, count = fashionPoss.Length; i < count; i++)
					{
						if ((int)card_.footballerPosition1 == fashionPoss[i] || 
						    (int)card_.footballerPosition2 == fashionPoss[i] || 
						    (int)card_.footballerPosition3 == fashionPoss[i])
						{
							girlBuffImage_.gameObject.SetActive(true);
						}
					}
				}
				else
				{
					int[] assistantPoss = card_.assistantNeedAllPosIds;
					for (int n = 0, length = assistantPoss.Length; n < length; n++)
					{
						if ((int)card_.footballerPosition1 == assistantPoss[n] || 
						    (int)card_.footballerPosition2 == assistantPoss[n] || 
						    (int)card_.footballerPosition3 == assistantPoss[n])
						{
							girlBuffImage_.gameObject.SetActive(true);
						}
					}
				}
				
				break;
			
			default:
				
				break;
}

	}
	
	public void reloadImages()
	{
		// Both badges start hidden, and the checks below can only turn them on.
		girlBuffImage_.gameObject.SetActive(false);
		
		formationBuffImage_.gameObject.SetActive(false);
		
		int formationId = teamData_.lineup.formationId;
		
		card_.formationIsSelf = false;
		card_.newFormationId = formationId;
		// Any one matching formation property is enough to show the badge, and later properties
		// cannot hide it.
		for (int i = 0, count = card_.formationProperty.Length; i < count; i++)
		{
			PRIVORAFormationPropertyEffectType effectType = card_.formationProperty[i].effectType;
			
			switch (effectType) 
			{
			    
				// An unlimited formation effect leaves the badge as the other properties set it.
				case PRIVORAFormationPropertyEffectType.NotLimited:
					break;

				case PRIVORAFormationPropertyEffectType.Club:

					if (int.Parse(card_.formationProperty[i].effectValue) ==  (card_.cardClubId))
					{
						formationBuffImage_.gameObject.SetActive(true);
					}
					break;
					
					
				case PRIVORAFormationPropertyEffectType.Country:
					
					int[] ids = card_.formationNeedAllCountryIds;
					for (int n = 0, length = ids.Length; n < length; n++)
					{
						if (ids[n] == (card_.countryId))
						{
							formationBuffImage_.gameObject.SetActive(true);
							break;
						}
					}
					
					break;
					
					
				case PRIVORAFormationPropertyEffectType.CardId:
					
					
					int[] cardids = card_.formationNeedAllCardIds;
					for (int n = 0, length = cardids.Length; n < length; n++)
					{
						if (cardids[n] == (card_.id))
						{
							formationBuffImage_.gameObject.SetActive(true);
							break;
						}
					}
					
					break;
					
					
				case PRIVORAFormationPropertyEffectType.CardPosition:
					
					
					int[] poss = card_.formationNeedAllCardPosIds;
					for (int n = 0, length = poss.Length; n < length; n++)
					{
						if (((int)card_.footballerPosition1 == poss[n]) || ((int)card_.footballerPosition2 == poss[n]) || ((int)card_.footballerPosition3 == poss[n]))
						{
							formationBuffImage_.gameObject.SetActive(true);
							break;
						}
					}
					
					break;
					
					
				case PRIVORAFormationPropertyEffectType.FormationPosition:
					
					
					// posIds are indexes into the team's starting ids, and an index past the end
					// gives -99 for the comparison; posIds [2] with cardStartingIds[2] equal to
					// this card's id shows the badge.
					int[] posIds = card_.formationNeedAllLineupPosIds;
					
					int[] cardLinupPosTypes = teamData_.lineup.cardStartingIds;
					
					for (int n = 0, length = posIds.Length; n < length; n++)
					{
						int lineuptype = -99;
						
						if (posIds[n] < cardLinupPosTypes.Length)
						{
							lineuptype = cardLinupPosTypes[posIds[n]];
						}
						
						if (card_.id == (lineuptype))
						{
							formationBuffImage_.gameObject.SetActive(true);
							break;
						}
					}
					
					break;
					
					
				default:
					
					break;
			}
		}
		
		// Fashion clothing is checked first, and it sets the badge sprite even when its effect
		// does not match.
		if (teamData_.secretaryFashionClothId > 0)
		{
			//时装加成
			PRIVORAAssistantJerseyFashion secretary = PRIVORAEntityFactory.createBySource<PRIVORAAssistantJerseyFashion>().FirstOrDefault(a => a.id == teamData_.secretaryFashionClothId);
			girlBuffImage_.sprite = CMM.current.ui.createSprite<PRIVORAAssistantJerseyFashion>(secretary.badgeId);
			// The card's fashion fields are set before its fashion effect type is read.
			card_.isSelfFashion = false;
			card_.newSecretaryFashionClothId = teamData_.secretaryFashionClothId;
			PRIVORAAssistantPropertyEffectType effectType = card_.assistantJerseyPropertyFashion.effectType;
			
			girlBuffActive(true,effectType);
		}
		
		// Jersey clothing is checked only when the fashion check left the badge hidden, and its
		// badge sprite then replaces the fashion one.
		if (girlBuffImage_.gameObject.activeSelf == false)
		{
			if (teamData_.secretaryClothId > 0)
			{
				//球衣加成判断
				PRIVORAAssistantJerseyFashion secretary = PRIVORAEntityFactory.createBySource<PRIVORAAssistantJerseyFashion>().FirstOrDefault(a => a.id == teamData_.secretaryClothId);
				girlBuffImage_.sprite = CMM.current.ui.createSprite<PRIVORAAssistantJerseyFashion>(secretary.badgeId);
				card_.isSelf = false;
				card_.newSecretaryClothId = teamData_.secretaryClothId;
				PRIVORAAssistantPropertyEffectType effectType = card_.assistantJerseyProperty.effectType;
				
				girlBuffActive(false,effectType);
			}
		}
	}
	
	
}
