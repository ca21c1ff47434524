/*
 * Central manager for the client session, created on first use as a singleton and kept alive
 * across scene loads. Awake hooks the Pomelo manager's error, request, response, disconnect and
 * reconnect callbacks. After login, push handlers unpack each server push, sync it into the shared
 * PRIVORAPlayerClub and raise named events; when the debug state is Http the listeners are
 * skipped, and a polling coroutine that Update starts after setIOSReviewTrue handles the same
 * routes. The login flow must set PRIVORAPlayerClub before any in-game handler runs, because
 * nearly every handler and request here dereferences it. The class also keeps per-account
 * PlayerPrefs and disk data (match logs, pending purchase ids, once-a-day button state, sound and
 * quality settings), shows a busy board for slow requests, rebuilds baller models and materials,
 * and fills reward item slots.
 */
using DG.Tweening;
using IFix.Core;
using LitJson;
using SimpleJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.IO;


public class DFCGM : PRIVORAGameManager
{
    /// <summary>
    /// Name of the GameObject that hosts the singleton. current looks it up with GameObject.Find,
    /// so an existing object with this name is reused instead of a new host being created.
    /// </summary>
    private const string OBJ_NAME = "_PRIVORA_GM";
    static protected DFCGM current_;
    /// <summary>
    /// Set by the notifyClubWaitMatch push, by socket or by poll, and consumed by Update, which
    /// clears it and calls PushNoticeBoard. The notice board therefore opens from the main loop at
    /// most once per frame, however many wait-match pushes arrived.
    /// </summary>
    private bool isShowBattleNoticeBoard = false;
    /// <summary>
    /// Display toggles for match presentation. CheckDiskData and refreshCoreGameSettings set each
    /// one from the saved quality data, where a stored 1 turns the toggle off and any other value
    /// turns it on.
    /// </summary>
    public bool showUIAnimator = true;
    public bool showLight = true;
    public bool showSkill = true;
    public bool showAppearence = true;
    public bool showSlowCamera = true;
    public bool showCelebrateCamera = true;
    public bool showYellowCard = true;
    public bool showWeakGuidance = true;
    public bool showFunctionWeakGuidance = true;
    public int currentClubLevel;
    public PRIVORAConfigData configData;
    public PRIVORAChatManager chatManager;
    public PRIVORAHorseBoard horseBoard;
    public PRIVORASetBoard setBoard;
    public bool loadingTxt = false;
    public string lastShowBoard;
    public string lastShowBoardPath;
    public bool needShowBoard = false;
    public bool isEntry = true;
    public bool enterGoto;
    public bool enterPRIVORAGoto;
    public PlayMainActorState? playFirstEnterGameMainActor = null;
    public PRIVORAObjectPool DFCobjectPool = null;
    public DateTime countDownTime;
    public int seconds;
    /// <summary>
    /// True only after EnterPRIVORAGame finishes with no club error, and reset to false each time
    /// initLoginPushEventListeners runs. notifyClubEntryQualifyMatch and
    /// reNotifyClubEntryQualifyMatch check it to decide whether a reconnect can restore the
    /// session.
    /// </summary>
    public bool entryGameSuccess;
    /// <summary>
    /// Keeps notifyEntryGame from being handled twice. It is set when a successful entry push is
    /// accepted and set back to false only when the club data carries an error code, so a later
    /// entry push can then be processed again.
    /// </summary>
    public bool entryGameBack;
    /// <summary>
    /// Set by notifyClubEntryQualifyMatch when a reconnect arrives before the player has ever
    /// entered the game successfully.
    /// </summary>
    public bool isReConnect;
    public bool isCommunityPaymentCheck;
    public PRIVORAAssistantJerseyFashion[] cacheTablePRIVORAAssistantJerseyFashion;
    public PRIVORAAssistantJerseyPropertyFashion[] cacheTablePRIVORAAssistantJerseyPropertyFashion;
    public PRIVORAFormation[] cacheTablePRIVORAFormation;
    public PRIVORAFormationProperty[] cacheTablePRIVORAFormationProperty;
    /// <summary>
    /// Shared club state that the push handlers, request coroutines and UI read and write. It stays
    /// null until a successful notifyEntryGame is handled, by the socket handler or by the poll.
    /// </summary>
    public PRIVORAPlayerClubData PRIVORAPlayerClub;
    public string DFClastShowBoard;
    public readonly float TIME_SCALE = 1.8f;
    public int[] skillIds = new int[] { 124, 243, 195, 223 };
    /// <summary>
    /// Folder of the big skill effect prefabs, which are named by effect id.
    /// </summary>
    public string SkillFXBig = "Prefabs/PRIVORACoreGame/PRIVORASkillEffect/PRIVORASkill/";
    /// <summary>
    /// Set at half time: the match is in its second half.
    /// </summary>
    public bool isSecondTime;

    /// <summary>
    /// At half time every baller of both teams goes back to its formation position: the formation
    /// of the first half is the one the second half starts from.
    /// </summary>
    public void cloneFormationFromFirstTimeToLastHalfTime()
    {
        PRIVORATeam[] teams = { PRIVORACoreGameManager.current.teamA, PRIVORACoreGameManager.current.teamB };
        foreach (PRIVORATeam team in teams)
        {
            foreach (PRIVORABaller baller in team.ballers)
            {
                baller.dynamicFormationPosition = baller.formationPosition;
            }
        }
    }

    /// <summary>
    /// Lazy singleton. It reuses the object named _PRIVORA_GM if one exists. Otherwise it creates the
    /// object with its pool, chat manager and horse board and marks it DontDestroyOnLoad, so it
    /// survives scene changes. Adding the component runs Awake at once, before current_ is
    /// assigned.
    /// </summary>
    public static DFCGM current
    {
        get
        {
            // Unity's bool conversion on the component is false once its object has been
            // destroyed, so a destroyed instance is replaced rather than returned.
            if (current_)
                return current_;
            var managerObject = GameObject.Find(OBJ_NAME);
            // No host object exists: build one and attach the manager first, which runs its Awake,
            // then attach the pool, chat manager and horse board that current_ keeps references
            // to.
            if (!managerObject)
            {
                managerObject = new GameObject(OBJ_NAME);
                current_ = managerObject.AddComponent<DFCGM>();
                current_.DFCobjectPool = managerObject.AddComponent<PRIVORAObjectPool>();
                current_.chatManager = managerObject.AddComponent<PRIVORAChatManager>();
                current_.horseBoard = managerObject.AddComponent<PRIVORAHorseBoard>();
                // Keeps the host and all of its components when scenes load, so the pushed data
                // and registered listeners survive the move to the community scene and back to
                // logon.
                DontDestroyOnLoad(managerObject);
            }
            else
            {
                // The host already exists, so its attached manager is reused; no components are
                // added in this branch.
                current_ = managerObject.GetComponent<DFCGM>();
            }

            return current_;
        }
    }

    /// <summary>
    /// Becomes false in OnDestroy or OnApplicationQuit. IsAlive reports it without creating a host,
    /// unlike current, which would build a new one during shutdown.
    /// </summary>
    private bool alive_ = true;

    public static bool IsAlive
    {
        get
        {
            // Unity's overloaded == treats a destroyed manager as null here, so IsAlive is false
            // both before the first access to current and after the host is gone.
            if (current_ == null)
            {
                return false;
            }
            return current_.alive_;
        }
    }

    public DFCGM()
    {
    }

    public float deltaTime
    {
        get
        {
            return Time.deltaTime;
        }
    }

    public float fixedDeltaTime
    {
        get
        {
            return Time.fixedDeltaTime;
        }
    }

    /// <summary>
    /// Passes one object from a caller to a later reader. Only one slot exists: a new call
    /// overwrites the previous object, and clearDelivery empties it.
    /// </summary>
    public void setDelivery<T>(T t) where T : PRIVORASyncToMemoryObject
    {
        cacheDelivery_ = t;
    }

    /// <summary>
    /// The cast goes through object, so asking for a type other than the stored one throws
    /// InvalidCastException, while an empty slot returns null.
    /// </summary>
    public T getDelivery<T>() where T : PRIVORASyncToMemoryObject
    {
        return (T)(object)cacheDelivery_;
    }

    public void clearDelivery()
    {
        cacheDelivery_ = null;
    }

    private PRIVORASyncToMemoryObject cacheDelivery_;

    /// <summary>
    /// Runs during AddComponent inside current, before current_ is assigned. It creates both match
    /// log lists and routes all five Pomelo callbacks (error, request, response, disconnect,
    /// connection check) to handlers in this class.
    /// </summary>
    void Awake()
    {
        saveMatchData = new List<Dictionary<string, string>>();
        saveMatchReslutData = new List<Dictionary<string, string>>();
        PRIVORAPomeloManager.current.OnError = OnPomeloError;
        PRIVORAPomeloManager.current.OnRequested = OnPomeloRequested;
        PRIVORAPomeloManager.current.OnResponsed = OnPomeloResponsed;
        PRIVORAPomeloManager.current.onDisconnect = OnPomeloDisconnect;
        PRIVORAPomeloManager.current.OnCheckConnected = OnPomeloCheckConnected;
    }

    /// <summary>
    /// Running id for saved match result rows. loadClientMatchReslutDataId restores it from
    /// PlayerPrefs at game entry, and saveClientMatchReslutDataId advances and stores it once per
    /// submitSaveMatchData.
    /// </summary>
    public int saveMatchReslutDataId  = 1;

    public void saveClientMatchReslutDataId()
    {
        // Advance first, then wrap: a stored 10000000 becomes 10000001, which is past the limit
        // and resets to 1, so the largest value ever saved is 10000000.
        saveMatchReslutDataId = saveMatchReslutDataId + 1;

        // 最大记录数量
        if (saveMatchReslutDataId > 10000000)
        {
            saveMatchReslutDataId = 1;
        }

        // Stored as a string under a per-account key from getSoleStr, so each channel, area and
        // account keeps its own counter.
        PlayerPrefs.SetString(getSoleStr("MatchReslutDataId"), saveMatchReslutDataId.ToString());
    }

    public void loadClientMatchReslutDataId()
    {
        // A missing key yields "1". A stored value that is not an integer makes Convert.ToInt32
        // throw FormatException.
        string tapNumStr = PlayerPrefs.GetString(getSoleStr("MatchReslutDataId"), "1");
        saveMatchReslutDataId = Convert.ToInt32(tapNumStr);
    }

