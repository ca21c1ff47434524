/// <summary>
/// Base possession check, plus the ratio hpValue / data.energy below 0.5.
/// </summary>
public class PossingBallAndEnergyLessPer50AICondition : PossingBallAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return base.ready(currentBaller, ai, arg) && currentBaller.hpValue / currentBaller.data.energy < 0.5f;
	}
}
