
/// <summary>
/// Sends two int arrays, card ids and card abilities, to the card handler; syncToMemory only calls
/// the base class.
/// </summary>
public class UpdateCardAbilityWrapper : SyncToMemoryObject
{
	[CCAsyncRequest]
	public int[] cardIds;

	[CCAsyncRequest]
	public int[] cardAbilitys;

	public UpdateCardAbilityWrapper()
	{
		route = "game.cardHandler.updateCardAbility";
	}

	public override void syncToMemory()
	{
		base.syncToMemory();
	}
}
