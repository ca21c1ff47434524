using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using GameServer;
using SimpleJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The login kinds of the Logon screen and the entry to each mode against the game-server stand-in
// (stubs/GameServer), started in-process on free ports with a data folder of its own: the start boots from scene 0
// through the stand-in's CDN to the Logon scene, the player taps the screens' own buttons and types into their
// fields, and each login reaches the stand-in's account server and comes back filled into the launcher (the
// account the stand-in keeps, the login kind, the enter-game state); entering a mode reaches its game server and
// comes back as the club the stand-in keeps.
public class LoginTests : IDisposable
{
    readonly TestStage stage_ = new TestStage();
    readonly string data_ = Path.Combine(Path.GetTempPath(), "standin-" + Environment.ProcessId + "-" + Guid.NewGuid().ToString("N"));
    readonly ConcurrentQueue<string> log_ = new ConcurrentQueue<string>();
    static readonly ConcurrentQueue<string> gameLog_ = new ConcurrentQueue<string>();

    static LoginTests()
    {
        Application.logMessageReceivedThreaded += (c, st, t) => { if (t == LogType.Exception || t == LogType.Error) gameLog_.Enqueue(t + ": " + c + "\n" + st); };
    }
    readonly StandIn server_;
    LoginBoard board_;
    LoginBox box_;

    public LoginTests()
    {
        server_ = new StandIn(data_) { Log = log_.Enqueue };
        BootCdn.PointGameConfigAt(server_.Cdn.Port, "windows");
        Boot();
    }

    // A first start on this machine (nothing saved from an earlier login), from scene 0 to the Logon scene.
    void Boot()
    {
        CMPomeloManager.current.ClearAllMessage();   // no request of an earlier job is left waiting
        PlayerPrefs.DeleteKey("CMUserDiskData");
        EngineHost.LoadScene(0);
        LoginBox box = null;
        Wait(() => SceneManager.GetActiveScene().buildIndex == 2 && CMM.current.ui != null && (box = CMM.current.ui.GetComponentInChildren<LoginBox>()) != null && box != box_);
        box_ = box;
        board_ = CMM.current.ui.GetComponentInChildren<LoginBoard>();
        TestEngine.RunFrames(2);   // their Start wires the buttons
    }

    public void Dispose()
    {
        PRIVORAPomeloManager.current.DisconnectByManual();   // the kept PRIVORA connection goes with the stand-in
        PRIVORAPomeloManager.current.ClearAllMessage();
        CCPomeloManager.current.ClearAllMessage();
        CMPomeloManager.current.ClearAllMessage();
        server_.Dispose();
        BootCdn.RestoreShippedConfig();
        stage_.Dispose();
        Directory.Delete(data_, true);
    }

    void Wait(Func<bool> condition)
    {
        if (!TestEngine.RunUntilAnswered(condition, 5000))
            throw new Xunit.Sdk.XunitException("timed out; stand-in log:\n" + string.Join("\n", log_) + "\ngame errors:\n" + string.Join("\n", gameLog_.TakeLast(5)));
    }

    static T Field<T>(object board, string name)
    {
        for (Type t = board.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (f != null) return (T)f.GetValue(board);
        }
        throw new MissingFieldException(board.GetType().Name, name);
    }

    // The player taps a board's button (or toggle), or types into its input field, through the engine's input.
    static void Press(object board, string button)
    {
        Input.SimulateClick(Field<Component>(board, button).gameObject);
        TestEngine.RunFrames(1);
    }

    static void Enter(object board, string field, string text)
    {
        Input.SimulateTyping(Field<InputField>(board, field).gameObject, text);
        TestEngine.RunFrames(1);
    }

    T Shown<T>() where T : Component
    {
        T board = null;
        Wait(() => (board = UnityEngine.Object.FindObjectOfType<T>()) != null);
        TestEngine.RunFrames(1);   // its Start wires the buttons
        return board;
    }

    // Logged in: the Logon board has swapped the login box for the enter-game buttons.
    bool LoggedIn(CMLoginType kind)
    {
        return CMM.current.loginType == kind && Field<GameObject>(board_, "enterGameButtonBoard_").activeSelf && !Field<GameObject>(board_, "loginBoxBoard_").activeSelf;
    }

