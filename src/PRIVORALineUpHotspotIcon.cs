/// <summary>
/// Table entity with no columns of its own; anything it carries comes from PRIVORATableEnity.
/// </summary>
public class PRIVORALineUpHotspotIcon : PRIVORATableEnity
{
}
