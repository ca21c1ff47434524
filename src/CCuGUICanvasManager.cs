/*
 * On start, sets the sibling CanvasScaler to scale with screen size against a 960 by 640 reference
 * at 72 pixels per unit.
 */
using UnityEngine;
using UnityEngine.UI;

public class CCuGUICanvasManager : MonoBehaviour {

	private void Start () {

		CanvasScaler cv = GetComponent<CanvasScaler>();
		cv.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
		cv.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
		cv.referencePixelsPerUnit = 72f;
		cv.referenceResolution = new Vector2 (width, height);
	}

  public const float width = 960f;

  public const float height = 640f;
}
