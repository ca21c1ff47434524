/*
 * Runs a throw-in for the team that did not put the ball out. think picks that side's designated
 * thrower. execute works behind a splash screen: it may stop for a pending baller change, and
 * otherwise places the thrower at the clamped out point with the ball in the left hand and
 * repositions both teams. Before the throw, a slot-0 skill or a team skill can take over and end
 * the coroutine. Otherwise the ball goes to the baller returned by findBallerNearestBall, the
 * match returns to Normal once the ball is back in play, and stopThisAi restores the baller.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PRIVORALineHandBallAI : PRIVORASingleMatchNoramlAI
{
	private string stateName = "LineThrowBallWaiting";
	private WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();


	public PRIVORALineHandBallAI() : base()
	{
		this.param = PRIVORAAnimatorParam.LineThrowBall;
		this.priority = DFCAIPriority.Higher;
		this.level++;
		this.ratio = 0.33f;

	}

	protected override bool ready(PRIVORABaller currentBaller)
	{
		// Adds a check on top of the shared baseReady ones: it only runs while the match state is
		// LineHandBall.
		return this.baseReady(currentBaller) && PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.LineHandBall;
	}
	
	protected override bool think(PRIVORABaller currentBaller)
	{
		var isFootballLeft = false;
		// The product is positive when attackForward.z and outSidePoint.x share a sign. For
		// example, 1 * 3 = 3 counts as left and requires rightLineThrowBaller, while a zero or
		// negative product requires leftLineThrowBaller. Ballers are matched by data id.
		if (currentBaller.team.attackForward.z * PRIVORACoreGameManager.current.football.outSidePoint.x > 0)
		{
			isFootballLeft = true;
		}

		var isOkBaller = false;
		if (isFootballLeft)
		{
			if (currentBaller.team.rightLineThrowBaller.data.id == currentBaller.data.id)
			{
				isOkBaller = true;
			}
		}
		else
		{
			if (currentBaller.team.leftLineThrowBaller.data.id == currentBaller.data.id)
			{
				isOkBaller = true;
			}
		}
		// Also requires an active football and a known last out-side baller from the other team.
		return PRIVORACoreGameManager.current.football.gameObject.activeSelf
			&& PRIVORACoreGameManager.current.lastOutSideBaller != null 
				&& currentBaller.team != PRIVORACoreGameManager.current.lastOutSideBaller.team 
				&& isOkBaller;
	}

	protected override IEnumerator execute(PRIVORABaller currentBaller)
	{
		var needChangeBaller = false;
		// The callback runs while the splash is open. A pending baller change from the player club
		// is consumed once and ends this coroutine right after the splash opens.
		yield return StartCoroutine(PRIVORACoreGameManager.current.openDisplaySplash(() =>
		{
			if (DFCGM.current.PRIVORAPlayerClub.isExeChangeBaller)
			{
				DFCGM.current.PRIVORAPlayerClub.isExeChangeBaller = false;
				PRIVORACoreGameManager.current.changeTeamBaller();
				PRIVORACoreGameManager.current.isYellowCardNeedShow = true;
				needChangeBaller = true;
			}
		}));
		
		if (needChangeBaller)
		{
			yield break;
		}
		
		var football = PRIVORACoreGameManager.current.football;
		// flagOfLineBall is raised when pvpState is not empty or the throwing team's object is
		// named PRIVORATeamA; later steps clear it again.
		if (DFCGM.current.PRIVORAPlayerClub.pvpState != "" ||
		    (currentBaller.team.gameObject.name.Equals("PRIVORATeamA")))
		{
			football.flagOfLineBall = true;
		}

		PRIVORACoreGameManager.current.canPress = true;
		currentBaller.setTempVelocity(Vector3.zero);
		CMM.current.playCommentary("_37throw_in" + UnityEngine.Random.Range(1, 3), 1);
		var outSidePoint = football.outSidePoint;
		// Out points beyond half the field length are pulled inside. With Length 100 and z = -55,
		// |z| exceeds 50, so z becomes -47 and y becomes 0.
		if(Mathf.Abs(outSidePoint.z) > DFCGM.current.field.Length * 0.5f)
		{
			outSidePoint.z = Mathf.Sign(outSidePoint.z) * (DFCGM.current.field.Length * 0.5f - 3f);
			outSidePoint.y = 0f;
		}
		PRIVORACoreGameManager.current.stopKinetic();
		currentBaller.ResetAnimatorData();
		currentBaller.transform.position = outSidePoint;
		// The baller is turned at once toward a point 5 units along x on the same side as the out
		// point. For example, outSidePoint.x = 30 gives (5, 0, 0).
		var endAngle = 0f;
		if (outSidePoint.x > 0)
		{
			endAngle = 5f;
		}
		else
		{
			endAngle = -5f;
		}
		currentBaller.TurnToAtOnce(new Vector3(endAngle, 0f, 0f));
		PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
		PRIVORACoreGameManager.current.switchCameras.current.transform.LookAt(currentBaller.transform);
		currentBaller.displayFootballAvatar();

		football.resetRigidbodyVelocity();
		// Velocity is cleared and setRigiboadyfalse is called before the ball is parked at the
		// left hand, where it stays until the throw moves it to footballAvatarPosition.
		football.setRigiboadyfalse();
		football.transform.position = currentBaller.leftHandTransform.position;

		currentBaller.team.lineBallResetOurBallersPosition(currentBaller);
		currentBaller.theOtherTeam.lineBallResetTheirBallersPosition(currentBaller);
		// The change-baller board is shown on close only when isYellowCardNeedShow is set.
		yield return StartCoroutine(PRIVORACoreGameManager.current.closeDisplaySplash(() =>
		{
			if (PRIVORACoreGameManager.current.isYellowCardNeedShow)
			{
				PRIVORACoreGameManager.current.ShowChangeTeamBallerBoard();
			}
		}));

		currentBaller.animator.SetFloat(this.param.paramName, this.param.startParamValue);
		currentBaller.animator.Play("LineThrowBallWaiting", 0, 0);
		currentBaller.animator.Update (0);

		// 该角色带有球系技能
		#region 球系被动技能

		if (currentBaller.data.skills[0] != null &&
		    currentBaller.data.skills[0].currentExeBehavior != null &&
		    currentBaller.data.skills[0].currentExeBehavior.behavior != null)
		{
			// Only slot 0 is considered here, and only with a current behavior and skillType 9.
			if (currentBaller.data.skills[0].skillType == 9)
			{
				bool isOkRandomSkill = false;

				// Auto-play or team B decide by a random roll; otherwise the player is offered a
				// tap countdown.
				if (PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay ||
				    currentBaller.team == PRIVORACoreGameManager.current.teamB)
				{
					var skillCondition = currentBaller.data.skills[0].triggerAICondition;
					if (skillCondition != null)
					{
						var playerSkillAI = currentBaller.findSkillAI();
						
						// Team A rolls against MatchSkillHomeOdds and team B against
						// data.skillGuestOdds; a team that is neither fails the roll.
						if (currentBaller.team == PRIVORACoreGameManager.current.teamA &&
						    currentBaller.randomSkillRate < currentBaller.MatchSkillHomeOdds)
						{
							isOkRandomSkill = true;
						}
						else if (currentBaller.team == PRIVORACoreGameManager.current.teamB &&
						    currentBaller.randomSkillRate < currentBaller.data.skillGuestOdds)
						{
							isOkRandomSkill = true;
						}
						// Firing also needs the trigger condition ready and enough team points.
						// The throw-in is then abandoned: the skill runs and its behavior AI is
						// marked ready.
						if (isOkRandomSkill &&
						    skillCondition.ready(currentBaller, playerSkillAI, null) &&
						    currentBaller.data.activeSkillPoints <= currentBaller.team.data.points)
						{
							this.stopThisAi(currentBaller);
							this.exeActiveSkill(currentBaller);
							this.exeActionAI(currentBaller, currentBaller.data.skills[0].currentExeBehavior.behavior.className);
							yield break;
						}
					}
				}
				else
				{
					var countdown = 0f;
					var skillCondition = currentBaller.data.skills[0].tapAICondition;
					if (skillCondition != null)
					{
						DFCAI<PRIVORABaller> playerSkillAI = currentBaller.findSkillAI();
						// With the skill unlocked, ready and affordable, a 3-second countdown
						// image is shown. If any check fails, countdown stays 0 and the loop below
						// is skipped.
						if (currentBaller.isUnLock(1) &&
							skillCondition.ready(currentBaller, playerSkillAI, null) &&
							currentBaller.data.activeSkillPoints <= currentBaller.team.data.points)
						{
							countdown = 3f;
							PRIVORACoreGameManager.current.isShowCountImage = true;
							PRIVORACoreGameManager.current.isClickCountImage = false;
						}
					}
					while (countdown > 0)
					{
						// The countdown drops by CMM.current.deltaTime each frame. A click ends
						// this coroutine through stopThisAi, while running out falls through to
						// the normal throw.
						countdown -= CMM.current.deltaTime;
						if (PRIVORACoreGameManager.current.isClickCountImage)
						{
							PRIVORACoreGameManager.current.isShowCountImage = false;
							this.stopThisAi(currentBaller);
							yield break;
						}
						yield return waitForEndOfFrame;
					}
					PRIVORACoreGameManager.current.isShowCountImage = false;
					PRIVORACoreGameManager.current.isClickCountImage = false;
				}
			}
		}
		#endregion
		
		#region 队伍技能
		if (currentBaller.data.teamSkills != null && currentBaller.data.teamSkills.Length != 0)
		{
			for (int i = 0; i < currentBaller.data.teamSkills.Length; i++)
			{
				// Only the team skill with id 8002 is checked; if its trigger condition is ready,
				// it runs and the throw-in ends.
				if(currentBaller.data.teamSkills[i].id == 8002)
				{
					PRIVORACardSkill teamSkill = currentBaller.data.teamSkills[i];
					if (teamSkill != null &&
						teamSkill.currentExeBehavior != null &&
						teamSkill.currentExeBehavior.behavior != null &&
						teamSkill.triggerAICondition != null)
					{
						var teamSkillAI = currentBaller.findTeamSkillAI(teamSkill.currentExeBehavior.behavior.className);
						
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
		#endregion

		// Head IK is turned off while lookTarget and the body turn point at the chosen baller;
		// stopThisAi turns it back on.
		var ball = currentBaller.team.findBallerNearestBall(currentBaller);
		currentBaller.isHeadIKEnabled = false;
		currentBaller.lookTarget = ball.transform;
		currentBaller.TurnToAtOnce(ball.transform.position);
		currentBaller.setBodyColliderEnabled(false);
		currentBaller.animator.SetFloat(this.param.paramName, this.param.endParamValue);
		currentBaller.animator.Play(this.param.stateName, 0, 0);
		currentBaller.animator.Update(0);
		yield return new WaitForSeconds(this.param.hitTime);
		//抛球动画
		football.setColliderEnabled(false);
		currentBaller.hideFootballAvatar();
		currentBaller.setBodyColliderEnabled(false);
		this.isKickWhenExecute = true;
		currentBaller.tryInvokingPassiveSkill("CurrentBallerLineBallAICondition");

		football.transform.position = currentBaller.footballAvatarPosition;

		var targetPosition = ball.transform.position;
		// The pass aims at the receiver's position raised to a height of 0.5.
		targetPosition.y = 0.5f;
		currentBaller.passBall(targetPosition, ball, PRIVORAPassType.LineHand);
		// Possession is cleared once the ball has been passed.
		PRIVORACoreGameManager.current.possessingBaller = null;
		if(DFCGM.current.field.isOutSide(ball.transform.position))
		{
			football.flagOfLineBall = false;
		}
		
		// Waits frame by frame until the ball re-enters the field. Both teams stay frozen until
		// then, and the state returns to Normal 0.1 s after they are unfrozen.
		while(DFCGM.current.field.isOutSide(football))
		{
			yield return waitForEndOfFrame;
		}
		currentBaller.team.freezeOrUnfreezeBallers(currentBaller.team.ballers, false);
		currentBaller.theOtherTeam.freezeOrUnfreezeBallers(currentBaller.theOtherTeam.ballers, false);
		yield return new WaitForSeconds(0.1f);

		football.flagOfLineBall = false;
		PRIVORACoreGameManager.current.matchState = PRIVORAMatchState.Normal;
		yield return new WaitForSeconds(0.35f);
		currentBaller.setBodyColliderEnabled(true);
		this.stopThisAi(currentBaller);

	}

	/// <summary>
	/// 执行AI后面的AI动作.
	/// </summary>
	private void exeActionAI(PRIVORABaller baller, string className)
	{
		if (!baller)
		{
			return;
		}
		// An AI that is already executing is left alone; otherwise it is set to ReadyForExecuting.
		var playerAI = baller.getPriorityAI(className);
		if (playerAI != null && playerAI.executeState != DFCAIExecuteState.Executing)
		{
			playerAI.executeState = DFCAIExecuteState.ReadyForExecuting;
		}
	}

	private void exeActiveSkill(PRIVORABaller currentBaller)
	{
		CMM.current.playSoundEffect("Audio/exeSkill");
		var name = currentBaller.data.skills[0].name;
		currentBaller.showActiveFlyingText(name);
		//主动技能消耗 技能点
		if (currentBaller.data.skills[0].consumePoint > 0)
		{
			int deltaPoint = -currentBaller.data.activeSkillPoints;
			PRIVORAGamePoint teamGamePoint = PRIVORACoreGameManager.current.gamePoint;
			// The floating "-" text shows only for team A with an active gamePoint object, but the
			// points change either way.
			if (teamGamePoint != null && teamGamePoint.gameObject.activeSelf)
			{
				if (currentBaller.team == PRIVORACoreGameManager.current.teamA)
				{
					StartCoroutine(teamGamePoint.floatingTextAnimation(
						Mathf.Abs(deltaPoint), "-", 0.5f));
				}
			}
			currentBaller.team.data.points += deltaPoint;
		}
		currentBaller.tryInvokingSkill0ExAI();
	}

	protected void exeTeamSkill(PRIVORABaller currentBaller, PRIVORACardSkill teamSkill)
	{
		CMM.current.playSoundEffect("Audio/exeSkill");
		var name = teamSkill.name;
		currentBaller.showActiveFlyingText(name);
		
		// Team skills deduct no points here: the team skill AI is invoked and then its behavior's
		// AI is marked ready.
		currentBaller.tryInvokingTeamSkillAI(teamSkill);
		this.exeActionAI(currentBaller, teamSkill.currentExeBehavior.behavior.className);
	}

	private void resetShootButton()
	{
		PRIVORACoreGameManager.current.canPress = true;
	}

	/// <summary>
	/// Restores the baller after a finished or abandoned throw-in. It hides the countdown image,
	/// turns head IK back on and looks at the football. It also sets the animator float to its end
	/// value, resets temp velocity and sets canPress to true.
	/// </summary>
	protected override void stopThisAi(PRIVORABaller currentBaller)
	{
		var football = PRIVORACoreGameManager.current.football;
		PRIVORACoreGameManager.current.isShowCountImage = false;
		currentBaller.lookTarget = PRIVORACoreGameManager.current.football.transform;
		currentBaller.isHeadIKEnabled = true;
		currentBaller.animator.SetFloat(this.param.paramName, this.param.endParamValue);
		currentBaller.lookTarget = football.transform;
		currentBaller.resetTempVelocity();//自然运动。
		this.resetShootButton();
	}

}
