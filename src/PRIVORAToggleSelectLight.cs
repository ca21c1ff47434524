/*
 * Turns lighting on or off from its toggle, storing 0 for on and 1 for off in isLight. On a
 * PRIVORAMatchSetBoard it first closes the guide effect, in either direction.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAToggleSelectLight : PRIVORAToggleSelectBase {                  

        protected override void doSomething (PRIVORASetBoard setBoard, PRIVORAQualitySetData qualitySetData, bool changed)
        {
            if (setBoard is PRIVORAMatchSetBoard) {
                ((PRIVORAMatchSetBoard)setBoard).closeGuideFX ();
            }

            if (changed) {
                DFCGM.current.showLight = true;
                qualitySetData.isLight = 0;
            } else {
                DFCGM.current.showLight = false;
                qualitySetData.isLight = 1;
            }
        }
}
