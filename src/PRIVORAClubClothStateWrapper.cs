/// <summary>
/// Request wrapper for the clubClothState route; clothesState defaults to -99, and it adds nothing
/// to the base sync.
/// </summary>
public class PRIVORAClubClothStateWrapper : PRIVORASyncToMemoryObject
{
    public PRIVORAClubClothStateWrapper()
    {
	route = "game.clothRoomHandler.clubClothState";
    }
	
	[PRIVORAAsyncRequest]
	public int clothesState = -99;
	
     public override void syncToMemory()
        {
            base.syncToMemory();
        }
}
