/// <summary>
/// Response entity whose fields are marked as async responses; it receives a fetter id and twelve
/// float attributes, named like the float columns of CardFetter.
/// </summary>
public class CardFetterServerAttribute : CCAsyncNetEntity
{
	[CCAsyncResponse]
	public int fetterId;

	[CCAsyncResponse]
	public float header;

	[CCAsyncResponse]
	public float shootStrength;

	[CCAsyncResponse]
	public float shoot;

	[CCAsyncResponse]
	public float passBall;

	[CCAsyncResponse]
	public float dribbling;

	[CCAsyncResponse]
	public float spot;

	[CCAsyncResponse]
	public float compete;

	[CCAsyncResponse]
	public float tackle;

	[CCAsyncResponse]
	public float catchSaves;

	[CCAsyncResponse]
	public float kickOff;

	[CCAsyncResponse]
	public float speed;

	[CCAsyncResponse]
	public float energy;
}
