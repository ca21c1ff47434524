/// <summary>
/// Subclass of MatchSettlementWrapper that adds no members of its own.
/// </summary>
public class TopspeedMatchOutputWrapper : MatchSettlementWrapper
{
}
