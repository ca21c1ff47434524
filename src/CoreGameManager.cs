/*
 * Holds the match-wide state of a football match in one scene component. This covers the ball,
 * both teams, field-line helpers and cameras, plus who holds, passes, receives and kicks the ball.
 * The static current accessor finds or creates the single instance. Awake wires scene objects up
 * by name, applies the saved time scale, derives game-to-real time ratios and restores the saved
 * play mode. Baller properties are linked: setting lastHoldingBaller switches the attacking and
 * defending teams, and selectedBaller is derived from it. Coroutines run splash transitions around
 * an action such as kickoff.
 */
using System;
using System.Collections;
using UniLinq;
using UnityEngine;

public partial class CoreGameManager : MonoBehaviour, ICCFixedUpdateDispatcher
{
    private const string OBJ_NAME = "_CoreGameManager";
    /// <summary>
    /// Cached instance behind current; Unity's overloaded bool check treats a destroyed component
    /// as missing, so it is looked up again after destruction.
    /// </summary>
    private static CoreGameManager current_;

    /// <summary>
    /// Lazy accessor: on first use, or once the cached component is destroyed, finds the object
    /// named _CoreGameManager and reads its component, creating the object and component when no
    /// such object exists; later calls return the cache without searching.
    /// </summary>
    public static CoreGameManager current
    {
        get
        {
            if (!current_)
            {
                var managerObject = GameObject.Find(OBJ_NAME);
                if (!managerObject)
                {
                    // Creating the object here means a scene without the manager still gets one on
                    // first access; its Awake runs during AddComponent, before current_ is
                    // assigned.
                    managerObject = new GameObject(OBJ_NAME);
                    current_ = managerObject.AddComponent<CoreGameManager>();
                }
                else
                {
                    current_ = managerObject.GetComponent<CoreGameManager>();
                }
            }
            return current_;
        }
    }

    public GameObject godeye;

    /// <summary>
    /// Created fresh in Awake; readable everywhere but only set inside this class.
    /// </summary>
    public FactorData factors { get; private set; }

    protected internal SplashObj splashObj;

    public OffsideLine offsideLine;

    public AttackLine attackLine;

    public OffsideLineMinusX offsideLineMinusX;

    public DownPassCenterTiShi downPassCenterTiShi;

    public OffsideLineJinQu offsideLineJinQu;

    public GoalmouthPointsController goalmouthPointsController;

    public BallerShadowDirectionController ballerShadowDirectionController;

    public Football football { get; private set; }

    public KFootball kFootball { get; private set; }

    public MatchTimeState timeState { get; private set; }

    private GamePoint gamePoint_;

    public GamePoint gamePoint
    {
        get
        {
            // Reading re-activates the game point object whenever it is inactive and the match is
            // not in a training state, so training drills can keep it hidden while any other read
            // shows it again.
            if (!gamePoint_.gameObject.activeSelf && notTrainGame())
            {
                gamePoint_.gameObject.SetActive(true);
            }
            return gamePoint_;
        }
        set
        {
            gamePoint_ = value;
        }
    }


    public Transform testPosTrans;
    public Vector3 testPos;
    public GameObject testPoint;

    /// <summary>
    /// Public backing field: assigning it directly skips the timeout latch kept by matchState.
    /// </summary>
    public MatchState matchState_;

    public MatchState matchState
    {
        get
        {
            return matchState_;
        }
        set
        {
            // Setting Timeout latches timeOutState; while the latch is on, every later assignment
            // is ignored. Example: set Timeout, then Normal, and the value stays Timeout until
            // other code clears timeOutState.
            if (value == MatchState.Timeout)
            {
                timeOutState = true;
                matchState_ = value;
            }
            if (!timeOutState)
            {
                matchState_ = value;
            }
        }
    }

    /// <summary>
    /// Latch written by matchState's setter; clearing it re-enables state changes.
    /// </summary>
    public bool timeOutState;

