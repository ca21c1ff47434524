/// <summary>
/// Asks the getCanPayFlag route for the integers isCanPay and paycode; syncToMemory runs IFix patch
/// 21398 when present and otherwise the base sync.
/// </summary>
public class IsCanPay : SyncToMemoryObject
{
    [CCAsyncResponse]
    public int isCanPay;
    [CCAsyncResponse]
    public int paycode;

    public IsCanPay()
    {
        this.route = "game.paymentHandler.getCanPayFlag";
    }

    public override void syncToMemory()
    {
if (IFix.WrappersManagerImpl.IsPatched(21398))
{
IFix.WrappersManagerImpl.GetPatch(21398).__Gen_Wrap_2(this);
return;
}
        base.syncToMemory();
    }

    public void tos()
    {
        base.syncToMemory();
    }
}
