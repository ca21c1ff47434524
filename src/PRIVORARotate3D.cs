/*
 * Spins a target transform about the world vertical axis when the pointer is dragged sideways.
 * After release it coasts to a stop, over a time set by the last drag step. Pointer releases also
 * feed a double-tap check. Touching sets a flag that halts the coasting in Update and the timed
 * rotation coroutine.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class PRIVORARotate3D : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public Transform sphereTrans_;
    public Transform boardParent;

    bool isTouchDown_;
    Vector3 lastTouchDetal_;
    float doubleClickCheckDeltaTime_;
    Vector2 doubleClickCheckLastPos_;

    const float MaxSqlDetalLength = 8.0f;
    float elapsedTime = 0.0f;
    float rotateDuration_;

    public PRIVORARotate3D()
    {
        // A far-off last position, so the first release cannot count as a double tap.
        doubleClickCheckLastPos_ = new Vector2(-9999, -9999);
        rotateDuration_ = 0.5f;
    }
    void Start()
    {
        transform.SetParent(boardParent);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isTouchDown_ = true;
        lastTouchDetal_ = Vector3.zero;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        lastTouchDetal_ = Vector3.ClampMagnitude(lastTouchDetal_, MaxSqlDetalLength);
        // The step is clamped to length 8, so this ratio lies between 0 and 1, and it is then
        // floored at 0.25 s. A 20 px drag gives a step of about 3.7, a ratio of 0.21, so coasting
        // lasts 0.25 s.
        rotateDuration_ = lastTouchDetal_.sqrMagnitude / (MaxSqlDetalLength * MaxSqlDetalLength);
        isTouchDown_ = false;
        elapsedTime = 0f;
        rotateDuration_ = Mathf.Max(0.25f, rotateDuration_);

        // The field holds the previous release time and here becomes the interval. A release
        // within 0.25 s and 40 px of the previous one counts as a double tap.
        doubleClickCheckDeltaTime_ = Time.realtimeSinceStartup - doubleClickCheckDeltaTime_;
        if (doubleClickCheckDeltaTime_ < 0.25f)
        {
            if ((eventData.position - doubleClickCheckLastPos_).sqrMagnitude < 40 * 40)
            {
                OnDoubleClick(eventData);
            }
        }
        doubleClickCheckDeltaTime_ = Time.realtimeSinceStartup;
        doubleClickCheckLastPos_ = eventData.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        isTouchDown_ = true;
        // Gives 0.185 degrees of turn per pixel of horizontal movement, with the sign reversed.
        lastTouchDetal_ = new Vector3(0, -eventData.delta.x, 0) * 0.185f;
        sphereTrans_.Rotate(lastTouchDetal_, Space.World);
        OnRotating();
    }

    public void OnDoubleClick(PointerEventData eventData)
    {
    }


    IEnumerator autoRotateAnimation(Vector3 axis, float angle, float duration)
    {
        float elapsedTime = 0f;
        float resAngle = angle;

        while (elapsedTime < duration)
        {
            // 旋转中被触摸打断，停止当前动画
            if (isTouchDown_)
            {
                yield break;
            }

            yield return new WaitForEndOfFrame();
            elapsedTime += (Time.deltaTime);
            float stepAngle = angle * (Time.deltaTime / duration);
            resAngle -= stepAngle;
            sphereTrans_.Rotate(axis, stepAngle, Space.World);
            OnRotating();
        }
        yield return new WaitForEndOfFrame();
        // 归位还原
        sphereTrans_.Rotate(axis, Mathf.Max(resAngle, 0), Space.World);
        OnEndRotate();
    }

    void Update()
    {
        if (DFCGM.current.PRIVORAPlayerClub == null)
        {
            return;
        }

        // 当前在触摸屏幕，反馈硬件直接处理
        if (!isTouchDown_)
        {
            if (elapsedTime < rotateDuration_)
            {
                elapsedTime += Time.deltaTime;
                // The last drag step is applied again each frame, shrinking linearly to zero over
                // rotateDuration_.
                sphereTrans_.Rotate(lastTouchDetal_ * (1 - elapsedTime / rotateDuration_), Space.World);

                OnRotating();

                if (elapsedTime > rotateDuration_)
                {
                    OnEndRotate();
                }
            }
        }
    }

    void OnRotating()
    {
    }

    void OnEndRotate()
    {
    }
}
