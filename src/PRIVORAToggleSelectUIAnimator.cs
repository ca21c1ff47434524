/*
 * Switches UI animation from its toggle. On sets DFCGM.current.showUIAnimator and stores 0 in
 * isUIAnimator; off clears the flag and stores 1, which reLoad reads back.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAToggleSelectUIAnimator : PRIVORAToggleSelectBase {

    protected override void doSomething (PRIVORASetBoard setBoard, PRIVORAQualitySetData qualitySetData, bool changed)
        {
            if (changed) {
                DFCGM.current.showUIAnimator = true;
                qualitySetData.isUIAnimator = 0;
            } else {
                DFCGM.current.showUIAnimator = false;
                qualitySetData.isUIAnimator = 1;
            }
        }
}
