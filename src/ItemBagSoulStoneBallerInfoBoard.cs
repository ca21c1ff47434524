/*
 * Shows a player card's detail panel, opened from a soul stone item, from a card, or from a card
 * book entry. Each load method stores the card, calls realLoadData to fill the shared header, and
 * then chooses whether the recruit button or the soul-stone source button is visible. realLoadData
 * creates the info display once, then either reloads the sub-board already on screen or, on the
 * first load, opens the attribute tab through detailButton_click. The four tab handlers share
 * currentBoard_ and four sub-boards that are created on first use; each hides the others and
 * restyles the tab buttons. Recruiting runs SyncClick, which compares the soul stone count with
 * the star evolution table, and after a confirm summonCard checks money, syncs with the server and
 * closes the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class ItemBagSoulStoneBallerInfoBoard : CCMaskBehaviour {

	// 卡牌背景
	[SerializeField]
	protected Image cardBgImg_;
	// 名字背景
	[SerializeField]
	protected Image cardBgCellImg_;
	// 球员姓名
	[SerializeField]
	protected Text ballerName_;
	// 球员图像
	[SerializeField]
	protected Image avatarImg_;
	// 星级展示
	[SerializeField]
	protected StarProgress starsTrans_;
	// 星级进度条
	[SerializeField]
	protected CCLoadingBar starProgress_;
	// 生日显示
	[SerializeField]
	protected Text birth_;
	// 身高显示
	[SerializeField]
	protected Text height_;
	// 体重显示
	[SerializeField]
	protected Text weight_;
	// 红蓝箭头
	[SerializeField]
	protected Image positionImg_;
	// 球员位置
	[SerializeField]
	protected Text position1Name_;
	// Fifa等级
	[SerializeField]
	protected Image FIFAAbility_;
	// 国籍图片
	[SerializeField]
	protected Image countryImg_;
	// 国籍名称
	[SerializeField]
	protected Text countryName_;
	// 球队
	[SerializeField]
	protected Text clubName_;
	// 等级
	[SerializeField]
	protected Text levelValue_;
	// 篮板
	[SerializeField]
	protected Text abilityValue_;
	// 经验进度条
	[SerializeField]
	protected CCLoadingBar xpStarProgress_;
	// 数据按钮
	[SerializeField]
	protected Button detailButton_;
	// 模型按钮
	[SerializeField]
	protected Button modelButton_;
	// 技能按钮
	[SerializeField]
	protected Button skillButton_;
	// 介绍按钮
	[SerializeField]
	protected Button introduceButton_;
	// 升星按钮
	[SerializeField]
	protected Button starButton_;
	// 升级按钮
	[SerializeField]
	protected Button xpButton_;
	// 关闭按钮
	[SerializeField]
	protected Button closeButton_;
	// 按钮签约
	[SerializeField]
	protected Button recruitButton_;
	// 金币
	[SerializeField]
	protected Text recruitMoneyText_;
	// 按钮获得球魂石
	[SerializeField]
	protected Button outComeButton_;
	// 你有球魂石进度条
	[SerializeField]
	protected CCLoadingBar cardSoulStoneProgress_;
	// 球员合成Icon
	[SerializeField]
	protected Image composeBallerImage_;
	// 球员合成年份Icon
	[SerializeField]
	protected Image composeYear_;

	// 球员信息页面
	private BallerInfoDisplayBoard ballerInfoDisplayBoard_;
	// 属性页
	private BallerInfoAttributeBoard ballerInfoAttributeBoard_;
	// 模型*
	private BallerInfoFetterBoard ballerInfoFetterBoard_;
	// 介绍
	private BallerInfoIntroduceBoard BallerInfoIntroduceBoard_;
	// 特色
	private BallerSkillBoard ballerSkillBoard_;
	// 当前界面
	private BalerInfoBoardBase currentBoard_; 

	// 点击本身图片,用于返回界面时的特效
	private BookCard bookCard_;

	// 当前卡牌
	private Card card_;
	/// <summary>
	/// Set only by loadData(Item) and otherwise left as it was, so it is null for a panel opened by
	/// a card or book load; SyncClick uses it to decide where the stone count comes from, and
	/// outComeButton_click passes it on.
	/// </summary>
	private Item item_;
	// 签约金额
	private int callMoney_ = 0;

	
	/// <summary>
	/// Listeners are added once, when Unity calls Start; the star and xp handlers only show a
	/// message.
	/// </summary>
	private void Start () {
		detailButton_.onClick.AddListener(detailButton_click);
		modelButton_.onClick.AddListener(fetterButton_click);
		skillButton_.onClick.AddListener(skillButton_click);
		introduceButton_.onClick.AddListener(introduceButton_click);
		closeButton_.onClick.AddListener(closeButton_click);
		recruitButton_.onClick.AddListener(recruitButton_click);
		outComeButton_.onClick.AddListener(outComeButton_click);
		starButton_.onClick.AddListener(starButton_click);
		xpButton_.onClick.AddListener(xpButton_click);
	}

	/// <summary>
	/// 球魂石载入
	/// </summary>
	/// <param name="item">Item.</param>
	public void loadData(Item item){
		item_ = item;
		// The card is found by the item's id, so a soul stone and its card share an id;
		// realLoadData reads card.name directly and expects a match.
		Card card = CCEntityFactory.createBySource<Card>().FirstOrDefault(a => a.id == item.id);
		this.card_ = card;
		realLoadData (card);

		// The player's own stack of this stone is looked up again instead of using the item passed
		// in; if the player has none, neither action button is toggled and both keep their current
		// state.
		Item itemMy = GM.current.playerClub.items.FirstOrDefault (a => a.type == ClassType.CardSoulStone&& a.id == item.id);

		// 获取有此卡牌且数量不小于0的球员信息
		if (itemMy != null && itemMy.number >= 0) 
		{
			// Uses the false variant of getCardFIFAAbility, the same one SyncClick uses, so the
			// button chosen here and the check made at recruit time read the same
			// CardStarEvolution row.
			int showFIFAAbility = GM.current.playerClub.getCardFIFAAbility (card, false);
			int callSoulStoneCount = CCEntityFactory.createBySource<CardStarEvolution> ().Where (a => a.FIFAAbilityLevel == showFIFAAbility)
				.FirstOrDefault (a => a.starLevel == card.beginStar).callSoulStoneCount;
			// Example: the row needs 30 stones; owning 30 or more shows the recruit button with
			// the card's fee, and owning 25 shows the source button with its bar at 25 of 30.
			if (itemMy.number >= callSoulStoneCount) 
			{
				recruitButton_.gameObject.SetActive (true);
				outComeButton_.gameObject.SetActive (false);
				recruitMoneyText_.text = this.card_.callMoney.ToString();
			} 
			else 
			{
				recruitButton_.gameObject.SetActive (false);
				outComeButton_.gameObject.SetActive (true);
				// The bar is filled from the passed item's number, not from itemMy.number.
				cardSoulStoneProgress_.setValue (item_.number, callSoulStoneCount);
			}
		} 
	}

	/// <summary>
	/// 卡牌载入
	/// </summary>
	/// <param name="card">Card.</param>
	/// 
	public void loadData(Card card){
		// Recruit is shown without checking stones; SyncClick makes that check when the button is
		// pressed.
		card_ = card;
		realLoadData (card);
		recruitButton_.gameObject.SetActive (true);
		outComeButton_.gameObject.SetActive (false);
		recruitMoneyText_.text = this.card_.callMoney.ToString ();
	}

	/// <summary>
	/// 进入球员图鉴加载
	/// </summary>
	/// <param name="card">Card.</param>
	/// <param name="bookCard">Book card.</param>
	public void BookLoadDate(Card card,BookCard bookCard)
	{
		// The book card is kept so that closing can switch its back effect on again; both action
		// buttons are hidden for this path.
		bookCard_ = bookCard;
		card_ = card;
		realLoadData(card);
		recruitButton_.gameObject.SetActive (false);
		outComeButton_.gameObject.SetActive (false);
		recruitMoneyText_.text = this.card_.callMoney.ToString();
	}
	/// <summary>
	/// 载入数据
	/// </summary>
	/// <param name="card">Card.</param>
	private void realLoadData(Card card)
	{
		// The card parameter and the card_ field are both read below, so every caller must set
		// card_ to the same card before calling.
		ballerName_.text = card.name;
		starsTrans_.value = 1;

		// 球员信息展示
		if(ballerInfoDisplayBoard_ == null)
		{
			// The display board is created and loaded only on the first call; later calls for
			// another card leave it with the card it was first loaded with.
			ballerInfoDisplayBoard_ = CMM.current.ui.show<BallerInfoDisplayBoard>(transform);
			ballerInfoDisplayBoard_.loadData(card);
		}

		avatarImg_.sprite = CMM.current.ui.createSprite<CardNew>(card.resId);
		birth_.text = card.birthday;
		height_.text = string.Format("{0} 厘米",card.height);
		weight_.text = string.Format("{0} 千克",card.weight);
		// The true variant is used for display, unlike the cost lookups.
		int showFIFAAbility = GM.current.playerClub.getCardFIFAAbility(card, true);
		FIFAAbility_.sprite = CMM.current.ui.createSprite<DrawCardTextImage>(showFIFAAbility);
		// Example: ability 5 on a plain card (composeId 0) uses CardColor sprites 5 and 105; a
		// composed card adds 10, so it uses 15 and 115 and also shows its compose icon.
		if (card_.composeId == 0) 
		{
			cardBgImg_.sprite = CMM.current.ui.createSprite<CardColor>(showFIFAAbility);
			cardBgCellImg_.sprite = CMM.current.ui.createSprite<CardColor>(showFIFAAbility+100);
			composeBallerImage_.gameObject.SetActive (false);
		} 
		else 
		{
			int showPartsFIFAAbility = 10 + showFIFAAbility;
			cardBgImg_.sprite = CMM.current.ui.createSprite<CardColor>(showPartsFIFAAbility);
			cardBgCellImg_.sprite = CMM.current.ui.createSprite<CardColor>(showPartsFIFAAbility+100);
			composeBallerImage_.sprite = CMM.current.ui.createSprite<ComposeBallerImage>(card_.composeId);
			composeBallerImage_.gameObject.SetActive (true);
		}

		// The year icon is shown only for a nonzero composeYear.
		if (card_.composeYear != 0) 
		{
			composeYear_.sprite = CMM.current.ui.createSprite<ComposeYear>(card_.composeYear);
			composeYear_.gameObject.SetActive (true);
		} 
		else 
		{
			composeYear_.gameObject.SetActive (false);
		}

		// The arrow sprite comes from the mini form of the first position.
		positionImg_.sprite = CMM.current.ui.createSprite<CardPostion>((int)CardPositionExtend.mini(card.footballerPosition1));
		string positionName = GM.current.playerClub.getCardPosChName (card.footballerPosition1);
		// The second and third positions are added only when nonzero and are joined with two
		// spaces, e.g. "A  B  C".
		if (card.footballerPosition2 != 0) 
		{
			positionName = positionName + "  " + GM.current.playerClub.getCardPosChName(card.footballerPosition2);
		}

		if (card.footballerPosition3 != 0) 
		{
			positionName = positionName + "  " + GM.current.playerClub.getCardPosChName(card.footballerPosition3);
		}

		position1Name_.text = positionName;
		countryImg_.sprite = CMM.current.ui.createSprite<CardCountry> (card.country.resId);
		countryName_.text = card.country.country;
		clubName_.text = card.club.footballerClub; 
		// Level is fixed at "1"; the shown ability is newAbilityValue times 7, so 12 is shown as
		// "84".
		levelValue_.text = "1";
		abilityValue_.text = (card.newAbilityValue * 7).ToString ();

		// Both bars are set to (0, 0).
		xpStarProgress_.setValue (0, 0);
		starProgress_.setValue (0, 0);

		// Only currentBoard_ is given the new card; other sub-boards created earlier are only
		// reactivated by the tab handlers and are not reloaded.
		if (currentBoard_ != null) 
		{
			currentBoard_.loadData (card);
		} 
		else 
		{
			detailButton_click ();
		}
	}

	/// <summary>
	/// 数据面板展现
	/// </summary>
	private void detailButton_click(){
		// Both fields are null before the first load, and null equals null, so the != null test is
		// needed or the first call would return without opening anything.
		if (ballerInfoAttributeBoard_ == currentBoard_ && ballerInfoAttributeBoard_ != null) return;

		if (ballerInfoFetterBoard_ != null) ballerInfoFetterBoard_.gameObject.SetActive (false);
		if (BallerInfoIntroduceBoard_ != null) BallerInfoIntroduceBoard_.gameObject.SetActive (false);
		if (ballerSkillBoard_ != null) ballerSkillBoard_.gameObject.SetActive (false);

		if (ballerInfoAttributeBoard_ != null) 
		{
			ballerInfoAttributeBoard_.gameObject.SetActive (true);
		} 
		else 
		{
			// The board is created on first use; loadCardAllState runs before the card is loaded
			// into it.
			ballerInfoAttributeBoard_ = CMM.current.ui.show<BallerInfoAttributeBoard>(transform);
			ballerInfoAttributeBoard_.loadCardAllState ();

			this.ballerInfoAttributeBoard_.withoutFetterLoadData(this.card_);
		}
		currentBoard_ = ballerInfoAttributeBoard_;

		// The selected tab has its background Image turned off and black text; every other tab
		// keeps its Image on with white text.
		skillButton_.GetComponent<Image>().enabled = true;
		modelButton_.transform.GetComponent<Image>().enabled = true;
		detailButton_.transform.GetComponent<Image>().enabled = false;
		introduceButton_.transform.GetComponent<Image>().enabled = true;

		skillButton_.GetComponentInChildren<Text>().color = Color.white;
		modelButton_.GetComponentInChildren<Text>().color = Color.white;
		detailButton_.GetComponentInChildren<Text>().color = Color.black;
		introduceButton_.GetComponentInChildren<Text>().color = Color.white;
	}

	/// <summary>
	/// 介绍面板展现
	/// </summary>
	private void introduceButton_click(){
		// Same guard and hide-the-others pattern as the attribute tab.
		if (BallerInfoIntroduceBoard_ == currentBoard_ && BallerInfoIntroduceBoard_ != null) return;

		if (ballerInfoFetterBoard_ != null) ballerInfoFetterBoard_.gameObject.SetActive (false);
		if (ballerSkillBoard_ != null) ballerSkillBoard_.gameObject.SetActive (false);
		if (ballerInfoAttributeBoard_ != null) ballerInfoAttributeBoard_.gameObject.SetActive (false);

		if (BallerInfoIntroduceBoard_ != null) 
		{
			BallerInfoIntroduceBoard_.gameObject.SetActive (true);
		} 
		else 
		{
			BallerInfoIntroduceBoard_ = CMM.current.ui.show<BallerInfoIntroduceBoard>(transform);
			BallerInfoIntroduceBoard_.loadData (card_);
		}
		currentBoard_ = BallerInfoIntroduceBoard_;

		skillButton_.GetComponent<Image>().enabled = true;
		modelButton_.transform.GetComponent<Image>().enabled = true;
		detailButton_.transform.GetComponent<Image>().enabled = true;
		introduceButton_.transform.GetComponent<Image>().enabled = false;

		skillButton_.GetComponentInChildren<Text>().color = Color.white;
		modelButton_.GetComponentInChildren<Text>().color = Color.white;
		detailButton_.GetComponentInChildren<Text>().color = Color.white;
		introduceButton_.GetComponentInChildren<Text>().color = Color.black;
	}

	/// <summary>
	/// 模型面板展现
	/// </summary>
	private void fetterButton_click(){
		// Same guard and hide-the-others pattern as the attribute tab.
		if (ballerInfoFetterBoard_ == currentBoard_ && ballerInfoFetterBoard_ != null) return;

		if (ballerInfoAttributeBoard_ != null) ballerInfoAttributeBoard_.gameObject.SetActive (false);
		if (BallerInfoIntroduceBoard_ != null) BallerInfoIntroduceBoard_.gameObject.SetActive (false);
		if (ballerSkillBoard_ != null) ballerSkillBoard_.gameObject.SetActive (false);

		if (ballerInfoFetterBoard_ != null) 
		{
			ballerInfoFetterBoard_.gameObject.SetActive (true);
		} 
		else 
		{
			ballerInfoFetterBoard_ = CMM.current.ui.show<BallerInfoFetterBoard>(transform);
			// The flag is set before loadData so that loadData runs with it already set.
			ballerInfoFetterBoard_.setFlagOfIsFetter(false);
			ballerInfoFetterBoard_.loadData (card_);
		}
		currentBoard_ = ballerInfoFetterBoard_;

		skillButton_.GetComponent<Image>().enabled = true;
		modelButton_.transform.GetComponent<Image>().enabled = false;
		detailButton_.transform.GetComponent<Image>().enabled = true;
		introduceButton_.transform.GetComponent<Image>().enabled = true;

		skillButton_.GetComponentInChildren<Text>().color = Color.white;
		modelButton_.GetComponentInChildren<Text>().color = Color.black;
		detailButton_.GetComponentInChildren<Text>().color = Color.white;
		introduceButton_.GetComponentInChildren<Text>().color = Color.white;
	}

	private void skillButton_click(){
		// Same guard and hide-the-others pattern as the attribute tab.
		if (ballerSkillBoard_ == currentBoard_ && ballerSkillBoard_ != null) return;
		if(ballerInfoAttributeBoard_ != null) ballerInfoAttributeBoard_.gameObject.SetActive(false);
		if(BallerInfoIntroduceBoard_ != null) BallerInfoIntroduceBoard_.gameObject.SetActive(false);
		if(ballerInfoFetterBoard_ != null) ballerInfoFetterBoard_.gameObject.SetActive(false);
		if (ballerSkillBoard_ != null) 
		{
			ballerSkillBoard_.gameObject.SetActive(true);
		} 
		else 
		{
			ballerSkillBoard_ = CMM.current.ui.show<BallerSkillBoard>(transform);
			ballerSkillBoard_.loadData(card_);
		}
		currentBoard_ = ballerSkillBoard_;
		skillButton_.GetComponent<Image>().enabled = false;
		modelButton_.transform.GetComponent<Image>().enabled = true;
		detailButton_.transform.GetComponent<Image>().enabled = true;
		introduceButton_.transform.GetComponent<Image>().enabled = true;

		skillButton_.GetComponentInChildren<Text>().color = Color.black;
		modelButton_.GetComponentInChildren<Text>().color = Color.white;
		detailButton_.GetComponentInChildren<Text>().color = Color.white;
		introduceButton_.GetComponentInChildren<Text>().color = Color.white;
	}

	/// <summary>
	/// 关闭
	/// </summary>
	private void closeButton_click(){
		// bookCard_ is set only by BookLoadDate, so the back effect is switched on only for panels
		// opened from the book.
		if (bookCard_ != null) 
		{
			bookCard_.OnOrOffBackFx(true);
		}
		UIExtend.CCClose(transform, true);
	}

	/// <summary>
	/// 签约按钮事件
	/// </summary>
	private void recruitButton_click()
	{
		// The sound plays first, then the check runs as a coroutine on this behaviour.
		CMM.current.playSoundEffect("Audio/hitButton");
		StartCoroutine(SyncClick());
	}

	/// <summary>
	/// 同步按钮事件
	/// </summary>
	/// <returns>The click.</returns>
	protected IEnumerator SyncClick()
	{
		// 判断是否有足够的球魂石能签约球员
		int showFIFAAbility = GM.current.playerClub.getCardFIFAAbility (this.card_, false);
		// Same table lookup as loadData(Item): ability level from the false variant, star level
		// from beginStar.
		int callCardCount = CCEntityFactory.createBySource<CardStarEvolution>().Where(a => 
			a.FIFAAbilityLevel == showFIFAAbility).FirstOrDefault(a => 
				a.starLevel == this.card_.beginStar).callSoulStoneCount;
		int cardSoulStoneNum = 0;
		// On an item load the count is read again from the club's items, so it reflects changes
		// made since loading; on a card or book load it comes from card_.soulStoneNumber.
		if (this.item_ != null) 
		{
			cardSoulStoneNum = GM.current.playerClub.items.FirstOrDefault (a => a.type == ClassType.CardSoulStone && a.id == this.item_.id).number;
		} 
		else if (this.card_ != null) 
		{
			cardSoulStoneNum = this.card_.soulStoneNumber;
		} 

		if(cardSoulStoneNum >= callCardCount)
		{
			// The fee is stored in a field because summonCard reads it later, after the confirm
			// callback.
			this.callMoney_ = this.card_.callMoney;
			// 弹出签约确认窗
			CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/",string.Format(l.localize("签约球员需要花费{0}金币，是否签约?"), this.callMoney_),"")
				.OnConfirm = () => 
			{
				// summonCard starts only if the player confirms; cancelling does nothing.
				StartCoroutine(this.summonCard());
			}; 
		}
		else
		{
			// When there are not enough stones, the source board opens for the soul stone with the
			// card's id.
			ArmorOutputBoard board = CMM.current.ui.showScale<ArmorOutputBoard>();
			CardSoulStone cardSoulStone = CCEntityFactory.create<CardSoulStone>(this.card_.id);
			board.loadData(cardSoulStone);
			board.showMask();
		}

		// All work is done before this single end-of-frame yield.
		yield return new WaitForEndOfFrame();
	}

	/// <summary>
	/// 发送签约请求，如果成功，关闭所有窗口并弹出签约窗口
	/// </summary>
	/// <returns>The card.</returns>
	protected IEnumerator summonCard() 
	{
		// The money check runs before any server call; a club at level 12 or above is offered the
		// currency board, lower levels see a message for 1.5 seconds, and in both cases the
		// coroutine stops.
		if (GM.current.playerClub.money < callMoney_) 
		{
			// 如果等级达到12级
			if (GM.current.playerClub.level >= 12) 
			{
				CMM.current.ui.show<CurrencyNotEnough> ().loadData (ClassType.Money, string.Format (l.localize ("金币不足！使用点金手？")));
			} 
			else 
			{
				CMM.current.ui.showSingletonMessage (string.Format (l.localize ("金币不足, 无法签约！")), 1.5f);
			}
			yield break;
		}
		// V5.3 同步签约球员
		CardSummonWrapper wrapper = new CardSummonWrapper();
		// The card id is sent as the soul stone id.
		wrapper.soulStoneId = this.card_.id;
		// Waits for the server round trip; on a server error the coroutine stops and the panel
		// stays open.
		yield return StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError)
		{
			yield break;
		}
		// The result is applied to local data before the new card is selected.
		wrapper.syncToMemory();
		GM.current.playerClub.selectCardId = this.card_.id;
		// The loop does not break, so a congratulation board opens for each SignBaller row whose
		// cardId matches, and none opens when no row matches.
		SignBaller[] signBallers = CCEntityFactory.createBySource<SignBaller>();
		for (int i = 0, length = signBallers.Length; i < length; i++)
		{
			if (this.card_.id == signBallers[i].cardId)
			{
				// 弹出签约恭喜界面
				CMM.current.ui.show<SignNewBallerBoard> ().loadData (this.card_);
			}
		}
		// The panel closes whether or not a congratulation board was shown.
		UIExtend.CCClose(transform, true);
	}

	/// <summary>
	/// 进入获得球魂石界面
	/// </summary>
	private void outComeButton_click(){
		// This panel's transform is passed as the board's parent together with item_; the loads
		// that do not store an item hide this button.
		ItemBagOutCome itemBagOutCome = CMM.current.ui.show<ItemBagOutCome>();
		itemBagOutCome.boardParent = transform;
		itemBagOutCome.loadData(item_);
	}

	/// <summary>
	/// 星级提升
	/// </summary>
	private void starButton_click(){
		// No star upgrade takes place here; the handler only shows a 1.5-second message.
		CMM.current.ui.showSingletonMessage (l.localize ("未持有当前球员"), 1.5f);
	}

	/// <summary>
	/// 等级提升
	/// </summary>
	private void xpButton_click(){
		// Like the star button, this only shows the same message.
		CMM.current.ui.showSingletonMessage (l.localize ("未持有当前球员"), 1.5f);
	}
}
