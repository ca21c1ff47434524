/*
 * A WorldChatSentenceSmall whose constructor sets replaceStr1 to fully transparent padding text.
 */
using UnityEngine;

public class BigHornChatSentenceSmall : WorldChatSentenceSmall
{
    public BigHornChatSentenceSmall()
    {
        replaceStr1 = "<color=#00000000>，，，，，，，，，，，，，</color>";
    }
}
