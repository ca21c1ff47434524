/// <summary>
/// Reuses AirRaidWarningAI unchanged, apart from raising its ratio by 0.11.
/// </summary>
public class AirInterceptAI : AirRaidWarningAI
{
	public AirInterceptAI()
	{
		ratio += 0.11f;
	}
}
