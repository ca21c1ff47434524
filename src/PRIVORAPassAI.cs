/*
 * Decides when a player holding the ball should pass, picks the teammate who receives it and plays
 * the pass out as a coroutine. think gates the action using opponent pressure from
 * judgeOhterTeamBaller. execute gets a receiver from findPassedBaller, which delegates to
 * getNextBallerFirst. If isNeedPassHighBall holds, execute may swap that receiver for a striker.
 * It then turns the chosen pass type into a target through one of three Generate methods and lets
 * getParam pick the turn animation. nextBaller_, param, L and R live on the instance between these
 * calls, stopThisAi resets them, and execute also writes flags on the baller and the game manager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;
using Object = UnityEngine.Object;

public class PRIVORAPassAI : PRIVORAHoldingBallAI
{
	/// <summary>
	/// Candidate pool for one getNextBallerFirst call. It is cleared at the start and filled from
	/// team.ballers beginning at index 1. It is then copied to the teammates array that every later
	/// stage reads.
	/// </summary>
	private List<PRIVORABaller> teamBallersList = new List<PRIVORABaller>();

	/// <summary>
	/// Scratch list reused by each stage of getNextBallerFirst. Every stage clears it before
	/// filling it, so its contents only mean something inside the stage that just filled it.
	/// </summary>
	private List<PRIVORABaller> tempBallers1 = new List<PRIVORABaller>();

	/// <summary>
	/// Receiver of the current pass. findPassedBaller writes it, and execute may replace it through
	/// the training override, the heading tactics or the skill flags. It is published to the game
	/// manager before the wind-up, and stopThisAi sets it back to null.
	/// </summary>
	protected PRIVORABaller nextBaller_;

	protected float thinkingInterval;

	/// <summary>
	/// Teammates collected by execute when a high ball is needed; one of them is drawn at random as
	/// the new receiver.
	/// </summary>
	protected List<PRIVORABaller> ballersInHeadingArea_ = new List<PRIVORABaller>();

	/// <summary>
	/// L and R hold animator state names. execute rebuilds both from param.stateName before reading
	/// them, so the values the constructor sets are not read by this class.
	/// </summary>
	protected string L;

	protected string R;

	protected bool isPassMiss_;

	/// <summary>
	/// True when isNeedPassHighBall found both passer and receiver in their areas. It switches on
	/// the tactic-based striker selection and, after the kick, sets the game manager's keepIdle.
	/// </summary>
	protected bool needHeading_;

	/// <summary>
	/// Sets the inherited AI settings: Low priority, Joystick type, the Pass animator parameter and
	/// a ratio of 0.99. level is incremented from whatever value the base class gave it.
	/// </summary>
	public PRIVORAPassAI()
	{
		priority = DFCAIPriority.Low;
		colorButton = 1;
		type = DFCAIType.Joystick;
		L = "PassL";
		R = "PassR";
		param = PRIVORAAnimatorParam.Pass;
		ratio = 0.99f;
		level++;
		thinkingInterval = 1.1f;
	}

	/// <summary>
	/// Returns true when the holder should pass. A set isDribblingThinkPassOK flag wins outright.
	/// Otherwise the holder must be the possessing baller and not the receiving one, and at least
	/// one opponent must press it. The team's frontmost player declines when it is already past the
	/// opponents' backest player and the roll is 95 or below. Either of the two named skills also
	/// blocks the pass.
	/// </summary>
	protected override bool think(PRIVORABaller baller)
	{
		if (baller.isDribblingThinkPassOK)
		{
			return true;
		}
		if (PRIVORACoreGameManager.current.possessingBaller != baller)
		{
			return false;
		}
		if (baller == PRIVORACoreGameManager.current.receivingBaller)
		{
			return false;
		}
		// The scan starts at index 1, so ballers[0] is never tested as a presser.
		PRIVORABaller[] ballers = baller.theOtherTeam.ballers;
		bool underPressure = false;
		for (int i = 1; i < ballers.Length; i++)
		{
			if (judgeOhterTeamBaller(baller, ballers[i]))
			{
				underPressure = true;
				break;
			}
		}
		if (!underPressure)
		{
			return false;
		}
		// Example with attackSign 1: the passer is at z 30 and the opponents' backest player at z
		// 25. Since 25 < 30 the passer is past that player, and it keeps the ball unless the roll
		// exceeds 95.
		if (baller.team.frontestBaller == baller && baller.theOtherTeam.backestBaller != null)
		{
			PRIVORABaller backestBaller = baller.theOtherTeam.backestBaller;
			// attackSign turns attack direction into a sign so that "further forward" is a plain
			// comparison on z * attackSign for either team.
			int attackSign = ((baller.team.attackForward.z > 0f) ? 1 : (-1));
			if (backestBaller.transform.position.z * attackSign < baller.transform.position.z * attackSign && PRIVORAMath.Randaom1_101() <= 95)
			{
				return false;
			}
		}
		if (baller.isSkillXiaoFeiXiao() || baller.isSkillKuangFeng())
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Coroutine that carries out the pass. It clears the dribble-think flags and disables the body
	/// collider. Outside KickStart it aborts unless the baller still possesses a ball that is not
	/// flying and lies within 1 unit. It then picks receiver and pass type, computes the target and
	/// plays a turn animation. It waits until hitTime to kick and calls passBall, then waits
	/// waitingTimeWhenEnding. Every exit goes through stopThisAi, which re-enables the collider
	/// disabled here.
	/// </summary>
	protected override IEnumerator execute(PRIVORABaller currentBaller)
	{
		if (currentBaller.isDribblingThinkPassOK)
		{
			currentBaller.isDribblingThinkPassOK = false;
		}
		if (currentBaller.isDribblingThinkOK)
		{
			currentBaller.isDribblingThinkOK = false;
		}
		currentBaller.setBodyColliderEnabled(false);
		PRIVORAFootball ball = PRIVORACoreGameManager.current.football;
		if (PRIVORACoreGameManager.current.notNormalGame() && PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.KickStart)
		{
			stopThisAi(currentBaller);
			yield break;
		}
		if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.KickStart)
		{
			if (PRIVORACoreGameManager.current.possessingBaller == null || (PRIVORACoreGameManager.current.possessingBaller != null && currentBaller != PRIVORACoreGameManager.current.possessingBaller))
			{
				stopThisAi(currentBaller);
				yield break;
			}
			if (PRIVORACoreGameManager.current.isFlying())
			{
				stopThisAi(currentBaller);
				yield break;
			}
			if (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, ball.transform.position) > 1f)
			{
				stopThisAi(currentBaller);
				yield break;
			}
		}
		// A zero temporary velocity is set here; stopThisAi calls resetTempVelocity to undo it.
		currentBaller.setTempVelocity(Vector3.zero, 0f, 0f);
		nextBaller_ = findPassedBaller(currentBaller);
		PRIVORAPassType passType = PRIVORAPassType.Normal;
		// In this training state the baller with data id 90007 passes to teamA.ballers[10] instead
		// of the findPassedBaller choice. The heading branches below can still replace it.
		if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameDownPassCenter && currentBaller.data.id == 90007)
		{
			nextBaller_ = PRIVORACoreGameManager.current.teamA.ballers[10];
		}
		// The receiver chosen so far is tested by isNeedPassHighBall. When it returns true, the
		// branch matching the team's attack tactic may swap in a striker and sets the pass type
		// that later selects the target formula.
		needHeading_ = isNeedPassHighBall(currentBaller, nextBaller_);
		if (needHeading_)
		{
			ballersInHeadingArea_.Clear();
			// Ground tactics accept strikers whose first skill exists and is not skillType 5, and
			// fall back to any striker. A random one becomes the receiver, and the type is
			// RestrictedArea even when no striker exists.
			if (currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.SideGround || currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.LeftGround || currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.RightGround)
			{
				for (int i = 1; i < currentBaller.team.ballers.Length; i++)
				{
					PRIVORABaller teammate = currentBaller.team.ballers[i];
					if (teammate.formationPosInfo.cardPosition == PRIVORACardPostion.ST && teammate.data.skills[0] != null && teammate.data.skills[0].skillType != 5)
					{
						ballersInHeadingArea_.Add(teammate);
					}
				}
				if (ballersInHeadingArea_.Count == 0)
				{
					for (int i = 1; i < currentBaller.team.ballers.Length; i++)
					{
						PRIVORABaller teammate = currentBaller.team.ballers[i];
						if (teammate.formationPosInfo.cardPosition == PRIVORACardPostion.ST)
						{
							ballersInHeadingArea_.Add(teammate);
						}
					}
				}
				if (ballersInHeadingArea_.Count > 0)
				{
					PRIVORABaller[] candidates = ballersInHeadingArea_.ToArray();
					int candidateCount = candidates.Length;
					int pick = PRIVORAMath.RandaomA_B(0, candidateCount);
					nextBaller_ = candidates[pick];
				}
				passType = PRIVORAPassType.RestrictedArea;
			}
			else if (currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.SideHead || currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.LeftHead || currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.RightHead)
			{
				// Head tactics accept teammates that are in the heading area and beyond 36 along
				// their attack direction. A teammate qualifies through its skill AI, a head skill
				// or skillType 5. It can also qualify through its book skill AI, which
				// additionally needs enough team points and bookSkillCDTime below 0. Contains
				// stops a double entry. The type is HighBall even if nobody qualified, in which
				// case the receiver is unchanged.
				for (int i = 1; i < currentBaller.team.ballers.Length; i++)
				{
					PRIVORABaller teammate = currentBaller.team.ballers[i];
					if (currentBaller.inHeadingArea(currentBaller, teammate) && teammate.transform.position.z * teammate.team.attackForward.z > 36f)
					{
						string text = string.Empty;
						DFCAI<PRIVORABaller> skillAI = teammate.findSkillAI();
						if (skillAI != null)
						{
							text = skillAI.GetType().FullName;
						}
						if (text != string.Empty && (teammate.isHasHeadSkillAi(text) || teammate.data.skills[0].skillType == 5))
						{
							ballersInHeadingArea_.Add(teammate);
						}
						DFCAI<PRIVORABaller> bookSkillAI = teammate.findBookSkillAI();
						if (bookSkillAI != null)
						{
							text = bookSkillAI.GetType().FullName;
							if (text != string.Empty && (teammate.isHasHeadSkillAi(text) || teammate.data.bookSkills[0].skillType == 5) && teammate.data.bookSkills[0].consumePoint <= teammate.team.data.points && teammate.bookSkillCDTime < 0f && !ballersInHeadingArea_.Contains(teammate))
							{
								ballersInHeadingArea_.Add(teammate);
							}
						}
					}
				}
				if (ballersInHeadingArea_.Count > 0)
				{
					PRIVORABaller[] candidates = ballersInHeadingArea_.ToArray();
					int candidateCount = candidates.Length;
					int pick = PRIVORAMath.RandaomA_B(0, candidateCount);
					nextBaller_ = candidates[pick];
				}
				passType = PRIVORAPassType.HighBall;
			}
			else if (currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.SideAI || currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.LeftAI || currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.RightAI)
			{
				// AI tactics accept any striker with a first skill. The random pick gets a
				// HighBall if that skill has skillType 5 and a RestrictedArea ball otherwise. With
				// no striker the receiver stays and the ball is HighBall.
				ballersInHeadingArea_.Clear();
				for (int i = 1; i < currentBaller.team.ballers.Length; i++)
				{
					PRIVORABaller teammate = currentBaller.team.ballers[i];
					if (teammate.formationPosInfo.cardPosition == PRIVORACardPostion.ST && teammate.data.skills[0] != null)
					{
						ballersInHeadingArea_.Add(teammate);
					}
				}
				if (ballersInHeadingArea_.Count > 0)
				{
					PRIVORABaller[] candidates = ballersInHeadingArea_.ToArray();
					int candidateCount = candidates.Length;
					int pick = PRIVORAMath.RandaomA_B(0, candidateCount);
					nextBaller_ = candidates[pick];
					if (nextBaller_ != null && nextBaller_.data.skills[0].skillType == 5)
					{
						passType = PRIVORAPassType.HighBall;
					}
					else
					{
						passType = PRIVORAPassType.RestrictedArea;
					}
				}
				else
				{
					passType = PRIVORAPassType.HighBall;
				}
			}
			else
			{
				// Any other tactic accepts strikers whose first skill is not skillType 5 and gives
				// a random one a RestrictedArea ball. Without such strikers the original receiver
				// gets a HighBall.
				ballersInHeadingArea_.Clear();
				for (int i = 1; i < currentBaller.team.ballers.Length; i++)
				{
					PRIVORABaller teammate = currentBaller.team.ballers[i];
					if (teammate.formationPosInfo.cardPosition == PRIVORACardPostion.ST && teammate.data.skills[0] != null && teammate.data.skills[0].skillType != 5)
					{
						ballersInHeadingArea_.Add(teammate);
					}
				}
				if (ballersInHeadingArea_.Count > 0)
				{
					PRIVORABaller[] candidates = ballersInHeadingArea_.ToArray();
					int candidateCount = candidates.Length;
					int pick = PRIVORAMath.RandaomA_B(0, candidateCount);
					nextBaller_ = candidates[pick];
					passType = PRIVORAPassType.RestrictedArea;
				}
				else
				{
					passType = PRIVORAPassType.HighBall;
				}
			}
		}
		// Both skill flags below are one-shot: each is cleared, forces a Normal pass and redirects
		// to the LW, RW or ST teammate nearest the opponents' goal centre. Unlike the earlier
		// loops these start at index 0. needHeading_ keeps its earlier value, so keepIdle can
		// still be set. Example: an ST 14 from goal and an LW 20 from goal give the ST.
		if (currentBaller.isDribblingThinkPassOKOnlyForLvYinJingLing)
		{
			currentBaller.isDribblingThinkPassOKOnlyForLvYinJingLing = false;
			passType = PRIVORAPassType.Normal;
			float nearestDistance = float.MaxValue;
			for (int i = 0; i < currentBaller.team.ballers.Length; i++)
			{
				PRIVORABaller teammate = currentBaller.team.ballers[i];
				if (teammate != currentBaller && (teammate.formationPosInfo.cardPosition == PRIVORACardPostion.LW || teammate.formationPosInfo.cardPosition == PRIVORACardPostion.RW || teammate.formationPosInfo.cardPosition == PRIVORACardPostion.ST))
				{
					float goalDistance = currentBaller.disBetweenTwoPoints(teammate.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
					if (goalDistance < nearestDistance)
					{
						nearestDistance = goalDistance;
						nextBaller_ = teammate;
					}
				}
			}
		}
		if (currentBaller.isDribblingThinkShootOKButNeedPassForKuangFeng)
		{
			currentBaller.isDribblingThinkShootOKButNeedPassForKuangFeng = false;
			passType = PRIVORAPassType.Normal;
			float nearestDistance = float.MaxValue;
			for (int i = 0; i < currentBaller.team.ballers.Length; i++)
			{
				PRIVORABaller teammate = currentBaller.team.ballers[i];
				if (teammate != currentBaller && (teammate.formationPosInfo.cardPosition == PRIVORACardPostion.LW || teammate.formationPosInfo.cardPosition == PRIVORACardPostion.RW || teammate.formationPosInfo.cardPosition == PRIVORACardPostion.ST))
				{
					float goalDistance = currentBaller.disBetweenTwoPoints(teammate.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
					if (goalDistance < nearestDistance)
					{
						nearestDistance = goalDistance;
						nextBaller_ = teammate;
					}
				}
			}
		}
		// The default target is computed first. It is replaced for HighBall and RestrictedArea
		// passes, which lead the receiver by 0.12 of the distance instead of 0.4.
		Vector3 ballNewPosition = GenerateBallNewPosition(currentBaller, ball, nextBaller_);
		if (passType == PRIVORAPassType.HighBall)
		{
			ballNewPosition = GenerateHeadBallPosition(currentBaller, ball, nextBaller_);
		}
		else if (passType == PRIVORAPassType.RestrictedArea)
		{
			ballNewPosition = GenerateRestrictedAreaBallPosition(currentBaller, ball, nextBaller_);
		}
		if (nextBaller_ == null && PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.HandPlay)
		{
			// goalSide and ballSide are signs of z, so they are equal when the ball is in the opponents'
			// half. In hand play, a central target (|x| <= 4) with the ball beyond |z| 32 is
			// lifted to height 3.5 and pushed 1.5 times further along z.
			int goalSide = (int)(currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z));
			int ballSide = (int)(PRIVORACoreGameManager.current.football.transform.position.z / Mathf.Abs(PRIVORACoreGameManager.current.football.transform.position.z));
			if (ballNewPosition.x <= 4f && ballNewPosition.x >= -4f && goalSide == ballSide && Mathf.Abs(PRIVORACoreGameManager.current.football.transform.position.z) > 32f)
			{
				ballNewPosition = new Vector3(ballNewPosition.x, 3.5f, ballNewPosition.z * 1.5f);
			}
		}
		currentBaller.isHeadIKEnabled = true;
		currentBaller.useRootMotionBySkill = true;
		// getParam picks the turn animation from the target angle, and its stateName yields the L
		// and R state names. The start value is written before Play. Update(0) makes the animator
		// apply the new state in this frame rather than the next.
		param = getParam(currentBaller, ballNewPosition);
		L = param.stateName + "L";
		R = param.stateName + "R";
		currentBaller.animator.SetFloat(param.paramName, param.startParamValue);
		string turnState = (currentBaller.isLeftOfMe(ballNewPosition) ? R : L);
		currentBaller.animator.Play(turnState, 0, 0f);
		currentBaller.animator.Update(0f);
		// Published before the wind-up loop, so it stays set even if that loop aborts; stopThisAi
		// clears only this class's copy.
		PRIVORACoreGameManager.current.nextBaller = nextBaller_;
		float TimeX = 0f;
		// Counts game time through CMM.current.deltaTime up to the animation's hitTime. stopAI,
		// loss of possession or a foul state aborts before passBall, so no pass is made.
		while (TimeX < param.hitTime)
		{
			if (currentBaller.stopAI || PRIVORACoreGameManager.current.possessingBaller != currentBaller || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouls || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouling)
			{
				stopThisAi(currentBaller);
				yield break;
			}
			TimeX += CMM.current.deltaTime;
			yield return mms;
		}
		// Random.Range with int bounds excludes the maximum, so clipNumber is 1, 2 or 3. The
		// second draw below is 1 or 2, an even split between its two clips.
		int clipNumber = UnityEngine.Random.Range(1, 4);
		string clip = "Audio/_21KickBall" + clipNumber;
		CMM.current.playSoundEffect(clip);
		onAnimationExecuting(currentBaller);
		currentBaller.setFootIK(true);
		isKickWhenExecute = true;
		onBeforeRealExecute(currentBaller, nextBaller_);
		// lastPassBaller and lastPassBallTime are recorded before passBall runs.
		currentBaller.team.lastPassBaller = currentBaller;
		if (UnityEngine.Random.Range(1, 3) == 1)
		{
			CMM.current.playSoundEffect("Audio/_21KickBall1");
		}
		else
		{
			CMM.current.playSoundEffect("Audio/_21KickBall2");
		}
		currentBaller.lastPassBallTime = Time.time;
		// keepIdle is only ever set to true here; this class never clears it.
		if (needHeading_)
		{
			PRIVORACoreGameManager.current.keepIdle = needHeading_;
		}
		// Outside training games, an offline receiver gets the ball aimed at its current position.
		// This discards the lead and the hand-play lift.
		if (PRIVORACoreGameManager.current.notTrainGame())
		{
			PRIVORACoreGameManager.current.isOffLineAction = PRIVORACoreGameManager.current.isBallerOffLine(nextBaller_);
			if (PRIVORACoreGameManager.current.isOffLineAction)
			{
				ballNewPosition = nextBaller_.transform.position;
			}
		}
		currentBaller.passBall(ballNewPosition, nextBaller_, passType);
		// Commentary plays only in Normal play and the three-person pass drill. A teammate
		// receiver gets the pass line and a null receiver the miss line. A receiver from the other
		// team gets nothing.
		if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGame3PersonPass)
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
		TimeX = 0f;
		// The follow-through wait. An abort here still sets isPassedBall, because passBall has
		// already run. The KuangFeng-only flag keeps the loop going while stopAI is set.
		while (TimeX < param.waitingTimeWhenEnding)
		{
			if ((currentBaller.stopAI && !currentBaller.isDribblingThinkPassOKOnlyForKuangFeng) || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouls || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouling)
			{
				PRIVORACoreGameManager.current.isPassedBall = true;
				stopThisAi(currentBaller);
				yield break;
			}
			TimeX += CMM.current.deltaTime;
			yield return mms;
		}
		PRIVORACoreGameManager.current.isPassedBall = true;
		stopThisAi(currentBaller);
	}

	/// <summary>
	/// Compares facing and target direction with y zeroed. Vector3.Angle works on non-unit vectors,
	/// so zeroing y after normalizing does not skew it. Up to 62.5° gives TurnPassBall45, up to
	/// 112.5° gives 90, and anything wider gives 135. Example: 100° gives TurnPassBall90 and 170°
	/// gives TurnPassBall135.
	/// </summary>
	protected virtual PRIVORAAnimatorParam getParam(PRIVORABaller currentBaller, Vector3 newPositionForBall)
	{
		Vector3 facing = currentBaller.transform.forward.normalized;
		Vector3 toTarget = (newPositionForBall - currentBaller.transform.position).normalized;
		facing.y = 0f;
		toTarget.y = 0f;
		float angle = Vector3.Angle(facing, toTarget);
		if (angle <= 62.5f)
		{
			return PRIVORAAnimatorParam.TurnPassBall45;
		}
		if (angle <= 112.5f)
		{
			return PRIVORAAnimatorParam.TurnPassBall90;
		}
		if (angle <= 157.5f)
		{
			return PRIVORAAnimatorParam.TurnPassBall135;
		}
		return PRIVORAAnimatorParam.TurnPassBall135;
	}

	/// <summary>
	/// Leads a moving receiver by 0.4 times the passer-receiver distance along its unit velocity.
	/// Example: if disBetweenTwoPoints returns 20 and the receiver runs along +x, the target is 8
	/// units ahead on x. A still receiver's velocity normalizes to zero, so the target is its
	/// position. TikiTaka in auto play instead aims 3 units from the receiver toward the opponents'
	/// goal.
	/// </summary>
	protected virtual Vector3 GenerateBallNewPosition(PRIVORABaller currentBaller, PRIVORAFootball football, PRIVORABaller nextBaller)
	{
		float lead = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, nextBaller.transform.position) * 0.4f;
		Vector3 target = nextBaller.transform.position + nextBaller.GetComponent<Rigidbody>().velocity.normalized * lead;
		if (currentBaller.isSkillTikiTaka() && PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay)
		{
			Vector3 toGoal = nextBaller.theOtherTeam.goalmouthCenterPoint - nextBaller.transform.position;
			target = nextBaller.transform.position + toGoal.normalized * 3f;
		}
		// Limits are per axis. A target with |x| at or past 34 takes the receiver's x, and |z| at
		// or past 52 takes the receiver's z. The other coordinate keeps its lead.
		if (Mathf.Abs(target.x) >= 34f)
		{
			target = new Vector3(nextBaller.transform.position.x, target.y, target.z);
		}
		if (Mathf.Abs(target.z) >= 52f)
		{
			target = new Vector3(target.x, target.y, nextBaller.transform.position.z);
		}
		return target;
	}

	/// <summary>
	/// Same lead and clamp as GenerateBallNewPosition but with factor 0.12 and no TikiTaka case: a
	/// distance of 25 gives a 3-unit lead. football is not read.
	/// </summary>
	protected Vector3 GenerateHeadBallPosition(PRIVORABaller currentBaller, PRIVORAFootball football, PRIVORABaller nextBaller)
	{
		float lead = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, nextBaller.transform.position) * 0.12f;
		Vector3 position = nextBaller.transform.position + nextBaller.GetComponent<Rigidbody>().velocity.normalized * lead;
		if (Mathf.Abs(position.x) >= 34f)
		{
			position = new Vector3(nextBaller.transform.position.x, position.y, position.z);
		}
		if (Mathf.Abs(position.z) >= 52f)
		{
			position = new Vector3(position.x, position.y, nextBaller.transform.position.z);
		}
		return position;
	}

	/// <summary>
	/// Computes the same point as GenerateHeadBallPosition; execute calls it for RestrictedArea
	/// passes.
	/// </summary>
	protected Vector3 GenerateRestrictedAreaBallPosition(PRIVORABaller currentBaller, PRIVORAFootball football, PRIVORABaller nextBaller)
	{
		float lead = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, nextBaller.transform.position) * 0.12f;
		Vector3 position = nextBaller.transform.position + nextBaller.GetComponent<Rigidbody>().velocity.normalized * lead;
		if (Mathf.Abs(position.x) >= 34f)
		{
			position = new Vector3(nextBaller.transform.position.x, position.y, position.z);
		}
		if (Mathf.Abs(position.z) >= 52f)
		{
			position = new Vector3(position.x, position.y, nextBaller.transform.position.z);
		}
		return position;
	}

	/// <summary>
	/// An opponent presses when it is closer than 5 and within 60° of straight ahead; a CB uses 10
	/// and 45. forward runs along z from the player toward attackForward.z*52.5 at its own x.
	/// Example: a CB at the origin attacking +z, with an opponent at (3, 0, 8), sees it at about
	/// 20.6°, within 45. So it counts once disBetweenTwoPoints is under 10.
	/// </summary>
	private bool judgeOhterTeamBaller(PRIVORABaller currentBaller, PRIVORABaller otherBaller)
	{
		float maxDistance = 5f;
		float maxAngle = 60f;
		if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CB)
		{
			maxDistance = 10f;
			maxAngle = 45f;
		}
		bool isClose = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, otherBaller.transform.position) < maxDistance;
		Vector3 selfPos = new Vector3(currentBaller.transform.position.x, 0f, currentBaller.transform.position.z);
		Vector3 otherPos = new Vector3(otherBaller.transform.position.x, 0f, otherBaller.transform.position.z);
		Vector3 forward = new Vector3(currentBaller.transform.position.x, 0f, currentBaller.team.attackForward.z * 52.5f) - selfPos;
		Vector3 toOther = otherPos - selfPos;
		bool isInFront = Mathf.Abs(Vector3.Angle(forward.normalized, toOther.normalized)) <= maxAngle;
		if (isClose && isInFront)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True only when the passer is in its high-ball area and the receiver in the heading area,
	/// both judged by the passer's methods.
	/// </summary>
	protected bool isNeedPassHighBall(PRIVORABaller currentBaller, PRIVORABaller nextBaller)
	{
		bool passerInArea = currentBaller.inPassHighBallArea(currentBaller);
		bool receiverInArea = currentBaller.inHeadingArea(currentBaller, nextBaller);
		return passerInArea && receiverInArea;
	}

	/// <summary>
	/// With TikiTaka the first search is limited to teammates under 15 away; if that finds no one,
	/// the whole team is searched. A null result is only logged and then returned.
	/// </summary>
	protected virtual PRIVORABaller findPassedBaller(PRIVORABaller currentBaller)
	{
		if (currentBaller.isSkillTikiTaka())
		{
			nextBaller_ = getNextBallerFirst(currentBaller, true);
			if (nextBaller_ == null)
			{
				nextBaller_ = getNextBallerFirst(currentBaller, false);
			}
		}
		else
		{
			nextBaller_ = getNextBallerFirst(currentBaller, false);
		}
		if (nextBaller_ == null)
		{
			Debug.Log("nextBaller_ == null");
		}
		return nextBaller_;
	}

	/// <summary>
	/// Picks the receiver through stages, each returning as soon as it has one. The order is the
	/// wing tactics, LongPass, the opponents' box, own-half build-up, a short-pass stage on 50 of
	/// 99 rolls, and a final fallback. The pool starts at team.ballers index 1 and, with
	/// isUseExtCondtion, keeps only teammates under 15 away.
	/// </summary>
	private PRIVORABaller getNextBallerFirst(PRIVORABaller currentBaller, bool isUseExtCondtion)
	{
		PRIVORABaller passer = currentBaller;
		PRIVORABaller result = null;
		Vector3 teamGoalForward = currentBaller.theOtherTeam.goalmouthCenterPoint;
		teamBallersList.Clear();
		if (isUseExtCondtion)
		{
			for (int i = 1; i < passer.team.ballers.Length; i++)
			{
				PRIVORABaller candidate = passer.team.ballers[i];
				if (!(passer.disBetweenTwoPoints(passer.transform.position, candidate.transform.position) >= 15f))
				{
					teamBallersList.Add(candidate);
				}
			}
		}
		else
		{
			for (int i = 1; i < passer.team.ballers.Length; i++)
			{
				PRIVORABaller item = passer.team.ballers[i];
				teamBallersList.Add(item);
			}
		}
		PRIVORABaller[] teammates = teamBallersList.ToArray();
		if (currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.SideAI || currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.SideGround || currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.SideHead)
		{
			tempBallers1.Clear();
			// Loops over the filtered array start at 0, so every entry can be a candidate.
			// The passer itself is excluded by the explicit check.
			for (int i = 0; i < teammates.Length; i++)
			{
				PRIVORABaller candidate = teammates[i];
				// A candidate may be no more than 35 away and no more than 10 behind the passer
				// along the attack direction. Example attacking +z: with the passer at z 20, a
				// teammate at z 5 is 15 behind and dropped, while one at z 12 stays. LM and RM
				// come first, and the next loop widens to all wing and fullback slots.
				if (!(candidate == passer) && !(passer.disBetweenTwoPoints(passer.transform.position, candidate.transform.position) > 35f) && !(passer.transform.position.z * passer.team.attackForward.z - candidate.transform.position.z * passer.team.attackForward.z > 10f))
				{
					if (candidate.formationPosInfo.cardPosition == PRIVORACardPostion.LM || candidate.formationPosInfo.cardPosition == PRIVORACardPostion.RM)
					{
						tempBallers1.Add(candidate);
					}
				}
			}
			if (tempBallers1.Count == 0)
			{
				for (int i = 0; i < teammates.Length; i++)
				{
					PRIVORABaller candidate = teammates[i];
					if (!(candidate == passer) && !(passer.disBetweenTwoPoints(passer.transform.position, candidate.transform.position) > 35f) && !(passer.transform.position.z * passer.team.attackForward.z - candidate.transform.position.z * passer.team.attackForward.z > 10f))
					{
						if (candidate.formationPosInfo.cardPosition == PRIVORACardPostion.LB || candidate.formationPosInfo.cardPosition == PRIVORACardPostion.LM || candidate.formationPosInfo.cardPosition == PRIVORACardPostion.LW || candidate.formationPosInfo.cardPosition == PRIVORACardPostion.RB || candidate.formationPosInfo.cardPosition == PRIVORACardPostion.RM || candidate.formationPosInfo.cardPosition == PRIVORACardPostion.RW)
						{
							tempBallers1.Add(candidate);
						}
					}
				}
			}
			if (tempBallers1.Count > 0)
			{
				UnityEngine.Random.Range(1, 100);
				PRIVORABaller[] candidates = tempBallers1.ToArray();
				int pick = PRIVORAMath.RandaomA_B(0, candidates.Length);
				result = candidates[pick];
				return result;
			}
		}
		// Left tactics apply no distance limit, only the 10-behind rule. LM comes first, then LB,
		// LM or LW. An empty list falls through to later stages.
		if (currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.LeftAI || currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.LeftGround || currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.LeftHead)
		{
			tempBallers1.Clear();
			for (int i = 0; i < teammates.Length; i++)
			{
				PRIVORABaller candidate = teammates[i];
				if (!(candidate == passer) && !(passer.transform.position.z * passer.team.attackForward.z - candidate.transform.position.z * passer.team.attackForward.z > 10f) && candidate.formationPosInfo.cardPosition == PRIVORACardPostion.LM)
				{
					tempBallers1.Add(candidate);
				}
			}
			if (tempBallers1.Count == 0)
			{
				for (int i = 0; i < teammates.Length; i++)
				{
					PRIVORABaller candidate = teammates[i];
					if (!(candidate == passer) && !(passer.transform.position.z * passer.team.attackForward.z - candidate.transform.position.z * passer.team.attackForward.z > 10f) && (candidate.formationPosInfo.cardPosition == PRIVORACardPostion.LB || candidate.formationPosInfo.cardPosition == PRIVORACardPostion.LM || candidate.formationPosInfo.cardPosition == PRIVORACardPostion.LW))
					{
						tempBallers1.Add(candidate);
					}
				}
			}
			if (tempBallers1.Count > 0)
			{
				PRIVORABaller[] candidates = tempBallers1.ToArray();
				int pick = PRIVORAMath.RandaomA_B(0, candidates.Length);
				result = candidates[pick];
				return result;
			}
		}
		// Mirror of the left stage, with RM first, then RB, RM or RW.
		if (currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.RightAI || currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.RightGround || currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.RightHead)
		{
			tempBallers1.Clear();
			for (int i = 0; i < teammates.Length; i++)
			{
				PRIVORABaller candidate = teammates[i];
				if (!(candidate == passer) && !(passer.transform.position.z * passer.team.attackForward.z - candidate.transform.position.z * passer.team.attackForward.z > 10f) && candidate.formationPosInfo.cardPosition == PRIVORACardPostion.RM)
				{
					tempBallers1.Add(candidate);
				}
			}
			if (tempBallers1.Count == 0)
			{
				for (int i = 0; i < teammates.Length; i++)
				{
					PRIVORABaller candidate = teammates[i];
					if (!(candidate == passer) && !(passer.transform.position.z * passer.team.attackForward.z - candidate.transform.position.z * passer.team.attackForward.z > 10f) && (candidate.formationPosInfo.cardPosition == PRIVORACardPostion.RB || candidate.formationPosInfo.cardPosition == PRIVORACardPostion.RM || candidate.formationPosInfo.cardPosition == PRIVORACardPostion.RW))
					{
						tempBallers1.Add(candidate);
					}
				}
			}
			if (tempBallers1.Count > 0)
			{
				PRIVORABaller[] candidates = tempBallers1.ToArray();
				int pick = PRIVORAMath.RandaomA_B(0, candidates.Length);
				result = candidates[pick];
				return result;
			}
		}
		// LongPass applies only while the passer is under 36 along the attack direction.
		// Candidates are teammates whose skill AI or book skill AI passes isHasLongPassSkillAi.
		// Unlike the heading search, no points or cooldown are checked.
		if (currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.LongPass)
		{
			tempBallers1.Clear();
			if (currentBaller.transform.position.z * currentBaller.team.attackForward.z < 36f)
			{
				for (int i = 0; i < teammates.Length; i++)
				{
					PRIVORABaller candidate = teammates[i];
					if (candidate == passer)
					{
						continue;
					}
					DFCAI<PRIVORABaller> skillAI = candidate.findSkillAI();
					string text = string.Empty;
					if (skillAI != null)
					{
						text = skillAI.GetType().FullName;
						if (text != string.Empty && candidate.isHasLongPassSkillAi(text))
						{
							tempBallers1.Add(candidate);
						}
					}
					DFCAI<PRIVORABaller> bookSkillAI = candidate.findBookSkillAI();
					if (bookSkillAI != null)
					{
						text = bookSkillAI.GetType().FullName;
						if (text != string.Empty && candidate.isHasLongPassSkillAi(text) && !tempBallers1.Contains(candidate))
						{
							tempBallers1.Add(candidate);
						}
					}
				}
				// An LW, RW or ST passer skips this stage if any candidate is behind it. Otherwise
				// a candidate is drawn on 90 of 99 roll values. With no candidates, an ST-typed
				// teammate is drawn on 20 of 99. A missed roll falls through.
				bool allAhead = true;
				if (tempBallers1.Count > 0 && (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LW || currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RW || currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.ST))
				{
					for (int j = 0; j < tempBallers1.Count; j++)
					{
						PRIVORABaller candidate = tempBallers1[j];
						if (currentBaller.transform.position.z * currentBaller.team.attackForward.z > candidate.transform.position.z * candidate.team.attackForward.z)
						{
							allAhead = false;
							break;
						}
					}
				}
				if (allAhead)
				{
					if (tempBallers1.Count > 0)
					{
						if (UnityEngine.Random.Range(1, 100) <= 90)
						{
							PRIVORABaller[] candidates = tempBallers1.ToArray();
							int pick = PRIVORAMath.RandaomA_B(0, candidates.Length);
							result = candidates[pick];
							return result;
						}
					}
					else
					{
						for (int i = 0; i < teammates.Length; i++)
						{
							PRIVORABaller candidate = teammates[i];
							if (!(candidate == passer) && candidate.positionType == PRIVORACardPostionMini.ST)
							{
								tempBallers1.Add(candidate);
							}
						}
						if (UnityEngine.Random.Range(1, 100) <= 20 && tempBallers1.Count > 0)
						{
							PRIVORABaller[] candidates = tempBallers1.ToArray();
							int pick = PRIVORAMath.RandaomA_B(0, candidates.Length);
							result = candidates[pick];
							return result;
						}
					}
				}
			}
		}
		_ = currentBaller.team.data.lineup.newTacticsAttackId;
		// For non-zero z, the opponents' goal sign matches the ball's sign when the ball is in
		// their half. There, teammates in the opponents' goal or penalty area are ranked by shoot
		// and one of the top three is drawn. With five candidates, only the first three can be
		// picked.
		int otherGoalSign = (int)(currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z));
		int ballSign = (int)(PRIVORACoreGameManager.current.football.transform.position.z / Mathf.Abs(PRIVORACoreGameManager.current.football.transform.position.z));
		if (otherGoalSign == ballSign)
		{
			tempBallers1.Clear();
			for (int i = 0; i < teammates.Length; i++)
			{
				PRIVORABaller candidate = teammates[i];
				if (candidate != passer && (passer.theOtherTeam.isInGoalArea(candidate.transform.position) || passer.theOtherTeam.isPenaltyArea(candidate.transform.position)))
				{
					tempBallers1.Add(candidate);
				}
			}
			if (tempBallers1.Count > 0)
			{
				PRIVORABaller[] byShoot = tempBallers1.OrderByDescending((PRIVORABaller a) => a.dataRevise.shoot).ToArray();
				int topCount = byShoot.Length;
				if (topCount >= 1)
				{
					topCount = Mathf.Min(3, topCount);
					int pick = PRIVORAMath.RandaomA_B(0, topCount);
					result = byShoot[pick];
					return result;
				}
			}
		}
		// ownGoalSign and ballSignAgain are read only by the final fallback. This stage runs while
		// the ball is under 18 along the attack direction. It draws from the top three by
		// dribbling among teammates within 30 that are further forward than the passer. Failing
		// that, it draws from the top three of any teammate by dribbling. It returns its result
		// even when that is null.
		int ownGoalSign = (int)(currentBaller.team.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.team.goalmouthCenterPoint.z));
		int ballSignAgain = (int)(PRIVORACoreGameManager.current.football.transform.position.z / Mathf.Abs(PRIVORACoreGameManager.current.football.transform.position.z));
		if (PRIVORACoreGameManager.current.football.transform.position.z * currentBaller.team.attackForward.z < 18f)
		{
			tempBallers1.Clear();
			for (int i = 0; i < teammates.Length; i++)
			{
				PRIVORABaller candidate = teammates[i];
				if (candidate != passer && !(passer.disBetweenTwoPoints(passer.transform.position, candidate.transform.position) > 30f) && candidate.transform.position.z * passer.team.attackForward.z > passer.transform.position.z * passer.team.attackForward.z)
				{
					tempBallers1.Add(candidate);
				}
			}
			if (tempBallers1.Count > 0)
			{
				PRIVORABaller[] byDribbling = tempBallers1.OrderByDescending((PRIVORABaller a) => a.dataRevise.dribbling).ToArray();
				int topCount = byDribbling.Length;
				if (topCount >= 1)
				{
					topCount = Mathf.Min(3, topCount);
				}
				int pick = PRIVORAMath.RandaomA_B(0, topCount);
				result = byDribbling[pick];
			}
			else
			{
				tempBallers1.Clear();
				for (int i = 0; i < teammates.Length; i++)
				{
					PRIVORABaller candidate = teammates[i];
					if (candidate != passer)
					{
						tempBallers1.Add(candidate);
					}
				}
				if (tempBallers1.Count > 0)
				{
					PRIVORABaller[] byDribbling = tempBallers1.OrderByDescending((PRIVORABaller a) => a.dataRevise.dribbling).ToArray();
					int topCount = byDribbling.Length;
					if (topCount >= 1)
					{
						topCount = Mathf.Min(3, topCount);
					}
					int pick = PRIVORAMath.RandaomA_B(0, topCount);
					result = byDribbling[pick];
				}
			}
			return result;
		}
		// On 50 of 99 rolls this stage takes teammates 3 to 20 away. It ranks them by shoot, or by
		// dribbling when the passer is on its own goal's side. On 80 of 99 it returns whichever of
		// the top three is nearest (0, 0, goalSign × field.Length / 2). Otherwise it falls
		// through.
		if (UnityEngine.Random.Range(1, 100) <= 50)
		{
			tempBallers1.Clear();
			for (int i = 0; i < teammates.Length; i++)
			{
				PRIVORABaller candidate = teammates[i];
				if (!(candidate == passer))
				{
					float passDistance = passer.disBetweenTwoPoints(passer.transform.position, candidate.transform.position);
					if (passDistance >= 3f && passDistance <= 20f)
					{
						tempBallers1.Add(candidate);
					}
				}
			}
			if (tempBallers1.Count > 0)
			{
				int ownSideSign = (int)(currentBaller.team.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.team.goalmouthCenterPoint.z));
				int passerSign = (int)(currentBaller.transform.position.z / Mathf.Abs(currentBaller.transform.position.z));
				PRIVORABaller[] ranked = tempBallers1.OrderByDescending((PRIVORABaller a) => a.dataRevise.shoot).ToArray();
				if (passerSign == ownSideSign)
				{
					ranked = tempBallers1.OrderByDescending((PRIVORABaller a) => a.dataRevise.dribbling).ToArray();
				}
				int topCount = ranked.Length;
				if (topCount >= 1)
				{
					topCount = Mathf.Min(3, topCount);
					int roll = UnityEngine.Random.Range(1, 100);
					float nearestDistance = float.MaxValue;
					if (roll <= 80)
					{
						float goalSign = currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);
						for (int j = 0; j < topCount; j++)
						{
							PRIVORABaller candidate = ranked[j];
							float goalDistance = currentBaller.disBetweenTwoPoints(candidate.transform.position, new Vector3(0f, 0f, goalSign * DFCGM.current.field.Length * 0.5f));
							if (goalDistance < nearestDistance)
							{
								nearestDistance = goalDistance;
								result = candidate;
							}
						}
						return result;
					}
				}
			}
		}
		// The fallback covers every teammate except the passer, ranked by dribbling. On 70 of 99
		// it returns whichever of the top three is nearest the opponents' end point. Example:
		// distances 30, 22 and 40 pick the second. Otherwise one of the three is drawn at random.
		// It is null only when the pool holds nobody but the passer.
		tempBallers1.Clear();
		for (int i = 0; i < teammates.Length; i++)
		{
			PRIVORABaller candidate = teammates[i];
			if (candidate != passer)
			{
				tempBallers1.Add(candidate);
			}
		}
		PRIVORABaller[] fallbackRanked = tempBallers1.OrderByDescending((PRIVORABaller a) => a.dataRevise.dribbling).ToArray();
		if (ballSignAgain == ownGoalSign)
		{
			fallbackRanked = tempBallers1.OrderByDescending((PRIVORABaller a) => a.dataRevise.dribbling).ToArray();
		}
		int fallbackCount = fallbackRanked.Length;
		if (fallbackCount >= 1)
		{
			fallbackCount = Mathf.Min(3, fallbackCount);
			int fallbackRoll = UnityEngine.Random.Range(1, 100);
			float fallbackNearest = float.MaxValue;
			if (fallbackRoll <= 70)
			{
				float goalSign = currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);
				for (int j = 0; j < fallbackCount; j++)
				{
					PRIVORABaller candidate = fallbackRanked[j];
					float goalDistance = currentBaller.disBetweenTwoPoints(candidate.transform.position, new Vector3(0f, 0f, goalSign * DFCGM.current.field.Length * 0.5f));
					if (goalDistance < fallbackNearest)
					{
						fallbackNearest = goalDistance;
						result = candidate;
					}
				}
			}
			else
			{
				int pick = PRIVORAMath.RandaomA_B(0, fallbackCount);
				result = fallbackRanked[pick];
			}
		}
		return result;
	}

	private bool getAngleBToA(GameObject currentBaller, PRIVORABaller a, PRIVORABaller b)
	{
		if (Mathf.Abs(Vector3.Angle(a.transform.position - currentBaller.transform.position, b.transform.position - currentBaller.transform.position)) <= 30f)
		{
			return true;
		}
		return false;
	}

	protected void dropPassSkill(PRIVORABaller currentBaller, PRIVORABaller nextBaller)
	{
	}

	/// <summary>
	/// Undoes what execute set. It turns off the KuangFeng-only pass flag, root motion and foot IK,
	/// and writes param's end value. It also resets the temporary velocity, clears nextBaller_ and
	/// re-enables the body collider and football collision. An exit before getParam runs writes the
	/// end value of the previous param.
	/// </summary>
	protected override void stopThisAi(PRIVORABaller currentBaller)
	{
		currentBaller.isDribblingThinkPassOKOnlyForKuangFeng = false;
		currentBaller.useRootMotionBySkill = false;
		currentBaller.setFootIK(false);
		currentBaller.isHeadIKEnabled = true;
		currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
		currentBaller.resetTempVelocity(0f, 0f);
		nextBaller_ = null;
		currentBaller.setBodyColliderEnabled(true);
		PRIVORACoreGameManager.current.football.setCollosionEnabled(true);
	}
}
