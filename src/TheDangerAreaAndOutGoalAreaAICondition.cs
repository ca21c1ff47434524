public class TheDangerAreaAndOutGoalAreaAICondition : PossingBallAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		if (IFix.WrappersManagerImpl.IsPatched(18436))
		{
			return IFix.WrappersManagerImpl.GetPatch(18436).__Gen_Wrap_99(this, currentBaller, ai, arg);
		}
		float num = global::UnityEngine.Mathf.Abs(currentBaller.transform.position.x);
		float num2 = global::UnityEngine.Mathf.Abs(currentBaller.transform.position.z);
		bool result = false;
		// The player must be in the attacking half with |x| < 27 and 26 < |z| < 52.5, outside the
		// box between the goal line and GoalAreaWidth in from it.
		if (base.ready(currentBaller, ai, arg) && currentBaller.team.attackForward.z * currentBaller.transform.position.z > 0f && !(num > 0f && num < GM.current.field.GoalAreaLength * 0.5f && num2 > GM.current.field.Length * 0.5f - GM.current.field.GoalAreaWidth && num2 < GM.current.field.Length * 0.5f) && num > 0f && num < 27f && num2 > 26f && num2 < 52.5f)
		{
			result = true;
		}
		return result;
	}

	public bool qjp(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return base.ready(currentBaller, ai, arg);
	}
}
