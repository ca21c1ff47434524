//*钻石兑换体力
public class EnergyExchangeWrapper:SyncToMemoryObject
{
    /// <summary>
    /// The request carries no fields; only the route and the base sync are used.
    /// </summary>
    public EnergyExchangeWrapper()
    {
        route = "game.playerHandler.diamondBuyEnergy";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