    /// <summary>
    /// Builds the per-account key channelId_areaId_accountId_logType from CMM's game config and
    /// user. PlayerPrefs keys and the match log file names both use it, so changing the format
    /// means data saved under the old keys is no longer found.
    /// </summary>
    public string getSoleStr(string logType)
    {
        return string.Format("{0}_{1}_{2}_{3}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId, logType);
    }

    /// <summary>
    /// Records the day stamp of the last match log write; submitSaveMatchData compares it with
    /// today to decide whether to start a new file.
    /// </summary>
    public void saveMatchDataLogLastTime(string datetime)
    {
        PlayerPrefs.SetString(getSoleStr("MatchDataLogLastTime"), datetime);
    }

    public string loadMatchDataLogLastTime()
    {
        // An empty string means no log was ever written for this account, which
        // submitSaveMatchData treats as a first write.
        return PlayerPrefs.GetString(getSoleStr("MatchDataLogLastTime"), "");
    }

    /// <summary>
    /// 登录游戏中所有外部推送的事件注册，去除匿名函数，为了方便清理事件监听
    /// </summary>
    public void initLoginPushEventListeners()
    {
        entryGameSuccess = false;//是否正式成功进入游戏
        // Over Http (the PRIVORA server row's debug state) pushes come by polling instead.
        if (PRIVORAPomeloManager.current.myDebugState == CMDebugState.Http)
        {
            return;
        }
        // Registered once per login attempt. The handler ignores further entry pushes after one
        // succeeded; a non-200 entryGameRet only opens the confirm board with that code and leaves
        // entryGameBack false, so a later push can still complete entry.
        PRIVORAPomeloManager.current.on("notifyEntryGame", (JsonObject jo) =>
        {
            if (entryGameBack) return;//进入正常游戏进程
            PRIVORAPlayerClubData pcd = new PRIVORAPlayerClubData();
            // unarchivePush fills the club data, including entryGameRet and errorCode, from the
            // push payload before any of it is read.
            pcd.unarchivePush(jo);
            if (pcd.entryGameRet != 200)
            {
                var loginConfirmBoard = CMM.current.ui.showPRIVORAScale<PRIVORALoginConfirmBoard>(
                    "Prefabs/Common/", CMM.current.uiStay.gameObject.transform);
                loginConfirmBoard.setCode(pcd.entryGameRet);
            }
            else
            {
                entryGameBack = true;//已进入正常游戏进程
                //初始化时间差
                pcd.SetTimeDifference();
                // 同步道具到内存
                pcd.syncItems();
                // 同步引导状态到内存
                pcd.syncGuideStates();
                // 同步红色提示状态到内存
                pcd.syncRedPoints();
                // 同步活动状态到内存
                pcd.syncActivityStates();

                // Must be assigned before initPushEventListeners, because every in-game handler
                // dereferences PRIVORAPlayerClub.
                PRIVORAPlayerClub = pcd;

                // 游戏内中所有外部推送的事件注册，去除匿名函数，为了方便清理事件监听
                initPushEventListeners();

                // 跳转到本服首页
                StartCoroutine(EnterPRIVORAGame());
            }
        });
    }

    //跳转到本服首页
    private IEnumerator EnterPRIVORAGame()
    {
        // Entry sequence after login: register the push alias, start voice with the area and club
        // id, then wait for the IDFA request so its currency and new server id are ready for the
        // steps below.
        JpushManager.current.getAlias();
        GMEManager.current.Init(DFCGM.current.PRIVORAPlayerClub.GetAeraIdAddClubId());

        DFCsetBIiPhoneIDFA setIDFA = new DFCsetBIiPhoneIDFA();
        setIDFA.steamId = CCSDKManager.current.getSteamId();
        setIDFA.deviceType = 3;
        yield return StartCoroutine(setIDFA.sync());

        CCSDKManager.current.setCurrency(setIDFA.currency);

        // The match result counter is restored before any match can be saved, because
        // saveClientMatchReslutDataId increments whatever value is in memory.
        DFCGM.current.loadClientMatchReslutDataId();

        // 设置新serverId到硬盘
        CMUserDiskData userDiskData = CMDiskDataFactory.createFromDisk<CMUserDiskData>(
            "CMUserDiskData"
        );
        // With no saved user disk data, a fresh object is used so the new area id can still be
        // stored.
        if (userDiskData == null)
        {
            userDiskData = new CMUserDiskData();
        }
        userDiskData.newAreaId = setIDFA.newServerId;
        userDiskData.save();

        // An error code on the club data aborts entry: entryGameBack goes back to false so the
        // next notifyEntryGame push is handled again, and entryGameSuccess stays false.
        if (DFCGM.current.PRIVORAPlayerClub.errorCode != 0)
        {
            entryGameBack = false;//异常，进入错误处理流程
        }
        else
        {
            entryGameSuccess = true;//正常进入游戏

            // The community scene loads only after entryGameSuccess is set, so reconnect code
            // finds it true from this point on.
            CMM.current.LoadSceneLevel(CMSceneLevel.PRIVORACommunity);
        }
        yield return null;
    }

    /// <summary>
    /// 游戏内中外部推送的事件注册，去除匿名函数，为了方便清理事件监听
    /// </summary>
    public void initPushEventListeners()
    {
        // In the Http debug state no socket handlers are registered and checkPushMessage handles
        // the same routes. Otherwise each handler below follows one pattern: unarchive the push
        // into its wrapper, sync the wrapper into PRIVORAPlayerClub or a manager, then call
        // invokePushEventListeners with one or more event names.
        if (PRIVORAPomeloManager.current.myDebugState == CMDebugState.Http)
        {
            return;
        }
        // notifyClubEntryQualifyMatch calls this method again after a reconnect, so every
        // registration here runs each time the session is restored.
        PRIVORAPomeloManager.current.on("pomeloPushInfo", (JsonObject jo) =>
        {
            // The club's test data is replaced wholesale by the pushed object before listeners are
            // raised.
            testDatas testData = new testDatas();
            testData.unarchivePush(jo);

            //同步数据到玩家内存
            PRIVORAPlayerClub.myTestData = testData;

            PRIVORAPlayerClub.invokePushEventListeners("pomeloPushInfo");
        });

        // Only raises the flag; the board is opened later by PushNoticeBoard from Update, not
        // inside the network callback.
        PRIVORAPomeloManager.current.on("notifyClubWaitMatch", (JsonObject jo) =>
        {
            notifyClubWaitMatch testData = new notifyClubWaitMatch();
            testData.unarchivePush(jo);
            //同步数据到玩家内存
            testData.syncToMemory();

            isShowBattleNoticeBoard = true;
        });

        PRIVORAPomeloManager.current.on("notifyClubEntryQualifyMatch", (JsonObject jo) =>
        {
            notifyClubEntryQualifyMatch testData = new notifyClubEntryQualifyMatch();
            testData.unarchivePush(jo);
            //同步数据到玩家内存
            testData.syncToMemory();
            current.PRIVORAPlayerClub.notifyClubEntryQualifyMatch = testData;
            PRIVORAPlayerClub.invokePushEventListeners("notifyClubEntryQualifyMatch");
        });

        PRIVORAPomeloManager.current.on("cancelQualifySignUpRoom", (JsonObject jo) =>
        {
            PRIVORAPlayerClub.invokePushEventListeners("cancelQualifySignUpRoom");
        });

        PRIVORAPomeloManager.current.on("notifyClubQualifyChangeStage", (JsonObject jo) =>
        {
            PRIVORAGetQualifyingInfoWrapper dgqiw = new PRIVORAGetQualifyingInfoWrapper();
            dgqiw.unarchivePush(jo);
            //同步数据到玩家内存
            dgqiw.syncToMemory();

            PRIVORAPlayerClub.invokePushEventListeners("notifyClubQualifyChangeStage");
        });

        // Shows the server error board with the push's message. errorPomeloBoard_ now points to
        // it, so the next hideServerBusy, which any request response triggers, destroys it.
        PRIVORAPomeloManager.current.on("notifyVistorOffline", (JsonObject jo) =>
        {
            PRIVORAPreventionOfAddiction dpoa = new PRIVORAPreventionOfAddiction();
            dpoa.unarchivePush(jo);

            errorPomeloBoard_ = CMM.current.ui.show<PRIVORAServerErrorBoard>(
                "Prefabs/Common/", CMM.current.uiPomeloErrorBoard.gameObject.transform);
            errorPomeloBoard_.setCode(dpoa.msg);

            PRIVORAPlayerClub.invokePushEventListeners("notifyVistorOffline");
        });

        // Both qualify end routes store only the first result: while isQualifyResult is true later
        // results are dropped, but ResetRoomID runs on every push.
        // isClinetAutoGetServerQualifyResult is cleared when a result is stored; OnPomeloError
        // sets it for code 3043 when no result is held.
        PRIVORAPomeloManager.current.on("notifyClientQualifyEnd", (JsonObject jo) =>
        {
            PRIVORAQualifyResulthWrapper dgqrw = new PRIVORAQualifyResulthWrapper();
            dgqrw.unarchivePush(jo);
            //同步数据到玩家内存
            dgqrw.UpdateServerCurrentTime();

            if (!current.PRIVORAPlayerClub.isQualifyResult)
            {
                current.PRIVORAPlayerClub.qualifyResult = dgqrw;
                current.PRIVORAPlayerClub.isQualifyResult = true;
                current.PRIVORAPlayerClub.isClinetAutoGetServerQualifyResult = false;
            }
            current.PRIVORAPlayerClub.ResetRoomID();
            PRIVORAPlayerClub.invokePushEventListeners("notifyClientQualifyEnd");
        });

        // Same handling as notifyClientQualifyEnd; only the event name raised at the end differs.
        PRIVORAPomeloManager.current.on("notifyClubQualifyOverMatch", (JsonObject jo) =>
        {
            PRIVORAQualifyResulthWrapper dgqrw = new PRIVORAQualifyResulthWrapper();
            dgqrw.unarchivePush(jo);
            //同步数据到玩家内存
            dgqrw.UpdateServerCurrentTime();

            if (!current.PRIVORAPlayerClub.isQualifyResult)
            {
                current.PRIVORAPlayerClub.qualifyResult = dgqrw;
                current.PRIVORAPlayerClub.isQualifyResult = true;
                current.PRIVORAPlayerClub.isClinetAutoGetServerQualifyResult = false;
            }
            current.PRIVORAPlayerClub.ResetRoomID();
            PRIVORAPlayerClub.invokePushEventListeners("notifyClubQualifyOverMatch");
        });

        PRIVORAPomeloManager.current.on("notifyCityPlayerInfo", (JsonObject jo) =>
        {

            PRIVORACityMatchPlayerListWrapper dgqrw = new PRIVORACityMatchPlayerListWrapper();
            dgqrw.unarchivePush(jo);
            //同步数据到玩家内存
            PRIVORAPlayerClub.cityMatchPlayerInfos = dgqrw.cityMatchPlayerInfos;

            PRIVORAPlayerClub.invokePushEventListeners("notifyCityPlayerInfo");
        });

        // Replaces the city rank data and sets rankInfoRefresh; no event name is raised for this
        // route.
        PRIVORAPomeloManager.current.on("updateCityMatchRankInfo", (JsonObject jo) =>
        {

            PRIVORACityMatchRankWrapper dgqrw = new PRIVORACityMatchRankWrapper();
            dgqrw.unarchivePush(jo);
            //同步数据到玩家内存
            PRIVORAPlayerClub.rankInfo = dgqrw.rankInfo;
            PRIVORAPlayerClub.rankInfoRefresh = true;
        });

        // Merges a partial update: an empty stored rank info takes the whole payload, otherwise
        // only the qualifyMatch and oneOnOneMatch sections present in the push replace the stored
        // ones. A push with only oneOnOneMatch leaves the stored qualifyMatch as it was.
        // rankInfoRefresh is set even when the payload has no rank info.
        PRIVORAPomeloManager.current.on("updateQualifyMatchRankInfo", (JsonObject jo) =>
        {

            PRIVORAQualifyMatchRankWrapper dgqrw = new PRIVORAQualifyMatchRankWrapper();
            dgqrw.unarchivePush(jo);
            //同步数据到玩家内存

            if (dgqrw.qualifyRankInfo != null)
            {
                if (PRIVORAPlayerClub.qualifyRankInfo == null)
                {
                    PRIVORAPlayerClub.qualifyRankInfo = dgqrw.qualifyRankInfo;
                }
                else
                {
                    if (dgqrw.qualifyRankInfo.qualifyMatch != null)
                    {
                        PRIVORAPlayerClub.qualifyRankInfo.qualifyMatch = dgqrw.qualifyRankInfo.qualifyMatch;
                    }

                    if (dgqrw.qualifyRankInfo.oneOnOneMatch != null)
                    {
                        PRIVORAPlayerClub.qualifyRankInfo.oneOnOneMatch = dgqrw.qualifyRankInfo.oneOnOneMatch;
                    }
                }
            }

            PRIVORAPlayerClub.rankInfoRefresh = true;
        });

        // Stores the list without raising any event.
        PRIVORAPomeloManager.current.on("notifyOneOnOnePlayerInfo", (JsonObject jo) =>
        {
            PRIVORAOneOnOnePlayerListWrapper dgqrw = new PRIVORAOneOnOnePlayerListWrapper();
            dgqrw.unarchivePush(jo);
            //同步数据到玩家内存
            PRIVORAPlayerClub.oneOnOnePlayerInfos = dgqrw.oneOnOnePlayerInfos;
        });
        
        // A push without pk infos is ignored entirely: neither the stored list nor any listener is
        // touched.
        PRIVORAPomeloManager.current.on("notifyOneOnOnePkInfo", (JsonObject jo) =>
        {
            PRIVORAOneOnOnePKListWrapper dgqrw = new PRIVORAOneOnOnePKListWrapper();
            dgqrw.unarchivePush(jo);
            //同步数据到玩家内存
            if (dgqrw.oneOnOnePkInfos != null)
            {
                PRIVORAPlayerClub.oneOnOnePkInfos = dgqrw.oneOnOnePkInfos;
                PRIVORAPlayerClub.invokePushEventListeners("notifyOneOnOnePkInfo");
            }
        });

        //组队赛  好友邀请入组提示
        PRIVORAPomeloManager.current.on("notifyDoubleRowInvitation", (JsonObject jo) =>
        {
            PRIVORANotifyClubDoubleRowTeamPlayerInfos fjs = new PRIVORANotifyClubDoubleRowTeamPlayerInfos();
            fjs.unarchivePush(jo);

            // The invitation is parsed first but shown only when the player is not waiting in a
            // qualify queue, is not in a room (roomId 0 or less) and the community scene is
            // current; otherwise it is dropped.
            if (PRIVORAPlayerClub.isQualifyWait || PRIVORAPlayerClub.roomId > 0 || CMM.current.CurrentSceneLevel != CMSceneLevel.PRIVORACommunity) { return; }
            PushDoubleRowInvitationBoard(fjs.doubleRowTeamInfo);
        });

        //组队赛房间成员信息
        PRIVORAPomeloManager.current.on("notifyDoubleRowRoomPlayerInfos", (JsonObject jo) =>
        {
            PRIVORANotifyClubDoubleRowTeamPlayerInfos fjs = new PRIVORANotifyClubDoubleRowTeamPlayerInfos();
            fjs.unarchivePush(jo);
            //同步数据到玩家内存
            fjs.syncToMemory();
            PRIVORAPlayerClub.invokePushEventListeners("notifyDoubleRowRoomPlayerInfos");

            PRIVORAPlayerClub.invokePushEventListeners("doubleRowRoomPlayerInfos");
            PRIVORAPlayerClub.invokePushEventListeners("doubleRowRoomPlayerInfosToFriends");
        });

        //队伍好友列表
        PRIVORAPomeloManager.current.on("notifyDoubleRowFriendList", (JsonObject jo) =>
        {
            PRIVORAGetFriendListWrapper dgfl = new PRIVORAGetFriendListWrapper();
            dgfl.unarchivePush(jo);
            //同步数据到玩家内存
            dgfl.syncToMemory();
            PRIVORAPlayerClub.invokePushEventListeners("notifyDoubleRowFriendList");
        });

        //队伍好友状态
        PRIVORAPomeloManager.current.on("notifyFriendState", (JsonObject jo) =>
        {
            PRIVORANotifyFriendStateWrapper dgfs = new PRIVORANotifyFriendStateWrapper();
            dgfs.unarchivePush(jo);
            //同步数据到玩家内存
            dgfs.syncToMemory();
            PRIVORAPlayerClub.invokePushEventListeners("notifyFriendState");
        });

        //组队赛排行榜信息
        PRIVORAPomeloManager.current.on("notifyDoubleRowGetRankListInfo", (JsonObject jo) =>
        {
            PRIVORAGetRankListInfoWrapper dgrl = new PRIVORAGetRankListInfoWrapper();
            dgrl.unarchivePush(jo);

            //同步数据到玩家内存
            dgrl.syncToMemory();
            PRIVORAPlayerClub.invokePushEventListeners("notifyDoubleRowGetRankListInfo");
            PRIVORAPlayerClub.invokePushEventListeners("doubleRowGetRankListInfo");
        });

        //组队赛比赛前的选择阵容
        PRIVORAPomeloManager.current.on("notifyDoubleRowSelectLineup", (JsonObject jo) =>
        {
            PRIVORAPlayerClub.invokePushEventListeners("notifyDoubleRowSelectLineup");
        });

        //组队赛开始比赛等待战力同步
        PRIVORAPomeloManager.current.on("notifyDoubleRowWaitMatch", (JsonObject jo) =>
        {           
            PRIVORADoubleRowBuyCardsInfo dbc = new PRIVORADoubleRowBuyCardsInfo();
            dbc.unarchivePush(jo);
            //同步数据到玩家内存
            dbc.syncToMemory();
            PRIVORAPlayerClub.invokePushEventListeners("notifyDoubleRowWaitMatch");
        });

        //组队赛战友阵容信息
        PRIVORAPomeloManager.current.on("notifyDoubleRowTeamMateLineupInfo", (JsonObject jo) =>
        {
            PRIVORADoubleRowTeamMateLineupInfo dbc = new PRIVORADoubleRowTeamMateLineupInfo();
            dbc.unarchivePush(jo);
            //同步数据到玩家内存
            dbc.syncToMemory();
            // Raises doubleRowTeamMateLineupInfo, without the notify prefix the route itself has;
            // listeners must subscribe to that name.
            PRIVORAPlayerClub.invokePushEventListeners("doubleRowTeamMateLineupInfo");
        });

        //组队赛买入球员通知
        PRIVORAPomeloManager.current.on("notifyDoubleRowBuyCardsInfo", (JsonObject jo) =>
        {
            PRIVORADoubleRowBuyCardsInfo dbc = new PRIVORADoubleRowBuyCardsInfo();
            dbc.unarchivePush(jo);
            //同步数据到玩家内存
            dbc.syncToMemory();
            PRIVORAPlayerClub.invokePushEventListeners("notifyDoubleRowBuyCardsInfo"); 
        });

        //组队赛卖出球员通知
        PRIVORAPomeloManager.current.on("notifyDoubleRowSellCardsInfo", (JsonObject jo) =>
        {
            PRIVORADoubleRowSellCardsInfo dsc = new PRIVORADoubleRowSellCardsInfo();
            dsc.unarchivePush(jo);
            //同步数据到玩家内存
            dsc.syncToMemory();
            PRIVORAPlayerClub.invokePushEventListeners("notifyDoubleRowSellCardsInfo");
        });

        //组队赛操作推送通知
        PRIVORAPomeloManager.current.on("notifyDoubleRowOperationTeamMate", (JsonObject jo) =>
        {
            PRIVORADoubleRowOperationTeamMate dop = new PRIVORADoubleRowOperationTeamMate();
            dop.unarchivePush(jo);
            //同步数据到玩家内存
            dop.syncToMemory();
            PRIVORAPlayerClub.invokePushEventListeners("notifyDoubleRowOperationTeamMate");
        });

        //比赛之前，盘选及替换对手球员之后，战友同步自己的信息
        PRIVORAPomeloManager.current.on("notifyDoubleRowCardInfo", (JsonObject jo) =>
        {
            PRIVORADoubleRowBuyCardsInfo dbci = new PRIVORADoubleRowBuyCardsInfo();
            dbci.unarchivePush(jo);
            //同步数据到玩家内存
            dbci.syncToMemory();
            PRIVORAPlayerClub.invokePushEventListeners("notifyDoubleRowCardInfo");
            PRIVORAPlayerClub.invokePushEventListeners("doubleRowOperationTeamMate");
        });

        // Chat data goes to chatManager rather than the club, then seven event names are raised,
        // one per chat event name listed, all reading the same updated chat data.
        PRIVORAPomeloManager.current.on("updateChatInfo", (JsonObject jo) =>
        {
            PRIVORAChatData chatData = new PRIVORAChatData();
            chatData.unarchivePush(jo);

            //同步数据到玩家内存
            chatManager.UpdateChatDatas(chatData);

            PRIVORAPlayerClub.invokePushEventListeners("updateChatInfo");
            PRIVORAPlayerClub.invokePushEventListeners("updateBigChatInfo");
            PRIVORAPlayerClub.invokePushEventListeners("updateLineupChatInfo");
            PRIVORAPlayerClub.invokePushEventListeners("updateMatchChatInfo");
            PRIVORAPlayerClub.invokePushEventListeners("updateMatchGameChatInfo");
            PRIVORAPlayerClub.invokePushEventListeners("doubleTeamSmallChatInfo");
            PRIVORAPlayerClub.invokePushEventListeners("doubleTeamBigChatInfo"); 
        });

        PRIVORAPomeloManager.current.on("notifyClubUpdateProhibitTime", (JsonObject jo) =>
        {
            PRIVORAUpdateProhibitTimeWrapper dgupw = new PRIVORAUpdateProhibitTimeWrapper();
            dgupw.unarchivePush(jo);
            //同步数据到玩家内存
            dgupw.syncToMemory();

            PRIVORAPlayerClub.invokePushEventListeners("notifyClubUpdateProhibitTime");
        });

        PRIVORAPomeloManager.current.on("notifyRemoveLeaseCoach", (JsonObject jo) =>
        {
            PRIVORARemoveLeaseCoach snrlc = new PRIVORARemoveLeaseCoach();
            snrlc.unarchivePush(jo);
            //同步数据到玩家内存           
            PRIVORAPlayerClub.UpdateRentCoach(snrlc);
            PRIVORAPlayerClub.invokePushEventListeners("notifyRemoveLeaseCoach");
        });

        // Red point and energy pushes refresh the UI directly through CMM instead of raising
        // events.
        PRIVORAPomeloManager.current.on("notifyClubRedPoints", (JsonObject jo) =>
        {
            PRIVORARedPointWrapper dgrpw = new PRIVORARedPointWrapper();
            dgrpw.unarchivePush(jo);

            //同步数据到玩家内存
            dgrpw.syncToMemory();
            CMM.current.ui.RefreshRedPoints();
        });

        PRIVORAPomeloManager.current.on("notifyClubAddEnery", (JsonObject jo) =>
        {
            PRIVORAClubAddEneryWrapper dgrpw = new PRIVORAClubAddEneryWrapper();
            dgrpw.unarchivePush(jo);

            //同步数据到玩家内存         
            dgrpw.syncToMemory();
            CMM.current.ui.RefreshEnergy();
        });

        //赛季积分清零通知
        PRIVORAPomeloManager.current.on("notifyClientResetQualifySeasonScore", (JsonObject jo) =>
        {
            // The season score reset is shown through the server error board with the push's code;
            // like any errorPomeloBoard_, it is destroyed by the next hideServerBusy.
            PRIVORAResetQualifySeasonScore dgupw = new PRIVORAResetQualifySeasonScore();
            dgupw.unarchivePush(jo);
            errorPomeloBoard_ = CMM.current.ui.show<PRIVORAServerErrorBoard>(
                "Prefabs/Common/", CMM.current.uiPomeloErrorBoard.gameObject.transform);
            errorPomeloBoard_.setCode(dgupw.code);

            PRIVORAPlayerClub.invokePushEventListeners("notifyClientResetQualifySeasonScore");
        });

        //PRIVORA 工单处理通知
        PRIVORAPomeloManager.current.on("notifyReport", (JsonObject jo) =>
        {
            // When UpLoadData reports that an upload is wanted for the new upLoadState, the local
            // match logs are posted through UpLoadLogs.
            PRIVORAGetUpLoadStateWrapper dgupw = new PRIVORAGetUpLoadStateWrapper();
            dgupw.unarchivePush(jo);
            //同步数据到玩家内存
            PRIVORAPlayerClub.upLoadState = dgupw.upLoadState;

            if (PRIVORAPlayerClub.UpLoadData())
            {
                UpLoadLogs();
            }
        });

        PRIVORAPomeloManager.current.on("notifyClubSevenDay", (JsonObject jo) =>
        {
            PRIVORASevenDay sevend = new PRIVORASevenDay();
            sevend.unarchivePush(jo);
            //同步数据到玩家内存
            PRIVORAPlayerClub.sevenDay = sevend.sevenDay;
        });

        //客户端反馈有了服务器回复内容
        PRIVORAPomeloManager.current.on("notifyClubSuggestionReback", (JsonObject jo) =>
        {
            // A non-empty reply is appended locally. close 1 then clears the list and sets
            // toRequestSuggestion; any other value turns on the opinion red point if it is off.
            // Example: a reply with close 0 adds one entry and lights the red point, while the
            // same reply with close 1 is added and cleared again in the same call.
            PRIVORANotifyClubSuggestionWrapper dgupw = new PRIVORANotifyClubSuggestionWrapper();
            dgupw.unarchivePush(jo);


            //有回复内容  记录, 通知客户端不要再请求NC_GetMsgList，客户端自己拼装
            if (dgupw.replyContent != string.Empty)
            {
                PRIVORASuggestionInfo info = new PRIVORASuggestionInfo();
                info.replyContent = dgupw.replyContent;
                info.time = dgupw.time;
                info.replyGm = dgupw.replyGm;
                PRIVORAPlayerClub.suggestionInfos.Add(info);
            }

            //反馈列表关闭了
            if (dgupw.close == 1)
            {
                if (PRIVORAPlayerClub.suggestionInfos != null) { PRIVORAPlayerClub.suggestionInfos.Clear(); };

                //反馈列表关闭
                PRIVORAPlayerClub.toRequestSuggestion = true;//第一次进入该界面的标志
            }
            else
            {
                //通知客户端，客户端自己去请求列表
                if (!PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.OpinionNew))
                {
                    PRIVORARedPoint[] pointInfo = PRIVORAPlayerClub.CreateRedPoint(108, 1);
                    PRIVORAPlayerClub.syncRedPoints(pointInfo);

                    //显示红点
                    CMM.current.ui.RefreshRedPoints();
                }
            }

            PRIVORAPlayerClub.invokePushEventListeners("notifyClubSuggestionReback");
        });


    }



