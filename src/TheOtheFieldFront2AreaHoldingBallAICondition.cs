/// <summary>
/// Accepts the possessor, or a holder that is also the receiving baller, in its attacking half,
/// with |x| between half GoalAreaLength and half field Width, and |z| between 33% and 66% of half
/// the field Length.
/// </summary>
public class TheOtheFieldFront2AreaHoldingBallAICondition : TapAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		if (IFix.WrappersManagerImpl.IsPatched(18421))
		{
			return IFix.WrappersManagerImpl.GetPatch(18421).__Gen_Wrap_99(this, currentBaller, ai, arg);
		}
		float absX = global::UnityEngine.Mathf.Abs(currentBaller.transform.position.x);
		float absZ = global::UnityEngine.Mathf.Abs(currentBaller.transform.position.z);
		// For example, a Length of 100 gives 16.5 < |z| < 33. All bounds are strict, so edge
		// positions fail.
		return ((currentBaller.isHolder() && currentBaller == CoreGameManager.current.receivingBaller) || currentBaller == CoreGameManager.current.possessingBaller) && currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0f && absX > GM.current.field.GoalAreaLength * 0.5f && absX < GM.current.field.Width * 0.5f && absZ > GM.current.field.Length * 0.5f * 0.33f && absZ < GM.current.field.Length * 0.5f * 0.66f;
	}

	public bool qjc(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return base.ready(currentBaller, ai, arg);
	}
}
