/*
 * Keeps the match-wide state of a football game in one scene-level singleton: the two teams, the
 * ball, the ballers in each role, the match clock, and the input and camera flags. Other code
 * reaches it through the static accessor, which finds or creates the object on first use. Several
 * property setters do more than store a value. They keep linked fields in step: who possesses the
 * ball, who attacks and defends, and the previous kicker and receiver. Awake wires the scene
 * objects by name and turns each half's real duration into a game-time factor. The splash
 * coroutines time the splash screen and then run a callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using UniLinq;
using DG.Tweening;
using LitJson;

public partial class PRIVORACoreGameManager : MonoBehaviour, IDFCFixedUpdateDispatcher
{
    #region Singleton

    /// <summary>
    /// Lazily resolves the instance and caches it in a static field. Unity's overloaded null check
    /// treats a destroyed component as null, so after a scene change the next read looks the object
    /// up again.
    /// </summary>
    public static PRIVORACoreGameManager current
    {
        get
        {
            if (current_ == null)
            {
                // An object already placed in the scene under this name is reused, so its
                // serialized settings stay in effect.
                var managerObject = GameObject.Find(OBJ_NAME);
                if (managerObject == null)
                {
                    // When no object has this name, a fresh one is created with the component
                    // attached. Awake then runs at once and does all of its scene lookups.
                    managerObject = new GameObject(OBJ_NAME);
                    current_ = managerObject.AddComponent<PRIVORACoreGameManager>();
                }
                else
                {
                    current_ = managerObject.GetComponent<PRIVORACoreGameManager>();
                }
            }

            return current_;
        }
    }

    private const string OBJ_NAME = "_PRIVORACoreGameManager";
    private static PRIVORACoreGameManager current_;


    #endregion

    public GameObject godeye;

    protected internal PRIVORASplashObj splashObj;

    /// <summary>
    /// Waits 0.5 s, shows the splash, waits 2 s, then runs the callback, for about 2.5 s in total.
    /// WaitForSeconds counts scaled time, so setTimeScale stretches or shrinks these waits. With no
    /// splash object the coroutine ends at once and the callback is never invoked.
    /// </summary>
    public IEnumerator displaySplash(Action action)
    {
        if (!splashObj) yield break;
        yield return new WaitForSeconds(0.5f);
        splashObj.display();
        yield return new WaitForSeconds(2f);
        if (action != null)
        {
            action();
        }
    }

    /// <summary>
    /// Shows the splash at once and runs the callback 0.5 s before SPLASH_SHOW_TIME has passed.
    /// This lets the follow-up work start while the splash is still on screen.
    /// </summary>
    public IEnumerator openDisplaySplash(Action action)
    {
        if (!splashObj) yield break;

        splashObj.display();

        yield return new WaitForSeconds(PRIVORAGameConfig.SPLASH_SHOW_TIME - 0.5f);

        if (action != null)
        {
            action();
        }
    }

    /// <summary>
    /// Hides the splash first and then waits the full SPLASH_SHOW_TIME before the callback. Any
    /// hide animation therefore has the whole show time to finish.
    /// </summary>
    public IEnumerator closeDisplaySplash(Action action)
    {
        if (!splashObj) yield break;
        splashObj.hide();

        yield return new WaitForSeconds(PRIVORAGameConfig.SPLASH_SHOW_TIME);

        if (action != null)
        {
            action();
        }
    }

    public PRIVORAOffsideLine offsideLine;
    public PRIVORAAttackLine attackLine;
    public PRIVORAOffsideLineMinusX offsideLineMinusX;
    public PRIVORADownPassCenterTiShi downPassCenterTiShi;
    public PRIVORAOffsideLineJinQu offsideLineJinQu;
    public PRIVORABallerShadowDirectionController ballerShadowDirectionController;
    public PRIVORAGoalmouthPointsController goalmouthPointsController;
    /// <summary>
    /// Created fresh in Awake; the setter is private, so outside code only reads it.
    /// </summary>
    public PRIVORAFactorData factors { get; private set; }

    private PRIVORAGamePoint gamePoint_;

    /// <summary>
    /// Reading this property can change the scene. Outside training states it re-activates the
    /// game-point object if it was hidden, so callers always get an active one during a real match.
    /// </summary>
    public PRIVORAGamePoint gamePoint
    {
        get
        {
            if (!gamePoint_.gameObject.activeSelf && notTrainGame())
            {
                gamePoint_.gameObject.SetActive(true);
            }

            return gamePoint_;
        }
        set { gamePoint_ = value; }
    }

    public PRIVORAFootball football { get; private set; }
    public DFCKFootball kFootball { get; private set; }

    //
    // Match Time
    //
    public const float firstHalf_match_real_secs = 45 * 60;
    /// <summary>
    /// Each half covers 2700 game seconds (45 × 60). Awake divides this by the real duration of the
    /// half to get how fast game time runs.
    /// </summary>
    public const float secondHalf_match_real_secs = 45 * 60;
    public Transform testPosTrans;
    public Vector3 testPos;
    public GameObject testPoint;

    public PRIVORAMatchTimeState timeState { get; private set; }
    public PRIVORAMatchState matchState_;

    /// <summary>
    /// Timeout latches. Once Timeout is set, timeOutState stays true and every later assignment is
    /// ignored until some other code clears that public flag. For example, setting Timeout and then
    /// Normal leaves the state at Timeout.
    /// </summary>
    public PRIVORAMatchState matchState
    {
        get { return matchState_; }
        set
        {
            if (value == PRIVORAMatchState.Timeout)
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

    public bool timeOutState;

    /// <summary>
    /// True only when play is in a stoppage-like state, one that is not Normal, CornerKick or
    /// CornerKickNext, and no training mode is active. For example, Timeout gives true, but
    /// TrainLongPassBall gives false.
    /// </summary>
    public bool notNormalGame()
    {
        return matchState != PRIVORAMatchState.Normal &&
               matchState != PRIVORAMatchState.CornerKick
               && matchState != PRIVORAMatchState.CornerKickNext &&
               notTrainGame();
    }

    /// <summary>
    /// Lists the five training-drill states. Any other state, including Normal and Timeout, counts
    /// as a real game.
    /// </summary>
    public bool notTrainGame()
    {
        return matchState != PRIVORAMatchState.TrainGame2PersonPass
               && matchState != PRIVORAMatchState.TrainGame3PersonPass &&
               matchState != PRIVORAMatchState.TrainGameBeforeStart &&
               matchState != PRIVORAMatchState.TrainGameDownPassCenter &&
               matchState != PRIVORAMatchState.TrainLongPassBall;
    }

    public PRIVORATeam teamA;
    public PRIVORATeam teamB;
    public PRIVORABaller[] allBallers { get; set; }

    /// <summary>
    /// The point counts as on the pitch when it lies strictly inside half the field width on x and
    /// half the length on z, about a field centred on the origin. For example, with a width of 68,
    /// x = 34 is rejected and x = 33.9 is accepted.
    /// </summary>
    public bool isTouchPositionValid
    {
        get
        {
            return Mathf.Abs(currentTouchSelectedTargetPosition.x) < DFCGM.current.field.Width * 0.5f &&
                   Mathf.Abs(currentTouchSelectedTargetPosition.z) < DFCGM.current.field.Length * 0.5f;
        }
    }

    public PRIVORATeam currentAttackingTeam { get; set; }
    public PRIVORATeam currentDefensingTeam { get; set; }
    public PRIVORATeam possessingTeam { get; private set; }

    /// <summary>
    /// Sets the team directly without touching possessingBaller. This lets callers assign
    /// possession to a team while no single baller holds the ball.
    /// </summary>
    public void setPossessingTeam(PRIVORATeam team)
    {
        possessingTeam = team;
    }

    public PRIVORABaller currentTouchSelectedBaller;

    public float lastDefenseTime; // 最后一次球员变成防守状态的时间

    public bool isCornerKick;
    public bool isCornerKickForSkill;

    private PRIVORABaller possessingBaller_;

    /// <summary>
    /// Every assignment clears lastPossessingBaller, even a null one. Only a non-null baller
    /// updates possessingTeam and resets that baller's dribbling target and random skill rate.
    /// Assigning null therefore leaves possessingTeam pointing at the previous team.
    /// </summary>
    public PRIVORABaller possessingBaller
    {
        get { return possessingBaller_; }
        set
        {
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

    private PRIVORABaller receivingBaller_;

    /// <summary>
    /// Shifts the previous receiver into lastReceivingBaller before it is overwritten, so one step
    /// of receive history is kept.
    /// </summary>
    public PRIVORABaller receivingBaller
    {
        get { return receivingBaller_; }
        set
        {
            lastReceivingBaller = receivingBaller_;
            receivingBaller_ = value;
        }
    }

    private PRIVORABaller nextBaller_;

    public PRIVORABaller nextBaller
    {
        get { return nextBaller_; }
        set { nextBaller_ = value; }
    }

    public float flyDetal;

    private PRIVORABaller thinkNextBallerForLongPassLMAndRMSkill_;

    public PRIVORABaller thinkNextBallerForLongPassLMAndRMSkill
    {
        get { return thinkNextBallerForLongPassLMAndRMSkill_; }
        set { thinkNextBallerForLongPassLMAndRMSkill_ = value; }
    }

    private PRIVORABaller attackChasingBaller_;

    public PRIVORABaller attackChasingBaller
    {
        get { return attackChasingBaller_; }
        set { attackChasingBaller_ = value; }
    }

    private PRIVORABaller defenseChasingBaller_;

    public PRIVORABaller defenseChasingBaller
    {
        get { return defenseChasingBaller_; }
        set { defenseChasingBaller_ = value; }
    }

    [SerializeField] private PRIVORABaller preHoldingBaller_;

    public PRIVORABaller preHoldingBaller
    {
        get { return preHoldingBaller_; }
        set { preHoldingBaller_ = value; }
    }

    [SerializeField] private PRIVORABaller lastPossessingBaller_;

    public PRIVORABaller lastPossessingBaller
    {
        get { return lastPossessingBaller_; }
        set { lastPossessingBaller_ = value; }
    }

    public PRIVORABaller lastHoldingBaller_;

    /// <summary>
    /// Each assignment first cancels the ball's shooting-start flag. The team-change block runs
    /// only when the new holder belongs to a different team than the current attackers. Passes
    /// inside one team skip it.
    /// </summary>
    public PRIVORABaller lastHoldingBaller
    {
        get { return lastHoldingBaller_; }
        set
        {
            football.shootStarting = false;

            lastHoldingBaller_ = value;

            // A null value falls back to the nearest baller of either team. After this step the
            // field is only null if both teams have no ballers, and in that case ballersByDistance[0] throws
            // instead.
            if (lastHoldingBaller_ == null)
            {
                tmpballers.Clear();
                tmpballers.AddRange(teamA.ballers);
                tmpballers.AddRange(teamB.ballers);
                // Ballers are ranked by their distance to the ball, and the first, nearest,
                // becomes the holder. tmpballers is a reused buffer, cleared first so ballers from
                // an earlier call do not stay in it.
                var ballersByDistance = tmpballers.OrderBy(a => a.disBetweenTwoPoints(a.transform.position, football.transform.position)).ToArray();
                lastHoldingBaller_ = ballersByDistance[0];
            }

            if (lastHoldingBaller_ != null && currentAttackingTeam != lastHoldingBaller_.team)
            {
                // Possession has changed sides, so attack and defence swap. The defending team is
                // always the one that is not attacking.
                currentAttackingTeam = lastHoldingBaller_.team;
                currentDefensingTeam = currentAttackingTeam == teamA ? teamB : teamA;
                lastHoldingBaller_.resetHoldingTime();
                // The control-time stamp uses matchElapsedTimeByGame, the game-time clock, not the
                // real-time clock.
                lastHoldingBaller_.team.lastControlFootBallTime = current.matchElapsedTimeByGame;

                // The new defending side picks its defenders again, and the touch selection and
                // last passer are dropped because they belonged to the previous phase of play.
                lastHoldingBaller.theOtherTeam.reselectDefinder(false);
                current.currentTouchSelectedBaller = null;
                currentAttackingTeam.lastPassBaller = null;
                // When team A is now defending, its last chosen defender is restored as the
                // selected one. When team A attacks, the selection is cleared so the
                // selectedBaller getter follows the ball holder.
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

    private PRIVORABaller lastKickedBaller_;

    public PRIVORABaller selectedBaller_;

    /// <summary>
    /// Outside the "runasclient" PVP state the getter recomputes the value on every read. If team B
    /// holds the ball, it returns team A's selected defender, or team A's last defender when none
    /// is selected. Otherwise it returns the holder. The setter's value only survives in the
    /// "runasclient" state.
    /// </summary>
    public PRIVORABaller selectedBaller
    {
        get
        {
            if (DFCGM.current.PRIVORAPlayerClub.pvpState != "runasclient")
            {
                if (lastHoldingBaller != null && lastHoldingBaller.team == teamB)
                {
                    selectedBaller_ = teamA.selectedDefinder ?? teamA.lastDefinder;
                }
                else
                {
                    selectedBaller_ = lastHoldingBaller;
                }
            }

            return selectedBaller_;
        }
        set { selectedBaller_ = value; }
    }

    /// <summary>
    /// Drops the defence, marking and core-person links on every baller of both teams. After this
    /// no baller keeps a marking target from an earlier phase of play.
    /// </summary>
    public void clearAllBallersDefender()
    {
        for (int i = 0, imax = teamA.ballers.Length; i < imax; i++)
        {
            teamA.ballers[i].lastDefenseBaller = null;
            teamA.ballers[i].lastMarkingBaller = null;
            teamA.ballers[i].lastCorePersionBaller = null;
        }

        for (int i = 0, imax = teamB.ballers.Length; i < imax; i++)
        {
            teamB.ballers[i].lastDefenseBaller = null;
            teamB.ballers[i].lastMarkingBaller = null;
            teamB.ballers[i].lastCorePersionBaller = null;
        }
    }

    public PRIVORABaller lastKickedBallerSecond;
    public float lastKickedBallerSecondShootTime;

    /// <summary>
    /// Keeps two steps of kick history. The previous kicker moves into lastKickedBallerSecond, and
    /// the time of the assignment is recorded from Time.time, which is scaled time.
    /// </summary>
    public PRIVORABaller lastKickedBaller
    {
        get { return lastKickedBaller_; }
        set
        {
            lastKickedBallerSecond = lastKickedBaller_;

            lastKickedBaller_ = value;
            lastKickedBallerSecondShootTime = Time.time;
        }
    }

    /// <summary>
    /// Starts the cut-blood animation coroutine on each name label that is visible and not busy.
    /// Hidden or busy labels are skipped, not queued.
    /// </summary>
    public void playCutBloodAnimation()
    {
        for (int i = 0, imax = nameList_.Count; i < imax; i++)
        {
            var ballerName = nameList_[i];
            if (ballerName.gameObject.activeSelf && !ballerName.busy)
            {
                StartCoroutine(ballerName.setCutBloodAnimation());
            }
        }
    }

    public PRIVORABaller lastShootBaller;
    public PRIVORABaller lastCelebrateBaller;

    public bool guideState;
    public bool yongCupGuideState;
    public bool realGameStart;
    public bool guideLock;

    public PRIVORATeam lastGoalTeam { get; private set; }
    public PRIVORABaller lastReceivingBaller;
    public PRIVORABaller lastPassingBaller;


    Dictionary<string, string> currentMatchData;

    public PRIVORABaller lastOutSideBaller;
    public PRIVORARefereeBaller refereeBaller;
    public PRIVORABaller foulBaller;
    public PRIVORABaller invadedBaller;
    public Vector3 foulPlace;

    [SerializeField] public bool pauseAI;

    [SerializeField] public bool touchMode;
    [SerializeField] public bool playerBegainChange;

    [SerializeField] public bool flagOfIsPause;

    public PRIVORASwitchCameras switchCameras;
    public PRIVORACameraListUseForCeremony cameraListUseForCeremony;
    public PRIVORAFootBallAnimatorController footBallAnimatorController;
    public PRIVORAJoystickButtons joystickButtons;
    public PRIVORAEightDirections eightDirection;
    public PRIVORAEightDirections synceightDirection;
    private float firstHalfGameAndRealTimeFactor_;
    private float secondHalfGameAndRealTimeFactor_;

    //上半场已持续比赛时间，是游戏时间
    [SerializeField] public float firstHalfMatchElapsedTime;

    //下半场已持续比赛时间，是游戏时间
    [SerializeField] public float secondHalfMatchElapsedTime;
    //PVP上半场已持续比赛时间，是游戏时间
    [SerializeField] public float pvp_firstHalfMatchElapsedTime;
    //PVP下半场已持续比赛时间，是游戏时间
    [SerializeField] public float pvp_secondHalfMatchElapsedTime;

    [SerializeField] public float matchElapsedTime;


    //当前场次，上半场已持续比赛时间，计算实际时间+游戏时间
    [SerializeField] public float firstHalfMatchElapsedTimeByGame;

    //当前场次，下半场已持续比赛时间，计算实际时间+游戏时间
    [SerializeField] public float secondHalfMatchElapsedTimeByGame;

    //当前场次已持续比赛时间，计算实际时间+游戏时间
    [SerializeField] public float matchElapsedTimeByGame;

    [SerializeField] public float CoreGameFirstHalfMatchRealTime;
    [SerializeField] public float CoreGameSecondHalfMatchRealTime;

    [SerializeField] public float showGameTime;

    /// <summary>
    /// Returns the configured real duration of the current half, using the second-half value once
    /// hasEnterHalfTime is set. It reads configData directly, not the match-type values Awake
    /// stores in CoreGameFirstHalfMatchRealTime and CoreGameSecondHalfMatchRealTime.
    /// </summary>
    public float getTimeDynamicFactor()
    {
        if (hasEnterHalfTime)
        {
            return DFCGM.current.configData.secondHalfMatchRealTime;
        }
        else
        {
            return DFCGM.current.configData.firstHalfMatchRealTime;
        }
    }

    //上半场已持续比赛实际时间，
    [SerializeField]
    public float firstHalfRealMatchElapsedTime { get; private set; }

    //下半场已持续比赛实际时间
    [SerializeField]
    public float secondHalfRealMatchElapsedTime { get; private set; }

    //已持续比赛实际时间
    [SerializeField]
    public float realMatchElapsedTime { get; private set; }

    public int useHandPlayNumber;

    public DFCAIJoystickManager aiJoystickManager;

    /// <summary>
    /// Compares the squared ball distances of each team's nearest baller. When the two distances
    /// are equal, the strict less-than hands the result to team B.
    /// </summary>
    public PRIVORABaller nearestBallerOfBall
    {
        get
        {
            return teamA.nearestBallerOfBall.sqrDistanceFromBall < teamB.nearestBallerOfBall.sqrDistanceFromBall
                ? teamA.nearestBallerOfBall
                : teamB.nearestBallerOfBall;
        }
    }

    public bool isSelcectBassa;
    public bool isContinueVS;
    public PRIVORACardValue dataValueMax;
    public bool isUseJoystickMove;

    public float useForJoystickValueX;

    public bool isUseFootBallAnimator;

    [SerializeField] public float useForJoystickValueY;

    public bool isJoystickOnDrag;
    private PRIVORABaller joystickReceivingBaller_;

    public PRIVORABaller joystickReceivingBaller
    {
        get { return joystickReceivingBaller_; }
        set { joystickReceivingBaller_ = value; }
    }

    public float useForJoystickChangeValueX;

    public float useForJoystickChangeValueY;

    public bool isJoystickChangeOnDrag;
    private PRIVORABaller joystickChangingBaller_;

    public PRIVORABaller joystickChangingBaller
    {
        get { return joystickChangingBaller_; }
        set { joystickChangingBaller_ = value; }
    }

    public bool clickSkipButton;
    public bool clickSkipCelebrateButton;

    public bool isPassedBall;

    public bool prohibitGenerationChaseBaller;

    public bool isOffLineAction;

    public bool isShowCountImage;

    public bool isClickCountImage;
    public PRIVORAFetterMatchBoard fetterMatchBoard;

    private MeshRenderer footballMeshRenderer;
    private MeshRenderer kFootballMeshRenderer;
    private int saveMatchDataId;

    public bool isDataReady;

    private float lastAutoSelectDefenderTime_;
    private bool isGameEnter85Min;
    bool isGameEnter40Min;
    string tmpAudioName;

    bool isShowAnyLine;
    float showAnyLineTime;

    public bool isYellowCardNeedShow;

    #region debug

    public Action DEBUG_OUTSIDE_OR_GOAL;
    public Action DEBUG_OUTSIDE;

    #endregion

    #region UNITY CALL BACKS

    PRIVORAGoal_FX goal_FX;

    private bool isExeShowShooting;

    int submitLeagueMatchCount;

    PRIVORATeam lastAttackingTeam;

    #region 临时调整

    public bool mainCameraBeforeFarToNear;
    public bool mainCameraFarToNear;
    private PRIVORASecondHalfEnd secondHalfEnd;

    #endregion

    #endregion

    bool lockEnterLeagueMatchState;
    bool lockEnterArenaMatchState;

    public PRIVORAActiveFlyingText_TeamA activeFlyingTextTeamA;
    public PRIVORAActiveFlyingText_TeamB activeFlyingTextTeamB;

    public PRIVORAActiveFlyingText_Book_TeamA activeFlyingTextBookTeamA;
    public PRIVORAActiveFlyingText_Book_TeamB activeFlyingTextBookTeamB;
    public PRIVORAActiveFlyingText_Coach_TeamA activeFlyingText_CoachTeamA;
    public PRIVORAActiveFlyingText_Coach_TeamB activeFlyingText_CoachTeamB;

    private bool lockFirstHalfAttackingTeam;
    private bool lockSecondHalfAttackingTeam;
    public bool LockEightDirection;
    public int passSuccesCount;
    bool trainLockMeiXi;
    bool trainLockSuYaLeiSi;
    bool trainLockAToB;
    bool trainLockBToC;
    bool trainLockCToA;
    bool passSuccesCount3;
    public float allMatchElapsedTime;
    public float finishMatchElapsedTime;
    public float firstHalffinishMatchElapsedTime;
    public bool hasShowEnterFirstTime;
    public bool hasShowEnterSecondTime;


    private bool hasEnterHalfTime_;

    private PRIVORABaller lastSkillBaller_;
    private bool isShowSkill_;

    private bool footballMeshRendererEnabled;
    private bool kFootballMeshRendererEnabled;

    private PRIVORATeamData teamAData;
    private PRIVORATeamData teamBData;

    private PRIVORABaller tempLastPossessingBaller;

    public PRIVORAPassType lastPassType;

    private int index4;
    private int index5;
    private int index6;
    private int index7;
    public float currentTimeScale;

    public float lastShootCameraTime;
    public float lastSkillCameraTime;

    public bool willShowShootCamera;
    public bool needShowShootCamera;
    public PRIVORAShootCamera shootCamera_;
    public PRIVORAShootGoalCenterCamera goalCenterCamera_;
    public PRIVORACornerKickCamera cornerKickCamera_;
    public PRIVORAHeadShootCamera headShootCamera_;
    public PRIVORAShootCameraLateral shootCameraLateral_;

    public Vector3 shootPoint;
    public float diff;
    public Vector3 followDirection;

    public float AnimKeyTime;
    public bool playAnimKeyTime;
    public bool isNormalShoot;
    public int slowType;

    PRIVORASkipButtonShootCamera boardSkipButtonShootCamera;
    PRIVORASkipButtonHeadShootCamera boardSkipButtonHeadShootCamera;
    public bool forceSpeedup;
    private PRIVORABreakthrowSkillCamera breakthrowCamera_;
    public bool needShowBreakthrowCamera;
    public bool willShowBreakthrowCamera;
    PRIVORASkipButtonBreakthrowCamera boardSkipButtonBreakthrowCamera;
    // The gameplay camera to go back to when a shot, skill or corner camera closes.
    private Camera lastCurrentCamera;
    private PRIVORAShootButtonColors shootButtonColor_;

    [SerializeField] private bool keepIdle_;

    #region unity

    /// <summary>
    /// resetTimeScale runs first, so the match starts at the configured scale unless forceSpeedup
    /// is already set.
    /// </summary>
    private void Awake()
    {
        resetTimeScale();

        // The skill effect prefab is loaded once and kept in a static field. Later managers reuse
        // it instead of loading it again.
        if (PRIVORAPrefabs.Ballers.SkillFXBigObj == null)
        {
            PRIVORAPrefabs.Ballers.SkillFXBigObj =
                PRIVORAGameManager.loadAsset<GameObject>(
                    "Prefabs/Skill_Effect/NewSkill/Passiveness/Passive_zalei_danti");
        }


        factors = new PRIVORAFactorData();

        // Scene objects are looked up by exact name. If one is missing, the GetComponent call on
        // the null result throws, and the rest of Awake does not run.
        football = GameObject.Find("PRIVORAFootball").GetComponent<PRIVORAFootball>();
        kFootball = GameObject.Find("DFCKFootball").GetComponent<DFCKFootball>();
        teamA = GameObject.Find("PRIVORATeamA").GetComponent<PRIVORATeam>();
        teamB = GameObject.Find("PRIVORATeamB").GetComponent<PRIVORATeam>();
        offsideLine = GameObject.Find("PRIVORAOffsideLine").GetComponent<PRIVORAOffsideLine>();
        // The offside and attack lines start hidden and are meant to be shown only when needed.
        offsideLine.gameObject.SetActive(false);
        offsideLineMinusX = GameObject.Find("PRIVORAOffsideLineMinusX").GetComponent<PRIVORAOffsideLineMinusX>();
        offsideLineMinusX.gameObject.SetActive(false);
        ballerShadowDirectionController =
            GameObject.Find("PRIVORABallerShadowDirectionController").GetComponent<PRIVORABallerShadowDirectionController>();
        // The renderers are taken after both balls are found, because they come from those
        // objects.
        footballMeshRenderer = football.gameObject.GetComponent<MeshRenderer>();
        kFootballMeshRenderer = kFootball.gameObject.GetComponent<MeshRenderer>();
        attackLine = GameObject.Find("PRIVORAAttackLine").GetComponent<PRIVORAAttackLine>();
        attackLine.gameObject.SetActive(false);
        // Assigned through the setter into the private field; the getter's re-activation only
        // applies when the property is read.
        gamePoint = GameObject.Find("PRIVORAGamePoint").GetComponent<PRIVORAGamePoint>();
        fetterMatchBoard = GameObject.Find("PRIVORAFetterMatchBoard").GetComponent<PRIVORAFetterMatchBoard>();

        realMatchElapsedTime = 0;
        matchElapsedTime = 0;
        submitLeagueMatchCount = 0;

        joystickButtons = GameObject.Find("PRIVORAJoystickButtons").GetComponent<PRIVORAJoystickButtons>();

        cameraListUseForCeremony = GameObject.Find("PRIVORACameraListUseForCeremony")
            .GetComponent<PRIVORACameraListUseForCeremony>();
        footBallAnimatorController = GameObject.Find("PRIVORAFootBallAnimatorController")
            .GetComponent<PRIVORAFootBallAnimatorController>();


        // Practice uses the global config durations, Novice and FetterGuide use a fixed 15 s per
        // half, and every other match type uses the durations held by the player club.
        if (DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.Practice)
        {
            CoreGameFirstHalfMatchRealTime = DFCGM.current.configData.firstHalfMatchRealTime;
            CoreGameSecondHalfMatchRealTime = DFCGM.current.configData.secondHalfMatchRealTime;
        }
        else if (DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.Novice)
        {
            CoreGameFirstHalfMatchRealTime = 15;
            CoreGameSecondHalfMatchRealTime = 15;
        }
        else if (DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.FetterGuide)
        {
            CoreGameFirstHalfMatchRealTime = 15;
            CoreGameSecondHalfMatchRealTime = 15;
        }
        else
        {
            CoreGameFirstHalfMatchRealTime = DFCGM.current.PRIVORAPlayerClub.firstHalfMatchRealTime;
            CoreGameSecondHalfMatchRealTime = DFCGM.current.PRIVORAPlayerClub.secondHalfMatchRealTime;
        }

        // Game seconds per real second. For Novice, 2700 / 15 = 180, so each real second advances
        // the match clock by three game minutes.
        firstHalfGameAndRealTimeFactor_ = firstHalf_match_real_secs / CoreGameFirstHalfMatchRealTime;
        secondHalfGameAndRealTimeFactor_ = secondHalf_match_real_secs / CoreGameSecondHalfMatchRealTime;
    }

    #endregion

    public void setTimeScale(float scale)
    {
        Time.timeScale = scale;
    }

    /// <summary>
    /// Does nothing while forceSpeedup is set, so a forced speed-up survives calls that would
    /// otherwise restore the normal scale.
    /// </summary>
    public void resetTimeScale()
    {
        if (!forceSpeedup)
        {
            setTimeScale(DFCGM.current.TIME_SCALE);
        }
    }
}
