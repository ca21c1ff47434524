/*
 * Picks a long-pass target and stores it in the manager's thinkNextBallerForLongPassLMAndRMSkill.
 * Teammates in the LM or RM formation slot come first, nearest the passer first. Without them,
 * outfield teammates are ranked by depth toward the opponents' goal, and the one nearest the
 * passer among the first five wins.
 */
using UnityEngine;
using UniLinq;
public class PRIVORALongPassLMAndRMSkillAICondition : PRIVORAThroughPassAICondition
{

    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
		bool isScuess = false;
		PRIVORABaller[] bs = currentBaller.team.ballers.Where(a => (a.formationPosInfo.cardPosition == PRIVORACardPostion.LM || a.formationPosInfo.cardPosition == PRIVORACardPostion.RM) && a != currentBaller).OrderBy(a => currentBaller.disBetweenTwoPoints(a.transform.position, currentBaller.transform.position)).ToArray();
		if (bs.Length != 0)
		{
			PRIVORACoreGameManager.current.thinkNextBallerForLongPassLMAndRMSkill = bs[0];
			isScuess = true;
		}
		else
		{
			var goalmouhtp = currentBaller.theOtherTeam.goalmouthCenterPoint;
			// Each candidate is measured to the point with its own x, y of 0 and the goal's z, so
			// lateral position does not change the order.
			PRIVORABaller[] otherTempBallers = currentBaller.team.ballers.Where(a => a != currentBaller && a.positionType != PRIVORACardPostionMini.GK).OrderBy(a => currentBaller.disBetweenTwoPoints(a.transform.position, new Vector3(a.transform.position.x, 0, goalmouhtp.z))).ToArray();

			float minDis = float.MaxValue;
			PRIVORABaller minDisBaller = null;
			for (int i = 0; i < otherTempBallers.Length; i++)
			{
				// Breaking once i exceeds 4 limits the comparison to indices 0 to 4.
				if (i > 4)
				{
					break;
				}
				var bk = otherTempBallers[i];
				var bkdis = currentBaller.disBetweenTwoPoints(bk.transform.position, currentBaller.transform.position);

				if (bkdis < minDis)
				{
					minDis = bkdis;
					minDisBaller = bk;
				}

			}
			if (minDisBaller != null)
			{
				PRIVORACoreGameManager.current.thinkNextBallerForLongPassLMAndRMSkill = minDisBaller;
				isScuess = true;
			}
		}
		// The target is stored before possession is checked, so it changes even when false is
		// returned.
		return PRIVORACoreGameManager.current.possessingBaller == currentBaller && isScuess;
        }
   }
