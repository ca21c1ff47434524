using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using GameServer;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A club's life in a guild, in each mode (the PRIVORA boards are the KOF ones' twins, named with its prefix),
// against the game-server stand-in: the player's club leaves its guild (or is put out of it) and joins another; it
// leads a guild that needs approval, where another club's application reaches it and, agreed, makes that club a
// member, and it renames and dissolves its guild, keeps its notice and QQ group, and sets the member's rank; a KOF
// member borrows the card another lent to the guild's card rent; another PRIVORA guild's info board lists its members. The
// other clubs are other accounts' clubs of the stand-in, whose guilds and applications go to the stand-in as their
// client's requests.
public class GuildTests
{
    // Another account's club of the mode, named.
    static long OtherClub(MenuPlayer p, Stack stack, string name)
    {
        long account = (long)p.Server.Store.NewAccount("name", name)["id"];
        p.Server.Store.Club(account, stack)["name"] = name;
        p.Server.Store.SaveClub(account, stack);
        return account;
    }

    // That club's request to the mode's game server, as its client sends it (a connector's sealed envelope); the
    // reply's code.
    static long Send(MenuPlayer p, long account, Stack stack, string route, params object[] message)
    {
        string body = PomeloServer.Json("tk", p.Server.Store.NewToken(account, 1), "m", "5" + PomeloServer.Des(true, PomeloServer.Json(message).ToString(), "DESKEY_5")).ToString();
        byte[] r = Encoding.UTF8.GetBytes(route), b = Encoding.UTF8.GetBytes(body);
        byte[] request = new byte[] { 0, 1, (byte)r.Length }.Concat(r).Concat(b).ToArray();
        using (var tcp = new TcpClient("127.0.0.1", (stack == Stack.Kof ? p.Server.Kof : p.Server.Privora).Port))
        using (var reader = new BinaryReader(tcp.GetStream()))
        {
            tcp.GetStream().Write(new byte[] { 4, (byte)(request.Length >> 16), (byte)(request.Length >> 8), (byte)request.Length }.Concat(request).ToArray());
            byte[] head = reader.ReadBytes(4);
            byte[] reply = reader.ReadBytes((head[1] << 16) | (head[2] << 8) | head[3]);
            return (long)((JsonObject)SimpleJson.SimpleJson.DeserializeObject(Encoding.UTF8.GetString(reply, 2, reply.Length - 2)))["code"];
        }
    }

    // The other club makes a guild open to all, and leads it; the guild's id.
    static long MakesAGuild(MenuPlayer p, long account, Stack stack, string name)
    {
        Assert.Equal(200, Send(p, account, stack, "game.societyHandler.createSociety", "name", name, "societyName", name, "supportClubId", 1L));
        return (long)p.Server.Store.Club(account, stack)["societyId"];
    }

    static void Shows(MenuPlayer p, string path, string text)
    {
        p.Wait(() => MenuPlayer.Find(path)?.GetComponent<Text>()?.text == text);
    }

