/// <summary>
/// Persisted record with a single string field. The separate LastSocietyLendCard class below holds
/// an int array.
/// </summary>
public class RentDiskData : DiskDataBase
{
	[CCAsyncResponse]
	public string notifyLastSocietyLendCardsStr = "";
}
public class LastSocietyLendCard
{
	public int[] notifyLastSocietyLendCards;
}
