/// <summary>
/// Accepts the possessor in its attacking half inside the box 0 &lt; |x| &lt; 27, 26 &lt; |z| &lt;
/// 52.5, but outside the goal-area rectangle derived from the field dimensions.
/// </summary>
public class TheDangerAreaAndOutGoalAreaAICondition : PossingBallAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		if (IFix.WrappersManagerImpl.IsPatched(18436))
		{
			return IFix.WrappersManagerImpl.GetPatch(18436).__Gen_Wrap_99(this, currentBaller, ai, arg);
		}
		float absX = global::UnityEngine.Mathf.Abs(currentBaller.transform.position.x);
		float absZ = global::UnityEngine.Mathf.Abs(currentBaller.transform.position.z);
		bool result = false;
		// The excluded rectangle is |x| < GoalAreaLength/2 with |z| between Length/2 −
		// GoalAreaWidth and Length/2. For example, 18, 100 and 6 exclude |x| < 9 and 44 < |z| <
		// 50.
		if (base.ready(currentBaller, ai, arg) && currentBaller.team.attackForward.z * currentBaller.transform.position.z > 0f && !(absX > 0f && absX < GM.current.field.GoalAreaLength * 0.5f && absZ > GM.current.field.Length * 0.5f - GM.current.field.GoalAreaWidth && absZ < GM.current.field.Length * 0.5f) && absX > 0f && absX < 27f && absZ > 26f && absZ < 52.5f)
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