    //提交保存比赛数据到本地
    public void submitSaveMatchData()
    {
        //生成比赛记录ID
        saveClientMatchReslutDataId();


        // 加载本地时间
        string localLogTime = loadMatchDataLogLastTime();
        // 获取当前时间
        System.DateTime dt = System.DateTime.Now;
        // Today's stamp: the year followed by the month and day padded to two digits. It only has
        // to differ between local days for the comparison below.
        string nowTime = string.Format("{0}{1}{2}", dt.Year, dt.Month.ToString().PadLeft(2, '0'), dt.Day.ToString().PadLeft(2, '0'));

        // Decides between replacing the files with a header row (first write ever, or first write
        // on a new local day) and appending without a header (same day). The stamp is saved before
        // the files are written. Example: two submits on one day give one header and both matches'
        // rows; a submit the next day deletes the file and starts over with a new header.
        bool isCreateLogFileByTime = false;

        // 第一次创建
        if (localLogTime.Equals(""))
        {
            // 保存时间
            saveMatchDataLogLastTime(nowTime);
            isCreateLogFileByTime = true;
        }
        else
        {
            // 已经创建文件
            if (localLogTime.Equals(nowTime))
            {
                isCreateLogFileByTime = false;
            }
            else
            {
                // 隔天则会新创建文件, 保存时间
                saveMatchDataLogLastTime(nowTime);
                isCreateLogFileByTime = true;
            }
        }


        // Result rows are written after the match rows, and each file is skipped when its list is
        // empty.
        saveMatchDataToFile(isCreateLogFileByTime);
        saveMatchReslutDataToFile(isCreateLogFileByTime);

        // The in-memory lists are cleared even when nothing was written, so each submit writes
        // only the matches recorded since the previous one.
        clearAllMatchDataLogs();
    }


    public void sendMatchDataToServer()
    {
        // Reads both per-account log files from persistentDataPath through getMatchDataFile, which
        // logs read errors and returns an empty string instead of throwing.
        string matchDataFileName = getSoleStr("MatchData.txt");
        string matchDataIncPath = Application.persistentDataPath + "/";
        getMatchDataFile(matchDataIncPath + matchDataFileName);

        string matchReslutDataFileName = getSoleStr("MatchReslutData.txt");
        getMatchDataFile(matchDataIncPath + matchReslutDataFileName);
    }

    // 清空所有比赛记录日志
    public void clearAllMatchDataLogs()
    {
        saveMatchData.Clear();
        saveMatchReslutData.Clear();
    }



    // 获取比赛记录的字符串
    private string getMatchDataStr(bool isCreateNew)
    {
        // Builds tab-separated text: a header of the first row's keys only when isCreateNew, then
        // one line per dictionary with its values in enumeration order, each followed by a tab.
        // Example: rows {map A, goals 2} and {map B, goals 0} with isCreateNew give "map, tab,
        // goals, tab, newline" then "A tab 2 tab newline" and "B tab 0 tab newline". Columns line
        // up only while every dictionary enumerates the same keys in the same order; an empty list
        // gives "", and the caller then skips the file.
        string matchDataStr = "";
        if (saveMatchData.Count >= 1)
        {
            // 打印标头
            if (isCreateNew)
            {
                foreach (KeyValuePair<string, string> item in saveMatchData[0])
                {
                    string key = item.Key;
                    matchDataStr += key + "\t";
                }
                matchDataStr += "\n";
            }

            // 打印内容
            for (int i = 0; i < saveMatchData.Count; i++)
            {
                Dictionary<string, string> dict = saveMatchData[i];
                foreach (KeyValuePair<string, string> item in dict)
                {
                    string key = item.Key;
                    matchDataStr += dict[key] + "\t";
                }
                matchDataStr += "\n";
            }
        }
        return matchDataStr;
    }

    // 获取比赛记录结果的字符串
    private string getMatchReslutDataStr(bool isCreateNew)
    {
        // Same layout and header rule as getMatchDataStr, built from saveMatchReslutData.
        string matchReslutDataStr = "";
        if (saveMatchReslutData.Count >= 1)
        {
            // 打印标头
            if (isCreateNew)
            {
                foreach (KeyValuePair<string, string> item in saveMatchReslutData[0])
                {
                    string key = item.Key;
                    matchReslutDataStr += key + "\t";
                }
                matchReslutDataStr += "\n";
            }

            // 打印内容
            for (int i = 0; i < saveMatchReslutData.Count; i++)
            {
                Dictionary<string, string> dict = saveMatchReslutData[i];
                foreach (KeyValuePair<string, string> item in dict)
                {
                    string key = item.Key;
                    matchReslutDataStr += dict[key] + "\t";
                }
                matchReslutDataStr += "\n";
            }
        }
        return matchReslutDataStr;
    }

    // 保存比赛记录到文件
    private void saveMatchDataToFile(bool isCreateNew)
    {
        // Empty text means there are no rows, and in that case the file is not opened at all.
        string matchDataStr = getMatchDataStr(isCreateNew);
        if (!matchDataStr.Equals(""))
        {
            string fileName = getSoleStr("MatchData.txt");
            string incPath = Application.persistentDataPath + "/";

            CreateFile(incPath, fileName, matchDataStr, isCreateNew);
        }
    }

    // 保存比赛记录结果到文件
    private void saveMatchReslutDataToFile(bool isCreateNew)
    {
        string matchReslutDataStr = getMatchReslutDataStr(isCreateNew);
        if (!matchReslutDataStr.Equals(""))
        {
            string fileName = getSoleStr("MatchReslutData.txt");
            string incPath = Application.persistentDataPath + "/";

            CreateFile(incPath, fileName, matchReslutDataStr, isCreateNew);
        }
    }

    /// <summary>
    /// Writes one block of text: with isCreateNew an existing file is deleted first, then a missing
    /// file is created and an existing one appended to. WriteLine adds a line break after the
    /// block, whose rows already end in newlines.
    /// </summary>
    private void CreateFile(string path, string name, string info, bool isCreateNew)
    {
        StreamWriter sw;

        FileInfo t = new FileInfo(path + "//" + name);
        if (isCreateNew && t.Exists)
        {
            t.Delete();
        }

        if (!t.Exists)
        {
            sw = t.CreateText();
        }
        else
        {
            sw = t.AppendText();
        }

        sw.WriteLine(info);
        sw.Close();
        sw.Dispose();

        Debug.Log(path + name);
    }

