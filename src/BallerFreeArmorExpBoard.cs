/*
 * Lets the player spend consumable items or spare free armors as experience on one free armor.
 * Each unit is applied locally first: InitData records the experience one unit gives and the
 * armor's current level and experience, ButtonClick advances that preview through setNextLevel,
 * and submitValue later sends the accumulated count to the server. A single click applies one unit
 * and submits it at once. Holding applies a unit on each Update tick and submits on release.
 * One-key use computes the units needed for the next level and submits them together. The fields
 * selectItem_, countNumber_, oldExp/oldLevel and b_submitFlag_ carry state between these paths.
 */
#region Using Directives
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
#endregion // Using Directives

public class BallerFreeArmorExpBoard : MonoBehaviour
{
  #region Member Variables
  /// <summary>
  /// Parent of the material icons; reload removes all of its children before it creates new ones.
  /// </summary>
  [SerializeField]
  protected RectTransform contentTrans_;
  [SerializeField]
  protected Text attributeText_;
  [SerializeField]
  protected Text countText_;
  [SerializeField]
  protected Button btnUse_;
  [SerializeField]
  protected Button btnContinuousUse_;

  [SerializeField]
  protected Button backBtn_;
  [HideInInspector]
  public FreeArmorInfoBoard backBoard;
  [HideInInspector]
  public OpenFreeArmorInfoPos pos_;

  private FreeArmor freeArmor_;
  private BallerInfoBoard ballerInfoBoard_;
  private Card card_;
  /// <summary>
  /// The chosen material. When it is null or its number is -99, the list reload selects the first
  /// listed item; showIntroduce also overwrites it.
  /// </summary>
  public Item selectItem_;
  FreeArmorLevel[] freeArmorLevels_;
  /// <summary>
  /// The id of the table's last entry; every level comparison in this class treats it as the level
  /// cap. It stays 0 if the table is null.
  /// </summary>
  int maxLevel_;
  /// <summary>
  /// Units consumed locally since the last successful submit. It is sent as itemNum and reset to 0
  /// only after the request succeeds.
  /// </summary>
  private int countNumber_;
  private int addExp;
  /// <summary>
  /// oldExp and oldLevel hold the preview baseline. Each local unit advances them from nextExp_ and
  /// nextLevel_.
  /// </summary>
  private int oldExp;
  private int oldLevel;
  private int nextLevel_;
  private int nextExp_;
  #endregion // Member Variables
  #region Mono Functions
  void Start()
  {
    isNeedOnClick = true;
    btnUse_.onClick.AddListener(onButtonClick);

    btnContinuousUse_.onClick.AddListener(onUseClick);

    backBtn_.onClick.AddListener(backClick);
    freeArmorLevels_ = CCEntityFactory.createBySource<FreeArmorLevel>();
    if (freeArmorLevels_ != null)
    {
      maxLevel_ = freeArmorLevels_[freeArmorLevels_.Length - 1].id;
    }
  }

  private void backClick()
  {
    selectItem_ = null;
    // Slides the board 10 units left over 0.15s, then closes it. backBoard.back runs immediately,
    // without waiting for the animation.
    transform.runActions(
            new CCMoveByAP(new Vector3(-10, 0), 0.15f),
            new CCCallFunc(() =>
            {
              transform.CCClose(true);
            })
        );
    if (backBoard != null)
    {
      backBoard.back();
    }
  }
  bool isOneKey;
  private bool isPointDown = false;
  bool isRealPointUP = false;
  /// <summary>
  /// Hold timing: the first repeat fires after 1s, later repeats every 0.1s. The one-key path
  /// reuses pressTime and pressTimeLimit.
  /// </summary>
  float pressTime = 0.0f;
  float pressTimeLimit = 1.0f;
  public void OnPointerDown()
  {
    isPointDown = true;
    isRealPointUP = false;
    pressTimeLimit = 1.0f;
    pressTime = 0.0f;
    InitData();
  }