    public bool notNormalGame()
    {
        // True only when the state is none of Normal, CornerKick, CornerKickNext and none of the
        // training states; e.g. Timeout gives true, TrainLongPassBall gives false.
        return matchState != MatchState.Normal && matchState != MatchState.CornerKick && matchState != MatchState.CornerKickNext && notTrainGame();
    }

    public bool notTrainGame()
    {
        // False for the five training states (two- and three-person pass, before start, centre
        // pass, long pass), true for every other state.
        return matchState != MatchState.TrainGame2PersonPass && matchState != MatchState.TrainGame3PersonPass &&
        matchState != MatchState.TrainGameBeforeStart && matchState != MatchState.TrainGameDownPassCenter &&
        matchState != MatchState.TrainLongPassBall;
    }

    public Team teamA;
    public Team teamB;

    /// <summary>
    /// Assigned by other code; do_displaySplash_pvpclient iterates it, so it must be set before
    /// that call.
    /// </summary>
    public Baller[] allBallers { get; set; }

    //用于引导 不区分A,B方对点击情况的区分
    public Baller currentTouchSelectedBaller;

    public bool isTouchPositionValid
    {
        get
        {
            // Checks currentTouchSelectedTargetPosition against a field centred on the origin: |x|
            // below half the width and |z| below half the length. With a width of 68, x = 33.9
            // passes and x = 34 fails because the comparisons are strict.
            return Mathf.Abs(currentTouchSelectedTargetPosition.x) < GM.current.field.Width * 0.5f && Mathf.Abs(currentTouchSelectedTargetPosition.z) < GM.current.field.Length * 0.5f;
        }
    }

    public Team currentAttackingTeam { get; set; }

    //最近防到的时间
    public float lastDefenseTime;

    /// <summary>
    /// Kept opposite currentAttackingTeam by the lastHoldingBaller setter.
    /// </summary>
    public Team currentDefensingTeam { get; set; }

    public bool isCornerKick;

    //这里的设置主要是为了记录当前踢球的球员
    public Team possessingTeam { get; private set; }

    /// <summary>
    /// Sets the team without touching possessingBaller, unlike the possessingBaller setter, which
    /// derives the team from the baller.
    /// </summary>
    public void setPossessingTeam(Team team)
    {
        possessingTeam = team;
    }


    private Baller possessingBaller_;

    public Baller possessingBaller
    {
        get
        {
            return possessingBaller_;
        }
        set
        {
            // Assigning a baller makes its team the possessing team and resets that baller's
            // dribble target and random skill rate; lastPossessingBaller is cleared on every
            // assignment, and null leaves possessingTeam as it was.
            possessingBaller_ = value;
            lastPossessingBaller = null;
            if (possessingBaller_ != null)
            {
                possessingTeam = possessingBaller_.team;
                possessingBaller_.resetDribblingBallTargetPosition();
                possessingBaller_.resetRandomSkillRate();
            }
        }
    }

    private Baller receivingBaller_;

    public Baller receivingBaller
    {
        get
        {
            return receivingBaller_;
        }
        set
        {
            // Each assignment moves the previous receiver into lastReceivingBaller, so assigning
            // the same baller twice makes it both current and last.
            lastReceivingBaller = receivingBaller_;
            receivingBaller_ = value;
        }
    }
    private Baller nextBaller_;

    public Baller nextBaller
    {
        get
        {
            return nextBaller_;
        }
        set
        {
            nextBaller_ = value;
        }
    }

    public float flyDetal;

    private Baller thinkNextBallerForLongPassLMAndRMSkill_;

    public Baller thinkNextBallerForLongPassLMAndRMSkill
    {
        get
        {
            return thinkNextBallerForLongPassLMAndRMSkill_;
        }
        set
        {
            thinkNextBallerForLongPassLMAndRMSkill_ = value;
        }
    }

    private Baller attackChasingBaller_;

    public Baller attackChasingBaller
    {
        get
        {
            return attackChasingBaller_;
        }
        set
        {
            attackChasingBaller_ = value;
        }
    }

