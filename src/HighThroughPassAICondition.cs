/*
 * Narrows the through-pass check to striker teammates more than 15 units away. Both the passer and
 * the target must stand outside the opposing goalkeeper's activity area. Among qualifying
 * strikers, nearest first, the first one no farther from goal than the passer is taken. The check
 * fails if that striker is behind the passer along the attack direction. There is no fallback to
 * other positions.
 */
using UnityEngine;
using UniLinq;

public class HighThroughPassAICondition : ThroughPassAICondition
{
	protected override bool inDistanseLinmit(Baller currentBaller, Baller b)
	{
		// Replaces the base rule of at most distanseLimit with a fixed minimum of 15.
		return currentBaller.disBetweenTwoPoints(b.transform.position, currentBaller.transform.position) > 15f;
	}


	protected override bool findNextBaller(Baller currentBaller)
	{
		if (!isOutScope(currentBaller.theOtherTeam.GKBaller, currentBaller)) return false;

		bool flag_found = false;
		Baller resultBaller = null;
		var noneOffLineBallers = CoreGameManager.current.getNoneOffLineBallers(currentBaller.team.ballers, currentBaller);
		Baller otherGKBaller = currentBaller.theOtherTeam.GKBaller;
		Vector3 goalCenter = currentBaller.theOtherTeam.goalmouthCenterPoint;
		float moreDistanse = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, goalCenter);

		Baller[] orderedBallers = noneOffLineBallers.Where(a => a.positionType == CardPostionMini.ST && a != currentBaller && isOutScope(otherGKBaller, a)).OrderBy(a => currentBaller.disBetweenTwoPoints(a.transform.position, currentBaller.transform.position)).ToArray();
		int length = orderedBallers.Length;

		if (length > 0)
		{
			for (int i = 0; i < length; i++)
			{
				Baller baller = orderedBallers[i];
				if ((currentBaller.disBetweenTwoPoints(baller.transform.position, goalCenter) <= moreDistanse) && inDistanseLinmit(currentBaller, baller))
				{
					resultBaller = baller;
					flag_found = true;
					break;
				}
			}
		}
		if (flag_found)
		{
			if (resultBaller != null)
			{
				// Compares progress along attackForward. For example, a passer at z 10 and a
				// target at z 8 with attackForward.z 1 gives 8 < 10, so the result is false.
				if (resultBaller.transform.position.z * (currentBaller.team.attackForward).z < currentBaller.transform.position.z * (currentBaller.team.attackForward).z)
				{
					return false;
				}
			}

			return true;
		}

		return false;
	}

	private bool isOutScope(Baller GKBaller, Baller baller)
	{
		return !GKBaller.scopeOfActivities.Contain(baller.transform.position);
	}
}
