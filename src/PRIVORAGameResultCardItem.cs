/*
 * Shows one card's row on the result screen. loadData fills in the position colour and text, the
 * name and an optional goal count. loadFX shows an effect for 1.5 seconds, then end hides it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PRIVORAGameResultCardItem : MonoBehaviour
{
    [SerializeField]
    protected Image positionColor_;
    [SerializeField]
    protected Text positionText_;
    [SerializeField]
    public Text LV;
    [SerializeField]
    protected Text name_;
    [SerializeField]
    public PRIVORALoadingBar expsLoadingBar;
    [SerializeField]
    protected Text goalCount_;
    [SerializeField]
    protected GameObject fx_;

    public void loadData(PRIVORACard bagCard, int goalCount = 0)
    {
        // The sprite is picked by the mini() form of the primary position, while the label shows
        // that position's ToString.
        positionColor_.sprite = CMM.current.ui.createSprite<PRIVORACardPostion>((int)bagCard.footballerPosition1.mini());
        positionText_.text = bagCard.footballerPosition1.ToString();
        name_.text = bagCard.name;
        // A goal count of zero or less, including the default, hides the count label; a count of 3
        // shows as "x3".
        if (goalCount > 0)
        {
            goalCount_.text = "x" + goalCount;
            goalCount_.gameObject.SetActive(true);
        }
        else
        {
            goalCount_.gameObject.SetActive(false);
        }
    }

    public void loadFX()
    {
        fx_.gameObject.SetActive(true);
        fx_.transform.runActions(new CCDelayTime(1.5f), new CCCallFunc(end));
    }

    void end()
    {
        fx_.gameObject.SetActive(false);
    }
}