    private Baller defenseChasingBaller_;

    public Baller defenseChasingBaller
    {
        get
        {
            return defenseChasingBaller_;
        }
        set
        {
            defenseChasingBaller_ = value;
        }
    }

    [SerializeField]
    private Baller preHoldingBaller_;

    public Baller preHoldingBaller
    {
        get
        {
            return preHoldingBaller_;
        }
        set
        {
            preHoldingBaller_ = value;
        }
    }

    [SerializeField]
    private Baller lastPossessingBaller_;

    public Baller lastPossessingBaller
    {
        get
        {
            return lastPossessingBaller_;
        }
        set
        {
            lastPossessingBaller_ = value;
        }
    }

    private Baller lastHoldingBaller_;

    public Baller lastHoldingBaller
    {
        get
        {
            return lastHoldingBaller_;
        }
        set
        {
            // Besides storing the holder, this setter decides which team attacks; it clears
            // football.shootStarting on every assignment, null included.
            football.shootStarting = false;
            lastHoldingBaller_ = value;
            if (lastHoldingBaller_ == null)      // detect ball lost, re-select nearest baller as the targeted one
            {
                // tmpballers is a shared scratch list, cleared before refilling with both squads
                // so earlier contents never leak into the ranking; at least one baller must exist
                // or indexing element 0 throws.
                tmpballers.Clear();
                tmpballers.AddRange(teamA.ballers);
                tmpballers.AddRange(teamB.ballers);
                // Sorts ascending by each baller's distance to the ball, so element 0 is the
                // closest; OrderBy is stable, so ties keep teamA's ballers ahead of teamB's.
                var ballersByDistance = tmpballers.OrderBy((a) => { return a.disBetweenTwoPoints(a.transform.position, football.transform.position); }).ToArray();
                lastHoldingBaller_ = ballersByDistance[0];
            }

            // After the fallback above this is non-null for any input, so the opposing team's
            // active-skill flags are reset on every assignment.
            if (lastHoldingBaller_ != null)
            {
                lastHoldingBaller_.theOtherTeam.resetIsExeActiveSkill(false);
                // The switch runs only when possession passes to the other team; a pass between
                // teammates leaves the teams, holding time and defender selection untouched.
                if (currentAttackingTeam != lastHoldingBaller_.team)
                {
                    currentAttackingTeam = lastHoldingBaller_.team;
                    currentDefensingTeam = (currentAttackingTeam == teamA) ? teamB : teamA;
                    lastHoldingBaller_.resetHoldingTime();
                    // Records the takeover on the game clock (matchElapsedTimeByGame), not in real
                    // time.
                    lastHoldingBaller_.team.lastControlFootBallTime = current.matchElapsedTimeByGame;
                    lastHoldingBaller.theOtherTeam.reselectDefinder(false);
                    current.currentTouchSelectedBaller = null;
                    currentAttackingTeam.lastPassBaller = null;
                    // When teamA turns to defending it resumes its last defender as the selected
                    // one; when teamA attacks its selection is cleared, which the selectedBaller
                    // getter reads.
                    if (currentDefensingTeam == teamA)
                    {
                        teamA.selectedDefinder = teamA.lastDefinder;
                    }
                    else
                    {
                        teamA.selectedDefinder = null;
                    }
                }
            }
        }
    }

    public Baller selectedBaller_;

    public Baller selectedBaller
    {
        get
        {
            // Except when pvpState is runasclient, each read recomputes the value: while teamB
            // holds the ball it is teamA's selected defender, falling back to its last defender;
            // otherwise it is the holder. As a PvP client the getter returns only what was last
            // assigned; elsewhere an assigned value is overwritten on the next read.
            if (GM.current.playerClub.pvpState != "runasclient")
            {
                if (lastHoldingBaller != null && lastHoldingBaller.team == teamB)
                {
                    selectedBaller_ = (teamA.selectedDefinder ?? teamA.lastDefinder);
                }
                else
                {
                    selectedBaller_ = lastHoldingBaller;
                }
            }
            return selectedBaller_;
        }
        set
        {
            selectedBaller_ = value;
        }
    }

