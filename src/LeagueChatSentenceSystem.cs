/*
 * League system bubble whose constructor sets borderXOffset to 23; everything else comes from
 * ChatSentence.
 */
using UnityEngine;

public class LeagueChatSentenceSystem : ChatSentence
{
    public LeagueChatSentenceSystem()
    {
        borderXOffset = 23;
    }
}
