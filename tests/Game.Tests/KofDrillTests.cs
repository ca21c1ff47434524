using System.Linq;
using GameServer;
using SimpleJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The KOF training drills, started from the task board as a returning player starts them from the main menu against
// the game-server stand-in: the stand-in's main task list holds the pass drill (TaskMain 2650, goto type 9), whose go
// button loads the CoreGame scene with the drill set and the two training teams (NPCTeamTrain 8003, 8004).
public class KofDrillTests
{
    // The guides that the pass drill sets when it ends (CoreGameManager.SplashesAndDrillGuides.cs): a club that has not passed it.
    static readonly long[] DrillGuides = { 51, 52, 53, 54, 55, 60, 61, 62, 63, 64, 65, 560, 561, 562, 563 };

    static void NotDrilled(JsonObject club)
    {
        foreach (JsonObject g in (JsonArray)club["guideStates"]) if (DrillGuides.Contains((long)g["id"])) g["state"] = 0L;
    }

    // The pass drill starts with the passer (baller 9) holding the ball for the receiver (baller 10), and the player plays
    // it to its end: each dialogue closed with its button, each pass dragged on the pass control from the ball's holder
    // toward a teammate the drill marks (9 to 10 and back, then three passes among 8, 9 and 10); the end reports the
    // drill's guides and its finish to the stand-in and goes back to the main menu.
    [Fact]
    public void ThePassDrillTasksGoButtonStartsTheDrillAndThePlayerPassesItToItsEnd()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, NotDrilled))
        {
            p.Click("BtnTask");
            p.Shown<TaskBoard>();
            p.Wait(() => MenuPlayer.Find("TaskMainItem(Clone)/goToButton_") != null);
            int synced = p.Requests("game.playerHandler.updateGuideTaskCompleted");
            p.Click("TaskMainItem(Clone)/goToButton_");
            p.Wait(() => SceneManager.GetActiveScene().buildIndex == (int)CMSceneLevel.CoreGame && CoreGameManager.current, 3000);
            Assert.True(GM.current.playerClub.isTrainGame);
            Assert.Equal(synced + 1, p.Requests("game.playerHandler.updateGuideTaskCompleted"));   // the drill's entry guide task
            Assert.Equal(MatchType.Guide, CoreGameManager.currentMatchType);
            p.Wait(() => CoreGameManager.current.matchState == MatchState.TrainGame2PersonPass, 1500);
            CoreGameManager m = CoreGameManager.current;
            Assert.Equal(new[] { "南美明星", "欧洲明星" }, new[] { m.teamA.data.name, m.teamB.data.name });
            Assert.Equal(m.teamA.ballers[9], m.selectedBaller);

            bool threePlayers = false;
            p.Wait(() =>
            {
                if (SceneManager.GetActiveScene().buildIndex != (int)CMSceneLevel.CoreGame || !m) return SceneManager.GetActiveScene().buildIndex == (int)CMSceneLevel.Community;
                threePlayers |= m.matchState == MatchState.TrainGame3PersonPass;
                if (Time.frameCount % 30 == 0) Play(m);
                return false;
            }, 6000);
            Assert.True(threePlayers);
            p.Shown<TaskBoard>();   // the menu opens again the board the drill was started from
            Assert.False(GM.current.playerClub.isTrainGame);
            Assert.Equal(1, p.Requests("game.playerHandler.updateNotForceGuide"));
            Assert.Equal(1, p.Requests("game.matchHandler.trainMatchFinaish"));
            Assert.Equal(synced + 2, p.Requests("game.playerHandler.updateGuideTaskCompleted"));   // the drill's win task
            var kept = ((JsonArray)p.Club(Stack.Kof)["guideStates"]).Cast<JsonObject>();
            Assert.All(DrillGuides, id => Assert.Equal(1L, kept.Single(g => (long)g["id"] == id)["state"]));
        }
    }

    // What the player does now: closes a dialogue that is up, or drags the pass control from the holder of the ball
    // toward a teammate the drill marks (screen right is the pitch's +z, screen up its -x).
    static void Play(CoreGameManager m)
    {
        GuideCommonMatchSpeak speak = Object.FindObjectOfType<GuideCommonMatchSpeak>();
        if (speak != null && speak.gameObject.activeInHierarchy && !speak.isRealClose)
        {
            Input.SimulateClick(speak.transform.Find("handPosButton_").gameObject);
            return;
        }
        Baller holder = m.possessingBaller;
        GameObject pass = MenuPlayer.Find("JoystickButtons/buttonPass_");
        if (holder == null || pass == null || m.matchState != MatchState.TrainGame2PersonPass && m.matchState != MatchState.TrainGame3PersonPass) return;
        Baller marked = m.teamA.ballers.FirstOrDefault(b => b != holder && b.gameObject.activeInHierarchy && b.transform.Find("401(Clone)") is Transform fx && fx.gameObject.activeSelf);
        if (marked == null) return;
        Vector3 d = marked.transform.position - holder.transform.position;
        Input.SimulateDrag(pass, null, Vector2.zero, new Vector2(d.z, -d.x).normalized * 100f);
    }
}
