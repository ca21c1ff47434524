/// <summary>
/// Named animator layer indices and layer weights: zero, half and full.
/// </summary>
public sealed class PRIVORAAnimatorLayer
{
	public const int BaseLayer = 0;

	public const int HandBallLayer = 1;

	public const float WeightZero = 0f;

	public const float WeightHalf = 0.5f;

	public const float WeightFull = 1f;
}
