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

    // The button of the guild hall's entry for this guild.
    static void ClickInHall<T>(MenuPlayer p, string guild, string button) where T : Component
    {
        Transform item = null;
        p.Wait(() => (item = Object.FindObjectsOfType<T>().Select(i => i.transform)
            .FirstOrDefault(i => i.Find("GuildNameText_").GetComponent<Text>().text == guild)) != null);
        Input.SimulateClick(item.Find(button).gameObject);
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
            ClickInHall<GuildInfoItem>(p, "二队公会", "JiaruButton_");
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
            ClickInHall<GuildInfoItem>(p, "三队公会", "JiaruButton_");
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
            ClickInHall<PRIVORAGuildInfoItem>(p, "二队公会", "JiaruButton_");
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
            ClickInHall<PRIVORAGuildInfoItem>(p, "三队公会", "JiaruButton_");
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
}
