/*
 * Drag handler for a joystick knob. It turns the pointer's offset from the pad's screen centre
 * into a horizontal and vertical value pair, kept in static fields, and passes that pair to the
 * core game manager. OnDrag records the pad centre and the pointer position. Update moves the knob
 * and recomputes the values each frame while a drag is active. OnEndDrag snaps the knob back and,
 * for a drag longer than 10 pixels, publishes the final pair and clears the manager's
 * changing-baller state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class PRIVORAJoyStickChange : MonoBehaviour ,IBeginDragHandler, IDragHandler, IEndDragHandler {
	[SerializeField]protected GameObject getParent_;
	[SerializeField]
	protected Camera UICamera_;
	[SerializeField]protected Button joystickButton_;
	private Vector3 normalCenter;
	/// <summary>
	/// Static, so every instance shares one value pair; it returns to 0 only in OnEndDrag or
	/// resetJoystickValue.
	/// </summary>
	private static float joystickChangeH;
	private static float joystickChangeV;

	private bool isDrag;
	private Vector3 startPos;
	private Vector3 dragPos;
	private Vector2 dragStartPosition;
	private Vector2 dragEndPosition;
	private bool isTouch;
	void Awake(){
		isDrag = false;
		startPos = transform.localPosition;
		joystickButton_.onClick.AddListener (click);
	}

	void Update(){
		if (isDrag) {
			float dis = Vector3.Distance (dragPos, normalCenter);
			Vector3 dir = dragPos - normalCenter;
			// Offset (80,0) exceeds 70, so the knob sits at (50,0). Offset (60,0) is used as is.
			if (dis > 70f) { 
				transform.localPosition = dir.normalized * 50f;
			} else {
				transform.localPosition = dir;
			}
			Vector3 tempDirPre = new Vector3 (joystickChangeH, joystickChangeV, 0);
			// The values use the unclamped offset, so (80,0) gives (0.8,0) even though the knob is
			// drawn at 50.
			Vector3 tempDir = new Vector3 (dir.x / 100f, dir.y / 100f, 0);
			// A direction within 5 degrees of the stored one keeps the old values, even if the
			// length changed; a stored zero always accepts the new direction.
			if (tempDirPre != Vector3.zero && Vector3.Angle (tempDirPre, tempDir) < 5) {
				return;
			}
			joystickChangeH = dir.x / 100f;
			joystickChangeV = dir.y / 100f;
		} else if(isTouch) {
			isTouch = false;
		}
	}

	public void OnBeginDrag (PointerEventData eventData){
		isDrag = true;
		dragStartPosition = eventData.position;

	}

	public void OnDrag (PointerEventData eventData){
		//圆盘中心点
		normalCenter = UICamera_.WorldToScreenPoint (getParent_.transform.position);
		//屏幕坐标
		dragPos = eventData.position;
		// Passes the pair Update computed on an earlier frame; this call does not recompute it.
		PRIVORACoreGameManager.current.useForJoystickChangeValueX = joystickChangeH;
		PRIVORACoreGameManager.current.useForJoystickChangeValueY = joystickChangeV;
		PRIVORACoreGameManager.current.isJoystickChangeOnDrag = true;
	}
	public void OnEndDrag (PointerEventData eventData){
		isTouch = false;
		isDrag = false;
		transform.localPosition = startPos;
		dragEndPosition = eventData.position;
		// A drag shorter than 10 screen pixels returns here, leaving the static values and the
		// manager's drag flag as they were.
		if (Vector2.Distance (dragStartPosition, dragEndPosition) < 10) {
			return;
		}
		PRIVORACoreGameManager.current.useForJoystickChangeValueX = joystickChangeH;
		PRIVORACoreGameManager.current.useForJoystickChangeValueY = joystickChangeV;
		joystickChangeH = 0;
		joystickChangeV = 0;

		if ((PRIVORACoreGameManager.current.currentDefensingTeam == PRIVORACoreGameManager.current.teamA)
			|| (PRIVORACoreGameManager.current.currentAttackingTeam == PRIVORACoreGameManager.current.teamA 
				&& DFCGM.current.PRIVORAPlayerClub.pvpState == "runasclient")) {
			//客户端
			PRIVORACoreGameManager.current.aiJoystickManager.changeState (PRIVORAJoyState.ChangeBaller);
		}
		PRIVORACoreGameManager.current.isJoystickChangeOnDrag = false;
		PRIVORACoreGameManager.current.joystickChangingBaller = null;

		PRIVORACoreGameManager.current.teamA.sync_changingballer = null;
		PRIVORACoreGameManager.current.teamB.sync_changingballer = null;

	}

	/// <summary>
	/// Update clears isTouch on the next frame with no drag active.
	/// </summary>
	public void click(){
		isTouch = true;
	}

    public void resetJoystickValue()
    {
        isDrag = false;
        transform.localPosition = startPos;

        joystickChangeH = 0;
        joystickChangeV = 0;
    }
}
