/*
 * League chat bubble that adds nothing to BigChatSentence.
 */
using UnityEngine;

public class LeagueChatSentence : BigChatSentence
{


}