    // A visitor login, the login notice (over the Logon board) closed, then the Logon board's enter button.
    void EnterAsVisitor()
    {
        Press(box_, "FastButton_");
        Wait(() => LoggedIn(CMLoginType.Visitor) && !CMPomeloManager.current.busy);
        Press(Shown<LoginGameNoticeBoard>(), "confirmButton_");
        Wait(() => board_.gameObject.activeInHierarchy);
        Press(board_, "enterGameButton_");
    }

    // A visitor is one account per device; the enter button then signs it in to the chosen server (PRIVORA, as
    // the served open state picks on a first start): the token the game servers know the account by, and the
    // PRIVORA server's own port.
    [Fact]
    public void VisitorLoginIsTheDevicesAccountAndSignsInToTheGameServer()
    {
        EnterAsVisitor();
        JsonObject account = server_.Store.Account("device", CMM.current.deviceUniqueIdentifier);
        Assert.Equal(account["cuid"], CMM.current.getCuid());
        Wait(() => CMM.current.user != null && !string.IsNullOrEmpty(CMM.current.user.tk));
        Assert.Equal(CMServerType.PRIVORA, CMM.current.currentServerType);
        Assert.Equal(0, CMM.current.user.errorCode);
        Assert.Equal((long)account["id"], (long)CMM.current.user.accountId);
        Assert.Equal((long)account["id"], (long)server_.Store.Token(CMM.current.user.tk)["account"]);
        Assert.Equal(server_.Privora.Port.ToString(), CMM.current.user.gameServerPort);
    }

    // Registering with no name is refused with the board's own message; registering makes the account (agreement
    // signed); a second registration of the name and a wrong password are refused with the status table's codes;
    // the right password logs the account in, and the real name the login then asks for certifies it.
    [Fact]
    public void RegisteredAccountLogsInWithItsPasswordOnly()
    {
        Press(box_, "registerButton_");
        Press(Shown<AccountRegisterBoard>(), "btnRegister_");
        Assert.Equal("用户名为空！", UnityEngine.Object.FindObjectOfType<FloatMessage>().message);
        Register("player01", "secret1");
        Wait(() => server_.Store.Account("name", "player01") != null && (long)server_.Store.Account("name", "player01")["agreed"] == 1);
        JsonObject account = server_.Store.Account("name", "player01");

        Register("player01", "other12");
        var error = Shown<CMServerErrorBoard>();
        Assert.Equal(Cdn.NameTaken, Field<int>(error, "code_"));
        Assert.Equal("用户名已被注册", Field<Text>(error, "text_").text);
        Press(error, "button_");
        Wait(() => UnityEngine.Object.FindObjectOfType<CMServerErrorBoard>() == null);

        Enter(box_, "userNameText_", "player01");
        Enter(box_, "passwordText_", "wrong12");
        Press(box_, "loginButton_");
        error = Shown<CMServerErrorBoard>();
        Assert.Equal(Cdn.WrongPassword, Field<int>(error, "code_"));
        Press(error, "button_");
        Wait(() => CMM.current.channelNewData.errorCode == Cdn.WrongPassword);
        TestEngine.RunFrames(30);   // the box takes clicks again once the refused login is over
        Assert.True(Field<GameObject>(board_, "loginBoxBoard_").activeSelf);

        Enter(box_, "passwordText_", "secret1");
        Press(box_, "loginButton_");
        Wait(() => LoggedIn(CMLoginType.Account));
        Assert.Equal(account["cuid"], CMM.current.getCuid());
        Assert.False(CMM.current.realNameCertify);
        var identity = Shown<PRIVORAIdentityBindingBoard>();
        Enter(identity, "idText_", "110101199001011234");
        Enter(identity, "nameText_", "张三");
        Press(identity, "btnBind_");
        Wait(() => CMM.current.realNameCertify);
        Assert.Equal(true, account["certified"]);
    }

