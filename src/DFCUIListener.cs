/*
 * Dims the sibling joystick button group every frame unless the selected baller's first skill
 * reports its tap condition ready and the match state is Normal. Start caches the CanvasGroup
 * once, and Update then sets alpha to 0.3 when blocked or 0.8 otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 判断能否tap球员
/// </summary>
public class DFCUIListener : MonoBehaviour {

	private PRIVORAJoystickButtons coreButtons_;
	private CanvasGroup canvasGroup_;

	void Start() {
		// Expects a sibling branch holding PRIVORAJoystickButtons with a CanvasGroup on it.
		coreButtons_ = transform.parent.GetComponentInChildren<PRIVORAJoystickButtons> ();
		canvasGroup_ = coreButtons_.transform.GetComponent<CanvasGroup> ();
	}

	void Update() {
		var ai = PRIVORACoreGameManager.current.selectedBaller.findSkillAI();
		if (!PRIVORACoreGameManager.current.selectedBaller.data.skills[0].tapAICondition.ready (PRIVORACoreGameManager.current.selectedBaller, ai, null) || PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal) {
			canvasGroup_.alpha = 0.3f;
			return;
		}
		canvasGroup_.alpha = 0.8f;
	}
}
