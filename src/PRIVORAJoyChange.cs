/*
 * Toggles the player change flag from clicks while team A defends. A first click sets
 * playerBegainChange and starts a half-second countdown; a click during the countdown clears the
 * flag, and Update sets it again when the countdown ends. When team A attacks instead, Update
 * clears the flag and stops the countdown.
 */
using System.Collections;

using UnityEngine;

using UnityEngine.EventSystems;

public class PRIVORAJoyChange : PRIVORAClickAndKeyshotBehaviour, IPointerDownHandler, IPointerUpHandler {
	bool      countDown_;

	float     deltaTime_;

	float     delayTime_            = 0.5f;

	protected override IEnumerator SyncClick() {
		if (PRIVORACoreGameManager.current.currentDefensingTeam == PRIVORACoreGameManager.current.teamA) {
			if (!this.countDown_) {
				PRIVORACoreGameManager.current.playerBegainChange    = true;

				this.countDown_                                  = true;

				this.deltaTime_                                  = 0;
			} else {
				PRIVORACoreGameManager.current.playerBegainChange    = false;
			}
		}

		yield return new WaitForEndOfFrame();
	}

	public void OnPointerDown(PointerEventData eventData) {

	}

	public void OnPointerUp(PointerEventData eventData) {

	}

	protected override void Update() {
		if (PRIVORACoreGameManager.current.currentDefensingTeam == PRIVORACoreGameManager.current.teamA) {
			if (countDown_) {
				if (deltaTime_ <= this.delayTime_) {
					// Advances by the fixed step on each Update call, so the countdown ends after
					// a number of frames rather than a measured real time.
					deltaTime_ += Time.fixedDeltaTime;
				} else {
					PRIVORACoreGameManager.current.playerBegainChange = true;

					this.countDown_                               = false;
				}
			}
		} else {
			if (PRIVORACoreGameManager.current.currentAttackingTeam == PRIVORACoreGameManager.current.teamA) {
				PRIVORACoreGameManager.current.playerBegainChange     = false;

				this.countDown_                                   = false;

				// The next defence starts with a fresh timer.
				this.deltaTime_                                   = 0;
			}
		}
	}
}