    // 获取指定文件数据
    private string getMatchDataFile(string pathfilename)
    {
        // Returns the whole file decoded with Encoding.Default, or an empty string when opening or
        // reading throws, for example when the file does not exist yet; the exception is logged
        // and not rethrown.
        string data = string.Empty;
        try
        {

            FileStream fs = System.IO.File.OpenRead(pathfilename);
            byte[] datas = new byte[fs.Length];
            fs.Read(datas, 0, datas.Length);
            fs.Close();
            data = System.Text.Encoding.Default.GetString(datas);
        }
        catch (Exception ex)
        {
            Debug.LogError("getZipFile: " + ex.ToString());
        }
        return data;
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
    /// Set by setIOSReviewTrue and not cleared in this class; while it is true, Update starts
    /// checkPushMessage roughly every two seconds.
    /// </summary>
    bool isIOSReviewPushMessage = false;
    /// <summary>
    /// Seconds accumulated since the last poll was started.
    /// </summary>
    float detalTime = 0;
    /// <summary>
    /// True while a poll coroutine is running. checkPushMessage returns at once when it is set, so
    /// slow polls never overlap, and every exit path of a running poll resets it.
    /// </summary>
    bool isCheckPushMessage = false;
    public void setIOSReviewTrue()
    {
        isIOSReviewPushMessage = true;
    }

    void Update()
    {
        #region 战斗发送公告
        if (isShowBattleNoticeBoard)
        {
            isShowBattleNoticeBoard = false;
            PushNoticeBoard();
        }
        #endregion

        #region iOS审核模式自动获取推送
        if (isIOSReviewPushMessage)
        {
            detalTime = detalTime + Time.deltaTime;
            // Starts a poll once more than two seconds have accumulated; at 60 frames per second
            // that is about every 121 frames. A poll that is still running makes the new coroutine
            // return immediately.
            if (detalTime > 2)
            {
                detalTime = 0;
                StartCoroutine(checkPushMessage());
            }
        }
        #endregion
    }

    IEnumerator checkPushMessage()
    {
        // Guard against overlapping polls; see isCheckPushMessage.
        if (isCheckPushMessage) { yield break; }
        isCheckPushMessage = true;
        PRIVORAGetIOSHttpPushMessage pushMessage = new PRIVORAGetIOSHttpPushMessage();
        // Waits for the poll request. A reply without a route means no push is pending, and only
        // the flag reset at the end runs.
        yield return StartCoroutine(pushMessage.sync());

        //轮询调用，没有推送时不打印
        if (pushMessage.param != null && pushMessage.param.routePath != null)
        {
            Debug.Log(pushMessage.param.routePath);

            // Wraps the polled data as {msg: {code: 200, msg: data}}, so the unarchivePush calls
            // below receive a push-shaped object with code 200.
            JsonObject jc = new JsonObject();
            jc["code"] = 200;
            jc["msg"] = pushMessage.param.msgData;
            JsonObject jo = new JsonObject();
            jo["msg"] = jc;

            // Same entry handling as the notifyEntryGame socket handler, except that no listeners
            // are registered afterwards and EnterPRIVORAGame is awaited, so this poll stays busy
            // until entry finishes. The route checks below are separate ifs on one routePath, so
            // at most one matches per poll.
            if (pushMessage.param.routePath == "notifyEntryGame")
            {
                if (entryGameBack)
                {
                    isCheckPushMessage = false;
                    yield break;
                };

                PRIVORAPlayerClubData pcd = new PRIVORAPlayerClubData();
                pcd.unarchivePush(jo);
                if (pcd.entryGameRet != 200)
                {
                    var loginConfirmBoard = CMM.current.ui.showPRIVORAScale<PRIVORALoginConfirmBoard>(
                        "Prefabs/Common/", CMM.current.uiStay.gameObject.transform);
                    loginConfirmBoard.setCode(pcd.entryGameRet);
                    isCheckPushMessage = false;
                    yield break;
                }
                entryGameBack = true;//已进入正常游戏进程
                //初始化时间差
                pcd.SetTimeDifference();
                // 同步道具到内存
                pcd.syncItems();
                // 同步引导状态到内存
                pcd.syncGuideStates();
                // 同步红色提示状态到内存
                pcd.syncRedPoints();
                // 同步活动状态到内存
                pcd.syncActivityStates();

                PRIVORAPlayerClub = pcd;

                // 跳转到本服首页
                yield return StartCoroutine(EnterPRIVORAGame());
            }

            // From here on, each branch repeats the matching handler in initPushEventListeners
            // step for step; a change to one path needs the same change in the other.
            if (pushMessage.param.routePath == "pomeloPushInfo")
            {
                testDatas testData = new testDatas();
                testData.unarchivePush(jo);

                //同步数据到玩家内存
                PRIVORAPlayerClub.myTestData = testData;

                PRIVORAPlayerClub.invokePushEventListeners("pomeloPushInfo");
            }

            if (pushMessage.param.routePath == "notifyClubWaitMatch")
            {
                notifyClubWaitMatch testData = new notifyClubWaitMatch();
                testData.unarchivePush(jo);
                //同步数据到玩家内存
                testData.syncToMemory();

                isShowBattleNoticeBoard = true;
            }

            if (pushMessage.param.routePath == "notifyClubEntryQualifyMatch")
            {
                notifyClubEntryQualifyMatch testData = new notifyClubEntryQualifyMatch();
                testData.unarchivePush(jo);
                //同步数据到玩家内存
                testData.syncToMemory();
                DFCGM.current.PRIVORAPlayerClub.notifyClubEntryQualifyMatch = testData;
                PRIVORAPlayerClub.invokePushEventListeners("notifyClubEntryQualifyMatch");
            }

            if (pushMessage.param.routePath == "cancelQualifySignUpRoom")
            {
                PRIVORAPlayerClub.invokePushEventListeners("cancelQualifySignUpRoom");
            }

            if (pushMessage.param.routePath == "notifyClubQualifyChangeStage")
            {

                PRIVORAGetQualifyingInfoWrapper dgqiw = new PRIVORAGetQualifyingInfoWrapper();
                dgqiw.unarchivePush(jo);
                //同步数据到玩家内存
                dgqiw.syncToMemory();

                PRIVORAPlayerClub.invokePushEventListeners("notifyClubQualifyChangeStage");
            }

            if (pushMessage.param.routePath == "notifyVistorOffline")
            {
                PRIVORAPreventionOfAddiction dpoa = new PRIVORAPreventionOfAddiction();
                dpoa.unarchivePush(jo);

                errorPomeloBoard_ = CMM.current.ui.show<PRIVORAServerErrorBoard>(
                    "Prefabs/Common/", CMM.current.uiPomeloErrorBoard.gameObject.transform);
                errorPomeloBoard_.setCode(dpoa.msg);

                PRIVORAPlayerClub.invokePushEventListeners("notifyVistorOffline");
            }

            if (pushMessage.param.routePath == "notifyClientQualifyEnd")
            {
                PRIVORAQualifyResulthWrapper dgqrw = new PRIVORAQualifyResulthWrapper();
                dgqrw.unarchivePush(jo);
                //同步数据到玩家内存
                dgqrw.UpdateServerCurrentTime();

                if (!DFCGM.current.PRIVORAPlayerClub.isQualifyResult)
                {
                    DFCGM.current.PRIVORAPlayerClub.qualifyResult = dgqrw;
                    DFCGM.current.PRIVORAPlayerClub.isQualifyResult = true;
                    DFCGM.current.PRIVORAPlayerClub.isClinetAutoGetServerQualifyResult = false;
                }
                DFCGM.current.PRIVORAPlayerClub.ResetRoomID();
                PRIVORAPlayerClub.invokePushEventListeners("notifyClientQualifyEnd");
            }

            if (pushMessage.param.routePath == "notifyClubQualifyOverMatch")
            {
                PRIVORAQualifyResulthWrapper dgqrw = new PRIVORAQualifyResulthWrapper();
                dgqrw.unarchivePush(jo);
                //同步数据到玩家内存
                dgqrw.UpdateServerCurrentTime();

                if (!DFCGM.current.PRIVORAPlayerClub.isQualifyResult)
                {
                    DFCGM.current.PRIVORAPlayerClub.qualifyResult = dgqrw;
                    DFCGM.current.PRIVORAPlayerClub.isQualifyResult = true;
                    DFCGM.current.PRIVORAPlayerClub.isClinetAutoGetServerQualifyResult = false;
                }
                DFCGM.current.PRIVORAPlayerClub.ResetRoomID();
                PRIVORAPlayerClub.invokePushEventListeners("notifyClubQualifyOverMatch");
            }

            //组队赛  好友邀请入组提示
            if (pushMessage.param.routePath == "notifyDoubleRowInvitation")
            {
                PRIVORANotifyClubDoubleRowTeamPlayerInfos fjs = new PRIVORANotifyClubDoubleRowTeamPlayerInfos();
                fjs.unarchivePush(jo);

                // Empty then-branch: the invitation is dropped under the same conditions as the
                // socket handler's early return.
                if (PRIVORAPlayerClub.isQualifyWait || PRIVORAPlayerClub.roomId > 0 || CMM.current.CurrentSceneLevel != CMSceneLevel.PRIVORACommunity) { }
                else
                {
                    PushDoubleRowInvitationBoard(fjs.doubleRowTeamInfo);
                }
            }

            //组队赛房间成员信息
            if (pushMessage.param.routePath == "notifyDoubleRowRoomPlayerInfos")
            {
                PRIVORANotifyClubDoubleRowTeamPlayerInfos fjs = new PRIVORANotifyClubDoubleRowTeamPlayerInfos();
                fjs.unarchivePush(jo);
                //同步数据到玩家内存
                fjs.syncToMemory();
                PRIVORAPlayerClub.invokePushEventListeners("notifyDoubleRowRoomPlayerInfos");
                PRIVORAPlayerClub.invokePushEventListeners("doubleRowRoomPlayerInfos");
                PRIVORAPlayerClub.invokePushEventListeners("doubleRowRoomPlayerInfosToFriends");
            }

            //队伍好友列表
            if (pushMessage.param.routePath == "notifyDoubleRowFriendList")
            {
                PRIVORAGetFriendListWrapper dgfl = new PRIVORAGetFriendListWrapper();
                dgfl.unarchivePush(jo);
                //同步数据到玩家内存
                dgfl.syncToMemory();
                PRIVORAPlayerClub.invokePushEventListeners("notifyDoubleRowFriendList");
            }

            //队伍好友状态
            if (pushMessage.param.routePath == "notifyFriendState")
            {
                PRIVORANotifyFriendStateWrapper dgfs = new PRIVORANotifyFriendStateWrapper();
                dgfs.unarchivePush(jo);
                //同步数据到玩家内存
                dgfs.syncToMemory();
                PRIVORAPlayerClub.invokePushEventListeners("notifyFriendState");
            }

            //组队赛排行榜信息
            if (pushMessage.param.routePath == "notifyDoubleRowGetRankListInfo")
            {
                PRIVORAGetRankListInfoWrapper dgrl = new PRIVORAGetRankListInfoWrapper();
                dgrl.unarchivePush(jo);

                //同步数据到玩家内存
                dgrl.syncToMemory();
                PRIVORAPlayerClub.invokePushEventListeners("notifyDoubleRowGetRankListInfo");
                PRIVORAPlayerClub.invokePushEventListeners("doubleRowGetRankListInfo");
            }

            //组队赛比赛前的选择阵容
            if (pushMessage.param.routePath == "notifyDoubleRowSelectLineup")
            {
                PRIVORAPlayerClub.invokePushEventListeners("notifyDoubleRowSelectLineup");
            }

            //组队赛开始比赛等待战力同步
            if (pushMessage.param.routePath == "notifyDoubleRowWaitMatch")
            {
                PRIVORADoubleRowBuyCardsInfo dbc = new PRIVORADoubleRowBuyCardsInfo();
                dbc.unarchivePush(jo);
                //同步数据到玩家内存
                dbc.syncToMemory();
                PRIVORAPlayerClub.invokePushEventListeners("notifyDoubleRowWaitMatch");
            }

            //组队赛战友阵容信息
            if (pushMessage.param.routePath == "notifyDoubleRowTeamMateLineupInfo")
            {
                PRIVORADoubleRowTeamMateLineupInfo dbc = new PRIVORADoubleRowTeamMateLineupInfo();
                dbc.unarchivePush(jo);
                //同步数据到玩家内存
                dbc.syncToMemory();
                PRIVORAPlayerClub.invokePushEventListeners("doubleRowTeamMateLineupInfo");
            }

            //组队赛买入球员通知
            if (pushMessage.param.routePath == "notifyDoubleRowBuyCardsInfo")
            {
                PRIVORADoubleRowBuyCardsInfo dbc = new PRIVORADoubleRowBuyCardsInfo();
                dbc.unarchivePush(jo);
                //同步数据到玩家内存
                dbc.syncToMemory();
                PRIVORAPlayerClub.invokePushEventListeners("notifyDoubleRowBuyCardsInfo");
            }

            //组队赛卖出球员通知
            if (pushMessage.param.routePath == "notifyDoubleRowSellCardsInfo")
            {
                PRIVORADoubleRowSellCardsInfo dsc = new PRIVORADoubleRowSellCardsInfo();
                dsc.unarchivePush(jo);
                //同步数据到玩家内存
                dsc.syncToMemory();
                PRIVORAPlayerClub.invokePushEventListeners("notifyDoubleRowSellCardsInfo");
            }

            //组队赛操作推送通知
            if (pushMessage.param.routePath == "notifyDoubleRowOperationTeamMate")
            {
                PRIVORADoubleRowOperationTeamMate dop = new PRIVORADoubleRowOperationTeamMate();
                dop.unarchivePush(jo);
                //同步数据到玩家内存
                dop.syncToMemory();
                PRIVORAPlayerClub.invokePushEventListeners("notifyDoubleRowOperationTeamMate");
            }

            //比赛之前，盘选及替换对手球员之后，战友同步自己的信息
            if (pushMessage.param.routePath == "notifyDoubleRowCardInfo")
            {
                PRIVORADoubleRowBuyCardsInfo dbci = new PRIVORADoubleRowBuyCardsInfo();
                dbci.unarchivePush(jo);
                //同步数据到玩家内存
                dbci.syncToMemory();
                PRIVORAPlayerClub.invokePushEventListeners("notifyDoubleRowCardInfo");
                PRIVORAPlayerClub.invokePushEventListeners("doubleRowOperationTeamMate");
            }

            // 聊天通知
            if (pushMessage.param.routePath == "updateChatInfo")
            {
                PRIVORAChatData chatData = new PRIVORAChatData();
                chatData.unarchivePush(jo);

                //同步数据到玩家内存
                chatManager.UpdateChatDatas(chatData);

                PRIVORAPlayerClub.invokePushEventListeners("updateChatInfo");
                PRIVORAPlayerClub.invokePushEventListeners("updateBigChatInfo");
                PRIVORAPlayerClub.invokePushEventListeners("updateLineupChatInfo");
                PRIVORAPlayerClub.invokePushEventListeners("updateMatchChatInfo");
                PRIVORAPlayerClub.invokePushEventListeners("updateMatchGameChatInfo");
                PRIVORAPlayerClub.invokePushEventListeners("doubleTeamSmallChatInfo");
                PRIVORAPlayerClub.invokePushEventListeners("doubleTeamBigChatInfo");
            }

            if (pushMessage.param.routePath == "notifyClubUpdateProhibitTime")
            {

                PRIVORAUpdateProhibitTimeWrapper dgupw = new PRIVORAUpdateProhibitTimeWrapper();
                dgupw.unarchivePush(jo);
                //同步数据到玩家内存
                dgupw.syncToMemory();

                PRIVORAPlayerClub.invokePushEventListeners("notifyClubUpdateProhibitTime");
            }

            if (pushMessage.param.routePath == "notifyRemoveLeaseCoach")
            {
                PRIVORARemoveLeaseCoach snrlc = new PRIVORARemoveLeaseCoach();
                snrlc.unarchivePush(jo);
                //同步数据到玩家内存
                PRIVORAPlayerClub.UpdateRentCoach(snrlc);
                PRIVORAPlayerClub.invokePushEventListeners("notifyRemoveLeaseCoach");
            }


            if (pushMessage.param.routePath == "notifyClubRedPoints")
            {

                PRIVORARedPointWrapper dgrpw = new PRIVORARedPointWrapper();
                dgrpw.unarchivePush(jo);

                //同步数据到玩家内存
                dgrpw.syncToMemory();
                CMM.current.ui.RefreshRedPoints();
            }

            if (pushMessage.param.routePath == "notifyClubAddEnery")
            {

                PRIVORAClubAddEneryWrapper dgrpw = new PRIVORAClubAddEneryWrapper();
                dgrpw.unarchivePush(jo);

                //同步数据到玩家内存
                dgrpw.syncToMemory();
                CMM.current.ui.RefreshEnergy();
            }

            //赛季积分清零通知
            if (pushMessage.param.routePath == "notifyClientResetQualifySeasonScore")
            {
                PRIVORAResetQualifySeasonScore dgupw = new PRIVORAResetQualifySeasonScore();
                dgupw.unarchivePush(jo);
                errorPomeloBoard_ = CMM.current.ui.show<PRIVORAServerErrorBoard>(
                    "Prefabs/Common/", CMM.current.uiPomeloErrorBoard.gameObject.transform);
                errorPomeloBoard_.setCode(dgupw.code);

                PRIVORAPlayerClub.invokePushEventListeners("notifyClientResetQualifySeasonScore");
            }

            //PRIVORA 工单处理通知
            if (pushMessage.param.routePath == "notifyReport")
            {
                PRIVORAGetUpLoadStateWrapper dgupw = new PRIVORAGetUpLoadStateWrapper();
                dgupw.unarchivePush(jo);
                //同步数据到玩家内存
                PRIVORAPlayerClub.upLoadState = dgupw.upLoadState;

                if (PRIVORAPlayerClub.UpLoadData())
                {
                    UpLoadLogs();
                }
            }


            if (pushMessage.param.routePath == "notifyClubSevenDay")
            {
                PRIVORASevenDay sevend = new PRIVORASevenDay();
                sevend.unarchivePush(jo);
                //同步数据到玩家内存
                PRIVORAPlayerClub.sevenDay = sevend.sevenDay;
            }


            //客户端反馈有了服务器回复内容
            if (pushMessage.param.routePath == "notifyClubSuggestionReback")
            {
                PRIVORANotifyClubSuggestionWrapper dgupw = new PRIVORANotifyClubSuggestionWrapper();
                dgupw.unarchivePush(jo);


                //有回复内容  记录, 通知客户端不要再请求NC_GetMsgList，客户端自己拼装
                if (dgupw.replyContent != string.Empty)
                {
                    PRIVORASuggestionInfo info = new PRIVORASuggestionInfo();
                    info.replyContent = dgupw.replyContent;
                    info.time = dgupw.time;
                    info.replyGm = dgupw.replyGm;
                    PRIVORAPlayerClub.suggestionInfos.Add(info);
                }

                //反馈列表关闭了
                if (dgupw.close == 1)
                {
                    if (PRIVORAPlayerClub.suggestionInfos != null) { PRIVORAPlayerClub.suggestionInfos.Clear(); };

                    //反馈列表关闭
                    PRIVORAPlayerClub.toRequestSuggestion = true;//第一次进入该界面的标志
                }
                else
                {
                    //通知客户端，客户端自己去请求列表
                    if (!PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.OpinionNew))
                    {
                        PRIVORARedPoint[] pointInfo = PRIVORAPlayerClub.CreateRedPoint(108, 1);
                        PRIVORAPlayerClub.syncRedPoints(pointInfo);

                        //显示红点
                        CMM.current.ui.RefreshRedPoints();
                    }
                }

                PRIVORAPlayerClub.invokePushEventListeners("notifyClubSuggestionReback");
            }
        }
        isCheckPushMessage = false;
    }

    /// <summary>
    /// Posts both per-account log files as one body, match data and result data joined by "&amp;";
    /// a missing file contributes an empty string. On a non-null reply code, SetUpLoadState tells
    /// the server the upload is done.
    /// </summary>
    public void UpLoadLogs()
    {
        //把本地的 对战数据 和对战结果数据 整理成txt 然后一起请求上传给服务器
        string matchDataFileName = getSoleStr("MatchData.txt");
        string matchDataIncPath = Application.persistentDataPath + "/";
        string matchdataStr = getMatchDataFile(matchDataIncPath + matchDataFileName);

        string matchReslutDataFileName = getSoleStr("MatchReslutData.txt");
        string matchReslutDataIncPath = Application.persistentDataPath + "/";
        string matchReslutdataStr = getMatchDataFile(matchReslutDataIncPath + matchReslutDataFileName);

        string allLogStr = matchdataStr + "&" + matchReslutdataStr;
        HttpTool.Instance.Post("methodName", allLogStr, UploadMatchDataCallBack);
    }

    private void UploadMatchDataCallBack(string code)
    {
        // Any non-null code counts as delivered; null skips the server update, so upLoadState
        // stays as it was.
        if (code != null)
        {
            StartCoroutine(SetUpLoadState());
        }

    }

    // 通知服务器日志已上传
    private IEnumerator SetUpLoadState()
    {
        // upLoadState 1 is sent to the server, and only when the server reports no error is the
        // local state set to 0.
        PRIVORASetUpLoadStateWrapper dsulsw = new PRIVORASetUpLoadStateWrapper();
        dsulsw.upLoadState = 1;
        yield return StartCoroutine(dsulsw.sync());

        if (dsulsw.hasServerError) { yield break; }
        //同步数据到玩家内存
        PRIVORAPlayerClub.upLoadState = 0;
    }


