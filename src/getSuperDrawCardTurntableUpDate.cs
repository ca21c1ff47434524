
/// <summary>
/// Request with no fields, sent to the super draw turntable update route.
/// </summary>
public class getSuperDrawCardTurntableUpDate : SyncToMemoryObject
{
	public getSuperDrawCardTurntableUpDate()
	{
		route = "game.festivalHandler.getSuperDrawCardTurntableUpDate";
	}
}
