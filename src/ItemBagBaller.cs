/*
 * Shows one card with its level and experience bar, and lets the player feed it a consumable item
 * by tapping or holding. loadData fills the view and must run before any press, because the
 * pointer handlers read the item, the card and the parent ItemBagUseItem it finds. Each use is
 * counted by the ButtonClick loop: it takes one from the parent's remaining count, advances a
 * simulated level and experience through setNextLevel, and animates the bar. Releasing sends the
 * pending count to the server through submitValue.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class ItemBagBaller : MonoBehaviour,IPointerDownHandler,IPointerUpHandler{

	[SerializeField]
	protected Image avatar_;
	[SerializeField]
	protected Image cardColorImg_;
	[SerializeField]
	protected Image positionColor_;
	[SerializeField]
	protected Text  positionText_;
	[SerializeField]
	protected Text name_;  // 名字。
	[SerializeField]
	protected Text level_;  // 等级。
	[SerializeField]
	protected Text itemNumberText_;
	[SerializeField]
	protected StarProgress stars_;  // 星

	[SerializeField]
	protected Image stepImg_;

	[SerializeField]
	public CCLoadingBar expsLoadingBar;

	[SerializeField]
	protected Button button_;
	

	private ItemBagUseItem itemBagUseItem;


    private Card card_;
    // 道具。
    private Item item_;

	/// <summary>
	/// Target level and experience computed by setNextLevel and used as the end point of the bar
	/// animation.
	/// </summary>
	private int nextLevel_;

	private int maxLevel_;

	private int nextExp_;

	/// <summary>
	/// True while the card sits at maxLevel_ with experience equal to that level's levelUpExp; set
	/// by setLoadingBar and by startProgressAnimation, and it blocks further uses.
	/// </summary>
	private bool isFull_ = false;

	/// <summary>
	/// Uses made in the current hold that have not yet been sent; submitValue zeroes it and adds it
	/// back when the server reports an error.
	/// </summary>
	private int countNumber_ = 0;

	/// <summary>
	/// Running total of uses already handed to onClickUp, added to countNumber_ for the X count
	/// label.
	/// </summary>
	private int lastCountNumber_ = 0;

	/// <summary>
	/// Running coroutines are kept so that a new use or the full state can stop them before
	/// starting another.
	/// </summary>
	private IEnumerator startProgressAnimationIEnumerator_;

	private IEnumerator setAnimationValueIEnumerator_;

	/// <summary>
	/// Experience per item, read at each press from the item's ConsumeItem effectId1.
	/// </summary>
	private int addExp;

	/// <summary>
	/// Level and experience after the uses simulated so far, starting from the card's stored values
	/// at press time; each loop step moves them to the computed target.
	/// </summary>
	private int oldExp;

	private int oldLevel;


	void Start(){
		button_.onClick.AddListener(onButtonClick);
	}

	private bool isPointDown = false;

	float lastInvokeTime;
	float interval  = 0.1f;
	private float  pressTime;
	private bool isHoldStarted_ = false;

	void Update(){
		
		if (isPointDown) {
			if(!isFull_){
				// Time is only counted while experience isn't full, so a full card never starts
				// the hold loop.
				pressTime += Time.deltaTime;

				// Starts the repeating use loop once, after the press has lasted over 0.5 s.
				if(!isHoldStarted_ && Time.time - lastInvokeTime > interval && pressTime > 0.5f)
				{
					isHoldStarted_ = true;
					onClickDown();
					lastInvokeTime = Time.time;
				}
			}

		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		isPointDown = true;
		lastInvokeTime = Time.time;
		pressTime = 0f;
		// Cleared on every press so that the tap path in onButtonClick can tell whether this press
		// became a hold.
		isHoldStarted_ = false;

		addExp = CCEntityFactory.create<ConsumeItem>(item_.id).effectId1;
		oldExp = card_.exp;
		oldLevel = card_.level;


	}

	public void OnPointerUp(PointerEventData eventData)
	{
		isPointDown = false;
		// Sends whatever the hold loop counted; the loop itself stops at its next check because
		// isPointDown is now false.
		onClickUp ();


	}

	private bool isClicked = false;

	private void onButtonClick()
	{
		// Blocks re-entry while a tap is being processed.
		if (isClicked) {
			return;
		}

		if (itemBagUseItem.maxNumber_ <= 0) {
			CMM.current.ui.showSingletonMessage(string.Format(l.localize("物品消耗完毕!")),1.5f);
			CMM.current.playSoundEffect ("Audio/waringEffect");
			return;
		}

		
		// A tap counts only when no hold batch is pending and the press started none (the click that
		// follows a hold's release is ignored); it forces a single use and then submits a count of 1.
		if (countNumber_ == 0 && !isHoldStarted_) {
			isClicked = true;
			// isPointDown is raised so the ButtonClick loop runs; StartCoroutine executes it up to
			// its first yield, so one use is already applied before the checks below, and lowering
			// isPointDown afterwards ends the loop once its animation finishes.
			isPointDown = true;
			onClickDown ();

			if(isFull_){
				CMM.current.ui.showSingletonMessage(string.Format(l.localize("经验已满!")),1.5f);
				CMM.current.playSoundEffect ("Audio/waringEffect");
				isClicked = false;
				return;
			}else{
				// Forces the batch to exactly one use before submitting, then clears it;
				// submitValue has already copied the count by the time onClickUp returns.
				countNumber_ = 1;
				onClickUp ();
				isClicked = false;
				isPointDown = false;
				countNumber_ = 0;
			}


		}

	}

	private void onClickDown()
	{
		StartCoroutine(ButtonClick());

	}

	private void onClickUp()
	{
		// The count joins the running total even when it is zero; only a non-zero count is sent.
		lastCountNumber_ += countNumber_;

		if (countNumber_!=0) {
			StartCoroutine(submitValue());
		}
	}



	private IEnumerator submitValue()
	{
		CardLevelUpgradeWrapper cardLevelUpdateWrapper = new CardLevelUpgradeWrapper ();

		cardLevelUpdateWrapper.cardId = card_.id;
		cardLevelUpdateWrapper.itemId = item_.id;
		cardLevelUpdateWrapper. itemNum = countNumber_;
		// Zeroed before the request so that uses made while it is pending start a new batch
		// instead of being sent twice.
		countNumber_ = 0;
		cardLevelUpdateWrapper.cardAbility = card_.newAbilityValue;

		yield return StartCoroutine (cardLevelUpdateWrapper.sync ());

		if (cardLevelUpdateWrapper.hasServerError) {
			// Failed items are added back to the pending count, so the next release sends them
			// again.
			countNumber_ += cardLevelUpdateWrapper.itemNum;
			yield break;
		}

		cardLevelUpdateWrapper.syncToMemory ();

	}


   protected IEnumerator ButtonClick()
	{
		if (isFull_) {
			CMM.current.ui.showSingletonMessage(string.Format(l.localize("经验已满!")),1.5f);
			CMM.current.playSoundEffect ("Audio/waringEffect");

			if (setAnimationValueIEnumerator_ != null) {
				StopCoroutine (setAnimationValueIEnumerator_);
			}


			if (startProgressAnimationIEnumerator_ != null) {
				StopCoroutine (startProgressAnimationIEnumerator_);
			}

			yield break;
		}

		if (itemBagUseItem.maxNumber_ <= 0) {
			CMM.current.ui.showSingletonMessage(string.Format(l.localize("物品消耗完毕!")),1.5f);
			CMM.current.playSoundEffect ("Audio/waringEffect");

			stopIEnumerator ();


			// With no items left, the bar is reset to the card's stored values and animated to the
			// last computed target.
			startProgressAnimationIEnumerator_ = startProgressAnimation <CardLevel > (expsLoadingBar, level_, nextExp_, oldExp, nextLevel_, oldLevel);



			StartCoroutine (startProgressAnimationIEnumerator_);



			yield break;
		}


		if (itemBagUseItem.maxNumber_ > 0) {
			
			while (isPointDown == true) {
				
				if(itemBagUseItem.maxNumber_ <= 0){
					CMM.current.ui.showSingletonMessage(string.Format(l.localize("物品消耗完毕!")),1.5f);
					CMM.current.playSoundEffect ("Audio/waringEffect");

					stopIEnumerator ();

					startProgressAnimationIEnumerator_ = startProgressAnimation <CardLevel > (expsLoadingBar, level_, nextExp_, oldExp, nextLevel_, oldLevel);

					StartCoroutine (startProgressAnimationIEnumerator_);

					break;
				}

				// Computes the target for one more item from the simulated state rather than from
				// the card, so repeated uses accumulate.
				setNextLevel(oldExp,oldLevel,addExp);

				// setNextLevel returning the same level with experience at or above the target
				// means the cap is reached, and this item is not consumed.
				if(oldLevel == nextLevel_ && oldExp >= nextExp_){
					CMM.current.ui.showSingletonMessage(string.Format(l.localize("经验已满!")),1.5f);
					CMM.current.playSoundEffect ("Audio/waringEffect");
					
					if (setAnimationValueIEnumerator_ != null) {
						StopCoroutine (setAnimationValueIEnumerator_);
					}
					if (startProgressAnimationIEnumerator_ != null) {
						StopCoroutine (startProgressAnimationIEnumerator_);
					}

					startProgressAnimationIEnumerator_ = startProgressAnimation <CardLevel > (expsLoadingBar, level_, nextExp_, oldExp, nextLevel_, oldLevel);
					
					
					
					StartCoroutine (startProgressAnimationIEnumerator_);
					break;
				}

				// Resets the bar to the card's stored level and experience before the new
				// animation.
				stopIEnumerator ();
				itemBagUseItem.maxNumber_--;
				countNumber_ += 1;
				card_.abilityValue = card_.newAbilityValue;
				itemNumberText_.text = "X" + countNumber_.ToString();

				itemNumberText_.text = "X" + (countNumber_ + lastCountNumber_).ToString();


				startProgressAnimationIEnumerator_ = startProgressAnimation <CardLevel > (expsLoadingBar, level_, nextExp_, oldExp, nextLevel_, oldLevel);
				
				// Advanced before the animation is awaited, so the next step starts from this
				// target.
				oldExp = nextExp_;
				oldLevel = nextLevel_;
				
				
				yield return StartCoroutine (startProgressAnimationIEnumerator_);
				
				CMM.current.playSoundEffect ("Audio/useExpItem");
				// Waits until frame end between uses, so the hold rate is set mostly by the
				// animation length.
				yield return new WaitForEndOfFrame();
			}
		}


		
	}







	/// <summary>
	/// Sets nextLevel_ and nextExp_ for adding addExp to exp at level, capped at maxLevel_ and at
	/// that level's levelUpExp.
	/// </summary>
	public void setNextLevel(int exp, int level,int addExp){
		
		nextLevel_ = level;
		nextExp_ = 0;
		
		int newExp = exp+ addExp;
		
		CardLevel[] cardLevels = CCEntityFactory.createBySource<CardLevel>();

		CardLevel cardLevel_UpLevel = null;
		if (level < maxLevel_) {

			CardLevel curentCardLevel = cardLevels.FirstOrDefault(a => a.id == level);
			//升级
			if (newExp >= curentCardLevel.levelUpExp) { 
				int totalExp = curentCardLevel.totalExp + newExp;
				
				// The scan stops at the first entry whose totalExp exceeds the sum, so it relies
				// on the table being ordered by ascending totalExp.
				for (int i = 0, max = cardLevels.Length; i < max; i++) {//查找最大等级
					
					CardLevel cLevel = cardLevels [i];
					if (cLevel.totalExp > totalExp) {
						break;
					}
					
					cardLevel_UpLevel = cLevel;
				}
				
				if (cardLevel_UpLevel != null) {
										
					
					// Past the cap the result is pinned to maxLevel_, with its experience limited
					// to that level's levelUpExp.
					if(cardLevel_UpLevel.id > maxLevel_ ){
						nextLevel_ = maxLevel_;
						cardLevel_UpLevel = cardLevels.FirstOrDefault (a => a.id == maxLevel_);
						var tempCardExp = totalExp - cardLevel_UpLevel.totalExp;
						if(tempCardExp > cardLevel_UpLevel.levelUpExp){
							nextExp_ = cardLevel_UpLevel.levelUpExp;
						}else{
							nextExp_ = tempCardExp;
						}
						
						return;

					}else if(cardLevel_UpLevel.id == maxLevel_ ){
						nextLevel_ = cardLevel_UpLevel.id;
						nextExp_ = totalExp - cardLevel_UpLevel.totalExp;
						return;
					}
					
					nextLevel_ = cardLevel_UpLevel.id;
					nextExp_ = totalExp - cardLevel_UpLevel.totalExp;

				}else{
					// No matching row leaves the level unchanged with experience 0.
					nextExp_ = 0;
				}

				
			} else {
				nextExp_ = exp+ addExp;
			}
			
		}else if(level == maxLevel_ ){
			
			CardLevel curentCardLevel = cardLevels.FirstOrDefault(a => a.id == level);

			// At the cap, experience is clamped to levelUpExp, which setLoadingBar treats as full.
			if(newExp < curentCardLevel.levelUpExp){
				
				nextExp_ = exp+ addExp;
				
			}else{
				
				nextExp_ = curentCardLevel.levelUpExp;
				
			}
		}else{
		
			nextExp_ = exp+ addExp;

		}
		
		
	}


	public void stopIEnumerator(){
		if (setAnimationValueIEnumerator_ != null) {
			StopCoroutine (setAnimationValueIEnumerator_);
		}
		if (startProgressAnimationIEnumerator_ != null) {
			StopCoroutine (startProgressAnimationIEnumerator_);
		}
		
		resetLoadingBar ();
	}

	public void resetLoadingBar(){
			// Redraws the bar from card_'s level and experience, which the hold loop itself never
			// changes.
			CardLevel[] cardLevels = CCEntityFactory.createBySource<CardLevel>();
			CardLevel cardLevel_Last = cardLevels.FirstOrDefault(a => a.id ==card_.level );
			
			setLoadingBar (card_, cardLevel_Last, maxLevel_);
	}

	



	public void setLoadingBar(Card card,CardLevel cardLevel,int maxLevel){

		// The bar shows the full text instead of a count only when the card is at maxLevel with
		// experience exactly equal to levelUpExp.
		if (card.level == maxLevel && card.exp == cardLevel.levelUpExp) {
			isFull_ = true;
			level_.text = maxLevel.ToString ();
			expsLoadingBar.setText(l.localize("经验已满"));
			expsLoadingBar.value = 1f;
			return;
		} else{
			isFull_ = false;
		}
		level_.text = card.level.ToString ();
		
		string text = card.exp.ToString () + "/" + cardLevel.levelUpExp;

		expsLoadingBar.setText (text);
		
		// Example: exp 30 of levelUpExp 120 shows 30/120 and fills a quarter of the bar.
		float fill = (float)card.exp / (float)cardLevel.levelUpExp;
		
		expsLoadingBar.value = fill;
	}

	public void loadData(Item item,Card card,CardLevel cardLevel,int maxLevel) {
		this.card_ = card;
		this.item_ = item;
		this.maxLevel_ = maxLevel;
		// The parent ItemBagUseItem holds the remaining item count maxNumber_ that every use
		// decrements.
		itemBagUseItem =  UIExtend.CCFindInParents<ItemBagUseItem>(transform);
		setLoadingBar (card, cardLevel, maxLevel);
		
		cardColorImg_.sprite  = CMM.current.ui.createSprite (ClassType.ItemColor,card.stepsLayer.colorId);
		avatar_.sprite = CMM.current.ui.createSprite (ClassType.Card,card.resId);
		positionColor_.sprite =  CMM.current.ui.createSprite<CardPostion>((int)card.footballerPosition1.mini() );
		positionText_.text =  card.footballerPosition1.ToString ();
		name_.text = card.name;
		level_.text = card.level.ToString ();

		stars_.value =  card.star;
		// A borderResId of 0 means no step border, so the image is hidden.
		if (card.stepsLayer.borderResId == 0) {
			stepImg_.gameObject.SetActive(false);
		}else{
			stepImg_.gameObject.SetActive(true);
			stepImg_.sprite = CMM.current.ui.createSprite<StepsLayer> (card.stepsLayer.borderResId);

		}


	}


    


	/// <summary>
	/// Animates from oldLevel with oldExp to currentLevel with currentExp, one level per pass,
	/// using the level table of type T.
	/// </summary>
	private IEnumerator startProgressAnimation <T> (CCLoadingBar loadingBar, Text lvText,float currentExp,float oldExp ,int currentLevel, int oldLevel ) where T :UpgradeLevel,new(){

		lvText.text = oldLevel.ToString ();


		T[] clubLevels = CCEntityFactory.createBySource <T>();


		int i = 0;
		int newLevel;

		do {
			newLevel = oldLevel + i;

			T currentEntiyLevel = clubLevels.FirstOrDefault(a => a.id == newLevel);

			// An intermediate level that already starts full is skipped, and the next level starts
			// from 0.
			if(currentLevel > newLevel && oldExp == currentEntiyLevel.levelUpExp){
				i++;
				oldExp = 0;
				continue;
			}



			// Reaching the target level at exactly levelUpExp shows the full state and stops.
			if((currentLevel == newLevel && currentExp == currentEntiyLevel.levelUpExp) || currentEntiyLevel == null){
				
				loadingBar.setText (l.localize("经验已满"));
				loadingBar.value = 1f;

				lvText.text = currentEntiyLevel.id.ToString ();
				isFull_ = true;
				
				break;
			}


			lvText.text = currentEntiyLevel.id.ToString ();

		

			loadingBar.setValue (oldExp, currentEntiyLevel.levelUpExp);


			// Only the first level pauses 0.12 s before it fills.
			if(i == 0){
				yield return new WaitForSeconds(0.12f);
			}

			float curentExp = currentExp;
			float tempOldExp = oldExp;
	
			// Levels below the target fill to their levelUpExp, the target level fills to
			// currentExp, and every level after the first starts from 0; for example, level 3 at
			// 80 to level 4 at 30 with levelUpExp 100 runs 80 to 100 on level 3, then 0 to 30 on
			// level 4.
			if (newLevel < currentLevel) {
				curentExp = currentEntiyLevel.levelUpExp;
				
				if(newLevel != oldLevel){
					
					tempOldExp = 0;
				}
				
			} else if(newLevel != oldLevel){
				tempOldExp = 0;
			}

			setAnimationValueIEnumerator_ = loadingBar.setAnimationValue(curentExp,tempOldExp,currentEntiyLevel.levelUpExp);

			yield return StartCoroutine (setAnimationValueIEnumerator_);

			i++;

		} while (currentLevel > newLevel);




	}






}
