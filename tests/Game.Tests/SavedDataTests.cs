using System.Linq;
using System.Runtime.Serialization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The data the game keeps on the device, DES-encrypted in PlayerPrefs with the keys its classes hold: the
// launcher's (CMDiskDataBase: last login, login history, agreement) and the two modes' settings
// (DiskDataBase for KOF, PRIVORADiskDataBase), saved and read back through the game's own classes and
// screens.
public class SavedDataTests : System.IDisposable
{
    readonly TestStage stage_ = new TestStage();

    public void Dispose() { stage_.Dispose(); }

    [Fact]
    public void LoginBoxFillsInTheSavedLoginAndListsSavedAccountsNewestFirst()
    {
        ScreensSetup.Canvas();
        // What LoginBoard saves after a sign-in: the last login, and the history of account and phone logins.
        new CMUserDiskData { uname = "alice", phoneNumber = "13800000001", type = CMLoginType.Account }.save();
        new CMUserDiskLoginData
        {
            loginData = new[]
            {
                new CMLoginData { name = "bob", type = CMLoginType.Account, tk = "t1", time = "636000000000000001" },
                new CMLoginData { phoneNumber = "13800000001", type = CMLoginType.Phone, tk = "t2", time = "636000000000000002" },
                new CMLoginData { name = "alice", type = CMLoginType.Account, tk = "t3", time = "636000000000000003" },
            }
        }.save();
        Assert.DoesNotContain("alice", PlayerPrefs.GetString("CMUserDiskData"));   // kept encrypted

        LoginBox box = ScreensSetup.OpenLoginBox();
        InputField name = ScreensSetup.Field<InputField>(box, "userNameText_");
        Assert.Equal("alice", name.text);
        Assert.Equal("13800000001", ScreensSetup.Field<InputField>(box, "PhoneText_").text);
        LoginBoxName[] accounts = ScreensSetup.Field<Transform>(box, "AccountListContent").GetComponentsInChildren<LoginBoxName>(true);
        Assert.Equal(new[] { "alice", "bob" }, accounts.Select(a => ScreensSetup.Field<Text>(a, "text_").text));
        Assert.Single(ScreensSetup.Field<Transform>(box, "PhoneListContent").GetComponentsInChildren<LoginBoxName>(true));

        // Picking a saved account puts it in with the masked password, which signs in by its saved token.
        ScreensSetup.Field<Button>(box, "AccountListBtn").onClick.Invoke();
        ScreensSetup.Field<Button>(accounts[1], "Button_").onClick.Invoke();
        Assert.Equal("bob", name.text);
        Assert.Equal("******", ScreensSetup.Field<InputField>(box, "passwordText_").text);
        Assert.False(ScreensSetup.Field<GameObject>(box, "AccountListBoard").activeSelf);
        Object.DestroyImmediate(box.gameObject);
    }

    [Fact]
    public void AgreementTickIsSavedAndNeverSavedReadsAsUnticked()
    {
        ScreensSetup.Canvas();
        PlayerPrefs.DeleteKey("CMOtherData");
        LoginBox box = ScreensSetup.OpenLoginBox();
        GameObject tip = ScreensSetup.Field<GameObject>(box, "tipText_");
        Assert.False(box.pactToggle_.isOn);
        Assert.True(tip.activeSelf);

        box.pactToggle_.isOn = true;   // the player ticks the agreement
        Assert.False(tip.activeSelf);
        Object.DestroyImmediate(box.gameObject);

        box = ScreensSetup.OpenLoginBox();
        Assert.True(box.pactToggle_.isOn);
        Assert.False(ScreensSetup.Field<GameObject>(box, "tipText_").activeSelf);
        Object.DestroyImmediate(box.gameObject);
    }

    [Fact]
    public void UnreadableSavedLoginLeavesTheLoginBoxEmptyAndEachFactoryRefusesIt()
    {
        ScreensSetup.SignedIn();
        // Text the game did not write with the mode's key (changed by hand, or written by another key).
        string written = StringEncryption.EncryptDES("{\"uname\":\"alice\"}", "OTHERKEY");
        PlayerPrefs.SetString("CMUserDiskData", written);
        LoginBox box = ScreensSetup.OpenLoginBox();
        Assert.Equal("", ScreensSetup.Field<InputField>(box, "userNameText_").text);
        Assert.Equal(!box.pactToggle_.isOn, ScreensSetup.Field<GameObject>(box, "tipText_").activeSelf);   // the rest still opens
        Object.DestroyImmediate(box.gameObject);

        Assert.Throws<SerializationException>(() => CMDiskDataFactory.createFromDisk<CMUserDiskData>("CMUserDiskData"));
        PlayerPrefs.SetString(ScreensSetup.Player + "_SysDiskData", "not saved by the game");
        Assert.Throws<SerializationException>(() => DiskDataFactory.createFromDisk<SysDiskData>(ScreensSetup.Player + "_SysDiskData"));
        PlayerPrefs.SetString(ScreensSetup.Player + "_PRIVORASysDiskData", written);
        Assert.Throws<SerializationException>(() => PRIVORADiskDataFactory.createFromDisk<PRIVORASysDiskData>(ScreensSetup.Player + "_PRIVORASysDiskData"));
        PlayerPrefs.DeleteKey("CMUserDiskData");
        PlayerPrefs.DeleteKey(ScreensSetup.Player + "_SysDiskData");
        PlayerPrefs.DeleteKey(ScreensSetup.Player + "_PRIVORASysDiskData");
    }

    [Fact]
    public void LauncherTakesTheSoundSwitchesFromKofSettingsElsePrivoraSettingsElseOn()
    {
        ScreensSetup.SignedIn();
        string player = ScreensSetup.Player;
        PlayerPrefs.DeleteKey(player + "_SysDiskData");
        PlayerPrefs.DeleteKey(player + "_PRIVORASysDiskData");
        CMM.current.backgroudMusic.enabled = false;
        CheckDiskData();
        Assert.True(CMM.current.backgroudMusic.enabled && CMM.current.soundEffect.enabled);   // never saved: on

        // 0 is on, 1 is off (SoundPlay), as the settings boards save them.
        new PRIVORASysDiskData { flagOfBackgroudMusic = 1, flagOfsoundEffect = 0 }.saveResponse(player);
        CheckDiskData();
        Assert.False(CMM.current.backgroudMusic.enabled);
        Assert.True(CMM.current.soundEffect.enabled);

        new SysDiskData { flagOfBackgroudMusic = 0, flagOfsoundEffect = 1 }.saveResponse(player);
        CheckDiskData();
        Assert.True(CMM.current.backgroudMusic.enabled);
        Assert.False(CMM.current.soundEffect.enabled && CMM.current.commentary.enabled);

        PlayerPrefs.DeleteKey(player + "_SysDiskData");
        PlayerPrefs.DeleteKey(player + "_PRIVORASysDiskData");
        CheckDiskData();
    }

    // As LoginBoard.Start does for the saved login, before the login screen plays its music.
    static void CheckDiskData()
    {
        CMM.current.CheckDiskData(ScreensSetup.Channel, ScreensSetup.Area, ScreensSetup.Account);
    }
}
