/*
 * On enable, plays the goal sound once on a backup channel and sets camera shake to 1.1.
 */
using UnityEngine;

public class PRIVORAGoal_FX : MonoBehaviour {
	public PRIVORACameraShake cCCameraShake;

	void OnEnable() {
        CMM.current.playSoundEffectBackup5("Audio/goal_fx");

		CMM.current.soundEffectBackup5.loop = false;

		this.cCCameraShake.shake            = 1.1f;
	}
}
