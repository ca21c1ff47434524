/*
 * Runs a far free kick as an AI routine. ready only passes while the match is in the FreeKick
 * state, and think only accepts the team's designated taker when the foul is outside the close
 * central zone. The execute coroutine hides the pitch behind a splash, lays out the ball and
 * players through resetPosition, and may hand control to an active or team skill. Otherwise the
 * taker walks to the ball, findPassedBaller picks a receiver and pass type, and the ball is
 * played. Both teams stay frozen from the splash until after the kick; stopThisAi and the end of
 * execute unfreeze them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UniLinq;
using DG.Tweening;

public class PRIVORAFarFreeKickAI : PRIVORASingleMatchNoramlAI {
	private PRIVORABaller[] defenceWallBallers_;
   
    /// <summary>
    /// Scratch list reused by every stage of findPassedBaller; it is cleared before each stage
    /// refills it.
    /// </summary>
    private List<PRIVORABaller> teamBallersList = new List<PRIVORABaller>();
    /// <summary>
    /// Set by findPassedBaller and read by execute when it calls passBall, so a receiver must be
    /// chosen before the pass type is used.
    /// </summary>
    private PRIVORAPassType passType;
    private List<PRIVORABaller> airBallers = new List<PRIVORABaller>();
    private List<PRIVORABaller> shootBallers = new List<PRIVORABaller>();
	/// <summary>
	/// One cached yield instruction, reused on every frame of the approach and kick-delay loops
	/// instead of allocating a new one per yield.
	/// </summary>
	private WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();

	/// <summary>
	/// Raises this AI above the base level by one and uses the Pass animator parameter, whose
	/// waitingTimeWhenEnding sets the pause after the kick.
	/// </summary>
	public PRIVORAFarFreeKickAI(){
		priority = DFCAIPriority.Higher;
        level = level + 1;
        ratio = 0.36f;        
        param = PRIVORAAnimatorParam.Pass;
	}

	protected override bool ready (PRIVORABaller currentBaller)
	{
		// All four conditions must hold, so once execute sets the match state back to Normal this
		// AI can no longer start.
		return (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.FreeKick) && this.aiEnabled && this.executeState == DFCAIExecuteState.ReadyForExecuting	&& !this.isTargetBusy (currentBaller);
	}

	protected override bool think (PRIVORABaller currentBaller)
	{
	    // True when the taker is the free-kick taker and the foul is close and central. The foul's
	    // z, signed by the attack direction, must exceed half the field length minus the taker's
	    // freeKickDistance, and |x| must be under 22. Example: length 100 and distance 30 give a
	    // threshold of 20, so a foul at signed z 25 and x 10 makes this true.
	    var whetherShowPrimaryFreefallBallerPath = currentBaller == PRIVORACoreGameManager.current.lastHoldingBaller.team.freeKickBaller 
                    && (PRIVORACoreGameManager.current.foulPlace.z * currentBaller.team.attackForward.z > (DFCGM.current.field.Length * 0.5f - currentBaller.realData.freeKickDistance)
                    && Mathf.Abs(PRIVORACoreGameManager.current.foulPlace.x) < 22); 
	    // Close central fouls are refused here, so this AI only takes free kicks from farther out
	    // or wider.
	    if(whetherShowPrimaryFreefallBallerPath)
        {
	        return false;		
        }
        return  currentBaller == PRIVORACoreGameManager.current.lastHoldingBaller.team.freeKickBaller;  
	}

    /// <summary>
    /// Chooses the receiver in stages: strikers with head or shoot skills, then the best shooting
    /// striker, then teammates passing isHasTuPoSkillAi, then any teammate. It resets passType to
    /// Normal first; only a shoot-skill pick changes it to FreeKickGround.
    /// </summary>
    protected PRIVORABaller findPassedBaller(PRIVORABaller currentBaller)
    {
        passType = PRIVORAPassType.Normal;
        PRIVORABaller passedBaller = null;
        this.teamBallersList.Clear();
        this.airBallers.Clear();
        this.shootBallers.Clear();


        // The loop starts at 1, so the team's entry at index 0 is never a candidate, and the taker
        // is excluded as well.
        for (int index = 1; index < currentBaller.team.ballers.Length; ++index)
        {
            PRIVORABaller tmpBaller = currentBaller.team.ballers[index];
            if ((tmpBaller.formationPosInfo.cardPosition == PRIVORACardPostion.ST) && tmpBaller != currentBaller)
            {
                this.teamBallersList.Add(tmpBaller);
            }
        }

        if (this.teamBallersList.Count > 0)
        {
            bool isPwithinRangle = false;
            bool isCanAir = false;
            bool isCanShoot = false;
            for (int j = 0; j < this.teamBallersList.Count; j++)
            {
                // A striker is in range when his signed z is beyond 36 and |x| is under 20. One
                // striker in range is enough to use the skill-based choice for all strikers.
                if (this.teamBallersList[j].transform.position.z * this.teamBallersList[j].team.attackForward.z > 36f && this.teamBallersList[j].transform.position.x > -20f && this.teamBallersList[j].transform.position.x < 20f)
                {
                    isPwithinRangle = true;
                }
                // The head-skill test comes first, so a striker who passes both tests goes only
                // into airBallers.
                if (currentBaller.isBallerHasHeadSkillAi(this.teamBallersList[j]))
                {
                    isCanAir = true;
                    this.airBallers.Add(this.teamBallersList[j]);
                }
                else if(currentBaller.isBallerHasShootSkillAi(this.teamBallersList[j]))
                {
                    isCanShoot = true;
                    this.shootBallers.Add(this.teamBallersList[j]);
                }
            }

            if (isPwithinRangle)
            {
                if (isCanAir || isCanShoot)
                {
                    if (isCanAir && isCanShoot)
                    {
                        // Random.Range with ints excludes the upper bound, giving 0..100. Values
                        // 51..100 choose the air list (50 of 101), so the ground pass is picked
                        // slightly more often.
                        if (UnityEngine.Random.Range(0, 101) > 50)
                        {
                            int randomIndex = PRIVORAMath.RandaomA_B(0, this.airBallers.Count);
                            passedBaller = this.airBallers[randomIndex] as PRIVORABaller;
                        }
                        else
                        {
                            int randomIndex = PRIVORAMath.RandaomA_B(0, this.shootBallers.Count);
                            passedBaller = this.shootBallers[randomIndex] as PRIVORABaller;
                            passType = PRIVORAPassType.FreeKickGround;
                        }
                    }
                    else 
                    {
                        if (isCanAir)
                        {
                           
                            int randomIndex = PRIVORAMath.RandaomA_B(0, this.airBallers.Count);
                            passedBaller = this.airBallers[randomIndex] as PRIVORABaller;
                        }
                        else if (isCanShoot)
                        {
                           
                            int randomIndex = PRIVORAMath.RandaomA_B(0, this.shootBallers.Count);
                            passedBaller = this.shootBallers[randomIndex] as PRIVORABaller;
                            passType = PRIVORAPassType.FreeKickGround;
                        }
                    }
                }
                else
                {
                    // No striker has a head or shoot skill, so the striker with the highest
                    // dataRevise.shoot gets a normal pass.
                    passedBaller = (from a in this.teamBallersList orderby a.dataRevise.shoot descending select a).ToArray<PRIVORABaller>()[0];
                }
            }
            else//当暂时无一ST在范围者内
            {
                // The list is rebuilt from all teammates except index 0 and the taker, keeping
                // those whose skill AI type name passes isHasTuPoSkillAi; players without a skill
                // AI are skipped.
                this.teamBallersList.Clear();
                for (int tmpIndex = 1; tmpIndex < currentBaller.team.ballers.Length; ++tmpIndex)
                {
                    PRIVORABaller tmpBaller = currentBaller.team.ballers[tmpIndex];
                    if (tmpBaller == currentBaller)
                    {
                        continue;
                    }
                    
                    DFCAI<PRIVORABaller> ai = tmpBaller.findSkillAI();
                    string aiName = string.Empty;
                    if (ai != null)
                    {
                        aiName = ai.GetType().FullName;
                        if (aiName != string.Empty && tmpBaller.isHasTuPoSkillAi(aiName))
                        {
                            this.teamBallersList.Add(tmpBaller);
                        }
                    }
                }

                if (this.teamBallersList.Count > 0)
                {
                    int tempIndex = PRIVORAMath.RandaomA_B(0, this.teamBallersList.Count);
                    passedBaller = this.teamBallersList[tempIndex] as PRIVORABaller;
                }
            }
            
        }

        // Last fallback: a uniformly random teammate, again skipping index 0 and the taker. The
        // team must have at least one such player or the index below has nothing to pick.
        if (passedBaller == null)
        {
            this.teamBallersList.Clear();
            for (int tmpIndex = 1; tmpIndex < currentBaller.team.ballers.Length; ++tmpIndex)
            {
                PRIVORABaller tmpBaller = currentBaller.team.ballers[tmpIndex];
                if (tmpBaller == currentBaller)
                {
                    continue;
                }
                this.teamBallersList.Add(tmpBaller);
            }

            int randomIndex = UnityEngine.Random.Range(0, this.teamBallersList.Count);
            passedBaller = this.teamBallersList[randomIndex] as PRIVORABaller;
        }


        return passedBaller;
    }

    /// <summary>
    /// Lays out the free kick: ball, both keepers, taker, nearby opponents and referee. It then
    /// applies the general formation and finally corrects the deepest defender against the
    /// frontmost attacker.
    /// </summary>
    private void resetPosition(PRIVORABaller currentBaller)
    {
        PRIVORAFootball ball = PRIVORACoreGameManager.current.football;
        PRIVORABaller otherGK = currentBaller.theOtherTeam.GKBaller;
        PRIVORARefereeBaller referee = PRIVORACoreGameManager.current.refereeBaller; 
        Vector3 ballPlace = PRIVORACoreGameManager.current.foulPlace;
        //球
        ball.setColliderEnabled(true);
        // Velocity is cleared and the rigidbody is switched off before the ball is moved, so it
        // sits still at the foul spot, raised 0.145 above it.
        ball.resetRigidbodyVelocity();
        ball.setRigiboadyfalse();
        ball.transform.position = ballPlace + Vector3.up * 0.145f;
        // 对方守门员定位
        Vector3 otherGkPosition = currentBaller.theOtherTeam.goalmouthCenterPoint + currentBaller.theOtherTeam.attackForward * 0.5f;
        otherGkPosition.y = 0f;
        otherGK.transform.position = otherGkPosition;
        otherGK.TurnToAtOnce(ball.transform.position);
        
        //己方 为 守门员定位 对方方向朝前 0.5
        Vector3 teamGkPosition = currentBaller.team.goalmouthCenterPoint + currentBaller.team.attackForward * 0.5f;
        teamGkPosition.y = 0f;
        currentBaller.team.GKBaller.transform.position = teamGkPosition;
        currentBaller.team.GKBaller.TurnToAtOnce(ball.transform.position);

        currentBaller.StopRigibodyMove();
        // 发起任意球back方向 + 1
        currentBaller.transform.position = ballPlace - currentBaller.team.attackForward * 1f; 
        currentBaller.TurnToAtOnce(ball.transform.position);

        // 防止自己的人员和对方的人站到一起
        var nearbyBallers = currentBaller.theOtherTeam.ballers
            .Where(otherBaller => currentBaller.disBetweenTwoPoints(currentBaller.transform.position, otherBaller.transform.position) < 5)
            .ToArray();
        if(nearbyBallers.Length != 0)
        {
            for (int i = 0, length = nearbyBallers.Length; i < length; ++i)
            {
                var nearbyBaller = nearbyBallers[i];
                int yOffset = (currentBaller.team == PRIVORACoreGameManager.current.teamA) ? 5 : -5;
                nearbyBaller.transform.position += new Vector3(0, 0, yOffset);
            }
        } 
        // 裁判移动到球后方3米、侧方10米的位置
        referee.StopRigibodyMove();
        // The referee goes 3 units behind the ball and 10 units to the side away from the ball's x
        // sign. With the ball at x = 8 the offset is -10, so he stands near x = -2. Mathf.Sign(0)
        // is 1, so a central ball sends him to the negative side.
        referee.transform.position = ballPlace - currentBaller.team.attackForward * 3f + Vector3.right * 10f * -Mathf.Sign(ballPlace.x);
        referee.TurnToAtOnce(ball.transform.position);


        //球员队形
        PRIVORACoreGameManager.current.displayFreeKickAllBallersFormation(currentBaller);


        //检测球员站位，使防守球员在两队最前和最后之外
        PRIVORABaller fballer = currentBaller.team.frontestBaller;
        PRIVORABaller aballer = otherGK.team.backestBaller;
        if (currentBaller.team == PRIVORACoreGameManager.current.teamA)
        {
            // Example for teamA: frontmost attacker at z 30 and defender at 31 gives 31 <= 32, so
            // the defender moves to z 35. teamB mirrors this with signs reversed.
            if (aballer.transform.position.z <= fballer.transform.position.z + 2f)
            {
                aballer.transform.position = new Vector3(aballer.transform.position.x, aballer.transform.position.y, fballer.transform.position.z + 5f);
            }
        }
        else if (currentBaller.team == PRIVORACoreGameManager.current.teamB)
        {
            if (aballer.transform.position.z >= fballer.transform.position.z - 2f)
            {
                aballer.transform.position = new Vector3(aballer.transform.position.x, aballer.transform.position.y, fballer.transform.position.z - 5f);
            }
        }

    }
     
    private IEnumerator exeDefenceBallers()
    {
        yield return new WaitForEndOfFrame();     
    }

    protected override IEnumerator execute (PRIVORABaller currentBaller)
	{   
        // Set inside the splash callback; checked after the splash finishes opening.
        bool isNeedChhangeBaller = false;
        // If the player club requested a substitution, the callback consumes the request, swaps
        // the player and flags the board. The coroutine then ends before any freezing or
        // repositioning happens.
        yield return StartCoroutine(PRIVORACoreGameManager.current.openDisplaySplash(() =>
		{
            if (DFCGM.current.PRIVORAPlayerClub.isExeChangeBaller)
            {
                DFCGM.current.PRIVORAPlayerClub.isExeChangeBaller = false;
                PRIVORACoreGameManager.current.changeTeamBaller();
                PRIVORACoreGameManager.current.isYellowCardNeedShow = true;
                isNeedChhangeBaller = true;
            }
        }));

        if(isNeedChhangeBaller)
        {
            yield break;
        }

        PRIVORACoreGameManager.current.canPress = true;
        // Both teams are frozen for the whole setup; every exit after this point, whether
        // stopThisAi or the end of execute, unfreezes them.
        currentBaller.team.freezeOrUnfreezeBallers(currentBaller.team.ballers, true);
        currentBaller.theOtherTeam.freezeOrUnfreezeBallers(currentBaller.theOtherTeam.ballers, true);

        currentBaller.resetTempVelocity(0f,0f); 
        PRIVORAFootball ball = PRIVORACoreGameManager.current.football;
        ball.setCollosionEnabled(true);
        // The taker becomes the last holder, which think reads to find the designated free-kick
        // taker.
        PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
        ball.setColliderEnabled(true);
		PRIVORACoreGameManager.current.stopKinetic ();
        // Positions are reset between opening and closing the splash, so the players are already
        // placed when the pitch is shown again.
        this.resetPosition(currentBaller); 
		PRIVORACoreGameManager.current.switchCameras.correctCurrentCamera ();

		// On close, the substitution board is shown when flagged. Otherwise the fouling player's
		// pending yellow card is marked as shown and a panel shows it, unless the lineup board is
		// open.
		yield return StartCoroutine (PRIVORACoreGameManager.current.closeDisplaySplash (()=>{
            if (PRIVORACoreGameManager.current.isYellowCardNeedShow)
            {
                PRIVORACoreGameManager.current.ShowChangeTeamBallerBoard();
            }
            else
            {
                if (PRIVORACoreGameManager.current.foulBaller != null && PRIVORACoreGameManager.current.foulBaller.team.isHasYellowCardAndNotShow(PRIVORACoreGameManager.current.foulBaller))
                {
                    PRIVORACoreGameManager.current.foulBaller.team.closeYellowShow(PRIVORACoreGameManager.current.foulBaller);
                    if (!DFCGM.current.PRIVORAPlayerClub.isMatchOpenLineupBoard)
                    {
                        var yellowCardSecondPanel = CMM.current.ui.show<PRIVORAYellowCardSecond>("Prefabs/UI/CoreGame/");
                        yellowCardSecondPanel.loadData(PRIVORACoreGameManager.current.foulBaller);
                        yellowCardSecondPanel.autoClose();
                    }
                }
            }
            
        }));

		yield return new WaitForSeconds(0.05f);

		// Rotation is frozen and the body collider is turned off so the taker can walk into the
		// ball without physics pushing him around.
		currentBaller.animator.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotation;

		currentBaller.setBodyColliderEnabled (false);

        float approachingCountDown = 0;

        // The first skill can take over the kick only in auto play or for teamB, and only if it
        // has a behaviour and the listed skill type.
        if (currentBaller.data.skills[0] != null && currentBaller.data.skills[0].currentExeBehavior != null && currentBaller.data.skills[0].currentExeBehavior.behavior != null && currentBaller.data.skills[0].skillType == 6)
        {
            if (PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay || currentBaller.team == PRIVORACoreGameManager.current.teamB)
            {
                PRIVORABallerAICondition skillCondition = currentBaller.data.skills[0].triggerAICondition;
                if (skillCondition != null)
                {
                    DFCAI<PRIVORABaller> skillAI = currentBaller.findSkillAI();
                    bool isSkillTriggered = false;
                    // The random skill rate is compared with the home odds for teamA and the guest
                    // odds for teamB.
                    if (currentBaller.team == PRIVORACoreGameManager.current.teamA && currentBaller.randomSkillRate < currentBaller.MatchSkillHomeOdds)
                    {
                        isSkillTriggered = true;
                    }
                    else if (currentBaller.team == PRIVORACoreGameManager.current.teamB && currentBaller.randomSkillRate < currentBaller.data.skillGuestOdds)
                    {
                        isSkillTriggered = true;
                    }

                    // The team must also hold enough points for the skill. On success this AI
                    // stops, which unfreezes the teams, and the skill's behaviour AI is marked
                    // ready in its place.
                    if (isSkillTriggered && skillCondition.ready(currentBaller, skillAI, null) && currentBaller.data.activeSkillPoints <= currentBaller.team.data.points)
                    {
                        this.stopThisAi(currentBaller);
                        this.exeActiveSkill(currentBaller);
                        this.exeActionAI(currentBaller, currentBaller.data.skills[0].currentExeBehavior.behavior.className);
                        yield break;
                    }
                }
            }
        }

        // The team skill with this id can take over the same way, but it needs only its trigger
        // condition and spends no points here.
        if (currentBaller.data.teamSkills != null && currentBaller.data.teamSkills.Length != 0)
        {
            for (int skillIndex = 0; skillIndex < currentBaller.data.teamSkills.Length; skillIndex++)
            {
                if (currentBaller.data.teamSkills[skillIndex].id == 8001)
                {
                    PRIVORACardSkill teamSkill = currentBaller.data.teamSkills[skillIndex];
                    if (teamSkill != null && teamSkill.currentExeBehavior != null && teamSkill.currentExeBehavior.behavior != null && teamSkill.triggerAICondition != null)
                    {
                        DFCAI<PRIVORABaller> teamSkillAI = currentBaller.findTeamSkillAI(teamSkill.currentExeBehavior.behavior.className);
                        if (teamSkill.triggerAICondition.ready(currentBaller, teamSkillAI, null))
                        {
                            this.stopThisAi(currentBaller);
                            this.exeTeamSkill(currentBaller, teamSkill);
                            yield break;
                        }
                    }
                }
            }
        }

		while (currentBaller.disBetweenTwoPoints(ball.transform.position ,currentBaller.transform.position) > 0.5f) {
            // The timer adds the per-frame delta, and the taker moves at 30% of his maximum
            // velocity.
            approachingCountDown = approachingCountDown + CMM.current.deltaTime;
            if(approachingCountDown > 3)//如果自己执行球被守门员接走，3s后ai自行判定停止，防止花屏
            {
                break;
            }

			currentBaller.ForwardTo(ball.transform.position, currentBaller.getMaxVelocity() * 0.3f, PRIVORACoreGameManager.current.football.transform.position);
			yield return this.waitForEndOfFrame;
		}

        // The receiver is chosen only after the approach, so the candidates' current positions are
        // used for the range test.
        PRIVORABaller passedBaller = this.findPassedBaller(currentBaller);

        currentBaller.TurnToAtOnce(passedBaller.transform.position);
		string aninName = "FarFreeKickLongBallL";
		string leftAnimName = "FarFreeKickLongBallL";

		string anim = currentBaller.isLeftOfMe(passedBaller.transform.position) ? leftAnimName : aninName;

		// Head IK is off while the kick animation plays and comes back after the 0.5 s countdown
		// below.
		currentBaller.isHeadIKEnabled = false;
		// 任意球，外边踢入
		currentBaller.animator.Play(anim, 0, 0f);
        currentBaller.StartCoroutine(exeDefenceBallers());

		float kickDelay = 0.5f;

		while (true) {
			kickDelay = kickDelay - CMM.current.deltaTime;
			yield return this.waitForEndOfFrame;

			if (kickDelay <= 0) {
				break;
			}
		}
        currentBaller.isHeadIKEnabled = true;

        this.isKickWhenExecute = true;
        this.onBeforeRealExecute(currentBaller, passedBaller);

        Vector3 passPoint = passedBaller.transform.position;

        // The int overload gives 1 or 2, so each kick sound plays about half the time.
        int ballSoundType = UnityEngine.Random.Range(1, 3);
        CMM.current.backgroudMusic.Stop();
        if (ballSoundType == 1)
        {
            CMM.current.playSoundEffect("Audio/_21KickBall1");
        }
        else
        {
            CMM.current.playSoundEffect("Audio/_21KickBall2");
        }
        // Passed at the receiver's position at the moment of the kick, not at a predicted point.
        currentBaller.passBall(passPoint,passedBaller,this.passType);

        // Setting Normal right after the pass makes ready fail, so this AI is not started again
        // while play resumes.
        PRIVORACoreGameManager.current.matchState = PRIVORAMatchState.Normal;
        yield return new WaitForSeconds(this.param.waitingTimeWhenEnding);
        yield return new WaitForSeconds(0.1f);
        // Collider and both teams are restored only after the ending wait, undoing the setup done
        // before the approach.
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.team.freezeOrUnfreezeBallers(currentBaller.team.ballers, false);
        currentBaller.theOtherTeam.freezeOrUnfreezeBallers(currentBaller.theOtherTeam.ballers, false);
        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.FreeKick)
        {
            PRIVORACoreGameManager.current.matchState = PRIVORAMatchState.Normal;
        }
        this.resetShootButton();
    }

    /// <summary>
    /// Marks the named priority AI of the player as ready unless it is already running. A null or
    /// destroyed player converts to false and is ignored.
    /// </summary>
    private void exeActionAI(PRIVORABaller baller,string className)
    {
        if(!baller)
        {
            return;
        }
        var tmpAI = baller.getPriorityAI(className);
        if (tmpAI != null && tmpAI.executeState != DFCAIExecuteState.Executing)
        {
            tmpAI.executeState = DFCAIExecuteState.ReadyForExecuting;
        }
    }

    private void exeActiveSkill(PRIVORABaller currentBaller)
    {
		CMM.current.playSoundEffect("Audio/exeSkill");
        string skillName = currentBaller.data.skills [0].name;
        currentBaller.showActiveFlyingText(skillName);

        if (currentBaller.data.skills[0].consumePoint > 0)
        {
            // The cost is negated so that adding it deducts it. Example: activeSkillPoints 3 and
            // team points 10 leave 7. The amount taken is activeSkillPoints, and this happens only
            // when consumePoint is positive.
            int originalSkillPoint = -currentBaller.data.activeSkillPoints;

            PRIVORAGamePoint gamePointObj = PRIVORACoreGameManager.current.gamePoint;
            // The floating minus text is shown only for teamA, and only while the points display
            // is active.
            if (gamePointObj != null && gamePointObj.gameObject.activeSelf && currentBaller.team == PRIVORACoreGameManager.current.teamA)
            {
                StartCoroutine(gamePointObj.floatingTextAnimation(Mathf.Abs(originalSkillPoint), "-", 0.5f));
            }

            currentBaller.team.data.points += originalSkillPoint;
        }

        currentBaller.tryInvokingSkill0ExAI();
    }

    /// <summary>
    /// Unlike exeActiveSkill, this takes no team points before invoking the team skill and readying
    /// its behaviour AI.
    /// </summary>
    protected void exeTeamSkill(PRIVORABaller currentBaller, PRIVORACardSkill teamSkill)
    {
		CMM.current.playSoundEffect("Audio/exeSkill");
        string skillName = teamSkill.name;
        currentBaller.showActiveFlyingText(skillName);
        currentBaller.tryInvokingTeamSkillAI(teamSkill);
        exeActionAI(currentBaller, teamSkill.currentExeBehavior.behavior.className);
    }

    private void resetShootButton()
    {
        PRIVORACoreGameManager.current.canPress = true;
    }

	/// <summary>
	/// Undoes what execute set before a skill hand-off: the body collider comes back on, both teams
	/// are unfrozen, and pressing is allowed again.
	/// </summary>
	protected override void stopThisAi (PRIVORABaller currentBaller)
	{
		currentBaller.setBodyColliderEnabled (true);
		currentBaller.team.freezeOrUnfreezeBallers (currentBaller.team.ballers, false);
		currentBaller.theOtherTeam.freezeOrUnfreezeBallers (currentBaller.theOtherTeam.ballers, false);
        this.resetShootButton();  
    }
}