  private void InitData()
  {
    // With no item, or none left, the previous addExp and baseline remain in place.
    if (selectItem_ != null && selectItem_.number > 0)
    {
      if (selectItem_.type == ClassType.FreeArmor)
      {
        FreeArmor selectFreeArmor = (FreeArmor)selectItem_;

        if (selectFreeArmor.extra.level <= maxLevel_)
        {
          var lev = freeArmorLevels_.FirstOrDefault(a => a.id == selectFreeArmor.extra.level);
          if (lev != null)
          {
            // A free armor given as material passes on all of its experience. Example: addExp 50,
            // its level's totalExp 300 and its exp 20 give 370 per unit.
            addExp = selectFreeArmor.addExp + lev.totalExp + selectFreeArmor.extra.exp;
          }
        }
      }
      else
      {
        // For a consumable, effectId1 of its ConsumeItem entry is the experience per unit.
        addExp = CCEntityFactory.create<ConsumeItem>(selectItem_.id).effectId1;
      }
      oldExp = freeArmor_.extra.exp;
      oldLevel = freeArmor_.extra.level;
    }
  }

  public void OnPointerUp(PointerEventData eventData)
  {
    isPointDown = false;
    // Only runs when at least one repeat fired during the hold. It submits the pending units and
    // clears isNeedOnClick, so the next onButtonClick call only re-arms that flag instead of
    // applying another unit.
    if (isRealPointUP)
    {
      onClickUp();
      isNeedOnClick = false;
    }
  }


  void Update()
  {
    if (isPointDown == true)
    {
      pressTime += Time.deltaTime;
      // Frame-granular timing. Example: a 1.35s hold fires at about 1.0s, 1.1s, 1.2s and 1.3s,
      // which is four units.
      if (pressTime > pressTimeLimit)
      {
        pressTimeLimit = 0.1f;
        pressTime = 0;
        onClickDown();
        isRealPointUP = true;
      }

    }

    // Once 0.2 seconds have passed, onUseClick runs once and isOneKey is cleared.
    if (isOneKey == true)
    {
      pressTime += Time.deltaTime;
      if (pressTime > pressTimeLimit)
      {
        isOneKey = false;
        onUseClick();
      }
    }

  }

  private void onClickDown()
  {
    StartCoroutine(ButtonClick());
  }

  /// <summary>
  /// 按钮提交限制
  /// </summary>
  protected IEnumerator ButtonClick()
  {
    // A missing item and an empty stack both show the used-up message; only the empty stack also
    // plays the warning sound.
    if (selectItem_ == null)
    {
      CMM.current.ui.showSingletonMessage(string.Format(l.localize("物品消耗完毕!"), System.Array.Empty<object>()), 1.5f);
      yield break;
    }

    if (selectItem_.number <= 0)
    {
      CMM.current.ui.showSingletonMessage(string.Format(l.localize("物品消耗完毕!"), System.Array.Empty<object>()), 1.5f);
      CMM.current.playSoundEffect("Audio/waringEffect");
      yield break;
    }

    if (selectItem_.number > 0)
    {
      // Uses an equality check, so it stops only when the preview is exactly at the cap.
      if (oldLevel == maxLevel_)
      {
        CMM.current.ui.showSingletonMessage(string.Format(l.localize("已满级!"), System.Array.Empty<object>()), 1.5f);
        CMM.current.playSoundEffect("Audio/waringEffect");
        yield break;
      }
      // Computes the next preview from the current baseline, consumes one unit, and rebuilds the
      // list and text. The result then becomes the new baseline, so the next press continues from
      // it. Nothing is sent to the server here.
      setNextLevel(oldExp, oldLevel, addExp);
      selectItem_.number--;
      countNumber_ = countNumber_ + 1;
      reload(freeArmor_,card_);
      showIntroduce(selectItem_);
      oldExp = nextExp_;
      oldLevel = nextLevel_;
      backBoard.LevelShow(oldLevel, oldExp);
      CMM.current.playSoundEffect("Audio/useExpItem");
    }
    yield return new WaitForEndOfFrame();
  }

