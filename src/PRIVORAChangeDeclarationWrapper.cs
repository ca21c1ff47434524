/// <summary>
/// Sends a declaration string to changeDeclaration; the sync step only runs the base class and
/// changes no club state.
/// </summary>
public class PRIVORAChangeDeclarationWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public string declaration;
    public PRIVORAChangeDeclarationWrapper()
	{
		route = "game.societyHandler.changeDeclaration";
	}

	public override void syncToMemory()
	{
        base.syncToMemory();
    }
}
