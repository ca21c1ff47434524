/// <summary>
/// True only in Normal match state once matchElapsedTimeByGame reaches 1200. In any other state,
/// such as FreeKick, the result is false regardless of time.
/// </summary>
public class TheGameTimeMoreThan20MinsAICondition : TapAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		if (IFix.WrappersManagerImpl.IsPatched(18435))
		{
			return IFix.WrappersManagerImpl.GetPatch(18435).__Gen_Wrap_99(this, currentBaller, ai, arg);
		}
		return CoreGameManager.current.matchState == MatchState.Normal && CoreGameManager.current.matchElapsedTimeByGame >= 1200f;
	}

	public bool qjo(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return base.ready(currentBaller, ai, arg);
	}
}
