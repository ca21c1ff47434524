/*
 * Turns pointer drags on a UI element into an eight-way joystick for the match, gated by isEnable
 * and by the current match state. OnBeginDrag records the start point. OnDrag stores the pointer
 * position, pushes the latest stick values to the game manager and lights an arrow for the current
 * direction. Update moves the knob and derives the stick values each frame while dragging.
 * OnEndDrag recenters the knob, resolves the final direction from the start and end points, and
 * hands that direction to the AI joystick manager when the match state, team and lock flags allow
 * it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

///
/// [8方向虚拟摇杆控制]
///
public partial class PRIVORAEightDirection : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    // 摇杆控制的物体
    [SerializeField]
    protected GameObject getParent_;
    // 摇杆的按钮
    [SerializeField]
    protected GameObject joystickButton_;
    // 按钮点击的特效
    [SerializeField]
    protected GameObject buttonFx_;

    // 摇杆的值
    static float joystickH = 0.0f;
    static float joystickV = 0.0f;

    // 是否点在摇杆上
    bool isDrag = false;
    Vector3 startPos;
    Vector2 dragStartPosition;
    Vector2 dragEndPosition;
    Vector2 dragPos;

    bool isTouch = false;
    int index_;

    //show direction
    [SerializeField]
    private GameObject[] arrows;

    /// <summary>
    /// The arrow currently lit and its 1-based index; setDisable(-1) resets lastIndex_ to 0, so the
    /// first direction of the next drag always differs and is shown.
    /// </summary>
    GameObject lastArrow_;
    int lastIndex_;

    /// <summary>
    /// Checked first by Update and by every drag handler; openEnable and closeEnable toggle it.
    /// </summary>
    public bool isEnable = true;
    PRIVORAEightDirections Direction_;

    // Use this for initialization
    void Awake()
    {
        buttonFx_.gameObject.SetActive(false);
        isDrag = false;
        // Captured once so OnEndDrag, resetJoystickValue and OnEnable can snap the knob back to
        // its rest position.
        startPos = joystickButton_.transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isEnable)
        {
            return;
        }

        // During a free kick or a line hand ball the joystick ignores input, and each drag handler
        // repeats this check.
        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.FreeKick ||
            PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.LineHandBall)
        {
            return;
        }

        if (isDrag)
        {
            var distance = Vector3.Distance(dragPos, dragStartPosition);
            Vector3 forward = dragPos - dragStartPosition;
            //take the distance,make sure it's never greater than 150
            if (distance > 150)
            {
                distance = 150;
            }
            joystickButton_.transform.localPosition = forward.normalized * distance;
            joystickH = forward.x / 100;
            joystickV = forward.y / 100;
        }
        else
        {
            if (isTouch)
            {
                isTouch = false;
            }
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!isEnable)
        {
            return;
        }
        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.FreeKick ||
            PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.LineHandBall)
        {
            return;
        }

        // Turning the effect off before on reactivates it even while it is still active from a
        // previous touch, so anything that starts on enable runs again.
        buttonFx_.gameObject.SetActive(false);
        buttonFx_.gameObject.SetActive(true);

        isDrag = true;

        dragStartPosition = eventData.position;
        // Cleared so no sector is held until OnDrag computes one.
        index_ = 0;

        CMM.current.playSoundEffect("Audio/passTap");
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!isEnable)
        {
            return;
        }

        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.FreeKick ||
            PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.LineHandBall)
        {
            return;
        }

        //record drag gesture screen postion
        dragPos = eventData.position;

        // These are the values Update last derived, not values recomputed from this event's
        // position.
        PRIVORACoreGameManager.current.useForJoystickValueX = joystickH;
        PRIVORACoreGameManager.current.useForJoystickValueY = joystickV;
        PRIVORACoreGameManager.current.isJoystickOnDrag = true;

        index_ = getShowIndex();
        // The arrow is swapped only when the direction sector changes, not on every drag event.
        if (lastIndex_ != index_)
        {
            showSelection(index_);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!isEnable)
        {
            return;
        }

        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.FreeKick ||
            PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.LineHandBall)
        {
            return;
        }

        // Clears the lit arrow before any later check can return early.
        setDisable(-1);
        isTouch = false;
        isDrag = false;
        joystickButton_.transform.localPosition = startPos;

        dragEndPosition = eventData.position;
        // Sets Direction_ from the full start-to-end vector; index_ still holds the sector from
        // the last OnDrag.
        getIndex();

        // With the lock set, the knob and arrow are reset but nothing is sent, and
        // isJoystickOnDrag stays as OnDrag left it.
        if (PRIVORACoreGameManager.current.LockEightDirection)
        {
            return;
        }

        // In the two-person pass drill, when the club check holds, only a rightward release is
        // passed on.
        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGame2PersonPass &&
            Direction_ != PRIVORAEightDirections.DirectionRight &&
            DFCGM.current.PRIVORAPlayerClub.is2PersonPassMeiXiPassToSuYaLeiSi())
        {
            return;
        }

        PRIVORACoreGameManager.current.useForJoystickValueX = joystickH;
        PRIVORACoreGameManager.current.useForJoystickValueY = joystickV;
        PRIVORACoreGameManager.current.isUseJoystickMove = true;

        // Input is forwarded only when team A attacks, or when team B attacks and the pvp state
        // string equals "runasclient".
        if (PRIVORACoreGameManager.current.currentAttackingTeam == PRIVORACoreGameManager.current.teamA ||
            (PRIVORACoreGameManager.current.currentAttackingTeam == PRIVORACoreGameManager.current.teamB &&
             DFCGM.current.PRIVORAPlayerClub.pvpState == "runasclient"))
        {
            if (PRIVORACoreGameManager.current.isUseJoystickMove)
            {
                PRIVORACoreGameManager.current.eightDirection = Direction_;
                if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.LineHandBall)
                {
                    // The accepted sectors depend on the side of the last ball holder. When x is
                    // above 0, up, right-up and left-up (1, 2, 8) are accepted; otherwise
                    // right-down, down and left-down (4, 5, 6). Any other sector returns without
                    // forwarding.
                    if (PRIVORACoreGameManager.current.lastHoldingBaller.transform.position.x > 0f)
                    {
                        if (index_ == 1 || index_ == 2 || index_ == 8)
                        {
                            PRIVORACoreGameManager.current.aiJoystickManager.changeState(PRIVORAJoyState.PRIVORAEightDirection);
                            PRIVORACoreGameManager.current.isJoystickOnDrag = false;
                        }
                        else
                        {
                            return;
                        }
                    }
                    else if (index_ == 4 || index_ == 5 || index_ == 6)
                    {
                        PRIVORACoreGameManager.current.aiJoystickManager.changeState(PRIVORAJoyState.PRIVORAEightDirection);
                        PRIVORACoreGameManager.current.isJoystickOnDrag = false;
                    }
                    else
                    {
                        return;
                    }
                }
                PRIVORACoreGameManager.current.aiJoystickManager.changeState(PRIVORAJoyState.PRIVORAEightDirection);
            }
        }

        // Reached only when no earlier return fires.
        PRIVORACoreGameManager.current.isJoystickOnDrag = false;
    }

    /// <summary>
    /// [点击摇杆]
    /// </summary>
    public void click()
    {
        // Only raises isTouch; Update clears it on the next frame when no drag is active.
        isTouch = true;
    }

    /// <summary>
    /// [重置虚拟摇杆的值]
    /// </summary>
    public void resetJoystickValue()
    {
        isDrag = false;
        joystickButton_.transform.localPosition = startPos;

        joystickH = 0.0f;
        joystickV = 0.0f;
    }

    /// <summary>
    /// [获取滑动角度]
    /// </summary>
    int getIndex()
    {
        Vector2 fla2 = dragEndPosition - dragStartPosition;
        float direction_X = fla2.x;
        float direction_Y = fla2.y;
        int index = 0;
        // Atan2 gets (x, y) rather than (y, x), so the angle runs clockwise from straight up. For
        // example, (0, 100) gives 0 and index 1 (up), (100, 100) gives 45 and index 2 (right-up),
        // and (0, -100) gives 180 and index 5 (down). An angle of exactly 22.5 falls into the
        // earlier branch.
        float fAngle = Mathf.Atan2(direction_X, direction_Y) * Mathf.Rad2Deg;
        if (fAngle >= -22.5f && fAngle <= 22.5f)
        {
            index = 1;
            Direction_ = PRIVORAEightDirections.DirectionUp;
        }
        else if (fAngle >= 22.5f && fAngle <= 67.5)
        {
            index = 2;
            Direction_ = PRIVORAEightDirections.DirectionRightUp;
        }
        else if (fAngle >= 67.5f && fAngle <= 112.5)
        {
            index = 3;
            Direction_ = PRIVORAEightDirections.DirectionRight;
        }
        else if (fAngle >= 112.5f && fAngle <= 157.5)
        {
            index = 4;
            Direction_ = PRIVORAEightDirections.DirectionRightDown;
        }
        else if (fAngle >= 157.5f || fAngle <= -157.5)
        {
            index = 5;
            Direction_ = PRIVORAEightDirections.DirectionDown;
        }
        else if (fAngle >= -157.5f && fAngle <= -112.5)
        {
            index = 6;
            Direction_ = PRIVORAEightDirections.DirectionLeftDown;
        }
        else if (fAngle >= -112.5f && fAngle <= -67.5)
        {
            index = 7;
            Direction_ = PRIVORAEightDirections.DirectionLeft;
        }
        else if (fAngle >= -67.5f && fAngle <= -22.5)
        {
            index = 8;
            Direction_ = PRIVORAEightDirections.DirectionLeftUp;
        }
        // Stays 0 only if no branch matched; each matching branch also sets Direction_.
        return index;
    }

    int getShowIndex()
    {
        // Uses the same sector mapping as getIndex, but from the live drag position and without
        // touching Direction_.
        Vector3 fla2 = dragPos - dragStartPosition;
        float direction_X = fla2.x;
        float direction_Y = fla2.y;
        int index = 0;
        float fAngle = Mathf.Atan2(direction_X, direction_Y) * Mathf.Rad2Deg;
        if (fAngle >= -22.5f && fAngle <= 22.5f)
        {
            index = 1;
        }
        else if (fAngle >= 22.5f && fAngle <= 67.5)
        {
            index = 2;
        }
        else if (fAngle >= 67.5f && fAngle <= 112.5)
        {
            index = 3;
        }
        else if (fAngle >= 112.5f && fAngle <= 157.5)
        {
            index = 4;
        }
        else if (fAngle >= 157.5f || fAngle <= -157.5)
        {
            index = 5;
        }
        else if (fAngle >= -157.5f && fAngle <= -112.5)
        {
            index = 6;
        }
        else if (fAngle >= -112.5f && fAngle <= -67.5)
        {
            index = 7;
        }
        else if (fAngle >= -67.5f && fAngle <= -22.5)
        {
            index = 8;
        }
        return index;
    }

    void showSelection(int index)
    {
        // arrows[index - 1] maps indexes 1 to 8 onto the first eight arrows.
        if (arrows.Length == 0)
        {
            return;
        }
        if (index <= 0)
        {
            return;
        }

        setDisable(index);

        lastArrow_ = arrows[index - 1].gameObject;
        lastIndex_ = index;

    }

    void setDisable(int index)
    {
        // -1 is the reset request: it hides the lit arrow and forgets its index, while lastArrow_
        // keeps pointing at the now hidden object.
        if (index == -1)
        {
            if (lastArrow_)
            {
                lastArrow_.SetActive(false);
            }
            lastIndex_ = 0;
            return;
        }

        // Otherwise hides the previous arrow and lights the one for index; showSelection then
        // records it as lastArrow_.
        if (index != lastIndex_)
        {
            if (lastArrow_)
            {
                lastArrow_.SetActive(false);
            }
            arrows[index - 1].SetActive(true);
        }
    }

    void OnEnable()
    {
        // Re-enabling clears any arrow, knob offset or effect left over from before the component
        // was disabled.
        setDisable(-1);
        joystickButton_.transform.localPosition = startPos;
        buttonFx_.gameObject.SetActive(false);
    }

    public void openEnable()
    {
        isEnable = true;
    }
    public void closeEnable()
    {
        isEnable = false;
    }
}
