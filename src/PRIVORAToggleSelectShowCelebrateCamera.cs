/*
 * Shows or hides the celebrate camera from its toggle. On sets DFCGM.current.showCelebrateCamera
 * and stores 0 in isCelebrateCamera; off clears it and stores 1, which reLoad reads back.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAToggleSelectShowCelebrateCamera : PRIVORAToggleSelectBase {

    
    protected override void doSomething (PRIVORASetBoard setBoard, PRIVORAQualitySetData qualitySetData, bool changed)
        {
            if (changed) {
                DFCGM.current.showCelebrateCamera = true;
                qualitySetData.isCelebrateCamera = 0;
            } else {
                DFCGM.current.showCelebrateCamera = false;
                qualitySetData.isCelebrateCamera = 1;
            }
        }
}
