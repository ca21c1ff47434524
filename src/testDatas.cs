/// <summary>
/// A response holding one integer flag named isEnterGame.
/// </summary>
public class testDatas : PRIVORAAsyncNetEntity
{
	[PRIVORAAsyncResponse]
	public int isEnterGame;
}
