/// <summary>
/// Declares an empty CaptionCard class with no members.
/// </summary>
public class CaptionCard
{
}