    // The login box's register button opens the register board, which the player fills in and confirms.
    void Register(string name, string password)
    {
        foreach (var open in UnityEngine.Object.FindObjectsOfType<AccountRegisterBoard>()) Press(open, "btnClose_");
        Press(box_, "registerButton_");
        var register = Shown<AccountRegisterBoard>();
        Enter(register, "account_", name);
        Enter(register, "inputPassWord_", password);
        Enter(register, "inputPassWordAgain_", password);
        Press(register, "btnRegister_");
    }

    // The phone login: the stand-in makes the SMS code and prints it; the player types it in, ticks the
    // agreement and logs in, which makes a new, not yet certified account for the number.
    [Fact]
    public void PhoneLoginWithTheSentSmsCodeMakesTheNumbersAccount()
    {
        Enter(box_, "PhoneText_", "13800000000");
        Press(box_, "VerificationButton_");
        string printed = null;
        Wait(() => (printed = log_.FirstOrDefault(l => l.StartsWith("SMS code for 13800000000: "))) != null);
        string code = printed.Substring(printed.LastIndexOf(' ') + 1);
        Wait(() => CMM.current.smscodeData != null && CMM.current.smscodeData.smscode == code);

        Enter(box_, "VerificationText_", code);
        Press(box_, "pactToggle_");
        Press(box_, "loginPhoneButton_");
        Wait(() => LoggedIn(CMLoginType.Phone));
        JsonObject account = server_.Store.Account("phone", "13800000000");
        Assert.Equal(account["cuid"], CMM.current.getCuid());
        Assert.Equal(1, CMM.current.channelPhoneData.registerState);
        Assert.False(CMM.current.realNameCertify);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<PRIVORAIdentityBindingBoard>());
    }

    // Entry to the PRIVORA mode (the served open state's choice on a first start): signed in through the Logon
    // board's enter button, the stand-in answers the entry and then pushes the club, which the client enters into
    // the PRIVORA community; the new club starts in the guide, whose first board names it.
    [Fact]
    public void VisitorEntersThePrivoraModeAsANewClubAndNamesIt()
    {
        EnterAsVisitor();
        Wait(() => SceneManager.GetActiveScene().buildIndex == (int)CMSceneLevel.PRIVORACommunity && DFCGM.current.entryGameBack);
        JsonObject club = server_.Store.Club((long)CMM.current.user.accountId, Stack.Privora);
        Assert.Equal((long)club["id"], (long)DFCGM.current.PRIVORAPlayerClub.id);
        Assert.Equal(16, DFCGM.current.PRIVORAPlayerClub.cards.Length);
        Assert.False(DFCGM.current.PRIVORAPlayerClub.passGuide(1));

        var naming = Shown<PRIVORAGuideNameBoard>();
        Enter(naming, "clubNameText_", "本地一队");
        Press(naming, "changeClubNameButton_");
        Shown<PRIVORAGuideClubBadgeBoard>();
        Assert.Equal("本地一队", club["name"]);
        Assert.Equal("本地一队", DFCGM.current.PRIVORAPlayerClub.name);
        Assert.True(DFCGM.current.PRIVORAPlayerClub.passGuide(1));
    }

    // Entry to the KOF mode (an open state that sends a first start there): the whole club comes back from
    // entryGame, and a new club plays the guide match.
    [Fact]
    public void VisitorEntersTheKofModeAsANewClubIntoTheGuideMatch()
    {
        server_.Cdn.Files["/windows/OpenState.txt"] = Cdn.Table("FestivalOpenState\tLogGuiYin\tLegalState", "0\t0\t" + (int)OpenState.State.UnLegal);
        Boot();
        EnterAsVisitor();
        Wait(() => GM.current.playerClub != null && SceneManager.GetActiveScene().buildIndex == (int)CMSceneLevel.CoreGame);
        JsonObject club = server_.Store.Club((long)CMM.current.user.accountId, Stack.Kof);
        Assert.Equal(CMServerType.KOF, CMM.current.currentServerType);
        Assert.Equal((long)club["id"], (long)GM.current.playerClub.id);
        Assert.Equal(16, GM.current.playerClub.cards.Length);
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 }, GM.current.playerClub.lineup.cardStartingIds);
        Assert.True(GM.current.playerClub.isNewClub());
        Assert.Equal(MatchType.Guide, CoreGameManager.currentMatchType);
    }
}
