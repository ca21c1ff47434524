/*
 * Each frame this checks whether the player's club has passed guide 205, which is fixed in the
 * field, and closes its own transform once it has.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using IFix;

public class PRIVORAGuideClickAssistantCoach : MonoBehaviour
{
    int guideId = 205;

    void Update()
    {
        if (WrappersManagerImpl.IsPatched(7212))
        {
            WrappersManagerImpl.GetPatch(7212).__Gen_Wrap_2(this);
            return;
        }
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(this.guideId))
        {
            UIDFCExtend.PRIVORAClose(this.transform, true);
        }
    }
}
