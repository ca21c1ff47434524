using System;
using System.Linq;
using GameServer;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The KOF match modes started from their boards, as a returning player starts them from the main menu against the
// game-server stand-in: the league (its schedule's match of the day), a qualifying challenge, the tower's next floor
// and a friend's challenge. Each start reaches the stand-in, which answers with the opponent's lineup and cards, and
// the CoreGame scene kicks off with the mode's match type and both teams. (Each type's end is run in KofMatchTests.)
public class KofBoardMatchTests
{
    const string Opponent = "本地对手", Other = "远方球队";
    static readonly int[] Ours = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 }, Theirs = { 1, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21 };

    // The match scene kicks off with the mode's type, the club's starters against the opponent's.
    static CoreGameManager KickOff(MenuPlayer p, MatchType type, string opponent)
    {
        CoreGameManager m = p.KofKickOff(type, opponent);
        Assert.Equal(Ours, m.teamA.ballers.Select(b => b.data.id).ToArray());
        Assert.Equal(Theirs, m.teamB.ballers.Select(b => b.data.id).ToArray());
        Assert.Equal(m.teamA.data.points.ToString(), GameObject.Find("UI Root/GamePoint/text").GetComponent<Text>().text);   // the points counter started
        return m;
    }

    // The league board's schedule button opens the week's schedule; today's match starts the league match on the
    // stand-in (the round it names kept in the club) against the league's opponent.
    [Fact]
    public void TheLeagueBoardsScheduleStartsTodaysMatch()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
        {
            p.Click("BtnLeagueCup");
            p.Shown<LeagueMatchBoard>();
            p.Wait(() => MenuPlayer.Find("LeagueMatchBoard(Clone)/nameB_").GetComponent<Text>().text == Opponent);
            p.Click("LeagueMatchBoard(Clone)/raceTableBtn_");
            p.Shown<leagueRaceTableBoard>();
            p.Wait(() => MenuPlayer.Find("leagueRaceTableItem(Clone)/startButton_") != null);
            Assert.Equal(Opponent, MenuPlayer.Find("leagueRaceTableItem(Clone)/clubName_").GetComponent<Text>().text);
            p.Click("leagueRaceTableItem(Clone)/startButton_");
            KickOff(p, MatchType.League, Opponent);
            Assert.Equal(1, p.Requests("game.leagueMatchHandler.startLeagueMatch"));
            Assert.Equal(1L, Convert.ToInt64(p.Club(Stack.Kof)["leagueMatchCount"]));
            Assert.Equal(1, GM.current.getDelivery<LeagueMatchWrapper>().leagueMatchCount);
        }
    }

    // The qualifying board's challenger, once the friendly challenge is confirmed, is launched on the stand-in and
    // played.
    [Fact]
    public void AQualifyingChallengeIsPlayedAgainstTheChallengedClub()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, club => club["level"] = 40L))
        {
            JsonObject other = p.Server.Store.Club(999, Stack.Kof);
            other["name"] = Other;
            other["level"] = 30L;
            p.Server.Store.SaveClub(999, Stack.Kof);
            p.Click("BtnQualifing");
            p.Shown<QualifyingBoard>();
            p.Wait(() => MenuPlayer.Find("QualifyingChallengeCell(Clone)/ClubName")?.GetComponent<Text>()?.text == Other);
            p.Click("QualifyingChallengeCell(Clone)/RankingQCBtn");
            p.Click("ConfirmBoard(Clone)/button_");
            KickOff(p, MatchType.Qualifying, Other);
            Assert.Equal(1, p.Requests("game.qualifyHandler.LaunchQualifyChallenge"));
            Assert.Equal((int)(long)other["id"], GM.current.getDelivery<LaunchQualifyChallenge>().otherClubId);
        }
    }

    // The tower board lists its floors; the next floor's challenge is launched on the stand-in, which names the
    // floor's opponent, and played.
    [Fact]
    public void TheTowersNextFloorIsChallengedAndPlayed()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, club => club["level"] = 40L))
        {
            p.Click("BtnPata");
            p.Shown<PataMatchBoard>();
            PataChallengeCell first = null;
            p.Wait(() => (first = UnityEngine.Object.FindObjectsOfType<PataChallengeCell>()
                .FirstOrDefault(c => c.transform.Find("LayerNumTxt").GetComponent<Text>().text == "1层")) != null);
            Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<PataChallengeCell>().Length);
            TestEngine.RunUntil(() => false, 600);   // the tap guard's half second
            Input.SimulateClick(first.transform.Find("RankingBtn").gameObject);
            KickOff(p, MatchType.Pata, Opponent);
            Assert.Equal(1, p.Requests("game.pataMatchHandler.LaunchPataMatchChallenge"));
            Assert.Equal(Opponent, GM.current.playerClub.pataChallengers.clubName);
        }
    }

    // The tower board's war reports, from the player's side: a match he played as the guest (the other club came and won
    // 2:1 at home) reads as a loss, its detail gives his 1 against the opponent's 2, and the opponent's card holds the
    // cards of the guest lineup (the other club's own, in another order than his home lineup).
    [Fact]
    public void TheTowersReportOfAMatchPlayedAsTheGuestShowsItsLoss()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, club =>
        {
            club["level"] = 40L;
            club["pataMatchResultList"] = new JsonArray { PomeloServer.Json("resultId", 1L, "ctime", "2024-03-05 10:00:00", "homeClubId", 999L, "homeClubName", Other,
                "homeClubBorderId", 25L, "homeClubBadgeId", 1L, "enemy", club["id"], "enemyClubName", "本地一队", "homeGoal", 2L, "enemyGoal", 1L, "homeOrAway", 1L) };
            club["pataMatchDetail"] = "{\"returnValuesA\":\"[5,3,60,100,80,2,1,1]\",\"returnValuesB\":\"[3,1,40,80,70,1,2,1]\",\"scoreTimesA\":\"[600,1200]\","
                + "\"scoreTimesB\":\"[3000]\",\"formationA\":\"442\",\"formationB\":\"433\"}";
        }))
        {
            JsonObject other = p.Server.Store.Club(999, Stack.Kof);
            other["name"] = Other;
            ((JsonObject)other["lineupGuest"])["cardStartingIds"] = new JsonArray { 11L, 10L, 9L, 8L, 7L, 6L, 5L, 4L, 3L, 2L, 1L };
            p.Server.Store.SaveClub(999, Stack.Kof);
            p.Click("BtnPata");
            p.Wait(() => MenuPlayer.Find("PataBattleReportCell(Clone)/ClubName")?.GetComponent<Text>().text == Other);
            Assert.Equal("客", MenuPlayer.Find("PataBattleReportCell(Clone)/HostAndGuest").GetComponent<Text>().text);
            Assert.Equal("失败", MenuPlayer.Find("PataBattleReportCell(Clone)/WinAndDefeat").GetComponent<Text>().text);
            p.Click("PataBattleReportCell(Clone)/IconBtn");
            ShareBoard card = p.Shown<ShareBoard>();
            p.Wait(() => MenuPlayer.Find("ShareBoard(Clone)/name_").GetComponent<Text>().text == Other);
            Assert.Equal(new[] { 11, 10, 9, 8, 7, 6, 5, 4, 3, 2, 1 }, ScreensSetup.Field<Card[]>(card, "cards_").Select(c => c.id).ToArray());
            p.Click("ShareBoard(Clone)/backButton_");
            p.Click("PataBattleReportCell(Clone)/ResultBtn");
            p.Shown<LeagueFightDetailBoard>();
            Assert.Equal("1", MenuPlayer.Find("LeagueFightDetailBoard(Clone)/scoreOur_").GetComponent<Text>().text);
            Assert.Equal("2", MenuPlayer.Find("LeagueFightDetailBoard(Clone)/scoreVS_").GetComponent<Text>().text);
        }
    }

    // A friend of the friend list (a second club of the store, asked and agreed through the friend boards), challenged
    // and confirmed, is played.
    [Fact]
    public void AFriendsChallengeIsPlayed()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
        {
            long other = MenuMailFriendChatNoticeAndSettingsJobsTests.Befriended(p, CMServerType.KOF);
            p.Click("BtnFriend");
            p.Shown<FriendBoard>();
            p.Wait(() => MenuPlayer.Find("FriendItem(Clone)/buttonChallenge_") != null);
            p.Click("FriendItem(Clone)/buttonChallenge_");
            p.Click("ConfirmBoard(Clone)/button_");
            KickOff(p, MatchType.FriendChallenge, Other);
            Assert.Equal(1, p.Requests("game.friendHandler.challenge"));
            Assert.Equal(other, GM.current.getDelivery<ChallengeWrapper>().enemyClubId);
        }
    }
}
