/*
 * Shows one fetter attribute as a percentage, red once the value is exactly 120 above its base and
 * yellow otherwise, and animates an up arrow when the value changed since the last display.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardFetterLevelUpTextItem : MonoBehaviour {

	[SerializeField] protected Text        text_;
	[SerializeField] protected Image       upImage_;

	void Start () {
		
	}

	public void loadData(string propName, int value, int oldValue, int initValue) {
		upImage_.gameObject.SetActive (false);
		Vector3 yuanPosition = upImage_.transform.localPosition;
		text_.text = string.Format (initValue + 120 == value ? "{0}:<color=red>+{1}%</color>  " : "{0}:<color=yellow>+{1}%</color>  ", propName, value);
		if (value != oldValue) {
			upImage_.gameObject.SetActive (true);
			upImage_.transform.stopAllAction();
			upImage_.transform.CCSetAllAlpha(1f);
			// The arrow starts 5 units below its rest spot, rises 10 in 0.2 s and snaps back, ten
			// times, about 2 s in all.
			Vector3 yuanpp = yuanPosition - Vector3.up * 5;
			upImage_.transform.runAction (
				new CCSequence (new CCRepeat (new CCSequence (new CCMoveTo (yuanpp + Vector3.up * 10, 0.2f),
					new CCMoveTo (yuanpp, 0)), 10)));
			// After a 2 s delay the arrow fades out and is hidden, ending in step with the
			// bobbing.
			upImage_.transform.runAction (new CCSequence(new CCDelayTime(2),new CCFadeTo(0, 0.1f),new CCCallFunc(delegate {
				upImage_.gameObject.SetActive(false);
			})));
		}




	}

}
