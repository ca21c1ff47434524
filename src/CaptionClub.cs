/// <summary>
/// A CCAsyncNetEntity holding a captionClubId and a groupMemo string.
/// </summary>
public class CaptionClub : CCAsyncNetEntity {

	[CCTableCol]
	public int captionClubId;
	[CCTableCol]
	public string groupMemo;
}
