/*
 * Small system sentence that sets replaceStr1 to a fixed rich-text string.
 */
using UnityEngine;

public class SysHorseChatSentenceSmall : SystemChatSentenceSmall {

	public SysHorseChatSentenceSmall(){
		replaceStr1 = "<color=#00000000>，，，，，，，，，，，，，</color>";
	}
}
