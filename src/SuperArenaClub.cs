/// <summary>
/// Inherits every ArenaClub field unchanged and adds no members.
/// </summary>
public class SuperArenaClub:ArenaClub
{
}
