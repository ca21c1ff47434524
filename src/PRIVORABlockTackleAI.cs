/*
 * Runs a flick-ball dribble past the last defender when the dribble roll is 1; subclasses change
 * the trigger, grab target and animations through virtual hooks. execute clears the roll flags and
 * quits if there is no defender or the attacker is already past him. Otherwise it rolls success
 * from stats, puts the ball in front of the attacker, and plays player and ball animations for
 * delayTime. After the full wait it charges steal energy, and stopThisAi undoes root motion,
 * velocity and ball animation.
 */
using System.Collections;
using UnityEngine;

public class PRIVORABlockTackleAI : PRIVORADribblingAI {

	[SerializeField]
	protected const string stringL = "L";
	[SerializeField]
	protected const string stringR = "R";
	[SerializeField]
	protected const float distanseLimit1 = 5.0f;
	[SerializeField]
	protected const float distanseLimit2 = 3.5f;
	[SerializeField]
	protected const float distanseLimit3 = 0.5f;
	[SerializeField]
	protected const float distanseLimit4 = 5.0f;
	[SerializeField]
	protected const float distanseLimit5 = 2.0f;
	[SerializeField]
	protected const float distanseLimit20 = 20.0f;
	[SerializeField]
	protected const float angleLimit = 60.0f;
	[SerializeField]
	protected int loopNum;

	[SerializeField]
	protected PRIVORABaller defenderBaller;
	[SerializeField]
	protected PRIVORABaller corePersionBaller;
	[SerializeField]
	protected string stateName;
	[SerializeField]
	protected string ballStateName;
	[SerializeField]
	protected float delayTime;
	[SerializeField]
	protected bool isLastPlayLeftAnimation;

	/// <summary>
	/// Cached and reused by the wait loop, so no new yield object is made each frame.
	/// </summary>
	private WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();

	public PRIVORABlockTackleAI() {
		ratio += .1f;
	}
	
	protected override bool think(PRIVORABaller currentBaller) {
		return currentBaller.isDribblingThinkOK && currentBaller.blockTackleRandomNumber == 1;
	}

