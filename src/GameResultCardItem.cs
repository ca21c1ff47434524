/*
 * Fills one player row of a result panel from a Card: a position sprite and label, the name, and a
 * goal count that is shown only when it is positive. loadFX switches the fx_ object on and queues
 * a 1.5-second CCDelayTime followed by a CCCallFunc to end, which switches it off again. LV and
 * expsLoadingBar are public and are not set here.
 */
using IFix;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 英雄球员奖_球员条目
/// </summary>
public class GameResultCardItem : MonoBehaviour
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
    public CCLoadingBar expsLoadingBar;
    [SerializeField]
    protected Text goalCount_;
    [SerializeField]
    protected GameObject fx_;
    public void loadData(Card bagCard, int goalCount = 0)
    {
        if (IFix.WrappersManagerImpl.IsPatched(23898))
        {
            IFix.WrappersManagerImpl.GetPatch(23898).__Gen_Wrap_46(this, bagCard, goalCount);
            return;
        }
        // The sprite index is CardPositionExtend.mini applied to footballerPosition1 and cast to
        // int; the label shows the unmapped position name.
        positionColor_.sprite = CMM.current.ui.createSprite<CardPostion>((int)CardPositionExtend.mini(bagCard.footballerPosition1));
        positionText_.text = bagCard.footballerPosition1.ToString();
        name_.text = bagCard.name;
        // For example, a goalCount of 3 shows "x3". Zero, the default, or a negative value hides
        // the label.
        if (goalCount > 0)
        {
            goalCount_.text = "x" + goalCount;
            goalCount_.gameObject.SetActive(true);
        }
        else {

            goalCount_.gameObject.SetActive(false);
        }
    }
    public void loadFX() {

        if (IFix.WrappersManagerImpl.IsPatched(37171))
        {
            IFix.WrappersManagerImpl.GetPatch(37171).__Gen_Wrap_2(this);
            return;
        }
        fx_.gameObject.SetActive(true);
        // The action runs on fx_'s transform, so end fires 1.5 seconds after loadFX. A second call
        // before then queues another hide.
        fx_.transform.runActions(new CCDelayTime(1.5f),new CCCallFunc(end));
        
    }
    void end() {
        if (IFix.WrappersManagerImpl.IsPatched(37172))
        {
            IFix.WrappersManagerImpl.GetPatch(37172).__Gen_Wrap_2(this);
            return;
        }
        fx_.gameObject.SetActive(false);
    }
}
