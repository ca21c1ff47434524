/*
 * Lets a key, or an optional second key, press the inherited button. It fires onClick, plays a
 * short pressed animation when an animator exists, then ignores the keys for a while.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public abstract class CCClickAndKeyshotBehaviour : CCButtonClickBehaviour {
		[SerializeField]
		protected KeyCode keyCode;
		[SerializeField]
		protected KeyCode keyCode2;

		private bool keyPressed_;
		private float elapsedTime_;

		private IEnumerator exeAnimation(){
				btn_.animator.SetBool (btn_.animationTriggers.pressedTrigger, true);
				yield return new WaitForSeconds (0.1f);
				btn_.animator.SetBool (btn_.animationTriggers.normalTrigger, true);
		}

		protected virtual void Update () {
				if (!keyPressed_) {
						// A keyCode2 of KeyCode.None, value 0, is skipped.
						if (Input.GetKey(keyCode) || keyCode2 != 0 && Input.GetKey(keyCode2)) {
								keyPressed_ = true;
								btn_.onClick.Invoke ();
								if (btn_.animator != null)
										StartCoroutine (exeAnimation ());
						}
				}
				if (keyPressed_) {
						// The lockout adds a fixed 0.04 per frame rather than elapsed time, so it
						// clears on the 13th frame (0.52). Its real length depends on frame rate.
						elapsedTime_ += 0.04f;
						if(elapsedTime_ > 0.5f)
						{
								elapsedTime_ = 0;
								keyPressed_ = false;
						}
				}
		}
}
