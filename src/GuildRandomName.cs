/// <summary>
/// Defines a table row pairing a type code with one word.
/// </summary>
public class GuildRandomName : CCTableEnity
{
    [CCTableCol]
    public int type;//公会是2
    [CCTableCol]
    public string word;
}
