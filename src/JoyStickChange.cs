/*
 * Turns a drag on a UI knob into a direction that CoreGameManager.current reads. OnDrag stores the
 * pointer position and the parent's screen centre, Update moves the knob and derives the direction
 * into static fields that all instances share, and the drag callbacks publish it. Releasing snaps
 * the knob home, may switch aiJoystickManager to ChangeBaller and clears the changing-baller
 * fields.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class JoyStickChange : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

    [SerializeField]
    protected GameObject getParent_;
    [SerializeField]
    protected Camera UICamera_;
    [SerializeField]
    protected Button joystickButton_;
    
    Vector3 normalCenter;

    static float joystickChangeH;
    static float joystickChangeV;
    bool isDrag = false;

    Vector3 startPos;

    Vector3 dragPos;

    Vector2 dragEndPosition;
    Vector2 dragStartPosition;

    bool isTouch = false;

    void Awake()
    {
        isDrag = false;
        startPos = transform.localPosition;
        joystickButton_.onClick.AddListener(click);
    }

    void Update()
    {
        if(isDrag)
        {
            float dis = Vector3.Distance(dragPos, normalCenter);
            Vector3 dir = dragPos - normalCenter;
            // Beyond 70 pixels the knob is placed 50 units out along the drag; otherwise it sits
            // at the raw offset.
            if (dis>70)
            {
                transform.localPosition = dir.normalized * 50 ;
            }
            else
            {
                transform.localPosition =dir ;
            } 
            Vector3 temp_ = new Vector3(joystickChangeH, joystickChangeV, 0);
            Vector3 dirt = new Vector3((dir.x / 100), dir.y / 100, 0);
            // A stored direction within 5 degrees of the new one is kept, so small wobbles do not
            // overwrite it.
            if(temp_ != Vector3.zero && Vector3.Angle(temp_, dirt) < 5)
            {
                return;
            }
            // Dividing by 100 maps a 60 by 80 pixel offset to (0.6, 0.8).
            joystickChangeH = dir.x / 100;
            joystickChangeV = dir.y / 100;
        }
        else
        {
            if(isTouch)
            {
                isTouch = false;
            }
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {          
        isDrag = true;
        dragStartPosition = eventData.position;
	}

    public void OnDrag(PointerEventData eventData)
    {
        normalCenter = UICamera_.WorldToScreenPoint(getParent_.transform.position);
        dragPos = eventData.position;
        // These values come from Update on an earlier frame, not from this event's position.
        CoreGameManager.current.useForJoystickChangeValueX = joystickChangeH;
        CoreGameManager.current.useForJoystickChangeValueY = joystickChangeV;
        CoreGameManager.current.isJoystickChangeOnDrag = true;
	}

	public void OnEndDrag(PointerEventData eventData)
	{	
        isTouch = false;
        isDrag = false;       
        transform.localPosition = startPos;
        dragEndPosition = eventData.position;
		// Moves under 10 pixels return here, leaving the published values, the drag flag and the
		// static direction untouched.
		if (Vector2.Distance(dragStartPosition, dragEndPosition) < 10)
            return;
        CoreGameManager.current.useForJoystickChangeValueX = joystickChangeH;
        CoreGameManager.current.useForJoystickChangeValueY = joystickChangeV;
		joystickChangeH = 0;
		joystickChangeV = 0;
        // With && binding tighter than ||, this reads: team A defending, or team A attacking while
        // pvpState is "runasclient".
        if (CoreGameManager.current.currentDefensingTeam == CoreGameManager.current.teamA || CoreGameManager.current.currentAttackingTeam == CoreGameManager.current.teamA && GM.current.playerClub.pvpState == "runasclient")
        {
            CoreGameManager.current.aiJoystickManager.changeState(JoyState.ChangeBaller);
        }
        CoreGameManager.current.isJoystickChangeOnDrag = false;

        CoreGameManager.current.joystickChangingBaller = null;
        CoreGameManager.current.teamA.sync_changingballer = null;
        CoreGameManager.current.teamB.sync_changingballer = null;
	}

    public void click()
    {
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
