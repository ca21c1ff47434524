/*
 * Base through-pass trigger: ready when the baller holds the ball and findNextBaller finds a
 * teammate to pass forward to. The passer must be outside the opposing goalkeeper's activity area.
 * Teammates are searched strikers first, then all outfield players, nearest first. A match must be
 * no farther from the opponents' goal than the passer and within distanseLimit. Subclasses
 * override findNextBaller and inDistanseLinmit to change the search and the distance rule.
 */
using UnityEngine;
using UniLinq;

public class ThroughPassAICondition : TapAICondition
{
	/// <summary>
	/// Copied from the field's far-pass distance when the instance is constructed, so later changes
	/// to the field value do not reach existing conditions.
	/// </summary>
	protected float distanseLimit = GM.current.field.farPassDistance;
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return CoreGameManager.current.possessingBaller == currentBaller && findNextBaller(currentBaller);
	}

	protected virtual bool findNextBaller(Baller currentBaller)
	{
		// A passer inside the goalkeeper's activity area never qualifies for a through pass.
		if (!isOutScope(currentBaller.theOtherTeam.GKBaller, currentBaller)) return false;

		bool flag_found = false;
		var noneOffLineBallers = CoreGameManager.current.getNoneOffLineBallers(currentBaller.team.ballers, currentBaller);
		Vector3 goalCenter = currentBaller.theOtherTeam.goalmouthCenterPoint;
		float moreDistanse = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, goalCenter);

		// The ordering only decides which match stops the loop; the result reports whether any
		// match exists.
		Baller[] orderedBallers = noneOffLineBallers.Where(a => a.positionType == CardPostionMini.ST && a != currentBaller).OrderBy(a => currentBaller.disBetweenTwoPoints(a.transform.position, currentBaller.transform.position)).ToArray();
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

		// Fallback: repeats the same tests over all non-goalkeeper teammates, which includes the
		// strikers again.
		if (!flag_found)
		{
			Baller[] otherBallers = noneOffLineBallers.Where(a => a.positionType != CardPostionMini.GK && a != currentBaller).OrderBy(a => currentBaller.disBetweenTwoPoints(a.transform.position, currentBaller.transform.position)).ToArray();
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

	private bool isOutScope(Baller GKBaller, Baller baller)
	{
		return !GKBaller.scopeOfActivities.Contain(baller.transform.position);
	}

	protected virtual bool inDistanseLinmit(Baller currentBaller, Baller b)
	{
		// Example: with distanseLimit 30, a teammate 25 away passes and one 35 away fails.
		return currentBaller.disBetweenTwoPoints(b.transform.position, currentBaller.transform.position) <= distanseLimit;
	}
}
