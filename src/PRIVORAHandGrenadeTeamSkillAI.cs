/*
 * Team variant of the throw-in: execute is inherited unchanged and only the receiver choice
 * differs. It takes the first teammate after index 0 whose card position is ST, or null when there
 * is none, and the inherited execute then passes toward GenerateBallNewPosition instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class PRIVORAHandGrenadeTeamSkillAI : PRIVORAHandGrenadeSkillAI
{
    List<PRIVORABaller> noneOffLineBallersList = new List<PRIVORABaller>();

    public PRIVORAHandGrenadeTeamSkillAI() {
        param = PRIVORAAnimatorParam.LineThrowBall;
        // Both parent constructors run first, so ratio ends 0.22 above the value left by
        // PRIVORALineBallEightDirectionAI.
        ratio += 0.11f;
        priority = DFCAIPriority.Immediately;
        colorButton = 1;
        type = DFCAIType.Joystick;
    }

    protected override PRIVORABaller findPassedBaller(PRIVORABaller currentBaller)
    {
        PRIVORABaller tempBaller = null;

        // The list is a reused field, cleared on every call, so earlier results never carry over.
        noneOffLineBallersList.Clear();
        for (int i = 1; i < currentBaller.team.ballers.Length; i++) {       //0～8:GK~RIF
            PRIVORABaller item = currentBaller.team.ballers[i];
            if(item.formationPosInfo.cardPosition == PRIVORACardPostion.ST && currentBaller != item) {
                noneOffLineBallersList.Add(item);
            }
        }

        if(noneOffLineBallersList.Count>0)
        {
            tempBaller = noneOffLineBallersList[0];
        }
        return tempBaller;
    }
}
