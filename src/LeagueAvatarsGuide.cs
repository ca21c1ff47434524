using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 联赛选择界面化身星球引导
/// </summary>
public partial class LeagueAvatarsGuide : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    /// <summary>
    /// Rotatable Sphere
    /// </summary>
    [SerializeField]
    protected Transform sphereTrans_;

    /// <summary>
    /// If is touching the sphere
    /// </summary>
    private bool isTouchDown_;

    /// <summary>
    /// Last touch drag detal
    /// </summary>
    private Vector3 lastTouchDetal_;

    /// <summary>
    /// Double CLick detect time stamps
    /// </summary>
    private float doubleClickCheckDeltaTime_;

    private Vector2 doubleClickCheckLastPos_;

    /// <summary>
    /// indicate if the rotate was one auto effect
    /// </summary>
    private bool autoRotate_;

    /// <summary>
    /// max auto-rotate speed
    /// </summary>
    private const float MaxSqlDetalLength = 8;

    /// <summary>
    /// Auto rotate elapsed Time
    /// </summary>
    private float elapsedTime;

    /// <summary>
    /// Default auto rotate duration
    /// </summary>
    private float rotateDuration_ = 0.5f;
    /// <summary>
    /// 当前星球对象
    /// </summary>
    private League2D currentLeagueItem_;

    public LeagueAvatarsGuide()
    {
        // A far-off start position keeps the first tap from ever matching a previous tap as a
        // double click.
        doubleClickCheckLastPos_ = new Vector2(-9999f, -9999f);
    }

    #region UGUI回调方法

    public void OnPointerDown(PointerEventData eventData)
    {
        // Touching stops any ongoing inertia or double-click rotation so the finger takes over at
        // once.
        isTouchDown_ = true;
        autoRotate_ = false;
        lastTouchDetal_ = Vector3.zero;

        //Stop all auto rotate actions
        sphereTrans_.stopAllAction();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        //limit max auto rotate speed, and calculate rotate duration
        lastTouchDetal_ = Vector3.ClampMagnitude(lastTouchDetal_, MaxSqlDetalLength);
        // Inertia duration scales with squared drag speed: a clamped delta of length 8 gives 1s,
        // length 4 gives 0.25s.
        rotateDuration_ = lastTouchDetal_.sqrMagnitude / (MaxSqlDetalLength * MaxSqlDetalLength);

        isTouchDown_ = false;
        elapsedTime = 0;

        //min duration 0.25s
        rotateDuration_ = Mathf.Max(0.25f, rotateDuration_);

        // Real time is used so double-click detection still works while the game is paused; the
        // field briefly holds the gap since the last release.
        doubleClickCheckDeltaTime_ = Time.realtimeSinceStartup - doubleClickCheckDeltaTime_;
        if (doubleClickCheckDeltaTime_ < 0.25f)
        {
            //Double Clicked

            //max allow 40pix movement in double click detection
            if ((eventData.position - doubleClickCheckLastPos_).sqrMagnitude < 1600f)
            {
                OnDoubleClick(eventData);
            }
        }

        // Stores this release's time and position for the next double-click check.
        doubleClickCheckDeltaTime_ = Time.realtimeSinceStartup;
        doubleClickCheckLastPos_ = eventData.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        isTouchDown_ = true;

        //eventData.delta is 2D vector
        lastTouchDetal_ = new Vector3(eventData.delta.y, -eventData.delta.x, 0) * 0.185f;
        sphereTrans_.Rotate(lastTouchDetal_, Space.World);
        OnRotating();
    }
    #endregion

    /// <summary>
    /// peform double click event
    /// </summary>
    public void OnDoubleClick(PointerEventData eventData)
    {
        //Auto rotate to default, update current League item

        sphereTrans_.runActions(
            new CCRotateTo(Vector3.zero, 0.5f)
            , new CCCallFunc(OnEndRotate));

        autoRotate_ = true;
    }

    void Update()
    {
        //auto rotate
        if (!isTouchDown_ && elapsedTime < rotateDuration_)
        {
            //Sprite rotate by last drag
            elapsedTime += GM.current.deltaTime;
            // Inertia decays linearly from the last drag step to zero over rotateDuration_.
            sphereTrans_.Rotate(lastTouchDetal_ * (1 - elapsedTime / rotateDuration_), Space.World);
            OnRotating();

            // Raising elapsedTime past the duration both fires the end callback and stops further
            // inertia.
            if (elapsedTime > rotateDuration_)
            {
                OnEndRotate();
            }
        }

        //Last call back if was double cliced by user.
        if (autoRotate_)
        {
            // Only one extra refresh happens, since OnRotating clears autoRotate_.
            OnRotating();
        }
    }

    /// <summary>
    /// Rotatable Sphere rotating
    /// </summary>
    private void OnRotating()
    {
        // Clearing the flag here limits the double-click refresh in Update to a single call.
        autoRotate_ = false;

        setCurrentLeagueItem();
    }

    /// <summary>
    /// Rotatable Sphere stop rotating caused by drag, double click or auto
    /// </summary>
    private void OnEndRotate()
    {
        setCurrentLeagueItem();
    }

    private void setCurrentLeagueItem()
    {
    }
}
