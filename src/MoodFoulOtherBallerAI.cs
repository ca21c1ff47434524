/*
 * Keeps a baller other than the foul baller in a waiting pose while the match is in the fouling
 * state. execute starts the pose once, and stopThisAi exits it when fouling ends or stopAI is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoodFoulOtherBallerAI : MoodFoulAI {
    public MoodFoulOtherBallerAI() {
        this.level++;
        this.state_ = MatchState.Fouling;
    }

    protected override bool ready(Baller currentBaller) {
        return this.baseReady(currentBaller) && CoreGameManager.current.matchState == MatchState.Fouling;
    }

    protected override bool think(Baller currentBaller) {
        return currentBaller != CoreGameManager.current.foulBaller;
    }

    /// <summary>
    /// Checks once per frame. The isArr flag means the pose is played only on the first pass.
    /// </summary>
    protected override IEnumerator execute(Baller currentBaller) {
        yield return new WaitForEndOfFrame();
        while (CoreGameManager.current.matchState == MatchState.Fouling) {
            if (!this.isArr) {
                this.isArr = true;
                currentBaller.playWaittingStand();
            }

            if (currentBaller.stopAI) {
                this.stopThisAi(currentBaller);
                yield break;
            }

            yield return new WaitForEndOfFrame();
        }
        this.stopThisAi(currentBaller);
        yield break;
    }

    protected override void stopThisAi(Baller currentBaller) {
        if (this.isArr) {
            currentBaller.exitWaittingStand(currentBaller);
            this.isArr = false;
        }
    }

    /// <summary>
    /// True while the waiting pose is active, so stopThisAi exits it only once.
    /// </summary>
    private bool isArr;
}
