/*
 * Self variant of the league bubble; its constructor sets selfValue to 1.
 */
using UnityEngine;
  	
public class LeagueChatSentenceSelf : LeagueChatSentence
{
	public LeagueChatSentenceSelf ()
	{
		selfValue = 1;
	}
}
