/*
 * Keeps one persistent game-wide object that ties the network layer to the UI, stores per-account
 * data and loads models and textures. The static current getter finds or builds the "_GM" object;
 * Awake, which runs when the component is added, hooks the Pomelo request, response and error
 * callbacks. Those callbacks run a timed sequence: a spinner after 1 s, an error board after 15
 * more seconds, and hideServerBusy cancels both. enterGame fills playerClub, and the PlayerPrefs
 * helpers need it because their keys end with the club id. CheckDiskData loads or creates
 * per-account records and copies their flags into audio sources, CCGlobalVariable and the show
 * toggles below.
 */
#pragma warning disable 0219
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SimpleJson;
using GFDataCenter;

// NOTE: GM 的主要目的是负责整个游戏的具体控命
// GM并不是应用程序的入口，场景的入口(entry)必须自行指定
// GM专门为游戏场景服务

/// <summary>
/// GM: 游戏的核心对象
/// 负责整个游戏的运作
/// </summary>
public class GM : ZalsaRexManager
{
    /// <summary>
    /// Display toggles read by other code. CheckDiskData overwrites them from the stored quality
    /// record, where each one is true unless its matching flag there is 1.
    /// </summary>
    public bool showSkill = true;
    public bool showLight = true;
    public bool showAppearence = true;
    /// <summary>
    /// Starts false, unlike its neighbours. CheckDiskData sets it true when no quality record
    /// exists yet, or when the stored isUIAnimator flag is not 1.
    /// </summary>
    public bool showUIAnimator = false;
    public bool showSlowCamera = true;
    public bool showCelebrateCamera = true;
    public bool showYellowCard = true;
    /// <summary>
    /// registry GM instance into Unity hierarchy with a game object
    ///
    /// GM的名称，用于自动找到GM对象
    /// 该名称对应的对象需要放在第一个场景的hierarchy底层，否则会育发游戏
    /// 异常
    /// </summary>
    private const string OBJ_NAME = "_GM";
    /// <summary>
    /// the singleton instance of the current GM
    /// </summary>
    protected static GM current_;
    public QualitySet qualitySet;
    public readonly FootballField field = new FootballField();
    
    // 每节比赛实时秒数
    public const float firstHalf_match_real_secs = 2700;
    public const float secondHalf_match_real_secs = 2700;
    public readonly float TIME_SCALE = 1.3f;
    
    /// <summary>
    /// Starts true and is cleared by OnDestroy or OnApplicationQuit. IsAlive reads it without
    /// creating a GM.
    /// </summary>
    private bool alive_ = true;
    
    public DateTime countDownTime;
    public int seconds;
    
    public bool loadingTxt = false;

    /// <summary> 启动文件后设置的标志位表示已经自动登录游戏 </summary>
    public bool isCommunityPaymentCheck = false;
    
    /// <summary>
    /// Null until enterGame finishes a successful sync. getUniqueId, and so every PlayerPrefs
    /// helper below, dereferences it. getCurrentFormationData does too.
    /// </summary>
    public PlayerClubData playerClub = null;
    [SerializeField] public ConfigData configData;

    /// <summary>
    /// 镜头参数 and 通用参数: the match's camera timings and AI settings.
    /// </summary>
    public readonly CameraConfig cam_m = new CameraConfig();
    public readonly CommonConfig commonCfg = new CommonConfig();

    /// <summary>
    /// 玩家比赛信息: what the player has spent energy on in matches.
    /// </summary>
    public readonly PlayerMatchInfo PlayerMatchInfo = new PlayerMatchInfo();

    /// <summary>
    /// 技能表: the skill and buff rows the timed tactics read.
    /// </summary>
    public static readonly SkillCreator SkillCreator = new SkillCreator();

    /// <summary>
    /// Clears the substitution mark of every baller of both teams, so a new half starts with none.
    /// </summary>
    public void resetTeamSubstituteStatus()
    {
        // Reads both teams from CoreGameManager.current, so a match must be loaded. Only the
        // isChangeBaller mark is touched.
        foreach (Baller baller in CoreGameManager.current.teamA.ballers)
        {
            baller.isChangeBaller = false;
        }
        foreach (Baller baller in CoreGameManager.current.teamB.ballers)
        {
            baller.isChangeBaller = false;
        }
    }

    /// <summary>
    /// The formation the player's team is playing.
    /// </summary>
    public Formation getCurrentFormationData()
    {
        // Follows playerClub, so it must not be called before enterGame has set the club.
        return playerClub.teamDataA.lineup.formation;
    }
    
    public ConfirmBoard confirmBoard;
    
    public HorseBoard horse;
    
    public LeagueHorseBoard leagueHorse;
    
    public int starPromoteCardIndex = -99;
    public int needPromoteCardIndex = -99;
    public bool needPromoteCard = false;
    public bool needStarPromoteCard = false;
    
    public CommunityController communityController;
    
    /// <summary>
    /// This field and needShowBoard are reset together by resetLastShowBoard, which changeAccount
    /// also calls.
    /// </summary>
    public string lastShowBoard = null;
    
    public bool needShowBoard = false;
    
    /// <summary>
    /// The error handler, the response handler and the busy timeout each move this from None to
    /// SubmitFail. Any value other than None is left unchanged, so whoever sets it must reset it to
    /// None before it can be marked again.
    /// </summary>
    public SubmitWrapperType submitWrapperType = SubmitWrapperType.None;
    
    public bool isEnterSelectServer = false;//是否进入了的服务器游戏
    public IMChat im;

    /// <summary>缓存传递数据</summary>
    private SyncToMemoryObject cacheDelivery_ = null;

    public ObjectPool objectPool;
    
    public CCCameraFade cameraFade;

    public LogManager logManager;

    public int[] skillIds = new int[] { 124, 243, 195, 223 };

    
    /// <summary>
    /// Creates the GM on first use. Unity's bool test on current_ also treats a destroyed instance
    /// as missing. When no "_GM" object exists, one is built with GM and its helper components and
    /// kept across scene loads. When one already exists, only its GM component is taken, and the
    /// helper fields keep whatever that object already holds.
    /// </summary>
    public static GM current {
        get {
            if(!current_)
            {
                GameObject go = GameObject.Find(OBJ_NAME);
                if (!go)
                {
                    go = new GameObject(OBJ_NAME);
                    // AddComponent runs Awake at once, before current_ is assigned and before the
                    // helpers below are added, so Awake must not rely on GM.current or on those
                    // fields.
                    current_ = go.AddComponent<GM>();
                    current_.im = go.AddComponent<IMChat>();
                    current_.cameraFade = go.AddComponent<CCCameraFade>();
                    current_.horse = go.AddComponent<HorseBoard>();
                    current_.leagueHorse = go.AddComponent<LeagueHorseBoard>();
                    current_.objectPool = go.AddComponent<ObjectPool>();
                    current_.logManager = go.AddComponent<LogManager>();
                    UnityEngine.Object.DontDestroyOnLoad(go);
                }
                else
                {
                    current_ = go.GetComponent<GM>();
                }
                
            }
            return current_;
        }
    }