  /// <summary>
  /// Treats each entry's totalExp as the cumulative experience at the start of that level. Example
  /// table: id1 total 0, levelUp 100; id2 total 100, levelUp 200; id3 total 300. Level 1 with exp
  /// 80 plus 50 gives 130, which is at least 100. The scan keeps the last entry whose totalExp is
  /// at most 0 + 130, which is id2, so the result is level 2 with exp 30.
  /// </summary>
  public void setNextLevel(int exp, int level,int addExp)
  {
    nextLevel_ = level;
    nextExp_ = 0;
    int totalExp = exp + addExp;
    FreeArmorLevel targetNextLeveel = null;
    if (level < maxLevel_)
    {
      FreeArmorLevel currentLevel = freeArmorLevels_.FirstOrDefault(a => a.id == level);
      if (totalExp >= currentLevel.levelUpExp)
      {
        int addExp_ = currentLevel.totalExp + totalExp;
        for (int i = 0; i < freeArmorLevels_.Length; ++i)
        {
          FreeArmorLevel lv = freeArmorLevels_[i];
          // Scans in array order and stops at the first entry beyond the absolute experience.
          if (lv.totalExp > addExp_)
          {
            break;
          }
          targetNextLeveel = lv;
        }
        if (targetNextLeveel != null)
        {
          if (targetNextLeveel.id == maxLevel_)
          {
            nextLevel_ = maxLevel_;
            FreeArmorLevel maxLevel = freeArmorLevels_.FirstOrDefault(a => a.id == maxLevel_);
            int maxAddExp = addExp_ - maxLevel.totalExp;
            // At the cap, leftover experience is clamped to the cap level's levelUpExp.
            if (maxAddExp > maxLevel.levelUpExp)
            {
              nextExp_ = maxLevel.levelUpExp;
            }
            else
            {
              nextExp_ = maxAddExp;
            }
          }
          else
          {
            nextLevel_ = targetNextLeveel.id;
            nextExp_ = addExp_ - targetNextLeveel.totalExp;
          }
        }
      }
      else
      {
        nextExp_ = exp + addExp;
      }
    }
    else
    {
      FreeArmorLevel currentLevel = freeArmorLevels_.FirstOrDefault(a => a.id == level);
      // At or above the cap the level never changes; experience grows only up to levelUpExp.
      if (totalExp < currentLevel.levelUpExp)
      {
        nextExp_ = exp + addExp;
      }
      else
      {
        nextExp_ = currentLevel.levelUpExp;
      }

    }
  }

  /// <summary>
  /// Stops a second click from starting OnButtonClickSubmit while one is still running.
  /// </summary>
  bool isClicked = false;
  private void onButtonClick()
  {
    if (isNeedOnClick)
    {
      StartCoroutine(OnButtonClickSubmit());
    }
    else
    {
      isNeedOnClick = true;
    }
  }

  IEnumerator OnButtonClickSubmit()
  {
    if (isClicked)
    {
      yield break;
    }
    isClicked = true;
    yield return StartCoroutine(ButtonClick());
    // Submits only when ButtonClick actually consumed a unit.
    if (countNumber_ != 0 && selectItem_ != null)
    {
      yield return StartCoroutine(submitValue());
    }
    isClicked = false;
  }

  bool isNeedOnClick = true;

  private void onClickUp()
  {
    if (countNumber_ != 0 && selectItem_ != null)
    {
      StartCoroutine(submitValue());
    }
  }

