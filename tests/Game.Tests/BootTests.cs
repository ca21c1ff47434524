using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The launcher job (update/patch, server lists): the start's scene list from scene 0 on, with the CDN on 127.0.0.1.
public class BootTests : System.IDisposable
{
    readonly TestStage stage_ = new TestStage();

    public void Dispose() { stage_.Dispose(); }

    const string ServerColumns = "id\tname\tstate\thost\tport\tserverType\tdebug";
    static readonly string AccountList = BootCdn.Table(ServerColumns, "1\taccount\t1\t127.0.0.1\t1\t1\t3");

    // The first start on this machine (nothing saved from an earlier login), as the player starts it.
    static void FreshStart()
    {
        TestEngine.RunFrames(0);
        PlayerPrefs.DeleteKey("CMUserDiskData");
        Start.Program.RegisterScenes();
        EngineHost.LoadScene(0);
    }

    static Text Label(Component board, string field)
    {
        return board.transform.Find(field).GetComponent<Text>();
    }

    [Fact]
    public void SplashAndUpdateReadTheCdnListsThenTheLogonSceneShowsTheServerOfTheModeOpenStateChose()
    {
        var cdn = new BootCdn();
        try
        {
            cdn.PointGameConfigHere();
            cdn.Files["/launcher/AccountServerList.txt"] = AccountList;
            // A newer version whose update package the CDN does not hold.
            cdn.Files["/launcher/Version.txt"] = BootCdn.Table("majorVer\tminorVer\tcodeVer\tresVer\thost\tiosCDN", "1\t0\t0\t0\t127.0.0.1\t",
                "1\t0\t0\t99\t127.0.0.1:" + cdn.Port + "\tlauncher/Update.zip");
            cdn.Files["/launcher/OpenState.txt"] = BootCdn.Table("FestivalOpenState\tLogGuiYin\tLegalState", "0\t0\t" + (int)OpenState.State.UnLegal);
            cdn.Files["/kof/KOFServerList.txt"] = BootCdn.Table(ServerColumns, "7\tKOF-7\t1\t127.0.0.1\t1\t0\t3");
            cdn.Files["/privora/PRIVORAServerList.txt"] = BootCdn.Table(ServerColumns, "9\tPRIVORA-9\t1\t127.0.0.1\t1\t1\t3");
            FreshStart();
            Assert.True(TestEngine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1), "the UpgradeApp scene");
            UICanvasStay stay = CMM.current.uiStay;

            LoginBoard board = null;
            Assert.True(TestEngine.RunUntil(() =>
            {
                board = SceneManager.GetActiveScene().buildIndex == 2 && CMM.current.ui ? CMM.current.ui.GetComponentInChildren<LoginBoard>() : null;
                return board != null && Label(board, "serverNameText_").text != "";
            }, 5000), "the Logon scene with its server label");

            // UnLegal in the CDN's OpenState picks the KOF mode, so the label names the KOF list's server.
            Assert.Equal(CMServerType.KOF, CMM.current.currentServerType);
            Assert.Equal("<color=#FFFFFF>KOF-7</color>", Label(board, "serverNameText_").text);
            Assert.Equal("PRIVORA-9", CMM.current.privoraServer.name);
            // The account list's debug column (3, Http) is the state the launcher runs in: no gate socket.
            Assert.True(CMM.current.getDebugState());
            Assert.Subset(new HashSet<string>(cdn.Requested), new HashSet<string>(cdn.Files.Keys));
            Assert.Empty(CMM.current.ui.GetComponentsInChildren<CMServerErrorBoard>());
            // The package that failed to download is not saved as applied, so the next start fetches it again.
            Assert.NotEqual(99, CMM.current.currentVersion.resVer);
            // The stay canvas is kept from the Splash into the Logon scene.
            Assert.True(stay);
            Assert.Same(stay, CMM.current.uiStay);
        }
        finally
        {
            cdn.Dispose();
            cdn.RestoreGameConfig();
        }
    }

    [Fact]
    public void UpdateShowsServerError478AndStaysWhenTheCdnGoesAwayAfterTheSplash()
    {
        var cdn = new BootCdn();
        try
        {
            cdn.PointGameConfigHere();
            cdn.Files["/launcher/AccountServerList.txt"] = AccountList;
            FreshStart();
            Assert.True(TestEngine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1), "the UpgradeApp scene");
            cdn.Dispose();

            CMServerErrorBoard error = null;
            Assert.True(TestEngine.RunUntil(() => (error = CMM.current.ui.GetComponentInChildren<CMServerErrorBoard>()) != null, 5000), "the error board");
            // The message comes from the status table shipped with the game, the CDN's copy being out of reach.
            Assert.Equal("无法获取服务器信息，请检查网络", Label(error, "text_").text);
            TestEngine.RunFrames(120);
            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
            Assert.Single(CMM.current.ui.GetComponentsInChildren<CMServerErrorBoard>());
        }
        finally
        {
            cdn.Dispose();
            cdn.RestoreGameConfig();
        }
    }
}
