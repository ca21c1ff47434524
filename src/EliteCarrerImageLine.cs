/*
 * Draws a three-segment connector line from a start point to the point held by endTrans_. The
 * first segment ends at the start point, the middle segment is turned to a diagonal or a vertical,
 * and the last segment is anchored at the end point. DrawEnd stores the end in world and canvas
 * space, and DrawStart reads those stored values, so Start calls DrawEnd before any DrawStart can
 * use them. DrawStart also greys the segments when leagueId is above the open elite career id.
 */
using UnityEngine;
using ImageLineExtend;

public partial class EliteCarrerImageLine : MonoBehaviour {

	[SerializeField]
	private RectTransform endTrans_;

	/// <summary>
	/// Children 0, 1 and 2 are taken as the first, middle and last segment, so the child order in
	/// the hierarchy decides which piece plays which part.
	/// </summary>
	private RectTransform line0_;
	private RectTransform line1_;
	private RectTransform line2_;

	/// <summary>
	/// These are Z rotations for the middle segment: -45 or 45 degrees for a diagonal and -90 or 90
	/// for a vertical. Which one is used depends on whether the start is above the end.
	/// </summary>
	private Quaternion Angle45 =  Quaternion.Euler(new Vector3(0, 0, -45));
	private Quaternion Angle90 =  Quaternion.Euler(new Vector3(0, 0, -90));
	private Quaternion Angle135 =  Quaternion.Euler(new Vector3(0, 0, 45));
	private Quaternion Angle90d =  Quaternion.Euler(new Vector3(0, 0, 90));

	private const float MaxAngle = 45;
	private const float MinWidth = 100;

	private Vector2 startWorldPos_;
	private Vector2 endWorldPos_;
	private Vector2 endCanvasPos_;


	// Use this for initialization
	void Awake () {

		// Start, and with it the first DrawEnd, runs only once the object is activated again.
		gameObject.SetActive(false);


		line0_ = transform.GetChild(0) as RectTransform;
		line1_ = transform.GetChild(1) as RectTransform;
		line2_ = transform.GetChild(2) as RectTransform;

	}

	void Start() {
		DrawEnd(endTrans_.position);
	}

	public void DrawStart(Vector3 worldPos, int leagueId) {

		if (GM.current.playerClub.getCurrentOpenEliteCareerBigId() < leagueId) {
			line0_.gameObject.GetComponent<UnityEngine.UI.Image>().color = UnityEngine.Color.gray;
			line1_.gameObject.GetComponent<UnityEngine.UI.Image>().color = UnityEngine.Color.gray;
			line2_.gameObject.GetComponent<UnityEngine.UI.Image>().color = UnityEngine.Color.gray;
		} else {
			line0_.gameObject.GetComponent<UnityEngine.UI.Image>().color = new Color(220, 255, 0);
			line1_.gameObject.GetComponent<UnityEngine.UI.Image>().color = new Color(220, 255, 0);
			line2_.gameObject.GetComponent<UnityEngine.UI.Image>().color = new Color(220, 255, 0);
		}

		startWorldPos_ = worldPos;

		line0_.setWorldPosRight(worldPos);

		float aa = 0;

	

		Vector2 dis = startWorldPos_ - endWorldPos_;
		// This is the direction from end to start in degrees, made absolute so it falls between 0
		// and 180. A start level with the end and to its right gives 0; a start straight above
		// gives 90.
		float angle =  Mathf.Abs(Mathf.Atan2(dis.y, dis.x) * 180 / Mathf.PI);

		// This is the vertical gap between the first and last segments in canvas units, which the
		// middle segment has to bridge.
		float lineDetalY = Mathf.Abs(line2_.anchoredPosition.y - line0_.anchoredPosition.y);

		line0_.setWidth(MinWidth + aa);

		//最远可达到的终点
		Vector2 farthestCanvasPos = new Vector2(line0_.anchoredPosition.x - line0_.rect.width - lineDetalY, line2_.anchoredPosition.y);

		// The left end of the first segment is where the middle segment begins.
		Vector2 middleCanvasPos = new Vector2(line0_.anchoredPosition.x - line0_.rect.width, line0_.anchoredPosition.y);

		// When that left end already lies past the end point, the first segment collapses to zero
		// width and both points are recomputed.
		if (middleCanvasPos.x < endCanvasPos_.x) {
			line0_.setWidth(0 + aa);
			//尝试重新计算
			farthestCanvasPos = new Vector2(line0_.anchoredPosition.x - line0_.rect.width - lineDetalY, line2_.anchoredPosition.y);
			middleCanvasPos = new Vector2(line0_.anchoredPosition.x - line0_.rect.width, line0_.anchoredPosition.y);
		}


		line1_.anchoredPosition = middleCanvasPos;

		// The 45 degree diagonal is used only when the angle is below MaxAngle and its far end
		// stays right of the end point. A diagonal spanning gap d has length sqrt(2)·d; for
		// example, d = 50 gives about 70.7.
		if (angle < MaxAngle && farthestCanvasPos.x > endCanvasPos_.x) {

			line1_.localRotation = startWorldPos_.y > endWorldPos_.y ? Angle135 : Angle45;
			line1_.setWidth(Mathf.Sqrt(2 * lineDetalY * lineDetalY) + aa);

			line2_.setWidth(Mathf.Abs(line2_.anchoredPosition.x - line2_.rect.width - farthestCanvasPos.x));
		} else {
			// Otherwise the middle segment stands vertical, and its length equals the gap between
			// the segments.
			line1_.localRotation = startWorldPos_.y > endWorldPos_.y ? Angle90d : Angle90;
			line1_.setWidth(Mathf.Abs(line2_.anchoredPosition.y - line0_.anchoredPosition.y) + aa);
			line2_.setWidth(Mathf.Abs(line2_.anchoredPosition.x - line2_.rect.width - line1_.anchoredPosition.x) );
		}

		// The last segment is re-anchored at the stored end after its width changes, and this
		// refreshes endCanvasPos_.
		line2_.setWorldPosLeft(endWorldPos_, out endCanvasPos_);
		
		DrawEnd(endTrans_.position);
	}


	//结束位置
	public void DrawEnd(Vector2 worldPos)
	{
		// The end is kept in world space for the angle test, and in canvas space through the out
		// parameter.
		endWorldPos_ = worldPos;
		line2_.setWorldPosLeft(worldPos, out endCanvasPos_);

		return;
	}
}