  /// <summary>
  /// Blocks overlapping submissions and makes onUseClick return while a request runs. On a server
  /// error it is cleared but countNumber_ is kept, so the pending units go with the next submit.
  /// </summary>
  bool b_submitFlag_;
  IEnumerator submitValue()
  {
    if (b_submitFlag_)
    {
      yield break;
    }
    b_submitFlag_ = true;
    // The armor-as-material requests send only the two ids; the item requests send countNumber_ as
    // the quantity.
    if (pos_ == OpenFreeArmorInfoPos.FreeArmor)
    {
      if (selectItem_.type == ClassType.FreeArmor)
      {
        FreeArmorLevelupByFreeArmorWrapper levelUpByFreeArmor = new FreeArmorLevelupByFreeArmorWrapper();
        levelUpByFreeArmor.targetFreeArmorId = freeArmor_.id;
        levelUpByFreeArmor.materialFreeArmorId = selectItem_.id;
        yield return StartCoroutine(levelUpByFreeArmor.sync());
        if (levelUpByFreeArmor.hasServerError)
        {
          b_submitFlag_ = false;
          yield break;
        }
        levelUpByFreeArmor.syncToMemory();

        ballerInfoBoard_.ballerFreeArmorsBoard_.RefreshCurrentType();
        levelUpByFreeArmor = null;
      }

      else
      {
        FreeArmorLevelupWrapper levelUp = new FreeArmorLevelupWrapper();
        levelUp.freeArmorId = freeArmor_.id;
        levelUp.itemId = selectItem_.id;
        levelUp.itemType = selectItem_.type;
        levelUp.itemNum = countNumber_;
        yield return StartCoroutine(levelUp.sync());
        if (levelUp.hasServerError)
        {
          b_submitFlag_ = false;
          yield break;
        }
        levelUp.syncToMemory();
        levelUp = null;
      }
    }
    else
    {
      // Records the level and ability before the request; the ability value is later passed to
      // setOldAbility.
      int oldLevel = freeArmor_.extra.level;
      int oldAbilityValue = card_.newAbilityValue * 7;

      if (selectItem_.type == ClassType.FreeArmor)
      {
        CardFreeArmorLevelupByFreeArmorWrapper cardFreeArmorLevelupByFreeArmor = new CardFreeArmorLevelupByFreeArmorWrapper();
        cardFreeArmorLevelupByFreeArmor.cardId = card_.id;
        cardFreeArmorLevelupByFreeArmor.armorIndex = freeArmor_.armorType;
        cardFreeArmorLevelupByFreeArmor.materialFreeArmorId = selectItem_.id;
        yield return StartCoroutine(cardFreeArmorLevelupByFreeArmor.sync());

        if (cardFreeArmorLevelupByFreeArmor.hasServerError)
        {
          b_submitFlag_ = false;
          yield break;
        }
        cardFreeArmorLevelupByFreeArmor.syncToMemory();
        ballerInfoBoard_.ballerFreeArmorsBoard_.RefreshCurrentType();
        cardFreeArmorLevelupByFreeArmor = null;
      }
      else
      {
        CardFreeArmorLevelupWrapper arg = new CardFreeArmorLevelupWrapper();
        arg.cardId = card_.id;
        arg.armorIndex = freeArmor_.armorType;
        arg.itemId = selectItem_.id;
        arg.itemType = selectItem_.type;
        arg.itemNum = countNumber_;
        yield return StartCoroutine(arg.sync());
        if (arg.hasServerError)
        {
          b_submitFlag_ = false;
          yield break;
        }
        arg.syncToMemory();
        arg = null;
      }

      // Reads the armor back from the card after syncToMemory, so the level comparison below uses
      // the updated level.
      FreeArmor ballerCardFreeArmor = card_.getFreeArmorItem(freeArmor_.armorType);
      this.freeArmor_ = ballerCardFreeArmor;

      // Runs only on a level change: updates the card's ability, then the lineup totals, then the
      // display.
      if (oldLevel != freeArmor_.extra.level)
      {
        ballerInfoBoard_.setOldAbility(oldAbilityValue);
        card_.abilityValue = card_.newAbilityValue;
        yield return StartCoroutine(updateCardAbility(card_.id, card_.abilityValue));
        yield return StartCoroutine(updateLineupAbility());
        ballerInfoBoard_.RefreshAbilityShow();
      }
    }
    countNumber_ = 0;
    backBoard.LevelUpRefresh();
    b_submitFlag_ = false;
  }

