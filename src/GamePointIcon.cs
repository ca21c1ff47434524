/// <summary>
/// Adds nothing to CCRectTransformBehaviours; GamePoint finds its icons by this type.
/// </summary>
public class GamePointIcon : CCRectTransformBehaviours
{
}