    //获取阵容
    public IEnumerator IEGetLineupFromServer()
    {
        // Fetches only when the club's toServer check passes. The request is for the club's
        // current matchType, its data is synced only when no server error is reported, and the
        // caller resumes after the end of that frame.
        if (DFCGM.current.PRIVORAPlayerClub.toServer())
        {
            PRIVORAGetLineupDataWrapper ignw = new PRIVORAGetLineupDataWrapper();
            ignw.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
            yield return StartCoroutine(ignw.sync());
            if (ignw.hasServerError) { yield break; }
            //同步数据到玩家内存
            ignw.syncToMemory();
            yield return new WaitForEndOfFrame();
        }
    }



    //买入卡牌
    public bool isIEDFCbuyCardstWrapperError = false;
    public IEnumerator IEDFCbuyCardstWrapper(int[] cardIds)
    {
        // Reset on every call so callers can read it after the coroutine finishes: true means the
        // server rejected the purchase and nothing was synced.
        isIEDFCbuyCardstWrapperError = false;
        DFCbuyCardstWrapper dbc = new DFCbuyCardstWrapper();
        dbc.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
        dbc.cardIds = cardIds;//C#数组机制限定不能简写
        yield return StartCoroutine(dbc.sync());
        if (dbc.hasServerError) { isIEDFCbuyCardstWrapperError = true; yield break; }
        //同步数据到玩家内存
        dbc.syncToMemory();
    }


    //可能存在服务器的内容需要优先提示
    private void PushNoticeBoard()
    {
        // Chooses the board by the club's waitMatchType. Cup, Society, Friendly and CupDoubleRow
        // open the match start notice in uiStay unless one is already there; Society first closes
        // an open guild info board, and Friendly an open qualify friendly board. Practice, Cup3
        // and any other value show a match type error box; placing the default label before
        // CupDoubleRow does not change which case matches.
        PRIVORAGameMatchType matchType = PRIVORAPlayerClub.waitMatchType;
        switch (matchType)
        {
            case PRIVORAGameMatchType.Cup:
                if (CMM.current.uiStay.transform.GetComponentInChildren<PRIVORAMatchStartNoticeBoard>() == null)
                {
                    CMM.current.ui.show<PRIVORAMatchStartNoticeBoard>("Prefabs/UI/Lineup/", CMM.current.uiStay.transform);
                }
                break;
            case PRIVORAGameMatchType.Society:
                PRIVORAGuildInfoBoard guildInfoBoard = CMM.current.ui.transform.GetComponentInChildren<PRIVORAGuildInfoBoard>();
                if (guildInfoBoard != null)
                {
                    guildInfoBoard.transform.PRIVORAClose(true);
                }
                if (CMM.current.uiStay.transform.GetComponentInChildren<PRIVORAMatchStartNoticeBoard>() == null)
                {
                    CMM.current.ui.show<PRIVORAMatchStartNoticeBoard>("Prefabs/UI/Lineup/", CMM.current.uiStay.transform);
                }
                break;
            case PRIVORAGameMatchType.Friendly:
                PRIVORAQualifyFriendlyBoard qualifyFriendlyBoard = CMM.current.ui.transform.GetComponentInChildren<PRIVORAQualifyFriendlyBoard>();
                if (qualifyFriendlyBoard != null)
                {
                    qualifyFriendlyBoard.transform.PRIVORAClose(true);
                }
                if (CMM.current.uiStay.transform.GetComponentInChildren<PRIVORAMatchStartNoticeBoard>() == null)
                {
                    CMM.current.ui.show<PRIVORAMatchStartNoticeBoard>("Prefabs/UI/Lineup/", CMM.current.uiStay.transform);
                }
                break;
            case PRIVORAGameMatchType.Practice:
            case PRIVORAGameMatchType.Cup3:
            default:
                CMM.current.ui.showPRIVORAScale<PRIVORAOnlyConfirmBoard>("Prefabs/Common/", string.Format(DFCI.DFClocalize("开启比赛失败，比赛类型错误！")), "");
                break;
            case PRIVORAGameMatchType.CupDoubleRow:
                if (CMM.current.uiStay.transform.GetComponentInChildren<PRIVORAMatchStartNoticeBoard>() == null)
                {
                    CMM.current.ui.show<PRIVORAMatchStartNoticeBoard>("Prefabs/UI/Lineup/", CMM.current.uiStay.transform);
                }
                break;
        }
    }

    //组队赛好友邀请对话框
    void PushDoubleRowInvitationBoard(PRIVORADoubleRowTeamInfo info)
    {
        // Reuses an invitation board already in uiStay, so a second invitation replaces its data
        // instead of stacking another board.
        PRIVORADoubleRowInvitationBoard doubleRowInvitationBoard =
            CMM.current.uiStay.transform.GetComponentInChildren<PRIVORADoubleRowInvitationBoard>();
        if (doubleRowInvitationBoard == null)
        {
            CMM.current.ui.show<PRIVORADoubleRowInvitationBoard>(
                "Prefabs/UI/DoubleRow/",
                CMM.current.uiStay.gameObject.transform).loadData(info);
        }
        else
        {
            doubleRowInvitationBoard.loadData(info);
        }

    }

    //单排赛设置额外参数
    public PRIVORARandomAttrs getPracticeFetters(PRIVORARandomAttrs matchAttrs, int[] cardStartIds, PRIVORACard[] cards, bool fetterOpen)
    {
        // With fetters off, both fetter arrays are stripped from existing attrs and those attrs
        // are returned, possibly null, without reading the cards.
        if (!fetterOpen)
        {
            if (matchAttrs != null)
            {
                matchAttrs.fetterIds = null;
                matchAttrs.realFetterIds = null;
            }
            return matchAttrs;
        }

        // A.用户首发可以激活的装备羁绊， 只限盔甲类的 核心装备
        tempCoreGameArmorsFetters.Clear();
        // Step A: for each starting card id, find the card and collect its equipped core game
        // armors that carry a fetterId, grouped as fetterId to armor ids. Items with id 0 or less
        // are skipped; the armor entity is built from the item's itemId and its own id is stored.
        // A starting id with no card is only logged.
        foreach (var cardId in cardStartIds)// 阵容牌Id：B
        {
            // FirstOrDefault scans the card array for each starting id, so the cost grows with
            // starting cards times cards.
            var card = cards.FirstOrDefault(a => a.id == cardId);
            if (card != null && card.coreGameItems != null && card.coreGameItems.Length > 0)
            {
                foreach (var item in card.coreGameItems)
                {
                    if (item.id > 0 && item.itemType == PRIVORAClassType.PRIVORACoreGameArmor)
                    {
                        PRIVORACoreGameArmor cga = PRIVORAEntityFactory.create(item.itemType, item.itemId) as PRIVORACoreGameArmor;
                        if (cga != null && cga.fetterId > 0) //核心装备：
                        {
                            if (!tempCoreGameArmorsFetters.ContainsKey(cga.fetterId))
                            {
                                List<int> el = new List<int>();
                                el.Add(cga.id);
                                tempCoreGameArmorsFetters.Add(cga.fetterId, el);
                            }
                            else
                            {
                                tempCoreGameArmorsFetters[cga.fetterId].Add(cga.id);
                            }
                        }
                    }
                }
            }
            else if (card == null)
            {
                Debug.Log("<color=red> " + cardId + " is not exist !!!!!!</color>");
            }
        }

        List<ServerCardFetter> temp_fetters = new List<ServerCardFetter>();
        // Steps C and D for every fetter in the table: the starting cards in its cardIdGroup, each
        // counted once, plus the armors grouped under its id. A fetter with at least one of either
        // becomes a ServerCardFetter whose id and fetterId are both the fetter id.
        PRIVORACardFetter[] cardFetters = PRIVORAEntityFactory.createBySource<PRIVORACardFetter>();
        foreach (PRIVORACardFetter cardFetter in cardFetters)
        {

            // C.跟首发球员相关的牌组 B
            tempFetters.Clear();
            foreach (var cardId in cardStartIds)
            {
                if (cardFetter.cardIdGroup.Contains(cardId))
                {
                    if (!tempFetters.Contains(cardId))
                        tempFetters.Add(cardId);
                }
            }


            // D.自身身上相关装备阵容
            // A + c 符合羁绊激活条件 组合成 前台 FetterInfo 结构。
            int lineupCount = tempFetters.Count;
            // 判断装备羁绊是否激活
            if (tempCoreGameArmorsFetters.ContainsKey(cardFetter.id))
            {
                lineupCount += tempCoreGameArmorsFetters[cardFetter.id].Count;
            }
            // Example: starting ids 11 and 12, fetter 5 with group {11, 13}, and card 12 wearing
            // armor 70 with fetterId 5 give cardIds [11], coreGameArmor [70] and a count of 2, so
            // fetter 5 is added. A fetter whose group holds none of the starting ids and that has
            // no matching armor counts 0 and is left out.
            if (lineupCount > 0)
            {
                ServerCardFetter serverFetters = new ServerCardFetter();
                serverFetters.id = cardFetter.id;
                serverFetters.fetterId = cardFetter.id;
                serverFetters.cardIds = tempFetters.ToArray();

                //能发动的核心装备缓存。
                if (tempCoreGameArmorsFetters.ContainsKey(cardFetter.id))
                {
                    serverFetters.coreGameArmor = tempCoreGameArmorsFetters[cardFetter.id].ToArray();
                }
                else
                {
                    // Fetters without armor share the single emptyArr instance, so readers must
                    // not modify that array.
                    serverFetters.coreGameArmor = emptyArr;
                }

                temp_fetters.Add(serverFetters);
            }
        }

        // Null attrs get a new object so the computed fetters are always returned;
        // initServerFetters then runs on the filled fetterIds.
        if (matchAttrs == null)
        {
            matchAttrs = new PRIVORARandomAttrs();
        }


        matchAttrs.fetterIds = temp_fetters.ToArray();
        matchAttrs.initServerFetters();
        return matchAttrs;
    }

    /// <summary>
    /// Scratch collections that getPracticeFetters clears and refills on each call; their contents
    /// are only meaningful during that call.
    /// </summary>
    List<int> tempFetters = new List<int>();
    Dictionary<int, List<int>> tempCoreGameArmorsFetters = new Dictionary<int, List<int>>();
    int[] emptyArr = new int[0];

    /// <summary>
    /// 切换账号
    /// </summary>
    public void changeAccount()
    {
        // Order matters: pending messages are cleared before the manual disconnect, then the logon
        // scene is requested and the login flags are reset; voice is shut down last.
        CMM.current.isPRIVORAChangeAccount = true;
        PRIVORAPomeloManager.current.ClearAllMessage();
        PRIVORAPomeloManager.current.DisconnectByManual();//需要在清理消息结束完手动
        CMM.current.LoadSceneLevel(CMSceneLevel.Logon);
        resetLastShowBoard();
        CMM.current.isLogined = false;
        CMM.current.isLoginBox = true;
        CMM.current.isSwitch = true;
        GMEManager.current.Uninit();//退出GME
    }

    /// <summary>
    /// 重置上次显示的界面
    /// </summary>
    public void resetLastShowBoard()
    {
        lastShowBoard = null;
        needShowBoard = false;
    }

    #region 连接服务器本服

    // 检测是否已经连接游戏服务器
    public bool getConnectGateState()
    {
        return PRIVORAPomeloManager.current.isConnectGateOK;
    }

    #endregion 连接服务器本服

    #region 保存比赛记录到本地

    //定义一个集合 用来保存 每一场比赛的 关键数据
    public List<Dictionary<string, string>> saveMatchData;

    //定义一个集合 用来保存 每一场比赛的结果数据
    public List<Dictionary<string, string>> saveMatchReslutData;

    #endregion 保存比赛记录到本地

    #region New Data!!!!!!!

    /// <summary>
    /// Maps the failure to a code by exact exception type: TimeoutException gives 475,
    /// SocketException 476, the Pomelo server exception its own Code, and anything else 4000. A
    /// subclass of one of these types does not match exactly and also gets 4000.
    /// </summary>
    private void OnPomeloError(PRIVORAPomeloMessage msg, Exception ex)
    {
        Debug.Log(string.Format("<color=yellow> DFCGM::OnPomeloError:{0}, {1}</color>",
            msg != null ? msg.ToString() : "", ex.ToString()));
        // Any error cancels the pending busy board and destroys any error board still open, so
        // only a board shown at the end of this call remains.
        hideServerBusy();
        int code = 0;
        Type exceptionType = ex.GetType();
        if (exceptionType == typeof(System.TimeoutException))
        {
            code = 475;
        }
        else if (exceptionType == typeof(System.Net.Sockets.SocketException))
        {
            code = 476;
        }
        else if (exceptionType == typeof(PRIVORAPomeloServerException))
        {
            PRIVORAPomeloServerException privoraPomeloServerException = (PRIVORAPomeloServerException)ex;
            code = privoraPomeloServerException.Code;//code good.
        }
        else
        {
            code = 4000;//unknown error
        }

        //阵容错误清除一键换装状态
        if (PRIVORAPlayerClub != null)
        {
            // Lineup operation flags are cleared on every error, so a failed request does not
            // leave an armor change, lineup load or one-key action marked as running.
            PRIVORAPlayerClub.isExeIEchangeAllArmor = false;
            PRIVORAPlayerClub.isLineupLoadData = false;
            PRIVORAPlayerClub.isOneKeyExe = false;
        }

        // 3509 asks for the lineup to be fetched from the server again but still shows the error
        // board below.
        if (code == 3509 && PRIVORAPlayerClub != null)
        {
            PRIVORAPlayerClub.isClinetLineupErrorTryGetServerData = true;
        }

        // 30006 drops the queued error and response messages, then still shows the board.
        if (code == 30006)//用户未登录  页面跳转时的 并发服务端的更新请求   
        {
            PRIVORAPomeloManager.current.ClearErrorAndResponseMessage();
        }

        //后台离线,阵容超出限制, 发包收到3508,清除错误发包记录,重新进入游戏
        if (code == 30014 || code == 3508)
        {
            // 30014 and 3508 clear the queued messages and request a lineup reload, and return
            // without showing any board.
            PRIVORAPomeloManager.current.ClearErrorAndResponseMessage();
            if (PRIVORAPlayerClub != null)
            {
                PRIVORAPlayerClub.isClinetLineupErrorTryGetServerData = true;//阵容错误，需要重新拉取服务器数据
            }
            return;
        }

        // 3043 is silent too: queued messages are cleared and, unless a qualify result is already
        // held, isClinetAutoGetServerQualifyResult is set.
        if (code == 3043)
        {
            PRIVORAPomeloManager.current.ClearErrorAndResponseMessage();
            if (PRIVORAPlayerClub != null && !PRIVORAPlayerClub.isQualifyResult)
            {
                PRIVORAPlayerClub.isClinetAutoGetServerQualifyResult = true;
            }
            return;
        }

        //接口展示错误标识界面
        errorPomeloBoard_ = CMM.current.ui.show<PRIVORAServerErrorBoard>(
            "Prefabs/Common/", CMM.current.uiPomeloErrorBoard.gameObject.transform);
        errorPomeloBoard_.setCode(code);
    }

    /// <summary>
    /// A disconnect always shows code 400, after the busy board and any earlier error board have
    /// been removed.
    /// </summary>
    private void OnPomeloDisconnect(PRIVORAPomeloMessage msg)
    {
        hideServerBusy();
        int code = 400;
        //接口展示错误标识界面
        errorPomeloBoard_ = CMM.current.ui.show<PRIVORAServerErrorBoard>(
            "Prefabs/Common/", CMM.current.uiPomeloErrorBoard.gameObject.transform);
        errorPomeloBoard_.setCode(code);
    }



    /// <summary>
    /// Public entry point that runs notifyClubEntryQualifyMatch as a coroutine on this manager,
    /// including the listener re-registration.
    /// </summary>
    public void reConnectToGameServer()
    {
        StartCoroutine(this.notifyClubEntryQualifyMatch());
    }

    /// <summary>
    /// 游戏切换到后台后从后台返回前台，连接服务器状态变成已连接时的回调
    /// </summary>
    /// <param name="msg"></param>
    private void OnPomeloCheckConnected(PRIVORAPomeloMessage msg)
    {
        // Unlike reConnectToGameServer, this path only resends the entry request; listeners are
        // not registered again.
        StartCoroutine(reNotifyClubEntryQualifyMatch());
    }

