/// <summary>
/// Table row with a single string column, character.
/// </summary>
public class ForbidClubName:CCTableEnity
{
    [CCTableCol]
    public string character;
}
