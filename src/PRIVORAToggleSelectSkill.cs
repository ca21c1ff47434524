/*
 * Shows or hides skills from its toggle. On sets DFCGM.current.showSkill and stores 0 in isSkill;
 * off clears it and stores 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAToggleSelectSkill : PRIVORAToggleSelectBase {

    protected override void doSomething (PRIVORASetBoard setBoard, PRIVORAQualitySetData qualitySetData, bool changed)
        {
            if (changed) {
                DFCGM.current.showSkill = true;
                qualitySetData.isSkill = 0;
            } else {
                DFCGM.current.showSkill = false;
                qualitySetData.isSkill = 1;
            }
        }
}
