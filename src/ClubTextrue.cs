/// <summary>
/// Table entity with no columns of its own beyond its base.
/// </summary>
public class ClubTextrue : CCTableEnity
{
}
