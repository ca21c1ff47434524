/*
 * Places a small tip at the mouse: the pointer is converted into the local space of the given
 * transform's RectTransform through the UI canvas's world camera, the offset is added, and the
 * text is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORASmallTipBoard : MonoBehaviour {

	[SerializeField]
	protected RectTransform tip_;
	[SerializeField]
	public Text tipText_;
	public void ShowTip(string memo, Transform thisTrans, Vector2 Offset)
	{
		tip_.localPosition = CurrMousePosition(thisTrans) + Offset;
		tipText_.text = memo;
	}

	Vector2 CurrMousePosition(Transform thisTrans)
	{
		Vector2 pos;
		RectTransformUtility.ScreenPointToLocalPointInRectangle(thisTrans.GetComponent<RectTransform>(), Input.mousePosition, CMM.current.ui.canvas.worldCamera, out pos);
		return pos;
	}
}
