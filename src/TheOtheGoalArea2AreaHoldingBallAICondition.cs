/// <summary>
/// Accepts the possessor, or a receiving holder, in its attacking half within fixed strict bounds:
/// 20.16 &lt; |x| &lt; 34 and 26 &lt; |z| &lt; 52.5.
/// </summary>
public class TheOtheGoalArea2AreaHoldingBallAICondition : TapAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		if (IFix.WrappersManagerImpl.IsPatched(18420))
		{
			return IFix.WrappersManagerImpl.GetPatch(18420).__Gen_Wrap_99(this, currentBaller, ai, arg);
		}
		float absX = global::UnityEngine.Mathf.Abs(currentBaller.transform.position.x);
		float absZ = global::UnityEngine.Mathf.Abs(currentBaller.transform.position.z);
		return ((currentBaller.isHolder() && currentBaller == CoreGameManager.current.receivingBaller) || currentBaller == CoreGameManager.current.possessingBaller) && currentBaller.team.attackForward.z * currentBaller.transform.position.z > 0f && absX > 20.16f && absX < 34f && absZ > 26f && absZ < 52.5f;
	}

	/// <summary>
	/// Calls the inherited check alone, skipping the zone and role tests.
	/// </summary>
	public bool qjb(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return base.ready(currentBaller, ai, arg);
	}
}
