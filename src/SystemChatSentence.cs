/*
 * Chat sentence subclass that adds nothing; its constructor is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class SystemChatSentence: ChatSentence {
	public SystemChatSentence(){
	}
}
