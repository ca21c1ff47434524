
/// <summary>
/// Sends home and guest total ability values to the card handler; its syncToMemory only calls the
/// base class.
/// </summary>
public class UpdateLineupAbilityWrapper : SyncToMemoryObject
{
	[CCAsyncRequest]
	public int homeTatolAbility;

	[CCAsyncRequest]
	public int guestTatolAbility;

	public UpdateLineupAbilityWrapper()
	{
		route = "game.cardHandler.updateLineupAbility";
	}

	public override void syncToMemory()
	{
		base.syncToMemory();
	}
}
