/*
 * Reads the redeem-code open state from the settings route into redeemState. syncToMemory adds
 * nothing beyond the base sync, so callers read the value from the wrapper itself.
 */
using UniLinq;

public class PRIVORARedeemCodeOpenStateWrapper : PRIVORASyncToMemoryObject{
    [PRIVORAAsyncResponse]
    public int redeemState;

	public PRIVORARedeemCodeOpenStateWrapper(){
        route = "game.settingHandler.redeemCodeOpenState";
	}
	
	/// <summary> 内存同步 </summary>
	public override void syncToMemory(){
		base.syncToMemory();        
	}

}
