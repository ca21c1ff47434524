/*
 * Builds one MonoBehaviour on a root GameObject, reached through CMM.current, that holds the
 * client's session state: configs, server lists, login and channel data, audio sources, payment
 * flags and device details. Awake reads the bundled configs, measures the device and wires the
 * Pomelo and SDK callbacks, and Start then restores the saved language. Coroutines download text
 * tables from gameConfig.serverHost, fall back to bundled resources where a fallback exists, and
 * choose the active servers. The login routines share the loging flag, store their request object
 * in a field and set loginType, which getCuid and SetLoginData read back later. The payment entry
 * points set isPRIVORAPayment, which the SDK pay callbacks read to choose a submit routine, and
 * members that open with an IFix.WrappersManagerImpl.IsPatched(id) check hand the whole call to
 * the wrapper registered for that id.
 */
using IFix;
using IFix.Core;
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Networking;
using LitJson;
using SimpleJson;
using System.Collections.Generic;
using System.IO;
using UniLinq;

/// <summary>
/// Members such as findRootGameObject, deviceUniqueIdentifier, TargetFrameRate, the scene level
/// properties, loadAsset and addABList come from CMMBaseManager. The static constructor builds the
/// instance that current returns, and the language runs it before the first use of any static
/// member of CMM, so the first read of CMM.current is what creates the component.
/// </summary>
public class CMM : CMMBaseManager
{
    #region current
    /// <summary>
    /// Backing field for current. Only the static constructor assigns it, once.
    /// </summary>
    protected static CMM current_;
    public static CMM current
    {
        get
        {
            // When a wrapper is registered under id 196, current returns that wrapper's result
            // instead of current_. Most methods below open with the same IsPatched/GetPatch pair,
            // each with its own id, and skip their own body when the check succeeds.
            if (IFix.WrappersManagerImpl.IsPatched(196))
            {
                return IFix.WrappersManagerImpl.GetPatch(196).__Gen_Wrap_48();
            }
            return current_;
        }
    }

    /// <summary>
    /// Sound of each skill effect, by effect id.
    /// </summary>
    public static readonly PRIVORACardSkillFXIDSoundDic PRIVORACardSkillFXIDSoundDic1 = new PRIVORACardSkillFXIDSoundDic();

    /// <summary>
    /// Loads the result panels of the match service.
    /// </summary>
    public static readonly ResourceManager resourceManager = new ResourceManager();

    /// <summary>
    /// Attaches this component and fourteen AudioSources to the root object: music, the main
    /// effect, ten backups, the baby channel and commentary. The sources are assigned only after
    /// AddComponent&lt;CMM&gt;() has returned, so any code that runs inside that call sees them as
    /// null.
    /// </summary>
    static CMM()
    {
        GameObject go = findRootGameObject();
        current_ = go.AddComponent<CMM>();
        current_.backgroudMusic = go.AddComponent<AudioSource>();
        current_.soundEffect = go.AddComponent<AudioSource>();
        current_.soundEffectBackup1 = go.AddComponent<AudioSource>();
        current_.soundEffectBackup2 = go.AddComponent<AudioSource>();
        current_.soundEffectBackup3 = go.AddComponent<AudioSource>();
        current_.soundEffectBackup4 = go.AddComponent<AudioSource>();
        current_.soundEffectBackup5 = go.AddComponent<AudioSource>();
        current_.soundEffectBackup6 = go.AddComponent<AudioSource>();
        current_.soundEffectBackup7 = go.AddComponent<AudioSource>();
        current_.soundEffectBackup8 = go.AddComponent<AudioSource>();
        current_.soundEffectBackup9 = go.AddComponent<AudioSource>();
        current_.soundEffectBackup10 = go.AddComponent<AudioSource>();
        current_.soundEffectBaby = go.AddComponent<AudioSource>();
        current_.commentary = go.AddComponent<AudioSource>();
    }

    #endregion
    #region field
    /// <summary>
    /// Filled by signTokenRoutine before its request is sent. resetPRIVORAServer later reads its
    /// gameServerIp and gameServerPort.
    /// </summary>
    public CMUserData user;
    public CMChannelData channelData;
    public CMChannelNewData channelNewData;
    public CMChannelPhoneData channelPhoneData;
    public CMChannelVisterData channelVisterData;
    /// <summary>
    /// Set from the server's isBindIdentity, 0 giving false and any other value true. The login,
    /// verify and Steam check paths set it only when getDebugState() is false.
    /// </summary>
    public bool realNameCertify;
    /// <summary>
    /// OnPomeloError raises this on every Pomelo error, and nothing in this class sets it back to
    /// false.
    /// </summary>
    public bool realNameCertifyError;
    public CMSmscodeData smscodeData;
    /// <summary>
    /// Set by the four login routines and by SetLoginData. getCuid switches on this value to pick
    /// the channel object that holds the current cuid.
    /// </summary>
    public CMLoginType loginType;
    public bool bossKey = true;
    public CMServerType currentServerType = CMServerType.PRIVORA;
    /// <summary>
    /// Cleared by SDK init success or failure, logout, account switch and failed token checks. Set
    /// by SetLoginData and by a Steam check that returns checkAccount 1.
    /// </summary>
    public bool isLogined; //战斗服务器登录状态
    public KOFConfigData configData;
    public VersionConfig versionConfig;
    /// <summary>
    /// Entry 0 of the bundled KOFGameConfig table, loaded in Awake. Its serverHost, channelType and
    /// channelId feed every CDN URL and login request below, so it must be loaded before any of
    /// them run.
    /// </summary>
    public KOFGameConfig gameConfig;
    /// <summary>
    /// Entry 1 of the same table, or null when the table has only one entry.
    /// GetChannelIdByLoginType reads it for CMLoginType.WeChat.
    /// </summary>
    public KOFGameConfig gameConfigWeChat;
    /// <summary>
    /// Server chosen by loadKOFServerListRoutine from servers. sumitChannelData reports its id and
    /// name.
    /// </summary>
    public KOFServerList server;
    public KOFServerList[] servers;
    public KOFStatusCode[] statusCodes;
    public KOFActivitiesGoto[] activitiesGoto;
    public KOFOpenState openState;
    public PRIVORAActivitiesGoto[] privoraActivitiesGoto;
    public PRIVORAOpenState privoraOpenState;
    public KOFPushList[] pushList;
    public PRIVORAPushList[] privoraPushList;
    /// <summary>
    /// Server chosen from privoraServers. resetPRIVORAServer may overwrite its host and port from
    /// user.
    /// </summary>
    public PRIVORAServerList privoraServer;
    public PRIVORAServerList[] privoraServers;
    public AccountServerList accountServer;
    /// <summary>
    /// Downloaded by loadServerVersionsRoutine. checkVersionsRoutine compares only its last entry.
    /// </summary>
    public Version[] versions;
    public KOFStatusCode[] privoraStatusCodes;
    public CMUICanvas ui;
    public UICanvasStay uiStay;
    public UIPomeloErrorBoard uiPomeloErrorBoard;
    public CMTouchAstrict touchAstrict = new CMTouchAstrict();
    /// <summary>
    /// All fourteen sources sit on the same root object. CheckDiskData sets their enabled flags and
    /// SetSoundEffectVolume sets most of their volumes.
    /// </summary>
    public AudioSource backgroudMusic;
    public AudioSource soundEffect;
    public AudioSource commentary;
    /// <summary>
    /// Backups 1 to 10, together with soundEffect, form the eleven-source pool that
    /// playPRIVORASoundEffect searches in order. Backups 1 to 5 also have their own play methods.
    /// </summary>
    public AudioSource soundEffectBackup1;
    public AudioSource soundEffectBackup2;
    public AudioSource soundEffectBackup3;
    public AudioSource soundEffectBackup4;
    public AudioSource soundEffectBackup5;
    public AudioSource soundEffectBackup6;
    public AudioSource soundEffectBackup7;
    public AudioSource soundEffectBackup8;
    public AudioSource soundEffectBackup9;
    public AudioSource soundEffectBackup10;
    public AudioSource soundEffectBaby;
    public bool isChangeAccount;
    public bool isPRIVORAChangeAccount;
    public bool isLoginBox;
    public bool isSwitch;
    public bool isEnterSelectServer;
    public DateTime countDownTime;
    public int seconds;
    /// <summary>
    /// Set to true when a payment flow ends through a server error, SDK failure or cancel. Nothing
    /// in this class sets it back to false.
    /// </summary>
    public bool isPaymentOver;
    public bool isPaying;
    public SelleTorPayType payType;
    public bool isFirstForGM;
    public int[] skillIds = new int[]{124,243, 195, 223};
    /// <summary>
    /// Language in use. loadLocalSystemData replaces this default only when the saved languageId is
    /// not the -99 sentinel.
    /// </summary>
    public SystemLanguage useSystemLanguage = SystemLanguage.Chinese;
    /// <summary>
    /// Computed once in Awake from the screen ratio, and returned by IsIphoneXDevice.
    /// </summary>
    public bool isTouLian;
    /// <summary>
    /// Computed once in Awake from the device model, and returned by isPad.
    /// </summary>
    public bool isiPad;
    public CMLocalSystemData localSystemData;
    /// <summary>
    /// These identifiers start as empty strings. getIOSFCUUID returns IOSFCUUID, and the ASA submit
    /// routines copy the values into their requests.
    /// </summary>
    private string IOSFCUUID = "";
    private string IOSAdServcesToken = "";
    private string IOSAdTrackingtdid = "";
    private string attribution = "";//苹果广告平台，投放的广告id;
    /// <summary>
    /// Starts at 1, and getActivateData changes it to 3. The activate and register requests copy
    /// whichever value is current when they are built.
    /// </summary>
    private int deviceType = 1;
    private string deviceId = "";
    /// <summary>
    /// Version recorded on this device. loadLocalVersion fills it from PlayerPrefs and
    /// versionConfig, and checkVersionsRoutine compares it with the server list.
    /// </summary>
    public VersionConfig currentVersion;
    #endregion
    #region private method

    /// <summary>
    /// Runs as the component is added, before Start. readConfig and readLoginGameConfig come first
    /// because gameConfig is read by every later URL and login request. The Pomelo and SDK
    /// delegates are wired here so that network and platform events reach this instance.
    /// </summary>
    private void Awake()
    {
        if (IFix.WrappersManagerImpl.IsPatched(313))
        {
            IFix.WrappersManagerImpl.GetPatch(313).__Gen_Wrap_2(this);
            return;
        }
        // A 60 fps target, with multi-touch turned off, so only one touch at a time is reported to
        // UI and input code.
        TargetFrameRate = 60;
        Input.multiTouchEnabled = false;
        QualitySettings.SetQualityLevel(5);

        readConfig();
        readLoginGameConfig();
        string UUID = deviceUniqueIdentifier;
        // Height divided by width, with both converted to float. Example: 1080 by 2340 gives about
        // 0.46, so isTouLian is true; 1080 by 1920 gives 0.5625, so it is false.
        float ratio = Screen.height * 1f / Screen.width * 1f;
        isTouLian = ratio < 0.5f;
        var name = SystemInfo.deviceModel.ToLower().Trim();
        // Lower-cases and trims the model name, then compares its first three characters with
        // "ipa". Any model name that starts with "iPad" therefore sets isiPad. Substring needs at
        // least three characters in the model string.
        isiPad = name.Substring(0, 3) == "ipa";
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Requests start the one-second busy timer, responses cancel it, and errors map the
        // exception to a code shown on a board.
        CMPomeloManager.current.OnError = OnPomeloError;
        CMPomeloManager.current.OnRequested = OnPomeloRequested;
        CMPomeloManager.current.OnResponsed = OnPomeloResponsed;

        AspectRatioManager.current.init();
        
        Debug.Log("***********************************SteamSDK GM BEGIN");
        CCSDKManager.current.initSDK();
        // Init, login and pay results arrive through these delegates in the CCSDK CALLBACK region.
        // OnPaySuccess later picks its submit routine from isPRIVORAPayment.
        CCSDKManager.current.OnInitSuccess = OnSDKInitSuccess;
        CCSDKManager.current.OnInitFail = OnSDKInitFail;
        CCSDKManager.current.OnLoginSuccess = OnSDKLoginSuccess;
        CCSDKManager.current.OnLoginFail = OnSDKLoginFail;
        CCSDKManager.current.OnPayFailed = OnPayFailed;
        CCSDKManager.current.OnPaySuccess = OnPaySuccess;
        CCSDKManager.current.OnPayCancel = OnPayCancel;
    }
    /// <summary>
    /// Runs after Awake, so configs and device data already exist when the saved language is
    /// applied.
    /// </summary>
    private void Start()
    {
        if (IFix.WrappersManagerImpl.IsPatched(449))
        {
            IFix.WrappersManagerImpl.GetPatch(449).__Gen_Wrap_2(this);
            return;
        }
        loadLocalSystemData();
    }
    /// <summary>
    /// These three properties read Unity's Time values through the instance. Each one can be
    /// replaced through its own wrapper id.
    /// </summary>
    public float deltaTime
    {
        get
        {
            if (IFix.WrappersManagerImpl.IsPatched(453))
            {
                return IFix.WrappersManagerImpl.GetPatch(453).__Gen_Wrap_4(this);
            }
            return Time.deltaTime;
        }
    }
    public float unscaledDeltaTime
    {
        get
        {
            if (IFix.WrappersManagerImpl.IsPatched(454))
            {
                return IFix.WrappersManagerImpl.GetPatch(454).__Gen_Wrap_4(this);
            }
            return Time.unscaledDeltaTime;
        }
    }
    public float fixedDeltaTime
    {
        get
        {
            if (IFix.WrappersManagerImpl.IsPatched(455))
            {
                return IFix.WrappersManagerImpl.GetPatch(455).__Gen_Wrap_4(this);
            }
            return Time.fixedDeltaTime;
        }
    }
    /// <summary>
    /// Guards the exit dialog. It stays true from the first request until Cancel, so repeated
    /// Escape presses or quit calls never open a second board.
    /// </summary>
    bool isQuit = false;
    bool isKeyAltAddKeyA;
    /// <summary>
    /// Escape is polled every frame. Unity also reports the Android back button as KeyCode.Escape.
    /// </summary>
    void Update()
    {
        if (IFix.WrappersManagerImpl.IsPatched(456))
        {
            IFix.WrappersManagerImpl.GetPatch(456).__Gen_Wrap_2(this);
            return;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            quit();
        }
    }
    /// <summary>
    /// Public route to the same confirmation dialog that the Escape key opens.
    /// </summary>
    public void quit()
    {
        if (IFix.WrappersManagerImpl.IsPatched(457))
        {
            IFix.WrappersManagerImpl.GetPatch(457).__Gen_Wrap_2(this);
            return;
        }
        OnApplicationQuit();
    }
    /// <summary>
    /// Runs both through quit() and as Unity's own message when the application closes. After
    /// Confirm, isQuit stays true, so the Unity call that follows Application.Quit() returns at the
    /// guard instead of opening another dialog.
    /// </summary>
    private void OnApplicationQuit()
    {
        if (IFix.WrappersManagerImpl.IsPatched(458))
        {
            IFix.WrappersManagerImpl.GetPatch(458).__Gen_Wrap_2(this);
            return;
        }
        if (isQuit)
        {
            return;
        }
        isQuit = true;
        var confirmBoar = CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", "您确定要退出游戏么？", "");
        // The board is put on layer 20 and moved under the uiStay object instead of the canvas
        // that showPRIVORAScale used.
        confirmBoar.gameObject.layer = 20;
        confirmBoar.transform.SetParent(CMM.current.uiStay.gameObject.transform);
        confirmBoar.OnConfirm = () =>
        {
            Application.Quit();
        };
        confirmBoar.OnCancel = () =>
        {
            isQuit = false;
        };
    }
    #endregion

