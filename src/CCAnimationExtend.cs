/*
 * Animates a Text counting from one integer to another in timed steps. It keeps a single shared
 * coroutine for all texts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public static class CCAnimationExtend {

		private static IEnumerator setTextValueIEnumerator_;

		public static void startProgressAnimation(this Text text,int oldValue,int newValue,int stepCount = 10,float stepInterval = 0.04f){
				// Only one animation runs at a time. The stored coroutine is stopped through this
				// text, and this text jumps to newValue before the new run starts.
				if (setTextValueIEnumerator_ != null) {
						text.StopCoroutine (setTextValueIEnumerator_);
						text.text = newValue.ToString ();
				}
				setTextValueIEnumerator_ = startTextProgressAnimation (text, oldValue, newValue, stepCount, stepInterval);
				text.StartCoroutine (setTextValueIEnumerator_);
		}

		private static IEnumerator startTextProgressAnimation(Text text,int oldValue,int newValue,int stepCount,float stepInterval){
				// Integer division gives the step. For 0 to 100 in 10 steps, the step is 10. For 0
				// to 5, it is 0, so the whole difference becomes one step. Each value waits
				// stepInterval of unscaled time, and the last line snaps to newValue.
				int stepValue = (newValue - oldValue) / stepCount;
				int tempValue = oldValue;
				if (stepValue == 0)
						stepValue = (newValue - oldValue);
				if (stepValue == 0)
						stepValue = 1;
				// If the old and new values are equal, the value is shown once and the loop ends.
				while ((newValue >= oldValue) && tempValue <= newValue || (newValue < oldValue) && tempValue >= newValue) {
						text.text = tempValue.ToString ();
						float timer = 0;
						while (timer <= stepInterval) {
								timer += Time.unscaledDeltaTime;
								yield return new WaitForEndOfFrame ();
						}
						tempValue += stepValue;
				}
				text.text = newValue.ToString ();
		}
}
