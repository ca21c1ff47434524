/*
 * Chat sentence whose constructor only sets borderXOffset to 23.
 */
using UnityEngine;
using UnityEngine.UI;

public class SysHorseChatSentence: ChatSentence {
	public SysHorseChatSentence(){
		borderXOffset = 23;
	}
}
