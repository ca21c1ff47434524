/*
 * Drives one side of a football match in a Unity scene. It holds the team's players in ballers,
 * with slot 0 treated as the goalkeeper, and builds them from lineup card data in create or
 * reapplies a lineup to the existing players in modify and refreshLineup. Each frame Update
 * recomputes which players are nearest the ball and which are deepest or furthest forward, and
 * turns possession time into ball-rate figures shared with the other team. Field points, area
 * tests and the set-piece layouts (kick-off, corner, free kick, penalty, throw-in) are derived
 * from attackForward and the field sizes in GM.current.field. Defender choice flows from
 * reselectDefinder through findBestDefenderBaller into findMyTeamDefender, and pass interception
 * flows from setStealGroundBall into getBestStealBaller, with much shared state read from
 * CoreGameManager.current and GM.current.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LitJson;

/// <summary>
/// Slot order in ballers matters beyond the keeper: create sets each player's index equal to its
/// slot, the corner and defender code looks players up by that value, and the set-piece fallbacks
/// use fixed slots 1, 4, 9 and 10, so a lineup needs at least eleven starters.
/// </summary>
public class Team : MonoBehaviour
{

    /// <summary>
    /// 球员列表
    /// </summary>
    [HideInInspector]
    public Baller[] ballers;
    /// <summary>
    /// Sum of every starter's data.abilityValue, truncated to int at the end of create, modify and
    /// refreshLineup; setStealGroundBall uses the two teams' sums to weigh the interception chance
    /// and to size the interception corridor.
    /// </summary>
    [InsColor(0, 1, 0)]
    public int totalAbilityValue;
    /// <summary>
    /// Set by create, modify and refreshLineup; besides fixing attackForward, it decides whether
    /// formation positions are mirrored and in which order inWhichDefenseScope reads the scope
    /// corners.
    /// </summary>
    public DirectionOfAttack directionOfAttack;
    /// <summary>
    /// Vector3.forward for FromLeftToRight and Vector3.back otherwise. Most geometry below
    /// multiplies by -attackForward, so the goal line, penalty spot and goal-area point all sit at
    /// the end opposite the direction of attack, while isAttackArea and isInGoalHeadReceiveArea
    /// test the end the team attacks toward.
    /// </summary>
    public Vector3 attackForward;

    /// <summary>
    /// Per-team match statistics; resetControlFootBallRate accumulates ballTime here and rewrites
    /// ballRate for both teams.
    /// </summary>
    [SerializeField]
    public MatchData teamStatisticData;

    /// <summary>
    /// 比赛概况: name and figures of this team for the match summaries.
    /// </summary>
    public TeamName TeamName
    {
        // Created on first read and cached in teamName_, so every caller shares one TeamName built
        // from this team.
        get
        {
            if (teamName_ == null)
            {
                teamName_ = new TeamName(this);
            }
            return teamName_;
        }
    }
    private TeamName teamName_;
    [SerializeField]
    public float lastControlFootBallTime;
    public TeamData data;
    /// <summary>
    /// For each CardValue field name, the largest value of that field among the starting cards,
    /// rebuilt every time a lineup is loaded.
    /// </summary>
    public CardValue dataValueMax;

    /// <summary>
    /// These four are picked with OrderBy(...).Last(); OrderBy is stable, so on a tie the player
    /// later in ballers wins.
    /// </summary>
    public Baller abilityMaxBaller;
    public Baller speedMaxBaller;
    public Baller shootMaxBaller;
    public Baller dribblingMaxBaller;

    public Baller lastLongBallReceiver;
    /// <summary>
    /// Written by findBestDefenderBaller with the second-ranked defender and consumed once, then
    /// cleared, by the second branch of reselectDefinder.
    /// </summary>
    public Baller sync_changingballer;

    public Baller GKAttackToTheOtherTeamBaller;

    #region 角球用到的球员们
    /// <summary>
    /// Both corner takers are filled from the same rightCornerKickCardId, so left and right corners
    /// share one player unless a fallback replaces one of them.
    /// </summary>
    public Baller rightCornerBaller;
    public Baller leftCornerBaller;
    #endregion
    #region 射门用到的球员
    /// <summary>
    /// Set-piece takers are matched by card id when the lineup loads; create and refreshLineup fall
    /// back to fixed slots when no starter matches or the match is a goalkeeper.
    /// </summary>
    public Baller penaltyBaller;
    #endregion
    public Baller freeKickBaller;
    #region 界外发球用到的球员们
    public Baller rightLineThrowBaller;
    public Baller leftLineThrowBaller;
    #endregion
    /// <summary>
    /// 距离球最近的球员
    /// </summary>
    public Baller nearestBallerOfBall;
    /// <summary>
    /// 距离球第二近的球员
    /// </summary>
    public Baller secondNearestBallerOfBall;
    
    /// <summary>
    /// 上一个防守球员
    /// </summary>
    [SerializeField]
    public Baller lastDefinder_;

    /// <summary>
    /// 上一个传球的人
    /// </summary>
    public Baller lastPassBaller;
    /// <summary>
    /// 最靠后的球员
    /// </summary>
    public Baller backestBaller;
    /// <summary>
    /// 最靠前的球员
    /// </summary>
    public Baller frontestBaller;
    /// <summary>
    /// 被选中的防守球员
    /// </summary>
    public Baller selectedDefinder;
    /// <summary>
    /// 当前头球防守球员
    /// </summary>
    public Baller currentHeadingDefenseBaller;

    /// <summary>
    /// 上次进球庆祝动作的序号 (AfterGoalAI)
    /// </summary>
    public int lastAfterGoalIndex;

    /// <summary>
    /// 比分
    /// </summary>
    public int score;

    /// <summary>
    /// Scratch copies of both teams' ballTime, refreshed inside resetControlFootBallRate just
    /// before the ratio is formed.
    /// </summary>
    private float thisTeamControllTime_;
    private float theOtherTeamControllTime_;

    public int pvp_synccnt;

    private const int freekick_defence_count = 6;

    /// <summary>
    /// Backing fields for thinkNextBaller and thinkGodSeeNextBaller; this class only stores and
    /// returns them.
    /// </summary>
    [SerializeField]
    private Baller thinkNextBaller_;
    [SerializeField]
    private Baller thinkGodSeeNextBaller_;
    /// <summary>
    /// The three lowest-scoring candidates from the latest findMyTeamDefender pass. Second and
    /// third are only overwritten when the candidate list is long enough, so they can still hold
    /// players from an earlier selection.
    /// </summary>
    [SerializeField]
    private Baller bestDefenderBaller_;
    [SerializeField]
    private Baller secondDefenderBaller_;
    [SerializeField]
    private Baller thirdDefenderBaller_;

    /// <summary>
    /// Backing value for lastCantCatchUpTime; this class only stores and returns it.
    /// </summary>
    private float lastCantCatchUpTime_;

    /// <summary>
    /// 进攻球门方向
    /// </summary>
    public Vector3 goalmouthCenterPoint
    {
        get
        {
            // Centre of the goal mouth at half crossbar height on the -attackForward end. With a
            // Length of 100 and attackForward (0,0,1) this is (0, GoalmouthHeight/2, -50); the
            // keeper is moved here in displayFreeKickAttackFormation, and the holder's goal
            // direction in findMyTeamDefender is taken from theOtherTeam's value.
            return GM.current.field.Length * 0.5f * -attackForward + Vector3.up * GM.current.field.GoalmouthHeight * 0.5f;
        }
    }
    /// <summary>
    /// 获取球门球开球的点
    /// </summary>
    public Vector3 goalKickPoint
    {
        get
        {
            // Starts from the goal-mouth centre on the ground and steps PenaltyAreaWidth - 1.1
            // toward the halfway line: with Length 100, PenaltyAreaWidth 16.5 and attackForward.z
            // = 1, z = -50 + 15.4 = -34.6.
            Vector3 pointY0 = goalmouthCenterPoint;
            pointY0.y = 0;
            pointY0 = pointY0 + Vector3.forward*((GM.current.field.PenaltyAreaWidth - 1.1f)* attackForward.z);
            return pointY0;
        }
    }

    public Vector3 cornerPoint
    {
        get
        {
            // Corner spot on the ball's current side of the pitch, at this team's goal-line end.
            return cornerPointByPoint(CoreGameManager.current.football.transform.position);
        }
    }

    /// <summary>
    /// 根据某一坐标获取边线开球的点
    /// </summary>
    public Vector3 cornerPointByPoint(Vector3 pos)
    {
        // Only the sign of pos.x is used: positive x picks the +x touchline, zero or negative
        // picks -x. The point sits 0.2 inside both the touchline and the goal line at the
        // -attackForward end; Width 68, Length 100, attackForward.z = 1 and pos.x = 5 give (33.8,
        // 0, -49.8).
        pos = new Vector3(
			(GM.current.field.Width * 0.5f - 0.2f) * (pos.x > 0 ? 1 : -1),
			0,
			(GM.current.field.Length * 0.5f - 0.2f) * -attackForward.z
		);
        return pos;
    }

    /// <summary>
    /// 根据某一坐标获取边线开球的点用于庆祝界面
    /// </summary>
    public Vector3 cornerPointByPointUseForCelebrate(Vector3 pos)
    {
        // Same corner layout with the side reversed (negative x picks +x, zero or positive picks
        // -x) and set 1 unit in from the goal line instead of 0.2: pos.x = 5 with Width 68, Length
        // 100 and attackForward.z = 1 gives (-33.8, 0, -49).
        pos = new Vector3(
               (GM.current.field.Width * 0.5f - 0.2f) * (pos.x < 0 ? 1 : -1),
               0,
            (GM.current.field.Length * 0.5f - 1f) * -attackForward.z
        );
        return pos;
    }

    /// <summary>
    /// Counts of starters whose positionType is ST, M and B, recomputed at the end of each lineup
    /// load.
    /// </summary>
    public int stCount{ get; set; }

    public int mCount { get; set; }

    public int bCount { get; set; }
    /// <summary>
    /// 点球点
    /// </summary>
    public Vector3 penaltyPoint
    {
        get
        {
            // Penalty spot on the -attackForward end, PenaltyPointFromGoalLine in from the goal
            // line at ground height; Length 100 and a distance of 11 with attackForward.z = 1 give
            // z = -39.
            return (GM.current.field.Length * 0.5f - GM.current.field.PenaltyPointFromGoalLine) * -attackForward;
        }
    }

	/// <summary>
	/// 进攻端底线的共同点，的区域
	/// </summary>
	public Vector3 bottomLinePoint
	{
		get
		{
			// Middle of the goal line on the -attackForward end, at ground height.
			return GM.current.field.Length* 0.5f * -attackForward;
		}
	}

	/// <summary>
	/// 进攻负起边线和球门区线的交点
	/// </summary>
	public Vector3 goalAreaPoint
	{
		get
        {
			// Point on the centre axis where the goal-area line crosses it, GoalAreaWidth in from
			// the goal line at the -attackForward end.
			return (GM.current.field.Length* 0.5f - GM.current.field.GoalAreaWidth) * -attackForward;
        }
    }
    /// <summary>
    /// 门将球员
    /// </summary>
    public Baller GKBaller
    {
        get
        {
            // Slot 0 is the keeper by construction: create instantiates the goalkeeper prefab only
            // for the first starting card.
            return ballers[0];
        }
    }

    public Baller lastDefinder 
    {
        get { return lastDefinder_; }
        // Assigning through this setter also calls resetRandomSkillRate on the new defender;
        // writing lastDefinder_ directly skips that step, and assigning null only clears the
        // field.
        set 
        { 
            lastDefinder_ = value;

            if (lastDefinder_ != null)
            {
                lastDefinder_.resetRandomSkillRate();
            }
        }
    }

    /// <summary>
    /// 重选防守球员
    /// </summary>
    public void reselectDefinder(bool isPlayerClicked=false)
    {
        // Two paths depending on whether playerClub.pvpState equals the empty string: the first
        // covers hand play and every other play mode, the else branch takes a pending
        // sync_changingballer before falling back to a fresh search.
        if (GM.current.playerClub.pvpState == "")
        {
            // Applies only when the player hand-controls team A while it defends in normal play;
            // any other combination takes the else branch below, which searches whenever someone
            // holds the ball.
            if (CoreGameManager.current.playMode == PlayMode.HandPlay && CoreGameManager.current.currentDefensingTeam == CoreGameManager.current.teamA && CoreGameManager.current.matchState==MatchState.Normal)
            {
                // A player chosen by joystick overrides the search: it becomes lastDefinder (so
                // resetRandomSkillRate runs), the stored best defender, and the holder's
                // lastDefenseBaller.
                if (CoreGameManager.current.joystickChangingBaller != null)
                {
                    lastDefinder = CoreGameManager.current.joystickChangingBaller;
                    bestDefenderBaller_ = CoreGameManager.current.joystickChangingBaller;
                    CoreGameManager.current.lastHoldingBaller.lastDefenseBaller = CoreGameManager.current.joystickChangingBaller;
                    return;
                }

                Baller lastHoldingBaller = CoreGameManager.current.lastHoldingBaller;

                // In hand play nothing is reselected unless the last holder belongs to team B.
                if (lastHoldingBaller != null && lastHoldingBaller.team == CoreGameManager.current.teamB)
                {
                    // A click forces a new search; findMyTeamDefender then leaves the current best
                    // defender out, so the selection moves to someone else.
                    if (isPlayerClicked)
                    {
                        findBestDefenderBaller(lastHoldingBaller, isPlayerClicked);
                    }
                    else
                    {
                        if (CoreGameManager.current.receivingBaller != null)
                        {
                            // When the holder and the intended receiver are more than 30 units
                            // apart the defender is searched again from scratch.
                            if (Vector3.Distance(lastHoldingBaller.transform.position, CoreGameManager.current.receivingBaller.transform.position) > 30)
                            {
                                findBestDefenderBaller(lastHoldingBaller, isPlayerClicked);
                                return;
                            }
                        }
                        // No new search: the holder's lastDefenseBaller is set to the best
                        // defender already stored on its opposing team.
                        CoreGameManager.current.lastHoldingBaller.lastDefenseBaller = CoreGameManager.current.lastHoldingBaller.theOtherTeam.myTeamBestDefender;
                        return;
                    }
                }
            }
            else
            {
                Baller lastHoldingBaller = CoreGameManager.current.lastHoldingBaller;

                if (lastHoldingBaller != null)
                {
                    findBestDefenderBaller(lastHoldingBaller, isPlayerClicked);
                }
            }
        }
        else
        { 
            // sync_changingballer is used once: it becomes the defender and is cleared, so the
            // next call searches again. Because findBestDefenderBaller stores its second-ranked
            // pick here, successive calls alternate between a fresh search and switching to the
            // previous runner-up.
            if (sync_changingballer != null)
            {
                lastDefinder = sync_changingballer;
                bestDefenderBaller_ = sync_changingballer;
                CoreGameManager.current.lastHoldingBaller.lastDefenseBaller = sync_changingballer;
                sync_changingballer = null;
            }
            else
            {
                Baller lastHoldingBaller = CoreGameManager.current.lastHoldingBaller;

                if (lastHoldingBaller != null)
                {
                    findBestDefenderBaller(lastHoldingBaller, isPlayerClicked);
                }
            }
        }
    }

    /// <summary>
    /// 进攻线
    /// </summary>
    public Vector3 attackLine
    {
        get
        {
            // Largest attackDistance over slots 1 onward, so the keeper in slot 0 never sets the
            // line; the value is placed on the z axis with the sign of attackForward. With no
            // outfield player present the height stays float.MinValue.
            float height = float.MinValue;
            for (int i = 1; i < ballers.Length; i++)
            {
                var item = ballers[i];
                if (item != null && item.attackDistance > height)
                {
                    height = item.attackDistance;
                }
            }
            return Vector3.forward * height * attackForward.z;
        }
    }

    /// <summary>
    /// 防守线
    /// </summary>
    public Vector3 defenseLine
    {
        get
        {
            // One pass from the last slot down to the keeper keeps the smallest attackDistance in
            // height1 and the runner-up in height2, keeper included. For values 2 (keeper), 10, 12
            // and 30, height1 ends at 2 and the line is drawn at 10.
            float height1 = float.MaxValue;
            float height2 = float.MaxValue;
            for (int i = ballers.Length-1; i >=0; i--)
            {
                var item = ballers[i];
                if (item != null && item.attackDistance < height1)
                {
                    height2 = height1;
                    height1 = item.attackDistance;
                }
                else if (item != null && item.attackDistance < height2)
                {
                    height2 = item.attackDistance;
                }
            }
            // height1 tracks the lowest attackDistance and height2 the second lowest. If fewer
            // than two players are present, height2 is never set, and a second scan takes the
            // minimum from the second-to-last element down to index 0.
            if (height2.Equals(float.MaxValue))
            {
                for (int i = ballers.Length - 2; i >= 0; i--)
                {
                    var item = ballers[i];
                    if (item != null && item.attackDistance < height2)
                    {
                        height2 = item.attackDistance;
                    }
                }
            }

            return Vector3.forward * height2 * attackForward.z;
        }
    }

    public bool isInGoalArea(Vector3 pos)
    {
        // Delegates to the keeper's scopeOfActivities with no margin, so the keeper's activity
        // region is what counts as the goal area here.
        return GKBaller.scopeOfActivities.Contain(pos,0f);
    }

    public bool isInGoalAreaOuter4M(Vector3 pos,float mile)
    {
        // Same keeper-region test, widened by the caller's mile value.
        return GKBaller.scopeOfActivities.Contain(pos, mile);
    }

    public bool isPenaltyArea(Vector3 pos)
    {
        // halfZ is the distance from the centre line to the penalty-area line. A point counts when
        // it is strictly beyond that line, strictly inside half the box width and on the
        // -attackForward end; with Length 100, PenaltyAreaWidth 16.5 and attackForward.z = -1, a
        // point at z = 40 passes the z tests.
        float halfZ = GM.current.field.Length * 0.5f- GM.current.field.PenaltyAreaWidth;
        float halfX = GM.current.field.PenaltyAreaLength * 0.5f ;
        if (Mathf.Abs(pos.z) > halfZ && Mathf.Abs(pos.x) < halfX && pos.z * attackForward.z < 0)
        {
            return true;
        }
        return false;
    }

    public bool isAttackArea(Vector3 pos)
    {
        // True only for the half the team attacks toward; a point exactly on the halfway line (z =
        // 0) gives false.
        if (attackForward.z * pos.z > 0)
            return true;
        else
            return false;
    }

    public Vector3 clampPenaltyArea(Vector3 pos)
    {
        // x is pulled in to half the box width, then z is clamped into the penalty-area band on
        // the -attackForward end: [halfZ, Length/2] when attacking toward -z, [-Length/2, -halfZ]
        // otherwise. A point already inside comes back unchanged.
        float halfX = GM.current.field.PenaltyAreaLength * 0.5f;
        if (Mathf.Abs(pos.x) > halfX)
        {
            pos.x = halfX * (pos.x > 0 ? 1 : -1);
        }
        float halfZ = GM.current.field.Length * 0.5f- GM.current.field.PenaltyAreaWidth;
        if (attackForward.z < 0)
        {
            pos.z = Mathf.Clamp(pos.z, halfZ, GM.current.field.Length * 0.5f);
        }
        else
        {
            pos.z = Mathf.Clamp(pos.z, -GM.current.field.Length * 0.5f, -halfZ);
        }
        return pos;
    }

    public Vector3 clampGoalmouthArea(Vector3 pos)
    {
        // Same as clampPenaltyArea except x is limited to half the goal-mouth width; the z band is
        // still the full penalty-area depth.
        float halfX = GM.current.field.GoalmouthLength * 0.5f;
        if (Mathf.Abs(pos.x) > halfX)
        {
            pos.x = halfX * (pos.x > 0 ? 1 : -1);
        }
        float halfZ = GM.current.field.Length * 0.5f - GM.current.field.PenaltyAreaWidth;
        if (attackForward.z < 0)
        {
            pos.z = Mathf.Clamp(pos.z, halfZ, GM.current.field.Length * 0.5f);
        }
        else
        {
            pos.z = Mathf.Clamp(pos.z, -GM.current.field.Length * 0.5f, -halfZ);
        }
        return pos;
    }

    public bool isInGoalHeadReceiveArea(Vector3 pos)
    {
        Vector3 leftTop = Vector3.zero;
        Vector3 rightBottom = Vector3.zero;

        // Fixed-coordinate box rather than field sizes: x strictly between -15 and 15 and z
        // strictly between 36.5 and 52.5 on the side attackForward points to, mirrored to
        // -52.5..-36.5 otherwise; y is ignored.
        if (attackForward.z > 0)
        {
            leftTop = new Vector3(-15f, 0.1f, 36.5f);
            rightBottom = new Vector3(15f, 0.1f, 52.5f);

            if (pos.x > leftTop.x && pos.x < rightBottom.x
                    && pos.z > leftTop.z && pos.z < rightBottom.z)
            {
                return true;
            }
        }
        else
        {
            leftTop = new Vector3(-15f, 0.1f, -36.5f);
            rightBottom = new Vector3(15f, 0.1f, -52.5f);
            if (pos.x > leftTop.x && pos.x < rightBottom.x
                    && pos.z < leftTop.z && pos.z > rightBottom.z)
            {
                return true;
            }
        }
        return false;
    }

    public bool isGoalmouthArea(Vector3 pos)
    {
        // halfX and halfX1 bound |z| from the goal line to GoalmouthDeep beyond it, and halfZ
        // bounds |x| with one extra unit each side. A point on the goal line counts, one at the
        // back depth does not, and only the -attackForward end qualifies.
        float halfX = GM.current.field.Length * 0.5f;
        float halfX1 = GM.current.field.Length * 0.5f + GM.current.field.GoalmouthDeep;
        float halfZ = GM.current.field.GoalmouthLength * 0.5f+1;
        if (Mathf.Abs(pos.z) >= halfX && Mathf.Abs(pos.z) < halfX1 && Mathf.Abs(pos.x) < halfZ && pos.z * attackForward.z < 0)
        {
            return true;
        }

        return false;
    }

    private void Update()
    {
        // Player ranking runs every frame, even while paused, so nearest and frontmost lookups
        // stay current; possession time only accrues while the match is not paused.
        resetBallerData();

        if (!CoreGameManager.current.flagOfIsPause)//暂停判断
        {
            resetControlFootBallRate();
        }
    }

    /// <summary>
    /// 添加球队点数，但是不能小于0
    /// </summary>
    /// <param name="point">点数</param>
    public void addTeamPoint(int point)
    {
        // Only a negative change is floored: points 3 with point -5 ends at 0, points 3 with -2
        // ends at 1; positive changes are added with no cap.
        if (point < 0)
        {
            if (data.points + point < 0)
            {
                data.points = 0;
            }
            else {
                data.points += point;
            }
        }
        else {
            data.points += point;
        }
    }

    /// <summary>
    /// 重置球权
    /// </summary>
    private void resetControlFootBallRate()
    {
		// Possession is counted only in normal play with a known holder; outside that,
		// lastControlFootBallTime is left untouched.
		if (CoreGameManager.current != null
            && CoreGameManager.current.lastHoldingBaller != null
            && CoreGameManager.current.matchState == MatchState.Normal)
        {
			float t1 = CoreGameManager.current.matchElapsedTimeByGame;
			// The slice since the last update is credited to this team only while its player holds
			// the ball, but the timestamp moves on either way, so the other team's spells are
			// never credited here later.
			if (CoreGameManager.current.lastHoldingBaller.team == this)
				teamStatisticData.ballTime += t1 - lastControlFootBallTime;
			lastControlFootBallTime = t1;

            thisTeamControllTime_ = teamStatisticData.ballTime;
            theOtherTeamControllTime_ = this == CoreGameManager.current.teamA ? CoreGameManager.current.teamB.teamStatisticData.ballTime : CoreGameManager.current.teamA.teamStatisticData.ballTime;
            // Ratio of this team's time to the total, rounded to two decimals: 30 s against 20 s
            // gives 0.6. The other team's ballRate is then written as 1 minus it, so the pair sums
            // to 1 whichever team's Update ran last.
            teamStatisticData.ballRate = thisTeamControllTime_ / (thisTeamControllTime_ + theOtherTeamControllTime_);
			int r = Mathf.RoundToInt(teamStatisticData.ballRate * 100);
			teamStatisticData.ballRate = r / 100f;
            if (this == CoreGameManager.current.teamA)
            {
                CoreGameManager.current.teamB.teamStatisticData.ballRate = 1 - teamStatisticData.ballRate;
            }
            else
            {
                CoreGameManager.current.teamA.teamStatisticData.ballRate = 1 - teamStatisticData.ballRate;
            }
        }
    }
    /// <summary>
    /// 重置球员的状态
    /// </summary>
    private void resetBallerData()
    {
        // Squared distances give the same ranking without square roots.
        float minitesMin1 = float.MaxValue;
        float minitesMin2 = float.MaxValue;
        nearestBallerOfBall = null;
        secondNearestBallerOfBall = null;
        backestBaller = null;
        frontestBaller = null;
		float backForwadloat = -999;
		float frontForwadloat = -999;

        for (int i = 0, len = ballers.Length; i < len; i++)
        {
            Baller baller = ballers[i];

            if (baller == null)
                continue;

            if (!baller.gameObject.activeSelf)
                continue;

            float minites = (baller.transform.position - CoreGameManager.current.football.transform.position).sqrMagnitude;
            if (minites < minitesMin1)
            {
                minitesMin1 = minites;
                nearestBallerOfBall = baller;
            }
            // The keeper can be nearest, but secondNearestBallerOfBall only considers outfield
            // players, so it is the nearest outfield player rather than the true runner-up: if a
            // striker is closest both fields point at the striker, while a keeper at 4 and a
            // striker at 9 fill them separately.
            if (minites < minitesMin2 && baller != GKBaller)
            {
                minitesMin2 = minites;
                secondNearestBallerOfBall = baller;
            }
            if (baller != GKBaller)
            {
				// dist grows toward this team's own goal (-attackForward), so its maximum marks
				// the deepest outfield player; the negated value ranks the most advanced one.
				float dist =  baller.transform.position.z * attackForward.z * -1f;
				if (dist > backForwadloat)
				{
					backForwadloat = dist;
					backestBaller = baller;
				}
				dist *= -1;
				if (dist > frontForwadloat)
				{
					frontForwadloat = dist;
					frontestBaller = baller;
				}
            }
        }
    }

    public void resetBallersPosition()
    {
        for (int i = 0, len = ballers.Length; i < len; i++)
        {
            // Unity's bool conversion skips empty or destroyed slots; the velocity override is
            // cleared before each player is put back on its initial position.
            if (ballers[i])
            {
                ballers[i].resetTempVelocity();
				ballers[i].resetInitPosition();
			}
        }
    }

	/// <summary>
	/// 保存球员HP
	/// </summary>
	public void saveBallerHP()
    {
        // Snapshot keyed by card id that replaces any earlier one; Dictionary.Add throws if two
        // starters share an id.
        dicBallerHPData_.Clear();
        for (int i = 0; i < ballers.Length; i++)
        {
            Baller baller = ballers[i];
            dicBallerHPData_.Add(baller.data.id, baller.hpValue);
        }
    }

    /// <summary>
    /// 刷新球员hp
    /// </summary>
    /// <param name="baller"></param>
    public void refreshBallerHP(Baller baller)
    {
        // Restores the snapshot taken by saveBallerHP, capped at the player's current hpMaxValue:
        // saved 120 with a maximum of 100 gives 100. Null players or ids without a snapshot are
        // left as they are.
        if (baller != null && dicBallerHPData_.ContainsKey(baller.data.id))
        {
            if (dicBallerHPData_[baller.data.id] > baller.hpMaxValue)
            {
                baller.hpValue = baller.hpMaxValue;
            }
            else {
                baller.hpValue = dicBallerHPData_[baller.data.id];
            }
        }
    }


    /// <summary>
    /// 添加黄牌信息
    /// </summary>
    /// <param name="baller"></param>
    public void addYellowCard(Baller baller)
    {
        // The flag stored with a card is true while it has not been shown; adding again for the
        // same id changes nothing, so a flag already closed is not reopened.
        if (baller != null)
        {
            if (!dicYellowCardData_.ContainsKey(baller.data.id))
            {
                dicYellowCardData_.Add(baller.data.id, true);
            }
        }
    }

    /// <summary>
    /// 是否有黄牌
    /// </summary>
    /// <param name="baller"></param>
    /// <returns></returns>
    public bool isHasYellowCard(Baller baller)
    {
        bool hasYellowCard = false;

        if (baller != null)
        {
            // Only presence of the id matters here, whether or not the card has been shown.
            if (dicYellowCardData_.ContainsKey(baller.data.id))
            {
                hasYellowCard = true;
            }
        }

        return hasYellowCard;
    }

    /// <summary>
    /// 是否有黄牌，并且没有展示
    /// </summary>
    /// <param name="baller"></param>
    /// <returns></returns>
    public bool isHasYellowCardAndNotShow(Baller baller)
    {
        bool notShown = false;

        if (baller != null)
        {
            if (dicYellowCardData_.ContainsKey(baller.data.id))
            {
                // Returns the stored flag, which closeYellowShow turns false; players without a
                // card give false.
                notShown = dicYellowCardData_[baller.data.id];
            }
        }

        return notShown;
    }

    /// <summary>
    /// 关闭球员持有黄牌显示
    /// </summary>
    /// <param name="baller"></param>
    public void closeYellowShow(Baller baller)
    {
        // Keeps the entry, so isHasYellowCard stays true while the show flag goes false.
        if (baller != null)
        {
            if (dicYellowCardData_.ContainsKey(baller.data.id))
            {
                dicYellowCardData_[baller.data.id] = false;
            }
        }
    }

    /// <summary>
    /// 创建球员
    /// </summary>
    /// <param name="name"></param>
    /// <param name="teamData"></param>
    /// <param name="dir"></param>
    public void create(string name, TeamData teamData, DirectionOfAttack dir)
    {
        // Resets the sync counter before the team is rebuilt.
        pvp_synccnt = 0;

        // Appearance-ceremony stand positions: the side named TeamA reads entry i and the other
        // side entry i + 11, so the table needs entries for both sides.
        var positions = CCEntityFactory.createBySource<AppearanceCeremonyPos>();

        directionOfAttack = dir;
        data = teamData;
        // One slot per player on this side, half of BALLER_COUNT; cardStarting must not be longer
        // than this and needs at least eleven cards for the fixed slots used after the loop.
        ballers = new Baller[CoreGameManager.current.BALLER_COUNT / 2];
        attackForward = dir == DirectionOfAttack.FromLeftToRight ? Vector3.forward : Vector3.back;

        // Standard outfield and keeper prefabs, used unless a card names its own model.
        GameObject prefab = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Ballers/Baller");
        var prefabGK = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Ballers/GoalKeeper");
        // Prefix for object names, which read as the prefix followed by card id and the card name
        // in brackets.
        string prefix = dir == DirectionOfAttack.FromLeftToRight ? "a" : "b";

        // resetCardData runs before cardStarting is read and before setAfterCoachTacticsValue adds
        // bonuses to those cards.
        teamData.lineup.resetCardData();
        #region 判断是A队还是B队，这里为了分开逻辑单独处理，把对应的A队额外信息替换为B队的额外信息数据
        // Copies either the TeamA or the TeamB variants of the playerClub game fields into the
        // shared fields. This must happen before gameFormationBuff is read a few lines down, which
        // then reflects the side being built.
        if (name.Equals("TeamA"))
        {
            teamData.lineup.b_isTeamB = false;


            GM.current.playerClub.gameCaptainCardId = GM.current.playerClub.gameCaptainCardIdTeamA;
            GM.current.playerClub.gameLendCardIds = GM.current.playerClub.gameLendCardIdsTeamA;
            GM.current.playerClub.gameSecretaryClothId = GM.current.playerClub.gameSecretaryClothIdTeamA;
            GM.current.playerClub.gameSecretaryFashionClothId = GM.current.playerClub.gameSecretaryFashionClothIdTeamA;
            GM.current.playerClub.gameTotalCardList = GM.current.playerClub.gameTotalCardListTeamA;
            GM.current.playerClub.gameFormationBuff = GM.current.playerClub.gameFormationBuffTeamA;
            GM.current.playerClub.gameCardStartingIds = GM.current.playerClub.gameCardStartingIdsTeamA;
            GM.current.playerClub.guildBuffId = GM.current.playerClub.guildBuffIdTeamA;
            GM.current.playerClub.gameLotBuffInfo = GM.current.playerClub.gameLotBuffInfoTeamA;
        }
        else {
            teamData.lineup.b_isTeamB = true;

            GM.current.playerClub.gameCaptainCardId = GM.current.playerClub.gameCaptainCardIdTeamB;
            GM.current.playerClub.gameLendCardIds = GM.current.playerClub.gameLendCardIdsTeamB;
            GM.current.playerClub.gameSecretaryClothId = GM.current.playerClub.gameSecretaryClothIdTeamB;
            GM.current.playerClub.gameSecretaryFashionClothId = GM.current.playerClub.gameSecretaryFashionClothIdTeamB;
            GM.current.playerClub.gameTotalCardList = GM.current.playerClub.gameTotalCardListTeamB;
            GM.current.playerClub.gameFormationBuff = GM.current.playerClub.gameFormationBuffTeamB;
            GM.current.playerClub.gameCardStartingIds = GM.current.playerClub.gameCardStartingIdsTeamB;
            GM.current.playerClub.guildBuffId = GM.current.playerClub.guildBuffIdTeamB;
            GM.current.playerClub.gameLotBuffInfo = GM.current.playerClub.gameLotBuffInfoTeamB;
        }
        #endregion

        CardData[] cards = teamData.lineup.cardStarting;

        //获取最大属性
        dataValueMax = new CardValue();
        // For every CardValue field name, takes the maximum of that field over all starting cards
        // through getValue<object>, so the values of each field must be comparable with one
        // another.
        string[] valueProperty = dataValueMax.getFieldNames();
        for (int i = 0; i < valueProperty.Length; i++)
        {
            var key = valueProperty[i];
            var value = cards.Max(a => a.getValue<object>(key));
            dataValueMax.setValue(key, value);
        }

        FormationProperty[] lineupFormationProperty = null;
        // Formation properties matching the lineup's formation type are loaded only when the
        // formation buff exists and isEffective; otherwise no formation glow is shown.
        if (GM.current.playerClub.gameFormationBuff != null && GM.current.playerClub.gameFormationBuff.isEffective)
        {
            lineupFormationProperty = CCEntityFactory.createBySource<FormationProperty>().Where(a => a.typeId == teamData.lineup.formation.formationProperty).ToArray();
        }

        // Position-id lists for the two attack and two defend tactic slots, parsed from
        // comma-separated strings; a slot with an empty string yields null.
        var cardPosition1Ids = getCardPositionIds(teamData.lineup.tacticsAttack.cardPositionId1);
        var cardPosition2Ids = getCardPositionIds(teamData.lineup.tacticsAttack.cardPositionId2);
        var cardPosition3Ids = getCardPositionIds(teamData.lineup.tacticsDefend.cardPositionId1);
        var cardPosition4Ids = getCardPositionIds(teamData.lineup.tacticsDefend.cardPositionId2);


        // State of the left/right pairing pass: 0 before any midfielder, 1 after the first
        // midfielder pair, 3 after a striker pair not in slot 10, 2 when the first striker after
        // the midfielders sits in slot 10.
        int isPairStCount = 0;    //为了判断是不是两个双箭头，一左一右的配合情况计数

        for (int i = 0; i < cards.Length; i++)
        {
            CardData card = cards[i];

            GameObject ballerObj = null;
            GameObject godPrefab = null;
            // A godModel of "0" uses the standard prefab (keeper prefab for slot 0); any other
            // value loads Prefabs/Ballers/ plus godModel and falls back to the standard prefab
            // when that asset is missing.
            if (card.godModel.Equals("0"))
            {
                ballerObj = Instantiate(i == 0 ? prefabGK : prefab, Vector3.zero, Quaternion.identity);
            }
            else
            {
                godPrefab = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Ballers/" + card.godModel);
                if (godPrefab != null)
                {
                    ballerObj = Instantiate(godPrefab, Vector3.zero, Quaternion.identity);
                }
                else
                {
                    ballerObj = Instantiate(i == 0 ? prefabGK : prefab, Vector3.zero, Quaternion.identity);
                }
            }
            
            if (ballerObj)
            {
                ballerObj.name = string.Format("{0}{1}({2})", prefix, card.id, card.name);
                ballerObj.transform.parent = transform;

                // A resId of 0 takes a random entry from commonHeads_ as the model id.
                int resId = card.resId == 0 ? commonHeads_[UnityEngine.Random.Range(0, commonHeads_.Length)] : card.resId;

                // Shirt number defaults to slot + 1, so the keeper wears 1; a new club uses the
                // card's own number when it is non-zero.
                int number = i + 1;

                if (GM.current.playerClub.isNewClub() && card.cardNumber != 0)
                {
                    number = card.cardNumber;
                }

                // Only standard-prefab players, including those that fell back from a missing
                // custom model, get their model, number, keeper and captain look applied.
                if (card.godModel.Equals("0") || godPrefab == null)
                {
                    GM.current.changeModel(ballerObj, resId, teamData, number, i == 0, teamData.lineup.captainCardId == card.id);
                }
            }

            // Height path example: 198 gives 1 + min(0.05, 18 * 0.5 / 180) = 1.05, 189 gives 1.025
            // and 162 gives 0.95; the 0.05 cap is reached 18 away from 180.
            float t1 = 1f;
            //正式比赛中按身高缩放我方球员，最多相差0.05；其他情况随机缩放
            if (name.Equals("TeamA") && !GM.current.playerClub.isTrainGame && !GM.current.playerClub.isDownPassCenterGame && !GM.current.playerClub.isLongPassBallGame && !GM.current.playerClub.isNewClub() && GM.current.playerClub.pvpState == "")
            {
                float bearBall = CCEntityFactory.create<Card>(GM.current.playerClub.GetNormalIdByCardId(card.id)).height - 180f;

                if (bearBall > 0)
                {
                    t1 = t1 + Mathf.Min(0.05f, (bearBall * 0.5f) / 180);
                }
                else
                {
                    t1 = t1 - Mathf.Min(0.05f, ((-bearBall) * 0.5f) / 180);
                }
            }
            else
            {
                // Outside that case the keeper is fixed at 1.05 and outfield players get a random
                // scale between 0.95 and 1.05.
                if (i == 0)
                {
                    t1 = 1.05f;
                }
                else
                {
                    t1 = t1 + Random.Range(-0.05f, 0.05f);
                }
            }

            #region 战术/使用战术计算和添加对球员卡的影响(型制是1为1+0.15,是1.1则为1.1+0.15)
            // Both tactics add their bonuses straight into this card before syncData below copies
            // it into the player, so the player starts with the modified values; a position named
            // in both tactics gets both bonuses.
            setAfterCoachTacticsValue(cardPosition1Ids, cardPosition2Ids, teamData.lineup.tacticsAttack, teamData.lineup.formation.positions[i].cardPosition, card);
            setAfterCoachTacticsValue(cardPosition3Ids, cardPosition4Ids, teamData.lineup.tacticsDefend, teamData.lineup.formation.positions[i].cardPosition, card);
            #endregion

            // A missing object ends create at this point: later slots stay empty and the pairing,
            // set-piece and summary steps after the loop do not run.
            if (ballerObj == null)
            {
                return;
            }

            ballerObj.transform.localScale = new Vector3(t1, t1, t1);

            // The slot is filled before syncData so that later steps, including the next
            // iteration's ballers[i - 1], can reach the player.
            var baller = ballerObj.GetComponent<Baller>();
            this.ballers[i] = baller;
            baller.syncData(card);

            var curPos = Vector3.zero;
            if (name.Equals("TeamA"))
            {
                curPos = new Vector3(positions[i].posX, 0f, positions[i].posZ);
            }
            else
            {
                curPos = new Vector3(positions[i + 11].posX, 0f, positions[i + 11].posZ);
            }


            // The unmirrored table position is stored first; for FromRightToLeft both x and z are
            // then negated, a half turn about the centre spot, before it becomes the initial
            // position.
            var formationPos = teamData.lineup.formation.positions[i].to3DPosition();
            formationPos.y = 0f;
            baller.setTableFormationPosition(formationPos);
            if (dir == DirectionOfAttack.FromRightToLeft)
            {
                #region 翻转队伍
                formationPos.z *= -1f;
                formationPos.x *= -1f;
                #endregion
            }
            // index mirrors the slot; the corner and defender code uses it to find players in
            // ballers.
            baller.team = this;
            baller.index = i;
            baller.setInitPosition(formationPos, teamData.lineup.formation.positions[i], curPos);

            #region 球员光效的产生，是否进阵形光效或星星
            // Formation glow goes to a slot listed in any FormationPosition property's
            // formationPropertyNeedIds; the search stops at the first hit.
            bool isFormationFX = false;
            if (lineupFormationProperty != null)
            {
                for (int j = 0; j < lineupFormationProperty.Length; j++)
                {
                    var property = lineupFormationProperty[j];

                    if (property.effectType == FormationPropertyEffectType.FormationPosition)
                    {
                        for (int k = 0; k < property.formationPropertyNeedIds.Length; k++)
                        {
                            if (i == property.formationPropertyNeedIds[k])
                            {
                                isFormationFX = true;
                                break;
                            }
                        }
                    }

                    if (isFormationFX)
                    {
                        break;
                    }
                }
            }

            if (isFormationFX)
            {
                baller.isShowFormationFXObj = true;
            }
            // The special-card glow needs FIFAAbility at or above level6 of ability record 1 and
            // is suppressed when the formation glow is already on.
            CardFIFAAbility celestial = CCEntityFactory.create<CardFIFAAbility>(1);
            if (card.FIFAAbility >= celestial.level6 && !(baller.isShowFormationFXObj))
            {
                baller.isShowShenKaFXObj = true;
            }
            
            #endregion

            #region 球员真力技能进入CD时间
            // A first skill with a positive cdTime starts the match on cooldown.
            if (baller.data.skills[0] != null && baller.data.skills[0].cdTime > 0)
            {
                baller.SkillCountDownTime = baller.data.skills[0].cdTime;
            }
            #endregion

            #region 给球员三个技能一个主动两个配合
            // The first skill's buffs are rolled now only for skillType 2 or the listed ids. Each
            // buff with pr above 0 applies with pr percent chance: pr 30 passes when the 0..100
            // roll is below 30.
            baller.MatchSkillHomeOdds = card.coreGameSkillHomeOdds;
            if (baller.data.skills[0].skillType == 2 || baller.data.skills[0].id == 1192 || (baller.data.skills[0].skillType == 5&&baller.data.skills[0].id == 1136) || (baller.data.skills[0].skillType == 5 && baller.data.skills[0].id == 1173) || (baller.data.skills[0].skillType == 5 && baller.data.skills[0].id == 1193))
            {
                CardSkill skill = baller.data.skills[0];
                BUFFWrapper[] buffs = skill.buffs;
                if (buffs != null)
                {
                    for (int j = 0; j < buffs.Length; j++)
                    {
                        BUFFWrapper buffUse = buffs[j];
                        if (buffUse != null && buffUse.pr > 0 && UnityEngine.Random.Range(0f, 100f) < buffUse.pr)
                        {
                            CoreGameManager.current.preAddBuffs(baller, null, buffUse, skill);
                        }
                    }
                }
            }
            // Remaining skills: for a keeper the index is shifted down by one, so j = 1 reads
            // skills[0] and checks isUnLock(1), while an outfield player reads skills[1] and
            // checks isUnLock(2). Only buffs with duration 999 on unlocked skills are rolled, with
            // the same pr percent chance.
            for (int j = 1; j < baller.data.skills.Length; j++)
            {
                int skillIndex = j;
                if (baller.positionType == CardPostionMini.GK)
                {
                    skillIndex--;
                }
                CardSkill skill = baller.data.skills[skillIndex];
                if (skill != null && baller.isUnLock(skillIndex + 1))
                {
                    BUFFWrapper[] buffs = skill.buffs;
                    if (buffs != null)
                    {
                        for (int k = 0; k < buffs.Length; k++)
                        {
                            BUFFWrapper buffUse = buffs[k];
                            if (buffUse != null && buffUse.buff.duration == 999 && buffUse.pr > 0 && UnityEngine.Random.Range(0f, 100f) < buffUse.pr)
                            {
                                CoreGameManager.current.preAddBuffs(baller, null, buffUse, skill);
                            }
                        }
                    }
                }
            }
            #endregion
          
            #region 球员左右路踢球时，左使用左路，右使用右路前锋,并设置进攻方向(进攻为正方向)
            // Slot 1 always attacks on the left. In a 4-4-2 with slots 1-4 back, 5-8 midfield and
            // 9-10 strikers: slot 5 sets slot 4 to R and itself L (state 1), slot 9 sets slot 8 to
            // R and itself L (state 3), and after the loop slot 10 becomes R. Players outside
            // these pairings keep their previous attackDir.
            if (i == 1)
            {
                baller.attackDir = CardAttackDir.L;
            }
            else if (baller.positionType == CardPostionMini.M && isPairStCount == 0)
            {
                var ball = ballers[i-1];
                ball.attackDir = CardAttackDir.R;
                baller.attackDir = CardAttackDir.L;
                isPairStCount = 1;
            }
            else if (baller.positionType == CardPostionMini.ST && isPairStCount == 1)
            {
                var ball = ballers[i-1];
                ball.attackDir = CardAttackDir.R;
                // When the first striker is slot 10, only the player before it is set to R and
                // slot 10 keeps its value (state 2).
                if (i != 10)
                {
                    baller.attackDir = CardAttackDir.L;
                    isPairStCount = 3;
                }
                else {
                    isPairStCount = 2;
                }
            }
            #endregion
        }

        // Completes the striker pair started in the loop by making slot 10 the right-side
        // attacker.
        if (isPairStCount == 3)
        {
            ballers[10].attackDir = CardAttackDir.R;
        }
        
        #region 加载球员点球罚球角球位置等信息
        // Set-piece takers come from the lineup's card ids; a later slot with the same id
        // overwrites an earlier one.
        for (int i = 0, len = ballers.Length; i < len; i++)
        {
            if (ballers[i].data.id == teamData.lineup.penaltyKickCardId)
            {
                penaltyBaller = ballers[i];
            }
            if(ballers[i].data.id == teamData.lineup.freeKickCardId)
            {
                freeKickBaller = ballers[i];
            }
            
            if (ballers[i].data.id == teamData.lineup.rightCornerKickCardId)
            {
                rightCornerBaller = ballers[i];
                leftCornerBaller = ballers[i];
            }
            if (ballers[i].data.id == teamData.lineup.rightLineThrowCardId)
            {
                rightLineThrowBaller = ballers[i];
            }
            if (ballers[i].data.id == teamData.lineup.leftLineThrowCardId)
            {
                leftLineThrowBaller = ballers[i];
            }
        }

        // Fallbacks when no starter matched or a keeper was named: slot 9 for penalties, free
        // kicks and corners, slot 1 for left throw-ins and slot 4 for right ones.
        if (penaltyBaller == null || penaltyBaller.positionType == CardPostionMini.GK)
        {
            penaltyBaller = ballers[9];
        }
        if (freeKickBaller == null || freeKickBaller.positionType == CardPostionMini.GK)
        {
            freeKickBaller = ballers[9];
        }

        if (rightCornerBaller == null || rightCornerBaller.positionType == CardPostionMini.GK)
        {
            rightCornerBaller = ballers[9];
        }
        if (leftCornerBaller == null || leftCornerBaller.positionType == CardPostionMini.GK)
        {
            leftCornerBaller = ballers[9];
        }
        
        if (leftLineThrowBaller == null || leftLineThrowBaller.positionType == CardPostionMini.GK)
        {
            leftLineThrowBaller = ballers[1];
        }
        if (rightLineThrowBaller == null || rightLineThrowBaller.positionType == CardPostionMini.GK)
        {
            rightLineThrowBaller = ballers[4];
        }
        #endregion

        // Summary figures for the whole starting side, keeper included.
        totalAbilityValue = (int)ballers.Sum(a => a.data.abilityValue);
        abilityMaxBaller = ballers.OrderBy(a => a.data.abilityValue).Last();
        speedMaxBaller = ballers.OrderBy(a => a.data.speed).Last();
        shootMaxBaller = ballers.OrderBy(a => a.data.shoot).Last();
        dribblingMaxBaller = ballers.OrderBy(a => a.data.dribbling).Last();
        stCount = ballers.Count(a => a.positionType == CardPostionMini.ST);
        mCount = ballers.Count(a => a.positionType == CardPostionMini.M);
        bCount = ballers.Count(a => a.positionType== CardPostionMini.B);
    }

    /// <summary>
    /// 球队更换球员...换人游戏中用的
    /// </summary>
    /// <param name="name"></param>
    /// <param name="teamData"></param>
    /// <param name="dir"></param>
    public void modify(string name, TeamData teamData, DirectionOfAttack dir)
    {
        // Reapplies lineup data to the existing player objects without instantiating, so ballers
        // must already be filled by create and cardStarting must line up with it slot for slot.
        // Unlike create it does not copy the playerClub team fields or set any glow, and rolls
        // skill buffs only in the coach case below.
        var positions = CCEntityFactory.createBySource<AppearanceCeremonyPos>();
        
        #region 加载战术系数、阵型系数、端数系数，进攻防御方向、球员数据等
        directionOfAttack = dir;
        data = teamData;
		attackForward = dir == DirectionOfAttack.FromLeftToRight ? Vector3.forward : Vector3.back;

        teamData.lineup.resetCardData();
        CardData[] cards = teamData.lineup.cardStarting;
        dataValueMax = new CardValue();
        string[] valueProperty = dataValueMax.getFieldNames();

        for (int i = 0; i < valueProperty.Length; i++)
        {
            var key = valueProperty[i];
            var value = cards.Max(a => a.getValue<object>(key));
            dataValueMax.setValue(key, value);
        }

        var cardPosition1Ids = getCardPositionIds(teamData.lineup.tacticsAttack.cardPositionId1);
        var cardPosition2Ids = getCardPositionIds(teamData.lineup.tacticsAttack.cardPositionId2);
        var cardPosition3Ids = getCardPositionIds(teamData.lineup.tacticsDefend.cardPositionId1);
        var cardPosition4Ids = getCardPositionIds(teamData.lineup.tacticsDefend.cardPositionId2);
        #endregion

        int isPairStCount = 0;    //为了判断是不是两个双箭头，一左一右的配合情况计数

        for (int i = 0; i < cards.Length; i++)
        {
            CardData card = cards[i];

            float t1 = 1f;
            if (teamData is PlayerClubData)
            {
                float bearBall = CCEntityFactory.create<Card>(card.id).height - 180f;

                if (bearBall > 0)
                {
                    t1 = t1 + Mathf.Min(0.05f, (bearBall * 0.5f) / 180);
                }
                else
                {
                    t1 = t1 - Mathf.Min(0.05f, ((-bearBall) * 0.5f) / 180);
                }
            }
            else
            {
                if (i == 0)
                {
                    t1 = 1.05f;
                }
                else
                {
                    t1 = t1 + Random.Range(-0.05f, 0.05f);
                }
            }

            #region 战术/使用战术计算和添加对球员卡的影响(型制是1为1+0.15,是1.1则为1.1+0.15)
            setAfterCoachTacticsValue(cardPosition1Ids, cardPosition2Ids, teamData.lineup.tacticsAttack, teamData.lineup.formation.positions[i].cardPosition, card);
            setAfterCoachTacticsValue(cardPosition3Ids, cardPosition4Ids, teamData.lineup.tacticsDefend, teamData.lineup.formation.positions[i].cardPosition, card);
            #endregion
            
            var baller = this.ballers[i];
            int number = i + 1;
            // The model is rebuilt only when the incoming card's resId differs; unlike create, a
            // resId of 0 is passed through rather than replaced from commonHeads_.
            if (baller.data.resId != card.resId)
            {
                GM.current.changeModel(baller.gameObject, card.resId, teamData, number, i == 0, teamData.lineup.captainCardId == card.id);
            }
            baller.syncData(card);

            var curPos = Vector3.zero;
            if (name.Equals("TeamA"))
            {
                curPos = new Vector3(positions[i].posX, 0f, positions[i].posZ);
            }
            else
            {
                curPos = new Vector3(positions[i + 11].posX, 0f, positions[i + 11].posZ);
            }

            var formationPos = teamData.lineup.formation.positions[i].to3DPosition();
            formationPos.y = 0f;
            baller.setTableFormationPosition(formationPos);
            if (dir == DirectionOfAttack.FromRightToLeft)
            {
                #region 翻转队伍
                formationPos.z *= -1f;
                formationPos.x *= -1f;
                #endregion
            }
            baller.team = this;
            baller.index = i;
            baller.setInitPosition(formationPos, teamData.lineup.formation.positions[i], curPos);

            #region 球员左右路踢球时，左使用左路，右使用右路前锋,并设置进攻方向(进攻为正方向)
            if (i == 1)
            {
                baller.attackDir = CardAttackDir.L;
            }
            else if (baller.positionType == CardPostionMini.M && isPairStCount == 0)
            {
                var ball = ballers[i - 1];
                ball.attackDir = CardAttackDir.R;
                baller.attackDir = CardAttackDir.L;
                isPairStCount = 1;
            }
            else if (baller.positionType == CardPostionMini.ST && isPairStCount == 1)
            {
                var ball = ballers[i - 1];
                ball.attackDir = CardAttackDir.R;
                if (i != 10)
                {
                    baller.attackDir = CardAttackDir.L;
                    isPairStCount = 3;
                }
                else
                {
                    isPairStCount = 2;
                }
            }
            #endregion

            #region 教练技由效果，换人后叠加
            // Coach skills (skillType 2) re-roll their buffs after a change only while timeState
            // is HuangMaTime, with the same pr percent chance per buff.
            if (CoreGameManager.current.timeState == MatchTimeState.HuangMaTime && baller.data.skills[0].skillType == 2)
            {
                CardSkill skill = baller.data.skills[0];
                BUFFWrapper[] buffs = skill.buffs;
                if (buffs != null)
                {
                    for (int j = 0; j < buffs.Length; j++)
                    {
                        BUFFWrapper buffUse = buffs[j];
                        if (buffUse != null && buffUse.pr > 0 && UnityEngine.Random.Range(0f, 100f) < buffUse.pr)
                        {
                            CoreGameManager.current.preAddBuffs(baller, null, buffUse, skill);
                        }
                    }
                }
            }
            #endregion
        }

        if (isPairStCount == 3)
        {
            ballers[10].attackDir = CardAttackDir.R;
        }

        #region 加载球员点球罚球角球位置等信息
        // No fallback step follows here: a role whose card id matches no starter keeps the player
        // assigned by an earlier load.
        for (int i = 0, len = ballers.Length; i < len; i++)
        {
            if (ballers[i].data.id == teamData.lineup.penaltyKickCardId)
            {
                penaltyBaller = ballers[i];
            }
            if (ballers[i].data.id == teamData.lineup.freeKickCardId)
            {
                freeKickBaller = ballers[i];
            }
            if (ballers[i].data.id == teamData.lineup.rightCornerKickCardId)
            {
                rightCornerBaller = ballers[i];
                leftCornerBaller = ballers[i];
            }
            if (ballers[i].data.id == teamData.lineup.rightLineThrowCardId)
            {
                rightLineThrowBaller = ballers[i];
            }
            if (ballers[i].data.id == teamData.lineup.leftLineThrowCardId)
            {
                leftLineThrowBaller = ballers[i];
            }
        }
        #endregion

        totalAbilityValue = (int)ballers.Sum(a => a.data.abilityValue);
        abilityMaxBaller = ballers.OrderBy(a => a.data.abilityValue).Last();
        speedMaxBaller = ballers.OrderBy(a => a.data.speed).Last();
        shootMaxBaller = ballers.OrderBy(a => a.data.shoot).Last();
        dribblingMaxBaller = ballers.OrderBy(a => a.data.dribbling).Last();
        stCount = ballers.Count(a => a.positionType == CardPostionMini.ST);
        mCount = ballers.Count(a => a.positionType == CardPostionMini.M);
        bCount = ballers.Count(a => a.positionType == CardPostionMini.B);
    }

    public void refreshTeamAData()
    {
        // The same TeamA field copy that create performs for the side named TeamA; refreshLineup
        // calls it unconditionally.
        GM.current.playerClub.gameCaptainCardId = GM.current.playerClub.gameCaptainCardIdTeamA;
        GM.current.playerClub.gameLendCardIds = GM.current.playerClub.gameLendCardIdsTeamA;
        GM.current.playerClub.gameSecretaryClothId = GM.current.playerClub.gameSecretaryClothIdTeamA;
        GM.current.playerClub.gameSecretaryFashionClothId = GM.current.playerClub.gameSecretaryFashionClothIdTeamA;
        GM.current.playerClub.gameTotalCardList = GM.current.playerClub.gameTotalCardListTeamA;
        GM.current.playerClub.gameFormationBuff = GM.current.playerClub.gameFormationBuffTeamA;
        GM.current.playerClub.gameCardStartingIds = GM.current.playerClub.gameCardStartingIdsTeamA;
        GM.current.playerClub.guildBuffId = GM.current.playerClub.guildBuffIdTeamA;
        GM.current.playerClub.gameLotBuffInfo = GM.current.playerClub.gameLotBuffInfoTeamA;
    }
    /// <summary>
    /// Reloads a lineup onto the existing players mid-match, always as team A: b_isTeamB is cleared
    /// and the TeamA playerClub fields are copied whatever name is passed, name only choosing the
    /// ceremony positions. Players whose card changed get changeModel and have their earlier
    /// statistics archived.
    /// </summary>
    public void refreshLineup(string name, TeamData teamData, DirectionOfAttack dir)
    {
        var positions = CCEntityFactory.createBySource<AppearanceCeremonyPos>();

        directionOfAttack = dir;
        data = teamData;
		attackForward = dir == DirectionOfAttack.FromLeftToRight ? Vector3.forward : Vector3.back;

        teamData.lineup.resetCardData();
        teamData.lineup.b_isTeamB = false;

        refreshTeamAData();
        CardData[] cards = teamData.lineup.cardStarting;
        dataValueMax = new CardValue();
        string[] valueProperty = dataValueMax.getFieldNames();

        for (int i = 0; i < valueProperty.Length; i++)
        {
            var key = valueProperty[i];
            var value = cards.Max(a => a.getValue<object>(key));
            dataValueMax.setValue(key, value);
        }

        FormationProperty[] lineupFormationProperty = null;
        if (GM.current.playerClub.gameFormationBuff != null && GM.current.playerClub.gameFormationBuff.isEffective)
        {
            lineupFormationProperty = CCEntityFactory.createBySource<FormationProperty>().Where(a => a.typeId == teamData.lineup.formation.formationProperty).ToArray();
        }

        var cardPosition1Ids = getCardPositionIds(teamData.lineup.tacticsAttack.cardPositionId1);
        var cardPosition2Ids = getCardPositionIds(teamData.lineup.tacticsAttack.cardPositionId2);
        var cardPosition3Ids = getCardPositionIds(teamData.lineup.tacticsDefend.cardPositionId1);
        var cardPosition4Ids = getCardPositionIds(teamData.lineup.tacticsDefend.cardPositionId2);

        int isPairStCount = 0;    //为了判断是不是两个双箭头，一左一右的配合情况计数

        for (int i = 0; i < cards.Length; i++)
        {
            CardData card = cards[i];

            float t1 = 1f;
            if (teamData is PlayerClubData)
            {
                float bearBall = CCEntityFactory.create<Card>(card.id).height - 180f;

                if (bearBall > 0)
                {
                    t1 = t1 + Mathf.Min(0.05f, (bearBall * 0.5f) / 180);
                }
                else
                {
                    t1 = t1 - Mathf.Min(0.05f, ((-bearBall) * 0.5f) / 180);
                }
            }
            else
            {
                if (i == 0)
                {
                    t1 = 1.05f;
                }
                else
                {
                    t1 = t1 + Random.Range(-0.05f, 0.05f);
                }
            }


            #region 战术/使用战术计算和添加对球员卡的影响(型制是1为1+0.15,是1.1则为1.1+0.15)
            setAfterCoachTacticsValue(cardPosition1Ids, cardPosition2Ids, teamData.lineup.tacticsAttack, teamData.lineup.formation.positions[i].cardPosition, card);
            setAfterCoachTacticsValue(cardPosition3Ids, cardPosition4Ids, teamData.lineup.tacticsDefend, teamData.lineup.formation.positions[i].cardPosition, card);
            #endregion

            var baller = this.ballers[i];
            int number = i + 1;
            // A different card id in this slot marks a substitution.
            if (baller.data.id != card.id)
            {
                baller.isChangeBaller = true;

                Debug.Log(baller.data.name + " change to " + card.name);

                //将已经被换掉的球员的数据信息保存起来
                var originalCardIds = GM.current.playerClub.originalCardIds;
                // Only cards listed in originalCardIds are archived, and only the first time: the
                // statistics are cloned into dicMatchStatisticsData_, the live goal count is set
                // to 0 and the player is flagged for an HP reset.
                for (int j = 0, len = originalCardIds.Count; j < len; j++)
                {
                    if (baller.data.id == originalCardIds[j] && !dicMatchStatisticsData_.ContainsKey(baller.data.id))
                    {
                        dicMatchStatisticsData_.Add(baller.data.id, baller.statisticData.clone<MatchStatisticsData>());
                        baller.statisticData.goalCount = 0;
                        baller.isNeedResetBallerHP = true;
                    }
                }

                GM.current.changeModel(baller.gameObject, card.resId, teamData, number, i == 0, teamData.lineup.captainCardId == card.id);
            }
            // Every player, substituted or not, loses its debuffs before the new card data is
            // synced.
            baller.removeAllDebuffs();
            baller.syncData(card);

            var curPos = Vector3.zero;
            if (name.Equals("TeamA"))
            {
                curPos = new Vector3(positions[i].posX, 0f, positions[i].posZ);
            }
            else
            {
                curPos = new Vector3(positions[i + 11].posX, 0f, positions[i + 11].posZ);
            }

            var formationPos = teamData.lineup.formation.positions[i].to3DPosition();
            formationPos.y = 0f;
            baller.setTableFormationPosition(formationPos);
            if (dir == DirectionOfAttack.FromRightToLeft)
            {
                #region 翻转队伍
                formationPos.z *= -1f;
                formationPos.x *= -1f;
                #endregion
            }
            baller.team = this;
            baller.index = i;
            baller.setInitPosition(formationPos, teamData.lineup.formation.positions[i], curPos);

            bool isFormationFX = false;
            if (lineupFormationProperty != null)
            {
                for (int j = 0; j < lineupFormationProperty.Length; j++)
                {
                    var property = lineupFormationProperty[j];

                    if (property.effectType == FormationPropertyEffectType.FormationPosition)
                    {
                        for (int k = 0; k < property.formationPropertyNeedIds.Length; k++)
                        {
                            if (i == property.formationPropertyNeedIds[k])
                            {
                                isFormationFX = true;
                                break;
                            }
                        }
                    }

                    if (isFormationFX)
                    {
                        break;
                    }
                }
            }

            // The formation glow is cleared and recomputed so it follows the new lineup; the
            // special-card glow is not re-evaluated here.
            if (baller.isShowFormationFXObj)
            {
                baller.isShowFormationFXObj = false;
            }
            if (isFormationFX)
            {
                baller.isShowFormationFXObj = true;
            }

            #region 球员真力技能进入CD时间
            if (baller.data.skills[0] != null && baller.data.skills[0].cdTime > 0)
            {
                baller.SkillCountDownTime = baller.data.skills[0].cdTime;
            }
            #endregion

            #region 给球员三个技能一个主动两个配合
            baller.MatchSkillHomeOdds = card.coreGameSkillHomeOdds;
            if (baller.data.skills[0].skillType == 2 || baller.data.skills[0].id ==1192 || (baller.data.skills[0].skillType == 5&&baller.data.skills[0].id == 1136) || (baller.data.skills[0].skillType == 5 && baller.data.skills[0].id == 1173) || (baller.data.skills[0].skillType == 5 && baller.data.skills[0].id == 1193))
            {
                CardSkill skill = baller.data.skills[0];
                BUFFWrapper[] buffs = skill.buffs;
                if (buffs != null)
                {
                    for (int j = 0; j < buffs.Length; j++)
                    {
                        BUFFWrapper buffUse = buffs[j];
                        if (buffUse != null && buffUse.pr > 0 && UnityEngine.Random.Range(0f, 100f) < buffUse.pr)
                        {
                            CoreGameManager.current.preAddBuffs(baller, null, buffUse, skill);
                        }
                    }
                }
            }

            for (int j = 1; j < baller.data.skills.Length; j++)
            {
                int skillIndex = j;
                if (baller.positionType == CardPostionMini.GK)
                {
                    skillIndex--;
                }
                CardSkill skill = baller.data.skills[skillIndex];
                if (skill != null && baller.isUnLock(skillIndex + 1))
                {
                    BUFFWrapper[] buffs = skill.buffs;
                    if (buffs != null)
                    {
                        for (int k = 0; k < buffs.Length; k++)
                        {
                            BUFFWrapper buffUse = buffs[k];
                            if (buffUse != null && buffUse.buff.duration==999 && buffUse.pr > 0 && UnityEngine.Random.Range(0f, 100f) < buffUse.pr)
                            {
                                CoreGameManager.current.preAddBuffs(baller, null, buffUse, skill);
                            }
                        }
                    }
                }
            }
            #endregion

            if (i == 1)
            {
                baller.attackDir = CardAttackDir.L;
            }
            else if(baller.positionType== CardPostionMini.M&&isPairStCount==0)
            {
                var ball = ballers[i - 1];
                ball.attackDir = CardAttackDir.R;
                baller.attackDir = CardAttackDir.L;
                isPairStCount = 1;
            }
            else if (baller.positionType == CardPostionMini.ST&&isPairStCount==1)
            {
                var ball = ballers[i-1];
                ball.attackDir = CardAttackDir.R;
                if (i != 10)
                {
                    baller.attackDir = CardAttackDir.L;
                    isPairStCount = 3;
                }
                else
                {
                    isPairStCount = 2;
                }
            }
        }

        if (isPairStCount == 3)
        {
            ballers[10].attackDir = CardAttackDir.R;
        }

        #region 加载球员点球罚球角球位置等信息
        // The found flags force the fallback whenever this load matched nothing, because the role
        // fields still hold players from an earlier load and would otherwise be kept.
        bool isGetPenaltyKick = false;
        bool isGetFreeKick = false;
        bool isGetCorner = false;
        bool isGetRightLineThrow = false;
        bool isGetLeftLineThrow = false;

        for (int i = 0, len = ballers.Length; i < len; i++)
        {
            if (ballers[i].data.id == teamData.lineup.penaltyKickCardId)
            {
                penaltyBaller = ballers[i];
                isGetPenaltyKick = true;
            }
            if (ballers[i].data.id == teamData.lineup.freeKickCardId)
            {
                freeKickBaller = ballers[i];
                isGetFreeKick = true;
            }
            if (ballers[i].data.id == teamData.lineup.rightCornerKickCardId)
            {
                rightCornerBaller = ballers[i];
                leftCornerBaller = ballers[i];
                isGetCorner = true;
            }
            if (ballers[i].data.id == teamData.lineup.rightLineThrowCardId)
            {
                rightLineThrowBaller = ballers[i];
                isGetRightLineThrow = true;
            }
            if (ballers[i].data.id == teamData.lineup.leftLineThrowCardId)
            {
                leftLineThrowBaller = ballers[i];
                isGetLeftLineThrow = true;
            }
        }

        if (!isGetPenaltyKick || penaltyBaller == null || penaltyBaller.positionType == CardPostionMini.GK)
        {
            penaltyBaller = ballers[9];
        }
        if (!isGetFreeKick || freeKickBaller == null || freeKickBaller.positionType == CardPostionMini.GK)
        {
            freeKickBaller = ballers[9];
        }

        if (!isGetCorner || rightCornerBaller == null || rightCornerBaller.positionType == CardPostionMini.GK)
        {
            rightCornerBaller = ballers[9];
        }
        if (!isGetCorner || leftCornerBaller == null || leftCornerBaller.positionType == CardPostionMini.GK)
        {
            leftCornerBaller = ballers[9];
        }

        if (!isGetLeftLineThrow || leftLineThrowBaller == null || leftLineThrowBaller.positionType == CardPostionMini.GK)
        {
            leftLineThrowBaller = ballers[1];
        }
        if (!isGetRightLineThrow || rightLineThrowBaller == null || rightLineThrowBaller.positionType == CardPostionMini.GK)
        {
            rightLineThrowBaller = ballers[4];
        }
        #endregion

        totalAbilityValue = (int)ballers.Sum(a => a.data.abilityValue);
        abilityMaxBaller = ballers.OrderBy(a => a.data.abilityValue).Last();
        speedMaxBaller = ballers.OrderBy(a => a.data.speed).Last();
        shootMaxBaller = ballers.OrderBy(a => a.data.shoot).Last();
        dribblingMaxBaller = ballers.OrderBy(a => a.data.dribbling).Last();
        stCount = ballers.Count(a => a.positionType == CardPostionMini.ST);
        mCount = ballers.Count(a => a.positionType == CardPostionMini.M);
        bCount = ballers.Count(a => a.positionType == CardPostionMini.B);
    }

    /// <summary>
    /// 获取各站位的ID
    /// </summary>
    /// <param name="cardPositionId"></param>
    /// <returns></returns>
    private int[] getCardPositionIds(string cardPositionId)
    {
        int[] ints = null;
        // An empty string gives null, which setAfterCoachTacticsValue treats as no positions.
        if (cardPositionId != "")
        {
            var ss = cardPositionId.Split(',');
            var _len = ss.Length - 1;
            // A trailing comma leaves an empty last piece that is dropped: "3,5," and "3,5" both
            // give {3, 5}. Every other piece must parse as an int or int.Parse throws.
            if (ss[_len] != "")
            {
                _len = ss.Length;
            }
            ints = new int[_len];
            for (int j = 0; j < _len; j++)
            {
                ints[j] = int.Parse(ss[j]);
            }
        }
        return ints;
    }

    /// <summary>
    /// 效果(战术&使用战术)叠加到球员身上
    /// </summary>
    /// <param name="cardPosition1Ids"></param>
    /// <param name="cardPosition2Ids"></param>
    /// <param name="tactics"></param>
    /// <param name="cardPosition"></param>
    /// <param name="bagCard"></param>
    private void setAfterCoachTacticsValue(int[] cardPosition1Ids, int[] cardPosition2Ids, Tactics tactics, CardPostion cardPosition, CardData bagCard)
    {
        #region 战术/使用战术计算和添加对球员卡的影响，数值设定为实际数值+上继承值
        // property1 and property2 are ids of CardMatchProperty records whose name is the card
        // field to raise; value1 and value2 are added to that field as floats, so with value1 of 5
        // a field at 70 on a listed position becomes 75.
        var _cardMatchProperty = CCEntityFactory.create<CardMatchProperty>(tactics.property1);

        // A null id array adds nothing. A position listed twice gets the bonus twice.
        for (int j = 0, len = cardPosition1Ids == null ? 0 : cardPosition1Ids.Length; j < len; j++)
        {
            if ((int)cardPosition == cardPosition1Ids[j])
            {
                float v = bagCard.getValue<float>(_cardMatchProperty.name) + tactics.value1;
                bagCard.setValue(_cardMatchProperty.name, v);
            }
        }
        _cardMatchProperty = CCEntityFactory.create<CardMatchProperty>(tactics.property2);

        for (int j = 0, len = cardPosition2Ids == null ? 0 : cardPosition2Ids.Length; j < len; j++)
        {
            if ((int)cardPosition == cardPosition2Ids[j])
            {
                float v = bagCard.getValue<float>(_cardMatchProperty.name) + tactics.value2;
                bagCard.setValue(_cardMatchProperty.name, v);
            }
        }
        #endregion
    }

    /// <summary>
    /// 获取已经统计好的剩余能量百分比
    /// </summary>
    /// <param name="cardData"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    private float getEnergyHPValue(CardData cardData, string name)
    {
        // Looks the card up by id in the club's own cards for TeamA, otherwise in
        // curChallengeCards, and returns energyRate as a fraction (80 gives 0.8); -99 marks a card
        // not present in the list.
        if (name.Equals("TeamA"))
        {
            for (int j = 0, len = GM.current.playerClub.cards.Length; j < len; j++)
            {
                if (cardData.id == GM.current.playerClub.cards[j].id)
                {
                    return GM.current.playerClub.cards[j].energyRate / 100f;
                }
            }
        }
        else {
            for (int j = 0, len = GM.current.playerClub.curChallengeCards.Length; j < len; j++)
            {
                if (cardData.id == GM.current.playerClub.curChallengeCards[j].id)
                {
                    return GM.current.playerClub.curChallengeCards[j].energyRate / 100f;
                }
            }
        }

        return -99;
    }

    /// <summary>
    /// 显示开局阵形
    /// </summary>
    /// <param name="isKickBall">是否是开球</param>
    public void displayKickOffFormation(bool isKickBall)
    {
        // Runs the per-player kick-off placement for every player, keeper included.
        foreach (var baller in this.ballers)
        {
            displayKickOffFormation(baller);
        }
    }

    /// <summary>
    /// 退出待机站位
    /// </summary>
    public void exitWaittingStand()
    {
        foreach (var baller in this.ballers)
        {
            // Zero on the WaittingStandAmount animator parameter takes every player out of the
            // waiting stance.
            baller.animator.SetInteger("WaittingStandAmount", 0);
        }
    }

    /// <summary>
    /// 显示开局阵形
    /// </summary>
    /// <param name="exceptBaller"></param>
    public void displayOriginFormation(Baller exceptBaller = null)
    {
        // Snaps everyone except exceptBaller back to formationPosition after stopping rigidbody
        // motion and turning to the ball.
        for (int i = 0, len = ballers.Length; i < len; i++)
        {
            var baller = ballers[i];
            if (baller == exceptBaller)
            {
                continue;
            }
            baller.StopRigibodyMove();
            baller.TurnToBall();
            baller.transform.position = baller.formationPosition;
        }
    }

    /// <summary>
    /// 冻结球员的所有行为
    /// </summary>
    /// <param name="ballers"></param>
    /// <param name="freeze"></param>
    public void freezeOrUnfreezeBallers(Baller[] ballers, bool freeze)
    {
        // Acts on the array passed in, which shadows the ballers field and can belong to either
        // team.
        for (int i = 0, len = ballers.Length; i < len; i++)
        {
            freezeOrUnfreezeBaller(ballers[i], freeze);
        }
    }

    /// <summary>
    /// 冻结球员的所有行为
    /// </summary>
    /// <param name="baller"></param>
    /// <param name="freeze"></param>
    public void freezeOrUnfreezeBaller(Baller baller, bool freeze)
    {
        // Freezing pins the temporary velocity at zero; unfreezing clears that override.
        if (freeze)
        {
            baller.setTempVelocity(Vector3.zero);
        }
        else
        {
            baller.resetTempVelocity();
        }
    }

    /// <summary>
    /// 显示界外球站位
    /// </summary>
    /// <param name="exceptBaller"></param>
    public void displayLineHandBallFormation(Baller exceptBaller)
    {
    }

    /// <summary>
    /// 界外球-----球员重置对方球员位置
    /// </summary>
    /// <param name="exceptBaller"></param>
    public void lineBallResetTheirBallersPosition(Baller exceptBaller)
    {
        Football ball = CoreGameManager.current.football;
        Vector3 v3 = Vector3.zero;
        float x = 0;

        // defaultDir is +1 when the goal of exceptBaller's opponents lies at positive z and -1
        // otherwise, so ball.z * defaultDir measures the ball along that direction and each result
        // is multiplied back by it; exceptBaller must be non-null.
        float defaultDir = -1;

        if (exceptBaller.theOtherTeam.goalmouthCenterPoint.z > 0)
        {
            defaultDir = 1;
        }

        for (int i = 0, len = ballers.Length; i < len; i++)
        {
            var baller = ballers[i];
            // The keeper in slot 0 stays where it is.
            if (i != 0)
            {//x以等比缩小
                // Outfield x is pulled 20% toward x = 34 or x = -34, whichever side the ball is
                // on: x = 10 becomes 14.8 with the ball on +x and 1.2 with it on -x.
                if (ball.transform.position.x > 0)
                {
                    x = (baller.formationPosition.x - 34) * 0.8f + 34;
                }
                else
                {
                    x = (baller.formationPosition.x + 34) * 0.8f - 34;
                }

                // With bz = ball.z * defaultDir, strikers go to clamp(bz - 15, -43, 10) plus a
                // margin of min((10 - min(bz - 15, 10)) * 0.4 + 2, 5). For bz = 30 that is 10 + 2
                // = 12, for bz = 0 it is -15 + 5 = -10; the margin always lies between 2 and 5.
                if (baller.positionType == CardPostionMini.ST)
                {
                    v3 = new Vector3(x, 0, (Mathf.Min((10 - Mathf.Min(ball.transform.position.z * defaultDir - 15, 10)) * 0.4f + 2, 5) + Mathf.Max(Mathf.Min(ball.transform.position.z * defaultDir - 15, 10), -43)) * defaultDir);
                }
                else if (baller.positionType == CardPostionMini.M)
                {
                    // Midfielders use the same shape around bz + 8 clamped to [-36, 32], and
                    // defenders around bz + 25 clamped to [-20, 41], each plus a margin between 2
                    // and 5.
                    v3 = new Vector3(x, 0, (Mathf.Min((32 - Mathf.Min(ball.transform.position.z * defaultDir + 8, 32)) * 0.4f + 2, 5) + Mathf.Max(Mathf.Min(ball.transform.position.z * defaultDir + 8, 32), -36)) * defaultDir);
                }
                else if (baller.positionType == CardPostionMini.B)
                {
                    v3 = new Vector3(x, 0, (Mathf.Min((41 - Mathf.Min(ball.transform.position.z * defaultDir + 25, 41)) * 0.4f + 2, 5) + Mathf.Max(Mathf.Min(ball.transform.position.z * defaultDir + 25, 41), -20)) * defaultDir);
                }

                // Each moved player is frozen, stopped and placed, then turned to face the ball.
                freezeOrUnfreezeBaller(baller, true);
                baller.StopRigibodyMove();//解决用新站位生成球员要瞬移产生位移的问题
                baller.transform.position = v3;
                baller.TurnToBall();
            }
        }
    }

    /// <summary>
    /// 界外球-----球员重置自己球员位置
    /// </summary>
    /// <param name="exceptBaller"></param>
    public void lineBallResetOurBallersPosition(Baller exceptBaller)
    {
        Football ball = CoreGameManager.current.football;
        Vector3 v3 = Vector3.zero;
        float x = 0;

        float defaultDir = -1;

        if (exceptBaller.theOtherTeam.goalmouthCenterPoint.z > 0)
        {
            defaultDir = 1;
        }

        for (int i = 0, len = ballers.Length; i < len; i++)
        {
            var baller = ballers[i];
            // The keeper and the excepted player keep their places.
            if (i != 0 && baller != exceptBaller)
            {//x以等比缩小
                if (ball.transform.position.x > 0)
                {
                    x = (baller.formationPosition.x - 34) * 0.8f + 34;
                }
                else
                {
                    x = (baller.formationPosition.x + 34) * 0.8f - 34;
                }

                // These lines follow the ball with no margin, using bz = ball.z * defaultDir:
                // strikers clamp(bz + 25, -20, 41), midfielders clamp(bz + 8, -36, 32), defenders
                // clamp(bz - 15, -43, 10). For bz = 10 that gives 35, 18 and -5, each multiplied
                // back by defaultDir.
                if (baller.positionType == CardPostionMini.ST)
                {
                    v3 = new Vector3(x, 0, (Mathf.Max(Mathf.Min(ball.transform.position.z * defaultDir + 25, 41), -20)) * defaultDir);
                }
                else if (baller.positionType == CardPostionMini.M)
                {
                    v3 = new Vector3(x, 0, (Mathf.Max(Mathf.Min(ball.transform.position.z * defaultDir + 8, 32), -36)) * defaultDir);
                }
                else if (baller.positionType == CardPostionMini.B)
                {
                    v3 = new Vector3(x, 0, (Mathf.Max(Mathf.Min(ball.transform.position.z * defaultDir - 15, 10), -43)) * defaultDir);
                }

                freezeOrUnfreezeBaller(baller, true);
                baller.StopRigibodyMove();//解决用新站位生成球员要瞬移产生位移的问题
                baller.transform.position = v3;
                baller.TurnToBall();
            }
        }
    }

    /// <summary>
    /// 显示角球攻防站位
    /// </summary>
    public object[] displayCornerBallFormation(Vector3 fac, Baller exceptBaller = null)
    {
        // Heading weight for players whose first skill matches the corner role: attackers with
        // skillType 5 and defenders with skillType 8 count triple.
        float headRate = 3;

        #region// 三个找位
        Baller[] me = this.ballers;

        List<baler> ret = new List<baler>();
        // Ranks this team's outfield players, minus exceptBaller, by weighted header; at least
        // three must qualify.
        for (int i = 0; i < me.Length; i++)
		{
			Baller baller = me[i];
            if (baller != exceptBaller && baller.positionType != CardPostionMini.GK)
            {
                baler item;
                item.id = baller.index;
                if (baller.data.skills[0].skillType == 5)
                {
                    item.header = baller.data.header * headRate;
                }
                else
                {
                    item.header = baller.data.header;
                }
                ret.Add(item);
            }
		}
        // temp[k].id holds baller.index, which equals the slot, so it can index me directly.
        var temp = ret.OrderByDescending(x => x.header).ToArray();
        var a1 = me[temp[0].id];
        var a2 = me[temp[1].id];
        var a3 = me[temp[2].id];
        #endregion
        #region // 三个后卫
        //重新排序，后卫
        var otherSide = exceptBaller.theOtherTeam;
        // exceptBaller is required despite its default, since the defending side is read from its
        // theOtherTeam; defenders are ranked the same way with their keeper left out.
        var otherBallers = otherSide.ballers;

        List<baler> ret2 = new List<baler>();
        for (int i = 0; i < otherBallers.Length; i++)
        {
            Baller baller = otherBallers[i];
            if (baller.positionType != CardPostionMini.GK)
            {
                baler item;
                item.id = baller.index;
                if (baller.data.skills[0].skillType == 8)
                {
                    item.header = baller.data.header * headRate;
                }
                else
                {
                    item.header = baller.data.header;
                }
                ret2.Add(item);
            }
        }
        var temp2 = ret2.OrderByDescending(x => x.header).ToArray();
        var b1 = otherBallers[temp2[0].id];
        var b2 = otherBallers[temp2[1].id];
        var b3 = otherBallers[temp2[2].id];
        #endregion // 三个后卫

        // Layout tables: CornerAttack gives the three header spots, CornerAttack2 the spots for
        // the rest of the attackers and CornerDefence2 those for the rest of the defenders; each
        // entry is multiplied component by component by fac.
        var myAttack = CardPostionMiniFactor.CornerAttack;
        var myAttack2 = CardPostionMiniFactor.CornerAttack2;
        var otherDeffense2 = CardPostionMiniFactor.CornerDefence2;

        a1.StopRigibodyMove();//解决用新站位生成球员要瞬移产生位移的问题
        a1.TurnToBall();
        a1.transform.position = new Vector3(myAttack[0].x * fac.x, myAttack[0].y * fac.y, myAttack[0].z * fac.z);
        a2.StopRigibodyMove();//解决用新站位生成球员要瞬移产生位移的问题
        a2.TurnToBall();
        a2.transform.position = new Vector3(myAttack[1].x * fac.x, myAttack[1].y * fac.y, myAttack[1].z * fac.z);
        a3.StopRigibodyMove();//解决用新站位生成球员要瞬移产生位移的问题
        a3.TurnToBall();
        a3.transform.position = new Vector3(myAttack[2].x * fac.x, myAttack[2].y * fac.y, myAttack[2].z * fac.z);

        b1.StopRigibodyMove();//解决用新站位生成球员要瞬移产生位移的问题
        b1.TurnToBall();
        // Each chosen defender stands 0.5 further from the centre along z than the attacker of the
        // same header rank, so an attacker at z = -45 gets a marker at z = -45.5.
        b1.transform.position = a1.transform.position + new Vector3(0, 0, 0.5f * (a1.transform.position.z / Mathf.Abs(a1.transform.position.z)));
        b2.StopRigibodyMove();//解决用新站位生成球员要瞬移产生位移的问题
        b2.TurnToBall();
        b2.transform.position = a2.transform.position + new Vector3(0, 0, 0.5f * (a2.transform.position.z / Mathf.Abs(a2.transform.position.z)));
        b3.StopRigibodyMove();//解决用新站位生成球员要瞬移产生位移的问题
        b3.TurnToBall();
        b3.transform.position = a3.transform.position + new Vector3(0, 0, 0.5f * (a3.transform.position.z / Mathf.Abs(a3.transform.position.z)));

        //其他人的排位
        List<Baller> ret3 = new List<Baller>();
        // All remaining players, this team's keeper included, fill the secondary spots in slot
        // order; there must be at least as many as the table has entries, and the same holds for
        // the defenders.
        for (int i = 0; i < me.Length; i++)
        {
            var tmpi = me[i];
            if (tmpi != a1 && tmpi != a2 && tmpi != a3 && tmpi != exceptBaller)
            {
                ret3.Add(tmpi);
            }
        }

        List<Baller> ret4 = new List<Baller>();
        for (int i = 0; i < otherBallers.Length; i++)
        {
            var tmpi = otherBallers[i];
            if (tmpi != b1 && tmpi != b2 && tmpi != b3)
            {
                ret4.Add(tmpi);
            }
        }

        for (int i = 0; i < myAttack2.Length; i++)
        {
            Baller baller = ret3[i];
            baller.StopRigibodyMove();//解决用新站位生成球员要瞬移产生位移的问题
            baller.TurnToBall();
            baller.transform.position = new Vector3(myAttack2[i].x * fac.x, myAttack2[i].y * fac.y, myAttack2[i].z * fac.z);
        }
        for (int i = 0; i < otherDeffense2.Length; i++)
        {
            Baller baller = ret4[i];
            baller.StopRigibodyMove();//解决用新站位生成球员要瞬移产生位移的问题
            baller.TurnToBall();
            baller.transform.position = new Vector3(otherDeffense2[i].x * fac.x, otherDeffense2[i].y * fac.y, otherDeffense2[i].z * fac.z);
        }


        Baller acti = null;
        Baller defe = null;
        // Weighted pick of the target: headers are truncated to int and a roll in [0, sum)
        // selects. With 80, 60 and 50 the sum is 190; rolls 0..80 pick the first pair, 81..140 the
        // second and 141..189 the third, since the comparisons use <=.
        int a = (int)temp[0].header;
        int b = (int)temp[1].header;
        int c = (int)temp[2].header;
        int c_all = a + b + c;//总和
        int c_a = a;//前卫a
        int c_b = a + b;//前卫b
        int c_c = c_all;//前卫c
        int i_random = UnityEngine.Random.Range(0, c_all);
        if (i_random <= c_a)
        {
            acti = a1;
            defe = b1;
        }
        else if (i_random <= c_b)
        {
            acti = a2;
            defe = b2;
        }
        else if (i_random <= c_c)
        {
            acti = a3;
            defe = b3;
        }

        // Returns the attacker and its marker, in that order.
        return new object[] { acti, defe };
    }

    /// <summary>
    /// 显示自由球攻击站位
    /// </summary>
    public void displayFreeKickAttackFormation()
    {
        Football ball = CoreGameManager.current.football;
        FootballField field = GM.current.field;

        // Line from the ball toward the opponents' goal; the reference point lies CerterRadius
        // along it, then the direction is rotated by CCMath.RotateYByCW(dir, 90) and the point
        // moved 3 units back along that new direction.
        Vector3 dir = GKBaller.theOtherTeam.goalmouthCenterPoint - ball.transform.position;

        dir.y = 0;
        dir = dir.normalized;
        Vector3 point = ball.transform.position + dir * field.CerterRadius;
        point.y = 0;
        //旋转一定的角度
        dir = CCMath.RotateYByCW(dir, 90).normalized;
        //远离点球所在圆圈
        point -= dir * 3;

        float[] attackX = CardPostionMiniFactor.FreeAttack;


        // Walks slots from last to first; j counts only players actually placed, skipping the
        // taker and the keeper, though every player is stopped.
        for (int i = ballers.Length - 1, j = 0; i >= 0; i--)
        {
            var baller = ballers[i];
            baller.StopRigibodyMove();
            if (baller == freeKickBaller || baller == GKBaller)
            {
                continue;
            }

            // Placement by j: 0 and 1 stand 5.4 and 6.3 along the line, 3 lands 2 to 4 units from
            // the taker in both x and z, 4 at 13 and 5 at -2.2; j = 2 and every j from 6 on use
            // the formation-based branch.
            if (j < 2)
            {
                var _dis = (6 + j) * 0.9f;
                baller.transform.position = point + dir * _dis;
            }
            else if (j == 3)
            {
                baller.transform.position = freeKickBaller.transform.position + new Vector3(UnityEngine.Random.Range(2f, 4f) * attackForward.z, 0, UnityEngine.Random.Range(2f, 4f) * attackForward.z);
            }
            else if (j == 4)
            {
                var _dis = (6 + j) * 1.3f;
                baller.transform.position = point + dir * _dis;
            }
            else if (j == 5)
            {
                var _dis = (6 + j) * 0.2f;
                baller.transform.position = point - dir * _dis;
            }
            else
            {
                // Formation-based spot: formationPosition pushed along attackForward by FreeAttack
                // for this position type, and for position types below 3 moved a further 5 along
                // the formation-to-ball direction scaled by attackForward.z, then clamped by the
                // player.
                var vv = (ball.transform.position - baller.formationPosition).normalized;
                baller.dynamicFormationPosition = baller.formationPosition + attackForward * attackX[(int)baller.positionType - 1];
                #region 为内切球员而做的优化
                if ((int)baller.positionType < 3)
                {
                    baller.dynamicFormationPosition += vv * attackForward.z * 5f;
                }
                #endregion
                baller.clampDynamicFormationPosition();
                baller.transform.position = baller.dynamicFormationPosition;
            }

            j++;

            // Every placed player faces the ball at once and is frozen until the kick.
            baller.TurnToAtOnce(ball.transform.position);
            baller.team.freezeOrUnfreezeBaller(baller, true);
        }
        // The keeper goes to its own goal-mouth centre on the ground.
        var vv2 = goalmouthCenterPoint;
        vv2.y = 0;
        GKBaller.transform.position = vv2;
    }

    /// <summary>
    /// 显示自由球防守站位
    /// </summary>
    /// <returns>组成人墙的球员</returns>
    public Baller[] displayFreeKickDefenceFormation()
    {
        Football ball = CoreGameManager.current.football;
        FootballField field = GM.current.field;

        // The wall is built on the line from the ball toward this team's own goal, CerterRadius
        // out and shifted as in the attacking layout.
        Vector3 dir = goalmouthCenterPoint - ball.transform.position;
        dir.y = 0;
        dir = dir.normalized;
        Vector3 point = ball.transform.position + dir * field.CerterRadius;
        point.y = 0;
        //旋转一定的角度
        dir = CCMath.RotateYByCW(dir, 90).normalized;
        //远离点球所在圆圈
        point -= dir * 3;
        
        // halfz picks which wall position gets the 0.9 spacing: position 0 when the ball is on +x,
        // position 5 otherwise.
        int halfz = ((ball.transform.position.x > 0) ? 0 : 5);

        List<Baller> wallBallers = new List<Baller>();
        
        int j = 0;
        // Slots are walked upward with the keeper skipped, so the wall takes the first six
        // outfield players in slot order; k counts down the two far markers.
        for (int i = 0, k = 2; i < ballers.Length; i++)
        {
            Baller baller = ballers[i];
			baller.StopRigibodyMove();
			if(baller == GKBaller)
				continue;
            if (j < 6)
            {
                // Offsets along the wall line: with the ball on +x they are -2.5, 0.65, 1.3, 1.95,
                // 2.6 and 3.25; otherwise 0, 0.65, 1.3, 1.95, 2.6 and 4.5. Wall players have their
                // body collider turned off.
                var _dis = ((j == halfz) ? 0.9f : 0.65f) * j;
                if (halfz == 0 && j == halfz)
                {
                    _dis = -2.5f;
                }
                baller.transform.position = point + dir * _dis;
                baller.setBodyColliderEnabled(false);
                wallBallers.Add(baller);
            }
            //放在两个最远处
            else if (k > 0)
            {
                // The next two stand at +7 and -13 along the wall line; everyone else drops 10
                // units back from formationPosition against attackForward.
                var _dis = k == 2 ? 7f : -13f;
                baller.transform.position = point + dir * _dis;
                --k;
            }
            else
            {
                baller.transform.position = baller.formationPosition - baller.team.attackForward * 10;
            }
            j++;

            baller.TurnToAtOnce(ball.transform.position);
		    baller.team.freezeOrUnfreezeBaller(baller, true);
        }

        return wallBallers.ToArray();
    }

    /// <summary>
    /// 显示点球站位
    /// </summary>
    public void displayPenaltyKickFormation(Baller exceptBaller = null)
    {
        Football ball = CoreGameManager.current.football;
        // radius is how far players are pushed from their formation position toward the ball;
        // wallerRadius keeps them clear of the goal area and of the spot circle.
        float radius = 35;
        float wallerRadius = 1.5f;

        #region// 保证队员距离门框有一定距离（这里暂时防止射门高出门框）
        // |horZMax| is Length/2 - GoalAreaWidth - 1.5, signed like the ball's z: 43 for Length 100
        // and GoalAreaWidth 5.5.
        float horZMax = (GM.current.field.Length * 0.5f - GM.current.field.GoalAreaWidth - wallerRadius) * Mathf.Sign(ball.transform.position.z);
        #endregion

        for (int i = 0, len = ballers.Length; i < len; i++)
        {
            var baller = ballers[i];
            // Every player is stopped and turned to the ball, the keeper and exceptBaller
            // included, before those two are skipped.
            baller.StopRigibodyMove();
			baller.TurnToBall ();
            if (baller == exceptBaller || baller.positionType == CardPostionMini.GK)
                continue;
            
            Vector3 goalDir = (ball.transform.position - baller.formationPosition).normalized;
            Vector3 wallLocalPoint = baller.formationPosition + goalDir * radius;
            wallLocalPoint.y = 0;

            // A point beyond horZMax is set to horZMax itself, which carries the ball's sign.
            if (Mathf.Abs(wallLocalPoint.z) > Mathf.Abs(horZMax))
            {
                wallLocalPoint.z = horZMax;
            }

            goalDir = (ball.transform.position - wallLocalPoint).normalized;
            // A point inside the spot circle is pushed out along its line from the ball to
            // PenaltyPointRadius + 0.75.
            if (Vector3.Distance(wallLocalPoint, ball.transform.position) < GM.current.field.PenaltyPointRadius)
            {
                wallLocalPoint = -goalDir * (GM.current.field.PenaltyPointRadius + wallerRadius * 0.5f) + ball.transform.position;
            }

            baller.transform.position = wallLocalPoint;

            baller.team.freezeOrUnfreezeBaller(baller, true);
        }
    }

    /// <summary>
    /// 显示开球站位
    /// </summary>
    /// <param name="baller"></param>
    void displayKickOffFormation(Baller baller)
    {
        // Both branches, before and after half time, carry out the same placement steps.
        if (!CoreGameManager.current.hasEnterHalfTime)
        {
            // dir is -1 for FromLeftToRight and +1 otherwise; strikers start at -dir *
            // CerterRadius on z, midfielders 1.5 radii out and defenders half a radius along z
            // from their formation position.
            float dir = 1;
            if (directionOfAttack == DirectionOfAttack.FromLeftToRight)
            {
                dir = -1;
            }

            baller.StopRigibodyMove();
            baller.ResetAnimatorData();

            if (baller.positionType == CardPostionMini.ST)
            {
                baller.transform.position = new Vector3(baller.formationPosition.x, baller.formationPosition.y, -dir* GM.current.field.CerterRadius);
            }
            else if (baller.positionType == CardPostionMini.M)
            {
                float dir2 = (Mathf.Abs(baller.formationPosition.x) < GM.current.field.CerterRadius && baller.formationPosition.z > 0) ? -1 : 1;
                baller.transform.position = new Vector3(baller.formationPosition.x, baller.formationPosition.y, dir2 * dir * GM.current.field.CerterRadius * 1.5f);
            }
            else if (baller.positionType == CardPostionMini.B)
            {
                baller.transform.position = baller.formationPosition + Vector3.forward * GM.current.field.CerterRadius * 0.5f * dir;
            }
            else
            {
                baller.transform.position = baller.formationPosition;
            }

            // Any z on the attackForward side is then negated, so every player ends on the
            // -attackForward half: z <= 0 when attacking left to right, z >= 0 otherwise. Only a
            // flipped player also gets y = 0.
            if (directionOfAttack == DirectionOfAttack.FromRightToLeft)
            {
                if (baller.transform.position.z < 0)
                {
                    baller.transform.position = new Vector3(baller.transform.position.x, 0, -baller.transform.position.z);
                }
            }
            else if (directionOfAttack == DirectionOfAttack.FromLeftToRight)
            {
                if (baller.transform.position.z > 0)
                {
                    baller.transform.position = new Vector3(baller.transform.position.x, 0, -baller.transform.position.z);
                }
            }
            // Defenders record a kick-off spot 4 units nearer the halfway line than where they
            // stand; everyone else records the spot where they stand.
            if (baller.positionType == CardPostionMini.B)
            {
                if (baller.transform.position.z >= 0)
                {
                    baller.kickOffPostion = baller.transform.position - new Vector3(0, 0, 4);
                }
                else
                {
                    baller.kickOffPostion = baller.transform.position + new Vector3(0, 0, 4);
                }
            }
            else
            {
                baller.kickOffPostion = baller.transform.position;
            }
            // The ball direction in the player's local space gives, through Atan2, the yaw still
            // needed, and the player is rotated by it to face the ball.
            var targetDir = baller.transform.InverseTransformDirection(CoreGameManager.current.football.transform.position - baller.transform.position);
            float angle = Mathf.Atan2(targetDir.x, targetDir.z) * Mathf.Rad2Deg;
            baller.transform.Rotate(0, angle, 0);
        }
        else
        {
            float dir = 1;
            if (directionOfAttack == DirectionOfAttack.FromLeftToRight)
            {
                dir = -1;
            }

            baller.StopRigibodyMove();
            baller.ResetAnimatorData();

            if (baller.positionType == CardPostionMini.ST)
            {
                baller.transform.position = new Vector3(baller.formationPosition.x, baller.formationPosition.y, -dir * GM.current.field.CerterRadius);
            }
            else if (baller.positionType == CardPostionMini.M)
            {
                float dir2 = (Mathf.Abs(baller.formationPosition.x) < GM.current.field.CerterRadius && baller.formationPosition.z > 0) ? -1 : 1;
                baller.transform.position = new Vector3(baller.formationPosition.x, baller.formationPosition.y, dir2 * dir * GM.current.field.CerterRadius * 1.5f);
            }
            else if (baller.positionType == CardPostionMini.B)
            {
                baller.transform.position = baller.formationPosition + Vector3.forward * GM.current.field.CerterRadius * 0.5f * dir;
            }
            else
            {
                baller.transform.position = baller.formationPosition;
            }

            if (directionOfAttack == DirectionOfAttack.FromRightToLeft)
            {
                if (baller.transform.position.z < 0)
                {
                    baller.transform.position = new Vector3(baller.transform.position.x, 0, -baller.transform.position.z);
                }
            }
            else if (directionOfAttack == DirectionOfAttack.FromLeftToRight)
            {
                if (baller.transform.position.z > 0)
                {
                    baller.transform.position = new Vector3(baller.transform.position.x, 0, -baller.transform.position.z);
                }
            }
            if (baller.positionType == CardPostionMini.B)
            {
                if (baller.transform.position.z >= 0)
                {
                    baller.kickOffPostion = baller.transform.position - new Vector3(0, 0, 4);
                }
                else
                {
                    baller.kickOffPostion = baller.transform.position + new Vector3(0, 0, 4);
                }
            }
            else
            {
                baller.kickOffPostion = baller.transform.position;
            }
            var targetDir = baller.transform.InverseTransformDirection(CoreGameManager.current.football.transform.position - baller.transform.position);
            float angle = Mathf.Atan2(targetDir.x, targetDir.z) * Mathf.Rad2Deg;
            baller.transform.Rotate(0, angle, 0);
        }
    }

    /// <summary>
    /// 球离球员是否最近的
    /// </summary>
    /// <returns></returns>
    public bool isBallerNearestBall(Baller baller)
    {
        // Compares with the value cached by resetBallerData during this frame's Update.
        return nearestBallerOfBall == baller;
    }

    /// <summary>
    /// 球离球员第二近的
    /// </summary>
    /// <returns></returns>
    public bool isBallerSecondNearestBall(Baller baller)
    {
        return secondNearestBallerOfBall == baller;
    }

    /// <summary>
    /// 获取离球员最近的那个球员
    /// </summary>
    /// <returns></returns>
    protected Baller findBallerNearestBall()
    {
        return findBallerNearestBall(null);
    }
    /// <summary>
    /// 获取离球员最近的那个球员
    /// </summary>
    /// <param name="exceptBaller">要排除的对象</param>
    /// <returns></returns>
    public Baller findBallerNearestBall(Baller exceptBaller)
    {
        // Squared distances to the ball; inactive players and exceptBaller are skipped, the keeper
        // is included, and null comes back if nobody qualifies.
        float ff = float.MaxValue;

        Baller ret = null;

        for (int i = 0, len = ballers.Length; i < len; i++)
        {
            var baller = ballers[i];

            if (!baller.gameObject.activeSelf)
                continue;

            if (baller == exceptBaller)
                continue;

            float sqrMagnitude = (baller.transform.position - CoreGameManager.current.football.transform.position).sqrMagnitude;
            if (sqrMagnitude < ff)
            {
                ff = sqrMagnitude;
                ret = baller;
            }
        }
        return ret;
    }

    private class NearBallersComparer:IComparer<Baller>
    {
        /// <summary>
        /// Ascending by tmpSqrMagnitude, which callers must fill in before sorting; List.Sort is
        /// not stable, so equal values may come out in any order.
        /// </summary>
        public int Compare(Baller a,Baller b)
        {
            if (a.tmpSqrMagnitude == b.tmpSqrMagnitude)
            {
                return 0;
            }
            else if(a.tmpSqrMagnitude >b.tmpSqrMagnitude)
            {
                return 1;
            }
            return -1;
        }
    }

    /// <summary>
    /// 对方球员进攻，当前防守的球员
    /// </summary>
    public Baller thinkNextBaller
    {
        get { return thinkNextBaller_; }
        set { 
            thinkNextBaller_ = value;
        }
    }

    /// <summary>
    /// 对方球员进攻，真正进攻的球员
    /// </summary>
    public Baller thinkGodSeeNextBaller
    {
        get { return thinkGodSeeNextBaller_; }
        set { thinkGodSeeNextBaller_ = value; }
    }

    /// <summary>
    /// 查找我方防守球员
    /// </summary>
    /// <param name="lastHoldingBaller"></param>
    public void findBestDefenderBaller(Baller lastHoldingBaller, bool isPlayerClick)
    {
        // defenderList_ is sorted ascending by score, so entries 1 and 2 are the runners-up to the
        // best pick; with fewer candidates the older second and third values stay in place.
        bestDefenderBaller_ = findMyTeamDefender(lastHoldingBaller, isPlayerClick);

        if (defenderList_.Count >= 2)
        {
            secondDefenderBaller_ = defenderList_[1];
        }
        if (defenderList_.Count >= 3)
        {
            thirdDefenderBaller_ = defenderList_[2];
        }
        

        // Set through the property so resetRandomSkillRate runs; the runner-up is parked in
        // sync_changingballer for reselectDefinder's next switch.
        lastDefinder = bestDefenderBaller_;
        sync_changingballer = secondDefenderBaller_;
    }

    public Baller myTeamBestDefender
    {
        get { return bestDefenderBaller_; }
        set { bestDefenderBaller_ = value; }
    }

    public Baller myTeamSecondDefender
    {
        get { return secondDefenderBaller_; }
    }

    public Baller myTeamThirdDefender
    {
        get { return thirdDefenderBaller_; }
    }

    public Baller findMyTeamDefender(Baller currentHoldingBaller,bool isPlayerClick)
    {
        // Clears every player's defender state before scoring and reuses the ret and ballers2
        // buffers, which are emptied here.
        CoreGameManager.current.clearAllBallersDefender();
        float ff = float.MaxValue;
        var _baseScope = 1f;
        Baller ret = null;
        this.ret.Clear();
        ballers2.Clear();
        foreach (var item in ballers)
        {
            // Candidates exclude the keeper, the current best defender when the player clicked,
            // any player not yet hardTimeFinish, and each needWait player with a 20% chance (a
            // 0..99 roll below 20).
            if (item.scopeOfActivities.cardPosition != CardPostion.GK)
            {
                if (isPlayerClick && myTeamBestDefender != null && item.index == myTeamBestDefender.index)
                {

                }
                else
                {
                    if (item.needWait && (UnityEngine.Random.Range(0, 100)<20))
                    {

                    }
                    else
                    {
                        if(item.hardTimeFinish)
                            ballers2.Add(item);
                    }
                }
            }
        }
        
        // Angles are measured at the holder, between the way to the goal it attacks (its
        // opponents' goal mouth) and the way to the candidate, all flattened to the ground plane.
        var attackPosition = currentHoldingBaller.transform.position;
        var goalPosition = currentHoldingBaller.theOtherTeam.goalmouthCenterPoint;
        var itemPosition = Vector3.zero;

        for (int i = 0, len = ballers2.Count; i < len; i++)
        {
            var baller = ballers2[i];

            if (!baller.gameObject.activeSelf)
                continue;
            attackPosition = currentHoldingBaller.transform.position;
            itemPosition = baller.transform.position;
            attackPosition.y = 0; 
            goalPosition.y = 0;
            itemPosition.y = 0;
            var dir1 = goalPosition - attackPosition;
            var dir2 = itemPosition - attackPosition;
            var angle = Vector3.Angle(dir1, dir2);
            // Distance is multiplied by 1, 1.2, 1.5, 3, 3.5 or 4 as the angle grows in 30-degree
            // bands, and doubled again for strikers, so players between the holder and that goal
            // are preferred: one 15 away at 20 degrees scores 15 and beats one 8 away at 100
            // degrees, which scores 24.
            if (angle >= 0 && angle <= 30)
            {
                _baseScope = 1f;
            }
            else if (angle > 30 && angle <= 60)
            {
                _baseScope = 1.2f;
            }
            else if (angle > 60 && angle <= 90)
            {
                _baseScope = 1.5f;
            }
            else if (angle > 90 && angle <= 120)
            {
                _baseScope = 3f;
            }
            else if (angle > 120 && angle <= 150)
            {
                _baseScope = 3.5f;
            }
            else if (angle > 150 && angle <= 180)
            {
                _baseScope = 4f;
            }
            
            //前锋加大计算值，优先选择后方球员防守
            if (baller.positionType == CardPostionMini.ST)
            {
                _baseScope *= 2f;
            }

            float sqrMagnitude = Vector3.Distance(itemPosition, attackPosition) * _baseScope;
            if (sqrMagnitude < ff)
            {
                ff = sqrMagnitude;
                ret = baller;
            }

            // The score, not a squared distance, is stored in tmpSqrMagnitude so
            // NearBallersComparer can rank candidates by it.
            baller.tmpSqrMagnitude = sqrMagnitude;
            this.ret.Add(baller);
        }
        
        // Written onto the game's last holder, not necessarily currentHoldingBaller; null when no
        // candidate qualified.
        CoreGameManager.current.lastHoldingBaller.lastDefenseBaller = ret;

        this.ret.Sort(new NearBallersComparer());

        // defenderList_ now refers to the same list object as ret, so the next call's ret.Clear()
        // also empties it.
        defenderList_ = this.ret;

        return ret;
    }
    
    public void resetIsExeActiveSkill(bool isGrab = true)
    {
        // Sets isExeActiveSkill on every player to the argument.
        for (int i = 0, len = ballers.Length; i < len; i++)
        {
            var baller = ballers[i];
            baller.isExeActiveSkill = isGrab;
        }
    }

    public void resetIsGrabOrSlide(bool isGrab = true)
    {
        // Clears defender state, sets the flag on every player, then has the side opposing the
        // last holder choose again; a last holder must exist.
        CoreGameManager.current.clearAllBallersDefender();

        for (int i = 0, len = ballers.Length; i < len; i++)
        {
            var baller = ballers[i];
            baller.isGrabOrSlide = isGrab;
        }
        CoreGameManager.current.lastHoldingBaller.theOtherTeam.reselectDefinder();
    }
    #region 球员是否真力技能89~91AI不抢掉球逻辑id
    public float lastCantCatchUpTime
    {
        get { return lastCantCatchUpTime_; }
        set { lastCantCatchUpTime_ = value; }
    }
    #endregion

    /// <summary>
    /// 重置球员是否能撵上球标识位
    /// </summary>
    /// <param name="isCanCatchUp"></param>
    public void resetCanCatchUp(bool isCanCatchUp = true)
    {
        // Same sequence as resetIsGrabOrSlide, applied to isCanCatchUp.
        CoreGameManager.current.clearAllBallersDefender();

        for (int i = 0, len = ballers.Length; i < len; i++)
        {
            var baller = ballers[i];
            baller.isCanCatchUp = isCanCatchUp;
        }
        CoreGameManager.current.lastHoldingBaller.theOtherTeam.reselectDefinder();
    }

    public int inWhichDefenseScope(Baller currentBaller, Baller otherTeamBaller)
    {
        // The scope stores two rectangles as corner pairs (X1,Y1)-(X2,Y2) and (X3,Y3)-(X4,Y4),
        // with the Y values compared against z; the other player's position is tested strictly
        // inside each.
        Vector3 pos = otherTeamBaller.transform.position;
        float x1 = currentBaller.scopeOfActivities.X1;
        float y1 = currentBaller.scopeOfActivities.Y1;
        float x2 = currentBaller.scopeOfActivities.X2;
        float y2 = currentBaller.scopeOfActivities.Y2;
        float x3 = currentBaller.scopeOfActivities.X3;
        float y3 = currentBaller.scopeOfActivities.Y3;
        float x4 = currentBaller.scopeOfActivities.X4;
        float y4 = currentBaller.scopeOfActivities.Y4;

        // For a team attacking right to left the corners are read in reverse, so rectangle 1 uses
        // (X4,Y4)-(X3,Y3) and rectangle 2 uses (X2,Y2)-(X1,Y1).
        if (currentBaller.team.directionOfAttack == DirectionOfAttack.FromRightToLeft)
        {
            x1 = currentBaller.scopeOfActivities.X4;
            y1 = currentBaller.scopeOfActivities.Y4;
            x2 = currentBaller.scopeOfActivities.X3;
            y2 = currentBaller.scopeOfActivities.Y3;
            x3 = currentBaller.scopeOfActivities.X2;
            y3 = currentBaller.scopeOfActivities.Y2;
            x4 = currentBaller.scopeOfActivities.X1;
            y4 = currentBaller.scopeOfActivities.Y1;
        }

        // Returns 1 for the first rectangle, 2 for the second and 0 for neither; the first wins
        // where they overlap.
        if (pos.x > x1 && pos.z > y1 && pos.x < x2 && pos.z < y2)
        {
            return 1;
        }
        else if (pos.x > x3 && pos.z > y3 && pos.x < x4 && pos.z < y4)
        {
            return 2;
        }
        return 0;
    }

    #region 截抢球相关
    /// <summary>
    /// Result of the last successful setStealGroundBall roll; a failed roll leaves the previous
    /// value.
    /// </summary>
    public Baller stealGroundBallBaller;
    /// <summary>
    /// 设置截抢球
    /// </summary>
    public void setStealGroundBall(Vector3 newPositionForBall, Baller passBaller,Baller defenseBaller,Baller receiveBaller)
    {
        #region 截球算法
        //数据a：我方球员能力值（整队球员能力值总和）
        //数据b：我方球员中最高的铲球数据
        //数据c：敌方球员能力值（整队球员能力值总和）
        //数据d：敌方球员中最高的传球数据
        //截球概率=a/（a+c）*（b/d）*0.6
        float a = defenseBaller.team.totalAbilityValue;
        float c = receiveBaller.team.totalAbilityValue;
        float b = defenseBaller.team.ballers.OrderBy(x => x.data.tackle).Last().data.tackle;
        float d = receiveBaller.team.ballers.OrderBy(x => x.data.passBall).Last().data.passBall;
        // Worked case: team sums a = 800 and c = 1000, best tackle b = 80, best pass d = 90 give
        // 0.444 * 0.889 * 0.6 = 0.237, rounded to 0.24.
        float _fff = (a / (a + c)) * (b / d) * 0.6f;
        _fff = Mathf.RoundToInt(_fff * 100);
        _fff = _fff / 100;

        // The passer's AntiinterceptionPer and the defender's stealInterceptPer are percentages: 5
        // and 10 turn 0.24 into 0.29.
        float passBallerAvert = passBaller.data.AntiinterceptionPer / 100f;
        float defenseBallerAvert = defenseBaller.data.stealInterceptPer / 100f;

        _fff = _fff- passBallerAvert + defenseBallerAvert;

        // Interception succeeds when a roll in 0..1 is at or below the chance.
        var _yyy = UnityEngine.Random.Range(0f, 1f);
        if (_yyy <= _fff)
        {
            // a / c, here 0.8, becomes the half-width of the interception corridor around the pass
            // line.
            float _rate = a / c;
            // Temporary objects copy the passer's pose and the ball's new position, since
            // getBestStealBaller rotates the objects it receives; both are destroyed right after.
            var temp_gameObject = new GameObject();
            var temp_gameObject2 = new GameObject();
            temp_gameObject.name = "tempPassBaller";
            temp_gameObject2.name = "tempReceiveBaller";
            temp_gameObject.transform.rotation = passBaller.transform.rotation;
            temp_gameObject2.transform.rotation = receiveBaller.transform.rotation;
            temp_gameObject.transform.position = passBaller.transform.position;
            temp_gameObject2.transform.position = newPositionForBall;
            // Candidates are all of the defending team's players, keeper included.
            stealGroundBallBaller = getBestStealBaller(temp_gameObject, temp_gameObject2, defenseBaller.team.ballers, _rate);
            GameObject.DestroyImmediate(temp_gameObject);
            GameObject.DestroyImmediate(temp_gameObject2);
        }
        #endregion
    }

    /// <summary>
    /// 获取最佳的截球球员
    /// </summary>
    /// <param name="passBaller">传球员位置</param>
    /// <param name="receiveBaller">接球员位置</param>
    /// <returns></returns>
    Baller getBestStealBaller(GameObject passBaller,GameObject receiveBaller, Baller[] list, float width)
    {
        var _go1 = passBaller;
        // Each end is turned to face the other by adding the yaw from Atan2 of the local
        // direction, so _go1's local z axis runs along the pass.
        var _p1 = _go1.transform.InverseTransformDirection((receiveBaller.transform.position - _go1.transform.position).normalized);
        float _a1 = Mathf.Atan2(_p1.x, _p1.z) * Mathf.Rad2Deg;
        _go1.transform.Rotate(0, _a1, 0);
        var _go2 = receiveBaller;
        var _p2 = _go2.transform.InverseTransformDirection((passBaller.transform.position - _go2.transform.position).normalized);
        float _a2 = Mathf.Atan2(_p2.x, _p2.z) * Mathf.Rad2Deg;
        _go2.transform.Rotate(0, _a2, 0);

        // Candidates must lie in _go1's local frame with |x| <= width and z between 2 and pass
        // length - 2, so players within 2 units of either end are ignored; width 0.8 and a 20-unit
        // pass give a box 1.6 wide and 16 long.
        float lineY = 2;//截球辅助y值，该值会使截球的计算区域偏大
        float dis = Vector3.Distance(passBaller.transform.position, receiveBaller.transform.position);
        Baller ret = null;
        float ff = -999; //截球得分
        int inScopeBaller = 0;
        for (int i = 0, len = list.Length; i < len; i++)
        {
            var baller = list[i];

            var _v4 = _go1.transform.InverseTransformPoint(baller.transform.position);
            if (_v4.x >= -width && _v4.x <= width && _v4.z >= lineY && _v4.z <= (dis - lineY))
            {
                inScopeBaller += 1;
                // _v is the foot of the perpendicular from the player to the pass line, where the
                // interception would happen.
                var _v = getVerticalFocus(passBaller.transform.position, receiveBaller.transform.position, baller.transform.position);
                // _d is the ball's time to _v, durationToTarget from a new
                // CCPhysicTrajectorySimulation scaled by the share of the pass length covered; _d2
                // is the player's time to _v at half its maximum velocity.
                float _d = new CCPhysicTrajectorySimulation().durationToTarget * (Vector3.Distance(passBaller.transform.position, _v)/ Vector3.Distance(passBaller.transform.position, receiveBaller.transform.position));
                float _d2 = Vector3.Distance(baller.transform.position, _v) / (baller.getMaxVelocity() * 0.5f);
                float tack = baller.team.ballers.OrderBy(a => a.data.tackle).ToArray().Last().data.tackle;
                // Score is ball time over player time plus 0.3 times tackle relative to the team's
                // best tackle: ball 1.2 s, player 0.8 s and tackle 70 of 84 give 1.5 + 0.25 =
                // 1.75. The highest score wins and its _v is saved in stealGroundVector3.
                float f = _d / _d2 + baller.data.tackle / tack * 0.3f;
                baller.tmpSqrMagnitude = f;
                if (baller.tmpSqrMagnitude > ff)
                {
                    ff = baller.tmpSqrMagnitude;
                    ret = baller;
                    stealGroundVector3 = _v;
                }
            }
        }

        // Null when nobody is inside the corridor; stealGroundVector3 then keeps its earlier
        // value.
        return ret;
    }

    Vector3 getVerticalFocus(Vector3 passBaller, Vector3 receiveBaller, Vector3 b)
    {
        //pinch the intersection of the vertical lines on the line from passBaller to receiveBaller with crossing the b dot
        //use simultaneous equations to solve them
        float a2 = receiveBaller.x - passBaller.x;
        float b2 = passBaller.z - receiveBaller.z;
        float c2 = b.x - passBaller.x;
        float d2 = b.z - receiveBaller.z;

        // Example: a pass from (0,0,10) to (10,0,0) with b at (10,0,10) gives a2 = b2 = c2 = d2 =
        // 10, f2 = 5 and h2 = 5, so the result is (5, 0, 5).
        float f2 = (b2 - d2 + a2 / b2 * c2) / (a2 / b2 + b2 / a2);
        float h2 = -b2 / a2 * f2 + b2;
        Vector3 p2 = new Vector3(f2, 0, h2);
        p2 = new Vector3(p2.x + passBaller.x, 0, p2.z + receiveBaller.z);
        return p2;
    }

    /// <summary>
    /// 获取当前球员区域内的本队球员(按距离从近到远排序)
    /// </summary>
    /// <returns></returns>
    public List<Baller> findBallersInOtherTeamScope(Baller currentBaller)
    {
        List<Baller> ret = new List<Baller>();

        // The rectangle is currentBaller's scope from leftBottom to rightTop in x and z, both
        // bounds exclusive; every one of this team's players inside it is kept, sorted nearest
        // first by squared distance to currentBaller.
        var _point = currentBaller.scopeOfActivities.leftBottom;//底部左侧
        var _point2 = currentBaller.scopeOfActivities.rightTop;//顶部右侧

        for (int i = 0, len = ballers.Length; i < len; i++)
        {
            var baller = ballers[i];

            var temp = baller.transform.position;

            var x1 = _point.x;
            var y1 = _point2.x;
            var x2 = _point.z;
            var y2 = _point2.z;

            if (temp.x > x1 && temp.x < y1 && temp.z > x2 && temp.z < y2)
            {
                baller.tmpSqrMagnitude =(currentBaller.transform.position - temp).sqrMagnitude;
                ret.Add(baller);
            }
        }
        ret.Sort(new NearBallersComparer());

        return ret;
    }

    /// <summary>
    /// 判断球点在我方区域
    /// </summary>
    /// <param name="currentBaller"></param>
    /// <param name="point"></param>
    /// <returns></returns>
    public bool isBallerInMyScope(Baller currentBaller, Vector3 point)
    {
        // Same exclusive leftBottom-to-rightTop test as findBallersInOtherTeamScope, applied to a
        // point.
        var _point = currentBaller.scopeOfActivities.leftBottom;//底部左侧
        var _point2 = currentBaller.scopeOfActivities.rightTop;//顶部右侧
        
        float x1 = _point.x;
        float x2 = _point2.x;
        float y1 = _point.z;
        float y2 = _point2.z;
        
        if (point.x > x1 && point.x < x2 && point.z > y1 && point.z < y2)
        {
            return true;
        }
        return false;
    }
    #endregion

    /// <summary>
    /// 查找离pos最近的Baller
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public List<Baller> findNearbyBallers(Vector3 pos)
    {
        // Both shorter overloads forward with an open upper bound; an sqrMin of 0 still excludes a
        // player standing exactly at pos.
        return findNearbyBallers(pos, 0f, float.MaxValue);
    }

    /// <summary>
    /// 查找离pos一段距离范围以外的Baller(从小到大排序)
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="sqrMin"></param>
    /// <returns></returns>
    public List<Baller> findNearbyBallers(Vector3 pos, float sqrMin)
    {
        return findNearbyBallers(pos, sqrMin, float.MaxValue);
    }

    /// <summary>
    /// 查找离球员指定范围内部的Baller
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="sqrMin"></param>
    /// <param name="sqrMax"></param>
    /// <returns></returns>
    public List<Baller> findNearbyBallers(Vector3 pos, float sqrMin,float sqrMax)
    {
        List<Baller> ret = new List<Baller>();

        for (int i = 0, len = ballers.Length; i < len; i++)
        {
            var baller = ballers[i];
            if (baller == this)
            {
                continue;
            }

            baller.tmpSqrMagnitude = (baller.transform.position - pos).sqrMagnitude;

            // Bounds are squared distances and exclusive: sqrMin 4 and sqrMax 100 keep players
            // strictly between 2 and 10 units away. tmpSqrMagnitude is overwritten on every player
            // checked, kept or not.
            if (baller.tmpSqrMagnitude > sqrMin && baller.tmpSqrMagnitude < sqrMax)
            {
                ret.Add(baller);
            }
        }

        ret.Sort(new NearBallersComparer());

        return ret;
    }

    /// <summary>
    /// 查找离refeBaller指定方向一定范围以外的Baller(从小到大排序)
    /// </summary>
    /// <param name="refeBaller"></param>
    /// <param name="sqrMin"></param>
    /// <returns></returns>
    public List<Baller> findNearestBaller(Baller refeBaller,float sqrMin, float sqrMax,float deltaX= 100)
    {
        List<Baller> ret = new List<Baller>();

        for (int i = 0, len = ballers.Length; i < len; i++)
        {
            var baller = ballers[i];

            // Positions are taken into refeBaller's local space: only players in front (local z >
            // 0) and within deltaX sideways qualify, so refeBaller itself, at local z 0, is never
            // returned.
            var v3 = refeBaller.transform.InverseTransformPoint(baller.transform.position);
            if (v3.z>0 && Mathf.Abs(v3.x) <= deltaX)
            {
                baller.tmpSqrMagnitude = (baller.transform.position - refeBaller.transform.position).sqrMagnitude;

                // Then the same exclusive squared-distance band as findNearbyBallers, sorted
                // nearest first.
                if (baller.tmpSqrMagnitude > sqrMin && baller.tmpSqrMagnitude < sqrMax)
                {
                    ret.Add(baller);
                }
            }
        }

        ret.Sort(new NearBallersComparer());

        return ret;
    }

    /// <summary>
    /// 每隔一段时间(默认5s)为门将恢复一次HP
    /// </summary>
    public void autoDeductionTeamCumulativeScore(float repeatTime = 5f)
    {
        // InvokeRepeating looks the target up by name, so the string must match the method below;
        // the first call happens immediately, then every repeatTime seconds.
        InvokeRepeating("autoDeductionCumulativeShootScore", 0, repeatTime);
    }

    /// <summary>
    /// 增涨一定HP(门将)(最大不超过自己能量上限)
    /// </summary>
    void autoDeductionCumulativeShootScore()
    {
        if ((CoreGameManager.current.matchState == MatchState.Normal))
        {
            // Amount is ceil(autoDeductionScore * energy / 100): 12 and 85 give 10.2, rounded up
            // to 11.
            float score = GKBaller.data.autoDeductionScore * GKBaller.data.energy / 100f;//扣除分数=实际扣除分数*能量值
            score = Mathf.CeilToInt(score);
            // A keeper already at 0 HP or a non-positive amount gets nothing.
            if (score <= 0 || GKBaller.hpValue <= 0) { return; }
            float scores = GKBaller.hpValue + score;//当前HP+增涨值=增涨后球员HP
            // HP is capped at the keeper's energy value, while the flying text shows the uncapped
            // amount.
            scores = Mathf.Min(GKBaller.data.energy, scores);
            GKBaller.hpValue = scores;//赋值
            GKBaller.showOtherTeamShootScoreFlyingText(BloodChangeType.ADD, score,score);
        }
    }

    #region  ---逻辑层：设置球员进攻-防守区域

    /// <summary>
    /// 设置球员个性化区域路线
    /// </summary>
    /// <param name="teamData"></param>
    public void setScopes(TeamData teamData, SysDiskData sysDiskData)
    {
        var dir = directionOfAttack;
        var ballers = this.ballers;
        for (int i = 0, len = ballers.Length; i < len; i++)
        {
            // Positions follow the same mirroring as in create, and each goes to the player whose
            // index equals the slot, so every index from 0 upward must be present or the [0]
            // lookup throws.
            var tempV3 = teamData.lineup.formation.positions[i].to3DPosition();
            tempV3.y = 0f;
            if (dir == DirectionOfAttack.FromRightToLeft)
            {
                tempV3.z *= -1f;
                tempV3.x *= -1f;
            }
            ballers.Where(a => a.index == i).ToArray()[0].setScope(tempV3, teamData.lineup.formation.positions[i], sysDiskData);
        }
    }
    #endregion  ---逻辑层：设置球员进攻-防守区域end

    #region 数据部分

    /// <summary>
    /// 备份回合时间的球员hp(血量)值
    /// </summary>
    public Dictionary<int, float> dicBallerHPData_ = new Dictionary<int, float>();

    /// <summary>
    /// 球员黄牌数据
    /// </summary>
    public Dictionary<int, bool> dicYellowCardData_ = new Dictionary<int, bool>();

    /// <summary>
    /// 用于记录球员进球、被进球、黄牌、球员易位数据
    /// </summary>
    public Dictionary<int, MatchStatisticsData> dicMatchStatisticsData_ = new Dictionary<int, MatchStatisticsData>();

    #endregion 数据部分

    /// <summary>
    /// Model ids drawn at random in create for cards whose resId is 0.
    /// </summary>
    int[] commonHeads_ = new int[]
    {
        1001,1002,
        3001,3002,
        4001,4002,
    };

    /// <summary>
    /// Candidates from the latest findMyTeamDefender, sorted by score; shares its instance with
    /// ret.
    /// </summary>
    List<Baller> defenderList_ = new List<Baller>();

    /// <summary>
    /// Reusable scoring buffer for findMyTeamDefender, cleared at the start of each call.
    /// </summary>
    List<Baller> ret = new List<Baller>();

    /// <summary>
    /// Reusable candidate buffer for findMyTeamDefender, cleared at the start of each call.
    /// </summary>
    List<Baller> ballers2 = new List<Baller>();

    /// <summary>
    /// Corner-ranking entry: id holds the player's index and header its heading value, tripled for
    /// a matching skill type.
    /// </summary>
    private struct baler
    {
        public int id;
        public float header;
    }
    
    /// <summary>
    /// 铲球落点区域
    /// </summary>
    public Vector3 stealGroundVector3 = Vector3.zero;
}
