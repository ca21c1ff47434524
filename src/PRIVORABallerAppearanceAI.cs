/*
 * Sets up and plays the pre-kick-off ceremony while the match state is PreStart. execute places
 * the current baller at entry 22 and sends it forward, then starts one delayForward coroutine per
 * baller that plays a random walk animation with root motion. After 6.5 s everyone is forced to
 * Waiting; after 0.2 s more, both teams are teleported to their end positions facing +x and play a
 * random idle clip for 6 s. The coroutine then waits for the Normal state or 99 s and ends in
 * resetBallerPos. A skip click at any wait jumps straight to resetBallerPos, which stops the
 * coroutines whose handles execute stored in the two arrays.
 */
using UnityEngine;
using System.Collections;

public class PRIVORABallerAppearanceAI : PRIVORASingleAI
{
    /// <summary>
    /// Handles of the delayForward coroutines started in execute, kept so resetBallerPos can stop
    /// any that are still waiting out their delay.
    /// </summary>
    private IEnumerator[] ourDelayForwardIEnumerator;
    private IEnumerator[] theirDelayForwardIEnumerator;
    /// <summary>
    /// Walk clip names; delayForward picks one at random for each baller, so a team walks with
    /// mixed clips.
    /// </summary>
    private string[] forwardTos = new string[] { "AppearanceAIForward1", "AppearanceAIForward2", "AppearanceAIForward3", "AppearanceAIForwardNew1", "AppearanceAIForwardNew2", "AppearanceAIForwardNew3", "AppearanceAIForward", "AppearanceAIForwardNew" };

    public PRIVORABallerAppearanceAI()
        : base()
    {
        priority = DFCAIPriority.Medium;
    }

