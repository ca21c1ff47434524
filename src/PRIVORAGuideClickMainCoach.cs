/*
 * Closes its own transform on any frame in which the player's club reports guide 202 as passed;
 * the id is fixed in the field.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using IFix;

public class PRIVORAGuideClickMainCoach : MonoBehaviour {

    int guideId = 202;

    void Update()
    {
        if (WrappersManagerImpl.IsPatched(7239))
        {
            WrappersManagerImpl.GetPatch(7239).__Gen_Wrap_2(this);
            return;
        }
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(this.guideId))
        {
            UIDFCExtend.PRIVORAClose(this.transform, true);
        }
    }
}