    // clear all Defender's lastDefensePosition
    // e.g:
    // hilight defender select a lane
    // enemy player shoot a long pass
    // now switch to defender automatically, so all defenders should move to other lane
    // so clear defender's lastDefensePosition
    public void clearAllBallersDefender()
    {
        // Clears the three last-target references on every baller of both squads; other defender
        // state is left as it is.
        for (int i = 0, max = teamA.ballers.Length; i < max; i++)
        {
            teamA.ballers[i].lastDefenseBaller = null;
            teamA.ballers[i].lastMarkingBaller = null;
            teamA.ballers[i].lastCorePersionBaller = null;
        }
        for (int i = 0, max = teamB.ballers.Length; i < max; i++)
        {
            teamB.ballers[i].lastDefenseBaller = null;
            teamB.ballers[i].lastMarkingBaller = null;
            teamB.ballers[i].lastCorePersionBaller = null;
        }
    }

    private Baller lastKickedBaller_;

    public Baller lastKickedBaller
    {
        get
        {
            return lastKickedBaller_;
        }
        set
        {
            // Shifts the previous kicker into lastKickedBallerSecond and stamps the time with
            // Time.time, which follows Time.timeScale, on every assignment including null.
            lastKickedBallerSecond = lastKickedBaller_;
            lastKickedBaller_ = value;
            lastKickedBallerSecondShootTime = Time.time;
        }
    }
    public Baller lastKickedBallerSecond;

    public float lastKickedBallerSecondShootTime;

    public Baller lastShootBaller;

    public Baller lastCelebrateBaller;

    public void playCutBloodAnimation()
    {
        // Starts the cut-blood coroutine on each name label that is active and not busy; busy or
        // hidden labels are skipped rather than queued.
        for (int i = 0, count = nameList_.Count; i < count; i++)
        {
            BallerName ballerName = nameList_[i];
            if (ballerName.gameObject.activeSelf && !ballerName.busy)
            {
                StartCoroutine(ballerName.setCutBloodAnimation());
            }
        }
    }

    public bool guideState;
    public bool yongCupGuideState;

    public bool guideLock;

    public Baller lastReceivingBaller;

    public Baller lastPassingBaller;

    public Baller lastOutSideBaller;

    public Team lastGoalTeam { get; private set; }

    public RefereeBaller refereeBaller;

    public Baller foulBaller;
    public Baller invadedBaller;

    public Vector3 foulPlace;

    [SerializeField]
    public bool pauseAI;
    [SerializeField]
    public bool touchMode;
    [SerializeField]
    public bool playerBegainChange;
    [SerializeField]
    public bool flagOfIsPause;

    public SwitchCameras switchCameras;
    public CameraListUseForCeremony cameraListUseForCeremony;

    public FootBallAnimatorController footBallAnimatorController;

    public JoystickButtons joystickButtons;

    public EightDirections eightDirection;

    public EightDirections synceightDirection;

    /// <summary>
    /// 比赛时间和现实时间的比例因子
    /// </summary>
    private float firstHalfGameAndRealTimeFactor_;
    /// <summary>
    /// Game seconds per real second for the second half, set in Awake from
    /// CoreGameSecondHalfMatchRealTime.
    /// </summary>
    private float secondHalfGameAndRealTimeFactor_;
    [SerializeField]
    public float firstHalfMatchElapsedTime;
    [SerializeField]
    public float secondHalfMatchElapsedTime;
    [SerializeField]
    public float pvp_firstHalfMatchElapsedTime;
    [SerializeField]
    public float pvp_secondHalfMatchElapsedTime;
    [SerializeField]
    public float matchElapsedTime;
    [SerializeField]
    public float firstHalfMatchElapsedTimeByGame;
    [SerializeField]
    public float secondHalfMatchElapsedTimeByGame;
    [SerializeField]
    public float matchElapsedTimeByGame;

