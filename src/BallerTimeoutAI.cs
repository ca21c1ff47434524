/*
 * Walks a player off toward x 44, with either a celebration or a plain walk, and repeats this
 * until the player passes x 42 and deactivates itself. Awake picks the destination and caches the
 * components, and both public calls start the same coroutine. Only a team A that strictly leads
 * gets random celebrations, so on a tie, and for team B, the players only walk.
 */
using System.Collections;
using UnityEngine;

public class BallerTimeoutAI : MonoBehaviour
{
	private Vector3 endpos;

	private Baller baller;

	private Animator ani;


	private float walkTime = 1.3f;

	private float victory_handsup_wave = 3.2f;

	private float victory_handsup = 3.2f;

	private float victory_hand_clap = 2.667f;
	
	void Awake()
	{
		// The int overload of Random.Range excludes its upper bound, so z is a whole number from
		// -8 to 7.
		endpos = new Vector3(44, 0, Random.Range(-8, 8));
		baller = GetComponent<Baller>();
		ani = GetComponent<Animator>();
	}

	public void SetTeamABallerTimeOut()
	{
		bool teamALeads = false;
		if (CoreGameManager.current.teamA.score > CoreGameManager.current.teamB.score)
		{
			teamALeads = true;
		}
		StartCoroutine(realExeAnimation(true, teamALeads));
	}

	public void SetTeamBBallerTimeOut()
	{
		StartCoroutine(realExeAnimation(false));
	}

	IEnumerator realExeAnimation(bool flagOfTeamA, bool flagOfExeRandom = false)
	{
		var isEnd = false;
		var victoryPick = 0;
		// endTime is the celebration clip length plus walkTime; the hand clap gives 2.667 + 1.3 =
		// 3.967 seconds.
		var endTime = 0.0f;
		var runTime = 0.0f;
		var victoryStr = "";
		while (true)
		{
			if (flagOfTeamA && flagOfExeRandom && !isEnd)
			{
				isEnd = true;
				// The int overload excludes the upper bound, so victoryPick is 1 to 4 and exactly one
				// branch below always matches.
				victoryPick = Random.Range(1, 5);

				if(victoryPick <= 1){
					endTime = walkTime;
					victoryStr = "victory_walk";
				}
				else if(victoryPick <= 2){
					endTime = victory_handsup_wave + walkTime;
					victoryStr = "victory_handsup_wave";
				}
				else if(victoryPick <= 3){
					endTime = victory_handsup + walkTime;
					victoryStr = "victory_handsup";
				}
				else if(victoryPick <= 4){
					endTime = victory_hand_clap + walkTime;
					victoryStr = "victory_hand_clap";
				}

				runTime = 0.0f;
				baller.RotateToAtOnce(endpos);
				if (baller.positionType == CardPostionMini.GK)
				{
					(baller as GoalKeeper).setKeeperSideMoveAmountBool(false);
				}
				// Plays the chosen state from its start and updates the animator at zero delta, so
				// the pose applies right away.
				ani.Play(victoryStr, 0, 0);
				ani.Update(0);
				// Velocity is zeroed once, before the player is switched to root motion.
				if (baller.useRootMotionBySkill == false)
				{
					baller.setTempVelocity(Vector3.zero, 0.0f, 0.0f);
					baller.useRootMotionBySkill = true;
				}
				baller.isHeadIKEnabled = false;
				while (runTime <= endTime)
				{
					// Time is counted with GM.current.deltaTime. Once the player is past x 42,
					// short of endpos at 44, the object is deactivated and the coroutine ends;
					// this is the loop's only exit.
					runTime += GM.current.deltaTime;
					if (transform.position.x > 42f)
					{
						gameObject.SetActive(false);
						yield break;
					}
					yield return new WaitForEndOfFrame();
				}
				isEnd = false;
				yield return new WaitForEndOfFrame();
			}
			else if(!isEnd){
				isEnd = true;
				victoryStr = "victory_walk";
				runTime = 0.0f;
				baller.RotateToAtOnce(endpos);
				if (baller.positionType == CardPostionMini.GK)
				{
					(baller as GoalKeeper).setKeeperSideMoveAmountBool(false);
				}
				ani.Play(victoryStr, 0, 0);
				ani.Update(0);
				if (baller.useRootMotionBySkill == false)
				{
					baller.setTempVelocity(Vector3.zero, 0.0f, 0.0f);
					baller.useRootMotionBySkill = true;
				}
				baller.isHeadIKEnabled = false;
				while (runTime <= walkTime)
				{
					runTime += GM.current.deltaTime;
					if (transform.position.x > 42f)
					{
						gameObject.SetActive(false);
						yield break;
					}
					yield return new WaitForEndOfFrame();
				}
				isEnd = false;
			}
			yield return new WaitForEndOfFrame();
		}
	}

}
