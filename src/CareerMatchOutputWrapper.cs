/// <summary>
/// Career match settlement; also sends our team's statistics in MatchData.NameKeys order.
/// </summary>
public class CareerMatchOutputWrapper : MatchSettlementWrapper
{
    [CCAsyncRequest]
    public float[] returnValues;
}
