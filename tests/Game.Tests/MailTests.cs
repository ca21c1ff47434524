using System.Linq;
using GameServer;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The mail board of each mode's main menu against the game-server stand-in: a plain system mail read and closed is
// gone when the board opens again, the read mails cleared, the attachments claimed; a mail written on the send-mail
// board arrives in the other club's mails.
public class MailTests
{
    static JsonObject J(params object[] kv) { return PomeloServer.Json(kv); }

    // The mails as the seeds hold them: a plain system mail and one with 500 money attached; more after them.
    static JsonArray Mails(params JsonObject[] more)
    {
        var mails = new JsonArray { J("id", 1L, "sendName", "系统", "title", "欢迎", "content", "欢迎来到本地服务器。", "accessory", new JsonArray(), "state", 0L, "type", 0L),
            J("id", 2L, "sendName", "系统", "title", "补偿", "content", "请收下", "accessory", new JsonArray { J("id", 1L, "type", 1L, "number", 500L) }, "state", 0L, "type", 0L) };
        mails.AddRange(more);
        return mails;
    }

    static string Title(Component item) { return item.transform.Find("titleText_").GetComponent<Text>().text; }

    // The titles of the mail board's list.
    static string[] Listed<T>() where T : Component { return Object.FindObjectsOfType<T>().Select(Title).OrderBy(t => t).ToArray(); }

    static long[] Stored(JsonObject club) { return ((JsonArray)club["mails"]).Cast<JsonObject>().Select(m => (long)m["id"]).OrderBy(i => i).ToArray(); }

    // The player taps the listed mail of that title.
    static void Open<T>(string title) where T : Component
    {
        Input.SimulateClick(Object.FindObjectsOfType<T>().First(i => Title(i) == title).transform.Find("mailItemButton_").gameObject);
        TestEngine.RunUntil(() => false, 2);
    }

    // The mode's ("" KOF, "PRIVORA") board opened from the menu, the plain mail (欢迎, id 1) opened and closed: it
    // leaves the club and the open board's list, and the board closed and opened again lists the other two.
    static void ReadAndClose<TBoard, TItem, TConfirm>(MenuPlayer p, string mode, Stack stack, params string[] others)
        where TBoard : Component where TItem : Component where TConfirm : Component
    {
        p.Click(mode + "BtnMail");
        p.Wait(() => Listed<TItem>().Length == 3);
        Open<TItem>("欢迎");
        p.Click(mode + "SysMailItemConfirm(Clone)/closeButton_");
        p.Wait(() => Object.FindObjectOfType<TConfirm>() == null && Object.FindObjectOfType<TBoard>() != null);
        p.Wait(() => Listed<TItem>().SequenceEqual(others));
        Assert.Equal(new[] { 2L, 3L }, Stored(p.Club(stack)));
        p.Click(mode + "SysMailBoard(Clone)/closeButton");
        p.Wait(() => Object.FindObjectOfType<TBoard>() == null);
        p.Click(mode + "BtnMail");
        p.Wait(() => Listed<TItem>().Length == 2);
        Assert.Equal(others, Listed<TItem>());
    }

    // The plain mail closed is read and deleted; a read guild mail (kept when read) goes with the clear-read button.
    [Fact]
    public void KofPlainMailReadAndClosedIsGoneWhenTheBoardOpensAgain()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, c => c["mails"] = Mails(J("id", 3L, "sendName", "公会", "content", "集合", "accessory", new JsonArray(), "state", 1L, "type", 2L))))
        {
            ReadAndClose<SysMailBoard, SysMailItem, SysMailItemConfirm>(p, "", Stack.Kof, "补偿", "集合");
            p.Click("SysMailBoard(Clone)/clearReadMailBtn_");
            p.Wait(() => Listed<SysMailItem>().Length == 1);
            Assert.Equal(new[] { 2L }, Stored(p.Club(Stack.Kof)));
        }
    }

    // The same in PRIVORA; a claimed mail leaves the client's list at once (the reply names it), and the claim-all
    // button takes the rest.
    [Fact]
    public void PrivoraPlainMailReadAndClosedIsGoneWhenTheBoardOpensAgain()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA, c => c["mails"] = Mails(J("id", 3L, "sendName", "系统", "title", "礼包", "content", "",
            "accessory", new JsonArray { J("id", 1L, "type", 1L, "number", 300L) }, "state", 0L, "type", 0L))))
        {
            ReadAndClose<PRIVORASysMailBoard, PRIVORASysMailItem, PRIVORASysMailItemConfirm>(p, "PRIVORA", Stack.Privora, "礼包", "补偿");
            Open<PRIVORASysMailItem>("补偿");
            p.Click("PRIVORASysMailItemConfirm(Clone)/confirmButton_");
            p.Shown<PRIVORACommonConfirmBoard>();
            Assert.Equal(new[] { 3 }, DFCGM.current.PRIVORAPlayerClub.mails.Select(m => m.id));
            p.Click("PRIVORACommonConfirmBoard(Clone)/confirmButton_");
            p.Click("PRIVORASysMailBoard(Clone)/btnAllRecive_");
            p.Wait(() => DFCGM.current.PRIVORAPlayerClub.mails.Length == 0 && DFCGM.current.PRIVORAPlayerClub.money == 10800);
            Assert.Empty(Stored(p.Club(Stack.Privora)));
        }
    }

    // A player's mail answered from its reply button: the text written on the send-mail board arrives in the sender's
    // club (the next account's club of the store) as a player's mail from this club; the mail answered is kept read.
    [Fact]
    public void PrivoraMailSentFromTheSendBoardArrivesInTheOtherClubsMails()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA, c => c["mails"] = new JsonArray { J("id", 1L, "type", 1L, "sendId", (long)c["id"] + 1, "sendName", "远方球队",
            "content", "你好", "accessory", new JsonArray(), "state", 0L) }))
        {
            long own = (long)p.Club(Stack.Privora)["id"], other = (long)p.Server.Store.NewAccount("device", "other")["id"];
            Assert.Equal(own + 1, other);
            JsonObject otherClub = p.Server.Store.Club(other, Stack.Privora);
            otherClub["name"] = "远方球队";
            p.Server.Store.SaveClub(other, Stack.Privora);

            p.Click("PRIVORABtnMail");
            p.Click("mailItemButton_");
            p.Click("PRIVORASysMailItemConfirm(Clone)/callBackButton_");
            p.Shown<PRIVORASysSendMailItem>();
            p.Type("PRIVORASysSendMailItem(Clone)/msg_", "明天见");
            p.Click("PRIVORASysSendMailItem(Clone)/sendBtn_");
            p.Wait(() => Object.FindObjectOfType<PRIVORASysSendMailItem>() == null);
            JsonObject mail = ((JsonArray)otherClub["mails"]).Cast<JsonObject>().Last();
            Assert.Equal(new object[] { 1L, own, "本地一队", "明天见", 0L }, new[] { "type", "sendId", "sendName", "content", "state" }.Select(k => mail[k]));
            Assert.Equal(1L, ((JsonArray)p.Club(Stack.Privora)["mails"]).Cast<JsonObject>().Single()["state"]);
        }
    }
}
