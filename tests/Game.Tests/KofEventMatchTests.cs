using System;
using System.Linq;
using GFDataCenter;
using SimpleJson;
using UnityEngine;
using Xunit;

// The KOF menu's event matches, from their menu buttons through their boards to the match start: the topspeed
// stage's start, the golden awards' lever, rate and country, and the young cup's stage start each send their start
// to the stand-in and load the CoreGame scene with their match type, the club against the stage's opponent.
// (Each type's end, from full time to its result board and the main menu, is in KofMatchTests.)
public class KofEventMatchTests : IDisposable
{
    readonly TestStage stage_ = new TestStage();
    PomeloTestServer server_;

    public void Dispose() { TestEngine.EndJob(server_, stage_); }

    static CoreGameManager Kickoff(MenuPlayer p, MatchType type, string opponent)
    {
        CoreGameManager m = p.KofKickOff(type, opponent);
        Assert.Equal(GM.current.playerClub.lineup.cardStartingIds, m.teamA.ballers.Select(b => b.data.id).ToArray());
        return m;
    }

    // The topspeed board's first stage opens its stage board, whose start asks the stand-in for the match (a try of
    // the club's five) and plays it against the stage's team.
    [Fact]
    public void ATopspeedStageStartsItsMatchAgainstTheStagesTeam()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
        {
            p.Click("BtnTopspeed");
            p.Shown<TopspeedMatchBoard>();
            p.Wait(() => UnityEngine.Object.FindObjectsOfType<TopspeedMatchItem>().Length == 12);
            TestEngine.RunUntil(() => false, 3000);   // the stages open after their 2.5 s effect
            Input.SimulateClick(MenuPlayer.Find("TopspeedMatchBoard(Clone)/parentTrans_").transform.GetChild(0).Find("challegeButton_").gameObject);
            TestEngine.RunUntil(() => false, 2);
            p.Click("TopspeedEnterComfirm(Clone)/confirmButton_");
            p.Shown<TopspeedSmallMatchBoard>();
            p.Click("TopspeedSmallMatchBoard(Clone)/startButton_");

            CoreGameManager m = Kickoff(p, MatchType.Topspeed, "TopspeedMatch 1");
            Assert.Equal(1, p.Requests("game.matchHandler.challengeMatch"));
            var start = GM.current.getDelivery<TopspeedMatchWrapper>();
            Assert.Equal(8, start.matchType);
            Assert.Equal(1, start.careerSmallId);
        }
    }

    // At club level 30 (the band of levels 30 to 39: GoldenAwardsTeam3 and its NPC tables) the golden awards' lever
    // opens the rate picker (its rate item is a button); the rate chosen goes to the stand-in, the lever's pull stops
    // the slots on a country, and that country's board starts the match.
    [Fact]
    public void TheGoldenAwardsSpinChoosesACountryWhoseMatchStarts()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, club => { club["level"] = 30L; club["goldenMatchTimes"] = 3L; }))
        {
            p.Click("BtnWarmUp");
            p.Shown<GoldenAwardsBoard>();
            p.Wait(() => MenuPlayer.Find("GoldenAwardsBoard(Clone)/buttonOnSpin_") != null && p.Requests("game.goldenHandler.getMatchInfo") == 1);
            p.Click("GoldenAwardsBoard(Clone)/buttonOnSpin_");
            p.Shown<GoldedAwardsRote>();
            p.Click("GoldedAwardsRote(Clone)/goldedAwardsRoteItems_ (0)");
            p.Click("GoldedAwardsRote(Clone)/sureBtn_");
            p.Click("ConfirmBoard(Clone)/button_");
            p.Wait(() => p.Requests("game.goldenHandler.startGoldenMatch") == 1 && MenuPlayer.Find("GoldedAwardsRote(Clone)") == null);
            Assert.Equal(1, p.Requests("game.goldenHandler.setGoldRote"));
            Assert.Equal(1, GM.current.playerClub.goldenAwardsRoteId);
            TestEngine.RunUntil(() => false, 4000);   // the slots roll and stop
            p.Click("GoldenAwardsBoard(Clone)/enterLineupButton1_");
            p.Shown<GoldenAwardsMatchBoard>();
            p.Click("GoldenAwardsMatchBoard(Clone)/startGameButton_");

            CoreGameManager m = Kickoff(p, MatchType.GoldenAwards, "GoldenAwardsTeam 1");
            Assert.Equal(1, p.Requests("game.goldenHandler.challengeMatch"));
            Assert.Equal(1, GM.current.getDelivery<GoldenAwardsMatchWrapper>().goldenAwardsTeamId);
        }
    }

    // The young cup board's enter button opens its next stage, whose start plays it against the stage's team.
    [Fact]
    public void AYoungCupStageStartsItsMatchAgainstTheStagesTeam()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
        {
            p.Click("BtnYoungCup");
            p.Shown<YoungCupMatchBoard>();
            p.Click("YoungCupMatchBoard(Clone)/enterButton_");
            p.Shown<YoungCupSmallMatchBoard>();
            p.Click("YoungCupSmallMatchBoard(Clone)/startButton_");

            CoreGameManager m = Kickoff(p, MatchType.YoungCup, "CupMatchSmall 1");
            Assert.Equal(1, p.Requests("game.matchHandler.challengeMatch"));
            var start = GM.current.getDelivery<YoungCupMatchWrapper>();
            Assert.Equal((int)MatchType.YoungCup, start.matchType);
            Assert.Equal(1, start.careerSmallId);
        }
    }

    // A golden awards match drawn (or lost): its result board looks for a card of the lineup with armor to wear, which
    // needs the cards' armor worked out first (as the other result boards do); then its confirm button shows.
    [Fact]
    public void AGoldenAwardsDrawShowsItsResultBoardsConfirm()
    {
        server_ = new PomeloTestServer((route, m) => route == "gate.gateHandler.queryEntry" ? server_.Gate() : PomeloTestServer.Sealed(new JsonObject()));
        CCPomeloManager.current.setUseDebugState(CMDebugState.ASync);
        CMM.current.server = new KOFServerList { host = server_.Host, port = server_.Port, debug = CMDebugState.ASync };
        CCPomeloManager.current.ConnectGate(server_.Host, server_.Port);
        Assert.True(TestEngine.RunUntilAnswered(GM.current.getConnectGateState, 500));
        using (var match = new KofMatchScene(10f))
        {
            CoreGameManager.currentMatchType = MatchType.GoldenAwards;
            GM.current.setDelivery(new GoldenAwardsMatchWrapper { goldenAwardsTeamId = 1 });
            match.Manager.skipTimeOut();
            GameObject confirm = null;
            Assert.True(TestEngine.RunUntil(() => (confirm = GameObject.Find("GoldenAwardsMatchResultBoard(Clone)/confirmButton_")) != null && confirm.activeInHierarchy, 1500));
            Assert.Equal(1, server_.Requests.Count(r => r.route == "game.goldenHandler.settlementMatch"));
        }
    }

    // A golden awards match that takes the club from level 1 with 40 exp to level 2 with 10 exp: its result board's club
    // bar fills level 1 from 40, then fills level 2 from empty (not from the old level's 40).
    [Fact]
    public void AGoldenAwardsLevelUpFillsTheNewLevelsBarFromEmpty()
    {
        server_ = new PomeloTestServer((route, m) => route == "gate.gateHandler.queryEntry" ? server_.Gate()
            : PomeloTestServer.Sealed(route == "game.goldenHandler.settlementMatch" ? PomeloTestServer.Json("level", 2L, "exp", 10L) : new JsonObject()));
        CCPomeloManager.current.setUseDebugState(CMDebugState.ASync);
        CMM.current.server = new KOFServerList { host = server_.Host, port = server_.Port, debug = CMDebugState.ASync };
        CCPomeloManager.current.ConnectGate(server_.Host, server_.Port);
        Assert.True(TestEngine.RunUntilAnswered(GM.current.getConnectGateState, 500));
        using (var match = new KofMatchScene(10f))
        {
            GM.current.playerClub.level = 1;
            GM.current.playerClub.exp = 40;
            CoreGameManager.currentMatchType = MatchType.GoldenAwards;
            GM.current.setDelivery(new GoldenAwardsMatchWrapper { goldenAwardsTeamId = 1 });
            match.Manager.skipTimeOut();
            GoldenAwardsMatchResultBoard board = null;
            float lowest = 1;   // the lowest the bar shows once it has shown the old 40
            Assert.True(TestEngine.RunUntil(() =>
            {
                board = board ?? UnityEngine.Object.FindObjectOfType<GoldenAwardsMatchResultBoard>();
                if (board == null) return false;
                float v = ScreensSetup.Field<CCLoadingBar>(board, "clubExps_").value;
                if (v >= 0.4f || lowest < 1) lowest = Math.Min(lowest, v);
                return ScreensSetup.Field<UnityEngine.UI.Text>(board, "clubLV_").text == "LV2" && v == 0.1f;
            }, 1500));
            Assert.Equal(0f, lowest);
        }
    }
}
