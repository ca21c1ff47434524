/// <summary>
/// Accepts the possessor in its attacking half inside the strip beside the goal area near the
/// attacked goal line, provided some teammate other than the goalkeeper and itself is within 10 of
/// a centre-axis point 8 short of that line.
/// </summary>
public class TheOtheGoalArea2AreaAndHasTeammatesInOtheGoalAreaAICondition : PossingBallAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		if (IFix.WrappersManagerImpl.IsPatched(18438))
		{
			return IFix.WrappersManagerImpl.GetPatch(18438).__Gen_Wrap_99(this, currentBaller, ai, arg);
		}
		Baller[] ballers = currentBaller.team.ballers;
		bool teammateNearGoal = false;
		foreach (Baller baller in ballers)
		{
			if (!(baller == currentBaller.team.GKBaller) && !(baller == currentBaller))
			{
				// For example, Length 100 and attackForward.z 1 put the point at (0, 0, 42). The
				// possessor half test does not depend on baller, so in its own half no teammate
				// counts.
				if (currentBaller.team.attackForward.z * currentBaller.transform.position.z > 0f && baller.disBetweenTwoPoints(new global::UnityEngine.Vector3(0f, 0f, (GM.current.field.Length * 0.5f - 8f) * currentBaller.team.attackForward.z), baller.transform.position) < 10f)
				{
					teammateNearGoal = true;
					break;
				}
			}
		}
		float absX = global::UnityEngine.Mathf.Abs(currentBaller.transform.position.x);
		float absZ = global::UnityEngine.Mathf.Abs(currentBaller.transform.position.z);
		// The |z| band is Length/2 − GoalAreaWidth to Length/2. For example, 100 and 6 give 44 <
		// |z| < 50, with |x| beyond half GoalAreaLength.
		return base.ready(currentBaller, ai, arg) && currentBaller.team.attackForward.z * currentBaller.transform.position.z > 0f && absX > GM.current.field.GoalAreaLength * 0.5f && absX < GM.current.field.Width * 0.5f && absZ > GM.current.field.Length * 0.5f - GM.current.field.GoalAreaWidth && absZ < GM.current.field.Length * 0.5f && teammateNearGoal;
	}

	public bool qjq(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return base.ready(currentBaller, ai, arg);
	}
}
