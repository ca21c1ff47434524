/*
 * Drives the ball-holding player forward in a dribble toward a target point picked from that
 * player's lane. execute triggers a passive-skill check, resets player and ball state, and picks
 * targets through getTarget, which caches the chosen zone and point on the baller. It then puts
 * the ball just ahead of the player and steps once per fixed update, moving the player and
 * draining energy. The loop ends when the target is reached, the time limit runs out, the ball
 * collider comes back on, a defender blocks, or the hold window passes. Both ways out of the loop
 * call stopThisAi, which clears the timer and restores collider and velocity state.
 */
using IFix;
using IFix.Core;
using System;
using System.Collections;
using UniLinq;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 控球带球
/// </summary>
public class PRIVORADribblingAIGuide : PRIVORAHoldingBallAI {
    protected const float sqr_slow_distance = 100.0f; // 10米
    protected const float sqr_stop_distance = 20.0f;

    #region 局部变量
    protected float currentVelocity;//当前速度
    /// <summary>
    /// Default only; execute overwrites it each run through the out parameter of playDaiQiu.
    /// </summary>
    protected float dribblingTimeLimit = 1f;//带球时间
    /// <summary>
    /// Adds one fixedDeltaTime per loop step and is copied to the baller's dribllingTime so other
    /// code sees the same value.
    /// </summary>
    protected float dribblingTime_;
    /// <summary>
    /// Set to +45 or -45 in execute and read only by getTempTarget.
    /// </summary>
    protected float trunAngle; //转弯角度
    protected float limitZ = 35f;
    /// <summary>
    /// Used to place the ball in resetTriggerPosition, while targetPos2 is the point the player
    /// actually runs to.
    /// </summary>
    protected Vector3 targetPos = Vector3.zero; // 目标点
    protected Vector3 targetPos2 = Vector3.zero; // 目标点

    protected int countTotal=0;

    #endregion 局部变量


    /// <summary>
    /// 构造函数
    /// </summary>
    public PRIVORADribblingAIGuide() {
        // level is incremented from its inherited value, not assigned, so it stacks on whatever
        // the base class set.
        ratio = 0.132f;
        priority = DFCAIPriority.Low;
        level++;
        param = PRIVORAAnimatorParam.Dribbling;
        colorButton = 4;
    }

    /// <summary>
    /// 准备
    /// </summary>
    /// <param name="currentBaller"></param>
    /// <returns></returns>
    protected override bool ready(PRIVORABaller currentBaller) {
        // Only these two match states defer to baseReady; every other state refuses the behaviour
        // outright.
        if(PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGame3PersonPass) {
            return baseReady( currentBaller );
        } else if(PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal) {
            return baseReady( currentBaller );
        } else {
            return false;
        }

    }

    /// <summary>
    /// 判断能否执行
    /// </summary>
    /// <param name="currentBaller"></param>
    /// <returns></returns>
    protected override bool think(PRIVORABaller currentBaller) {
        // Goalkeepers never use this dribbling behaviour, even when in possession.
        if(currentBaller.scopeOfActivities.cardPosition == PRIVORACardPostion.GK) {
            return false;
        }

        // Besides a normal match, the baller must be the current possessor, so a player who has
        // just lost the ball fails here.
        return isMatchNormal() && PRIVORACoreGameManager.current.possessingBaller == currentBaller;
    }

