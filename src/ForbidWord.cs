/// <summary>
/// Table row with a single string column, character.
/// </summary>
public class ForbidWord:CCTableEnity
{
    [CCTableCol]
    public string character;
}
