/// <summary>
/// Declares LanternRiddles as an Answer subtype that adds no members.
/// </summary>
public class LanternRiddles : Answer
{
}
