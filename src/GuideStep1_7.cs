/*
 * Overlay for guide 107 that polls on every frame. Once needGuide(107) is true, it reports a task
 * id and closes itself. Separately, on any frame where the shoot button check fails, it resets the
 * time scale and marks 107 closed.
 */
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 第三次新手引导射门
/// </summary>
public class GuideStep1_7 : GuideStepEvents {

	void Awake() {
	}

	void Update() {
		if (GM.current.playerClub.needGuide (107)) {
			GM.current.SendGuideTaskId("完成第三次新手引导射门");
			UIExtend.CCClose (transform, true);
		}
		//真正结束
		if (!CoreGameManager.current.joystickButtons.isShootButtonOK ()) {
			CoreGameManager.current.resetTimeScale ();

			GM.current.playerClub.closeGuide (107);
		}
	}
}
