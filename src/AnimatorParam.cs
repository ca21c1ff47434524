/// <summary>
/// 动画参数
/// </summary>
public sealed class AnimatorParam
{
	/// <summary>
	/// This private, argument-free constructor means outside code cannot create an instance with no
	/// arguments. Every shared instance below is built with the seven-parameter constructor
	/// instead.
	/// </summary>
	private AnimatorParam () { }

	/// <summary>
	/// Stores each argument in its property in order. Calls may leave out the last four arguments:
	/// hitPosY and waitT then fall back to 0, startPV to ParamValue.Start_1 (1) and endPV to
	/// ParamValue.Disable_M1 (-1). For example, ByTacklingNotFall passes only a state, a parameter
	/// and 0.5f, so it ends with hitPosY 0, waitingTimeWhenEnding 0, startParamValue 1 and
	/// endParamValue -1. The defaults must be compile-time constants, which is why they name const
	/// fields of ParamValue.
	/// </summary>
	private AnimatorParam (
			string stateN, string paramN,
	    	float hitT, float hitPosY = 0,
			float waitT = 0, float startPV = ParamValue.Start_1, float endPV = ParamValue.Disable_M1)
	{
		stateName = stateN;
		paramName = paramN;
		hitTime = hitT;
		this.hitPosY = hitPosY;
		waitingTimeWhenEnding = waitT;
		startParamValue = startPV;
		endParamValue = endPV;
		// When this line runs, offsetPos has not been set yet and still holds its default, so its
		// z is 0 and the result is (0, 0, 0). The entries with an object initializer, such as
		// FootShoot, replace this value afterwards, because an initializer runs after the
		// constructor returns. The private setter can be used there only because those
		// initializers are inside this class.
		offsetPos = new UnityEngine.Vector3 (0, 0, offsetPos.z);
	}

	/// <summary>
	/// This is one of the StateName constants. Several entries share a state, so a state does not
	/// pick out a single entry: Shoot is used by FootShoot, Shoot and the three ShootWhileHolding
	/// entries, SlideTrackleNear is used by both SlideTackleNear entries, and TakePass is used by
	/// TakePass and TakeLongPass.
	/// </summary>
	public string stateName { get; private set; }

	/// <summary>
	/// This is one of the ParamName constants, and many entries share one. ShootAmount serves the
	/// whole shooting group plus OuterFlying, SaveBallAmount serves nearly every keeper entry, and
	/// PassAmount serves the Pass and TurnPassBall entries. A change to a parameter's text
	/// therefore affects every entry that names it.
	/// </summary>
	public string paramName { get; private set; }

	/// <summary>
	/// The hitT argument is stored exactly as given. In this table it runs from 0, used by
	/// Dribbling and the dribble and pull-ball groups, up to 4.73 for CornerKick. No unit or range
	/// is enforced here.
	/// </summary>
	public float hitTime { get; private set; }

	/// <summary>
	/// This value stays 0 unless a fourth argument is passed. Only a few entries set it: HeadShoot
	/// (2.37), HeadFlyingShoot (2), PokeShoot (0.6), ShaoLin, Kick and Tooth (0.5), AirVolley
	/// (0.28), ShootFlip (0.3), SkillCross (0.25), and SkillTackle, SkillTackleRepeat and
	/// ByDragging (0.1).
	/// </summary>
	public float hitPosY { get; private set; }

	/// <summary>
	/// This comes from waitT and defaults to 0. In this table it runs up to 4.6416664 for
	/// SkillScorpion. Most Miss and Speed keeper entries differ from their base entry only here and
	/// in hitTime.
	/// </summary>
	public float waitingTimeWhenEnding { get; private set; }

	/// <summary>
	/// The default is ParamValue.Start_1, which is 1. The shooting entries pass
	/// ParamValue.ShootValue constants, many entries pass Ready_0D1 (0.1), and BySlideTackle,
	/// JumpSlideTackle and LateralMove pass the SET_BY_LOGIC sentinel (-9999). A few pass literals
	/// instead: 0.1f, 0.2f, 14 and 16.
	/// </summary>
	public float startParamValue { get; private set; }

	/// <summary>
	/// The default is Disable_M1, which is -1. Only three entries pass their own value: LateralMove
	/// passes 0, and BreakThroughMarking and MarkLoop pass -0.01f.
	/// </summary>
	public float endParamValue { get; private set; }

	/// <summary>
	/// 球员动作偏移量
	/// 动作接到球之前懂起来（动作开始）的位置，相对于动作开始播放时的位置
	/// </summary>
	public UnityEngine.Vector3 offsetPos { get; private set; }

	/// <summary>
	/// Traced through the constructor, this entry gets stateName "Shoot", paramName "ShootAmount",
	/// hitTime 0.4, hitPosY 0, waitingTimeWhenEnding 0.1, startParamValue 1 and endParamValue -1.
	/// The initializer then sets offsetPos to (0, 0, -0.3), replacing the (0, 0, 0) the constructor
	/// left.
	/// </summary>
	public static readonly AnimatorParam FootShoot 		   = new AnimatorParam (StateName.Shoot, ParamName.ShootAmount, 0.4f, 0, 0.1f) {
			offsetPos = new UnityEngine.Vector3(0f,0f,-0.3f)
        };

    /// <summary>
    /// The start value is the literal 14. That is the same number as
    /// ParamValue.ShootValue.PushShoot, but it is written out, so changing that constant does not
    /// change this entry. The entry waits 1.36 at the end, against 0.1 for FootShoot.
    /// </summary>
    public static readonly AnimatorParam PushShoot 		   = new AnimatorParam (StateName.PushShoot, ParamName.ShootAmount, 0.3f, 0, 1.36f, 14) {
			offsetPos = new UnityEngine.Vector3(0f,0f,-0.3f)
        };

	/// <summary>
	/// This entry and ShootWhileHolding2 and ShootWhileHolding3 share the Shoot state, the
	/// ShootAmount parameter, the default start of 1 and the (0, 0, -0.3) offset. They differ only
	/// in hitTime (0.648, 0.38, 0.356) and ending wait (1.352, 1.235, 1.97). The default start of 1
	/// equals ShootValue.ShootWhileHolding.
	/// </summary>
	public static readonly AnimatorParam ShootWhileHolding = new AnimatorParam (StateName.Shoot, ParamName.ShootAmount, 0.648f, 0, 1.352f) {
			offsetPos = new UnityEngine.Vector3(0f,0f,-0.3f)
		};
    /// <summary>
    /// Apart from the values shown, this entry matches ShootWhileHolding.
    /// </summary>
    public static readonly AnimatorParam ShootWhileHolding2 = new AnimatorParam(StateName.Shoot, ParamName.ShootAmount, 0.38f,0,1.235f){
            offsetPos = new UnityEngine.Vector3(0f,0f,-0.3f)
        };
    /// <summary>
    /// This entry has the longest ending wait of the three ShootWhileHolding entries.
    /// </summary>
    public static readonly AnimatorParam ShootWhileHolding3 = new AnimatorParam(StateName.Shoot, ParamName.ShootAmount, 0.356f,0, 1.97f) {
            offsetPos = new UnityEngine.Vector3(0f,0f,-0.3f)
        };
    /// <summary>
    /// The start is set through ShootValue.ShootNormal, which is 15. The entry has no initializer,
    /// so offsetPos keeps the constructor's (0, 0, 0).
    /// </summary>
    public static readonly AnimatorParam ShootNormal       = new AnimatorParam (StateName.ShootNormal, ParamName.ShootAmount, 0.35f, 0, 0.3f, ParamValue.ShootValue.ShootNormal);

    /// <summary>
    /// This uses the same state as FootShoot but has no initializer, so its offsetPos stays at zero
    /// while FootShoot's has z = -0.3. Its start of 1 comes from the default and equals
    /// ShootValue.Shoot.
    /// </summary>
    public static readonly AnimatorParam Shoot 			   = new AnimatorParam (StateName.Shoot, ParamName.ShootAmount, 0.35f, 0, 0.3f);

    /// <summary>
    /// The offset here is further back (-0.9) than the -0.3 used by most shooting entries. The
    /// start is ShootValue.ProwessShoot, which is 2.
    /// </summary>
    public static readonly AnimatorParam ProwessShoot 	   = new AnimatorParam (StateName.ProwessShoot, ParamName.ShootAmount, 0.26f, 0, 0.7f, ParamValue.ShootValue.ProwessShoot) {
			offsetPos = new UnityEngine.Vector3(0f,0f,-0.9f)
        };

    /// <summary>
    /// This is the largest hitPosY in the table (2.37). The waitT of 0 leaves no ending wait. The
    /// start is ShootValue.HeadShoot, which is 10.
    /// </summary>
    public static readonly AnimatorParam HeadShoot		   = new AnimatorParam (StateName.HeadShoot, ParamName.ShootAmount, 0.23f, 2.37f, 0, ParamValue.ShootValue.HeadShoot);
    /// <summary>
    /// This entry has hitPosY 2, an ending wait of 1.5 and a start of 11, which is
    /// ShootValue.HeadFlyingShoot.
    /// </summary>
    public static readonly AnimatorParam HeadFlyingShoot   = new AnimatorParam (StateName.HeadFlyingShoot, ParamName.ShootAmount, 0.35f, 2, 1.5f, ParamValue.ShootValue.HeadFlyingShoot);
    /// <summary>
    /// This entry has hitPosY 0.28, and its start is ShootValue.AirVolley, which is 16 and the
    /// highest ShootValue.
    /// </summary>
    public static readonly AnimatorParam AirVolley 		   = new AnimatorParam (StateName.AirVolley, ParamName.ShootAmount, 0.4f, 0.28f, 0.3f, ParamValue.ShootValue.AirVolley);

    /// <summary>
    /// PokeShoot and ShootFlip carry the largest backward offset in the table, z = -1.4. Each one
    /// also sets a non-zero hitPosY: 0.6 here and 0.3 for ShootFlip.
    /// </summary>
    public static readonly AnimatorParam PokeShoot		   = new AnimatorParam (StateName.PokeShoot, ParamName.ShootAmount, 0.35f, 0.6f, 0.3f, ParamValue.ShootValue.PokeShoot) {
			offsetPos = new UnityEngine.Vector3(0f,0f,-1.4f)
        };

    /// <summary>
    /// The start comes from ShootValue.FlipShoot, which is 13. That constant's name differs from
    /// this field's name.
    /// </summary>
    public static readonly AnimatorParam ShootFlip		   = new AnimatorParam (StateName.ShootFlip, ParamName.ShootAmount, 0.4f, 0.3f, 0.6f, ParamValue.ShootValue.FlipShoot) {
			offsetPos = new UnityEngine.Vector3(0f,0f,-1.4f)
        };

	/// <summary>
	/// StateName.HeadReceive holds the text "HeadingReceive", not "HeadReceive". The start is the
	/// literal 0.1f, which has the same value as Ready_0D1.
	/// </summary>
	public static readonly AnimatorParam HeadReceive       = new AnimatorParam (StateName.HeadReceive, ParamName.HeadReceiveAmount, 0.2f, 0, 0.6f, 0.1f);

