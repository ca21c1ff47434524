/*
 * Switches all sound effect sources, the commentary and the baby source on or off together when
 * its toggle changes. It also writes matching flags into the system data. Only the system-data
 * hook is overridden, so the quality-data call from the base handler does nothing here.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAToggleSelectEffect : PRIVORAToggleSelectBase {

    /// <summary>
    /// When changed is true the toggle is on: the sources are enabled and the flags set to 0. When
    /// false, the sources are disabled and the flags set to 1. This is the same 0-on, 1-off rule
    /// that DFCUISetControler.reLoad reads back from flagOfsoundEffect.
    /// </summary>
    protected override void doSomething (PRIVORASetBoard setBoard, PRIVORASysDiskData sysDiskData, bool changed)
        {
            if (changed) {
                CMM.current.soundEffect.enabled = true;
                CMM.current.commentary.enabled = true;
                CMM.current.soundEffectBackup1.enabled = true;
                CMM.current.soundEffectBackup2.enabled = true;
                CMM.current.soundEffectBackup3.enabled = true;
                CMM.current.soundEffectBackup4.enabled = true;
                CMM.current.soundEffectBackup5.enabled = true;
                CMM.current.soundEffectBackup6.enabled = true;
                CMM.current.soundEffectBackup7.enabled = true;
                CMM.current.soundEffectBackup8.enabled = true;
                CMM.current.soundEffectBackup9.enabled = true;
                CMM.current.soundEffectBackup10.enabled = true;
                CMM.current.soundEffectBaby.enabled = true;
                sysDiskData.flagOfsoundEffect = 0;
                sysDiskData.flagOfcommentary = 0;
                sysDiskData.flagOfsoundEffectBackup1 = 0;
                sysDiskData.flagOfsoundEffectBackup2 = 0;
                sysDiskData.flagOfsoundEffectBackup3 = 0;
                sysDiskData.flagOfsoundEffectBackup4 = 0;
                sysDiskData.flagOfsoundEffectBackup5 = 0;
                sysDiskData.flagOfsoundEffectBaby = 0;
            } else {
                CMM.current.soundEffect.enabled = false;
                CMM.current.commentary.enabled = false;
                CMM.current.soundEffectBackup1.enabled = false;
                CMM.current.soundEffectBackup2.enabled = false;
                CMM.current.soundEffectBackup3.enabled = false;
                CMM.current.soundEffectBackup4.enabled = false;
                CMM.current.soundEffectBackup5.enabled = false;
                CMM.current.soundEffectBackup6.enabled = false;
                CMM.current.soundEffectBackup7.enabled = false;
                CMM.current.soundEffectBackup8.enabled = false;
                CMM.current.soundEffectBackup9.enabled = false;
                CMM.current.soundEffectBackup10.enabled = false;
                CMM.current.soundEffectBaby.enabled = false;
                // Of these flags, reLoad reads only flagOfsoundEffect to restore the whole group;
                // the others are written alongside it.
                sysDiskData.flagOfsoundEffect = 1;
                sysDiskData.flagOfcommentary = 1;
                sysDiskData.flagOfsoundEffectBackup1 = 1;
                sysDiskData.flagOfsoundEffectBackup2 = 1;
                sysDiskData.flagOfsoundEffectBackup3 = 1;
                sysDiskData.flagOfsoundEffectBackup4 = 1;
                sysDiskData.flagOfsoundEffectBackup5 = 1;
                sysDiskData.flagOfsoundEffectBaby = 1;
            }
            // This is a second click, played after the one in the base onDataChanged and after the
            // sources have been switched.
            CMM.current.playSoundEffect ("Audio/hitButton");
        }
}
