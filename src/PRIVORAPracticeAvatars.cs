/*
 * Shows practice stages as markers on a rotatable sphere and keeps the stage cell in step with the
 * marker facing the viewer. loadData works out how many stages are unlocked, spawns one marker for
 * each unlocked stage and turns the sphere to the latest one. Drags rotate the sphere about world
 * Y, and a release starts a fading free spin that Update runs; a quick second tap turns back to
 * the latest stage. Each rotation step picks the front marker again through setCurrentLeagueItem,
 * and when a spin ends the cell is reloaded with that marker's data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UniLinq;

public class PRIVORAPracticeAvatars : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    #region Private Variables.
    [SerializeField] protected Transform sphereTrans_;
    [SerializeField] internal protected Transform centerPointTrans_;
    [SerializeField] protected PRIVORAPracticeCell privoRaPracticeCell;

    private PRIVORALeague2D[] league2Ds_;
    /// <summary>
    /// Per-level cleared-round counts from the board, passed on to the cell unchanged.
    /// </summary>
    private int[] index_;
    /// <summary>
    /// Number of unlocked stages; stages whose id is at or below it get markers, and the latest
    /// marker is read at careerBig_ - 1.
    /// </summary>
    private int careerBig_;
    private PracticeLevel level_;
    private PRIVORAPracticeData[] PRIVORAPracticeData_;

    private bool isTouchDown_ = false;
    /// <summary>
    /// Last drag delta turned into Euler degrees; after release it also sets the strength and
    /// length of the free spin.
    /// </summary>
    private Vector3 lastTouchDetal_ = Vector3.zero;

    /// <summary>
    /// Holds the time of the previous release, and is briefly turned into an interval inside
    /// OnPointerUp.
    /// </summary>
    private float doubleClickCheckDeltaTime_ = 0;
    /// <summary>
    /// Starts far off screen so the first release can never count as a double tap.
    /// </summary>
    private Vector2 doubleClickCheckLastPos_ = new Vector2(-9999f, -9999f);
    private const float MaxSqlDetalLength = 8;

    private float elapsedTime = 0;
    private float rotateDuration_ = 0.5f;

    IEnumerator iEAutoRotateAnimation;
    PRIVORALeague2D currentLeagueItem_;
    /// <summary>
    /// Id of the front marker, taken as its array position plus one.
    /// </summary>
    int leagueId_ = -1;

    #endregion
    public void loadData(PRIVORAPracticeData[] privoRaPracticeData, int[] index, PracticeLevel level)
    {
        PRIVORAPracticeData_ = privoRaPracticeData;
        level_ = level;
        index_ = index;
        // Low allows one stage past the cleared count, while other levels read index[(int)level -
        // 2] as is. For example, a low count of 3 gives careerBig_ 4: stages with id up to 4 get
        // markers and the cell shows entry 3.
        if(level == PracticeLevel.low)
        {
            careerBig_ = index[(int)level - 1] + 1;
        }
        else
        {
            careerBig_ = index[(int)level - 2];
        }
        // Capping at the array length keeps careerBig_ - 1 a valid index for the cell and marker
        // lookups.
        if(careerBig_ >= privoRaPracticeData.Length)
        {
            careerBig_ = privoRaPracticeData.Length;
        }
        // If careerBig_ is 0 here, no stage is unlocked and the cell is left as it is.
        if (careerBig_ > 0)
        {
            privoRaPracticeCell.loadData(privoRaPracticeData[careerBig_ - 1], index_, level_);
        }
        
        // Old markers are removed first so reloading a level does not stack them.
        UIDFCExtend.PRIVORARemoveAllChildren(transform);
        List<PRIVORALeague2D> leage = new List<PRIVORALeague2D>();
        for (int i = 0; i < PRIVORAPracticeData_.Length; i++)
        {
            PRIVORAPracticeData practiceData = PRIVORAPracticeData_[i];
            if (careerBig_ >= practiceData.id)
            {
                PRIVORALeague2D level2 = CMM.current.ui.show<PRIVORALeague2D>("Prefabs/UI/Practice/");
                level2.name = practiceData.name;
                level2.transform.SetParent(transform, false);
                PRIVORALeague2D league2D = level2.GetComponent<PRIVORALeague2D>();
                league2D.sphereTrans = sphereTrans_;
                league2D.spherePoint = practiceData.posOnEarth;
                league2D.setText(practiceData, practiceData.id.ToString(), practiceData.lineupId);
                leage.Add(league2D);
            }
        }
		league2Ds_ = leage.ToArray();

        // Turns the sphere to the newest unlocked marker.
        OnDoubleClick(null);
	}

    public void OnPointerDown(PointerEventData eventData)
    {
        isTouchDown_ = true;
        // Clearing the delta stops the free spin from carrying on, and isTouchDown_ makes a
        // running auto-rotate coroutine quit at its next step.
        lastTouchDetal_ = Vector3.zero;
        sphereTrans_.stopAllAction();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // The spin duration is the clamped squared delta divided by 64, so it runs from 0 to 1; a
        // delta of length 4 gives 16 / 64 = 0.25.
        lastTouchDetal_ = Vector3.ClampMagnitude(lastTouchDetal_, MaxSqlDetalLength);
        rotateDuration_ = lastTouchDetal_.sqrMagnitude / (MaxSqlDetalLength * MaxSqlDetalLength);
        isTouchDown_ = false;
        elapsedTime = 0;

        //The minimum duration of free rolling.
        rotateDuration_ = Mathf.Max(0.25f, rotateDuration_);
        // Interval since the previous release; if it is under 0.25 s and the tap lands within 40
        // pixels (a squared compare against 1600), it counts as a double tap.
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
        // Vertical motion becomes X degrees and horizontal motion negative Y degrees, scaled by
        // 0.185; a 10 pixel sideways drag gives -1.85 degrees about Y.
        lastTouchDetal_ = new Vector3(eventData.delta.y, -eventData.delta.x, 0) * 0.185f;
        rotateSphere(lastTouchDetal_);
        OnRotating();
    }

    void rotateSphere(Vector3 axis, float angle)
    {
        // Dropping the X and Z parts keeps every turn about world Y only.
        axis.x = 0;
        axis.z = 0;
        sphereTrans_.Rotate(axis, angle, Space.World);
    }

    /// <summary>
    /// Euler angle
    /// </summary>
    void rotateSphere(Vector3 e)
    {
        // Converts the Euler step to angle-axis so the overload above can flatten the axis.
        Quaternion qua = Quaternion.Euler(e);
        Vector3 axis;
        float angle;
        qua.ToAngleAxis(out angle, out axis);
        rotateSphere(axis, angle);
    }

    public void OnDoubleClick(PointerEventData eventData)
    {
        // With nothing unlocked there is no marker to turn to.
        if (careerBig_ < 1)
        {
            return;
        }
        PRIVORALeague2D selected = league2Ds_[careerBig_ - 1];
        if (currentLeagueItem_ == selected)
        {
            return;
        }
        Vector3 posObj = selected.getBindingPos();
        Vector3 posCenter = centerPointTrans_.position;
        // Both points are flattened to the sphere's height so the angle is measured in the
        // horizontal plane, which matches the Y-only rotation.
        posObj.y = sphereTrans_.position.y;
        posCenter.y = sphereTrans_.position.y;
        Vector3 direction = posObj - sphereTrans_.position;
        Vector3 target = posCenter - sphereTrans_.position;
        // The cross product gives the axis that turns the marker's direction onto the centre
        // direction; rotateSphere then keeps only its Y part.
        Vector3 axis = Vector3.Cross(direction, target);
        float angle = Vector3.Angle(direction, target);

        // Only one auto-rotation runs at a time, and a new request replaces the old one.
        if (iEAutoRotateAnimation != null)
        {
            StopCoroutine(iEAutoRotateAnimation);
        }

        // 15 is a frame count here, because the coroutine adds one per frame.
        iEAutoRotateAnimation = autoRotateAnimation(axis, angle, 15.0f);
        StartCoroutine(iEAutoRotateAnimation);
    }

    IEnumerator autoRotateAnimation(Vector3 axis, float angle, float duration)
    {
        float length = 0;
        float remainAngle = angle;
        // Each of the 15 frames turns angle / 15 degrees, and the loop stops early if the user
        // touches the sphere.
        while (length < duration)
        {
            if (isTouchDown_)
            {
                yield break;
            }

            yield return new WaitForEndOfFrame();
            ++length;
            float rotateAngle = angle / duration;
            remainAngle -= rotateAngle;
            rotateSphere(axis, rotateAngle);
            OnRotating();
        }

        yield return new WaitForEndOfFrame();
        // Applies whatever float rounding left over so the total turn equals angle.
        rotateSphere(axis, remainAngle);

        OnEndRotate();
    }

    void Update()
    {
        if (!isTouchDown_ && elapsedTime < rotateDuration_)
        {
            // Time advances at half speed, so a spin with duration 1.0 lasts about two seconds
            // while each step shrinks linearly to zero.
            elapsedTime += DFCGM.current.deltaTime * 0.5f;
            rotateSphere(lastTouchDetal_ * (1 - elapsedTime / rotateDuration_));
            OnRotating();
            if (elapsedTime > rotateDuration_)
            {
                OnEndRotate();
            }
        }
    }

    void OnRotating()
    {
        setCurrentLeagueItem();
    }

    void OnEndRotate()
    {
        setCurrentLeagueItem();

        // Finds the stage whose id matches the front marker.
        PRIVORAPracticeData data = PRIVORAPracticeData_.FirstOrDefault(a => a.id == leagueId_);
        privoRaPracticeCell.loadData(data, index_, level_);
    }

    void setCurrentLeagueItem()
    {
        float minDetal = float.MaxValue;
        PRIVORALeague2D selected = null;
        int i = -1;
        if(league2Ds_ != null)
        {
            for (int j = 0; j < league2Ds_.Length; j++)
            {
                PRIVORALeague2D league2D = league2Ds_[j];
                // A marker qualifies only when its Z offset from the centre point is under 12;
                // among those, the smallest horizontal X distance wins.
                float detalZ = league2D.transform.position.z - centerPointTrans_.transform.position.z;
                float detalX = Mathf.Abs(league2D.transform.position.x - centerPointTrans_.transform.position.x);
                if (detalZ < 12 && detalX < minDetal)
                {
                    minDetal = detalX;
                    selected = league2D;
                    i = j;
                }
            }
        }

        //if a new item selected;
        if (selected != null && currentLeagueItem_ != selected)
        {
            if (currentLeagueItem_ != null)
            {
                currentLeagueItem_.makeSmall();
            }
            currentLeagueItem_ = selected;
            currentLeagueItem_.makeBig();
            // Marker j is treated as stage id j + 1.
            leagueId_ = i + 1;

            CMM.current.playSoundEffectBackup1("Audio/turnToBigCareer");
        }
    }

    public void setJumpToCareer(int careerBig_)
    {
        // The parameter shadows the field, so the this. prefix is needed; the sphere then turns to
        // the marker at careerBig_ - 1.
        this.careerBig_ = careerBig_;
        OnDoubleClick(null);
    }
}
