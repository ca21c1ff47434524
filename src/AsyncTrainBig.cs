
/// <summary>
/// Response data that adds a train id and a MatchTrain array to the inherited activity data.
/// </summary>
public class AsyncTrainBig : AsyncActivityMatchBigData
{
	[CCAsyncResponse]
	public int trainBigId;

	[CCAsyncResponse]
	public MatchTrain[] matchTrain;
}
