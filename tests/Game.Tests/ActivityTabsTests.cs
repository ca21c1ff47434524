using System.Linq;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The activity boards' tabs beyond the seven days, sign-in and growth fund (MenuShopRechargeActivityTaskAndCodeJobsTests) that the stand-in
// switches on: from the menu's button to the tab, what the stand-in sent on it, and one claim that reaches the
// stand-in and comes back shown.
public class ActivityTabsTests
{
    static string Text(GameObject o, string path) { return o.transform.Find(path).GetComponent<Text>().text; }

    static void Tap(GameObject target)
    {
        Input.SimulateClick(target);
        TestEngine.RunUntil(() => false, 2);
    }

    // The level-up awards (steps at club levels 3, 5, 8): at level 5 the first step's award is claimed, its row
    // then reads claimed and the club has its money; (KOF) the day's login award is claimed too.
    [Fact]
    public void TheKofActivitiesClaimALevelUpAwardAndTheLoginAward()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, club => club["level"] = 5L))
        {
            p.Wait(() => CCGlobalVariable.activeLoginAward);   // the menu's activity states answered
            p.Click("BtnAllActivity");
            p.Shown<SevenDaysBoard>();
            p.Click("AllActivityBoard(Clone)/selectButton_ (9)");
            var levelUp = p.Shown<LevelUpAwardBoard>();
            LevelUpAwardItem[] steps = null;   // the list's rows (its row prefab aside), filled
            p.Wait(() => (steps = levelUp.transform.Find("list/content").GetComponentsInChildren<LevelUpAwardItem>()).Length == 3 && Text(steps[2].gameObject, "strengthText_") != "");
            Assert.Equal(new[] { "Lv.3", "Lv.5", "Lv.8" }, steps.Select(s => Text(s.gameObject, "strengthText_")));
            long money = GM.current.playerClub.money;
            Tap(steps[0].transform.Find("btn_").gameObject);
            var got = p.Shown<RechargeGiftItemConfirm>();
            p.Wait(() => got.GetComponentsInChildren<Text>().Any(t => t.name == "rewardGroupCountText_" && t.text == "100"));
            Assert.Contains("kof game.paymentHandler.getLevelUpAccumulatedAwards", p.Log);
            Assert.Equal(money + 100, GM.current.playerClub.money);
            Assert.Equal("已领取", Text(steps[0].gameObject, "btn_/Text"));
            p.Click("RechargeGiftItemConfirm(Clone)/confirmButton_");
            p.Wait(() => Object.FindObjectOfType<RechargeGiftItemConfirm>() == null);

            // The day's login award: claimed once; the board then shows it taken for the day.
            p.Click("AllActivityBoard(Clone)/selectButton_ (19)");
            var login = p.Shown<LoginAwardBoard>();
            p.Wait(() => login.transform.Find("_goBtn").gameObject.activeSelf && !login.transform.Find("_dajidaliBtn").gameObject.activeSelf);   // claimable today
            p.Click("LoginAwardBoard(Clone)/_goBtn");
            got = p.Shown<RechargeGiftItemConfirm>();
            p.Wait(() => got.GetComponentsInChildren<Text>().Any(t => t.name == "rewardGroupCountText_" && t.text == "100"));
            Assert.Equal(money + 200, GM.current.playerClub.money);
            p.Click("RechargeGiftItemConfirm(Clone)/confirmButton_");   // the board beneath shows again, asking anew
            p.Wait(() => !login.transform.Find("_goBtn").gameObject.activeSelf && login.transform.Find("_dajidaliBtn").gameObject.activeSelf);
        }
    }

    // The level ranking tab fetches the level reward tiers that its rows show while it holds none, even when the guild
    // ranking's tiers are held (the stand-in's sign-in sends both; the level ones are dropped here).
    [Fact]
    public void TheKofLevelRankingFetchesItsRewardsWhileTheGuildRankingsAreHeld()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
        {
            Assert.NotNull(GM.current.playerClub.guildRankRewardData);
            GM.current.playerClub.levelRankRewardData = null;
            GM.current.playerClub.activeType = 10;
            p.Click("BtnAllActivity");
            p.Shown<LevelRankBoard>();
            p.Wait(() => p.Requests("game.rankHandler.getDifferentRankByType") == 1);
            Assert.Equal(1, p.Requests("game.rankHandler.getRankAward"));
        }
    }

    [Fact]
    public void ThePrivoraActivitiesClaimALevelUpAward()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA, club => club["level"] = 5L))
        {
            p.Click("PRIVORABtnActivity");
            p.Shown<PRIVORASevenDaysBoard>();
            p.Click("PRIVORAAllActivityBoard(Clone)/selectButton_ (9)");
            var levelUp = p.Shown<PRIVORALevelUpAwardBoard>();
            PRIVORALevelUpAwardItem[] steps = null;   // the list's rows (its row prefab aside), filled
            p.Wait(() => (steps = levelUp.transform.Find("list/content").GetComponentsInChildren<PRIVORALevelUpAwardItem>()).Length == 3 && Text(steps[2].gameObject, "strengthText_") != "");
            Assert.Equal(new[] { "Lv.3", "Lv.5", "Lv.8" }, steps.Select(s => Text(s.gameObject, "strengthText_")));
            Tap(steps[0].transform.Find("btn_").gameObject);
            var got = p.Shown<PRIVORARechargeGiftItemConfirm>();
            Assert.Contains("privora game.paymentHandler.getLevelUpAccumulatedAwards", p.Log);
            p.Wait(() => got.GetComponentsInChildren<Text>().Any(t => t.text == "100"));
            Assert.Equal("已领取", Text(steps[0].gameObject, "btn_/Text"));
        }
    }
}
