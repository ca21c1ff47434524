/*
 * A button whose click plays the hit sound, clears all children of CMM.current.uiStay unless
 * passGuide(1402) or softGuideLevel is true, then opens PRIVORASetBoard.
 */
using UnityEngine;
using System.Collections;

public class PRIVORABtnSet : PRIVORAButtonClickBehaviour
{
    protected override IEnumerator SyncClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        if (!DFCGM.current.PRIVORAPlayerClub.passGuide(1402) && DFCGM.current.PRIVORAPlayerClub.softGuideLevel == false)
            UIDFCExtend.PRIVORARemoveAllChildren(CMM.current.uiStay.transform);
        CMM.current.ui.showPRIVORAScale<PRIVORASetBoard>("Prefabs/UI/Set/");
        yield return new WaitForEndOfFrame();
    }
}
