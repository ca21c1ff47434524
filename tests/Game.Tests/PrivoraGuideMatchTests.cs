using System;
using System.Linq;
using SimpleJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The PRIVORA guide's matches as the guide starts them: the fetter guide's match, from the coach's words that the main
// menu opens for a club that has heard the fetter lesson (guide 10304, its fetters open) and not played it
// (10400-10419), to the match scene loaded with its type and both teams; then played through its in-match guide steps
// (the lineup board's fetter lesson) to full time, the guide's steps kept at the stand-in, the result board and the menu.
public class PrivoraGuideMatchTests
{
    const string Speech = "PRIVORAGuideCommunitySpeak(Clone)/handPosButton_";
    const string MatchSpeech = "PRIVORAGuideCommonMatchSpeak(Clone)/handPosButton_";

    // The club after the fetter lesson: its fetters opened (sign and qualify score, as the lesson's speech 10304 needs).
    static readonly Action<JsonObject> FetterLessonHeard = club =>
    {
        var guides = (JsonArray)club["guideStates"];
        foreach (JsonObject g in guides.OfType<JsonObject>().Where(g => (long)g["id"] >= 10400 && (long)g["id"] <= 10419).ToList())
            guides.Remove(g);
        club["fetterOpenSign"] = 1L;
        club["fetterOpenQualifyScore"] = 100L;
        ((JsonObject)club["gameQualify"])["qualifySocre"] = 100L;
    };

    // clockSet: the match's play is made the same from run to run before the coach's words are tapped (see below).
    static PRIVORACoreGameManager StartFromTheMenu(MenuPlayer p, bool clockSet = false)
    {
        p.Wait(() => MenuPlayer.Find("PRIVORAGuideCommunitySpeak(Clone)/context_") != null);
        Assert.Equal("guide 10400 {0}", MenuPlayer.Find("PRIVORAGuideCommunitySpeak(Clone)/context_").GetComponent<UnityEngine.UI.Text>().text);
        if (clockSet) MatchScene.StartClock();
        p.Click(Speech);
        p.Wait(() => SceneManager.GetActiveScene().buildIndex == (int)CMSceneLevel.PRIVORACoreGame && PRIVORACoreGameManager.current
            && PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.KickStart, 3000);
        return PRIVORACoreGameManager.current;
    }

    // Taps the control (once it shows) until the guide has gone past its step.
    static void TapUntil(MenuPlayer p, string name, Func<bool> done)
    {
        for (int i = 0; i < 40 && !done(); i++)
        {
            p.Wait(() => done() || MenuPlayer.Find(name) != null, 600);
            if (!done()) p.Click(name);
        }
        Assert.True(done(), name);
    }

    [Fact]
    public void TheFetterGuideMatchStartsFromTheCoachsWordsOnTheMainMenu()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA, FetterLessonHeard))
        {
            PRIVORACoreGameManager m = StartFromTheMenu(p);
            Assert.Equal(PRIVORAMatchType.FetterGuide, PRIVORACoreGameManager.currentMatchType);
            Assert.Equal(11, m.teamA.ballers.Length);
            Assert.Equal(11, m.teamB.ballers.Length);
        }
    }

    [Fact]
    public void TheFetterGuideMatchStopsForTheLineupsFetterLessonAndEndsOnTheResultBoard()
    {
        // The lesson starts at the opponent's first tackle (10401) if it comes before a goal (the guide's side always
        // scores, PRIVORABaller.ShotResults.cs:356) and the tackled side does not fall first (10402). Whether it comes is the play's:
        // the engine's random numbers (seeded from the clock at the start, as the player's) and the clock at the kick-off
        // (the frames run while the stand-in's replies to the login and the menu come in real time; the AIs' think gates
        // compare Time.time differences, whose rounding moves with it). So the clock is set to a whole thousand seconds
        // and the seed with it (MatchScene.StartClock) on the menu, and the match is the same from the tap on (no reply
        // is awaited between the tap and the kick-off): at that seed the opponent tackles first, 2.5 s into the match.
        using (var p = new MenuPlayer(CMServerType.PRIVORA, FetterLessonHeard))
        {
            PRIVORACoreGameManager m = StartFromTheMenu(p, true);
            PRIVORAPlayerClubData club = DFCGM.current.PRIVORAPlayerClub;
            p.Wait(() => MenuPlayer.Find(MatchSpeech) != null || m.teamA.score + m.teamB.score > 0, 1500);
            Assert.True(club.passGuide(10401) && MenuPlayer.Find(MatchSpeech) != null, "no tackle before the goal");
            PlayTheLesson(p, m, club);
        }
    }

    static void PlayTheLesson(MenuPlayer p, PRIVORACoreGameManager m, PRIVORAPlayerClubData club)
    {
        // The tackle stops the match for the coach's words (10403, 10404), which point at the match's lineup button.
        Assert.Equal(0f, Time.timeScale);
        TapUntil(p, MatchSpeech, () => MenuPlayer.Find("PRIVORAGuideStepZhengXingTap(Clone)") != null);
        p.Click("PRIVORAChangeLineup");
        Assert.True(club.passGuide(10405));
        // The lineup board unlocks its fetters (10407) and the coach speaks (10408, 10409); the fetter badge opens its
        // detail board (10411), whose words (10413-10415) lead to its close (10416), and the board's back (10417).
        TapUntil(p, Speech, () => club.passGuide(10409));
        TapUntil(p, "fetterTransform_/PRIVORALineUpFetterItem(Clone)/btnFetter_", () => club.passGuide(10411));
        p.Shown<PRIVORALineUpFetterDetailBoard>();
        TapUntil(p, Speech, () => club.passGuide(10415));
        p.Click("PRIVORALineUpFetterDetailBoard(Clone)/closeButton");
        Assert.True(club.passGuide(10416));
        p.Click("PRIVORALineupBoard(Clone)/backButton_");
        Assert.True(club.passGuide(10417));
        Assert.Equal(DFCGM.current.TIME_SCALE, Time.timeScale);
        Assert.Equal(2, m.teamA.score);

        // Full time: the guide's steps go to the stand-in, the result board shows the guide's opponent, then the menu.
        PRIVORACommonResultBoard board = null;
        p.Wait(() => (board = UnityEngine.Object.FindObjectOfType<PRIVORACommonResultBoard>()) != null, 6000);
        TestEngine.RunFrames(2);
        Assert.Equal("羁绊训练", ScreensSetup.Field<UnityEngine.UI.Text>(board, "clubNameVS_").text);
        Assert.Equal(1, p.Requests("game.playerHandler.updateNotForceGuide"));
        var kept = ((JsonArray)p.Club(GameServer.Stack.Privora)["guideStates"]).OfType<JsonObject>().Select(g => (long)g["id"]).ToList();
        Assert.All(Enumerable.Range(10400, 20), id => Assert.Contains((long)id, kept));
        p.Wait(() => SceneManager.GetActiveScene().buildIndex == (int)CMSceneLevel.PRIVORACommunity, 3000);
    }
}