    public float getTimeDynamicFactor()
    {
        // Returns the configured real-time length of the current half: the second-half value once
        // hasEnterHalfTime is true, the first-half value before.
        if (hasEnterHalfTime)
        {
            return GM.current.configData.secondHalfMatchRealTime; ;
        }
        return GM.current.configData.firstHalfMatchRealTime;
    }

    [SerializeField]
    public float firstHalfRealMatchElapsedTime { get; private set; }
    [SerializeField]
    public float secondHalfRealMatchElapsedTime { get; private set; }
    [SerializeField]
    public float realMatchElapsedTime { get; private set; }
    /// <summary>
    /// Real-time length of each half for this match; starts from config and may be overridden in
    /// Awake.
    /// </summary>
    [SerializeField]
    public float CoreGameFirstHalfMatchRealTime;
    [SerializeField]
    public float CoreGameSecondHalfMatchRealTime;
    [SerializeField]
    public float showGameTime;

    /// <summary>
    /// 给定方玩家手动控制列表
    /// </summary>
    public int useHandPlayNumber;
    public AIJoystickManager aiJoystickManager;
    public Baller nearestBallerOfBall
    {
        get
        {
            // Compares each team's nearest baller by squared distance, which orders the same as
            // distance without a square root; on a tie teamB's baller is returned.
            if (teamA.nearestBallerOfBall.sqrDistanceFromBall < teamB.nearestBallerOfBall.sqrDistanceFromBall)
            {
                return teamA.nearestBallerOfBall;
            }
            return teamB.nearestBallerOfBall;
        }
    }


    public bool isSelcectBassa;


    public bool isContinueVS;


    public CardValue dataValueMax;


    public bool isUseJoystickMove;

    public FocusCameraController focusCameraController;

    public float useForJoystickValueX;

    public bool isUseFootBallAnimator;

    public float useForJoystickValueY;

    public bool isJoystickOnDrag;
    private Baller joystickReceivingBaller_;
    public Baller joystickReceivingBaller
    {
        get
        {
            return joystickReceivingBaller_;
        }
        set
        {
            joystickReceivingBaller_ = value;
        }
    }


    public float useForJoystickChangeValueX;

    public float useForJoystickChangeValueY;

    public bool isJoystickChangeOnDrag;
    private Baller joystickChangingBaller_;
    public Baller joystickChangingBaller
    {
        get
        {
            return joystickChangingBaller_;
        }
        set
        {
            joystickChangingBaller_ = value;
        }
    }

    private float lastAutoSelectDefenderTime_;

    //在新手训练的时候的黑屏不能触发跳过
    public bool clickSkipButton;
    public bool clickSkipCelebrateButton;

    public bool isPassedBall;
    private bool isGameEnter85Min;
    private bool isGameEnter40Min;
    private string tmpAudioName;

    public bool prohibitGenerationChaseBaller;
    public bool isOffLineAction;
    public bool isShowCountImage;
    public bool isClickCountImage;
    private MeshRenderer footballMeshRenderer;
    private MeshRenderer kFootballMeshRenderer;

    //勿删
    //for online game
    public bool isDataReady;

    private bool isShowAnyLine;
    private float showAnyLineTime;
    private bool isExeShowShooting;

    private int submitLeagueMatchCount;
    private bool lockEnterLeagueMatchState;
    private bool lockEnterArenaMatchState;
    private bool lockFirstHalfAttackingTeam;
    private bool lockSecondHalfAttackingTeam;
    public bool LockEightDirection;
    public int passSuccesCount;
    private bool trainLockMeiXi;
    private bool trainLockSuYaLeiSi;
    private bool trainLockAToB;
    private bool trainLockBToC;
    private bool trainLockCToA;
    private bool passSuccesCount3;
    public float allMatchElapsedTime;
    public float finishMatchElapsedTime;
    public float firstHalffinishMatchElapsedTime;
    public bool hasShowEnterFirstTime;
    public bool hasShowEnterSecondTime;
    private bool hasEnterHalfTime_;
    public float CoreGameFirstHalfMatchTotalTime;
    public float CoreGameSecondHalfMatchTotalTime;
    public float CoreGameFirstHalfMatchPVPTime;
    public float CoreGameSecondHalfMatchPVPTime;