    private void OnPomeloRequested(PRIVORAPomeloMessage msg)
    {
        // Requests on the getIOSHttpPushMessage route never schedule the busy board. Other
        // requests schedule displayServerBusy one second later, which any response or error
        // cancels through hideServerBusy. Example: a reply after 0.4 s shows nothing, while one
        // after 1.5 s shows the board for about 0.5 s.
        if (msg.route == "game.playerHandler.getIOSHttpPushMessage")
        {
            return;
        }
        Invoke(invokeDisplayServerBusy, displayServerBusyDuration);
    }

    private void OnPomeloResponsed(PRIVORAPomeloMessage msg)
    {
        hideServerBusy();
    }

    #endregion New Data!!!!!!!

    #region ServerBusy

    /// <summary>
    /// Invoke and CancelInvoke find the methods by these strings, so they must match the names
    /// displayServerBusy and displayServerBusyTimeOut exactly; renaming a method without updating
    /// its string stops the busy board without any error.
    /// </summary>
    private const float displayServerBusyDuration = 1.0f;
    private const string invokeDisplayServerBusy = "displayServerBusy";
    private const float displayServerBusyTimeOutDuration = 15.0f;
    private const string invokeDisplayServerBusyTimeOut = "displayServerBusyTimeOut";
    /// <summary>
    /// At most one busy board exists at a time; hideServerBusy destroys it and nulls this field.
    /// </summary>
    private ServerBusyBoard busyBoard_;
    private PRIVORAServerErrorBoard errorBoard_;
    /// <summary>
    /// The most recent server error board opened by this class. The next hideServerBusy destroys
    /// it, so a successful response closes an error board that is still showing.
    /// </summary>
    private PRIVORAServerErrorBoard errorPomeloBoard_;
    /// <summary>
    /// While true, the busy board is not shown when the Logon scene is current.
    /// </summary>
    public bool b_isLogonServerBusy_ = false;//是否是登录界面上的等待

    private void displayServerBusy()
    {
        // Returns early when a board is already up, so repeated scheduled calls never stack
        // boards; once a board is shown, a 15 second timeout is armed.
        if (busyBoard_ == null)
        {
            if (CMM.current.CurrentSceneLevel == CMSceneLevel.Logon && b_isLogonServerBusy_)
            {
                return;
            }
            busyBoard_ = CMM.current.ui.show<ServerBusyBoard>(
                CMM.current.uiStay.gameObject.transform);
            Invoke(invokeDisplayServerBusyTimeOut, displayServerBusyTimeOutDuration);
        }
    }

    /// <summary>
    /// Fires when no response or error arrived within 15 s of the board appearing, about 16 s after
    /// the request, and replaces the busy board with error code 300.
    /// </summary>
    private void displayServerBusyTimeOut()
    {
        hideServerBusy();
        int code = 300;
        //接口展示错误标识界面
        errorPomeloBoard_ = CMM.current.ui.show<PRIVORAServerErrorBoard>(
            "Prefabs/Common/", CMM.current.uiPomeloErrorBoard.gameObject.transform);
        errorPomeloBoard_.setCode(code);
    }

    /// <summary>
    /// Both pending invokes are cancelled before any board is destroyed, so neither can fire after
    /// a response; DestroyImmediate removes the boards within the same frame.
    /// </summary>
    private void hideServerBusy()
    {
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
            GameObject.DestroyImmediate(busyBoard_.gameObject);
            busyBoard_ = null;
        }

        if (errorBoard_ != null)
        {
            GameObject.DestroyImmediate(errorBoard_.gameObject);
            errorBoard_ = null;
        }

