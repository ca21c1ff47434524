/// <summary>
/// Plain holder bundling a fetter id, its table row, server attribute values and on-fetter flags.
/// </summary>
public class CardFetterAllInfo
{
	public int fetterId;

	public CardFetter cardFetter;

	public bool flagOfIsOnFetter;

	public bool[] cardIsOnFetter;

	public CardFetterServerAttribute cardFetterServerAttribute;
}