  IEnumerator updateCardAbility(int cardId, int cardAbility)
  {
    // Creates one-slot arrays when the wrapper leaves them null, then sends this single card's
    // ability.
    var req = new UpdateCardAbilityWrapper();
    if (req.cardIds == null)
      req.cardIds = new int[1];
    if (req.cardAbilitys == null)
      req.cardAbilitys = new int[1];
    req.cardIds[0] = cardId;
    req.cardAbilitys[0] = cardAbility;
    yield return StartCoroutine(req.sync());
    if (req.hasServerError)
      yield break;
    req.syncToMemory();
  }


  IEnumerator updateLineupAbility()
  {
    var wrapper = new UpdateLineupAbilityWrapper();
    // Sends the lineup totals returned for arguments 1 and 0 as the guest and home values.
    wrapper.guestTatolAbility = GM.current.playerClub.getLineupCardsAbillity(1);
    wrapper.homeTatolAbility = GM.current.playerClub.getLineupCardsAbillity(0);
    yield return StartCoroutine(wrapper.sync());
    if (wrapper.hasServerError)
      yield break;
    wrapper.syncToMemory();
  }

  /// <summary>
  /// Must be set before a submit, because submitValue calls RefreshCurrentType through this board.
  /// </summary>
  public void SetParent(BallerInfoBoard ballerInfoBoard)
  {
    ballerInfoBoard_ = ballerInfoBoard;
  }

  /// <summary>
  /// Lists consumables whose goodsType is 101 first, then the player's other free armors that still
  /// have stock. The target armor itself is excluded. Each group is ordered by qualityId, then id.
  /// The icon rebuild starts only while the object is active.
  /// </summary>
  [IFix.Core.IDTag(1)]
  public void reload(FreeArmor freeArmor, Card card)
	{
    freeArmor_ = freeArmor;
    card_ = card;

    Item[] items = GM.current.playerClub.getSortedItems(BagItemType.ItemBagItem)
                    .Where(a => a.type == ClassType.ConsumeItem)
                    .OrderBy(a => a.qualityId)
                    .ThenBy(a => a.id).ToArray();
    List<Item> itemList = new List<Item>();

    for (int i = 0, j = items.Length; i < j; i++)
    {
      ConsumeItem item = items[i] as ConsumeItem;
      if (item.goodsType == 101)
      {
        itemList.Add(item);
      }
    }
    if (GM.current.playerClub.freeArmors != null)
    {
      var freeArmors = GM.current.playerClub.freeArmors.Where(a => a.id != freeArmor_.id  &&a.number > 0)
                                   .OrderBy(a => a.qualityId)
                                   .ThenBy(a => a.id).ToArray();
      for (int i = 0, j = freeArmors.Length; i < j; i++)
      {
        itemList.Add(freeArmors[i]);
      }
    }

    Item[] itemsNew = itemList.ToArray();
    if (gameObject.activeSelf)
    {
      StartCoroutine(reload(itemsNew));
    }
  }

  /// <summary>
  /// Contains no yield before its end, so StartCoroutine runs it to completion at once. The callers
  /// rely on this when they call showIntroduce right after it.
  /// </summary>
  [IFix.Core.IDTag(0)]
  protected IEnumerator reload(Item[] items)
  {
    if (items == null)
    {
      yield break;
    }

    contentTrans_.CCRemoveAllChildren();
    for (int i = 0, j = items.Length; i < j; i++)
    {
      // Checked on every item but only acts on the first, so an existing selection is kept.
      if (selectItem_ == null || selectItem_.number == -99)
      {
        if (i == 0)
        {
          selectItem_ = items[0];
        }
      }
      Item item = items[i];
      var icon = CMM.current.ui.show<FreeArmorExpItem>();
      icon.transform.SetParent(contentTrans_.transform);
      icon.loadData(item, this);
    }
    showIntroduce(selectItem_);
    yield break;
  }

