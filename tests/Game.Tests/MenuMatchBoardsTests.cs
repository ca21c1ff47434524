using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The match-mode boards of both main menus up to the moment a match starts, as a returning player opens them: the
// league, topspeed and golden awards boards of the KOF menu and the practice, one-on-one and tower boards of the PRIVORA
// menu ask the stand-in for their state and show what came back (the practice's opponent, its strategy and lineup; the
// one-on-one's rewards; the tower's rank list).
public class MenuMatchBoardsTests
{
    static void Shows(MenuPlayer p, string path, string text)
    {
        p.Wait(() => MenuPlayer.Find(path)?.GetComponent<Text>()?.text == text);
    }

    [Fact]
    public void TheKofLeagueBoardShowsTheClubsLeagueAndItsOpponent()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
        {
            p.Click("BtnLeagueCup");
            p.Shown<LeagueMatchBoard>();
            Shows(p, "LeagueMatchBoard(Clone)/title_", "LeagueMatchesName 1联赛");
            Shows(p, "LeagueMatchBoard(Clone)/nameB_", "本地对手");
            Assert.True(p.Requests("game.playerHandler.getClubMatchInfo") >= 1);
        }
    }

    [Fact]
    public void TheKofTopspeedBoardListsItsTwelveStagesAndTheFirstOpensTheEvent()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
        {
            p.Click("BtnTopspeed");
            p.Shown<TopspeedMatchBoard>();
            p.Wait(() => Object.FindObjectsOfType<TopspeedMatchItem>().Length == 12);
            Shows(p, "TopspeedMatchBoard(Clone)/remainTimeText_", "可开启");
            Assert.Equal(1, p.Requests("game.matchHandler.getMatchInfo"));
            // The first stage opens the event, then its match board.
            TestEngine.RunUntil(() => false, 3000);   // the stages open after their 2.5 s effect
            Input.SimulateClick(MenuPlayer.Find("TopspeedMatchBoard(Clone)/parentTrans_").transform.GetChild(0).Find("challegeButton_").gameObject);
            TestEngine.RunUntil(() => false, 2);
            p.Click("TopspeedEnterComfirm(Clone)/confirmButton_");
            p.Shown<TopspeedSmallMatchBoard>();
            Assert.Equal(1, p.Requests("game.matchHandler.startTopSpeed"));
        }
    }

    [Fact]
    public void TheKofGoldenAwardsBoardShowsTheMatchesLeft()
    {
        // The golden awards open at club level 8.
        using (var p = new MenuPlayer(CMServerType.KOF, club => { club["level"] = 10L; club["goldenMatchTimes"] = 3L; }))
        {
            p.Click("BtnWarmUp");
            p.Shown<GoldenAwardsBoard>();
            Shows(p, "GoldenAwardsBoard(Clone)/remainCounter_", "3");
            Assert.Equal(1, p.Requests("game.goldenHandler.getMatchInfo"));
        }
    }

    [Fact]
    public void ThePrivoraPracticeBoardShowsItsFirstOpponent()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnPractice");
            p.Shown<PRIVORAPracticeBoard>();
            Shows(p, "PRIVORAPracticeBoard(Clone)/practiceCell/nameTxt", "name1");
            Assert.Equal(1, p.Requests("game.practiceMatchHandler.getStepInfo"));
        }
    }

    // The opponent's strategy: its level and title (the strategy's name split at its colon); the info closes.
    [Fact]
    public void ThePrivoraPracticeCellShowsItsOpponentsStrategy()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnPractice");
            Shows(p, "PRIVORAPracticeBoard(Clone)/practiceCell/nameTxt", "name1");
            p.Click("PRIVORAPracticeBoard(Clone)/practiceCell/attackDescBtn_");
            Shows(p, "PRIVORAPracticeStragegyInfo(Clone)/level_", "level1");
            Shows(p, "PRIVORAPracticeStragegyInfo(Clone)/title", "name1");
            p.Click("PRIVORAPracticeStragegyInfo(Clone)/closeButton");
            p.Wait(() => MenuPlayer.Find("PRIVORAPracticeStragegyInfo(Clone)") == null && MenuPlayer.Find("PRIVORAPracticeBoard(Clone)") != null);
        }
    }

    // The opponent's lineup: its eleven cards, and its tactics tip with the pictures of its attack and defence.
    [Fact]
    public void ThePrivoraPracticeCellShowsItsOpponentsLineupAndTactics()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnPractice");
            Shows(p, "PRIVORAPracticeBoard(Clone)/practiceCell/nameTxt", "name1");
            p.Click("PRIVORAPracticeBoard(Clone)/practiceCell/clubInfoBtn");
            p.Shown<PRIVORARankLineupBoard>();
            Assert.Equal(11, Object.FindObjectsOfType<PRIVORARankCardItem>().Length);
            p.Click("PRIVORARankLineupBoard(Clone)/tacticsButton_");
            PRIVORATacticsfTip tip = p.Shown<PRIVORATacticsfTip>();
            Assert.NotNull(ScreensSetup.Field<Image>(tip, "attackImage_").sprite);
            Assert.NotNull(ScreensSetup.Field<Image>(tip, "defensekImage_").sprite);
        }
    }

    // The one-on-one's rewards, as its room match's settlement pays them: a win's money and a loss's; the tip closes.
    [Fact]
    public void ThePrivoraOneOnOneRewardTipListsItsRewards()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnOneOnOne");
            p.Shown<PRIVORAOneOnOneMatchBoard>();
            p.Wait(() => p.Requests("game.matchHandler.getOneOnOneInfo") == 1);
            TestEngine.RunUntil(() => false, 20);
            p.Click("PRIVORAOneOnOneMatchBoard(Clone)/rewardBtn_");
            Shows(p, "PRIVORAOneOnOneRewardTip(Clone)/winReward_/count_", "x500");
            Shows(p, "PRIVORAOneOnOneRewardTip(Clone)/loseReward_/count_", "x100");
            p.Click("PRIVORAOneOnOneRewardTip(Clone)/closeButton");
            p.Wait(() => MenuPlayer.Find("PRIVORAOneOnOneRewardTip(Clone)") == null && MenuPlayer.Find("PRIVORAOneOnOneMatchBoard(Clone)") != null);
        }
    }

    // The tower (the hotspot list's first row): its rank list shows the mode's clubs; it closes.
    [Fact]
    public void ThePrivoraTowersRankListShowsTheClubs()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnHotspot");
            p.Shown<PRIVORACountDownAllBoradCell>();
            TestEngine.RunUntil(() => false, 20);
            p.Click("PRIVORACountDownAllBoradCell(Clone)[1]/GotoBtn");
            p.Shown<PRIVORAClimbTowerBoard>();
            p.Wait(() => p.Requests("game.towerMatchHandler.getStepInfo") == 1);
            TestEngine.RunUntil(() => false, 20);
            p.Click("PRIVORAClimbTowerBoard(Clone)/rankGroup_/BtnWatch_");
            Shows(p, "PRIVORATowerRankBoard(Clone)/list/content/00/name_", "本地一队");
            p.Click("PRIVORATowerRankBoard(Clone)/closeButton");
            p.Wait(() => MenuPlayer.Find("PRIVORATowerRankBoard(Clone)") == null && MenuPlayer.Find("PRIVORAClimbTowerBoard(Clone)") != null);
        }
    }
}
