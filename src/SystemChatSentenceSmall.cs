/*
 * Small world-style sentence that marks itself as a system message through isSystem.
 */
using UnityEngine;

public class SystemChatSentenceSmall : WorldChatSentenceSmall {

	public SystemChatSentenceSmall(){
		isSystem = true;
	}

}
