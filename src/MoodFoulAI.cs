/*
 * Reuses MoodAI's reaction sequence for the Fouling state, run only by the baller recorded as
 * foulBaller, one level higher.
 */
using UnityEngine;

public class MoodFoulAI : MoodAI
{
    public MoodFoulAI() : base()
    {
        level++;
        state_ = MatchState.Fouling;
    }

    protected override bool ready(Baller currentBaller) { return baseReady(currentBaller) && CoreGameManager.current.matchState == MatchState.Fouling; }
    protected override bool think(Baller currentBaller) { return currentBaller == CoreGameManager.current.foulBaller; }
}
