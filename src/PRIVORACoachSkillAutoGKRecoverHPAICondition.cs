/*
 * Reports ready when a goalkeeper on the baller's own team has health below 80%, scanning the
 * roster and stopping at the first match.
 */
using UnityEngine;

public class PRIVORACoachSkillAutoGKRecoverHPAICondition : PRIVORATapAICondition
{

    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        PRIVORABaller[] ballers = currentBaller.team.ballers;
        bool isScuess = false;
        for (int i = 0; i < ballers.Length; i++)
        {
            PRIVORABaller bal = ballers[i];
            // Rounding to one decimal comes first, so a ratio that rounds up to 0.8 does not
            // count.
            if (bal.positionType == PRIVORACardPostionMini.GK && System.Math.Round(bal.hpValue / bal.hpMaxValue * 1.0, 1) < 0.80)
            {
                isScuess = true;
                break;
            }
        }
        return isScuess;
    }
}
