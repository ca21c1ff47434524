/// <summary>
/// Golden-awards rote table row (PRIVORACardBase.GoldenRotes).
/// </summary>
public class PRIVORAGoldenRote : PRIVORAAsyncNetEntity
{
}
