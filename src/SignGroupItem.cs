/*
 * A row container; SignBoard adds SignItems under the transform that contentTrans returns.
 */
using UnityEngine;
using UnityEngine.UI;

public class SignGroupItem : MonoBehaviour {

	[SerializeField]
	RectTransform contentTrans_;
	private SignClock[] signClocks;

	public RectTransform contentTrans() {
		return contentTrans_;
	}
}
