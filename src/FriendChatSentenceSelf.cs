/*
 * Variant of the friend chat bubble whose constructor sets selfValue to 1, which mirrors the
 * bubble's placement in load.
 */
using UnityEngine;
  	
public class FriendChatSentenceSelf : FriendChatSentence
{
	public FriendChatSentenceSelf ()
	{
		selfValue = 1;
	}
}
