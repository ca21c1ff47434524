/*
 * Closes its own transform on the first frame in which the player's club reports its guide as
 * passed. The guide id starts at 202 until load replaces it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using IFix;

public class PRIVORAGuideClickBack : MonoBehaviour
{
    int guideId = 202;

    public void load(int index)
    {
        if (WrappersManagerImpl.IsPatched(7213))
        {
            WrappersManagerImpl.GetPatch(7213).__Gen_Wrap_16(this, index);
            return;
        }
        // The value is not checked, so any int becomes the id that Update polls from then on.
        guideId = index;
    }

    void Update()
    {
        if (WrappersManagerImpl.IsPatched(7214))
        {
            WrappersManagerImpl.GetPatch(7214).__Gen_Wrap_2(this);
            return;
        }
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(this.guideId))
        {
            UIDFCExtend.PRIVORAClose(this.transform, true);
        }
    }
}
