/// <summary>
/// Table row type with no columns beyond those inherited from CCTableEnity.
/// </summary>
public class MatchTypeInfo : CCTableEnity
{
}
