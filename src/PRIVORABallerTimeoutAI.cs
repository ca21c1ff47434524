/*
 * Plays an end-of-match walk-off for one player toward a fixed point chosen in Awake. The team A
 * entry point asks for a random celebration only when team A leads. The team B entry point always
 * uses the plain walk. The coroutine turns the player, starts the clip from frame zero, hands
 * movement to root motion, and waits until the clip time ends or the player passes x 42. Passing x
 * 42 deactivates the object.
 */
using UnityEngine;
using System.Collections;

public class PRIVORABallerTimeoutAI : MonoBehaviour {

    private Vector3 endpos;
    private PRIVORABaller baller;
    private Animator ani;

    private float walkTime = 1.3f;

    // Use this for initialization
    void Awake()
    {
        // The int overload of Random.Range excludes its max, so z is a whole number from -8 to 7.
        endpos = new Vector3(44, 0, Random.Range(-8, 8));
        baller = GetComponent<PRIVORABaller>();
        ani = GetComponent<Animator>();
    }

    public void SetTeamABallerTimeOut()
    {
        bool flagOfExeRandom = false;
        // Only a strict lead turns on the random celebration; a draw or a loss gives team A the
        // plain walk.
        if (PRIVORACoreGameManager.current.teamA.score > PRIVORACoreGameManager.current.teamB.score)
        {
            flagOfExeRandom = true;
        }
        StartCoroutine(realExeAnimation(true, flagOfExeRandom));
    }
    /// <summary>
    /// Clip lengths in seconds; each is added to walkTime to get the total wait.
    /// </summary>
    private float victory_handsup_wave = 3.2f;
    private float victory_handsup = 3.2f;
    private float victory_hand_clap = 2.667f;
    public void SetTeamBBallerTimeOut()
    {
        StartCoroutine(realExeAnimation(false, false));

    }

    IEnumerator realExeAnimation(bool flagOfTeamA, bool flagOfExeRandom = false)
    {
        bool somethingVictory = false;
        float time = 0;
        float endTime = 0;
        string en = "";

        if (flagOfTeamA && flagOfExeRandom)
        {
            if (!somethingVictory)
            {
                somethingVictory = true;
                // The int range 1..4 covers every branch; for example, 2 gives 3.2 + 1.3 = 4.5 s
                // with "victory_handsup_wave".
                int ran = Random.Range(1, 5);
                if (ran == 1)
                {
                    endTime = walkTime;
                    en = "victory_walk";
                }
                else if (ran == 2)
                {
                    endTime = victory_handsup_wave + walkTime;
                    en = "victory_handsup_wave";
                }
                else if (ran == 3)
                {
                    endTime = victory_handsup + walkTime;
                    en = "victory_handsup";
                }
                else if (ran == 4)
                {
                    endTime = victory_hand_clap + walkTime;
                    en = "victory_hand_clap";
                }
             
                time = 0;
                baller.RotateToAtOnce(endpos);
                // Goalkeepers also switch off the side-move flag on the keeper component.
                if (baller.positionType == PRIVORACardPostionMini.GK)
                {
                    (baller as PRIVORAGoalKeeper).setKeeperSideMoveAmountBool(false);
                }
                // Starts the state on layer 0 at normalized time 0; Update(0) applies it in the
                // same frame.
                ani.Play(en, 0, 0);
                ani.Update(0);
                // Velocity is zeroed only when root motion is being switched on, not when it is
                // already active.
                if (!baller.useRootMotionBySkill)
                {
                    baller.setTempVelocity(Vector3.zero, 0, 0);
                    baller.useRootMotionBySkill = true;
                }
                baller.isHeadIKEnabled = false;
                // Past x 42 the GameObject is deactivated, which also stops the coroutines running
                // on it.
                while (time <= endTime)
                {
                    time += CMM.current.deltaTime;
                    if (baller.transform.position.x > 42f)
                    {
                        gameObject.SetActive(false);
                        yield break;
                    }
                    else
                        yield return new WaitForEndOfFrame();
                }
             
                somethingVictory = false;
            }        
        }
        else
        {             
            if (!somethingVictory)
            {
                somethingVictory = true;
                en = "victory_walk";
                time = 0;
                baller.RotateToAtOnce(endpos);
                if (baller.positionType == PRIVORACardPostionMini.GK)
                {
                    (baller as PRIVORAGoalKeeper).setKeeperSideMoveAmountBool(false);
                }
                ani.Play(en, 0, 0);
                ani.Update(0);
                if (!baller.useRootMotionBySkill)
                {
                    baller.setTempVelocity(Vector3.zero, 0, 0);
                    baller.useRootMotionBySkill = true;
                }
                baller.isHeadIKEnabled = false;
                while (time <= walkTime)
                {
                    time += CMM.current.deltaTime;
                    if (baller.transform.position.x > 42f)
                    {
                        gameObject.SetActive(false);
                        yield break;
                    }
                    else
                        yield return new WaitForEndOfFrame();
                }
                somethingVictory = false;
            }
		}

		yield return new WaitForEndOfFrame();
	}
}
