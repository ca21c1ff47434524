/*
 * Drives the panel that raises a card's fetter level with debris items. loadData picks the
 * matching items from the club inventory, builds the attribute rows through reload and the list of
 * partner cards, and selects the first item. The two buttons, and a held press polled in Update,
 * lead into the OnLevelup coroutine. It syncs the level-up, then the card and lineup ability
 * totals, and rebuilds the rows and the item list. reload and getServerFetterAttribute share
 * fetterAttributes, initValue and cardFetterAllInfo_, so each row relies on
 * getServerFetterAttribute having set them just before the row is shown.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UniLinq;

public class CardFetterLevelUpBoard : MonoBehaviour {

	[SerializeField] protected Image         fetterImage_;
	[SerializeField] protected Text          fetterName_;
	[SerializeField] protected RectTransform fetterContent_;
	[SerializeField] protected RectTransform itemsContent_;
	[SerializeField] protected RectTransform textItemsContent_;
	[SerializeField] protected Button        levelUpButton_;
	[SerializeField] protected Button        oneKeyButton_;

	/// <summary>
	/// Last value shown per attribute name, zero until the attribute is first shown; reload
	/// compares against it to decide whether a row plays the rise animation.
	/// </summary>
	private Dictionary<string, int> dicValue_        = new Dictionary<string, int>();
	/// <summary>
	/// Non-zero server bonuses gathered by getServerFetterAttribute during one reload pass; reload
	/// clears it at the end.
	/// </summary>
	private List<int>               fetterAttributes = new List<int>();
	/// <summary>
	/// Server bonus at which an attribute counts as maxed.
	/// </summary>
	private int maxValue       = 120;
	private Item[]       items_;
	private Card         card_;
	private CardFetterAllInfo cardFetterAllInfo_;
	/// <summary>
	/// True while any collected bonus differs from maxValue or none was collected; the buttons
	/// start a level-up only when this is true or the fetter has no server attribute yet.
	/// </summary>
	private bool         b_isNotMax_;
	public  Item         item_;
	/// <summary>
	/// Base fetter value of the attribute just read, written by getServerFetterAttribute only when
	/// server data exists.
	/// </summary>
	private int          initValue;
	/// <summary>
	/// Hold delay before the first auto-repeat; Update lowers it to 0.1 s once that repeat fires.
	/// </summary>
	private float        pressTimeLimit = 1.0f;
	private float        pressTime;
	private bool        isOneKey;
	/// <summary>
	/// Stops OnLevelup from starting a second request while one is still syncing.
	/// </summary>
	private bool        isClicked;


	/// <summary>
	/// Looked up by the same index as CardBase.AttributeNames in reload, so both arrays must keep
	/// the same order and length.
	/// </summary>
	public static readonly string[] AttributeFriendlyNames = new string[] {
		"体力", "速度", "头球", "力量", "射术", "传球", "盘带", "拦截", "对抗", "抢断", "防空", "扑救"
	};

	void Start() {
		levelUpButton_.onClick.AddListener(levelUpButton_click);
		oneKeyButton_.onClick.AddListener(oneKeyButton_click);
	}

	private void reload() {
		UIExtend.CCRemoveAllChildren(textItemsContent_);
		for (int i = 0, c = CardBase.AttributeNames.Length; i < c; ++i) {
			int abilityVaue = getServerFetterAttribute(CardBase.AttributeNames[i]);
			// Attributes with no fetter value get no row.
			if(abilityVaue == 0){
				continue;
			}

			// On first display the stored value is zero, so it is seeded with the current value
			// and no rise is shown; later reloads pass the previous value, so a raised attribute
			// animates.
			if (dicValue_ [CardBase.AttributeNames [i]] == 0) {
				dicValue_ [CardBase.AttributeNames [i]] = abilityVaue;
			}
			CMM.current.ui.show<CardFetterLevelUpTextItem>(textItemsContent_)
				.loadData(AttributeFriendlyNames[i], abilityVaue, dicValue_[CardBase.AttributeNames[i]], initValue);
			dicValue_ [CardBase.AttributeNames [i]] = abilityVaue;
		}

		// Example: bonuses {120, 80} give true because 80 differs from 120, {120, 120} gives
		// false, and an empty list (no server data) gives true.
		b_isNotMax_ = false;
		for (int i = 0, c = fetterAttributes.ToArray().Length; i < c; ++i) {
			if ( fetterAttributes [i] != maxValue) {
				b_isNotMax_ = true;
				break;
			}
		}

		if (fetterAttributes.Count == 0) {
			b_isNotMax_ = true;
		}

		fetterAttributes.Clear ();
	}

	public void loadData (Card card, CardFetterAllInfo cardFetterAllInfo) {
		// Filled with zeros only once; later calls keep the stored values for the rise comparison.
		if (dicValue_.Count != CardBase.AttributeNames.Length) {
			for (int i = 0, c = CardBase.AttributeNames.Length; i < c; ++i) {
				dicValue_.Add (CardBase.AttributeNames [i], 0);
			}
		}

		this.card_ = card;
		this.cardFetterAllInfo_ = cardFetterAllInfo;
	    
		// Keeps only debris items with a positive count whose id is 99999 or the first id of one
		// of the three card groups.
		this.items_ = GM.current.playerClub.items.Where(a=>(a.id==cardFetterAllInfo.cardFetter.cardGroupId1[0]|| a.id==cardFetterAllInfo.cardFetter.cardGroupId2[0]|| a.id==cardFetterAllInfo.cardFetter.cardGroupId3[0]|| a.id==99999)&&a.type==ClassType.FetterLevelUpDebris&&a.number>0).ToArray();
		fetterImage_.color = Color.white;
		fetterName_.text = cardFetterAllInfo.cardFetter.name;
		fetterName_.gameObject.SetActive (true);
		this.reload();


		if (items_.Length > 0) { //自动选择默契卡
			setItemValue(items_[0]);
		}

		UIExtend.CCRemoveAllChildren(itemsContent_);
		for (int i = 0, c = items_.Length; i < c; ++i) {
			CMM.current.ui.show<FetterLevelUpDebrisItem>(itemsContent_).loadData(items_[i],this);
		}
		this.setCardFetterValue(cardFetterAllInfo.cardFetter, fetterContent_, cardFetterAllInfo.flagOfIsOnFetter);
	}

	private int getServerFetterAttribute (string propName) {
		// Re-reads the matching fetter entry from card_ so values follow the latest sync; with no
		// match the previous entry is kept.
		for (int i = 0, c = card_.cardFetterAllInfo.Length; i < c; ++i) {
			if (card_.cardFetterAllInfo[i].fetterId == cardFetterAllInfo_.fetterId) {
				cardFetterAllInfo_ = card_.cardFetterAllInfo[i];
			}
		}

		if (cardFetterAllInfo_ == null) {
			return 0;
		}

		// Without server data only the base value is returned and nothing is added to
		// fetterAttributes.
		if (cardFetterAllInfo_.cardFetterServerAttribute == null) {
			return (int)Mathf.Floor (cardFetterAllInfo_.cardFetter.getValue <float>(propName));
		}

		int abilityValue = (int)Mathf.Floor (this.cardFetterAllInfo_.cardFetterServerAttribute.getValue <float>(propName));

		if(abilityValue != 0){
			fetterAttributes.Add (abilityValue);
		}

		initValue = (int)Mathf.Floor (cardFetterAllInfo_.cardFetter.getValue <float>(propName));

		// Example: a base of 15.0 and a server bonus of 120.0 return 135 and set initValue to 15.
		return (int)Mathf.Floor (abilityValue + cardFetterAllInfo_.cardFetter.getValue <float>(propName));
	}

	public void setCardFetterValue (CardFetter cardFetter, RectTransform rectTransform, bool flagOfIsFetter) {
		UIExtend.CCRemoveAllChildren(rectTransform);

		int cardNormalId = GM.current.playerClub.GetNormalIdByCardId(card_.id);

		// A group card is shown only when getCardFetterItemN returns false for this card's normal
		// id and the group id is non-zero.
		if (cardFetter.getCardFetterItem1 (cardNormalId) == false && cardFetter.cardGroupId1[0]!=0) {
			Card card1 = CCEntityFactory.create<Card>(cardFetter.cardGroupId1[0]);
			CMM.current.ui.show<CardFetterBoardItem>(rectTransform).loadData(card1, flagOfIsFetter);
		} 
		if (cardFetter.getCardFetterItem2 (cardNormalId) == false && cardFetter.cardGroupId2[0]!=0) {
			Card card2 = CCEntityFactory.create<Card>(cardFetter.cardGroupId2[0]);
			CMM.current.ui.show<CardFetterBoardItem>(rectTransform).loadData(card2, flagOfIsFetter);
		} 
		if (cardFetter.getCardFetterItem3 (cardNormalId) == false && cardFetter.cardGroupId3[0]!=0) {
			Card card3 = CCEntityFactory.create<Card>(cardFetter.cardGroupId3[0]);
			CMM.current.ui.show<CardFetterBoardItem>(rectTransform).loadData(card3, flagOfIsFetter);
		}
	}

	public void setItemValue(Item item){
		this.item_ = item;
	}

	/// <summary>
	/// Checks run in order: no item selected; a single 99999 item (two are needed); an item in
	/// stock while not maxed or lacking server data, which asks for confirmation and then runs
	/// OnLevelup(1); maxed; a selected item with no stock. Anything else ends at the
	/// where-to-obtain message.
	/// </summary>
	void oneKeyButton_click () {
		if (item_ == null) {
			CMM.current.ui.showSingletonMessage (l.localize ("默契卡可在神秘、豪门商店处获取!"), 1.5f);
			return;
		}
		if(item_.id == 99999&&item_.number>0&&item_.number<2){
			CMM.current.ui.showSingletonMessage (l.localize ("消耗两张万能默契卡才可提升1%!"), 1.5f);
			return;
		}
		if (item_.number > 0 && items_.Length > 0) {
			if (b_isNotMax_ || cardFetterAllInfo_.cardFetterServerAttribute == null) { //是否满默契
				CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", "确定一键升级？", "" ).OnConfirm 
				= () => { //确认
					StartCoroutine (OnLevelup(1));
				};
				return;
			}
		}
		if (item_.number > 0 && items_.Length > 0&&!b_isNotMax_&&cardFetterAllInfo_.cardFetterServerAttribute != null) {
			CMM.current.ui.showSingletonMessage (l.localize ("默契已升至满级!"), 1.5f);
			return;
		}
		if(item_.number<=0&&items_.Length>0){
			if (b_isNotMax_ || cardFetterAllInfo_.cardFetterServerAttribute == null) { //是否满默契
				CMM.current.ui.showSingletonMessage (l.localize ("请选择默契卡升级!"), 1.5f);
				return;
			}
		}
		CMM.current.ui.showSingletonMessage (l.localize ("默契卡可在神秘、豪门商店处获取!"), 1.5f);
	}

	/// <summary>
	/// Same checks as oneKeyButton_click, but OnLevelup(0) starts at once without a confirmation.
	/// </summary>
	void levelUpButton_click () {
		if (item_ == null) {
			CMM.current.ui.showSingletonMessage (l.localize ("默契卡可在神秘、豪门商店处获取!"), 1.5f);
			return;
		}
		if (item_.id == 99999 && item_.number > 0&&item_.number<2) {
			CMM.current.ui.showSingletonMessage (l.localize ("消耗两张万能默契卡才可提升1%!"), 1.5f);
			return;
		}

		if (items_.Length > 0&&item_.number > 0) {
			if (b_isNotMax_ || cardFetterAllInfo_.cardFetterServerAttribute == null) { //有材料 未满 执行升级
				StartCoroutine (OnLevelup(0));
				return;
			}
		}
		if(items_.Length > 0&&item_.number>0&&!b_isNotMax_&&cardFetterAllInfo_.cardFetterServerAttribute != null){
			CMM.current.ui.showSingletonMessage (l.localize ("默契已升至满级!"), 1.5f);
			return;
		}
		if(items_.Length > 0&&item_.number<=0){
			if (b_isNotMax_ || cardFetterAllInfo_.cardFetterServerAttribute == null) { //未满 无材料  提示请选择
				CMM.current.ui.showSingletonMessage (l.localize ("请选择默契卡升级!"), 1.5f);
				return;
			}
		}
		CMM.current.ui.showSingletonMessage (l.localize ("默契卡可在神秘、豪门商店处获取!"), 1.5f);
	}

	/// <summary>
	/// While isOneKey is set, the first repeat fires after 1 s and later ones every 0.1 s, each
	/// calling levelUpButton_click.
	/// </summary>
	void Update() {
		if (isOneKey) {
			pressTime += Time.deltaTime;
			if (pressTime > pressTimeLimit) {
				pressTimeLimit = 0.1f;
				pressTime = 0;
				levelUpButton_click();
			}
		}
	}

	/// <summary>
	/// Press and release handlers that switch the hold repeat polled in Update on and off.
	/// </summary>
	public void OnOneKeyUpDown(){
		
		isOneKey = true;
	}

	public void OnKeyClickUp(PointerEventData eventData) {
		isOneKey = false;
	}

	/// <summary>
	/// isAll is sent to the server as given: 1 from the one-key button, 0 from the level-up button
	/// and from held repeats.
	/// </summary>
	private IEnumerator OnLevelup (int isAll = 0) {
		if (isClicked)
			yield break;
		isClicked = true;


		var board = new CardFetterLevelUpWrapper ();
		board.cardId = this.card_.id;
		board.cardFetterId = this.cardFetterAllInfo_.fetterId;
		board.itemType = ClassType.FetterLevelUpDebris;
		board.itemId = item_.id;
        board.isAll = isAll;
		yield return StartCoroutine (board.sync ());
		// On a server error the guard is released and nothing is refreshed.
		if (board.hasServerError) {
			isClicked = false;
			yield break;
		}

		board.syncToMemory ();

		//更新阵容技能
		yield return StartCoroutine (updateCardAbility (this.card_.id, card_.newAbilityValue));
		yield return StartCoroutine (updateLineupAbility ());
		// isClicked is released only after the card and lineup ability syncs have run.
		isClicked = false;
		GM.current.playerClub.refreshCardFetterInfo = true;

		// reload runs after the sync, so changed values differ from dicValue_ and their rows
		// animate.
		this.reload ();

		// Item counts have changed, so the list is rebuilt and items now at zero drop out.
		this.items_ = GM.current.playerClub.items.Where(a=>(a.id==this.cardFetterAllInfo_.cardFetter.cardGroupId1[0]|| a.id==this.cardFetterAllInfo_.cardFetter.cardGroupId2[0]|| a.id==this.cardFetterAllInfo_.cardFetter.cardGroupId3[0]|| a.id==99999)&&a.type==ClassType.FetterLevelUpDebris&&a.number>0).ToArray();
		UIExtend.CCRemoveAllChildren(itemsContent_);
		for (int i = 0, c = items_.Length; i < c; ++i) {
			CMM.current.ui.show<FetterLevelUpDebrisItem>(itemsContent_).loadData(items_[i],this);
		}

		UIExtend.CCFindInParents <BallerInfoBoard>(this).reload (); // 刷新属性值显示
		CMM.current.playSoundEffect("Audio/startUp");
	}

	/// <summary>
	/// Sends the card's new ability as single-element arrays; a server error ends only this
	/// coroutine and releases isClicked, and OnLevelup still goes on to the lineup update.
	/// </summary>
	private IEnumerator updateCardAbility (int cardId, int cardAbility) {
		var board = new UpdateCardAbilityWrapper ();
		if (board.cardIds == null) {
			board.cardIds = new int[1];
		}
		if (board.cardAbilitys == null) {
			board.cardAbilitys = new int[1];
		}
		board.cardIds [0] = cardId;
		board.cardAbilitys [0] = cardAbility;

		yield return StartCoroutine (board.sync ());
		if (board.hasServerError) {
			isClicked = false;
			yield break;
		}

		board.syncToMemory ();
	}

	/// <summary>
	/// 更新阵容技能
	/// </summary>
	private IEnumerator updateLineupAbility () {
		var board = new UpdateLineupAbilityWrapper ();
		// Argument 1 gives the guest total and 0 the home total.
		board.guestTatolAbility = GM.current.playerClub.getLineupCardsAbillity (1);
		board.homeTatolAbility = GM.current.playerClub.getLineupCardsAbillity (0);

		yield return StartCoroutine (board.sync ());
		if (board.hasServerError) {
			isClicked = false;
			yield break;
		}

		board.syncToMemory ();
	}


}
