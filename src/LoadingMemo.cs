/// <summary>
/// Loading-screen tip: the text, two avatars and a country with its name and memo.
/// </summary>
public class LoadingMemo : BaseTipData
{
    [CCTableCol]
    public int avatarId1;
    [CCTableCol]
    public int avatarId2;
    [CCTableCol]
    public int countryId;
    [CCTableCol]
    public string countryName;
    [CCTableCol]
    public string countryMemo;
}
