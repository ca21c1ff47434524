
/// <summary>
/// Request with no fields, sent to the card turntable update route.
/// </summary>
public class getCardTurntableUpDate : SyncToMemoryObject
{
	public getCardTurntableUpDate()
	{
		route = "game.festivalHandler.getCardTurntableUpdate";
	}
}
