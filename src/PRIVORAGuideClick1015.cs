/*
 * Each frame this asks the player's club whether Guide1015 is passed and, once it is, closes its
 * own transform through UIDFCExtend.PRIVORAClose.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using IFix;

public class PRIVORAGuideClick1015 : MonoBehaviour {

    void Update()
    {
        if (WrappersManagerImpl.IsPatched(7204))
        {
            WrappersManagerImpl.GetPatch(7204).__Gen_Wrap_2(this);
            return;
        }
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1015))
        {
            UIDFCExtend.PRIVORAClose(this.transform, true);
        }
    }
}
