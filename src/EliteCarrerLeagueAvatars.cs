/*
 * Shows one avatar per unlocked elite career on a rotatable sphere and keeps track of the avatar
 * nearest a center point. Start builds the avatars and then auto-rotates to the current career.
 * Dragging turns the sphere, releasing it lets it coast on in Update, and a double tap starts an
 * animated turn. Every rotation step calls setCurrentLeagueItem, which enlarges the nearest avatar
 * and updates the match content. When a rotation ends, the club list for that league is shown.
 * OnEnable rebuilds everything when playerClub.flagOfEnterGame is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class EliteCarrerLeagueAvatars : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    [SerializeField]
    protected Transform sphereTrans_;
    [SerializeField]
    protected internal Transform centerPointTrans_;
    [SerializeField]
    protected EliteCarrerMatchContent eliteCarrerMatchContent_;
    [SerializeField]
    protected EliteCarrerLeagueClubList eliteCarrerLeagueClubList;


    /// <summary>
    /// The avatars keep the order of the source careers, filtered to unlocked ones. OnDoubleClick
    /// indexes this array with currentId - 1.
    /// </summary>
    private League2D[] league2Ds_;
    private bool flagOfJumTo_;
    private CareerSmall careerSmall_;
    private int careerBig_;

    IEnumerator Start()
    {
        careerBig_ = GM.current.playerClub.getCurrentOpenEliteCareerBigId();
        List<League2D> league2DList_ = new List<League2D>();
        EliteCareerBig[] bigCareers = CCEntityFactory.createBySource<EliteCareerBig>();

        for (int i = 0; i < bigCareers.Length; i++)
        {
            EliteCareerBig careerBig = bigCareers[i];

            // Only careers whose id is at or below the open elite career id get an avatar. Each
            // label is the career's position in the full source array plus one.
            if (GM.current.playerClub.getCurrentOpenEliteCareerBigId() >= careerBig.id)
            {
                League2D league2D = CMM.current.ui.show<League2D>();

                league2D.name = careerBig.name;
                league2D.transform.SetParent(transform, false);

                league2D.GetComponent<UnityEngine.UI.Image>().sprite = CMM.current.ui.createSprite<CareerBig>(careerBig.resId);

                League2D league2d_ = league2D.GetComponent<League2D>();

                league2d_.sphereTrans = sphereTrans_;
                league2d_.spherePoint = careerBig.posOnEarth;
                league2d_.setText((i + 1).ToString());

                league2DList_.Add(league2d_);

            }
        }

        league2Ds_ = league2DList_.ToArray();

        while (GM.current.playerClub == null)
        {
            yield return new WaitForEndOfFrame();
        }

        {
            //开始的时候自动滚动
            OnDoubleClick(null);
        }
    }

    void OnEnable()
    {
        //设置背景图片
        if (GM.current.playerClub.flagOfEnterGame)
        {
            // Existing avatars are removed before Start builds them again.
            UIExtend.CCRemoveAllChildren(this.transform);

            if (careerBig_ != GM.current.playerClub.getCurrentOpenCareerBigId())
            {
                CareerBig careerbig = CCEntityFactory.create<CareerBig>(GM.current.playerClub.getCurrentOpenCareerBigId());

                CMM.current.playBackgroudMusicFestival();
                CMM.current.backgroudMusic.loop = true;
                CMM.current.backgroudMusic.volume = 1.0f;
                StartCoroutine(setBackgroundImage(careerbig.id));
            }

            // Rebuilds the avatars once Start has built them before.
            if (league2Ds_ != null)
            {
                // Clearing the current item stops the rebuilt Start's auto-rotation from returning
                // early, so the new avatar gets enlarged.
                currentLeagueItem_ = null;
                StartCoroutine(Start());
            }

            // Clearing the flag limits the rebuild to once per entry.
            GM.current.playerClub.flagOfEnterGame = false;
        }
    }

    IEnumerator setBackgroundImage(int bgImageId)
    {
        SetBackgroundImageWrapper background = new SetBackgroundImageWrapper();
        background.bgImageId = bgImageId;
        // The sync runs first, and on a server error the result is not written to memory.
        yield return StartCoroutine(background.sync());
        if (background.hasServerError)
            yield break;
        background.syncToMemory();

    }
    //-------------------------------------


    private bool isTouchDown_;
    public void OnPointerDown(PointerEventData eventData)
    {
        isTouchDown_ = true;
        lastTouchDetal_ = Vector3.zero;
        // This stops any action running on the sphere. autoRotateAnimation also ends once
        // isTouchDown_ is set.
        sphereTrans_.stopAllAction();


    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Coasting length follows the last drag step: the step is clamped to length 8, and its
        // squared length is divided by 64, giving 0.25 to 1 second. For example, a length of 2
        // gives 4/64 and is raised to 0.25.
        lastTouchDetal_ = Vector3.ClampMagnitude(lastTouchDetal_, MaxSqlDetalLength);
        rotateDuration_ = lastTouchDetal_.sqrMagnitude / 64.0f;
        isTouchDown_ = false;
        elapsedTime = 0;
        rotateDuration_ = Mathf.Max(0.25f, rotateDuration_);

        // The field holds the previous release time, so this subtraction gives the interval since
        // then. A second release within 0.25 s and 40 px counts as a double tap. The starting
        // position of -9999 keeps the first tap from matching.
        doubleClickCheckDeltaTime_ = Time.realtimeSinceStartup - doubleClickCheckDeltaTime_;
        if (doubleClickCheckDeltaTime_ < doubleClickCheckDuration_) //双击时间
        {
            if ((eventData.position - doubleClickCheckLastPos_).sqrMagnitude < MaxDoubleClickRadius * MaxDoubleClickRadius) //判断双击的范围
            {
                OnDoubleClick(eventData);
            }
        }
        doubleClickCheckDeltaTime_ = Time.realtimeSinceStartup;
        doubleClickCheckLastPos_ = eventData.position;
    }

    Vector3 lastTouchDetal_;
    float doubleClickCheckDeltaTime_;
    Vector2 doubleClickCheckLastPos_ = new Vector2(-9999, -9999);
    const float doubleClickCheckDuration_ = 0.25f;
    const float MaxDoubleClickRadius = 40f;
    const float MaxSqlDetalLength = 8f;

    public void OnDrag(PointerEventData eventData)
    {
        isTouchDown_ = true;
        // Vertical drag feeds the X Euler angle and horizontal drag feeds the negative Y angle,
        // both scaled by 0.185.
        lastTouchDetal_ = new Vector3(eventData.delta.y, -eventData.delta.x, 0) * 0.185f;
        rotateSphere(lastTouchDetal_);
        OnRotating();
    }

    float elapsedTime;//处理拖尾
    float rotateDuration_ = 0.5f; //x秒转动完成惯性滚动

    void rotateSphere(Vector3 axis, float angle)
    {
        // Dropping X and Z leaves only the world Y axis, so the sphere only spins around its
        // vertical.
        axis.x = 0;
        axis.z = 0;
        sphereTrans_.Rotate(axis, angle, Space.World);
    }

    void rotateSphere(Vector3 e)
    {
        Vector3 axis;
        float angle;
        Quaternion.Euler(e).ToAngleAxis(out angle, out axis);
        rotateSphere(axis, angle);
    }


    public void OnDoubleClick(PointerEventData eventData)
    {
        //双击
        int currentId = GM.current.playerClub.getCurrentOpenEliteCareerBigId();

        // A locked small career that has already been reached takes priority. The list jumps to
        // it, and clearing the lock makes this happen only once.
        if (GM.current.playerClub.lockEliteCareerSmall != null && GM.current.playerClub.lockEliteCareerSmall.id <= GM.current.playerClub.eliteCareer)
        {

            CareerSmall careerSmall = CCEntityFactory.create<CareerSmall>(GM.current.playerClub.lockEliteCareerSmall.id);

            currentId = careerSmall.careerBigId;
            eliteCarrerLeagueClubList.jumpToSmallCareer(careerSmall, true);
            GM.current.playerClub.lockEliteCareerSmall = null;
        }

        // A pending jump from setJumpToCareer then overrides the target. The flag is not cleared
        // here, so the jump repeats on every double tap.
        if (flagOfJumTo_)
        {
            currentId = careerSmall_.careerBigId;
            eliteCarrerLeagueClubList.jumpToSmallCareer(careerSmall_, flagOfJumTo_);
        }

        // The animation is skipped when the target avatar is already the current one.
        League2D league2D = league2Ds_[currentId - 1];
        if (currentLeagueItem_ == league2D)
        {
            return;
        }

        Vector3 bindingPos = league2D.getBindingPos();
        Vector3 mPos = centerPointTrans_.position;

        // Both points are flattened to the sphere's height so the angle is measured in the
        // horizontal plane. Their cross product gives the turning axis, and the angle between them
        // gives the amount.
        bindingPos.y = sphereTrans_.position.y;
        mPos.y = sphereTrans_.position.y;

        Vector3 p1 = bindingPos - sphereTrans_.position;
        Vector3 p2 = mPos - sphereTrans_.position;
        Vector3 rotationAxis = Vector3.Cross(p1, p2);
        float rotationAngle = Vector3.Angle(p1, p2);
        StartCoroutine(autoRotateAnimation(rotationAxis, rotationAngle, 30));
    }

    /// <summary>
    /// Duration counts frames, not seconds, and each frame turns angle/duration; 90 degrees over 30
    /// frames turns 3 degrees per frame. After a full run, restAngle is only the leftover from
    /// float rounding.
    /// </summary>
    IEnumerator autoRotateAnimation(Vector3 axis, float angle, float duration)
    {
        float timeCounter = 0.0f;
        var restAngle = angle;

        while (timeCounter < duration)
        {
            if (isTouchDown_)
                yield break;

            yield return new WaitForEndOfFrame();
            timeCounter += 1;

            var rot = angle / duration;

            restAngle -= rot;

            rotateSphere(axis, rot);

            OnRotating();
        }

        yield return new WaitForEndOfFrame();


        rotateSphere(axis, restAngle);

        OnEndRotate();

    }

    void Update()
    {


        if (GM.current.playerClub == null)
            return;

        if (!isTouchDown_) //isTouchDown_是否触控
        {
            //添加拖尾效果
            if (elapsedTime < rotateDuration_)
            {
                //拖尾时间
                elapsedTime += GM.current.deltaTime * 0.5f; //处理拖尾是帧数加倍
                // elapsedTime advances at half of deltaTime, so a 0.5 s duration coasts for 1 s of
                // game time. Over that time the step fades linearly from the last drag delta to
                // zero.
                rotateSphere(lastTouchDetal_ * (1 - elapsedTime / rotateDuration_));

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
        setCurrentLeagueItem();
    }


    void OnEndRotate()
    {
        setCurrentLeagueItem();
        // leagueId_ stays -1 until an avatar has been selected.
        eliteCarrerMatchContent_.displayClubList(leagueId_);
    }

    public void setJumpToCareer(CareerSmall careerSmall, bool flagOfJumTo)
    {
        // These values are stored until the next OnDoubleClick acts on them.
        this.careerSmall_ = careerSmall;
        this.flagOfJumTo_ = flagOfJumTo;
    }
    League2D currentLeagueItem_;
    int leagueId_ = -1;
    void setCurrentLeagueItem()
    {
        // Only avatars whose Z offset from the center is under 12 are candidates. Among them the
        // smallest X distance wins, and minDistZ holds that X distance. Ties keep the earlier
        // avatar.
        const float maxOffsetZ = 12f;
        float minDistZ = float.MaxValue;
        League2D currentLeague = null;
        int currentLeagueId = -1;
        for (int i = 0; i < league2Ds_.Length; i++)
        {
            League2D item = league2Ds_[i];
            float offsetZ = item.transform.position.z - centerPointTrans_.transform.position.z;
            float distX = Mathf.Abs(item.transform.position.x - centerPointTrans_.transform.position.x);
            if (offsetZ < maxOffsetZ && distX < minDistZ)
            {
                minDistZ = distX;
                currentLeague = item;
                currentLeagueId = i;
            }
        }


        // Changes happen only when the nearest avatar differs from the current one. The old avatar
        // shrinks, the new one grows, and the match content resizes to 422×92.4 and then to
        // 422×255.
        if (currentLeague != null && currentLeagueItem_ != currentLeague)
        {
            if (currentLeagueItem_ != null)
                currentLeagueItem_.makeSmall();
            currentLeagueItem_ = currentLeague;
            currentLeagueItem_.makeBig();
            //显示联赛信息头像名称
            leagueId_ = currentLeagueId + 1;
            eliteCarrerMatchContent_.displayLeagueInfo(leagueId_, currentLeagueItem_.GetComponent<Image>().sprite);

            eliteCarrerMatchContent_.transform.stopAllAction();
            eliteCarrerMatchContent_.transform.runActions(new CCFiniteTimeAction[] { new CCResizeToAP(new Vector2(422, 92.4f), 0.1f), new CCResizeToAP(new Vector2(422, 255), 0.2f) });

            CMM.current.playSoundEffect("Audio/turnToBigCareer");
        }
    }


}
