/// <summary>
/// Entity whose five int fields each carry both table-column and async-response attributes: id,
/// three weights and money.
/// </summary>
public class QualifyRandomCard : PRIVORAAsyncNetEntity
{
	[PRIVORATableCol]
	[PRIVORAAsyncResponse]
	public int id;
	[PRIVORATableCol]
	[PRIVORAAsyncResponse]
	public int orangeWeight;
	[PRIVORATableCol]
	[PRIVORAAsyncResponse]
	public int diamondWeight;
	[PRIVORATableCol]
	[PRIVORAAsyncResponse]
	public int godWeight;
	[PRIVORATableCol]
	[PRIVORAAsyncResponse]
	public int money;
}
