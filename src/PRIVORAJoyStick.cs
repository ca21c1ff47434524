/*
 * Turns pointer drags on a UI knob into a direction value and an eight-way arrow highlight for the
 * game manager. Update measures the drag against the parent's screen centre, moves the knob and
 * fills the static joystickH and joystickV, which OnDrag copies to PRIVORACoreGameManager.current
 * while lighting the arrow for the current sector. OnEndDrag puts the knob back and, unless the
 * pointer moved under 10 pixels, hands over the last value and requests JoystickPass when the
 * attacking team is teamA, or teamB while pvpState is "runasclient".
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// PRIVORAJoy代码
/// </summary>
public class PRIVORAJoyStick : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    [SerializeField]
    protected GameObject getParent_;
    [SerializeField]
    protected Camera UICamera_;
    /// <summary>
    /// Screen-space centre of the parent, refreshed on every OnDrag; Update measures the drag
    /// against it.
    /// </summary>
    Vector3 normalCenter;
    /// <summary>
    /// Static, so shared by every joystick instance; holds the offset divided by 100, e.g. an
    /// offset of (50, 0) gives 0.5 and 0.
    /// </summary>
    static float joystickH = 0.0f;
    static float joystickV = 0.0f;
    bool isDrag;
    Vector3 startPos;
    Vector3 dragPos;
    [SerializeField]
    protected Button joystickButton_;
    bool isTouch;

    [SerializeField]
    private GameObject[] arrows;
    /// <summary>
    /// Last lit arrow, 1 to 8, or 0 when none; OnDrag redraws only when the sector changes.
    /// </summary>
    private int lastIndex_;

    void Awake()
    {
        isDrag = false;
        startPos = this.transform.localPosition;
        joystickButton_.onClick.AddListener(click);
    }

    void Update()
    {
        if (isDrag)
        {
            //获取圆心和触摸点之间的半径

            float distance = Vector3.Distance(dragPos, normalCenter);

            //获取圆心指向触摸点的方向
            Vector3 nor = dragPos - normalCenter;

            //触摸点在圆外
            if (distance > 70f)   //joySick图片半径14.05 * 5  = 70
            {
                //根据方向设置触摸点的位置

                transform.localPosition = nor.normalized * 20;
            }
            else
                transform.localPosition = nor;
            //计算摇杆的值

            Vector3 last = new Vector3(joystickH, joystickV, 0);

            // Scaled from the raw offset rather than the knob position, so a 70 unit offset reads
            // as 0.7 and the value keeps growing past the clamp.
            Vector3 now = new Vector3(nor.x / 100, nor.y / 100, 0);

            //摇杆偏移角度小于5度时移动方向不变
            if (last != Vector3.zero && Vector3.Angle(last, now) < 5f)
            {
                // Within 5 degrees of a non-zero previous value the old joystickH and joystickV
                // are kept; a zero previous value always takes the new one.
                return;
            }

            //方向角度改变
            joystickH = nor.x / 100;
            joystickV = nor.y / 100;
        }
        else if (isTouch)
        {
            isTouch = false;
        }
    }

    private Vector2 dragEndPosition;
    private Vector2 dragStartPosition;

    //拖动开始
    public void OnBeginDrag(PointerEventData eventData)
    {
        isDrag = true;
        dragStartPosition = eventData.position;
    }

    //拖动中
    public void OnDrag(PointerEventData eventData)
    {
        normalCenter = UICamera_.WorldToScreenPoint(getParent_.transform.position);

        dragPos = eventData.position;
        PRIVORACoreGameManager.current.useForJoystickValueX = joystickH;
        PRIVORACoreGameManager.current.useForJoystickValueY = joystickV;
        PRIVORACoreGameManager.current.isJoystickOnDrag = true;
        int index = getIndex();
        if (lastIndex_ != index)
        {
            showSelection(index);
        }
    }

    //拖动结束
    public void OnEndDrag(PointerEventData eventData)
    {
        setDisable(-1);
        lastIndex_ = 0;
        isTouch = false;
        isDrag = false;
        this.transform.localPosition = startPos;
        dragEndPosition = eventData.position;
        // A release under 10 screen pixels from where the drag began counts as a tap: the knob is
        // reset but no move or pass is issued.
        if (Vector2.Distance(dragStartPosition, dragEndPosition) < 10)
        {
            return;
        }
        PRIVORACoreGameManager.current.useForJoystickValueX = joystickH;
        PRIVORACoreGameManager.current.useForJoystickValueY = joystickV;
        PRIVORACoreGameManager.current.isUseJoystickMove = true;
        joystickH = 0;
        joystickV = 0;
        if (PRIVORACoreGameManager.current.currentAttackingTeam == PRIVORACoreGameManager.current.teamA ||
            (PRIVORACoreGameManager.current.currentAttackingTeam == PRIVORACoreGameManager.current.teamB && DFCGM.current.PRIVORAPlayerClub.pvpState == "runasclient"))
        {
            if (PRIVORACoreGameManager.current.isUseJoystickMove)
            {
                PRIVORACoreGameManager.current.aiJoystickManager.changeState(PRIVORAJoyState.JoystickPass);
            }
        }
        PRIVORACoreGameManager.current.isJoystickOnDrag = false;
    }

    //点击传球按钮
    public void click()
    {
        isTouch = true;
    }

    public void resetJoystickValue()
    {
        isDrag = false;
        this.transform.localPosition = startPos;
        joystickH = 0.0f;
        joystickV = 0.0f;
    }

    /// <summary>
    /// Splits the offset into eight 45 degree sectors numbered clockwise from 1, just left of
    /// straight up; e.g. offset (10, 30) has both parts positive with |x| &lt; |y|, giving 2. An
    /// offset lying on an axis returns 0.
    /// </summary>
    int getIndex()
    {
        Vector3 nor = dragPos - normalCenter;
        float x = nor.x;
        float y = nor.y;
        int index = 0;
        if (x > 0 && y > 0)
        {
            if (Mathf.Abs(x) < Mathf.Abs(y))
            {
                index = 2;
            }
            else
            {
                index = 3;
            }
        }
        else if (x > 0 && y < 0)
        {
            if (Mathf.Abs(x) > Mathf.Abs(y))
            {
                index = 4;
            }
            else
            {
                index = 5;
            }
        }
        else if (x < 0 && y < 0)
        {
            if (Mathf.Abs(x) < Mathf.Abs(y))
            {
                index = 6;
            }
            else
            {
                index = 7;
            }
        }
        else if (x < 0 && y > 0)
        {
            if (Mathf.Abs(x) > Mathf.Abs(y))
            {
                index = 8;
            }
            else
            {
                index = 1;
            }
        }
        return index;
    }

    private void showSelection(int index)
    {
        if (arrows.Length == 0 || index <= 0)
        {
            return;
        }


        setDisable(index);
        lastIndex_ = index;
    }

    /// <summary>
    /// Reads arrows[0] to arrows[7], so the array needs eight entries; arrows[i-1] belongs to
    /// sector i, and -1 hides them all.
    /// </summary>
    void setDisable(int index)
    {
        for (int i = 1; i <= 8; i++)
        {
            if (index == i)
            {
                arrows[i - 1].SetActive(true);
            }
            else
            {
                arrows[i - 1].SetActive(false);
            }
        }
    }

    private void OnEnable()
    {
        setDisable(-1);
    }
}
