
/// <summary>
/// Challenge-match request carrying a career small id and a match type, both stored only in encoded
/// form through encryptInt and read back through decryptInt; the reply gives an output item count.
/// </summary>
public class TopspeedMatchWrapper : SyncToMemoryObject
{
	private long careerSmallId_;

	private long matchType_;

	[CCAsyncResponse]
	public int outputItemsCount;

	[CCAsyncRequest]
	[CCEncrypt]
	public int careerSmallId
	{
		get
		{
			return decryptInt(careerSmallId_);
		}
		set
		{
			careerSmallId_ = encryptInt(value);
		}
	}

	[CCAsyncRequest]
	[CCEncrypt]
	public int matchType
	{
		get
		{
			return decryptInt(matchType_);
		}
		set
		{
			matchType_ = encryptInt(value);
		}
	}

	public TopspeedMatchWrapper()
	{
		route = "game.matchHandler.challengeMatch";
	}
}
