/*
 * Configures a level 200, initiative, highest-priority skill AI that uses the header-receive
 * animator parameter. Its think always returns false, so it never selects itself, and its sound
 * step plays the first skill's sound from the skill audio folder.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAAirRaidWarningAI : PRIVORAAntiHeadShootAI
{
    #region Fields

    private string stateName;

    #endregion

    #region Constructors

    public PRIVORAAirRaidWarningAI()
    {
        level = 200;
        ratio = 0.1211f;
        param = PRIVORAAnimatorParam.HeadReceive;
        type = DFCAIType.Initiative;
        priority = DFCAIPriority.HighesetHigher;
        isSkill = true;
    }
    #endregion

    #region Methods

    protected override bool think(PRIVORABaller currentBaller)
    {
        return false;
    }

    protected override void playSoundAndFXEffect(PRIVORABaller currentBaller)
    {
        string str = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + str);
    }
    #endregion
}
