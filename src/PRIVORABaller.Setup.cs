/*
 * Sets up one football player character and settles some of its match results. Init_Start finds
 * the colliders and humanoid bones. syncData copies the card stats, and syncRealData turns them
 * into movement and distance limits. initHPValue then sets stamina and how fast it is lost against
 * the other team, so the call order is syncData, syncRealData, initHPValue. The positioning
 * methods place the player and build its activity scope. For a header, getHeadShootResult combines
 * distance bands with random rolls against keeper save and push rates to give a PRIVORASaveType.
 * headShootBall hands that result to GKAction, which loads the shot onto the opposing keeper and
 * fires the matching receive AI. goalIn and cutBallerHp work out stamina damage.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;

public partial class PRIVORABaller : PRIVORACharacter
{
    public bool isColliding(PRIVORABaller other)
    {
        var myCorrectedPos = this.transform.position;
    	var otherCorrectedPos = other.transform.position;
    	// The collision test uses only the first collider, which is cast to CapsuleCollider and
    	// would throw for any other type. Radii are scaled by the x scale and compared in world
    	// distance, so a baller's height does not count.
    	float tSumRadius = this.transform.localScale.x * ((CapsuleCollider)this.allColliders_[0]).radius + other.transform.localScale.x * ((CapsuleCollider)other.allColliders_[0]).radius;
    	float tDis = (myCorrectedPos - otherCorrectedPos).magnitude;
        // Example: two ballers with x scale 1 and capsule radius 0.5 give a radius sum of 1.0, so
        // they collide at a centre distance of 1.0 or less.
        return tDis <= tSumRadius;
    }

    /// <summary>
    /// True when the ball is within 0.3 of either foot bone and lower than 0.2 in world height. The
    /// foot transforms are only set in Init_Start, so this must not run before it.
    /// </summary>
    public bool isColliding(PRIVORAFootball football)
    {
        var position = football.transform.position;
        return ((Vector3.Distance(position, leftFootTransform.position) < 0.3f) || (Vector3.Distance(position, rightFootTransform.position) < 0.3f)) && position.y < 0.2f;
    }

    protected override void Init_Start()
    {
            base.Init_Start();
        flowLight = GetComponent<PRIVORAFlowLight>();
        // Colliders are gathered from children only when no array was assigned beforehand, so an
        // array set earlier is kept as it is.
        if(allColliders_ == null)
        {
            allColliders_ = GetComponentsInChildren<Collider>();
        }

        moveTarget_ = new Vector3(-999f, -999f, -999f);
        footsteps = this.PRIVORAGetComponentInChildren<Transform>("Bip001 Footsteps");
        //运动员对象骨骼数据的初始化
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
        //运动员对象状态的初始化
        onGround = true;
        // The look target is read from the game manager's football, so that ball must already
        // exist when this start step runs.
        lookTarget = PRIVORACoreGameManager.current.football.transform;
        //运动员基本状态的初始化
        gradeData = new PRIVORABallerGradeData();
        statisticData = new PRIVORAMatchStatisticsData();
        shootData = new PRIVORAShootData();
        footballAvatar_ = this.PRIVORAGetAnyComponent<PRIVORAFootballAvatar>();
    }

    /// <summary>
    /// The passed object is kept as the live data, while baseData and dataTemp are separate objects
    /// made by clone. The revise objects are built after the fields they may read are set.
    /// </summary>
    public void syncData(PRIVORACardData data)
    {
        this.data = data;
		this.baseData = data.clone<PRIVORACardData>();
		
		dataRevise = new PRIVORACardDataRevise(this);
		dataTemp = data.clone<PRIVORACardData>();
		dataTempRevise = new PRIVORACardDataTempRevise(this);
    }

	/// <summary>
	/// realData is created only on the first call and is reused afterwards. The min factors below
	/// are multiplied in place, so each further call scales them again.
	/// </summary>
	public void syncRealData()
    {
		if (realData == null)
        {
			realData = new PRIVORABallerLimitData();
		}

		// The upper run factor is scaled by speed over the maximum speed, then clamped by the same
		// range. Example: speed 80 of 100 turns a max of 1.5 into 1.2 before the clamp.
		realData.runVelecityFactorRange.max = realData.runVelecityFactorRange.clamp(realData.runVelecityFactorRange.max * data.speed / PRIVORACoreGameManager.current.dataValueMax.speed);

        realData.fullTurn = data.dribbling / PRIVORACoreGameManager.current.dataValueMax.dribbling; // 转身速度
		// With r as dribbling over the maximum dribbling, the factor is 2 - (1 + r) / 2 = 1.5 - r
		// / 2. So r = 1 leaves the min unchanged and r = 0 multiplies it by 1.5.
		realData.breakBallVelocityFactor.min *= 2 - ((1 + (data.dribbling / PRIVORACoreGameManager.current.dataValueMax.dribbling)) / 2);
		// Here the min is multiplied by 1 + r. Example: r = 0.5 gives a factor of 1.5.
		realData.breakBallJumpVelocityFactor.min *= 1 + (data.dribbling / PRIVORACoreGameManager.current.dataValueMax.dribbling);

		var shootStrengthFactor = data.shootStrength / PRIVORACoreGameManager.current.dataValueMax.shootStrength;

		//射门距离基础
		realData.shootDistance.min = Mathf.Max(0.7f, shootStrengthFactor) * DFCGM.current.field.GoalAreaWidth;
		realData.shootDistance.max = Mathf.Max(0.9f, shootStrengthFactor * 1.2f) * DFCGM.current.field.GoalAreaWidth;

		// The atan input (s - M) / (s + M) * 10 lies between -10 and 10 for non-negative stats, so
		// the top velocity stays within about 9 ± 2.81. Example: s = M gives 9. s = M / 2 gives
		// atan(-3.33) ≈ -1.28, times 1.91 ≈ -2.44, so about 6.56.
		realData.currentMaxVelocity = 9 + Mathf.Atan((data.speed - PRIVORACoreGameManager.current.dataValueMax.speed) / (data.speed + PRIVORACoreGameManager.current.dataValueMax.speed) * 10) * 1.91f;
		// runValue is 0.8 when spot equals its maximum and 0.6 when spot is 0. It only reaches the
		// 1.0 cap when spot exceeds twice the maximum.
		realData.runValue = Mathf.Min(0.8f + 0.2f * (data.spot - PRIVORACoreGameManager.current.dataValueMax.spot) / PRIVORACoreGameManager.current.dataValueMax.spot, 1.0f);
        //token  盯人搜索球员时候得球距离
		realData.currentMaxShooterDistance = Mathf.Min(28 + 15 * (data.shootStrength - PRIVORACoreGameManager.current.dataValueMax.shootStrength) / PRIVORACoreGameManager.current.dataValueMax.shootStrength, 38);
        //token 同上 传球
        realData.currentMaxPasserDistance = Mathf.Min(35+15 * (data.passBall - PRIVORACoreGameManager.current.dataValueMax.passBall) / PRIVORACoreGameManager.current.dataValueMax.passBall, 50);
		// The shooter distance is 28 at the maximum stat and 13 at zero, capped at 38. The passer
		// distance is 35 and 20, capped at 50. Both are copied in here, and the shot copy replaces
		// the shootDistance.max computed above.
		realData.passDistance.max = realData.currentMaxPasserDistance;
		realData.shootDistance.max = realData.currentMaxShooterDistance;

		
		//射门距离 受射门技术加成
		realData.passDistance.max += data.passingDistanseAddition;
		// The card additions are applied after the caps, so the final maxima can go past 38 or 50.
		realData.shootDistance.max += data.shootingingDistanseAddition;

		// shootPower is a range whose two ends both equal the final shootDistance.max.
		realData.shootPower = new PRIVORARangeData(realData.shootDistance.max, realData.shootDistance.max);
	}

	public void initHPValue() {
		// This needs realData from syncRealData, dataRevise from syncData and both teams' totals.
		// The loss per metre grows with the opponent's total, so a total of 10000 gives 0.5. The
		// 1f factors make the ability ratio a float division. Example: 900 against 1000 gives 0.9,
		// which falls in the 0.8333333 to 1 band, so the extra ratio is 1.05. A negative ratio
		// matches no band, and loseHPExtRatio keeps its earlier value.
		realData.everyMetreLoseHPRatio = 0.00005f * theOtherTeam.totalAbilityValue;

        //计算系数，我方总能力/对方总能力
		var extraRatio = (team.totalAbilityValue * 1f / (theOtherTeam.totalAbilityValue * 1f));
        //如果系数属于0-0.5
		if (extraRatio >= 0 && extraRatio < 0.5f) {
            //我方减少的体力为 2 /对方减少的体力
			realData.loseHPExtRatio = 2.0f;
            //如果系数属于0.5-0.8333333
		} else if (extraRatio >= 0.5 && extraRatio < 0.8333333f) {
            //我方减少的体力为 1.5 /对方减少的体力
			realData.loseHPExtRatio = 1.5f;
            //如果系数属于0.8333333-1
		} else if (extraRatio >= 0.8333333f && extraRatio < 1.0f) {
            //我方减少的体力为 1.05 /对方减少的体力
			realData.loseHPExtRatio = 1.05f;
            //如果系数属于1-1.2
		} else if (extraRatio >= 1.0f && extraRatio < 1.2f) {
            //我方减少的体力为 0.95238096 /对方减少的体力
			realData.loseHPExtRatio = 0.95238096f;
            // 如果系数属于1.2-2
		} else if (extraRatio >= 1.2f && extraRatio < 2.0f) {
            //我方减少的体力为 0.66666666667 /对方减少的体力
            realData.loseHPExtRatio = 0.6666667f;
            //如果系数大于等于2
		} else if (extraRatio >= 2.0f) {
            //我方减少的体力为 0.5 /对方减少的体力
			realData.loseHPExtRatio = 0.5f;
		}

        //球员体力为 球衣上显示的体力值 * hpRate
		hpValue = data.energy * hpRate;
        //最大体力等于球衣上显示的体力值
		hpMaxValue = data.energy;
        //上一次体力等于当前体力
		lastHpValue = hpValue;

		// dataRevise.init runs last, after the stamina fields and loss ratios are set.
		dataRevise.init();
	}


    /// <summary>
    /// 按位置重设球员的初始跑位
    /// </summary>
    public void resetInitPosition()
    {
        transform.position = formationPosition;
        float factor = 1;
        // factor is -1 when attacking left to right and +1 otherwise. It decides which side of the
        // centre line the z offsets below point to.
        if (team.directionOfAttack == PRIVORADirectionOfAttack.FromLeftToRight)
        {
            factor = -1;
        }
        if (positionType == PRIVORACardPostionMini.ST)
        {
            // A striker keeps its formation x and y and sits one centre-circle radius from the
            // centre line along z.
            transform.position = new Vector3(formationPosition.x, formationPosition.y, -factor * DFCGM.current.field.CerterRadius);
        }
        else if (positionType == PRIVORACardPostionMini.M)
        {
            float ratio = 1.5f;
            if (team == PRIVORACoreGameManager.current.currentDefensingTeam)
            {
                // Midfielders on the defending team stand farther out, at 1.8 radii instead of
                // 1.5. Example: a radius of 9.15 gives about 16.5 instead of about 13.7.
                ratio = 1.8f;
            }
            // The offset is reversed for a midfielder whose formation x is inside the centre
            // radius and whose formation z is positive.
            var dirCorrectFactor = Mathf.Abs(formationPosition.x) < DFCGM.current.field.CerterRadius && formationPosition.z > 0 ? -1 : 1;
            transform.position = new Vector3(formationPosition.x, formationPosition.y, dirCorrectFactor * factor * DFCGM.current.field.CerterRadius * ratio);
        }
        else if (positionType == PRIVORACardPostionMini.B)
        {
            // Defenders are moved half a radius along z from their formation spot, in the
            // direction set by factor.
            transform.position = formationPosition + Vector3.forward * DFCGM.current.field.CerterRadius * 0.5f * factor;
        }
        else
        {
            transform.position = formationPosition;
        }
        // The final check mirrors z so that a right-to-left team stays at z ≥ 0 and a
        // left-to-right team at z ≤ 0. The mirrored position also has its y set to 0.
        if (team.directionOfAttack == PRIVORADirectionOfAttack.FromRightToLeft)
        {
            if (transform.position.z < 0)
            {
                transform.position = new Vector3(transform.position.x, 0, -transform.position.z);
            }
        }
        else if (team.directionOfAttack == PRIVORADirectionOfAttack.FromLeftToRight)
        {
            if (transform.position.z > 0)
            {
                transform.position = new Vector3(transform.position.x, 0, -transform.position.z);
            }
        }
    }
    /// <summary>
    /// 按坐标重设球员的初始跑位
    /// </summary>
    /// <param name="pos"></param>
    public void setInitPosition(Vector3 pos)
	{
        // Both the fixed and the dynamic formation positions start at pos, and the position type
        // is taken from the new scope, not given by the caller.
        dynamicFormationPosition = formationPosition = pos;
		transform.position = pos;
		scopeOfActivities = new PRIVORAScopeOfBaller(pos, team);
		positionType = scopeOfActivities.basePositionType;
	}

    /// <summary>
    /// 初始化球员的基本信息
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="format"></param>
    /// <param name="appearancePos"></param>
	public void setInitPosition(Vector3 pos, PRIVORAFormationPosInfo format, Vector3 appearancePos)
    {
        // The formation position is pos, but the body is placed at appearancePos. It is then
        // turned 90 degrees further about y from its current rotation.
        dynamicFormationPosition = formationPosition = pos;
        formationPosInfo = format;
        scopeOfActivities = new PRIVORAScopeOfBaller(pos, format, team, this.name);
        scopeOfActivities.ID = this.index;
        myDefenseScopeID = scopeOfActivities.ID;
        transform.position = appearancePos;
        transform.rotation = Quaternion.Euler(transform.eulerAngles + new Vector3(0, -90, 0));
        //mark 确定球员为哪个位置
        positionType = PRIVORACardPositionExtend.mini(formationPosInfo.cardPosition);
        // attackScope is the first entry matching both the team's attack tactic aiId and this card
        // position. FirstOrDefault gives null when none matches.
        attackScope = team.data.lineup.attackScopes.FirstOrDefault(a => a.aiId == team.data.lineup.tacticsAttack.aiId && a.cardPosition == formationPosInfo.cardPosition);
    }

    /// <summary>
    /// 设置球员活动范围
    /// </summary>
    /// <param name="initPos"></param>
    /// <param name="format"></param>
    /// <param name="sysDiskData"></param>
    public void setScope(Vector3 initPos,PRIVORAFormationPosInfo format, PRIVORASysDiskData sysDiskData)
    {
        // This reuses the existing scopeOfActivities, so setInitPosition must have created it
        // first. attackScope is matched on formationPosInfo from setInitPosition, not on the
        // format passed here.
        scopeOfActivities.setScopeOfBaller(initPos, format, team, this.name, sysDiskData);
        scopeOfActivities.ID = this.index;

        myDefenseScopeID = scopeOfActivities.ID;

        positionType = scopeOfActivities.basePositionType;

        attackScope = team.data.lineup.attackScopes.FirstOrDefault(a => a.aiId == team.data.lineup.tacticsAttack.aiId && a.cardPosition == formationPosInfo.cardPosition);
    }

    public void SetDribblingTarget(PRIVORAFootball football, PRIVORABaller currentBaller)
    {
    }

    /// <summary>
    /// Tests the feet of currentBaller, not this baller. The 0.2 reach is tighter than the 0.3 used
    /// by isColliding for the football, and ball height is not checked.
    /// </summary>
    public bool IsKicking(PRIVORABaller currentBaller)
    {
        var football = PRIVORACoreGameManager.current.football;
        return Vector3.Distance(currentBaller.leftFootTransform.position, football.transform.position) <= 0.2f ||
        Vector3.Distance(currentBaller.rightFootTransform.position, football.transform.position) <= 0.2f;
    }

    /// <summary>
    /// 将动态阵型位置限制在球员活动范围内
    /// </summary>
    public void clampDynamicFormationPosition()
    {
        // Clamps x and z into the rectangle from leftBottom to rightTop. Example: x = 30 with a
        // range of -10 to 20 becomes 20. The Min steps run last, so they decide the result if
        // leftBottom lies beyond rightTop.
        dynamicFormationPosition.x = Mathf.Max(scopeOfActivities.leftBottom.x, dynamicFormationPosition.x);
        dynamicFormationPosition.z = Mathf.Max(scopeOfActivities.leftBottom.z, dynamicFormationPosition.z);
        dynamicFormationPosition.x = Mathf.Min(scopeOfActivities.rightTop.x, dynamicFormationPosition.x);
        dynamicFormationPosition.z = Mathf.Min(scopeOfActivities.rightTop.z, dynamicFormationPosition.z);
    }

    /// <summary>
    /// call back of PRIVORAHeadShootBallBallerSkillAI,球员进行的头球射门动画，调用后球员的动作跳转为射门
    /// </summary>
    /// <param name="tSaveType"></param>
    public void headShootBall(PRIVORASaveType tSaveType, float flytime = -1)
    {
        // isUseOtherSHootAudio works once: when it is set, the header sound is skipped for that
        // shot and the flag is cleared.
        if (!isUseOtherSHootAudio)
        {
            CMM.current.playSoundEffect("Audio/headShoot");
        }
        else
        {
            isUseOtherSHootAudio = false;
        }
        // In these three cases the result is forced to GoalIn before the shooting point is chosen,
        // so the ball aim and the keeper both follow the forced result.
        if (team == PRIVORACoreGameManager.current.teamA && PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.YoungCup)//青训赛训练射门
        {
            tSaveType = PRIVORASaveType.GoalIn;
        }
        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameDownPassCenter)
        {
            tSaveType = PRIVORASaveType.GoalIn;
        }
        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainLongPassBall)
        {
            tSaveType = PRIVORASaveType.GoalIn;
        }
        Vector3 shootingPoint = getShootingPoint(tSaveType);
        var kFootball = PRIVORACoreGameManager.current.kFootball;

        // The skill check runs before the kick is applied.
        checkSkillTaiShanYaDing();

        headShootKickBall(shootingPoint, flytime);

        // kFootball.velocity is read here, after headShootKickBall, so the keeper gets the
        // post-kick velocity. The start point is 0.3 above the head bone.
        GKAction(tSaveType, kFootball.velocity, headTranform.position + new Vector3(0, 0.30f, 0), shootingPoint,true);


        PRIVORACoreGameManager.current.lastKickedBaller = this;
    }
    /// <summary>
    /// 检测头球射门结果
    /// </summary>
    public PRIVORASaveType getHeadShootResult()
    {
        // limitRange returns the larger value first, then the smaller. The distance is measured to
        // the opponent goalmouth centre. A distance exactly equal to tMinRange takes the first
        // branch.
        PRIVORASaveType tSaveType = PRIVORASaveType.UnSave;
        float[] tLimiteRang = limitRange(this);
        float tMaxRange = tLimiteRang[0];
        float tMinRange = tLimiteRang[1];
        float tBallerDisToGoalKeeper = Vector3.Distance(transform.position, theOtherTeam.goalmouthCenterPoint);

        shootAngle = getAng();

        if (tBallerDisToGoalKeeper <= tMinRange)
        {
            if (shootAngle >= 100)
            {
                tSaveType = checkHeadGKLost();
            }
            else
            {
                // Random.Range(1, 101) on ints gives 1 to 100, so the roll is 0.01 to 1.00.
                // Example: shootOutRange 0.6 sends 40 of the 100 values to UnSave, and the rest go
                // on to the keeper check.
                if (UnityEngine.Random.Range(1, 101) / 100.0f > shootOutRange(tMinRange, tMaxRange, tBallerDisToGoalKeeper, shootAngle))
                {
                    tSaveType = PRIVORASaveType.UnSave;
                }
                else
                {
                    tSaveType = checkHeadGKLost();
                }
            }
        }
        else if (tBallerDisToGoalKeeper >= tMinRange && tBallerDisToGoalKeeper <= tMaxRange)
        {
            if (UnityEngine.Random.Range(1, 101) / 100.0f > shootOutRange(tMinRange, tMaxRange, tBallerDisToGoalKeeper, shootAngle))
            {
                tSaveType = PRIVORASaveType.UnSave;
            }
            else
            {
                tSaveType = checkHeadGKLost();
            }
        }
        else
        {
            tSaveType = PRIVORASaveType.UnSave;
        }
        // This override runs after all the rolls, so the keeper check and its recorded data still
        // happen even though the result is replaced.
        if (team == PRIVORACoreGameManager.current.teamA && DFCGM.current.PRIVORAPlayerClub != null && DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.Novice)
        {
            tSaveType = PRIVORASaveType.GoalIn;
        }
        return tSaveType; ;
    }

    private PRIVORASaveType checkHeadGKLost()
    {
        PRIVORASaveType tMyResultType = PRIVORASaveType.UnSave;
        PRIVORABaller tGKBaller = theOtherTeam.GKBaller;
        // The keeper's random rate is reset before this shot is judged. GKAction later compares
        // that rate for the lion effect.
        tGKBaller.resetRandomShiZiHouRate();
        bool isGKmissAttackBall = isGKLost();
        float tShootRandom = getshootRandom() / 100.0f;
        float tSaveBallRandom = getHeadGKSavedRate(tGKBaller);
        float tPushBallRandom = getHeadGKPushedRate(tGKBaller);
        tSaveBallRandom = getGKSavedRateWithPushRate(tSaveBallRandom, tPushBallRandom, tGKBaller);

        // The rolls are submitted before the outcome is picked, whatever the result turns out to
        // be.
        addSubmitMatchData(PRIVORACheckType.Head, isGKmissAttackBall, tShootRandom, tSaveBallRandom, tPushBallRandom);

        // A keeper miss wins first. After that, save is tested before push, so a push happens only
        // when the roll lies above the save rate and at or below the push rate. Example: roll 0.3,
        // save 0.25, push 0.4 gives HasPushed. If the push rate is not above the save rate,
        // HasPushed cannot occur.
        if (isGKmissAttackBall)
        {
            tMyResultType = PRIVORASaveType.GoalIn;
        }
        else if (tShootRandom <= tSaveBallRandom)
        {
            tMyResultType = PRIVORASaveType.HasSaved;
        }
        else if (tShootRandom <= tPushBallRandom)
        {
            tMyResultType = PRIVORASaveType.HasPushed;
        }
        else
        {
            tMyResultType = PRIVORASaveType.GoalIn;
        }
        if (tMyResultType == PRIVORASaveType.GoalIn && this.team == PRIVORACoreGameManager.current.teamA)
        {
            // The save-rate record is written only for teamA goals.
            PRIVORACoreGameManager.current.saveMatchSaveRate(PRIVORACheckShootType.Head, this, tGKBaller, tShootRandom, isGKmissAttackBall, tSaveBallRandom, tPushBallRandom, tMyResultType);
        }
        return tMyResultType;
    }

    private float getHeadGKPushedRate(PRIVORABaller GKBaller)
    {
        // The base is the keeper's catch value over the header stat, halved, times 1.8. It is then
        // divided by (1 + keeper saveBallPer / 100) and (1 + headballPer / 100). Example: base 0.9
        // with 20 and 50 gives 0.9 / 1.2 / 1.5 = 0.5.
        float tPushedRate = getGKCatchSaves(GKBaller) / dataRevise.header / 2 * 1.8f;
        float tSaveRate = GKBaller.data.saveBallPer / 100;
        float tKickRate = data.headballPer / 100;
        return tPushedRate / (1 + tSaveRate) / (1 + tKickRate);
    }

    private float getHeadGKSavedRate(PRIVORABaller GKBaller)
    {
        // With s as half the catch value over the header stat, the rate is s(1 + p)(1 + h) / (1 +
        // k) + s·t. Example: s 0.3, p 0.1, h 0.2, k 0.5, t 0.1 gives 0.264 + 0.03 = 0.294.
        float tSaveRate = getGKCatchSaves(GKBaller) / dataRevise.header / 2;
        float tPerfectSaveRate = GKBaller.data.saveHeadballPer / 100;
        float tHeadSaveRate = GKBaller.data.saveBallPer / 100;
        float tTeamSaveRate = GKBaller.data.coachSaveBallPer / 100;
        float tKickRate = data.headballPer / 100;
        return (tSaveRate * (1 + tPerfectSaveRate) * (1 + tHeadSaveRate) / (1 + tKickRate) + tSaveRate * tTeamSaveRate);
    }
    /*
     *  此函数为“被守门员”阻挡射门
     */
    bool goalIn(float shootDecHp)
    {
        // This only computes damage and stores it in shootDecHpValue and shootExtraDecHpValue; it
        // does not change the keeper's hp. Passive skills are invoked at fixed points between the
        // steps, so the order of those calls decides what they can see and change. Once isGoal
        // becomes true it stays true.
        bool isGoal = false;
        PRIVORABaller gkBaller = theOtherTeam.GKBaller;
        shootDecHpValue = shootDecHp;

        //暴击加成
        if (UnityEngine.Random.Range(0.0f, 1.0f) <= (data.shootCriticalStrickPer * 1.0f) / (100 * 1.0f))
            shootDecHpValue = shootDecHpValue * 2;

        //对方守门员单次伤害百分比
        tryInvokingPassiveSkill("GoalKeeperSingleBuckleBloodAICondition");

        //减伤
        float reducePer = gkBaller.data.singleShootScoreLimit;
        if (reducePer > 0)
        {
            // The cap is applied before the iceLine step. Example: energy 1000 and a limit of 10
            // cap the damage at 100, but a later ×1.5 can raise it to 150.
            shootDecHpValue = Mathf.Min(shootDecHpValue, reducePer * gkBaller.data.energy / 100);
        }
        //爆种
        tryInvokingPassiveSkill("RestraintConsumptionBloodAICondition");

        //冰线加成
        float suckingPerMax = gkBaller.data.iceLine;
        if (suckingPerMax > 0)
        {

            // Example: energy 1000 and iceLine 5 set the threshold at 50. A damage of 40 drops to
            // 0, and a damage of 60 becomes 90.
            if (shootDecHpValue < suckingPerMax * gkBaller.data.energy / 100)
            {
                shootDecHpValue = 0;
            }
            else
            {
                shootDecHpValue = shootDecHpValue * 1.5f;
            }
        }
        if (gkBaller.hpValue - shootDecHpValue <= 0)
        {
            isGoal = true;
        }
        //转移伤害
        tryInvokingPassiveSkill("BeheadedAICondition");

        // The extra damage is a percent of the keeper's energy plus a fixed amount. The critical
        // doubling above does not apply to it.
        shootExtraDecHpValue = gkBaller.data.energy * data.shootScorePer / 100.0f + data.shootScoreFix;
        reducePer = gkBaller.data.singleShootScoreLimit;
        if (reducePer > 0)
        {
            // The same cap as above: singleShootScoreLimit percent of the keeper's energy.
            shootExtraDecHpValue = Mathf.Min(shootExtraDecHpValue, reducePer * gkBaller.data.energy / 100);
        }
        suckingPerMax = gkBaller.data.iceLine;
        if (suckingPerMax > 0)
        {

            // The same threshold as above: iceLine percent of the keeper's energy.
            if (shootExtraDecHpValue < suckingPerMax * gkBaller.data.energy / 100)
            {
                shootExtraDecHpValue = 0;
            }
            else
            {
                shootExtraDecHpValue = shootExtraDecHpValue * 1.5f;
            }
        }
        // The goal test uses both damages together against the keeper's current hp.
        if (gkBaller.hpValue - shootDecHpValue - shootExtraDecHpValue <= 0)
        {
            isGoal = true;
        }
        return isGoal;
    }

    /// <summary>
    /// valueToSet is subtracted from hp, so ADD is turned negative and both decrease types are made
    /// positive, whatever sign the caller used.
    /// </summary>
    public void cutBallerHp(PRIVORABloodChangeType bloodChangeType, float oriValue, float actValue, PRIVORABaller baller, bool showFlyingText = true)
    {
        float valueToSet = actValue;

        //体力值最少会保留最少1点（扣血）
        if (bloodChangeType == PRIVORABloodChangeType.DECREASE && baller.data.lowHPPer > 0)
        {
//           消除上限对效果的影响
            float lowHPPer = baller.data.lowHPPer / 100;
            // The floor applies only to DECREASE, not to EXTRADECREASE. Example: energy 1000 with
            // lowHPPer 10 gives a floor of 100, so hp 150 hit for 80 loses only 50 and ends at
            // 100. If hp is already below the floor, the loss becomes 0.
            float minHpValue = baller.data.energy * lowHPPer;
            float offsetValue = Mathf.Abs(valueToSet);
            if (baller.hpValue - offsetValue < minHpValue)
            {
                valueToSet = baller.hpValue - minHpValue;
                if (valueToSet < 0)
                {
                    valueToSet = 0;
                }
            }
        }
        if (bloodChangeType == PRIVORABloodChangeType.ADD)
        {
            valueToSet = -Mathf.Abs(valueToSet);
        }
        else if (bloodChangeType == PRIVORABloodChangeType.DECREASE)
        {
            valueToSet = Mathf.Abs(valueToSet);
        }
        else if (bloodChangeType == PRIVORABloodChangeType.EXTRADECREASE)
        {
            valueToSet = Mathf.Abs(valueToSet);
        }
        float targetValue = baller.hpValue;
        targetValue -= valueToSet;
        if (bloodChangeType == PRIVORABloodChangeType.ADD)
        {
            // When hp already exceeds its maximum, an ADD leaves it as it is. Otherwise the heal
            // is capped at hpMaxValue.
            if (baller.hpValue > baller.hpMaxValue)
            {

            }
            else if (targetValue > baller.hpMaxValue)
            {
                baller.hpValue = baller.hpMaxValue;
            }
            else
            {
                baller.hpValue = targetValue;
            }

        }
        else
        {
            // Any decrease stops at 0 hp.
            if (targetValue < 0)
                targetValue = 0;
            baller.hpValue = targetValue;

        }
        if (showFlyingText)
        {
            // The flying text gets at least 1, so values below 1 are shown as 1.
            valueToSet = Mathf.Max(valueToSet, 1);
            baller.showOtherTeamShootScoreFlyingText(bloodChangeType, oriValue, valueToSet);
        }
    }

    /// <summary>
    /// Returns [max, min]. Example: shootDistanse 1000 with additions totalling 2 gives max 22 + 3
    /// + 2 = 27 and min 12 + 2 + 2 = 16.
    /// </summary>
    float[] limitRange(PRIVORABaller currentBaller)
    {
        float tminValue = 12f;//表格角球小于这个距离停止射门
        float tDistanseRate = 0.002f;
        float tMaxMaxValue =  22;//表格角球大于这个距离停止射门
        float tMaxDistanseRate = 0.003f;
        float tShootStrength = currentBaller.dataRevise.shootDistanse;
        float tShootingDis = currentBaller.data.shootingingDistanseAddition + currentBaller.data.coachShootingingDistanseAddition;
        float tMaxRange = tMaxMaxValue + tShootStrength * tMaxDistanseRate + tShootingDis;
        float tMinRange = tminValue + tShootStrength * tDistanseRate + tShootingDis;
        return new float[] { tMaxRange,tMinRange};
    }

    float[] freeKickLimitRange(PRIVORABaller currentBaller)
    {
        float tminValue = 14f;//任意球小于这个距离停止射门
        float tDistanseRate = 0.002f;
        float tMaxMaxValue = 26;//任意球大于这个距离停止射门
        float tMaxDistanseRate = 0.003f;
        // Index 0 of the result holds the value built from 26 and index 1 the one from 14, the
        // same larger-first order as limitRange. This reads this baller's data, not
        // currentBaller's.
        float tMaxRange = tminValue + data.shootStrength * tDistanseRate + data.freeKickDistanseAddition;
        float tMinRange = tMaxMaxValue + data.shootStrength * tMaxDistanseRate + data.freeKickDistanseAddition;
        return new float[] { tMinRange, tMaxRange };
    }
    
    private PRIVORABaller backBlockBaller_
    {
        get
        {
            return backBlockBaller1_;
        }
        set
        {
            backBlockBaller1_ = value;
        }
    }

    /// <summary>
    /// Returns the class name of the first skill whose current behavior has base type
    /// PRIVORASingleAI, or an empty string if none does. A null skills array throws at Length.
    /// </summary>
    private string getPassiveSkillAIName(PRIVORABaller currentBaller)
    {
        string tPassSkillAIName = "";
        PRIVORACardSkill[] skills1 = currentBaller.data.skills;
        for (int i = 0; i < skills1.Length; i++)
        {
            PRIVORACardSkill skill = skills1[i];
            if (skill != null && skill.currentExeBehavior != null && skill.currentExeBehavior.behavior.baseType == DFCAIItemType.PRIVORASingleAI)
            {
                tPassSkillAIName = skill.currentExeBehavior.behavior.className.ToString();
                break;
            }
        }
        return tPassSkillAIName;
    }


    public void GKAction(PRIVORASaveType saveType, Vector3 velecity, Vector3 startPoint,Vector3 endPoint,bool isHeadShoot = false)
    {
        // Every call counts as a shot. Saved, pushed and goal results also count as on target, but
        // UnSave does not.
        team.teamStatisticData.shootNumber++;
        if (saveType == PRIVORASaveType.HasPushed || saveType == PRIVORASaveType.HasSaved || saveType == PRIVORASaveType.GoalIn)
        {
            team.teamStatisticData.shootInGoalAreaNumber++;
        }
        PRIVORABaller baller = theOtherTeam.GKBaller;
        // This cast gives null if the opposing GKBaller is not a PRIVORAGoalKeeper, and the
        // assignments that follow would then throw.
        PRIVORAGoalKeeper GK = baller as PRIVORAGoalKeeper;
        // The keeper fields are filled before the receive AI is fired, so the AI reads this shot's
        // data.
        GK.isHeadShoot = isHeadShoot;
        GK.saveType1 = saveType;
        GK.shootVelecity1 = velecity;
        GK.shootStartPoint1 = startPoint;
        GK.shootEndPoint1 = endPoint;
        GK.lastShootBaller1 = this;
        GK.shootData = shootData;
        if (saveType == PRIVORASaveType.HasSaved)
        {
            baller.tryInvokingReceiveAI<PRIVORAGoalKeeperSaveKineticShootBallUnionReceiveAI>();


        }
        else if (saveType == PRIVORASaveType.HasPushed)
        {
            baller.tryInvokingReceiveAI<PRIVORAGoalKeeperPushKineticShootBallUnionReceiveAI>();

        }
        else if (saveType == PRIVORASaveType.UnSave)
        {
            baller.tryInvokingReceiveAI<PRIVORAGoalKeeperIgnoreKineticShootBallUnionReceiveAI>();
        }
        else
        {
            // Every other save type, GoalIn included, goes to the miss AI.
            baller.tryInvokingReceiveAI<PRIVORAGoalKeeperMissKineticShootBallUnionReceiveAI>();
        }


        // The lion effect fires when the keeper has the skill and the rate reset in
        // checkHeadGKLost is below doubleRandomRate. The sound id comes from the keeper's first
        // skill.
        if (baller.isShiZiHouNew() && baller.randomShiZiHouRate < baller.data.doubleRandomRate)
        {
            showOrHideBallerFx(baller.transform, true, "lion");
            string tLionAudio = GK.data.skills[0].soundEffectId;
            CMM.current.playSoundEffectBackup3("Audio/skillAudio/" + tLionAudio);
        }
    }
    private void showOrHideBallerFx(Transform trans, bool enbale, string name)
    {
        // GetComponentInChildren with true also finds inactive children. The first DFCFX found is
        // switched on and started with 2.
        DFCFX fx = trans.GetComponentInChildren<DFCFX>(true);
        if (fx != null)
        {
            fx.gameObject.SetActive(true);
            fx.Init_Start(2);
        }
    }
    public void GKSaveLongBallAction(Vector3 velecity, Vector3 startPoint, Vector3 endPoint, bool isHeadShoot = false)
    {
        // Loads the keeper the same way as GKAction with UnSave, but records no shot statistics
        // and always fires the long-ball save AI.
        PRIVORABaller baller = theOtherTeam.GKBaller;
        PRIVORAGoalKeeper GK = baller as PRIVORAGoalKeeper;
        GK.isHeadShoot = isHeadShoot;
        GK.saveType1 = PRIVORASaveType.UnSave;
        GK.shootVelecity1 = velecity;
        GK.shootStartPoint1 = startPoint;
        GK.shootEndPoint1 = endPoint;
        GK.lastShootBaller1 = this;
        GK.shootData = shootData;
        {
            baller.tryInvokingReceiveAI<PRIVORAGoalKeeperSaveLongBallUnionReceiveAI>();

        }
    }
    /// <summary>
    /// 守门员去接球
    /// </summary>
    /// <param name="velecity"></param>
    /// <param name="startPoint"></param>
    /// <param name="endPoint"></param>
    /// <param name="isHeadShoot"></param>
    public void GKSaveDribblingBallAction(Vector3 velecity, Vector3 startPoint, Vector3 endPoint, bool isHeadShoot = false)
    {
        // Same keeper setup as the long-ball case, and it fires the dribble-save AI.
        PRIVORABaller baller = theOtherTeam.GKBaller;
        PRIVORAGoalKeeper GK = baller as PRIVORAGoalKeeper;
        GK.isHeadShoot = isHeadShoot;
        GK.saveType1 = PRIVORASaveType.UnSave;
        GK.shootVelecity1 = velecity;
        GK.shootStartPoint1 = startPoint;
        GK.shootEndPoint1 = endPoint;
        GK.lastShootBaller1 = this;
        GK.shootData = shootData;
        {
            baller.tryInvokingReceiveAI<PRIVORAGoalKeeperSaveDribblingBallUnionReceiveAI>();
        }
    }

    /// <summary>
    /// 守门员站桩等球
    /// </summary>
    /// <param name="velecity"></param>
    /// <param name="startPoint"></param>
    /// <param name="endPoint"></param>
    /// <param name="isHeadShoot"></param>
    public void GKWaitBallAction(Vector3 velecity, Vector3 startPoint, Vector3 endPoint, bool isHeadShoot = false)
    {
        // Same keeper setup, and it fires the AI for waiting in place.
        PRIVORABaller baller = theOtherTeam.GKBaller;
        PRIVORAGoalKeeper GK = baller as PRIVORAGoalKeeper;
        GK.isHeadShoot = isHeadShoot;
        GK.saveType1 = PRIVORASaveType.UnSave;
        GK.shootVelecity1 = velecity;
        GK.shootStartPoint1 = startPoint;
        GK.shootEndPoint1 = endPoint;
        GK.lastShootBaller1 = this;
        GK.shootData = shootData;
        {
            baller.tryInvokingReceiveAI<PRIVORAGoalKeeperWaitBallUnionReceiveAI>();

        }
    }

    public void checkDribblingBall(Vector3 targetPos)
    {
        // Sends the current ball velocity, with this baller's position as the start, and targetPos
        // as the end point to the keeper's dribble-save action.
        GKSaveDribblingBallAction(PRIVORACoreGameManager.current.kFootball.velocity, transform.position, targetPos);
    }
}
