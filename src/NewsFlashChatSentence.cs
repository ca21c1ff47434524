/*
 * Chat bubble type that adds nothing to ChatSentence.
 */
using UnityEngine;

public class NewsFlashChatSentence : ChatSentence
{


}
