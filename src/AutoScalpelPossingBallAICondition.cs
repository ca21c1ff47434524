/// <summary>
/// Passes only when the inherited through-pass check holds and the baller is either in the opponent
/// half, or outside the opposing goal area and less than 15 short of the z from getOutLineZ in its
/// attack direction.
/// </summary>
public class AutoScalpelPossingBallAICondition : ThroughPassAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		if (IFix.WrappersManagerImpl.IsPatched(18441))
		{
			return IFix.WrappersManagerImpl.GetPatch(18441).__Gen_Wrap_99(this, currentBaller, ai, arg);
		}
		bool nearOutLine = false;
		float outLineZ = CoreGameManager.current.getOutLineZ();
		float outLineGap = outLineZ - currentBaller.transform.position.z;
		// For example, attacking toward +z with an outline z of 30: at z 20 the gap is 10, so
		// nearOutLine is set; at z 35 the baller is already past the line and fails.
		if (((currentBaller.team.attackForward.z > 0f) ? (outLineZ > currentBaller.transform.position.z) : (currentBaller.transform.position.z > outLineZ)) && global::UnityEngine.Mathf.Abs(outLineGap) < 15f)
		{
			nearOutLine = true;
		}
		bool inOpponentHalf = false;
		int goalSide = (currentBaller.theOtherTeam.goalmouthCenterPoint.z > 0f) ? 1 : -1;
		// At z = 0 the division gives NaN, so the equality fails there.
		if (currentBaller.transform.position.z / global::UnityEngine.Mathf.Abs(currentBaller.transform.position.z) == goalSide && global::UnityEngine.Mathf.Abs(currentBaller.transform.position.z) > 0f)
		{
			inOpponentHalf = true;
		}
		// && binds tighter than ||, so the goal-area exclusion applies only to the near-outline
		// case, not to inOpponentHalf.
		return base.ready(currentBaller, ai, arg) && (!currentBaller.theOtherTeam.isInGoalArea(currentBaller.transform.position) && nearOutLine || inOpponentHalf);
	}

	public bool qju(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return base.ready(currentBaller, ai, arg);
	}
}
