/*
 * Drives a panel for feeding experience consumables to one player card. It lists the club's
 * card-experience items and shows the selected one, which can be used by a tap, by holding the use
 * button, or in one batch through the continuous-use button. Each use is applied locally first:
 * the item count drops, setNextLevel predicts the card's level and experience from the CardLevel
 * table and the club's card level limit, and startProgressAnimation plays the bar from the old
 * values to the predicted ones. Uses pile up in countNumber_, and submitValue sends them to the
 * server in batches, then syncs the card's ability and the lineup's ability. The input handlers
 * read card_, which only reload(Card) sets. OnPointerDown sets addExp, oldExp and oldLevel, which
 * ButtonClick then chains from.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Linq;
using DG.Tweening;

/// <summary>
/// 使用经验卡蓝板。
/// </summary>
public class BallerExpCardBoard : MonoBehaviour
{
    /// <summary>
    /// 内容
    /// </summary>
    [SerializeField]
    protected RectTransform contentTrans_;
    /// <summary>
    /// 消耗名字文本
    /// </summary>
    [SerializeField]
    protected Text itemNameText_;
    /// <summary>
    /// 属性文本
    /// </summary>
    [SerializeField]
    protected Text attributeText_;
    /// <summary>
    /// 备忘文本
    /// </summary>
    [SerializeField]
    protected Text menoText_;
    /// <summary>
    /// 物品数量文本
    /// </summary>
    [SerializeField]
    protected Text countText_;
    /// <summary>
    /// 使用按钮
    /// </summary>
    [SerializeField]
    protected Button btnUse_;
    /// <summary>
    /// Hides this panel and refreshes the parent info board through closeClick.
    /// </summary>
    [SerializeField]
    protected Button btnClose_;
    /// <summary>
    /// Runs onUseClick, which uses as many items as the current level still needs, in one batch.
    /// </summary>
    [SerializeField]
    protected Button btnContinuousUse_;
    /// <summary>
    /// 单元格
    /// </summary>
     [SerializeField]
    protected GameObject cell_;
    /// <summary>
    /// 品质头像
    /// </summary>
    [SerializeField]
    protected Image qualityAvatar_;
    /// <summary>
    /// 物品头像
    /// </summary>
    [SerializeField]
    protected Image itemAvatar_;
    /// <summary>
    /// 碎自片头像
    /// </summary>
    [SerializeField]
    protected Image debirsAvatar_;

    /// <summary>
    /// Shown only when the selected item's type is CardSoulStone.
    /// </summary>
    [SerializeField]
    protected Image soulStoneAvatar_;
    /// <summary>
    /// 物品数量
    /// </summary>
    [SerializeField]
    protected Text count_;

    /// <summary>
    /// Level number; setLoadingBar and startProgressAnimation both write it.
    /// </summary>
    [SerializeField]
    protected Text level_;
    [SerializeField]
    protected Text xpValue_;
    /// <summary>
    /// Experience bar, redrawn from the card's stored values by setLoadingBar and animated one
    /// level at a time by startProgressAnimation.
    /// </summary>
    [SerializeField]
    protected CCLoadingBar xpStarProgress_;
    /// <summary>
    /// Level-up effect, hidden in Start and re-enabled by startProgressAnimation whenever the
    /// predicted level is above the old one.
    /// </summary>
    [SerializeField]
    protected GameObject cardLevelUpFx_;

    private IItemBagData data_;

    /// <summary>
    /// Bag type passed on to the item-list coroutine; this class never assigns it after its
    /// initializer.
    /// </summary>
    private BagItemType bagItemType_ = BagItemType.ItemBagItem;

    /// <summary>
    /// Taken from the direct parent in Start and refreshed after a submit that changed the card's
    /// level.
    /// </summary>
    private BallerInfoBoard ballerInfoBoard_;

    private Card card_;

    /// <summary>
    /// Currently selected item, set by showIntroduce. Its number is lowered locally on each use
    /// before the server hears of it. A number of -99 makes the list coroutine swap in the first
    /// experience item and makes showIntroduce blank the owned-count text.
    /// </summary>
    public Item item_;

    /// <summary>
    /// Handles for the running bar animations, kept so stopIEnumerator can stop them before a new
    /// use starts another.
    /// </summary>
    private IEnumerator startProgressAnimationIEnumerator_;
    private IEnumerator setAnimationValueIEnumerator_;
    /// <summary>
    /// Level and in-level experience predicted by setNextLevel for the use in progress.
    /// </summary>
    private int nextLevel_;
    /// <summary>
    /// Card level limit of the club's current level, refreshed on every setNextLevel call;
    /// resetLoadingBar reads whatever value it last held.
    /// </summary>
    private int maxLevel_;
	private int nextExp_;
    /// <summary>
    /// Set when the bar shows a full final level; ButtonClick refuses further uses while it is
    /// true.
    /// </summary>
    private bool isFull_;
    /// <summary>
    /// Items used locally but not yet acknowledged by the server; submitValue subtracts only what a
    /// successful request carried.
    /// </summary>
    private int countNumber_;
    /// <summary>
    /// Wires the three buttons once. ballerInfoBoard_ comes from the direct parent, and submitValue
    /// calls into it after a level change.
    /// </summary>
    private void Start()
    {

        isFull_ = false;
        isNeedOnClick = true;
        ballerInfoBoard_ = transform.parent.GetComponent<BallerInfoBoard>();
        btnUse_.onClick.AddListener(onButtonClick);
        btnContinuousUse_.onClick.AddListener(onUseClick);
        btnClose_.onClick.AddListener(closeClick);
        cardLevelUpFx_.gameObject.SetActive(false);
    }

 
    #region 长按连续使用经验道具
    /// <summary>
    /// isPointDown tracks the held use button; isRealPointUP records that the hold has already
    /// fired at least one repeated use, which is what makes the release submit.
    /// </summary>
    bool isPointDown = false, isRealPointUP = false;

    /// <summary>
    /// Cleared after a long-press release so that the next onButtonClick is swallowed instead of
    /// using one more item; that call sets it back to true.
    /// </summary>
    private bool isNeedOnClick = true;

    /// <summary>
    /// Hold delay in seconds: 1 before the first repeat, then 0.1 between repeats while held, and
    /// 0.2 for the one-key repeat.
    /// </summary>
    private float pressTimeLimit = 1f;

    /// <summary>
    /// True between OnOneKeyUpDown and OnKeyClickUp; while set, Update keeps calling onUseClick.
    /// </summary>
    bool isOneKey;

    float lastInvokeTime = 0;

    /// <summary>
    /// Starts a hold and prepares the values ButtonClick chains from: the experience one item gives
    /// this card, and the card's stored experience and level as the starting point.
    /// </summary>
    public void OnPointerDown()
    {
        isPointDown = true;
        isRealPointUP = false;
        pressTimeLimit = 1f;
        pressTime = 0;

        // With no item, or none left, addExp, oldExp and oldLevel keep the values from the
        // previous call.
        if (item_ != null && item_.number > 0 )
        {
            // Maps the card's first position to a group: below 2 gives 4, 2 to 4 gives 3, 5 to 9
            // gives 2, and 10 and up gives 1. reload(Card) uses the same mapping for sorting.
            int footballerPosition = (int)card_.footballerPosition1;
            int resource= 0;
            if (footballerPosition < 2)
            {
                resource = 4;
            }
            else if (footballerPosition < 5)
            {
                resource = 3;
            }
            else if (footballerPosition < 10)
            {
                resource = 2;
            }
            else
            {
                resource = 1;
            }
            // An item whose effectId2 matches the group grants effectId3, otherwise effectId1. For
            // example, position 3 gives group 3, so an item with effectId2 3 grants its effectId3.
            if (CCEntityFactory.create<ConsumeItem>(item_.id).effectId2 == resource)
            {
                addExp = CCEntityFactory.create<ConsumeItem>(item_.id).effectId3;
            }
            else
            {
                addExp = CCEntityFactory.create<ConsumeItem>(item_.id).effectId1;
            }
            // Reset to the card's stored values on each press; ButtonClick then advances them use
            // by use.
            oldExp = card_.exp;
            oldLevel = card_.level;
        }

    }

    /// <summary>
    /// Ends a hold. Only a hold that reached the repeat stage submits; a short press is left to the
    /// button's own click.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        isPointDown = false;
        if (isRealPointUP)
        {
            onClickUp();
            // Skips the click that the release itself produces, so a long press does not use one
            // extra item.
            isNeedOnClick = false;
        }
    }
    /// <summary>
    /// Shared timer for both the hold repeat and the one-key repeat.
    /// </summary>
    float pressTime = 0;
    // Update is called once per frame
    void Update()
    {
        // The first repeat fires after 1 second of holding, then every 0.1 seconds, since each
        // firing lowers the limit and resets the timer.
        if (isPointDown)
        {
            pressTime += Time.deltaTime;
            if (pressTime > pressTimeLimit)
            {
                pressTimeLimit = 0.1f;
                pressTime = 0;
                onClickDown();
                isRealPointUP = true;
            }
        }

        // onUseClick resets the timer through OnPointerDown and sets the limit to 0.2, so a held
        // one-key button repeats roughly every 0.2 seconds.
        if (isOneKey)
        {
            pressTime += Time.deltaTime;
            if (pressTime > pressTimeLimit)
            {
                onUseClick();
            }
        }
    }
    /// <summary>
    /// Uses one item per long-press repeat.
    /// </summary>
    private void onClickDown()
    {

        StartCoroutine(ButtonClick());

    }

    /// <summary>
    /// Uses one item locally. The checks run in order: bar already full, no item, none left, then
    /// no room for more experience. Each of them ends the use early with a message.
    /// </summary>
    protected IEnumerator ButtonClick()
    {

        if (isFull_)
        {
            CMM.current.ui.showSingletonMessage(string.Format(l.localize("经验已满!")), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            stopIEnumerator();

            yield break;
        }
        
        if (item_ == null)
        {
            CMM.current.ui.showSingletonMessage(string.Format(l.localize("物品消耗完毕!")), 1.5f);
            yield break;
        }
        if (item_.number <= 0)
        {
            CMM.current.ui.showSingletonMessage(string.Format(l.localize("物品消耗完毕!")),1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            // With no items left, the bar is replayed from oldExp and oldLevel to the last
            // prediction, so the final state stays visible.
            startProgressAnimationIEnumerator_ = startProgressAnimation<CardLevel>(xpStarProgress_, level_, nextExp_ , oldExp, nextLevel_, oldLevel);
            StartCoroutine(startProgressAnimationIEnumerator_);
            yield break;
        }
        if (item_.number > 0)
            {
            // Predicts from the chained oldExp and oldLevel rather than the card's stored values,
            // so repeated uses during a hold keep adding up.
            setNextLevel(oldExp, oldLevel, addExp);
      
            // Same level with no gain means the card is capped, for example at the club's limit
            // with the bar already at levelUpExp.
            if (oldLevel == nextLevel_ && oldExp >= nextExp_)
            {       
                CMM.current.ui.showSingletonMessage(string.Format(l.localize("经验已满!")), 1.5f);
                CMM.current.playSoundEffect("Audio/waringEffect");
                stopIEnumerator();
                yield break;
            }

            // Stopping redraws the bar from the card's stored values before the new animation
            // starts.
            stopIEnumerator();
            // Only the local count changes here; the server learns of the use through countNumber_
            // in submitValue.
            item_.number--;

            countNumber_ += 1;
            
            // Rebuilds the item list so the lowered count shows.
            reload(card_);
            showIntroduce(item_);
            // Copies newAbilityValue into abilityValue on the local card.
            card_.abilityValue = card_.newAbilityValue;
            // The iterator captures oldExp and oldLevel as they are now, so advancing them on the
            // next two lines does not change this animation; the next use then starts from the
            // predicted values.
            startProgressAnimationIEnumerator_ = startProgressAnimation<CardLevel>(xpStarProgress_, level_, nextExp_, oldExp, nextLevel_, oldLevel);
            oldExp = nextExp_;
            oldLevel = nextLevel_;
            StartCoroutine(startProgressAnimationIEnumerator_);
                CMM.current.playSoundEffect("Audio/useExpItem");
           
        }
        yield return new WaitForEndOfFrame();

    }

    /// <summary>
    /// 下一级经验
    /// </summary>
    /// <param name="exp"></param>
    /// <param name="level"></param>
    /// <param name="addExp"></param>
    public void setNextLevel(int exp, int level, int addExp)
    {
        //下一等级
        nextLevel_ = level;
        //下一个经验
        nextExp_ = 0;

        //total经验
        int totalExp = exp + addExp;
        //所有等级
        CardLevel[] entityLevels = CCEntityFactory.createBySource<CardLevel>();
        // Holds the highest table entry reached by the cumulative experience; it stays null when
        // no entry qualifies.
        CardLevel lastCardLevel = null;

        // maxLevel_ comes from the club's current level. Three cases follow: below that limit,
        // exactly at it, and above it, where experience just accumulates with no level change.
        ClubLevel clubLevel= CCEntityFactory.createBySource<ClubLevel>().FirstOrDefault(a => a.id == GM.current.playerClub.level);
        maxLevel_ = clubLevel.cardLevelLimit;

        if (level < maxLevel_)
        {
            var cardLevel = entityLevels.FirstOrDefault(a => a.id == level);
          
            // Enough experience to leave the current level. filterExp turns the in-level amount
            // into a cumulative one by adding this level's totalExp. Example: level 3 with
            // totalExp 100 and levelUpExp 50, exp 40 and addExp 30 give totalExp 70 and filterExp
            // 170. With level 4 at totalExp 150 and level 5 at 220, the scan lands on level 4 and
            // nextExp_ becomes 20.
            if (totalExp >= cardLevel.levelUpExp)
            {
                //过滤后的经验，需要重新找到对应的经验 当前的T和下个T 为了得到最大等级
                var filterExp = cardLevel.totalExp + totalExp;

                // The scan stops at the first entry whose totalExp exceeds filterExp, so it keeps
                // the last entry before that one in table order.
                for (int i = 0, j = entityLevels.Length; i < j; i++)
                {
                    var entityLevel = entityLevels[i];

                    if (entityLevel.totalExp > filterExp)
                    {
                        break;
                    }

                    lastCardLevel = entityLevel;
                }

                if (lastCardLevel != null)
                {

                    //如果大于卡牌球员，自动升级到卡牌球员
                    if (lastCardLevel.id > maxLevel_)
                    {
                       
                        // Past the limit: clamp to the limit level, with experience capped at that
                        // level's levelUpExp so the bar is at most full.
                        nextLevel_ = maxLevel_;
                        var maxLevel = entityLevels.FirstOrDefault(a => a.id == maxLevel_);
                        var maxLevelExp = filterExp - maxLevel.totalExp;

                        if (maxLevelExp > maxLevel.levelUpExp)
                        {
                            nextExp_ = maxLevel.levelUpExp;
                        }
                        else
                            {
                            nextExp_ = maxLevelExp;
                        }

                    }
                    else
                    {
                        // At or below the limit, whatever lies above the reached level's totalExp
                        // becomes the in-level experience.
                        if(lastCardLevel.id==maxLevel_)
                        {
                            nextLevel_= lastCardLevel.id;
                            nextExp_ = filterExp - lastCardLevel.totalExp;
                        }
                        else
                        {
                            nextLevel_ = lastCardLevel.id;
                            nextExp_ = filterExp - lastCardLevel.totalExp;
                        }

                    }
                }
                else
                {
                    //如果没有升级 清0
                    nextExp_ = 0;
                }

            }
            else
            {
                // Not enough to level up: experience simply adds up within the current level.
                nextExp_ = exp + addExp;
            }
        }else if (level == maxLevel_)
        {
          
            var cardLevel = entityLevels.FirstOrDefault(a => a.id == level);
            // At the limit, experience is capped at levelUpExp, which setLoadingBar then shows as
            // full.
            if (totalExp < cardLevel.levelUpExp)
            {
                nextExp_ = exp + addExp;
            }
            else
            {
                nextExp_ = cardLevel.levelUpExp;
            }
        }
        else
        {
            // Above the limit no table lookup is made; the sum is kept as it is.
            nextExp_ = exp + addExp;
        }
        
    }

    /// <summary>
    /// 开始进度条动画
    /// </summary>
    /// <param name="loadingBar"></param>
    /// <param name="lvText"></param>
    /// <param name="currentExp"></param>
    /// <param name="oldExp"></param>
    /// <param name="currentLevel"></param>
    /// <param name="oldLevel"></param>
    /// <returns></returns>
    private IEnumerator startProgressAnimation<T> (CCLoadingBar loadingBar, Text lvText, float currentExp, float oldExp, int currentLevel, int oldLevel) where T : UpgradeLevel, new()
    {
        // Replays the level-up effect by toggling it off and on, so a new level-up restarts it
        // even while it is showing.
        if(currentLevel > oldLevel)
        {
            cardLevelUpFx_.gameObject.SetActive(false);
            cardLevelUpFx_.gameObject.SetActive(true);
            CMM.current.playSoundEffectBackup1("Audio/cardLevelUp");
        }
        lvText.text = oldLevel.ToString();
        //所有等级
        T[] clubLevels = CCEntityFactory.createBySource<T>();

        // Each loop pass animates one level, from oldLevel up to currentLevel. Example: oldLevel 3
        // with oldExp 40, currentLevel 4 with currentExp 20, and level 3 needing 50. Pass one
        // fills level 3 from 40 to 50, pass two fills level 4 from 0 to 20, and the loop ends
        // because 4 is not above 4.
        int animationTime = 0;
        int newLevel;
        do
        {
            newLevel = oldLevel + (int)animationTime;
                   
            var currentEntiyLevel = clubLevels.FirstOrDefault(a => a.id == newLevel); 
            
            // A level whose bar was already full at the start is skipped, and the next level
            // starts from zero.
            if (currentLevel > newLevel && oldExp == currentEntiyLevel.levelUpExp)
            {
                animationTime += 1;
                oldExp = 0;
                continue;
            }
        
            // Ending exactly at levelUpExp on the final level marks the card full and shows the
            // full text instead of numbers.
            if ((currentLevel == newLevel && currentExp == currentEntiyLevel.levelUpExp) || currentEntiyLevel==null)
            {

                loadingBar.setText(l.localize("经验已满"));
                loadingBar.value = 1;
                lvText.text = currentEntiyLevel.id.ToString();
                isFull_ = true;
                break;
            }
            else
            {
                //升级的显示问题
                lvText.text = currentEntiyLevel.id.ToString();
                // Shows the starting fill before animating; the first level also waits 0.12
                // seconds.
                loadingBar.setValue(oldExp, currentEntiyLevel.levelUpExp);
                if (animationTime == 0)
                {
                    yield return new WaitForSeconds(0.12f);
                }


                var _currentExp = currentExp;
                var _oldExp = oldExp;
                //如果上一级不（加等于当前级） 显示每一级满
                if (newLevel < currentLevel)
                {
                    _currentExp = currentEntiyLevel.levelUpExp;
                    if (newLevel != oldLevel)
                    {
                        _oldExp = 0;
                    }
                        
                }
                else if (newLevel != oldLevel)
                {
                    _oldExp = 0;
                }
            
                setAnimationValueIEnumerator_ = loadingBar.setAnimationValue(_currentExp, _oldExp, currentEntiyLevel.levelUpExp);
                // Waits for each level's animation, so the levels play one after another.
                yield return StartCoroutine(setAnimationValueIEnumerator_);
                animationTime += 1;
            }
        } while (currentLevel > newLevel);

    }

    /// <summary>
    /// 停止携程。
    /// </summary>
    public void stopIEnumerator()
    {
        // Both animations are stopped before the bar is redrawn, so neither keeps writing to it
        // afterwards.
        if (setAnimationValueIEnumerator_ != null)
        {
            StopCoroutine(setAnimationValueIEnumerator_);
           
        }
        if (startProgressAnimationIEnumerator_ != null)
        {
            StopCoroutine(startProgressAnimationIEnumerator_);
            
        }
        
        resetLoadingBar();
    }

    /// <summary>
    /// 重置loadingbar
    /// </summary>
    public void resetLoadingBar()
    {
        // Redraws from card_'s stored level and experience, using maxLevel_ from the last
        // setNextLevel call.
        var cardLevel = CCEntityFactory.createBySource<CardLevel>().FirstOrDefault(a => a.id == card_.level);
        setLoadingBar(card_, cardLevel, maxLevel_);
    }

    /// <summary>
    /// 设置经验的进度条
    /// </summary>
    /// <param name="card"></param>
    /// <param name="cardLevel"></param>
    /// <param name="maxLevel"></param>
    public void setLoadingBar(Card card, CardLevel cardLevel, int maxLevel)
    {
      
        // Full only when the card is at maxLevel and its experience equals that level's
        // levelUpExp.
        if (card.level == maxLevel && card.exp == cardLevel.levelUpExp)
        {
            isFull_ = true;
            level_.text = maxLevel.ToString();
            xpStarProgress_.setText(l.localize("经验已满"));
            xpStarProgress_.value = 1;
            return;
           
        }
       
        isFull_ = false;
   
        level_.text = card.level.ToString();

        // Otherwise shows the numbers and the fill as a fraction: exp 20 against levelUpExp 50
        // shows 20/50 and a value of 0.4.
        string tmpExp = card.exp + "/" + cardLevel.levelUpExp;
        xpStarProgress_.setText(tmpExp);
        float a = (float)card.exp / (float)cardLevel.levelUpExp;
        xpStarProgress_.value = a;


    }

    /// <summary>
    /// 按钮点击。
    /// </summary>
    private void onButtonClick()
    {
        // A tap uses one item and submits; the call right after a long-press release is skipped
        // once.
        if (isNeedOnClick)
        {
            StartCoroutine(OnButtonClickSubmit());
        }
        else
            isNeedOnClick = true;
    }

    bool isClicked;
    private IEnumerator OnButtonClickSubmit()
    {
        // isClicked blocks a second tap while this coroutine is still waiting on the use or the
        // server.
        if (isClicked) yield break;

        isClicked = true;

        if (item_.number <= 0)
        {
            CMM.current.ui.showSingletonMessage(string.Format(l.localize("物品消耗完毕!")), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            isClicked = false;
            yield break;
        }
        // Runs the single use, which relies on OnPointerDown having set addExp and the starting
        // values for this press.
        yield return StartCoroutine(ButtonClick());
        // When the bar is full nothing is submitted here; counted uses stay in countNumber_ for a
        // later submit.
        if (isFull_)
        {
            isClicked = false;
            yield break;
        }
        if (item_ != null)
        {
        
            yield return StartCoroutine(submitValue());
           
            
        }

        isClicked = false;

    }



    /// <summary>
    /// Submits the pending batch after a hold or a one-key use; with nothing counted it does
    /// nothing.
    /// </summary>
    private void onClickUp()
    {


        if (countNumber_ != 0 && item_ != null)
        {
            
              StartCoroutine(submitValue());
        }
    }



    /// <summary>
    /// Keeps a single server request in flight; uses made meanwhile stay in countNumber_ and are
    /// sent by the follow-up call at the end.
    /// </summary>
    bool b_submitFlag_ = false;
    /// <summary>
    /// 提交经验（多个经验连加）
    /// </summary>
    /// <returns></returns>
    private IEnumerator submitValue()
    {
        if (b_submitFlag_) yield break;
        
        b_submitFlag_ = true;

        // Level and ability are read before the request, so a level change can be detected and the
        // old ability passed to the info board; the ability is sent multiplied by 7.
        int oldLevel = card_.level;
        int oldAbility = card_.newAbilityValue * 7;
        CardLevelUpgradeWrapper cardLevelUpgradeWrapper = new CardLevelUpgradeWrapper();
       
        cardLevelUpgradeWrapper.cardId = card_.id;
        cardLevelUpgradeWrapper.itemId = item_.id;
       
      
        // Sends the whole batch of used items in one request. countNumber_ is reduced by the amount
        // sent only after the sync succeeds.
        int sentNumber = countNumber_;
        cardLevelUpgradeWrapper.itemNum = sentNumber;
        cardLevelUpgradeWrapper.cardAbility = oldAbility;

        yield return StartCoroutine(cardLevelUpgradeWrapper.sync());
        // On a server error the flag is cleared and countNumber_ is left untouched, so the next
        // onClickUp sends the same uses again.
        if (cardLevelUpgradeWrapper.hasServerError)
        {
            b_submitFlag_ = false;
            yield break;
        }

        cardLevelUpgradeWrapper.syncToMemory();
        //扣除已提交数量
        countNumber_ -= sentNumber;
        // Refreshes the info board only when the card's level differs from the one read before the
        // request.
        if(oldLevel != card_.level)
        {
       
            ballerInfoBoard_.setOldAbility(oldAbility);
            ballerInfoBoard_.reload();
    
        }
        b_submitFlag_ = false;
        // Starts another request for uses counted while this one was pending. It is not awaited,
        // so the ability updates below run alongside it.
        if (countNumber_ != 0 && item_ != null)
        {
            StartCoroutine(submitValue());
        }

        // Then sends the card's new ability, followed by the lineup totals.
        yield return StartCoroutine(updateCardAbility(card_.id, card_.newAbilityValue));
        
        yield return StartCoroutine(updateLineupAbility());
       
    }

    /// <summary>
    /// Sends one card's ability as single-element arrays; on a server error local memory is not
    /// updated.
    /// </summary>
    IEnumerator updateCardAbility(int cardId,int cardAbility)
    {
        UpdateCardAbilityWrapper updateCardAbilityWrapper = new UpdateCardAbilityWrapper();
        if (updateCardAbilityWrapper.cardIds == null)
        {
            updateCardAbilityWrapper.cardIds = new int[1];
        }
        if (updateCardAbilityWrapper.cardAbilitys == null)
        {
            updateCardAbilityWrapper.cardAbilitys = new int[1];
        }
        updateCardAbilityWrapper.cardIds[0] = cardId;
        updateCardAbilityWrapper.cardAbilitys[0] = cardAbility;

        yield return StartCoroutine(updateCardAbilityWrapper.sync());
        if (updateCardAbilityWrapper.hasServerError)
        {
            yield break;
        }
        updateCardAbilityWrapper.syncToMemory();
    }
 
    /// <summary>
    /// Sends the lineup ability totals: argument 1 for the guest side and 0 for the home side.
    /// </summary>
    IEnumerator updateLineupAbility()
    {
        UpdateLineupAbilityWrapper updateLineupAbility = new UpdateLineupAbilityWrapper();
        updateLineupAbility.guestTatolAbility = GM.current.playerClub.getLineupCardsAbillity(1);
        updateLineupAbility.homeTatolAbility = GM.current.playerClub.getLineupCardsAbillity(0);

        yield return StartCoroutine(updateLineupAbility.sync());
        if (updateLineupAbility.hasServerError)
        {
            yield break;
        }
        updateLineupAbility.syncToMemory();

    }

     /// <summary>
     /// addExp is the experience one item grants; oldExp and oldLevel are the running start point
     /// that each use advances to its prediction.
     /// </summary>
     int addExp, oldExp, oldLevel;
    
    /// <summary>
    /// 重新加载信息。
    /// </summary>
    /// <param name="card">卡牌.</param>
    [IFix.Core.IDTag(1)]
    public void reload(Card card)
    {
        // Stores the card, which the other methods read, then ranks the club's consumables for
        // display.
        card_ = card;
        Item[] items = GM.current.playerClub.getSortedItems(BagItemType.ItemBagItem);
        items = items.Where(a => a.type == ClassType.ConsumeItem).ToArray();

        // Same position-to-group mapping as OnPointerDown.
        int footballerPosition = (int)card_.footballerPosition1;
        int resource = 0;
        if (footballerPosition < 2)
        {
            resource = 4;
        }
        else if (footballerPosition < 5)
        {
            resource = 3;
        }
        else if (footballerPosition < 10)
        {
            resource = 2;
        }
        else
        {
            resource = 1;
        }
        for (int i = 0; i < items.Length; i++)
        {
            //排序 按照 品质，类型，id 排序
            var expItem = items[i] as ConsumeItem;
            // Sort key: effectId2 0 ranks 5, values 1 to 4 rank as themselves, and an item
            // matching the card's group ranks 6, above all others. For group 3 the order is
            // effectId2 3, then 0, 4, 2, 1. Ties go by quality and then by id, both ascending.
            // Other effectId2 values keep whatever key they had.
            if (expItem.effectId2 == 0)
            {
                expItem.sortEnchantmentNumber = 5;
            } else if (expItem.effectId2 == 1)
            {
                expItem.sortEnchantmentNumber = 1;
            } else if (expItem.effectId2 == 2)
            {
                expItem.sortEnchantmentNumber = 2;
            }else if (expItem.effectId2 == 3)
            {
                expItem.sortEnchantmentNumber = 3;
            }else if (expItem.effectId2 == 4)
            {
                expItem.sortEnchantmentNumber = 4;
            }

            //需要判断等级符合的 进行排序
            if (expItem.effectId2 == resource)
            {
                expItem.sortEnchantmentNumber = 6;
            }
            //排序结束
            
            
        }

        // The list coroutine starts only while the panel is active, since Unity cannot start a
        // coroutine on an inactive object.
        if (gameObject.activeSelf)
            {
                
                StartCoroutine(reload(items.OrderByDescending(a=>a.sortEnchantmentNumber).ThenBy(a=>a.qualityId).ThenBy(a=>a.id).ToArray(), bagItemType_));
            }
     
    }

    /// <summary>
    /// 重新加载信息。
    /// </summary>
    /// <param name="items">物品.</param>
    /// <param name="bagItemType">物品类型.</param>
    [IFix.Core.IDTag(0)]
    protected IEnumerator reload(Item[] items, BagItemType bagItemType)
    {
    
        // Null input leaves the current list as it is.
        if (items == null)
        {
            yield break;
        }
        // Clears the old cells, then waits for the end of the frame before adding new ones.
        UIExtend.CCRemoveAllChildren(contentTrans_);

        yield return new WaitForEndOfFrame();
        if (items.Length < 0)
        {
            showIntroduce(null);
        }
         // Keeps only CardExp goods, packed at the front; j counts them and the rest of the array
         // stays unused.
         ConsumeItem[] tmpItems = new ConsumeItem[items.Length];
        int j = 0;
        for (var i = 0; i < items.Length; i++)
        {
            ConsumeItem tmpedItem = items[i] as ConsumeItem;
            if (tmpedItem.goodsType == UpgradeGoodsType.CardExp)
            {
                tmpItems[j] = tmpedItem;
                j++;
            }
        }
        for (var i = 0; i < j; i++)
        {
            // A selected item numbered -99 is replaced by the first experience item.
            if (item_.number == -99)
            {
                item_ = tmpItems[0];
            }
            
            // 转换提数据
            ConsumeItem item = tmpItems[i];
         
            // Each item gets a cell whose loadData receives this panel.
            ItemBagExpItem expItem = CMM.current.ui.show<ItemBagExpItem>();
            expItem.transform.SetParent(contentTrans_);
            expItem.loadData(item, this);

        }
   
        // Refreshes the detail area for the current selection.
        if (item_ != null)
        {
        
            showIntroduce(item_);
        }
    }

    /// <summary>
    /// onSelect 显示物品菜单
    /// </summary>
    /// <param name="item">物品</param>
    public void showIntroduce(Item item)
    {
      
        // Sets the selection. Null clears the detail area, hides the cell, removes onButtonClick
        // from the use button and greys the button.
        item_ = item;
        if (item == null)
        {
            itemNameText_.text = "";
            attributeText_.text = "";
            menoText_.text = "";
            countText_.text = "";

            qualityAvatar_.sprite = null;
            itemAvatar_.sprite = null;
            debirsAvatar_.sprite = null;
            soulStoneAvatar_.sprite = null;

            count_.text = "";
            cell_.SetActive(false);
                   btnUse_.onClick.RemoveListener(onButtonClick);
            btnUse_.gameObject.GetComponent<Image>().color = Color.gray;
         
            return;
        }

        itemNameText_.text = item.name;

        // Armor shows its attribute text with the memo below it; every other type puts the memo in
        // the attribute line.
        switch (item.type)
        {
            case ClassType.Armor:
                {
                    Armor armor = CCEntityFactory.create(item.type, item.id) as Armor;
                    attributeText_.text = armor.getFriendlyAttributeText();
                    menoText_.text = item.memo;
                    break;
                }
            default:
                attributeText_.text = item.memo;
                menoText_.text = "";
                break;
        }

        qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
        itemAvatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);

        debirsAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, item.qualityId);

        count_.text = "X" + item.number;

        // -99 blanks the owned-count line, while the X count above still shows the number.
        if (item.number == -99)
        {
            countText_.text = "";
        }
        else
        {
            countText_.text = "拥有" + item.number + "件物品";
        }


        var type = item.type;

        // The debris frame shows for these four types, and the soul-stone overlay only for
        // CardSoulStone.
        if ((type == ClassType.ArmorDebris) 
            ||(type==ClassType.CardSoulStone)
            ||(type==ClassType.ConsumeItemDebris)
            || (type == ClassType.DesignScrollDebris))
        {
            debirsAvatar_.gameObject.SetActive(true);

            if (type == ClassType.CardSoulStone)
            {
                soulStoneAvatar_.gameObject.SetActive(true);
            }
            else
            {
                soulStoneAvatar_.gameObject.SetActive(false);
            }
            
        }
        else
        {
            debirsAvatar_.gameObject.SetActive(false);
            soulStoneAvatar_.gameObject.SetActive(false);
        }
    }
  

    /// <summary>
    /// 关闭
    /// </summary>
    private void closeClick()
    {
        
        // Hides the panel and reloads the BallerInfoBoard found among its parents.
        gameObject.SetActive(false);
        UIExtend.CCFindInParents<BallerInfoBoard>(transform).reload();
    }

    /// <summary>
    /// Starts the one-key repeat that Update reads.
    /// </summary>
    public void OnOneKeyUpDown()
    {
        isOneKey = true;
    }

    /// <summary>
    /// Stops the one-key repeat.
    /// </summary>
    public void OnKeyClickUp(PointerEventData eventData)
    {
        isOneKey = false;
    }

    /// <summary>
    /// 一键使用,如果超过经验条上限使用需要提示
    /// </summary>
    private void onUseClick()
    {
        // Reuses OnPointerDown to get addExp and the card's stored experience and level. It then
        // clears isPointDown so Update does not treat this as a hold, and sets the repeat limit to
        // 0.2 seconds.
        OnPointerDown();
        isPointDown = false;
        pressTimeLimit = 0.2f;

        if (item_ != null && item_.number > 0)
        {
           
            var maxClubLevel = CCEntityFactory.createBySource<ClubLevel>().FirstOrDefault(a => a.id == GM.current.playerClub.level).cardLevelLimit;
            var currentCardLevel = CCEntityFactory.createBySource<CardLevel>().FirstOrDefault(a => a.id == oldLevel);
            // Items needed to finish the current level, rounded up: levelUpExp 50, oldExp 20 and
            // addExp 8 give 30/8 = 3.75, so 4.
            int useNumber = (int)Math.Ceiling((currentCardLevel.levelUpExp - (oldExp) * 1.0f) / addExp);

            // Zero means the bar is already at levelUpExp. At the club's limit only the message
            // shows and nothing is used; below it, one item is used.
            if (useNumber == 0)
            {
                //满级处理
                if (oldLevel == maxClubLevel)
                {
                    CMM.current.ui.showSingletonMessage(string.Format(l.localize("经验已满!")), 1.5f);
                }
                else
                {
                    useNumber = 1;
                }
            }

            // Never uses more items than are owned.
            if (useNumber >= item_.number)
            {
                useNumber = (int)item_.number;
            }
            // Applied locally and counted, then submitted at once and the list rebuilt; no bar
            // animation plays on this path.
            item_.number -= useNumber;
            countNumber_ += useNumber;

            onClickUp();
            reload(card_);
            return;
        }

        // Reached when no item is selected or none are left.
        CMM.current.ui.showSingletonMessage(string.Format(l.localize("物品消耗完毕!")), 1.5f);
        CMM.current.playSoundEffect("Audio/waringEffect");
    }
    #endregion
}
