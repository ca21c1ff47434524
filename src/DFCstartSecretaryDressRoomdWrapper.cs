/// <summary>
/// Sends the startSecretaryDressRoom route and copies the returned secretaryOpenState onto the
/// current player club after the base sync.
/// </summary>
public class DFCstartSecretaryDressRoomdWrapper : PRIVORASyncToMemoryObject
{
    public DFCstartSecretaryDressRoomdWrapper()
    {
        route = "game.clothRoomHandler.startSecretaryDressRoom";
    }
  
    [PRIVORAAsyncResponse]
    public bool secretaryOpenState;
    

    public override void syncToMemory()
    {
        base.syncToMemory();
        DFCGM.current.PRIVORAPlayerClub.secretaryOpenState = secretaryOpenState;
       
    }
}
