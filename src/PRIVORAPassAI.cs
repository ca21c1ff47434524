using System;
using System.Collections;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Pass behaviour for the player holding the ball: think() decides whether to pass, and execute()
/// picks a receiver and target, plays the kick and releases the ball. The per-instance lists and
/// nextBaller_ are reused between passes, so the class is not reentrant for two ballers at once.
/// </summary>
public class PRIVORAPassAI : PRIVORAHoldingBallAI
{
	private List<PRIVORABaller> teamBallersList = new List<PRIVORABaller>();

	private List<PRIVORABaller> tempBallers1 = new List<PRIVORABaller>();

	protected PRIVORABaller nextBaller_;

	protected float thinkingInterval;

	protected List<PRIVORABaller> ballersInHeadingArea_ = new List<PRIVORABaller>();

	protected string L;

	protected string R;

	protected bool isPassMiss_;

	protected bool needHeading_;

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

	protected override bool think(PRIVORABaller baller)
	{
		if (baller.isDribblingThinkPassOK)
		{
			return true;
		}
		if ((Object)PRIVORACoreGameManager.current.possessingBaller != (Object)baller)
		{
			return false;
		}
		if ((Object)baller == (Object)PRIVORACoreGameManager.current.receivingBaller)
		{
			return false;
		}
		PRIVORABaller[] ballers = baller.theOtherTeam.ballers;
		bool flag = false;
		// Index 0 of the opposing ballers array is skipped, so only opponents from index 1 upward
		// count as pressure.
		for (int i = 1; i < ballers.Length; i++)
		{
			if (judgeOhterTeamBaller(baller, ballers[i]))
			{
				flag = true;
				break;
			}
		}
		// With no opponent close and in front, the player keeps the ball rather than passing.
		if (!flag)
		{
			return false;
		}
		// The frontmost attacker who is already past the opponents' last defender along the attack
		// axis declines to pass 95% of the time.
		if ((Object)baller.team.frontestBaller == (Object)baller && (Object)baller.theOtherTeam.backestBaller != (Object)null)
		{
			PRIVORABaller backestBaller = baller.theOtherTeam.backestBaller;
			// num turns attack direction into a sign so that "further forward" is a plain
			// comparison on z * num for either team.
			int num = ((baller.team.attackForward.z > 0f) ? 1 : (-1));
			if (backestBaller.transform.position.z * (float)num < baller.transform.position.z * (float)num && PRIVORAMath.Randaom1_101() <= 95)
			{
				return false;
			}
		}
		// Players with either of these two skills never choose this pass from think().
		if (baller.isSkillXiaoFeiXiao() || baller.isSkillKuangFeng())
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Coroutine for the whole pass. Every early exit goes through stopThisAi so that colliders, IK
	/// and animator parameters are restored.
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
		// The body collider is switched off for the kick. stopThisAi switches it back on, so any
		// new exit path must call it.
		currentBaller.setBodyColliderEnabled(false);
		PRIVORAFootball ball = PRIVORACoreGameManager.current.football;
		if (PRIVORACoreGameManager.current.notNormalGame() && PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.KickStart)
		{
			stopThisAi(currentBaller);
			yield break;
		}
		// Kick-off skips the possession and distance checks, because the taker may not yet count
		// as possessing the ball.
		if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.KickStart)
		{
			if ((Object)PRIVORACoreGameManager.current.possessingBaller == (Object)null || ((Object)PRIVORACoreGameManager.current.possessingBaller != (Object)null && (Object)currentBaller != (Object)PRIVORACoreGameManager.current.possessingBaller))
			{
				stopThisAi(currentBaller);
				yield break;
			}
			if (PRIVORACoreGameManager.current.isFlying())
			{
				stopThisAi(currentBaller);
				yield break;
			}
			// The pass is abandoned if the ball is more than 1 unit from the player's position.
			if (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, ball.transform.position) > 1f)
			{
				stopThisAi(currentBaller);
				yield break;
			}
		}
		currentBaller.setTempVelocity(Vector3.zero, 0f, 0f);
		nextBaller_ = findPassedBaller(currentBaller);
		PRIVORAPassType passType = PRIVORAPassType.Normal;
		// Scripted training case: this player in this training state always passes to
		// teamA.ballers[10].
		if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameDownPassCenter && currentBaller.data.id == 90007)
		{
			nextBaller_ = PRIVORACoreGameManager.current.teamA.ballers[10];
		}
		// A high ball is used only when the passer is in the high-ball area and the chosen
		// receiver is in the heading area. The tactic then decides which striker to aim for and
		// the pass type.
		needHeading_ = isNeedPassHighBall(currentBaller, nextBaller_);
		if (needHeading_)
		{
			ballersInHeadingArea_.Clear();
			if (currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.SideGround || currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.LeftGround || currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.RightGround)
			{
				// Ground tactics prefer strikers whose first skill is not of type 5. If there are
				// none, any striker is used, and if there is still none, the receiver from
				// findPassedBaller is kept.
				for (int i = 1; i < currentBaller.team.ballers.Length; i++)
				{
					PRIVORABaller privoRaBaller = currentBaller.team.ballers[i];
					if (privoRaBaller.formationPosInfo.cardPosition == PRIVORACardPostion.ST && privoRaBaller.data.skills[0] != null && privoRaBaller.data.skills[0].skillType != 5)
					{
						ballersInHeadingArea_.Add(privoRaBaller);
					}
				}
				if (ballersInHeadingArea_.Count == 0)
				{
					for (int i = 1; i < currentBaller.team.ballers.Length; i++)
					{
						PRIVORABaller privoRaBaller2 = currentBaller.team.ballers[i];
						if (privoRaBaller2.formationPosInfo.cardPosition == PRIVORACardPostion.ST)
						{
							ballersInHeadingArea_.Add(privoRaBaller2);
						}
					}
				}
				if (ballersInHeadingArea_.Count > 0)
				{
					PRIVORABaller[] array = ballersInHeadingArea_.ToArray();
					int num = array.Length;
					int num2 = PRIVORAMath.RandaomA_B(0, num);
					nextBaller_ = array[num2];
				}
				passType = PRIVORAPassType.RestrictedArea;
			}
			else if (currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.SideHead || currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.LeftHead || currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.RightHead)
			{
				// Heading tactics take teammates in the heading area and past 36 along the attack
				// axis whose skill or book skill counts as heading. A book skill only counts if
				// the team has enough points and its cooldown has run out.
				for (int i = 1; i < currentBaller.team.ballers.Length; i++)
				{
					PRIVORABaller privoRaBaller3 = currentBaller.team.ballers[i];
					if (currentBaller.inHeadingArea(currentBaller, privoRaBaller3) && privoRaBaller3.transform.position.z * privoRaBaller3.team.attackForward.z > 36f)
					{
						string text = string.Empty;
						DFCAI<PRIVORABaller> dFCAI = privoRaBaller3.findSkillAI();
						if ((Object)dFCAI != (Object)null)
						{
							text = ((object)dFCAI).GetType().FullName;
						}
						// The skill entry is checked only when a skill AI was found; skills[0] is
						// read only inside that condition.
						if (text != string.Empty && (privoRaBaller3.isHasHeadSkillAi(text) || privoRaBaller3.data.skills[0].skillType == 5))
						{
							ballersInHeadingArea_.Add(privoRaBaller3);
						}
						DFCAI<PRIVORABaller> dFCAI2 = privoRaBaller3.findBookSkillAI();
						if ((Object)dFCAI2 != (Object)null)
						{
							text = ((object)dFCAI2).GetType().FullName;
							if (text != string.Empty && (privoRaBaller3.isHasHeadSkillAi(text) || privoRaBaller3.data.bookSkills[0].skillType == 5) && privoRaBaller3.data.bookSkills[0].consumePoint <= privoRaBaller3.team.data.points && privoRaBaller3.bookSkillCDTime < 0f && !ballersInHeadingArea_.Contains(privoRaBaller3))
							{
								ballersInHeadingArea_.Add(privoRaBaller3);
							}
						}
					}
				}
				if (ballersInHeadingArea_.Count > 0)
				{
					PRIVORABaller[] array2 = ballersInHeadingArea_.ToArray();
					int num3 = array2.Length;
					int num4 = PRIVORAMath.RandaomA_B(0, num3);
					nextBaller_ = array2[num4];
				}
				// HighBall is set even when no header candidate was found, in which case the pass
				// is aimed at the original receiver.
				passType = PRIVORAPassType.HighBall;
			}
			else if (currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.SideAI || currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.LeftAI || currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.RightAI)
			{
				ballersInHeadingArea_.Clear();
				for (int i = 1; i < currentBaller.team.ballers.Length; i++)
				{
					PRIVORABaller privoRaBaller4 = currentBaller.team.ballers[i];
					if (privoRaBaller4.formationPosInfo.cardPosition == PRIVORACardPostion.ST && privoRaBaller4.data.skills[0] != null)
					{
						ballersInHeadingArea_.Add(privoRaBaller4);
					}
				}
				if (ballersInHeadingArea_.Count > 0)
				{
					PRIVORABaller[] array3 = ballersInHeadingArea_.ToArray();
					int num5 = array3.Length;
					int num6 = PRIVORAMath.RandaomA_B(0, num5);
					nextBaller_ = array3[num6];
					// With AI tactics, a striker whose first skill is type 5 gets a high ball, and
					// other strikers get a box pass.
					if ((Object)nextBaller_ != (Object)null && nextBaller_.data.skills[0].skillType == 5)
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
				ballersInHeadingArea_.Clear();
				for (int i = 1; i < currentBaller.team.ballers.Length; i++)
				{
					PRIVORABaller privoRaBaller5 = currentBaller.team.ballers[i];
					if (privoRaBaller5.formationPosInfo.cardPosition == PRIVORACardPostion.ST && privoRaBaller5.data.skills[0] != null && privoRaBaller5.data.skills[0].skillType != 5)
					{
						ballersInHeadingArea_.Add(privoRaBaller5);
					}
				}
				if (ballersInHeadingArea_.Count > 0)
				{
					PRIVORABaller[] array4 = ballersInHeadingArea_.ToArray();
					int num7 = array4.Length;
					int num8 = PRIVORAMath.RandaomA_B(0, num7);
					nextBaller_ = array4[num8];
					passType = PRIVORAPassType.RestrictedArea;
				}
				else
				{
					passType = PRIVORAPassType.HighBall;
				}
			}
		}
		// These one-shot flags override the chosen receiver. The target becomes the wing or
		// striker teammate nearest the opponents' goal mouth, with a normal pass. The flag is
		// cleared so it fires only once.
		if (currentBaller.isDribblingThinkPassOKOnlyForLvYinJingLing)
		{
			currentBaller.isDribblingThinkPassOKOnlyForLvYinJingLing = false;
			passType = PRIVORAPassType.Normal;
			float num9 = float.MaxValue;
			for (int i = 0; i < currentBaller.team.ballers.Length; i++)
			{
				PRIVORABaller privoRaBaller6 = currentBaller.team.ballers[i];
				if ((Object)privoRaBaller6 != (Object)currentBaller && (privoRaBaller6.formationPosInfo.cardPosition == PRIVORACardPostion.LW || privoRaBaller6.formationPosInfo.cardPosition == PRIVORACardPostion.RW || privoRaBaller6.formationPosInfo.cardPosition == PRIVORACardPostion.ST))
				{
					float num10 = currentBaller.disBetweenTwoPoints(privoRaBaller6.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
					if (num10 < num9)
					{
						num9 = num10;
						nextBaller_ = privoRaBaller6;
					}
				}
			}
		}
		if (currentBaller.isDribblingThinkShootOKButNeedPassForKuangFeng)
		{
			currentBaller.isDribblingThinkShootOKButNeedPassForKuangFeng = false;
			passType = PRIVORAPassType.Normal;
			float num11 = float.MaxValue;
			for (int i = 0; i < currentBaller.team.ballers.Length; i++)
			{
				PRIVORABaller privoRaBaller7 = currentBaller.team.ballers[i];
				if ((Object)privoRaBaller7 != (Object)currentBaller && (privoRaBaller7.formationPosInfo.cardPosition == PRIVORACardPostion.LW || privoRaBaller7.formationPosInfo.cardPosition == PRIVORACardPostion.RW || privoRaBaller7.formationPosInfo.cardPosition == PRIVORACardPostion.ST))
				{
					float num12 = currentBaller.disBetweenTwoPoints(privoRaBaller7.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
					if (num12 < num11)
					{
						num11 = num12;
						nextBaller_ = privoRaBaller7;
					}
				}
			}
		}
		// All three target generators dereference nextBaller_, so a null receiver here fails
		// before the hand-play null case below can run.
		Vector3 ballNewPosition = GenerateBallNewPosition(currentBaller, ball, nextBaller_);
		if (passType == PRIVORAPassType.HighBall)
		{
			ballNewPosition = GenerateHeadBallPosition(currentBaller, ball, nextBaller_);
		}
		else if (passType == PRIVORAPassType.RestrictedArea)
		{
			ballNewPosition = GenerateRestrictedAreaBallPosition(currentBaller, ball, nextBaller_);
		}
		if ((Object)nextBaller_ == (Object)null && PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.HandPlay)
		{
			// num13 and num14 are signs of z, so they are equal when the ball is in the opponents'
			// half. In hand play, a central target (|x| <= 4) with the ball beyond |z| 32 is
			// lifted to height 3.5 and pushed 1.5 times further along z.
			int num13 = (int)(currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z));
			int num14 = (int)(PRIVORACoreGameManager.current.football.transform.position.z / Mathf.Abs(PRIVORACoreGameManager.current.football.transform.position.z));
			if (ballNewPosition.x <= 4f && ballNewPosition.x >= -4f && num13 == num14 && Mathf.Abs(PRIVORACoreGameManager.current.football.transform.position.z) > 32f)
			{
				ballNewPosition = new Vector3(ballNewPosition.x, 3.5f, ballNewPosition.z * 1.5f);
			}
		}
		currentBaller.isHeadIKEnabled = true;
		currentBaller.useRootMotionBySkill = true;
		// The animation state is chosen from the turn angle to the target. Whether the L or R clip
		// plays depends on which side the target lies.
		param = getParam(currentBaller, ballNewPosition);
		L = param.stateName + "L";
		R = param.stateName + "R";
		currentBaller.animator.SetFloat(param.paramName, param.startParamValue);
		string text2 = (currentBaller.isLeftOfMe(ballNewPosition) ? R : L);
		currentBaller.animator.Play(text2, 0, 0f);
		// Update(0) applies the Play call at once, so the pose is correct before the first waited
		// frame.
		currentBaller.animator.Update(0f);
		PRIVORACoreGameManager.current.nextBaller = nextBaller_;
		float TimeX = 0f;
		// Waits until the animation's hit time. The pass is cancelled if possession is lost, the
		// AI is stopped, or a foul begins during the wind-up.
		while (TimeX < param.hitTime)
		{
			if (currentBaller.stopAI || (Object)PRIVORACoreGameManager.current.possessingBaller != (Object)currentBaller || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouls || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouling)
			{
				stopThisAi(currentBaller);
				yield break;
			}
			TimeX += CMM.current.deltaTime;
			yield return mms;
		}
		// Random.Range with ints excludes the upper bound, so this picks clip 1, 2 or 3.
		int num15 = UnityEngine.Random.Range(1, 4);
		string clip = "Audio/_21KickBall" + num15;
		CMM.current.playSoundEffect(clip);
		onAnimationExecuting(currentBaller);
		currentBaller.setFootIK(true);
		isKickWhenExecute = true;
		onBeforeRealExecute(currentBaller, nextBaller_);
		currentBaller.team.lastPassBaller = currentBaller;
		// A second kick sound, clip 1 or 2 with even odds, plays as well as the first.
		if (UnityEngine.Random.Range(1, 3) == 1)
		{
			CMM.current.playSoundEffect("Audio/_21KickBall1");
		}
		else
		{
			CMM.current.playSoundEffect("Audio/_21KickBall2");
		}
		currentBaller.lastPassBallTime = Time.time;
		if (needHeading_)
		{
			PRIVORACoreGameManager.current.keepIdle = needHeading_;
		}
		// Outside training, a receiver flagged offline gets the ball aimed straight at their
		// current position.
		if (PRIVORACoreGameManager.current.notTrainGame())
		{
			PRIVORACoreGameManager.current.isOffLineAction = PRIVORACoreGameManager.current.isBallerOffLine(nextBaller_);
			if (PRIVORACoreGameManager.current.isOffLineAction)
			{
				ballNewPosition = nextBaller_.transform.position;
			}
		}
		currentBaller.passBall(ballNewPosition, nextBaller_, passType);
		if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGame3PersonPass)
		{
			if ((Object)nextBaller_ != (Object)null && (Object)currentBaller.team == (Object)nextBaller_.team)
			{
				CMM.current.playCommentary("_21pass", 2);
			}
			else if ((Object)nextBaller_ == (Object)null)
			{
				CMM.current.playCommentary("_22pass_miss", 2);
			}
		}
		TimeX = 0f;
		// Holds the AI after the release. isPassedBall is set on both the early and the normal
		// exit, so the game always sees the pass as made once the ball is kicked.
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
	/// Maps the flat angle between facing and target to a turn clip: up to 62.5 gives 45, up to
	/// 112.5 gives 90, and anything wider gives 135.
	/// </summary>
	protected virtual PRIVORAAnimatorParam getParam(PRIVORABaller currentBaller, Vector3 newPositionForBall)
	{
		Vector3 normalized = ((Component)currentBaller).transform.forward.normalized;
		Vector3 normalized2 = (newPositionForBall - ((Component)currentBaller).transform.position).normalized;
		normalized.y = 0f;
		normalized2.y = 0f;
		float num = Vector3.Angle(normalized, normalized2);
		if (num <= 62.5f)
		{
			return PRIVORAAnimatorParam.TurnPassBall45;
		}
		if (num <= 112.5f)
		{
			return PRIVORAAnimatorParam.TurnPassBall90;
		}
		if (num <= 157.5f)
		{
			return PRIVORAAnimatorParam.TurnPassBall135;
		}
		return PRIVORAAnimatorParam.TurnPassBall135;
	}

	/// <summary>
	/// Leads the receiver by 40% of the pass distance along their velocity. For example, a 20 unit
	/// pass aims 8 units ahead. A standing receiver has zero normalized velocity, so the target is
	/// their own position.
	/// </summary>
	protected virtual Vector3 GenerateBallNewPosition(PRIVORABaller currentBaller, PRIVORAFootball football, PRIVORABaller nextBaller)
	{
		float num = currentBaller.disBetweenTwoPoints(((Component)currentBaller).transform.position, ((Component)nextBaller).transform.position) * 0.4f;
		Vector3 val = ((Component)nextBaller).transform.position + ((Component)nextBaller).GetComponent<Rigidbody>().velocity.normalized * num;
		// Tiki-taka in auto play aims 3 units from the receiver toward the opponents' goal mouth
		// instead.
		if (currentBaller.isSkillTikiTaka() && PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay)
		{
			Vector3 val2 = nextBaller.theOtherTeam.goalmouthCenterPoint - ((Component)nextBaller).transform.position;
			val = ((Component)nextBaller).transform.position + val2.normalized * 3f;
		}
		// A lead point at or beyond |x| 34 or |z| 52 has that axis reset to the receiver's own
		// coordinate, which keeps the target inside those limits.
		if (Mathf.Abs(val.x) >= 34f)
		{
			val = new Vector3(((Component)nextBaller).transform.position.x, val.y, val.z);
		}
		if (Mathf.Abs(val.z) >= 52f)
		{
			val = new Vector3(val.x, val.y, ((Component)nextBaller).transform.position.z);
		}
		return val;
	}

	protected Vector3 GenerateHeadBallPosition(PRIVORABaller currentBaller, PRIVORAFootball football, PRIVORABaller nextBaller)
	{
		// Same as the ground target but with a 12% lead, so a 20 unit pass leads by 2.4.
		float num = currentBaller.disBetweenTwoPoints(((Component)currentBaller).transform.position, ((Component)nextBaller).transform.position) * 0.12f;
		Vector3 position = ((Component)nextBaller).transform.position + ((Component)nextBaller).GetComponent<Rigidbody>().velocity.normalized * num;
		if (Mathf.Abs(position.x) >= 34f)
		{
			position = new Vector3(((Component)nextBaller).transform.position.x, position.y, position.z);
		}
		if (Mathf.Abs(position.z) >= 52f)
		{
			position = new Vector3(position.x, position.y, ((Component)nextBaller).transform.position.z);
		}
		return position;
	}

	protected Vector3 GenerateRestrictedAreaBallPosition(PRIVORABaller currentBaller, PRIVORAFootball football, PRIVORABaller nextBaller)
	{
		float num = currentBaller.disBetweenTwoPoints(((Component)currentBaller).transform.position, ((Component)nextBaller).transform.position) * 0.12f;
		Vector3 position = ((Component)nextBaller).transform.position + ((Component)nextBaller).GetComponent<Rigidbody>().velocity.normalized * num;
		if (Mathf.Abs(position.x) >= 34f)
		{
			position = new Vector3(((Component)nextBaller).transform.position.x, position.y, position.z);
		}
		if (Mathf.Abs(position.z) >= 52f)
		{
			position = new Vector3(position.x, position.y, ((Component)nextBaller).transform.position.z);
		}
		return position;
	}

	/// <summary>
	/// An opponent counts as pressure when it is within 5 units and within 60 degrees of straight
	/// ahead toward the attacked end. For a CB the values are 10 units and 45 degrees.
	/// </summary>
	private bool judgeOhterTeamBaller(PRIVORABaller currentBaller, PRIVORABaller otherBaller)
	{
		float num = 5f;
		float num2 = 60f;
		if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CB)
		{
			num = 10f;
			num2 = 45f;
		}
		bool num3 = currentBaller.disBetweenTwoPoints(((Component)currentBaller).transform.position, ((Component)otherBaller).transform.position) < num;
		Vector3 val = new Vector3(((Component)currentBaller).transform.position.x, 0f, ((Component)currentBaller).transform.position.z);
		Vector3 val2 = new Vector3(((Component)otherBaller).transform.position.x, 0f, ((Component)otherBaller).transform.position.z);
		// The forward reference point is the far end line at z = attackForward.z * 52.5, straight
		// ahead at the passer's own x.
		Vector3 val3 = new Vector3(((Component)currentBaller).transform.position.x, 0f, currentBaller.team.attackForward.z * 52.5f) - val;
		Vector3 val4 = val2 - val;
		bool flag = Mathf.Abs(Vector3.Angle(val3.normalized, val4.normalized)) <= num2;
		if (num3 && flag)
		{
			return true;
		}
		return false;
	}

	protected bool isNeedPassHighBall(PRIVORABaller currentBaller, PRIVORABaller nextBaller)
	{
		bool num = currentBaller.inPassHighBallArea(currentBaller);
		bool flag = currentBaller.inHeadingArea(currentBaller, nextBaller);
		return num && flag;
	}

	protected virtual PRIVORABaller findPassedBaller(PRIVORABaller currentBaller)
	{
		if (currentBaller.isSkillTikiTaka())
		{
			nextBaller_ = getNextBallerFirst(currentBaller, true);
			if ((Object)nextBaller_ == (Object)null)
			{
				nextBaller_ = getNextBallerFirst(currentBaller, false);
			}
		}
		else
		{
			nextBaller_ = getNextBallerFirst(currentBaller, false);
		}
		if ((Object)nextBaller_ == (Object)null)
		{
			Debug.Log((object)"nextBaller_ == null");
		}
		return nextBaller_;
	}

	/// <summary>
	/// Tries the tactic-specific rules in order. The first rule that finds candidates returns, and
	/// later blocks are fallbacks. The result may be null when the team has no eligible teammate.
	/// </summary>
	private PRIVORABaller getNextBallerFirst(PRIVORABaller currentBaller, bool isUseExtCondtion)
	{
		PRIVORABaller privoRaBaller = currentBaller;
		PRIVORABaller result = null;
		Vector3 teamGoalForward = currentBaller.theOtherTeam.goalmouthCenterPoint;
		teamBallersList.Clear();
		// With the extra condition, only teammates closer than 15 are considered. Tiki-taka
		// retries without it when this finds nobody.
		if (isUseExtCondtion)
		{
			for (int i = 1; i < privoRaBaller.team.ballers.Length; i++)
			{
				PRIVORABaller privoRaBaller2 = privoRaBaller.team.ballers[i];
				if (!(privoRaBaller.disBetweenTwoPoints(privoRaBaller.transform.position, privoRaBaller2.transform.position) >= 15f))
				{
					teamBallersList.Add(privoRaBaller2);
				}
			}
		}
		else
		{
			for (int i = 1; i < privoRaBaller.team.ballers.Length; i++)
			{
				PRIVORABaller item = privoRaBaller.team.ballers[i];
				teamBallersList.Add(item);
			}
		}
		PRIVORABaller[] array = teamBallersList.ToArray();
		if (currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.SideAI || currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.SideGround || currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.SideHead)
		{
			tempBallers1.Clear();
			// Loops over the filtered array start at 0, so every entry can be a candidate.
			// The passer itself is excluded by the explicit check.
			for (int i = 0; i < array.Length; i++)
			{
				PRIVORABaller privoRaBaller3 = array[i];
				// Side tactics take midfielders within 35 units who are no more than 10 units
				// behind the passer along the attack axis. If there are none, any wide full-back,
				// midfielder or winger is taken.
				if (!((Object)privoRaBaller3 == (Object)privoRaBaller) && !(privoRaBaller.disBetweenTwoPoints(privoRaBaller.transform.position, privoRaBaller3.transform.position) > 35f) && !(privoRaBaller.transform.position.z * privoRaBaller.team.attackForward.z - privoRaBaller3.transform.position.z * privoRaBaller.team.attackForward.z > 10f))
				{
					if (privoRaBaller3.formationPosInfo.cardPosition == PRIVORACardPostion.LM || privoRaBaller3.formationPosInfo.cardPosition == PRIVORACardPostion.RM)
					{
						tempBallers1.Add(privoRaBaller3);
					}
				}
			}
			if (tempBallers1.Count == 0)
			{
				for (int i = 0; i < array.Length; i++)
				{
					PRIVORABaller privoRaBaller3 = array[i];
					if (!((Object)privoRaBaller3 == (Object)privoRaBaller) && !(privoRaBaller.disBetweenTwoPoints(privoRaBaller.transform.position, privoRaBaller3.transform.position) > 35f) && !(privoRaBaller.transform.position.z * privoRaBaller.team.attackForward.z - privoRaBaller3.transform.position.z * privoRaBaller.team.attackForward.z > 10f))
					{
						if (privoRaBaller3.formationPosInfo.cardPosition == PRIVORACardPostion.LB || privoRaBaller3.formationPosInfo.cardPosition == PRIVORACardPostion.LM || privoRaBaller3.formationPosInfo.cardPosition == PRIVORACardPostion.LW || privoRaBaller3.formationPosInfo.cardPosition == PRIVORACardPostion.RB || privoRaBaller3.formationPosInfo.cardPosition == PRIVORACardPostion.RM || privoRaBaller3.formationPosInfo.cardPosition == PRIVORACardPostion.RW)
						{
							tempBallers1.Add(privoRaBaller3);
						}
					}
				}
			}
			if (tempBallers1.Count > 0)
			{
				UnityEngine.Random.Range(1, 100);
				PRIVORABaller[] array2 = tempBallers1.ToArray();
				int num = PRIVORAMath.RandaomA_B(0, array2.Length);
				result = array2[num];
				return result;
			}
		}
		if (currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.LeftAI || currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.LeftGround || currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.LeftHead)
		{
			tempBallers1.Clear();
			for (int i = 0; i < array.Length; i++)
			{
				PRIVORABaller privoRaBaller4 = array[i];
				if (!((Object)privoRaBaller4 == (Object)privoRaBaller) && !(privoRaBaller.transform.position.z * privoRaBaller.team.attackForward.z - privoRaBaller4.transform.position.z * privoRaBaller.team.attackForward.z > 10f) && privoRaBaller4.formationPosInfo.cardPosition == PRIVORACardPostion.LM)
				{
					tempBallers1.Add(privoRaBaller4);
				}
			}
			if (tempBallers1.Count == 0)
			{
				for (int i = 0; i < array.Length; i++)
				{
					PRIVORABaller privoRaBaller5 = array[i];
					if (!((Object)privoRaBaller5 == (Object)privoRaBaller) && !(privoRaBaller.transform.position.z * privoRaBaller.team.attackForward.z - privoRaBaller5.transform.position.z * privoRaBaller.team.attackForward.z > 10f) && (privoRaBaller5.formationPosInfo.cardPosition == PRIVORACardPostion.LB || privoRaBaller5.formationPosInfo.cardPosition == PRIVORACardPostion.LM || privoRaBaller5.formationPosInfo.cardPosition == PRIVORACardPostion.LW))
					{
						tempBallers1.Add(privoRaBaller5);
					}
				}
			}
			if (tempBallers1.Count > 0)
			{
				PRIVORABaller[] array3 = tempBallers1.ToArray();
				int num2 = PRIVORAMath.RandaomA_B(0, array3.Length);
				result = array3[num2];
				return result;
			}
		}
		if (currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.RightAI || currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.RightGround || currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.RightHead)
		{
			tempBallers1.Clear();
			for (int i = 0; i < array.Length; i++)
			{
				PRIVORABaller privoRaBaller6 = array[i];
				if (!((Object)privoRaBaller6 == (Object)privoRaBaller) && !(privoRaBaller.transform.position.z * privoRaBaller.team.attackForward.z - privoRaBaller6.transform.position.z * privoRaBaller.team.attackForward.z > 10f) && privoRaBaller6.formationPosInfo.cardPosition == PRIVORACardPostion.RM)
				{
					tempBallers1.Add(privoRaBaller6);
				}
			}
			if (tempBallers1.Count == 0)
			{
				for (int i = 0; i < array.Length; i++)
				{
					PRIVORABaller privoRaBaller7 = array[i];
					if (!((Object)privoRaBaller7 == (Object)privoRaBaller) && !(privoRaBaller.transform.position.z * privoRaBaller.team.attackForward.z - privoRaBaller7.transform.position.z * privoRaBaller.team.attackForward.z > 10f) && (privoRaBaller7.formationPosInfo.cardPosition == PRIVORACardPostion.RB || privoRaBaller7.formationPosInfo.cardPosition == PRIVORACardPostion.RM || privoRaBaller7.formationPosInfo.cardPosition == PRIVORACardPostion.RW))
					{
						tempBallers1.Add(privoRaBaller7);
					}
				}
			}
			if (tempBallers1.Count > 0)
			{
				PRIVORABaller[] array4 = tempBallers1.ToArray();
				int num3 = PRIVORAMath.RandaomA_B(0, array4.Length);
				result = array4[num3];
				return result;
			}
		}
		if (currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.LongPass)
		{
			tempBallers1.Clear();
			// Long-pass tactics apply only while the passer is short of 36 along the attack axis.
			if (currentBaller.transform.position.z * currentBaller.team.attackForward.z < 36f)
			{
				for (int i = 0; i < array.Length; i++)
				{
					PRIVORABaller privoRaBaller8 = array[i];
					if ((Object)privoRaBaller8 == (Object)privoRaBaller)
					{
						continue;
					}
					DFCAI<PRIVORABaller> dFCAI = privoRaBaller8.findSkillAI();
					string text = string.Empty;
					if ((Object)dFCAI != (Object)null)
					{
						text = ((object)dFCAI).GetType().FullName;
						if (text != string.Empty && privoRaBaller8.isHasLongPassSkillAi(text))
						{
							tempBallers1.Add(privoRaBaller8);
						}
					}
					DFCAI<PRIVORABaller> dFCAI2 = privoRaBaller8.findBookSkillAI();
					if ((Object)dFCAI2 != (Object)null)
					{
						text = ((object)dFCAI2).GetType().FullName;
						if (text != string.Empty && privoRaBaller8.isHasLongPassSkillAi(text) && !tempBallers1.Contains(privoRaBaller8))
						{
							tempBallers1.Add(privoRaBaller8);
						}
					}
				}
				bool flag = true;
				// A winger or striker passer skips the long-pass targets when any of them is
				// behind the passer.
				if (tempBallers1.Count > 0 && (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LW || currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RW || currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.ST))
				{
					for (int j = 0; j < tempBallers1.Count; j++)
					{
						PRIVORABaller privoRaBaller9 = tempBallers1[j];
						if (currentBaller.transform.position.z * currentBaller.team.attackForward.z > privoRaBaller9.transform.position.z * privoRaBaller9.team.attackForward.z)
						{
							flag = false;
							break;
						}
					}
				}
				if (flag)
				{
					if (tempBallers1.Count > 0)
					{
						// Range(1,100) returns 1 to 99, so "<= 90" is about a 91% chance, "<= 20"
						// about 20%, and "<= 50" about 51%.
						if (UnityEngine.Random.Range(1, 100) <= 90)
						{
							PRIVORABaller[] array5 = tempBallers1.ToArray();
							int num4 = PRIVORAMath.RandaomA_B(0, array5.Length);
							result = array5[num4];
							return result;
						}
					}
					else
					{
						for (int i = 0; i < array.Length; i++)
						{
							PRIVORABaller privoRaBaller10 = array[i];
							if (!((Object)privoRaBaller10 == (Object)privoRaBaller) && privoRaBaller10.positionType == PRIVORACardPostionMini.ST)
							{
								tempBallers1.Add(privoRaBaller10);
							}
						}
						if (UnityEngine.Random.Range(1, 100) <= 20 && tempBallers1.Count > 0)
						{
							PRIVORABaller[] array6 = tempBallers1.ToArray();
							int num5 = PRIVORAMath.RandaomA_B(0, array6.Length);
							result = array6[num5];
							return result;
						}
					}
				}
			}
		}
		_ = currentBaller.team.data.lineup.newTacticsAttackId;
		int num6 = (int)(currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z));
		int num7 = (int)(PRIVORACoreGameManager.current.football.transform.position.z / Mathf.Abs(PRIVORACoreGameManager.current.football.transform.position.z));
		// With the ball in the opponents' half, the pick is one of the three best shooters in the
		// opponents' goal or penalty area.
		if (num6 == num7)
		{
			tempBallers1.Clear();
			for (int i = 0; i < array.Length; i++)
			{
				PRIVORABaller privoRaBaller11 = array[i];
				if ((Object)privoRaBaller11 != (Object)privoRaBaller && (privoRaBaller.theOtherTeam.isInGoalArea(privoRaBaller11.transform.position) || privoRaBaller.theOtherTeam.isPenaltyArea(privoRaBaller11.transform.position)))
				{
					tempBallers1.Add(privoRaBaller11);
				}
			}
			if (tempBallers1.Count > 0)
			{
				PRIVORABaller[] array7 = tempBallers1.OrderByDescending((PRIVORABaller a) => a.dataRevise.shoot).ToArray();
				int num8 = array7.Length;
				if (num8 >= 1)
				{
					num8 = Mathf.Min(3, num8);
					int num9 = PRIVORAMath.RandaomA_B(0, num8);
					result = array7[num9];
					return result;
				}
			}
		}
		int num10 = (int)(currentBaller.team.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.team.goalmouthCenterPoint.z));
		int num11 = (int)(PRIVORACoreGameManager.current.football.transform.position.z / Mathf.Abs(PRIVORACoreGameManager.current.football.transform.position.z));
		// Deep in the team's own end (ball under 18 along the attack axis), the pick is one of the
		// three best dribblers among teammates ahead within 30. If there are none, it is any of
		// the top three dribblers. This branch always returns, even when the result is null.
		if (PRIVORACoreGameManager.current.football.transform.position.z * currentBaller.team.attackForward.z < 18f)
		{
			tempBallers1.Clear();
			for (int i = 0; i < array.Length; i++)
			{
				PRIVORABaller privoRaBaller12 = array[i];
				if ((Object)privoRaBaller12 != (Object)privoRaBaller && !(privoRaBaller.disBetweenTwoPoints(privoRaBaller.transform.position, privoRaBaller12.transform.position) > 30f) && privoRaBaller12.transform.position.z * privoRaBaller.team.attackForward.z > privoRaBaller.transform.position.z * privoRaBaller.team.attackForward.z)
				{
					tempBallers1.Add(privoRaBaller12);
				}
			}
			if (tempBallers1.Count > 0)
			{
				PRIVORABaller[] array8 = tempBallers1.OrderByDescending((PRIVORABaller a) => a.dataRevise.dribbling).ToArray();
				int num12 = array8.Length;
				if (num12 >= 1)
				{
					num12 = Mathf.Min(3, num12);
				}
				int num13 = PRIVORAMath.RandaomA_B(0, num12);
				result = array8[num13];
			}
			else
			{
				tempBallers1.Clear();
				for (int i = 0; i < array.Length; i++)
				{
					PRIVORABaller privoRaBaller13 = array[i];
					if ((Object)privoRaBaller13 != (Object)privoRaBaller)
					{
						tempBallers1.Add(privoRaBaller13);
					}
				}
				if (tempBallers1.Count > 0)
				{
					PRIVORABaller[] array9 = tempBallers1.OrderByDescending((PRIVORABaller a) => a.dataRevise.dribbling).ToArray();
					int num14 = array9.Length;
					if (num14 >= 1)
					{
						num14 = Mathf.Min(3, num14);
					}
					int num15 = PRIVORAMath.RandaomA_B(0, num14);
					result = array9[num15];
				}
			}
			return result;
		}
		if (UnityEngine.Random.Range(1, 100) <= 50)
		{
			tempBallers1.Clear();
			for (int i = 0; i < array.Length; i++)
			{
				PRIVORABaller privoRaBaller14 = array[i];
				if (!((Object)privoRaBaller14 == (Object)privoRaBaller))
				{
					float num16 = privoRaBaller.disBetweenTwoPoints(privoRaBaller.transform.position, privoRaBaller14.transform.position);
					// Otherwise, about half the time, it takes teammates 3 to 20 units away. They
					// are ranked by shooting, or by dribbling when the passer is in the own-goal
					// half. About 80% of the time, the one of the top three closest to the
					// opponents' end line is picked.
					if (num16 >= 3f && num16 <= 20f)
					{
						tempBallers1.Add(privoRaBaller14);
					}
				}
			}
			if (tempBallers1.Count > 0)
			{
				int num17 = (int)(currentBaller.team.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.team.goalmouthCenterPoint.z));
				int num18 = (int)(currentBaller.transform.position.z / Mathf.Abs(currentBaller.transform.position.z));
				PRIVORABaller[] array10 = tempBallers1.OrderByDescending((PRIVORABaller a) => a.dataRevise.shoot).ToArray();
				if (num18 == num17)
				{
					array10 = tempBallers1.OrderByDescending((PRIVORABaller a) => a.dataRevise.dribbling).ToArray();
				}
				int num19 = array10.Length;
				if (num19 >= 1)
				{
					num19 = Mathf.Min(3, num19);
					int num20 = UnityEngine.Random.Range(1, 100);
					float num21 = float.MaxValue;
					if (num20 <= 80)
					{
						float num22 = currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);
						for (int j = 0; j < num19; j++)
						{
							PRIVORABaller privoRaBaller15 = array10[j];
							float num23 = currentBaller.disBetweenTwoPoints(privoRaBaller15.transform.position, new Vector3(0f, 0f, num22 * DFCGM.current.field.Length * 0.5f));
							if (num23 < num21)
							{
								num21 = num23;
								result = privoRaBaller15;
							}
						}
						return result;
					}
				}
			}
		}
		tempBallers1.Clear();
		for (int i = 0; i < array.Length; i++)
		{
			PRIVORABaller privoRaBaller16 = array[i];
			if ((Object)privoRaBaller16 != (Object)privoRaBaller)
			{
				tempBallers1.Add(privoRaBaller16);
			}
		}
		PRIVORABaller[] array11 = tempBallers1.OrderByDescending((PRIVORABaller a) => a.dataRevise.dribbling).ToArray();
		// The final fallback ranks by dribbling either way. About 70% of the time, the one of the
		// top three nearest the opponents' end line is picked, and otherwise a random one of the
		// three.
		if (num11 == num10)
		{
			array11 = tempBallers1.OrderByDescending((PRIVORABaller a) => a.dataRevise.dribbling).ToArray();
		}
		int num24 = array11.Length;
		if (num24 >= 1)
		{
			num24 = Mathf.Min(3, num24);
			int num25 = UnityEngine.Random.Range(1, 100);
			float num26 = float.MaxValue;
			if (num25 <= 70)
			{
				float num27 = currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);
				for (int j = 0; j < num24; j++)
				{
					PRIVORABaller privoRaBaller17 = array11[j];
					float num28 = currentBaller.disBetweenTwoPoints(privoRaBaller17.transform.position, new Vector3(0f, 0f, num27 * DFCGM.current.field.Length * 0.5f));
					if (num28 < num26)
					{
						num26 = num28;
						result = privoRaBaller17;
					}
				}
			}
			else
			{
				int num29 = PRIVORAMath.RandaomA_B(0, num24);
				result = array11[num29];
			}
		}
		return result;
	}

	private bool getAngleBToA(GameObject currentBaller, PRIVORABaller a, PRIVORABaller b)
	{
		if (Mathf.Abs(Vector3.Angle(((Component)a).transform.position - currentBaller.transform.position, ((Component)b).transform.position - currentBaller.transform.position)) <= 30f)
		{
			return true;
		}
		return false;
	}

	protected void dropPassSkill(PRIVORABaller currentBaller, PRIVORABaller nextBaller)
	{
	}

	/// <summary>
	/// Restores everything execute() changed: it re-enables the body and ball colliders, turns foot
	/// IK off, resets the animator parameter and temporary velocity, and clears the receiver.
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
