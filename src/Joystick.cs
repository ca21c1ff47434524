/*
 * Turns drags on an on-screen stick into movement and pass input. Drag events record the pointer
 * and the parent's screen centre. Update moves the knob and writes two shared axis values from
 * that offset, which each drag event copies into CoreGameManager while lighting one of eight
 * arrows. Ending a real drag hands the axes off as a joystick move, may switch the AI joystick
 * manager to a pass, and zeroes them.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class JoyStick : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

    [SerializeField]
    protected GameObject getParent_;
    [SerializeField]
    protected Camera UICamera_;

    /// <summary>
    /// This is the screen position of the parent, refreshed on every drag event; all drag offsets
    /// are measured from it.
    /// </summary>
    Vector3 normalCenter;

    /// <summary>
    /// These are static, so every JoyStick instance shares them; they hold the pixel offset divided
    /// by 100.
    /// </summary>
    static float joystickH;
    static float joystickV;
    bool isDrag;

    Vector3 startPos;
    Vector3 dragPos;
    [SerializeField]
    protected Button joystickButton_;
    bool isTouch;
    [SerializeField]
    GameObject[] arrows;

    int lastIndex_;

    void Awake() {
        isDrag = false;
        startPos = transform.localPosition;
        joystickButton_.onClick.AddListener(click);
    }

    void Update() {
        if (isDrag) {
            float distance = Vector3.Distance(dragPos, normalCenter);
            Vector3 v = dragPos - normalCenter;

            // Within 70 pixels the knob follows the offset directly; beyond that it is placed 20
            // units out along the drag direction.
            if (distance > 70) {
                transform.localPosition = v.normalized * 20f;
            } else {
                transform.localPosition = v;
            }

            Vector3 oldJoystickVectorVaule = new Vector3(JoyStick.joystickH, JoyStick.joystickV, 0f);
            // Axis values are not clamped, so a drag 150 pixels right gives an x value of 1.5.
            Vector3 v3 = new Vector3(v.x / 100, v.y / 100, 0);

            // Turns under 5 degrees are ignored so jitter does not rewrite the axes; a zero stored
            // vector always takes the new one.
            if (oldJoystickVectorVaule != Vector3.zero && Vector3.Angle(oldJoystickVectorVaule, v3) < 5f) {
                return;
            }

            JoyStick.joystickH = v.x / 100;
            JoyStick.joystickV = v.y / 100;

        } else {
            if (isTouch) {
                isTouch = false;
            }
        }
    }

    Vector2 dragEndPosition;
    Vector2 dragStartPosition;

    //**************************************** interface
    public void OnBeginDrag(PointerEventData eventData) {
        isDrag = true;
        dragStartPosition = eventData.position;
    }

    public void OnDrag(PointerEventData eventData) {
        // The values handed over here are those Update last wrote, not ones computed from this
        // event's position.
        normalCenter = UICamera_.WorldToScreenPoint(getParent_.transform.position);
        dragPos = (Vector3)eventData.position;
        CoreGameManager.current.useForJoystickValueX = joystickH;
        CoreGameManager.current.useForJoystickValueY = joystickV;

        CoreGameManager.current.isJoystickOnDrag = true;

        int index = getIndex();
        if (lastIndex_ != index) {
            showSelection(index);
        }
    }

    public void OnEndDrag(PointerEventData eventData) {
        setDisable(-1);

        isTouch = false;
        isDrag = false;
        transform.localPosition = startPos;
        dragEndPosition = eventData.position;

        // A drag ending within 10 pixels of its start counts as a tap: the knob resets but nothing
        // is handed off and the axes keep their values.
        if (Vector2.Distance(dragStartPosition, dragEndPosition) < 10f) {
            return;
        }
        CoreGameManager.current.useForJoystickValueX = joystickH;
        CoreGameManager.current.useForJoystickValueY = joystickV;
        CoreGameManager.current.isUseJoystickMove = true;

        // The axes are zeroed after hand-off, so the next drag takes its first direction unfiltered.
        joystickH = 0f;
        joystickV = 0f;

        // A pass is only requested when team A attacks, or when team B attacks and the club's
        // pvpState is "runasclient".
        if ((CoreGameManager.current.currentAttackingTeam == CoreGameManager.current.teamA) ||
           ((CoreGameManager.current.currentAttackingTeam == CoreGameManager.current.teamB) && GM.current.playerClub.pvpState == "runasclient")) {
            if (CoreGameManager.current.isUseJoystickMove) {
                CoreGameManager.current.aiJoystickManager.changeState(JoyState.JoystickPass);
            }
        }
        CoreGameManager.current.isJoystickOnDrag = false;
    }

    public void click() {
        isTouch = true;
    }

    public void resetJoystickValue() {
        isDrag = false;
        transform.localPosition = startPos;
        JoyStick.joystickH = 0f;
        JoyStick.joystickV = 0f;
    }

//******************************** method
    int getIndex() {
        //上下左右
        Vector3 v = dragPos - normalCenter;
        // The offset is sorted into eight sectors by quadrant and by whether |x| or |y| is larger;
        // for example, (30,50) is upper-right with |x| < |y|, giving 2. An offset lying on an axis
        // gives 0.
        float v_x = v.x;
        float v_y = v.y;
        int index = 0;
        if (v_x > 0f && v_y > 0f) {
            if (Mathf.Abs(v_x) < Mathf.Abs(v_y)) {
                index = 2;//上
            } else {
                index = 3;//右上
            }
        } else if (v_x > 0f && v_y < 0f) {
            if (Mathf.Abs(v_x) > Mathf.Abs(v_y)) {
                index = 4;//右
            } else {
                index = 5;//右下
            }
        } else if (v_x < 0f && v_y < 0f) {
            if (Mathf.Abs(v_x) < Mathf.Abs(v_y)) {
                index = 6;//下
            } else {
                index = 7;//左下
            }
        } else if (v_x < 0f && v_y > 0f) {
            if (Mathf.Abs(v_x) > Mathf.Abs(v_y)) {
                index = 8;//左
            } else {
                index = 1;//左上
            }
        }
        return index;
    }
    

    void showSelection(int index) {
        // Index 0 or an empty arrow array leaves both the arrows and lastIndex_ as they were.
        if (arrows.Length == 0 || index <= 0) {
            return;
        }
        setDisable(index);
        lastIndex_ = index;
    }

    void setDisable(int index) {
        // The arrows array needs at least eight entries, with arrow i at slot i-1; any index
        // outside 1 to 8, such as -1, hides every arrow.
        for (int i = 1; i <= 8; i++) {
            if (index == i) {
                arrows[i - 1].SetActive(true);
            } else {
                arrows[i - 1].SetActive(false);
            }
        }
    }

    void OnEnable() {
        // The stick starts each enable with every arrow hidden.
        setDisable(-1);
    }
}
