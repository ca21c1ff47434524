/*
 * Small league bubble that inherits WorldChatSentenceSmall unchanged.
 */
using UnityEngine;

public class LeagueChatSentenceSmall : WorldChatSentenceSmall
{

    
}
