/*
 * Switches background music from its toggle by enabling or disabling CMM.current.backgroudMusic.
 * It stores 0 for on or 1 for off in flagOfBackgroudMusic, the flag reLoad reads back.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAToggleSelectSound : PRIVORAToggleSelectBase {

    protected override void doSomething (PRIVORASetBoard setBoard, PRIVORASysDiskData sysDiskData, bool changed)
        {
            if (changed) {
                CMM.current.backgroudMusic.enabled = true;
                sysDiskData.flagOfBackgroudMusic = 0;
            } else {
                CMM.current.backgroudMusic.enabled = false;
                sysDiskData.flagOfBackgroudMusic = 1;
            }
        }
}
