/*
 * Shows one card in the inherit board's card list. loadData copies a Card's name, position,
 * avatar, country, colour frames, level, stars and step border into the UI and keeps the card. A
 * click passes the kept card to parentBoard_.setSelectedCard. Each frame, Update compares the kept
 * card with the board's targetCard_ to switch the needFX highlight on or off. parentBoard_ must be
 * assigned from outside before clicks or highlighting can work.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardInheritClassicCardItem : MonoBehaviour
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
	protected StarProgress stars_;
	[SerializeField]
	protected Image stepImg_;
	[SerializeField]
	protected Button button_;
	[SerializeField]
	protected GameObject effectYellow_;
	[SerializeField]
	protected GameObject effectPurplr_;
	[SerializeField]
	protected GameObject needFX;

	Card card_;

	/// <summary>
	/// Set by the owning board; Update does nothing while it is null.
	/// </summary>
	public CardInheritClassicCardBoard parentBoard_;

	void Start()
	{
		button_.onClick.AddListener(button_click);
	}

	public void loadData(Card card)
	{
		card_ = card;
		nameText_.text = card.name;

		position1Text_.text = GM.current.playerClub.getCardPosChName(card.footballerPosition1);
		position1Text_.color = card.footballerPosition1.mini().color();

		gameObject.name = card.name;

		avatarImage_.sprite = CMM.current.ui.createSprite<CardNew>(card.resId);
		countryImage_.sprite = CMM.current.ui.createSprite<CardCountry>(card.countryId);

		// The true variant of the ability lookup picks the frame colour sprites. Cards with a
		// composeId get ids offset by 10, and each cell sprite adds 100. For example, ability 3
		// with a nonzero composeId uses colour 13 and cell 113.
		int showFIFAAbility = GM.current.playerClub.getCardFIFAAbility(card, true);

		if (card_.composeId == 0)
		{
			colorImage_.sprite = CMM.current.ui.createSprite<CardColor>(showFIFAAbility);
			colorCellImage_.sprite = CMM.current.ui.createSprite<CardColor>(showFIFAAbility + 100);
		}
		else
		{
			int tmpId = 10 + showFIFAAbility;
			colorImage_.sprite = CMM.current.ui.createSprite<CardColor>(tmpId);
			colorCellImage_.sprite = CMM.current.ui.createSprite<CardColor>(tmpId + 100);
		}
		// The false variant of the ability decides the glow. Ability 4 enables the purple effect
		// and 5 or more enables the yellow one.
		showFIFAAbility = GM.current.playerClub.getCardFIFAAbility(card, false);
		
		if (showFIFAAbility == 4)
		{
			effectPurplr_.gameObject.SetActive(true);
		}
		else
		{
			if (showFIFAAbility >= 5)
			{
				effectYellow_.gameObject.SetActive(true);
			}
		}
		levelText_.text = card.level.ToString();
		stars_.value = card.star;

		// A borderResId of 0 means there is no step border, so the image is hidden.
		if (card.stepsLayer.borderResId == 0) 
		{
			stepImg_.gameObject.SetActive(false);
		} 
		else 
		{
			stepImg_.gameObject.SetActive(true);
			stepImg_.sprite = CMM.current.ui.createSprite<StepsLayer>(card.stepsLayer.borderResId);
		}
	}

	void button_click()
	{
		parentBoard_.setSelectedCard(card_);
	}

	void Update()
	{
		// The card id is compared every frame, so the highlight follows whichever card the board
		// currently targets.
		if (parentBoard_ != null && card_ != null) 
		{
			if (parentBoard_.targetCard_.id == card_.id)
			{
				if (needFX != null)
				{
					needFX.SetActive(true);
				}
			}
			else if (needFX != null)
			{
				needFX.SetActive(false);
			}
		}

	}
}