	protected override IEnumerator execute(PRIVORABaller currentBaller) {
		resetPrams();
		// Copied before the reset below zeroes it, because the union receive choice later needs
		// the original roll.
		int blockTackleRandomNumber = currentBaller.blockTackleRandomNumber;
		if (currentBaller.isDribblingThinkOK) {
			currentBaller.isDribblingThinkOK = false;
			currentBaller.blockTackleRandomNumber = 0;
		}
		defenderBaller = currentBaller.lastDefenseBaller;
		corePersionBaller = currentBaller.lastCorePersionBaller;

		if (defenderBaller == null) {
			yield break;
		}
		// Projects both z positions onto the attack direction; with attackForward.z 1, attacker at
		// 10 and defender at 8, the attacker is already past and the move is dropped.
		if (currentBaller.transform.position.z * currentBaller.team.attackForward.z >
			defenderBaller.transform.position.z * currentBaller.team.attackForward.z) {
			yield break;
		}

		// Takes the count before incrementing, so a first attempt passes 0, which
		// DribblingSuccessRate treats like any number other than 1 or 2.
		loopNum = currentBaller.blockTackleNum;
		++currentBaller.blockTackleNum;

		exePassive(currentBaller);
		var football = PRIVORACoreGameManager.current.football;
		targetPos = getTarget(currentBaller);
		bool isDribblingSucceeded = false;
		float rt = DribblingSuccessRate(currentBaller, defenderBaller, corePersionBaller, loopNum);

		// In this method the success roll only decides whether the defender gets a union receive
		// reaction below.
		if (PRIVORAMath.Randaom100Percent() < rt) {
			isDribblingSucceeded = true;
		}

		setFootballPosition(currentBaller, football);
		// Must run before the animations start because it fills stateName, ballStateName and
		// delayTime.
		setParams(currentBaller, defenderBaller);
		
		// Each roll from 1 to 6 invokes its matching union receive AI on the defender; any other
		// value invokes none.
		if (currentBaller.isShowBlockTackleUnionReceiveAI(defenderBaller) && isDribblingSucceeded) {
			if (blockTackleRandomNumber == 1) {
				defenderBaller.tryInvokingReceiveAI<PRIVORABlockTackleUnionReceiveAI>();
			} else if (blockTackleRandomNumber == 2) {
				defenderBaller.tryInvokingReceiveAI<PRIVORABlockTackle2UnionReceiveAI>();
			} else if (blockTackleRandomNumber == 3) {
				defenderBaller.tryInvokingReceiveAI<PRIVORABlockTackle3UnionReceiveAI>();
			} else if (blockTackleRandomNumber == 4) {
				defenderBaller.tryInvokingReceiveAI<PRIVORABlockTackle4UnionReceiveAI>();
			} else if (blockTackleRandomNumber == 5) {
				defenderBaller.tryInvokingReceiveAI<PRIVORABlockTackle5UnionReceiveAI>();
			} else if (blockTackleRandomNumber == 6) {
				defenderBaller.tryInvokingReceiveAI<PRIVORABlockTackle6UnionReceiveAI>();
			}
		}
		
		currentBaller.setTempVelocity(Vector3.zero, 0, 0);
		currentBaller.useRootMotionBySkill = true;
		currentBaller.animator.Play(stateName, 0, 0);
		currentBaller.animator.Update(0.0f);
		PRIVORACoreGameManager.current.footBallAnimatorController.playStateName(currentBaller, ballStateName);

		float t = 0;
		// Time comes from the manager's deltaTime. Losing possession, stopAI or an abnormal game
		// state ends the move early, and then no energy is charged.
		while (t < delayTime) {
			t += CMM.current.deltaTime;
			if (currentBaller.stopAI || currentBaller != PRIVORACoreGameManager.current.possessingBaller ||
			    PRIVORACoreGameManager.current.notNormalGame()) {
				//被清除了
				currentBaller.animator.Play("Run6ForWaiting");
				currentBaller.animator.Update(0.0f);
				stopThisAi(currentBaller);
				yield break;
			}

			yield return waitForEndOfFrame;
		}
		// Charged only after the full duration, against the recorded last defender.
		PRIVORACoreGameManager.current.ConsumeEnergyForSteal(currentBaller.lastDefenseBaller, currentBaller, false);

		delayTime = 0;
		stopThisAi(currentBaller);
		
	}
	protected virtual void exeGrab(PRIVORABaller currentBaller, PRIVORABaller defender) {
		exeActionAI(defender, typeof(PRIVORABreakThroughGrabAI).ToString());
	}
	
	protected virtual void setParams(PRIVORABaller currentBaller, PRIVORABaller defender) {
		Vector3 target = new Vector3(currentBaller.transform.position.x, 0, currentBaller.theOtherTeam.goalmouthCenterPoint.z);
		currentBaller.TurnToAtOnce(target);

		bool isDefenderRight = currentBaller.transform.InverseTransformPoint(defender.transform.position).x > 0;

		currentBaller.disBetweenTwoPoints(currentBaller.transform.position, defender.transform.position);
		param = PRIVORAAnimatorParam.BlockTacleFlickBall;
		stateName = isDefenderRight ? param.stateName + "L" : param.stateName + "R";
		delayTime = param.hitTime + param.waitingTimeWhenEnding;
		ballStateName = isDefenderRight ? "FlickBallL" : "FlickBallR";
		
	}

	private void setFootballPosition(PRIVORABaller currentBaller, PRIVORAFootball football) {
		// The ball goes 0.8 units ahead along the player's local forward, with height fixed at
		// 0.11.
		Vector3 vectorPos = currentBaller.transform.TransformPoint(Vector3.forward * 0.8f);
		vectorPos = new Vector3(vectorPos.x, 0.11f, vectorPos.z);
		football.transform.position = vectorPos;
	}