	/// <summary>
	/// This entry uses the Waiting state, with hitTime, hitPosY and ending wait all at 0. Its start
	/// is the literal 16.
	/// </summary>
	public static readonly AnimatorParam Dribbling         = new AnimatorParam (StateName.Waiting, ParamName.DribbleAmount, 0, 0, 0, 16);

	public static readonly AnimatorParam BreakThrough      = new AnimatorParam (StateName.BreakThrough, ParamName.BreakThroughAmount, 0.42f, 0, 0.24f);
	public static readonly AnimatorParam BigGrab           = new AnimatorParam (StateName.BigGrab, ParamName.BigGrabAmount, 0.28f, 0, 1.65f);
	/// <summary>
	/// BreakThroughMarking and MarkLoop are two of the three entries that replace the default end
	/// value, here with -0.01f. Both drive MarkAmount. They differ only in hitTime, 0.7 against 2.
	/// </summary>
	public static readonly AnimatorParam BreakThroughMarking = new AnimatorParam (StateName.Marking, ParamName.MarkAmount, 0.7f, 0, 0, ParamValue.Ready_0D1, -0.01f);
	public static readonly AnimatorParam MarkLoop = new AnimatorParam (StateName.MarkLoop, ParamName.MarkAmount, 2f, 0, 0, ParamValue.Ready_0D1, -0.01f);

