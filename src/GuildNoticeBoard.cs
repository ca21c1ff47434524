/*
 * Shows the notice text passed to Load; its close button plays the hit sound and closes the board.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildNoticeBoard : CCMaskBehaviour {
	
	[SerializeField]
	protected Button close_;
	
	[SerializeField]
	protected Text content_;
	
	public void Load(string info) {
		close_.onClick.AddListener(click);
		content_.text = info;
	}
	
	private void click() {
		CMM.current.playSoundEffect("Audio/hitButton");
		UIExtend.CCClose(transform, true);
	}
}
