/*
 * Wraps a serialized UI Text so callers can set its string and color, and caches this object's
 * RectTransform on Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class DFCGKName : MonoBehaviour {
	[SerializeField]
	Text radioText;

	public RectTransform rectTrans { get; private set; }

	void Awake() {
		this.rectTrans = this.transform as RectTransform;
	}

	public void setText(string txt) {
		this.radioText.text = txt;
	}

	public void setTextColor(Color color) {
		this.radioText.color = color;
	}
}
