/*
 * Shows one bag item that can be spent on enchanting and lets the player pick units of it one at a
 * time, by tapping or holding. loadData resets the selection and sets the sprites, the count text
 * and the points one unit is worth. Each accepted pick raises tmpCount, reports the points and the
 * remaining count to the parent EnchantBoard, and reveals the sub button. The public tmpCount,
 * currentNumber, count_, item_ and countEnchantNumber are shared with EnchantBagItemSubButton,
 * which undoes picks the same way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class EnchantBagItem : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [SerializeField]
    protected Image qualityAvatar_;
    [SerializeField]
    protected Image itemAvatar_;
    [SerializeField]
    protected Image debirsAvatar_;
    [SerializeField]
    protected Image soulStoneAvatar_;

    [SerializeField]
    public Text count_;
    [SerializeField]
    protected Button tipButton_;
    [SerializeField]
    protected Button subButton_;

    public Item item_;
    public int countEnchantNumber;

    /// <summary>
    /// These fields handle hold-to-repeat. After 0.5 seconds of holding, a pick fires whenever more
    /// than 0.1 seconds have passed since the last one.
    /// </summary>
    private float interval = 0.1f;
    private bool isPointDown = false;
    private float lastInvokeTime;
    private float pressTime = 0f;
    private bool isClicked = false;
    /// <summary>
    /// This is zero on pointer down and is set to tmpCount after each repeated pick, so
    /// onButtonClick ignores the click that ends a hold.
    /// </summary>
    private int currentTmpCount = 0;

    /// <summary>
    /// currentNumber is the stack size and tmpCount the units picked so far. onTipButtonClick keeps
    /// tmpCount from passing currentNumber.
    /// </summary>
    public int currentNumber;
    public int tmpCount;

    void Start()
    {
        tipButton_.onClick.AddListener(onButtonClick);
    }

    void Update()
    {
        if (isPointDown)
        {
            pressTime += Time.deltaTime;

            // The first repeat fires as soon as pressTime passes 0.5 seconds, because the gap
            // since pointer down is already over 0.1 seconds by then.
            if (Time.time - lastInvokeTime > interval && pressTime > 0.5f)
            {
                tipButtonClick();
                lastInvokeTime = Time.time;
                currentTmpCount = tmpCount;
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isPointDown = true;
        lastInvokeTime = Time.time;
        pressTime = 0f;
        currentTmpCount = 0;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isPointDown = false;
    }

    private void onButtonClick()
    {
        // A tap is ignored when the whole stack is picked and isClicked is set, or when hold
        // repeats already ran during this press, leaving currentTmpCount nonzero.
        if (isClicked && tmpCount == currentNumber)
        {
            return;
        }
        else if (currentTmpCount == 0)
        {
            // isClicked stays true only once the whole stack is selected, which blocks further
            // taps until a unit is removed or the board reloads this item.
            isClicked = true;
            tipButtonClick();
            // onTipButtonClick has no yield before its updates, so tmpCount already includes this
            // pick here.
            if (tmpCount == currentNumber)
            {
                return;
            }
            else
            {
                isClicked = false;
                currentTmpCount = 0;
            }
        }
    }

    public void loadData(Item item)
    {
        // The selection is reset to zero, and the count text shows only the stack size until the
        // first pick switches it to the "picked / total" form.
        tmpCount = 0;
        item_ = item;
        currentNumber = item.number;
        qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
        itemAvatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
        debirsAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, item.qualityId);
        count_.text = currentNumber.ToString();

        // The quality-tinted debris overlay shows for the three debris types and for soul stones.
        // The soul stone overlay is switched on only for soul stones.
        if (item.type == ClassType.ArmorDebris || item.type == ClassType.CardSoulStone || item.type == ClassType.ConsumeItemDebris || item.type == ClassType.DesignScrollDebris)
        {
            debirsAvatar_.gameObject.SetActive(true);
            if (item.type == ClassType.CardSoulStone)
            {
                soulStoneAvatar_.gameObject.SetActive(true);
            }
        }
        else
        {
            debirsAvatar_.gameObject.SetActive(false);
            soulStoneAvatar_.gameObject.SetActive(false);
        }

        // Enchantment points one unit adds; item types not listed add none.
        countEnchantNumber = 0;
        // ConsumeItem counts only when its goodsType is AmorEnchantment, and then effectId1 gives
        // the points.
        if(item.type == ClassType.Armor)
        {
            countEnchantNumber = ((Armor)item).enchantmentNumber;
        }
        else if(item.type == ClassType.ArmorDebris)
        {
            countEnchantNumber = ((ArmorDebris)item).enchantmentNumber;
        }
        else if(item.type == ClassType.DesignScroll)
        {
            countEnchantNumber = ((DesignScroll)item).enchantmentNumber;
        }
        else if(item.type == ClassType.DesignScrollDebris)
        {
            countEnchantNumber = ((DesignScrollDebris)item).enchantmentNumber;
        }
        else if(item.type == ClassType.ConsumeItem && ((ConsumeItem)item).goodsType == ItemUseType.AmorEnchantment)
        {
            countEnchantNumber = ((ConsumeItem)item).effectId1;
        }

        subButton_.gameObject.SetActive(false);
    }

    void tipButtonClick()
    {
        StartCoroutine(onTipButtonClick());
    }

    IEnumerator onTipButtonClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The click sound plays even when a full stack refuses another pick.
        if (tmpCount == currentNumber)
        {
            yield break;
        }
        else
        {
            EnchantBoard enchantBoard = transform.CCFindInParents<EnchantBoard>();

            // When the board reports it can take no more, the localized message shows for 1.5
            // seconds and nothing else changes.
            if(!enchantBoard.isCanClick())
            {
                CMM.current.ui.showSingletonMessage(l.localize("这件物品已经不能附魔了"), 1.5f);
                yield break;
            }
            // For example, a stack of 3 picked twice shows "2 / 3", sends countEnchantNumber to
            // getNumber on each pick, and passes 1 as the remaining count the second time.
            tmpCount += 1;
            count_.text = string.Format("{0} / {1}", tmpCount, currentNumber);
            enchantBoard.getNumber(countEnchantNumber);
            enchantBoard.setCurrentSubmitItem(item_, currentNumber - tmpCount);
            subButton_.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Zeroes the pick and re-reads the stack size from the item. The count text, the sub button
    /// and isClicked stay as they are.
    /// </summary>
    public void resetCountNumber()
    {
        tmpCount = 0;
        currentNumber = item_.number;
    }
}
