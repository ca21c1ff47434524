/// <summary>
/// Lineup subclass that adds no members, giving the golden awards match lineup its own type.
/// </summary>
public class GoldenAwardsMatchLineupData : Lineup
{

}
