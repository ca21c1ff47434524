/*
 * Steers one player to a waiting spot while a goal kick or goal throw is pending, and think lets
 * it run only in those two match states. execute picks a target from whether the player's team is
 * defending and from its lineup's defence tactic, then sends the player there once with
 * ForwardToWithVelocity. After that it either stops at once or checks every frame until the match
 * state changes or the player's stopAI is set. isArr is shared by execute and stopThisAi: it
 * records that the waiting stand is playing, so stopping exits it exactly once.
 */
using System;
using System.Collections;
using UnityEngine;

public class BallOnKeeperAI : SingleAI
{
	/// <summary>
	/// When true, execute only locks the rigidbody axes and stops, without issuing a move.
	/// </summary>
	public bool isSpeedUp;

	/// <summary>
	/// Set once the player reaches its target and the waiting stand starts; in this class only
	/// stopThisAi clears it and exits the stand.
	/// </summary>
	private bool isArr;

	public BallOnKeeperAI()
	{
		level++;
		base.priority = AIPriority.Medium;
	}

	protected override bool think(Baller currentBaller)
	{
		return CoreGameManager.current.matchState == MatchState.GoalKick || CoreGameManager.current.matchState == MatchState.GoalThrow;
	}

	protected override IEnumerator execute(Baller currentBaller)
	{
		// Locks X and Z rotation and vertical position, so the player stays upright at its height
		// while it is moved.
		currentBaller.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionY;
		if (isSpeedUp)
		{
			stopThisAi(currentBaller);
			yield break;
		}
		float exeSpeedRate = 1f;
		bool flagOfStop = false;
		Vector3 defenseForward = ((CoreGameManager.current.football.transform.position.z / Mathf.Abs(CoreGameManager.current.football.transform.position.z) < 0f) ? new Vector3(0f, 0f, -1f) : new Vector3(0f, 0f, 1f));
		currentBaller.lookTarget = CoreGameManager.current.football.transform;
		if (currentBaller.team == CoreGameManager.current.currentDefensingTeam)
		{
			if (currentBaller.team.data.lineup.newTacticsDefendId == TacticsDefenseType.FrontCourt)
			{

				// This is set before any check, so in this branch the AI always makes the single
				// move below and then stops without entering the wait loop.
				flagOfStop = true;
				
				// Each listed position group takes the current x jittered by up to 2 either way
				// and keeps z. A position in none of the lists leaves both at 0, so its target
				// starts at (0, 0) before x is clamped to ±34.
				float dormationX = 0;
				float dormationZ = 0;
				if (currentBaller.formationPosInfo.cardPosition == CardPostion.LB || currentBaller.formationPosInfo.cardPosition == CardPostion.CB || currentBaller.formationPosInfo.cardPosition == CardPostion.RB)
				{ 
					dormationX = currentBaller.transform.position.x + UnityEngine.Random.Range(-2.0f, 2.0f);
					dormationZ = currentBaller.transform.position.z;
				}
				if (currentBaller.formationPosInfo.cardPosition == CardPostion.CM || currentBaller.formationPosInfo.cardPosition == CardPostion.LM || currentBaller.formationPosInfo.cardPosition == CardPostion.RM)
				{ 
					dormationX = currentBaller.transform.position.x + UnityEngine.Random.Range(-2.0f, 2.0f);
					dormationZ = currentBaller.transform.position.z;
				}
				if (currentBaller.formationPosInfo.cardPosition == CardPostion.CAM)
				{  
					dormationX = currentBaller.transform.position.x + UnityEngine.Random.Range(-2.0f, 2.0f);
					dormationZ = currentBaller.transform.position.z;
				}
				if (currentBaller.formationPosInfo.cardPosition == CardPostion.CDM)
				{ 
					dormationX = currentBaller.transform.position.x + UnityEngine.Random.Range(-2.0f, 2.0f);
					dormationZ = currentBaller.transform.position.z;
				}
				if (currentBaller.formationPosInfo.cardPosition == CardPostion.LW || currentBaller.formationPosInfo.cardPosition == CardPostion.RW || currentBaller.formationPosInfo.cardPosition == CardPostion.ST)
				{ 
					dormationX = currentBaller.transform.position.x + UnityEngine.Random.Range(-2.0f, 2.0f);
					dormationZ = currentBaller.transform.position.z;
				}

				dormationX = Mathf.Max(dormationX, -34);
				dormationX = Mathf.Min(dormationX, 34);

				currentBaller.dynamicFormationPosition = new Vector3(dormationX, 0, dormationZ);
				
				float randomPos;
				float attackDirection = currentBaller.team.attackForward.z;
				float maxZ = currentBaller.theOtherTeam.defenseLine.z;
				// The replacement z is drawn between 2 and 0.5 units short of the opponents'
				// defence line, on this team's own side. For attackForward.z = 1 and a line at 30,
				// it falls in 28 to 29.5 and is then clamped to ±51.5.
				float moveMin = maxZ - 2 * attackDirection;
				randomPos = maxZ - 0.5f * attackDirection;
				float randomZpos = UnityEngine.Random.Range(moveMin, randomPos);

				randomZpos = Mathf.Max(randomZpos, -51.5f);
				randomZpos = Mathf.Min(randomZpos, 51.5f);
				
				// Multiplying both sides by the direction lets one test serve either attack
				// direction. It is true only when the target lies past the line in the attack
				// direction, and only then is z replaced.
				if (currentBaller.dynamicFormationPosition.z * attackDirection > maxZ * attackDirection)
				{
					flagOfStop = true;
					currentBaller.dynamicFormationPosition = new Vector3(currentBaller.dynamicFormationPosition.x, 0, randomZpos);
				}
				Debug.DrawLine(currentBaller.transform.position, currentBaller.dynamicFormationPosition, Color.white, 0.1f);
				currentBaller.ForwardToWithVelocity(currentBaller.dynamicFormationPosition, currentBaller.getMaxVelocity() * exeSpeedRate, currentBaller.dynamicFormationPosition);
			}
			else
			{
				// Other defence tactics shift the formation position along the attack direction by
				// a per-position factor from OnKeeperDefence, indexed by positionType minus one.
				currentBaller.dynamicFormationPosition = currentBaller.formationPosition + currentBaller.team.attackForward * CardPostionMiniFactor.OnKeeperDefence[(int)currentBaller.positionType - 1];
				Debug.DrawLine(currentBaller.transform.position, currentBaller.dynamicFormationPosition, Color.white, 0.1f);
				currentBaller.ForwardToWithVelocity(currentBaller.dynamicFormationPosition, currentBaller.getMaxVelocity() * exeSpeedRate, currentBaller.dynamicFormationPosition);
			}
		}
		else
		{
			currentBaller.dynamicFormationPosition = currentBaller.formationPosition + currentBaller.team.attackForward * CardPostionMiniFactor.OnKeeperAttack[(int)currentBaller.positionType - 1];

			if (currentBaller.team.data.lineup.newTacticsDefendId == TacticsDefenseType.FrontCourt)
			{
				// 真进攻时
				float randomPos;
				float attackDirection = currentBaller.team.attackForward.z;
				// Front-court tactics cap z against getOutLineZ instead of the defence line and
				// never set flagOfStop, so these players always go on to the wait loop.
				float maxZ = CoreGameManager.current.getOutLineZ();
				float moveMin = maxZ - 2 * attackDirection;
				randomPos = maxZ - 0.5f * attackDirection;
				float randomZpos = UnityEngine.Random.Range(moveMin, randomPos);

				randomZpos = Mathf.Max(randomZpos, -51.5f);
				randomZpos = Mathf.Min(randomZpos, 51.5f);
				
				if (currentBaller.dynamicFormationPosition.z * attackDirection > maxZ * attackDirection)
				{
					currentBaller.dynamicFormationPosition = new Vector3(currentBaller.dynamicFormationPosition.x, 0, randomZpos);
				}

			}
			else
			{
				float randomPos;
				float attackDirection = currentBaller.team.attackForward.z;
				float maxZ = currentBaller.theOtherTeam.defenseLine.z;
				float moveMin = maxZ - 2 * attackDirection;
				randomPos = maxZ - 0.5f * attackDirection;
				float randomZpos = UnityEngine.Random.Range(moveMin, randomPos);

				randomZpos = Mathf.Max(randomZpos, -51.5f);
				randomZpos = Mathf.Min(randomZpos, 51.5f);
				
				if (currentBaller.dynamicFormationPosition.z * attackDirection > maxZ * attackDirection)
				{
					// Only a capped attacker stops right away; one whose target was already short
					// of the line waits in the loop below.
					flagOfStop = true;
					currentBaller.dynamicFormationPosition = new Vector3(currentBaller.dynamicFormationPosition.x, 0, randomZpos);
				}
			}
			Debug.DrawLine(currentBaller.transform.position, currentBaller.dynamicFormationPosition, Color.white, 0.1f);
			currentBaller.ForwardToWithVelocity(currentBaller.dynamicFormationPosition, currentBaller.getMaxVelocity() * exeSpeedRate, currentBaller.dynamicFormationPosition);
		}
		// Runs after the move is issued and before the early stop, so it fires on every path
		// except the isSpeedUp exit.
		onBeforeRealExecute(currentBaller);
		if (flagOfStop)
		{
			stopThisAi(currentBaller);
			yield break;
		}
		while ((CoreGameManager.current.matchState == MatchState.GoalKick || CoreGameManager.current.matchState == MatchState.GoalThrow) )
		{
			// Distance is to the adjusted dynamic target, and isArr makes the stand play once.
			if (!isArr && currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.dynamicFormationPosition) < 0.1f)
			{
				isArr = true;
				currentBaller.playWaittingStand();
			}
			// A stopAI request ends the wait early through the same cleanup.
			if (currentBaller.stopAI)
			{
				stopThisAi(currentBaller);
				yield break;
			}
			yield return new WaitForEndOfFrame();
		}
		stopThisAi(currentBaller);
	}

	/// <summary>
	/// Exits the waiting stand only if it was started, and clears isArr so a later execute can play
	/// it again.
	/// </summary>
	protected override void stopThisAi(Baller currentBaller)
	{
		if (isArr)
		{
			currentBaller.exitWaittingStand(currentBaller);
			isArr = false;
		}
	}
}
