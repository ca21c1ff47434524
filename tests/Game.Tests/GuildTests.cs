using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using GameServer;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A club's life in a guild, in both modes, against the game-server stand-in: the player's club leaves its guild
// (or is put out of it) and joins another; it leads a guild that needs approval, where another club's application
// reaches it and, agreed, makes that club a member, and it renames, dissolves and hands over its guild. The other
// clubs are other accounts' clubs of the stand-in, whose guilds and applications go to the stand-in as their
// client's requests.
public class GuildTests
{
    const string Club = "本地一队";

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

    // Taps the button of the row (a guild of the hall, a member, an application) whose name text is this one.
    static void ClickIn<T>(MenuPlayer p, string nameText, string name, string button) where T : Component
    {
        Transform row = null;
        p.Wait(() => (row = Object.FindObjectsOfType<T>().Select(i => i.transform).LastOrDefault(i => i.Find(nameText).GetComponent<Text>().text == name)) != null);
        Input.SimulateClick(row.Find(button).gameObject);
        TestEngine.RunUntil(() => false, 2);
    }

    // KOF: the club joins another club's guild from the guild hall and leaves it; the guild button then shows the
    // hall, from which it joins a third club's guild; that guild's leader puts it out, and the button shows the hall.
    [Fact]
    public void AKofClubLeavesItsGuildAndJoinsAnother()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, c => c["level"] = 15L))
        {
            long second = OtherClub(p, Stack.Kof, "第二队"), third = OtherClub(p, Stack.Kof, "第三队");
            MakesAGuild(p, second, Stack.Kof, "二队公会");
            MakesAGuild(p, third, Stack.Kof, "三队公会");
            p.Click("BtnSocietyBoard");
            p.Shown<GuildBaseInfoBoard>();
            ClickIn<GuildInfoItem>(p, "GuildNameText_", "二队公会", "JiaruButton_");
            Shows(p, "GuildInfoBoard(Clone)/guildBoard_/guildName_", "二队公会");
            p.Click("GuildInfoBoard(Clone)/guildBoard_/ExitButton_");
            p.Click("ControllableConfirmBoard(Clone)/buttonConfirm_");
            p.Wait(() => Object.FindObjectOfType<GuildInfoBoard>() == null);
            p.Shown<GuildBaseInfoBoard>();
            Assert.Equal(-1L, p.Club(Stack.Kof)["societyId"]);
            Assert.Equal(-1, GM.current.playerClub.societyId);
            Assert.Single((JsonArray)((JsonObject)((JsonArray)p.Server.Store.Lists["kofGuilds"])[0])["members"]);

            // The guild button shows the hall again; the club joins the third club's guild.
            p.Click("GuildBaseInfoBoard(Clone)/closeButton");
            p.Wait(() => Object.FindObjectOfType<GuildBaseInfoBoard>() == null);
            p.Click("BtnSocietyBoard");
            p.Shown<GuildBaseInfoBoard>();
            ClickIn<GuildInfoItem>(p, "GuildNameText_", "三队公会", "JiaruButton_");
            Shows(p, "GuildInfoBoard(Clone)/guildBoard_/guildName_", "三队公会");
            Shows(p, "GuildInfoBoard(Clone)/guildBoard_/MemberText_", "成员：2/30");

            // Its leader puts the club out: the guild button shows the hall.
            Assert.Equal(200, Send(p, third, Stack.Kof, "game.societyHandler.kickClub", "playerId", p.Club(Stack.Kof)["id"]));
            p.Click("GuildInfoBoard(Clone)/CloseButton_");
            p.Wait(() => Object.FindObjectOfType<GuildInfoBoard>() == null);
            p.Click("BtnSocietyBoard");
            p.Shown<GuildBaseInfoBoard>();
            Assert.Equal(-1, GM.current.playerClub.societyId);
        }
    }

    // PRIVORA: the same, from the PRIVORA guild hall.
    [Fact]
    public void APrivoraClubLeavesItsGuildAndJoinsAnother()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            long second = OtherClub(p, Stack.Privora, "第二队"), third = OtherClub(p, Stack.Privora, "第三队");
            MakesAGuild(p, second, Stack.Privora, "二队公会");
            MakesAGuild(p, third, Stack.Privora, "三队公会");
            p.Click("PRIVORABtnSocietyBoard");
            p.Shown<PRIVORAGuildBaseInfoBoard>();
            ClickIn<PRIVORAGuildInfoItem>(p, "GuildNameText_", "二队公会", "JiaruButton_");
            Shows(p, "PRIVORAGuildInfoBoard(Clone)/guildBoard_/guildName_", "二队公会");
            p.Click("PRIVORAGuildInfoBoard(Clone)/guildBoard_/ExitButton_");
            p.Click("PRIVORAControllableConfirmBoard(Clone)/buttonConfirm_");
            p.Wait(() => Object.FindObjectOfType<PRIVORAGuildInfoBoard>() == null);
            p.Shown<PRIVORAGuildBaseInfoBoard>();
            Assert.Equal(-1L, p.Club(Stack.Privora)["societyId"]);
            Assert.Equal(-1, DFCGM.current.PRIVORAPlayerClub.societyId);

            p.Click("PRIVORAGuildBaseInfoBoard(Clone)/closeButton");
            p.Wait(() => Object.FindObjectOfType<PRIVORAGuildBaseInfoBoard>() == null);
            p.Click("PRIVORABtnSocietyBoard");
            p.Shown<PRIVORAGuildBaseInfoBoard>();
            ClickIn<PRIVORAGuildInfoItem>(p, "GuildNameText_", "三队公会", "JiaruButton_");
            Shows(p, "PRIVORAGuildInfoBoard(Clone)/guildBoard_/guildName_", "三队公会");
            Shows(p, "PRIVORAGuildInfoBoard(Clone)/guildBoard_/MemberText_", "成员：2/30");

            Assert.Equal(200, Send(p, third, Stack.Privora, "game.societyHandler.kickClub", "playerId", p.Club(Stack.Privora)["id"]));
            p.Click("PRIVORAGuildInfoBoard(Clone)/CloseButton_");
            p.Wait(() => Object.FindObjectOfType<PRIVORAGuildInfoBoard>() == null);
            p.Click("PRIVORABtnSocietyBoard");
            p.Shown<PRIVORAGuildBaseInfoBoard>();
            Assert.Equal(-1, DFCGM.current.PRIVORAPlayerClub.societyId);
        }
    }

    // KOF: the club leads a guild that needs approval (set on its approval tab); another club's application reaches
    // that tab and, agreed, makes it a member, whom the leader makes vice leader, a member again and then the leader.
    // Before that, the guild renamed shows its new name on the next fetch, and its dissolving shows its cancel.
    [Fact]
    public void AnApplicationToAKofGuildAgreedByItsLeaderMakesAMember()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, c => { c["level"] = 15L; c["diamond"] = 5000L; }))
        {
            long second = OtherClub(p, Stack.Kof, "第二队");
            p.Click("BtnGuild");
            p.Shown<GuildBaseInfoBoard>();
            p.Click("GuildBaseInfoBoard(Clone)/CreateButton_");
            p.Type("GuildCreateBoard(Clone)/GuildNameText_", "本地公会");
            p.Click("GuildCreateBoard(Clone)/CreateButton_");
            p.Click("ConfirmBoard(Clone)/button_");
            p.Shown<GuildInfoBoard>();
            Shows(p, "GuildInfoBoard(Clone)/guildBoard_/guildName_", "本地公会");
            p.Click("GuildInfoBoard(Clone)/ApprovalButton_");
            p.Wait(() => p.Requests("game.societyHandler.getApplyInfoList") == 1);
            TestEngine.RunUntil(() => false, 30);   // the reply read, the tab's toggles set
            p.Click("guildApprovalBoard_/toggleNoNeed_");
            Assert.Equal(1, p.Shown<GuildCheckMangerBoard>().isNeed);
            p.Click("GuildInfoBoard(Clone)/CloseButton_");
            p.Wait(() => Object.FindObjectOfType<GuildInfoBoard>() == null);
            Assert.Equal(1, GM.current.playerClub.society.isApproval);
            long guild = (long)p.Club(Stack.Kof)["societyId"];

            // Renamed, the guild shows its new name on the next fetch; dissolved, it shows its cancel.
            p.Click("BtnSocietyBoard");
            p.Click("GuildInfoBoard(Clone)/guildBoard_/ChangeNameButton_");
            p.Type("GuildChangeName(Clone)/GuildNameText_", "新公会");
            p.Click("GuildChangeName(Clone)/ChangeButton_");
            p.Click("ConfirmBoard(Clone)/button_");
            p.Wait(() => Object.FindObjectOfType<GuildChangeName>() == null);
            p.Click("GuildInfoBoard(Clone)/guildBoard_/dissolvedButton_");
            p.Click("ControllableConfirmBoard(Clone)/buttonConfirm_");
            p.Wait(() => MenuPlayer.Find("GuildInfoBoard(Clone)/guildBoard_/CanceldissolvedButton_") != null);
            p.Click("GuildInfoBoard(Clone)/CloseButton_");
            p.Wait(() => Object.FindObjectOfType<GuildInfoBoard>() == null);
            p.Click("BtnSocietyBoard");
            Shows(p, "GuildInfoBoard(Clone)/guildBoard_/guildName_", "新公会");
            p.Wait(() => MenuPlayer.Find("GuildInfoBoard(Clone)/guildBoard_/CanceldissolvedButton_") != null);
            p.Click("GuildInfoBoard(Clone)/guildBoard_/CanceldissolvedButton_");
            p.Wait(() => MenuPlayer.Find("GuildInfoBoard(Clone)/guildBoard_/dissolvedButton_") != null);
            p.Click("GuildInfoBoard(Clone)/CloseButton_");
            p.Wait(() => Object.FindObjectOfType<GuildInfoBoard>() == null);

            // The other club applies; the leader sees it on the approval tab and agrees.
            Assert.Equal(200, Send(p, second, Stack.Kof, "game.societyHandler.applyForSociety", "societyId", guild));
            p.Click("BtnSocietyBoard");
            p.Shown<GuildInfoBoard>();
            p.Click("GuildInfoBoard(Clone)/ApprovalButton_");
            ClickIn<GuildCheckMangerItem>(p, "MemberNameText_", "第二队", "AgreeButton_");
            p.Wait(() => Object.FindObjectOfType<GuildCheckMangerItem>() == null);
            Assert.Equal(guild, p.Server.Store.Club(second, Stack.Kof)["societyId"]);
            p.Click("GuildInfoBoard(Clone)/InfoButton_");
            Shows(p, "GuildInfoBoard(Clone)/guildBoard_/MemberText_", "成员：2/30");

            // The leader makes the member vice leader, then a member again, then hands the guild over to it.
            foreach (string rank in new[] { "changeViceLeaderButton_", "changeNormalButton_", "changeLeaderButton_" })
            {
                ClickIn<GuildMemberViewItem>(p, "MemberNameText_", "第二队", "ButtonManage_");
                p.Click("GuildCheekTip(Clone)/" + rank);
                p.Click("ControllableConfirmBoard(Clone)/buttonConfirm_");
                p.Wait(() => Object.FindObjectOfType<GuildCheekTip>() == null);
                long expected = rank == "changeViceLeaderButton_" ? 2 : rank == "changeNormalButton_" ? 3 : 1;
                Assert.Equal(expected, p.Server.Store.Club(second, Stack.Kof)["societyPrivilegeId"]);
                Assert.Equal(expected, (long)GM.current.playerClub.society.clubs.Single(m => m.name == "第二队").societyPrivilegeId);
            }
            Assert.Equal(3, GM.current.playerClub.societyPrivilegeId);
        }
    }

    // PRIVORA: the same, on the PRIVORA guild board (the ranks set through its one privilege route).
    [Fact]
    public void AnApplicationToAPrivoraGuildAgreedByItsLeaderMakesAMember()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA, c => c["diamond"] = 5000L))
        {
            long second = OtherClub(p, Stack.Privora, "第二队");
            p.Click("PRIVORABtnSocietyBoard");
            p.Shown<PRIVORAGuildBaseInfoBoard>();
            p.Click("PRIVORAGuildBaseInfoBoard(Clone)/CreateButton_");
            p.Type("PRIVORAGuildCreateBoard(Clone)/GuildNameText_", "本地公会");
            p.Click("PRIVORAGuildCreateBoard(Clone)/CreateButton_");
            p.Click("PRIVORAConfirmBoard(Clone)/button_");
            p.Shown<PRIVORAGuildInfoBoard>();
            Shows(p, "PRIVORAGuildInfoBoard(Clone)/guildBoard_/guildName_", "本地公会");
            p.Click("PRIVORAGuildInfoBoard(Clone)/ApprovalButton_");
            p.Wait(() => p.Requests("game.societyHandler.getApplyInfoList") == 1);
            TestEngine.RunUntil(() => false, 30);
            p.Click("guildApprovalBoard_/toggleNoNeed_");
            Assert.Equal(1, p.Shown<PRIVORAGuildCheckMangerBoard>().isNeed);
            p.Click("PRIVORAGuildInfoBoard(Clone)/CloseButton_");
            p.Wait(() => Object.FindObjectOfType<PRIVORAGuildInfoBoard>() == null);
            Assert.Equal(1, DFCGM.current.PRIVORAPlayerClub.society.isApproval);
            long guild = (long)p.Club(Stack.Privora)["societyId"];

            p.Click("PRIVORABtnSocietyBoard");
            Shows(p, "PRIVORAGuildInfoBoard(Clone)/guildBoard_/guildName_", "本地公会");
            p.Click("PRIVORAGuildInfoBoard(Clone)/guildBoard_/ChangeNameButton_");
            p.Type("PRIVORAGuildChangeName(Clone)/GuildNameText_", "新公会");
            p.Click("PRIVORAGuildChangeName(Clone)/ChangeButton_");
            p.Click("PRIVORAConfirmBoard(Clone)/button_");
            p.Wait(() => Object.FindObjectOfType<PRIVORAGuildChangeName>() == null);
            p.Click("PRIVORAGuildInfoBoard(Clone)/guildBoard_/dissolvedButton_");
            p.Click("PRIVORAControllableConfirmBoard(Clone)/buttonConfirm_");
            p.Wait(() => MenuPlayer.Find("PRIVORAGuildInfoBoard(Clone)/guildBoard_/CanceldissolvedButton_") != null);
            p.Click("PRIVORAGuildInfoBoard(Clone)/CloseButton_");
            p.Wait(() => Object.FindObjectOfType<PRIVORAGuildInfoBoard>() == null);
            p.Click("PRIVORABtnSocietyBoard");
            Shows(p, "PRIVORAGuildInfoBoard(Clone)/guildBoard_/guildName_", "新公会");
            p.Wait(() => MenuPlayer.Find("PRIVORAGuildInfoBoard(Clone)/guildBoard_/CanceldissolvedButton_") != null);
            p.Click("PRIVORAGuildInfoBoard(Clone)/guildBoard_/CanceldissolvedButton_");
            p.Wait(() => MenuPlayer.Find("PRIVORAGuildInfoBoard(Clone)/guildBoard_/dissolvedButton_") != null);

            p.Click("PRIVORAGuildInfoBoard(Clone)/CloseButton_");
            p.Wait(() => Object.FindObjectOfType<PRIVORAGuildInfoBoard>() == null);

            Assert.Equal(200, Send(p, second, Stack.Privora, "game.societyHandler.applyForSociety", "societyId", guild));
            p.Click("PRIVORABtnSocietyBoard");
            Shows(p, "PRIVORAGuildInfoBoard(Clone)/guildBoard_/guildName_", "新公会");
            p.Click("PRIVORAGuildInfoBoard(Clone)/ApprovalButton_");
            ClickIn<PRIVORAGuildCheckMangerItem>(p, "MemberNameText_", "第二队", "AgreeButton_");
            p.Wait(() => Object.FindObjectOfType<PRIVORAGuildCheckMangerItem>() == null);
            Assert.Equal(guild, p.Server.Store.Club(second, Stack.Privora)["societyId"]);
            p.Click("PRIVORAGuildInfoBoard(Clone)/InfoButton_");
            Shows(p, "PRIVORAGuildInfoBoard(Clone)/guildBoard_/MemberText_", "成员：2/30");

            foreach (string rank in new[] { "changeViceLeaderButton_", "changeNormalButton_", "changeLeaderButton_" })
            {
                ClickIn<PRIVORAGuildMemberViewItem>(p, "memberNameText_", "第二队", "buttonManage_");
                p.Click("PRIVORAGuildCheekTip(Clone)/" + rank);
                p.Click("PRIVORAControllableConfirmBoard(Clone)/buttonConfirm_");
                p.Wait(() => Object.FindObjectOfType<PRIVORAGuildCheekTip>() == null);
                TestEngine.RunUntil(() => false, 30);   // the member list drawn again
                long expected = rank == "changeViceLeaderButton_" ? 2 : rank == "changeNormalButton_" ? 3 : 1;
                Assert.Equal(expected, p.Server.Store.Club(second, Stack.Privora)["societyPrivilegeId"]);
                Assert.Equal(expected, (long)DFCGM.current.PRIVORAPlayerClub.society.clubs.Single(m => m.name == "第二队").societyPrivilegeId);
            }
            Assert.Equal(3, DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId);
        }
    }
}
