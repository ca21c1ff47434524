/*
 * Checks whether the possessor can play a long pass to a striker. As a side effect, it stores the
 * chosen target in the team's thinkNextBaller. Candidates are other strikers already in their
 * attacking half.
 */
using UnityEngine;
using UniLinq;

public class PRIVORALongPassGoalAreaAICondition : PRIVORAThroughPassAICondition
{

    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        bool isScuess = false;

        // The passer must be under 30 along the attack direction, own half included; otherwise no
        // target is written.
        if ((currentBaller.transform.position.z * currentBaller.team.attackForward.z) < 30)
        {
			PRIVORABaller[] otherTempBallers = currentBaller.team.ballers.Where(a => a.positionType == PRIVORACardPostionMini.ST && a != currentBaller && a.transform.position.z * a.team.attackForward.z > 0.0f).ToArray();
			if (otherTempBallers.Length != 0)
			{
				// Strikers that carry the LongPassGoalArea skill are preferred; otherwise any
				// candidate is picked at random.
				PRIVORABaller[] bs = otherTempBallers.Where(a => a.data.skills[0] != null && a.isSkillLongPassGoalArea()).ToArray();
				if (bs.Length != 0)
				{
					int index = PRIVORAMath.RandaomA_B(0, bs.Length);
					currentBaller.team.thinkNextBaller = bs[index];
					isScuess = true;
				}
				else
				{
					int index = PRIVORAMath.RandaomA_B(0, otherTempBallers.Length);
					currentBaller.team.thinkNextBaller = otherTempBallers[index];
					isScuess = true;
				}

			}
		}

	// The target is written even when this baller is not the possessor; possession only affects
	// the return value.
	return PRIVORACoreGameManager.current.possessingBaller == currentBaller && isScuess;
	}


}
