/// <summary>
/// Ready when the inherited check passes and hpValue is below half of the data's energy value.
/// </summary>
public class PRIVORAPossingBallAndEnergyLessPer50AICondition : PRIVORAPossingBallAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		if (base.ready(currentBaller, ai, arg) && currentBaller.hpValue / currentBaller.data.energy < 0.5f)
		{
			return true;
		}
		return false;
	}
}
