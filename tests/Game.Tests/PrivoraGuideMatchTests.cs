using System;
using System.Linq;
using SimpleJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The PRIVORA guide's matches as the guide starts them: the fetter guide's match, from the coach's words that the main
// menu opens for a club that has heard the fetter lesson (guide 10304) and not played it (10400-10419), to the match
// scene loaded with its type and both teams (its end is joined in MatchTests).
public class PrivoraGuideMatchTests
{
    [Fact]
    public void TheFetterGuideMatchStartsFromTheCoachsWordsOnTheMainMenu()
    {
        Action<JsonObject> fetterLessonHeard = club =>
        {
            var guides = (JsonArray)club["guideStates"];
            foreach (JsonObject g in guides.OfType<JsonObject>().Where(g => (long)g["id"] >= 10400 && (long)g["id"] <= 10419).ToList())
                guides.Remove(g);
        };
        using (var p = new MenuPlayer(CMServerType.PRIVORA, fetterLessonHeard))
        {
            p.Wait(() => MenuPlayer.Find("PRIVORAGuideCommunitySpeak(Clone)/context_") != null);
            Assert.Equal("guide 10400 {0}", MenuPlayer.Find("PRIVORAGuideCommunitySpeak(Clone)/context_").GetComponent<UnityEngine.UI.Text>().text);
            p.Click("PRIVORAGuideCommunitySpeak(Clone)/handPosButton_");
            p.Wait(() => SceneManager.GetActiveScene().buildIndex == (int)CMSceneLevel.PRIVORACoreGame && PRIVORACoreGameManager.current
                && PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.KickStart, 3000);
            PRIVORACoreGameManager m = PRIVORACoreGameManager.current;
            Assert.Equal(PRIVORAMatchType.FetterGuide, PRIVORACoreGameManager.currentMatchType);
            Assert.Equal(11, m.teamA.ballers.Length);
            Assert.Equal(11, m.teamB.ballers.Length);
        }
    }
}
