/// <summary>
/// A row with a caption club id and a group memo text.
/// </summary>
public class PRIVORACaptionClub : PRIVORAAsyncNetEntity
{
    [PRIVORATableCol]
    public int captionClubId;

    [PRIVORATableCol]
    public string groupMemo;
}