        if (errorPomeloBoard_ != null)
        {
            GameObject.DestroyImmediate(errorPomeloBoard_.gameObject);
            errorPomeloBoard_ = null;
        }
    }

    #endregion ServerBusy

    #region 连接服务器的登录的数据请求

    //对本服请求的注册
    public IEnumerator entry(string uid, string deviceId)
    {
        // Sends the entry request and then raises reStoreGame whatever the server answered; with
        // PRIVORAPlayerClub still null that call throws NullReferenceException.
        DFCentryWrapper enw = new DFCentryWrapper();
        enw.uid = uid;
        enw.deviceId = deviceId;
        yield return StartCoroutine(enw.sync());
        //重连成功数据回调  --刷新当前界面数据
        PRIVORAPlayerClub.invokePushEventListeners("reStoreGame");
    }

    #endregion 连接服务器的登录的数据请求


    #region 连接服务器的推送服务的数据请求

    public IEnumerator notifyClubEntryQualifyMatch()
    {
        // Restores only a session that entered successfully: resend the entry request, register
        // the push handlers again, resume the paused message queue and raise reStoreGame. Before
        // any successful entry, only isReConnect is set.
        if (entryGameSuccess) //之前成功进入游戏
        {
            notifyClubEntryQualifyMatch jsr = new notifyClubEntryQualifyMatch();
            yield return StartCoroutine(jsr.sync());

            //重新注册推送事件，恢复消息队列并通知界面刷新数据
            initPushEventListeners();
            PRIVORAPomeloManager.current.resumeMessage();
            PRIVORAPlayerClub.invokePushEventListeners("reStoreGame");
        }
        else//没有成功登录过游戏
        {
            isReConnect = true;
        }
    }

    /// <summary>
    /// 请求重连阵容
    /// </summary>
    /// <returns></returns>
    public IEnumerator reNotifyClubEntryQualifyMatch()
    {
        // Lighter variant used on foreground reconnect: it resends the request only, and does
        // nothing before a successful entry.
        if (entryGameSuccess)
        {
            notifyClubEntryQualifyMatch jsr = new notifyClubEntryQualifyMatch();
            yield return StartCoroutine(jsr.sync());

        }
    }

    public IEnumerator reNotifyClubWaitMatch()
    {
        // Resends the wait-match request only when the match item fetched with 8 exists, no wait
        // is pending, and the current match type is not Society, Cup or CupDoubleRow.
        PRIVORAMatchItemInfo mi = PRIVORAPlayerClub.GetMatchItemInfo(8);
        if (mi != null && PRIVORAPlayerClub.waitMatchType == PRIVORAGameMatchType.None
            && PRIVORAPlayerClub.matchType != PRIVORAGameMatchType.Society && PRIVORAPlayerClub.matchType != PRIVORAGameMatchType.Cup
            && PRIVORAPlayerClub.matchType != PRIVORAGameMatchType.CupDoubleRow)
        {
            // A timer still in the future stops the resend. Example: a timer 30 s after serverTime
            // gives TotalSeconds 30, above 0, so the coroutine ends; at or past the timer it
            // proceeds to the request.
            if ((mi.timer - PRIVORAPlayerClub.serverTime).TotalSeconds > 0)
            {
                yield break;
            }

            notifyClubWaitMatch jsr = new notifyClubWaitMatch();
            yield return StartCoroutine(jsr.sync());
        }
    }

    #endregion 连接服务器的推送服务的数据请求



    #region 配置文件部分
    public void readConfig()
    {
        // Loads config entity 0 from the config data resource into configData.
        configData = PRIVORAEntityFactory.create<PRIVORAConfigData>(0, "PRIVORAData/PRIVORAConfig/PRIVORAConfigData");
    }

    //获得键值对-扩展--增加对后续用户类型的支持
    public string getUniqueId()
    {
        // Like getSoleStr but ending in the club id, so PRIVORAPlayerClub must be set; every
        // purchase and once-a-day key below is therefore per club.
        return string.Format("{0}_{1}_{2}_{3}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId, DFCGM.current.PRIVORAPlayerClub.id);
    }
    //存储购买前订单数据(IOS)
    public void saveAppleTransData(string ourTransId, string appleTransInfo)
    {
        // Appends a pending purchase {ourTransId, appleTransInfo} to the JSON array stored for
        // this club, which reads as an empty array when nothing is saved, and writes it back with
        // an immediate PlayerPrefs.Save. Saving the same id twice gives two entries.
        JsonArray jsonArrayAppleTransData = SimpleJson.SimpleJson.DeserializeObject(getAppleTransData()) as JsonArray;

        JsonObject jdt = new JsonObject();
        jdt["ourTransId"] = ourTransId;
        jdt["appleTransInfo"] = appleTransInfo;
        jsonArrayAppleTransData.Add(jdt);
        PlayerPrefs.SetString("PRIVORAAppleTransData_" + getUniqueId(), jsonArrayAppleTransData.ToString());

        PlayerPrefs.Save();
    }

    //获得购买前数据
    public string getAppleTransData()
    {
        string appleTransInfo = PlayerPrefs.GetString("PRIVORAAppleTransData_" + getUniqueId(), "[]");
        return appleTransInfo;
    }

    /// <summary>
    /// 移除购买前数据
    /// </summary>
    /// <param name="ourTransId"></param>
    public void removeAppleTransData(string ourTransId)
    {
        // Removes the first entry whose ourTransId equals the given id, and saves the array again
        // even when nothing matched; with a duplicated id, the later entries stay.
        JsonArray jsonArrayAppleTransData = SimpleJson.SimpleJson.DeserializeObject(getAppleTransData()) as JsonArray;

        if (jsonArrayAppleTransData.Count > 0)
        {
            for (int i = 0; i < jsonArrayAppleTransData.Count; i++)
            {
                JsonObject jo = jsonArrayAppleTransData[i] as JsonObject;
                if (jo["ourTransId"].ToString().Equals(ourTransId))
                {
                    jsonArrayAppleTransData.Remove(jo);
                    break;
                }
            }
        }

        PlayerPrefs.SetString("PRIVORAAppleTransData_" + getUniqueId(), jsonArrayAppleTransData.ToString());

        PlayerPrefs.Save();
    }

    //存储购买前订单数据(STEAM)
    public void saveSteamTransData(string ourTransId)
    {
        // Steam pending purchases use their own key and store only ourTransId; otherwise the list
        // works like the Apple one.
        JsonArray jsonArrayAppleTransData = SimpleJson.SimpleJson.DeserializeObject(getSteamTransData()) as JsonArray;

        JsonObject jdt = new JsonObject();
        jdt["ourTransId"] = ourTransId;
        jsonArrayAppleTransData.Add(jdt);
        PlayerPrefs.SetString("PRIVORASteamTransData_" + getUniqueId(), jsonArrayAppleTransData.ToString());

        PlayerPrefs.Save();
    }

    //获得购买前数据
    public string getSteamTransData()
    {
        string appleTransInfo = PlayerPrefs.GetString("PRIVORASteamTransData_" + getUniqueId(), "[]");
        return appleTransInfo;
    }

    /// <summary>
    /// 移除购买前数据
    /// </summary>
    /// <param name="ourTransId"></param>
    public void removeSteamTransData(string ourTransId)
    {
        // Same removal rule as removeAppleTransData, applied to the Steam list.
        JsonArray jsonArrayAppleTransData = SimpleJson.SimpleJson.DeserializeObject(getSteamTransData()) as JsonArray;

        if (jsonArrayAppleTransData.Count > 0)
        {
            for (int i = 0; i < jsonArrayAppleTransData.Count; i++)
            {
                JsonObject jo = jsonArrayAppleTransData[i] as JsonObject;
                if (jo["ourTransId"].ToString().Equals(ourTransId))
                {
                    jsonArrayAppleTransData.Remove(jo);
                    break;
                }
            }
        }

        PlayerPrefs.SetString("PRIVORASteamTransData_" + getUniqueId(), jsonArrayAppleTransData.ToString());

        PlayerPrefs.Save();
    }

    //主界面城市排行榜按钮显示
    //每天一次，按最后一次点击时间判断是否显示
    public bool checkCityMatchShow()
    {

        // The city button shows when no tap is stored or when the stored tap falls on another
        // local calendar day than now; saveCityMatch writes that tap. Example: a tap saved in the
        // evening hides the button until local midnight.
        bool IsShow = true;
        string jsonStr = PlayerPrefs.GetString("PRIVORABtnCityMatchData_" + getUniqueId(), "");
        if (jsonStr.Equals(""))
        {
            IsShow = true;
        }

        else
        {

            // tapDate is written by timeFormatToString and parsed back with Convert.ToDateTime,
            // which uses the current culture.
            DateTime Lasttimer = Convert.ToDateTime((SimpleJson.SimpleJson.DeserializeObject(jsonStr) as JsonObject)["tapDate"]);
            DateTime now = System.DateTime.Now;
            if (Lasttimer.Year == now.Year && Lasttimer.Month == now.Month && Lasttimer.Day == now.Day)
            {
                IsShow = false;
            }
            else
            {
                IsShow = true;
            }
        }
        return IsShow;
    }


    //保存一对一匹配时间
    public void saveOneOnOneMatch()
    {
        // Stores now as the last one-on-one tap for this club; checkOneOnOneMatchShow then hides
        // the button for the rest of that local day.
        DateTime dt = System.DateTime.Now;

        JsonObject jdt = new JsonObject();
        jdt["tapDate"] = timeFormatToString(dt);
        PlayerPrefs.SetString("PRIVORABtnOneOnOneMatchData_" + getUniqueId(), jdt.ToString());
        PlayerPrefs.Save();
    }


    //一对一匹配按钮显示
    //每天一次，按最后一次点击时间判断是否显示
    public bool checkOneOnOneMatchShow()
    {
      
        // Same once-a-day rule as checkCityMatchShow, applied to the one-on-one button and its own
        // key.
        bool IsShow = true;
        string jsonStr = PlayerPrefs.GetString("PRIVORABtnOneOnOneMatchData_" + getUniqueId(), "");
        if (jsonStr.Equals(""))
        {
            IsShow = true;
        }

        else
        {           

            DateTime Lasttimer = Convert.ToDateTime((SimpleJson.SimpleJson.DeserializeObject(jsonStr) as JsonObject)["tapDate"]);
            DateTime now = System.DateTime.Now;
            if (Lasttimer.Year == now.Year && Lasttimer.Month == now.Month && Lasttimer.Day == now.Day)
            {
                IsShow = false;
            }
            else
            {
                IsShow = true;
            }
        }
        return IsShow;
    }

    /// <summary>
    /// Formats year-month-day hour:minute:second without zero padding; the check methods compare
    /// only the date part after parsing.
    /// </summary>
    private string timeFormatToString(DateTime dt)
    {
        return dt.Year + "-" + dt.Month + "-" + dt.Day + " " + dt.Hour + ":" + dt.Minute + ":" + dt.Second;
    }

    /// <summary>
    /// Stores now as the last city button tap, which hides the button for the rest of the local
    /// day.
    /// </summary>
    public void saveCityMatch()
    {


        DateTime dt = System.DateTime.Now;

        JsonObject jdt = new JsonObject();
        jdt["tapDate"] = timeFormatToString(dt);
        PlayerPrefs.SetString("PRIVORABtnCityMatchData_" + getUniqueId(), jdt.ToString());
        PlayerPrefs.Save();
    }


    /// <summary>
    /// 本地存储苹果最后一次订单ourTransId
    /// </summary>
    /// <param name="ourTransId"></param>
    public void saveOurTransIdData(string ourTransId)
    {
        // Keeps only the last Apple ourTransId per club; each call overwrites it, and a missing
        // value reads as an empty string.
        PlayerPrefs.SetString("PRIVORALastOurTransIdForAppleTransData_" + getUniqueId(), ourTransId);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 本地获取苹果最后一次订单ourTransId
    /// </summary>
    public string getOurTransIdData()
    {
        return PlayerPrefs.GetString("PRIVORALastOurTransIdForAppleTransData_" + getUniqueId(), "");
    }

    /// <summary>
    /// 游戏开始时验证本地数据完整性
    /// </summary>
    /// <param name="channelId"></param>
    /// <param name="areaId"></param>
    /// <param name="accountId"></param>
    public void CheckDiskData(string channelId, int areaId, int accountId)
    {
        // These disk keys use channel, area and account only, without the club id that getUniqueId
        // adds.
        string uniqueId = string.Format("{0}_{1}_{2}", channelId, areaId, accountId);
        PRIVORASysDiskData sddn = PRIVORADiskDataFactory.createFromDisk<PRIVORASysDiskData>(uniqueId + "_PRIVORASysDiskData");

        PRIVORASysDiskLineUpData sdlN = PRIVORADiskDataFactory.createFromDisk<PRIVORASysDiskLineUpData>(uniqueId + "_PRIVORASysDiskLineUpData");
        PRIVORAQualitySetData qsdn = PRIVORADiskDataFactory.createFromDisk<PRIVORAQualitySetData>(uniqueId + "_PRIVORAQualitySetData");

        //存在 赋值
        if (sddn != null)
        {
            // In the saved system data 0 means on: music flag 0 starts the login music looping,
            // sound flag 0 enables every effect source including commentary, and bossKey is on
            // only for 1.
            if (sddn.flagOfBackgroudMusic == 0)
            {
                CMM.current.backgroudMusic.enabled = true;
                CMM.current.playBackgroudMusic("Audio/loginVoice");
                CMM.current.backgroudMusic.loop = true;
            }
            else
            {
                CMM.current.backgroudMusic.enabled = false;
            }
            if (sddn.flagOfsoundEffect == 0)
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
            if (sddn.flagOfBossKey == 1)
            {
                CMM.current.bossKey = true;
            }
            else
            {
                CMM.current.bossKey = false;
            }
        }
        //不存在 创建
        else
        {
            // First run for this account: music starts, a system data object with every flag 0 is
            // saved, and the sound sources keep their current state.
            CMM.current.backgroudMusic.enabled = true;
            CMM.current.playBackgroudMusic("Audio/loginVoice");
            CMM.current.backgroudMusic.loop = true;

            sddn = new PRIVORASysDiskData();
            sddn.flagOfBackgroudMusic = 0;
            sddn.flagOfsoundEffect = 0;
            sddn.flagOfsoundEffectBackup1 = 0;
            sddn.flagOfsoundEffectBackup2 = 0;
            sddn.flagOfsoundEffectBackup3 = 0;
            sddn.flagOfsoundEffectBackup4 = 0;
            sddn.flagOfsoundEffectBackup5 = 0;
            sddn.flagOfcommentary = 0;

            sddn.flagOfEnergy12 = 0;
            sddn.flagOfEnergy18 = 0;
            sddn.flagOfEnergy21 = 0;
            sddn.flagOfStore9 = 0;
            sddn.flagOfStore21 = 0;
            sddn.flagOfEnergyFull = 0;
            sddn.flagOfSkillPointFull = 0;
            sddn.flagOfOnLineRemind = 0;
            sddn.flagOfArenaMatch = 0;
            sddn.flagOfFullScreen = 0;
            sddn.flagOfBossKey = 0;

            sddn.saveResponse(uniqueId);
        }

        // Missing lineup notice data is created with the first four notices set to 1 and saved;
        // the global notice flags are copied from disk only when the data already existed, with 1
        // meaning true.
        if (sdlN == null)
        {
            sdlN = new PRIVORASysDiskLineUpData();
            sdlN.notifyLineupFormation = 1;
            sdlN.notifyLineupPlacementBallers = 1;
            sdlN.notifyLineupSkill = 1;
            sdlN.notifyLineupTactics = 1;
            sdlN.saveResponse(uniqueId);
        }
        else
        {
            PRIVORAGlobalVariable.notifyLineupFormation = sdlN.notifyLineupFormation == 1 ? true : false;
            PRIVORAGlobalVariable.notifyLineupPlacementBallers = sdlN.notifyLineupPlacementBallers == 1 ? true : false;
            PRIVORAGlobalVariable.notifyLineupSkill = sdlN.notifyLineupSkill == 1 ? true : false;
            PRIVORAGlobalVariable.notifyLineupTactics = sdlN.notifyLineupTactics == 1 ? true : false;
            PRIVORAGlobalVariable.notifyLineupOnKey = sdlN.notifyLineupOnKey == 1 ? true : false;
            PRIVORAGlobalVariable.notifyBuyLineupOnKey = sdlN.notifyBuyLineupOnKey == 1 ? true : false;

        }


        // Missing quality data: defaults are built in memory, saveResponse is not called for them,
        // and every display toggle except the two guidance ones is turned on. Saved data turns
        // each toggle off for 1 and on for any other value.
        if (qsdn == null)
        {
            qsdn = new PRIVORAQualitySetData();
            qsdn.targetFrameRate = 45;
            qsdn.timeScale = 1f;
            qsdn.pixelLightCount = 1;
            qsdn.shadowsCascades = 0;
            qsdn.shadowDistance = 1f;
            qsdn.blendWeights = 0;
            qsdn.vSyncCount = 0;
            qsdn.lodBias = 0.3f;
            qsdn.maximumLODLevel = 0;
            qsdn.particleRaycastBudget = 0;
            qsdn.isSkill = 0;
            qsdn.isLight = 0;
            qsdn.isAppearance = 0;
            qsdn.isSlowCamera = 0;
            qsdn.isCelebrateCamera = 0;
            qsdn.isYellowCard = 0;
            qsdn.isWeakGuidance = 0;
            qsdn.isFunctionWeakGuidance = 0;
            qsdn.isUIAnimator = 0;
            this.showUIAnimator = true;
            this.showSkill = true;
            this.showLight = true;
            this.showAppearence = true;
            this.showSlowCamera = true;
            this.showCelebrateCamera = true;
            this.showYellowCard = true;
        }
        else
        {
            if (qsdn.isSkill == 1)
            {
                this.showSkill = false;
            }
            else
            {
                this.showSkill = true;
            }
            if (qsdn.isLight == 1)
            {
                this.showLight = false;
            }
            else
            {
                this.showLight = true;
            }
            if (qsdn.isAppearance == 1)
            {
                this.showAppearence = false;
            }
            else
            {
                this.showAppearence = true;
            }
            if (qsdn.isUIAnimator == 1)
            {
                this.showUIAnimator = false;
            }
            else
            {
                this.showUIAnimator = true;
            }
            if (qsdn.isSlowCamera == 1)
            {
                this.showSlowCamera = false;
            }
            else
            {
                this.showSlowCamera = true;
            }

            if (qsdn.isCelebrateCamera == 1)
            {
                this.showCelebrateCamera = false;
            }
            else
            {
                this.showCelebrateCamera = true;
            }

            if (qsdn.isYellowCard == 1)
            {
                this.showYellowCard = false;
            }
            else
            {
                this.showYellowCard = true;
            }

            if (qsdn.isWeakGuidance == 1)
            {
                this.showWeakGuidance = false;
            }
            else
            {
                this.showWeakGuidance = true;
            }

            if (qsdn.isFunctionWeakGuidance == 1)
            {
                this.showFunctionWeakGuidance = false;
            }
            else
            {
                this.showFunctionWeakGuidance = true;
            }
        }
    }

    /// <summary>
    /// 更新比赛时的画质设置
    /// </summary>
    public void refreshCoreGameSettings()
    {
        // Reloads only the quality data, under the same key as CheckDiskData, and applies the same
        // 1-means-off rule; with no saved data, the toggles keep their current values.
        PRIVORAQualitySetData qsd = PRIVORADiskDataFactory.createFromDisk<PRIVORAQualitySetData>(string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId) + "_PRIVORAQualitySetData");
        if (qsd != null)
        {
            if (qsd.isSkill == 1)
            {
                this.showSkill = false;
            }
            else
            {
                this.showSkill = true;
            }
            if (qsd.isLight == 1)
            {
                this.showLight = false;
            }
            else
            {
                this.showLight = true;
            }
            if (qsd.isAppearance == 1)
            {
                this.showAppearence = false;
            }
            else
            {
                this.showAppearence = true;
            }
            if (qsd.isUIAnimator == 1)
            {
                this.showUIAnimator = false;
            }
            else
            {
                this.showUIAnimator = true;
            }
            if (qsd.isSlowCamera == 1)
            {
                this.showSlowCamera = false;
            }
            else
            {
                this.showSlowCamera = true;
            }

            if (qsd.isCelebrateCamera == 1)
            {
                this.showCelebrateCamera = false;
            }
            else
            {
                this.showCelebrateCamera = true;
            }

            if (qsd.isYellowCard == 1)
            {
                this.showYellowCard = false;
            }
            else
            {
                this.showYellowCard = true;
            }

            if (qsd.isWeakGuidance == 1)
            {
                this.showWeakGuidance = false;
            }
            else
            {
                this.showWeakGuidance = true;
            }

            if (qsd.isFunctionWeakGuidance == 1)
            {
                this.showFunctionWeakGuidance = false;
            }
            else
            {
                this.showFunctionWeakGuidance = true;
            }
        }
    }

    #endregion

    #region 模型换装加载部分


    #region 比赛小人模型及服饰动态加载方案


    //社团赛替换裁判服装
    public readonly PRIVORAFootballField field = new PRIVORAFootballField();


    //替换裁判模型
    public void changeModelReferee(GameObject baller, string path)
    {
        // Swaps the head, then replaces material slot 0 of the returned renderer with a fresh
        // dress material. Random.Range on ints excludes the upper bound, so the texture is
        // Referee_01 or Referee_02.
        GameObject tempBaller = changeModel(baller, path);
        if (tempBaller == null) return;
        Material[] temMatArray = tempBaller.GetComponent<Renderer>().materials;
        path = "_GameResources/Materials/dress/dress";
        string texturePath = string.Format("_GameResources/textures/dress/Referee_0{0}", UnityEngine.Random.Range(1, 3));
        Material mainMat = getMaterial(path, texturePath);
        temMatArray[0] = mainMat;
        tempBaller.GetComponent<Renderer>().materials = temMatArray;
    }

    /// <summary>
    /// 替换baller模型 头部和身体无换装
    /// </summary>
    /// <param name="baller"></param>
    /// <param name="path"></param>
    [IDTag(0)]
    private GameObject changeModel(GameObject baller, string path)
    {

        // Resource奖励模型
        GameObject changeModelPrefab = PRIVORAGameManager.loadAsset<GameObject>(path);
        // Requires the prefab to exist and to contain a SkinnedMeshRenderer, active or not;
        // otherwise it logs and returns null, and the callers return without touching the model.
        if (changeModelPrefab == null || changeModelPrefab.GetComponentInChildren<SkinnedMeshRenderer>(true) == null)
        {
            Debug.LogWarning(string.Format("DFCGM::changeModel: {0} is not found!", path));
            return null;
        }

        GameObject changeModelObj = UnityEngine.Object.Instantiate<GameObject>(changeModelPrefab, UnityEngine.Vector3.zero, Quaternion.identity);


        // The baller must have at least two skinned renderers, taken in hierarchy order as head
        // and then body; the first active skinned renderer of the new instance supplies the head
        // mesh.
        GameObject changPrefabHead = changeModelObj.GetComponentInChildren<SkinnedMeshRenderer>().gameObject;
        SkinnedMeshRenderer[] skinnedRenderers = baller.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        GameObject head = skinnedRenderers[0].gameObject;
        GameObject body = skinnedRenderers[1].gameObject;

        // 1. 替换头部
        PRIVORACustom3DModel.Generate(body, changPrefabHead);

        // 2. 替换皮肤
        Material[] temMatArray = head.GetComponent<Renderer>().materials;
        // 改变材质球
        temMatArray[1] = body.GetComponent<Renderer>().material;
        // The temporary instance is destroyed once its mesh has been used, and the baller's first
        // skinned renderer object, whose slot 1 now holds the body material, is returned for the
        // callers' material changes.
        head.GetComponent<Renderer>().materials = temMatArray;
        GameObject.DestroyImmediate(changeModelObj, true);
        return head;
    }

    /// <summary>
    /// body model is base model ,new head will be changed.
    /// </summary>
    /// <param name="baller"></param>
    /// <param name="cardResId"></param>
    [IDTag(1)]
    public void changeModel(GameObject baller, int cardResId, PRIVORATeamData teamData, int number = 1, bool isGoalKeeper = false, bool isLeader = false)
    {
        // The head prefab is chosen by card resource id, falling back to head 01 when that asset
        // does not load.
        string path = string.Format("_GameResources/Characters/head/{0}", cardResId);
        if (PRIVORAGameManager.loadAsset<GameObject>(path) == null)
        {
            path = string.Format("_GameResources/Characters/head/01");
        }
        GameObject tempBaller = changeModel(baller, path);
        if (tempBaller == null) return;
        // All changes go to material 0 of the returned renderer: jersey or goalkeeper texture,
        // number color and brightness, with goalkeeper values replacing the outfield ones.
        Material[] temMatArray = tempBaller.GetComponent<Renderer>().materials;
        //换主材质（身体）
        PRIVORACardJersey cardJersey = teamData.jersey;
        path = "_GameResources/Materials/dress/dress";
        string jersey = cardJersey.jersey;
        if (isGoalKeeper)
        {
            jersey = cardJersey.goalKeeperJersey;
        }

        string texturePath = string.Format("_GameResources/textures/dress/{0}", jersey);
        // The jersey texture is set on _MainTex of the renderer's existing material instead of on
        // a clone, as getMaterial would make.
        Texture2D diffuse = CMM.current.ui.createTexture2DByPath(texturePath);
        temMatArray[0].SetTexture("_MainTex", diffuse);

        Color color = cardJersey.numberColor;
        if (isGoalKeeper)
        {
            color = cardJersey.goalKeeperNumberColor;//设置color
        }
        temMatArray[0].SetColor("_NumColor", color);
        temMatArray[0].SetFloat("_BrightNess", cardJersey.brightNess);
        if (isGoalKeeper)
        {
            temMatArray[0].SetFloat("_BrightNess", cardJersey.brightNessGK);
        }
        // The number texture name is number_0 plus the number padded to two digits: 7 gives
        // number_007 and 12 gives number_012. Both number slots get the same texture.
        texturePath = string.Format("_GameResources/textures/number/number_0{0:d2}", number);
        Texture2D numberTexture = CMM.current.ui.createTexture2DByPath(texturePath);
        temMatArray[0].SetTexture("_Tex1", numberTexture);
        temMatArray[0].SetTexture("_Tex2", numberTexture);
        tempBaller.GetComponent<Renderer>().materials = temMatArray;
    }

    /// <summary>
    /// Head swap only; the jersey and number materials stay as they were.
    /// </summary>
    public void changeModelHead(GameObject baller, int cardResId)
    {
        string path = string.Format("_GameResources/Characters/head/{0}", cardResId);
        if (PRIVORAGameManager.loadAsset<GameObject>(path) == null)
        {
            path = string.Format("_GameResources/Characters/head/01");
        }
        GameObject tempBaller = changeModel(baller, path);
    }



    /// <summary>
    /// Replaces the renderer's whole material with a clone of the dress material that carries the
    /// team or goalkeeper jersey texture.
    /// </summary>
    public void signBallerChangeDress(PRIVORATeamData teamData, GameObject dressGameObject, bool isGoalKeeper = false)
    {
        PRIVORACardJersey cardJersey = teamData.jersey;
        string path = "_GameResources/Materials/dress/dress";
        string jersey = cardJersey.jersey;
        if (isGoalKeeper)
        {
            jersey = cardJersey.goalKeeperJersey;
        }
        string texturePath = string.Format("_GameResources/textures/dress/{0}", jersey);

        Material mainMat = getMaterial(path, texturePath);
        dressGameObject.GetComponent<Renderer>().material = mainMat;
    }

    private Material getMaterial(string path, string texturePath)
    {
        // Resource奖励模型
        Material mat = PRIVORAGameManager.loadAsset<Material>(path);
        if (mat == null)
        {
            Debug.LogWarning(string.Format("DFCGM::getMaterial: {0} is not found!", path));
        }
        // Cloned so that setting _MainTex changes only this copy and never the shared material
        // asset.
        Material temp = new Material(mat);
        Texture texture = PRIVORAGameManager.loadAsset<Texture>(texturePath);
        if (texture == null)
        {
            Debug.LogWarning(string.Format("DFCGM::getMaterial: {0} is not found!", texturePath));
        }
        temp.SetTexture("_MainTex", texture);
        return temp;
    }

    #region Image set
    //从路径加载并从sprite转化texture
    [IDTag(1)]
    public Texture createTextrue(PRIVORAClassType type)
    {
        // Always looks in the Currency folder, with the enum's integer value as the file name: a
        // type whose value is N loads Images/Currency/N.
        int file = (int)type;
        PRIVORAClassType fileType = PRIVORAClassType.Currency;
        string texturePath = string.Format("{0}{1}/{2}", "Images/", fileType.ToString(), file);
        return createTextrue(texturePath);
    }

    [IDTag(2)]
    public Texture createTextrue(PRIVORAClassType type, int id)
    {
        // Debris and soul stone types borrow the images of their base type: PRIVORAArmorDebris
        // with id 42 loads Images/PRIVORAArmor/42, and PRIVORACardSoulStone and
        // PRIVORAFetterLevelUpDebris load from Images/Card.
        PRIVORAClassType fileType = type;
        if (type == PRIVORAClassType.PRIVORAArmorDebris)
        {
            fileType = PRIVORAClassType.PRIVORAArmor;
        }
        else if (type == PRIVORAClassType.PRIVORADesignScrollDebris)
        {
            fileType = PRIVORAClassType.PRIVORADesignScroll;
        }
        else if (type == PRIVORAClassType.PRIVORACardSoulStone || type == PRIVORAClassType.PRIVORAFetterLevelUpDebris)
        {
            fileType = PRIVORAClassType.Card;
        }
        else if (type == PRIVORAClassType.PRIVORAConsumeItemDebris)
        {
            fileType = PRIVORAClassType.PRIVORAConsumeItem;
        }
        else if (type == PRIVORAClassType.PRIVORAFreeArmorDebris)
        {
            fileType = PRIVORAClassType.PRIVORAFreeArmor;
        }

        string texturePath = string.Format("{0}{1}/{2}", "Images/", fileType.ToString(), id);
        return createTextrue(texturePath);
    }

    [IDTag(0)]
    public Texture createTextrue(string path)
    {

        // The resource is a prefab with a SpriteRenderer; the sprite's rectangle is copied pixel
        // by pixel into a new texture without mipmaps. GetPixels needs the source texture to be
        // readable, and each call allocates a new texture that the caller owns.
        Sprite sprite = Resources.Load<GameObject>(path).GetComponent<SpriteRenderer>().sprite;
        Texture2D tx = new Texture2D((int)sprite.rect.width, (int)sprite.rect.height, sprite.texture.format, false);
        tx.SetPixels(sprite.texture.GetPixels((int)sprite.rect.xMin, (int)sprite.rect.yMin, (int)sprite.rect.width, (int)sprite.rect.height));
        tx.Apply();
        return tx;
    }

    //从包加载并从sprite转化texture
    public Texture createTextrue<T>(string imageName)
    {
        // The type name is both the folder and the file prefix: T PRIVORACardJersey with imageName
        // 3 loads Images/PRIVORACardJersey/PRIVORACardJersey3.
        string textureName = string.Format("{0}{1}", typeof(T).Name, imageName);
        Sprite sprite = Resources.Load<GameObject>(string.Format("{0}{1}/{2}", "Images/", typeof(T).Name, textureName)).GetComponent<SpriteRenderer>().sprite;
        Texture2D tx = new Texture2D((int)sprite.rect.width, (int)sprite.rect.height, sprite.texture.format, false);
        tx.SetPixels(sprite.texture.GetPixels((int)sprite.rect.xMin, (int)sprite.rect.yMin, (int)sprite.rect.width, (int)sprite.rect.height));
        tx.Apply();
        return tx;
    }

    #endregion
    #endregion

    #region Card item


    /// <summary>
    /// Fills a reward slot. The border and debris overlay are hidden first and each branch turns on
    /// what it needs, so a reused slot never keeps a previous item's overlay. rewardGroupCountText_
    /// is written at the end when it is given.
    /// </summary>
    public void loadItemGroupData(PRIVORAItemGroupItem itemGroupItem
        , Image bgBorder_
        , Image rewardGroupImage_
        , Text rewardGroupCountText_ = null
        , Image fetterImage_ = null
        , Image fetterIconImage_ = null
        , Text name_ = null
        , Image debirsAvatar_ = null
        )
    {
        PRIVORAClassType groupItemType = itemGroupItem.type;
        // The whole card table is loaded on every call; only the soul stone branches use it, to
        // find a card's resId.
        PRIVORACard[] cards = PRIVORAEntityFactory.createBySource<PRIVORACard>();
        int resId = 0;

        if (debirsAvatar_ != null)
        {
            debirsAvatar_.gameObject.SetActive(false);

        }
        bgBorder_.gameObject.SetActive(false);

        // Currency-like rewards use the type's own sprite, a quality 1 border, and the name from
        // the item type row whose id equals the enum value.
        if (groupItemType == PRIVORAClassType.ClubExp
            || groupItemType == PRIVORAClassType.Money
            || groupItemType == PRIVORAClassType.Diamond
            || groupItemType == PRIVORAClassType.TacticsMoney
            || groupItemType == PRIVORAClassType.QualifyScore
            || groupItemType == PRIVORAClassType.DoubleScore
            || groupItemType == PRIVORAClassType.Energy
            || groupItemType == PRIVORAClassType.PopularityNumbers
            || groupItemType == PRIVORAClassType.LeagueCount
            || groupItemType == PRIVORAClassType.HonorCup
            || groupItemType == PRIVORAClassType.SocietyCount
            || groupItemType == PRIVORAClassType.ExpeditionMoney
            || groupItemType == PRIVORAClassType.GoldenAwardsCount
            || groupItemType == PRIVORAClassType.PVPScore
            || groupItemType == PRIVORAClassType.SocietySum
            || groupItemType == PRIVORAClassType.SocietyLeaguePoints
            || groupItemType == PRIVORAClassType.SocietyReputationPoints
            || groupItemType == PRIVORAClassType.SocietyMoney)
        {
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(groupItemType);
            bgBorder_.gameObject.SetActive(true);
            bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, 1);
            PRIVORAItemType item = PRIVORAEntityFactory.createBySource<PRIVORAItemType>().FirstOrDefault(a => a.id == (int)groupItemType);
            if (name_ != null)
            {
                name_.text = item.name;
            }
        }
        else if (groupItemType == PRIVORAClassType.PRIVORACardSoulStone)
        {
            PRIVORAItem item = PRIVORAEntityFactory.create(groupItemType, itemGroupItem.id) as PRIVORAItem;
            // Id 99999 hides the debris overlay and is used directly as the resId; any other id
            // takes the resId of the card with that id and shows the overlay.
            if (itemGroupItem.id == 99999)
            {
                if (debirsAvatar_ != null)
                {
                    debirsAvatar_.gameObject.SetActive(false);
                }
                resId = 99999;
            }
            else
            {
                if (debirsAvatar_ != null)
                {
                    debirsAvatar_.gameObject.SetActive(true);
                }

                // Every pass assigns the same lookup, so resId ends as the resId of the card whose
                // id equals the item id; with an empty card table it stays 0.
                for (int i = 0, count = cards.Length; i < count; i++)
                {
                    resId = cards.FirstOrDefault(a => a.id == itemGroupItem.id).resId;
                }
            }


            rewardGroupImage_.sprite = CMM.current.ui.createSprite(groupItemType, resId);
            bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
            if (debirsAvatar_ != null)
            {
                debirsAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.DebrisColor, item.qualityId);
            }

            bgBorder_.gameObject.SetActive(true);
            if (name_ != null)
            {
                name_.text = item.name;
            }
        }
        else if (groupItemType == PRIVORAClassType.PRIVORAArmorDebris
            || groupItemType == PRIVORAClassType.PRIVORADesignScrollDebris
            || groupItemType == PRIVORAClassType.PRIVORAConsumeItemDebris
            || groupItemType == PRIVORAClassType.PRIVORAFreeArmorDebris
            || groupItemType == PRIVORAClassType.PRIVORACoreGameProp
            || groupItemType == PRIVORAClassType.PRIVORACoreGameSkillBook)
        {
            PRIVORAItem item = PRIVORAEntityFactory.create(groupItemType, itemGroupItem.id) as PRIVORAItem;
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(groupItemType, item.resId);
            bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);

            if (debirsAvatar_ != null)
            {
                debirsAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.DebrisColor, item.qualityId);

                // Of the types in this branch, only the four debris kinds show the overlay; core
                // game props and skill books hide it.
                if (groupItemType == PRIVORAClassType.PRIVORAArmorDebris
             || groupItemType == PRIVORAClassType.PRIVORAConsumeItemDebris
             || groupItemType == PRIVORAClassType.PRIVORADesignScrollDebris
             || groupItemType == PRIVORAClassType.PRIVORAFreeArmorDebris)
                {
                    debirsAvatar_.gameObject.SetActive(true);
                    if (groupItemType == PRIVORAClassType.PRIVORACardSoulStone && item.id == 99999)
                    {
                        debirsAvatar_.gameObject.SetActive(false);
                    }
                }
                else
                {
                    debirsAvatar_.gameObject.SetActive(false);
                }
            }

            bgBorder_.gameObject.SetActive(true);
            if (name_ != null)
            {
                name_.text = item.name;


            }
        }
        else if (groupItemType == PRIVORAClassType.Badge)
        {
            // Badges and jerseys hide the count text, though the count is still written at the
            // end.
            if (rewardGroupCountText_ != null) rewardGroupCountText_.gameObject.SetActive(false);
            if (debirsAvatar_ != null)
            {
                debirsAvatar_.gameObject.SetActive(false);
            }
            PRIVORAClubTeamLogo dctl = PRIVORAEntityFactory.create<PRIVORAClubTeamLogo>(itemGroupItem.id);
            rewardGroupImage_.sprite = CMM.current.ui.createSprite((PRIVORAClassType)dctl.resType, dctl.resId);

            bgBorder_.gameObject.SetActive(true);
            bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, dctl.qualityId);
        }
        else if (groupItemType == PRIVORAClassType.Jersey)
        {
            if (rewardGroupCountText_ != null) rewardGroupCountText_.gameObject.SetActive(false);
            if (debirsAvatar_ != null)
            {
                debirsAvatar_.gameObject.SetActive(false);
            }
            PRIVORACardJersey dcj = PRIVORAEntityFactory.create<PRIVORACardJersey>(itemGroupItem.id);
            rewardGroupImage_.sprite = CMM.current.ui.createSprite<PRIVORACardJersey>(dcj.resId);
            bgBorder_.gameObject.SetActive(true);
            bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, dcj.qualityId);
            if (name_ != null)
            {
                name_.text = dcj.name;
            }
        }
        else if (groupItemType == PRIVORAClassType.Card)
        {

            PRIVORACard dc = PRIVORAEntityFactory.create<PRIVORACard>(itemGroupItem.id);
            if (debirsAvatar_ != null)
            {
                debirsAvatar_.gameObject.SetActive(false);
            }
            bgBorder_.gameObject.SetActive(true);
            rewardGroupImage_.gameObject.SetActive(true);
            // The card's border quality comes from the club's getCardFIFAAbility rather than from
            // the card row.
            int qualityId = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(dc, true);
            bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, qualityId);
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Card, dc.resId);

            if (name_ != null)
            {
                name_.text = dc.name;
            }
        }
        else if (groupItemType == PRIVORAClassType.PRIVORAFetterLevelUpDebris)//羁绊碎片
        {
            PRIVORAItem item = PRIVORAEntityFactory.create(groupItemType, itemGroupItem.id) as PRIVORAItem;
            if (debirsAvatar_ != null)
            {
                debirsAvatar_.gameObject.SetActive(false);
            }
            bgBorder_.gameObject.SetActive(true);
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(groupItemType, item.resId);
            bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
            if (name_ != null)
            {
                name_.text = item.name;
            }
            // fetterIconImage_ must be passed whenever fetterImage_ is; both are hidden for item
            // id 99999.
            if (fetterImage_ != null)
            {
                fetterImage_.sprite = CMM.current.ui.createSprite<PRIVORAFetterLevelUpDebris>(item.qualityId);
                fetterImage_.gameObject.SetActive(!(item.id == 99999));
                fetterIconImage_.gameObject.SetActive(!(item.id == 99999));
            }
        }
        else if (groupItemType == PRIVORAClassType.CardToCardSoulStone)
        {// 球员卡转换为灵魂石类型(PRIVORAClassType.CardToCardSoulStone), 
            //按灵魂石类型(PRIVORAClassType.PRIVORACardSoulStone)显示
            if (itemGroupItem.type == PRIVORAClassType.CardToCardSoulStone)
            {
                // Changes the caller's item type to PRIVORACardSoulStone, so passing the same item
                // in again takes the soul stone branch.
                itemGroupItem.type = PRIVORAClassType.PRIVORACardSoulStone;
            }

            PRIVORAItem item = PRIVORAEntityFactory.create(itemGroupItem.type, itemGroupItem.id) as PRIVORAItem;

            for (int i = 0, count = cards.Length; i < count; i++)
            {
                resId = cards.FirstOrDefault(a => a.id == itemGroupItem.id).resId;
            }
            if (debirsAvatar_ != null)
            {
                debirsAvatar_.gameObject.SetActive(true);
            }

            bgBorder_.gameObject.SetActive(true);
            rewardGroupImage_.gameObject.SetActive(true);
            bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
            if (debirsAvatar_ != null)
            {
                debirsAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.DebrisColor, item.qualityId);
            }

            rewardGroupImage_.sprite = CMM.current.ui.createSprite(itemGroupItem.type, resId);

            if (name_ != null)
            {
                name_.text = item.name;
            }
        }
        else if (groupItemType == PRIVORAClassType.SecretaryCloth)
        {//秘书服饰
            PRIVORAAssistantJerseyFashion secretarycloth = PRIVORAEntityFactory.create<PRIVORAAssistantJerseyFashion>(itemGroupItem.id);
            rewardGroupImage_.sprite = CMM.current.ui.createSprite<PRIVORAAssistantJerseyFashion>(secretarycloth.badgeId);
            if (name_ != null)
            {
                name_.text = secretarycloth.name;
            }
            bgBorder_.gameObject.SetActive(true);
            // Secretary clothing always gets the quality 5 border and its badge sprite.
            bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, 5);
        }
        else if (groupItemType == PRIVORAClassType.PRIVORAConsumeItem)
        {
            PRIVORAItem item = PRIVORAEntityFactory.create(groupItemType, itemGroupItem.id) as PRIVORAItem;
            bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
            // Consumables use the item row's own type and resId for the sprite, while the final
            // fallback below uses the group type and the item id.
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
            bgBorder_.gameObject.SetActive(true);
            if (name_ != null)
            {
                name_.text = item.name;
            }
        }
        else
        {
            PRIVORAItem item = PRIVORAEntityFactory.create(groupItemType, itemGroupItem.id) as PRIVORAItem;
            bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(groupItemType, itemGroupItem.id);
            bgBorder_.gameObject.SetActive(true);
            if (name_ != null)
            {
                name_.text = item.name;
            }
        }
        // A count of 0 hides the count text. Nothing here sets it active, so otherwise it keeps
        // the visibility it already had.
        if (rewardGroupCountText_ != null) rewardGroupCountText_.text = itemGroupItem.number.ToString();
        if (itemGroupItem.number == 0 && rewardGroupCountText_ != null)
        {
            rewardGroupCountText_.gameObject.SetActive(false);
        }
    }

    #endregion
    #endregion

    #region 新手导游相关

    //发送任务完成请求
    public void SendGuideTaskId(int missionId)
    {
        StartCoroutine(IeSendGuideTaskId(missionId));
    }

    private IEnumerator IeSendGuideTaskId(int guideTaskId)
    {
        // Marks the guide task done on the server; memory is updated only when no server error is
        // reported.
        PRIVORAUpdateGuideTaskCompleted gc = new PRIVORAUpdateGuideTaskCompleted();
        gc.guideTaskId = guideTaskId;
        yield return StartCoroutine(gc.sync());
        if (gc.hasServerError) { yield break; }
        gc.syncToMemory();
    }

    #endregion


    /// <summary>
    /// 校验字符串：长度在min到max之间，只包含字母和数字，且同时含有字母和数字
    /// </summary>
    /// <param name="str"></param>
    /// <param name="min"></param>
    /// <param name="max"></param>
    /// <returns></returns>
    public bool isDigitOrLetter(string str, int min, int max)
    {
        // Valid only when the length is within min and max inclusive, every character is an ASCII
        // letter or digit, at least one letter is present and IsNumber finds a digit. Example with
        // 6 to 12: abc123 passes, abcdef and 123456 fail, and abc12 fails on length.
        bool isCv = false;
        string regStr = @"^[a-zA-Z0-9]*$";

        string regStr2 = @"[a-zA-Z]";
        if (str.Length >= min && str.Length <= max)
        {
            if (System.Text.RegularExpressions.Regex.IsMatch(str, regStr) &&
                System.Text.RegularExpressions.Regex.Matches(str, regStr2).Count > 0 && IsNumber(str))
            {
                isCv = true;
            }
            else
            {
                isCv = false;
            }
        }
        return isCv;
    }

    private bool IsNumber(string str)
    {
        // Returns true at the first numeric character, and false when there is none or the string
        // is empty.
        bool isCv = false;
        for (int i = 0; i < str.Length; i++)
        {
            //判断是否为数字
            if (System.Char.IsNumber(str, i))
            {
                return true;
            }
        }
        return isCv;
    }

}
