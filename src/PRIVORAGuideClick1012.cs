/*
 * On any frame in which the player's club reports Guide1012 as passed, this closes its own
 * transform through UIDFCExtend.PRIVORAClose; it does nothing else.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using IFix;

public class PRIVORAGuideClick1012 : MonoBehaviour {

    void Update()
    {
        if (WrappersManagerImpl.IsPatched(7203))
        {
            WrappersManagerImpl.GetPatch(7203).__Gen_Wrap_2(this);
            return;
        }
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1012))
        {
            UIDFCExtend.PRIVORAClose(this.transform, true);
        }
    }
}
