/*
 * Sets up a Baller for a match and settles the keeper side of its shots. Init_Start caches
 * colliders, bone transforms and fresh per-match records. syncData stores the card, syncRealData
 * turns it into speed and distance limits, and initHPValue sets hp from both teams' totals.
 * syncData must run before the other two. setInitPosition and setScope build the ScopeOfBaller
 * that positionType and attackScope come from; getHeadShootResult and checkHeadGKLost roll a
 * SaveType, and GKAction writes it with the shot into the opposing GoalKeeper's fields before
 * starting the matching receive AI. Most methods first ask IFix's WrappersManagerImpl whether a
 * replacement is registered for their ID and, if so, hand the call over and return.
 */
using IFix;
using IFix.Core;
using LitJson;
using System;
using System.Linq;
using UnityEngine;

public partial class Baller : Character
{
	/// <summary>
	/// Read-only view of moveTarget_, which Init_Start sets to (-999, -999, -999); because there is
	/// no setter, writes must target moveTarget_ directly.
	/// </summary>
	public Vector3 moveTarget
	{
		get
		{
			if (IFix.WrappersManagerImpl.IsPatched(18861))
			{
				return IFix.WrappersManagerImpl.GetPatch(18861).__Gen_Wrap_154(this);
			}
			return moveTarget_;
		}
	}
	public void setColliderEnabledByCamera(bool enabled)
	{
		if (IFix.WrappersManagerImpl.IsPatched(36077))
		{
			IFix.WrappersManagerImpl.GetPatch(36077).__Gen_Wrap_51(this, enabled);
			return;
		}
	}
	/// <summary>
	/// Returns the stored bodyColliderEnable_ flag rather than the enabled state of any Collider
	/// component, so it need not match what setColiderState did.
	/// </summary>
	public bool getBodyColliderEnable()
	{
		if (IFix.WrappersManagerImpl.IsPatched(36078))
		{
			return IFix.WrappersManagerImpl.GetPatch(36078).__Gen_Wrap_5(this);
		}
		return bodyColliderEnable_;
	}
	public void setBodyColliderEnabled(bool enabled)
	{
		if (IFix.WrappersManagerImpl.IsPatched(18730))
		{
			IFix.WrappersManagerImpl.GetPatch(18730).__Gen_Wrap_51(this, enabled);
			return;
		}
	}
	/// <summary>
	/// Sets enabled on every collider that Init_Start cached in allColliders_, children included; a
	/// null or empty cache makes this a no-op.
	/// </summary>
	public void setColiderState(bool enable)
	{
		if (IFix.WrappersManagerImpl.IsPatched(20537))
		{
			IFix.WrappersManagerImpl.GetPatch(20537).__Gen_Wrap_51(this, enable);
			return;
		}
		if ((allColliders_ != null && allColliders_.Length > 0))
		{
			for (int i = 0; i < allColliders_.Length; i++)
			{
				allColliders_[i].enabled = enable;
			}
		}
	}
	/// <summary>
	/// Turns the baller's colliders (triggers) back on after a move that had them off.
	/// </summary>
	public void RecoverTriggerDis()
	{
		setColiderState(true);
	}
	[IFix.Core.IDTag(0)]
	public   bool isColliding(Baller other) { if(IFix.WrappersManagerImpl.IsPatched(20571)) { return IFix.WrappersManagerImpl.GetPatch(20571).__Gen_Wrap_30(this, other); } return false;}
	[IFix.Core.IDTag(1)]
	public   bool isColliding(Football football) { if(IFix.WrappersManagerImpl.IsPatched(36079)) { return IFix.WrappersManagerImpl.GetPatch(36079).__Gen_Wrap_30(this, football); } return false;}
	/// <summary>
	/// Base setup runs first, then components, bones and per-match records are cached on this
	/// baller.
	/// </summary>
	protected override void Init_Start()
	{
		if (IFix.WrappersManagerImpl.IsPatched(36080))
		{
			IFix.WrappersManagerImpl.GetPatch(36080).__Gen_Wrap_2(this);
			return;
		}
		base.Init_Start();
		flowLight = GetComponent<FlowLight>();
		// An array assigned before this point is kept; otherwise colliders are gathered from this
		// object and its active children.
		if ((allColliders_ == null))
		{
			allColliders_ = GetComponentsInChildren<Collider>();
		}
		moveTarget_ = new Vector3(-999, -999, -999);
		footsteps = this.GetComponentInChildren<Transform>("Bip001 Footsteps");
		// Animator.GetBoneTransform returns null for a non-humanoid avatar or a missing bone;
		// IsKicking reads the foot fields without a check, while handRoot falls back when the
		// right hand is null.
		leftFootTransform = animator.GetBoneTransform(HumanBodyBones.LeftFoot);
		leftHandTransform = animator.GetBoneTransform(HumanBodyBones.LeftHand);
		leftLowLegTranform = animator.GetBoneTransform(HumanBodyBones.LeftLowerLeg);
		rightHandTransform = animator.GetBoneTransform(HumanBodyBones.RightHand);
		rightFootTransform = animator.GetBoneTransform(HumanBodyBones.RightFoot);
		rightLowLegTranform = animator.GetBoneTransform(HumanBodyBones.RightLowerLeg);
		headTranform = animator.GetBoneTransform(HumanBodyBones.Head);
		bodyTranform = animator.GetBoneTransform(HumanBodyBones.Chest);
		pelvis = animator.GetBoneTransform(HumanBodyBones.Hips);
		rightShoulderTranform = animator.GetBoneTransform(HumanBodyBones.RightShoulder);
		onGround = true;
		// CoreGameManager.current.football must already exist here, and each run replaces
		// gradeData, statisticData and shootData with new objects.
		lookTarget = CoreGameManager.current.football.transform;
		gradeData = new BallerGradeData();
		statisticData = new MatchStatisticsData();
		shootData = new ShootData();
		footballAvatar_ = this.GetAnyComponent<FootballAvatar>();
	}
	public void syncData(CardData data)
	{
		if (IFix.WrappersManagerImpl.IsPatched(17027))
		{
			IFix.WrappersManagerImpl.GetPatch(17027).__Gen_Wrap_7(this, data);
			return;
		}
		// data is kept as passed, while baseData and dataTemp come from data.clone, each with its
		// own revise wrapper built over this baller; initHPValue later calls dataRevise.init(), so
		// this has to run first.
		this.data = data;
		this.baseData = data.clone<CardData>();
		this.dataRevise = new CardDataRevise(this);
		this.dataTemp = data.clone<CardData>();
		this.dataTempRevise = new CardDataTempRevise(this);
	}
	public void syncRealData()
	{
		if (IFix.WrappersManagerImpl.IsPatched(16967))
		{
			IFix.WrappersManagerImpl.GetPatch(16967).__Gen_Wrap_2(this);
			return;
		}
		// realData is created only when missing, and several lines below scale the value already
		// stored rather than a fixed base, so a second call on the same baller scales those values
		// again.
		if (this.realData == null)
		{
			this.realData = new BallerLimitData();
		}
		// The run-speed maximum is scaled by speed over the maximum speed value and then passed
		// through the range's own clamp.
		this.realData.runVelecityFactorRange.max = this.realData.runVelecityFactorRange.clamp(this.realData.runVelecityFactorRange.max * this.data.speed / CoreGameManager.current.dataValueMax.speed);
		this.realData.fullTurn = this.data.dribbling / CoreGameManager.current.dataValueMax.dribbling;
		// With dribbling at the maximum the ratio is 1, so the break-ball minimum keeps its value
		// (factor 2 - 2/2 = 1) and the jump minimum doubles (factor 1 + 1).
		realData.breakBallVelocityFactor.min *= 2 - (1 + this.data.dribbling / CoreGameManager.current.dataValueMax.dribbling) / 2;
		realData.breakBallJumpVelocityFactor.min *= 1 + this.data.dribbling / CoreGameManager.current.dataValueMax.dribbling;
		float strengthValue = this.data.shootStrength / CoreGameManager.current.dataValueMax.shootStrength;
		// At a strengthValue of 1 the shooting range runs from one GoalAreaWidth to 1.2 of it;
		// below that, 0.7 and 0.9 act as floors.
		this.realData.shootDistance.min = Mathf.Max(0.7f, strengthValue) * GM.current.field.GoalAreaWidth;
		this.realData.shootDistance.max = Mathf.Max(0.9f, strengthValue * 1.2f) * GM.current.field.GoalAreaWidth;
		float defaultMaxVelocity = 9;
		// The atan curve bounds top speed between about 6.19 and 11.81: speed equal to the maximum
		// gives atan(0) = 0, so 9, and speed 0 gives atan(-10) * 1.91 ≈ -2.81, so about 6.19.
		this.realData.currentMaxVelocity = defaultMaxVelocity + Mathf.Atan((data.speed - CoreGameManager.current.dataValueMax.speed) / (data.speed + CoreGameManager.current.dataValueMax.speed) * 10) * 1.91f;
		// spot equal to its maximum gives 0.8; twice the maximum reaches the cap of 1.
		this.realData.runValue = Mathf.Min(0.8f + 0.2f * (this.data.spot - CoreGameManager.current.dataValueMax.spot) / CoreGameManager.current.dataValueMax.spot, 1);
		// Shooting reach is 28 at the maximum shootStrength and 13 at zero, capped at 38; passing
		// reach on the next line is 35 at the maximum and 20 at zero, capped at 50.
		this.realData.currentMaxShooterDistance = Mathf.Min(28f + 15f * (this.data.shootStrength - CoreGameManager.current.dataValueMax.shootStrength) / CoreGameManager.current.dataValueMax.shootStrength, 38);
		this.realData.currentMaxPasserDistance = Mathf.Min(35f + 15f * (this.data.passBall - CoreGameManager.current.dataValueMax.passBall) / CoreGameManager.current.dataValueMax.passBall, 50);
		this.realData.passDistance.max = this.realData.currentMaxPasserDistance;
		this.realData.shootDistance.max = this.realData.currentMaxShooterDistance;
		// The card's distance additions are applied after the caps, so the final maxima can exceed
		// 38 and 50.
		this.realData.passDistance.max += data.passingDistanseAddition;
		this.realData.shootDistance.max += data.shootingingDistanseAddition;
		// shootPower is a range whose two ends both equal the final shooting maximum.
		this.realData.shootPower = new RangeData(realData.shootDistance.max, realData.shootDistance.max);
	}
	public void initHPValue()
	{
		if (IFix.WrappersManagerImpl.IsPatched(17070))
		{
			IFix.WrappersManagerImpl.GetPatch(17070).__Gen_Wrap_2(this);
			return;
		}
		// Needs team, theOtherTeam and syncData in place. Per-metre hp loss grows with the
		// opponent's total ability: a total of 1200 gives 0.06.
		realData.everyMetreLoseHPRatio = 0.00005f * this.theOtherTeam.totalAbilityValue;
		var strengthRate = this.team.totalAbilityValue * 1.0f / (this.theOtherTeam.totalAbilityValue * 1.0f);
		// The six bands mirror each other around a rate of 1: 2 pairs with 0.5, 1.5 with 2/3 and
		// 1.05 with 20/21, and the 5/6 and 6/5 bounds are reciprocals. Totals of 900 against 1200
		// give 0.75, so 1.5. A rate in no band, such as NaN from two zero totals, leaves
		// loseHPExtRatio unchanged.
		if (strengthRate >= 0 && strengthRate < 0.5f)
		{
			realData.loseHPExtRatio = 2;
		}
		else if (strengthRate >= 0.5f && strengthRate < 5.0f / 6)
		{
			realData.loseHPExtRatio = 1.5f;
		}
		else if (strengthRate >= 5.0f / 6 && strengthRate < 1)
		{
			realData.loseHPExtRatio = 1.05f;
		}
		else if (strengthRate >= 1 && strengthRate < 6.0f / 5)
		{
			realData.loseHPExtRatio = 20.0f / 21;
		}
		else if (strengthRate >= 6.0f / 5 && strengthRate < 2)
		{
			realData.loseHPExtRatio = 2.0f / 3;
		}
		else if (strengthRate >= 2)
		{
			realData.loseHPExtRatio = 0.5f;
		}
		// Starting hp is energy scaled by hpRate while the ceiling is the full energy, and
		// lastHpValue starts equal to the starting hp.
		this.hpValue = this.data.energy * this.hpRate;
		this.hpMaxValue = this.data.energy;
		this.lastHpValue = this.hpValue;
		this.dataRevise.init();
	}
	public void resetInitPosition()
	{
		if (IFix.WrappersManagerImpl.IsPatched(29519))
		{
			IFix.WrappersManagerImpl.GetPatch(29519).__Gen_Wrap_2(this);
			return;
		}
		// Restart placement starts from formationPosition and offsets by role in units of
		// CerterRadius; sign is -1 for FromLeftToRight and 1 for any other direction.
		this.transform.position = formationPosition;
		var sign = 1f;
		if (this.team.directionOfAttack == DirectionOfAttack.FromLeftToRight)
		{
			sign = -1;
		}
		if (this.positionType == CardPostionMini.ST)
		{
			// Strikers keep formation x and y and stand exactly one CerterRadius from z = 0.
			this.transform.position = new Vector3(formationPosition.x, formationPosition.y, -sign * GM.current.field.CerterRadius);
		}
		else if (this.positionType == CardPostionMini.M)
		{
			// Midfielders stand 1.5 radii from z = 0, or 1.8 when their team is
			// currentDefensingTeam; limit flips the side for a formation point whose |x| is under
			// one radius and whose z is positive. With a radius of 10, a defending midfielder ends
			// 18 from z = 0.
			var limitValue = 1.5f;
			if (this.team == CoreGameManager.current.currentDefensingTeam)
			{
				limitValue = 1.8f;
			}
			var limit = (Mathf.Abs(formationPosition.x) < GM.current.field.CerterRadius && formationPosition.z > 0) ? -1 : 1;
			this.transform.position = new Vector3(formationPosition.x, formationPosition.y, (limit * (sign * GM.current.field.CerterRadius * limitValue)));
		}
		else if (this.positionType == CardPostionMini.B)
		{
			// Backs keep their formation point, shifted half a radius along z in the direction
			// given by sign.
			this.transform.position = formationPosition + Vector3.forward * GM.current.field.CerterRadius / 2 * sign;
		}
		else
		{
			this.transform.position = formationPosition;
		}
		// Finally z is forced to z >= 0 for FromRightToLeft and z <= 0 for FromLeftToRight by
		// negating it, which also sets y to 0. A FromLeftToRight striker first gets z = +R above
		// and ends at z = -R.
		if (this.team.directionOfAttack == DirectionOfAttack.FromRightToLeft)
		{
			if (this.transform.position.z < 0)
			{
				this.transform.position = new Vector3(this.transform.position.x, 0, -this.transform.position.z);
			}
		}
		else if (this.team.directionOfAttack == DirectionOfAttack.FromLeftToRight)
		{
			if (this.transform.position.z > 0)
			{
				this.transform.position = new Vector3(this.transform.position.x, 0, -this.transform.position.z);
			}
		}
	}
	[IFix.Core.IDTag(1)]
	 public void setInitPosition(Vector3 pos) { if(IFix.WrappersManagerImpl.IsPatched(20646)) { IFix.WrappersManagerImpl.GetPatch(20646).__Gen_Wrap_223(this, pos); return;}
		// In this overload the baller appears at pos itself and the scope is built from pos and
		// team alone, leaving formationPosInfo and attackScope as they were.
		this.dynamicFormationPosition = this.formationPosition = pos;
		this.transform.position = pos;
		this.scopeOfActivities = new ScopeOfBaller(pos, this.team);
		this.positionType = this.scopeOfActivities.basePositionType;
	}
	[IFix.Core.IDTag(0)]
	 public void setInitPosition(Vector3 pos, FormationPosInfo format, Vector3 appearancePos) { if(IFix.WrappersManagerImpl.IsPatched(17030)) { IFix.WrappersManagerImpl.GetPatch(17030).__Gen_Wrap_662(this, pos, format, appearancePos); return;}
		// Both formation points take pos, but the transform goes to appearancePos and gets -90
		// degrees added to its yaw; the scope's ID is index and also becomes myDefenseScopeID.
		this.dynamicFormationPosition = this.formationPosition = pos;
		this.formationPosInfo = format;
		this.scopeOfActivities = new ScopeOfBaller(pos, format, this.team, this.name);
		this.scopeOfActivities.ID = this.index;
		this.myDefenseScopeID = this.scopeOfActivities.ID;
		this.transform.position = appearancePos;
		this.transform.rotation = Quaternion.Euler(this.transform.eulerAngles + new Vector3(0, -90, 0));
		this.positionType = this.scopeOfActivities.basePositionType;
		// attackScope is the first lineup entry whose aiId matches the team's attack tactics and
		// whose cardPosition matches this slot; FirstOrDefault gives null when none does.
		attackScope = team.data.lineup.attackScopes.FirstOrDefault(a => a.aiId == this.team.data.lineup.tacticsAttack.aiId && a.cardPosition == this.formationPosInfo.cardPosition);
	}
	public void setScope(Vector3 initPos, FormationPosInfo format, SysDiskData sysDiskData)
	{
		if (IFix.WrappersManagerImpl.IsPatched(36093))
		{
			IFix.WrappersManagerImpl.GetPatch(36093).__Gen_Wrap_838(this, initPos, format, sysDiskData);
			return;
		}
		// The existing scopeOfActivities is rebuilt in place, so setInitPosition must have created
		// it; the transform is not moved, and the attack scope is matched on the formationPosInfo
		// stored earlier.
		this.scopeOfActivities.setScopeOfBaller(initPos, format, this.team, this.name, sysDiskData);
		this.scopeOfActivities.ID = this.index;
		this.myDefenseScopeID = this.scopeOfActivities.ID;
		this.positionType = this.scopeOfActivities.basePositionType;
		attackScope = team.data.lineup.attackScopes.FirstOrDefault(a => a.aiId == this.team.data.lineup.tacticsAttack.aiId && a.cardPosition == this.formationPosInfo.cardPosition);
	}
	public void SetDribblingTarget(Football football, Baller currentBaller)
	{
		if (IFix.WrappersManagerImpl.IsPatched(36096))
		{
			IFix.WrappersManagerImpl.GetPatch(36096).__Gen_Wrap_28(this, football, currentBaller);
			return;
		}
	}
	public bool IsKicking(Baller currentBaller)
	{
		if (IFix.WrappersManagerImpl.IsPatched(36097))
		{
			return IFix.WrappersManagerImpl.GetPatch(36097).__Gen_Wrap_30(this, currentBaller);
		}
		// currentBaller's feet are tested, not this baller's: true when either foot bone is within
		// 0.2 units of the ball's transform.
		var football = CoreGameManager.current.football;
		return (Vector3.Distance(currentBaller.leftFootTransform.position, football.transform.position) <= 0.2f || Vector3.Distance(currentBaller.rightFootTransform.position, football.transform.position) <= 0.2f);
	}
	public void clampDynamicFormationPosition()
	{
		if (IFix.WrappersManagerImpl.IsPatched(19397))
		{
			IFix.WrappersManagerImpl.GetPatch(19397).__Gen_Wrap_2(this);
			return;
		}
		// x and z are clamped into the rectangle from leftBottom to rightTop, with y untouched.
		// Max runs before Min, so inverted bounds yield rightTop. With x bounds -10 to 10, x = 14
		// becomes 10.
		dynamicFormationPosition.x = Mathf.Max(this.scopeOfActivities.leftBottom.x, dynamicFormationPosition.x);
		dynamicFormationPosition.z = Mathf.Max(this.scopeOfActivities.leftBottom.z, dynamicFormationPosition.z);
		dynamicFormationPosition.x = Mathf.Min(this.scopeOfActivities.rightTop.x, dynamicFormationPosition.x);
		dynamicFormationPosition.z = Mathf.Min(this.scopeOfActivities.rightTop.z, dynamicFormationPosition.z);
	}
	public void headShootBall(SaveType tSaveType, float flytime = -1f)
	{
		if (IFix.WrappersManagerImpl.IsPatched(19812))
		{
			IFix.WrappersManagerImpl.GetPatch(19812).__Gen_Wrap_1061(this, tSaveType, flytime);
			return;
		}
		// isUseOtherSHootAudio suppresses the header sound for one shot only and is cleared here.
		if (!isUseOtherSHootAudio)
		{
			CMM.current.soundEffect.volume = 1.0f;
			CMM.current.playSoundEffect("Audio/headShoot");
		}
		else
		{
			isUseOtherSHootAudio = false;
		}
		// Each of these checks overrides the requested result with GoalIn: teamA in a YoungCup
		// match or in a Guide match while guideState is set, and the TrainGameDownPassCenter and
		// TrainLongPassBall states for either team.
		if (team == CoreGameManager.current.teamA && CoreGameManager.currentMatchType == MatchType.YoungCup)
		{
			tSaveType = SaveType.GoalIn;
		}
		if (CoreGameManager.current.matchState == MatchState.TrainGameDownPassCenter)
		{
			tSaveType = SaveType.GoalIn;
		}
		if (CoreGameManager.current.matchState == MatchState.TrainLongPassBall)
		{
			tSaveType = SaveType.GoalIn;
		}
		if (team == CoreGameManager.current.teamA && CoreGameManager.currentMatchType == MatchType.Guide && CoreGameManager.current.guideState)
		{
			tSaveType = SaveType.GoalIn;
		}
		Vector3 shootingPoint = getShootingPoint(tSaveType);
		var football = CoreGameManager.current.football;
		var kFootball = CoreGameManager.current.kFootball;
		// The kick runs before GKAction, so kFootball.velocity is read after headShootKickBall;
		// flytime is passed on unchanged, and the keeper's start point is 0.3 above the head bone.
		headShootKickBall(shootingPoint, flytime);
		GKAction(tSaveType, kFootball.velocity, headTranform.position + new Vector3(0, 0.3f, 0), shootingPoint, true);
		CoreGameManager.current.lastKickedBaller = this;
	}
	public SaveType getHeadShootResult()
	{
		if (IFix.WrappersManagerImpl.IsPatched(19798))
		{
			return IFix.WrappersManagerImpl.GetPatch(19798).__Gen_Wrap_1057(this);
		}
		SaveType saveType = SaveType.UnSave;
		// limitRange returns the maximum first and the minimum second.
		var limit = this.limitRange(this);
		var maxDistance = limit[0];
		var minDistance = limit[1];
		var currentBallerToWorldPointDistance = Vector3.Distance(this.transform.position, this.theOtherTeam.goalmouthCenterPoint);
		this.shootAngle = getAng();
		// A distance exactly equal to minDistance takes this branch; from here an angle of 100 or
		// more goes straight to the keeper check.
		if (currentBallerToWorldPointDistance <= minDistance)
		{
			if (this.shootAngle >= 100)
			{
				saveType = checkHeadGKLost();
			}
			else
			{
				// Random.Range(1, 101) on ints gives 1 to 100, so the roll runs 0.01 to 1.00; a
				// roll above shootOutRange misses. With a shootOutRange of 0.6, 60 of the 100
				// rolls reach the keeper check.
				if (UnityEngine.Random.Range(1, 101) / 100f > (this.shootOutRange(minDistance, maxDistance, currentBallerToWorldPointDistance, this.shootAngle)))
				{
					saveType = SaveType.UnSave;
				}
				else
				{
					saveType = checkHeadGKLost();
				}
			}
		}
		else if (currentBallerToWorldPointDistance >= minDistance && currentBallerToWorldPointDistance <= maxDistance)
		{
			if (UnityEngine.Random.Range(1, 101) / 100f > (this.shootOutRange(minDistance, maxDistance,currentBallerToWorldPointDistance, this.shootAngle)))
			{
				saveType = SaveType.UnSave;
			}
			else
			{
				saveType = checkHeadGKLost();
			}
		}
		else
		{
			saveType = SaveType.UnSave;
		}
		return saveType;
	}
	private SaveType checkHeadGKLost()
	{
		if (IFix.WrappersManagerImpl.IsPatched(19799))
		{
			return IFix.WrappersManagerImpl.GetPatch(19799).__Gen_Wrap_1057(this);
		}
		SaveType saveType = SaveType.UnSave;
		// The keeper's random rate is reset before isGKLost runs. All five values go to
		// addSubmitMatchData before the result is chosen, and the roll is drawn even when isGkLost
		// already decides it.
		this.theOtherTeam.GKBaller.resetRandomShiZiHouRate();
		var isGkLost = isGKLost();
		var randomValue = UnityEngine.Random.Range(1, 101) / 100f;
		var savedRate = getHeadGKSavedRate(this.theOtherTeam.GKBaller);
		var savedOutRate = getHeadGKPushedRate(this.theOtherTeam.GKBaller);
		addSubmitMatchData(CheckType.Head, isGkLost, randomValue, savedRate, savedOutRate);
		if (isGkLost)
		{
			saveType = SaveType.GoalIn;
		}
		else
		{
			// savedOutRate is a cumulative bound above savedRate: with savedRate 0.3 the pushed
			// rate is 0.54, so rolls of 0.01-0.30 are saved, 0.31-0.54 pushed and 0.55-1.00 go in.
			if (randomValue <= savedRate)
			{
				saveType = SaveType.HasSaved;
			}
			else if (randomValue <= savedOutRate)
			{
				saveType = SaveType.HasPushed;
			}
			else
			{
				saveType = SaveType.GoalIn;
			}
		}
		return saveType;
	}
	private float getHeadGKPushedRate(Baller GKBaller)
	{
		if (IFix.WrappersManagerImpl.IsPatched(19801))
		{
			return IFix.WrappersManagerImpl.GetPatch(19801).__Gen_Wrap_131(this, GKBaller);
		}
		var currentBallerShootScore = this.dataRevise.header;
		// Equals getHeadGKSavedRate times 1.8: the keeper's catch value over the header rating,
		// halved, raised by the keeper's two save percentages and lowered by the header's headball
		// percentage. With all three percentages at 0 the multiplier is 1.
		var pushedRate = this.getGKCatchSaves(GKBaller) / currentBallerShootScore / 2 * 1.8f;
		var gkSaveHeadBallPer = GKBaller.data.saveHeadballPer / 100;
		var gkSaveBallPer = GKBaller.data.saveBallPer / 100;
		var currentBallerHeadballPer = this.data.headballPer / 100;
		return pushedRate * ((1 + gkSaveHeadBallPer) * (1 + gkSaveBallPer)) / (1 + currentBallerHeadballPer);
	}
	private float getHeadGKSavedRate(Baller GKBaller)
	{
		if (IFix.WrappersManagerImpl.IsPatched(19800))
		{
			return IFix.WrappersManagerImpl.GetPatch(19800).__Gen_Wrap_131(this, GKBaller);
		}
		// dataRevise comes from syncData, and a higher header rating lowers both the saved and the
		// pushed rate.
		var currentBallerShootScore = this.dataRevise.header;
		var savedRate = this.getGKCatchSaves(GKBaller) / currentBallerShootScore / 2;
		var gkSaveHeadBallPer = GKBaller.data.saveHeadballPer / 100;
		var gkSaveBallPer = GKBaller.data.saveBallPer / 100;
		var currentBallerHeadballPer = this.data.headballPer / 100;
		return savedRate * ((1 + gkSaveHeadBallPer) * (1 + gkSaveBallPer)) / (1 + currentBallerHeadballPer);
	}
	private bool goalIn(float shootDecHp)
	{
		if (IFix.WrappersManagerImpl.IsPatched(36098))
		{
			return IFix.WrappersManagerImpl.GetPatch(36098).__Gen_Wrap_412(this, shootDecHp);
		}
		var isOut = false;
		var gk = this.theOtherTeam.GKBaller;
		// This only decides whether the keeper's hp would run out; gk.hpValue is not changed, and
		// both hit amounts stay in shootDecHpValue and shootExtraDecHpValue.
		this.shootDecHpValue = shootDecHp;
		// shootCriticalStrickPer is a percentage compared with a 0-1 roll; a hit doubles the base
		// amount.
		if (UnityEngine.Random.Range(0.0f, 1.0f) <= (this.data.shootCriticalStrickPer / 100f))
		{
			shootDecHpValue = shootDecHpValue * 2;
		}
		this.tryInvokingPassiveSkill("GoalKeeperSingleBuckleBloodAICondition");
		var limit = gk.data.singleShootScoreLimit;
		if (limit > 0)
		{
			// For this first hit, limit and iceLine are percentages of keeper energy. The extra
			// hit below uses them the same way.
			this.shootDecHpValue = Mathf.Min(shootDecHpValue, limit * gk.data.energy / 100);
		}
		this.tryInvokingPassiveSkill("RestraintConsumptionBloodAICondition");
		var iceLine = gk.data.iceLine;
		// The cap applies before the ice line, so a hit that survives can end above the cap. With
		// energy 1000, limit 20 and iceLine 5, a 300 hit becomes 200 and then 300, while a 40 hit
		// is under 50 and becomes 0.
		if (iceLine > 0)
		{
			if (this.shootDecHpValue < iceLine * gk.data.energy / 100)
			{
				this.shootDecHpValue = 0;
			}
			else
			{
				shootDecHpValue = shootDecHpValue * 1.5f;
			}
		}
		if ((gk.hpValue - shootDecHpValue) <= 0)
		{
			isOut = true;
		}
		this.tryInvokingPassiveSkill("BeheadedAICondition");
		// The extra hit is shootScorePer percent of keeper energy plus shootScoreFix, capped and
		// ice-lined the same way; isOut also becomes true when both hits together reach the
		// keeper's hp.
		shootExtraDecHpValue = gk.data.energy * this.data.shootScorePer / 100 + this.data.shootScoreFix;
		limit = gk.data.singleShootScoreLimit;
		if (limit > 0)
		{
			shootExtraDecHpValue = Mathf.Min(shootExtraDecHpValue, limit * gk.data.energy / 100);
		}
		iceLine = gk.data.iceLine;
		if (iceLine > 0)
		{
			if (shootExtraDecHpValue < iceLine * gk.data.energy / 100)
			{
				shootExtraDecHpValue = 0;
			}
			else
			{
				shootExtraDecHpValue = shootExtraDecHpValue * 1.5f;
			}
		}
		if ((gk.hpValue - shootDecHpValue - shootExtraDecHpValue) <= 0)
		{
			isOut = true;
		}
		return isOut;
	}
	public void cutBallerHp(BloodChangeType bloodChangeType, float oriValue, float actValue, Baller baller, bool showFlyingText = true)
	{
		if (IFix.WrappersManagerImpl.IsPatched(16972))
		{
			IFix.WrappersManagerImpl.GetPatch(16972).__Gen_Wrap_918(this, bloodChangeType, oriValue, actValue, baller, showFlyingText);
			return;
		}
		// The hp of baller changes, not that of this. ADD turns into a negative amount so hp
		// rises, while DECREASE and EXTRADECREASE become positive so it falls; any other type
		// subtracts actValue with its own sign.
		var finalValue = actValue;
		if (bloodChangeType == BloodChangeType.ADD)
		{
			finalValue = -Mathf.Abs(finalValue);
		}
		else if (bloodChangeType == BloodChangeType.DECREASE)
		{
			finalValue = Mathf.Abs(finalValue);
		}
		else if (bloodChangeType == BloodChangeType.EXTRADECREASE)
		{
			finalValue = Mathf.Abs(finalValue);
		}
		var hpValue = baller.hpValue;
		hpValue -= finalValue;
		// hp is clamped to 0..hpMaxValue: at 100 of 120, an ADD of 50 leaves 120.
		hpValue = Mathf.Max(hpValue, 0);
		hpValue = Mathf.Min(hpValue, baller.hpMaxValue);
		baller.hpValue = hpValue;
		if (showFlyingText)
		{
			// The text gets the amount before clamping, raised to at least 1, and oriValue is used
			// only for the text.
			finalValue = Mathf.Max(finalValue, 1);
			baller.showOtherTeamShootScoreFlyingText(bloodChangeType, oriValue, finalValue);
		}
	}
	private float[] limitRange(Baller currentBaller)
	{
		if (IFix.WrappersManagerImpl.IsPatched(19746))
		{
			return IFix.WrappersManagerImpl.GetPatch(19746).__Gen_Wrap_802(this, currentBaller);
		}
		// Returns { max, min }, both grown by dataRevise.shootDistanse and the card's shooting
		// addition; a shootDistanse of 1000 with no addition gives a max of 25 and a min of 14.
		var minDistanceInit = 12.0f;
		var minDistanceIncrease = 0.002f;
		var maxDistanceInit = 22.0f;
		var maxDistanceIncrease = 0.003f;
		var kongfenjiashuzhi = currentBaller.dataRevise.shootDistanse;
		var shootingingDistanseAddition = currentBaller.data.shootingingDistanseAddition;
		var maxDistance = maxDistanceInit + kongfenjiashuzhi * maxDistanceIncrease + shootingingDistanseAddition;
		var minDistance = minDistanceInit + kongfenjiashuzhi * minDistanceIncrease + shootingingDistanseAddition;
		return new float[] { maxDistance, minDistance };
	}
	private float[] freeKickLimitRange(Baller currentBaller)
	{
		if (IFix.WrappersManagerImpl.IsPatched(19969))
		{
			return IFix.WrappersManagerImpl.GetPatch(19969).__Gen_Wrap_802(this, currentBaller);
		}
		// Same { max, min } layout with bases 26 and 14, grown by this baller's shootStrength and
		// freeKickDistanseAddition; a shootStrength of 1000 gives 29 and 16.
		var minDistanceInit = 14.0f;
		var minDistanceIncrease = 0.002f;
		var maxDistanceInit = 26.0f;
		var maxDistanceIncrease = 0.003f;
		var minDistance = minDistanceInit + this.data.shootStrength * minDistanceIncrease + this.data.freeKickDistanseAddition;
		var maxDistance = maxDistanceInit + this.data.shootStrength * maxDistanceIncrease + this.data.freeKickDistanseAddition;
		return new float[] { maxDistance, minDistance };
	}
	/// <summary>
	/// Private accessor over backBlockBaller1_ whose getter and setter each have their own IFix ID.
	/// </summary>
	private Baller backBlockBaller_
	{
		get
		{
			if (IFix.WrappersManagerImpl.IsPatched(19777))
			{
				return IFix.WrappersManagerImpl.GetPatch(19777).__Gen_Wrap_12(this);
			}
			return this.backBlockBaller1_;
		}
		set
		{
			if (IFix.WrappersManagerImpl.IsPatched(19750))
			{
				IFix.WrappersManagerImpl.GetPatch(19750).__Gen_Wrap_7(this, value);
				return;
			}
			this.backBlockBaller1_ = value;
		}
	}
	private string getPassiveSkillAIName(Baller currentBaller)
	{
		if (IFix.WrappersManagerImpl.IsPatched(36099))
		{
			return IFix.WrappersManagerImpl.GetPatch(36099).__Gen_Wrap_45(this, currentBaller);
		}
		// Skills are scanned in order, skipping null entries and those with no current behavior;
		// the first whose behavior is a SingleAI supplies the class name, and with no match the
		// initial empty name is returned.
		string AIName = "";
		var passiveSkill = currentBaller.data.skills;
		for (int i = 0; i < passiveSkill.Length; i++)
		{
			var skill = passiveSkill[i];
			if (skill != null && skill.currentExeBehavior != null && skill.currentExeBehavior.behavior.baseType == AIItemType.SingleAI)
			{
				AIName = skill.currentExeBehavior.behavior.className.ToString();
				break;
			}
		}
		return AIName;
	}
	public void GKAction(SaveType saveType, Vector3 velecity, Vector3 startPoint, Vector3 endPoint, bool isHeadShoot = false)
	{
		if (IFix.WrappersManagerImpl.IsPatched(19782))
		{
			IFix.WrappersManagerImpl.GetPatch(19782).__Gen_Wrap_1059(this, saveType, velecity, startPoint, endPoint, isHeadShoot);
			return;
		}
		// shootNumber counts every shot; shootInGoalAreaNumber counts only HasPushed, HasSaved and
		// GoalIn.
		this.team.teamStatisticData.shootNumber++;
		if (saveType == SaveType.HasPushed || saveType == SaveType.HasSaved || saveType == SaveType.GoalIn)
		{
			this.team.teamStatisticData.shootInGoalAreaNumber++;
		}
		var gk = this.theOtherTeam.GKBaller;
		// gk must be a GoalKeeper for these writes, and every shot field is set before the receive
		// AI below starts, so that AI can read them.
		var goalkeeper = gk as GoalKeeper;
		goalkeeper.isHeadShoot = isHeadShoot;
		goalkeeper.saveType1 = saveType;
		goalkeeper.shootVelecity1 = velecity;
		goalkeeper.shootStartPoint1 = startPoint;
		goalkeeper.shootEndPoint1 = endPoint;
		goalkeeper.lastShootBaller1 = this;
		goalkeeper.shootData = this.shootData;
		// HasSaved, HasPushed and UnSave each map to their own receive AI; every other value,
		// GoalIn included, triggers the Miss one.
		if (saveType == SaveType.HasSaved)
		{
			gk.tryInvokingReceiveAI<GoalKeeperSaveKineticShootBallUnionReceiveAI>();
		}
		else if (saveType == SaveType.HasPushed)
		{
			gk.tryInvokingReceiveAI<GoalKeeperPushKineticShootBallUnionReceiveAI>();
		}
		else if (saveType == SaveType.UnSave)
		{
			gk.tryInvokingReceiveAI<GoalKeeperIgnoreKineticShootBallUnionReceiveAI>();
		}
		else
		{
			gk.tryInvokingReceiveAI<GoalKeeperMissKineticShootBallUnionReceiveAI>();
		}
		// Both effects play the sound of the keeper's first skill. The lion effect needs
		// isShiZiHouNew and a randomShiZiHouRate below doubleRandomRate; checkHeadGKLost resets
		// that rate on the header path.
		if (gk.isShiZiHouNew() && gk.randomShiZiHouRate < gk.data.doubleRandomRate)
		{
			showOrHideBallerFx(gk.transform, true, "lion");
			var soundEffectId = goalkeeper.data.skills[0].soundEffectId;
			CMM.current.playSoundEffectBackup3("Audio/skillAudio/" + soundEffectId.ToString());
		}
		if (gk.isYueZhanYueYong())
		{
			var soundEffectId = goalkeeper.data.skills[0].soundEffectId;
			CMM.current.playSoundEffectBackup3("Audio/skillAudio/" + soundEffectId.ToString());
			// A header adds one to gkCatchSavesAddTimes, and any other shot adds one to
			// gkKickOffAddTimes.
			if (isHeadShoot)
				gk.gkCatchSavesAddTimes++;
			else
				gk.gkKickOffAddTimes++;
			CoreGameManager.current.showSkillEffect(gk.transform, 1170);
		}
	}
	private void showOrHideBallerFx(Transform trans, bool enbale, string name)
	{
		if (IFix.WrappersManagerImpl.IsPatched(19783))
		{
			IFix.WrappersManagerImpl.GetPatch(19783).__Gen_Wrap_690(this, trans, enbale, name);
			return;
		}
		// The first CCFX under trans, inactive ones included, is activated and started with 2;
		// when none exists nothing happens.
		var fx = trans.GetComponentInChildren<CCFX>(true);
		if (fx != null)
		{
			fx.gameObject.SetActive(true);
			fx.Init_Start(2);
		}
	}
	public void GKSaveLongBallAction(Vector3 velecity, Vector3 startPoint, Vector3 endPoint, bool isHeadShoot = false)
	{
		if (IFix.WrappersManagerImpl.IsPatched(18721))
		{
			IFix.WrappersManagerImpl.GetPatch(18721).__Gen_Wrap_773(this, velecity, startPoint, endPoint, isHeadShoot);
			return;
		}
		// Unlike GKAction, this always sends UnSave, counts no statistics and plays no skill
		// effects; the two methods below repeat the same setup and differ only in the receive AI.
		var gk = this.theOtherTeam.GKBaller;
		var goalkeeper = gk as GoalKeeper;
		goalkeeper.isHeadShoot = isHeadShoot;
		goalkeeper.saveType1 = SaveType.UnSave;
		goalkeeper.shootVelecity1 = velecity;
		goalkeeper.shootStartPoint1 = startPoint;
		goalkeeper.shootEndPoint1 = endPoint;
		goalkeeper.lastShootBaller1 = this;
		goalkeeper.shootData = this.shootData;
		gk.tryInvokingReceiveAI<GoalKeeperSaveLongBallUnionReceiveAI>();
	}
	public void GKSaveDribblingBallAction(Vector3 velecity, Vector3 startPoint, Vector3 endPoint, bool isHeadShoot = false)
	{
		if (IFix.WrappersManagerImpl.IsPatched(19049))
		{
			IFix.WrappersManagerImpl.GetPatch(19049).__Gen_Wrap_773(this, velecity, startPoint, endPoint, isHeadShoot);
			return;
		}
		var gk = this.theOtherTeam.GKBaller;
		var goalkeeper = gk as GoalKeeper;
		goalkeeper.isHeadShoot = isHeadShoot;
		goalkeeper.saveType1 = SaveType.UnSave;
		goalkeeper.shootVelecity1 = velecity;
		goalkeeper.shootStartPoint1 = startPoint;
		goalkeeper.shootEndPoint1 = endPoint;
		goalkeeper.lastShootBaller1 = this;
		goalkeeper.shootData = this.shootData;
		gk.tryInvokingReceiveAI<GoalKeeperSaveDribblingBallUnionReceiveAI>();
	}
	public void GKWaitBallAction(Vector3 velecity, Vector3 startPoint, Vector3 endPoint, bool isHeadShoot = false)
	{
		if (IFix.WrappersManagerImpl.IsPatched(18714))
		{
			IFix.WrappersManagerImpl.GetPatch(18714).__Gen_Wrap_773(this, velecity, startPoint, endPoint, isHeadShoot);
			return;
		}
		var gk = this.theOtherTeam.GKBaller;
		var goalkeeper = gk as GoalKeeper;
		goalkeeper.isHeadShoot = isHeadShoot;
		goalkeeper.saveType1 = SaveType.UnSave;
		goalkeeper.shootVelecity1 = velecity;
		goalkeeper.shootStartPoint1 = startPoint;
		goalkeeper.shootEndPoint1 = endPoint;
		goalkeeper.lastShootBaller1 = this;
		goalkeeper.shootData = this.shootData;
		gk.tryInvokingReceiveAI<GoalKeeperWaitBallUnionReceiveAI>();
	}
	public void checkDribblingBall(Vector3 targetPos)
	{
		if (IFix.WrappersManagerImpl.IsPatched(19048))
		{
			IFix.WrappersManagerImpl.GetPatch(19048).__Gen_Wrap_223(this, targetPos);
			return;
		}
		// The keeper gets the dribble from this baller's current position toward targetPos, with
		// the ball's current velocity.
		GKSaveDribblingBallAction(CoreGameManager.current.kFootball.velocity, this.transform.position, targetPos);
	}