  /// <summary>
  /// A null item clears both texts, removes onButtonClick from the use button and greys it out.
  /// </summary>
  public void showIntroduce(Item item)
  {
    selectItem_ = item;

    if (item == null)
    {
      attributeText_.text = "";
      countText_.text = "";
      btnUse_.onClick.RemoveListener(onButtonClick);
      btnUse_.gameObject.GetComponent<Image>().color = Color.gray;
      return;
    }

    if (item.type == ClassType.FreeArmor)
    {
      FreeArmor freeArmor = (FreeArmor)item;
      FreeArmorLevel[] freeArmorLevels = CCEntityFactory.createBySource<FreeArmorLevel>();
      int maxLevel_ = freeArmorLevels[freeArmorLevels.Length - 1].id;
      // Material armors at or above the cap leave the attribute text as it was; this local
      // maxLevel_ hides the field.
      if (freeArmor.extra.level < maxLevel_)
      {
        var lev = freeArmorLevels.FirstOrDefault(a => a.id == freeArmor.extra.level);
        if (lev != null)
        {
          attributeText_.text = string.Format("训练后可获得{0}点经验", freeArmor.addExp + lev.totalExp + freeArmor.extra.exp);
        }
        else
        {
          attributeText_.text = "";
        }
      }
    }
    else
    {
      attributeText_.text = item.memo;
    }

    // A number of -99 hides the owned count.
    if (item.number == -99)
    {
      countText_.text = "";
    }
    else
    {
      countText_.text = "拥有" + item.number.ToString() + "件物品";
    }

  }

  /// <summary>
  /// Arms the one-key path: onUseClick fires once pressTime passes 0.2s, unless OnKeyClickUp clears
  /// isOneKey first.
  /// </summary>
  public void OnOneKeyUpDown()
  {
    isOneKey = true;
    pressTimeLimit = 0.2f;
    pressTime = 0f;
    InitData();
  }

  public void OnKeyClickUp(PointerEventData eventData)
  {
    isOneKey = false;

  }

  /// <summary>
  /// Consumes the units needed to reach the next level in one go. Example: levelUpExp 200, oldExp
  /// 30 and addExp 50 give ceil(170/50) = 4 units. A result of 0 becomes 1, and the count is capped
  /// at the stock, so a stock of 3 gives 3. The units are deducted, submitted through onClickUp,
  /// and the list is rebuilt.
  /// </summary>
  private void onUseClick()
  {
    if (b_submitFlag_)
    {
      return;
    }

    if (selectItem_ != null && selectItem_.number > 0)
    {
      if (oldLevel == maxLevel_)
      {
        CMM.current.ui.showSingletonMessage(string.Format(l.localize("经验已满!"), System.Array.Empty<object>()), 1.5f);
        return;
      }
      FreeArmorLevel lev = freeArmorLevels_.FirstOrDefault(a => a.id == oldLevel);
      countNumber_ = (int)(System.Math.Ceiling((lev.levelUpExp - oldExp) * 1f / addExp));
      if (countNumber_ == 0)
      {
        countNumber_ = 1;
      }
      if (countNumber_ >= selectItem_.number)
      {
        countNumber_ = selectItem_.number;
      }
      selectItem_.number -= countNumber_;
      onClickUp();
      reload(freeArmor_, card_);
    }
    else
    {
      CMM.current.ui.showSingletonMessage(string.Format(l.localize("物品消耗完毕!"), System.Array.Empty<object>()), 1.5f);
      CMM.current.playSoundEffect("Audio/waringEffect");
    }
  }
  #endregion

}
