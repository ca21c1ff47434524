/*
 * Shows one avatar per unlocked big career on a globe that the player spins by dragging and that
 * keeps turning with fading inertia after release. Start builds the avatars bound to sphere points
 * and then turns the current league to the center. Each drag or inertia step re-picks the avatar
 * nearest the center point, enlarges it and shows its league info. When an inertia or automatic
 * turn ends, that league's club list is shown. A quick second tap, or a pending jump request,
 * turns the globe to a chosen league over 30 frames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class LeagueAvatars : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    [SerializeField]
    protected Transform sphereTrans_;
    [SerializeField]
    protected internal Transform centerPointTrans_;
    [SerializeField]
    protected CareerMatchContent careerMatchContent_;
    [SerializeField]
    protected LeagueClubList leagueClubList_;
    League2D[] league2Ds_;

    bool flagOfJumTo_;
    CareerSmall careerSmall_;
    int careerBig_;

    IEnumerator Start()
    {

        careerBig_ = GM.current.playerClub.getCurrentOpenCareerBigId();


        var result = CCEntityFactory.createBySource<CareerBig>();

        var list = new List<League2D>();

        for (int i = 0; i < result.Length; i++)
        {
            var item = result[i];

            // Only big careers with an id at or below the open one get an avatar; the label is the
            // 1-based position in the factory result.
            if (careerBig_ >= item.id)
            {
                var league2d = CMM.current.ui.show<League2D>();
                league2d.name = item.name;
                league2d.transform.SetParent(transform, false);

                league2d.GetComponent<Image>().sprite = CMM.current.ui.createSprite<CareerBig>(item.resId);

                var temp = league2d.GetComponent<League2D>();
                temp.sphereTrans = sphereTrans_;
                temp.spherePoint = item.posOnEarth;

                temp.setText(((i + 1).ToString()));

                list.Add(temp);
            }

        }
        league2Ds_ = list.ToArray();


        yield return new WaitForEndOfFrame();

        while (GM.current.playerClub == null) { yield return new WaitForEndOfFrame(); }

        OnDoubleClick(null);

    }

    private void OnEnable()
    {
        if (GM.current.playerClub.flagOfEnterGame)
        {
            transform.CCRemoveAllChildren();

            // Rebuilds the avatars once Start has built them before.
            if (league2Ds_ != null)
            {
                currentLeagueItem_ = null;
                StartCoroutine(Start());
            }

            GM.current.playerClub.flagOfEnterGame = false;
        }
    }


    bool isTouchDown_;

    Vector3 lastTouchDetal_;

    float doubleClickCheckDeltaTime_;

    private const float MaxSqlDetalLength = 8;

    public void OnPointerDown(PointerEventData eventData)
    {
        isTouchDown_ = true;
        lastTouchDetal_ = Vector3.zero;
        sphereTrans_.stopAllAction();
    }

    float elapsedTime = 0;
    float rotateDuration_ = 0.5f;

    public void OnPointerUp(PointerEventData eventData)
    {
        // The release velocity is clamped to length 8, so the inertia time sqrMagnitude/64 lies in
        // 0 to 1 and is then raised to at least 0.25. For example, length 4 gives 16/64 = 0.25 and
        // length 8 gives 1.
        lastTouchDetal_ = Vector3.ClampMagnitude(lastTouchDetal_, MaxSqlDetalLength);

        rotateDuration_ = lastTouchDetal_.sqrMagnitude / 64f;

        isTouchDown_ = false;
        elapsedTime = 0;

        rotateDuration_ = Mathf.Max(0.25f, rotateDuration_);

        // Until this line the field holds the previous release time. A release within 0.25 s and
        // 40 px of the last one counts as a double click, and the -9999 start position keeps the
        // first release from matching.
        doubleClickCheckDeltaTime_ = Time.realtimeSinceStartup - doubleClickCheckDeltaTime_;

        if (doubleClickCheckDeltaTime_ < 0.25f)
        {

            if((eventData.position - doubleClickCheckLastPos_).sqrMagnitude < 40 * 40)
            {
                OnDoubleClick(eventData);
            }
        }

        doubleClickCheckDeltaTime_ = Time.realtimeSinceStartup;
        doubleClickCheckLastPos_ = eventData.position;
    }
    Vector2 doubleClickCheckLastPos_ = new Vector2(-9999, -9999);

    public void OnDrag(PointerEventData eventData)
    {
        isTouchDown_ = true;

        lastTouchDetal_ = new Vector3(eventData.delta.y, -eventData.delta.x, 0) * 0.185f;

        rotateSphere(lastTouchDetal_);

        OnRotating();
    }

    void rotateSphere(Vector3 axis, float angle)
    {
        // Only the world-Y part of the axis is kept, so the globe spins about the vertical only.
        // For example, a horizontal drag of 10 px gives Euler y -1.85 and turns it 1.85 degrees.
        axis.x = 0;
        axis.z = 0;
        sphereTrans_.Rotate(axis, angle, Space.World);
    }

    void rotateSphere(Vector3 e)
    {
        Vector3 axis;float angle;
        Quaternion.Euler(e).ToAngleAxis(out angle, out axis);
        rotateSphere(axis, angle);
    }

    public void OnDoubleClick(PointerEventData eventData)
    {
        var currentLeagueId = GM.current.playerClub.getCurrentOpenCareerBigId();

       
        // A locked small career that has already been reached wins and is cleared here. A pending
        // jump request then overrides the target and is not cleared, so it applies on every later
        // call until setJumpToCareer changes it.
        if (GM.current.playerClub.lockCareerSmall!=null&&(GM.current.playerClub.lockCareerSmall.id <= GM.current.playerClub.career))
        {
            currentLeagueId = GM.current.playerClub.lockCareerSmall.careerBigId;

            leagueClubList_.jumpToSmallCareer(GM.current.playerClub.lockCareerSmall,true);

            GM.current.playerClub.lockCareerSmall = null;
        }

        if(flagOfJumTo_)
        {
            currentLeagueId = careerSmall_.careerBigId;
            leagueClubList_.jumpToSmallCareer(careerSmall_, flagOfJumTo_);
        }

        // League ids are 1-based and index the avatar array directly, the same mapping
        // setCurrentLeagueItem uses for leagueId_.
        var league = league2Ds_[currentLeagueId - 1];
 

        if (currentLeagueItem_ == league)
        {
            return;
        }

        var targetLocationPoint = league.getBindingPos();
        var originLocationPoint = centerPointTrans_.position;

        // Both points are flattened to the sphere center's height, so the cross-product axis is
        // vertical and the angle is the horizontal turn between league and center point.
        targetLocationPoint.y = sphereTrans_.position.y;
        originLocationPoint.y = sphereTrans_.position.y;

        var rotateV0 = targetLocationPoint - sphereTrans_.position;
        var rotateV1 = originLocationPoint - sphereTrans_.position;


        var rotateAxis = Vector3.Cross(rotateV0, rotateV1);
        float angle = Vector3.Angle(rotateV0, rotateV1);

        StartCoroutine(autoRotateAnimation(rotateAxis, angle, 30));
    }

    IEnumerator autoRotateAnimation(Vector3 axis, float angle, float duration)
    {
        var elapsedTime = 0f;

        var overAngle = angle;

        while (elapsedTime < duration)
        {

            if (isTouchDown_)
            {
                yield break;
            }

            yield return new WaitForEndOfFrame();

            // Duration counts frames, not seconds: each frame turns angle/duration, e.g. 60
            // degrees over 30 frames is 2 degrees a frame. A touch aborts without OnEndRotate, and
            // the leftover overAngle is applied at the end.
            elapsedTime += 1;

            var angleDetal = angle / duration;

            overAngle -= angleDetal;

            rotateSphere(axis, angleDetal);

            OnRotating();
        }

        yield return new WaitForEndOfFrame();

        rotateSphere(axis, overAngle);

        OnEndRotate();
    }

    void Update()
    {
        if (GM.current.playerClub == null)
        {
            return;
        }
        // Inertia advances elapsedTime at half of GM's delta time and fades the stored velocity
        // linearly to zero, so a duration of 1 lasts 2 units of delta time before OnEndRotate.
        if (!isTouchDown_ && elapsedTime < rotateDuration_)
        {

            elapsedTime += GM.current.deltaTime * 0.5f;

            rotateSphere(lastTouchDetal_ * (1 - elapsedTime / rotateDuration_));

            OnRotating();

            if (elapsedTime > rotateDuration_) OnEndRotate();

        }

    }

    void OnRotating()
    {
        setCurrentLeagueItem();
    }

    void OnEndRotate()
    {
        setCurrentLeagueItem();

        careerMatchContent_.displayClubList(leagueId_);
    }

    League2D currentLeagueItem_;

    int leagueId_ = -1;

    void setCurrentLeagueItem()
    {
        float dis = float.MaxValue;
        League2D currentLeagueItem_new = null;
        int index = -1;
        for (int i = 0; i < league2Ds_.Length; i++)
        {
            var league = league2Ds_[i];

            var dz = league.transform.position.z - centerPointTrans_.transform.position.z;
            var dx = Mathf.Abs(league.transform.position.x - centerPointTrans_.transform.position.x);

            // Candidates need a z less than 12 above the center point's z; among them the smallest
            // horizontal x distance wins.
            if (dz < 12 && dx < dis)
            {
                dis = dx;
                currentLeagueItem_new = league;
                index = i;
            }
        }

        // Nothing happens when no candidate is found or the nearest one is already selected, so
        // the sound and league info fire only on a change.
        if (currentLeagueItem_new != null && currentLeagueItem_ != currentLeagueItem_new)
        {
            if (currentLeagueItem_ != null)
                currentLeagueItem_.makeSmall();

            currentLeagueItem_ = currentLeagueItem_new;

            currentLeagueItem_.makeBig();

            leagueId_ = index + 1;
            careerMatchContent_.displayLeagueInfo(leagueId_, currentLeagueItem_.GetComponent<Image>().sprite);

            careerMatchContent_.transform.stopAllAction();

            CMM.current.playSoundEffectBackup1("Audio/turnToBigCareer");

        }
    }

    public void setJumpToCareer(CareerSmall careerSmall,bool flagOfJumTo)
    {
        careerSmall_ = careerSmall;
        flagOfJumTo_ = flagOfJumTo;
    }
}
