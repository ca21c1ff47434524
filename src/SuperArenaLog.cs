/// <summary>
/// Inherits every ArenaLog field unchanged and adds no members.
/// </summary>
public class SuperArenaLog:ArenaLog
{
}
