/*
 * Ready when the baller holds the ball and either findNextBaller finds a forward target or
 * teamBallerInGoalArea finds a teammate in the opponents' goal area. Candidates need z times their
 * team's attackForward.z above 24. They must also be more than distanseLimit farther up the pitch
 * than the passer. Strikers are tried before all other outfield teammates. Unlike the base class,
 * the passer's position relative to the goalkeeper's area is not checked, and candidates are
 * sorted farthest first.
 */
using UnityEngine;
using UniLinq;

public class PrecisionGuianceAICondition : ThroughPassAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		// The possession test is evaluated first, so the searches run only for the ball holder.
		return CoreGameManager.current.possessingBaller == currentBaller && (findNextBaller(currentBaller) || teamBallerInGoalArea(currentBaller));
	}


	protected override bool findNextBaller(Baller currentBaller)
	{
		bool flag_found = false;
			var noneOffLineBallers = CoreGameManager.current.getNoneOffLineBallers(currentBaller.team.ballers, currentBaller);
			Vector3 goalCenter = currentBaller.theOtherTeam.goalmouthCenterPoint;
			float moreDistanse = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, goalCenter);

			// Only existence matters: the loop stops at the first striker that is no farther from
			// goal than the passer and passes inDistanseLinmit.
			Baller[] orderedBallers = noneOffLineBallers.Where(a => a.positionType == CardPostionMini.ST && a != currentBaller && a.transform.position.z * a.team.attackForward.z > 24f).OrderByDescending(a => currentBaller.disBetweenTwoPoints(a.transform.position, currentBaller.transform.position)).ToArray();
			int length = orderedBallers.Length;

			if (length > 0)
			{
				for (int i = 0; i < length; i++)
				{
					Baller baller = orderedBallers[i];
					if ((currentBaller.disBetweenTwoPoints(baller.transform.position, goalCenter) <= moreDistanse) && inDistanseLinmit(currentBaller, baller))
					{
						flag_found = true;
						break;
					}
				}
			}

			if (!flag_found)
			{
				// The second search widens the pool to every outfield teammate, strikers included,
				// with the same tests.
				Baller[] otherBallers = noneOffLineBallers.Where(a => a.positionType != CardPostionMini.GK && a != currentBaller && a.transform.position.z * a.team.attackForward.z > 24f).OrderByDescending(a => currentBaller.disBetweenTwoPoints(a.transform.position, currentBaller.transform.position)).ToArray();
				int length_others = otherBallers.Length;

				if (length_others > 0)
				{
					for (int k = 0; k < length_others; k++)
					{
						Baller baller = otherBallers[k];
						if ((currentBaller.disBetweenTwoPoints(baller.transform.position, goalCenter) <= moreDistanse) && inDistanseLinmit(currentBaller, baller))
						{
							flag_found = true;
							break;
						}
					}
				}
			}

		return flag_found ? true : false;
	}


	protected override bool inDistanseLinmit(Baller currentBaller, Baller b)
	{
		// Measures forward gain along attackForward rather than straight distance. For example,
		// passer z 5, target z 40, attackForward.z 1 and distanseLimit 30 give 35 > 30, so true.
		return b.transform.position.z * currentBaller.team.attackForward.z - currentBaller.transform.position.z * currentBaller.team.attackForward.z > distanseLimit;
	}


	protected bool teamBallerInGoalArea(Baller currentBaller)
	{
		bool flag_found = false;

		// Any outfield teammate past z 24, inside the opponents' goal area and far enough ahead by
		// inDistanseLinmit makes this true.
		if (CoreGameManager.current.getNoneOffLineBallers(currentBaller.team.ballers, currentBaller).Where(a => a.positionType != CardPostionMini.GK && a != currentBaller && a.transform.position.z * a.team.attackForward.z > 24f && currentBaller.theOtherTeam.isInGoalArea(a.transform.position) && inDistanseLinmit(currentBaller, a)).OrderByDescending(a => a.gradeData.holdGrade).ToArray().Length > 0)
		{
			flag_found = true;
		}

		if (flag_found)
		{
			return true;
		}

		return false;
	}
}
