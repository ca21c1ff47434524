using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The PRIVORA custom match, as a returning player starts it: from the menu's practice button, the practice board's
// custom button opens the lineup board with the custom battle's controls, whose start loads the match scene with
// the custom type, the club's eleven against the edited opponent (no start request; its end is joined in MatchTests).
public class PrivoraCustomMatchTests
{
    [Fact]
    public void ACustomMatchStartsFromThePracticeBoardsCustomButtonThroughTheLineupBoard()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnPractice");
            p.Shown<PRIVORAPracticeBoard>();
            p.Click("customBtn");
            p.Shown<PRIVORALineupBoard>();
            // The start goes through the loading scene to the match scene.
            var scenes = new List<int>();
            Action<Scene, LoadSceneMode> loaded = (s, mode) => scenes.Add(s.buildIndex);
            SceneManager.sceneLoaded += loaded;
            try
            {
                p.Click("PRIVORALineupBoard(Clone)/privoRaCustomBattle");
                p.Wait(() => SceneManager.GetActiveScene().buildIndex == (int)CMSceneLevel.PRIVORACoreGame && PRIVORACoreGameManager.current
                    && PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.KickStart, 3000);
            }
            finally { SceneManager.sceneLoaded -= loaded; }
            Assert.Equal(new[] { (int)CMSceneLevel.PRIVORALoading, (int)CMSceneLevel.PRIVORACoreGame }, scenes);
            PRIVORACoreGameManager m = PRIVORACoreGameManager.current;
            Assert.Equal(PRIVORAMatchType.Costom, PRIVORACoreGameManager.currentMatchType);
            Assert.Equal("本地一队", m.teamA.data.name);
            Assert.Equal("自定义对手", m.teamB.data.name);
            Assert.Equal(11, m.teamA.ballers.Length);
            Assert.Equal(11, m.teamB.ballers.Length);
        }
    }

    // With the walk-out switched off in the settings (the radar is then never hidden and shown again), the custom
    // match's radar still shows a dot for each of the 22 players and the ball's marker once it kicks off.
    [Fact]
    public void WithTheWalkOutSwitchedOffInTheSettingsACustomMatchsRadarShowsEveryPlayerAndTheBall()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnSet");
            p.Wait(() => MenuPlayer.Find("controllers (1)/toggle_") != null);
            p.Click("controllers (1)/toggle_");
            p.Click("PRIVORASetBoard(Clone)/closeBtn_");
            p.Wait(() => UnityEngine.Object.FindObjectOfType<PRIVORASetBoard>() == null && MenuPlayer.Find("PRIVORABtnPractice") != null);
            p.Click("PRIVORABtnPractice");
            p.Shown<PRIVORAPracticeBoard>();
            p.Click("customBtn");
            p.Shown<PRIVORALineupBoard>();
            p.Click("PRIVORALineupBoard(Clone)/privoRaCustomBattle");
            p.Wait(() => SceneManager.GetActiveScene().buildIndex == (int)CMSceneLevel.PRIVORACoreGame && PRIVORACoreGameManager.current
                && PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.KickStart, 3000);
            Assert.False(DFCGM.current.showAppearence);
            PRIVORARadarPanel radar = UnityEngine.Object.FindObjectOfType<PRIVORARadarPanel>();
            Assert.True(TestEngine.RunUntil(() => radar.transform.childCount == 23, 60), "the radar holds " + radar.transform.childCount + " of 23 dots and markers");
            Assert.Equal(22, radar.GetComponentsInChildren<PRIVORARadarBaller>(true).Length);
        }
    }
}
