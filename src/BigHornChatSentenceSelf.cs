/*
 * A BigHornChatSentence whose constructor sets selfValue to 1.
 */
using UnityEngine;

public class BigHornChatSentenceSelf : BigHornChatSentence
{
    public BigHornChatSentenceSelf()
    {
        selfValue = 1;
    }
	
}
