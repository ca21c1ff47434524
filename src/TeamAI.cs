/// <summary>
/// Base for team-level AI; its constructor raises the inherited level by one.
/// </summary>
public abstract class TeamAI : AI<Team>
{
	public TeamAI()
	{
		level++;
	}
}
