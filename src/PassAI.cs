/*
 * Runs a ball holder's pass as an AI action. think decides whether a pass may start. The execute
 * coroutine then picks a receiver, works out where to aim, plays a pass animation and kicks at the
 * animation's hit time. The receiver comes from findPassedBaller, which tries getNextBallerFirst's
 * tactic and field-zone rules and falls back to getNextBallerByDefault; a heading check in execute
 * can then swap the receiver and turn the pass into a high or restricted-area ball. nextBaller_ is
 * shared across these methods: execute overwrites it and publishes it to
 * CoreGameManager.current.nextBaller, and stopThisAi, which every exit from execute calls, clears
 * it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;

/// <summary>
/// Pass action built on HoldingBallAI; the base class calls think, execute and stopThisAi, and the
/// fields below carry per-pass state between those calls.
/// </summary>
public class PassAI : HoldingBallAI
{
    /// <summary>
    /// Receiver for the current pass; execute assigns it before use and stopThisAi sets it back to
    /// null.
    /// </summary>
    protected Baller nextBaller_;
    protected float thinkingInterval;
    /// <summary>
    /// Animator state names for the pass to each side; execute replaces the constructor values with
    /// param.stateName plus "L" or "R".
    /// </summary>
    protected string L;
    protected string R;
    protected bool isPassMiss_;
    /// <summary>
    /// Reused buffer of teammates eligible for a headed receive; execute clears it before each
    /// fill.
    /// </summary>
    protected List<Baller> ballersInHeadingArea_ = new List<Baller>();
    /// <summary>
    /// Reused candidate buffer for getNextBallerFirst; it is cleared at the start of every call, so
    /// its contents only hold until the next call.
    /// </summary>
    private List<Baller> teamBallersList = new List<Baller>();
    /// <summary>
    /// Set in execute from isNeedPassHighBall; when true it also raises
    /// CoreGameManager.current.keepIdle at kick time.
    /// </summary>
    protected bool needHeading_; //是否需要头球：长传 需要头球

    /// <summary>
    /// Sets base-class tuning for this action. level is raised by one from whatever the base
    /// constructor left, and param stays AnimatorParam.Pass until execute picks a turn-pass
    /// parameter through getParam.
    /// </summary>
    public PassAI()
    {
        this.ratio = 0.99f;
        this.level = this.level + 1;
        thinkingInterval = 1.1f;
        this.priority = AIPriority.Low;
        colorButton = 1;
        type = AIType.Joystick;
        L = "PassL";
        R = "PassR";
        param = AnimatorParam.Pass;
    }

    /// <summary>
    /// Decides whether the holder may pass now. Checks run in a fixed order: a pending
    /// dribble-to-pass flag wins outright, then possession and not being the receiver, then a
    /// low-blood branch that returns early, then opponent pressure, the last-man check and the
    /// skill check.
    /// </summary>
    protected override bool think(Baller baller)
    {
        // This flag bypasses every other check here; execute clears it again as its first step.
        if (baller.isDribblingThinkPassOK)
        {
            return true;
        }

        // Only the player currently holding the ball may pass.
        if (CoreGameManager.current.possessingBaller != baller)
            return false;

        // A holder who is also the current receivingBaller is refused even while possessing.
        if (baller == CoreGameManager.current.receivingBaller)
            return false;

        //如果我血少不属于传给没有血少的
        if (baller.inLowBloodFlag())
        {
            // Low-blood holder: the pass is allowed only if a teammate without low blood exists,
            // and the one with the highest holdGrade goes into nextBaller_. Example: holdGrades 3,
            // 7, 7 give the first 7 in array order, because OrderByDescending keeps ties in their
            // original order.
            bool hasThinkResult = false;
            Baller[] notLowBloodHolders = CoreGameManager.current.getNoneOffLineBallers(baller.team.ballers, baller);
            notLowBloodHolders = notLowBloodHolders.Where(a => !a.inLowBloodFlag()).ToArray();
            if (notLowBloodHolders.Length != 0)
            {
                Baller[] orderHoldBaller = notLowBloodHolders.OrderByDescending(a => a.gradeData.holdGrade).ToArray();
                nextBaller_ = orderHoldBaller[0];
                hasThinkResult = true;
            }
            else
            {
                // Fallback when the first query yields nobody: scan the whole team directly,
                // skipping the holder, the goalkeeper and other low-blood players.
                List<Baller> ballerTeam = new List<Baller>();
                for (int i = 0; i < baller.team.ballers.Length; i++)
                {
                    Baller temp = baller.team.ballers[i];
                    if (temp == baller)
                        continue;
                    if (temp.positionType == CardPostionMini.GK)
                        continue;
                    if (temp.inLowBloodFlag())
                        continue;
                    ballerTeam.Add(temp);
                }

                if (ballerTeam.Count > 0)
                {
                    Baller[] orderHoldBaller = ballerTeam.OrderByDescending(a => a.gradeData.holdGrade).ToArray();
                    nextBaller_ = orderHoldBaller[0];
                    hasThinkResult = true;
                }
            }

            return hasThinkResult;
        }


        // A pass is considered only under pressure: at least one opponent must pass
        // judgeOhterTeamBaller. Scanning starts at index 1, so the opponent at index 0 is not
        // tested.
        Baller[] otherTeamBalllers = baller.theOtherTeam.ballers;
        bool hasOtherTeamBaller = false;
        for (int i = 1; i < otherTeamBalllers.Length; i++)
        {
            if (judgeOhterTeamBaller(baller, otherTeamBalllers[i]))
            {
                hasOtherTeamBaller = true;
                break;
            }
        }
        if (!hasOtherTeamBaller)
        {
            return false;
        }

        //为了兼容AI对战，自己控制球员在最后一个人时不传球
        if (baller.team.frontestBaller == baller && baller.theOtherTeam.backestBaller != null)
        {
            Baller backestBaller = baller.theOtherTeam.backestBaller;
            // atteckZ is the sign of the attack direction, so multiplying turns both z values into
            // distance along the attack. Example: attacking +z with the holder at z 30 and the
            // opponents' backest at z 25, 25 < 30 holds, and the pass is refused whenever
            // CCMath.Randaom1_101() returns 95 or less.
            int atteckZ = baller.team.attackForward.z > 0 ? 1 : -1;
            if (backestBaller.transform.position.z * atteckZ < baller.transform.position.z * atteckZ)
            {
                if (CCMath.Randaom1_101() <= 95)
                {
                    return false;
                }
            }
        }


        // Holders using either of these two skills never start a pass through this AI.
        if (baller.isSkillXiaoFeiXiao()
            || baller.isSkillKuangFeng()
            )
        {
            return false;
        }

        return true;
    }



    /// <summary>
    /// True when disBetweenTwoPoints puts the opponent under 5 units away and the opponent is
    /// inside a 60-degree cone around the line ahead. Both positions are flattened to y 0 for the
    /// angle. The reference vector runs from the holder along z to attackForward.z * 52.5 at the
    /// holder's own x. Example, attacking +z: an opponent 3 ahead and 2 to the side is at about
    /// 33.7 degrees and counts; one 1 ahead and 4 to the side is at about 76 degrees and does not.
    /// </summary>
    private bool judgeOhterTeamBaller(Baller currentBaller, Baller otherBaller)
    {
        float minDis2_A_B = 5;
        float angle = 60;
      
        bool isDis = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, otherBaller.transform.position) < minDis2_A_B;

        Vector3 worldPosAloneY_currentBaller = new Vector3(currentBaller.transform.position.x, 0, currentBaller.transform.position.z);
        Vector3 worldPosAloneY_otherBaller = new Vector3(otherBaller.transform.position.x, 0, otherBaller.transform.position.z);

        Vector3 v2_A_B = new Vector3(currentBaller.transform.position.x, 0, currentBaller.team.attackForward.z * 52.5f) - worldPosAloneY_currentBaller;
        Vector3 v2_B_B = worldPosAloneY_otherBaller - worldPosAloneY_currentBaller;
        bool isAngle = Mathf.Abs(Vector3.Angle(v2_A_B.normalized, v2_B_B.normalized)) <= angle;

        if (isDis && isAngle)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Coroutine for one pass. It validates the holder, chooses the receiver and pass type, aims,
    /// plays the wind-up until param.hitTime, kicks, then waits param.waitingTimeWhenEnding. Every
    /// exit path, early or normal, calls stopThisAi.
    /// </summary>
    protected override IEnumerator execute(Baller currentBaller)
    {
        // Consume the dribble-decided flags so the next think call does not see them again.
        if (currentBaller.isDribblingThinkPassOK)
        {
            currentBaller.isDribblingThinkPassOK = false;
        }
        if (currentBaller.isDribblingThinkOK)
        {
            currentBaller.isDribblingThinkOK = false;
        }

        // The body collider stays off for the whole pass; stopThisAi turns it back on.
        currentBaller.setBodyColliderEnabled(false);
        var football = CoreGameManager.current.football;

		// During a non-normal game, only a kick start may continue.
		if(CoreGameManager.current.notNormalGame() && CoreGameManager.current.matchState!=MatchState.KickStart)
		{
			stopThisAi(currentBaller);
			yield break;
		}

		// Outside a kick start the holder must still own the ball, the ball must not be flying,
		// and it must be within 1 unit of the holder; otherwise the pass is dropped.
		if (CoreGameManager.current.matchState != MatchState.KickStart)
		{
			if(CoreGameManager.current.possessingBaller == null || (CoreGameManager.current.possessingBaller != null && currentBaller != CoreGameManager.current.possessingBaller))
			{
				stopThisAi (currentBaller);
				yield break;
			}

			if (CoreGameManager.current.isFlying ())
			{
				this.stopThisAi (currentBaller);
				yield break;
			}

			if(currentBaller.disBetweenTwoPoints(currentBaller.transform.position,football.transform.position) > 1)
			{
				this.stopThisAi (currentBaller);
				yield break;
			}
		}



        currentBaller.setTempVelocity(Vector3.zero, 0, 0); //停止运动
        // Pick the default receiver first; the training override, the heading logic and the
        // one-shot flag below may replace it.
        nextBaller_ = findPassedBaller(currentBaller);
        PassType passType = PassType.Normal;
        // Training override: in this match state, this card id always passes to teamA's player at
        // index 10.
        if(CoreGameManager.current.matchState==MatchState.TrainGameDownPassCenter&&currentBaller.data.id==90007)
        {
            nextBaller_ = CoreGameManager.current.teamA.ballers[10];
        }
        // A heading pass needs the holder in the high-ball area and the receiver in the heading
        // area. Only then is the receiver re-chosen among teammates whose z along the attack
        // exceeds 36.
        needHeading_ = isNeedPassHighBall(currentBaller, nextBaller_);
        if (needHeading_)
        {
            ballersInHeadingArea_.Clear();
            
                // Ground tactics: any heading-area teammate beyond 36 along the attack may be
                // picked at random, and the pass becomes a restricted-area ball. If nobody
                // qualifies, the receiver and pass type stay as they were.
                if (currentBaller.team.data.lineup.newTacticsAttackId == TacticsAttackType.SideGround || currentBaller.team.data.lineup.newTacticsAttackId == TacticsAttackType.LeftGround || currentBaller.team.data.lineup.newTacticsAttackId == TacticsAttackType.RightGround)
                {
                    for (int i = 1; i < currentBaller.team.ballers.Length; i++)
                    {
                        Baller temp = currentBaller.team.ballers[i];
                        if (currentBaller.inHeadingArea(currentBaller, temp)
                            && temp.transform.position.z * temp.team.attackForward.z > 36f
                        )
                        {
                            ballersInHeadingArea_.Add(temp);
                        }
                    }

                    if (ballersInHeadingArea_.Count > 0)
                    {
                        Baller[] orderBallerByHeadGrade = ballersInHeadingArea_.ToArray();
                        int atMostFirst = orderBallerByHeadGrade.Length;

                        int ramdom = CCMath.RandaomA_B(0, atMostFirst);
                        nextBaller_ = orderBallerByHeadGrade[ramdom];
                        passType = PassType.RestrictedArea;
                    }
                }
                else {

                    // Other tactics first look for heading-area teammates whose skill AI type
                    // matches one of the names below, or whose first skill has skillType 5; a
                    // receiver found this way gets a high ball.
                    for (int i = 1; i < currentBaller.team.ballers.Length; i++)
                    {
                        Baller temp = currentBaller.team.ballers[i];
                        if (currentBaller.inHeadingArea(currentBaller, temp)
                            && temp.transform.position.z * temp.team.attackForward.z > 36f
                        )
                        {
                            AI<Baller> ai = temp.findSkillAI();
                            if (ai != null)
                            {
                                // Types are matched by FullName, which includes any namespace,
                                // against fixed strings.
                                if (ai.GetType().FullName.Equals("FishSkillAI") ||
                                    ai.GetType().FullName.Equals("ScorpionSkillAI") ||
                                    ai.GetType().FullName.Equals("HookSkillAI") ||
                                    ai.GetType().FullName.Equals("GodHandsSkillAI") ||
                                    ai.GetType().FullName.Equals("PowerHeaderSkillAI") ||
                                    ai.GetType().FullName.Equals("ViolentHeaderSkillAI") ||
                                    ai.GetType().FullName.Equals("AngryCeoSkillAI") ||
                                    ai.GetType().FullName.Equals("MountTaiShanSkillAI") ||
                                    ai.GetType().FullName.Equals("AirBombSkillAI") ||
                                     temp.data.skills[0].skillType == 5)
                                {
                                    ballersInHeadingArea_.Add(temp);
                                }
                            }
                        }
                    }

                    if (ballersInHeadingArea_.Count > 0)
                    {
                        Baller[] orderBallerByHeadGrade = ballersInHeadingArea_.ToArray();
                        int atMostFirst = orderBallerByHeadGrade.Length;

                        int ramdom = CCMath.RandaomA_B(0, atMostFirst);
                        nextBaller_ = orderBallerByHeadGrade[ramdom];
                       
                        passType = PassType.HighBall;
                    }
                    else
                    {
                        // No matching header was found, so fall back to any heading-area teammate
                        // beyond 36 along the attack, chosen at random.
                        ballersInHeadingArea_.Clear();
                        for (int i = 1; i < currentBaller.team.ballers.Length; i++)
                        {
                            Baller temp = currentBaller.team.ballers[i];
                            if (currentBaller.inHeadingArea(currentBaller, temp)
                                && temp.transform.position.z * temp.team.attackForward.z > 36f
                                )
                            {
                                ballersInHeadingArea_.Add(temp);
                            }
                        }
                        if (ballersInHeadingArea_.Count > 0)
                        {
                            Baller[] orderBallerByHeadGrade = ballersInHeadingArea_.ToArray();
                            int atMostFirst = orderBallerByHeadGrade.Length;

                            int ramdom = CCMath.RandaomA_B(0, atMostFirst);
                            nextBaller_ = orderBallerByHeadGrade[ramdom];
                        }

                        // Head tactics always use a high ball here, and other tactics split by
                        // chance. Random.Range(0,100) gives 0 to 99, so 51 to 99 (49 of 100 draws)
                        // choose HighBall and the rest choose RestrictedArea. The pass type is set
                        // even when no heading-area teammate was found.
                        if (currentBaller.team.data.lineup.newTacticsAttackId == TacticsAttackType.SideHead || currentBaller.team.data.lineup.newTacticsAttackId == TacticsAttackType.LeftHead || currentBaller.team.data.lineup.newTacticsAttackId == TacticsAttackType.RightHead)
                        {
                            passType = PassType.HighBall;
                            
                        }
                        else
                        {
                            if(UnityEngine.Random.Range(0,100)>50)
                            {
                                passType = PassType.HighBall;
                            }
                            else
                            {
                                 passType = PassType.RestrictedArea;
                            }
                            
                        }
                    }
                }
        }
        // One-shot flag, consumed here. It forces a normal pass to whichever LW, RW or ST teammate
        // is closest to the opponent goalmouth centre, overriding any heading choice above. If
        // none exists, nextBaller_ is left unchanged.
        if(currentBaller.isDribblingThinkPassOKOnlyForLvYinJingLing)
        {
            currentBaller.isDribblingThinkPassOKOnlyForLvYinJingLing = false;
            passType = PassType.Normal;
            float minRate = float.MaxValue;
            for (int i = 0; i < currentBaller.team.ballers.Length; i++)
            {
                Baller temp = currentBaller.team.ballers[i];
                if (temp == currentBaller)
                    continue;
                if(temp.formationPosInfo.cardPosition == CardPostion.LW
                    || temp.formationPosInfo.cardPosition == CardPostion.RW
                    ||temp.formationPosInfo.cardPosition == CardPostion.ST)
                {
                    float dis = currentBaller.disBetweenTwoPoints(temp.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
                    if (dis< minRate)
                    {
                        minRate = dis;
                        nextBaller_ = temp;
                    } 
                }
            }
        }
        // The normal aim point is always computed first and then replaced for high-ball or
        // restricted-area passes.
        Vector3 newPositionForBall = GenerateBallNewPosition(currentBaller, football, nextBaller_);

        if (passType ==  PassType.HighBall)
        {
                newPositionForBall = GenerateHeadBallPosition(currentBaller, football, nextBaller_);
        }
        else if(passType == PassType.RestrictedArea)
        {
            newPositionForBall = GenerateRestrictedAreaBallPosition(currentBaller, football, nextBaller_);
        }

        // Hand play with no receiver: an aim with x between -4 and 4 is lifted to height 3.5 and
        // pushed 1.5 times further in z. This applies only when the ball's z has the same sign as
        // the opponent goalmouth's z and the ball is more than 32 from z 0. Example: an aim of (2,
        // 0, 40) becomes (2, 3.5, 60).
        if ((nextBaller_ == null) && CoreGameManager.current.playMode == PlayMode.HandPlay)
        {
			int goalPos = (int)(currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs (currentBaller.theOtherTeam.goalmouthCenterPoint.z));
			int footballPos = (int)(CoreGameManager.current.football.transform.position.z / Mathf.Abs (CoreGameManager.current.football.transform.position.z));
            if (newPositionForBall.x <= 4.0f && newPositionForBall.x >= -4.0f && goalPos==footballPos && Mathf.Abs(CoreGameManager.current.football.transform.position.z) > 32f
                )
            {
                newPositionForBall = new Vector3(newPositionForBall.x, 3.5f, newPositionForBall.z * 1.5f);
            }
        }

        // Head IK and animation-driven root motion stay on until stopThisAi turns root motion off.
        currentBaller.isHeadIKEnabled = true;
        currentBaller.useRootMotionBySkill = true;

        // The turn-pass parameter depends on the angle between facing and aim. L and R are rebuilt
        // from its state name, and the R state is played when isLeftOfMe reports the aim on the
        // left.
        param = getParam(currentBaller, newPositionForBall);
        L = param.stateName + "L";
        R = param.stateName + "R";

        // The parameter float starts at startParamValue; stopThisAi later sets it to
        // endParamValue.
        currentBaller.animator.SetFloat(param.paramName, param.startParamValue);
        var animName = currentBaller.isLeftOfMe(newPositionForBall) ? R : L;
        currentBaller.animator.Play(animName, 0, 0f);
        // Animator.Update(0) applies the Play call at once, so the new state is active in this
        // frame.
        currentBaller.animator.Update(0);

        // The receiver is published before the wind-up, so other code can read it while the
        // animation plays.
        CoreGameManager.current.nextBaller = nextBaller_;

        float passTime = 0;

        // Wind-up: add GM.current.deltaTime once per frame until param.hitTime. Losing possession,
        // stopAI or a foul state aborts before any kick happens.
        while (passTime < this.param.hitTime)
        {
            if (currentBaller.stopAI
                || CoreGameManager.current.possessingBaller != currentBaller
                || CoreGameManager.current.matchState == MatchState.Fouls
                || CoreGameManager.current.matchState == MatchState.Fouling
                )
            {
                this.stopThisAi(currentBaller);
                yield break;
            }

            passTime += GM.current.deltaTime;
            yield return new WaitForEndOfFrame();
        }


        // Random.Range with int bounds excludes the upper bound, so ramFootball is 1, 2 or 3 and
        // picks one of three kick sounds. A second sound, chosen from 1 or 2, is played just
        // below.
        int ramFootball = UnityEngine.Random.Range(1, 4);
        
        CMM.current.soundEffect.volume = 1.0f;
        string soundStr = "Audio/_21KickBall" + ramFootball;
        CMM.current.playSoundEffect(soundStr);
        onAnimationExecuting(currentBaller);
        currentBaller.setFootIK(true);
        this.isKickWhenExecute = true;
        // The base-class hook runs before passBall, and the team records this holder as
        // lastPassBaller.
        onBeforeRealExecute(currentBaller, nextBaller_);
        currentBaller.team.lastPassBaller = currentBaller;
		int kickFoolBallAction = UnityEngine.Random.Range(1, 3);
		CMM.current.soundEffect.volume = 1.0f;
		if (kickFoolBallAction == 1)
		{
			CMM.current.playSoundEffect("Audio/_21KickBall1");
		}
		else
		{
			CMM.current.playSoundEffect("Audio/_21KickBall2");
		}

        // Stored in Time.time, unlike this coroutine's timers, which add up GM.current.deltaTime.
        currentBaller.lastPassBallTime = Time.time;
        if (needHeading_)
        {
            // This method only ever sets keepIdle to true, and leaves it untouched on other
            // passes.
            CoreGameManager.current.keepIdle = needHeading_;
        }

        // Outside training, an offline receiver has the ball aimed straight at its current
        // position instead of the lead point; isOffLineAction stays on the manager for later
        // reads.
        if (CoreGameManager.current.notTrainGame()) {
            CoreGameManager.current.isOffLineAction = CoreGameManager.current.isBallerOffLine(nextBaller_);
            if (CoreGameManager.current.isOffLineAction)
            {
                newPositionForBall = nextBaller_.transform.position;
            }
        }
		
		// The actual kick; passType selects how passBall treats the ball.
		currentBaller.passBall(newPositionForBall, nextBaller_, passType);
        // Commentary plays only in normal play or the three-person pass drill. A pass to a
        // teammate and a pass with no receiver each get their own clip; a pass whose receiver is
        // on the other team gets none.
        if(CoreGameManager.current.matchState == MatchState.Normal 
			||CoreGameManager.current.matchState == MatchState.TrainGame3PersonPass)
        {
            if (nextBaller_ != null && currentBaller.team == nextBaller_.team)
            {
                CMM.current.playCommentary("_21pass", 2);
            }
            else if (nextBaller_ == null)
            {
                CMM.current.playCommentary("_22pass_miss", 2);
            }
        }
		// Follow-through wait. The ball has already left, so isPassedBall is set true both when
		// this wait is cut short and when it runs out.
		passTime = 0;
        while (passTime < this.param.waitingTimeWhenEnding)
        {
            if (currentBaller.stopAI || CoreGameManager.current.matchState == MatchState.Fouls || CoreGameManager.current.matchState == MatchState.Fouling)
            {
                CoreGameManager.current.isPassedBall = true;
                this.stopThisAi(currentBaller);
                yield break;
            }

            passTime += GM.current.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        CoreGameManager.current.isPassedBall = true;
        this.stopThisAi(currentBaller);
    }



    /// <summary>
    /// Maps the flattened angle between facing and aim direction to a turn-pass parameter. Up to
    /// 62.5 degrees gives TurnPassBall45, up to 112.5 gives TurnPassBall90, and anything wider
    /// gives TurnPassBall135. Example: a target 80 degrees to the side gives TurnPassBall90.
    /// Subclasses may override it.
    /// </summary>
    protected virtual AnimatorParam getParam(Baller currentBaller, Vector3 newPositionForBall)
    {
        Vector3 attackDir = currentBaller.transform.forward.normalized;
        Vector3 targetDirection = (newPositionForBall - currentBaller.transform.position).normalized;
        // y is cleared after normalising, so the vectors are no longer unit length; Vector3.Angle
        // does not depend on length.
        attackDir.y = 0;
        targetDirection.y = 0;
        float angle = Vector3.Angle(attackDir, targetDirection);
        AnimatorParam param = AnimatorParam.TurnPassBall45;
        if (angle <= 62.5F)
        {
            param = AnimatorParam.TurnPassBall45;
        }
        else if (angle <= 112.5F)
        {
            param = AnimatorParam.TurnPassBall90;
        }
        else if (angle <= 157.5F)
        {
            param = AnimatorParam.TurnPassBall135;
        }
        else
        {
            param = AnimatorParam.TurnPassBall135;
        }
        return param;
    }

    /// <summary>
    /// Leads the receiver by 0.4 of the passer-to-receiver distance along the receiver's velocity
    /// direction. Example: 20 units apart with the receiver moving along +z gives an aim 8 units
    /// ahead of it. A still receiver has zero velocity, whose normalized form is zero, so the aim
    /// is its own position.
    /// </summary>
    protected virtual Vector3 GenerateBallNewPosition(Baller currentBaller, Football football, Baller nextBaller)
    {
        //Normal
        float param = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, nextBaller.transform.position) * 0.4f;
        Vector3 p = nextBaller.transform.position + nextBaller.GetComponent<Rigidbody>().velocity.normalized * param;

		// TikiTaka in auto play instead aims 3 units from the receiver toward the opponent
		// goalmouth centre.
		if (currentBaller.isSkillTikiTaka()
            && CoreGameManager.current.playMode == PlayMode.AutoPlay)
        {
            Vector3 attackDireBetweenBallerAndGoalPoint = nextBaller.theOtherTeam.goalmouthCenterPoint - nextBaller.transform.position;//这个是从队员传到对面球门中心的方向
            p = nextBaller.transform.position + attackDireBetweenBallerAndGoalPoint.normalized * 3.0f;
        }

        // An aim at or beyond 34 in x, or at or beyond 52 in z, is pulled back to the receiver's
        // own x or z, each axis on its own. Example: a receiver at z 48 whose lead reaches z 56 is
        // aimed at z 48.
        if (Mathf.Abs(p.x) >= 34)
        {
            p = new Vector3(nextBaller.transform.position.x, p.y, p.z);
        }
        if (Mathf.Abs(p.z) >= 52)
        {
            p = new Vector3(p.x, p.y, nextBaller.transform.position.z);
        }
        return p;
    }

    /// <summary>
    /// Same lead-and-clamp as GenerateBallNewPosition, with a shorter lead of 0.12 of the distance
    /// (2.4 units at 20 apart) and no TikiTaka case.
    /// </summary>
    protected Vector3 GenerateHeadBallPosition(Baller currentBaller, Football football, Baller nextBaller)
    {
        //Head ball
        float param = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, nextBaller.transform.position) * 0.12f;
        Vector3 p = nextBaller.transform.position + nextBaller.GetComponent<Rigidbody>().velocity.normalized * param;
        if (Mathf.Abs(p.x) >= 34)
        {
            p = new Vector3(nextBaller.transform.position.x, p.y, p.z);
        }
        if (Mathf.Abs(p.z) >= 52)
        {
            p = new Vector3(p.x, p.y, nextBaller.transform.position.z);
        }
        return p;
    }

    /// <summary>
    /// Uses the same 0.12 lead and the same clamps as GenerateHeadBallPosition; execute calls it
    /// for RestrictedArea passes.
    /// </summary>
    protected Vector3 GenerateRestrictedAreaBallPosition(Baller currentBaller, Football football, Baller nextBaller)
    {
        float param = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, nextBaller.transform.position) * 0.12f;
        Vector3 p = nextBaller.transform.position + nextBaller.GetComponent<Rigidbody>().velocity.normalized * param;

        if (Mathf.Abs(p.x) >= 34)
        {
            p = new Vector3(nextBaller.transform.position.x, p.y, p.z);
        }
        if (Mathf.Abs(p.z) >= 52)
        {
            p = new Vector3(p.x, p.y, nextBaller.transform.position.z);
        }
        return p;
    }

    /// <summary>
    /// The non-short-circuit &amp; evaluates both area checks, and both must be true for a heading
    /// pass.
    /// </summary>
    protected bool isNeedPassHighBall(Baller currentBaller, Baller nextBaller)
    {
        bool inPassHighBallArea = currentBaller.inPassHighBallArea(currentBaller);
        bool inHeadingArea = currentBaller.inHeadingArea(currentBaller, nextBaller);
        return inPassHighBallArea & inHeadingArea;
    }

    /// <summary>
    /// True when a and b lie within 30 degrees of each other as seen from currentBaller.
    /// </summary>
    private bool getAngleBToA(GameObject currentBaller, Baller a, Baller b)
    {
        if (Mathf.Abs(Vector3.Angle(a.transform.position - currentBaller.transform.position, b.transform.position - currentBaller.transform.position)) <= 30)
        {
            return true;
        }
        return false;
    }

    protected void dropPassSkill(Baller currentBaller, Baller nextBaller)
    {
    }

    /// <summary>
    /// Undoes the pass setup: root motion and foot IK go off, head IK goes on, the animator float
    /// is set to param's end value, velocity is reset, the receiver is cleared, and the body
    /// collider and football collision are re-enabled. It uses whichever param is current, so an
    /// exit before getParam has run uses the constructor's param or the one left from an earlier
    /// pass.
    /// </summary>
    protected override void stopThisAi(Baller currentBaller)
    {
        currentBaller.useRootMotionBySkill = false;
        currentBaller.setFootIK(false);

        currentBaller.isHeadIKEnabled = true;
        currentBaller.animator.SetFloat(this.param.paramName, this.param.endParamValue);
        currentBaller.resetTempVelocity(0, 0);
        nextBaller_ = null;

        currentBaller.setBodyColliderEnabled(true);

        CoreGameManager.current.football.setCollosionEnabled(true);
    }

    /// <summary>
    /// Receiver selection order: TikiTaka holders first try teammates within 15 units and then the
    /// whole team, while other holders go straight to the whole team. If getNextBallerFirst still
    /// returns null, getNextBallerByDefault picks by dribbling. The result is also stored in
    /// nextBaller_.
    /// </summary>
    protected virtual Baller findPassedBaller(Baller currentBaller)
    {
        if (currentBaller.isSkillTikiTaka())
        {
            nextBaller_ = getNextBallerFirst(currentBaller, true);
            if(nextBaller_==null)
            {
                nextBaller_ = getNextBallerFirst(currentBaller, false);
            }
        }
        else {
            nextBaller_ = getNextBallerFirst(currentBaller, false);
        }

        if (nextBaller_ == null)
        {
            Debug.Log("nextBaller_ == null");
            nextBaller_ = getNextBallerByDefault(currentBaller);
        }

        return nextBaller_;
    }


    /// <summary>
    /// Returns the eligible teammate with the highest dribbling. Eligible means not a goalkeeper,
    /// not waiting on an animation, and active. If that teammate is the holder, the second highest
    /// is used instead.
    /// </summary>
    private Baller getNextBallerByDefault(Baller currentBaller)
    {
        List<Baller> ballers = new List<Baller>();
		Baller[] ballers2 = currentBaller.team.ballers;
		// Random.Range(1,100) gives 1 to 99, so 89 of 99 draws use only the getNoneOffLineBallers
		// list, and the rest use the full team.
		if (UnityEngine.Random.Range (1, 100) > 10) 
		{
			ballers2 = CoreGameManager.current.getNoneOffLineBallers (currentBaller.team.ballers, currentBaller);
		}
        foreach (Baller baller in ballers2)
        {

            if (baller.scopeOfActivities.cardPosition != CardPostion.GK
                && baller.needWaitAnimationFinish == false
                && baller.gameObject.activeSelf)
            {
                ballers.Add(baller);
            }

        }

        // Ascending order puts the best dribbler last.
        Baller[] sortBallers = ballers.OrderBy(a => a.dataRevise.dribbling).ToArray();

        Baller result = sortBallers[sortBallers.Length - 1];
        if (result == currentBaller)
        {
            result = sortBallers[sortBallers.Length - 2];
        }
        return result;
    }
   
    /// <summary>
    /// Rule chain for choosing a receiver, where most rules return as soon as they pick someone. It
    /// checks the team's attack tactic first (side, left, right, long pass). Next comes a goal-area
    /// rule when the ball is on the opponent goal's side of z 0, then a zone rule keyed on how far
    /// the ball is along the attack, and finally a top-three pick by dribbling. The result is null
    /// when no candidate remains.
    /// </summary>
    private Baller getNextBallerFirst(Baller currentBaller, bool isUseExtCondtion)
    {
        Baller thisBaller = currentBaller;
        Baller nextBallerResult = null;

        //1：取出球队其它伙伴
        teamBallersList.Clear();
        // With isUseExtCondtion, only teammates closer than 15 units are gathered.
        if (isUseExtCondtion)
        {
            // Index 0 of the team's ballers is always skipped here; the loops below start at 0
            // over the already filtered array, so every gathered candidate can be chosen.
            for (int i = 1; i < thisBaller.team.ballers.Length; i++)
            {
                Baller temp = thisBaller.team.ballers[i];
                if (thisBaller.disBetweenTwoPoints(thisBaller.transform.position, temp.transform.position) < 15)
                {
                    teamBallersList.Add(temp);
                }
            }
        }
        else
        {
            for (int i = 1; i < thisBaller.team.ballers.Length; i++)
            {
                Baller temp = thisBaller.team.ballers[i];

                teamBallersList.Add(temp);
            }
        }

        // Snapshot of the candidates. The holder may still be in it, so every loop below skips
        // thisBaller explicitly.
        Baller[] ballers = teamBallersList.ToArray();


        // Side tactics look at teammates within 35 units and no more than 10 behind the holder
        // along the attack. They prefer LM or RM, then any left or right back, midfielder or
        // winger. Example attacking +z with the holder at z 30: a teammate at 22 qualifies (30 -
        // 22 = 8), and one at 18 does not (12).
        if (currentBaller.team.data.lineup.newTacticsAttackId == TacticsAttackType.SideAI || currentBaller.team.data.lineup.newTacticsAttackId == TacticsAttackType.SideGround || currentBaller.team.data.lineup.newTacticsAttackId == TacticsAttackType.SideHead)
        {

            List<Baller> tempBallerTeam2 = new List<Baller>();
            for (int i = 0; i < ballers.Length; i++)
            {
                Baller temp = ballers[i];
                if (temp == thisBaller)
                    continue;
                float dis = thisBaller.disBetweenTwoPoints(thisBaller.transform.position, temp.transform.position);
                if (dis <= 35)
                {
                    if (thisBaller.transform.position.z * thisBaller.team.attackForward.z - temp.transform.position.z * thisBaller.team.attackForward.z <= 10)//我攻方向小于该伙伴，也就是说我更靠后，我要传给该伙伴，同z时对传
                    {
                        if (temp.formationPosInfo.cardPosition == CardPostion.LM
                            || temp.formationPosInfo.cardPosition == CardPostion.RM)
                        {
                            tempBallerTeam2.Add(temp);
                        }
                    }
                }
            }
            if (tempBallerTeam2.Count == 0)
            {
                for (int i = 0; i < ballers.Length; i++)
                {
                    Baller temp = ballers[i];
                    if (temp == thisBaller)
                        continue;
                    float dis = thisBaller.disBetweenTwoPoints(thisBaller.transform.position, temp.transform.position);
                    if (dis <= 35)
                    {
                        if (thisBaller.transform.position.z * thisBaller.team.attackForward.z - temp.transform.position.z * thisBaller.team.attackForward.z <= 10)//我攻方向小于该伙伴，也就是说我更靠后，我要传给该伙伴，同z时对传
                        {
                            if (temp.formationPosInfo.cardPosition == CardPostion.LB
                                || temp.formationPosInfo.cardPosition == CardPostion.LM
                                || temp.formationPosInfo.cardPosition == CardPostion.LW
                                || temp.formationPosInfo.cardPosition == CardPostion.RB
                                || temp.formationPosInfo.cardPosition == CardPostion.RM
                                || temp.formationPosInfo.cardPosition == CardPostion.RW
                            )
                            {
                                tempBallerTeam2.Add(temp);
                            }
                        }
                    }
                }
            }

            // Random.Range(1,100) yields 1 to 99, so 90 of 99 draws take a random candidate; the
            // other draws fall through to the later rules.
            if (tempBallerTeam2.Count > 0 && UnityEngine.Random.Range(1, 100) <= 90)
            {
                Baller[] orderConditionBallerByShootGradePosition = tempBallerTeam2.ToArray();
                int ramdom1 = CCMath.RandaomA_B(0, orderConditionBallerByShootGradePosition.Length);
                nextBallerResult = orderConditionBallerByShootGradePosition[ramdom1];
                return nextBallerResult;
            }
        }

        // Left tactics use the same distance and depth filter, with LM first and then LB, LM or
        // LW; any candidate found is taken without a random roll.
        if (currentBaller.team.data.lineup.newTacticsAttackId == TacticsAttackType.LeftAI || currentBaller.team.data.lineup.newTacticsAttackId == TacticsAttackType.LeftGround || currentBaller.team.data.lineup.newTacticsAttackId == TacticsAttackType.LeftHead)
        {
            List<Baller> tempBallerTeam2 = new List<Baller>();
            for (int i = 0; i < ballers.Length; i++)
            {
                Baller temp = ballers[i];
                if (temp == thisBaller)
                    continue;
                float dis = thisBaller.disBetweenTwoPoints(thisBaller.transform.position, temp.transform.position);
                if (dis <= 35)
                {
                    if (thisBaller.transform.position.z * thisBaller.team.attackForward.z - temp.transform.position.z * thisBaller.team.attackForward.z <= 10)//我攻方向小于该伙伴，也就是说我更靠后，我要传给该伙伴，同z时对传
                    {
                        if (temp.formationPosInfo.cardPosition == CardPostion.LM)
                        {
                            tempBallerTeam2.Add(temp);
                        }
                    }
                }
            }
            if (tempBallerTeam2.Count == 0)
            {
                for (int i = 0; i < ballers.Length; i++)
                {
                    Baller temp = ballers[i];
                    if (temp == thisBaller)
                        continue;
                    float dis = thisBaller.disBetweenTwoPoints(thisBaller.transform.position, temp.transform.position);
                    if (dis <= 35)
                    {
                        if (thisBaller.transform.position.z * thisBaller.team.attackForward.z - temp.transform.position.z * thisBaller.team.attackForward.z <= 10)//我攻方向小于该伙伴，也就是说我更靠后，我要传给该伙伴，同z时对传
                        {
                            if (temp.formationPosInfo.cardPosition == CardPostion.LB
                                || temp.formationPosInfo.cardPosition == CardPostion.LM
                                || temp.formationPosInfo.cardPosition == CardPostion.LW
                            )
                            {
                                tempBallerTeam2.Add(temp);
                            }
                        }
                    }
                }
            }
            if (tempBallerTeam2.Count > 0)
            {
                Baller[] orderConditionBallerByShootGradePosition = tempBallerTeam2.ToArray();
                int ramdom1 = CCMath.RandaomA_B(0, orderConditionBallerByShootGradePosition.Length);
                nextBallerResult = orderConditionBallerByShootGradePosition[ramdom1];
                return nextBallerResult;
            }
        }

        // Right tactics mirror the left rule, with RM first and then RB, RM or RW.
        if (currentBaller.team.data.lineup.newTacticsAttackId == TacticsAttackType.RightAI || currentBaller.team.data.lineup.newTacticsAttackId == TacticsAttackType.RightGround || currentBaller.team.data.lineup.newTacticsAttackId == TacticsAttackType.RightHead)
        {
            List<Baller> tempBallerTeam2 = new List<Baller>();
            for (int i = 0; i < ballers.Length; i++)
            {
                Baller temp = ballers[i];
                if (temp == thisBaller)
                    continue;
                float dis = thisBaller.disBetweenTwoPoints(thisBaller.transform.position, temp.transform.position);
                if (dis <= 35)
                {
                    if (thisBaller.transform.position.z * thisBaller.team.attackForward.z - temp.transform.position.z * thisBaller.team.attackForward.z <= 10)//我攻方向小于该伙伴，也就是说我更靠后，我要传给该伙伴，同z时对传
                    {
                        if (temp.formationPosInfo.cardPosition == CardPostion.RM)
                        {
                            tempBallerTeam2.Add(temp);
                        }
                    }
                }
            }
            if (tempBallerTeam2.Count == 0)
            {
                for (int i = 0; i < ballers.Length; i++)
                {
                    Baller temp = ballers[i];
                    if (temp == thisBaller)
                        continue;
                    float dis = thisBaller.disBetweenTwoPoints(thisBaller.transform.position, temp.transform.position);
                    if (dis <= 35)
                    {
                        if (thisBaller.transform.position.z * thisBaller.team.attackForward.z - temp.transform.position.z * thisBaller.team.attackForward.z <= 10)//我攻方向小于该伙伴，也就是说我更靠后，我要传给该伙伴，同z时对传
                        {
                            if (temp.formationPosInfo.cardPosition == CardPostion.RB
                                || temp.formationPosInfo.cardPosition == CardPostion.RM
                                || temp.formationPosInfo.cardPosition == CardPostion.RW
                            )
                            {
                                tempBallerTeam2.Add(temp);
                            }
                        }
                    }
                }
            }
            if (tempBallerTeam2.Count > 0)
            {
                Baller[] orderConditionBallerByShootGradePosition = tempBallerTeam2.ToArray();
                int ramdom1 = CCMath.RandaomA_B(0, orderConditionBallerByShootGradePosition.Length);
                nextBallerResult = orderConditionBallerByShootGradePosition[ramdom1];
                return nextBallerResult;
            }
        }

            // The long-pass rule applies only while the holder is under 36 along the attack. It
            // gathers teammates whose skill AI is one of the listed types.
            if (currentBaller.team.data.lineup.newTacticsAttackId == TacticsAttackType.LongPass)
            {
                List<Baller> tempBallerTeam2 = new List<Baller>();
                if (currentBaller.transform.position.z * currentBaller.team.attackForward.z < 36f)
                {
                    for (int i = 0; i < ballers.Length; i++)
                    {
                        Baller temp = ballers[i];
                        if (temp == thisBaller)
                            continue;

                        var ai = temp.findSkillAI();
                        if (ai != null)
                        {
                            if (ai.GetType().FullName.Equals("PrecisionGuidanceSkillAI") ||
                                ai.GetType().FullName.Equals("MoDiSkillAI") ||
                                ai.GetType().FullName.Equals("LongPassGoalAreaSkillAI") ||
                                ai.GetType().FullName.Equals("GodSeeScalpelSkillAI") ||
                                ai.GetType().FullName.Equals("LongBehindSkillAI")
                                )
                            {
                                tempBallerTeam2.Add(temp);
                            }
                        }
                    }

                    // A LW, RW or ST holder who is already further along the attack than any of
                    // those candidates does not pass back to them, and falls through to the later
                    // rules.
                    bool isShoot = true;//中长传球时，如果没有形成射门合力，就传给前锋，需要避免前面的球员传给后面的球员
                    if (tempBallerTeam2.Count > 0)
                    {
                        if (currentBaller.formationPosInfo.cardPosition == CardPostion.LW
                            || currentBaller.formationPosInfo.cardPosition == CardPostion.RW
                            || currentBaller.formationPosInfo.cardPosition == CardPostion.ST
                        )
                        {
                            for (int i = 0; i < tempBallerTeam2.Count; i++)
                            {
                                Baller temp = tempBallerTeam2[i];
                                if (currentBaller.transform.position.z * currentBaller.team.attackForward.z > temp.transform.position.z * temp.team.attackForward.z)
                                {
                                    isShoot = false;
                                    break;
                                }
                            }
                        }
                    }

                    // With candidates, 90 of 99 draws pick one at random. Without any, teammates
                    // with positionType ST are collected and one is taken on 20 of 99 draws;
                    // otherwise the chain continues.
                    if (isShoot)
                    {
                        if (tempBallerTeam2.Count > 0)
                        {
                            if (UnityEngine.Random.Range(1, 100) <= 90)
                            {
                                Baller[] orderConditionBallerByShootGradePosition = tempBallerTeam2.ToArray();
                                int ramdom1 = CCMath.RandaomA_B(0, orderConditionBallerByShootGradePosition.Length);
                                nextBallerResult = orderConditionBallerByShootGradePosition[ramdom1];
                                return nextBallerResult;
                            }
                        }
                        else
                        {
                            for (int i = 0; i < ballers.Length; i++)
                            {
                                Baller temp = ballers[i];
                                if (temp == thisBaller)
                                    continue;
                                if (temp.positionType == CardPostionMini.ST)
                                {
                                    tempBallerTeam2.Add(temp);
                                }
                            }

                            if (UnityEngine.Random.Range(1, 100) <= 20 && tempBallerTeam2.Count > 0)
                            {
                                Baller[] orderConditionBallerByShootGradePosition = tempBallerTeam2.ToArray();
                                int ramdom1 = CCMath.RandaomA_B(0, orderConditionBallerByShootGradePosition.Length);
                                nextBallerResult = orderConditionBallerByShootGradePosition[ramdom1];
                                return nextBallerResult;
                            }

                        }


                    }
                }



            }

        //1-----:凡是要除尽否定掉判断为0时，分方向统一处理
        int ballerT1 = (int)(currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z));
        // Section 1: (int)(z / |z|) is +1 or -1 for a nonzero z. When the ball's sign matches the
        // opponent goalmouth's sign, teammates that the opponent team's isInGoalArea or
        // isPenaltyArea accepts are ranked by shoot. One of the top three is then taken at random;
        // for example, five such teammates give a pick among the three best shooters.
        int footBallT1 = (int)(CoreGameManager.current.football.transform.position.z / Mathf.Abs(CoreGameManager.current.football.transform.position.z));
        if (ballerT1 == footBallT1)
        {
            List<Baller> tempBallerTeam = new List<Baller>();
            for (int i = 0; i < ballers.Length; i++)
            {
                Baller temp = ballers[i];
                if (temp == thisBaller)
                    continue;

                if (currentBaller.theOtherTeam.isInGoalArea(temp.transform.position) || currentBaller.theOtherTeam.isPenaltyArea(temp.transform.position))
                {
                    tempBallerTeam.Add(temp);
                }
            }

            if (tempBallerTeam.Count > 0)
            {

                Baller[] orderConditionBallerByShootGradePosition = tempBallerTeam.OrderByDescending(a => a.dataRevise.shoot).ToArray();
                    int atMostFirstA = orderConditionBallerByShootGradePosition.Length;
                    if (atMostFirstA >= 1)
                    {
                        // Mathf.Min caps the random pick at the best three; with one or two
                        // candidates, all of them remain eligible.
                        atMostFirstA = Mathf.Min(3, atMostFirstA);
                    }
                    int ramdomA = CCMath.RandaomA_B(0, atMostFirstA);
                    nextBallerResult = orderConditionBallerByShootGradePosition[ramdomA];
                    return nextBallerResult;
            }
        }

        //2-----
        int ballerT2 = (int)(currentBaller.team.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.team.goalmouthCenterPoint.z));
        // ballerT2 and footBallT2 are the signs of the own goalmouth's z and the ball's z; only
        // section 3 reads them.
        int footBallT2 = (int)(CoreGameManager.current.football.transform.position.z / Mathf.Abs(CoreGameManager.current.football.transform.position.z));

        // Section 2, ball under 18 along the attack (for example, attacking +z with the ball at z
        // 10). It prefers teammates within 30 who are further forward than the holder and picks
        // one of the top three by dribbling. If there are none, it takes one of the top three
        // dribblers among all teammates. This branch always returns, with null only when there are
        // no candidates.
        if (CoreGameManager.current.football.transform.position.z * currentBaller.team.attackForward.z < 18f)
        {
            List<Baller> tempBallerTeam = new List<Baller>();
            for (int i = 0; i < ballers.Length; i++)
            {
                Baller temp = ballers[i];
                if (temp == thisBaller)
                    continue;

                float dis = thisBaller.disBetweenTwoPoints(thisBaller.transform.position, temp.transform.position);
                if (dis <= 30)
                {
                    if (temp.transform.position.z * thisBaller.team.attackForward.z > thisBaller.transform.position.z * thisBaller.team.attackForward.z)
                    {
                        tempBallerTeam.Add(temp);
                    }
                }
            }

            if (tempBallerTeam.Count > 0)
            {

                Baller[] orderConditionBallerByShootGradePosition = tempBallerTeam.OrderByDescending(a => a.dataRevise.dribbling).ToArray();

                int atMostFirstA = orderConditionBallerByShootGradePosition.Length;
                if (atMostFirstA >= 1)
                {
                    atMostFirstA = Mathf.Min(3, atMostFirstA);

                }
                int ramdomA = CCMath.RandaomA_B(0, atMostFirstA);
                nextBallerResult = orderConditionBallerByShootGradePosition[ramdomA];
            }
            else
            {
                tempBallerTeam.Clear();
                for (int i = 0; i < ballers.Length; i++)
                {
                    Baller temp = ballers[i];
                    if (temp == thisBaller)
                        continue;

					tempBallerTeam.Add(temp);
                }

                if (tempBallerTeam.Count > 0)
                {

                    Baller[] orderConditionBallerByShootGradePosition = tempBallerTeam.OrderByDescending(a => a.dataRevise.dribbling).ToArray();

                    int atMostFirstF = orderConditionBallerByShootGradePosition.Length;
                    if (atMostFirstF >= 1)
                    {
                        atMostFirstF = Mathf.Min(3, atMostFirstF);

                    }
                    int ramdomA = CCMath.RandaomA_B(0, atMostFirstF);
                    nextBallerResult = orderConditionBallerByShootGradePosition[ramdomA];
                }
            }


            return nextBallerResult;
        }
        else
        {
            // Ball further forward: 50 of 99 draws try teammates between 3 and 20 units away.
            if (UnityEngine.Random.Range(1, 100) <= 50)
            {
                List<Baller> tempBallerTeam = new List<Baller>();
                for (int i = 0; i < ballers.Length; i++)
                {
                    Baller temp = ballers[i];
                    if (temp == thisBaller)
                        continue;
                    float dis = thisBaller.disBetweenTwoPoints(thisBaller.transform.position, temp.transform.position);
                    if (dis >= 3 && dis <= 20)
                    {
                        tempBallerTeam.Add(temp);
                    }
                }

                if (tempBallerTeam.Count > 0)
                {
                    // Candidates are ranked by shoot, or by dribbling when the holder's z has the
                    // same sign as its own goalmouth's z.
                    int ballerT = (int)(currentBaller.team.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.team.goalmouthCenterPoint.z));
                    int footBallT = (int)(currentBaller.transform.position.z / Mathf.Abs(currentBaller.transform.position.z));

                    Baller[] orderConditionBallerByShootGradePosition = tempBallerTeam.OrderByDescending(a => a.dataRevise.shoot).ToArray();
                    if (footBallT == ballerT) {
                        orderConditionBallerByShootGradePosition = tempBallerTeam.OrderByDescending (a => a.dataRevise.dribbling).ToArray ();
                    }
                    int atMostFirst = orderConditionBallerByShootGradePosition.Length;
                    if (atMostFirst >= 1)
                    {
						atMostFirst = Mathf.Min(3, atMostFirst);
						int ramdom = UnityEngine.Random.Range(1, 100);
						float nearest1 = float.MaxValue;
						// On 80 of 99 draws, the top-three candidate closest to the reference
						// point below is returned; the other draws fall through to section 3.
						if (ramdom <= 80)
						{
							//得到对方方向
							float dirToGoal = currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);
							// dirToGoal is +1 or -1, so the reference point sits on the z axis at
							// half of GM.current.field.Length on the opponent's side.
							for (int i = 0; i < atMostFirst; i++)
							{
								Baller temp = orderConditionBallerByShootGradePosition [i];
								float dis1 = currentBaller.disBetweenTwoPoints (temp.transform.position, new Vector3(0, 0, dirToGoal * GM.current.field.Length * 0.5f));

								if (dis1 < nearest1)
								{
									nearest1 = dis1;
									nextBallerResult = temp;
								}
							}
							return nextBallerResult;
						}

                    }
                }
            }
        }
        //3-------
        List<Baller> tempBallerTeam1 = new List<Baller>();
        // Section 3: every teammate except the holder, ranked by dribbling whichever way the sign
        // check below turns out.
        for (int i = 0; i < ballers.Length; i++)
        {
            Baller temp = ballers[i];
            if (temp == thisBaller)
                continue;

            tempBallerTeam1.Add(temp);
        }

        Baller[] orderConditionBallerByShootGradePosition1 = tempBallerTeam1.OrderByDescending(a => a.dataRevise.dribbling).ToArray();
        if (footBallT2 == ballerT2)
        {
            orderConditionBallerByShootGradePosition1 = tempBallerTeam1.OrderByDescending(a => a.dataRevise.dribbling).ToArray();
        }
        int atMostFirst1 = orderConditionBallerByShootGradePosition1.Length;
        if (atMostFirst1 >= 1)
        {
            atMostFirst1 = Mathf.Min(3, atMostFirst1);
            int ramdom = UnityEngine.Random.Range(1, 100);
            float nearest1 = float.MaxValue;
            // On 70 of 99 draws, the top-three candidate nearest the opponent-side reference point
            // is taken; the rest pick one of the top three at random. With no candidates, the
            // result stays null.
            if (ramdom <= 70)
            {
                //得到对方方向
                float dirToGoal = currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);
                for (int i = 0; i < atMostFirst1; i++)
                {
                    Baller temp = orderConditionBallerByShootGradePosition1[i];
                    float dis1 = currentBaller.disBetweenTwoPoints(temp.transform.position, new Vector3(0, 0, dirToGoal * GM.current.field.Length * 0.5f));

                    if (dis1 < nearest1)
                    {
                        nearest1 = dis1;
                        nextBallerResult = temp;
                    }
                }
            }
            else
            {
                int ramdom1 = CCMath.RandaomA_B(0, atMostFirst1);
                nextBallerResult = orderConditionBallerByShootGradePosition1[ramdom1];
            }

        }

        return nextBallerResult;
    }

}