	/// <summary>
	/// 持球的手: the bone the ball is parented to when the baller grips it.
	/// </summary>
	public Transform handRoot
	{
		// Falls back to the baller's own transform when the right-hand bone is missing, so a
		// gripped ball then sits at the root.
		get { return rightHandTransform != null ? rightHandTransform : transform; }
	}

	/// <summary>
	/// World position where a gripped ball sits: the gripping hand.
	/// </summary>
	public Vector3 GetGripBallWorldPos()
	{
		return handRoot.position;
	}

	/// <summary>
	/// Keeps an x coordinate on the pitch: it is clamped to the touchlines.
	/// </summary>
	public float adjustTransformX(float x)
	{
		// A Width of 68 clamps x to -34..34; only x is touched.
		float halfWidth = GM.current.field.Width * 0.5f;
		return Mathf.Clamp(x, -halfWidth, halfWidth);
	}

	public bool IsPlayingAnimationState(string stateName)
	{
		// Only layer 0 is checked; IsName accepts a state's name or its full path, and during a
		// transition the current info describes the state being left.
		return animator.GetCurrentAnimatorStateInfo(0).IsName(stateName);
	}

	/// <summary>
	/// The ball has been put in this baller's hand: he holds it, and the ball collider is off
	/// ("held") as everywhere in the match.
	/// </summary>
	public void BallGripSetOn()
	{
		// The holder is recorded before the ball's collider is switched off.
		CoreGameManager.current.lastHoldingBaller = this;
		CoreGameManager.current.football.setColliderEnabled(false);
	}
}
