/*
 * Runs one side of a football match as a MonoBehaviour: it builds its ballers from lineup card
 * data, tracks facts about them every frame, places them for restarts, and picks defenders and
 * ball-stealers. create instantiates the ballers into ballers, with slot 0 given the goalkeeper
 * prefab unless a custom model loads, and sets attackForward from the direction of attack; it then
 * runs setBallerDuty and recomputes the max and count aggregates. modify and refreshLineup later
 * re-sync those same objects to a new lineup, so create must run before them and before Update.
 * The geometry properties use -attackForward to place points on this team's own end, and the
 * formation methods combine them with the other team's points. Several lists are fields that are
 * cleared on each call, so a returned list, such as the one from findNearbyBallers, is overwritten
 * by the next call.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UniLinq;

public class PRIVORATeam : MonoBehaviour {
	#region Public Common Fields

	/// <summary>
	/// Slot 0 is read as the goalkeeper by GKBaller, and create sets each baller's index to its
	/// slot, so code that looks a baller up by index (corner sorting, setScopes) relies on index
	/// and array position matching.
	/// </summary>
	[HideInInspector]
	public PRIVORABaller[] ballers;

	/// <summary>
	/// The sum of data.abilityValue over ballers, truncated to int; create, modify and
	/// refreshLineup recompute it, and setStealGroundBall uses it as the strength of each team.
	/// </summary>
	[PRIVORAInsColor(0, 1f, 0)]
	public int totalAbilityValue;

	/// <summary>
	/// Sets attackForward (+z for FromLeftToRight, -z otherwise) and decides whether formation
	/// positions are mirrored; attackForward.z is the sign that the geometry helpers below multiply
	/// by.
	/// </summary>
	public PRIVORADirectionOfAttack directionOfAttack;

	/// <summary>
	/// 进攻的方向
	/// 朝前为forward
	/// 朝向为back
	/// </summary>
	public Vector3 attackForward;

	/// <summary>
	/// ballTime and ballRate in this object are written by resetControlFootBallRate; the other
	/// team's ballRate is also written from here.
	/// </summary>
	[SerializeField]
	public PRIVORAMatchData teamStatisticData;

	/// <summary>
	/// Measured in the same units as matchElapsedTimeByGame; it only moves forward on frames where
	/// the possession guard in resetControlFootBallRate passes.
	/// </summary>
	[SerializeField]
	public float lastControlFootBallTime;

	#endregion

	#region Tile Datas

	/// <summary>
	/// Replaced by create, modify and refreshLineup; addTeamPoint changes data.points, and
	/// initFetterSkill reads data.matchAttrs.
	/// </summary>
	public PRIVORATeamData data;

	/// <summary>
	/// 卡牌的数值 (替换成我的队伍最大值)
	/// </summary>
	public PRIVORACardValue dataValueMax;

	/// <summary>
	/// 卡牌的数值maxBaller
	/// </summary>
	public PRIVORABaller abilityMaxBaller;

	/// <summary>
	/// Like abilityMaxBaller, these come from OrderBy(...).Last(); OrderBy keeps the original order
	/// on ties, so among equal values the baller in the highest slot wins.
	/// </summary>
	public PRIVORABaller speedMaxBaller;

	public PRIVORABaller shootMaxBaller;

	public PRIVORABaller dribblingMaxBaller;

	/// <summary>
	/// 最后一个传中球的人
	/// </summary>
	public PRIVORABaller lastLongBallReceiver;

	/// <summary>
	/// findBestDefenderBaller stores the second-best defender here; the synced branch of
	/// reselectDefinder uses it once and then sets it back to null.
	/// </summary>
	public PRIVORABaller sync_changingballer;
	#endregion

	#region Duty Tile

	/// <summary>
	/// GK准备发球给另一边
	/// </summary>
	public PRIVORABaller GKAttackToTheOtherTeamBaller;

	/// <summary>
	/// 右角球
	/// </summary>
	public PRIVORABaller rightCornerBaller;

	/// <summary>
	/// 左角球
	/// </summary>
	public PRIVORABaller leftCornerBaller;

	/// <summary>
	/// 点球发球手
	/// </summary>
	public PRIVORABaller penaltyBaller;

	/// <summary>
	/// 任意球发球手
	/// </summary>
	public PRIVORABaller freeKickBaller;
	
	/// <summary>
	/// 自由球射门发球手
	/// </summary>
	public PRIVORABaller freeShootBaller;

	/// <summary>
	/// 界外球发球手，右
	/// </summary>
	public PRIVORABaller rightLineThrowBaller;
	
	/// <summary>
	/// 界外球发球手，左
	/// </summary>
	public PRIVORABaller leftLineThrowBaller;

	#endregion

	/// <summary>
	/// Recomputed by resetBallerData on every Update; it can be the goalkeeper, and is null when no
	/// baller is active.
	/// </summary>
	public PRIVORABaller nearestBallerOfBall;

	/// <summary>
	/// resetBallerData fills this with the nearest active baller that is not the goalkeeper, so it
	/// is the same baller as nearestBallerOfBall whenever that one is an outfield player.
	/// </summary>
	public PRIVORABaller secondNearestBallerOfBall;

	[SerializeField]
	private PRIVORABaller thinkNextBaller_;

	/// <summary>
	/// 此刻判断的最佳传球人选(对）
	/// </summary>
	public PRIVORABaller thinkNextBaller {
		get {
			return this.thinkNextBaller_;
		}
		set {
			this.thinkNextBaller_ = value;
		}
	}

	[SerializeField]
	PRIVORABaller thinkGodSeeNextBaller_;

	public PRIVORABaller thinkGodSeeNextBaller {
		get {
			return thinkGodSeeNextBaller_;
		}
		set {
			thinkGodSeeNextBaller_ = value;
		}
	}

	[SerializeField]
	PRIVORABaller thinkScalpelNextBaller_;

	public PRIVORABaller thinkScalpelNextBaller {
		get {
			return thinkScalpelNextBaller_;
		}
		set {
			thinkScalpelNextBaller_ = value;
		}
	}

	/// <summary>
	/// 对判定铲断的人的保存
	/// </summary>
	[SerializeField]
	public PRIVORABaller lastDefinder_;

	public PRIVORABaller lastDefinder {
		get {
			return lastDefinder_;
		}
		// Each assignment, even of the same baller, calls resetRandomSkillRate on a non-null
		// value; assigning null resets nothing.
		set {
			lastDefinder_ = value;

			if (lastDefinder_ != null) {
				lastDefinder_.resetRandomSkillRate ();
			}
		}
	}

	/// <summary>
	/// 重新选择防守者
	/// </summary>
	public void reselectDefinder(bool isPlayerClicked = false) {
		// When pvpState is empty the local branches below run; otherwise the defender comes from
		// sync_changingballer or from a fresh search.
		if (DFCGM.current.PRIVORAPlayerClub.pvpState == "") {
			// The joystick branch applies only in hand play, while teamA is the defending team and
			// the match state is Normal.
			if (PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.HandPlay && PRIVORACoreGameManager.current.currentDefensingTeam == PRIVORACoreGameManager.current.teamA && PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal) {
				if (PRIVORACoreGameManager.current.joystickChangingBaller != null) {
					// A joystick choice wins over any search: the property setter resets that
					// baller's skill rate, while the backing field is written directly, so the
					// second and third defenders keep their earlier values.
					lastDefinder = PRIVORACoreGameManager.current.joystickChangingBaller;

					bestDefenderBaller_ = PRIVORACoreGameManager.current.joystickChangingBaller;

					PRIVORACoreGameManager.current.lastHoldingBaller.lastDefenseBaller = PRIVORACoreGameManager.current.joystickChangingBaller;
					return;
				}

				PRIVORABaller holdingBaller = PRIVORACoreGameManager.current.lastHoldingBaller;

				// In the hand-play case only a ball held by teamB triggers a change; with no
				// holder, or a teamA holder, nothing is updated.
				if (holdingBaller != null && holdingBaller.team == PRIVORACoreGameManager.current.teamB) {
					// A player click always forces a new search, and findMyTeamDefender then skips
					// the current best defender, so repeated clicks move the choice to another
					// baller.
					if (isPlayerClicked) {
						findBestDefenderBaller (holdingBaller, isPlayerClicked);
						return;
					}

					// A fresh search also runs when the receiver is more than 30 units from the
					// holder; with no receiver, or a closer one, the code below keeps the earlier
					// choice.
					if (PRIVORACoreGameManager.current.receivingBaller != null && Vector3.Distance (holdingBaller.transform.position, PRIVORACoreGameManager.current.receivingBaller.transform.position) > 30f) {
						findBestDefenderBaller (holdingBaller, isPlayerClicked);
						return;
					}

					// No new search here: the defender already stored on the holder's opposing
					// team becomes the holder's lastDefenseBaller.
					PRIVORACoreGameManager.current.lastHoldingBaller.lastDefenseBaller = PRIVORACoreGameManager.current.lastHoldingBaller.theOtherTeam.myTeamBestDefender;
				}
			} else {
				// For every other local case (AI play, teamA not defending, or a state other than
				// Normal) the defender is searched again whenever someone holds the ball.
				PRIVORABaller holdingBaller = PRIVORACoreGameManager.current.lastHoldingBaller;

				if (holdingBaller != null) {
					findBestDefenderBaller (holdingBaller, isPlayerClicked);
				}
			}
		} else {
			// A baller delivered through sync_changingballer is applied in the same way as a
			// joystick choice and is consumed: it is cleared before returning, so the next call
			// searches again.
			if (sync_changingballer != null) {
				lastDefinder = sync_changingballer;

				bestDefenderBaller_ = sync_changingballer;

				PRIVORACoreGameManager.current.lastHoldingBaller.lastDefenseBaller = sync_changingballer;

				sync_changingballer = null;
				return;
			}

			PRIVORABaller holdingBaller = PRIVORACoreGameManager.current.lastHoldingBaller;

			if (holdingBaller != null) {
				findBestDefenderBaller (holdingBaller, isPlayerClicked);
			}
		}
	}

	public PRIVORABaller lastPassBaller;

	public PRIVORABaller backestBaller;

	public PRIVORABaller frontestBaller;

	public PRIVORABaller selectedDefinder;

	public PRIVORABaller currentHeadingDefenseBaller;

	public int lastCelebrateIndex;

	public int lastAfterGoalIndex;

	public int stealSucceed;

	public int stealCount;

	public float stealRate;

	/// <summary>
	/// Update counts this down by DFCGM deltaTime while it is positive; it stops at the first value
	/// at or below zero, which may be slightly negative.
	/// </summary>
	public float lastStealThinkTime;
	private float lastCantCatchUpTime_;

	/// <summary>
	/// The last can catch up time.
	/// </summary>
	public float lastCantCatchUpTime {
		get {
			return lastCantCatchUpTime_;
		}
		set {
			lastCantCatchUpTime_ = value;
		}
	}

	public int score;

	/// <summary>
	/// Both caches are refreshed and read only inside resetControlFootBallRate.
	/// </summary>
	private float thisTeamControllTime_;

	private float theOtherTeamControllTime_;

	public PRIVORABaller stealGroundBallBaller;

	public int pvp_synccnt = 0;

	/// <summary>
	/// The number of outfield players put into the wall by displayFreeKickDefenceFormation; players
	/// after them are placed by other rules.
	/// </summary>
	private const int freekick_defence_count = 6;

	#region Extend Methods

	/// <summary>
	/// 目标球球门的中心点
	/// </summary>
	public Vector3 goalmouthCenterPoint {
		// The team's own goal centre: half the field length behind the centre spot along
		// -attackForward, raised by half the goal height. For example, Length 100, GoalmouthHeight
		// 2.4 and attackForward +z give (0, 1.2, -50).
		get {
			return DFCGM.current.@field.Length * 0.5f * -attackForward + Vector3.up * DFCGM.current.@field.GoalmouthHeight * 0.5f;
		}
	}

	/// <summary>
	/// 用于球门球的准备位置
	/// </summary>
	public Vector3 goalKickPoint {
		get {
			// Drops the goal centre to the ground, then moves it out toward the centre line by
			// PenaltyAreaWidth - 1.1. For example, Length 100, PenaltyAreaWidth 16.5 and
			// attackForward -z: start z = 50, shifted by -15.4, so z = 34.6.
			Vector3 start = goalmouthCenterPoint;
			start.y = 0f;

			start += Vector3.forward * ((DFCGM.current.@field.PenaltyAreaWidth - 1.1f) * attackForward.z);

			return start;
		}
	}

	/// <summary>
	/// 最近的角球发球区域的球门
	/// </summary>
	public Vector3 cornerPoint {
		get {
			return cornerPointByPoint(PRIVORACoreGameManager.current.football.transform.position);
		}
	}
	/// <summary>
	/// 根据位置取同侧的角球点
	/// </summary>
	public Vector3 cornerPointByPoint(Vector3 pos)
	{
		// The corner flag spot at this team's own end, on the side of pos (x = 0 counts as the
		// negative side), inset 0.2 from both lines. With Width 68 and Length 100, pos.x = 5 and
		// attackForward +z give (33.8, 0, -49.8).
		pos = new Vector3 ((DFCGM.current.@field.Width * 0.5f - 0.2f) * (pos.x > 0f ? 1f : -1f), 0f, (DFCGM.current.@field.Length * 0.5f - 0.2f) * -attackForward.z);
		return pos;
	}
	/// <summary>
	/// action 镜头用的角球点（c）
	/// </summary>
	public Vector3 cornerPointByPointUseForCelebrate(Vector3 pos)
	{
		// Unlike cornerPointByPoint, this picks the opposite side to pos (pos.x < 0 gives +x) and
		// sits 1 unit inside the goal line instead of 0.2.
		pos = new Vector3 ((DFCGM.current.@field.Width * 0.5f - 0.2f) * (pos.x < 0f ? 1f : -1f), 0f, (DFCGM.current.@field.Length * 0.5f - 1f) * -attackForward.z);
		return pos;
	}
	/// <summary>
	/// stCount, mCount and bCount count ballers whose positionType is ST, M or B; they are set at
	/// the end of create, modify and refreshLineup.
	/// </summary>
	public int stCount {
		get;
		set;
	}

	public int mCount {
		get;
		set;
	}

	public int bCount {
		get;
		set;
	}

	/// <summary>
	/// 点球
	/// </summary>
	public Vector3 penaltyPoint {
		get {
			// Own penalty spot: half the length minus PenaltyPointFromGoalLine along
			// -attackForward, so with Length 100 and 11 it lies 39 units behind the centre on this
			// team's side.
			return (DFCGM.current.@field.Length * 0.5f - DFCGM.current.@field.PenaltyPointFromGoalLine) * -attackForward;
		}
	}

	/// <summary>
	/// 底线中点
	/// </summary>
	public Vector3 bottomLinePoint {
		get {
			// This and goalAreaPoint also use -attackForward, so they lie on the team's own half:
			// the goal-line midpoint and the point GoalAreaWidth in front of it.
			return DFCGM.current.@field.Length * 0.5f * -attackForward;
		}
	}

	/// <summary>
	/// 3米线区域
	/// </summary>
	public Vector3 goalAreaPoint {
		get {
			return (DFCGM.current.@field.Length * 0.5f - DFCGM.current.@field.GoalAreaWidth) * -attackForward;
		}
	}

	#region 后场球员的属性

	/// <summary>
	/// 守门员
	/// </summary>
	public PRIVORABaller GKBaller {
		get {
			// Whoever is in slot 0 counts as goalkeeper; create gives that slot the goalkeeper
			// prefab unless a custom model prefab loads.
			return ballers [0];
		}
	}
	#endregion

	/// <summary>
	/// 判断攻防线.
	/// </summary>
	public Vector3 attackLine {
		get {
			// Starts at slot 1, so the goalkeeper is left out; the largest attackDistance among
			// outfield ballers sets the line, signed by attackForward.z. With no outfield baller
			// the result stays at float.MinValue.
			float temp = float.MinValue;

			for (int i = 1; i < ballers.Length; i++) {
				PRIVORABaller baller = ballers [i];

				if (baller != null && baller.attackDistance > temp) {
					temp = baller.attackDistance;
				}
			}

			return Vector3.forward * temp * attackForward.z;
		}
	}

	/// <summary>
	/// 判断防守线
	/// </summary>
	public Vector3 defenseLine {
		get {
			// Keeps the two smallest attackDistance values over every slot, goalkeeper included,
			// and returns the second. For example, distances 2 (goalkeeper), 10 and 12 give max1 =
			// 2 and max2 = 10, so the line sits at 10. Two equal minima fall through to the else
			// branch, and max2 becomes that same value.
			float max1 = float.MaxValue;

			float max2 = float.MaxValue;

			for (int i = ballers.Length - 1; i >= 0; i--) {
				PRIVORABaller baller = ballers [i];

				if (baller != null && baller.attackDistance < max1) {
					max2 = max1;

					max1 = baller.attackDistance;
				} else if (baller != null && baller.attackDistance < max2) {
					max2 = baller.attackDistance;
				}
			}

			// If fewer than two players are present, max2 is never
			// set. The second pass then takes the lowest value among indices up to Length - 2,
			// which can return the minimum itself.
			if (max2.Equals (float.MaxValue)) {
				for (int i = ballers.Length - 2; i >= 0; i--) {
					PRIVORABaller baller = ballers [i];

					if (baller != null && baller.attackDistance < max2) {
						max2 = baller.attackDistance;
					}
				}
			}

			return Vector3.forward * max2 * attackForward.z;
		}
	}

	/// <summary>
	/// 是否在球门区内部
	/// </summary>
	public bool isInGoalArea(Vector3 pos) {
		// The goalkeeper's scopeOfActivities stands in for the goal area; isInGoalAreaOuter4M is
		// the same test with the given margin instead of 0.
		return GKBaller.scopeOfActivities.Contain (pos, 0f);
    }

	/// <summary>
	/// 是否在球门区内部，且向外扩展mile米尺寸
	/// </summary>
	public bool isInGoalAreaOuter4M(Vector3 pos, float mile) {
		return GKBaller.scopeOfActivities.Contain (pos, mile);
	}

	/// <summary>
	/// 是否在本方禁区内
	/// </summary>
	public bool isPenaltyArea(Vector3 pos) {
		// True inside the team's own penalty box. With Length 100 and PenaltyAreaWidth 16.5,
		// zLimit is 33.5; the point (5, 0, -40) with attackForward +z passes, since 40 > 33.5, |x|
		// is within half the box length, and -40 * 1 < 0. No goal-line bound is checked, so points
		// behind the line also pass.
		float zLimit = DFCGM.current.@field.Length * 0.5f - DFCGM.current.@field.PenaltyAreaWidth;

		float xLimit = DFCGM.current.@field.PenaltyAreaLength * 0.5f;
		
		if (Mathf.Abs (pos.z) > zLimit && Mathf.Abs (pos.x) < xLimit && pos.z * attackForward.z < 0f) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// 攻击区内
	/// </summary>
	public bool isAttackArea(Vector3 pos) {
		// True on the opponent's half; a point exactly on the centre line (z = 0) is false.
		return attackForward.z * pos.z > 0f;
	}

	/// <summary>
	/// Clamps into the team's own penalty box. When attackForward.z &lt; 0 the own goal is at +z,
	/// so z is held in [zLimit, Length/2]; otherwise in [-Length/2, -zLimit]. For example, with
	/// zLimit 33.5 and own goal at +z, z = 10 becomes 33.5.
	/// </summary>
	public Vector3 clampPenaltyArea(Vector3 pos) {
		float xLimit = DFCGM.current.@field.PenaltyAreaLength * 0.5f;
		
		if (Mathf.Abs (pos.x) > xLimit) {
			pos.x = xLimit * (pos.x > 0f ? 1f : -1f);
		}
		
		float zLimit = DFCGM.current.@field.Length * 0.5f - DFCGM.current.@field.PenaltyAreaWidth;
		
		if (attackForward.z < 0f) {
			pos.z = Mathf.Clamp (pos.z, zLimit, DFCGM.current.@field.Length * 0.5f);
		} else {
			pos.z = Mathf.Clamp (pos.z, -DFCGM.current.@field.Length * 0.5f, -zLimit);
		}
		return pos;
	}

	/// <summary>
	/// Same z band as clampPenaltyArea, but x is limited to half the goalmouth length, so the point
	/// is kept in front of the goal posts.
	/// </summary>
	public Vector3 clampGoalmouthArea(Vector3 pos) {
		float xLimit = DFCGM.current.@field.GoalmouthLength * 0.5f;
		
		if (Mathf.Abs (pos.x) > xLimit) {
			pos.x = xLimit * (pos.x > 0f ? 1f : -1f);
		}
		
		float zLimit = DFCGM.current.@field.Length * 0.5f - DFCGM.current.@field.PenaltyAreaWidth;
		
		if (attackForward.z < 0f) {
			pos.z = Mathf.Clamp (pos.z, zLimit, DFCGM.current.@field.Length * 0.5f);
		} else {
			pos.z = Mathf.Clamp (pos.z, -DFCGM.current.@field.Length * 0.5f, -zLimit);
		}
		return pos;
	}

	/// <summary>
	/// 是否在头球接应区域内
	/// </summary>
	public bool isInGoalHeadReceiveArea(Vector3 pos) {
		// Uses fixed coordinates, not field dimensions: |x| < 15 and |z| strictly between 36.5 and
		// 52.5, on the end that attackForward points to. So unlike the other area checks, it tests
		// the opponent's end.
		Vector3 rectPoint1 = Vector3.zero;
		
		Vector3 rectPoint2 = Vector3.zero;
		
		if (attackForward.z > 0f) {
			rectPoint1 = new Vector3 (-15f, 0.1f, 36.5f);
			rectPoint2 = new Vector3 (15f, 0.1f, 52.5f);
			
			if (pos.x > rectPoint1.x && pos.x < rectPoint2.x && pos.z > rectPoint1.z && pos.z < rectPoint2.z)
				return true;
		} else {
			rectPoint1 = new Vector3 (-15f, 0.1f, -36.5f);
			rectPoint2 = new Vector3 (15f, 0.1f, -52.5f);
			
			if (pos.x > rectPoint1.x && pos.x < rectPoint2.x && pos.z < rectPoint1.z && pos.z > rectPoint2.z)
				return true;
		}
		return false;
	}
	/// <summary>
	/// 球门里
	/// </summary>
	/// <param name="pos">球位（c）</param>
	public bool isGoalmouthArea(Vector3 pos) {
		// True inside the team's own net: |z| at or beyond the goal line but short of the line
		// plus GoalmouthDeep, |x| within half the goal width plus a 1-unit margin, and z on the
		// team's own side.
		float length = DFCGM.current.@field.Length * 0.5f;
		float deepLimit = DFCGM.current.@field.Length * 0.5f + DFCGM.current.@field.GoalmouthDeep;
		float width = DFCGM.current.@field.GoalmouthLength * 0.5f + 1f;
		
		if (Mathf.Abs (pos.z) >= length && Mathf.Abs (pos.z) < deepLimit && Mathf.Abs (pos.x) < width && pos.z * attackForward.z < 0f) {
			return true;
		}

		return false;
	}

	#endregion

	#region Mono Interface
	/// <summary>
	/// resetBallerData runs even while paused, so the nearest, frontest and backest fields stay
	/// current; possession time is only counted when not paused.
	/// </summary>
	void Update() {
		resetBallerData ();
		if (!PRIVORACoreGameManager.current.flagOfIsPause) {
			resetControlFootBallRate();
		}
		if(lastStealThinkTime > 0f){
			lastStealThinkTime -= DFCGM.current.deltaTime;
		}
	}

	#endregion

	#region Public Methods

	/// <summary>
	/// The team's outfield ballers, without its goalkeeper.
	/// </summary>
	public PRIVORABaller[] normalBallers {
		// Builds a new array on every call, leaving out whoever is in slot 0; it returns null when
		// ballers is null.
		get { return ballers == null ? null : ballers.Where(b => b != GKBaller).ToArray(); }
	}

	/// <summary>
	/// Moves every active baller one step at once (toward its target, or by the velocity a drill has
	/// set), for drills that drive the players frame by frame.
	/// </summary>
	public void updateBallersPosition() {
		// Null slots and inactive ballers are skipped.
		for (int i = 0, count = ballers.Length; i < count; i++) {
			if (ballers[i] != null && ballers[i].gameObject.activeSelf) {
				ballers[i].TickMoveTo();
			}
		}
	}

	public void addTeamPoint(int point) {
		// Negative points never take the total below zero: with 3 points, adding -5 gives 0.
		// Positive points are added with no upper limit.
		if (point < 0) {
			if (data.points + point < 0)
				data.points = 0;
			else
				data.points += point;
		} else {
			data.points += point;
		}
	}

	#endregion

	#region Private Methods

    private void resetControlFootBallRate()
    {
		// Runs only when a manager exists, matchElapsedTimeByGame is non-null, someone has held
		// the ball and the state is Normal. While the guard fails, the mark is not moved, so the
		// next passing frame counts all time since the last passing frame.
		if (!(PRIVORACoreGameManager.current == null || PRIVORACoreGameManager.current.matchElapsedTimeByGame == null || PRIVORACoreGameManager.current.lastHoldingBaller == null || PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal))
		{
			// Time is added only while this team holds the ball. lastControlFootBallTime is the
			// reference mark, advanced here so each frame adds only its own time.
			if (PRIVORACoreGameManager.current.lastHoldingBaller.team == this)
			{
				teamStatisticData.ballTime += PRIVORACoreGameManager.current.matchElapsedTimeByGame - lastControlFootBallTime;
			}
			lastControlFootBallTime = PRIVORACoreGameManager.current.matchElapsedTimeByGame;

			thisTeamControllTime_ = teamStatisticData.ballTime;

			theOtherTeamControllTime_ = (this == PRIVORACoreGameManager.current.teamA ? PRIVORACoreGameManager.current.teamB.teamStatisticData.ballTime : PRIVORACoreGameManager.current.teamA.teamStatisticData.ballTime);

			// Share of total possession, rounded to two decimals: 30 and 20 give 0.6, and 2/3
			// gives 0.6667, which rounds to 67, so 0.67.
			teamStatisticData.ballRate = thisTeamControllTime_ / (thisTeamControllTime_ + theOtherTeamControllTime_);
			int tempBallRate = Mathf.RoundToInt(teamStatisticData.ballRate * 100);
			teamStatisticData.ballRate = tempBallRate / 100f;
			// The other team is given 1 minus this value, so the two rates add up to 1; whichever
			// team updates last in a frame decides both.
			if (this == PRIVORACoreGameManager.current.teamA) {
				PRIVORACoreGameManager.current.teamB.teamStatisticData.ballRate = 1f - teamStatisticData.ballRate;
			} else {
				PRIVORACoreGameManager.current.teamA.teamStatisticData.ballRate = 1f - teamStatisticData.ballRate;
			}
		}
    }

	/// <summary>
	/// One pass over active ballers. Squared distances to the ball are compared, which avoids
	/// square roots without changing the order. The goalkeeper counts for nearest, but not for the
	/// "second" nearest, backest or frontest.
	/// </summary>
	private void resetBallerData()
	{
		float temp1 = float.MaxValue;

		float temp2 = float.MaxValue;

		nearestBallerOfBall = null;

		secondNearestBallerOfBall = null;

		backestBaller = null;

		frontestBaller = null;

		float temp3 = -999f;

		float temp4 = -999f;

		int countI = 0;
		for (int ballersLength = this.ballers.Length; countI < ballersLength; countI++)
		{
			PRIVORABaller baller = this.ballers[countI];
			if (!(baller == null) && baller.gameObject.activeSelf)
			{
                float sqrMagnitude = (baller.transform.position - PRIVORACoreGameManager.current.football.transform.position).sqrMagnitude;
                if (sqrMagnitude < temp1)
				{
					temp1 = sqrMagnitude;

					nearestBallerOfBall = baller;
				}
				if (sqrMagnitude < temp2 && !(baller == GKBaller))
				{
					temp2 = sqrMagnitude;

					secondNearestBallerOfBall = baller;
				}
                // The score -z * attackForward.z grows toward the team's own goal. With
                // attackForward +z, ballers at z = -30 and z = 20 score 30 and -20, so the one at
                // -30 is backest.
                if (!(baller == GKBaller)) { 
                    float tmpInt = baller.transform.position.z * attackForward.z * -1;
                    if (tmpInt > temp3)
                    {
                        temp3 = tmpInt;

                        backestBaller = baller;
                    }
                    // The negated score grows toward the opponent's goal, so in the same example
                    // the baller at z = 20 (score 20) becomes frontest. The -999 starting values
                    // mean a baller needs a score above -999 to be recorded.
                    tmpInt = tmpInt * -1;
                    if (tmpInt > temp4)
                    {
                        temp4 = tmpInt;

                        frontestBaller = baller;
                    }
                }
			}
		}
	}

	/// <summary>
	/// Unity's bool conversion skips null or destroyed slots; each remaining baller has its
	/// temporary velocity cleared and its initial position restored.
	/// </summary>
	public void resetBallersPosition()
	{
		int i = 0;
		while (i < ballers.Length)
		{
			if (ballers[i])
			{
				ballers[i].resetTempVelocity(0f, 0f);

				ballers[i].resetInitPosition();
			}
			i++;
		}
	}

    #region save HP。

    /// <summary>
    /// Reflects over the public members of source's runtime type and copies only fields whose names
    /// target reports through existMember; properties and methods are ignored.
    /// </summary>
    public void dataCopyTo(PRIVORAMatchStatisticsData source, PRIVORAMatchStatisticsData target)
    {
		MemberInfo[] members = source.GetType().GetMembers();
        for (int i = 0; i < members.Length; i++)
        {
            MemberInfo memberInfo = members[i];
            if (memberInfo.MemberType == MemberTypes.Field && target.existMember(memberInfo.Name))
            {
                target.setValue(memberInfo.Name, source.getValue<object>(memberInfo.Name));
            }
        } 
    }
	public bool firstYoungCup = true;
	/// <summary>
	/// 用来保存所有球员数据(匹配局应用)
	/// </summary>
	public Dictionary<int, PRIVORABenchBallerData> dicSaveBallerData_ = new Dictionary<int, PRIVORABenchBallerData>();

    /// <summary>
    /// 保存球员数据
    /// </summary>
    public void saveBallerData()
    {
		// Keyed by card id. A baller seen before has hp and statistics written into its existing
		// entry; a new one gets a cloned statistics object. refreshLineup later reads the saved hp
		// back through refreshBallerHP.
		for (int i = 0; i < ballers.Length; i++)
        {
            PRIVORABaller baller = ballers[i];
            // Every slot is dereferenced here, so the array must have no null slot when this runs.
            if (dicSaveBallerData_.ContainsKey(baller.data.id))
            {
                PRIVORABenchBallerData oldBenchBallerData = dicSaveBallerData_[baller.data.id];
                oldBenchBallerData.hpValue = baller.hpValue;
                dataCopyTo(baller.statisticData, oldBenchBallerData.matchData);
            }
            else
            {
                PRIVORABenchBallerData benchBallerData = new PRIVORABenchBallerData();
                benchBallerData.hpValue = baller.hpValue;
                benchBallerData.matchData = baller.statisticData.clone<PRIVORAMatchStatisticsData>();
                dicSaveBallerData_.Add(baller.data.id, benchBallerData);
            }
        }
    }

    /// <summary>
    /// 刷新球员HP
    /// </summary>
    public void refreshBallerHP(PRIVORABaller baller)
    {
		// With no saved entry the baller keeps its current hp, for example the one just set by
		// initHPValue.
		if (baller != null && dicSaveBallerData_.ContainsKey(baller.data.id))
            baller.hpValue = dicSaveBallerData_[baller.data.id].hpValue;
    }
	#endregion 
	/// <summary>
	/// 保存有黄牌的
	/// </summary>
	public Dictionary<int, bool> dicYellowCardData_ = new Dictionary<int, bool>();
	/// <summary>
	/// The stored bool is true while the card has not been shown; adding the same id again is
	/// ignored and does not turn a closed notice back on.
	/// </summary>
	public void addYellowCard(PRIVORABaller baller)
	{
		if (baller != null && !dicYellowCardData_.ContainsKey(baller.data.id))
		{

			dicYellowCardData_.Add(baller.data.id, true);

		}
	}

	/// <summary>
	/// Only checks that an entry exists; use isHasYellowCardAndNotShow to read the shown flag.
	/// </summary>
	public bool isHasYellowCard(PRIVORABaller baller)
	{
		bool result = false;
		if (baller != null && dicYellowCardData_.ContainsKey(baller.data.id))
		{
			result = true;
		}
		return result;
	}
	/// <summary>
	/// Returns the stored flag, which closeYellowShow sets to false; false also when the baller has
	/// no card.
	/// </summary>
	public bool isHasYellowCardAndNotShow(PRIVORABaller baller)
	{
		bool result = false;
        if (baller != null && dicYellowCardData_.ContainsKey(baller.data.id))
        {
            result = dicYellowCardData_[baller.data.id];
        }
        return result;
	}
    /// <summary>
    /// 关闭黄牌提示
    /// </summary>
    public void closeYellowShow(PRIVORABaller baller)
    {
		if (baller != null && dicYellowCardData_.ContainsKey(baller.data.id))
        {
            dicYellowCardData_[baller.data.id] = false;
        }
    }

	/// <summary>
	/// resIds chosen at random in create when a card's resId is 0.
	/// </summary>
	private int[] commonHeads_ = new int[] { 1001, 1002, 3001, 3002, 4001, 4002 };

#region first generat card
/// <summary>
/// Steps: reset the sync counter, store direction and data, allocate ballers, compute per-field
/// maxima, parse tactic position lists, then build each slot (object, scale, tactic modifiers, data
/// sync, positions, effects, skills, buffs, attack side). After the loop it sets duties and
/// aggregates. An instantiation that yields null returns early, leaving later slots empty and
/// skipping setBallerDuty.
/// </summary>
public void create(string name, PRIVORATeamData teamData, PRIVORADirectionOfAttack dir)
{
    pvp_synccnt = 0;

	PRIVORAAppearanceCeremonyPos[] appearanceCeremonyPosList = PRIVORAEntityFactory.createBySource<PRIVORAAppearanceCeremonyPos>();

	this.directionOfAttack = dir;

	this.data = teamData;

	// Sized to half of BALLER_COUNT; the loop writes one slot per starting card, so cardStarting
	// must not be longer than this.
	ballers = new PRIVORABaller[PRIVORACoreGameManager.current.BALLER_COUNT / 2];

	this.attackForward = dir == PRIVORADirectionOfAttack.FromLeftToRight ? Vector3.forward : Vector3.back;

	GameObject ballerPrefab = PRIVORAGameManager.loadAsset<GameObject> ("Prefabs/PRIVORACoreGame/PRIVORABaller");

	GameObject goalKeeperPrefab = PRIVORAGameManager.loadAsset<GameObject> ("Prefabs/PRIVORACoreGame/PRIVORAGoalKeeper");

	// The "a" or "b" prefix goes into each baller's object name, followed by the card id and name.
	string headText = dir == PRIVORADirectionOfAttack.FromLeftToRight ? "a" : "b";

	teamData.lineup.resetCardData();

	PRIVORACardData[] cardStarting = teamData.lineup.cardStarting;

	this.dataValueMax = new PRIVORACardValue();

	string[] fieldNames = this.dataValueMax.getFieldNames ();

	// Each PRIVORACardValue field is set to the highest value of that field among starting cards,
	// compared through the default comparer on boxed values; for shoot values 80, 92 and 75 it
	// stores 92.
	for (int j = 0; j < fieldNames.Length; j++) {
				string text = fieldNames [j];

				object value = cardStarting.Max (a => a.getValue<object> (text));

				this.dataValueMax.setValue (text, value);
		}

	PRIVORAFormationProperty[] formationPropertys = null;

	// Formation properties apply only when a formation buff exists and is effective, and only
	// those whose typeId matches the lineup formation's property.
	if (teamData.formationBuff != null && teamData.formationBuff.isEffective) {
				formationPropertys = PRIVORAEntityFactory.createBySource<PRIVORAFormationProperty> ().Where (a => a.typeId == teamData.lineup.formation.formationProperty).ToArray ();
		}
	//战术属性
	int[] attackId1s = getCardPositionIds (teamData.lineup.tacticsAttack.cardPositionId1);
	int[] attackId2s = getCardPositionIds (teamData.lineup.tacticsAttack.cardPositionId2);
	int[] defendId1s = getCardPositionIds (teamData.lineup.tacticsDefend.cardPositionId1);
	int[] defendId2s = getCardPositionIds (teamData.lineup.tacticsDefend.cardPositionId2);

	PRIVORACoach[] coaches = DFCGM.current.PRIVORAPlayerClub.getCoaches(teamData);

	int continueAttackDir = 0;
		for (int i = 0; i < cardStarting.Length; i++) {
		PRIVORACardData bagCard = cardStarting [i];

		GameObject ballerObject = null;
		GameObject prefab = null;
		// When godModel is "0" the default prefab is used; otherwise a prefab is loaded by that
		// name, falling back to the default when it fails to load. Slot 0 gets the goalkeeper
		// prefab as the default.
		if (bagCard.godModel.Equals ("0")) {
			ballerObject = (GameObject)Instantiate ((i == 0) ? goalKeeperPrefab : ballerPrefab, Vector3.zero, Quaternion.identity);
		} else {
			prefab = PRIVORAGameManager.loadAsset<GameObject> ("Prefabs/PRIVORACoreGame/" + bagCard.godModel);

			if (prefab != null) {
				ballerObject = (GameObject)Instantiate (prefab, Vector3.zero, Quaternion.identity);
			} else {
				ballerObject = (GameObject)Instantiate ((i == 0) ? goalKeeperPrefab : ballerPrefab, Vector3.zero, Quaternion.identity);
			}
		}
		if (ballerObject) {
			ballerObject.name = string.Format ("{0}{1}({2})", headText, bagCard.id, bagCard.name);

			ballerObject.transform.parent = base.transform;

			// A resId of 0 is replaced by a random entry of commonHeads_.
			int resId = bagCard.resId == 0 ? commonHeads_ [UnityEngine.Random.Range (0, commonHeads_.Length)] : bagCard.resId;

            // The number passed to changeModel is slot + 1, unless isNewClub() is true and the
            // card has a nonzero cardNumber.
            int position = i + 1;
            if (DFCGM.current.PRIVORAPlayerClub.isNewClub() && bagCard.cardNumber != 0)
            {

                position = bagCard.cardNumber;
            }

            // changeModel runs only for default-prefab objects; a loaded custom prefab keeps its
            // own appearance.
            if (bagCard.godModel.Equals ("0") || prefab == null) {
					DFCGM.current.changeModel(ballerObject, resId, teamData, position, i == 0, teamData.lineup.captainCardId == bagCard.id);
			}
		}

				float scaleValue = 1f;

			// For PRIVORATeamA, scale follows card height around 180, limited to ±0.05: a height
			// of 198 gives 1 + min(0.05, 18 * 0.5 / 180) = 1.05, and 171 gives 1 - 0.025 = 0.975.
			if (name.Equals ("PRIVORATeamA")) {
			
				PRIVORACard tempCard = PRIVORAEntityFactory.create<PRIVORACard>(bagCard.id);
				float subValue = tempCard.height - 180f;
				
				if(subValue > 0) {
					
					scaleValue += Mathf.Min(0.05f, subValue * 0.5f / 180);
				}else {
					
					scaleValue -= Mathf.Min(0.05f, -subValue * 0.5f / 180);
				}
			} else if (i == 0) {

				// Other teams: the goalkeeper is 1.05, and outfield ballers get a random scale
				// between 0.95 and 1.05.
				scaleValue = 1.05f;
			} else {

				scaleValue += Random.Range (-0.05f, 0.05f);
			}

			// Tactic modifiers are written into bagCard before syncData copies it, so the baller
			// starts with the modified values; this happens even when the object is null and the
			// method then returns.
			setAfterCoachTacticsValue (attackId1s, attackId2s, teamData.lineup.tacticsAttack, teamData.lineup.formation.positions [i].cardPosition, bagCard);

			setAfterCoachTacticsValue (defendId1s, defendId2s, teamData.lineup.tacticsDefend, teamData.lineup.formation.positions [i].cardPosition, bagCard);

			if (ballerObject == null)
			{
				return;
			}

			ballerObject.transform.localScale = new Vector3 (scaleValue, scaleValue, scaleValue);

			PRIVORABaller baller = ballerObject.GetComponent<PRIVORABaller> ();

			this.ballers[i] = baller;

			baller.syncData(bagCard);
			
			Vector3 pos = Vector3.zero;
			
			// The ceremony table is read at i for team A and i + 11 otherwise, so it has to hold
			// entries for both teams.
			if(name.Equals("PRIVORATeamA"))
			{
				pos = new Vector3(appearanceCeremonyPosList[i].posX,0,appearanceCeremonyPosList[i].posZ);
			}else
			{
				pos = new Vector3(appearanceCeremonyPosList[i+11].posX,0,appearanceCeremonyPosList[i+11].posZ);
				
			}

			// The unmirrored table position is stored first; only then is it mirrored for
			// FromRightToLeft, e.g. (10, 0, -30) becomes (-10, 0, 30) before setInitPosition.
			Vector3 formationPosition = teamData.lineup.formation.positions[i].to3DPosition();

			formationPosition.y = 0f;

			baller.setTableFormationPosition (formationPosition);

			if (dir == PRIVORADirectionOfAttack.FromRightToLeft) {
				formationPosition.z *= -1f;

				formationPosition.x *= -1f;
			}

			baller.team = this;

			baller.index = i;

			baller.setInitPosition (formationPosition, teamData.lineup.formation.positions [i], pos);

			// True when a FormationPosition property lists this slot index in
			// formationPropertyNeedIds; both loops stop at the first match.
			bool isHaveShorWFOnField = false;

			if (formationPropertys != null)
			{
				for (int j = 0; j < formationPropertys.Length; j++) {
					PRIVORAFormationProperty boxingProperty = formationPropertys[j];

					if (boxingProperty.effectType == PRIVORAFormationPropertyEffectType.FormationPosition)
					{
						for (int k = 0; k < boxingProperty.formationPropertyNeedIds.Length; k++)
						{
							if (i == boxingProperty.formationPropertyNeedIds[k])
							{
								isHaveShorWFOnField = true;
								break;
							}
						}
					}
					if (isHaveShorWFOnField)
					{
						break;
					}
				}
			}

			if (isHaveShorWFOnField)
		    {
				baller.isShowFormationFXObj = true;
			}

			// The second effect is shown only when FIFAAbility reaches level6 of ability entry 1
			// and the formation effect is not already on, so the two never show together from
			// here.
			var x = PRIVORAEntityFactory.create<PRIVORACardFIFAAbility>(1);

			if (bagCard.FIFAAbility >= x.level6 && !baller.isShowFormationFXObj)
			{
				baller.isShowShenKaFXObj = true;
			}

			// A positive cooldown on the first skill becomes the starting countdown.
			if (baller.data.skills[0] != null && baller.data.skills[0].cdTime > 0)
		    {
				baller.SkillCountDownTime = baller.data.skills[0].cdTime;
			}

			// A negative odds value is replaced by 100, on the home odds of the baller and on the
			// guest odds stored in its data.
			if (bagCard.skillHomeOdds < 0)
			{
				baller.MatchSkillHomeOdds = 100;
			}
			else
			{
				baller.MatchSkillHomeOdds = bagCard.skillHomeOdds;
			}

			if (baller.data.skillGuestOdds < 0)
			{
				baller.data.skillGuestOdds = 100;
			}
			
			// create forces every skill and the four skill-level fields to 10; refreshLineup only
			// raises the first skill when its level is 0 or below.
			if (baller.data.skills != null && baller.data.skills.Length > 0) {
				baller.data.skills [0].level = 10;

				for (int j = 0; j < baller.data.skills.Length; j++) {
					baller.data.skills [j].level = 10;
				}

				baller.data.skillLevel1 = 10;
				baller.data.skillLevel2 = 10;
				baller.data.skillLevel3 = 10;
				baller.data.skillLevel4 = 10;
			}

			baller.lastStealTime = Time.time;

			baller.resetSameCountAndSortNumber();

			// Ballers whose data.state is above 0 have the consume point of their first skill set
			// to zero.
			if (baller.data.state > 0 && baller.data.skills[0] != null) {
				baller.data.skills [0].consumePoint = 0;
			}

			// Only PRIVORATeamA records the card id once in allChangeCardIds and runs team skills
			// and buffs.
			if (name.Equals ("PRIVORATeamA")) {
					if (DFCGM.current.PRIVORAPlayerClub.allChangeCardIds != null && !DFCGM.current.PRIVORAPlayerClub.allChangeCardIds.Contains (baller.data.id)) {
							DFCGM.current.PRIVORAPlayerClub.allChangeCardIds.Add (baller.data.id);
					}
					baller.initTeamSkillAndAddBuff ();
			}

			baller.initCoachSkills (coaches);

			// In a City match, a PRIVORATeamB whose team id is above 100000000 gets both opponent
			// buff values added together, e.g. 5 + 3 gives initCityMatch(8).
			if (name.Equals ("PRIVORATeamB") && DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.City) {
                    if (teamData.id > 100000000)
                    {
                        int tempOtherTeamBuff = DFCGM.current.PRIVORAPlayerClub.otherTeamBuff + DFCGM.current.PRIVORAPlayerClub.cityMatchOtherTeamBuff;
                        baller.initCityMatch(tempOtherTeamBuff);
                    }

			}

			// For the listed skill type and id combinations, each buff of the first skill rolls
			// separately: Random.Range(0, 100) < pr, so pr 30 gives about a 30% chance to pre-add
			// it.
			if(baller.data.skills[0].skillType == 2 || baller.data.skills[0].id == 1192
              || ((baller.data.skills[0].skillType == 5 && baller.data.skills[0].id == 1136) || baller.data.skills[0].skillType == 5 && baller.data.skills[0].id == 1173))
            {
					//先添加天赛主动技的buff
					PRIVORACardSkill skillData = baller.data.skills[0];

				    DFCBUFFWrapper[] buffs = skillData.buffs;
					if (buffs != null)
					{
						for (int j = 0; j < buffs.Length; j++)
						{
							DFCBUFFWrapper bUFFWrapper = buffs[j];
							if (bUFFWrapper != null && bUFFWrapper.pr > 0f && Random.Range(0f, 100f) < bUFFWrapper.pr)
							{
								PRIVORACoreGameManager.current.preAddBuffs(baller, null, bUFFWrapper, skillData);
							}
						}
					}
				}

			// Later skills give pre-added buffs only when the buff duration is 999 and the roll
			// succeeds. For a goalkeeper the index shifts down by one, so slots 0 to Length-2 are
			// read and unlock is checked at index + 1.
			for (int j = 1; j < baller.data.skills.Length; j++) {
					int skillIndex = j;
					if (baller.positionType == PRIVORACardPostionMini.GK) {
							skillIndex = skillIndex - 1;
					}
					var skill = baller.data.skills[skillIndex];
					if (skill != null && baller.isUnLock(skillIndex + 1)) {
							DFCBUFFWrapper[] buffs = skill.buffs;
							if (buffs != null) {
									for (int k = 0; k < buffs.Length; k++) {
											DFCBUFFWrapper bUFFWrapper = buffs [k];
											if (bUFFWrapper != null && bUFFWrapper.buff.duration == 999f && bUFFWrapper.pr > 0f && Random.Range (0f, 100f) < bUFFWrapper.pr) {
													PRIVORACoreGameManager.current.preAddBuffs (baller, null, bUFFWrapper, skill);
											}
									}
							}
					}
			}

			// Assigns attack sides by scanning slots in line order. For a 4-4-2 with backs in 1-4,
			// midfield in 5-8 and strikers in 9-10: slot 1 is L; at 5 slot 4 becomes R and 5
			// becomes L; at 9 slot 8 becomes R and 9 becomes L (state 3); after the loop slot 10
			// becomes R.
			if (i == 1) {
				baller.attackDir = PRIVORACardAttackDir.L;
			} else if (baller.positionType == PRIVORACardPostionMini.M && continueAttackDir == 0) {
				ballers [i - 1].attackDir = PRIVORACardAttackDir.R;

				baller.attackDir = PRIVORACardAttackDir.L;

				continueAttackDir = 1;
			} else if (baller.positionType == PRIVORACardPostionMini.ST && continueAttackDir == 1) {
				ballers [i - 1].attackDir = PRIVORACardAttackDir.R;

				if (i != 10) {
					baller.attackDir = PRIVORACardAttackDir.L;

					continueAttackDir = 3;
				} else {
					continueAttackDir = 2;
				}
			}
	}

	// State 3 means a striker before slot 10 took L, so the last slot takes R; state 2 (the first
	// striker is in slot 10) leaves slot 10 unchanged.
	if (continueAttackDir == 3) {
		ballers[10].attackDir = PRIVORACardAttackDir.R;
	}
				//决定员工拿定位发球
				this.setBallerDuty();

		// Run after the loop, so every slot must be filled; the sum is truncated to int.
		this.totalAbilityValue = (int)this.ballers.Sum((PRIVORABaller a) => a.data.abilityValue);

				this.abilityMaxBaller = this.ballers.OrderBy((PRIVORABaller a) => a.data.abilityValue).Last<PRIVORABaller>();

				this.speedMaxBaller = this.ballers.OrderBy((PRIVORABaller a) => a.data.speed).Last<PRIVORABaller>();

				this.shootMaxBaller = this.ballers.OrderBy((PRIVORABaller a) => a.data.shoot).Last<PRIVORABaller>();

				this.dribblingMaxBaller = this.ballers.OrderBy((PRIVORABaller a) => a.data.dribbling).Last<PRIVORABaller>();

				stCount = this.ballers.Count((PRIVORABaller a) => a.positionType == PRIVORACardPostionMini.ST);

				mCount = this.ballers.Count((PRIVORABaller a) => a.positionType == PRIVORACardPostionMini.M);

				bCount = this.ballers.Count((PRIVORABaller a) => a.positionType == PRIVORACardPostionMini.B);
		}
	/// <summary>
	/// 初始化相关联seed
	/// </summary>
	public void initFetterSkill()
	{
		// For each fetter with a nonzero skill id, the skill is set to level 10 and its buffs are
		// routed by target. Target 2199 goes to listed cards and to ballers carrying a listed
		// armor item, 2196 to ballers not in the list, any other target above 1 through addBuffs
		// with slot 0 as holder, and targets of 1 or less are skipped.
		if (data.matchAttrs != null && data.matchAttrs.realFetterIds != null && data.matchAttrs.realFetterIds.Length > 0)
		{
			for (int i = 0, countI = data.matchAttrs.realFetterIds.Length; i < countI; i++)
			{
				ServerCardFetter item = data.matchAttrs.realFetterIds[i];

				int fetterSkillId = PRIVORAEntityFactory.create<PRIVORACardFetter>(item.id).getCardFetterSkillId(item.fetterLength);

			    if (fetterSkillId != 0)
			    {
				    PRIVORACardSkill skill = PRIVORAEntityFactory.create<PRIVORACardSkill>(fetterSkillId);

				    skill.level = 10;

					DFCBUFFWrapper[] buffs = skill.buffs;

					if (buffs != null)
				    {
					    for (int j = 0; j < buffs.Length; j++)
					    {
						    var buffItem = buffs[j];

							if (buffItem != null)
					        {
						        // A baller in cardIds receives the buff directly; the armor check
						        // is only a fallback for ballers not in that list.
						        if (buffItem.target == 2199)
						        {
							        for (int k = 0; k < ballers.Length; k++)
						            {
						                PRIVORABaller baller = ballers[k];

						                if (item.cardIds.Contains(baller.data.id))
						                {
									        PRIVORACoreGameManager.current.addFetterBuff(baller, buffItem);
						                }
										else if (item.coreGameArmor.Length > 0 && baller.data.armorSkillItems != null && baller.data.armorSkillItems.Length > 0)
							            {
							                for (int m = 0; m < baller.data.armorSkillItems.Length; m++)
							                {
							                    PRIVORALineupItem armorSkillItem = baller.data.armorSkillItems[m];
							                    if (armorSkillItem.itemId > 0)
							                    {
							                        for (int n = 0; n < item.coreGameArmor.Length; n++)
							                        {
							                            if (armorSkillItem.itemId == item.coreGameArmor[n])
							                            {
												            PRIVORACoreGameManager.current.addFetterBuff(baller, buffItem);
								
													        // This break only leaves the armor-id loop; the next
													        // armor item of the same baller is still checked.
													        break;
							                            }
							                        }
							                    }
							                }
							            }
										
						            }
							        
						        }else if (buffItem.target == 2196)
					            {
						            for (int k = 0; k < ballers.Length; k++)
						            {
						                var baller = ballers[k];
						                if (!item.cardIds.Contains(baller.data.id))
						                {
						                    PRIVORACoreGameManager.current.addFetterBuff(baller, buffItem);
						                }
							        }
					            }
					            else if (buffItem.target > 1)
						        {
							        PRIVORACoreGameManager.current.addBuffs(ballers[0], null, buffItem, skill, false, false, true);
						        }
					        }
					    }
				    }
				}
			}
		}
	}

	private List<PRIVORACoach> tempCoachList;

	/// <summary>
	/// The list is built on the first call only; later calls return a fresh array of the same
	/// cached coaches whatever teamData is passed.
	/// </summary>
	private PRIVORACoach[] getCoaches(PRIVORATeamData teamData) {
		if(tempCoachList == null) {

			tempCoachList = new List<PRIVORACoach>();
						if(teamData.chiefCoach != null) {

				tempCoachList.Add(teamData.chiefCoach);
			}
			if(teamData.assistantCoach != null) {
				
				tempCoachList.Add(teamData.assistantCoach);
			}
			if(teamData.rentCoach != null) {
				
				tempCoachList.Add(teamData.rentCoach);
			}
		}
		return tempCoachList.ToArray();
	}

	/// <summary>
	/// 设置球员定位球职责
	/// </summary>
	public void setBallerDuty()
	{
		// Penalty and free-shot takers are the highest shoot value; ties go to the later slot
		// because OrderBy is stable and Last is taken.
		penaltyBaller = ballers.OrderBy(a => a.data.shoot).Last();
		freeShootBaller = ballers.OrderBy(a => a.data.shoot).Last();
		PRIVORABaller penalKickBaller = null;
		PRIVORABaller penaltyKickerSkillBaller = null;
		float maxValue = 0;
		for (int i = 0; i < ballers.Length; i++)
		{
			PRIVORABaller item = ballers[i];

			if (item.formationPosInfo.cardPosition != PRIVORACardPostion.GK && item.formationPosInfo.cardPosition != PRIVORACardPostion.ST && item.formationPosInfo.cardPosition != PRIVORACardPostion.LW && item.formationPosInfo.cardPosition != PRIVORACardPostion.RW && item.formationPosInfo.cardPosition != PRIVORACardPostion.LB && item.formationPosInfo.cardPosition != PRIVORACardPostion.RB && item.formationPosInfo.cardPosition != PRIVORACardPostion.CB)
			{
				// Set-piece taker: the highest passBall among slots other than GK, ST, LW, RW, LB,
				// RB and CB whose first skill is neither type 2 nor 5. The strict comparison keeps
				// the first of equal values, and passBall must be above 0.
				if (item.data.skills[0] != null && item.data.skills[0].skillType != 2 && item.data.skills[0].skillType != 5 && item.data.passBall > maxValue)
				{
					maxValue = item.data.passBall;

                    penalKickBaller = item;

				}
			}

			// The last baller whose first skill has id 1192 is kept and replaces the free-shot
			// taker below.
			if (item.data.skills[0] != null && item.data.skills[0].id == 1192)
			{
				penaltyKickerSkillBaller = item;
			}

		}
		// With no candidate, the pool widens to every slot except GK, ST, LW and RW, with no skill
		// rule, and the highest passBall wins.
		if(penalKickBaller==null)
		{
			penalKickBaller = ballers.Where(a => a.formationPosInfo.cardPosition != PRIVORACardPostion.GK && a.formationPosInfo.cardPosition != PRIVORACardPostion.ST && a.formationPosInfo.cardPosition != PRIVORACardPostion.LW && a.formationPosInfo.cardPosition != PRIVORACardPostion.RW).OrderBy(a => a.data.passBall).Last();
		}
				

		if(penaltyKickerSkillBaller!=null)
		{
			freeShootBaller = penaltyKickerSkillBaller;
		}

		// One baller takes free kicks, both corners and both throw-ins.
		freeKickBaller = penalKickBaller;

		rightCornerBaller = penalKickBaller;

		leftCornerBaller = penalKickBaller;

		leftLineThrowBaller = penalKickBaller;

		rightLineThrowBaller = penalKickBaller;
	}

	/// <summary>
	/// 修改战术队形
	/// </summary>
	/// <param name="name"></param>
	/// <param name="teamData"></param>
	/// <param name="dir"></param>
	public void modify(string name, PRIVORATeamData teamData, PRIVORADirectionOfAttack dir){
		// Re-syncs the ballers that already exist to new team data, without creating objects. A
		// model is changed only when resId differs. Unlike create and refreshLineup, it has no
		// formation effect, coach skills or passive buffs, and pre-adds first-skill buffs only for
		// skill type 2 during HuangMaTime.
		PRIVORAAppearanceCeremonyPos[] appearanceCeremonyPosList = PRIVORAEntityFactory.createBySource<PRIVORAAppearanceCeremonyPos>();

		this.directionOfAttack = dir;

		this.data = teamData;

		this.attackForward = dir == PRIVORADirectionOfAttack.FromLeftToRight ? Vector3.forward : Vector3.back;

		teamData.lineup.resetCardData();

		PRIVORACardData[] cardStarting = teamData.lineup.cardStarting;

		this.dataValueMax = new PRIVORACardValue();
		string[] fieldNames = this.dataValueMax.getFieldNames ();

		for (int j = 0; j < fieldNames.Length; j++) {
			string text = fieldNames [j];
			object value = cardStarting.Max (a => a.getValue<object> (text));
			this.dataValueMax.setValue (text, value);
		}

		int[] attackId1s = getCardPositionIds (teamData.lineup.tacticsAttack.cardPositionId1);
		int[] attackId2s = getCardPositionIds (teamData.lineup.tacticsAttack.cardPositionId2);
		int[] defendId1s = getCardPositionIds (teamData.lineup.tacticsDefend.cardPositionId1);
		int[] defendId2s = getCardPositionIds (teamData.lineup.tacticsDefend.cardPositionId2);

		int continueAttackDir = 0;

		for (int i = 0; i < cardStarting.Length; i++) {
			PRIVORACardData bagCard = cardStarting [i];

			float scaleValue = 1f;

			// Height-based scale here depends on teamData being PRIVORAPlayerClubData rather than
			// on the team name.
			if (teamData is PRIVORAPlayerClubData) {
				PRIVORACard item = PRIVORAEntityFactory.create<PRIVORACard>(bagCard.id);
				float subValue = item.height - 180f;
				if (subValue > 0f) {
					scaleValue += Mathf.Min (0.05f, subValue * 0.5f / 180f);
				} else {
					scaleValue -= Mathf.Min (0.05f, -subValue * 0.5f / 180f);
				}
			} else if (i == 0) {
				scaleValue = 1.05f;
			} else {
				scaleValue += Random.Range (-0.05f, 0.05f);
			}

			setAfterCoachTacticsValue (attackId1s, attackId2s, teamData.lineup.tacticsAttack, teamData.lineup.formation.positions [i].cardPosition, bagCard);

			setAfterCoachTacticsValue (defendId1s, defendId2s, teamData.lineup.tacticsDefend, teamData.lineup.formation.positions [i].cardPosition, bagCard);

			PRIVORABaller baller = ballers [i];
			int id = i + 1;


			// The model changes only when the art id differs; the number given is slot + 1.
			if (baller.data.resId != bagCard.resId) {
				DFCGM.current.changeModel (baller.gameObject, bagCard.resId, teamData, id, i == 0, teamData.lineup.captainCardId == bagCard.id);
			}

			baller.syncData (bagCard);

			Vector3 pos = Vector3.zero;
			if (name.Equals ("PRIVORATeamA")) {
				pos = new Vector3 (appearanceCeremonyPosList [i].posX, 0, appearanceCeremonyPosList [i].posZ);
			} else {
				pos = new Vector3 (appearanceCeremonyPosList [i + 11].posX, 0, appearanceCeremonyPosList [i + 11].posZ);
			}

			Vector3 v = teamData.lineup.formation.positions [i].to3DPosition ();
			v.y = 0f;
			baller.setTableFormationPosition (v);
			if (dir == PRIVORADirectionOfAttack.FromRightToLeft) {
				v.z *= -1f;
				v.x *= -1f;
			}
			baller.team = this;
			baller.index = i;
			baller.setInitPosition (v, teamData.lineup.formation.positions [i], pos);

			if (i == 1) {
				baller.attackDir = PRIVORACardAttackDir.L;
			} else if (baller.positionType == PRIVORACardPostionMini.M && continueAttackDir == 0) {
				ballers [i - 1].attackDir = PRIVORACardAttackDir.R;
					baller.attackDir = PRIVORACardAttackDir.L;
					continueAttackDir = 1;
			} else if (baller.positionType == PRIVORACardPostionMini.ST && continueAttackDir == 1) {
				ballers [i - 1].attackDir = PRIVORACardAttackDir.R;
				if (i != 10) {
					baller.attackDir = PRIVORACardAttackDir.L;
					continueAttackDir = 3;
				} else {
					continueAttackDir = 2;
				}
			}
			baller.resetSameCountAndSortNumber ();
			// The first skill is dereferenced here, so every baller's skills array must have a
			// non-null entry at 0.
			if (PRIVORACoreGameManager.current.timeState == PRIVORAMatchTimeState.HuangMaTime &&  baller.data.skills[0].skillType == 2) {
				var skillData = baller.data.skills[0];
				var buffs = skillData.buffs;
				if (buffs != null) {
					for (int j = 0; j < buffs.Length; j++) {
						var bUFFWrapper = buffs[j];
						if (bUFFWrapper != null && bUFFWrapper.pr > 0 && Random.Range (0f, 100f) < bUFFWrapper.pr) {
							PRIVORACoreGameManager.current.preAddBuffs (baller, null, bUFFWrapper,skillData);
						}
					}
				}
			}
		}

		if (continueAttackDir == 3) {
			ballers[10].attackDir = PRIVORACardAttackDir.R;
		}

				//决定员工拿定位发球
				this.setBallerDuty();

				this.totalAbilityValue = (int)this.ballers.Sum((PRIVORABaller a) => a.data.abilityValue);

				this.abilityMaxBaller = this.ballers.OrderBy((PRIVORABaller a) => a.data.abilityValue).Last<PRIVORABaller>();

				this.speedMaxBaller = this.ballers.OrderBy((PRIVORABaller a) => a.data.speed).Last<PRIVORABaller>();

				this.shootMaxBaller = this.ballers.OrderBy((PRIVORABaller a) => a.data.shoot).Last<PRIVORABaller>();

				this.dribblingMaxBaller = this.ballers.OrderBy((PRIVORABaller a) => a.data.dribbling).Last<PRIVORABaller>();

				stCount = this.ballers.Count((PRIVORABaller a) => a.positionType == PRIVORACardPostionMini.ST);

				mCount = this.ballers.Count((PRIVORABaller a) => a.positionType == PRIVORACardPostionMini.M);

				bCount = this.ballers.Count((PRIVORABaller a) => a.positionType == PRIVORACardPostionMini.B);
		}
	/// <summary>
	/// Fills teamData from the player's club: lineup from cloneField, a new cardStartingIds array
	/// copied element by element, then secretary, formation buff, coaches, match attributes and
	/// society buffs assigned directly.
	/// </summary>
	public void refreshTeamAData(PRIVORATeamData teamData)
    {
		PRIVORALineup tempLineup = DFCGM.current.PRIVORAPlayerClub.lineup;

		teamData.lineup = tempLineup.cloneField<PRIVORALineup>();

		teamData.lineup.cardStartingIds = new int[tempLineup.cardStartingIds.Length];

		for (int i = 0; i < tempLineup.cardStartingIds.Length; i++)
		{
			teamData.lineup.cardStartingIds[i] = tempLineup.cardStartingIds[i];
		}

		teamData.secretaryClothId = DFCGM.current.PRIVORAPlayerClub.secretaryClothId;
		teamData.secretaryFashionClothId = DFCGM.current.PRIVORAPlayerClub.secretaryFashionClothId;
		teamData.formationBuff = DFCGM.current.PRIVORAPlayerClub.formationBuff;

		teamData.chiefCoach = DFCGM.current.PRIVORAPlayerClub.chiefCoach;
		teamData.assistantCoach = DFCGM.current.PRIVORAPlayerClub.assistantCoach;
		teamData.rentCoach = DFCGM.current.PRIVORAPlayerClub.rentCoach;

		teamData.matchAttrs = DFCGM.current.PRIVORAPlayerClub.matchAttrs;

		teamData.societyBuffs = DFCGM.current.PRIVORAPlayerClub.societyBuffs;
	}
	/// <summary>
	/// Re-syncs the existing ballers to the club's current lineup, the path substitutions go
	/// through. Each slot is tagged Normal, ChangeIndex or NewOne and handled to match, then
	/// positions, effects, skills, buffs, AI and attack sides are refreshed. It finishes with
	/// duties and aggregates, as create does.
	/// </summary>
	public void refreshLineup(string name, PRIVORATeamData teamData, PRIVORADirectionOfAttack dir)
	{
		PRIVORAAppearanceCeremonyPos[] appearanceCeremonyPosList = PRIVORAEntityFactory.createBySource<PRIVORAAppearanceCeremonyPos>();

		this.directionOfAttack = dir;
		this.data = teamData;
		this.attackForward = dir == PRIVORADirectionOfAttack.FromLeftToRight ? Vector3.forward : Vector3.back;
		teamData.lineup.resetCardData();

	    // Replaces teamData.lineup, so cardStarting and cardStartingIds read below come from the
	    // club's current lineup, not from the one resetCardData just handled.
	    refreshTeamAData(teamData);

		PRIVORACardData[] cardStarting = teamData.lineup.cardStarting;
		this.dataValueMax = new PRIVORACardValue();
		string[] fieldNames = this.dataValueMax.getFieldNames();
		for (int j = 0; j < fieldNames.Length; j++)
		{
			string text = fieldNames[j];
			object value = cardStarting.Max(a => a.getValue<object>(text));
			this.dataValueMax.setValue(text, value);
		}
		PRIVORAFormationProperty[] formationPropertys = null;

		if (teamData.formationBuff != null && teamData.formationBuff.isEffective)
		{
			formationPropertys = PRIVORAEntityFactory.createBySource<PRIVORAFormationProperty>().Where(a => a.typeId == teamData.lineup.formation.formationProperty).ToArray();
		}

		int[] attackId1s = getCardPositionIds(teamData.lineup.tacticsAttack.cardPositionId1);
		int[] attackId2s = getCardPositionIds(teamData.lineup.tacticsAttack.cardPositionId2);
		int[] defendId1s = getCardPositionIds(teamData.lineup.tacticsDefend.cardPositionId1);
		int[] defendId2s = getCardPositionIds(teamData.lineup.tacticsDefend.cardPositionId2);

		// Coaches come from the club's getCoaches, not the cached getCoaches of this class.
		PRIVORACoach[] coaches = DFCGM.current.PRIVORAPlayerClub.getCoaches(teamData);

		int continueAttackDir = 0;
		for (int i = 0; i < cardStarting.Length; i++)
		{
			PRIVORACardData bagCard = cardStarting[i];

			float scaleValue = 1f;

			if (teamData is PRIVORAPlayerClubData)
			{
				PRIVORACard tempCard = PRIVORAEntityFactory.create<PRIVORACard>(bagCard.id);
				float subValue = tempCard.height - 180f;
				if (subValue > 0f)
				{
					scaleValue += Mathf.Min(0.05f, subValue * 0.5f / 180f);
				}
				else
				{
					scaleValue -= Mathf.Min(0.05f, -subValue * 0.5f / 180f);
				}

			}
			else if (i == 0) {
				scaleValue = 1.05f;
			}else {
				scaleValue += Random.Range(-0.05f, 0.05f);
			}

			setAfterCoachTacticsValue (attackId1s, attackId2s, teamData.lineup.tacticsAttack, teamData.lineup.formation.positions [i].cardPosition, bagCard);

			setAfterCoachTacticsValue (defendId1s, defendId2s, teamData.lineup.tacticsDefend, teamData.lineup.formation.positions [i].cardPosition, bagCard);

			
			PRIVORABaller baller = ballers[i];

			int id = i + 1;

			// Normal means the same card stays in this slot; it is only changed when the card in
			// the slot differs.
			baller.changeType = PRIVORABallerChangeType.Normal;

			//在同球位上本身就有替补换下来的人
			if(baller.data.id != bagCard.id) {
				
				// ChangeIndex when the old card is still among the new starting ids (it moved to
				// another slot); NewOne when it left the starting lineup, so this slot holds
				// someone new.
				bool isInStartingLineup = false;

				for (int j = 0; j < teamData.lineup.cardStartingIds.Length; j++) {
                    int globalBagIndex = teamData.lineup.cardStartingIds[j];

                    if (baller.data.id == globalBagIndex)
						{
							isInStartingLineup = true;

							break;
						}
				}
				if(isInStartingLineup)
				{
					baller.changeType = PRIVORABallerChangeType.ChangeIndex;
				}
				else
					{
						baller.changeType = PRIVORABallerChangeType.NewOne;
					}
				DFCGM.current.changeModel(baller.gameObject, bagCard.resId, teamData, id, i == 0, teamData.lineup.captainCardId == bagCard.id);
				
			}

			// A NewOne slot is reset fully: debuffs removed, data and real data synced, hp reset,
			// then overwritten by the hp saved by saveBallerData when one exists, and dataRevise
			// reinitialised.
			if(baller.changeType == PRIVORABallerChangeType.NewOne)
				{
				baller.removeAllDebuffs ();
				baller.syncData(bagCard);
				baller.syncRealData();
				baller.initHPValue();
				refreshBallerHP(baller);
				baller.dataRevise.init ();
			} else {
				// Normal and ChangeIndex keep their buffs: they are saved, debuffs are cleared,
				// data is synced, and the saved buffs are put back.
				baller.saveAllBuffs();
				baller.removeAllDebuffs ();
				baller.syncData(bagCard);
				baller.resumeAllBuffs();
			}


			Vector3 pos = Vector3.zero;
			if (name.Equals("PRIVORATeamA"))
			{
				pos = new Vector3(appearanceCeremonyPosList[i].posX, 0, appearanceCeremonyPosList[i].posZ);
			}
			else
			{
				pos = new Vector3(appearanceCeremonyPosList[i + 11].posX, 0, appearanceCeremonyPosList[i + 11].posZ);

			}

			Vector3 v = teamData.lineup.formation.positions[i].to3DPosition();
			v.y = 0f;
			baller.setTableFormationPosition(v);
			if (dir == PRIVORADirectionOfAttack.FromRightToLeft) {
				v.z *= -1f;
				v.x *= -1f;
			}
			baller.team = this;
			baller.index = i;
			baller.setInitPosition(v, teamData.lineup.formation.positions[i], pos);

			// Same slot test as in create, computed again for the new formation.
			bool isHaveShorWFOnField = false;

			if (formationPropertys != null)
			{
				for (int j = 0; j < formationPropertys.Length; j++)
				{
					PRIVORAFormationProperty boxingProperty = formationPropertys[j];
					if (boxingProperty.effectType == PRIVORAFormationPropertyEffectType.FormationPosition)
					{
						for (int k = 0; k < boxingProperty.formationPropertyNeedIds.Length; k++)
						{
							if (i == boxingProperty.formationPropertyNeedIds[k])
							{
								isHaveShorWFOnField = true;
								break;
							}
						}
					}
					if (isHaveShorWFOnField)
					{
						break;
					}
				}
			}

			//珠联璧合
			if (baller.isShowFormationFXObj)
			{
				// The flag is cleared first, so an effect from the slot's previous occupant does
				// not carry over when the new formation does not list this slot.
				baller.isShowFormationFXObj = false;
			}

			//先处理珠联璧合的效果
			if (isHaveShorWFOnField)
			{
				baller.isShowFormationFXObj = true;
			}

			if (baller.data.skills[0] != null && baller.data.skills[0].cdTime > 0)
			{
				baller.SkillCountDownTime = baller.data.skills[0].cdTime;
			}

			if (bagCard.skillHomeOdds < 0)
			{
				baller.MatchSkillHomeOdds = 100;
			}
			else
			{
				baller.MatchSkillHomeOdds = bagCard.skillHomeOdds;
			}

			if (baller.data.skillGuestOdds < 0)
			{
				baller.data.skillGuestOdds = 100;
			}
			
			// Only a first skill at level 0 or below is raised to 10; set levels are left as they
			// are.
			if (baller.data.skills != null && baller.data.skills.Length > 0 && baller.data.skills[0].level <= 0) {
				baller.data.skills [0].level = 10;
				baller.data.skillLevel1 = 10;
			}
			baller.resetSameCountAndSortNumber ();
			if (baller.data.state > 0 && baller.data.skills[0] != null) {
				baller.data.skills [0].consumePoint = 0;
			}
		
			if (name.Equals ("PRIVORATeamA")) {
                               
					baller.initTeamSkillAndAddBuff ();
			}

			baller.initCoachSkills (coaches);
			
			if(name.Equals("PRIVORATeamB") && DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.City)
			{
                if (teamData.id > 100000000)
                {
                    int tempOtherTeamBuff = DFCGM.current.PRIVORAPlayerClub.otherTeamBuff + DFCGM.current.PRIVORAPlayerClub.cityMatchOtherTeamBuff;
                    baller.initCityMatch(tempOtherTeamBuff);
                }
			}
			//比赛中的天赛技能
			if (baller.data.skills[0].skillType == 2 || baller.data.skills[0].id == 1192
			  || ((baller.data.skills[0].skillType == 5 && baller.data.skills[0].id == 1136) || baller.data.skills[0].skillType == 5 && baller.data.skills[0].id == 1173))
            {
				//先处理天赛的buff
				var skillData = baller.data.skills[0];
				var buffs = skillData.buffs;
				if (buffs != null)
				{
					for (int j = 0; j < buffs.Length; j++)
					{
						var bUFFWrapper = buffs[j];
						if (bUFFWrapper != null && bUFFWrapper.pr > 0 && Random.Range(0f, 100f) < bUFFWrapper.pr)
						{

							PRIVORACoreGameManager.current.preAddBuffs(baller, null, bUFFWrapper, skillData);

						}
					}
				}
			}
			for (int j = 1; j < baller.data.skills.Length; j++)
			{
				int skillIndex = j;
				if (baller.positionType == PRIVORACardPostionMini.GK)
				{
					skillIndex = skillIndex - 1;
				}
				var skill = baller.data.skills[skillIndex];
				if (skill != null && baller.isUnLock(skillIndex + 1))
				{
					var buffs = skill.buffs;
					if (buffs != null)
					{
						for (int k = 0; k < buffs.Length; k++)
						{
							var bUFFWrapper = buffs[k];
							if (bUFFWrapper != null && bUFFWrapper.buff.duration == 999f && bUFFWrapper.pr > 0 && Random.Range(0f, 100f) < bUFFWrapper.pr)
							{
								PRIVORACoreGameManager.current.preAddBuffs(baller, null, bUFFWrapper, skill);
							}
						}
					}
				}
			}

			// The name prefix is always "a" here, whichever team this is.
			baller.gameObject.name = string.Format("{0}{1}({2})", "a", baller.data.id, baller.data.name);

			// AI is rebuilt and marked free, so the baller takes new decisions after the change.
			baller.refreshAI();
			baller.AIBusy = false;

			// A goalkeeper's once-only first skill, and below any once-only armor skill, gets
			// hasExecute reset so it can fire again.
			if (baller.positionType == PRIVORACardPostionMini.GK && baller.data.skills.Length > 0)
			{
				var skill = baller.data.skills[0];
				if (skill != null && baller.isUnLock(1) && skill.triggerAICondition != null && skill.triggerAICondition.executeOnceLimit())
				{
					skill.triggerAICondition.hasExecute = false;
				}
			}

			if (baller.data.armorSkills != null && baller.data.armorSkills.Length > 0)
			{
				var skill = baller.data.armorSkills[0];
				if (skill != null && baller.isUnLock(1) && skill.triggerAICondition != null && skill.triggerAICondition.executeOnceLimit())
				{
					skill.triggerAICondition.hasExecute = false;
				}
			}

			if (i == 1) {
				baller.attackDir = PRIVORACardAttackDir.L;
			}else if (baller.positionType == PRIVORACardPostionMini.M && continueAttackDir == 0) {

				ballers [i - 1].attackDir = PRIVORACardAttackDir.R;
				
				baller.attackDir = PRIVORACardAttackDir.L;
				
				continueAttackDir = 1;
				
			}else if(baller.positionType == PRIVORACardPostionMini.ST && continueAttackDir == 1) {

				ballers[i - 1].attackDir = PRIVORACardAttackDir.R;

				if (i != 10) {
					baller.attackDir = PRIVORACardAttackDir.L;
					
					continueAttackDir = 3;
				}
				else
				{
					continueAttackDir = 2;
				}
			}
		}
		
		if (continueAttackDir == 3) {
			
			ballers[10].attackDir = PRIVORACardAttackDir.R;
		}

		//决定员工拿定位发球
		this.setBallerDuty();

		// Recomputed after the loop, so duties and maxima reflect the new lineup.
		this.totalAbilityValue = (int)this.ballers.Sum((PRIVORABaller a) => a.data.abilityValue);

		this.abilityMaxBaller = this.ballers.OrderBy((PRIVORABaller a) => a.data.abilityValue).Last<PRIVORABaller>();

		this.speedMaxBaller = this.ballers.OrderBy((PRIVORABaller a) => a.data.speed).Last<PRIVORABaller>();

		this.shootMaxBaller = this.ballers.OrderBy((PRIVORABaller a) => a.data.shoot).Last<PRIVORABaller>();

		this.dribblingMaxBaller = this.ballers.OrderBy((PRIVORABaller a) => a.data.dribbling).Last<PRIVORABaller>();

		stCount = this.ballers.Count((PRIVORABaller a) => a.positionType == PRIVORACardPostionMini.ST);

		mCount = this.ballers.Count((PRIVORABaller a) => a.positionType == PRIVORACardPostionMini.M);

		bCount = this.ballers.Count((PRIVORABaller a) => a.positionType == PRIVORACardPostionMini.B);

		
	}

	private int[] getCardPositionIds(string cardPositionId)
	{
		int[] ids = new int[0];
		// An empty string returns an empty array, so setAfterCoachTacticsValue can read .Length on
		// either input.
		if (cardPositionId != "")
		{
			string[] parts = cardPositionId.Split(new char[]
			{
				','
			});

			// Only a trailing empty part is dropped: "3,5," splits into three parts with the last
			// empty, so two ids are kept, while "3,5" keeps both. An empty part in the middle, as
			// in "3,,5", reaches int.Parse and throws FormatException.
			int count = parts.Length - 1;

			if (parts[count] != "") {
				count = parts.Length;

			}

			ids = new int[count];

			for (int i = 0; i < count; i++)

			{
				ids[i] = int.Parse(parts[i]);
			}
		}
		return ids;
	}

	/// <summary>
	/// Each tactic property is resolved to a card field name, and its value is added once for each
	/// matching slot id. For example, value1 5, slot 7 listed once and shoot 80 gives 85; a slot
	/// listed twice gets the value twice. The change is written into bagCard itself.
	/// </summary>
	private void setAfterCoachTacticsValue(int[] cardPosition1Ids, int[] cardPosition2Ids, PRIVORATactics tactics, PRIVORACardPostion cardPosition, PRIVORACardData bagCard) {
		PRIVORACardMatchProperty tacticsAttributeType = PRIVORAEntityFactory.create<PRIVORACardMatchProperty>(tactics.property1);

		int index = 0;

		int count = cardPosition1Ids.Length;

		while (index < count) {
			if ((int)cardPosition == cardPosition1Ids[index]) {
				float value = bagCard.getValue<float>(tacticsAttributeType.name) + tactics.value1;

				bagCard.setValue(tacticsAttributeType.name, value);
			}
			index++;
		}
		tacticsAttributeType = PRIVORAEntityFactory.create<PRIVORACardMatchProperty>(tactics.property2);
		index = 0;
		count = cardPosition2Ids.Length;
		while (index < count) {
			if ((int)cardPosition == cardPosition2Ids[index]) {
				float value = bagCard.getValue<float>(tacticsAttributeType.name) + tactics.value2;

				bagCard.setValue(tacticsAttributeType.name, value);
			}
			index++;
		}
	}


    /// <summary>
    /// 替补hp低级球员的hp
    /// </summary>
    private float getEnergyHPValue(PRIVORACardData cardData, string name)
    {
		// Returns energyRate / 100 for the card, so 80 gives 0.8. PRIVORATeamA looks in the club's
		// cards, any other name in curChallengeCards.
		if (name.Equals("PRIVORATeamA"))
        {
            for (int j = 0, countJ = DFCGM.current.PRIVORAPlayerClub.cards.Length; j < countJ; j++)
            {
                if (cardData.id == DFCGM.current.PRIVORAPlayerClub.cards[j].id)
                {
                    return DFCGM.current.PRIVORAPlayerClub.cards[j].energyRate / 100f;
                }
            }
        }
        else
        {
            for (int j = 0, countJ = DFCGM.current.PRIVORAPlayerClub.curChallengeCards.Length; j < countJ; j++)
            {
                if (cardData.id == DFCGM.current.PRIVORAPlayerClub.curChallengeCards[j].id)
                {
                    return DFCGM.current.PRIVORAPlayerClub.curChallengeCards[j].energyRate / 100f;
                }
            }
        }
        // -99 is returned when the card is not found in either list.
        return -99;
    }
	#endregion
	#endregion

	#region 场上站位

	/// <summary>
	/// Resets the waiting-stand animator value of every baller, so there must be no null slot.
	/// </summary>
	public void exitWaittingStand() {
		for (int i = 0, count = ballers.Length; i < count; i++) {
			ballers[i].animator.SetInteger ("WaittingStandAmount", 0);
		}
	}

	[IFix.Core.IDTag (1)]
    public void displayKickOffFormation(bool isKickBall)
    {
        // Applies the single-baller overload to every slot.
        for (int i = 0, count = ballers.Length; i < count; i++)
        {
            displayKickOffFormation(ballers[i]);
        }
    }

	[IFix.Core.IDTag (0)]
	private void displayKickOffFormation(PRIVORABaller baller)
	{
		if (!PRIVORACoreGameManager.current.hasEnterHalfTime)
		{
			// The sign is +1 for FromRightToLeft and -1 for FromLeftToRight. Both branches below
			// lay ballers out the same way.
			float value = 1f;


			if (directionOfAttack == PRIVORADirectionOfAttack.FromRightToLeft)
			{

				value = 1f;
			}
			else if (directionOfAttack == PRIVORADirectionOfAttack.FromLeftToRight)
			{
				value = -1f;
			}
			
			
			baller.StopRigibodyMove();
			baller.ResetAnimatorData();
			// Strikers end CerterRadius from the centre line, midfielders 1.5 times that, and
			// backs are moved 0.5 * CerterRadius deeper from their formation spot. Other types
			// keep their formation spot. With CerterRadius 9.15, that is 9.15 and 13.725.
			if (baller.positionType == PRIVORACardPostionMini.ST)
			{
				baller.transform.position = new Vector3(baller.formationPosition.x, baller.formationPosition.y, -value * DFCGM.current.@field.CerterRadius);
			}
			else if (baller.positionType == PRIVORACardPostionMini.M)
			{
				
				float side = (Mathf.Abs(baller.formationPosition.x) < DFCGM.current.@field.CerterRadius && baller.formationPosition.z > 0) ? -1f : 1f;

				baller.transform.position = new Vector3(baller.formationPosition.x, baller.formationPosition.y, side * value * DFCGM.current.@field.CerterRadius * 1.5f);
				
			}
			else if (baller.positionType == PRIVORACardPostionMini.B)
			{
				baller.transform.position = baller.formationPosition + Vector3.forward * DFCGM.current.@field.CerterRadius * 0.5f * value;

			}
			else
			{
				baller.transform.position = baller.formationPosition;

			}
			
			// Any z on the opponent's half is mirrored back into the team's own half, and y is
			// reset to 0.
			if (directionOfAttack == PRIVORADirectionOfAttack.FromRightToLeft)
			{

				if (baller.transform.position.z < 0f)
				{
					
					baller.transform.position = new Vector3(baller.transform.position.x, 0f, -baller.transform.position.z);
				}
			}
			else if (directionOfAttack == PRIVORADirectionOfAttack.FromLeftToRight && baller.transform.position.z > 0f)
			{
				
				baller.transform.position = new Vector3(baller.transform.position.x, 0f, -baller.transform.position.z);
			}

			// A back's kick-off position is 4 units nearer the centre line than where it stands: z
			// >= 0 subtracts 4, z < 0 adds 4.
			if (baller.positionType == PRIVORACardPostionMini.B)
			{
				if (baller.transform.position.z >= 0)
				{
					baller.kickOffPostion = baller.transform.position - new Vector3(0f, 0f, 4f);
				}
				else
				{

					baller.kickOffPostion = baller.transform.position + new Vector3(0f, 0f, 4f);

				}
			}
			else
			{
				baller.kickOffPostion = baller.transform.position;
			}
			// The ball direction in the baller's local space gives the yaw to turn through: a ball
			// directly to its right gives local (1, 0, 0), atan2(1, 0) = 90 degrees.
			Vector3 localToBall = baller.transform.InverseTransformDirection((PRIVORACoreGameManager.current.football.transform.position - baller.transform.position));
			float angle = Mathf.Atan2(localToBall.x, localToBall.z) * Mathf.Rad2Deg;
			baller.transform.Rotate(0f, angle, 0f);
		} else
		{
			float value = 1f;


			if (directionOfAttack == PRIVORADirectionOfAttack.FromRightToLeft)
			{

				value = 1f;
			}
			else if (directionOfAttack == PRIVORADirectionOfAttack.FromLeftToRight)
			{
				value = -1f;
			}
			
			
			baller.StopRigibodyMove();
			baller.ResetAnimatorData();
			if (baller.positionType == PRIVORACardPostionMini.ST)
			{
				baller.transform.position = new Vector3(baller.formationPosition.x, baller.formationPosition.y, -value * DFCGM.current.@field.CerterRadius);
			}
			else if (baller.positionType == PRIVORACardPostionMini.M)
			{
				
				float side = (Mathf.Abs(baller.formationPosition.x) < DFCGM.current.@field.CerterRadius && baller.formationPosition.z > 0) ? -1f : 1f;

				baller.transform.position = new Vector3(baller.formationPosition.x, baller.formationPosition.y, side * value * DFCGM.current.@field.CerterRadius * 1.5f);
				
			}
			else if (baller.positionType == PRIVORACardPostionMini.B)
			{
				baller.transform.position = baller.formationPosition + Vector3.forward * DFCGM.current.@field.CerterRadius * 0.5f * value;

			}
			else
			{
				baller.transform.position = baller.formationPosition;

			}
			
			if (directionOfAttack == PRIVORADirectionOfAttack.FromRightToLeft)
			{

				if (baller.transform.position.z < 0f)
				{
					
					baller.transform.position = new Vector3(baller.transform.position.x, 0f, -baller.transform.position.z);
				}
			}
			else if (directionOfAttack == PRIVORADirectionOfAttack.FromLeftToRight && baller.transform.position.z > 0f)
			{
				
				baller.transform.position = new Vector3(baller.transform.position.x, 0f, -baller.transform.position.z);
			}

			if (baller.positionType == PRIVORACardPostionMini.B)
			{
				if (baller.transform.position.z >= 0)
				{
					baller.kickOffPostion = baller.transform.position - new Vector3(0f, 0f, 4f);
				}
				else
				{

					baller.kickOffPostion = baller.transform.position + new Vector3(0f, 0f, 4f);

				}
			}
			else
			{
				baller.kickOffPostion = baller.transform.position;
			}
			Vector3 localToBall = baller.transform.InverseTransformDirection((PRIVORACoreGameManager.current.football.transform.position - baller.transform.position));
			float angle = Mathf.Atan2(localToBall.x, localToBall.z) * Mathf.Rad2Deg;
			baller.transform.Rotate(0f, angle, 0f);
		}
	}

	/// <summary>
	/// A frozen baller gets a zero temporary velocity; unfreezing clears the temporary velocity.
	/// </summary>
	public void freezeOrUnfreezeBallers(PRIVORABaller[] ballers, bool freeze) {
		for (int i = 0, count = ballers.Length; i < count; i++) {
			freezeOrUnfreezeBaller(ballers[i], freeze);
		}
	}
	
	public void freezeOrUnfreezeBaller(PRIVORABaller baller, bool freeze) {
		if (freeze) {
			baller.setTempVelocity(Vector3.zero, 0f, 0f);
		} else {
			baller.resetTempVelocity(0f, 0f);
		}
	}

	/// <summary>
	/// Teleports every baller except exceptBaller to its formation position, after stopping its
	/// motion and turning it toward the ball.
	/// </summary>
	public void displayOriginFormation(PRIVORABaller exceptBaller = null) {
		for (int i = 0, ballersLength = ballers.Length; i < ballersLength; i++) {
			PRIVORABaller baller = ballers[i];
			if (!(baller == exceptBaller)) {
				baller.StopRigibodyMove ();
				baller.TurnToBall ();
				baller.transform.position = baller.formationPosition;
			}
		}
	}

	public void displayLineHandBallFormation(PRIVORABaller exceptBaller) {
	}

	/// <summary>
	/// Moves every opponent except slot 0 for a throw-in; exceptBaller only decides the direction,
	/// through its opposing team's goal. x is pulled 20% toward ±34 on the ball's side: with the
	/// ball at x &gt; 0, x = -20 becomes (-54) * 0.8 + 34 = -9.2.
	/// </summary>
	public void lineBallResetTheirBallersPosition(PRIVORABaller exceptBaller) {
		PRIVORAFootball football = PRIVORACoreGameManager.current.football;
		Vector3 newPosition = Vector3.zero;
		float tempIndex = 0f;
		// side is +1 when the goal of exceptBaller's opposing team is at +z, so z values below are
		// measured along that direction.
		float side = -1f; if (exceptBaller.theOtherTeam.goalmouthCenterPoint.z > 0f) {
			side = 1f;
		}
		for (int i = 0, countI = ballers.Length; i < countI; i++) {
			PRIVORABaller baller = ballers[i];
			if (i != 0) {
				if (football.transform.position.x > 0f) {
					tempIndex = (baller.formationPosition.x - 34f) * 0.8f + 34f;
				} else {
					tempIndex = (baller.formationPosition.x + 34f) * 0.8f - 34f;
				}
				if (baller.positionType == PRIVORACardPostionMini.ST) {
					// Strikers get a base of clamp(ball z * side - 15, -43, 10) plus a gap of up
					// to 5. With side 1 and ball z 0: base -15, gap min((10 + 15) * 0.4 + 2, 5) =
					// 5, so z = -10. Midfield and backs use the same pattern with other offsets.
					newPosition = new Vector3(tempIndex, 0f, (Mathf.Min((10f - Mathf.Min(football.transform.position.z * side - 15f, 10f)) * 0.4f + 2f, 5f) + Mathf.Max(Mathf.Min(football.transform.position.z * side - 15f, 10f), -43f)) * side);
				} else if (baller.positionType == PRIVORACardPostionMini.M) {
					newPosition = new Vector3(tempIndex, 0f, (Mathf.Min((32f - Mathf.Min(football.transform.position.z * side + 8f, 32f)) * 0.4f + 2f, 5f) + Mathf.Max(Mathf.Min(football.transform.position.z * side + 8f, 32f), -36f)) * side);
				} else if (baller.positionType == PRIVORACardPostionMini.B) {
					newPosition = new Vector3(tempIndex, 0f, (Mathf.Min((41f - Mathf.Min(football.transform.position.z * side + 25f, 41f)) * 0.4f + 2f, 5f) + Mathf.Max(Mathf.Min(football.transform.position.z * side + 25f, 41f), -20f)) * side);
				}
				freezeOrUnfreezeBaller(baller, true);
				baller.StopRigibodyMove();
				baller.transform.position = newPosition;
				baller.TurnToBall();
			}
		}
	}

	/// <summary>
	/// Mirrors the opponents' layout for the throwing team, leaving out slot 0 and exceptBaller,
	/// with no extra gap. Strikers use the formula the opponents' backs use: with ball z 0 and side
	/// 1, our strikers stand at z 25 and their backs at 25 + 5 = 30.
	/// </summary>
	public void lineBallResetOurBallersPosition(PRIVORABaller exceptBaller) {
		PRIVORAFootball football = PRIVORACoreGameManager.current.football;
		Vector3 newPosition = Vector3.zero;
		float tempIndex = 0f;
		float side = -1f; if (exceptBaller.theOtherTeam.goalmouthCenterPoint.z > 0f) {
			side = 1f;
		}
		for (int i = 0, countI = ballers.Length; i < countI; i++) {
			PRIVORABaller baller = ballers[i];
			if (i != 0 && baller != exceptBaller) {
				if (football.transform.position.x > 0f) {
					tempIndex = (baller.formationPosition.x - 34f) * 0.8f + 34f;
				} else {
					tempIndex = (baller.formationPosition.x + 34f) * 0.8f - 34f;
				}
				if (baller.positionType == PRIVORACardPostionMini.ST) {
					newPosition = new Vector3(tempIndex, 0f, Mathf.Max(Mathf.Min(football.transform.position.z * side + 25f, 41f), -20f) * side);
				} else if (baller.positionType == PRIVORACardPostionMini.M) {
					newPosition = new Vector3(tempIndex, 0f, Mathf.Max(Mathf.Min(football.transform.position.z * side + 8f, 32f), -36f) * side);
				} else if (baller.positionType == PRIVORACardPostionMini.B) {
					newPosition = new Vector3(tempIndex, 0f, Mathf.Max(Mathf.Min(football.transform.position.z * side - 15f, 10f), -43f) * side);
				}
				freezeOrUnfreezeBaller(baller, true);
				baller.StopRigibodyMove();
				baller.transform.position = newPosition;
				baller.TurnToBall();
			}
		}
	}

	/// <summary>
	/// Picks the three best headers on each side and places them as pairs, attackers at the
	/// CornerAttack spots and markers just behind them. The rest go to the CornerAttack2 and
	/// CornerDefence2 spots. fac scales each offset component, so its signs choose the corner.
	/// exceptBaller's theOtherTeam is read, so it must not be null, and each side needs at least
	/// three non-goalkeeper candidates.
	/// </summary>
	public PRIVORABaller displayCornerBallFormation(Vector3 fac, PRIVORABaller exceptBaller = null) {
		float mid = 1.1f;
        PRIVORABaller[] ourBallers = ballers;
		displayCornerBallFormationBalers.Clear();
		for (int i = 0; i < ourBallers.Length; i++) {
			PRIVORABaller item = ourBallers[i];
			// Attackers whose first skill is type 5 get header × 1.1 for this ranking only;
			// defenders get the same with skill type 8.
			if (!(item == exceptBaller) && item.positionType != PRIVORACardPostionMini.GK) {
                baler attackCandidate;
                attackCandidate.id = item.index;
                if (item.data.skills[0].skillType == 5) {
                        attackCandidate.header = item.data.header * mid;
                } else {
                        attackCandidate.header = item.data.header;
                }
                displayCornerBallFormationBalers.Add(attackCandidate);
            }
        }

        // Candidates are sorted by header descending; each id is a baller's index, used below as
        // its slot in the array.
        PRIVORATeam.baler[] ourSorted = displayCornerBallFormationBalers.OrderByDescending((PRIVORATeam.baler a) => a.header).ToArray<PRIVORATeam.baler>();

		PRIVORABaller firstAttacker = ourBallers[ourSorted[0].id];

		PRIVORABaller secondAttacker = ourBallers[ourSorted[1].id];

		PRIVORABaller thirdAttacker = ourBallers[ourSorted[2].id];

		PRIVORABaller[] theirBallers = exceptBaller.theOtherTeam.ballers;

		displayCornerBallFormationBalers1.Clear();

		for (int j = 0; j < theirBallers.Length; j++) {
			PRIVORABaller item = theirBallers[j];
			if (item.positionType != PRIVORACardPostionMini.GK) {

                PRIVORATeam.baler defendCandidate;
                defendCandidate.id = item.index;
				if (item.data.skills[0].skillType == 8) {
                        defendCandidate.header = item.data.header * mid;
				} else {
                        defendCandidate.header = item.data.header;
				}
				displayCornerBallFormationBalers1.Add (defendCandidate);
			}
		}

		PRIVORATeam.baler[] theirSorted = displayCornerBallFormationBalers1.OrderByDescending ((PRIVORATeam.baler a) => a.header).ToArray<PRIVORATeam.baler>();

		PRIVORABaller firstDefender = theirBallers [theirSorted [0].id];

		PRIVORABaller secondDefender = theirBallers [theirSorted [1].id];

		PRIVORABaller thirdDefender = theirBallers [theirSorted [2].id];

		Vector3[] cornerAttack = PRIVORACardPostionMiniFactor.CornerAttack;

		Vector3[] cornerAttack2 = PRIVORACardPostionMiniFactor.CornerAttack2;

		Vector3[] cornerDefence = PRIVORACardPostionMiniFactor.CornerDefence2;

		firstAttacker.StopRigibodyMove ();

		firstAttacker.TurnToBall ();

		firstAttacker.transform.position = new Vector3(cornerAttack[0].x * fac.x, cornerAttack[0].y * fac.y, cornerAttack[0].z * fac.z);

        secondAttacker.StopRigibodyMove();
        secondAttacker.TurnToBall();

        secondAttacker.transform.position = new Vector3(cornerAttack[1].x * fac.x, cornerAttack[1].y * fac.y, cornerAttack[1].z * fac.z);
		thirdAttacker.StopRigibodyMove ();

		thirdAttacker.TurnToBall ();

         thirdAttacker.transform.position = new Vector3(cornerAttack[2].x * fac.x, cornerAttack[2].y * fac.y, cornerAttack[2].z * fac.z);
		firstDefender.StopRigibodyMove ();

		firstDefender.TurnToBall ();

		// Each marker stands 0.5 units further from the centre line than its attacker, using the
		// sign of the attacker's z.
		firstDefender.transform.position = firstAttacker.transform.position + new Vector3(0, 0, 0.5f * (firstAttacker.transform.position.z / Mathf.Abs(firstAttacker.transform.position.z)));

		secondDefender.StopRigibodyMove ();

		secondDefender.TurnToBall ();

		secondDefender.transform.position = secondAttacker.transform.position + new Vector3(0, 0, 0.5f * (secondAttacker.transform.position.z / Mathf.Abs(secondAttacker.transform.position.z)));

		thirdDefender.StopRigibodyMove ();

		thirdDefender.TurnToBall ();

		thirdDefender.transform.position = thirdAttacker.transform.position + new Vector3(0, 0, 0.5f * (thirdAttacker.transform.position.z / Mathf.Abs(thirdAttacker.transform.position.z)));

		// Everyone not already placed as a pair is collected here; the attacking list also leaves
		// out the taker.
		attackOthers.Clear();
		for (int k = 0; k < ourBallers.Length; k++)
		{
			PRIVORABaller item = ourBallers[k];
			if (!(item == firstAttacker) && !(item == secondAttacker) && !(item == thirdAttacker) && !(item == exceptBaller)) {

				attackOthers.Add(item);
			}
		}

		defenseOthers.Clear();
		for (int l = 0; l < theirBallers.Length; l++)
		{
			PRIVORABaller item = theirBallers[l];
			if (!(item == firstDefender) && !(item == secondDefender) && !(item == thirdDefender)) {

				defenseOthers.Add(item);
			}
		}

		// attackOthers and defenseOthers must be at least as long as the offset tables from
		// PRIVORACardPostionMiniFactor.
		for (int k = 0; k < cornerAttack2.Length; k++) {

			PRIVORABaller attacker = attackOthers [k];

			attacker.StopRigibodyMove();

			attacker.TurnToBall();

			attacker.transform.position = new Vector3(cornerAttack2[k].x * fac.x, cornerAttack2[k].y * fac.y, cornerAttack2[k].z * fac.z);
		}

		for (int k = 0; k < cornerDefence.Length; k++) {

			PRIVORABaller defender = defenseOthers [k];

			defender.StopRigibodyMove();

			defender.TurnToBall();

			defender.transform.position = new Vector3(cornerDefence[k].x * fac.x, cornerDefence[k].y * fac.y, cornerDefence[k].z * fac.z);
		}

		int weight1 = (int)ourSorted [0].header;

		int weight2 = (int)ourSorted [1].header;

		int weight3 = (int)ourSorted [2].header;

		int total = weight1 + weight2 + weight3;

		Random.Range (0, total);
		
		return firstAttacker;
	}

	/// <summary>
	/// Builds a wall point CerterRadius from the ball toward the opponent goal, shifted 3 units
	/// sideways. Non-taker outfield ballers are then counted from the last slot down.
	/// freeKickBaller must already be set, since j = 3 reads its position; the goalkeeper goes to
	/// its own goal centre.
	/// </summary>
	public void displayFreeKickAttackFormation()
	{
		PRIVORAFootball football = PRIVORACoreGameManager.current.football;
		PRIVORAFootballField field = DFCGM.current.field;
		Vector3 toGoal = this.GKBaller.theOtherTeam.goalmouthCenterPoint - football.transform.position;
		toGoal.y = 0f;
		toGoal = toGoal.normalized;
		Vector3 wallPoint = football.transform.position + toGoal * field.CerterRadius;
		wallPoint.y = 0f;
		Vector3 wallDir = PRIVORAMath.RotateYByCW(toGoal, 90f).normalized;
		wallPoint -= wallDir * 3f;
		float[] freeAttackOffsets = PRIVORACardPostionMiniFactor.FreeAttack;

		for (int i = ballers.Length - 1, j = 0; i >= 0; i--)
		{
			PRIVORABaller footballer = ballers[i];
			footballer.StopRigibodyMove();
			if (!(footballer == freeKickBaller) && !(footballer == GKBaller))
			{
				// j 0 and 1 stand at 5.4 and 6.3 along the wall direction, j 4 at (6 + 4) * 1.3 =
				// 13, and j 5 at 2.2 on the other side. j 3 stands 2 to 4 units from the taker on
				// each axis. j 2 and j 6 onward use the formation rule below.
				if (j < 2)
				{
					float d = (6 + j) * 0.9f;
					footballer.transform.position = wallPoint + wallDir * d;
				}
				else  if (j == 3)
				{
					footballer.transform.position = freeKickBaller.transform.position + new Vector3(Random.Range(2f, 4f) * attackForward.z, 0, Random.Range(2f, 4f) * attackForward.z);
				}
                else if (j == 4)
                {
                    float d = (6 + j) * 1.3f;
                    footballer.transform.position = wallPoint + wallDir * d;
                }
                else if (j == 5)
                {
                    float d = (6 + j) * 0.2f;
                    footballer.transform.position = wallPoint - wallDir * d;
                }
                else
                {
					// The formation spot is shifted along attackForward by the FreeAttack entry
					// for positionType - 1; types below 3 are also pulled 5 units along the
					// direction to the ball, then clamped.
					Vector3 toBall = (football.transform.position - footballer.formationPosition).normalized;
					footballer.dynamicFormationPosition = footballer.formationPosition + attackForward * freeAttackOffsets[(int)footballer.positionType - 1];
					if ((int)footballer.positionType < 3)
					{
						footballer.dynamicFormationPosition += toBall * attackForward.z * 5f;
					}
					footballer.clampDynamicFormationPosition();
					footballer.transform.position = footballer.dynamicFormationPosition;
				}
				j++;
				footballer.TurnToAtOnce(football.transform.position);
				footballer.team.freezeOrUnfreezeBaller(footballer, true);
			}
		}

		Vector3 position = goalmouthCenterPoint;
		position.y = 0f;
		GKBaller.transform.position = position;
	}

	/// <summary>
	/// Forms a wall CerterRadius from the ball toward the team's own goal, shifted 3 units
	/// sideways. It returns a new array of the wall members, whose body colliders are turned off.
	/// </summary>
	public PRIVORABaller[] displayFreeKickDefenceFormation()
	{
		PRIVORAFootball football = PRIVORACoreGameManager.current.football;
		PRIVORAFootballField field = DFCGM.current.field;
		Vector3 toGoal = goalmouthCenterPoint - football.transform.position;
		toGoal.y = 0f;
		toGoal = toGoal.normalized;
		Vector3 wallPoint = football.transform.position + toGoal * field.CerterRadius;

		wallPoint.y = 0f;

		Vector3 wallDir = PRIVORAMath.RotateYByCW(toGoal, 90f).normalized;

		wallPoint -= wallDir * 3f;

        // The wider 0.9 gap goes to wall slot 0 when the ball is at x > 0, else to slot 5. With
        // the ball at x < 0, wall distances are 0, 0.65, 1.3, 1.95, 2.6 and 4.5.
        int tempIndex = football.transform.position.x > 0f ? 0 : 5;
		int tempIndex2 = 2;

		List<PRIVORABaller> baller = new List<PRIVORABaller>();

		for (int i = 0, j = 0; i < ballers.Length; i++)
		{
			PRIVORABaller defenderBaller = ballers[i];
			defenderBaller.StopRigibodyMove();
			if (!(defenderBaller == GKBaller)) {
				if (j < freekick_defence_count) {
                    float bffb = tempIndex == j ? 0.9f : 0.65f;

					float d = bffb * j;

                    // When the wider slot is 0, its 0 distance is replaced by -2.5, so that baller
                    // stands on the other side of the wall point.
                    if (tempIndex == 0 && j == tempIndex)
                    {
                        d = -2.5f;
                    }

					defenderBaller.transform.position = wallPoint + wallDir * d;
					defenderBaller.setBodyColliderEnabled(false);
					baller.Add(defenderBaller);
				}else if (tempIndex2 > 0){
                    // The next two outfield ballers stand 7 and -13 along the wall line; any
                    // further ones go 10 units behind their formation spot toward their own goal.
                    float tmpDfloat = tempIndex2 == 2 ? 7f : -13f;
					defenderBaller.transform.position = wallPoint + wallDir * tmpDfloat;
					tempIndex2--;
				} else {
					defenderBaller.transform.position = defenderBaller.formationPosition - defenderBaller.team.attackForward * 10f;
				}
				j++;
				defenderBaller.TurnToAtOnce(football.transform.position);
				defenderBaller.team.freezeOrUnfreezeBaller(defenderBaller, true);
			}
		}

		return baller.ToArray();
	}

	public void displayPenaltyKickFormation(PRIVORABaller exceptBaller = null)
	{
		PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        // Every baller is stopped and turned toward the ball; the goalkeeper and exceptBaller are
        // not moved.
        float dis = 35f; float kickAreaMag = 1.5f; float goalArea3rd = (DFCGM.current.field.Length * 0.5f - DFCGM.current.field.GoalAreaWidth - kickAreaMag) * Mathf.Sign(football.transform.position.z);
		for (int i = 0, ballersLength = ballers.Length; i < ballersLength; i++) {
			PRIVORABaller baller = ballers[i];
			baller.StopRigibodyMove();
			baller.TurnToBall();
			if (!(baller == exceptBaller) && baller.positionType != PRIVORACardPostionMini.GK) {
				// Each outfield baller goes 35 units from its formation spot toward the ball. Its
				// z is capped at (Length/2 - GoalAreaWidth - 1.5), on the ball's side: with Length
				// 100 and GoalAreaWidth 5.5, |z| > 43 becomes ±43.
				Vector3 normalized = (football.transform.position - baller.formationPosition).normalized;
				Vector3 newPosition = baller.formationPosition + normalized * dis;
				newPosition.y = 0f;
				if (Mathf.Abs(newPosition.z) > Mathf.Abs(goalArea3rd)) {
					newPosition.z = goalArea3rd;
				}
				normalized = (football.transform.position - newPosition).normalized;
				// A baller left within PenaltyPointRadius of the ball is pushed out along the line
				// from the ball to PenaltyPointRadius + 0.75.
				if (Vector3.Distance(newPosition, football.transform.position) < DFCGM.current.@field.PenaltyPointRadius) {
					newPosition = -normalized * (DFCGM.current.field.PenaltyPointRadius + kickAreaMag * .5f) + football.transform.position;
				}
				baller.transform.position = newPosition;
				baller.team.freezeOrUnfreezeBaller(baller, true);
			}
		}
	}

	#endregion

	#region Ball Access

	/// <summary>
	/// 判定有没有离球最近的人
	/// </summary>
	public bool isBallerNearestBall(PRIVORABaller baller) {
		// Reads the value set by the latest Update, so a position changed since then is not
		// reflected until the next frame.
		return nearestBallerOfBall == baller;
	}
	
	public bool isBallerSecondNearestBall(PRIVORABaller baller) {
		return secondNearestBallerOfBall == baller;
	}

	/// <summary>
	/// 找到离球最近的人
	/// </summary>
	/// <returns>The baller nearest ball.</returns>
	[IFix.Core.IDTag (1)]
	protected PRIVORABaller findBallerNearestBall()
	{
		return findBallerNearestBall(null);
	}
	
	[IFix.Core.IDTag (0)]
	public PRIVORABaller findBallerNearestBall(PRIVORABaller exceptBaller)
	{
		// Unlike resetBallerData, this includes the goalkeeper and checks no slot for null; it
		// returns null when every baller is inactive or excepted.
		float temp = float.MaxValue;

		PRIVORABaller tempBaller = null;
		
		for (int j = 0, countJ = ballers.Length; j < countJ; j++)
		{
			PRIVORABaller baller = ballers[j];
			
			if (baller.gameObject.activeSelf && !(baller == exceptBaller))
			{
                float magnitude = (baller.transform.position - PRIVORACoreGameManager.current.football.transform.position).sqrMagnitude;
                if (magnitude < temp)
				{
					temp = magnitude;

					tempBaller = baller;
				}
			}
		}
		
		return tempBaller;
	}

	#endregion
	#region split defender
	/// <summary>
	/// After findMyTeamDefender this is the same list object as ret, so the next search clears and
	/// refills it; it is sorted by weighted distance, best first.
	/// </summary>
	private List<PRIVORABaller> defenderList_ = new List<PRIVORABaller>();
	/// <summary>
	/// 对方应该拿持球者的人
	/// </summary>
	[SerializeField]
	PRIVORABaller bestDefenderBaller_;
	[SerializeField]
	PRIVORABaller secondDefenderBaller_;
	[SerializeField]
	PRIVORABaller thirdDefenderBaller_;
	/// <summary>
	/// 寻找具有铲断权的baller
	/// </summary>
	/// <param name="lastHoldingBaller">Last holding baller.</param>
	public void findBestDefenderBaller(PRIVORABaller lastHoldingBaller, bool isPlayerClick)
	{
		// The second and third defenders change only when the new list is long enough; otherwise
		// they keep earlier values, which can then be passed on through sync_changingballer.
		bestDefenderBaller_ = findMyTeamDefender(lastHoldingBaller, isPlayerClick);
		if (defenderList_.Count >= 2)
		{
			secondDefenderBaller_ = defenderList_[1];
		}
		if (defenderList_.Count >= 3)
		{
			thirdDefenderBaller_ = defenderList_[2];
		}

		lastDefinder = bestDefenderBaller_;

		sync_changingballer = secondDefenderBaller_;
	}
	public PRIVORABaller myTeamBestDefender
	{ 
		get {
			return bestDefenderBaller_;
		}
		set {
			bestDefenderBaller_ = value;
		}
	}	

	public PRIVORABaller myTeamSecondDefender
	{ 
		get {
			return secondDefenderBaller_;
		}
	}


	public PRIVORABaller myTeamThirdDefender
	{ 
		get {
			return thirdDefenderBaller_;
		}
	}

	private List<PRIVORABaller> ret = new List<PRIVORABaller>();

	private List<PRIVORABaller> ballers2 = new List<PRIVORABaller>();

	/// <summary>
	/// Scores candidates by distance to the holder multiplied by an angle factor, and returns the
	/// lowest, or null when there is none. The angle is between holder→goal (the goal of the
	/// holder's opposing team) and holder→defender, and strikers are scored double. It also stores
	/// each score in tmpSqrMagnitude and the sorted list in defenderList_.
	/// </summary>
	public PRIVORABaller findMyTeamDefender(PRIVORABaller currentHoldingBaller, bool isPlayerClick)
	{
		PRIVORACoreGameManager.current.clearAllBallersDefender();
		
		float tempDis1 = float.MaxValue;
		
		float temp3 = 1f;
		
		PRIVORABaller tempballer = null;
		
		ret.Clear();
		
		ballers2.Clear();
		
		for (int k = 0, countK = ballers.Length; k < countK; k++)
		{
			PRIVORABaller baller = ballers[k];
			
			if (baller.scopeOfActivities.cardPosition != PRIVORACardPostion.GK)
			{
                // On a player click the current best defender is left out, so the choice moves to
                // someone else.
                if (!(isPlayerClick && myTeamBestDefender != null && baller.index == myTeamBestDefender.index))
                {
                    // A baller with needWait is dropped at random in about 20% of calls;
                    // hardTimeFinish must also be true.
                    if (!(baller.needWait && Random.Range(0, 100) < 20))
                    {
                        if (baller.hardTimeFinish)
                        {
                            ballers2.Add(baller);
                        }
                    }
                }
			}
		}
		
		Vector3 pos1 = currentHoldingBaller.transform.position;
		
		Vector3 goalmouthCenterPoint = currentHoldingBaller.theOtherTeam.goalmouthCenterPoint;
		
		Vector3 defenderPosition = Vector3.zero;
		
		for (int m = 0, countM = ballers2.Count; m < countM; m++)
		{
			PRIVORABaller defender = ballers2[m];
			
			if (defender.gameObject.activeSelf)
			{
				pos1 = currentHoldingBaller.transform.position;
				
				defenderPosition = defender.transform.position;
				
				pos1.y = 0f;
				
				goalmouthCenterPoint.y = 0f;
				
				defenderPosition.y = 0f;
				
				Vector3 lhs = goalmouthCenterPoint - pos1;
				
				Vector3 rhs = defenderPosition - pos1;
				
				float angle = Vector3.Angle(lhs, rhs);
				
				// Vector3.Angle returns 0 to 180, so one band always matches. Example: 10 units at
				// 45 degrees scores 12, and 8 units at 100 degrees scores 24, so the first is
				// chosen.
				if (angle >= 0f && angle <= 30f) {
					temp3 = 1f;
				} else if (angle > 30f && angle <= 60f) {
					temp3 = 1.2f;
				} else if (angle > 60f && angle <= 90f) {
					temp3 = 1.5f;
				} else if (angle > 90f && angle <= 120f) {
					temp3 = 3f;
				} else if (angle > 120f && angle <= 150f) {
					temp3 = 3.5f;
				} else if (angle > 150f && angle <= 180f) {
					temp3 = 4f;
				}
				if (defender.positionType == PRIVORACardPostionMini.ST)
				{
					temp3 *= 2f;
				}
				
				float weightedDistance = Vector3.Distance(defenderPosition, pos1) * temp3;
				
				if (weightedDistance < tempDis1)
				{
					tempDis1 = weightedDistance;
					
					tempballer = defender;
				}
				
				defender.tmpSqrMagnitude = weightedDistance;
				
				ret.Add(defender);
			}
		}
		
		// The result is stored on the manager's lastHoldingBaller, not on the currentHoldingBaller
		// parameter.
		PRIVORACoreGameManager.current.lastHoldingBaller.lastDefenseBaller = tempballer;
		ret.Sort(new NearBallersComparer());
		
		defenderList_ = ret;
		
		return tempballer;
	}
	#endregion

	/// <summary>
	/// 重置球员的铲断权
	/// </summary>
	public void resetIsGrabOrSlide(bool isGrab = true)
	{
		
		// Clears defender markings, sets the flag on every baller, then asks the holder's opposing
		// team to pick again; lastHoldingBaller must not be null.
		PRIVORACoreGameManager.current.clearAllBallersDefender();
		
		for (int i = 0, ballersLength = this.ballers.Length; i < ballersLength; i++)
		{
			PRIVORABaller baller = this.ballers[i];
			baller.isGrabOrSlide = isGrab;
		}

        PRIVORACoreGameManager.current.lastHoldingBaller.theOtherTeam.reselectDefinder ();
	}

	/// <summary>
	/// 重置球员的被跑赢权
	/// </summary>
	public void resetCanCatchUp(bool isCanCatchUp = true)
	{
		
		// Same sequence as resetIsGrabOrSlide, with isCanCatchUp as the flag.
		PRIVORACoreGameManager.current.clearAllBallersDefender();
		
		for (int i = 0, ballersLength = this.ballers.Length; i < ballersLength; i++)
		{
			PRIVORABaller baller = this.ballers[i];
			
			baller.isCanCatchUp = isCanCatchUp;
		}

	    PRIVORACoreGameManager.current.lastHoldingBaller.theOtherTeam.reselectDefinder ();
	}

	#region Scope of activities
	/// <summary>
	/// 判断球员在对方活动范围内的区域
	/// </summary>
	/// <returns>区域内0，三角区域内1，四边形区域内2</returns>
	/// <param name="currentBaller">Current baller.</param>
	/// <param name="otherTeamBaller">Other team baller.</param>
	public int inWhichDefenseScope(PRIVORABaller currentBaller, PRIVORABaller otherTeamBaller)
	{
		// Tests the other baller against two boxes built from pairs of scope corners; strict
		// bounds on both axes. For FromRightToLeft, corners 1↔4 and 2↔3 are swapped.
		Vector3 position = otherTeamBaller.transform.position;

		float leftBottomX = currentBaller.scopeOfActivities.X1;
		float leftBottomZ = currentBaller.scopeOfActivities.Y1;
		
		float rightBottomX = currentBaller.scopeOfActivities.X2;
		float rightBottomZ = currentBaller.scopeOfActivities.Y2;
		
		float rightTopX = currentBaller.scopeOfActivities.X3;
		float rightTopZ = currentBaller.scopeOfActivities.Y3;

		float leftTopX = currentBaller.scopeOfActivities.X4;
		float leftTopZ = currentBaller.scopeOfActivities.Y4;

		if (currentBaller.team.directionOfAttack == PRIVORADirectionOfAttack.FromRightToLeft)
		{
			leftBottomX = currentBaller.scopeOfActivities.X4;
			leftBottomZ = currentBaller.scopeOfActivities.Y4;
			
			rightBottomX = currentBaller.scopeOfActivities.X3;
			rightBottomZ = currentBaller.scopeOfActivities.Y3;
			
			rightTopX = currentBaller.scopeOfActivities.X2;
			rightTopZ = currentBaller.scopeOfActivities.Y2;
			
			leftTopX = currentBaller.scopeOfActivities.X1;
			leftTopZ = currentBaller.scopeOfActivities.Y1;
		}
		// Returns 1 inside the box between the first two corners; this is checked first, so a
		// point in both boxes gives 1. 0 means neither.
		if (position.x > leftBottomX && position.z > leftBottomZ && position.x < rightBottomX && position.z < rightBottomZ)
		{
			//在三角形内
			return 1;
		}
		if (position.x > rightTopX && position.z > rightTopZ && position.x < leftTopX && position.z < leftTopZ)
		{
			//已经进入四边形区域内
			return 2;
		}
		return 0;
	}
	#endregion
	/// <summary>
	/// Written by getBestStealBaller with the interception point of the chosen baller.
	/// </summary>
	public Vector3 stealGroundVector3 = Vector3.zero;

	public void setStealGroundBall(Vector3 newPositionForBall, PRIVORABaller passBaller, PRIVORABaller defenseBaller, PRIVORABaller receiveBaller)
	{
		float attackValue = defenseBaller.team.totalAbilityValue;

		float defenseValue = receiveBaller.team.totalAbilityValue;

		float temp1 = defenseBaller.team.ballers.OrderBy (a => a.data.tackle).Last ().data.tackle;

		float temp2 = receiveBaller.team.ballers.OrderBy (a => a.data.passBall).Last ().data.passBall;

		// Chance = A/(A+D) × best tackle of the defending team / best pass of the receiving team ×
		// 0.6, rounded to two decimals. Example: equal teams and 90/90 give 0.30;
		// anti-interception 5 gives 0.25, and intercept 10 brings it to 0.35.
		float stealChance = attackValue / (attackValue + defenseValue) * temp1 / temp2 * 0.6f;

		stealChance = Mathf.RoundToInt (stealChance * 100);

		stealChance /= 100f;

		float temp3 = passBaller.data.AntiinterceptionPer / 100f;

		float temp4 = defenseBaller.data.stealInterceptPer / 100f;

		stealChance = stealChance - temp3 + temp4;

		// Random.Range(0, 1) may return 1 and the test is <=, so a chance of 1 or more always
		// succeeds and one of 0 or below succeeds only on an exact 0 roll. On failure
		// stealGroundBallBaller keeps its earlier value.
		if (Random.Range (0f, 1f) <= stealChance) {

			// Ability ratio of the two teams, passed on as the half-width of the search corridor:
			// 800 / 800 gives 1 unit on each side.
			float databili = (attackValue / defenseValue);

			// Two temporary objects stand in for the pass origin and the landing point, so they
			// can be rotated; they are destroyed right after the search.
			GameObject tempPrefab = new GameObject ();
			GameObject tempPrefab2 = new GameObject ();

			tempPrefab.name = "tempPassBaller";

			tempPrefab2.name = "tempReceiveBaller";

			tempPrefab.transform.rotation = passBaller.transform.rotation;
			tempPrefab2.transform.rotation = receiveBaller.transform.rotation;

			tempPrefab.transform.position = passBaller.transform.position;
			tempPrefab2.transform.position = newPositionForBall;

			stealGroundBallBaller = getBestStealBaller (tempPrefab, tempPrefab2, defenseBaller.team.ballers, databili);

			DestroyImmediate (tempPrefab);
			DestroyImmediate (tempPrefab2);
		}
	}

	/// <summary>
	/// Turns the pass object toward the receiver and keeps ballers in a corridor: local |x| within
	/// width, local z from 2 to the pass length minus 2. Each candidate scores how early it reaches
	/// the pass line relative to the ball, plus a tackle bonus. The highest score wins, or null
	/// when the corridor is empty.
	/// </summary>
	private PRIVORABaller getBestStealBaller(GameObject passBaller, GameObject receiveBaller, PRIVORABaller[] list, float width)
	{
		GameObject passObject = passBaller;
		Vector3 passDir = passObject.transform.InverseTransformDirection((receiveBaller.transform.position - passObject.transform.position).normalized);
		float passAngle = Mathf.Atan2(passDir.x, passDir.z) * Mathf.Rad2Deg;
		passObject.transform.Rotate(0f, passAngle, 0f);

		GameObject receiveObject = receiveBaller;
		Vector3 receiveDir = receiveObject.transform.InverseTransformDirection((passBaller.transform.position - receiveObject.transform.position).normalized);
		float receiveAngle = Mathf.Atan2(receiveDir.x, receiveDir.z) * Mathf.Rad2Deg;
		receiveObject.transform.Rotate(0f, receiveAngle, 0f);

		float margin = 2f;
		float passDistance = Vector3.Distance(passBaller.transform.position, receiveBaller.transform.position);

		PRIVORABaller bestBaller = null;

		float bestValue = -999f;
		int count = 0;

		for (int j = 0, countJ = list.Length; j < countJ; j++) {
			PRIVORABaller baller = list[j];
			Vector3 localPos = passObject.transform.InverseTransformPoint(baller.transform.position);
			if (localPos.x >= -width && localPos.x <= width && localPos.z >= margin && localPos.z <= passDistance - margin) {
				count++;
				Vector3 focus = getVerticalFocus(passBaller.transform.position, receiveBaller.transform.position, baller.transform.position);
				PRIVORAPhysicTrajectorySimulation physicTrajectorySimulation = new PRIVORAPhysicTrajectorySimulation();
				// Estimated ball time to the focus point: the simulation's durationToTarget scaled
				// by the share of the pass length up to that point.
				float r1 = physicTrajectorySimulation.durationToTarget * (Vector3.Distance(passBaller.transform.position, focus) / Vector3.Distance(passBaller.transform.position, receiveBaller.transform.position));
				// Baller time to the focus point, at half its maximum speed.
				float r2 = Vector3.Distance(baller.transform.position, focus) / (baller.getMaxVelocity() * 0.5f);
				float maxTackle = baller.team.ballers.OrderBy(a => a.data.tackle).ToArray().Last().data.tackle;

				// Example: r1 1.2 and r2 0.8 give 1.5, plus 0.3 × 80/90 = 0.27, so 1.77.
				float value = r1 / r2 + baller.data.tackle / maxTackle * 0.3f;

				baller.tmpSqrMagnitude = value;

				if (baller.tmpSqrMagnitude > bestValue) {
					bestValue = baller.tmpSqrMagnitude;
					bestBaller = baller;
					this.stealGroundVector3 = focus;
				}
			}
		}
		return bestBaller;
	}

	/// <summary>
	/// Returns on the ground the foot of the perpendicular from b to the line through both points.
	/// It works in coordinates offset by (passBaller.x, receiveBaller.z), where the line runs from
	/// (0, c) to (a, 0), then adds that offset back.
	/// </summary>
	private Vector3 getVerticalFocus(Vector3 passBaller, Vector3 receiveBaller, Vector3 b)
	{
		float a = receiveBaller.x - passBaller.x;
		float c = passBaller.z - receiveBaller.z;

		float c2 = b.x - passBaller.x;
		float a2 = b.z - receiveBaller.z;

		float x = (c - a2 + a / c * c2) / (a / c + c / a);
		float z = -c / a * x + c;
		Vector3 result = new Vector3(x, 0f, z);
		result = new Vector3(result.x + passBaller.x, 0, result.z + receiveBaller.z);
		return result;
	}

	/// <summary>
	/// Searches this team's ballers inside the axis-aligned box of currentBaller's scope, strict
	/// bounds, and returns a new list nearest first by squared distance.
	/// </summary>
	public List<PRIVORABaller> findBallersInOtherTeamScope(PRIVORABaller currentBaller)
	{
		List<PRIVORABaller> list = new List<PRIVORABaller> ();

		Vector3 leftBottom = currentBaller.scopeOfActivities.leftBottom;

		Vector3 rightTop = currentBaller.scopeOfActivities.rightTop;

		for (int i = 0, count = ballers.Length; i < count; i++) {

			PRIVORABaller item = ballers [i];
			Vector3 position = item.transform.position;
			if (position.x > leftBottom.x && position.x < rightTop.x && position.z > leftBottom.z && position.z < rightTop.z) {
				item.tmpSqrMagnitude = (currentBaller.transform.position - position).sqrMagnitude;
				list.Add (item);
			}
		}
		list.Sort(new NearBallersComparer());
		return list;
	}

	/// <summary>
	/// Strict bounds, so a point exactly on the box edge is outside.
	/// </summary>
	public bool isBallerInMyScope(PRIVORABaller currentBaller, Vector3 point)
	{
		Vector3 leftBottom = currentBaller.scopeOfActivities.leftBottom;
		Vector3 rightTop = currentBaller.scopeOfActivities.rightTop;
		float minX = leftBottom.x;
		float maxX = rightTop.x;
		float minZ = leftBottom.z;
		float maxZ = rightTop.z;
		return point.x > minX && point.x < maxX && point.z > minZ && point.z < maxZ;
	}

	/// <summary>
	/// Ascending by tmpSqrMagnitude, which callers fill in just before sorting; it is used both for
	/// squared distances and for weighted scores.
	/// </summary>
	private class NearBallersComparer : IComparer<PRIVORABaller>
	{
		public int Compare(PRIVORABaller a, PRIVORABaller b)
		{
			if (a.tmpSqrMagnitude == b.tmpSqrMagnitude)
			{
				return 0;
			}
			if (a.tmpSqrMagnitude > b.tmpSqrMagnitude)
			{
				return 1;
			}
			return -1;
		}
	}

	/// <summary>
	/// id holds a baller's index, and header the header value after any skill bonus.
	/// </summary>
	private struct baler
	{
		public int id;

		public float header;
	}

	/// <summary>
	/// Reused by displayCornerBallFormation, which clears them at the start of each call.
	/// </summary>
	private List<PRIVORABaller> attackOthers = new List<PRIVORABaller>();
	private List<PRIVORABaller> defenseOthers = new List<PRIVORABaller>();
	private List<PRIVORATeam.baler> displayCornerBallFormationBalers = new List<PRIVORATeam.baler>();
	private List<PRIVORATeam.baler> displayCornerBallFormationBalers1 = new List<PRIVORATeam.baler>();

	[IFix.Core.IDTag (1)]
	public List<PRIVORABaller> findNearbyBallers(Vector3 pos) {
		return findNearbyBallers(pos, 0f, float.MaxValue);
	}

	[IFix.Core.IDTag (2)]
	public List<PRIVORABaller> findNearbyBallers(Vector3 pos, float sqrMin) {
		return findNearbyBallers(pos, sqrMin, float.MaxValue);
	}

	/// <summary>
	/// Bounds are squared and strict: for ballers between 2 and 5 units away pass 4 and 25, and a
	/// baller exactly at pos is excluded by the default 0. The returned list is a field reused by
	/// the next call, so copy it to keep it.
	/// </summary>
	[IFix.Core.IDTag (0)]
	public List<PRIVORABaller> findNearbyBallers(Vector3 pos, float sqrMin, float sqrMax) {
		findNearbyBallersRet.Clear();
		for (int i = 0, countI = ballers.Length; i < countI; i++) {
			PRIVORABaller ballerObj = ballers[i];
			if (ballerObj != this) {
				ballerObj.tmpSqrMagnitude = (ballerObj.transform.position - pos).sqrMagnitude;
				if (ballerObj.tmpSqrMagnitude > sqrMin && ballerObj.tmpSqrMagnitude < sqrMax)
				{
					findNearbyBallersRet.Add(ballerObj);
				}
			}
		}
		findNearbyBallersRet.Sort(new NearBallersComparer());
		return findNearbyBallersRet;
	}
	private List<PRIVORABaller> findNearbyBallersRet = new List<PRIVORABaller>();

	public void autoDeductionTeamCumulativeScore(float repeatTime = 5f)
	{
		// The method is looked up by name; the first run is immediate and then every repeatTime
		// seconds, and each call of this method starts a further repetition.
		this.InvokeRepeating("autoDeductionCumulativeShootScore", 0f, repeatTime);
	}

	private void autoDeductionCumulativeShootScore()
	{
		if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal)
		{
			// Only during Normal play. The value is rounded up before the checks: score 5 and
			// energy 90 give 4.5, so 5. Nothing happens when it is 0 or below or the goalkeeper's
			// hp is 0 or below; otherwise hp rises, capped at energy.
			float addValue = GKBaller.data.autoDeductionScore * GKBaller.data.energy / 100f;

			addValue = Mathf.CeilToInt(addValue);
			if (addValue <= 0f || GKBaller.hpValue <= 0)
			{
				return;
			}
			float newHp = GKBaller.hpValue + addValue;
			newHp = Mathf.Min(GKBaller.data.energy, newHp);

			GKBaller.hpValue = newHp;

			GKBaller.showOtherTeamShootScoreFlyingText(PRIVORABloodChangeType.ADD, addValue, addValue);
		}


	}

    #region Public Methods

    public void setScopes(PRIVORATeamData teamData, PRIVORASysDiskData sysDiskData) {
		PRIVORADirectionOfAttack directionOfAttack = this.directionOfAttack;
				PRIVORABaller[] ballers = this.ballers;
				for (int i = 0, countI = ballers.Length; i < countI; i++) {
						Vector3 newDefenceLine = teamData.lineup.formation.positions [i].to3DPosition ();
						newDefenceLine.y = 0;
						// Mirrored for FromRightToLeft in the same way as the positions in create.
						if (directionOfAttack == PRIVORADirectionOfAttack.FromRightToLeft) {
								newDefenceLine.z *= -1;
								newDefenceLine.x *= -1;
						}
						// The baller is found by index rather than by slot, and setScope is
						// applied with the formation slot and disk data; if no baller has index i,
						// the [0] access throws.
						ballers.Where (a => a.index == i).ToArray () [0].setScope (newDefenceLine, teamData.lineup.formation.positions [i], sysDiskData);
				}
		}

    #endregion
    }
