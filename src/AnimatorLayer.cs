/// <summary>
/// Holds shared animator layer indices and standard layer weights as constants.
/// </summary>
public sealed class AnimatorLayer
{
    public const int BaseLayer = 0;
    public const int HandBallLayer = 1;

    public const float WeightZero = 0f;
    public const float WeightHalf = 0.5f;
    public const float WeightFull = 1f;
}
