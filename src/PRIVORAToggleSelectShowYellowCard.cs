/*
 * Shows or hides the yellow card display from its toggle. On sets DFCGM.current.showYellowCard and
 * stores 0 in isYellowCard; off clears the flag and stores 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAToggleSelectShowYellowCard : PRIVORAToggleSelectBase {

    protected override void doSomething (PRIVORASetBoard setBoard, PRIVORAQualitySetData qualitySetData, bool changed)
        {
            if (changed) {
                DFCGM.current.showYellowCard = true;
                qualitySetData.isYellowCard = 0;
            } else {
                DFCGM.current.showYellowCard = false;
                qualitySetData.isYellowCard = 1;
            }
        }
}
