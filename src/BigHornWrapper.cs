/*
 * Suona chat request wrappers. BigHornWrapper sends chatInfo on the send route, then notifies the
 * player club's listeners after the base sync. FirstBigHornWrapper calls the open route and runs
 * only the base sync.
 */
using UnityEngine;

public class BigHornWrapper:SyncToMemoryObject{
    public BigHornWrapper(){
        route="game.chatHandler.sendSuonaChatInfo";
    }
    [CCAsyncRequest]
    public string chatInfo;
    public override void syncToMemory(){
        base.syncToMemory();
        GM.current.playerClub.invokeEventListeners();
    }
}

public class FirstBigHornWrapper:SyncToMemoryObject{
    public FirstBigHornWrapper(){
        route="game.chatHandler.openSuonaChat";
    }

    public override void syncToMemory(){
        base.syncToMemory();
    }
}
