/*
 * UI button that toggles the game's touch mode and shows its state by tinting its child Text:
 * solid light red when on, half transparent when off. Awake syncs the label to the current flag,
 * Start syncs it again half a second later, and a click flips it. Enabling is refused while teamA
 * is defending, which leaves both flag and label untouched.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;



public class TouchMode : CCButtonClickBehaviour
{
    Color enableColor_ = new Color(255f / 255f, 110 / 255f, 110 / 255f);
    Color disableColor_ = new Color(255f / 255f, 110 / 255f, 110 / 255f, 0.5f);


    protected override void Awake()
    {
        base.Awake();
        if (CoreGameManager.current.touchMode == true)
        {
            enableTouchMode();
        }
        else
        {
            disableTouchMode();
        }
    }
    IEnumerator Start()
    {
        // The second sync picks up any change to the flag made during the first half second.
        yield return new WaitForSeconds(0.5f);
        if (CoreGameManager.current.touchMode == true)
        {
            enableTouchMode();
        }
        else
        {
            disableTouchMode();
        }
    }



    protected override IEnumerator SyncClick()
    {
        // The wanted state is worked out first; enabling may refuse, leaving flag and label off.
        bool wantTouchMode = !CoreGameManager.current.touchMode;
        if (wantTouchMode == true)
        {
            enableTouchMode();
        }
        else
        {
            disableTouchMode();
        }

        yield return new WaitForEndOfFrame();
    }

    void enableTouchMode()
    {
        if ((CoreGameManager.current == null) || CoreGameManager.current.currentDefensingTeam == CoreGameManager.current.teamA)
        {
            return;
        }
        var t = base.gameObject.GetComponentInChildren<Text>();
        t.color = enableColor_;
        CoreGameManager.current.touchMode = true;
        // Turning on clears any earlier touch selection, both baller and target point.
        CoreGameManager.current.currentTouchSelectedBaller = null;
        CoreGameManager.current.currentTouchSelectedTargetPosition = CoreGameManager.current.unTouchVector;
    }

    void disableTouchMode()
    {
        var t = base.gameObject.GetComponentInChildren<Text>();
        t.color = disableColor_;
        // Disabling has no guard and always applies.
        CoreGameManager.current.touchMode = false;
    }
}
