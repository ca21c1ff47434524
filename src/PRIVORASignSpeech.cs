/// <summary>
/// Table row of an NPC id, speech flag, memo and number.
/// </summary>
public class PRIVORASignSpeech : PRIVORATableEnity
{
	[PRIVORATableCol]
	public int haveSpeech;
	[PRIVORATableCol]
	public int NPCId;
	[PRIVORATableCol]
	public string memo;
	[PRIVORATableCol]
	public int number;
}
