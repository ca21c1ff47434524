using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Turns sphereTrans_ about the world Y axis while the player drags, and lets it spin out after the
/// release.
/// </summary>
public class CCRotate3D : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public Transform sphereTrans_;

    bool isTouchDown_;
    Vector3 lastTouchDetal_;

    const float MaxSqlDetalLength = 8.0f;
    float elapsedTime = 0.0f;
    float rotateDuration_ = 0.5f;

    public void OnPointerDown(PointerEventData eventData)
    {
        isTouchDown_ = true;
        lastTouchDetal_ = Vector3.zero;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // The spin-out lasts from 0.25 to 1 second, longer for a faster last drag step.
        lastTouchDetal_ = Vector3.ClampMagnitude(lastTouchDetal_, MaxSqlDetalLength);
        rotateDuration_ = lastTouchDetal_.sqrMagnitude / (MaxSqlDetalLength * MaxSqlDetalLength);
        isTouchDown_ = false;
        elapsedTime = 0f;
        rotateDuration_ = Mathf.Max(0.25f, rotateDuration_);
    }

    public void OnDrag(PointerEventData eventData)
    {
        isTouchDown_ = true;
        lastTouchDetal_ = new Vector3(0, -eventData.delta.x, 0) * 0.185f;
        sphereTrans_.Rotate(lastTouchDetal_, Space.World);
    }

    void Update()
    {
        if (GM.current.playerClub == null)
        {
            return;
        }

        // 当前在触摸屏幕，反馈硬件直接处理
        if (!isTouchDown_ && elapsedTime < rotateDuration_)
        {
            elapsedTime += Time.deltaTime;
            sphereTrans_.Rotate(lastTouchDetal_ * (1 - elapsedTime / rotateDuration_), Space.World);
        }
    }
}
