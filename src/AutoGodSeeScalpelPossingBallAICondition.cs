/*
 * Decides whether the holder can make a through pass, and records the chosen receiver in
 * team.thinkGodSeeNextBaller as a side effect. ready requires possession and a holder outside the
 * opponents' goal area. findNextBaller first requires the holder to be outside the opposing
 * keeper's scopeOfActivities. It then searches LW, RW and ST teammates and, if none qualifies,
 * every non-GK teammate. Each search sorts candidates nearest to the holder first and takes the
 * first one that is no farther from goal than the holder and within distanseLimit.
 */
using System;
using IFix;
using IFix.Core;
using UniLinq;
using UnityEngine;

public class AutoGodSeeScalpelPossingBallAICondition : TapAICondition
{
	/// <summary>
	/// The largest holder-to-receiver distance accepted, set to 50 in the constructor.
	/// inDistanseLinmit is virtual, so subclasses can replace the test.
	/// </summary>
	protected float distanseLimit;

	public AutoGodSeeScalpelPossingBallAICondition()
	{
		distanseLimit = 50f;
	}

	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		// Returning here stops findNextBaller, and its write to thinkGodSeeNextBaller, from
		// running for a baller without the ball.
		if (CoreGameManager.current.possessingBaller != currentBaller)
			return false;
		var targetFound = this.findNextBaller(currentBaller);
		return CoreGameManager.current.possessingBaller == currentBaller && targetFound && !currentBaller.theOtherTeam.isInGoalArea(currentBaller.transform.position);
	}

	protected bool findNextBaller(Baller currentBaller)
	{
		// A holder inside the opposing keeper's scopeOfActivities gets no target and nothing is
		// recorded.
		if (!this.isOutScope(currentBaller.theOtherTeam.GKBaller, currentBaller))
			return false;
		var targetFound = false;
		// Both searches draw from this list returned by getNoneOffLineBallers, with the holder
		// passed in.
		var noneOffLineBallers1 = CoreGameManager.current.getNoneOffLineBallers(currentBaller.team.ballers, currentBaller);
		Vector3 goalmouthCenterPoint = currentBaller.theOtherTeam.goalmouthCenterPoint;
		float holderGoalDistance = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, goalmouthCenterPoint);
		Baller[] noneOffLineBallers2 = noneOffLineBallers1;
		var isForward = new Func<Baller, bool>(a => {
			if (a.formationPosInfo.cardPosition != CardPostion.LW && a.formationPosInfo.cardPosition != CardPostion.RW && a.formationPosInfo.cardPosition != CardPostion.ST)
				return false;
			return a != currentBaller;
		});
		var distanceToHolder = new Func<Baller, float>(a => currentBaller.disBetweenTwoPoints(a.transform.position, currentBaller.transform.position));
		var forwards = Enumerable.ToArray(Enumerable.OrderBy(Enumerable.Where(noneOffLineBallers2, isForward), distanceToHolder));
		var forwardCount = forwards.Length;
		if (forwardCount > 0)
		{
			for (var index = 0; index < forwardCount; ++index)
			{
				Baller candidate = forwards[index];
				// Example: the holder is 30 from goal. Forward A is 10 away but 35 from goal, so
				// it is skipped. Forward B is 20 away and 25 from goal, so it is taken.
				if (currentBaller.disBetweenTwoPoints(candidate.transform.position, goalmouthCenterPoint) <= holderGoalDistance &&
				    this.inDistanseLinmit(currentBaller, candidate))
				{
					currentBaller.team.thinkGodSeeNextBaller = candidate;
					targetFound = true;
					break;
				}
			}
		}
		if (!targetFound)
		{
			// The fallback set again includes the LW, RW and ST players already tested above.
			var noneSameTypeBaller = new Func<Baller, bool>(a =>
			{
				if (a.positionType != CardPostionMini.GK)
					return a != currentBaller;
				return false;
			});
			var distanse = new Func<Baller, float>(a => currentBaller.disBetweenTwoPoints(a.transform.position, currentBaller.transform.position));
			var outfielders = Enumerable.ToArray(Enumerable.OrderBy(noneOffLineBallers1.Where(noneSameTypeBaller), distanse));
			var outfielderCount = outfielders.Length;
			if (outfielderCount > 0)
			{
				for (var index = 0; index < outfielderCount; ++index)
				{
					Baller candidate = outfielders[index];
					if (currentBaller.disBetweenTwoPoints(candidate.transform.position, goalmouthCenterPoint) <= holderGoalDistance &&
					    this.inDistanseLinmit(currentBaller, candidate))
					{
						currentBaller.team.thinkGodSeeNextBaller = candidate;
						targetFound = true;
						break;
					}
				}
			}
		}
		return targetFound;
	}

	private bool isOutScope(Baller GKBaller, Baller baller)
	{
		// Passes margin 0 to Contain. The method returns true when the baller is not inside the
		// keeper's area.
		return !GKBaller.scopeOfActivities.Contain(baller.transform.position, 0f);
	}

	protected virtual bool inDistanseLinmit(Baller currentBaller, Baller b)
	{
		if (currentBaller.disBetweenTwoPoints(b.transform.position, currentBaller.transform.position) <= (double)this.distanseLimit)
			return true;
		return false;
	}
}
