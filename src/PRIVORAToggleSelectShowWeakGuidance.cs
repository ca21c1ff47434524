/*
 * Shows or hides weak guidance from its toggle, storing 0 for on and 1 for off in isWeakGuidance.
 * Only turning it on fires the checkSayHello event.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAToggleSelectShowWeakGuidance : PRIVORAToggleSelectBase {

    protected override void doSomething (PRIVORASetBoard setBoard, PRIVORAQualitySetData qualitySetData, bool changed)
        {

            if (changed) {
                DFCGM.current.showWeakGuidance = true;
                qualitySetData.isWeakGuidance = 0;        
                DFCGM.current.PRIVORAPlayerClub.invokePushEventListeners("checkSayHello");
            } else {
                DFCGM.current.showWeakGuidance = false;
                qualitySetData.isWeakGuidance = 1;
            }
        }
}
