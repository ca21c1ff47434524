/// <summary>
/// Table row holding an NPC id, a speech flag, a memo and a number.
/// </summary>
public class SignSpeech : CCTableEnity
{
    [CCTableCol]
    public int haveSpeech;
    [CCTableCol]
    public int NPCId;
    [CCTableCol]
    public string memo;
    [CCTableCol]
    public int number;
}
