/*
 * Makes a teammate face his formation spot and play one of three celebration clips, chosen at
 * random, for its listed time of 6.4 seconds. The routine ends early once the match leaves the
 * celebrate state or the player's stopAI is set. stopThisAi then hands motion back and returns the
 * animator to Waiting.
 */
using UnityEngine;
using System.Collections;

public class CelebrateShowUnionReceiveAI : UnionReceiveAI
{
    public CelebrateShowUnionReceiveAI()
    {
        level++;
        ratio = 0.679f;
        // Clip names and play times are parallel arrays read with the same random r, so both must
        // keep the same length.
        string[] obss = { "CelebrateShowVictory_handsup_wave", "CelebrateShowVictory_handsup", "CelebrateShowVictory_hand_clap" };
        float[] tims = { 6.4f, 6.4f, 6.4f };
        Obstructs = obss;
        ObstructTimes = tims;
    }

    protected string[] Obstructs;
    protected float[] ObstructTimes;

    protected override IEnumerator execute(Baller currentBaller)
    {
        currentBaller.setTempVelocity(Vector3.zero, 0, 0);
        currentBaller.TurnToAtOnce(currentBaller.formationPosition);
        currentBaller.stopTickMoveTo = true;
        currentBaller.useRootMotionBySkill = true;
        string Obstruct = "";
        float playTime = 0;
        int r = Random.Range(0, Obstructs.Length);
        Obstruct = Obstructs[r];
        playTime = ObstructTimes[r];

        // Update(0) applies the new state at once instead of waiting for the animator's next tick.
        currentBaller.animator.Play(Obstruct, 0, 0);
        currentBaller.animator.Update(0);

        float count = 0;
        while (count <= playTime)
        {
            count += GM.current.deltaTime;
            if (CoreGameManager.current.matchState != MatchState.Celebrate || currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            yield return new WaitForEndOfFrame();
        }
        stopThisAi(currentBaller);
        yield return new WaitForEndOfFrame();
    }

    protected override void stopThisAi(Baller currentBaller)
    {
        currentBaller.stopTickMoveTo = false;
        currentBaller.useRootMotionBySkill = false;
        currentBaller.resetTempVelocity(0, 0);
        currentBaller.animator.Play("Waiting");
        currentBaller.animator.Update(0);
    }
}