    protected override bool ready(PRIVORABaller currentBaller)
    {
        // Eligible only before kick-off; the base conditions must also hold.
        return base.ready(currentBaller) && PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.PreStart;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        PRIVORATeam ourTeam = PRIVORACoreGameManager.current.teamA;
        PRIVORATeam theirTeam = PRIVORACoreGameManager.current.teamB;

        PRIVORAFootball ball = PRIVORACoreGameManager.current.football;
        // The ball sits at x = -160 during the walk and is moved to x = +160 when the second phase
        // begins.
        ball.transform.position = new Vector3(-80 * 2, 0, 0);

        // Entries are read by fixed offsets: our baller i uses entry i, their baller i uses entry
        // i + 11, and the current baller uses entry 22. Each entry holds a start (posX, posZ) and
        // an end (posXEnd, posZEnd).
        PRIVORAAppearanceCeremonyPos[] appearanceCeremonyPos = PRIVORAEntityFactory.createBySource<PRIVORAAppearanceCeremonyPos>();

        PRIVORAGoalKeeper ourGoalKeeper = ourTeam.ballers[0] as PRIVORAGoalKeeper;
        PRIVORAGoalKeeper theirGoalKeeper = theirTeam.ballers[0] as PRIVORAGoalKeeper;
        ourGoalKeeper.setKeeperSideMoveAmountBool(false);
        theirGoalKeeper.setKeeperSideMoveAmountBool(false);

        currentBaller.transform.position = new Vector3(appearanceCeremonyPos[22].posX, 0, appearanceCeremonyPos[22].posZ);
        Vector3 ourTeamTargetPos = new Vector3(appearanceCeremonyPos[22].posXEnd, 0, appearanceCeremonyPos[22].posZEnd);
        // The current baller starts at the start point of entry 22 and is sent toward its end
        // point; execute later teleports it there directly.
        currentBaller.ForwardTo(ourTeamTargetPos, 2, ourTeamTargetPos);

        ourDelayForwardIEnumerator = new IEnumerator[ourTeam.ballers.Length];
        theirDelayForwardIEnumerator = new IEnumerator[ourTeam.ballers.Length];
        for (int i = 0, max = ourTeam.ballers.Length; i < max; i++)
        {
            PRIVORABaller p = ourTeam.ballers[i];
            PRIVORABaller o = theirTeam.ballers[i];
            Vector3 pTelop = new Vector3(0, 0, -1.5f);
            Vector3 oTelop = new Vector3(0, 0, 1.5f);
            p.isHeadIKEnabled = false;
            o.isHeadIKEnabled = false;
            // Every baller gets the same yaw of -90 before its walk clip starts, so all walk clips
            // begin from one heading.
            p.transform.rotation = Quaternion.Euler(new Vector3(0, -90, 0));
            o.transform.rotation = Quaternion.Euler(new Vector3(0, -90, 0));

            // The start of each walk is staggered by a random delay between 0 and 0.2 s. Baller 0
            // on each side always starts at once.
            float pDelay = PRIVORAMath.RandaomA_B(0, 0.2f);
            float pMaxSpeed = 1.3f;
            if (i == 0)
            {
                pDelay = 0;
            }
            ourDelayForwardIEnumerator[i] = delayForward(pDelay, p, pTelop, pMaxSpeed);
            // The handle is stored before the coroutine starts so that resetBallerPos can stop it.
            StartCoroutine(ourDelayForwardIEnumerator[i]);

            float oDelay = PRIVORAMath.RandaomA_B(0, 0.2f);
            float oMaxSpeed = 1.3f;
            if (i == 0)
            {
                oDelay = 0;
            }
            theirDelayForwardIEnumerator[i] = delayForward(oDelay, o, oTelop, oMaxSpeed);
            StartCoroutine(theirDelayForwardIEnumerator[i]);
        }

        // Time is counted in physics steps: each WaitForFixedUpdate subtracts Time.fixedDeltaTime.
        // With a step of 0.02 s, this 6.5 s phase takes 325 steps.
        float leftDuration = 6.5f;

        while (leftDuration > 0)
        {
            // A skip click ends the ceremony at once through resetBallerPos. Each wait loop below
            // repeats this check.
            if (PRIVORACoreGameManager.current.clickSkipButton)
            {
                yield return StartCoroutine(resetBallerPos());
                yield break;
            }
            yield return new WaitForFixedUpdate();
            leftDuration -= Time.fixedDeltaTime;
        }

        for (int i = 0, max = ourTeam.ballers.Length; i < max; i++)
        {
            PRIVORABaller pBaller = ourTeam.ballers[i];
            // These two assignments undo what delayForward set. Playing Waiting from time 0 and
            // calling Update(0) applies the pose in this frame instead of at the next animator
            // pass.
            pBaller.stopTickMoveTo = false;
            pBaller.useRootMotionBySkill = false;
            
            
            pBaller.animator.Play("Waiting", 0, 0.0f);
            pBaller.animator.Update(0.0f);
            // Each baller is given its own position as its target, so it stays where the walk left
            // it.
            pBaller.ForwardToWithVelocity(pBaller.transform.position, 0, new Vector3(-80 * 2, 0, 0));
        }
        for (int i = 0, max = theirTeam.ballers.Length; i < max; i++)
        {
            PRIVORABaller pBaller = theirTeam.ballers[i];
            pBaller.stopTickMoveTo = false;
            pBaller.useRootMotionBySkill = false;
            
            
            pBaller.animator.Play("Waiting", 0, 0.0f);
            pBaller.animator.Update(0.0f);
            pBaller.ForwardToWithVelocity(pBaller.transform.position, 0, new Vector3(-80 * 2, 0, 0));
        }
        currentBaller.ForwardToWithVelocity(new Vector3(-999, -999, -999), 0, new Vector3(-80 * 2, 0, 0));
        // A short pause of 0.2 s, which is about 10 physics steps at 0.02 s, before the teleport
        // phase.
        leftDuration = 0.2f;

        while (leftDuration > 0)
        {
            if (PRIVORACoreGameManager.current.clickSkipButton)
            {
                yield return StartCoroutine(resetBallerPos());
                yield break;
            }
            yield return new WaitForFixedUpdate();
            leftDuration -= Time.fixedDeltaTime;
        }
        // Second phase: the ball goes to x = +160, and the current baller turns toward it and is
        // placed directly at its end point.
        currentBaller.TurnToAtOnce(new Vector3(80 * 2, 0, 0));
        ball.transform.position = new Vector3(80 * 2, 0, 0);
        currentBaller.ForwardToWithVelocity(new Vector3(-999, -999, -999), 0, new Vector3(80 * 2, 0, 0));
        currentBaller.transform.position = ourTeamTargetPos;
        string[] anis = new string[4] { "AppearCereAmount1", "AppearCereAmount2", "AppearCereAmount3", "AppearCereAmount4" };
        for (int i = 0, max = ourTeam.ballers.Length; i < max; i++)
        {
            PRIVORABaller pBaller = ourTeam.ballers[i];
            // No walking here: each baller is teleported to its end point and turned toward (160,
            // 0, 0).
            pBaller.transform.position = new Vector3(appearanceCeremonyPos[i].posXEnd, 0, appearanceCeremonyPos[i].posZEnd);
            pBaller.TurnToAtOnce(new Vector3(80 * 2, 0, 0));
            pBaller.ForwardToWithVelocity(new Vector3(-999, -999, -999), 0, new Vector3(80 * 2, 0, 0));
            
            // The int overload of Random.Range excludes the maximum, so r is 0 to 3 and selects
            // one of the four clips.
            int r = UnityEngine.Random.Range(0, anis.Length);
            pBaller.animator.Play(anis[r], 0, 0.0f);
            pBaller.animator.Update(0.0f);
        }
        for (int i = 0, max = theirTeam.ballers.Length; i < max; i++)
        {
            PRIVORABaller pBaller = theirTeam.ballers[i];
            pBaller.TurnToAtOnce(new Vector3(80 * 2, 0, 0));
            pBaller.transform.position = new Vector3(appearanceCeremonyPos[i + 11].posXEnd, 0, appearanceCeremonyPos[i + 11].posZEnd);
            pBaller.ForwardToWithVelocity(new Vector3(-999, -999, -999), 0, new Vector3(80 * 2, 0, 0));

            int r = UnityEngine.Random.Range(0, anis.Length);
            pBaller.animator.Play(anis[r], 0, 0.0f);
            pBaller.animator.Update(0.0f);
        }
        // Both teams hold the idle clips for 6 s.
        leftDuration = 6f;

        while (leftDuration > 0)
        {
            if (PRIVORACoreGameManager.current.clickSkipButton)
            {
                yield return StartCoroutine(resetBallerPos());
                yield break;
            }
            yield return new WaitForFixedUpdate();
            leftDuration -= Time.fixedDeltaTime;
        }
        for (int i = 0, max = ourTeam.ballers.Length; i < max; i++)
        {
            // AppearCere1Amount is set to -1 on every baller of both teams; resetBallerPos writes
            // the same value again.
            ourTeam.ballers[i].animator.SetFloat("AppearCere1Amount", -1);
        }
        for (int i = 0, max = theirTeam.ballers.Length; i < max; i++)
        {
            theirTeam.ballers[i].animator.SetFloat("AppearCere1Amount", -1);
        }

        // The last wait ends early on a skip click or once the match state turns Normal. The 99 s
        // limit is the fallback, and every path ends in resetBallerPos.
        leftDuration = 99;
        while (leftDuration > 0)
        {
            if (PRIVORACoreGameManager.current.clickSkipButton)
            {
                yield return StartCoroutine(resetBallerPos());
                yield break;
            }
            if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal)
            {
                yield return StartCoroutine(resetBallerPos());
                yield break;
            }
            yield return new WaitForFixedUpdate();
            leftDuration -= Time.fixedDeltaTime;
        }

