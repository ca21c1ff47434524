/*
 * Shows one card slot in a card-change panel. loadData fills the avatar, name, joined position
 * names, colour sprites, skill name, state icon and fetter list from a card, and keeps the card
 * and the owning panel for later clicks. Start wires both buttons. A select click either asks the
 * panel to load this card's details or, once setSelect has been called, opens a lineup tip over
 * the panel's lineup board. loadData must run before any click or SetBgImg call, because those
 * read the stored card and panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAPropChangeCardItem : MonoBehaviour {
	#region "UI resource"
	[SerializeField]
	protected Image cardBgImg_;
	[SerializeField]
	protected Image cardItemImg_;    //可传卡片等级图片
	[SerializeField]
	protected Text name_;
	[SerializeField]
	protected Image avatarImg_;
	[SerializeField]
	protected Text position_;
	[SerializeField]
	protected Image selectImg_;
	[SerializeField]
	protected Button selectBtn_;
	[SerializeField]
	protected Text skillTxt_;
	[SerializeField]
	protected Image stateBuffImage_;
	[SerializeField]
	protected Image starState_;
	[SerializeField]
	protected Sprite[] stateIcons_;
	[SerializeField]
	protected Button starCardButton_;
	[SerializeField]
	protected RectTransform cardFetterTransform;
	#endregion

	#region "data"
	private PRIVORACard privoraCard_;
	private PRIVORAPropChangeCard privoRaPropChangeCard_;
	/// <summary>
	/// Starts true; setSelect is the only code that changes it, setting it to false, and nothing
	/// sets it back.
	/// </summary>
	private bool isSelect = true;       //如果全部card格位都用于选择更换卡片用，则为true，如果全部card格位都只用于显示，则为false
	#endregion

	#region "mono behaviour relative"
	// Use this for initialization
	void Start() {
		selectBtn_.onClick.AddListener(selectClick);
		starCardButton_.onClick.AddListener(starCardButton_click);
	}
	#endregion

	#region "custom"
	public void loadData(PRIVORACard card, PRIVORAPropChangeCard board) {
		privoraCard_ = card;
		privoRaPropChangeCard_ = board;
		// The highlight is hidden on every load; SetBgImg turns it on again for the matching card.
		selectImg_.gameObject.SetActive(false);
		avatarImg_.sprite = CMM.current.ui.createSprite<PRIVORACardNew>(privoraCard_.resId);
		name_.text = privoraCard_.name;

		string playerPosition = DFCGM.current.PRIVORAPlayerClub.getCardPosChName(privoraCard_.footballerPosition1);
		// The second and third positions are appended only when nonzero, so a card with only the
		// first and third set shows "First/Third" with no empty segment.
		if (privoraCard_.footballerPosition2 != 0) {
			playerPosition += "/" + DFCGM.current.PRIVORAPlayerClub.getCardPosChName(privoraCard_.footballerPosition2);
		}
		if (privoraCard_.footballerPosition3 != 0) {
			playerPosition += "/" + DFCGM.current.PRIVORAPlayerClub.getCardPosChName(privoraCard_.footballerPosition3);
		}
		position_.text = playerPosition;

		// One ability level picks three sprites from the same set by fixed offsets; for example,
		// level 7 loads sprites 7, 107 and 207.
		int fifaLevel = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(privoraCard_, true);
		cardBgImg_.sprite = CMM.current.ui.createSprite<PRIVORANewCardColor>(fifaLevel);
		cardItemImg_.sprite = CMM.current.ui.createSprite<PRIVORANewCardColor>(fifaLevel + 100);
		stateBuffImage_.sprite = CMM.current.ui.createSprite<PRIVORANewCardColor>(fifaLevel + 200);
		PRIVORACardSkill skill = PRIVORAEntityFactory.create<PRIVORACardSkill>(privoraCard_.skillId1);
		skillTxt_.text = skill.name;

		//干部状态
		starState_.gameObject.SetActive(privoraCard_.state > 0);
		// State 1 maps to stateIcons_[0], so the array needs at least as many entries as the
		// highest state value.
		if (privoraCard_.state > 0) {
			starState_.sprite = stateIcons_[privoraCard_.state - 1];
		}
		//update card fetter
		UpdateCardFetter(privoraCard_.fetters);
	}

	/// <summary>
	/// When fetters are closed, this returns before clearing, so any earlier fetter items stay.
	/// Otherwise it clears the container and adds one line-up fetter item per fetter; a null or
	/// empty array leaves the container empty.
	/// </summary>
	public void UpdateCardFetter(PRIVORACardFetter[] fetters) {
		//羁绊
		if (!DFCGM.current.PRIVORAPlayerClub.fetterOpen) {
			return;
		}
		UIDFCExtend.PRIVORARemoveAllChildren(cardFetterTransform);
		if (fetters == null || fetters.Length == 0) {
			return;
		}
		var len = fetters.Length;
		for (var i = 0; i < len; i++) {
			var fetterItem = CMM.current.ui.show<PRIVORALineUpFetterItem>("Prefabs/UI/Lineup/", cardFetterTransform);
			fetterItem.LoadData(fetters[i], transform, Vector2.zero, DFCGM.current.PRIVORAPlayerClub.fetterOpen, false);
		}
	}

	public void SetBgImg(int cardId) {
		// Highlights this slot only when its stored card id equals cardId, so calling it on every
		// slot marks a single selection.
		selectImg_.gameObject.SetActive(privoraCard_.id == cardId);
	}


	public void setSelect() {
		isSelect = false;
	}

	void selectClick() {
		CMM.current.playSoundEffect("Audio/hitButton");
		// In select mode the panel loads this card's details; in display mode a tip opens instead.
		if (isSelect) {
			privoRaPropChangeCard_.loadItemInfo(privoraCard_.id);
		} else {
			cardClick();
		}
	}

	public void cardClick() {
		// The tip is parented under the panel's lineup board and given that board, so it can act
		// on the current lineup.
		PRIVORALineupCardTip fCDelete = CMM.current.ui.showPRIVORAScale<PRIVORALineupCardTip>("Prefabs/UI/Lineup/", privoRaPropChangeCard_.privoRaLineupBoard_.transform);
		fCDelete.privoRaLineupBoard = privoRaPropChangeCard_.privoRaLineupBoard_;
		fCDelete.loadData(privoraCard_, getAbilityValue(), DFCGM.current.PRIVORAPlayerClub.fetterOpen, true);
	}

	private int getAbilityValue() {
		// The ability is computed for the formation currently held by the lineup board.
		return privoraCard_.getAbilityValueByFormation(privoRaPropChangeCard_.privoRaLineupBoard_.getLineupData().formation, -1);
	}

	void starCardButton_click() {
		CMM.current.playSoundEffect("Audio/hitButton");
		// Opens the star card board without passing this card.
		CMM.current.ui.show<PRIVORAStarCardBorad>("Prefabs/UI/Lineup/");
	}

	#endregion
}
