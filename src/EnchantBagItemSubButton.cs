/*
 * Removes picked units from the parent EnchantBagItem one at a time, by tapping or holding, the
 * reverse of that item's picking. It works directly on the item's public tmpCount, currentNumber
 * and count_, returns the points to EnchantBoard, and hides itself once nothing is picked. Start
 * looks the item up once among the parents, and every handler relies on it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EnchantBagItemSubButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [SerializeField]
    protected Button button_;

    private float interval = 0.1f;
    private bool isPointDown = false;
    private float lastInvokeTime;
    private float pressTime = 0f;
    private bool isClicked = false;
    private int currentTmpCount = 0;
    private EnchantBagItem enchantBagItem_;

    void Start()
    {
        enchantBagItem_ = transform.CCFindInParents<EnchantBagItem>();
        button_.onClick.AddListener(onButtonClick);
    }

    void Update()
    {
        if (isPointDown)
        {
            pressTime += Time.deltaTime;

            if (Time.time - lastInvokeTime > interval && pressTime > 0.5f)
            {
                subButtonClick();
                lastInvokeTime = Time.time;
                // Zeroing after a repeat makes onButtonClick ignore the click that ends the hold.
                currentTmpCount = 0;
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isPointDown = true;
        lastInvokeTime = Time.time;
        pressTime = 0f;
        // The picked count is copied so that a tap removes a unit only when something was picked
        // at press time.
        currentTmpCount = enchantBagItem_.tmpCount;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isPointDown = false;
    }

    private void onButtonClick()
    {
        if (isClicked)
        {
            return;
        }
        else if (currentTmpCount > 0)
        {
            isClicked = true;
            subButtonClick();
            // onSubButtonClick runs without yielding, so tmpCount is already lowered when this
            // check runs.
            if (enchantBagItem_.tmpCount == enchantBagItem_.currentNumber)
            {
                return;
            }
            else
            {
                isClicked = false;
                currentTmpCount = enchantBagItem_.tmpCount;
            }
        }
    }

    void subButtonClick()
    {
        StartCoroutine(onSubButtonClick());
    }

    IEnumerator onSubButtonClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (enchantBagItem_.tmpCount == 0)
        {
            yield break;
        }

        // Each removal takes back one unit's points through getNumber(-countEnchantNumber) and
        // reports the new remaining count. For example, 1 of 3 picked drops to 0 and reports 3.
        enchantBagItem_.tmpCount -= 1;
        enchantBagItem_.count_.text = string.Format("{0} / {1}", enchantBagItem_.tmpCount, enchantBagItem_.currentNumber);
        EnchantBoard enchantBoard = transform.CCFindInParents<EnchantBoard>();
        enchantBoard.getNumber(-enchantBagItem_.countEnchantNumber);
        enchantBoard.setCurrentSubmitItem(enchantBagItem_.item_, enchantBagItem_.currentNumber - enchantBagItem_.tmpCount);
        // At zero the button deactivates itself, ends any hold, and sets the count text back to
        // the plain stack size.
        if (enchantBagItem_.tmpCount == 0)
        {
            this.gameObject.SetActive(false);
            isPointDown = false;
            enchantBagItem_.count_.text = enchantBagItem_.currentNumber.ToString();
        }
    }

}
