using System;
using UnityEngine;
using Xunit;

// The plain match job: the CoreGame scene's GameStart starts, once CoreGameManager has its data, a
// match that the AIs play through half time and the second half to its end.
public class KofMatchTests : IDisposable
{
    readonly TestStage stage_ = new TestStage();

    public void Dispose() { stage_.Dispose(); }

    [Fact]
    public void APlainMatchStartedByGameStartIsPlayedByTheAIsAndTeamBKicksOffTheSecondHalfAfterTheBreak()
    {
        using (var match = new KofMatchScene(10f))
        {
            CoreGameManager m = match.Manager;
            Assert.Equal(PlayMode.AutoPlay, m.playMode);
            Assert.Equal(11, m.teamA.ballers.Length);
            Assert.Equal(11, m.teamB.ballers.Length);
            Assert.IsType<GoalKeeper>(m.teamA.ballers[0]);
            Assert.Equal(MatchTimeState.FirstHalf, m.timeState);

            Vector3 spot = m.football.transform.position;
            float farthest = 0f;
            bool halfTime = false;
            Team secondHalfKicker = null;
            Assert.True(TestEngine.RunUntil(() =>
            {
                farthest = Mathf.Max(farthest, Vector3.Distance(spot, m.football.transform.position));
                halfTime |= m.matchState == MatchState.HalfTime;
                if (secondHalfKicker == null && m.timeState == MatchTimeState.SecondHalf && m.matchState == MatchState.KickStart && m.lastHoldingBaller)
                    secondHalfKicker = m.lastHoldingBaller.team;
                return m.timeState == MatchTimeState.MatchEnd;
            }, 6000), "stopped at " + m.timeState + " " + m.matchState + " " + m.matchElapsedTime + ", ball at " + m.football.transform.position
                + ", held by " + (m.lastHoldingBaller ? m.lastHoldingBaller.name + " " + m.lastHoldingBaller.GetComponent<BallerController>().lastTickAI : "nobody"));

            // The kick-off team passed and the ball was played about the pitch; after the break team B kicked
            // off the second half, which ran to full time.
            Assert.True(farthest > 5f, "ball moved " + farthest);
            Assert.True(halfTime);
            Assert.Same(m.teamB, secondHalfKicker);
            Assert.Equal(MatchState.Timeout, m.matchState);
            Assert.True(m.matchElapsedTime >= 20f);
        }
    }
}