    /// <summary>
    /// 带球者是否已经顶到了对方的后卫
    /// </summary>
    /// <param name="currentBaller"></param>
    /// <returns></returns>
    protected bool canBlockTackle(PRIVORABaller currentBaller) {

        // Taken from the last defender to engage; may be null, in which case the method returns
        // false.
        PRIVORABaller defender = currentBaller.lastDefenseBaller;

        #region 带球停止的配置常量
        float disLimit = 5;                                                // 球员到防守者的距离
        float disLimit2 = 1f;                                            // 球员到防守者的Z轴高度
        float sidelineLimitDis = 3f;
        float angleLimit = 60f;                                            // 断球时，球运动方向与自己的朝向的角度
        #endregion

        // Within 3 m of a touchline the player is never considered blocked. For example, on a
        // field 68 wide a player at x = 32 is 34 - 32 = 2 m from the line, so this returns false.
        if(DFCGM.current.field.Width * 0.5f - Mathf.Abs( currentBaller.transform.position.x ) < sidelineLimitDis) {
            return false;
        }

        if(defender) {
            float dis = currentBaller.disBetweenTwoPoints( currentBaller.transform.position, defender.transform.position );                // 计算防守者的距离
            // Expresses the defender's position in the player's local space, so positive z means
            // the defender is in front.
            Vector3 disV3 = currentBaller.transform.InverseTransformPoint( defender.transform.position );
            // Signed angle in degrees between the player's forward axis and the defender, positive
            // toward local +x.
            float angle = Mathf.Atan2( disV3.x, disV3.z ) * 180 / Mathf.PI;                                                                                                                      // 计算来球方向
            // Blocked only when the defender is 1 to 5 m away, within 60 degrees either side, and
            // ahead. A defender 3 m away at 30 degrees in front qualifies; one 0.5 m away does
            // not.
            if(dis >= disLimit2 && dis <= disLimit && Mathf.Abs( angle ) <= angleLimit && disV3.z > 0) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 执行
    /// </summary>
    /// <param name="currentBaller"></param>
    /// <returns></returns>
    protected override IEnumerator execute(PRIVORABaller currentBaller) {

        // Runs before the state reset so the passive skill sees the player's position at the start
        // of the dribble.
        exePassive( currentBaller );

        // Disables the ball collider if it is on; the loop below keeps running only while it stays
        // off.
        reset( currentBaller );


        dribblingTime_ = 0;
        currentBaller.dribllingTime = dribblingTime_;

        // A Randaom1_101 result of 50 or more turns right (+45), anything lower turns left (-45).
        trunAngle = PRIVORAMath.Randaom1_101();
        if(trunAngle >= 50) {
            trunAngle = 45f;
        } else {
            trunAngle = -45f;
        }
        // The second call returns the cached point whenever the first call chose a zone, so the
        // two targets differ only when the zone stays Undefined and each call rolls its own random
        // x.
        targetPos = getTarget( currentBaller );
        targetPos2 = getTarget( currentBaller );
        // Places the ball using targetPos, not targetPos2, so the ball's direction is fixed before
        // any goalmouth redirect.
        resetTriggerPosition(currentBaller );
        PRIVORACoreGameManager.current.lastPossessingBaller = currentBaller;

        // If the previous hold window has already passed, a new window starts now with a fresh
        // random length. Without this, the check inside the loop would stop the dribble on its
        // first step.
        if(Time.time - currentBaller.lastReceiveBallTime > currentBaller.heartTime) {
            currentBaller.lastReceiveBallTime = Time.time;
            currentBaller.heartTime = currentBaller.getRadomHeart();
        }

        if(currentBaller.print3) {
            Debug.Log( currentBaller.data.name + " targetPos :" + targetPos );
            Debug.Log( currentBaller.data.name + " targetPos2 :" + targetPos2 );
        }
        // The animation call decides how long this dribble may last.
        PRIVORACoreGameManager.current.footBallAnimatorController.playDaiQiu( currentBaller, out dribblingTimeLimit );

        // A squared distance of 0.16 means the player stops within 0.4 m of the target. The
        // collider test ends the loop once the ball is released.
        while(( PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGame3PersonPass )
            && ( targetPos2 - currentBaller.transform.position ).sqrMagnitude >= 0.16f
            && dribblingTime_ < dribblingTimeLimit
            && !PRIVORACoreGameManager.current.football.GetComponent<Collider>().enabled
            && !currentBaller.stopAI) {
            // Stops early when a defender blocks ahead or the random hold window has run out.
            if(canBlockTackle( currentBaller ) || Time.time - currentBaller.lastReceiveBallTime > currentBaller.heartTime) {
                stopThisAi( currentBaller );
                yield break;
            }

            // When isXiaoFeiXia is non-negative, the run target is replaced by the opponent
            // goalmouth centre, re-applied each step if anything changed it.
            if(currentBaller.data.isXiaoFeiXia >= 0.0f && targetPos2 != currentBaller.theOtherTeam.goalmouthCenterPoint) {
                targetPos2 = currentBaller.theOtherTeam.goalmouthCenterPoint;
            }
            if(currentBaller.print3) {
                Debug.Log( "lastReceiveBallTime: " + currentBaller.lastReceiveBallTime );
                Debug.Log( "heartTime: " + currentBaller.heartTime );
                Debug.Log( "Time.time - currentBaller.lastReceiveBallTime: " + ( Time.time - currentBaller.lastReceiveBallTime ) );
                Debug.Log( "(Time.time - currentBaller.lastReceiveBallTime < currentBaller.heartTime): " + ( Time.time - currentBaller.lastReceiveBallTime < currentBaller.heartTime ).ToString() );
            }

            //角球进入禁区
            if(PRIVORACoreGameManager.current.teamA == currentBaller.team && ( Mathf.Abs( currentBaller.transform.position.z - 0.0f ) <= 0.5f || Mathf.Abs( currentBaller.transform.position.z - 10.0f ) <= 0.5f || Mathf.Abs( currentBaller.transform.position.z - 20.0f ) <= 0.5f || Mathf.Abs( currentBaller.transform.position.z - 30.0f ) <= 0.5f )) {
                int n = UnityEngine.Random.Range( 0, 100 );
                if(currentBaller.transform.position.x < -14) {
                    CMM.current.playCommentary( "_17take_ball_left" , 2 );
                } else if(currentBaller.transform.position.x >= -14 && currentBaller.transform.position.x <= 14) {
                    CMM.current.playCommentary( "_18take_ball_mid" , 2 );
                } else if(currentBaller.transform.position.x > 14) {
                    CMM.current.playCommentary( "_19take_ball_right" , 2 );
                }
                CMM.current.playCommentary( "_20___" + UnityEngine.Random.Range( 1 , 3 ).ToString() , 2 );
            }


            // Uses the fixed step to match the WaitForFixedUpdate below. With a 0.02 s step and a
            // 1 s limit, the loop runs about 50 times.
            dribblingTime_ += Time.fixedDeltaTime;
            currentBaller.dribllingTime = dribblingTime_;
            currentBaller.isNormalDribbling = true;
            float coefficient = 0.85f;
            // Each step replaces any speed getTarget chose with 85% of maximum.
            currentVelocity = currentBaller.getMaxVelocity()*coefficient;
            currentBaller.ForwardTo( targetPos2 , currentVelocity, targetPos2 );
            yield return new WaitForFixedUpdate();

            // No energy is drained while the game is paused or while the defender is performing a
            // forced snatch.
            if(Time.timeScale != 0) {
                if((currentBaller.lastDefenseBaller == null) || (currentBaller.lastDefenseBaller != null && !currentBaller.lastDefenseBaller.isForceSnatch)) {
                    ConsumeEnergy( currentBaller );
                }
            }
        }

        // Normal end: target reached, time up, ball released, state changed or stopAI set.
        stopThisAi( currentBaller );
    }

    /// <summary>
    /// 当前被动技能执行AI
    /// </summary>
    /// <param name="currentBaller"></param>

    protected virtual void exePassive(PRIVORABaller currentBaller) {
        float dis = float.MaxValue;
        bool isForward = true;
        PRIVORABaller b_tmp = null;
        // Sign of the attacking direction along z, used to decide what counts as "ahead".
        int z = (currentBaller.team.attackForward.z > 0) ? 1 : -1;
        for(int i = 0, count = currentBaller.theOtherTeam.ballers.Length; i < count; ++i) {
            b_tmp = currentBaller.theOtherTeam.ballers[i];
            // The opposing goalkeeper and the player himself are left out of the ahead test.
            if(b_tmp == currentBaller.theOtherTeam.GKBaller || b_tmp == currentBaller) {
                continue;
            }
            // isForward stays true only if no outfield opponent is further along the attacking
            // direction than the player.
            if(z == 1) {
                if(b_tmp.transform.position.z > currentBaller.transform.position.z) {
                    isForward = false;
                }
            } else if(z == -1) {
                if(b_tmp.transform.position.z < currentBaller.transform.position.z) {
                    isForward = false;
                }
            }
            float curValue = Vector3.Distance( currentBaller.transform.position , b_tmp.transform.position );
            if(curValue < dis) {
                dis = curValue;
            }
        }


        if(isForward) {
            // The named passive skill is attempted only when the player is past every outfield
            // opponent.
            currentBaller.tryInvokingPassiveSkill("SinglePoleAICondition");
        }
    }

    /// <summary>
    /// 停止AI
    /// </summary>
    /// <param name="currentBaller"></param>
    protected override void stopThisAi(PRIVORABaller currentBaller) {
        // Velocity is zeroed only outside a normal match; in normal play the player keeps
        // momentum.
        if(PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal) {
            currentBaller.setTempVelocity(Vector3.zero, 0, 0);
        }
        PRIVORACoreGameManager.current.footBallAnimatorController.stopDaiQiuAnimator();
        dribblingTime_ = 0;
        currentBaller.dribllingTime = dribblingTime_;
        // Restores the body collider so the player can collide normally again.
        currentBaller.setBodyColliderEnabled( true );
        currentBaller.isNormalDribbling = true;
        currentBaller.useRootMotionBySkill = false;
        currentBaller.resetTempVelocity(0, 0);
        countTotal = 0;
    }

    /// <summary>
    /// 重置
    /// </summary>
    /// <param name="currentBaller"></param>
    protected virtual void reset(PRIVORABaller currentBaller) {
        currentBaller.isNormalDribbling = true;
        currentBaller.useRootMotionBySkill = false;
        currentBaller.isHeadIKEnabled = false;
        currentBaller.stopTickMoveTo = false;
        // Freezing rotation stops physics contacts from spinning the player's rigidbody while he
        // dribbles.
        currentBaller.GetComponent<UnityEngine.Rigidbody>().constraints = UnityEngine.RigidbodyConstraints.FreezeRotation;

        // Only when the ball is loose does this player become the last holder, and the collider is
        // turned off to mark possession.
        if((PRIVORACoreGameManager.current.football).GetComponent<UnityEngine.Collider>().enabled) {
            PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
            PRIVORACoreGameManager.current.football.setColliderEnabled( false );
        }
    }

    /// <summary>
    /// Exposes the current run target, including any goalmouth redirect made during the loop.
    /// </summary>
    public virtual Vector3 moveTarget() {
        return targetPos2;
    }

    /// <summary>
    /// 重置足球触发位置
    /// </summary>
    /// <param name="currentBaller"></param>
    public virtual void resetTriggerPosition(PRIVORABaller currentBaller) {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        ResetFootballPos( currentBaller , targetPos , football );
        // The trigger point is the ball's new position flattened to the ground (y = 0).
        currentBaller.triggerPosition = football.transform.position;
        currentBaller.triggerPosition.y = 0;
        currentBaller.daiqiuT = 0;
        countTotal=0;
    }

    protected virtual Vector3 GenerateBallNewPosition(PRIVORABaller baller , PRIVORAFootball football) {
        return baller.generateBallNextAttackPosition( 0f );
    }

    /// <summary>
    /// 将足球刷新到球员正前方，保证球员脚底板的高度足球落下
    /// </summary>
    /// <param name="currentBaller"></param>
    /// <param name="target"></param>
    /// <param name="footBall"></param>
    protected virtual void ResetFootballPos(PRIVORABaller currentBaller , Vector3 target , PRIVORAFootball footBall) {
        // While paused, the ball is left where it is.
        if(Time.timeScale != 0) {
            // Puts the ball 0.31 m from the player toward the target. With the player at the
            // origin and the target at (0, 0, 10), the ball lands at z = 0.31.
            Vector3 pos = currentBaller.transform.position + 0.31f * (target - currentBaller.transform.position).normalized;
            // Height is jittered between 0.12 and 0.13 so the ball sits near the sole of the foot.
            float randomY = UnityEngine.Random.Range( 0.12f , 0.13f );
            pos.y = randomY;
            footBall.transform.position = pos;
        }
    }

    /// <summary>
    /// 检查跑动目标点是否隶属
    /// </summary>
    /// <param name="currentBaller"></param>
    /// <returns></returns>
    protected virtual Vector3 getTarget(PRIVORABaller currentBaller) {
        float xToward;
        currentVelocity = currentBaller.getMaxVelocity();
        float newVelocity = currentBaller.getMaxVelocity();
        float direction = currentBaller.team.attackForward.z;
        PRIVORASelectingPosition privoRaSelectingPosition = PRIVORASelectingPosition.Undefined;
        // Teammates sharing this player's card position, ordered by formation x, give the player's
        // lane index.
        PRIVORABaller[] tmpBallers = currentBaller.team.ballers.Where(a => {
            return a.formationPosInfo.cardPosition == currentBaller.formationPosInfo.cardPosition;
        }).OrderBy(a =>{
            return a.tableFormationPosition.x;
        }).ToArray();
        int length = tmpBallers.Length;
        int temp = 0;

        for(int i = 0; i < tmpBallers.Length; i++) {
            if(currentBaller.tableFormationPosition.x == tmpBallers[i].tableFormationPosition.x) {
                temp = i;
                break;
            }
        }
        // The attack scope width is split into equal lanes, signed by direction. With X1 = -30, X2
        // = 30, three players and direction 1, each lane is 20 wide, and index 1 picks x between
        // -10 and 10.
        float laneWidth = ( currentBaller.attackScope.X2 - currentBaller.attackScope.X1 ) / length * direction;
        float baller_upper_X_left = currentBaller.attackScope.X1 * direction + laneWidth * temp;                   //球员带球的X_zero 坐标
        float baller_upper_X_right = currentBaller.attackScope.X1 * direction + laneWidth * ( temp + 1 );         //球员带球 速度 X轴 向右偏移的点
        xToward = UnityEngine.Random.Range( baller_upper_X_left , baller_upper_X_right ); //力扭方向的X轴偏移坐标

        float YToward = ( currentBaller.attackScope.Y1 + 60 - 4.615385f ) * direction;                                     // 球门上距离中心线 4.61米 的地方
        Vector3 targetPos = new Vector3( xToward , 0.0f , YToward );//两个随机的X坐标

        // If the target lies ahead of the player along the attack direction, zone First is chosen
        // at 60% speed.
        if(targetPos.z * direction > currentBaller.transform.position.z * direction) {
            currentVelocity = newVelocity * 0.6f;
            privoRaSelectingPosition = PRIVORASelectingPosition.First;
        }

        // The player's progress along the attack direction, so the thresholds below work for both
        // teams.
        float z = currentBaller.transform.position.z * direction;
        //在中场附近（32.5场地中线-20m的距离）且前方存在可运动的路径时，朝着基础坐标速度跑 
        if(z >= 20f && z < 32.5f || z >= ( targetPos.z * direction - 1f ) && z < 32.5f) {
            targetPos.z = 48f * direction;
            currentVelocity = newVelocity * 0.7f;
            privoRaSelectingPosition = PRIVORASelectingPosition.Second;
        }

        //在超大禁区 靠近球门线（距离32.5-17m）
        if(z >= 31.5f) {
            targetPos.z = 53f * direction;
            targetPos.x = UnityEngine.Random.Range( -3.66f , 3.66f );     // 右偏一些比较好的调整
            currentVelocity = newVelocity * 0.7f;
            privoRaSelectingPosition = PRIVORASelectingPosition.Third;
        }
        // When the zone matches the last one, the cached point is reused instead of a new random
        // x, though currentVelocity has already been updated. An Undefined zone is never reused.
        if(currentBaller.lastDribblingBallSelectingPosition != PRIVORASelectingPosition.Undefined) {
            if(privoRaSelectingPosition == currentBaller.lastDribblingBallSelectingPosition) {
                return currentBaller.lastDribblingBallTargetPosition;
            }
        }

        currentBaller.lastDribblingBallSelectingPosition = privoRaSelectingPosition;
        currentBaller.lastDribblingBallTargetPosition = targetPos;

        return targetPos;
    }

    /// <summary>
    /// Returns a point 5 m from the player, rotated trunAngle from his forward axis; dis only
    /// scales before normalising. With 45 degrees, the local offset is about (3.54, 0, 3.54).
    /// </summary>
    protected virtual Vector3 getTempTarget(PRIVORABaller currentBaller , Vector3 target) {
        float dis = ( target - currentBaller.transform.position ).magnitude;
        float x = Mathf.Sin( trunAngle / 180 * Mathf.PI ) * dis;
        float z = Mathf.Cos( trunAngle / 180 * Mathf.PI ) * dis;
        Vector3 pos = new Vector3( x , 0 , z );
        Vector3 tarPos = currentBaller.transform.TransformPoint( pos.normalized * 5f );

        return tarPos;
    }

    protected virtual void ConsumeEnergy(PRIVORABaller currentBaller) {
        bool isForceSnatch = false;
        float a = -0.84f;
        float b = 1.76f;
        float fix = 0.08f;
        float paceRatio = 0.66f;
        float skillFactor = 0.14f;
        float timeDynamicFactor = PRIVORACoreGameManager.current.getTimeDynamicFactor();
        int fps = Application.targetFrameRate;

        float speedAttri = currentBaller.dataRevise.speed;
        float skillLvAddition = currentBaller.data.steps;
        // A steps value of -99 is treated as zero skill bonus.
        if(skillLvAddition == -99) {
            skillLvAddition = 0;
        }
        // Cost is quadratic in speed/10000, scaled by pace and skill and by
        // 2700/(timeDynamicFactor × fps). For speed 5000, steps 0, factor 1 and 60 fps: (-0.21 +
        // 0.88 + 0.08) × 0.66 × 45 ≈ 22.3, then × 0.33 ≈ 7.35 per step.
        float phyConsumption = (Mathf.Pow( speedAttri / 10000 , 2 )*a+speedAttri/10000*b+fix)*(paceRatio+skillFactor*skillLvAddition)* ( 2700 / ( timeDynamicFactor * fps ) );
        phyConsumption *= 0.33f;
        currentBaller.consumeEnergy( phyConsumption , isForceSnatch );
    }

    protected virtual void ConsumeEnergyConflict(PRIVORABaller currentBaller) {
        bool isForceSnatch = true;
        // Each side loses energy based on the other side's compete value.
        float holdingBallerHP = caculateHoldingBallerHP( currentBaller );
        float defenderBallerHP =  caculateDefenderBallerHP( currentBaller );
        currentBaller.consumeEnergy( holdingBallerHP, isForceSnatch );
        PRIVORABaller defender = currentBaller.lastDefenseBaller;
        if(defender) {
            defender.consumeEnergy( defenderBallerHP , isForceSnatch );
        }

    }

    /// <summary>
    /// The holder's cost is the defender's compete × 0.08, for example 500 gives 40, and zero when
    /// there is no defender.
    /// </summary>
    protected virtual float caculateHoldingBallerHP(PRIVORABaller currentBaller) {
        PRIVORABaller defender = currentBaller.lastDefenseBaller;
        if(defender == null) {
            return 0;
        }
        float atk = defender.dataRevise.compete;
        float fix = 0.08f;
        return atk * fix;
    }

    /// <summary>
    /// The defender's cost is the holder's compete × 0.08.
    /// </summary>
    protected virtual float caculateDefenderBallerHP(PRIVORABaller currentBaller) {
        PRIVORABaller attacker = currentBaller;
        if(attacker == null) {
            return 0;
        }
        float atk = attacker.dataRevise.compete;
        float fix = 0.08f;
        return atk * fix;
    }


    /// <summary>
    /// getTarget and each loop step overwrite this value, so a value set from outside lasts only
    /// until the next of those.
    /// </summary>
    public virtual void setCurrentVelecity(float value) {
        currentVelocity = value;
    }
    public virtual float getCurrentVelecity() {
        return currentVelocity;
    }

    protected virtual Vector3 generateNewPoint(float xOffsetAngle , float yOffsetAngle , float distance) {
        // Rotates this object's orientation by the given pitch and yaw offsets, then goes distance
        // metres along the rotated forward direction.
        Quaternion quaternion = Quaternion.Euler( this.transform.rotation.eulerAngles.x + xOffsetAngle , this.transform.rotation.eulerAngles.y + yOffsetAngle , this.transform.rotation.eulerAngles.z );
        Vector3 target = this.transform.position + quaternion * Vector3.forward * distance;
        // y is mirrored to non-negative so the point never lies below the object's ground plane.
        target = new Vector3( target.x , Mathf.Abs( target.y ) , target.z );
        return target;
    }

    protected virtual void exeActionAI(PRIVORABaller baller , string className) {
        if(!baller) {
            return;
        }
        PRIVORACardSkill active = baller.data.skills[0];
        // Does nothing if the baller is already running the AI whose full type name matches his
        // first skill's behaviour class and that skill has type 4.
        if(baller.currentExeAI != null && active.currentExeBehavior != null && active.currentExeBehavior.behavior != null && baller.currentExeAI.GetType().FullName.ToString().Equals( active.currentExeBehavior.behavior.className ) && active.skillType == 4) {
            return;
        }

        // Otherwise the named AI is queued as ReadyForExecuting, unless it is already executing.
        DFCAI<PRIVORABaller> ai = baller.getPriorityAI( className );
        if(ai != null) {
            if(ai.executeState != DFCAIExecuteState.Executing) {
                ai.executeState = DFCAIExecuteState.ReadyForExecuting;
            }
        }
    }
}