    #region public method
    /// <summary>
    /// Suffix for the PlayerPrefs keys, so the saved language and version are stored per device
    /// identifier.
    /// </summary>
    string getUniqueId()
    {
        if (IFix.WrappersManagerImpl.IsPatched(451))
        {
            return IFix.WrappersManagerImpl.GetPatch(451).__Gen_Wrap_37(this);
        }
        return deviceUniqueIdentifier;
    }
    /// <summary>
    /// Stores only languageId, as a one-key JSON object under CMLocalSystemData_&lt;device id&gt;.
    /// PlayerPrefs.Save writes it out at once rather than waiting for quit. localSystemData must be
    /// non-null.
    /// </summary>
    public void saveLocalSystemData()
    {
        if (IFix.WrappersManagerImpl.IsPatched(452))
        {
            IFix.WrappersManagerImpl.GetPatch(452).__Gen_Wrap_2(this);
            return;
        }
        JsonObject json = new JsonObject();
        json["languageId"] = localSystemData.languageId;
        PlayerPrefs.SetString("CMLocalSystemData_" + getUniqueId(), json.ToString());
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Three outcomes. With no saved text it creates data with -99 and saves it. With text that
    /// parses as a JSON object it rebuilds localSystemData. With text that does not parse as an
    /// object it only logs, and localSystemData stays as it was, which is null on the first call.
    /// </summary>
    public void loadLocalSystemData()
    {
        if (IFix.WrappersManagerImpl.IsPatched(450))
        {
            IFix.WrappersManagerImpl.GetPatch(450).__Gen_Wrap_2(this);
            return;
        }
        string jsontext = PlayerPrefs.GetString("CMLocalSystemData_" + getUniqueId(), "");
        if (!jsontext.Equals(""))
        {
            JsonObject json = SimpleJson.SimpleJson.DeserializeObject(jsontext) as JsonObject;
            if (json != null)
            {

                localSystemData = new CMLocalSystemData();
                if (json.ContainsKey("languageId"))
                {
                    // Example: a stored 10 becomes (SystemLanguage)10 on the next line. A missing
                    // key gives -99, and -99 leaves useSystemLanguage at its Chinese default.
                    localSystemData.languageId = System.Convert.ToInt32(json["languageId"]);
                }
                else {
                    localSystemData.languageId = -99;
                }
                // The language picked on the language board (PRIVORALanguageBoardItem) is the one in use.
                if (localSystemData.languageId != -99) useSystemLanguage = (SystemLanguage)localSystemData.languageId;
            }
            else {
                Debug.Log("LocalSystemData is Error");
            }
        }
        else
        {
            localSystemData = new CMLocalSystemData();
            localSystemData.languageId = -99;
            saveLocalSystemData();
        }
    }




    /// <summary>
    /// Writes the four parts of currentVersion as JSON under LocalVersion_&lt;device id&gt;.
    /// currentVersion must be set first, which loadLocalVersion does.
    /// </summary>
    public void saveLocalVersion()
    {
        if (IFix.WrappersManagerImpl.IsPatched(460))
        {
            IFix.WrappersManagerImpl.GetPatch(460).__Gen_Wrap_2(this);
            return;
        }
        JsonObject json = new JsonObject();
        json["majorVer"] = currentVersion.majorVer;
        json["minorVer"] = currentVersion.minorVer;
        json["codeVer"] = currentVersion.codeVer;
        json["resVer"] = currentVersion.resVer;
        PlayerPrefs.SetString("LocalVersion_" + getUniqueId(), json.ToString());
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Needs versionConfig from readVersionConfig, because missing keys and the first-run path copy
    /// from it. The stored version is kept unless versionConfig is newer. Both the parse path and
    /// the first-run path save the result back, but unparseable text only logs.
    /// </summary>
    public void loadLocalVersion()
    {
        if (IFix.WrappersManagerImpl.IsPatched(461))
        {
            IFix.WrappersManagerImpl.GetPatch(461).__Gen_Wrap_2(this);
            return;
        }
        string jsontext = PlayerPrefs.GetString("LocalVersion_" + getUniqueId(), "");
        if (!jsontext.Equals(""))
        {
            JsonObject json = SimpleJson.SimpleJson.DeserializeObject(jsontext) as JsonObject;
            if (json != null)
            {
                currentVersion = new VersionConfig();
                if (json.ContainsKey("majorVer"))
                {
                    // Each value goes through ToString and then Convert.ToInt32, so both a stored
                    // number and a numeric string work. Non-numeric text throws FormatException.
                    currentVersion.majorVer = System.Convert.ToInt32(json["majorVer"].ToString());
                }
                else
                {
                    currentVersion.majorVer = versionConfig.majorVer;
                }
                if (json.ContainsKey("minorVer"))
                {
                    currentVersion.minorVer = System.Convert.ToInt32(json["minorVer"].ToString());
                }
                else
                {
                    currentVersion.minorVer = versionConfig.minorVer;
                }
                if (json.ContainsKey("codeVer"))
                {
                    currentVersion.codeVer = System.Convert.ToInt32(json["codeVer"].ToString());
                }
                else
                {
                    currentVersion.codeVer = versionConfig.codeVer;
                }
                if (json.ContainsKey("resVer"))
                {
                    currentVersion.resVer = System.Convert.ToInt32(json["resVer"].ToString());
                }
                else
                {
                    currentVersion.resVer = versionConfig.resVer;
                }

                if (versionConfig.majorVer > currentVersion.majorVer ||
                    (versionConfig.majorVer == currentVersion.majorVer && versionConfig.minorVer > currentVersion.minorVer) ||
                   (versionConfig.majorVer == currentVersion.majorVer && versionConfig.minorVer == currentVersion.minorVer && versionConfig.codeVer > currentVersion.codeVer) ||
                   (versionConfig.majorVer == currentVersion.majorVer && versionConfig.minorVer == currentVersion.minorVer && versionConfig.codeVer == currentVersion.codeVer && versionConfig.resVer > currentVersion.resVer))
                {
                    //上一次保存的版本号小于后台的版本号 则需要更新现在本地记录版本号
                    currentVersion.majorVer = versionConfig.majorVer;
                    currentVersion.minorVer = versionConfig.minorVer;
                    currentVersion.codeVer = versionConfig.codeVer;
                    currentVersion.resVer = versionConfig.resVer;
                }

                saveLocalVersion();
            }
            else {
                Debug.Log("loadLocalVersion is Error");
            }
        }
        else
        {
            // First run on this device: the bundled versionConfig becomes the recorded version.
            currentVersion = new VersionConfig();
            currentVersion.majorVer = versionConfig.majorVer;
            currentVersion.minorVer = versionConfig.minorVer;
            currentVersion.codeVer = versionConfig.codeVer;
            currentVersion.resVer = versionConfig.resVer;
            saveLocalVersion();
        }
    }

    /// <summary>
    /// Busy flag shared by all four login routines. A login of any kind started while another is
    /// running returns at once. Each routine clears the flag on every exit path.
    /// </summary>
    bool loging;
    /// <summary>
    /// The server list, account list and download routines set this on failure. Nothing in this
    /// class sets it back to false.
    /// </summary>
    public bool isLoadCDNError = false;
    /// <summary>
    /// Raised by one per frame in StartLoadingRoutine, and compared there against 96.
    /// </summary>
    public int loadingProgress;
    /// <summary>
    /// Like every IEnumerator entry here, this does nothing until the caller runs it with
    /// StartCoroutine.
    /// </summary>
    public IEnumerator login(string userName, string password)
    {
        if (IFix.WrappersManagerImpl.IsPatched(462))
        {
            return IFix.WrappersManagerImpl.GetPatch(462).__Gen_Wrap_93(this, userName, password);
        }
        return loginRoutine(userName, password);
    }
    /// <summary>
    /// Account and password login. The request object goes into channelNewData before the sync, so
    /// getCuid can read its cuid afterwards. On a server error the routine returns with loginType
    /// unchanged. On success it handles identity binding and sets loginType to Account.
    /// </summary>
    IEnumerator loginRoutine(string userName, string password)
    {
        if (this.loging)
        {
            Debug.LogWarning(string.Format("CMM::login: current login is busy!"));
            yield break;
        }
        this.loging = true;
        CMChannelNewData channel = new CMChannelNewData();
        channel.uname = userName;
        channel.upwd = password;
        channel.channelId = CMM.current.gameConfig.channelId;
        channel.tdid2 = this.getIOSFCUUID();
        this.channelNewData = channel;
        // The nested coroutine must finish before execution resumes here, so hasServerError and
        // the reply fields are read only after the request completes.
        yield return this.StartCoroutine(channel.sync());
        if (channel.hasServerError)
        {
            this.loging = false;
            yield break;
        }
        // Identity binding is checked only outside the Http debug state. isBindIdentity 0 opens
        // the binding board for this cuid; otherwise any non-empty server text is shown in a
        // confirm board.
        if (!this.getDebugState())
        {
            this.realNameCertify = channel.isBindIdentity == 0 ? false : true;
            if (channel.isBindIdentity == 0)
            {
                var statementBoard = CMM.current.ui.show<PRIVORAIdentityBindingBoard>("Prefabs/UI/Set/");
                statementBoard.loaded(channel.cuid, gameConfig.channelId);
            }
            else
            {
                if (channel.text != "" && channel.text != null)
                {
                    var confirmBoar = CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", channel.text, "");
                }
            }
        }
        this.loginType = CMLoginType.Account;
        this.loging = false;
    }

    public IEnumerator signToken(string imei, string channelId, string cuid, int clientArea)
    {
        if (IFix.WrappersManagerImpl.IsPatched(471))
        {
            return IFix.WrappersManagerImpl.GetPatch(471).__Gen_Wrap_94(this, imei, channelId, cuid, clientArea);
        }
        return signTokenRoutine(imei, channelId, cuid, clientArea);
    }
    /// <summary>
    /// Uses the same busy guard as the logins. The new CMUserData is stored in user before the
    /// sync, and success changes nothing else here.
    /// </summary>
    IEnumerator signTokenRoutine(string imei, string channelId, string cuid, int clientArea)
    {
        if (this.loging)
        {
            Debug.LogWarning(string.Format("CMM::login: current login is busy!"));
            yield break;
        }
        this.loging = true;
        var newUserData = new CMUserData();
        newUserData.imei = imei;
        newUserData.channelId = channelId;
        newUserData.cuid = cuid;
        newUserData.areaId = clientArea;
        newUserData.tdid2 = this.getIOSFCUUID();
        this.user = newUserData;
        yield return this.StartCoroutine(newUserData.sync());
        if (newUserData.hasServerError)
        {
            this.loging = false;
            yield break;
        }
        this.loging = false;
    }

    public IEnumerator loginPhone(string phoneNumber, string smscode)
    {
        if (IFix.WrappersManagerImpl.IsPatched(478))
        {
            return IFix.WrappersManagerImpl.GetPatch(478).__Gen_Wrap_93(this, phoneNumber, smscode);
        }
        return loginPhoneRoutine(phoneNumber, smscode);
    }
    /// <summary>
    /// Phone and SMS-code login. It follows the account path but also reports a registration when
    /// registerState is 1, and it sets loginType to Phone.
    /// </summary>
    IEnumerator loginPhoneRoutine(string phoneNumber, string smscode)
    {
        if (this.loging)
        {
            Debug.LogWarning(string.Format("GM::login: current login is busy!"));
            yield break;
        }
        this.loging = true;
        CMChannelPhoneData channel = new CMChannelPhoneData();
        channel.phoneNumber = phoneNumber;
        channel.smscode = smscode;
        channel.channelId = this.gameConfig.channelId;
        channel.tdid2 = this.getIOSFCUUID();
        this.channelPhoneData = channel;
        yield return this.StartCoroutine(channel.sync());
        if (channel.hasServerError)
        {
            this.loging = false;
            yield break;
        }
        if (channel.registerState == 1)
        {
            // Example: channel id "1001" with cuid "abc" gives account id "1001_abc". That id goes
            // to the ad tracking OnRegister call and to submitASARegister.
            string accountId = string.Format("{0}_{1}", gameConfig.channelId, channel.cuid);
            TalkingDataAdTracking.OnRegister(accountId);
            CMM.current.submitASARegister(accountId);
        }
        if (!this.getDebugState())
        {
            this.realNameCertify = channel.isBindIdentity == 0 ? false : true;
            if (channel.isBindIdentity == 0)
            {
                var statementBoard = CMM.current.ui.show<PRIVORAIdentityBindingBoard>("Prefabs/UI/Set/");
                statementBoard.loaded(channel.cuid, gameConfig.channelId);
            }
            else
            {
                if (channel.text != "" && channel.text != null)
                {
                    var confirmBoar = CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", channel.text, "");
                }
            }
        }
        this.loginType = CMLoginType.Phone;
        this.loging = false;
    }
    public IEnumerator loginVister(string imei)
    {
        if (IFix.WrappersManagerImpl.IsPatched(494))
        {
            return IFix.WrappersManagerImpl.GetPatch(494).__Gen_Wrap_95(this, imei);
        }
        return loginVisterRoutine(imei);
    }
    /// <summary>
    /// Visitor login by device id. No busy warning is logged, and no identity check runs, so any
    /// non-empty server text is shown regardless of the debug state.
    /// </summary>
    IEnumerator loginVisterRoutine(string imei)
    {
        if (this.loging)
        {
            yield break;
        }
        this.loging = true;
        CMChannelVisterData channel = new CMChannelVisterData();
        channel.userIMEI = imei;
        channel.channelId = CMM.current.gameConfig.channelId;
        channel.tdid2 = this.getIOSFCUUID();
        this.channelVisterData = channel;
        yield return this.StartCoroutine(channel.sync());
        if (channel.hasServerError)
        {
            this.loging = false;
            yield break;
        }
        if (channel.registerState == 1)
        {
            string accountId = string.Format("{0}_{1}", CMM.current.gameConfig.channelId, channel.cuid);
            TalkingDataAdTracking.OnRegister(accountId);
            CMM.current.submitASARegister(accountId);
        }
        // Shown on success whether or not the account was just registered.
        if (channel.text != "" && channel.text != null)
        {
            var confirmBoar = CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", channel.text, "");
        }
        this.loginType = CMLoginType.Visitor;
        this.loging = false;
    }
    public IEnumerator loadKOFStatusCode()
    {
        if (IFix.WrappersManagerImpl.IsPatched(501))
        {
            return IFix.WrappersManagerImpl.GetPatch(501).__Gen_Wrap_11(this);
        }
        return loadKOFStatusCodeRoutine();
    }
    IEnumerator loadKOFStatusCodeRoutine()
    {
        string jsonData = "http://" + CMM.current.gameConfig.serverHost + "/" + CMM.current.gameConfig.channelType + "/KOFStatusCode.txt";
        jsonData = jsonData + "?t=" + System.DateTime.Now.Ticks;
        yield return new WaitForSeconds(0.1f);
        WWW www = new WWW(jsonData);
        yield return www;
        // After yielding the WWW it is already done, so a null error is the success test.
        if (www.isDone && www.error == null)
        {
            CMM.current.statusCodes = CMEntityFactory.createBySource<KOFStatusCode>(jsonData, www.text);
        }
        else
        {
            CMM.current.statusCodes = CMEntityFactory.createBySource<KOFStatusCode>("CMData/CMConfig/KOFStatusCode");
        }
    }
    public IEnumerator loadPRIVORAStatusCode()
    {
        if (IFix.WrappersManagerImpl.IsPatched(508))
        {
            return IFix.WrappersManagerImpl.GetPatch(508).__Gen_Wrap_11(this);
        }
        return loadPRIVORAStatusCodeRoutine();
    }
    IEnumerator loadPRIVORAStatusCodeRoutine()
    {
        string jsonData = "http://" + CMM.current.gameConfig.serverHost + "/" + CMM.current.gameConfig.channelType + "/PRIVORAStatusCode.txt";
        jsonData = jsonData + "?t=" + System.DateTime.Now.Ticks;
        yield return new WaitForSeconds(0.1f);
        WWW www = new WWW(jsonData);
        yield return www;
        if (www.isDone && www.error == null)
        {
            // Parsed as KOFStatusCode entries but stored in privoraStatusCodes, apart from
            // statusCodes.
            CMM.current.privoraStatusCodes = CMEntityFactory.createBySource<KOFStatusCode>(jsonData, www.text);
        }
        else
        {
            CMM.current.privoraStatusCodes = CMEntityFactory.createBySource<KOFStatusCode>("CMData/CMConfig/PRIVORAStatusCode");
        }
    }
    public IEnumerator loadKOFActivitiesGoto()
    {
        if (IFix.WrappersManagerImpl.IsPatched(515))
        {
            return IFix.WrappersManagerImpl.GetPatch(515).__Gen_Wrap_11(this);
        }
        return loadKOFActivitiesGotoRoutine();
    }
    IEnumerator loadKOFActivitiesGotoRoutine()
    {
        string jsonData = "http://" + CMM.current.gameConfig.serverHost + "/" + CMM.current.gameConfig.channelType + "/ActivitiesGoto.txt";
        jsonData = jsonData + "?t=" + System.DateTime.Now.Ticks;
        yield return new WaitForSeconds(0.1f);
        WWW www = new WWW(jsonData);
        yield return www;
        if (www.isDone && www.error == null)
        {
            CMM.current.activitiesGoto = CMEntityFactory.createBySource<KOFActivitiesGoto>(jsonData, www.text);
        }
        else
        {
            CMM.current.activitiesGoto = CMEntityFactory.createBySource<KOFActivitiesGoto>("Data/Tables/ActivitiesGoto");
        }
    }

    public IEnumerator loadPRIVORAActivitiesGoto()
    {
        if (IFix.WrappersManagerImpl.IsPatched(522))
        {
            return IFix.WrappersManagerImpl.GetPatch(522).__Gen_Wrap_11(this);
        }
        return loadPRIVORAActivitiesGotoRoutine();
    }
    IEnumerator loadPRIVORAActivitiesGotoRoutine()
    {
        string jsonData = "http://" + CMM.current.gameConfig.serverHost + "/" + CMM.current.gameConfig.channelType + "/PRIVORAActivitiesGoto.txt";
        jsonData = jsonData + "?t=" + System.DateTime.Now.Ticks;
        yield return new WaitForSeconds(0.1f);
        WWW www = new WWW(jsonData);
        yield return www;
        if (www.isDone && www.error == null)
        {
            CMM.current.privoraActivitiesGoto = CMEntityFactory.createBySource<PRIVORAActivitiesGoto>(jsonData, www.text);
        }
        else
        {
            CMM.current.privoraActivitiesGoto = CMEntityFactory.createBySource<PRIVORAActivitiesGoto>("PRIVORAData/PRIVORATables/PRIVORAActivitiesGoto");
        }
    }
    public IEnumerator loadKOFOpenState()
    {
        if (IFix.WrappersManagerImpl.IsPatched(529))
        {
            return IFix.WrappersManagerImpl.GetPatch(529).__Gen_Wrap_11(this);
        }
        return loadKOFOpenStateRoutine();
    }
    /// <summary>
    /// Keeps only the first parsed entry. A null or empty result, from the download or from the
    /// bundled table, leaves openState as it was.
    /// </summary>
    IEnumerator loadKOFOpenStateRoutine()
    {
        string jsonData = "http://" + CMM.current.gameConfig.serverHost + "/" + CMM.current.gameConfig.channelType + "/OpenState.txt";
        jsonData = jsonData + "?t=" + System.DateTime.Now.Ticks;
        yield return new WaitForSeconds(0.1f);
        WWW www = new WWW(jsonData);
        yield return www;
        if (www.isDone && www.error == null)
        {
            KOFOpenState[] openStats = CMEntityFactory.createBySource<KOFOpenState>(jsonData, www.text);
            if (openStats != null && openStats.Length>0)
            {
                CMM.current.openState = openStats[0];
            }
        }
        else
        {
            KOFOpenState[] openStats = CMEntityFactory.createBySource<KOFOpenState>("Data/Tables/OpenState");
            if (openStats != null && openStats.Length > 0)
            {
                CMM.current.openState = openStats[0];
            }
        }
    }
    public IEnumerator loadPRIVORAOpenState()
    {
        if (IFix.WrappersManagerImpl.IsPatched(536))
        {
            return IFix.WrappersManagerImpl.GetPatch(536).__Gen_Wrap_11(this);
        }
        return loadPRIVORAOpenStateRoutine();
    }
    IEnumerator loadPRIVORAOpenStateRoutine()
    {
        string jsonData = "http://" + CMM.current.gameConfig.serverHost + "/" + CMM.current.gameConfig.channelType + "/PRIVORAOpenState.txt";
        jsonData = jsonData + "?t=" + System.DateTime.Now.Ticks;
        yield return new WaitForSeconds(0.1f);
        WWW www = new WWW(jsonData);
        yield return www;
        if (www.isDone && www.error == null)
        {
            PRIVORAOpenState[] openStates = CMEntityFactory.createBySource<PRIVORAOpenState>(jsonData, www.text);
            if (openStates != null && openStates.Length > 0)
            {
                CMM.current.privoraOpenState = openStates[0];
            }
        }
        else
        {
            PRIVORAOpenState[] openStates = CMEntityFactory.createBySource<PRIVORAOpenState>("PRIVORAData/PRIVORATables/PRIVORAOpenState");

            if (openStates != null && openStates.Length > 0)
            {
                CMM.current.privoraOpenState = openStates[0];
            }
        }
    }
    public IEnumerator loadPushList()
    {
        if (IFix.WrappersManagerImpl.IsPatched(543))
        {
            return IFix.WrappersManagerImpl.GetPatch(543).__Gen_Wrap_11(this);
        }
        return loadPushListRoutine();
    }
    /// <summary>
    /// Has no bundled fallback. A failed download leaves pushList unchanged, which is null until a
    /// first success.
    /// </summary>
    IEnumerator loadPushListRoutine()
    {
        string pushUrl = "http://" + CMM.current.gameConfig.serverHost + "/" + CMM.current.gameConfig.channelType + "/PushList.txt";
        pushUrl = pushUrl + "?t=" + System.DateTime.Now.Ticks;
        yield return new WaitForSeconds(0.1f);
        WWW www = new WWW(pushUrl);
        yield return www;
        if (www.isDone && www.error == null)
        {
            CMM.current.pushList = CMEntityFactory.createBySource<KOFPushList>(pushUrl, www.text);
        }
    }
    public IEnumerator loadPRIVORAPushList()
    {
        if (IFix.WrappersManagerImpl.IsPatched(550))
        {
            return IFix.WrappersManagerImpl.GetPatch(550).__Gen_Wrap_11(this);
        }
        return loadPRIVORAPushListRoutine();
    }
    IEnumerator loadPRIVORAPushListRoutine()
    {
        string pushUrl = "http://" + CMM.current.gameConfig.serverHost + "/" + CMM.current.gameConfig.channelType + "/PRIVORAPushList.txt";

        pushUrl = pushUrl + "?t=" + System.DateTime.Now.Ticks;
        Debug.Log("loadPRIVORAPushList pushUrl:" + pushUrl);
        yield return new WaitForSeconds(0.1f);
        WWW www = new WWW(pushUrl);
        yield return www;
        if (www.isDone && www.error == null)
        {
            CMM.current.privoraPushList = CMEntityFactory.createBySource<PRIVORAPushList>(pushUrl, www.text);
        }
    }

    public IEnumerator loadKOFServerList()
    {
        if (IFix.WrappersManagerImpl.IsPatched(557))
        {
            return IFix.WrappersManagerImpl.GetPatch(557).__Gen_Wrap_11(this);
        }
        return loadKOFServerListRoutine();
    }
    /// <summary>
    /// Picks the active KOF server from the list under kofChannelType. When a saved CMUserDiskData
    /// exists, the entry matching both its areaId and its serverType wins. Otherwise the last entry
    /// of the list is used.
    /// </summary>
    IEnumerator loadKOFServerListRoutine()
    {
        CMUserDiskData userDD = CMDiskDataFactory.createFromDisk<CMUserDiskData>("CMUserDiskData");
        bool hasUserDD = false;
        if (userDD != null)
        {
            hasUserDD = true;
        }
        string jsonData = "http://" + CMM.current.gameConfig.serverHost + "/" + CMM.current.gameConfig.kofChannelType + "/KOFServerList.txt";
        jsonData = jsonData + "?t=" + System.DateTime.Now.Ticks;
        yield return new WaitForSeconds(0.1f);
        {
            WWW www = new WWW(jsonData);
            yield return www;
            if (www.isDone && www.error == null)
            {
                CMM.current.servers = CMEntityFactory.createBySource<KOFServerList>(jsonData, www.text);
                if (CMM.current.servers.Length > 0)
                {
                    if (hasUserDD)
                    {
                        // Example: saved areaId 3 and serverType 1 against entries (1,1), (3,1),
                        // (5,1) select (3,1). Saved areaId 9 matches nothing and falls to (5,1),
                        // the last entry.
                        KOFServerList ds = CMM.current.servers.FirstOrDefault(item => item.id == userDD.areaId&&item.serverType==userDD.serverType);
                        if (ds != null)
                        {
                            CMM.current.server = ds;
                        }
                        else
                        {
                            ds = CMM.current.servers.LastOrDefault();
                            CMM.current.server = ds;
                        }
                    }
                    else
                    {
                        KOFServerList ds = CMM.current.servers.LastOrDefault();
                        if (ds != null)
                        {
                            CMM.current.server = ds;
                        }
                        else
                        {
                            ds = CMM.current.servers.FirstOrDefault();
                            if (ds != null)
                            {
                                CMM.current.server = ds;
                            }
                            else
                            {
                                isLoadCDNError = true;
                                yield break;
                            }
                        }
                    }
                }
                else {
                    // An empty list counts as a CDN failure, and no server is chosen.
                    isLoadCDNError = true;
                    yield break;
                }
            }
            // A download error sets the flag but leaves servers and server as they were.
            if (www != null && www.error != null)
            {
                isLoadCDNError = true;
            }
        }
    }
    public IEnumerator loadAccountServerList()
    {
        if (IFix.WrappersManagerImpl.IsPatched(566))
        {
            return IFix.WrappersManagerImpl.GetPatch(566).__Gen_Wrap_11(this);
        }
        return loadAccountServerListRoutine();
    }
    /// <summary>
    /// Takes the last entry of AccountServerList as accountServer. It then passes that entry's
    /// debug value to setDebugState, which decides getDebugState() for the rest of the session.
    /// </summary>
    IEnumerator loadAccountServerListRoutine()
    {
        string jsonData = "http://" + CMM.current.gameConfig.serverHost + "/" + CMM.current.gameConfig.channelType + "/AccountServerList.txt";
        jsonData = jsonData + "?t=" + System.DateTime.Now.Ticks;
        Debug.Log("loadAccountServerList:" + jsonData);
        yield return new WaitForSeconds(0.1f);
        {
            WWW www = new WWW(jsonData);
            yield return www;
            if (www.isDone && www.error == null)
            {
                AccountServerList[] accountSerers = CMEntityFactory.createBySource<AccountServerList>(jsonData, www.text);
                if (accountSerers.Length > 0)
                {
                    AccountServerList ds = accountSerers.LastOrDefault();
                    if (ds != null)
                    {
                        CMM.current.accountServer = ds;
                    }
                }
                else {
                    isLoadCDNError = true;
                    yield break;
                }
            }
            if (www != null && www.error != null)
            {
                isLoadCDNError = true;
                yield break;
            }
            // Reached only after a successful, non-empty download. Both the error path and the
            // empty path leave the Pomelo debug state untouched.
            setDebugState(CMM.current.accountServer.debug);
        }
    }
    public IEnumerator loadPRIVORAServerList()
    {
        if (IFix.WrappersManagerImpl.IsPatched(574))
        {
            return IFix.WrappersManagerImpl.GetPatch(574).__Gen_Wrap_11(this);
        }
        return loadPRIVORAServerListRoutine();
    }
    /// <summary>
    /// Same selection rules as loadKOFServerListRoutine, but for PRIVORA servers under
    /// privoraChannelType.
    /// </summary>
    IEnumerator loadPRIVORAServerListRoutine()
    {
        CMUserDiskData userDD = CMDiskDataFactory.createFromDisk<CMUserDiskData>("CMUserDiskData");
        bool hasUserDD = false;
        if (userDD != null)
        {
            hasUserDD = true;
        }
        string jsonData = "http://" + CMM.current.gameConfig.serverHost + "/" + CMM.current.gameConfig.privoraChannelType + "/PRIVORAServerList.txt";
        jsonData = jsonData + "?t=" + System.DateTime.Now.Ticks;
        yield return new WaitForSeconds(0.1f);
        {
            WWW www = new WWW(jsonData);
            yield return www;
            if (www.isDone && www.error == null)
            {
                CMM.current.privoraServers = CMEntityFactory.createBySource<PRIVORAServerList>(jsonData, www.text);
                if (CMM.current.privoraServers.Length > 0)
                {
                    if (hasUserDD)
                    {
                        PRIVORAServerList ds = CMM.current.privoraServers.FirstOrDefault(item => item.id == userDD.areaId&&item.serverType==userDD.serverType);
                        if (ds != null)
                        {
                            CMM.current.privoraServer = ds;
                        }
                        else
                        {
                            ds = CMM.current.privoraServers.LastOrDefault();
                            CMM.current.privoraServer = ds;
                        }
                    }
                    else
                    {
                        PRIVORAServerList ds = CMM.current.privoraServers.LastOrDefault();
                        if (ds != null)
                        {
                            CMM.current.privoraServer = ds;
                        }
                        else
                        {
                            ds = CMM.current.privoraServers.FirstOrDefault();
                            if (ds != null)
                            {
                                CMM.current.privoraServer = ds;
                            }
                            else
                            {
                                isLoadCDNError = true;
                                yield break;
                            }
                        }
                    }
                }
                else {
                    // Unlike the KOF loader, an empty list here also opens the server error board
                    // with code 478.
                    CMM.current.ui.show<CMServerErrorBoard>("CMPrefabs/CMCommon/").setCode(478);
                    isLoadCDNError = true;
                    yield break;
                }
            }
            if (www != null && www.error != null)
            {
                isLoadCDNError = true;
            }
        }
    }

    /// <summary>
    /// Every login, verify and payment-free request in this class copies this value into its tdid2
    /// field.
    /// </summary>
    public string getIOSFCUUID()
    {
        if (IFix.WrappersManagerImpl.IsPatched(466))
        {
            return IFix.WrappersManagerImpl.GetPatch(466).__Gen_Wrap_37(this);
        }
        return IOSFCUUID;
    }
    //APP内激活
    public void getActivateData()
    {
        if (IFix.WrappersManagerImpl.IsPatched(583))
        {
            IFix.WrappersManagerImpl.GetPatch(583).__Gen_Wrap_2(this);
            return;
        }
        // Must run before the activate requests are built, because they copy deviceType when they
        // are created. Both ad-token callbacks call it first.
        deviceType = 3;
    }
    public IEnumerator submitASAActivate()
    {
        if (IFix.WrappersManagerImpl.IsPatched(584))
        {
            return IFix.WrappersManagerImpl.GetPatch(584).__Gen_Wrap_11(this);
        }
        return submitASAActivateRoutine();
    }
    /// <summary>
    /// Builds a CMASAActivate from the private identifier fields and waits for its sync. The
    /// outcome is not inspected.
    /// </summary>
    IEnumerator submitASAActivateRoutine()
    {
        CMASAActivate activeA = new CMASAActivate();
        activeA.tdid2 = CMM.current.IOSFCUUID;
        activeA.token = CMM.current.IOSAdServcesToken;
        activeA.deviceType = CMM.current.deviceType;
        activeA.deviceId = CMM.current.deviceId;
        activeA.tdid = CMM.current.IOSAdTrackingtdid;
        yield return this.StartCoroutine(activeA.sync());
    }
    public IEnumerator submitASAActivateOld()
    {
        if (IFix.WrappersManagerImpl.IsPatched(591))
        {
            return IFix.WrappersManagerImpl.GetPatch(591).__Gen_Wrap_11(this);
        }
        return submitASAActivateOldRoutine();
    }
    /// <summary>
    /// Sends the same fields as submitASAActivateRoutine plus attribution.
    /// </summary>
    IEnumerator submitASAActivateOldRoutine()
    {
        CMASAActivateOld activeAOld = new CMASAActivateOld();
        activeAOld.tdid2 = CMM.current.IOSFCUUID;
        activeAOld.token = CMM.current.IOSAdServcesToken;
        activeAOld.deviceType = CMM.current.deviceType;
        activeAOld.deviceId = CMM.current.deviceId;
        activeAOld.tdid = CMM.current.IOSAdTrackingtdid;
        activeAOld.attribution = CMM.current.attribution;
        yield return this.StartCoroutine(activeAOld.sync());
    }
    /// <summary>
    /// Starts the register coroutine and returns at once, so the phone and visitor logins do not
    /// wait for it.
    /// </summary>
    public void submitASARegister(string soleStr)
    {
        if (IFix.WrappersManagerImpl.IsPatched(483))
        {
            IFix.WrappersManagerImpl.GetPatch(483).__Gen_Wrap_7(this, soleStr);
            return;
        }
        StartCoroutine(submitASARegisterIEnumerator(soleStr));
    }
    IEnumerator submitASARegisterIEnumerator(string soleStr)
    {
        if (IFix.WrappersManagerImpl.IsPatched(484))
        {
            return IFix.WrappersManagerImpl.GetPatch(484).__Gen_Wrap_95(this, soleStr);
        }
        return submitASARegisterIEnumeratorRoutine(soleStr);
    }
    IEnumerator submitASARegisterIEnumeratorRoutine(string soleStr)
    {
        CMASARegister activeR = new CMASARegister();
        activeR.tdid2 = CMM.current.IOSFCUUID;
        // Registration sends an empty token, unlike the activate requests.
        activeR.token = "";
        activeR.deviceType = CMM.current.deviceType;
        activeR.deviceId = CMM.current.deviceId;
        activeR.tdid = CMM.current.IOSAdTrackingtdid;
        activeR.userId = soleStr;  //第三方注册时的玩家唯一账号，如果您无法确定，则填UnityEngine.SystemInfo.deviceUniqueIdentifier
        yield return this.StartCoroutine(activeR.sync());
    }
    /// <summary>
    /// Unless operType is ASAActivate, the report is skipped when openState exists with LogGuiYin
    /// 0; a null openState lets it through. The local deviceType string hides the field of the same
    /// name, so the query always carries "1". tdid2, deviceModel and deviceOs go out empty, and
    /// operType is sent as its integer value.
    /// </summary>
    public void submitASAOpenActivate(OperateType operType)//打开应用
    {
        if (IFix.WrappersManagerImpl.IsPatched(598))
        {
            IFix.WrappersManagerImpl.GetPatch(598).__Gen_Wrap_98(this, operType);
            return;
        }
        if (operType != OperateType.ASAActivate)
        {
            if (openState != null && openState.LogGuiYin == 0)
            {
                return;
            }
        }
        string newIOSFCUUID = "";
        string deviceType = "1";
        string deviceModel = "";
        string deviceOs = "";
        string activateData = string.Format("tdid2={0}&deviceType={1}&deviceModel={2}&deviceOs={3}&operType={4}", newIOSFCUUID, deviceType, deviceModel, deviceOs, ((int)operType));
        StartCoroutine(submitASAOpenActivateIEnumerator(activateData));
    }
    IEnumerator submitASAOpenActivateIEnumerator(string activateData)
    {
        if (IFix.WrappersManagerImpl.IsPatched(599))
        {
            return IFix.WrappersManagerImpl.GetPatch(599).__Gen_Wrap_95(this, activateData);
        }
        return submitASAOpenActivateIEnumeratorRoutine(activateData);
    }
    IEnumerator submitASAOpenActivateIEnumeratorRoutine(string activateData)
    {
        // The reply text or the error is only logged, and no state changes.
        string jsonData = "http://tracking.example:8080/openActivate?" + activateData;
        Debug.Log("HttpServer url " + jsonData);
        WWW www = new WWW(jsonData);
        yield return www;
        if (www.isDone && www.error == null)
        {

            Debug.Log("HttpServer return : " + www.text);
        }
        if (www != null && www.error != null)
        {
            Debug.Log(www.error);
        }
    }
    /// <summary>
    /// Server ids from 30000 to 40000, both ends included, take their host from user.gameServerIp
    /// and their port from user.gameServerPort. Other ids keep their list values. Both
    /// privoraServer and user must be set.
    /// </summary>
    public void resetPRIVORAServer()
    {
        if (IFix.WrappersManagerImpl.IsPatched(606))
        {
            IFix.WrappersManagerImpl.GetPatch(606).__Gen_Wrap_2(this);
            return;
        }
        //跨服,id一定是[30000,40000]
        if (privoraServer.id >= 30000 && privoraServer.id <= 40000)
        {
            privoraServer.host = user.gameServerIp;
            if (!privoraServer.port.Equals(""))
            {
                privoraServer.port = System.Convert.ToInt32(user.gameServerPort);
            }
        }
    }
    public IEnumerator checkZipFile()
    {
        if (IFix.WrappersManagerImpl.IsPatched(607))
        {
            return IFix.WrappersManagerImpl.GetPatch(607).__Gen_Wrap_11(this);
        }
        return checkZipFileRoutine();
    }
    /// <summary>
    /// Runs only when gameConfig.checkPoint is non-empty. It downloads &lt;checkPoint&gt;/res.zip
    /// with the cache-busting query and extracts it into persistentDataPath.
    /// </summary>
    IEnumerator checkZipFileRoutine()
    {
        if (!current.gameConfig.checkPoint.Equals(""))
        {
            string pointUrl = "http://" + current.gameConfig.serverHost + "/" + current.gameConfig.checkPoint + "/res.zip";
            pointUrl = pointUrl + "?t=" + System.DateTime.Now.Ticks;
            yield return new WaitForSeconds(0.1f);
            WWW www = new WWW(pointUrl);
            yield return www;
            if (www.isDone && www.error == null)
            {
                string path = Application.persistentDataPath + "/";
                string password = "ZIP_PASSWORD_PLACEHOLDER";
                ZipUtility.UnzipFile(www.bytes, path, password, null);

                // For each of the three table names it reads the extracted .txt file and the
                // bundled table of the same name. The bundled TextAsset is unloaded right after
                // its text is taken.
                string[] checkTxtPaths = { "PRIVORACard", "PRIVORACardSkill", "PRIVORABuff" };
                for (int i = 0; i < checkTxtPaths.Length; i++)
                {
                    string filePath = path + checkTxtPaths[i] + ".txt";//文件的读写路径
                    string md5 = getZipFile(filePath);
                    TextAsset text = CMMBaseManager.loadAsset<TextAsset>("PRIVORAData/PRIVORATables/" + checkTxtPaths[i]);//读取Ｍ项目里的文件
                    string assetData = text.text;
                    Resources.UnloadAsset(text);
                }
            }
            if (www != null && www.error != null)
            {
                yield break;
            }
            www = null;
            pointUrl = null;
        }
        yield return null;
    }
    /// <summary>
    /// 读取文件内容
    /// </summary>
    /// <param name="pathfilename">文件路径</param>
    /// <returns>文件内容</returns>
    private string getZipFile(string pathfilename)
    {
        if (IFix.WrappersManagerImpl.IsPatched(616))
        {
            return IFix.WrappersManagerImpl.GetPatch(616).__Gen_Wrap_45(this, pathfilename);
        }
        // Reads the whole file and decodes it with Encoding.Default. Any exception, such as a
        // missing file, is logged, and the empty string is returned.
        string md5string = string.Empty;
        try
        {
            System.IO.FileStream fs = System.IO.File.OpenRead(pathfilename);
            byte[] data = new byte[fs.Length];
            fs.Read(data, 0, data.Length);
            fs.Close();
            md5string = System.Text.Encoding.Default.GetString(data);
        }
        catch (System.Exception e)
        {
            Debug.LogError("getZipFile: " + e.ToString());
        }
        return md5string;
    }
    public IEnumerator checkVersions()
    {
        if (IFix.WrappersManagerImpl.IsPatched(620))
        {
            return IFix.WrappersManagerImpl.GetPatch(620).__Gen_Wrap_11(this);
        }
        return checkVersionsRoutine();
    }
    /// <summary>
    /// Downloads the server Version list, then compares its last entry with currentVersion. If the
    /// download failed, versions keeps its previous value, or stays null, and the check uses that.
    /// currentVersion must be set by loadLocalVersion first.
    /// </summary>
    IEnumerator checkVersionsRoutine()
    {
        yield  return this.StartCoroutine(loadServerVersions());

        if (versions != null && versions.Length > 0)
        {
            int lastIndex = versions.Length - 1;
            if (versions[lastIndex] != null)
            {
                Version ver = versions[lastIndex];
                if (currentVersion.majorVer != ver.majorVer || currentVersion.minorVer != ver.minorVer || currentVersion.codeVer != ver.codeVer || currentVersion.resVer != ver.resVer)
                {
                    CMM.current.ui.show<CMServerErrorBoard>("CMPrefabs/CMCommon/").setCode(410);
                }
            }
        }
    }
    public IEnumerator loadServerVersions()
    {
        if (IFix.WrappersManagerImpl.IsPatched(624))
        {
            return IFix.WrappersManagerImpl.GetPatch(624).__Gen_Wrap_11(this);
        }
        return loadServerVersionsRoutine();
    }
    IEnumerator loadServerVersionsRoutine()
    {
        string jsonData = "http://" + CMM.current.gameConfig.serverHost + "/" + CMM.current.gameConfig.channelType + "/Version.txt";
        jsonData = jsonData + "?t=" + System.DateTime.Now.Ticks;
        yield return new WaitForSeconds(0.1f);
        WWW www = new WWW(jsonData);
        yield return www;
        if (www.isDone && www.error == null)
        {
            CMM.current.versions = CMEntityFactory.createBySource<Version>(jsonData, www.text);
        }
    }
    public IEnumerator loadABList()
    {
        if (IFix.WrappersManagerImpl.IsPatched(634))
        {
            return IFix.WrappersManagerImpl.GetPatch(634).__Gen_Wrap_11(this);
        }
        return loadABListRoutine();
    }
    /// <summary>
    /// Gives each entry a dataPath of persistentDataPath/&lt;abName&gt; before addABList registers
    /// it. A failed download registers nothing.
    /// </summary>
    IEnumerator loadABListRoutine()
    {
        string jsonData = "http://" + CMM.current.gameConfig.serverHost + "/" + CMM.current.gameConfig.channelType + "/ABList.txt";
        jsonData = jsonData + "?t=" + System.DateTime.Now.Ticks;
        yield return new WaitForSeconds(0.1f);
        WWW www = new WWW(jsonData);
        yield return www;
        if (www.isDone && www.error == null)
        {
            string path = Application.persistentDataPath + "/";
            ABLiist[] lists = CMEntityFactory.createBySource<ABLiist>(jsonData, www.text);
            for (int i = 0; i < lists.Length; i++)
            {
                lists[i].dataPath = path + lists[i].abName;
                CMM.current.addABList(lists[i]);
            }
        }
    }
    /// <summary>
    /// Loads the Windows patch TextAsset through loadAsset and passes its bytes to
    /// PatchManager.Load. Without the asset, only a log line is written.
    /// </summary>
    public void loadIFix()
    {
        if (IFix.WrappersManagerImpl.IsPatched(642))
        {
            IFix.WrappersManagerImpl.GetPatch(642).__Gen_Wrap_2(this);
            return;
        }
        var fix = CMMBaseManager.loadAsset<TextAsset>("CMFix/Windows/Assembly-CSharp.patch");
        if (fix != null)
        {
            Debug.Log("loading Assembly-CSharp.patch ...");
            PatchManager.Load(new MemoryStream(fix.bytes), true);
        }
        else
        {
            Debug.Log("not existed Assembly-CSharp.patch ");
        }
    }
    public IEnumerator downloadUpdateFiles(Slider slider, string host, string url)
    {
        if (IFix.WrappersManagerImpl.IsPatched(643))
        {
            return IFix.WrappersManagerImpl.GetPatch(643).__Gen_Wrap_100(this, slider, host, url);
        }
        return downloadUpdateFilesRoutine(slider, host, url);
    }
    /// <summary>
    /// Checks the request each frame and copies downloadProgress, from 0 to 1, into the slider. An
    /// HTTP or network error sets isLoadCDNError, and so does UnzipFile returning false. A
    /// successful archive is extracted into persistentDataPath.
    /// </summary>
    IEnumerator downloadUpdateFilesRoutine(Slider slider, string host, string url)
    {
        string p = "http://" + host + "/" + url;
        p = p + "?t=" + System.DateTime.Now.Ticks;
        UnityWebRequest www = UnityWebRequest.Get(p);
        www.SendWebRequest();
        while (!www.isDone)
        {
            slider.value = www.downloadProgress;
            yield return null;
        }
        if (www.isHttpError || www.isNetworkError)
        {
            Debug.Log(www.error);
            isLoadCDNError = true;
        }
        else
        {
            string path = Application.persistentDataPath + "/";
            string password = "ZIP_PASSWORD_PLACEHOLDER";

            if (!ZipUtility.UnzipFile(www.downloadHandler.data, path, password, null))
            {
                isLoadCDNError = true;
            }
        }
        yield return null;
    }
    public void readABList()
    {
        if (IFix.WrappersManagerImpl.IsPatched(650))
        {
            IFix.WrappersManagerImpl.GetPatch(650).__Gen_Wrap_2(this);
            return;
        }
    }
    public void readConfig()
    {
        if (IFix.WrappersManagerImpl.IsPatched(315))
        {
            IFix.WrappersManagerImpl.GetPatch(315).__Gen_Wrap_2(this);
            return;
        }
        this.configData = CMEntityFactory.create<KOFConfigData>(0, "CMData/CMConfig/KOFConfigData");
    }
    /// <summary>
    /// Example: with a two-entry table, index 0 or 1 is taken and index 2 leaves gameConfig
    /// unchanged. A negative index passes the length test and throws IndexOutOfRangeException.
    /// </summary>
    public void readGameConfig(int index)
    {
        if (IFix.WrappersManagerImpl.IsPatched(651))
        {
            IFix.WrappersManagerImpl.GetPatch(651).__Gen_Wrap_16(this, index);
            return;
        }
        KOFGameConfig[] gameConfigs = CMEntityFactory.createBySource<KOFGameConfig>("CMData/CMConfig/KOFGameConfig");
        if (gameConfigs.Length > index)
        {
            this.gameConfig = gameConfigs[index];
        }
    }
    /// <summary>
    /// Entry 0 becomes gameConfig, and entry 1, when present, becomes gameConfigWeChat. An empty
    /// table leaves both fields untouched.
    /// </summary>
    public void readLoginGameConfig()
    {
        if (IFix.WrappersManagerImpl.IsPatched(316))
        {
            IFix.WrappersManagerImpl.GetPatch(316).__Gen_Wrap_2(this);
            return;
        }
        KOFGameConfig[] gameConfigs = CMEntityFactory.createBySource<KOFGameConfig>("CMData/CMConfig/KOFGameConfig");
        if (gameConfigs.Length != 0)
        {
            this.gameConfig = gameConfigs[0];
            if (gameConfigs.Length > 1)
            {
                this.gameConfigWeChat = gameConfigs[1];
            }
            else {
                Debug.Log("KOFGameConfig 没有微信配置");
            }
        }
    }
    public void readVersionConfig()
    {
        if (IFix.WrappersManagerImpl.IsPatched(652))
        {
            IFix.WrappersManagerImpl.GetPatch(652).__Gen_Wrap_2(this);
            return;
        }
        versionConfig = CMEntityFactory.create<VersionConfig>(0, "CMData/CMConfig/VersionConfig");
    }
    /// <summary>
    /// The WeChat case needs gameConfigWeChat, which only exists when KOFGameConfig has a second
    /// entry.
    /// </summary>
    public string GetChannelIdByLoginType(CMLoginType type = CMLoginType.Account)
    {
        if (IFix.WrappersManagerImpl.IsPatched(653))
        {
            return IFix.WrappersManagerImpl.GetPatch(653).__Gen_Wrap_101(this, type);
        }
        if (type == CMLoginType.WeChat)
        {
            return gameConfigWeChat.channelId;
        }
        else {
            return gameConfig.channelId;
        }
    }
    public void setDebugState(CMDebugState tState)
    {
        if (IFix.WrappersManagerImpl.IsPatched(570))
        {
            IFix.WrappersManagerImpl.GetPatch(570).__Gen_Wrap_75(this, tState);
            return;
        }
        CMPomeloManager.current.setUseDebugState(tState);
    }
    /// <summary>
    /// True only for CMDebugState.Http. Every identity-binding block in the login and verify paths
    /// is skipped while this is true.
    /// </summary>
    public bool getDebugState()
    {
        if (IFix.WrappersManagerImpl.IsPatched(370))
        {
            return IFix.WrappersManagerImpl.GetPatch(370).__Gen_Wrap_5(this);
        }
        return CMPomeloManager.current.myDebugState == CMDebugState.Http ? true : false;
    }
    /// <summary>
    /// Connects the Pomelo gate to accountServer, which loadAccountServerListRoutine must have set.
    /// </summary>
    public void chooseDefineAccountServer()
    {
        if (IFix.WrappersManagerImpl.IsPatched(654))
        {
            IFix.WrappersManagerImpl.GetPatch(654).__Gen_Wrap_2(this);
            return;
        }
        CMPomeloManager.current.ConnectGate(accountServer.host, accountServer.port);
    }
    public void chooseAccountServer()
    {
        if (IFix.WrappersManagerImpl.IsPatched(655))
        {
            IFix.WrappersManagerImpl.GetPatch(655).__Gen_Wrap_2(this);
            return;
        }
        CMPomeloManager.current.ConnectGate(accountServer.host, accountServer.port);
    }
    /// <summary>
    /// Sdk, WeChat, Steam and QQGame all read channelData, while Account, Phone and Visitor each
    /// read their own object. The object for the current loginType must be non-null. A type not
    /// listed returns "".
    /// </summary>
    public string getCuid()
    {
        if (IFix.WrappersManagerImpl.IsPatched(656))
        {
            return IFix.WrappersManagerImpl.GetPatch(656).__Gen_Wrap_37(this);
        }
        switch (loginType)
        {
            case CMLoginType.Sdk:
                return channelData.cuid;
            case CMLoginType.Account:
                return channelNewData.cuid;
            case CMLoginType.Phone:
                return channelPhoneData.cuid;
            case CMLoginType.Visitor:
                return channelVisterData.cuid;
            case CMLoginType.WeChat:
                return channelData.cuid;
            case CMLoginType.Steam:
                return channelData.cuid;
            case CMLoginType.QQGame:
                return channelData.cuid;
            default:
                break;
        }
        return "";
    }
    public bool getConnectGateState()
    {
        if (IFix.WrappersManagerImpl.IsPatched(367))
        {
            return IFix.WrappersManagerImpl.GetPatch(367).__Gen_Wrap_5(this);
        }
        return CMPomeloManager.current.isConnectGateOK;
    }
    public IEnumerator VerifyTokenData()
    {
        if (IFix.WrappersManagerImpl.IsPatched(657))
        {
            return IFix.WrappersManagerImpl.GetPatch(657).__Gen_Wrap_11(this);
        }
        return VerifyTokenDataRoutine();
    }
    /// <summary>
    /// Automatic login from the saved CMUserDiskData. With no saved data, or with a missing key
    /// field, it sets isLogined false, isLoginBox true and isSwitch false, and then stops. WeChat
    /// sessions verify by openId and fetch a nickname; every other type verifies the saved token.
    /// Both end in SetLoginData on success.
    /// </summary>
    IEnumerator VerifyTokenDataRoutine()
    {
        if (CMM.current.getDebugState())
        {
            CMPomeloManager.current.ConnectGate(accountServer.host, accountServer.port);
            float timeOut = 0;
            // In the Http debug state, this loop waits one frame at a time and ends only when
            // getConnectGateState() returns true.
            while (!getConnectGateState())
            {
                timeOut = timeOut + Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
        }

        var userData = CMDiskDataFactory.createFromDisk<CMUserDiskData>("CMUserDiskData");
        if (userData != null)
        {
            var type = userData.type;
        }
        else
        {
            isLogined = false;
            isLoginBox = true;
            isSwitch = false;
            yield break;
        }
        // The saved cuid is sent as the openId. A resultCode other than 1 sends the user back to
        // the login box after the identity handling.
        if (userData.type == CMLoginType.WeChat)//微信是微信
        {
            if (userData.cuid == null || userData.channelId == null)
            {
                isLogined = false;
                isLoginBox = true;
                isSwitch = false;
                yield break;
            }
            CMWeChatVerifyToken weChatVerify = new CMWeChatVerifyToken();
            weChatVerify.openId = userData.cuid;
            weChatVerify.channelId = userData.channelId;
            weChatVerify.tdid2 = CMM.current.getIOSFCUUID();
            yield return this.StartCoroutine(weChatVerify.sync());
            if (!getDebugState())
            {
                this.realNameCertify = weChatVerify.isBindIdentity == 0 ? false : true;
                if (weChatVerify.isBindIdentity == 0)
                {
                    var statementBoard = CMM.current.ui.show<PRIVORAIdentityBindingBoard>("Prefabs/UI/Set/");
                    statementBoard.loaded(weChatVerify.openId, weChatVerify.channelId);
                }
                else
                {
                    if (weChatVerify.text != "" && weChatVerify.text != null)
                    {
                        var confirmBoar = CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", weChatVerify.text, "");
                    }
                }
            }
            if (weChatVerify.resultCode != 1)
            {
                isLogined = false;
                isLoginBox = true;
                isSwitch = false;
                yield break;
            }
            CMWeChatNickName weChatNickName = new CMWeChatNickName();
            weChatNickName.channelId = userData.channelId;
            weChatNickName.openId = userData.cuid;
            weChatNickName.tdid2 = CMM.current.getIOSFCUUID();
            yield return this.StartCoroutine(weChatNickName.sync());

            // A nickname error ends the routine without touching the login flags, unlike a failed
            // verify.
            if (weChatNickName.hasServerError)
            {
                yield break;
            }
            else
            {
                SetLoginData(userData, weChatVerify.openId, weChatNickName.nickName);
            }
        }
        else//账号密码
        {
            // Every non-WeChat type needs the saved token tk, and the device identifier is sent
            // with it as userIMEI.
            if (userData.tk == null)
            {
                isLogined = false;
                isLoginBox = true;
                isSwitch = false;
                yield break;
            }
            CMVerifyToken verifyToken = new CMVerifyToken();
            verifyToken.token = userData.tk;
            verifyToken.userIMEI = CMM.current.deviceUniqueIdentifier;
            verifyToken.tdid2 = CMM.current.getIOSFCUUID();
            yield return this.StartCoroutine(verifyToken.sync());
            if (!getDebugState())
            {
                this.realNameCertify = verifyToken.isBindIdentity == 0 ? false : true;
                if (verifyToken.isBindIdentity == 0)
                {
                    var statementBoard = CMM.current.ui.show<PRIVORAIdentityBindingBoard>("Prefabs/UI/Set/");
                    statementBoard.loaded(verifyToken.cuid, gameConfig.channelId);
                }
                else
                {
                    if (verifyToken.text != "" && verifyToken.text != null)
                    {
                        var confirmBoar = CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", verifyToken.text, "");
                    }
                }
            }
            // resultCode 1 is the only success value. Any other value returns to the login box
            // even after the binding board has been shown.
            if (verifyToken.resultCode != 1)
            {
                isLogined = false;
                isLoginBox = true;
                isSwitch = false;
            }
            else
            {
                SetLoginData(userData, verifyToken.cuid);
            }
        }
    }
    /// <summary>
    /// Rebuilds the channel object that getCuid will read for the saved type, without any network
    /// call. For Sdk, Steam or QQGame no branch runs, so loginType changes while channelData keeps
    /// its previous contents.
    /// </summary>
    public void SetLoginData(CMUserDiskData userdd, string cuid, string newUsername = "")
    {
        if (IFix.WrappersManagerImpl.IsPatched(661))
        {
            IFix.WrappersManagerImpl.GetPatch(661).__Gen_Wrap_72(this, userdd, cuid, newUsername);
            return;
        }
        if (userdd.type == CMLoginType.Account)
        {
            CMChannelNewData channelNew = new CMChannelNewData();
            channelNew.uname = userdd.uname;
            channelNew.cuid = cuid;
            channelNew.tdid2 = CMM.current.getIOSFCUUID();
            channelNewData = channelNew; //main
            if (channelNew.text != "" && channelNew.text != null)
            {
                var confirmBoar = CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", channelNew.text, "");
            }
        }
        else if (userdd.type == CMLoginType.Phone)
        {
            CMChannelPhoneData channelPhone = new CMChannelPhoneData();
            channelPhone.cuid = cuid;
            channelPhone.phoneNumber = userdd.phoneNumber;
            channelPhone.tdid2 = CMM.current.getIOSFCUUID();
            channelPhoneData = channelPhone;//main
        }
        else if (userdd.type == CMLoginType.Visitor)
        {
            CMChannelVisterData channelvistor = new CMChannelVisterData();

            channelvistor.cuid = cuid;
            channelVisterData = channelvistor; //main
            channelvistor.tdid2 = CMM.current.getIOSFCUUID();
        }
        else if (userdd.type == CMLoginType.WeChat)
        {
            CMChannelData channelNew = new CMChannelData();
            channelNew.uname = newUsername;
            channelNew.upwd = userdd.upwd;
            channelNew.tdid2 = CMM.current.getIOSFCUUID();
            channelNew.cuid = cuid;
            channelData = channelNew; //main
        }
        // Runs for every type, so after this call getCuid and isLogined reflect the saved session.
        loginType = userdd.type;
        isLogined = true;
        isLoginBox = false;
    }
    #endregion
    #region CMWorldServerInterface
    /// <summary>
    /// Scene levels are ordered enum values used directly as build indices. Targets before Logon
    /// load straight through LoadNextSceneLevel. Every other target first opens a loading scene,
    /// and TargetSceneLevel keeps the requested level.
    /// </summary>
    public override void LoadSceneLevel(CMSceneLevel newLevel)
    {
        if (IFix.WrappersManagerImpl.IsPatched(665))
        {
            IFix.WrappersManagerImpl.GetPatch(665).__Gen_Wrap_103(this, newLevel);
            return;
        }
        LastSceneLevel = CurrentSceneLevel;
        TargetSceneLevel = newLevel;
        if (newLevel < CMSceneLevel.Logon)
        {
            LoadNextSceneLevel();
            return;
        }
        // isPRIVORAChangeAccount acts once: it forces PRIVORALoading and is cleared at once.
        // Without it, targets at or after PRIVORALoading use PRIVORALoading, and targets between
        // Logon and PRIVORALoading use Loading.
        if (CMM.current.isPRIVORAChangeAccount || newLevel >= CMSceneLevel.PRIVORALoading)
        {
            CMM.current.isPRIVORAChangeAccount = false;
            CurrentSceneLevel = CMSceneLevel.PRIVORALoading;
            Application.LoadLevel((int)CMSceneLevel.PRIVORALoading);
        }
        else
        {
            CurrentSceneLevel = CMSceneLevel.Loading;
            Application.LoadLevel((int)CMSceneLevel.Loading);
        }
    }
    private void LoadNextSceneLevel()
    {
        if (IFix.WrappersManagerImpl.IsPatched(668))
        {
            IFix.WrappersManagerImpl.GetPatch(668).__Gen_Wrap_2(this);
            return;
        }
        CurrentSceneLevel = TargetSceneLevel;
        StartCoroutine(StartLoading(TargetSceneLevel));
    }

    IEnumerator StartLoading(CMSceneLevel scene)
    {
        if (IFix.WrappersManagerImpl.IsPatched(671))
        {
            return IFix.WrappersManagerImpl.GetPatch(671).__Gen_Wrap_102(this, scene);
        }
        return StartLoadingRoutine(scene);
    }
    /// <summary>
    /// Starts the load with activation held back, then adds 1 to loadingProgress every frame and
    /// allows activation once the value passes 96. Starting from 0, activation is allowed after 97
    /// frames, whatever the real load progress is.
    /// </summary>
    IEnumerator StartLoadingRoutine(CMSceneLevel scene)
    {
        AsyncOperation _async = Application.LoadLevelAsync((int)scene);//异步加载场景资源 
        _async.allowSceneActivation = false;//不允许场景跳转
        while (true)
        {
            loadingProgress += 1;
            if (loadingProgress > 96)
            {
                _async.allowSceneActivation = true;//允许场景跳转
                break;
            }
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Clears any busy or error board first, so a new error replaces the old one. The exception is
    /// mapped to a code that decides between a resend and an error board. ex must be non-null,
    /// since its type is read without a check.
    /// </summary>
    private void OnPomeloError(CMPomeloMessage msg, Exception ex)
    {
        if (IFix.WrappersManagerImpl.IsPatched(317))
        {
            IFix.WrappersManagerImpl.GetPatch(317).__Gen_Wrap_28(this, msg, ex);
            return;
        }
        Debug.Log(string.Format("CMM::OnPomeloError:{0}, {1}", msg != null ? msg.ToString() : "", ex.ToString()));
        // check error code.
        hideServerBusy();
        int code = 0;

        // Compares exact runtime types, so subclasses of TimeoutException or SocketException fall
        // through to 4000. Example: a CMPomeloServerException with Code 1003 resends the last
        // message; one with Code 12 shows board 12.
        Type errorType = ex.GetType();
        if (errorType == typeof(TimeoutException))
        {
            code = 475;
        }
        else if (errorType == typeof(System.Net.Sockets.SocketException))
        {
            code = 476;
        }
        else if (errorType == typeof(CMPomeloServerException))
        {
            code = ((CMPomeloServerException)ex).Code;
        }
        else
        {
            code = 4000;
        }

        if (code == 1003)
        {
            CMPomeloManager.current.ResendMessage();
        }
        else
        {
            errorPomeloBoard_ = ui.show<CMServerErrorBoard>("CMPrefabs/CMCommon/");
            errorPomeloBoard_.setCode(code);
        }
        // Set after every error, including the resend case.
        realNameCertifyError = true;
    }

    /// <summary>
    /// Each request schedules displayServerBusy one second later. A response or error within that
    /// second cancels it, so quick replies never show the busy board.
    /// </summary>
    private void OnPomeloRequested(CMPomeloMessage msg)
    {
        if (IFix.WrappersManagerImpl.IsPatched(320))
        {
            IFix.WrappersManagerImpl.GetPatch(320).__Gen_Wrap_7(this, msg);
            return;
        }
        Invoke(invokeDisplayServerBusy, displayServerBusyDuration);
    }
    private void OnPomeloResponsed(CMPomeloMessage msg)
    {
        if (IFix.WrappersManagerImpl.IsPatched(321))
        {
            IFix.WrappersManagerImpl.GetPatch(321).__Gen_Wrap_7(this, msg);
            return;
        }
        hideServerBusy();
    }
    /// <summary>
    /// Invoke and CancelInvoke take method names as strings. Renaming displayServerBusy or
    /// displayServerBusyTimeOut would break these timers without a compile error.
    /// </summary>
    const float displayServerBusyDuration = 1f;
    const string invokeDisplayServerBusy = "displayServerBusy";
    const string invokeDisplayServerBusyTimeOut = "displayServerBusyTimeOut";
    /// <summary>
    /// If no response or error arrives within 60 seconds of the busy board appearing,
    /// displayServerBusyTimeOut replaces it with error board 300.
    /// </summary>
    float displayServerBusyTimeOutDuration = 60f;
    ServerBusyBoard busyBoard_;
    CMServerErrorBoard errorBoard_;
    CMServerErrorBoard errorPomeloBoard_;
    public bool b_isLogonServerBusy_;
    /// <summary>
    /// Only the first call creates the board and starts the timeout. Later calls while the board
    /// exists do nothing.
    /// </summary>
    void displayServerBusy()
    {
        if (IFix.WrappersManagerImpl.IsPatched(678))
        {
            IFix.WrappersManagerImpl.GetPatch(678).__Gen_Wrap_2(this);
            return;
        }
        if (busyBoard_ == null)
        {
            busyBoard_ = ui.show<ServerBusyBoard>(uiStay.gameObject.transform);
            Invoke(invokeDisplayServerBusyTimeOut, displayServerBusyTimeOutDuration);
        }
    }
    void displayServerBusyTimeOut()
    {
        if (IFix.WrappersManagerImpl.IsPatched(679))
        {
            IFix.WrappersManagerImpl.GetPatch(679).__Gen_Wrap_2(this);
            return;
        }
        hideServerBusy();
        int code = 300;
        errorPomeloBoard_ = ui.show<CMServerErrorBoard>("CMPrefabs/CMCommon/");
        errorPomeloBoard_.setCode(code);
    }

    /// <summary>
    /// Cancels both pending timers, then destroys the busy board and both error boards.
    /// DestroyImmediate removes them within this frame, so a board shown right after this call is
    /// not removed with them.
    /// </summary>
    void hideServerBusy()
    {
        if (IFix.WrappersManagerImpl.IsPatched(318))
        {
            IFix.WrappersManagerImpl.GetPatch(318).__Gen_Wrap_2(this);
            return;
        }
        if (IsInvoking(invokeDisplayServerBusy))
        {
            CancelInvoke(invokeDisplayServerBusy);
        }
        if (IsInvoking(invokeDisplayServerBusyTimeOut))
        {
            CancelInvoke(invokeDisplayServerBusyTimeOut);
        }
        if (busyBoard_ != null)
        {
            DestroyImmediate(busyBoard_.gameObject);
            busyBoard_ = null;
        }
        if (errorBoard_ != null)
        {
            DestroyImmediate(errorBoard_.gameObject);
            errorBoard_ = null;
        }
        if (errorPomeloBoard_ != null)
        {
            DestroyImmediate(errorPomeloBoard_.gameObject);
            errorPomeloBoard_ = null;
        }
    }
    #endregion

    #region Audio Method
    /// <summary>
    /// Each of these records the last name passed to its play method.
    /// </summary>
    public string oldBackgroundMusicName;
    public string oldSoundEffectName;
    public string oldSoundEffectBackup1_Name;
    public string oldSoundEffectBackup2_Name;
    public string oldSoundEffectBackup3_Name;
    public string oldSoundEffectBackup4_Name;
    public string oldSoundEffectBackup5_Name;
    public string oldSoundEffectBaby_Name;
    public string oldCommentaryName;
    public string lastCommentaryName;
    /// <summary>
    /// End time of the last commentary clip, meaning its start time plus its length. playCommentary
    /// measures its one-second gap from this value, which is 0 until the first clip.
    /// </summary>
    public float oldCommentaryTime;
    /// <summary>
    /// Null sources are ignored. The isPlaying checks make pause and resume calls safe to repeat.
    /// </summary>
    public void pauseMusic(AudioSource source)
    {
        if (IFix.WrappersManagerImpl.IsPatched(680))
        {
            IFix.WrappersManagerImpl.GetPatch(680).__Gen_Wrap_7(this, source);
            return;
        }
        if (source == null)
        {
            return;
        }
        if (source.isPlaying)
        {
            source.Pause();
        }
    }
    public void goonMusic(AudioSource source)
    {
        if (IFix.WrappersManagerImpl.IsPatched(681))
        {
            IFix.WrappersManagerImpl.GetPatch(681).__Gen_Wrap_7(this, source);
            return;
        }
        if (source == null)
        {
            return;
        }
        if (!source.isPlaying)
        {
            source.Play();
        }
    }
    /// <summary>
    /// The clip is swapped even when the music switch is off, so enabling the source later and
    /// calling Play starts the latest track.
    /// </summary>
    public void playBackgroudMusic(string backgroundMusicName)
    {
        if (IFix.WrappersManagerImpl.IsPatched(682))
        {
            IFix.WrappersManagerImpl.GetPatch(682).__Gen_Wrap_7(this, backgroundMusicName);
            return;
        }
        backgroudMusic.clip = ui.createAudio(backgroundMusicName.ToString());
        backgroudMusic.pitch = 1;
        //音乐开关打开就播放
        if (backgroudMusic.enabled)
        {
            backgroudMusic.Play();
        }
        oldBackgroundMusicName = backgroundMusicName;
    }
    public bool canPlayBackGround { get; set; }
    bool isFirstBGM = true;
    int BGMnumber = 0;
    /// <summary>
    /// Plays a begin track first, and the festival state may then replace it. Common restarts the
    /// same track, NewYearsDay keeps it, and SpringFestival and Christmas switch to their own
    /// tracks.
    /// </summary>
    public void playBackgroudMusicFestival()
    {
        if (IFix.WrappersManagerImpl.IsPatched(684))
        {
            IFix.WrappersManagerImpl.GetPatch(684).__Gen_Wrap_2(this);
            return;
        }
        if (isFirstBGM)
        {
            // Random.Range with int bounds excludes the upper bound, so the result is 0, 1 or 2.
            // It is drawn once, and the same begin track is reused for the rest of the session.
            BGMnumber = UnityEngine.Random.Range(0, 3);
            isFirstBGM = false;
        }
        playBackgroudMusic("Audio/begin" + BGMnumber);
        if (openState != null)
        {
            // The openState value is cast straight to the enum. A number outside the enum reaches
            // the default case and keeps the begin track.
            FestivalOpenState openStateT = (FestivalOpenState)openState.FestivalOpenState;
            switch (openStateT)
            {
                case FestivalOpenState.Common:
                    playBackgroudMusic("Audio/begin" + BGMnumber);
                    break;
                case FestivalOpenState.NewYearsDay:
                    break;
                case FestivalOpenState.SpringFestival:
                    playBackgroudMusic("Audio/BeginSpringFestival");
                    break;
                case FestivalOpenState.Christmas:
                    playBackgroudMusic("Audio/beginShengDan");
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// Returns without playing while current.ui is null. Otherwise it reuses the single soundEffect
    /// source, which cuts off any clip it is already playing.
    /// </summary>
    public void playSoundEffect(string soundEffectName)
    {
        if (IFix.WrappersManagerImpl.IsPatched(685))
        {
            IFix.WrappersManagerImpl.GetPatch(685).__Gen_Wrap_7(this, soundEffectName);
            return;
        }
        if (current.ui == null)
        {
            return;
        }
        soundEffect.clip = current.ui.createAudio(soundEffectName.ToString());
        soundEffect.pitch = 1;
        soundEffect.playOnAwake = false;
        //音效开关打开就播放
        if (soundEffect.enabled)
        {
            soundEffect.Play();
        }
        oldSoundEffectName = soundEffectName;
    }

    /// <summary>
    /// An effectId of 0 or less plays nothing. Otherwise the id, as text, becomes the clip name on
    /// backup channel 1.
    /// </summary>
    public void playSkillSoundEffect(int effectId)
    {
        if (IFix.WrappersManagerImpl.IsPatched(686))
        {
            IFix.WrappersManagerImpl.GetPatch(686).__Gen_Wrap_16(this, effectId);
            return;
        }
        if (effectId <= 0)
        {
            return;
        }
        UnityEngine.Debug.LogError(1);
        playSoundEffectBackup1(effectId.ToString());
    }
    /// <summary>
    /// Backups 1 to 5 and the baby channel each replay on their own source. A new call cuts off the
    /// previous clip on that channel only.
    /// </summary>
    public void playSoundEffectBackup1(string soundEffectBackup1_Name)
    {
        if (IFix.WrappersManagerImpl.IsPatched(687))
        {
            IFix.WrappersManagerImpl.GetPatch(687).__Gen_Wrap_7(this, soundEffectBackup1_Name);
            return;
        }
        soundEffectBackup1.clip = ui.createAudio(soundEffectBackup1_Name.ToString());
        soundEffectBackup1.pitch = 1;
        soundEffectBackup1.playOnAwake = false;
        if (soundEffectBackup1.enabled)
        {
            soundEffectBackup1.Play();
        }
        oldSoundEffectBackup1_Name = soundEffectBackup1_Name;
    }
    public void playSoundEffectBackup2(string soundEffectBackup2_Name)
    {
        if (IFix.WrappersManagerImpl.IsPatched(688))
        {
            IFix.WrappersManagerImpl.GetPatch(688).__Gen_Wrap_7(this, soundEffectBackup2_Name);
            return;
        }
        soundEffectBackup2.clip = ui.createAudio(soundEffectBackup2_Name.ToString());
        soundEffectBackup2.pitch = 1;
        soundEffectBackup2.playOnAwake = false;
        if (soundEffectBackup2.enabled)
        {
            soundEffectBackup2.Play();
        }
        oldSoundEffectBackup2_Name = soundEffectBackup2_Name;
    }
    public void playSoundEffectBackup3(string soundEffectBackup3_Name)
    {
        if (IFix.WrappersManagerImpl.IsPatched(689))
        {
            IFix.WrappersManagerImpl.GetPatch(689).__Gen_Wrap_7(this, soundEffectBackup3_Name);
            return;
        }
        soundEffectBackup3.clip = ui.createAudio(soundEffectBackup3_Name.ToString());
        soundEffectBackup3.pitch = 1;
        soundEffectBackup3.playOnAwake = false;
        if (soundEffectBackup3.enabled)
        {
            soundEffectBackup3.Play();
        }
        oldSoundEffectBackup3_Name = soundEffectBackup3_Name;
    }
    public void playSoundEffectBackup4(string soundEffectBackup4_Name)
    {
        if (IFix.WrappersManagerImpl.IsPatched(690))
        {
            IFix.WrappersManagerImpl.GetPatch(690).__Gen_Wrap_7(this, soundEffectBackup4_Name);
            return;
        }
        soundEffectBackup4.clip = ui.createAudio(soundEffectBackup4_Name.ToString());
        soundEffectBackup4.pitch = 1;
        soundEffectBackup4.playOnAwake = false;
        if (soundEffectBackup4.enabled)
        {
            soundEffectBackup4.Play();
        }
        oldSoundEffectBackup4_Name = soundEffectBackup4_Name;
    }
    public void playSoundEffectBackup5(string soundEffectBackup5_Name)
    {
        if (IFix.WrappersManagerImpl.IsPatched(691))
        {
            IFix.WrappersManagerImpl.GetPatch(691).__Gen_Wrap_7(this, soundEffectBackup5_Name);
            return;
        }
        soundEffectBackup5.clip = ui.createAudio(soundEffectBackup5_Name.ToString());
        soundEffectBackup5.pitch = 1;
        soundEffectBackup5.playOnAwake = false;
        if (soundEffectBackup5.enabled)
        {
            soundEffectBackup5.Play();
        }
        oldSoundEffectBackup5_Name = soundEffectBackup5_Name;
    }
    public void PlaySoundEffectBaby(string soundEffectBaby_Name)
    {
        if (IFix.WrappersManagerImpl.IsPatched(692))
        {
            IFix.WrappersManagerImpl.GetPatch(692).__Gen_Wrap_7(this, soundEffectBaby_Name);
            return;
        }
        soundEffectBaby.clip = ui.createAudio(soundEffectBaby_Name.ToString());
        soundEffectBaby.pitch = 1;
        soundEffectBaby.playOnAwake = false;
        if (soundEffectBaby.enabled)
        {
            soundEffectBaby.Play();
        }
        oldSoundEffectBaby_Name = soundEffectBaby_Name;
    }
    /// <summary>
    /// Adds names to AudioNameList rather than playing them. It returns early in four cases: an
    /// empty name, effects switched off, a non-type-1 call less than one second after the last clip
    /// ended, or a name already in the list. Type 1 replaces the list with the name, type 2 adds it
    /// with a 40% chance and type 3 with a 30% chance; any other type adds nothing.
    /// </summary>
    public void playCommentary(string audioName, int type)
    {
        if (IFix.WrappersManagerImpl.IsPatched(693))
        {
            IFix.WrappersManagerImpl.GetPatch(693).__Gen_Wrap_46(this, audioName, type);
            return;
        }
        //        type1
        //全局只会存在一个,是以最新替换旧	

        //type2
        //解说语音池存在达到一定数量的语音音频时随机进行操作，存在多个时也只会随机播放，
        //且间隔时间是固定的一秒时长，若播放时长比间隔时长大，则会出现重叠播放效果，这是允许的。
        //type3
        //通用类解说池：概率式的随机播放，不限制出现数量，即同一条音效可以同时出现多次
        if (audioName == "")
        {
            return;
        }
        if (!soundEffect.enabled)
        {
            return;
        }
        //type2播放时间间隔不满足则直接返回，不会进入解说池
        if (oldCommentaryTime != 0 && type != 1)
        {
            // Example: a 3 s clip started at 10 s sets oldCommentaryTime to 13. A type 2 call at
            // 13.8 s is dropped because 0.8 ≤ 1, while one at 14.2 s goes on to the random roll.
            // While the clip still plays, the difference is negative and also blocks the call.
            if (UnityEngine.Time.time - oldCommentaryTime <= 1f)
            {
                return;
            }
        }
        //二次重复播放判定
        if (AudioNameList.Count > 0 && AudioNameList.Contains(audioName))
        {
            return;
        }
        // Type 1 is exempt from the time gap above, but not from the duplicate check.
        if (type == 1)
        {
            AudioNameList.Clear();
            AudioNameList.Add(audioName);
            return;
        }
        if (type == 2)
        {
            // Random.Range(0, 100) returns 0 to 99, and 40 of those values pass. The same logic
            // gives 30 for type 3.
            if (UnityEngine.Random.Range(0, 100) < 40)
            {
                AudioNameList.Add(audioName);
            }
            else
            {
                return;
            }
        }
        else if (type == 3)
        {
            if (UnityEngine.Random.Range(0, 100) < 30)
            {
                AudioNameList.Add(audioName);
            }
            else
            {
                return;
            }
        }
    }
    /// <summary>
    /// Loads Audio/Commentary/&lt;name&gt;. A missing clip returns before the source is touched, so
    /// oldCommentaryName and oldCommentaryTime keep their previous values.
    /// </summary>
    public void playCommentaryWithName(string audioName)
    {
        if (IFix.WrappersManagerImpl.IsPatched(694))
        {
            IFix.WrappersManagerImpl.GetPatch(694).__Gen_Wrap_7(this, audioName);
            return;
        }
        string Commentary_Path = "Audio/Commentary/" + audioName.ToString();
        var clip = current.ui.createAudio(Commentary_Path.ToString());
        if (clip == null)
        {
            return;
        }
        commentary.clip = clip;
        commentary.pitch = 1;
        commentary.Play();
        oldCommentaryName = audioName;
        // Stores the end time rather than the start time, which moves playCommentary's one-second
        // gap to after the clip ends.
        oldCommentaryTime = Time.time + clip.length;
    }
    /// <summary>
    /// Clears the queue only when a clip is actually playing. When nothing plays, queued names
    /// remain.
    /// </summary>
    public void StopCommentary()
    {
        if (IFix.WrappersManagerImpl.IsPatched(695))
        {
            IFix.WrappersManagerImpl.GetPatch(695).__Gen_Wrap_2(this);
            return;
        }
        if (commentary.isPlaying)
        {
            AudioNameList.Clear();
            commentary.Stop();
        }
    }
    /// <summary>
    /// Picks the first idle source in a fixed order: soundEffect, then backups 1 to 10. When all
    /// eleven are busy, the sound is dropped, and playing sounds are never cut off.
    /// </summary>
    public void playPRIVORASoundEffect(string soundEffectName)
    {
        if (IFix.WrappersManagerImpl.IsPatched(696))
        {
            IFix.WrappersManagerImpl.GetPatch(696).__Gen_Wrap_7(this, soundEffectName);
            return;
        }
        if (soundEffect.isPlaying == false)
        {
            playSoundEffectByAudioSource(soundEffect, soundEffectName);
            return;
        }
        if (soundEffectBackup1.isPlaying == false)
        {
            playSoundEffectByAudioSource(soundEffectBackup1, soundEffectName);
            return;
        }
        if (soundEffectBackup2.isPlaying == false)
        {
            playSoundEffectByAudioSource(soundEffectBackup2, soundEffectName);
            return;
        }
        if (soundEffectBackup3.isPlaying == false)
        {
            playSoundEffectByAudioSource(soundEffectBackup3, soundEffectName);
            return;
        }
        if (soundEffectBackup4.isPlaying == false)
        {
            playSoundEffectByAudioSource(soundEffectBackup4, soundEffectName);
            return;
        }
        if (soundEffectBackup5.isPlaying == false)
        {
            playSoundEffectByAudioSource(soundEffectBackup5, soundEffectName);
            return;
        }
        if (soundEffectBackup6.isPlaying == false)
        {
            playSoundEffectByAudioSource(soundEffectBackup6, soundEffectName);
            return;
        }
        if (soundEffectBackup7.isPlaying == false)
        {
            playSoundEffectByAudioSource(soundEffectBackup7, soundEffectName);
            return;
        }
        if (soundEffectBackup8.isPlaying == false)
        {
            playSoundEffectByAudioSource(soundEffectBackup8, soundEffectName);
            return;
        }
        if (soundEffectBackup9.isPlaying == false)
        {
            playSoundEffectByAudioSource(soundEffectBackup9, soundEffectName);
            return;
        }
        if (soundEffectBackup10.isPlaying == false)
        {
            playSoundEffectByAudioSource(soundEffectBackup10, soundEffectName);
            return;
        }
    }
    /// <summary>
    /// Copies soundEffect.volume on every use. Backups 6 to 10, which SetSoundEffectVolume does not
    /// touch, therefore still follow the effect volume when the pool uses them.
    /// </summary>
    void playSoundEffectByAudioSource(AudioSource audioSource, string soundEffectName)
    {
        if (IFix.WrappersManagerImpl.IsPatched(697))
        {
            IFix.WrappersManagerImpl.GetPatch(697).__Gen_Wrap_28(this, audioSource, soundEffectName);
            return;
        }
        audioSource.clip = current.ui.createAudio(soundEffectName.ToString());
        audioSource.pitch = 1;
        audioSource.volume = soundEffect.volume;
        if (audioSource.enabled)
        {
            audioSource.Play();
        }
    }

    public System.DateTime getCurrentSystemTime()
    {
        if (IFix.WrappersManagerImpl.IsPatched(698))
        {
            return IFix.WrappersManagerImpl.GetPatch(698).__Gen_Wrap_105(this);
        }
        return DateTime.Now;
    }
    /// <summary>
    /// Restores the sound switches from files named
    /// &lt;channelId&gt;_&lt;areaId&gt;_&lt;accountId&gt;. Example: channel "1001", area 3 and
    /// account 42 read 1001_3_42_SysDiskData first and 1001_3_42_PRIVORASysDiskData only when the
    /// first file is missing. With neither file, both switches stay On.
    /// </summary>
    public void CheckDiskData(string channelId, int areaId, int accountId)
    {
        if (IFix.WrappersManagerImpl.IsPatched(699))
        {
            IFix.WrappersManagerImpl.GetPatch(699).__Gen_Wrap_79(this, channelId, areaId, accountId);
            return;
        }
        string fileNames = string.Format("{0}_{1}_{2}", channelId, areaId, accountId);
        SysDiskData sysdd = DiskDataFactory.createFromDisk<SysDiskData>(fileNames + "_SysDiskData");
        PRIVORASysDiskData privoraSysdd = PRIVORADiskDataFactory.createFromDisk<PRIVORASysDiskData>(fileNames + "_PRIVORASysDiskData");

        SoundPlay flagOfBackgroudMusic = SoundPlay.On;
        SoundPlay flagOfsoundEffect = SoundPlay.On;

        // The PRIVORA file is read only when the first file is missing, never merged with it.
        if (sysdd == null)
        {
            if (privoraSysdd != null)
            {
                flagOfBackgroudMusic = (SoundPlay)privoraSysdd.flagOfBackgroudMusic;
                flagOfsoundEffect = (SoundPlay)privoraSysdd.flagOfsoundEffect;
            }
        }
        else
        {
            flagOfBackgroudMusic = (SoundPlay)sysdd.flagOfBackgroudMusic;
            flagOfsoundEffect = (SoundPlay)sysdd.flagOfsoundEffect;
        }
        if (flagOfBackgroudMusic == SoundPlay.On)
        {
            // enabled is set before playBackgroudMusic runs, because that method calls Play only
            // on an enabled source. Music turned On also starts Audio/loginVoice on loop.
            current.backgroudMusic.enabled = true;
            current.playBackgroudMusic("Audio/loginVoice");
            current.backgroudMusic.loop = true;
        }
        else
        {
            current.backgroudMusic.enabled = false;;
        }
        // One switch covers all thirteen non-music sources: soundEffect, commentary, backups 1 to
        // 10 and baby.
        if (flagOfsoundEffect == SoundPlay.On)
        {
            current.soundEffect.enabled = true;
            current.commentary.enabled = true;
            current.soundEffectBackup1.enabled = true;
            current.soundEffectBackup2.enabled = true;
            current.soundEffectBackup3.enabled = true;
            current.soundEffectBackup4.enabled = true;
            current.soundEffectBackup5.enabled = true;
            current.soundEffectBackup6.enabled = true;
            current.soundEffectBackup7.enabled = true;
            current.soundEffectBackup8.enabled = true;
            current.soundEffectBackup9.enabled = true;
            current.soundEffectBackup10.enabled = true;
            current.soundEffectBaby.enabled = true;
        }
        else
        {
            current.soundEffect.enabled = false;
            current.commentary.enabled = false;
            current.soundEffectBackup1.enabled = false;
            current.soundEffectBackup2.enabled = false;
            current.soundEffectBackup3.enabled = false;
            current.soundEffectBackup4.enabled = false;
            current.soundEffectBackup5.enabled = false;
            current.soundEffectBackup6.enabled = false;
            current.soundEffectBackup7.enabled = false;
            current.soundEffectBackup8.enabled = false;
            current.soundEffectBackup9.enabled = false;
            current.soundEffectBackup10.enabled = false;
            current.soundEffectBaby.enabled = false;
        }
    }
    /// <summary>
    /// Applies one volume to music, soundEffect, commentary, backups 1 to 5 and baby.
    /// </summary>
    public void SetSoundEffectVolume(float volue)
    {
        if (IFix.WrappersManagerImpl.IsPatched(700))
        {
            IFix.WrappersManagerImpl.GetPatch(700).__Gen_Wrap_106(this, volue);
            return;
        }
        current.backgroudMusic.volume = volue;
        current.soundEffect.volume = volue;
        current.commentary.volume = volue;
        current.soundEffectBackup1.volume = volue;
        current.soundEffectBackup2.volume = volue;
        current.soundEffectBackup3.volume = volue;
        current.soundEffectBackup4.volume = volue;
        current.soundEffectBackup5.volume = volue;
        current.soundEffectBaby.volume = volue;
    }
    #endregion

    #region Device
    /// <summary>
    /// Returns the flag computed once in Awake. A resolution change after Awake does not update it.
    /// </summary>
    public bool IsIphoneXDevice()
    {
        if (IFix.WrappersManagerImpl.IsPatched(701))
        {
            return IFix.WrappersManagerImpl.GetPatch(701).__Gen_Wrap_5(this);
        }
        return isTouLian;
    }

    public bool isPad()
    {
        if (IFix.WrappersManagerImpl.IsPatched(702))
        {
            return IFix.WrappersManagerImpl.GetPatch(702).__Gen_Wrap_5(this);
        }
        return isiPad;
    }
    #endregion

    #region Payment
    /// <summary>
    /// OnPaySuccess reads this to choose which submit routine runs. payment() clears it and
    /// PRIVORAPayment() sets it.
    /// </summary>
    public bool isPRIVORAPayment;
    /// <summary>
    /// Starts the Steam transaction-id routine, which uses only productId from these arguments.
    /// </summary>
    public void payment(Recharge recharge, string productId, string productDesc, string productName, ExchangeType exchangeType, int giveClubId = 0, int giveClubAreaId = 0)
    {
        if (IFix.WrappersManagerImpl.IsPatched(703))
        {
            IFix.WrappersManagerImpl.GetPatch(703).__Gen_Wrap_108(this, recharge, productId, productDesc, productName, exchangeType, giveClubId, giveClubAreaId);
            return;
        }
        isPRIVORAPayment = false;
        StartCoroutine(paymentForSteamServerForTransId(productId, productDesc, productName, exchangeType, recharge, giveClubId, giveClubAreaId));
    }
    public void paymentForUC(Recharge recharge, ExchangeType exchangeType)
    {
        if (IFix.WrappersManagerImpl.IsPatched(714))
        {
            IFix.WrappersManagerImpl.GetPatch(714).__Gen_Wrap_109(this, recharge, exchangeType);
            return;
        }
    }
    IEnumerator paymentForSelleTorIOSServerForTransId(string productId, string productDesc, string productName, ExchangeType exchangeType, Recharge recharge, int giveClubId = 0, int giveClubAreaId = 0)
    {
        if (IFix.WrappersManagerImpl.IsPatched(715))
        {
            return IFix.WrappersManagerImpl.GetPatch(715).__Gen_Wrap_107(this, productId, productDesc, productName, exchangeType, recharge, giveClubId, giveClubAreaId);
        }
        return paymentForSelleTorIOSServerForTransIdRoutine(productId, productName, giveClubId, giveClubAreaId);
    }
    /// <summary>
    /// Asks the server for a transaction id for the iOS store path. It records the id and amount on
    /// GM.current.playerClub and saves the id, then passes id, notify URL, app id and amount to the
    /// SDK's iOS payment call. A server error sets isPaymentOver and returns before the SDK is
    /// called.
    /// </summary>
    IEnumerator paymentForSelleTorIOSServerForTransIdRoutine(string productId, string productName, int giveClubId, int giveClubAreaId)
    {
        GetTransIdForIOSSelleTor gettransId = new GetTransIdForIOSSelleTor();
        gettransId.rechargeId = productId;
        gettransId.giveClubId = giveClubId;
        gettransId.giveClubAreaId = giveClubAreaId;
        yield return this.StartCoroutine(gettransId.sync());
        if (gettransId.hasServerError)
        {
            CMM.current.isPaymentOver = true;
            yield break;
        }
        // The id is stored here before the SDK call, so the later submit routine can read it from
        // lastOurTransId.
        GM.current.playerClub.lastOurTransId = gettransId.oursTransId;
        GM.current.playerClub.lastAmount = gettransId.amount;
        string notifyUrl = gettransId.noticeUrl;
        string appId = gettransId.appId;
        string servPlayerId = getCuid();
        string playerName = GM.current.playerClub.name;
        double amount = System.Convert.ToDouble(gettransId.amount);
        string transId = GM.current.playerClub.lastOurTransId;
        GM.current.saveOurTransIdData(GM.current.playerClub.lastOurTransId);
        CCSDKManager.current.payForSelleTorIOS(servPlayerId, playerName, notifyUrl, productId, productName, appId, transId, amount);
        yield return new WaitForEndOfFrame();
    }
    IEnumerator paymentForSteamServerForTransId(string productId, string productDesc, string productName, ExchangeType exchangeType, Recharge recharge, int giveClubId = 0, int giveClubAreaId = 0)
    {
        if (IFix.WrappersManagerImpl.IsPatched(704))
        {
            return IFix.WrappersManagerImpl.GetPatch(704).__Gen_Wrap_107(this, productId, productDesc, productName, exchangeType, recharge, giveClubId, giveClubAreaId);
        }
        return paymentForSteamServerForTransIdRoutine(productId);
    }
    /// <summary>
    /// Sends the product id, Steam id and game language. On success only the returned oursTransId
    /// is stored and saved, and the purchase goes on in the SDK. OnPaySuccess, OnPayFailed or
    /// OnPayCancel ends the flow.
    /// </summary>
    IEnumerator paymentForSteamServerForTransIdRoutine(string productId)
    {
        GetTransIdForSteam gettransId = new GetTransIdForSteam();
        gettransId.rechargeId = productId;
        gettransId.steamId = CCSDKManager.current.getSteamId();
        gettransId.gameLanguage = CCSDKManager.current.GetCurrentGameLanguage;
        yield return this.StartCoroutine(gettransId.sync());
        if (gettransId.hasServerError)
        {
            CMM.current.isPaymentOver = true;


            yield break;
        }
        GM.current.playerClub.lastOurTransId = gettransId.oursTransId;
        GM.current.saveOurTransIdData(GM.current.playerClub.lastOurTransId);

        yield return new WaitForEndOfFrame();
    }
    IEnumerator paymentWeChatAndroidToServerForTransId(string productId, string productDesc, string productName, ExchangeType exchangeType, Recharge recharge, int giveClubId = 0, int giveClubAreaId = 0)
    {
        if (IFix.WrappersManagerImpl.IsPatched(723))
        {
            return IFix.WrappersManagerImpl.GetPatch(723).__Gen_Wrap_107(this, productId, productDesc, productName, exchangeType, recharge, giveClubId, giveClubAreaId);
        }
        return paymentWeChatAndroidToServerForTransIdRoutine(productId, giveClubId, giveClubAreaId);
    }
    /// <summary>
    /// Passes the prepay id, timestamp, nonce and sign from the server to the SDK's Android payment
    /// call, together with the fixed partner id string.
    /// </summary>
    IEnumerator paymentWeChatAndroidToServerForTransIdRoutine(string productId, int giveClubId, int giveClubAreaId)
    {
        GetTransIdForAndroidWeChat gettransId = new GetTransIdForAndroidWeChat();
        gettransId.rechargeId = productId;
        gettransId.giveClubId = giveClubId;
        gettransId.giveClubAreaId = giveClubAreaId;
        yield return this.StartCoroutine(gettransId.sync());
        if (gettransId.hasServerError)
        {
            CMM.current.isPaymentOver = true;
            yield break;
        }
        GM.current.playerClub.lastOurTransId = gettransId.oursTransId;
        CCSDKManager.current.payForWeChatAndroid("YOUR_WECHAT_PARTNER_ID", gettransId.prepayid, gettransId.timeStamp, gettransId.nonceStr, gettransId.sign);
        yield return new WaitForEndOfFrame();
    }
    IEnumerator paymentAliPayAndroidToServerForTransId(string productId, string productDesc, string productName, ExchangeType exchangeType, Recharge recharge, int giveClubId = 0, int giveClubAreaId = 0)
    {
        if (IFix.WrappersManagerImpl.IsPatched(731))
        {
            return IFix.WrappersManagerImpl.GetPatch(731).__Gen_Wrap_107(this, productId, productDesc, productName, exchangeType, recharge, giveClubId, giveClubAreaId);
        }
        return paymentAliPayAndroidToServerForTransIdRoutine(productId, giveClubId, giveClubAreaId);
    }
    /// <summary>
    /// The server returns the whole order string, and the SDK receives it unchanged.
    /// </summary>
    IEnumerator paymentAliPayAndroidToServerForTransIdRoutine(string productId, int giveClubId, int giveClubAreaId)
    {
        GetTransIdForAndroidAliPay gettransId = new GetTransIdForAndroidAliPay();
        gettransId.rechargeId = productId;
        gettransId.giveClubId = giveClubId;
        gettransId.giveClubAreaId = giveClubAreaId;
        yield return this.StartCoroutine(gettransId.sync());
        if (gettransId.hasServerError)
        {
            CMM.current.isPaymentOver = true;
            yield break;
        }
        GM.current.playerClub.lastOurTransId = gettransId.oursTransId;
        string orderContent = gettransId.orderInfo;
        CCSDKManager.current.payForAliPayAndroid(orderContent);
        yield return new WaitForEndOfFrame();
    }
    #endregion
    #region PRIVORAPayment
    /// <summary>
    /// Sets isPRIVORAPayment so that OnPaySuccess submits through
    /// PRIVORASubmitSteamTransIdToServer. Of these arguments, the Steam routine uses only
    /// productId.
    /// </summary>
    public void PRIVORAPayment(PRIVORARecharge recharge, string productId, string productDesc, string productName, PRIVORAExchangeType exchangeType, int giveClubId = 0, int giveClubAreaId = 0)
    {
        if (IFix.WrappersManagerImpl.IsPatched(739))
        {
            IFix.WrappersManagerImpl.GetPatch(739).__Gen_Wrap_113(this, recharge, productId, productDesc, productName, exchangeType, giveClubId, giveClubAreaId);
            return;
        }
        isPRIVORAPayment = true;
        StartCoroutine(PRIVORAPaymentForSteamServerForTransId(productId, productDesc, productName, exchangeType, recharge, giveClubId, giveClubAreaId));
    }
    IEnumerator PRIVORAPaymentForSelleTorIOSServerForTransId(string productId, string productDesc, string productName, PRIVORAExchangeType exchangeType, PRIVORARecharge recharge, int giveClubId = 0, int giveClubAreaId = 0)
    {
        if (IFix.WrappersManagerImpl.IsPatched(749))
        {
            return IFix.WrappersManagerImpl.GetPatch(749).__Gen_Wrap_112(this, productId, productDesc, productName, exchangeType, recharge, giveClubId, giveClubAreaId);
        }
        return PRIVORAPaymentForSelleTorIOSServerForTransIdRoutine(productId, productName, giveClubId, giveClubAreaId);
    }
    /// <summary>
    /// PRIVORA copy of the iOS store flow. The transaction data goes to
    /// DFCGM.current.PRIVORAPlayerClub instead of GM.current.playerClub.
    /// </summary>
    IEnumerator PRIVORAPaymentForSelleTorIOSServerForTransIdRoutine(string productId, string productName, int giveClubId, int giveClubAreaId)
    {
        PRIVORAGetTransIdForIOSSelleTor gettransId = new PRIVORAGetTransIdForIOSSelleTor();
        gettransId.rechargeId = productId;
        gettransId.giveClubId = giveClubId;
        gettransId.giveClubAreaId = giveClubAreaId;
        yield return this.StartCoroutine(gettransId.sync());
        if (gettransId.hasServerError)
        {
            CMM.current.isPaymentOver = true;
            yield break;
        }
        DFCGM.current.PRIVORAPlayerClub.lastOurTransId = gettransId.oursTransId;
        DFCGM.current.PRIVORAPlayerClub.lastAmount = gettransId.amount;
        string notifyUrl = gettransId.noticeUrl;
        string appId = gettransId.appId;
        string servPlayerId = getCuid();
        string playerName = DFCGM.current.PRIVORAPlayerClub.name;
        double amount = System.Convert.ToDouble(gettransId.amount);
        string transId = DFCGM.current.PRIVORAPlayerClub.lastOurTransId;
        DFCGM.current.saveOurTransIdData(DFCGM.current.PRIVORAPlayerClub.lastOurTransId);
        CCSDKManager.current.payForSelleTorIOS(servPlayerId, playerName, notifyUrl, productId, productName, appId, transId, amount);
        yield return new WaitForEndOfFrame();
    }
    IEnumerator PRIVORAPaymentForSteamServerForTransId(string productId, string productDesc, string productName, PRIVORAExchangeType exchangeType, PRIVORARecharge recharge, int giveClubId = 0, int giveClubAreaId = 0)
    {
        if (IFix.WrappersManagerImpl.IsPatched(740))
        {
            return IFix.WrappersManagerImpl.GetPatch(740).__Gen_Wrap_112(this, productId, productDesc, productName, exchangeType, recharge, giveClubId, giveClubAreaId);
        }
        return PRIVORAPaymentForSteamServerForTransIdRoutine(productId);
    }
    /// <summary>
    /// PRIVORA copy of the Steam flow. It saves only the returned oursTransId through
    /// DFCGM.current.
    /// </summary>
    IEnumerator PRIVORAPaymentForSteamServerForTransIdRoutine(string productId)
    {
        PRIVORAGetTransIdForSteam gettransId = new PRIVORAGetTransIdForSteam();
        gettransId.rechargeId = productId;
        gettransId.steamId = CCSDKManager.current.getSteamId();
        gettransId.gameLanguage = CCSDKManager.current.GetCurrentGameLanguage;
        yield return this.StartCoroutine(gettransId.sync());
        if (gettransId.hasServerError)
        {
            CMM.current.isPaymentOver = true;
            yield break;
        }
        DFCGM.current.PRIVORAPlayerClub.lastOurTransId = gettransId.oursTransId;
        DFCGM.current.saveOurTransIdData(DFCGM.current.PRIVORAPlayerClub.lastOurTransId);

        yield return new WaitForEndOfFrame();
    }
    IEnumerator PRIVORAPaymentForQQGameServerForTransId(string productId, string productDesc, string productName, PRIVORAExchangeType exchangeType, PRIVORARecharge recharge, int giveClubId = 0, int giveClubAreaId = 0)
    {
        if (IFix.WrappersManagerImpl.IsPatched(756))
        {
            return IFix.WrappersManagerImpl.GetPatch(756).__Gen_Wrap_112(this, productId, productDesc, productName, exchangeType, recharge, giveClubId, giveClubAreaId);
        }
        return PRIVORAPaymentForQQGameServerForTransIdRoutine(productId);
    }
    /// <summary>
    /// Requests a transaction id for product rechargeId. On success it stores and saves only
    /// oursTransId.
    /// </summary>
    IEnumerator PRIVORAPaymentForQQGameServerForTransIdRoutine(string productId)
    {
        PRIVORAGetTransIdForQQGame gettransId = new PRIVORAGetTransIdForQQGame();
        gettransId.rechargeId = productId;
        yield return this.StartCoroutine(gettransId.sync());
        if (gettransId.hasServerError)
        {
            CMM.current.isPaymentOver = true;
            yield break;
        }
        string goodstokenurl = gettransId.goodstokenurl;
        int qqPaySandBox = gettransId.qqPaySandBox;
        DFCGM.current.PRIVORAPlayerClub.lastOurTransId = gettransId.oursTransId;
        DFCGM.current.saveOurTransIdData(DFCGM.current.PRIVORAPlayerClub.lastOurTransId);

        yield return new WaitForEndOfFrame();
    }
    IEnumerator PRIVORAPaymentWeChatAndroidToServerForTransId(string productId, string productDesc, string productName, PRIVORAExchangeType exchangeType, PRIVORARecharge recharge, int giveClubId = 0, int giveClubAreaId = 0)
    {
        if (IFix.WrappersManagerImpl.IsPatched(763))
        {
            return IFix.WrappersManagerImpl.GetPatch(763).__Gen_Wrap_112(this, productId, productDesc, productName, exchangeType, recharge, giveClubId, giveClubAreaId);
        }
        return PRIVORAPaymentWeChatAndroidToServerForTransIdRoutine(productId, giveClubId, giveClubAreaId);
    }
    /// <summary>
    /// PRIVORA copy of the Android WeChat flow, with the server's signing fields passed straight to
    /// the SDK.
    /// </summary>
    IEnumerator PRIVORAPaymentWeChatAndroidToServerForTransIdRoutine(string productId, int giveClubId, int giveClubAreaId)
    {
        PRIVORAGetTransIdForAndroidWeChat gettransId = new PRIVORAGetTransIdForAndroidWeChat();
        gettransId.rechargeId = productId;
        gettransId.giveClubId = giveClubId;
        gettransId.giveClubAreaId = giveClubAreaId;
        yield return this.StartCoroutine(gettransId.sync());
        if (gettransId.hasServerError)
        {
            CMM.current.isPaymentOver = true;
            yield break;
        }
        DFCGM.current.PRIVORAPlayerClub.lastOurTransId = gettransId.oursTransId;
        CCSDKManager.current.payForWeChatAndroid("YOUR_WECHAT_PARTNER_ID", gettransId.prepayid, gettransId.timeStamp, gettransId.nonceStr, gettransId.sign);
        yield return new WaitForEndOfFrame();
    }
    IEnumerator PRIVORAPaymentAliPayAndroidToServerForTransId(string productId, string productDesc, string productName, PRIVORAExchangeType exchangeType, PRIVORARecharge recharge, int giveClubId = 0, int giveClubAreaId = 0)
    {
        if (IFix.WrappersManagerImpl.IsPatched(770))
        {
            return IFix.WrappersManagerImpl.GetPatch(770).__Gen_Wrap_112(this, productId, productDesc, productName, exchangeType, recharge, giveClubId, giveClubAreaId);
        }
        return PRIVORAPaymentAliPayAndroidToServerForTransIdRoutine(productId, giveClubId, giveClubAreaId);
    }
    /// <summary>
    /// PRIVORA copy of the Android AliPay flow, with the order string passed to the SDK unchanged.
    /// </summary>
    IEnumerator PRIVORAPaymentAliPayAndroidToServerForTransIdRoutine(string productId, int giveClubId, int giveClubAreaId)
    {
        PRIVORAGetTransIdForAndroidAliPay gettransId = new PRIVORAGetTransIdForAndroidAliPay();
        gettransId.rechargeId = productId;
        gettransId.giveClubId = giveClubId;
        gettransId.giveClubAreaId = giveClubAreaId;
        yield return this.StartCoroutine(gettransId.sync());
        if (gettransId.hasServerError)
        {
            CMM.current.isPaymentOver = true;
            yield break;
        }
        DFCGM.current.PRIVORAPlayerClub.lastOurTransId = gettransId.oursTransId;
        string orderContent = gettransId.orderInfo;

        CCSDKManager.current.payForAliPayAndroid(orderContent);
        yield return new WaitForEndOfFrame();
    }
    #endregion

    #region CCSDK
    /// <summary>
    /// Reports player and server details through the SDK. A missing playerClub or server returns
    /// after a log line. Any exception, such as a short enterGameTimeStr, is caught and logged, so
    /// this call never throws.
    /// </summary>
    public void sumitChannelData(UPayGameGloableParams uPayGameGloableParam)
    {
        if (IFix.WrappersManagerImpl.IsPatched(777))
        {
            IFix.WrappersManagerImpl.GetPatch(777).__Gen_Wrap_115(this, uPayGameGloableParam);
            return;
        }
        try
        {
            string clubName = "";
            if (GM.current.playerClub == null)
            {
                UnityEngine.Debug.Log("GM.current.playerClub is null");
                return;
            }
            if (current.server == null)
            {
                UnityEngine.Debug.Log("CMM.current.server is null");
                return;
            }
            if (GM.current.playerClub.societyId != -1 && GM.current.playerClub.society != null)
            {
                clubName = GM.current.playerClub.society.name;
            }
            // A societyId or societyPrivilegeId of -1 is sent as 0.
            int clubId = GM.current.playerClub.societyId != -1 ? GM.current.playerClub.societyId : 0;
            int clubGrade = GM.current.playerClub.societyPrivilegeId != -1 ? GM.current.playerClub.societyPrivilegeId : 0;
            //会长及透传字段
            string[] vClubGradArr = { "会长", "副会长", "会员", "新人" };
            string vClubGrade = "";
            // Grades 1 to 4 pick a title at index grade minus 1; for example, 2 selects the second
            // title. Grade 0 or any other value sends an empty title.
            if (clubGrade > 0 && clubGrade <= 4)
            {
                vClubGrade = vClubGradArr[clubGrade - 1];
            }
            // Keeps the first ten characters of the enter time string. A shorter string throws,
            // and the catch below handles it.
            string tsEnterTime = GM.current.playerClub.enterGameTimeStr.Substring(0, 10);
            CCSDKManager.current.sumitChannelData(uPayGameGloableParam, GM.current.playerClub.id.ToString(), GM.current.playerClub.name,
              GM.current.playerClub.level.ToString(), current.server.id.ToString(), current.server.name,
              GM.current.playerClub.money.ToString(), clubName, GM.current.playerClub.vipLevel.ToString(),
              tsEnterTime, clubId.ToString(), clubGrade.ToString(), vClubGrade, GM.current.playerClub.totalAbility.ToString());
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log(e.ToString());
        }
    }
    public void uploadSDKLogInfo()
    {
        if (IFix.WrappersManagerImpl.IsPatched(781))
        {
            IFix.WrappersManagerImpl.GetPatch(781).__Gen_Wrap_2(this);
            return;
        }
        CCSDKManager.current.uploadSDKLogInfo();
    }
    #endregion
    #region CCSDK CALLBACK
    /// <summary>
    /// Init success only clears isLogined.
    /// </summary>
    private void OnSDKInitSuccess()
    {
        if (IFix.WrappersManagerImpl.IsPatched(327))
        {
            IFix.WrappersManagerImpl.GetPatch(327).__Gen_Wrap_2(this);
            return;
        }
        UnityEngine.Debug.Log("CCSDKManager.current.OnSDKInitSuccess");
        isLogined = false;
    }
    /// <summary>
    /// Both buttons quit, so a failed SDK init always ends the game.
    /// </summary>
    private void OnSDKInitFail()
    {
        if (IFix.WrappersManagerImpl.IsPatched(328))
        {
            IFix.WrappersManagerImpl.GetPatch(328).__Gen_Wrap_2(this);
            return;
        }
        isLogined = false;
        CMM.current.ui.showSingletonMessage(l.localize("初始化失败，请重新启动游戏"), 1.5f);
        var confirmBoard = CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", "初始化失败，请检查steam并重新启动游戏", "");
        confirmBoard.OnConfirm = () =>
        {
            UnityEngine.Application.Quit();
        };
        confirmBoard.OnCancel = () =>
        {
            UnityEngine.Application.Quit();
        };
    }
    void OnLoginNoNeedSuccess()
    {
        if (IFix.WrappersManagerImpl.IsPatched(783))
        {
            IFix.WrappersManagerImpl.GetPatch(783).__Gen_Wrap_2(this);
            return;
        }
        StartCoroutine(submitLoginNoNeedToOurServer());
    }
    IEnumerator submitLoginNoNeedToOurServer()
    {
        if (IFix.WrappersManagerImpl.IsPatched(784))
        {
            return IFix.WrappersManagerImpl.GetPatch(784).__Gen_Wrap_11(this);
        }
        return submitLoginNoNeedToOurServerRoutine();
    }
    IEnumerator submitLoginNoNeedToOurServerRoutine()
    {
        yield return new WaitForEndOfFrame();
    }
    /// <summary>
    /// Outside the Logon scene it clears the session, calls GM.current.resetLastShowBoard and
    /// GM.current.im.gtImLogOut, and returns to Logon. Inside Logon it starts the Steam identity
    /// check with the server.
    /// </summary>
    private void OnSDKLoginSuccess()
    {
        if (IFix.WrappersManagerImpl.IsPatched(354))
        {
            IFix.WrappersManagerImpl.GetPatch(354).__Gen_Wrap_2(this);
            return;
        }
        if (CurrentSceneLevel != CMSceneLevel.Logon)
        {
            isLogined = false;
            GM.current.resetLastShowBoard();
            GM.current.im.gtImLogOut();
            LoadSceneLevel(CMSceneLevel.Logon);
            return;
        }
        StartCoroutine(submitLoginGameRoleToOurServer());
    }
    IEnumerator submitLoginGameRoleToOurServer()
    {
        if (IFix.WrappersManagerImpl.IsPatched(363))
        {
            return IFix.WrappersManagerImpl.GetPatch(363).__Gen_Wrap_11(this);
        }
        return submitLoginGameRoleToOurServerRoutine();
    }
    /// <summary>
    /// Connects the gate and waits until it reports ready, then sends the Steam id and auth ticket.
    /// checkAccount 0 opens a board whose buttons both quit. checkAccount 1 stores a CMChannelData
    /// with the Steam nickname and the server's userId as cuid, and marks the session logged in.
    /// Any other value changes nothing.
    /// </summary>
    IEnumerator submitLoginGameRoleToOurServerRoutine()
    {
        yield return new WaitForEndOfFrame();
        CMPomeloManager.current.ConnectGate(accountServer.host, accountServer.port);
        float timeOut = 0;
        // This wait ends only when getConnectGateState() returns true.
        while (!getConnectGateState())
        {
            timeOut = timeOut + Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        CMCheckSteamLogin checkSteamLogin = new CMCheckSteamLogin();
        checkSteamLogin.steamId = CCSDKManager.current.getSteamId();
        checkSteamLogin.AuthTicket = CCSDKManager.current.getAuthTicket();
        yield return this.StartCoroutine(checkSteamLogin.sync());
        if (checkSteamLogin.hasServerError)
        {
            yield break;
        }
        if (!getDebugState())
        {
            this.realNameCertify = checkSteamLogin.isBindIdentity == 0 ? false : true;
        }
        if (checkSteamLogin.checkAccount == 0)
        {
            isLogined = false;
            var confirmBoard = CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", "身份验证失败，请检查steam并重新启动游戏", "");
            confirmBoard.OnConfirm = () =>
            {
                UnityEngine.Application.Quit();
            };
            confirmBoard.OnCancel = () =>
            {
                UnityEngine.Application.Quit();
            };
        }
        else if (checkSteamLogin.checkAccount == 1)
        {
            // loginType is not set here, so getCuid reads channelData only if loginType already
            // names a type that uses it.
            CMChannelData channel = new CMChannelData();
            channel.uname = CCSDKManager.current.getSteamNick();
            channel.upwd = "password";
            channel.cuid = checkSteamLogin.userId;
            channelData = channel;
            isLogined = true;
        }
        yield return new WaitForEndOfFrame();
    }
    /// <summary>
    /// Both buttons quit, so a failed SDK login ends the game.
    /// </summary>
    private void OnSDKLoginFail()
    {
        if (IFix.WrappersManagerImpl.IsPatched(375))
        {
            IFix.WrappersManagerImpl.GetPatch(375).__Gen_Wrap_2(this);
            return;
        }
        var confirmBoard = CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", "登录失败，请检查steam链接并重新启动游戏", "");
        confirmBoard.OnConfirm = () =>
        {
            UnityEngine.Application.Quit();
        };
        confirmBoard.OnCancel = () =>
        {
            UnityEngine.Application.Quit();
        };
    }
    void OnSDKExitPage()
    {
        if (IFix.WrappersManagerImpl.IsPatched(791))
        {
            IFix.WrappersManagerImpl.GetPatch(791).__Gen_Wrap_2(this);
            return;
        }
    }
    /// <summary>
    /// Outside Logon it reloads Logon. Already in Logon and logged in, it shows the login mask.
    /// isLogined is cleared in every case, and the logout-failure handler below does the same.
    /// </summary>
    void OnSDKLogoutSuccess()
    {
        if (IFix.WrappersManagerImpl.IsPatched(792))
        {
            IFix.WrappersManagerImpl.GetPatch(792).__Gen_Wrap_2(this);
            return;
        }
        if (CurrentSceneLevel != CMSceneLevel.Logon)
        {
            LoadSceneLevel(CMSceneLevel.Logon);
        }
        else if (isLogined)
        {
            CMM.current.ui.show<LoginMaskBoard>();
        }
        isLogined = false;
    }
    void OnSDKOnLogoutFail()
    {
        if (IFix.WrappersManagerImpl.IsPatched(793))
        {
            IFix.WrappersManagerImpl.GetPatch(793).__Gen_Wrap_2(this);
            return;
        }
        if (CurrentSceneLevel != CMSceneLevel.Logon)
        {
            LoadSceneLevel(CMSceneLevel.Logon);
        }
        else if (isLogined)
        {
            CMM.current.ui.show<LoginMaskBoard>();
        }
        isLogined = false;
    }
    /// <summary>
    /// Clears the last shown board, calls GM.current.im.gtImLogOut and returns to Logon for the new
    /// account.
    /// </summary>
    void OnSDKAccountSwitchSuccess()
    {
        if (IFix.WrappersManagerImpl.IsPatched(794))
        {
            IFix.WrappersManagerImpl.GetPatch(794).__Gen_Wrap_2(this);
            return;
        }
        GM.current.im.gtImLogOut();
        GM.current.resetLastShowBoard();
        LoadSceneLevel(CMSceneLevel.Logon);
        isLogined = false;
    }
    void OnSDKAccountSwitchFail()
    {
        if (IFix.WrappersManagerImpl.IsPatched(795))
        {
            IFix.WrappersManagerImpl.GetPatch(795).__Gen_Wrap_2(this);
            return;
        }
    }
    /// <summary>
    /// Sets isPaymentOver and shows a localized failure message. The stored transaction id is kept.
    /// </summary>
    private void OnPayFailed()
    {
        if (IFix.WrappersManagerImpl.IsPatched(376))
        {
            IFix.WrappersManagerImpl.GetPatch(376).__Gen_Wrap_2(this);
            return;
        }
        current.isPaymentOver = true;
        CMM.current.ui.showSingletonMessage(l.localize("充值失败"), 1.5f);
    }
    /// <summary>
    /// Starts the server submit of the stored transaction id. isPaymentOver is not set here.
    /// </summary>
    private void OnPaySuccess()
    {
        if (IFix.WrappersManagerImpl.IsPatched(377))
        {
            IFix.WrappersManagerImpl.GetPatch(377).__Gen_Wrap_2(this);
            return;
        }
        if (isPRIVORAPayment)
        {
            StartCoroutine(PRIVORASubmitSteamTransIdToServer());
        }
        else
        {
            StartCoroutine(submitSteamTransIdToServer());
        }
    }
    IEnumerator submitSelleTorTransIdToServer()
    {
        if (IFix.WrappersManagerImpl.IsPatched(796))
        {
            return IFix.WrappersManagerImpl.GetPatch(796).__Gen_Wrap_11(this);
        }
        return submitSelleTorTransIdToServerRoutine();
    }
    /// <summary>
    /// Reads the store transaction from the SDK and uses lastOurTransId, or the saved id when that
    /// is empty. The pair is saved before the request and removed after the sync finishes, whatever
    /// its result. The removal is keyed by lastOurTransId.
    /// </summary>
    IEnumerator submitSelleTorTransIdToServerRoutine()
    {
        string appleTransInfo = CCSDKManager.current.getAppleTransaction();
        string transId = GM.current.playerClub.lastOurTransId;
        if (transId == "")
        {
            transId = GM.current.getOurTransIdData();
        }
        GM.current.saveAppleTransData(transId, appleTransInfo);
        SubmitAppleTransInfo submitAppleTransInfo = new SubmitAppleTransInfo();
        submitAppleTransInfo.appleTransInfo = appleTransInfo;
        submitAppleTransInfo.oursTransId = transId;
        yield return this.StartCoroutine(submitAppleTransInfo.sync());
        GM.current.removeAppleTransData(GM.current.playerClub.lastOurTransId);
    }
    IEnumerator submitSteamTransIdToServer()
    {
        if (IFix.WrappersManagerImpl.IsPatched(413))
        {
            return IFix.WrappersManagerImpl.GetPatch(413).__Gen_Wrap_11(this);
        }
        return submitSteamTransIdToServerRoutine();
    }
    /// <summary>
    /// Uses lastOurTransId, or the saved id when that is empty. It records the id as a pending
    /// Steam transaction before the request and removes it once the sync coroutine ends, whatever
    /// the outcome. The removal uses lastOurTransId, not the local transId.
    /// </summary>
    IEnumerator submitSteamTransIdToServerRoutine()
    {
        string transId = GM.current.playerClub.lastOurTransId;
        if (transId == "")
        {
            transId = GM.current.getOurTransIdData();
        }
        GM.current.saveSteamTransData(transId);
        SubmitSteamTransInfo submitAppleTransInfo = new SubmitSteamTransInfo();
        submitAppleTransInfo.oursTransId = transId;
        yield return this.StartCoroutine(submitAppleTransInfo.sync());
        GM.current.removeSteamTransData(GM.current.playerClub.lastOurTransId);
    }

    IEnumerator PRIVORASubmitSelleTorTransIdToServer()
    {
        if (IFix.WrappersManagerImpl.IsPatched(807))
        {
            return IFix.WrappersManagerImpl.GetPatch(807).__Gen_Wrap_11(this);
        }
        return PRIVORASubmitSelleTorTransIdToServerRoutine();
    }
    /// <summary>
    /// PRIVORA copy of the store submit, using DFCGM.current and PRIVORASubmitAppleTransInfo.
    /// </summary>
    IEnumerator PRIVORASubmitSelleTorTransIdToServerRoutine()
    {
        string appleTransInfo = CCSDKManager.current.getAppleTransaction();
        string transId = DFCGM.current.PRIVORAPlayerClub.lastOurTransId;
        if (transId == "")
        {
            transId = DFCGM.current.getOurTransIdData();
        }
        DFCGM.current.saveAppleTransData(transId, appleTransInfo);
        PRIVORASubmitAppleTransInfo submitAppleTransInfo = new PRIVORASubmitAppleTransInfo();
        submitAppleTransInfo.appleTransInfo = appleTransInfo;
        submitAppleTransInfo.oursTransId = transId;
        yield return this.StartCoroutine(submitAppleTransInfo.sync());
        DFCGM.current.removeAppleTransData(DFCGM.current.PRIVORAPlayerClub.lastOurTransId);
    }
    IEnumerator PRIVORASubmitSteamTransIdToServer()
    {
        if (IFix.WrappersManagerImpl.IsPatched(378))
        {
            return IFix.WrappersManagerImpl.GetPatch(378).__Gen_Wrap_11(this);
        }
        return PRIVORASubmitSteamTransIdToServerRoutine();
    }
    /// <summary>
    /// PRIVORA copy of the Steam submit. It saves, sends and then removes the id through
    /// DFCGM.current.
    /// </summary>
    IEnumerator PRIVORASubmitSteamTransIdToServerRoutine()
    {
        string transId = DFCGM.current.PRIVORAPlayerClub.lastOurTransId;
        if (transId == "")
        {
            transId = DFCGM.current.getOurTransIdData();
        }
        DFCGM.current.saveSteamTransData(transId);
        PRIVORASubmitSteamTransInfo submitAppleTransInfo = new PRIVORASubmitSteamTransInfo();
        submitAppleTransInfo.oursTransId = transId;
        yield return this.StartCoroutine(submitAppleTransInfo.sync());
        UnityEngine.Debug.Log("PRIVORASubmitSteamTransInfo over");
        DFCGM.current.removeSteamTransData(DFCGM.current.PRIVORAPlayerClub.lastOurTransId);
    }
    /// <summary>
    /// Sets isPaymentOver and shows a localized cancel message. The stored transaction id is kept.
    /// </summary>
    private void OnPayCancel()
    {
        if (IFix.WrappersManagerImpl.IsPatched(448))
        {
            IFix.WrappersManagerImpl.GetPatch(448).__Gen_Wrap_2(this);
            return;
        }
        current.isPaymentOver = true;
        CMM.current.ui.showSingletonMessage(l.localize("充值取消"), 1.5f);
    }
    private void OnOpenQQFailed()
    {
        if (IFix.WrappersManagerImpl.IsPatched(817))
        {
            IFix.WrappersManagerImpl.GetPatch(817).__Gen_Wrap_2(this);
            return;
        }
        CMM.current.ui.showSingletonMessage(l.localize("跳转QQ失败，请检查是否安装QQ！"), 1.5f);
    }
    private void OnWeChatUninstalled()
    {
        if (IFix.WrappersManagerImpl.IsPatched(818))
        {
            IFix.WrappersManagerImpl.GetPatch(818).__Gen_Wrap_2(this);
            return;
        }
        // getWechatUninstalledType returns a numeric string: 1 selects the login message and 2 the
        // payment message. int.Parse throws on non-numeric text, and other numbers show nothing.
        if (int.Parse(CCSDKManager.current.getWechatUninstalledType()) == 1)
        {
            CMM.current.ui.showSingletonMessage(l.localize("安装微信后才能使用微信登录功能，请安装微信！"), 1.5f);
        }
        else if (int.Parse(CCSDKManager.current.getWechatUninstalledType()) == 2)
        {
            CMM.current.ui.showSingletonMessage(l.localize("安装微信后才能使用微信支付功能，请安装微信！"), 1.5f);
        }
    }
    void OnIDFACallBack()
    {
        if (IFix.WrappersManagerImpl.IsPatched(820))
        {
            IFix.WrappersManagerImpl.GetPatch(820).__Gen_Wrap_2(this);
            return;
        }
    }

    /// <summary>
    /// These two public methods run the ad-token callbacks directly.
    /// </summary>
    public void testOnAdServcesTokenAfter143CallBack()
    {
        if (IFix.WrappersManagerImpl.IsPatched(821))
        {
            IFix.WrappersManagerImpl.GetPatch(821).__Gen_Wrap_2(this);
            return;
        }
        OnAdServcesTokenAfter143CallBack();
    }

    public void testOnAdServcesTokenBefore143CallBack()
    {
        if (IFix.WrappersManagerImpl.IsPatched(823))
        {
            IFix.WrappersManagerImpl.GetPatch(823).__Gen_Wrap_2(this);
            return;
        }
        OnAdServcesTokenBefore143CallBack();
    }

    /// <summary>
    /// getActivateData runs first so that the activate request copies deviceType 3. The
    /// open-activate report uses ASAActivate, which skips the LogGuiYin check.
    /// </summary>
    void OnAdServcesTokenAfter143CallBack()
    {
        if (IFix.WrappersManagerImpl.IsPatched(822))
        {
            IFix.WrappersManagerImpl.GetPatch(822).__Gen_Wrap_2(this);
            return;
        }
        getActivateData();
        StartCoroutine(submitASAActivate());
        submitASAOpenActivate(OperateType.ASAActivate);
    }
    /// <summary>
    /// Same order as the newer callback, but the open-activate report uses ASAActivateOld and is
    /// skipped when openState has LogGuiYin 0.
    /// </summary>
    void OnAdServcesTokenBefore143CallBack()
    {
        if (IFix.WrappersManagerImpl.IsPatched(824))
        {
            IFix.WrappersManagerImpl.GetPatch(824).__Gen_Wrap_2(this);
            return;
        }
        getActivateData();
        StartCoroutine(submitASAActivateOld());
        submitASAOpenActivate(OperateType.ASAActivateOld);
    }
    /// <summary>
    /// These three QQ window callbacks forward to AspectRatioManager: show, hide and bring to
    /// front.
    /// </summary>
    void OnQQBossKeyShow()
    {
        if (IFix.WrappersManagerImpl.IsPatched(825))
        {
            IFix.WrappersManagerImpl.GetPatch(825).__Gen_Wrap_2(this);
            return;
        }
        Debug.Log("OnQQBossKeyShow");
        AspectRatioManager.current.showWindow();
    }
    void OnQQBossKeyHide()
    {
        if (IFix.WrappersManagerImpl.IsPatched(826))
        {
            IFix.WrappersManagerImpl.GetPatch(826).__Gen_Wrap_2(this);
            return;
        }
        Debug.Log("OnQQBossKeyHide");
        AspectRatioManager.current.hideWindow();
    }
    void OnQQBringToTop()
    {
        if (IFix.WrappersManagerImpl.IsPatched(827))
        {
            IFix.WrappersManagerImpl.GetPatch(827).__Gen_Wrap_2(this);
            return;
        }
        Debug.Log("OnQQBringToTop");
        AspectRatioManager.current.setForegroundWindow();
    }
    void OnQQPayClose()
    {
        if (IFix.WrappersManagerImpl.IsPatched(828))
        {
            IFix.WrappersManagerImpl.GetPatch(828).__Gen_Wrap_2(this);
            return;
        }
        Debug.Log("OnQQPayClose");
    }
    /// <summary>
    /// After the VIP purchase window closes, it refreshes the blue VIP data through
    /// GetQQBlueVipInfo.
    /// </summary>
    void OnQQBuyVipClose()
    {
        if (IFix.WrappersManagerImpl.IsPatched(829))
        {
            IFix.WrappersManagerImpl.GetPatch(829).__Gen_Wrap_2(this);
            return;
        }
        Debug.Log("OnQQBuyVipClose");
        StartCoroutine(GetQQBlueVipInfo());
    }
    IEnumerator GetQQBlueVipInfo()
    {
        if (IFix.WrappersManagerImpl.IsPatched(830))
        {
            return IFix.WrappersManagerImpl.GetPatch(830).__Gen_Wrap_11(this);
        }
        return GetQQBlueVipInfoRoutine();
    }
    /// <summary>
    /// Fills the open id, open key and pf key from the SDK, syncs, copies the result into memory
    /// with syncToMemory, and fires the refreshBlueVipInfo listeners on the PRIVORA player club.
    /// </summary>
    IEnumerator GetQQBlueVipInfoRoutine()
    {
        PRIVORAGetQQBlueVipInfoWrapper gameInfo = new PRIVORAGetQQBlueVipInfoWrapper();
        gameInfo.openId = CCSDKManager.current.getQQOpenId();
        gameInfo.openKey = CCSDKManager.current.getQQOpenKey();
        gameInfo.pfKey = CCSDKManager.current.getQQPFKey();
        if (gameInfo.hasServerError)
        {
            yield break;
        }
        yield return this.StartCoroutine(gameInfo.sync());
        gameInfo.syncToMemory();
        DFCGM.current.PRIVORAPlayerClub.invokePushEventListeners("refreshBlueVipInfo");
    }
    #endregion
    #region 其他 必须放到末尾
    /// <summary>
    /// Commentary names that playCommentary adds and StopCommentary clears. As an untyped
    /// ArrayList, Contains uses object Equals, which compares strings by value.
    /// </summary>
    public ArrayList AudioNameList = new ArrayList();

    #endregion
}