    /// <summary>
    /// Uses Unity's == null overload, so a destroyed instance reports false. Unlike current, this
    /// never creates a GM.
    /// </summary>
    public static bool IsAlive
    {
        get
        {
            if(current_ == null)
            {
                return false;
            }
            return current_.alive_;
        }
    }


    public void resetLastShowBoard()
    {
        lastShowBoard = null;
        needShowBoard = false;
    }

    /**
     * 保存可传递的信息,从单个的界面跳到其他界面.设置结束后在目标界面获得该数据.
     * 获得后必须清空cacheDelivery_
     */
    public void setDelivery<T>(T t) where T : SyncToMemoryObject
    {
        // Holds a single slot, so a second set before the target screen reads it replaces the
        // first.
        cacheDelivery_ = t as SyncToMemoryObject;
    }

    /**
     * 在目标界面里获得该数据.获得后必须清空cacheDelivery_
     */
    public T getDelivery<T>() where T : SyncToMemoryObject
    {
        // The as cast gives null when the stored object is not a T. Reading does not clear the
        // slot, so clearDelivery has to follow.
        return cacheDelivery_ as T;
    }
    /// <summary>
    /// 清空数据
    /// </summary>
    public void clearDelivery()
    {
        cacheDelivery_ = null;
    }

    void Awake()
    {
        // The handlers are assigned, not added, so they replace any handler set earlier on
        // CCPomeloManager.
        CCPomeloManager.current.OnError = OnPomeloError;
        CCPomeloManager.current.OnRequested = OnPomeloRequested;
        CCPomeloManager.current.OnResponsed = OnPomeloResponsed;

        // 从上次的设置中读取调试状态
        setDebugState(CMM.current.server.debug);
    }

    /// <summary>
    /// Polls the flag every frame. GetPaoMaData clears it before its first yield, and
    /// StartCoroutine runs a coroutine up to that point at once, so each time the flag is set only
    /// one fetch starts.
    /// </summary>
    void Update()
    {
        if (CCGlobalVariable.paoMaInfo_)
        {
            StartCoroutine(GetPaoMaData());
        }
    }
    IEnumerator GetPaoMaData()
    {
        CCGlobalVariable.paoMaInfo_ = false;
        GetPaoMaWrapper wrapper = new GetPaoMaWrapper();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        // The GM.current.playerClub test skips the loop before login, since getAreaId needs a
        // club.
        if (wrapper.paoMaInfo != null && GM.current.playerClub != null)
        {
            // Each message goes to the BigHorn channel of the player's area, 0.1 s apart. For area
            // 3 the channelId is "3=" followed by ChatChannel.BigHorn in text form.
            for (int count = 0; count < wrapper.paoMaInfo.Length; count++)
            {
                string channelId = "";
                int areaId = GM.current.playerClub.getAreaId();
                channelId = areaId + "=" + ChatChannel.BigHorn;
                GM.current.im.addChat(new ChatData() { message = wrapper.paoMaInfo[count], userNickName = "", channel = ChatChannel.BigHorn, channelId = channelId }, true);
                yield return new WaitForSeconds(0.1f);
            }
        }
    }

    void OnDestroy()
    {
        alive_ = false;
    }

    void OnApplicationQuit()
    {
        alive_ = false;
    }

    /// <summary>
    /// 读取游戏配置
    /// </summary>
    public void readConfig()
    {
        // Replaces configData with the row at index 0 built from the Data/Config/ConfigData
        // source.
        configData = CCEntityFactory.create<ConfigData>(0, "Data/Config/ConfigData");
    }
    /// <summary>
    /// Sets the debug state.
    /// </summary>
    /// <param name="tState">The debug state.</param>
    public void setDebugState(CMDebugState tState)
    {
        CCPomeloManager.current.setUseDebugState(tState);
    }
    /// <summary>
    /// getConnectGateState
    /// </summary>
    /// <returns><c>true</c>, if the gate connection is OK, <c>false</c> otherwise.</returns>
    public bool getConnectGateState()
    {
        return CCPomeloManager.current.isConnectGateOK;
    }