    private Baller lastSkillBaller_;

    private bool isShowSkill_;
    private TeamData teamAData;
    private TeamData teamBData;
    public bool isYellowCardNeedShow;

    public Action DEBUG_OUTSIDE_OR_GOAL;
    public Action DEBUG_OUTSIDE;

    private Goal_FX goal_FX;

    // 相机拉近动画
    //not playing for shoot.
    public bool mainCameraBeforeFarToNear;

    public bool mainCameraFarToNear;
    private Team lastAttackingTeam;

    private GuideFirstMatchEnd firstMatchEnd_;

    private SecondHalfEnd secondHalfEnd;
    public ActiveFlyingText_TeamA activeFlyingTextTeamA;

    public ActiveFlyingText_TeamB activeFlyingTextTeamB;

    private Baller tempLastPossessingBaller;
    public PassType lastPassType;

    private int index4;
    private int index5;
    private int index6;
    private int index7;
    public float currentTimeScale;

    public float lastShootCameraTime;

    public float lastSkillCameraTime;

    public bool willShowShootCamera;

    public bool needShowShootCamera;

    public ShootCamera shootCamera_;

    public ShootGoalCenterCamera goalCenterCamera_;

    public CornerKickCamera cornerKickCamera_;

    public HeadShootCamera headShootCamera_;

    public ShootCameraLateral shootCameraLateral_;

    public Vector3 shootPoint;

    public float diff;

    public Vector3 followDirection;

    public float AnimKeyTime;

    public bool playAnimKeyTime;

    public bool isNormalShoot;

    public int slowType;

    /// <summary>
    /// 中路推进的底线: |z| of the goal lines, which the centre-pass drill dribbles towards.
    /// </summary>
    public float ceneterBanEndLine
    {
        get { return GM.current.field.Length * 0.5f; }
    }

    /// <summary>
    /// The asset bundle the match animations come from (ResourcesManager.animatorStatesDic reads
    /// clip lengths from it); set by whoever loads that bundle.
    /// </summary>
    public static AssetBundle localAssetBundle;

    // 特写镜头打开前的当前相机, restored when the close-up closes.
    private Camera lastCurrentCamera;

    private SkipButtonShootCamera boardSkipButtonShootCamera;

    private SkipButtonHeadShootCamera boardSkipButtonHeadShootCamera;

    private BreakthrowSkillCamera breakthrowCamera_;

    public bool needShowBreakthrowCamera;

    public bool willShowBreakthrowCamera;

    private SkipButtonBreakthrowCamera boardSkipButtonBreakthrowCamera;

    private ShootButtonColors shootButtonColor_;

    [SerializeField]
    private bool keepIdle_;

