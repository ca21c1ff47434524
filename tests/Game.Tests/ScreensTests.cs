using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs that work on the device alone: the settings boards (job 35: language, screen mode, boss key; the KOF
// settings' pages and sound), the confirm board and the floating message that the jobs ask and tell with,
// shown the way the game shows them and driven through their buttons and frames.
public class ScreensTests : System.IDisposable
{
    readonly TestStage stage_ = new TestStage();

    public void Dispose() { stage_.Dispose(); }

    const string SysKey = "_PRIVORASysDiskData";

    [Fact]
    public void LanguageBoardListsTheConfiguredLanguagesAndPickingOneSwitchesTheGameToIt()
    {
        ScreensSetup.Canvas();
        CMLanguage[] languages = CMEntityFactory.createBySource<CMLanguage>("CMData/CMConfig/CMLanguage");
        CMLanguage other = languages.First(l => l.systemLanguage != (int)SystemLanguage.Chinese);
        CMM.current.useSystemLanguage = SystemLanguage.Chinese;
        try
        {
            // As PRIVORASetBoard.onLanguageClick opens it: one item a language, the one in use can't be picked.
            PRIVORALanguageBoard board = CMM.current.ui.show<PRIVORALanguageBoard>("Prefabs/UI/Set/");
            TestEngine.RunFrames(1);
            PRIVORALanguageBoardItem[] items = board.context_.GetComponentsInChildren<PRIVORALanguageBoardItem>();
            Assert.Equal(languages.Select(l => l.name), items.Select(i => i.nameTxt_.text));
            Assert.Equal(languages.Select(l => l.systemLanguage != (int)SystemLanguage.Chinese), items.Select(i => i.buyItemButton_.interactable));

            items[System.Array.IndexOf(languages, other)].buyItemButton_.onClick.Invoke();
            Assert.Equal((SystemLanguage)other.systemLanguage, CMM.current.useSystemLanguage);
            Assert.Equal(CMSceneLevel.PRIVORALoading, CMM.current.CurrentSceneLevel);   // the menu reloads
            CMM.current.useSystemLanguage = SystemLanguage.Chinese;                      // the next start reads it
            CMM.current.loadLocalSystemData();
            Assert.Equal((SystemLanguage)other.systemLanguage, CMM.current.useSystemLanguage);
            ScreensSetup.EndSceneLoad();
        }
        finally
        {
            CMM.current.useSystemLanguage = SystemLanguage.Chinese;
        }
    }

    [Fact]
    public void ResolutionBoardSwitchesTheScreenModeAndSavesItForTheNextOpening()
    {
        ScreensSetup.SignedIn();
        Screen.SetResolution(1280, 720, false);
        new PRIVORASysDiskData { flagOfFullScreen = 0 }.saveResponse(ScreensSetup.Player);
        try
        {
            // Windowed, as saved; the player opens the choice, picks full screen and confirms.
            PRIVORASetResolutionBoard board = OpenResolutionBoard(out Toggle[] toggles);
            Text label = ScreensSetup.Field<Text>(board, "selectToggleText2_");
            GameObject choices = ScreensSetup.Field<GameObject>(board, "togglesBG2_");
            Assert.Equal("窗 口", label.text);
            Assert.True(toggles[0].isOn);
            ScreensSetup.Field<Button>(board, "selectToggleBtn2_").onClick.Invoke();
            Assert.True(choices.activeSelf);
            toggles[0].isOn = false;
            toggles[1].isOn = true;
            board.SetPlaceTxt2();   // what the prefab's toggles call on a change
            Assert.Equal("全 屏", label.text);
            Assert.False(choices.activeSelf);
            ScreensSetup.Field<Button>(board, "confirmButton_").onClick.Invoke();
            Assert.True(Screen.fullScreen);
            Assert.True(board == null);

            // Opened again it shows the saved full screen; back to a window: 1920x1080.
            board = OpenResolutionBoard(out toggles);
            Assert.Equal("全 屏", ScreensSetup.Field<Text>(board, "selectToggleText2_").text);
            Assert.True(toggles[1].isOn);
            toggles[1].isOn = false;
            toggles[0].isOn = true;
            board.SetPlaceTxt2();
            ScreensSetup.Field<Button>(board, "confirmButton_").onClick.Invoke();
            Assert.False(Screen.fullScreen);
            Assert.Equal(1920, Screen.width);
            Assert.Equal(1080, Screen.height);
            Assert.Equal(0, LoadSysDiskData().flagOfFullScreen);
        }
        finally
        {
            Screen.fullScreen = true;
        }
    }

    // As PRIVORASetBoard.onResolutionClick opens it with the settings it loaded from disk. The prefab's
    // mode choice holds two toggles (window, full screen) under the toggle group.
    static PRIVORASetResolutionBoard OpenResolutionBoard(out Toggle[] toggles)
    {
        PRIVORASetResolutionBoard board = CMM.current.ui.showPRIVORAScale<PRIVORASetResolutionBoard>("Prefabs/UI/Set/");
        board.loadData(LoadSysDiskData());
        PRIVORAToggleGroupController group = ScreensSetup.Field<PRIVORAToggleGroupController>(board, "toggles2_");
        toggles = ScreensSetup.Children(group, 2, typeof(RectTransform), typeof(Toggle)).Select(g => g.GetComponent<Toggle>()).ToArray();
        ScreensSetup.SetField(group, "toggles_", toggles);
        TestEngine.RunFrames(1);
        return board;
    }

    static PRIVORASysDiskData LoadSysDiskData()
    {
        return PRIVORADiskDataFactory.createFromDisk<PRIVORASysDiskData>(ScreensSetup.Player + SysKey);
    }

    [Fact]
    public void BossKeyBoardSavesTheSwitchThatTheGameReadsAtTheNextLogin()
    {
        ScreensSetup.SignedIn();
        PlayerPrefs.DeleteKey(ScreensSetup.Player + SysKey);
        DFCGM.current.CheckDiskData(ScreensSetup.Channel, ScreensSetup.Area, ScreensSetup.Account);   // first login: defaults saved
        DFCGM.current.CheckDiskData(ScreensSetup.Channel, ScreensSetup.Area, ScreensSetup.Account);   // the next one reads them
        Assert.False(CMM.current.bossKey);

        // As PRIVORASetBoard.onBossKeyClick opens it; the prefab marks on and off with two objects.
        PRIVORASetBossKeyBoard board = CMM.current.ui.showPRIVORAScale<PRIVORASetBossKeyBoard>("Prefabs/UI/Set/");
        board.loadData(LoadSysDiskData());
        GameObject[] marks = ScreensSetup.Children(board, 2, typeof(RectTransform));
        ScreensSetup.SetField(board, "selects", marks);
        TestEngine.RunFrames(1);
        GameObject memo = ScreensSetup.Field<GameObject>(board, "keyMemo_");
        Assert.False(memo.activeSelf);
        Assert.True(marks[1].activeSelf && !marks[0].activeSelf);

        ScreensSetup.Field<Button>(board, "bossKeyButton_").onClick.Invoke();
        Assert.True(memo.activeSelf);
        Assert.True(marks[0].activeSelf && !marks[1].activeSelf);
        ScreensSetup.Field<Button>(board, "confirmButton_").onClick.Invoke();
        Assert.True(board == null);

        DFCGM.current.CheckDiskData(ScreensSetup.Channel, ScreensSetup.Area, ScreensSetup.Account);
        Assert.True(CMM.current.bossKey);
    }

    [Fact]
    public void QuitAsksOnTheConfirmBoardAndOnlyOkQuits()
    {
        ScreensSetup.Canvas();

        // PRIVORASetBoard's exit button: the question comes up on the stay canvas; cancel keeps the game.
        CMM.current.quit();
        PRIVORAConfirmBoard ask = CMM.current.uiStay.GetComponentInChildren<PRIVORAConfirmBoard>();
        Assert.Equal("您确定要退出游戏么？", ScreensSetup.Field<Text>(ask, "text_").text);
        ask.OnCancelClick();
        Assert.True(ask == null);
        Assert.False(EngineHost.QuitRequested);

        // Asked again (cancel let it ask), OK runs the callback and closes the board.
        CMM.current.quit();
        ask = CMM.current.uiStay.GetComponentInChildren<PRIVORAConfirmBoard>();
        TestEngine.RunFrames(1);
        ScreensSetup.Field<Button>(ask, "button_").onClick.Invoke();
        TestEngine.RunFrames(1);
        Assert.True(EngineHost.QuitRequested);
        Assert.True(ask == null);
    }

    [Fact]
    public void SigningInWithoutANameShowsAFloatingMessageThatFadesAway()
    {
        // The message prefab fades through its CanvasGroup, which the placeholder lacks.
        GameObject prefab = Resources.Load<GameObject>("Prefabs/UI/DynamicReading/FloatMessage");
        if (prefab.GetComponent<CanvasGroup>() == null) prefab.AddComponent<CanvasGroup>();
        LoginBox box = ScreensSetup.OpenLoginBox();
        ScreensSetup.Field<InputField>(box, "userNameText_").text = "";
        ScreensSetup.Field<Button>(box, "loginButton_").onClick.Invoke();

        // showSingletonMessage: one message on the stay canvas, 1.5 s, then a 0.5 s fade.
        FloatMessage message = CMM.current.uiStay.GetComponentInChildren<FloatMessage>();
        Assert.Contains("用户名为空", message.message);
        TestEngine.RunFrames(100);
        Assert.True(message != null && message.GetComponent<CanvasGroup>().alpha < 1f);
        TestEngine.RunFrames(30);
        Assert.True(message == null);
        Object.DestroyImmediate(box.gameObject);
    }

    [Fact]
    public void KofSettingsSwitchPagesAndMuteMusicForThisAndTheNextLogin()
    {
        ScreensSetup.SignedIn();
        PlayerPrefs.DeleteKey(ScreensSetup.Player + "_SysDiskData");
        CMM.current.backgroudMusic.enabled = false;
        // As ClubInfoBoard opens it; never saved, every sound starts on and that is saved.
        QualitySet board = CMM.current.ui.show<QualitySet>(CMM.current.ui.transform);
        ScreensSetup.Field<Button>(board, "uiShowButton").gameObject.AddComponent<Image>();   // the tabs' images, as
        ScreensSetup.Field<Button>(board, "physicsButton").gameObject.AddComponent<Image>();  // the prefab holds them
        TestEngine.RunFrames(1);
        GameObject uiPage = ScreensSetup.Field<QualContentBase>(board, "uiData").gameObject;
        GameObject physicsPage = ScreensSetup.Field<QualContentBase>(board, "physicsData").gameObject;
        Assert.True(uiPage.activeSelf && !physicsPage.activeSelf);
        Assert.True(CMM.current.backgroudMusic.enabled);

        ScreensSetup.Field<Button>(board, "physicsButton").onClick.Invoke();
        Assert.True(physicsPage.activeSelf && !uiPage.activeSelf);

        // The physics page's maximum LOD level field (its component as the prefab holds it): 2 entered sets that level.
        InputField lodField = ScreensSetup.Children(physicsPage.transform, 1, typeof(RectTransform), typeof(InputField), typeof(InputingMaximumLODLevel))[0].GetComponent<InputField>();
        TestEngine.RunFrames(1);
        float lodBias = QualitySettings.lodBias;
        lodField.onEndEdit.Invoke("2");
        Assert.Equal(2, QualitySettings.maximumLODLevel);
        Assert.Equal(lodBias, QualitySettings.lodBias);
        QualitySettings.maximumLODLevel = 0;
        // Its pixel light count field: 0 entered sets no pixel lights and leaves the game running.
        InputField pixelField = ScreensSetup.Children(physicsPage.transform, 1, typeof(RectTransform), typeof(InputField), typeof(InputingPixelLight))[0].GetComponent<InputField>();
        TestEngine.RunFrames(1);
        pixelField.onEndEdit.Invoke("0");
        Assert.Equal(0, QualitySettings.pixelLightCount);
        Assert.Equal(1f, Time.timeScale);
        QualitySettings.pixelLightCount = 4;

        ScreensSetup.Field<Button>(board, "soundClose_").onClick.Invoke();
        Assert.False(CMM.current.backgroudMusic.enabled);
        Assert.True(ScreensSetup.Field<GameObject>(board, "soundTegClose").activeSelf);
        CMM.current.backgroudMusic.enabled = true;   // a new start
        CMM.current.CheckDiskData(ScreensSetup.Channel, ScreensSetup.Area, ScreensSetup.Account);
        Assert.False(CMM.current.backgroudMusic.enabled);

        ScreensSetup.Field<Button>(board, "soundOpen_").onClick.Invoke();
        Assert.True(CMM.current.backgroudMusic.enabled);
        Object.DestroyImmediate(board.gameObject);
    }

    // The club info's reminder panel: the arena reminder switched on (its open button pressed shows the close button)
    // is still on when the panel opens again.
    [Fact]
    public void KofArenaReminderSwitchedOnIsShownOnWhenThePanelOpensAgain()
    {
        ScreensSetup.SignedIn();
        PlayerPrefs.DeleteKey(ScreensSetup.Player + "_SysDiskData");
        ClubInfoSysSet board = CMM.current.ui.show<ClubInfoSysSet>(CMM.current.ui.transform);
        ScreensSetup.Field<Button>(board, "arenaMatchOpen_").onClick.Invoke();
        Assert.True(ScreensSetup.Field<Button>(board, "arenaMatchClose_").gameObject.activeSelf);
        Object.DestroyImmediate(board.gameObject);

        board = CMM.current.ui.show<ClubInfoSysSet>(CMM.current.ui.transform);
        Assert.True(ScreensSetup.Field<Button>(board, "arenaMatchClose_").gameObject.activeSelf);
        Assert.False(ScreensSetup.Field<Button>(board, "arenaMatchOpen_").gameObject.activeSelf);
        Object.DestroyImmediate(board.gameObject);
    }
}