    private string getUniqueId()
    {
        // Joins channel, area, account and club id with underscores; with club id 77 it ends
        // "_77". Every PlayerPrefs key below ends with this, so data is kept apart per club.
        // playerClub must be set.
        return string.Format("{0}_{1}_{2}_{3}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId, GM.current.playerClub.id);
    }

    /// <summary>
    /// save CacheMatchData
    /// </summary>
    public void saveCacheMatchData(MatchType matchType, SyncToMemoryObject wrapper)
    {
        // The stored value is a JSON object holding the match type and the wrapper's request JSON,
        // which is kept as an escaped string. Save writes PlayerPrefs to storage at once.
        SimpleJson.JsonObject cacheMatchData = new SimpleJson.JsonObject();
        cacheMatchData["matchType"] = matchType;
        cacheMatchData["matchData"] = wrapper.ToRequestJson().ToString();
        PlayerPrefs.SetString("CacheMatchData_" + getUniqueId(), cacheMatchData.ToString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// get CacheMatchData
    /// </summary>
    public string getCacheMatchData()
    {
        // PlayerPrefs gives an empty string when the key is missing, and removeCacheMatchData
        // stores the same empty string, so callers can't tell a removed cache from one never
        // saved.
        return PlayerPrefs.GetString("CacheMatchData_" + getUniqueId());
    }

    /// <summary>
    /// remove CacheMatchData
    /// </summary>
    public void removeCacheMatchData()
    {
        // The key is overwritten, not deleted.
        PlayerPrefs.SetString("CacheMatchData_" + getUniqueId(), "");
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Reads the stored array, with "[]" as the default, appends one entry and writes the whole
    /// array back. No duplicate check is made, so saving the same ourTransId twice gives two
    /// entries.
    /// </summary>
    public void saveAppleTransData(string ourTransId, string appleTransInfo)
    {
        JsonArray jsonArray = (JsonArray)(SimpleJson.SimpleJson.DeserializeObject(getAppleTransData()));
        JsonObject appleTransData = new JsonObject();
        appleTransData["ourTransId"] = ourTransId;
        appleTransData["appleTransInfo"] = appleTransInfo;
        jsonArray.Add(appleTransData);
        PlayerPrefs.SetString("AppleTransData_" + getUniqueId(), jsonArray.ToString());
        PlayerPrefs.Save();
    }

    public string getAppleTransData()
    {
        return PlayerPrefs.GetString("AppleTransData_" + getUniqueId(),"[]");
    }

    public void removeAppleTransData(string ourTransId)
    {
        // Linear search by ourTransId. Only the first match is removed, and the break stops the
        // loop right after Remove has changed the array it walks. The array is written back even
        // when nothing matched.
        JsonArray jsonArray = (JsonArray)(SimpleJson.SimpleJson.DeserializeObject(getAppleTransData()));
        if (jsonArray.Count > 0)
        {
            for (int i = 0; i < jsonArray.Count; i++)
            {
                JsonObject jsonObject = (JsonObject)jsonArray[i];
                if (jsonObject["ourTransId"].ToString().Equals(ourTransId))
                {
                    jsonArray.Remove(jsonObject);
                    break;
                }
            }
        }
        PlayerPrefs.SetString("AppleTransData_" + getUniqueId(), jsonArray.ToString());
        PlayerPrefs.Save();
    }

    public void saveSteamTransData(string ourTransId)
    {
        // Same pattern as the Apple list, but each entry holds only ourTransId.
        JsonArray jsonArray = (JsonArray)(SimpleJson.SimpleJson.DeserializeObject(getSteamTransData()));
        JsonObject steamTransData = new JsonObject();
        steamTransData["ourTransId"] = ourTransId;
        jsonArray.Add(steamTransData);
        PlayerPrefs.SetString("SteamTransData_" + getUniqueId(), jsonArray.ToString());
        PlayerPrefs.Save();
    }

    public string getSteamTransData()
    {
        return PlayerPrefs.GetString("SteamTransData_" + getUniqueId(), "[]");
    }

    public void removeSteamTransData(string ourTransId)
    {
        // As in removeAppleTransData, only the first entry with this id is removed.
        JsonArray jsonArray = (JsonArray)(SimpleJson.SimpleJson.DeserializeObject(getSteamTransData()));
        if (jsonArray.Count > 0)
        {
            for (int i = 0; i < jsonArray.Count; i++)
            {
                JsonObject jsonObject = (JsonObject)jsonArray[i];
                if (jsonObject["ourTransId"].ToString().Equals(ourTransId))
                {
                    jsonArray.Remove(jsonObject);
                    break;
                }
            }
        }
        PlayerPrefs.SetString("SteamTransData_" + getUniqueId(), jsonArray.ToString());
        PlayerPrefs.Save();
    }

    public void saveOurTransIdData(string ourTransId)
    {
        // A single value per club; each call replaces the previous id.
        PlayerPrefs.SetString("LastOurTransIdForAppleTransData_" + getUniqueId(), ourTransId);
        PlayerPrefs.Save();
    }

    public string getOurTransIdData()
    {
        return PlayerPrefs.GetString("LastOurTransIdForAppleTransData_" + getUniqueId());
    }

    /// <summary>
    /// Turns a network failure into an error board. Any spinner and open board are removed first,
    /// then the exception's exact type picks the code, so a subclass of these types falls through
    /// to 4000.
    /// </summary>
    private void OnPomeloError(CCPomeloMessage msg, Exception ex)
    {
        Debug.Log(string.Format("GM::OnPomeloError:{0}, {1}", (msg != null ? msg.ToString() : ""), ex.ToString()));

        // 隐藏转轮
        hideServerBusy();

        int code = 0;

        Type exceptionType = ex.GetType();
        if (exceptionType == typeof(TimeoutException))
        {
            code = 475; // 服务器倥偬
        }
        else if (exceptionType == typeof(System.Net.Sockets.SocketException))
        {
            code = 476; // 网络断开
        }
        else if (exceptionType == typeof(CCPomeloServerException))
        {
            code = ((CCPomeloServerException)ex).Code; // 服务器中的错误
        }
        else
        {
            code = 4000; // 网络异常
        }

        // 显示404 界面
        if (msg != null && msg.route == "game.leagueMatchHandler.setLeagueMatchingInfo")
        {
            CCPomeloManager.current.ClearAllMessage();
        }
        else if(CMM.current.CurrentSceneLevel == CMSceneLevel.Logon)
        {
            // On the logon scene the board comes from the DynamicReading prefab folder; elsewhere
            // the default overload is used. Both are parented under uiStay.
            errorPomeloBoard_ = CMM.current.ui.show<ServerErrorBoard>("Prefabs/UI/DynamicReading/", CMM.current.uiStay.gameObject.transform);
            errorPomeloBoard_.setCode(code);
        }
        else
        {
            errorPomeloBoard_ = CMM.current.ui.show<ServerErrorBoard>(CMM.current.uiStay.gameObject.transform);
            errorPomeloBoard_.setCode(code);
        }

        if (submitWrapperType == SubmitWrapperType.None)
        {
            submitWrapperType = SubmitWrapperType.SubmitFail;
        }
    }

    private void OnPomeloRequested(CCPomeloMessage msg)
    {
        // Each other request schedules displayServerBusy after displayServerBusyDuration (1 s).
        // Any response or error cancels every pending call, so one reply hides the spinner even if
        // other requests are still open.
        if (msg.route != "game.leagueMatchHandler.setLeagueMatchingInfo")
        {
            Invoke(invokeDisplayServerBusy, displayServerBusyDuration);
        }
    }

    /// <summary>
    /// Removes the spinner, any pending timeout and any error board still showing. As in the error
    /// path, a None submit state becomes SubmitFail here.
    /// </summary>
    private void OnPomeloResponsed(CCPomeloMessage msg)
    {
        // 隐藏转轮
        hideServerBusy();

        if (submitWrapperType == SubmitWrapperType.None)
        {
            submitWrapperType = SubmitWrapperType.SubmitFail;
        }
    }

    /// <summary>
    /// Invoke finds methods by these strings, so renaming displayServerBusy or
    /// displayServerBusyTimeOut means changing these strings too.
    /// </summary>
    static readonly float displayServerBusyDuration = 1; // sec
    static readonly string invokeDisplayServerBusy = "displayServerBusy";

    static readonly float displayServerBusyTimeOutDuration = 15; // sec
    static readonly string invokeDisplayServerBusyTimeOut = "displayServerBusyTimeOut";

    /// <summary>
    /// Shows the spinner only if none is up, and never on the logon scene while
    /// b_isLogonServerBusy_ is set. Example: a request at t=0 shows the spinner at t=1 and, with no
    /// reply, the timeout board at t=16.
    /// </summary>
    private void displayServerBusy()
    {
        if (busyBoard_ == null)
        {
            // 如果在登录界面，则不显示
            if (CMM.current.CurrentSceneLevel == CMSceneLevel.Logon && b_isLogonServerBusy_)
            {
                return;
            }

            busyBoard_ = CMM.current.ui.show<ServerBusyBoard>(CMM.current.uiStay.gameObject.transform);
            Invoke(invokeDisplayServerBusyTimeOut, displayServerBusyTimeOutDuration);
        }
    }

    /// <summary>
    /// Reached only if no response or error arrives within 15 s of the spinner. It shows code 300.
    /// On the logon scene the board is created without a parent, unlike in OnPomeloError.
    /// </summary>
    private void displayServerBusyTimeOut()
    {
        // 隐藏转轮
        hideServerBusy();

        int code = 300; // 服务器繁忙，请稍后再试

        if (CMM.current.CurrentSceneLevel == CMSceneLevel.Logon)
        {
            errorPomeloBoard_ = CMM.current.ui.show<ServerErrorBoard>("Prefabs/UI/DynamicReading/");
            errorPomeloBoard_.setCode(code);
        }
        else
        {
            errorPomeloBoard_ = CMM.current.ui.show<ServerErrorBoard>(CMM.current.uiStay.gameObject.transform);
            errorPomeloBoard_.setCode(code);
        }

        if (submitWrapperType == SubmitWrapperType.None)
        {
            submitWrapperType = SubmitWrapperType.SubmitFail;
        }
    }

    /// <summary>
    /// Cancels both pending Invokes before destroying the boards, so a late timer can't show a
    /// spinner or board again. DestroyImmediate removes them in the same frame, before a new board
    /// is shown.
    /// </summary>
    private void hideServerBusy()
    {
        if (IsInvoking(invokeDisplayServerBusy)) CancelInvoke(invokeDisplayServerBusy);
        if (IsInvoking(invokeDisplayServerBusyTimeOut)) CancelInvoke(invokeDisplayServerBusyTimeOut);

        if (busyBoard_ != null)
        {
            UnityEngine.Object.DestroyImmediate(busyBoard_.gameObject);
            busyBoard_ = null;
        }

        if (errorBoard_ != null)
        {
            UnityEngine.Object.DestroyImmediate(errorBoard_.gameObject);
            errorBoard_ = null;
        }

        if (errorPomeloBoard_ != null)
        {
            UnityEngine.Object.DestroyImmediate(errorPomeloBoard_.gameObject);
            errorPomeloBoard_ = null;
        }
    }

    public DateTime getCurrentSystemTime()
    {
        return DateTime.Now;
    }
    /// <summary>
    /// Sends cmd to the server and, on success, applies the reply with syncToMemory.
    /// </summary>
    public IEnumerator sendGMCommed(string cmd)
    {
        GMCommond wrapper = new GMCommond();
        wrapper.command = cmd;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
    }
    private ServerBusyBoard busyBoard_ = null;
    private ServerErrorBoard errorBoard_ = null;           /// 配表错误界面
    private ServerErrorBoard errorPomeloBoard_ = null;      /// 服务器报错的界面
    /// <summary>
    /// Public, so other code sets it. While it is true, displayServerBusy shows no spinner on the
    /// logon scene.
    /// </summary>
    public bool b_isLogonServerBusy_ = false;

    /// <summary>
    /// Clears queued messages before loading the logon scene so no old reply reaches the new scene.
    /// It then logs out of IM and sets the CMM flags that send the user back through the login box.
    /// </summary>
    public void changeAccount()
    {
        CCPomeloManager.current.ClearAllMessage();
        CMM.current.LoadSceneLevel(CMSceneLevel.Logon);
        im.gtImLogOut();
        resetLastShowBoard();
        CMM.current.isLogined = false; // 更换帐号 必须去重新登录 所以不登录状态
        CMM.current.isLoginBox = true; // 更换帐号 应该进入登录界面
        CMM.current.isSwitch = true;
        this.isChangeAccount = true;
    }
    public bool isChangeAccount = false;
    public void SendGuideTaskId(string missionId)
    {
        // Maps a mission id to the numeric guide id from noviceServer. When nothing matches,
        // nothing is sent.
        NoviceServer noviceServers = UniLinq.Enumerable.FirstOrDefault<NoviceServer>(this.noviceServer, novice => novice.missionId.Equals(missionId));
        if (noviceServers != null)
        {
            StartCoroutine(IeSendGuideTaskId(noviceServers.id));
        }
    }
    private IEnumerator IeSendGuideTaskId(int guideTaskId)
    {
        UpdateGuideTaskCompleted wrapper = new UpdateGuideTaskCompleted();
        wrapper.guideTaskId = guideTaskId;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
    }

    public NoviceServer[] noviceServer;
    bool loging = false;

    /// <summary>
    /// loging blocks a second call while one is running. Every exit after it is set clears it
    /// again: on a server error, or after the club is stored.
    /// </summary>
    public IEnumerator enterGame(int accountId, int areaId)
    {
        if (loging)
        {
            Debug.LogWarning(string.Format("GM::login: current login is busy!"));
            yield break;
        }
        loging = true;

        PlayerClubData wrapper = new PlayerClubData();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            loging = false;
            yield break;
        }

        // The sync steps run before the club is published, so others see playerClub only after its
        // items, armor, guide states and lineup are filled.
        wrapper.loginTime = DateTime.Now;
        wrapper.syncItems();
        wrapper.syncFreeArmor();
        wrapper.syncGuideStates();
        wrapper.syncLineup();
        wrapper.calAllCardsArmors();
        // A null or empty name from the server is replaced by a fixed default.
        if (string.IsNullOrEmpty(wrapper.name))
        {
            wrapper.name = "巴萨传奇";
        }

        // Published before the short wait below, so for about 0.04 s playerClub is set while
        // loging is still true.
        playerClub = wrapper;

        yield return new WaitForSeconds(0.04f);

        loging = false;
        wrapper.checkNoForceGuide();

        // For a new club, the account's SysDiskData is loaded or created and cloudDataRegister is
        // set to 1 and saved only when it is still 0. Both branches follow the same rule.
        if (this.playerClub.isNewClub())
        {
            string pathName = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
            SysDiskData diskData = (SysDiskData)(DiskDataFactory.createFromDisk<SysDiskData>(pathName + "_SysDiskData"));
            if (diskData == null)
            {
                diskData = new SysDiskData();
                if (diskData.cloudDataRegister == 0)
                {
                    diskData.cloudDataRegister = 1;
                    diskData.saveResponse(pathName);
                }
            }
            else
            {
                if (diskData.cloudDataRegister == 0)
                {
                    diskData.cloudDataRegister = 1;
                    diskData.saveResponse(pathName);
                }
            }
            
        }
    }

    /// <summary>
    /// build a memo for random 
    /// </summary>
    public void buildLoadingMemo()
    {
        // Random.Range with int arguments leaves out the upper bound, so the index is in
        // 0..Length-1. The source needs at least one memo.
        LoadingMemo[] memos = CCEntityFactory.createBySource<LoadingMemo>();
        int i = UnityEngine.Random.Range(0, memos.Length);
        loadingMemo = memos[i];
    }
    public LoadingMemo loadingMemo;

    /*
	 * delta time of GM
	 */
    public float deltaTime { get { return Time.deltaTime; } }

    /*
	 * gets the deltaTime of GM in the physical mode
	 */
    public float fixedDeltaTime { get { return Time.fixedDeltaTime; } }

    /// <summary>
    /// converts times for scene operation
    /// </summary>
    /// <param name="max">maximal value</param>
    /// <param name="currentValue">the current value</param>
    /// <param name="interval">interval for every unit(seconds)</param>
    public int getSecondes(int max, int currentValue, int interval)
    {
        // Zero interval gives 0. Otherwise the result is (max - currentValue) * interval, computed
        // in int so the ceiling changes nothing. Example: max 10, current 4, interval 30 gives
        // 180. It is negative when currentValue exceeds max.
        if (interval == 0) return 0;
        return Mathf.CeilToInt((max - currentValue) * interval);
    }

    /// <summary>
    /// Local time plus the given seconds.
    /// </summary>
    public DateTime getDataTime(int seconds)
    {
        return DateTime.Now.AddSeconds(seconds);
    }

    public void changeModelReferee(GameObject baller, string path)
    {
        // Swaps the secondary part from path first and stops if that fails. Then material slot 0
        // gets a new dress material with Referee_01 or Referee_02, since the int Range(1, 3)
        // leaves out 3.
        GameObject model = changeModel(baller, path);
        if (model == null) return;
        Material[] materials = model.GetComponent<Renderer>().materials;
        path = "_GameResources/Materials/dress/dress";
        string texturePath = string.Format("_GameResources/textures/dress/Referee_0{0}", UnityEngine.Random.Range(1, 3));

        Material material = getMaterial(path, texturePath);
        materials[0] = material;

        model.GetComponent<Renderer>().materials = materials;
    }

    /// <summary>
    /// Expects baller to have at least two skinned renderers, inactive ones included. The first is
    /// the body and the second is the part swapped for the loaded asset. Without the asset's model
    /// nothing is swapped and null is returned.
    /// </summary>
    private GameObject changeModel(GameObject baller, string path)
    {
        // Loads the asset, instantiates a temporary copy at the origin and lets
        // CCCustom3DModel.Generate apply its skinned part to the baller's second renderer. The
        // body's material slot 1 is then taken from that part, and the copy is destroyed.
        GameObject newBaller = ZalsaRexManager.loadAsset<GameObject>(path);
        if (newBaller == null || newBaller.GetComponentInChildren<SkinnedMeshRenderer>() == null)
        {
            Debug.LogWarning(string.Format("GM::changeModel: {0} is not found!", path));
            return null;
        }
        GameObject newballerIns = GameObject.Instantiate(newBaller, Vector3.zero, Quaternion.identity) as GameObject;
        GameObject newSecondaryModel = newballerIns.GetComponentInChildren<SkinnedMeshRenderer>().gameObject;


        // Passing true includes inactive children, so a hidden secondary part still counts as
        // index 1. The body's material array needs at least two slots for the assignment below.
        SkinnedMeshRenderer[] skinnedMeshRenderer = baller.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        GameObject model = skinnedMeshRenderer[0].gameObject;
        GameObject secondaryModel = skinnedMeshRenderer[1].gameObject;

        CCCustom3DModel.Generate(secondaryModel, newSecondaryModel);

        Material[] materials = model.GetComponent<Renderer>().materials;
        materials[1] = secondaryModel.GetComponent<Renderer>().material;
        model.GetComponent<Renderer>().materials = materials;

        GameObject.DestroyImmediate(newballerIns, true);
        return model;
    }

    /// <summary>
    /// Fallback head "01" is used when no head asset exists for cardResId. On material slot 0 it
    /// sets the jersey texture, the number colour and the brightness, each switched to its
    /// goalkeeper value when isGoalKeeper is set.
    /// </summary>
    public void changeModel(GameObject baller, int cardResId, TeamData teamData, int number = 1, bool isGoalKeeper = false, bool isLeader = false)
    {
        string headPath = string.Format("_GameResources/Characters/head/{0}", cardResId);
        if (ZalsaRexManager.loadAsset<GameObject>(headPath) == null)
        {
            headPath = string.Format("_GameResources/Characters/head/{0}", "01");
        }
        GameObject model = changeModel(baller, headPath);
        if (model == null) return;
        // Renderer.materials returns copies, so the changes below take effect only when the array
        // is assigned back at the end.
        Material[] materials = model.GetComponent<Renderer>().materials;
        CardJersey jersey = teamData.jersey;
        string path = "_GameResources/Materials/dress/dress";
        string jerseyXML = jersey.jersey;
        if(isGoalKeeper)
        {
            jerseyXML = jersey.goalKeeperJersey;
        }
        string texturePath = string.Format("_GameResources/textures/dress/{0}", jerseyXML);
        Texture2D texure= CMM.current.ui.createTexture2DByPath(texturePath);
        materials[0].SetTexture("_MainTex", texure);

        Color numberColor = jersey.numberColor;
        if (isGoalKeeper)
        {
            numberColor = jersey.goalKeeperNumberColor;
        }
        materials[0].SetColor("_NumColor", numberColor);
        materials[0].SetFloat("_BrightNess", jersey.brightNess);
        if (isGoalKeeper)
        {
            materials[0].SetFloat("_BrightNess", jersey.brightNessGK);
        }
        
        // The format pads the number to two digits after a fixed "0": number 7 loads "number_007"
        // and 11 loads "number_011". The same texture goes into _Tex1 and _Tex2.
        texturePath = string.Format("_GameResources/textures/number/number_0{0:d2}", number);
        texure = CMM.current.ui.createTexture2DByPath(texturePath);
        materials[0].SetTexture("_Tex1", texure);
        materials[0].SetTexture("_Tex2", texure);
        model.GetComponent<Renderer>().materials = materials;
    }

    /// <summary>
    /// Same head fallback as changeModel, but only the part is swapped; the dress materials are
    /// left as they are.
    /// </summary>
    public void changeModelHead(GameObject baller, int cardResId)
    {
        string headPath = string.Format("_GameResources/Characters/head/{0}", cardResId);
        if (ZalsaRexManager.loadAsset<GameObject>(headPath) == null)
        {
            headPath = string.Format("_GameResources/Characters/head/{0}", "01");
        }
        changeModel(baller, headPath);
    }

    /// <summary>
    /// Gives dressGameObject's renderer a new dress material with the team's outfield or goalkeeper
    /// jersey texture.
    /// </summary>
    public void signBallerChangeDress(TeamData teamData, GameObject dressGameObject, bool isGoalKeeper = false)
    {
        CardJersey jersey = teamData.jersey;
        string path = "_GameResources/Materials/dress/dress";
        string jerseyXML = jersey.jersey;
        if (isGoalKeeper)
        {
            jerseyXML = jersey.goalKeeperJersey;
        }
        string texturePath = string.Format("_GameResources/textures/dress/{0}", jerseyXML);
        Material material = getMaterial(path, texturePath);
        (dressGameObject.GetComponent<Renderer>()).material = material;
    }

    /// <summary>
    /// Builds a new Material from the template each call so the loaded asset is not changed, then
    /// sets _MainTex. A missing template or texture is only logged.
    /// </summary>
    Material getMaterial(string path, string texturePath)
    {
        Material tmpPrefab = ZalsaRexManager.loadAsset<Material>(path);
        if (tmpPrefab == null)
        {
            Debug.LogWarning(string.Format("GM::getMaterial: {0} is not found!", path));
        }
        Material material = new Material(tmpPrefab);
        Texture texture = ZalsaRexManager.loadAsset<Texture>(texturePath);
        if (texture == null)
        {
            Debug.LogWarning(string.Format("GM::getMaterial: {0} is not found!", texturePath));
        }
        material.SetTexture("_MainTex", texture);
        return material;
    }
    /// <summary>
    /// Always uses the Currency folder, with the enum's numeric value as the id. A type whose value
    /// is 5 loads "Images/Currency/Currency5".
    /// </summary>
    public Texture createTextrue(ClassType type)
    {
        int id = (int)type;
        ClassType _type = ClassType.Currency;
        string name = string.Format("{0}{1}", _type.ToString(), id);
        string path = string.Format("{0}{1}/{2}", "Images/", _type.ToString(), name);
        return createTextrue(path);
    }

    /// <summary>
    /// 创建物品
    /// </summary>
    /// <returns>The textrue.</returns>
    /// <param name="type">Type.</param>
    /// <param name="id">Id.</param>
    public Texture createTextrue(ClassType type, int id)
    {
        // Debris and fragment types use their base type's images. Example: ArmorDebris with id 12
        // loads "Images/Armor/Armor12".
        ClassType _type = type;
        if (type == ClassType.ArmorDebris)
        {
            _type = ClassType.Armor;
        }
        else if (type == ClassType.DesignScrollDebris)
        {
            _type = ClassType.DesignScroll;
        }
        else if (type == ClassType.CardSoulStone || type == ClassType.FetterLevelUpDebris)
        {
            _type = ClassType.Card;
        }
        else if (type == ClassType.ConsumeItemDebris)
        {
            _type = ClassType.ConsumeItem;
        }
        else if (type == ClassType.FreeArmorDebris)
        {
            _type = ClassType.FreeArmor;
        }

        string name = string.Format("{0}{1}", _type.ToString(), id);
        string path = string.Format("{0}{1}/{2}", "Images/", _type.ToString(), name);

        return createTextrue(path);
    }

    public Texture createTextrue(string path)
    {
        
        // Loads a prefab, takes its SpriteRenderer sprite and copies only the sprite's rectangle
        // out of its texture into a new texture without mipmaps. GetPixels needs the source
        // texture to be readable. Each call allocates a new texture.
        Sprite sprite = Resources.Load<GameObject>(path).GetComponent<SpriteRenderer>().sprite;
        Texture2D tex = new Texture2D((int)sprite.rect.width, (int)sprite.rect.height, sprite.texture.format, false);
        tex.SetPixels(sprite.texture.GetPixels((int)sprite.rect.xMin, (int)sprite.rect.yMin, (int)sprite.rect.width, (int)sprite.rect.height));
        tex.Apply();
        return tex;
    }

    public Texture createTextrue<T>(string imageName)
    {
        // The type name is both folder and prefix. With T named Card and imageName "3" the path is
        // "Images/Card/Card3".
        string name = string.Format("{0}{1}", typeof(T).Name, imageName);
        string path = string.Format("{0}{1}/{2}", "Images/", typeof(T).Name, name);
        Sprite sprite = Resources.Load<GameObject>(path).GetComponent<SpriteRenderer>().sprite;
        Texture2D tex = new Texture2D((int)sprite.rect.width, (int)sprite.rect.height, sprite.texture.format, false);
        tex.SetPixels(sprite.texture.GetPixels((int)sprite.rect.xMin, (int)sprite.rect.yMin, (int)sprite.rect.width, (int)sprite.rect.height));
        tex.Apply();
        return tex;
    }

    public void captureScreenshot()
    {
        StartCoroutine(IEcaptureScreenshot());
    }

    IEnumerator IEcaptureScreenshot()
    {
        // The region is the whole screen; the zero offsets and factors of 1 leave it unchanged.
        Rect regionToRead = new Rect((Screen.width * 0) + 0, (Screen.height * 0) + 0, Screen.width * 1f, Screen.height * 1f);

        Texture2D tex = new Texture2D((int)regionToRead.width, (int)regionToRead.height, TextureFormat.RGB24, false);

        // ReadPixels copies from the current render target, so it waits for the frame to finish
        // rendering before reading.
        yield return new WaitForEndOfFrame();

        tex.ReadPixels(regionToRead, 0, 0);
        tex.Apply();

        yield return new WaitForEndOfFrame();

        byte[] bytes = tex.EncodeToPNG();

        // Writes under Application.dataPath with a fixed name, so each capture replaces the
        // previous file.
        string screenShotPath = Application.dataPath + "/ScreenshotImage.png";
        System.IO.File.WriteAllBytes(screenShotPath, bytes);

        Debug.Log(string.Format("截屏了一张图片: {0}", screenShotPath));
    }
    /// <summary>
    /// 检查本地存档
    /// </summary>
    /// <param name="channelId"></param>
    /// <param name="areaId"></param>
    /// <param name="accountId"></param>
    public void CheckDiskData(string channelId, int areaId, int accountId)
    {
        // Loads four per-account records under the channel_area_account prefix. A found record is
        // applied; a missing one is built with defaults. The flags read in three ways: 0 means
        // enabled in SysDiskData, 1 means show in the active and lineup data, and 1 means hide in
        // the quality data.
        string pathName = string.Format("{0}_{1}_{2}", channelId, areaId, accountId);
        SysDiskData sysData = (SysDiskData)(DiskDataFactory.createFromDisk<SysDiskData>(pathName + "_SysDiskData"));
        SysDiskActiveData activeData = (SysDiskActiveData)(DiskDataFactory.createFromDisk<SysDiskActiveData>(pathName + "_SysDiskActiveData"));
        SysDiskLineUpData lineUpData = (SysDiskLineUpData)(DiskDataFactory.createFromDisk<SysDiskLineUpData>(pathName + "_SysDiskLineUpData"));
        QualitySetData qualitySet = (QualitySetData)(DiskDataFactory.createFromDisk<QualitySetData>(pathName + "_QualitySetData"));
        if (sysData != null)
        {
            if (sysData.flagOfBackgroudMusic == 0)
            {
                CMM.current.backgroudMusic.enabled = true;
                CMM.current.playBackgroudMusic("Audio/loginVoice");
                CMM.current.backgroudMusic.loop = true;
                CMM.current.backgroudMusic.volume = 1f;
            }
            else
            {
                CMM.current.backgroudMusic.enabled = false;
            }
            if (sysData.flagOfsoundEffect == 0)
            {
                CMM.current.soundEffect.enabled = true;
                CMM.current.commentary.enabled = true;
                CMM.current.soundEffectBackup1.enabled = true;
                CMM.current.soundEffectBackup2.enabled = true;
                CMM.current.soundEffectBackup3.enabled = true;
                CMM.current.soundEffectBackup4.enabled = true;
                CMM.current.soundEffectBackup5.enabled = true;
                CMM.current.soundEffectBackup6.enabled = true;
                CMM.current.soundEffectBackup7.enabled = true;
                CMM.current.soundEffectBackup8.enabled = true;
                CMM.current.soundEffectBackup9.enabled = true;
                CMM.current.soundEffectBackup10.enabled = true;
                CMM.current.soundEffectBaby.enabled = true;
            }
            else
            {
                CMM.current.soundEffect.enabled = false;
                CMM.current.commentary.enabled = false;
                CMM.current.soundEffectBackup1.enabled = false;
                CMM.current.soundEffectBackup2.enabled = false;
                CMM.current.soundEffectBackup3.enabled = false;
                CMM.current.soundEffectBackup4.enabled = false;
                CMM.current.soundEffectBackup5.enabled = false;
                CMM.current.soundEffectBackup6.enabled = false;
                CMM.current.soundEffectBackup7.enabled = false;
                CMM.current.soundEffectBackup8.enabled = false;
                CMM.current.soundEffectBackup9.enabled = false;
                CMM.current.soundEffectBackup10.enabled = false;
                CMM.current.soundEffectBaby.enabled = false;
            }
        }
        else
        {
            // With no record, music starts as if enabled, and a record with every audio and
            // reminder flag at 0 is saved.
            CMM.current.backgroudMusic.enabled = true;
            CMM.current.playBackgroudMusic("Audio/loginVoice");
            CMM.current.backgroudMusic.loop = true;
            CMM.current.backgroudMusic.volume = 1f;
            //已添加语音
            sysData = new SysDiskData();
            sysData.flagOfBackgroudMusic = 0;
            sysData.flagOfsoundEffect = 0;
            sysData.flagOfsoundEffectBackup1 = 0;
            sysData.flagOfsoundEffectBackup2 = 0;
            sysData.flagOfsoundEffectBackup3 = 0;
            sysData.flagOfsoundEffectBackup4 = 0;
            sysData.flagOfsoundEffectBackup5 = 0;
            sysData.flagOfcommentary = 0;
            sysData.flagOfEnergy12 = 0;
            sysData.flagOfEnergy18 = 0;
            sysData.flagOfEnergy21 = 0;
            sysData.flagOfStore9 = 0;
            sysData.flagOfStore21 = 0;
            sysData.flagOfEnergyFull = 0;
            sysData.flagOfSkillPointFull = 0;
            sysData.flagOfOnLineRemind = 0;
            sysData.flagOfArenaMatch = 0;
            sysData.saveResponse(pathName);
        }
        
        // Each reminder flag is true only when its stored value is exactly 1.
        if (activeData != null)
        {
            CCGlobalVariable.notifyFirstRechargeEnter = (activeData.notifyFirstRechargeEnter == 1) ? true : false;
            CCGlobalVariable.notifyEveryDayRechargeEnter = (activeData.notifyEveryDayRechargeEnter == 1) ? true : false;
            CCGlobalVariable.notifySevenDayRechargeEnter = (activeData.notifySevenDayRechargeEnter == 1) ? true : false;
            CCGlobalVariable.notifyTotalRechargeEnter = (activeData.notifyTotalRechargeEnter == 1) ? true : false;
            CCGlobalVariable.notifyAccumulatedCostEnter = (activeData.notifyAccumulatedCostEnter == 1) ? true : false;
            CCGlobalVariable.notifyOutCardEnter = (activeData.notifyOutCardEnter == 1) ? true : false;
            CCGlobalVariable.notifyAccumulatedStrengthEnter = (activeData.notifyAccumulatedStrengthEnter == 1) ? true : false;
            CCGlobalVariable.notifyAccumulatedLevelUpEnter = (activeData.notifyAccumulatedLevelUpEnter == 1) ? true : false;
            CCGlobalVariable.notifyAccumulatedLevelDiamondEnter = (activeData.notifyAccumulatedLevelDiamondEnter == 1) ? true : false;
            CCGlobalVariable.notifyDoubleDropEnter = (activeData.notifyDoubleDropEnter == 1) ? true : false;
            CCGlobalVariable.notifyLevelRankRewordEnter = (activeData.notifyLevelRankRewordEnter == 1) ? true : false;
            CCGlobalVariable.notifyStrengthRankRewordEnter = (activeData.notifyStrengthRankRewordEnter == 1) ? true : false;
            CCGlobalVariable.notifyLeagueMatchRewardEnter = (activeData.notifyLeagueMatchRewardEnter == 1) ? true : false;
            CCGlobalVariable.notifyDrawCardDiscountEnter = (activeData.notifyDrawCardDiscountEnter == 1) ? true : false;
            CCGlobalVariable.notifyBuySoulStoneBoxEnter = (activeData.notifyDiamondAwardEnter == 1) ? true : false;
            CCGlobalVariable.notifyItemExchangeEnter = (activeData.notifyItemExchangeEnter == 1) ? true : false;
            CCGlobalVariable.notifyLoginAwardEnter = (activeData.notifyLoginAwardEnter == 1) ? true : false;
            CCGlobalVariable.notifyGoldenPigEnter = (activeData.notifyGoldenPigEnter == 1) ? true : false;
            CCGlobalVariable.notifySpringChangeDressEnter = (activeData.notifySpringChangeDressEnter == 1) ? true : false;
            CCGlobalVariable.notifyFirstRechargeEnter648 = (activeData.notifyFirstRechargeEnter648 == 1) ? true : false;
            CCGlobalVariable.notifyGoldenDropEnter = (activeData.notifyGoldenDropEnter == 1) ? true : false;
            CCGlobalVariable.notifyTurntableFixedEnter = (activeData.notifyTurntableFixedEnter == 1) ? true : false;
            CCGlobalVariable.notifyTurntableBestOpenEnter = (activeData.notifyTurntableBestOpenEnter == 1) ? true : false;
            CCGlobalVariable.notifyTurntableSequenceChangeEnter = (activeData.notifyTurntableSequenceChangeEnter == 1) ? true : false;
            CCGlobalVariable.notifyLevelRechargeEnter = (activeData.notifyLevelRechargeEnter == 1) ? true : false;
            CCGlobalVariable.notifyTurntableCardDebrisEnter = (activeData.notifyTurntableCardDebrisEnter == 1) ? true : false;
        }
        else
        {
            // A new record saves every reminder as 1, but the CCGlobalVariable flags themselves
            // are not set in this branch.
            activeData = new SysDiskActiveData();
            activeData.notifyFirstRechargeEnter = 1;
            activeData.notifyEveryDayRechargeEnter = 1;
            activeData.notifySevenDayRechargeEnter = 1;
            activeData.notifyTotalRechargeEnter = 1;
            activeData.notifyAccumulatedCostEnter = 1;
            activeData.notifyOutCardEnter = 1;
            activeData.notifyAccumulatedStrengthEnter = 1;
            activeData.notifyAccumulatedLevelUpEnter = 1;
            activeData.notifyAccumulatedLevelDiamondEnter = 1;
            activeData.notifyDoubleDropEnter = 1;
            activeData.notifyLevelRankRewordEnter = 1;
            activeData.notifyStrengthRankRewordEnter = 1;
            activeData.notifyLeagueMatchRewardEnter = 1;
            activeData.notifyDrawCardDiscountEnter = 1;
            activeData.notifyDiamondAwardEnter = 1;
            activeData.notifyItemExchangeEnter = 1;
            activeData.notifyLoginAwardEnter = 1;
            activeData.notifyGoldenPigEnter = 1;
            activeData.notifySpringChangeDressEnter = 1;
            activeData.notifyFirstRechargeEnter648 = 1;
            activeData.notifyGoldenDropEnter = 1;
            activeData.notifyTurntableFixedEnter = 1;
            activeData.notifyTurntableBestOpenEnter = 1;
            activeData.notifyTurntableSequenceChangeEnter = 1;
            activeData.notifyLevelRechargeEnter = 1;
            activeData.notifyTurntableCardDebrisEnter = 1;
            activeData.saveResponse(pathName);
        }
        // As with the active record, a new lineup record is saved but the globals are left
        // unchanged.
        if (lineUpData == null)
        {
            lineUpData = new SysDiskLineUpData();
            lineUpData.notifyLineupFormation = 1;
            lineUpData.notifyLineupPlacementBallers = 1;
            lineUpData.notifyLineupSkill = 1;
            lineUpData.notifyLineupTactics = 1;
            lineUpData.saveResponse(pathName);
        }
        else
        {
            CCGlobalVariable.notifyLineupFormation = (lineUpData.notifyLineupFormation == 1) ? true : false;
            CCGlobalVariable.notifyLineupPlacementBallers = (lineUpData.notifyLineupPlacementBallers == 1) ? true : false;
            CCGlobalVariable.notifyLineupSkill = (lineUpData.notifyLineupSkill == 1) ? true : false;
            CCGlobalVariable.notifyLineupTactics = (lineUpData.notifyLineupTactics == 1) ? true : false;
        }
        if (qualitySet == null)
        {
            // This local hides the qualitySet field. Here only its values are filled in, and the
            // show toggles are set to true on current.
            qualitySet = new QualitySetData();
            qualitySet.targetFrameRate = 45;
            qualitySet.timeScale = 1f;
            qualitySet.pixelLightCount = 1;
            qualitySet.shadowsCascades = 0;
            qualitySet.shadowDistance = 1f;
            qualitySet.blendWeights = 0;
            qualitySet.vSyncCount = 0;
            qualitySet.lodBias = 0.3f;
            qualitySet.maximumLODLevel = 0;
            qualitySet.particleRaycastBudget = 0;
            qualitySet.isSkill = 0;
            qualitySet.isAppearance = 0;
            qualitySet.isSlowCamera = 0;
            qualitySet.isCelebrateCamera = 0;
            qualitySet.isYellowCard = 0;
            qualitySet.isUIAnimator = 0;
            current.showUIAnimator = true;
            current.showSkill = true;
            current.showLight = true;
            current.showAppearence = true;
            current.showSlowCamera = true;
            current.showCelebrateCamera = true;
            current.showYellowCard = true;
        }
        else
        {
            // Each toggle is true unless its stored flag is exactly 1, so values such as 0 or 2
            // both show the feature.
            this.showSkill = (qualitySet.isSkill != 1 ? true : false);
            this.showLight = (qualitySet.isLight != 1 ? true : false);
            this.showAppearence = (qualitySet.isAppearance != 1 ? true : false);
            this.showUIAnimator = (qualitySet.isUIAnimator != 1 ? true : false);
            this.showSlowCamera = (qualitySet.isSlowCamera != 1 ? true : false);
            this.showCelebrateCamera = (qualitySet.isCelebrateCamera != 1 ? true : false);
            this.showYellowCard = (qualitySet.isYellowCard != 1 ? true : false);
        }
    }
    /// <summary>
    /// Copies the four lineup reminder globals back to disk. When no record exists yet, it saves
    /// all four as 1 instead of the current globals.
    /// </summary>
    public void UpdateLineupDiskData(string channelId, int areaId, int accountId)
    {
        string pathName = string.Format("{0}_{1}_{2}", channelId, areaId, accountId);
        SysDiskLineUpData lineUpData = (SysDiskLineUpData)(DiskDataFactory.createFromDisk<SysDiskLineUpData>(pathName + "_SysDiskLineUpData"));
        if (lineUpData == null)
        {
            lineUpData = new SysDiskLineUpData();
            lineUpData.notifyLineupFormation = 1;
            lineUpData.notifyLineupPlacementBallers = 1;
            lineUpData.notifyLineupSkill = 1;
            lineUpData.notifyLineupTactics = 1;
            lineUpData.saveResponse(pathName);
        }
        else
        {
            lineUpData.notifyLineupFormation = CCGlobalVariable.notifyLineupFormation ? 1 : 0;
            lineUpData.notifyLineupPlacementBallers = CCGlobalVariable.notifyLineupPlacementBallers ? 1 : 0;
            lineUpData.notifyLineupSkill = CCGlobalVariable.notifyLineupSkill ? 1 : 0;
            lineUpData.notifyLineupTactics = CCGlobalVariable.notifyLineupTactics ? 1 : 0;
            lineUpData.saveResponse(pathName);
        }
    }
}