    void Awake()
    {
        // Order matters: the saved time scale is applied first, then scene objects are looked up
        // by exact name. Each Find assumes the named object exists and carries the component, and
        // the field-line helpers are hidden right after being found.
        resetTimeScale();
        // Loads the big skill effect prefab only when it is not cached yet; later Awakes reuse it.
        if (prefabs.Ballers.SkillFXBigObj == null)
        {
            prefabs.Ballers.SkillFXBigObj = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Skill_Effect/NewSkill/Passiveness/Passive_zalei_danti");
        }

        factors = new FactorData();

        football = GameObject.Find("Football").GetComponent<Football>();
        kFootball = GameObject.Find("KFootball").GetComponent<KFootball>();

        teamA = GameObject.Find("TeamA").GetComponent<Team>();
        teamB = GameObject.Find("TeamB").GetComponent<Team>();

        offsideLine = GameObject.Find("OffsideLine").GetComponent<OffsideLine>();
        offsideLine.gameObject.SetActive(false);
        offsideLineMinusX = GameObject.Find("OffsideLineMinusX").GetComponent<OffsideLineMinusX>();
        offsideLineMinusX.gameObject.SetActive(false);
        downPassCenterTiShi = GameObject.Find("DownPassCenterTiShi").GetComponent<DownPassCenterTiShi>();
        downPassCenterTiShi.gameObject.SetActive(false);
        offsideLineJinQu = GameObject.Find("OffsideLineJinQu").GetComponent<OffsideLineJinQu>();
        offsideLineJinQu.gameObject.SetActive(false);
        attackLine = GameObject.Find("AttackLine").GetComponent<AttackLine>();
        attackLine.gameObject.SetActive(false);

        // Goes through the gamePoint property, whose setter only stores the component.
        gamePoint = GameObject.Find("GamePoint").GetComponent<GamePoint>();

        ballerShadowDirectionController = GameObject.Find("BallerShadowDirectionController").GetComponent<BallerShadowDirectionController>();

        footballMeshRenderer = football.gameObject.GetComponent<MeshRenderer>();
        kFootballMeshRenderer = kFootball.gameObject.GetComponent<MeshRenderer>();

        // 计算比赛现实时间
        realMatchElapsedTime = 0;
        matchElapsedTime = 0;
        submitLeagueMatchCount = 0;

        // 获取脚本
        joystickButtons = GameObject.Find("JoystickButtons").GetComponent<JoystickButtons>();
        cameraListUseForCeremony = GameObject.Find("CameraListUseForCeremony").GetComponent<CameraListUseForCeremony>();
        footBallAnimatorController = GameObject.Find("FootBallAnimatorController").GetComponent<FootBallAnimatorController>();

        // 设置短一百米情况下 现实时间的映射
        CoreGameFirstHalfMatchRealTime = GM.current.configData.firstHalfMatchRealTime;
        CoreGameSecondHalfMatchRealTime = GM.current.configData.secondHalfMatchRealTime;
        // Factor = game seconds per real second. A regular first half maps 45 game minutes onto
        // the configured time, e.g. 2700 / 180 = 15. A new club gets a 45 s first half covering 90
        // game minutes: 5400 / 45 = 120. The int numerator is divided by a float, so nothing is
        // truncated.
        if (GM.current.playerClub.isNewClub())
        {
            CoreGameFirstHalfMatchRealTime = 45;
            firstHalfGameAndRealTimeFactor_ = 90 * 60 / CoreGameFirstHalfMatchRealTime;
        }
        else
        {
            firstHalfGameAndRealTimeFactor_ = 45 * 60 / CoreGameFirstHalfMatchRealTime;
        }
        secondHalfGameAndRealTimeFactor_ = 45 * 60 / CoreGameSecondHalfMatchRealTime;
        // The tactics-master speed flag is consumed (reset to false) and forces both halves to 60
        // real seconds, giving 2700 / 60 = 45 game seconds per real second; it overrides the
        // new-club values above.
        if (GM.current.playerClub.isTacticsMasterSpeedGame)
        {
            GM.current.playerClub.isTacticsMasterSpeedGame = false;
            CoreGameFirstHalfMatchRealTime = 60;
            CoreGameSecondHalfMatchRealTime = 60;
            firstHalfGameAndRealTimeFactor_ = 45 * 60 / CoreGameFirstHalfMatchRealTime;
            secondHalfGameAndRealTimeFactor_ = 45 * 60 / CoreGameSecondHalfMatchRealTime;
        }


        GM.current.im.isGetHistoryOK = false;
        // Saved match settings are keyed per channel, area and account; when none exist, playMode
        // keeps its current value.
        MatchDiskData matchDiskDisk = DiskDataFactory.createFromDisk<MatchDiskData>(CMM.current.gameConfig.channelId + "_" + CMM.current.user.areaId + "_" + CMM.current.user.accountId + "_" + "MatchDiskData");
        if (matchDiskDisk != null)
        {
            // flagOfAutoPlay: 1 selects AutoPlay, 2 HalfAutoPlay, and any other value HandPlay.
            if (matchDiskDisk.flagOfAutoPlay == 1)
            {
                current.playMode = PlayMode.AutoPlay;
            }
            else if (matchDiskDisk.flagOfAutoPlay == 2)
            {
                current.playMode = PlayMode.HalfAutoPlay;
            }
            else
            {
                current.playMode = PlayMode.HandPlay;
            }
        }
    }

