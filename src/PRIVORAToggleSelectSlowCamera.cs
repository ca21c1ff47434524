/*
 * Shows or hides the slow camera from its toggle. On sets DFCGM.current.showSlowCamera and stores
 * 0 in isSlowCamera; off clears the flag and stores 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAToggleSelectSlowCamera : PRIVORAToggleSelectBase {

    

    protected override void doSomething (PRIVORASetBoard setBoard, PRIVORAQualitySetData qualitySetData, bool changed)
        {
            if (changed) {
                DFCGM.current.showSlowCamera = true;
                qualitySetData.isSlowCamera = 0;
            } else {
                DFCGM.current.showSlowCamera = false;
                qualitySetData.isSlowCamera = 1;
            }
        }
}