    // Taps the button of the row (a guild of the hall, a member, an application: the mode's row class) whose name
    // text is this one; the last drawn, where a list is drawn again.
    static void ClickIn(MenuPlayer p, string rowClass, string nameText, string name, string button)
    {
        Transform row = null;
        p.Wait(() => (row = Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.GetType().Name == rowClass).Select(b => b.transform)
            .LastOrDefault(i => i.Find(nameText).GetComponent<Text>().text == name)) != null);
        Input.SimulateClick(row.Find(button).gameObject);
        TestEngine.RunUntil(() => false, 2);
    }

    static Stack StackOf(CMServerType mode) { return mode == CMServerType.KOF ? Stack.Kof : Stack.Privora; }

    // What the client holds of its club's guild: its id, the club's rank, the guild's approval and notice, and the
    // named member's rank (0: not a member).
    static (int id, int rank, int approval, string notice, int member) Held(CMServerType mode, string member)
    {
        if (mode == CMServerType.KOF)
        {
            PlayerClubData c = GM.current.playerClub;
            return (c.societyId, c.societyPrivilegeId, c.society.isApproval, c.society.declaration, (int?)c.society.clubs?.LastOrDefault(m => m.name == member)?.societyPrivilegeId ?? 0);
        }
        PRIVORAPlayerClubData d = DFCGM.current.PRIVORAPlayerClub;
        return (d.societyId, d.societyPrivilegeId, d.society.isApproval, d.society.declaration, (int?)d.society.clubs?.LastOrDefault(m => m.name == member)?.societyPrivilegeId ?? 0);
    }

    // The guild button, once the guild board it opened (or the hall) is closed.
    static void ClosesAndOpens(MenuPlayer p, string M, string board, string close)
    {
        p.Click(M + board + "(Clone)/" + close);
        p.Wait(() => MenuPlayer.Find(M + board + "(Clone)") == null);
        p.Click(M + "BtnSocietyBoard");
    }

    // The club joins another club's guild from the guild hall and leaves it; the guild button then shows the hall,
    // from which it joins a third club's guild; that guild's leader puts it out, and the button shows the hall.
    [Theory]
    [InlineData(CMServerType.KOF)]
    [InlineData(CMServerType.PRIVORA)]
    public void AClubLeavesItsGuildAndJoinsAnother(CMServerType mode)
    {
        string M = mode == CMServerType.KOF ? "" : "PRIVORA";   // the mode's board names
        Stack stack = StackOf(mode);
        using (var p = new MenuPlayer(mode, c => c["level"] = 15L))
        {
            long second = OtherClub(p, stack, "第二队"), third = OtherClub(p, stack, "第三队");
            MakesAGuild(p, second, stack, "二队公会");
            MakesAGuild(p, third, stack, "三队公会");
            p.Click(M + "BtnSocietyBoard");
            ClickIn(p, M + "GuildInfoItem", "GuildNameText_", "二队公会", "JiaruButton_");
            Shows(p, M + "GuildInfoBoard(Clone)/guildBoard_/guildName_", "二队公会");
            p.Click(M + "GuildInfoBoard(Clone)/guildBoard_/ExitButton_");
            p.Click(M + "ControllableConfirmBoard(Clone)/buttonConfirm_");
            p.Wait(() => MenuPlayer.Find(M + "GuildInfoBoard(Clone)") == null && MenuPlayer.Find(M + "GuildBaseInfoBoard(Clone)") != null);
            Assert.Equal(-1L, p.Club(stack)["societyId"]);
            Assert.Equal((-1, 0), (Held(mode, "").id, Held(mode, "").rank));

            // The guild button shows the hall again; the club joins the third club's guild.
            ClosesAndOpens(p, M, "GuildBaseInfoBoard", "closeButton");
            ClickIn(p, M + "GuildInfoItem", "GuildNameText_", "三队公会", "JiaruButton_");
            Shows(p, M + "GuildInfoBoard(Clone)/guildBoard_/guildName_", "三队公会");
            Shows(p, M + "GuildInfoBoard(Clone)/guildBoard_/MemberText_", "成员：2/30");

            // Its leader puts the club out: the guild button shows the hall.
            Assert.Equal(200, Send(p, third, stack, "game.societyHandler.kickClub", "playerId", p.Club(stack)["id"]));
            ClosesAndOpens(p, M, "GuildInfoBoard", "CloseButton_");
            p.Wait(() => MenuPlayer.Find(M + "GuildBaseInfoBoard(Clone)") != null);
            Assert.Equal(-1, Held(mode, "").id);
        }
    }

    // KOF: a member's card from the guild's member list offers the diamond gift board, which lists a package (a Recharge
    // row of type 4) in each of its packs; its last, tapped, starts a payment, which the stand-in leaves unpaid.
    [Fact]
    public void AMembersDiamondGiftListsAPackageWhosePaymentStaysUnpaid()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, c => c["level"] = 15L))
        {
            MakesAGuild(p, OtherClub(p, Stack.Kof, "第二队"), Stack.Kof, "二队公会");
            p.Click("BtnSocietyBoard");
            ClickIn(p, "GuildInfoItem", "GuildNameText_", "二队公会", "JiaruButton_");
            p.Wait(() => p.Requests("game.societyHandler.getApplyInfoList") == 1);   // the board's requests, the guild's among them
            TestEngine.RunUntil(() => false, 30);   // the member list drawn again from the guild's reply
            ClickIn(p, "GuildMemberViewItem", "MemberNameText_", "第二队", "ItemButton_");
            p.Wait(() => MenuPlayer.Find("ShareBoard(Clone)/giveButton_") != null);
            p.Click("ShareBoard(Clone)/giveButton_");
            Shows(p, "GiveDiamondBoard(Clone)/boardRecharge_/pack5/subTitle_", "memo");
            p.Click("GiveDiamondBoard(Clone)/boardRecharge_/pack5/itemButton_");
            p.Wait(() => Object.FindObjectOfType<FloatMessage>()?.message == "付费失败!");
            Assert.Equal(new[] { "getCanPayFlag", "getTransIdForSteam", "getTransState" }, p.PaymentSteps());
            Assert.Equal(200, GM.current.playerClub.diamond);
        }
    }

    // The club leads a guild and sets it to need approval on its approval tab; renamed, it shows its new name on the
    // next fetch, and dissolved, its cancel (which takes the dissolving back); its notice and QQ group are kept.
    // Another club's application reaches the approval tab and, agreed, makes it a member (a refused one is gone),
    // whom the leader makes vice leader, a member again and then the leader.
    [Theory]
    [InlineData(CMServerType.KOF)]
    [InlineData(CMServerType.PRIVORA)]
    public void AnApplicationAgreedByTheLeaderMakesAMember(CMServerType mode)
    {
        string M = mode == CMServerType.KOF ? "" : "PRIVORA";
        Stack stack = StackOf(mode);
        using (var p = new MenuPlayer(mode, c => { c["level"] = 15L; c["diamond"] = 5000L; }))
        {
            long second = OtherClub(p, stack, "第二队"), third = OtherClub(p, stack, "第三队");
            p.Click(mode == CMServerType.KOF ? "BtnGuild" : "PRIVORABtnSocietyBoard");
            p.Click(M + "GuildBaseInfoBoard(Clone)/CreateButton_");
            p.Type(M + "GuildCreateBoard(Clone)/GuildNameText_", "本地公会");
            p.Click(M + "GuildCreateBoard(Clone)/CreateButton_");
            p.Click(M + "ConfirmBoard(Clone)/button_");
            Shows(p, M + "GuildInfoBoard(Clone)/guildBoard_/guildName_", "本地公会");
            p.Click(M + "GuildInfoBoard(Clone)/ApprovalButton_");
            p.Wait(() => p.Requests("game.societyHandler.getApplyInfoList") == 1);
            TestEngine.RunUntil(() => false, 30);   // the reply read, the tab's toggles set
            p.Click("guildApprovalBoard_/toggleNoNeed_");
            ClosesAndOpens(p, M, "GuildInfoBoard", "CloseButton_");   // the approval saved as the board closes
            Assert.Equal(1, Held(mode, "").approval);
            long guild = (long)p.Club(stack)["societyId"];

            Shows(p, M + "GuildInfoBoard(Clone)/guildBoard_/guildName_", "本地公会");
            p.Click(M + "GuildInfoBoard(Clone)/guildBoard_/ChangeNameButton_");
            p.Type(M + "GuildChangeName(Clone)/GuildNameText_", "新公会");
            p.Click(M + "GuildChangeName(Clone)/ChangeButton_");
            p.Click(M + "ConfirmBoard(Clone)/button_");
            p.Wait(() => MenuPlayer.Find(M + "GuildChangeName(Clone)") == null);
            p.Click(M + "GuildInfoBoard(Clone)/guildBoard_/dissolvedButton_");
            p.Click(M + "ControllableConfirmBoard(Clone)/buttonConfirm_");
            p.Wait(() => MenuPlayer.Find(M + "GuildInfoBoard(Clone)/guildBoard_/CanceldissolvedButton_") != null);
            p.Click(M + "GuildInfoBoard(Clone)/guildBoard_/EditorButton_");
            p.Type(M + "GuildbillboadinfoBoard(Clone)/GuildbillboardinfoText_", "本周六训练");
            p.Click(M + "GuildbillboadinfoBoard(Clone)/SaveButton_");
            p.Wait(() => MenuPlayer.Find(M + "GuildbillboadinfoBoard(Clone)") == null);
            p.Click(M + "GuildInfoBoard(Clone)/guildBoard_/btnAddQQGroup_");
            p.Type(M + "GuildAddQQGroupBoard(Clone)/input_", "123456");
            p.Click(M + "GuildAddQQGroupBoard(Clone)/btnSave_");
            p.Wait(() => p.Requests("game.societyHandler.updateQQGroup") == 1);
            p.Click(M + "GuildAddQQGroupBoard(Clone)/btnClose_");
            ClosesAndOpens(p, M, "GuildInfoBoard", "CloseButton_");
            Shows(p, M + "GuildInfoBoard(Clone)/guildBoard_/guildName_", "新公会");
            Assert.Equal("本周六训练", Held(mode, "").notice);
            p.Click(M + "GuildInfoBoard(Clone)/guildBoard_/btnAddQQGroup_");
            p.Wait(() => MenuPlayer.Find(M + "GuildAddQQGroupBoard(Clone)/input_")?.GetComponent<InputField>().text == "123456");
            p.Click(M + "GuildAddQQGroupBoard(Clone)/btnClose_");
            p.Click(M + "GuildInfoBoard(Clone)/guildBoard_/CanceldissolvedButton_");
            p.Wait(() => MenuPlayer.Find(M + "GuildInfoBoard(Clone)/guildBoard_/dissolvedButton_") != null);

            // Two clubs apply; the leader sees them on the approval tab, agrees to one and refuses the other.
            Assert.Equal(200, Send(p, second, stack, "game.societyHandler.applyForSociety", "societyId", guild));
            Assert.Equal(200, Send(p, third, stack, "game.societyHandler.applyForSociety", "societyId", guild));
            ClosesAndOpens(p, M, "GuildInfoBoard", "CloseButton_");
            p.Click(M + "GuildInfoBoard(Clone)/ApprovalButton_");
            ClickIn(p, M + "GuildCheckMangerItem", "MemberNameText_", "第二队", "AgreeButton_");
            ClickIn(p, M + "GuildCheckMangerItem", "MemberNameText_", "第三队", "refuseButton_");
            p.Wait(() => MenuPlayer.Find(M + "GuildCheckMangerItem(Clone)") == null);
            Assert.Equal(guild, p.Server.Store.Club(second, stack)["societyId"]);
            Assert.Empty((JsonArray)p.Server.Store.Club(third, stack)["applySocietyInfos"]);
            p.Click(M + "GuildInfoBoard(Clone)/InfoButton_");
            Shows(p, M + "GuildInfoBoard(Clone)/guildBoard_/MemberText_", "成员：2/30");
            int asked = p.Requests("game.societyHandler.getApplyInfoList");
            ClosesAndOpens(p, M, "GuildInfoBoard", "CloseButton_");
            p.Click(M + "GuildInfoBoard(Clone)/ApprovalButton_");
            p.Wait(() => p.Requests("game.societyHandler.getApplyInfoList") > asked);
            TestEngine.RunUntil(() => false, 30);
            Assert.Null(MenuPlayer.Find(M + "GuildCheckMangerItem(Clone)"));   // none left to decide

            // The leader makes the member vice leader, then a member again, then hands the guild over to it.
            p.Click(M + "GuildInfoBoard(Clone)/InfoButton_");
            foreach (var (button, rank) in new[] { ("changeViceLeaderButton_", 2), ("changeNormalButton_", 3), ("changeLeaderButton_", 1) })
            {
                if (mode == CMServerType.KOF) ClickIn(p, "GuildMemberViewItem", "MemberNameText_", "第二队", "ButtonManage_");
                else ClickIn(p, "PRIVORAGuildMemberViewItem", "memberNameText_", "第二队", "buttonManage_");
                p.Click(M + "GuildCheekTip(Clone)/" + button);
                p.Click(M + "ControllableConfirmBoard(Clone)/buttonConfirm_");
                p.Wait(() => MenuPlayer.Find(M + "GuildCheekTip(Clone)") == null);
                TestEngine.RunUntil(() => false, 30);   // the member list drawn again
                Assert.Equal((long)rank, p.Server.Store.Club(second, stack)["societyPrivilegeId"]);
                Assert.Equal(rank, Held(mode, "第二队").member);
            }
            Assert.Equal(3, Held(mode, "").rank);
        }
    }

    // The leader invites, from its approval tab's recommended clubs, the one club with no guild: invite-all has none left
    // to invite, and says so with no second invite. A KOF row shows that club, last in the game an hour and three
    // minutes ago, as just gone, not online.
    [Theory]
    [InlineData(CMServerType.KOF)]
    [InlineData(CMServerType.PRIVORA)]
    public void ALeaderWhoInvitedEachRecommendedClubHasNoneLeftToInviteAll(CMServerType mode)
    {
        string M = mode == CMServerType.KOF ? "" : "PRIVORA";
        Stack stack = StackOf(mode);
        using (var p = new MenuPlayer(mode, c => c["level"] = 15L))
        {
            long second = OtherClub(p, stack, "第二队");
            p.Server.Store.Club(second, stack)["enterGameTime"] = Schema.Date(System.DateTime.Now.AddMinutes(-63));
            p.Server.Store.SaveClub(second, stack);
            MakesAGuild(p, (long)p.Server.Store.Account("device", CMM.current.deviceUniqueIdentifier)["id"], stack, "本地公会");
            p.Click(M + "BtnSocietyBoard");
            Shows(p, M + "GuildInfoBoard(Clone)/guildBoard_/guildName_", "本地公会");
            p.Click(M + "GuildInfoBoard(Clone)/ApprovalButton_");
            p.Click("guildApprovalBoard_/RecommendButton_");
            if (mode == CMServerType.KOF) Shows(p, "GuildNewRecommendItem(Clone)/offLineText", "刚刚");
            ClickIn(p, M + "GuildNewRecommendItem", "memberNameText_", "第二队", "inviteButton_");
            p.Wait(() => Object.FindObjectOfType<FloatMessage>()?.message == "邀请成功！");   // the invite's reply read
            p.Click(M + "GuildNewRecommendBoard(Clone)/btnAllInvite_");
            p.Wait(() => Object.FindObjectOfType<FloatMessage>()?.message == "您已经全部邀请过了");
            Assert.Equal(1, p.Requests("game.societyInviteHandler.inviteClub"));
        }
    }

    // A member's task tab from the guild board lists its guild's tasks as the stand-in sends them (the mode's task
    // table's) and shows one selected; the player takes it on: KOF accepts it, PRIVORA taps its slot, whose reward
    // (the club holds the item it asks for) is taken. Either way the day's remaining tasks count one fewer.
    [Theory]
    [InlineData(CMServerType.KOF)]
    [InlineData(CMServerType.PRIVORA)]
    public void AMembersTaskTabListsItsGuildsTasks(CMServerType mode)
    {
        string M = mode == CMServerType.KOF ? "" : "PRIVORA", T = M + "GuildInfoBoard(Clone)/guildTaskBoard_/";
        Stack stack = StackOf(mode);
        using (var p = new MenuPlayer(mode, c => c["level"] = 15L))
        {
            MakesAGuild(p, OtherClub(p, stack, "第二队"), stack, "二队公会");
            p.Click(M + "BtnSocietyBoard");
            ClickIn(p, M + "GuildInfoItem", "GuildNameText_", "二队公会", "JiaruButton_");
            Shows(p, M + "GuildInfoBoard(Clone)/guildBoard_/guildName_", "二队公会");
            p.Click(M + "GuildInfoBoard(Clone)/TaskButton_");
            Shows(p, T + "selectGuildTask_/NameText_", mode == CMServerType.KOF ? "SocietyTaskRule 1" : "name1");
            Shows(p, T + "LastText_", "剩余执行任务的次数:3/3");
            if (mode == CMServerType.KOF)
            {
                Shows(p, T + "contentTrans_/GuildTaskItem(Clone)/nameText_", "SocietyTaskRule 1");
                p.Click(T + "selectGuildTask_/AcceptButton_");
                p.Wait(() => MenuPlayer.Find(T + "selectGuildTask_/AcceptButton_") == null);
            }
            else
            {
                Shows(p, T + "guildTaskItems (0)/TimesText_", "0/1");
                p.Click(T + "guildTaskItems (0)/selectBtn_");
                Shows(p, T + "guildTaskItems (0)/TimesText_", "1/1");
            }
            Shows(p, T + "LastText_", "剩余执行任务的次数:2/3");
            Assert.Single((JsonArray)p.Club(stack)["taskSocietyDailys"]);
        }
    }

    // PRIVORA: the watch button of a guild in the hall opens that guild's info board, which lists its member; its fund's
    // tip shows (the tip's fade set).
    [Fact]
    public void AnotherGuildsInfoBoardListsItsMember()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA, c => c["level"] = 15L))
        {
            MakesAGuild(p, OtherClub(p, Stack.Privora, "第二队"), Stack.Privora, "二队公会");
            p.Click("PRIVORABtnSocietyBoard");
            ClickIn(p, "PRIVORAGuildInfoItem", "GuildNameText_", "二队公会", "BtnWatch_");
            Shows(p, "PRIVORAGuildOtherInfoBoard(Clone)/list/content/00/memberNameText_", "第二队");
            p.Click("PRIVORAGuildOtherInfoBoard(Clone)/societyMoneyController_/btn_");
            p.Wait(() => Object.FindObjectOfType<FloatTipMessage>()?.GetComponent<CanvasGroup>()?.alpha == 1);
        }
    }

    // A card another member lent to the KOF guild's card rent, borrowed from its row: the club holds it as its borrowed
    // card (the lent card's id past rentIdAdds), and the row shows the club as its borrower.
    [Fact]
    public void AKofMemberBorrowsTheCardAnotherLent()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, c => c["level"] = 15L))
        {
            long other = OtherClub(p, Stack.Kof, "第二队"), guild = MakesAGuild(p, other, Stack.Kof, "二队公会");
            Assert.Equal(200, Send(p, other, Stack.Kof, "game.playerHandler.lendCard", "lendCardId", 1L));
            Assert.Equal(200, Send(p, (long)p.Server.Store.Account("device", CMM.current.deviceUniqueIdentifier)["id"], Stack.Kof, "game.societyHandler.joinSociety", "societyId", guild));
            p.Click("BtnSocietyBoard");
            p.Shown<GuildInfoBoard>();
            p.Click("GuildInfoBoard(Clone)/RentButton");
            Shows(p, "guildRentBoard_/list/content/01/LendName_", "第二队");
            p.Click("guildRentBoard_/list/content/01/RentCardInfo_/askBtn_");
            p.Click("ControllableConfirmBoard(Clone)/buttonConfirm_");
            Shows(p, "guildRentBoard_/list/content/01/BorrowName_", (string)p.Club(Stack.Kof)["name"]);
            Shows(p, "guildRentBoard_/askCount_", "1/2");
            Assert.Equal(new[] { 10001 }, GM.current.playerClub.rentCards.Select(x => x.id));
        }
    }

    // A KOF member with requests left taps the card rent's send button: the request board opens.
    [Fact]
    public void AKofMemberOpensTheCardRequestFromTheRentTab()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, c => c["level"] = 15L))
        {
            long guild = MakesAGuild(p, OtherClub(p, Stack.Kof, "第二队"), Stack.Kof, "二队公会");
            Assert.Equal(200, Send(p, (long)p.Server.Store.Account("device", CMM.current.deviceUniqueIdentifier)["id"], Stack.Kof, "game.societyHandler.joinSociety", "societyId", guild));
            p.Click("BtnSocietyBoard");
            p.Shown<GuildInfoBoard>();
            p.Click("GuildInfoBoard(Clone)/RentButton");
            Shows(p, "guildRentBoard_/askCount_", "2/2");
            p.Click("guildRentBoard_/sendBtn_");
            p.Shown<GuildAskCard>();
        }
    }
}