    public IEnumerator displaySplash(Action action)
    {
        // Runs the fly-in, calls action, waits 0.2 s, then runs the fly-out; the zero-second wait
        // defers the action to a later frame. All waits use scaled time, so they stretch or shrink
        // with Time.timeScale.
        yield return splashObj.flyin_FX;

        yield return new WaitForSeconds(0f);

        if (action != null)
        {
            action();
        }

        yield return new WaitForSeconds(0.2f);

        yield return splashObj.flyout_FX;
    }

    public IEnumerator openDisplaySplash(Action action)
    {
        // First half of a split splash: flies in and runs action, then waits 0.5 s without flying
        // out; closeDisplaySplash completes it.
        yield return splashObj.flyin_FX;

        yield return new WaitForSeconds(0f);

        if (action != null)
        {
            action();
        }

        yield return new WaitForSeconds(0.5f);
    }
    public IEnumerator closeDisplaySplash(Action action)
    {
        // Second half of the split splash: waits 1.5 s, flies out, then runs action after the
        // fly-out and waits 0.2 s more before ending.
        yield return new WaitForSeconds(1.5f);
        yield return splashObj.flyout_FX;

        yield return new WaitForSeconds(0f);

        if (action != null)
        {
            action();
        }

        yield return new WaitForSeconds(0.2f);
    }
    public void do_displaySplash_pvpclient()
    {
        // Sets every baller's char flag before the splash starts, then runs the client kickoff
        // splash as a coroutine; allBallers must already be set.
        for (int i = 0, max = allBallers.Length; i < max; i++)
        {
            allBallers[i].setcharflag();
        }
        StartCoroutine(displaySplash_pvpclient());
    }

    public IEnumerator displaySplash_pvpclient()
    {
        // Same sequence as displaySplash after a 2 s delay, with pvpdokickoff as the action, so
        // kickoff happens between fly-in and fly-out.
        yield return new WaitForSeconds(2.0f);
        Action action = this.pvpdokickoff;
        yield return splashObj.flyin_FX;

        yield return new WaitForSeconds(0f);

        if (action != null)
        {
            action();
        }

        yield return new WaitForSeconds(0.2f);

        yield return splashObj.flyout_FX;
    }

    public void setTimeScale(float scale)
    {
        // Changes the global Unity time scale, which also scales the WaitForSeconds delays in the
        // splash coroutines.
        Time.timeScale = scale;
    }

    public void resetTimeScale()
    {
        // Applies the account's saved time scale, falling back to GM.current.TIME_SCALE when no
        // saved data exists or the saved string is empty. A non-empty string that is not a number
        // makes float.Parse throw, and parsing follows the current culture.
        UserLocalDiskData localDisk = DiskDataFactory.createFromDisk<UserLocalDiskData>(CMM.current.gameConfig.channelId + "_" + CMM.current.user.areaId + "_" + CMM.current.user.accountId + "_" + "UserLocalDiskData");
        if (localDisk == null)
        {
            setTimeScale(GM.current.TIME_SCALE);
            return;
        }
        if (localDisk.timeScaleNumber != "")
        {
            setTimeScale(float.Parse(localDisk.timeScaleNumber));
        }
        else
        {
            setTimeScale(GM.current.TIME_SCALE);
        }
    }
}