        for (int i = 0, max = ourTeam.ballers.Length; i < max; i++)
        {
            PRIVORABaller p = ourTeam.ballers[i];
            PRIVORABaller o = theirTeam.ballers[i];
            p.isHeadIKEnabled = false;
            o.isHeadIKEnabled = false;
        }

        // This call is reached only when the 99 s wait runs out.
        yield return StartCoroutine(resetBallerPos());
    }

    /// <summary>
    /// After the delay, the baller stops its tick movement and is moved by root motion from a
    /// randomly chosen walk clip, which is restarted at time 0.
    /// </summary>
    private IEnumerator delayForward(float delay, PRIVORABaller baller, Vector3 target, float forwardSpeed)
    {
        yield return new WaitForSeconds(delay);
        baller.stopTickMoveTo = true;
        baller.useRootMotionBySkill = true;
        
        int r = UnityEngine.Random.Range(0, forwardTos.Length);
        baller.animator.Play(forwardTos[r], 0, 0.0f);
        baller.animator.Update(0);
    }

    /// <summary>
    /// Stops any pending delayForward coroutines, then returns each pair of ballers to Waiting with
    /// their movement flags restored. The handle arrays must already be set by execute, because
    /// calling Length on a null array throws.
    /// </summary>
    private IEnumerator resetBallerPos()
    {
        for (int i = 0; i < ourDelayForwardIEnumerator.Length; i++)
        {
            // Entries are null-checked before StopCoroutine is called on them.
            if (ourDelayForwardIEnumerator[i] != null)
            {
                StopCoroutine(ourDelayForwardIEnumerator[i]);
            }
        }
        for (int i = 0; i < theirDelayForwardIEnumerator.Length; i++)
        {
            if (theirDelayForwardIEnumerator[i] != null)
            {
                StopCoroutine(theirDelayForwardIEnumerator[i]);
            }
        }
        for (int i = 0, max = PRIVORACoreGameManager.current.teamA.ballers.Length; i < max; i++)
        {
            PRIVORABaller pBaller = PRIVORACoreGameManager.current.teamA.ballers[i];
            // teamB is indexed with teamA's count, so teamB needs at least as many ballers as
            // teamA.
            PRIVORABaller oBaller = PRIVORACoreGameManager.current.teamB.ballers[i];
            pBaller.isHeadIKEnabled = false;
            oBaller.isHeadIKEnabled = false;
            pBaller.stopTickMoveTo = false;
            pBaller.useRootMotionBySkill = false;
            
            pBaller.animator.Play("Waiting");
            pBaller.animator.Update(0.0f);
            
            oBaller.stopTickMoveTo = false;
            oBaller.useRootMotionBySkill = false;
            oBaller.animator.Play("Waiting");
            oBaller.animator.Update(0.0f);

            PRIVORACoreGameManager.current.teamA.ballers[i].animator.SetFloat("AppearCere1Amount", -1);
            PRIVORACoreGameManager.current.teamB.ballers[i].animator.SetFloat("AppearCere1Amount", -1);
            // One pair is reset per rendered frame, so n pairs take n frames before the coroutine
            // finishes.
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Clears the skip flag so that a later run does not end at once, and switches the camera back
    /// on through activeOrInactiveCamera(true).
    /// </summary>
    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        if (PRIVORACoreGameManager.current.clickSkipButton)
        {
            PRIVORACoreGameManager.current.clickSkipButton = false;
        }
        PRIVORACoreGameManager.current.switchCameras.activeOrInactiveCamera(true);
    }
}