    /// <summary>
    /// SlideTackle and SlideTackleFar carry identical numbers (0.6, 0, 0, 0.1) but name different
    /// states.
    /// </summary>
    public static readonly AnimatorParam SlideTackle       = new AnimatorParam (StateName.SlideTrackle, ParamName.SlideAmount, 0.6f, 0, 0, ParamValue.Ready_0D1);
	/// <summary>
	/// SlideTackleNearSucc and SlideTackleNearFail share the state, the parameter, a hitTime of 0.2
	/// and a start of 0.1. Choosing one over the other changes only the ending wait, 0.5 against
	/// 1.2.
	/// </summary>
	public static readonly AnimatorParam SlideTackleNearSucc = new AnimatorParam (StateName.SlideTrackleNear, ParamName.SlideAmount, 0.2f, 0, 0.5f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam SlideTackleNearFail = new AnimatorParam (StateName.SlideTrackleNear, ParamName.SlideAmount, 0.2f, 0, 1.2f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam SlideTackleFar    = new AnimatorParam (StateName.SlideTrackleFar, ParamName.SlideAmount, 0.6f, 0, 0, ParamValue.Ready_0D1);

	/// <summary>
	/// Stealing1 and Stealing2 differ only slightly: hitTime 0.135 against 0.15, and ending wait
	/// 0.115 against 0.1.
	/// </summary>
	public static readonly AnimatorParam Stealing1         = new AnimatorParam (StateName.Stealing1, ParamName.StealingAmount, 0.135f, 0, 0.115f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam Stealing2         = new AnimatorParam (StateName.Stealing2, ParamName.StealingAmount, 0.15f, 0, 0.1f, ParamValue.Ready_0D1);

	/// <summary>
	/// This entry leaves the start at its default of 1. It drives the Defence parameter rather than
	/// an "...Amount" parameter.
	/// </summary>
	public static readonly AnimatorParam DefenseIntercept  = new AnimatorParam (StateName.DefenseIntercept, ParamName.Defence, 0.1f, 0, 0.2f);

    /// <summary>
    /// The start is the SET_BY_LOGIC sentinel (-9999), not a real parameter value, and hitTime is
    /// 0.
    /// </summary>
    public static readonly AnimatorParam BySlideTackle     = new AnimatorParam (StateName.BySlideTackle, ParamName.BySlideAmount, 0, 0, 0, ParamValue.SET_BY_LOGIC);
	public static readonly AnimatorParam Interference      = new AnimatorParam (StateName.Interference, ParamName.InterferenceAmount, 0.6f, 0, 0);
	public static readonly AnimatorParam ByInterference    = new AnimatorParam (StateName.ByInterference, ParamName.ByInterferenceAmount, 0.6f, 0, 0);
	/// <summary>
	/// ByBlockedFall and ByTacklingFall share a hitTime of 1.5 and differ in ending wait, 2.55
	/// against 1. The NotFall pair share 0.5.
	/// </summary>
	public static readonly AnimatorParam ByBlockedFall     = new AnimatorParam (StateName.ByBlockedFall, ParamName.ByBlockedFallAmount, 1.5f, 0, 2.55f);
	public static readonly AnimatorParam ByBlockedNotFall  = new AnimatorParam (StateName.ByBlockedNotFall, ParamName.ByBlockedNotFallAmount, 0.5f, 0, 0.2f);
	public static readonly AnimatorParam ByTacklingFall    = new AnimatorParam (StateName.ByTacklingFall, ParamName.ByTacklingFallAmount, 1.5f, 0, 1);
	/// <summary>
	/// Only the first three arguments are given. The defaults then supply hitPosY 0, an ending wait
	/// of 0, a start of 1 and an end of -1.
	/// </summary>
	public static readonly AnimatorParam ByTacklingNotFall = new AnimatorParam (StateName.ByTacklingNotFall, ParamName.ByTacklingNotFallAmount, 0.5f);

    /// <summary>
    /// Like BySlideTackle, this entry uses SET_BY_LOGIC as its start, but it has a hitTime of 0.65.
    /// </summary>
    public static readonly AnimatorParam JumpSlideTackle   = new AnimatorParam (StateName.JumpSlideTackle, ParamName.JumpSlideAmount, 0.65f, 0, 0, ParamValue.SET_BY_LOGIC);

    // Others
    public static readonly AnimatorParam LateralMove       = new AnimatorParam (StateName.LateralMove, ParamName.LateralAmount, 0, 0, 0, ParamValue.SET_BY_LOGIC, 0);

    /// <summary>
    /// With waitT at 0, this entry has no ending wait. Its start and end are the defaults, 1 and
    /// -1.
    /// </summary>
    public static readonly AnimatorParam FullTurn          = new AnimatorParam (StateName.FullTurn, ParamName.FullTurnAmount, 0.4f, 0, 0);

    /// <summary>
    /// ParamValue.Start_1 is passed explicitly here, although it equals the default. The three Pass
    /// entries differ only in state, hitTime and ending wait.
    /// </summary>
    public static readonly AnimatorParam Pass              = new AnimatorParam (StateName.Pass, ParamName.PassAmount, 0.1f, 0, 0.35f, ParamValue.Start_1);
	public static readonly AnimatorParam PassGround        = new AnimatorParam (StateName.PassGround, ParamName.PassAmount, 0.26f, 0, 0.34f, ParamValue.Start_1);
	public static readonly AnimatorParam PassHeight        = new AnimatorParam (StateName.PassHeight, ParamName.PassAmount, 0.23f, 0, 0.33f, ParamValue.Start_1);
    /// <summary>
    /// TakePass and TakeLongPass name the same state and parameter. The long version has three
    /// times the hitTime (0.75 against 0.25) and starts at the literal 0.2f instead of Ready_0D1.
    /// </summary>
    public static readonly AnimatorParam TakePass          = new AnimatorParam (StateName.TakePass, ParamName.TakePassAmount, 0.25f, 0, 0, ParamValue.Ready_0D1);
	public static readonly AnimatorParam TakeLongPass      = new AnimatorParam (StateName.TakePass, ParamName.TakePassAmount, 0.75f, 0, 0, 0.2f);

	/// <summary>
	/// The state constant is spelled RuningReceive, and so is its text. The parameter is RunAmount.
	/// </summary>
	public static readonly AnimatorParam RunningReceive    = new AnimatorParam (StateName.RuningReceive, ParamName.RunAmount, 0.5f, 0, 0, ParamValue.Ready_0D1);

	/// <summary>
	/// FootingReceive, KneeingReceive and ChestingReceive each drive their own body-part parameter
	/// (FootAmount, KneeAmount and ChestAmount), all starting at Ready_0D1.
	/// </summary>
	public static readonly AnimatorParam FootingReceive    = new AnimatorParam (StateName.FootingReceive, ParamName.FootAmount, 0.146f, 0, 0.28f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam KneeingReceive    = new AnimatorParam (StateName.KneeingReceive, ParamName.KneeAmount, 0.2f, 0, 0.2f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam ChestingReceive   = new AnimatorParam (StateName.ChestingReceive, ParamName.ChestAmount, 0.7f, 0, 0.75f, ParamValue.Ready_0D1);

    /// <summary>
    /// StateName.Keeper.SaveBall carries a "Keeper." prefix in its text, unlike most other keeper
    /// states. The start is the literal 0.1f.
    /// </summary>
    public static readonly AnimatorParam SaveBall		   = new AnimatorParam (StateName.Keeper.SaveBall, ParamName.SaveBallAmount, 0.35f, 0, 0.4f, 0.1f);	// 门将扑球
    /// <summary>
    /// This uses the prefixed text "Keeper.Standup", and its waitT of 0 gives no ending wait.
    /// </summary>
    public static readonly AnimatorParam SaveBallStandup   = new AnimatorParam (StateName.Keeper.Standup, ParamName.StandupAmount, 0.2f, 0, 0, 0.1f);

    /// <summary>
    /// RefereeGoal and RefereeFoul carry identical numbers (2.4, 0, 0.3, 0.1) and differ only in
    /// state and parameter.
    /// </summary>
    public static readonly AnimatorParam RefereeGoal	   = new AnimatorParam (StateName.RefereeGoal, ParamName.RefereeGoalAmount, 2.4f, 0,0.3f,0.1f);
	public static readonly AnimatorParam RefereeFoul	   = new AnimatorParam (StateName.RefereeFoul, ParamName.RefereeFoulAmount, 2.4f, 0,0.3f,0.1f);

    /// <summary>
    /// ShaoLin, Kick and Tooth all set hitPosY to 0.5. They differ in hitTime and ending wait.
    /// </summary>
    public static readonly AnimatorParam ShaoLin           = new AnimatorParam (StateName.ShaoLin, ParamName.ShaoLinAmount, 0.3f, 0.5f, 2.7f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam Kick              = new AnimatorParam (StateName.Kick, ParamName.KickAmount, 0.6f, 0.5f, 1.3f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam Tooth             = new AnimatorParam (StateName.Tooth, ParamName.ToothAmount, 0.5f, 0.5f, 0.7f, ParamValue.Ready_0D1);

	/// <summary>
	/// SkillTackle sets hitPosY 0.1 and has one of the longer ending waits (2.2).
	/// </summary>
	public static readonly AnimatorParam SkillTackle       = new AnimatorParam (StateName.SkillTackle, ParamName.SkillTackleAmount, 0.6f, 0.1f, 2.2f, ParamValue.Ready_0D1);
	/// <summary>
	/// Unlike its neighbours, SkillCross starts at Start_1 rather than Ready_0D1, and it sets
	/// hitPosY to 0.25.
	/// </summary>
	public static readonly AnimatorParam SkillCross     = new AnimatorParam (StateName.SkillCross, ParamName.SkillCrossAmount, 0.3f, 0.25f, 1f, ParamValue.Start_1);

	/// <summary>
	/// SkillTackleRepeat and ByDragging carry identical numbers (1.5, 0.1, 0.8, 0.1) on different
	/// states and parameters.
	/// </summary>
	public static readonly AnimatorParam SkillTackleRepeat = new AnimatorParam (StateName.SkillTackleRepeat, ParamName.SkillTackleRepeatAmount, 1.5f, 0.1f, 0.8f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam ByDragging        = new AnimatorParam (StateName.ByDragging, ParamName.ByDraggingAmount, 1.5f, 0.1f, 0.8f, ParamValue.Ready_0D1);
	/// <summary>
	/// SkillLongBall and SkillTerminator carry identical numbers (0.5, 0, 1.2).
	/// </summary>
	public static readonly AnimatorParam SkillLongBall     = new AnimatorParam (StateName.SkillLongBall, ParamName.SkillLongBallAmount, 0.5f, 0.0f, 1.2f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam SkillTerminator   = new AnimatorParam (StateName.SkillTerminator, ParamName.SkillTerminatorAmount, 0.5f, 0.0f, 1.2f, ParamValue.Ready_0D1);
	/// <summary>
	/// This entry drives SkillTerminatorAmount, the same parameter as SkillTerminator, so the two
	/// share one parameter name.
	/// </summary>
	public static readonly AnimatorParam SkillNormalShoot2   = new AnimatorParam (StateName.SkillNormalShoot2, ParamName.SkillTerminatorAmount, 0.2f, 0.0f, 0.52f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam SkillBolt         = new AnimatorParam (StateName.SkillBolt, ParamName.SkillBoltAmount, 0.2f, 0.0f, 0.9f, ParamValue.Ready_0D1);
	/// <summary>
	/// SkillRainBow, SkillCycle and SkillMarseille carry identical numbers (0.13, 0, 0.6) and each
	/// has its own parameter.
	/// </summary>
	public static readonly AnimatorParam SkillRainBow      = new AnimatorParam (StateName.SkillRainBow, ParamName.SkillRainBowAmount, 0.13f, 0.0f, 0.6f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam SkillCycle        = new AnimatorParam (StateName.SkillCycle, ParamName.SkillCycleAmount, 0.13f, 0.0f, 0.6f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam SkillMarseille    = new AnimatorParam (StateName.SkillMarseille, ParamName.SkillMarseilleAmount, 0.13f, 0.0f, 0.6f, ParamValue.Ready_0D1);

	/// <summary>
	/// MoveLateral and MoveLateral2 share MoveLateralAmount and a hitTime of 0. Only the ending
	/// wait differs, 1.0 against 0.5.
	/// </summary>
	public static readonly AnimatorParam MoveLateral       = new AnimatorParam (StateName.MoveLateral, ParamName.MoveLateralAmount, 0.0f, 0.0f, 1.0f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam MoveLateral2      = new AnimatorParam (StateName.MoveLateral2, ParamName.MoveLateralAmount, 0.0f, 0.0f, 0.5f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam CurveOfACrescentMoon = new AnimatorParam (StateName.CurveOfACrescentMoon, ParamName.CurveOfACrescentMoonAmount, 0.0f, 0.0f, 0.5f, ParamValue.Ready_0D1);
	/// <summary>
	/// OuterFlying drives ShootAmount like the shooting entries but starts at Ready_0D1 rather than
	/// a ShootValue constant. It has no offset.
	/// </summary>
	public static readonly AnimatorParam OuterFlying       = new AnimatorParam (StateName.OuterFlying, ParamName.ShootAmount, 0.12f, 0.0f, 0.61f, ParamValue.Ready_0D1);
	/// <summary>
	/// LineThrowBall starts at Start_1, as the Pass entries do.
	/// </summary>
	public static readonly AnimatorParam LineThrowBall     = new AnimatorParam (StateName.LineThrowBall, ParamName.LineThrowBallAmount, 0.26f, 0.0f, 0.35f, ParamValue.Start_1);

	public static readonly AnimatorParam LongpassNew       = new AnimatorParam (StateName.LongpassNew, ParamName.LongpassNewAmount, 0.36f, 0.0f, 0.7f, ParamValue.Ready_0D1);

    /// <summary>
    /// GodHandsSkill, SkillFish, SkillHook and SkillScorpion all drive HeadReceiveAmount, so they
    /// share that parameter with HeadReceive and the Heading entries.
    /// </summary>
    public static readonly AnimatorParam GodHandsSkill     = new AnimatorParam (StateName.GodHandsSkill, ParamName.HeadReceiveAmount, 0.35f, 0, 0.483f, ParamValue.Ready_0D1);
    public static readonly AnimatorParam SkillFish         = new AnimatorParam (StateName.SkillFish, ParamName.HeadReceiveAmount, 0.57f, 0, 2.29f, ParamValue.Ready_0D1);
    public static readonly AnimatorParam SkillHook         = new AnimatorParam (StateName.SkillHook, ParamName.HeadReceiveAmount, 0.655f, 0, 3.005f, ParamValue.Ready_0D1);
    /// <summary>
    /// The hitTime and ending wait are unrounded floats, written with more digits than the other
    /// entries.
    /// </summary>
    public static readonly AnimatorParam SkillScorpion     = new AnimatorParam (StateName.SkillScorpion, ParamName.HeadReceiveAmount, 0.57416666f, 0, 4.6416664f, ParamValue.Ready_0D1);

	public static readonly AnimatorParam IdleLeftRight = new AnimatorParam (StateName.IdleLeftRight, ParamName.IdleLeftRightAmount, 0.534f, 0, 0.57f, ParamValue.Ready_0D1);
	/// <summary>
	/// All keeper entries from here to the end of the save groups drive SaveBallAmount and start at
	/// Ready_0D1. They differ only in state, hitTime and ending wait.
	/// </summary>
	public static readonly AnimatorParam SidewaysCatchGround = new AnimatorParam (StateName.Keeper.SidewaysCatchGround, ParamName.SaveBallAmount, 0.25f, 0, 0.7f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam SaveHalfTipMiss = new AnimatorParam (StateName.Keeper.SaveHalfTipMiss, ParamName.SaveBallAmount, 0.524f, 0, 1.5f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam CatchMidStand = new AnimatorParam (StateName.Keeper.CatchMidStand, ParamName.SaveBallAmount, 0.413f, 0, 1.5f, ParamValue.Ready_0D1);
	/// <summary>
	/// SaveTipMiss has one of the longest ending waits among the keeper saves (2.96).
	/// </summary>
	public static readonly AnimatorParam SaveTipMiss = new AnimatorParam (StateName.Keeper.SaveTipMiss, ParamName.SaveBallAmount, 0.74f, 0, 2.96f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam SaveGrounderMiss = new AnimatorParam (StateName.Keeper.SaveGrounderMiss, ParamName.SaveBallAmount, 0.4f, 0, 1.56f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam SaveMidMiss = new AnimatorParam (StateName.Keeper.SaveMidMiss, ParamName.SaveBallAmount, 0.36f, 0, 1.6f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam SaveAirLongMiss = new AnimatorParam (StateName.Keeper.SaveAirLongMiss, ParamName.SaveBallAmount, 0.295f, 0, 1.6f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam SaveAir30LongMiss = new AnimatorParam (StateName.Keeper.SaveAir30LongMiss, ParamName.SaveBallAmount, 0.352f, 0, 1.6f, ParamValue.Ready_0D1);
	/// <summary>
	/// SidewaysCatchGround2 uses hitTime 0.3132 against 0.25 for SidewaysCatchGround, and an ending
	/// wait of 2.167 against 0.7.
	/// </summary>
	public static readonly AnimatorParam SidewaysCatchGround2 = new AnimatorParam (StateName.Keeper.SidewaysCatchGround2, ParamName.SaveBallAmount, 0.3132f, 0, 2.167f, ParamValue.Ready_0D1);

	//5种扑救，每种扑救3种动画,共15种动画（正常版）
	//45速度
	public static readonly AnimatorParam SaveKineticShootBallFaceSaveBallBottom = new AnimatorParam (StateName.Keeper.SaveKineticShootBallFaceSaveBallBottom, ParamName.SaveBallAmount, 0.21499999f, 0, 1.55f, ParamValue.Ready_0D1);
	/// <summary>
	/// In the Face group, the Speed entries are shorter than their base entries, but not by one
	/// fixed ratio. Bottom goes from 0.215/1.55 to 0.177/1.0, and Middle from 0.283/0.55 to
	/// 0.172/0.383.
	/// </summary>
	public static readonly AnimatorParam SaveKineticShootBallFaceSaveBallBottomSpeed = new AnimatorParam (StateName.Keeper.SaveKineticShootBallFaceSaveBallBottomSpeed, ParamName.SaveBallAmount, 0.17666666f, 0, 1f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam SaveKineticShootBallFaceSaveBallMiddle = new AnimatorParam (StateName.Keeper.SaveKineticShootBallFaceSaveBallMiddle, ParamName.SaveBallAmount, 0.283f, 0, 0.55f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam SaveKineticShootBallFaceSaveBallMiddleSpeed = new AnimatorParam (StateName.Keeper.SaveKineticShootBallFaceSaveBallMiddleSpeed, ParamName.SaveBallAmount, 0.172f, 0, 0.38333336f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam SaveKineticShootBallFaceSaveBallTop = new AnimatorParam (StateName.Keeper.SaveKineticShootBallFaceSaveBallTop, ParamName.SaveBallAmount, 0.247f, 0, 0.653f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam SaveKineticShootBallFaceSaveBallTopSpeed = new AnimatorParam (StateName.Keeper.SaveKineticShootBallFaceSaveBallTopSpeed, ParamName.SaveBallAmount, 0.148f, 0, 0.452f, ParamValue.Ready_0D1);

	/// <summary>
	/// Here each Speed entry is its base entry times 2/3 in both hitTime and ending wait. For
	/// example, 0.333 × 2/3 = 0.222 and 1.334 × 2/3 = 0.8893333. Top follows the same rule: 0.256
	/// gives 0.17066668, and 0.91 gives 0.6066667.
	/// </summary>
	public static readonly AnimatorParam SaveKineticShootBallMidFarSaveBallBottom = new AnimatorParam (StateName.Keeper.SaveKineticShootBallMidFarSaveBallBottom, ParamName.SaveBallAmount, 0.333f, 0, 1.334f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam SaveKineticShootBallMidFarSaveBallBottomSpeed = new AnimatorParam (StateName.Keeper.SaveKineticShootBallMidFarSaveBallBottomSpeed, ParamName.SaveBallAmount, 0.222f, 0, 0.8893333f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam SaveKineticShootBallMidFarSaveBallMiddle = new AnimatorParam (StateName.Keeper.SaveKineticShootBallMidFarSaveBallMiddle, ParamName.SaveBallAmount, 0.333f, 0, 0.333f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam SaveKineticShootBallMidFarSaveBallMiddleSpeed = new AnimatorParam (StateName.Keeper.SaveKineticShootBallMidFarSaveBallMiddleSpeed, ParamName.SaveBallAmount, 0.222f, 0, 0.222f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam SaveKineticShootBallMidFarSaveBallTop = new AnimatorParam (StateName.Keeper.SaveKineticShootBallMidFarSaveBallTop, ParamName.SaveBallAmount, 0.256f, 0, 0.91f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam SaveKineticShootBallMidFarSaveBallTopSpeed = new AnimatorParam (StateName.Keeper.SaveKineticShootBallMidFarSaveBallTopSpeed, ParamName.SaveBallAmount, 0.17066668f, 0, 0.6066667f, ParamValue.Ready_0D1);

	/// <summary>
	/// The Far group follows the same 2/3 rule. For example, 0.18 gives 0.120000005, and 1.487
	/// gives 0.9913333.
	/// </summary>
	public static readonly AnimatorParam SaveKineticShootBallFarSaveBallBottom = new AnimatorParam (StateName.Keeper.SaveKineticShootBallFarSaveBallBottom, ParamName.SaveBallAmount, 0.18f, 0, 1.487f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam SaveKineticShootBallFarSaveBallBottomSpeed = new AnimatorParam (StateName.Keeper.SaveKineticShootBallFarSaveBallBottomSpeed, ParamName.SaveBallAmount, 0.120000005f, 0, 0.9913333f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam SaveKineticShootBallFarSaveBallMiddle = new AnimatorParam (StateName.Keeper.SaveKineticShootBallFarSaveBallMiddle, ParamName.SaveBallAmount, 0.28f, 0, 1.72f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam SaveKineticShootBallFarSaveBallMiddleSpeed = new AnimatorParam (StateName.Keeper.SaveKineticShootBallFarSaveBallMiddleSpeed, ParamName.SaveBallAmount, 0.18666667f, 0, 1.1466666f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam SaveKineticShootBallFarSaveBallTop = new AnimatorParam (StateName.Keeper.SaveKineticShootBallFarSaveBallTop, ParamName.SaveBallAmount, 0.2f, 0, 1.967f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam SaveKineticShootBallFarSaveBallTopSpeed = new AnimatorParam (StateName.Keeper.SaveKineticShootBallFarSaveBallTopSpeed, ParamName.SaveBallAmount, 0.13333334f, 0, 1.3113333f, ParamValue.Ready_0D1);

	/// <summary>
	/// AttackHands and AttackHandsSpeed keep the 2/3 relation: 0.497 gives 0.33133334, and 0.2
	/// gives 0.13333334. FaceTop and FaceTopSpeed do not, with 0.528 against 0.214.
	/// </summary>
	public static readonly AnimatorParam PushKineticShootBallFaceAttackHands = new AnimatorParam (StateName.Keeper.PushKineticShootBallFaceAttackHands, ParamName.SaveBallAmount, 0.497f, 0, 0.2f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam PushKineticShootBallFaceAttackHandsSpeed = new AnimatorParam (StateName.Keeper.PushKineticShootBallFaceAttackHandsSpeed, ParamName.SaveBallAmount, 0.33133334f, 0, 0.13333334f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam PushKineticShootBallFaceTop = new AnimatorParam (StateName.Keeper.PushKineticShootBallFaceTop, ParamName.SaveBallAmount, 0.528f, 0, 0.272f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam PushKineticShootBallFaceTopSpeed = new AnimatorParam (StateName.Keeper.PushKineticShootBallFaceTopSpeed, ParamName.SaveBallAmount, 0.214f, 0, 0.186f, ParamValue.Ready_0D1);

	/// <summary>
	/// The PushKineticShootBallMidFar entries carry exactly the same numbers as the
	/// SaveKineticShootBallMidFar and MidFarSaveBall entries. They are separate fields, so editing
	/// one group leaves the others unchanged.
	/// </summary>
	public static readonly AnimatorParam PushKineticShootBallMidFarTop = new AnimatorParam (StateName.Keeper.PushKineticShootBallMidFarTop, ParamName.SaveBallAmount, 0.256f, 0, 0.91f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam PushKineticShootBallMidFarTopSpeed = new AnimatorParam (StateName.Keeper.PushKineticShootBallMidFarTopSpeed, ParamName.SaveBallAmount, 0.17066668f, 0, 0.6066667f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam PushKineticShootBallMidFarMid = new AnimatorParam (StateName.Keeper.PushKineticShootBallMidFarMid, ParamName.SaveBallAmount, 0.333f, 0, 0.333f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam PushKineticShootBallMidFarMidSpeed = new AnimatorParam (StateName.Keeper.PushKineticShootBallMidFarMidSpeed, ParamName.SaveBallAmount, 0.222f, 0, 0.222f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam PushKineticShootBallMidFarBottom = new AnimatorParam (StateName.Keeper.PushKineticShootBallMidFarBottom, ParamName.SaveBallAmount, 0.333f, 0, 1.334f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam PushKineticShootBallMidFarBottomSpeed = new AnimatorParam (StateName.Keeper.PushKineticShootBallMidFarBottomSpeed, ParamName.SaveBallAmount, 0.222f, 0, 0.8893333f, ParamValue.Ready_0D1);

	/// <summary>
	/// The PushKineticShootBallFar entries repeat the numbers of SaveKineticShootBallFar and of the
	/// FarSaveBall group below.
	/// </summary>
	public static readonly AnimatorParam PushKineticShootBallFarBottom = new AnimatorParam (StateName.Keeper.PushKineticShootBallFarBottom, ParamName.SaveBallAmount, 0.18f, 0, 1.487f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam PushKineticShootBallFarBottomSpeed = new AnimatorParam (StateName.Keeper.PushKineticShootBallFarBottomSpeed, ParamName.SaveBallAmount, 0.120000005f, 0, 0.9913333f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam PushKineticShootBallFarMid = new AnimatorParam (StateName.Keeper.PushKineticShootBallFarMid, ParamName.SaveBallAmount, 0.28f, 0, 1.72f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam PushKineticShootBallFarMidSpeed = new AnimatorParam (StateName.Keeper.PushKineticShootBallFarMidSpeed, ParamName.SaveBallAmount, 0.18666667f, 0, 1.1466666f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam PushKineticShootBallFarTop = new AnimatorParam (StateName.Keeper.PushKineticShootBallFarTop, ParamName.SaveBallAmount, 0.2f, 0, 1.967f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam PushKineticShootBallFarTopSpeed = new AnimatorParam (StateName.Keeper.PushKineticShootBallFarTopSpeed, ParamName.SaveBallAmount, 0.13333334f, 0, 1.3113333f, ParamValue.Ready_0D1);

	//3种扑救，每种扑救3种动画,共9种动画（半速）
	public static readonly AnimatorParam SaveHalfTipMiss2 = new AnimatorParam (StateName.Keeper.SaveHalfTipMiss2, ParamName.SaveBallAmount, 0.2268f, 0, 1.6f, ParamValue.Ready_0D1);
	/// <summary>
	/// The entries ending in 2 name their own states. Their hitTime values are mostly about half or
	/// less of the matching entries above: for example, CatchMidStand2 has 0.2 against
	/// CatchMidStand's 0.413.
	/// </summary>
	public static readonly AnimatorParam CatchMidStand2 = new AnimatorParam (StateName.Keeper.CatchMidStand2, ParamName.SaveBallAmount, 0.2f, 0, 1.567f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam SaveTipMiss2 = new AnimatorParam (StateName.Keeper.SaveTipMiss2, ParamName.SaveBallAmount, 0.28f, 0, 2.967f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam SaveGrounderMiss2 = new AnimatorParam (StateName.Keeper.SaveGrounderMiss2, ParamName.SaveBallAmount, 0.1868f, 0, 1.5f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam SaveMidMiss2 = new AnimatorParam (StateName.Keeper.SaveMidMiss2, ParamName.SaveBallAmount, 0.1468f, 0, 1.6f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam SaveAirLongMiss2 = new AnimatorParam (StateName.Keeper.SaveAirLongMiss2, ParamName.SaveBallAmount, 0.1332f, 0, 1.633f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam SaveAir30LongMiss2 = new AnimatorParam (StateName.Keeper.SaveAir30LongMiss2, ParamName.SaveBallAmount, 0.1468f, 0, 1.6f, ParamValue.Ready_0D1);
    //来自长腿版本
    public static readonly AnimatorParam StealFall = new AnimatorParam (StateName.StealFall, ParamName.StealFallAmount, 1.2f, 0, 0, ParamValue.Ready_0D1);
	/// <summary>
	/// SidewaysCatchGroundSpecial and SidewaysCatchGroundSpecial3 share an ending wait of 2.1 and
	/// differ in hitTime, 0.7 against 0.23.
	/// </summary>
	public static readonly AnimatorParam SidewaysCatchGroundSpecial = new AnimatorParam (StateName.Keeper.SidewaysCatchGroundSpecial, ParamName.SaveBallAmount, 0.7f, 0, 2.1f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam SidewaysCatchGroundSpecial3 = new AnimatorParam (StateName.Keeper.SidewaysCatchGroundSpecial3, ParamName.SaveBallAmount, 0.23f, 0, 2.1f, ParamValue.Ready_0D1);

	 //远扑100倍速拆成四段
	//2种扑救，每种扑救3种动画,共6种动画
	public static readonly AnimatorParam FarSaveBallTop = new AnimatorParam (StateName.Keeper.FarSaveBallTop, ParamName.SaveBallAmount, 0.2f, 0, 1.967f, ParamValue.Ready_0D1);
	/// <summary>
	/// As in the Far groups above, each Speed entry is its base entry times 2/3. For example, 0.2
	/// gives 0.13333334, and 1.967 gives 1.3113333.
	/// </summary>
	public static readonly AnimatorParam FarSaveBallTopSpeed = new AnimatorParam (StateName.Keeper.FarSaveBallTopSpeed, ParamName.SaveBallAmount, 0.13333334f, 0, 1.3113333f, ParamValue.Ready_0D1);
	/// <summary>
	/// Every Miss entry in the FarSaveBall, MidFarSaveBall and FaceSaveBall groups uses a hitTime
	/// of 0.2 and varies only its ending wait.
	/// </summary>
	public static readonly AnimatorParam FarSaveBallTopMiss = new AnimatorParam (StateName.Keeper.FarSaveBallTopMiss, ParamName.SaveBallAmount, 0.2f, 0, 2.2f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam FarSaveBallMiddle = new AnimatorParam (StateName.Keeper.FarSaveBallMiddle, ParamName.SaveBallAmount, 0.28f, 0, 1.72f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam FarSaveBallMiddleSpeed = new AnimatorParam (StateName.Keeper.FarSaveBallMiddleSpeed, ParamName.SaveBallAmount, 0.18666667f, 0, 1.1466666f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam FarSaveBallMiddleMiss = new AnimatorParam (StateName.Keeper.FarSaveBallMiddleMiss, ParamName.SaveBallAmount, 0.2f, 0, 1.833f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam FarSaveBallBottom = new AnimatorParam (StateName.Keeper.FarSaveBallBottom, ParamName.SaveBallAmount, 0.18f, 0, 1.487f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam FarSaveBallBottomSpeed = new AnimatorParam (StateName.Keeper.FarSaveBallBottomSpeed, ParamName.SaveBallAmount, 0.120000005f, 0, 0.9913333f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam FarSaveBallBottomMiss = new AnimatorParam (StateName.Keeper.FarSaveBallBottomMiss, ParamName.SaveBallAmount, 0.2f, 0, 1.2f, ParamValue.Ready_0D1);

	//3种扑救，每种扑救3种动画,共9种动画
	public static readonly AnimatorParam MidFarSaveBallBottom = new AnimatorParam (StateName.Keeper.MidFarSaveBallBottom, ParamName.SaveBallAmount, 0.333f, 0, 1.334f, ParamValue.Ready_0D1);
	/// <summary>
	/// The MidFarSaveBall base and Speed entries repeat the numbers of the
	/// SaveKineticShootBallMidFar entries.
	/// </summary>
	public static readonly AnimatorParam MidFarSaveBallBottomSpeed = new AnimatorParam (StateName.Keeper.MidFarSaveBallBottomSpeed, ParamName.SaveBallAmount, 0.222f, 0, 0.8893333f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam MidFarSaveBallBottomMiss = new AnimatorParam (StateName.Keeper.MidFarSaveBallBottomMiss, ParamName.SaveBallAmount, 0.2f, 0, 1.367f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam MidFarSaveBallMiddle = new AnimatorParam (StateName.Keeper.MidFarSaveBallMiddle, ParamName.SaveBallAmount, 0.333f, 0, 0.333f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam MidFarSaveBallMiddleSpeed = new AnimatorParam (StateName.Keeper.MidFarSaveBallMiddleSpeed, ParamName.SaveBallAmount, 0.222f, 0, 0.222f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam MidFarSaveBallMiddleMiss = new AnimatorParam (StateName.Keeper.MidFarSaveBallMiddleMiss, ParamName.SaveBallAmount, 0.2f, 0, 0.367f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam MidFarSaveBallTop = new AnimatorParam (StateName.Keeper.MidFarSaveBallTop, ParamName.SaveBallAmount, 0.256f, 0, 0.91f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam MidFarSaveBallTopSpeed = new AnimatorParam (StateName.Keeper.MidFarSaveBallTopSpeed, ParamName.SaveBallAmount, 0.17066668f, 0, 0.6066667f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam MidFarSaveBallTopMiss = new AnimatorParam (StateName.Keeper.MidFarSaveBallTopMiss, ParamName.SaveBallAmount, 0.2f, 0, 0.867f, ParamValue.Ready_0D1);

	//3种扑救，每种扑救3种动画,共9种动画
	public static readonly AnimatorParam FaceSaveBallBottom = new AnimatorParam (StateName.Keeper.FaceSaveBallBottom, ParamName.SaveBallAmount, 0.21499999f, 0, 1.55f, ParamValue.Ready_0D1);
	/// <summary>
	/// The FaceSaveBall base and Speed entries repeat the numbers of the SaveKineticShootBallFace
	/// entries, so their Speed ratios match that group.
	/// </summary>
	public static readonly AnimatorParam FaceSaveBallBottomSpeed = new AnimatorParam (StateName.Keeper.FaceSaveBallBottomSpeed, ParamName.SaveBallAmount, 0.17666666f, 0, 1f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam FaceSaveBallBottomMiss = new AnimatorParam (StateName.Keeper.FaceSaveBallBottomMiss, ParamName.SaveBallAmount, 0.2f, 0, 1.467f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam FaceSaveBallMiddle = new AnimatorParam (StateName.Keeper.FaceSaveBallMiddle, ParamName.SaveBallAmount, 0.283f, 0, 0.55f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam FaceSaveBallMiddleSpeed = new AnimatorParam (StateName.Keeper.FaceSaveBallMiddleSpeed, ParamName.SaveBallAmount, 0.172f, 0, 0.38333336f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam FaceSaveBallMiddleMiss = new AnimatorParam (StateName.Keeper.FaceSaveBallMiddleMiss, ParamName.SaveBallAmount, 0.2f, 0, 0.533f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam FaceSaveBallTop = new AnimatorParam (StateName.Keeper.FaceSaveBallTop, ParamName.SaveBallAmount, 0.247f, 0, 0.653f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam FaceSaveBallTopSpeed = new AnimatorParam (StateName.Keeper.FaceSaveBallTopSpeed, ParamName.SaveBallAmount, 0.148f, 0, 0.452f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam FaceSaveBallTopMiss = new AnimatorParam (StateName.Keeper.FaceSaveBallTopMiss, ParamName.SaveBallAmount, 0.2f, 0, 0.6f, ParamValue.Ready_0D1);

	/// <summary>
	/// From here through the pull-ball entries, hitTime and hitPosY are 0, so each entry differs
	/// only in ending wait and names.
	/// </summary>
	public static readonly AnimatorParam FaceToFaceNew = new AnimatorParam (StateName.FaceToFaceNew, ParamName.FaceToFaceNewAmount, 0, 0, 1.4f, ParamValue.Ready_0D1);
	/// <summary>
	/// The BlockTackle entries share FaceToFaceNewAmount with FaceToFaceNew and differ only in
	/// ending wait.
	/// </summary>
	public static readonly AnimatorParam BlockTackleFaceToFaceNew = new AnimatorParam (StateName.BlockTackleFaceToFaceNew, ParamName.FaceToFaceNewAmount, 0, 0, 1.4f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam BlockTackle4 = new AnimatorParam (StateName.BlockTackle4, ParamName.FaceToFaceNewAmount, 0, 0, 1f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam BlockTackle5 = new AnimatorParam (StateName.BlockTackle5, ParamName.FaceToFaceNewAmount, 0, 0, 0.5f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam BlockTackle6 = new AnimatorParam (StateName.BlockTackle6, ParamName.FaceToFaceNewAmount, 0, 0, 0.8f, ParamValue.Ready_0D1);
	/// <summary>
	/// FlickBall, BlockTacleFlickBall and FlickBall2 share DribFlickBallAmount, with ending waits
	/// of 0.5, 1.033 and 1.233.
	/// </summary>
	public static readonly AnimatorParam FlickBall = new AnimatorParam (StateName.FlickBall, ParamName.DribFlickBallAmount, 0, 0, 0.5f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam BlockTacleFlickBall = new AnimatorParam (StateName.BlockTacleFlickBall, ParamName.DribFlickBallAmount, 0, 0, 1.033f, ParamValue.Ready_0D1);
	/// <summary>
	/// MarseilleR2 and Marseille22R share DribMarseilleAmount, with waits of 2.76 and 1.
	/// </summary>
	public static readonly AnimatorParam MarseilleR2 = new AnimatorParam (StateName.MarseilleR2, ParamName.DribMarseilleAmount, 0, 0, 2.76f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam ForwadRunning = new AnimatorParam (StateName.ForwadRunning, ParamName.DribForwadRunningAmount, 0, 0, 0.53f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam BlockTacleForwadRunning = new AnimatorParam (StateName.BlockTacleForwadRunning, ParamName.DribForwadRunningAmount, 0, 0, 0.5f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam ForwardBall = new AnimatorParam (StateName.ForwardBall, ParamName.DriForwardBallAmount, 0, 0, 0.53f, ParamValue.Ready_0D1);
	/// <summary>
	/// BackBall and BackBall2 carry identical numbers on different states.
	/// </summary>
	public static readonly AnimatorParam BackBall = new AnimatorParam (StateName.BackBall, ParamName.DribBackBallAmount, 0, 0, 1.33f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam FlickBall2 = new AnimatorParam (StateName.FlickBall2, ParamName.DribFlickBallAmount, 0, 0, 1.233f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam Marseille22R = new AnimatorParam (StateName.Marseille22R, ParamName.DribMarseilleAmount, 0, 0, 1f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam ForwadRunning2 = new AnimatorParam (StateName.ForwadRunning2, ParamName.DribForwadRunningAmount, 0, 0, 0.65f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam ForwardBall2 = new AnimatorParam (StateName.ForwardBall2, ParamName.DriForwardBallAmount, 0, 0, 1.37f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam BackBall2 = new AnimatorParam (StateName.BackBall2, ParamName.DribBackBallAmount, 0, 0, 1.33f, ParamValue.Ready_0D1);

	/// <summary>
	/// Each RightPullBall entry drives its own parameter, whereas BackPullBall and
	/// BlockTacleBackPullBall share BackPullBallAmount and a wait of 0.7.
	/// </summary>
	public static readonly AnimatorParam RightPullBall0 = new AnimatorParam (StateName.RightPullBall0, ParamName.RightPullBall0Amount, 0, 0, 0.543f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam RightPullBall1 = new AnimatorParam (StateName.RightPullBall1, ParamName.RightPullBall1Amount, 0, 0, 0.523f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam RightPullBallOnece = new AnimatorParam (StateName.RightPullBallOnece, ParamName.RightPullBallOneceAmount, 0, 0, 0.667f, ParamValue.Ready_0D1);
	/// <summary>
	/// The state constant's name is StateName.RightPullBalllLoop, but its text is
	/// "RightPullBallLoop".
	/// </summary>
	public static readonly AnimatorParam RightPullBallLoop = new AnimatorParam (StateName.RightPullBalllLoop, ParamName.RightPullBallLoopAmount, 0, 0, 0.567f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam PullBallSideDial = new AnimatorParam (StateName.PullBallSideDial, ParamName.PullBallSideDialAmount, 0, 0, 1.33f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam BackPullBall = new AnimatorParam (StateName.BackPullBall, ParamName.BackPullBallAmount, 0, 0, 0.7f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam BlockTacleBackPullBall = new AnimatorParam (StateName.BlockTacleBackPullBall, ParamName.BackPullBallAmount, 0, 0, 0.7f, ParamValue.Ready_0D1);
	//胸部接球
	public static readonly AnimatorParam ChestingSide = new AnimatorParam (StateName.ChestingSide, ParamName.ReciveAmount, 0.1f, 0, 0.7f, ParamValue.Ready_0D1);
	/// <summary>
	/// All chesting and footing entries drive ReciveAmount. The chesting entries use hitTime 0.1,
	/// and the footing entries use 0.
	/// </summary>
	public static readonly AnimatorParam ChestingSide45 = new AnimatorParam (StateName.ChestingSide45, ParamName.ReciveAmount, 0.1f, 0, 0.633f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam ChestingSide135 = new AnimatorParam (StateName.ChestingSide135, ParamName.ReciveAmount, 0.1f, 0, 1f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam ChestingBack = new AnimatorParam (StateName.ChestingBack, ParamName.ReciveAmount, 0.1f, 0, 0.7f, ParamValue.Ready_0D1);

	//脚下接球
	public static readonly AnimatorParam FootingSide = new AnimatorParam (StateName.FootingSide, ParamName.ReciveAmount, 0, 0, 0.467f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam FootingSide45 = new AnimatorParam (StateName.FootingSide45, ParamName.ReciveAmount, 0, 0, 0.5f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam FootingSide135 = new AnimatorParam (StateName.FootingSide135, ParamName.ReciveAmount, 0, 0, 0.667f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam FootingBack = new AnimatorParam (StateName.FootingBack, ParamName.ReciveAmount, 0, 0, 0.733f, ParamValue.Ready_0D1);

	/// <summary>
	/// FootingSide45New and FootingSide90New carry identical numbers. FootingBackNew has an
	/// unrounded wait of 0.6666667.
	/// </summary>
	public static readonly AnimatorParam FootingSide45New = new AnimatorParam (StateName.FootingSide45New, ParamName.ReciveAmount, 0, 0, 0.467f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam FootingSide90New = new AnimatorParam (StateName.FootingSide90New, ParamName.ReciveAmount, 0, 0, 0.467f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam FootingSide135New = new AnimatorParam (StateName.FootingSide135New, ParamName.ReciveAmount, 0, 0, 0.5f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam FootingBackNew = new AnimatorParam (StateName.FootingBackNew, ParamName.ReciveAmount, 0, 0, 0.6666667f, ParamValue.Ready_0D1);

	/// <summary>
	/// The TurnPassBall entries share PassAmount with the Pass entries but start at Ready_0D1
	/// rather than Start_1. TurnPassBall45 and TurnPassBall90 have identical numbers.
	/// </summary>
	public static readonly AnimatorParam TurnPassBall45 = new AnimatorParam (StateName.TurnPassBall45, ParamName.PassAmount, 0.15f, 0, 0.35f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam TurnPassBall90 = new AnimatorParam (StateName.TurnPassBall90, ParamName.PassAmount, 0.15f, 0, 0.35f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam TurnPassBall135 = new AnimatorParam (StateName.TurnPassBall135, ParamName.PassAmount, 0.5f, 0, 0.23f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam TurnPassBall180 = new AnimatorParam (StateName.TurnPassBall180, ParamName.PassAmount, 0.22f, 0, 0.68f, ParamValue.Ready_0D1);

	/// <summary>
	/// Heading entries drive HeadReceiveAmount. Face, Side and Back differ in hitTime (0.2, 0.38,
	/// 0.32) and ending wait.
	/// </summary>
	public static readonly AnimatorParam HeadingFace = new AnimatorParam (StateName.HeadingFace, ParamName.HeadReceiveAmount, 0.2f, 0, 0.5f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam HeadingSide = new AnimatorParam (StateName.HeadingSide, ParamName.HeadReceiveAmount, 0.38f, 0, 0.42f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam HeadingBack = new AnimatorParam (StateName.HeadingBack, ParamName.HeadReceiveAmount, 0.32f, 0, 0.447f, ParamValue.Ready_0D1);

	/// <summary>
	/// WaittingStand, LowReceive and HighReceive carry the same numbers as HeadingBack (0.32 and
	/// 0.447), but each drives its own parameter.
	/// </summary>
	public static readonly AnimatorParam WaittingStand = new AnimatorParam (StateName.WaittingStand, ParamName.WaittingStandAmount, 0.32f, 0, 0.447f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam LowReceive = new AnimatorParam (StateName.LowReceive, ParamName.LowReceiveAmount, 0.32f, 0, 0.447f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam HighReceive = new AnimatorParam (StateName.HighReceive, ParamName.HighReceiveAmount, 0.32f, 0, 0.447f, ParamValue.Ready_0D1);

	/// <summary>
	/// These entries drive FootAmount, the same parameter as FootingReceive. FootReceiveSide45 has
	/// the shortest ending wait of the group (0.083).
	/// </summary>
	public static readonly AnimatorParam FootReceiveFront = new AnimatorParam (StateName.FootReceiveFront, ParamName.FootAmount, 0.2f, 0, 0.233f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam FootReceiveSide45 = new AnimatorParam (StateName.FootReceiveSide45, ParamName.FootAmount, 0.25f, 0, 0.083f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam FootReceiveSide90 = new AnimatorParam (StateName.FootReceiveSide90, ParamName.FootAmount, 0.2f, 0, 0.133f, ParamValue.Ready_0D1);
	public static readonly AnimatorParam FootReceiveSide135 = new AnimatorParam (StateName.FootReceiveSide135, ParamName.FootAmount, 0.2f, 0, 0.233f, ParamValue.Ready_0D1);

	/// <summary>
	/// TakeLinePass starts at the literal 0.2f, like TakeLongPass, but names its own state.
	/// </summary>
	public static readonly AnimatorParam TakeLinePass          = new AnimatorParam (StateName.TakeLinePass, ParamName.TakePassAmount, 0.167f, 0, 0.333f, 0.2f);
    /// <summary>
    /// CornerKick has the largest hitTime in the table (4.73) and starts at the literal 0.2f.
    /// </summary>
    public static readonly AnimatorParam CornerKick = new AnimatorParam(StateName.CornerKick, ParamName.CornerKickAmount, 4.73f, 0f, 0.937f, 0.2f);

    /// <summary>
    /// 状态名
    /// </summary>
    public sealed class StateName
	{
		/// <summary>
		/// These are const strings. The compiler copies each value into the code that uses it, so
		/// code built in other assemblies sees a changed value only once it is rebuilt. Almost
		/// every value here is the same text as its identifier.
		/// </summary>
		public const string Waiting 	    = "Waiting";
		public const string Pass 		    = "Pass";
		public const string PassGround      = "PassGround";
		public const string PassHeight      = "PassHeight";
		public const string TakePass 	    = "TakePass";
		public const string ReceivePass     = "ReceivePass";
		public const string ChestingReceive = "ChestingReceive";
		public const string KneeingReceive  = "KneeingReceive";
		public const string FootingReceive  = "FootingReceive";
		public const string RuningReceive   = "RuningReceive";
		public const string FullTurn 	    = "FullTurn";
		public const string LateralMove     = "LateralMove";
		public const string BreakThrough    = "BreakThrough";
		public const string BigGrab         = "BigGrab";
		public const string Shoot  		    = "Shoot";
		public const string ProwessShoot    = "ProwessShoot";
		public const string PokeShoot       = "PokeShoot";
		public const string HeadShoot       = "HeadShoot";
		public const string HeadFlyingShoot = "HeadFlyingShoot";
		public const string ShootFlip       = "ShootFlip";
		public const string PushShoot  	    = "PushShoot";
		public const string ShootNormal     = "ShootNormal";
		public const string AirVolley 	    = "AirVolley";
		public const string SlideTrackle    = "SlideTrackle";
		public const string SlideTrackleNear ="SlideTrackleNear";
		public const string SlideTrackleFar = "SlideTrackleFar";
		public const string Stealing1       = "Stealing1";
		public const string Stealing2       = "Stealing2";
		public const string DefenseIntercept= "DefenseIntercept";
		public const string BySlideTackle   = "BySlideTackle";
		public const string JumpSlideTackle = "JumpSlideTackle";
		public const string RefereeGoal	    = "RefereeGoal";
		public const string RefereeFoul	    = "RefereeFoul";
		public const string KeeperSideMove  = "KeeperSideMove";
		public const string GoalKeeperThrow = "GoalKeeperThrow";

		public const string Marking		    = "Marking"; 
		public const string MarkLoop        = "MarkLoop";
		public const string Interference    = "Interference";
		public const string ByInterference  = "ByInterference";
		public const string ByBlockedFall   = "ByBlockedFall";
		public const string ByBlockedNotFall= "ByBlockedNotFall";
		public const string ByTacklingFall  = "ByTacklingFall";
		public const string ByTacklingNotFall= "ByTacklingNotFall";
		/// <summary>
		/// The exception is here: the identifier is HeadReceive, but the text is "HeadingReceive".
		/// </summary>
		public const string HeadReceive     = "HeadingReceive";

		public const string ShaoLin         = "ShaoLin";
		public const string Kick            = "Kick";
		public const string Tooth           = "Tooth";
		public const string SkillTackle     = "SkillTackle";
		public const string SkillCross      = "SkillCross";
		public const string SkillTackleRepeat= "SkillTackleRepeat";
		public const string ByDragging      = "ByDragging";
		public const string SkillLongBall   = "SkillLongBall";
		public const string SkillTerminator = "SkillTerminator";
		public const string SkillNormalShoot2 = "SkillNormalShoot2";
		public const string SkillBolt       = "SkillBolt";
		public const string SkillScorpion   = "SkillScorpion";
		public const string SkillRainBow    = "SkillRainBow";
		public const string SkillCycle      = "SkillCycle";
		public const string SkillMarseille  = "SkillMarseille";
		public const string MoveLateral     = "MoveLateral";
		public const string MoveLateral2     = "MoveLateral2";
		public const string CurveOfACrescentMoon     = "CurveOfACrescentMoon";
		public const string OuterFlying     = "OuterFlying";
		public const string LineThrowBall     = "LineThrowBall";

		public const string LongpassNew     = "LongpassNew";
		public const string PowerHeader     = "PowerHeader";

        public const string SkillHook       = "SkillHook";
        public const string SkillFish       = "SkillFish";
        public const string GodHandsSkill   = "GodHandsSkill";

		public const string IdleLeftRight   = "IdleLeftRight";
		public const string StealFall   = "StealFall";
		public const string FaceToFaceNew   = "FaceToFaceNew";
		public const string BlockTackleFaceToFaceNew   = "BlockTackleFaceToFaceNew";
		public const string BlockTackle4   = "BlockTackle4";
		public const string BlockTackle5   = "BlockTackle5";
		public const string BlockTackle6   = "BlockTackle6";
		public const string FlickBall   = "FlickBall";
		public const string BlockTacleFlickBall   = "BlockTacleFlickBall";
		public const string MarseilleR2   = "MarseilleR2";
		public const string ForwadRunning   = "ForwadRunning";
		public const string BlockTacleForwadRunning   = "BlockTacleForwadRunning";
		public const string ForwardBall   = "ForwardBall";
		public const string BackBall   = "BackBall";
		public const string FlickBall2   = "FlickBall2";
		public const string Marseille22R   = "Marseille22R";
		public const string ForwadRunning2   = "ForwadRunning2";
		public const string ForwardBall2   = "ForwardBall2";
		public const string BackBall2   = "BackBall2";

		public const string RightPullBall0 = "RightPullBall0";
		public const string RightPullBall1 = "RightPullBall1";
		public const string RightPullBallOnece = "RightPullBallOnece";
		/// <summary>
		/// The identifier has three l's, but the text has two, "RightPullBallLoop".
		/// </summary>
		public const string RightPullBalllLoop = "RightPullBallLoop";
		public const string PullBallSideDial = "PullBallSideDial";
		public const string BackPullBall = "BackPullBall";
		public const string BlockTacleBackPullBall = "BlockTacleBackPullBall";

		public const string ChestingSide = "ChestingSide";
		public const string ChestingSide45 = "ChestingSide45";
		public const string ChestingSide135 = "ChestingSide135";
		public const string ChestingBack = "ChestingBack";
		public const string FootingSide = "FootingSide";
		public const string FootingSide45 = "FootingSide45";
		public const string FootingSide135 = "FootingSide135";
		public const string FootingBack = "FootingBack";

		public const string FootingSide45New = "FootingSide45New";
		public const string FootingSide90New = "FootingSide90New";
		public const string FootingSide135New = "FootingSide135New";
		public const string FootingBackNew = "FootingBackNew";

		public const string TurnPassBall45 = "TurnPassBall45";
		public const string TurnPassBall90 = "TurnPassBall90";
		public const string TurnPassBall135 = "TurnPassBall135";
		public const string TurnPassBall180 = "TurnPassBall180";

		public const string HeadingFace = "HeadingFace";
		public const string HeadingSide = "HeadingSide";
		public const string HeadingBack = "HeadingBack";

		public const string WaittingStand = "WaittingStand";
		public const string LowReceive = "LowReceive";
		public const string HighReceive = "HighReceive";

		public const string FootReceiveFront = "FootReceiveFront";
		public const string FootReceiveSide45 = "FootReceiveSide45";
		public const string FootReceiveSide90 = "FootReceiveSide90";
		public const string FootReceiveSide135 = "FootReceiveSide135";

		public const string TakeLinePass = "TakeLinePass";

        public const string CornerKick = "CornerKick";

		/// <summary>
		/// The private constructor means code outside StateName cannot create an instance, leaving
		/// the class as a holder for constants.
		/// </summary>
		private StateName () { }

        /// <summary>
        /// Only SaveBall, Standup and GoalKick in this nested class carry the "Keeper." prefix in
        /// their text. The others, including GKWaiting, are bare names.
        /// </summary>
        public sealed class Keeper
		{
			public const string SaveBall  	  = "Keeper.SaveBall";
			public const string Standup       = "Keeper.Standup";
			public const string GoalKick  	  = "Keeper.GoalKick";
			public const string GKWaiting     = "GKWaiting";
			public const string SidewaysCatchGround = "SidewaysCatchGround";
			public const string SaveHalfTipMiss = "SaveHalfTipMiss";
			public const string CatchMidStand = "CatchMidStand";
			public const string SaveTipMiss = "SaveTipMiss";
			public const string SaveGrounderMiss = "SaveGrounderMiss";
			public const string SaveMidMiss = "SaveMidMiss";
			public const string SaveAirLongMiss = "SaveAirLongMiss";
			public const string SaveAir30LongMiss = "SaveAir30LongMiss";
			public const string SidewaysCatchGround2 = "SidewaysCatchGround2";
			public const string SaveHalfTipMiss2 = "SaveHalfTipMiss2";
			public const string CatchMidStand2 = "CatchMidStand2";
			public const string SaveTipMiss2 = "SaveTipMiss2";
			public const string SaveGrounderMiss2 = "SaveGrounderMiss2";
			public const string SaveMidMiss2 = "SaveMidMiss2";
			public const string SaveAirLongMiss2 = "SaveAirLongMiss2";
			public const string SaveAir30LongMiss2 = "SaveAir30LongMiss2";
			public const string SidewaysCatchGroundSpecial = "SidewaysCatchGroundSpecial";
			public const string SidewaysCatchGroundSpecial3 = "SidewaysCatchGroundSpecial3";

			public const string FarSaveBallTop = "FarSaveBallTop";
			public const string FarSaveBallTopSpeed = "FarSaveBallTopSpeed";
			public const string FarSaveBallTopMiss = "FarSaveBallTopMiss";
			public const string FarSaveBallMiddle = "FarSaveBallMiddle";
			public const string FarSaveBallMiddleSpeed = "FarSaveBallMiddleSpeed";
			public const string FarSaveBallMiddleMiss = "FarSaveBallMiddleMiss";
			public const string FarSaveBallBottom = "FarSaveBallBottom";
			public const string FarSaveBallBottomSpeed = "FarSaveBallBottomSpeed";
			public const string FarSaveBallBottomMiss = "FarSaveBallBottomMiss";
			public const string MidFarSaveBallBottom = "MidFarSaveBallBottom";
			public const string MidFarSaveBallBottomSpeed = "MidFarSaveBallBottomSpeed";
			public const string MidFarSaveBallMiddle = "MidFarSaveBallMiddle";
			public const string MidFarSaveBallMiddleSpeed = "MidFarSaveBallMiddleSpeed";
			public const string MidFarSaveBallTop = "MidFarSaveBallTop";
			public const string MidFarSaveBallTopSpeed = "MidFarSaveBallTopSpeed";
			public const string MidFarSaveBallBottomMiss = "MidFarSaveBallBottomMiss";
			public const string MidFarSaveBallMiddleMiss = "MidFarSaveBallMiddleMiss";
			public const string MidFarSaveBallTopMiss = "MidFarSaveBallTopMiss";
			public const string FaceSaveBallBottom = "FaceSaveBallBottom";
			public const string FaceSaveBallMiddle = "FaceSaveBallMiddle";
			public const string FaceSaveBallTop = "FaceSaveBallTop";
			public const string FaceSaveBallBottomSpeed = "FaceSaveBallBottomSpeed";
			public const string FaceSaveBallMiddleSpeed = "FaceSaveBallMiddleSpeed";
			public const string FaceSaveBallTopSpeed = "FaceSaveBallTopSpeed";
			public const string FaceSaveBallBottomMiss = "FaceSaveBallBottomMiss";
			public const string FaceSaveBallMiddleMiss = "FaceSaveBallMiddleMiss";
			public const string FaceSaveBallTopMiss = "FaceSaveBallTopMiss";

			public const string PushKineticShootBallFaceAttackHands = "PushKineticShootBallFaceAttackHands";
			public const string PushKineticShootBallFaceAttackHandsSpeed = "PushKineticShootBallFaceAttackHandsSpeed";
			public const string PushKineticShootBallFaceTop = "PushKineticShootBallFaceTop";
			public const string PushKineticShootBallFaceTopSpeed = "PushKineticShootBallFaceTopSpeed";

			public const string PushKineticShootBallMidFarTop = "PushKineticShootBallMidFarTop";
			public const string PushKineticShootBallMidFarTopSpeed = "PushKineticShootBallMidFarTopSpeed";
			public const string PushKineticShootBallMidFarMid = "PushKineticShootBallMidFarMid";
			public const string PushKineticShootBallMidFarMidSpeed = "PushKineticShootBallMidFarMidSpeed";
			public const string PushKineticShootBallMidFarBottom = "PushKineticShootBallMidFarBottom";
			public const string PushKineticShootBallMidFarBottomSpeed = "PushKineticShootBallMidFarBottomSpeed";

			public const string SaveKineticShootBallFaceSaveBallBottom = "SaveKineticShootBallFaceSaveBallBottom";
			public const string SaveKineticShootBallFaceSaveBallBottomSpeed = "SaveKineticShootBallFaceSaveBallBottomSpeed";
			public const string SaveKineticShootBallFaceSaveBallMiddle = "SaveKineticShootBallFaceSaveBallMiddle";
			public const string SaveKineticShootBallFaceSaveBallMiddleSpeed = "SaveKineticShootBallFaceSaveBallMiddleSpeed";
			public const string SaveKineticShootBallFaceSaveBallTop = "SaveKineticShootBallFaceSaveBallTop";
			public const string SaveKineticShootBallFaceSaveBallTopSpeed = "SaveKineticShootBallFaceSaveBallTopSpeed";
			public const string SaveKineticShootBallMidFarSaveBallBottom = "SaveKineticShootBallMidFarSaveBallBottom";
			public const string SaveKineticShootBallMidFarSaveBallBottomSpeed = "SaveKineticShootBallMidFarSaveBallBottomSpeed";
			public const string SaveKineticShootBallMidFarSaveBallMiddle = "SaveKineticShootBallMidFarSaveBallMiddle";
			public const string SaveKineticShootBallMidFarSaveBallMiddleSpeed = "SaveKineticShootBallMidFarSaveBallMiddleSpeed";
			public const string SaveKineticShootBallMidFarSaveBallTop = "SaveKineticShootBallMidFarSaveBallTop";
			public const string SaveKineticShootBallMidFarSaveBallTopSpeed = "SaveKineticShootBallMidFarSaveBallTopSpeed";
			public const string SaveKineticShootBallFarSaveBallBottom = "SaveKineticShootBallFarSaveBallBottom";
			public const string SaveKineticShootBallFarSaveBallBottomSpeed = "SaveKineticShootBallFarSaveBallBottomSpeed";
			public const string SaveKineticShootBallFarSaveBallMiddle = "SaveKineticShootBallFarSaveBallMiddle";
			public const string SaveKineticShootBallFarSaveBallMiddleSpeed = "SaveKineticShootBallFarSaveBallMiddleSpeed";
			public const string SaveKineticShootBallFarSaveBallTop = "SaveKineticShootBallFarSaveBallTop";
			public const string SaveKineticShootBallFarSaveBallTopSpeed = "SaveKineticShootBallFarSaveBallTopSpeed";

			public const string PushKineticShootBallFarBottom = "PushKineticShootBallFarBottom";
			public const string PushKineticShootBallFarBottomSpeed = "PushKineticShootBallFarBottomSpeed";
			public const string PushKineticShootBallFarMid = "PushKineticShootBallFarMid";
			public const string PushKineticShootBallFarMidSpeed = "PushKineticShootBallFarMidSpeed";
			public const string PushKineticShootBallFarTop = "PushKineticShootBallFarTop";
			public const string PushKineticShootBallFarTopSpeed = "PushKineticShootBallFarTopSpeed";
		}
		/// <summary>
		/// Several constants here have the same text as top-level StateName constants:
		/// ForwadRunning, ForwardBall, BackBall, BackBall2, Marseille22R and BackPullBall. Either
		/// reference gives the same string. Most others come in pairs ending in L and R.
		/// </summary>
		public sealed class FootBall
		{
			public const string SkillCow  	  = "SkillCow";
			public const string SkillCaiDanChe  	  = "SkillCaiDanChe";
			public const string SkillKing  	  = "SkillKing";
			public const string SkillMaSaiHuiXuan  	  = "SkillMaSaiHuiXuan";
			public const string SkillCaiHongGuoRen  	  = "SkillCaiHongGuoRen";
			public const string Marseille2R = "Marseille2R";
			public const string ForwadRunning = "ForwadRunning";
			public const string ForwardBall = "ForwardBall";
			public const string BackBall = "BackBall";
			public const string Marseille22R = "Marseille22R";
			public const string BackBall2 = "BackBall2";
			public const string FlickBallR = "FlickBallR";
			public const string FlickBallL = "FlickBallL";
			public const string FlickBall2R = "FlickBall2R";
			public const string FlickBall2L = "FlickBall2L";
			public const string FaceToFaceNewR = "FaceToFaceNewR";
			public const string FaceToFaceNewL = "FaceToFaceNewL";
			public const string Run = "Run";
			public const string Run6 = "Run6";
			public const string Run8 = "Run8";
			public const string BackPullBall = "BackPullBall";

			public const string RightPullBall0R = "RightPullBall0R";
			public const string RightPullBall0L = "RightPullBall0L";
			public const string RightPullBall1R = "RightPullBall1R";
			public const string RightPullBall1L = "RightPullBall1L";
			public const string RightPullBallOneceR = "RightPullBallOneceR";
			public const string RightPullBallOneceL = "RightPullBallOneceL";
			public const string RightPullBallLoopR = "RightPullBallLoopR";
			public const string RightPullBallLoopL = "RightPullBallLoopL";
			public const string PullBallSideDialR = "PullBallSideDialR";
			public const string PullBallSideDialL = "PullBallSideDialL";

			public const string BlockTackle4L = "BlockTackle4L";
			public const string BlockTackle4R = "BlockTackle4R";
			public const string BlockTackle5L = "BlockTackle5L";
			public const string BlockTackle5R = "BlockTackle5R";
			public const string BlockTackle6L = "BlockTackle6L";
			public const string BlockTackle6R = "BlockTackle6R";



		}
	}

	/// <summary>
	/// 参数名
	/// </summary>
	public sealed class ParamName
	{
		/// <summary>
		/// Like StateName, these are const strings whose text matches the identifier and is copied
		/// into the code that uses it at compile time.
		/// </summary>
		public const string ForwardAmount                    = "ForwardAmount";
		public const string TurnAmount                    	 = "TurnAmount";
		public const string OnGround                         = "OnGround";
		public const string JumpAmount                       = "JumpAmount";
		public const string Leg       				         = "Leg";
		public const string PassAmount                       = "PassAmount";
		public const string AIBusy                           = "AIBusy";
		public const string ShootAmount                      = "ShootAmount";

		/// <summary>
		/// 接球
		/// </summary>
		public const string ReceivePassAmount                = "ReceivePassAmount";
		public const string OPLeg  				             = "OPLeg";

		public const string SlideAmount                      = "SlideAmount";
		public const string StealingAmount                   = "StealingAmount";
		public const string Defence                          = "Defence";				// 动画播放速度
		public const string BreakThroughAmount               = "BreakThroughAmount";
		public const string BigGrabAmount                    = "BigGrabAmount";

		/// <summary> 0:准备（不允许衔接其他动画）&1：执行 	</summary>
		public const string DribbleAmount                    = "DribbleAmount";

		public const string BySlideAmount                    = "BySlideAmount";
		public const string JumpSlideAmount                  = "JumpSlideAmount";

		/// <summary>胸部接球参数 -1:随便哪个状态都可以切过来&1：只能从某个状态切过来&0:其他 </summary>
		public const string ChestAmount                      = "ChestAmount";
		/// <summary>膝部接球参数 -1:随便哪个状态都可以切过来&1：只能从某个状态切过来&0:其他</summary>
		public const string KneeAmount                       = "KneeAmount";
		/// <summary> 脚部接球 </summary>
		public const string FootAmount                       = "FootAmount";
		/// <summary>
		/// RunAmount is the parameter used by RunningReceive.
		/// </summary>
		public const string RunAmount                        = "RunAmount";
		public const string TakePassAmount                   = "TakePassAmount";
		public const string LateralAmount                       = "LateralAmount";
		public const string FullTurnAmount                   = "FullTurnAmount";
		public const string FlickAmount                      = "FlickAmount";

        // Keeper
        public const string SaveBallAmount                   = "SaveBallAmount";
        public const string StandupAmount                    = "StandupAmount";
        public const string GoalKeeperThrowAmount            = "GoalKeeperThrowAmount";
        public const string GoalKeeperKickAmount             = "GoalKeeperKickAmount";
        public const string LineThrowBallAmount              = "LineThrowBallAmount";

        // Others
        public const string CelebrateAmount                  = "CelebrateAmount";
        public const string MoodAmount                       = "MoodAmount";
        public const string RunHolding                       = "RunHolding";

        public const string MarkAmount                       = "MarkAmount";

        // Other Contack
        public const string InterferenceAmount               = "InterferenceAmount";
        public const string ByInterferenceAmount             = "ByInterferenceAmount";
        public const string ByBlockedFallAmount              = "ByBlockedFallAmount";
        public const string ByBlockedNotFallAmount           = "ByBlockedNotFallAmount";
        public const string ByTacklingFallAmount             = "ByTacklingFallAmount";
        public const string ByTacklingNotFallAmount          = "ByTacklingNotFallAmount";

        public const string HeadReceiveAmount                = "HeadReceiveAmount";

		/// <summary>待机 当球停下来时起身</summary>
		public const string WaittingStandAmount                   = "WaittingStandAmount";
		/// <summary> 低位接球的待机 当球停下来时起身 </summary>
		public const string LowReceiveAmount                 = "LowReceiveAmount";
		/// <summary> 高位接球的待机 当球停下来时起身 </summary>
		public const string HighReceiveAmount                = "HighReceiveAmount";

		public const string RefereeGoalAmount                = "RefereeGoalAmount";
		public const string RefereeFoulAmount                = "RefereeFoulAmount";

		public const string GKMoveBySelf                     = "GKMoveBySelf";			// 门将是否自主移动
		public const string AppearCere1Amount                   = "AppearCere1Amount";
		public const string AppearCere2Amount                = "AppearCere2Amount";

		public const string ShaoLinAmount                    = "ShaoLinAmount";
		public const string KickAmount                       = "KickAmount";
		public const string ToothAmount                      = "ToothAmount";
		public const string SkillTackleAmount                = "SkillTackleAmount";
		public const string SkillCrossAmount                 = "SkillCrossAmount";
		public const string SkillTackleRepeatAmount          = "SkillTackleRepeatAmount";
		public const string ByDraggingAmount                 = "ByDraggingAmount";
		public const string SkillLongBallAmount              = "SkillLongBallAmount";		// 秘技长传
		public const string SkillTerminatorAmount            = "SkillTerminatorAmount";	// 终结者
		public const string SkillBoltAmount                  = "SkillBoltAmount";
		public const string SkillScorpionAmount              = "SkillScorpionAmount";		// 天使之腿
		public const string SkillRainBowAmount               = "SkillRainBowAmount";	// s天使走位
		public const string SkillCycleAmount                 = "SkillCycleAmount";	// 划圈球
		public const string SkillMarseilleAmount             = "SkillMarseilleAmount";	// 马赛回旋

		public const string SwayAmount                       = "SwayAmount";
		public const string MarseillelAmount                 = "MarseillelAmount";

		public const string MoveLateralAmount                 = "MoveLateralAmount";
		public const string CurveOfACrescentMoonAmount                 = "CurveOfACrescentMoonAmount";

		public const string LongpassNewAmount                 = "LongpassNewAmount";

		public const string PowerHeaderAmount                 = "PowerHeaderAmount";
		public const string IdleLeftRightAmount = "IdleLeftRightAmount";
		public const string StealFallAmount = "StealFallAmount";
		public const string FaceToFaceNewAmount = "FaceToFaceNewAmount";
		public const string DribFlickBallAmount = "DribFlickBallAmount";
		public const string DribMarseilleAmount = "DribMarseilleAmount";
		public const string DribForwadRunningAmount = "DribForwadRunningAmount";
		public const string DriForwardBallAmount = "DriForwardBallAmount";
		public const string DribBackBallAmount = "DribBackBallAmount";

		public const string RightPullBall0Amount = "RightPullBall0Amount";
		public const string RightPullBall1Amount = "RightPullBall1Amount";
		public const string RightPullBallOneceAmount = "RightPullBallOneceAmount";
		public const string RightPullBallLoopAmount = "RightPullBallLoopAmount";
		public const string PullBallSideDialAmount = "PullBallSideDialAmount";
		public const string BackPullBallAmount = "BackPullBallAmount";
		/// <summary>
		/// The identifier and its text both read "Recive". The chesting and footing entries use
		/// this parameter.
		/// </summary>
		public const string ReciveAmount = "ReciveAmount";

        public const string CornerKickAmount = "CornerKickAmount";
        
        /// <summary>
        /// The private constructor keeps ParamName from being created outside its own body.
        /// </summary>
        private ParamName () { }
    }

	/// <summary>
	/// 参数值
	/// </summary>
	public sealed class ParamValue
	{
		/// <summary>
		/// OPLeg_Right and OPLeg_Left are the two signs, +1 and -1.
		/// </summary>
		public const float OPLeg_Right        = 1;
		public const float OPLeg_Left         = -1;

		/// <summary>
		/// Disable_M1 is the default end value in the AnimatorParam constructor, and Start_1 is the
		/// default start value.
		/// </summary>
		public const float Disable_M1         = -1;
		public const float Start_0            = 0;
		/// <summary>
		/// Ready_0D1 is the start value used by most entries. It is also the lowest step returned
		/// by probability_0_to_1 and the extra width that method adds to its range.
		/// </summary>
		public const float Ready_0D1		  = 0.1f;
		public const float Execute_0D2        = 0.2f;
		public const float Execute_0D3        = 0.3f;
		public const float Execute_0D4        = 0.4f;
		public const float Start_1            = 1;

		/// <summary>
		/// These are int constants, separate from the float steps above. M1 through D5 cover -1 to
		/// 5.
		/// </summary>
		public const int M1                   = -1;
		public const int D0                   = 0;
		public const int D1                   = 1;
		public const int D2                   = 2;
		public const int D3                   = 3;
		public const int D4                   = 4;
		public const int D5                   = 5;
		/// <summary>
		/// SET_BY_LOGIC is a sentinel start value of -9999. It is used by BySlideTackle,
		/// JumpSlideTackle and LateralMove.
		/// </summary>
		public const float SET_BY_LOGIC       = -9999;

		/// <summary>
		/// The private constructor keeps ParamValue from being created outside its own body.
		/// </summary>
		private ParamValue () { }

		/// <summary>
		/// Picks one of a few fixed steps. roll is drawn from [0, max + 0.1], and
		/// UnityEngine.Random.Range with floats includes both ends. Example with max = 1: the range
		/// is 0..1.1. The results 0.1, 0.2, 0.3 and 0.4 each take a 0.1 slice, about 9% each. The
		/// remaining 0.7 of the range, about 64%, returns max.
		/// </summary>
		public static float probability_0_to_1(float max)
		{
			// Adding Ready_0D1 widens the range by 0.1 beyond max. For example, with max = 0 the
			// range is 0..0.1. A roll of exactly 0.1 fails the first test and returns 0.2, and any
			// lower roll returns 0.1.
			float roll =  UnityEngine.Random.Range(0, max + Ready_0D1);
			// The tests run in rising order, so each one applies only after every earlier test has
			// failed. Each step therefore covers the half-open slice from the previous threshold
			// up to its own.
			if (roll < Ready_0D1) return Ready_0D1;
			if (roll < Execute_0D2) return Execute_0D2;
			if (roll < Execute_0D3) return Execute_0D3;
			if (roll < Execute_0D4) return Execute_0D4;
			// This is reached only when roll is at least 0.4. If max is below 0.3, the top of the
			// range is below 0.4, so max is never returned. For example, with max = 0.25 the range
			// is 0..0.35, and a roll of 0.32 returns 0.4.
			return max;
		}

		/// <summary>
		/// These are the start values for the shooting entries. Most are distinct, but Shoot and
		/// ShootWhileHolding are both 1, which equals Start_1. That is why Shoot and the
		/// ShootWhileHolding entries can leave out startPV.
		/// </summary>
		public sealed class ShootValue {
			public const float ShootWhileHolding = 1;

			public const float Shoot             = 1;
			public const float AirVolley         = 16;
			public const float ProwessShoot      = 2;

			/// <summary>
			/// The head shots take 10 and 11, and the values from PokeShoot onward run from 12 to
			/// 15.
			/// </summary>
			public const float HeadShoot         = 10;
			public const float HeadFlyingShoot   = 11;

			public const float PokeShoot         = 12;
			public const float FlipShoot         = 13;
			public const float PushShoot         = 14;
			public const float ShootNormal       = 15;

			/// <summary>
			/// The private constructor keeps ShootValue from being created outside its own body.
			/// </summary>
			private ShootValue () { }
		}
	}
}