	/// <summary>
	/// Computes (0.25 + correction) times 0.15 for number 1, 0.4 for number 2 and 1.0 otherwise,
	/// times (1 + dribble%) over (1 + steal%). E.g. correction 0, skillPassPer 20, skillStealsPer
	/// 10 and number 2 give 0.1 × 1.2 / 1.1 ≈ 0.109.
	/// </summary>
	protected float DribblingSuccessRate(PRIVORABaller currentBaller, PRIVORABaller defender, PRIVORABaller corePersionBaller, int number) {
		float baseSuccessRate = 0.25f;
		float skillRateOne = 0.15f;
		float skillRateTwo = 0.4f;
		float skillRateThree = 1.0f;
		float dribble = currentBaller.data.skillPassPer/100f;
		float skillCorrectionRate = SkillCorrectionRate(currentBaller, defender, corePersionBaller);
		float tagled = defender.data.skillStealsPer/100f;
		float successRate = 0;
		
		if (number == 1) {
			successRate = (baseSuccessRate + skillCorrectionRate) * skillRateOne*(1+dribble)/(1+tagled);
		} else if (number == 2) {
			successRate = (baseSuccessRate + skillCorrectionRate) * skillRateTwo*(1+dribble) /(1+tagled);
		} else {
			successRate = (baseSuccessRate + skillCorrectionRate) * skillRateThree*(1+dribble)/(1+tagled);
		}
		// The correction can reach -0.75, which can make the sum negative, so the result is
		// floored at 0.
		successRate = Mathf.Max(successRate,0);
		return successRate;
	}
	
	/// <summary>
	/// Turns a dribbling-to-tackle ratio, capped at 4 and scaled by 0.25, into a value from -0.75
	/// to 0.75. A nearby core player adds 15% of his tackle. E.g. 80 vs 60 gives (80/61 − 1) × 0.25
	/// ≈ 0.078; 40 vs 80 gives (1 − 80/41) × 0.25 ≈ -0.238.
	/// </summary>
	protected float SkillCorrectionRate(PRIVORABaller currentBaller, PRIVORABaller defender, PRIVORABaller corePersionBaller) {
		float maxMinusABility = 4;
		float unitRate = 0.25f;
		
		// A null or destroyed defender gives no correction.
		if (!defender)
			return 0;
		float defenderTackle = defender.dataRevise.tackle;
		
		float returnValue;
		
		if (corePersionBaller) {
			float otherNeighborRate = 0.15f;
			float otherNeighborTackle = corePersionBaller.dataRevise.tackle * otherNeighborRate;
			returnValue = currentBaller.dataRevise.dribbling < defenderTackle
				? (Mathf.Max((defenderTackle + otherNeighborTackle) / (currentBaller.dataRevise.dribbling + 1) * -1,
					      maxMinusABility * -1) +
				   1) * unitRate
				: (Mathf.Min(currentBaller.dataRevise.dribbling / (defenderTackle + otherNeighborTackle + 1),
					      maxMinusABility) - 1) * unitRate;
		} else {
			returnValue = currentBaller.dataRevise.dribbling < defenderTackle
				? (Mathf.Max(defenderTackle / (currentBaller.dataRevise.dribbling + 1) * -1, maxMinusABility * -1) +
				   1) * unitRate
				: (Mathf.Min(currentBaller.dataRevise.dribbling / (defenderTackle + 1), maxMinusABility) - 1) * unitRate;
		}
		
		return returnValue;
	}
	
	// 执行完之后
	protected override void stopThisAi(PRIVORABaller currentBaller) {
		// Reverses the root motion, temporary velocity and ball animation that execute switched
		// on.
		currentBaller.useRootMotionBySkill = false;
		currentBaller.resetTempVelocity(0.0f, 0.0f);
		PRIVORACoreGameManager.current.footBallAnimatorController.stopAnimator();
	}

	
	private void resetPrams() {
		// Only the defender and loop count are cleared here, because setParams rewrites the
		// animation fields on each run.
		defenderBaller = null;
		loopNum = 0;
	}

}
