/// <summary>
/// Request object for the card level upgrade route; its four request fields default to -99, and
/// after syncing to memory it notifies the player club's event listeners.
/// </summary>
public class CardLevelUpgradeWrapper : SyncToMemoryObject
{
	[CCAsyncRequest]
	public int cardId = -99;
	
	[CCAsyncRequest]
	public int itemId = -99;
	
	[CCAsyncRequest]
	public int itemNum = -99;
	
	[CCAsyncRequest]
	public int cardAbility = -99;
	
	public CardLevelUpgradeWrapper()
	{
		route = "game.cardHandler.cardLevelUpgrade";
	}	
	
	public override void syncToMemory ()
	{
		base.syncToMemory();
		GM.current.playerClub.invokeEventListeners();
	}
}
