/*
 * Press-and-release handler for a speak button. Pressing only shows a "not yet available" message.
 * Releasing or leaving the button, when a speakAvatar_ exists, closes it, ends recording and
 * resumes background music.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SpeakInput : MonoBehaviour
	, IPointerDownHandler
	, IPointerUpHandler
	, IPointerExitHandler    {

	SpeakAvatar speakAvatar_;

	[SerializeField] RectTransform normalTrans_;
	[SerializeField] RectTransform busyTrans_;

	public void OnPointerDown (PointerEventData eventData)
	{
        CMM.current.ui.showSingletonMessage (l.localize ("该功能暂未开启！"), 1.5f);

    }


	public void OnPointerUp (PointerEventData eventData)
	{
		if (speakAvatar_ != null) {
			UIExtend.CCClose (speakAvatar_.transform,true);
			GM.current.im.endRecording ();
			CMM.current.goonMusic (CMM.current.backgroudMusic);
			CMM.current.canPlayBackGround = true;
		}
	}

	/// <summary>
	/// Does the same teardown as OnPointerUp, so dragging off the button counts as a release.
	/// </summary>
	public void OnPointerExit (PointerEventData eventData)
	{
		if (speakAvatar_ != null) {
			UIExtend.CCClose (speakAvatar_.transform,true);
			GM.current.im.endRecording ();
			CMM.current.goonMusic (CMM.current.backgroudMusic);
			CMM.current.canPlayBackGround = true;
		}
	}

}
