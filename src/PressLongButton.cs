/*
 * Routes a UI element's pointer-down and pointer-up events to one of two boards, chosen by two
 * inspector flags that both handlers check in the same order, so a press and its release reach the
 * same board's matching pair of methods.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class PressLongButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public BallerExpCardBoard ballerExpCardBoard_;
    public CardFetterLevelUpBoard cardFetterLevelUpBoard_;

    public bool isOnekeyUp;

    public bool isCardFetter;

    public void OnPointerDown(PointerEventData eventData)
    {
        // isCardFetter is checked first and wins when both flags are set; only the board on the
        // chosen path has to be assigned.
        if (isCardFetter)
        {
            cardFetterLevelUpBoard_.OnOneKeyUpDown();
            return;
        }
        if(isOnekeyUp)
        {
            ballerExpCardBoard_.OnOneKeyUpDown();
            return;
        }
        ballerExpCardBoard_.OnPointerDown();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (isCardFetter)
        {
            cardFetterLevelUpBoard_.OnKeyClickUp(eventData);
            return;
        }
        if (isOnekeyUp)
        {
            ballerExpCardBoard_.OnKeyClickUp(eventData);
            return;
        }
        ballerExpCardBoard_.OnPointerUp(eventData);
    }
}
