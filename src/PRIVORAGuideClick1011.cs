/*
 * Guide step 1011, which shows its hand button and effect on Awake. Clicking the hand position
 * sends OnClick to the PRIVORAActivityCountDown under the same parent and then closes this step.
 * Update also closes the step once the player's club reports guide 1011 as passed. iod and ioe
 * call the base Awake and OnHandPosClick, skipping this class's overrides.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using IFix;

public class PRIVORAGuideClick1011 : PRIVORAGuideStep
{
    public Transform Fx;

    protected override void Awake()
    {
        if (WrappersManagerImpl.IsPatched(7185))
        {
            WrappersManagerImpl.GetPatch(7185).__Gen_Wrap_2(this);
            return;
        }
        // The id is assigned before base.Awake, so that call already runs with 1011.
        this.guideId = 1011;
        base.Awake();
        this.handPosButton_.gameObject.SetActive(true);
        this.Fx.gameObject.SetActive(true);
    }

    protected override System.Collections.IEnumerator OnHandPosClick()
    {
        if (WrappersManagerImpl.IsPatched(7195))
        {
            return WrappersManagerImpl.GetPatch(7195).__Gen_Wrap_11(this);
        }
        return OnHandPosClickRoutine();
    }

    private System.Collections.IEnumerator OnHandPosClickRoutine()
    {
        // Forwards the click to the sibling countdown; this throws if no PRIVORAActivityCountDown
        // exists under the parent.
        this.transform.parent.GetComponentInChildren<PRIVORAActivityCountDown>().SendMessage("OnClick");
        UIDFCExtend.PRIVORAClose(this.transform, true);
        yield return new WaitForEndOfFrame();
    }

    void Update()
    {
        if (WrappersManagerImpl.IsPatched(7202))
        {
            WrappersManagerImpl.GetPatch(7202).__Gen_Wrap_2(this);
            return;
        }
        // This check is polled every frame, so the step also closes when the guide is passed by
        // some path other than its own click.
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(this.guideId))
        {
            UIDFCExtend.PRIVORAClose(this.transform, true);
        }
    }

    public void iod()
    {
        base.Awake();
    }

    public System.Collections.IEnumerator ioe()
    {
        return base.OnHandPosClick();
    }
}
