/*
 * Every frame, forces the big skill-effect object to the one assigned in the inspector and holds
 * team A's points at 99.
 */
using UnityEngine;

public class FXTestController : MonoBehaviour {
	[SerializeField]
	GameObject fxGameObject_;
	void LateUpdate () {
		if (prefabs.Ballers.SkillFXBigObj != fxGameObject_) {
			prefabs.Ballers.SkillFXBigObj = fxGameObject_;
		}
		CoreGameManager.current.teamA.data.points = 99;
	}
}
