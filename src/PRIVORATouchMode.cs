/*
 * Button that toggles touch mode and shows its state through its label colour. Awake and Start
 * both copy the manager's touchMode onto the label, and a click asks for the opposite state
 * through the same enable and disable helpers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class PRIVORATouchMode : PRIVORAButtonClickBehaviour
{
    /// <summary>
    /// Both colours share one tint; the disabled one has half alpha, so the label dims when touch
    /// mode is off.
    /// </summary>
    private Color enableColor_ = new Color(1f, .43137255f, .43137255f, 1f);
    private Color disableColor_ = new Color(1f, .43137255f, .43137255f, .5f);
    protected override void Awake()
    {
        base.Awake();
        if (PRIVORACoreGameManager.current.touchMode == true)
        {
            this.enableTouchMode();
        }
        else
        {
            this.disableTouchMode();
        }
    }
    IEnumerator Start()
    {
        // Applies the state again half a second in, so a touchMode change made after Awake is
        // shown.
        yield return new WaitForSeconds(0.5f);
        if (PRIVORACoreGameManager.current.touchMode == true)
        {
            this.enableTouchMode();
        }
        else
        {
            this.disableTouchMode();
        }
    }

    protected override IEnumerator SyncClick()
    {
        // The wanted state is worked out first; enabling may refuse, leaving flag and label off.
        bool wantTouchMode = !PRIVORACoreGameManager.current.touchMode;
        if (wantTouchMode == true)
        {
            this.enableTouchMode();
        }
        else
        {
            this.disableTouchMode();
        }
        yield return new WaitForEndOfFrame();
    }
    void enableTouchMode()
    {
        // Enabling is refused with no manager or while teamA is defending, leaving both flag and
        // colour untouched.
        if (PRIVORACoreGameManager.current == null || PRIVORACoreGameManager.current.currentDefensingTeam == PRIVORACoreGameManager.current.teamA)
        {
            return;
        }
        this.gameObject.GetComponentInChildren<UnityEngine.UI.Text>().color = this.enableColor_;
        PRIVORACoreGameManager.current.touchMode = true;
        // Clears any earlier tap so a stale baller or point cannot trigger a pass.
        PRIVORACoreGameManager.current.currentTouchSelectedBaller = null;
        PRIVORACoreGameManager.current.currentTouchSelectedTargetPosition = PRIVORACoreGameManager.current.unTouchVector;
    }
    void disableTouchMode()
    {
        this.gameObject.GetComponentInChildren<UnityEngine.UI.Text>().color = this.disableColor_;
        PRIVORACoreGameManager.current.touchMode = false;
    }

}
