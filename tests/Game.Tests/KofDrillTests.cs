using System.Linq;
using GameServer;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The KOF training drills, started from the task board as a returning player starts them from the main menu against
// the game-server stand-in: the stand-in's main task list holds the pass drill (TaskMain 2650, goto type 9), whose go
// button loads the CoreGame scene with the drill set and the two training teams (NPCTeamTrain 8003, 8004).
public class KofDrillTests
{
    // The pass drill starts with the passer (baller 9) holding the ball for the receiver (baller 10).
    [Fact]
    public void ThePassDrillTasksGoButtonStartsTheDrill()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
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
            Assert.Equal(new[] { "南美明星", "欧洲明星" }, new[] { CoreGameManager.current.teamA.data.name, CoreGameManager.current.teamB.data.name });
            Assert.Equal(CoreGameManager.current.teamA.ballers[9], CoreGameManager.current.selectedBaller);
        }
    }
}
