/*
 * Defines a fixed catalogue of animation entries. Each entry pairs a state name string with a
 * parameter name string and adds a hit time, a height, an ending wait, a start and an end
 * parameter value, and a position offset. Both constructors are private, so the only entries are
 * the public static readonly fields at the end of the class. They are built once when the type is
 * initialized and then shared by reference. The nested StateName, ParamName and ParamValue classes
 * hold the string and number constants those fields are built from. ParamValue also has one helper
 * that picks a random parameter value from fixed steps.
 */
using UnityEngine;

/// <summary>
/// Sealed, with private constructors only, so no code outside this class can create or derive an
/// entry. Every property has a private setter, so callers can read an entry but not change it, and
/// they can keep references to the shared instances.
/// </summary>
public sealed class PRIVORAAnimatorParam
{
	/// <summary>
	/// Private like the other constructor, so it gives no way to create entries from outside the
	/// class.
	/// </summary>
	private PRIVORAAnimatorParam ()
	{
	}

	/// <summary>
	/// Arguments are, in order: state name, parameter name, hit time, then four optional values.
	/// The defaults give hitPosY 0, waitingTimeWhenEnding 0, startParamValue 1 and endParamValue
	/// -1. Every entry passes its arguments by position, so the fourth number is always hitPosY and
	/// the sixth is always startParamValue. For example, HeadShoot (0.23f, 2.37f, 0, 10) gets
	/// hitTime 0.23, hitPosY 2.37, wait 0 and start 10. ByInterference (0.6f, 0) takes wait 0,
	/// start 1 and end -1 from the defaults.
	/// </summary>
	private PRIVORAAnimatorParam (string stateN, string paramN
		, float hitT, float hitPosY = 0, float waitT = 0f, float startPV = 1f, float endPV = -1f)
	{
		// Values are stored exactly as given, with no range check. Zero times, negative ends and
		// the ParamValue.SET_BY_LOGIC marker all reach the properties unchanged.
		stateName = stateN;
		paramName = paramN;
		hitTime = hitT;
		// The this. prefix is needed because the parameter has the same name as the property.
		// Without it the parameter would be assigned to itself and the property would stay 0.
		this.hitPosY = hitPosY;
		waitingTimeWhenEnding = waitT;
		startParamValue = startPV;
		endParamValue = endPV;
		offsetPos = offsetPos;
	}

	/// <summary>
	/// Taken from a StateName constant in every entry. Several entries share one state: FootShoot,
	/// Shoot and the three ShootWhileHolding entries all use "Shoot", and SlideTackleNearSucc and
	/// SlideTackleNearFail both use "SlideTrackleNear". Code that must tell such entries apart has
	/// to compare the entries themselves, not their state names.
	/// </summary>
	public string stateName {
		get;
		private set;
	}

	/// <summary>
	/// Taken from a ParamName constant and shared far more widely than the state. FootShoot through
	/// ShootFlip, plus OuterFlying, all use ShootAmount. Every entry built on a StateName.Keeper
	/// state except SaveBallStandup uses SaveBallAmount. GodHandsSkill, SkillFish, SkillHook and
	/// SkillScorpion reuse HeadReceiveAmount. The parameter name alone therefore does not identify
	/// an entry.
	/// </summary>
	public string paramName {
		get;
		private set;
	}

	/// <summary>
	/// Fixed per entry. It is 0 for Dribbling, BySlideTackle, LateralMove, MoveLateral and the
	/// face-to-face, dribble and pull-ball entries. It reaches 4.73 for CornerKick, the largest
	/// value in the catalogue.
	/// </summary>
	public float hitTime {
		get;
		private set;
	}

	/// <summary>
	/// Nonzero in only a few entries: HeadShoot 2.37, HeadFlyingShoot 2, PokeShoot 0.6, ShootFlip
	/// 0.30, AirVolley 0.28, ShaoLin, Kick and Tooth 0.5, SkillCross 0.25, and SkillTackle,
	/// SkillTackleRepeat and ByDragging 0.1. Every other entry passes 0 or takes the default.
	/// </summary>
	public float hitPosY {
		get;
		private set;
	}

	/// <summary>
	/// Ranges from 0 (for example SlideTackle, TakePass and HeadShoot) up to 4.6416664 for
	/// SkillScorpion. Some entries differ from each other only here. SlideTackleNearSucc (0.5) and
	/// SlideTackleNearFail (1.2) share state, parameter, hit time and start value.
	/// </summary>
	public float waitingTimeWhenEnding {
		get;
		private set;
	}

	/// <summary>
	/// The number paired with paramName. It defaults to 1, and most later entries pass 0.1f, which
	/// equals ParamValue.Ready_0D1. Shooting entries pass a ParamValue.ShootValue code.
	/// BySlideTackle, JumpSlideTackle and LateralMove pass ParamValue.SET_BY_LOGIC instead of a
	/// fixed value.
	/// </summary>
	public float startParamValue {
		get;
		private set;
	}

	/// <summary>
	/// Defaults to -1, the same number as ParamValue.Disable_M1 and OPLeg_Left. Only three entries
	/// pass their own value: BreakThroughMarking and MarkLoop pass -0.01, and LateralMove passes 0.
	/// </summary>
	public float endParamValue {
		get;
		private set;
	}

	/// <summary>
	/// Set only through the object initializers on some entries. Those initializers run after the
	/// constructor and may use the private setter because they are inside the class. FootShoot,
	/// PushShoot, the three ShootWhileHolding entries, ProwessShoot, PokeShoot and ShootFlip have
	/// one. Every other entry keeps Vector3's default zero vector.
	/// </summary>
	public Vector3 offsetPos{
		get;
		private set;
	}

	/// <summary>
	/// String constants for state names. Being const, each value is compiled into the places that
	/// use it. Most values equal their member names, but HeadReceive holds "HeadingReceive" and
	/// RightPullBalllLoop holds "RightPullBallLoop". When matching against other data, compare the
	/// string value, not the member name.
	/// </summary>
	public sealed class StateName
	{
		public const string Waiting 			= "Waiting";
		public const string Pass 				= "Pass";
		public const string PassGround			= "PassGround";
		public const string PassHeight			= "PassHeight";
		public const string TakePass 			= "TakePass";
		public const string ReceivePass 		= "ReceivePass";
		public const string ChestingReceive 	= "ChestingReceive";
		public const string KneeingReceive 		= "KneeingReceive";
		public const string FootingReceive 		= "FootingReceive";
		public const string RuningReceive 		= "RuningReceive";
		public const string FullTurn 			= "FullTurn";
		public const string LateralMove 		= "LateralMove";
		public const string BreakThrough 		= "BreakThrough";
		public const string BigGrab 		    = "BigGrab";
		public const string Shoot 				= "Shoot";
		public const string ProwessShoot		= "ProwessShoot";
		public const string PokeShoot 			= "PokeShoot";
		public const string HeadShoot 			= "HeadShoot";
		public const string HeadFlyingShoot 	= "HeadFlyingShoot";
		public const string ShootFlip 			= "ShootFlip";
		public const string PushShoot			= "PushShoot";
		public const string ShootNormal			= "ShootNormal";
		public const string AirVolley	 		= "AirVolley";
		public const string SlideTrackle 		= "SlideTrackle";
		public const string SlideTrackleNear 	= "SlideTrackleNear";
		public const string SlideTrackleFar 	= "SlideTrackleFar";
		public const string Stealing1 			= "Stealing1";
		public const string Stealing2 			= "Stealing2";
		public const string DefenseIntercept 	= "DefenseIntercept";
		public const string BySlideTackle 		= "BySlideTackle";
		public const string JumpSlideTackle 	= "JumpSlideTackle";
		public const string RefereeGoal 		= "RefereeGoal";
		public const string RefereeFoul 		= "RefereeFoul";
		public const string KeeperSideMove 		= "KeeperSideMove";
		public const string GoalKeeperThrow		= "GoalKeeperThrow";
		public const string Marking		= "Marking";
		public const string MarkLoop		= "MarkLoop";
		public const string Interference		= "Interference";
		public const string ByInterference		= "ByInterference";
		public const string ByBlockedFall		= "ByBlockedFall";
		public const string ByBlockedNotFall		= "ByBlockedNotFall";
		public const string ByTacklingFall		= "ByTacklingFall";
		public const string ByTacklingNotFall		= "ByTacklingNotFall";
		/// <summary>
		/// The text differs from the member name. The HeadReceive entry uses this value and pairs
		/// it with ParamName.HeadReceiveAmount, whose text has no "ing".
		/// </summary>
		public const string HeadReceive				="HeadingReceive";
		public const string ShaoLin = "ShaoLin";
		public const string Kick = "Kick";
		public const string Tooth = "Tooth";
		public const string SkillTackle = "SkillTackle";
		public const string SkillCross = "SkillCross";
		public const string SkillTackleRepeat = "SkillTackleRepeat";
		public const string ByDragging = "ByDragging";
		public const string  SkillLongBall= "SkillLongBall";
		public const string  SkillTerminator= "SkillTerminator";
		public const string  SkillNormalShoot2= "SkillNormalShoot2";
		public const string  SkillBolt= "SkillBolt";
		public const string  SkillScorpion = "SkillScorpion";
		public const string  SkillRainBow = "SkillRainBow";
		public const string  SkillCycle = "SkillCycle";
		public const string  SkillMarseille = "SkillMarseille";
		public const string MoveLateral = "MoveLateral";
		public const string MoveLateral2 = "MoveLateral2";
		public const string CurveOfACrescentMoon="CurveOfACrescentMoon";
		public const string OuterFlying="OuterFlying";
		public const string LineThrowBall="LineThrowBall";
		public const string LongpassNew="LongpassNew";
		public const string PowerHeader="PowerHeader";
		public const string SkillHook="SkillHook";
		public const string SkillFish="SkillFish";
		public const string GodHandsSkill="GodHandsSkill";
		public const string IdleLeftRight="IdleLeftRight";
		public const string StealFall="StealFall";
		public const string FaceToFaceNew="FaceToFaceNew";
		public const string BlockTackleFaceToFaceNew="BlockTackleFaceToFaceNew";
		public const string BlockTackle4="BlockTackle4";
		public const string BlockTackle5="BlockTackle5";
		public const string BlockTackle6="BlockTackle6";
		public const string FlickBall="FlickBall";
		public const string BlockTacleFlickBall="BlockTacleFlickBall";
		public const string MarseilleR2="MarseilleR2";
		public const string ForwadRunning="ForwadRunning";
		public const string BlockTacleForwadRunning="BlockTacleForwadRunning";
		public const string ForwardBall="ForwardBall";
		public const string BackBall="BackBall";
		public const string FlickBall2="FlickBall2";
		public const string Marseille22R="Marseille22R";
		public const string ForwadRunning2="ForwadRunning2";
		public const string ForwardBall2="ForwardBall2";
		public const string BackBall2="BackBall2";
        public const string RightPullBall0 = "RightPullBall0";
        public const string RightPullBall1 = "RightPullBall1";
		public const string RightPullBallOnece= "RightPullBallOnece";
		/// <summary>
		/// The member name has three l's and the text has two. The RightPullBallLoop entry refers
		/// to this member, so it carries the two-l text.
		/// </summary>
		public const string RightPullBalllLoop= "RightPullBallLoop";
		public const string PullBallSideDial= "PullBallSideDial";
		public const string BackPullBall= "BackPullBall";
		public const string BlockTacleBackPullBall= "BlockTacleBackPullBall";
		public const string ChestingSide= "ChestingSide";
		public const string ChestingSide45= "ChestingSide45";
		public const string ChestingSide135= "ChestingSide135";
		public const string ChestingBack= "ChestingBack";
		public const string FootingSide= "FootingSide";
		public const string FootingSide45= "FootingSide45";
		public const string FootingSide135= "FootingSide135";
		public const string FootingBack= "FootingBack";

		public const string FootingSide45New="FootingSide45New";
		public const string FootingSide90New="FootingSide90New";
		public const string FootingSide135New="FootingSide135New";
		public const string FootingBackNew="FootingBackNew";

		public const string TurnPassBall45="TurnPassBall45";
		public const string TurnPassBall90="TurnPassBall90";
		public const string TurnPassBall135="TurnPassBall135";
		public const string TurnPassBall180="TurnPassBall180";
		public const string HeadingFace="HeadingFace";
		public const string HeadingSide="HeadingSide";
		public const string HeadingBack="HeadingBack";
		public const string WaittingStand="WaittingStand";
		public const string LowReceive="LowReceive";
		public const string HighReceive="HighReceive";
		public const string FootReceiveFront="FootReceiveFront";
		public const string FootReceiveSide45="FootReceiveSide45";
		public const string FootReceiveSide90="FootReceiveSide90";
		public const string FootReceiveSide135="FootReceiveSide135";
		public const string TakeLinePass="TakeLinePass";
		public const string CornerKick="CornerKick";

		/// <summary>
		/// The private constructor keeps this constant holder from being instantiated, and sealed
		/// keeps it from being derived.
		/// </summary>
		private StateName ()
		{
		}

		/// <summary>
		/// Goalkeeper state names. The first three values carry a "Keeper." prefix inside the
		/// string and the rest do not, so the text cannot be built from the nested class name. Most
		/// names come in sets of a base name, a Speed name and a Miss name, and the save entries
		/// are built on them.
		/// </summary>
		public sealed class Keeper
		{
			public const string SaveBall = "Keeper.SaveBall";
			public const string Standup = "Keeper.Standup";
			public const string GoalKick = "Keeper.GoalKick";
			public const string GKWaiting = "GKWaiting";
			public const string SidewaysCatchGround="SidewaysCatchGround";
			public const string SaveHalfTipMiss="SaveHalfTipMiss";
			public const string CatchMidStand="CatchMidStand";
			public const string SaveTipMiss="SaveTipMiss";
			public const string SaveGrounderMiss="SaveGrounderMiss";
			public const string SaveMidMiss="SaveMidMiss";
			public const string SaveAirLongMiss="SaveAirLongMiss";
			public const string SaveAir30LongMiss="SaveAir30LongMiss";
			public const string SidewaysCatchGround2="SidewaysCatchGround2";
			public const string SaveHalfTipMiss2="SaveHalfTipMiss2";
			public const string CatchMidStand2="CatchMidStand2";
			public const string SaveTipMiss2="SaveTipMiss2";
			public const string SaveGrounderMiss2="SaveGrounderMiss2";
			public const string SaveMidMiss2="SaveMidMiss2";
			public const string SaveAirLongMiss2="SaveAirLongMiss2";
			public const string SaveAir30LongMiss2="SaveAir30LongMiss2";
			public const string SidewaysCatchGroundSpecial="SidewaysCatchGroundSpecial";
			public const string SidewaysCatchGroundSpecial3="SidewaysCatchGroundSpecial3";
			public const string FarSaveBallTop="FarSaveBallTop";
			public const string FarSaveBallTopSpeed="FarSaveBallTopSpeed";
			public const string FarSaveBallTopMiss="FarSaveBallTopMiss";
			public const string FarSaveBallMiddle="FarSaveBallMiddle";
			public const string FarSaveBallMiddleSpeed="FarSaveBallMiddleSpeed";
			public const string FarSaveBallMiddleMiss="FarSaveBallMiddleMiss";
			public const string FarSaveBallBottom="FarSaveBallBottom";
			public const string FarSaveBallBottomSpeed="FarSaveBallBottomSpeed";
			public const string FarSaveBallBottomMiss="FarSaveBallBottomMiss";
			public const string MidFarSaveBallBottom="MidFarSaveBallBottom";
			public const string MidFarSaveBallBottomSpeed="MidFarSaveBallBottomSpeed";
			public const string MidFarSaveBallMiddle="MidFarSaveBallMiddle";
			public const string MidFarSaveBallMiddleSpeed="MidFarSaveBallMiddleSpeed";
			public const string MidFarSaveBallTop="MidFarSaveBallTop";
			public const string MidFarSaveBallTopSpeed="MidFarSaveBallTopSpeed";
			public const string MidFarSaveBallBottomMiss="MidFarSaveBallBottomMiss";
			public const string MidFarSaveBallMiddleMiss="MidFarSaveBallMiddleMiss";
			public const string MidFarSaveBallTopMiss="MidFarSaveBallTopMiss";
			public const string FaceSaveBallBottom="FaceSaveBallBottom";
			public const string FaceSaveBallMiddle="FaceSaveBallMiddle";
			public const string FaceSaveBallTop="FaceSaveBallTop";
			public const string FaceSaveBallBottomSpeed="FaceSaveBallBottomSpeed";
			public const string FaceSaveBallMiddleSpeed="FaceSaveBallMiddleSpeed";
			public const string FaceSaveBallTopSpeed="FaceSaveBallTopSpeed";
			public const string FaceSaveBallBottomMiss="FaceSaveBallBottomMiss";
			public const string FaceSaveBallMiddleMiss="FaceSaveBallMiddleMiss";
			public const string FaceSaveBallTopMiss="FaceSaveBallTopMiss";
			public const string PushKineticShootBallFaceAttackHands="PushKineticShootBallFaceAttackHands";
			public const string PushKineticShootBallFaceAttackHandsSpeed="PushKineticShootBallFaceAttackHandsSpeed";
			public const string PushKineticShootBallFaceTop="PushKineticShootBallFaceTop";
			public const string PushKineticShootBallFaceTopSpeed="PushKineticShootBallFaceTopSpeed";
			public const string PushKineticShootBallMidFarTop="PushKineticShootBallMidFarTop";
			public const string PushKineticShootBallMidFarTopSpeed="PushKineticShootBallMidFarTopSpeed";
			public const string PushKineticShootBallMidFarMid="PushKineticShootBallMidFarMid";
			public const string PushKineticShootBallMidFarMidSpeed="PushKineticShootBallMidFarMidSpeed";
			public const string PushKineticShootBallMidFarBottom="PushKineticShootBallMidFarBottom";
			public const string PushKineticShootBallMidFarBottomSpeed="PushKineticShootBallMidFarBottomSpeed";
			public const string SaveKineticShootBallFaceSaveBallBottom="SaveKineticShootBallFaceSaveBallBottom";
			public const string SaveKineticShootBallFaceSaveBallBottomSpeed="SaveKineticShootBallFaceSaveBallBottomSpeed";
			public const string SaveKineticShootBallFaceSaveBallMiddle="SaveKineticShootBallFaceSaveBallMiddle";
			public const string SaveKineticShootBallFaceSaveBallMiddleSpeed="SaveKineticShootBallFaceSaveBallMiddleSpeed";
			public const string SaveKineticShootBallFaceSaveBallTop="SaveKineticShootBallFaceSaveBallTop";
			public const string SaveKineticShootBallFaceSaveBallTopSpeed="SaveKineticShootBallFaceSaveBallTopSpeed";
			public const string SaveKineticShootBallMidFarSaveBallBottom="SaveKineticShootBallMidFarSaveBallBottom";
			public const string SaveKineticShootBallMidFarSaveBallBottomSpeed="SaveKineticShootBallMidFarSaveBallBottomSpeed";
			public const string SaveKineticShootBallMidFarSaveBallMiddle="SaveKineticShootBallMidFarSaveBallMiddle";
			public const string SaveKineticShootBallMidFarSaveBallMiddleSpeed="SaveKineticShootBallMidFarSaveBallMiddleSpeed";
			public const string SaveKineticShootBallMidFarSaveBallTop="SaveKineticShootBallMidFarSaveBallTop";
			public const string SaveKineticShootBallMidFarSaveBallTopSpeed="SaveKineticShootBallMidFarSaveBallTopSpeed";
			public const string SaveKineticShootBallFarSaveBallBottom="SaveKineticShootBallFarSaveBallBottom";
			public const string SaveKineticShootBallFarSaveBallBottomSpeed="SaveKineticShootBallFarSaveBallBottomSpeed";
			public const string SaveKineticShootBallFarSaveBallMiddle="SaveKineticShootBallFarSaveBallMiddle";
			public const string SaveKineticShootBallFarSaveBallMiddleSpeed="SaveKineticShootBallFarSaveBallMiddleSpeed";
			public const string SaveKineticShootBallFarSaveBallTop="SaveKineticShootBallFarSaveBallTop";
			public const string SaveKineticShootBallFarSaveBallTopSpeed="SaveKineticShootBallFarSaveBallTopSpeed";
			public const string PushKineticShootBallFarBottom="PushKineticShootBallFarBottom";
			public const string PushKineticShootBallFarBottomSpeed="PushKineticShootBallFarBottomSpeed";
			public const string PushKineticShootBallFarMid="PushKineticShootBallFarMid";
			public const string PushKineticShootBallFarMidSpeed="PushKineticShootBallFarMidSpeed";
			public const string PushKineticShootBallFarTop="PushKineticShootBallFarTop";
			public const string PushKineticShootBallFarTopSpeed="PushKineticShootBallFarTopSpeed";

		}

		/// <summary>
		/// Several values repeat strings already in StateName: "ForwadRunning", "ForwardBall",
		/// "BackBall", "Marseille22R", "BackBall2" and "BackPullBall". A constant from either class
		/// compares equal to the other. The remaining names add R and L forms of the dribble,
		/// flick, pull-ball and block-tackle names.
		/// </summary>
		public sealed class FootBall
		{
			public const string SkillCow="SkillCow";
			public const string SkillCaiDanChe="SkillCaiDanChe";
			public const string SkillKing="SkillKing";
			public const string SkillMaSaiHuiXuan="SkillMaSaiHuiXuan";
			public const string SkillCaiHongGuoRen="SkillCaiHongGuoRen";
			public const string Marseille2R="Marseille2R";
			public const string ForwadRunning="ForwadRunning";
			public const string ForwardBall="ForwardBall";
			public const string BackBall="BackBall";
			public const string Marseille22R="Marseille22R";
			public const string BackBall2="BackBall2";
			public const string FlickBallR="FlickBallR";
			public const string FlickBallL="FlickBallL";
			public const string FlickBall2R="FlickBall2R";
			public const string FlickBall2L="FlickBall2L";
			public const string FaceToFaceNewR="FaceToFaceNewR";
			public const string FaceToFaceNewL="FaceToFaceNewL";
			public const string Run="Run";
			public const string Run6="Run6";
			public const string Run8="Run8";
			public const string BackPullBall= "BackPullBall";
			public const string RightPullBall0R= "RightPullBall0R";
			public const string RightPullBall0L= "RightPullBall0L";
			public const string RightPullBall1R= "RightPullBall1R";
			public const string RightPullBall1L= "RightPullBall1L";
			public const string RightPullBallOneceR= "RightPullBallOneceR";
			public const string RightPullBallOneceL= "RightPullBallOneceL";
			public const string RightPullBallLoopR= "RightPullBallLoopR";
			public const string RightPullBallLoopL= "RightPullBallLoopL";
			public const string PullBallSideDialR= "PullBallSideDialR";
			public const string PullBallSideDialL= "PullBallSideDialL";
			public const string BlockTackle4L="BlockTackle4L";
			public const string BlockTackle4R="BlockTackle4R";
			public const string BlockTackle5L="BlockTackle5L";
			public const string BlockTackle5R="BlockTackle5R";
			public const string BlockTackle6L="BlockTackle6L";
			public const string BlockTackle6R="BlockTackle6R";
		}
	}

	/// <summary>
	/// String constants for parameter names, used as the second constructor argument. Each value is
	/// the same text as its member name. Unlike state names, one parameter name is often shared by
	/// many entries.
	/// </summary>
	public sealed class ParamName
	{
		public const string ForwardAmount 			= "ForwardAmount";
		public const string TurnAmount 				= "TurnAmount";
		public const string OnGround 				= "OnGround";
		public const string JumpAmount 				= "JumpAmount";
		public const string Leg 					= "Leg";
		public const string PassAmount 				= "PassAmount";
		public const string AIBusy 					= "AIBusy";
		public const string ShootAmount 			= "ShootAmount";
		public const string ReceivePassAmount 		= "ReceivePassAmount";
		public const string OPLeg 					= "OPLeg";
		public const string SlideAmount 			= "SlideAmount";
		public const string StealingAmount 			= "StealingAmount";
		public const string Defence 				= "Defence";
		public const string BreakThroughAmount 		= "BreakThroughAmount";
		public const string BigGrabAmount 		    = "BigGrabAmount";
		public const string DribbleAmount 			= "DribbleAmount";
		public const string BySlideAmount 			= "BySlideAmount";
		public const string JumpSlideAmount 		= "JumpSlideAmount";
		public const string ChestAmount 			= "ChestAmount";
		public const string KneeAmount 				= "KneeAmount";
		public const string FootAmount 				= "FootAmount";
		public const string RunAmount 				= "RunAmount";
		public const string TakePassAmount 			= "TakePassAmount";
		public const string LateralAmount 			= "LateralAmount";
		public const string FullTurnAmount 			= "FullTurnAmount";
		public const string FlickAmount 				= "FlickAmount";
		public const string SaveBallAmount 			= "SaveBallAmount";
		public const string StandupAmount 			= "StandupAmount";
		public const string GoalKeeperThrowAmount 	= "GoalKeeperThrowAmount";
		public const string GoalKeeperKickAmount 	= "GoalKeeperKickAmount";
		public const string LineThrowBallAmount 	= "LineThrowBallAmount";
		public const string CelebrateAmount 		= "CelebrateAmount";
		public const string MoodAmount 				= "MoodAmount";
		public const string RunHolding 				= "RunHolding";
		public const string MarkAmount 				= "MarkAmount";
		public const string InterferenceAmount 		= "InterferenceAmount";
		public const string ByInterferenceAmount 	= "ByInterferenceAmount";
		public const string ByBlockedFallAmount 	= "ByBlockedFallAmount";
		public const string ByBlockedNotFallAmount 	= "ByBlockedNotFallAmount";
		public const string ByTacklingFallAmount 	= "ByTacklingFallAmount";
		public const string ByTacklingNotFallAmount 	= "ByTacklingNotFallAmount";
		public const string HeadReceiveAmount 		="HeadReceiveAmount";
		public const string WaittingStandAmount 	= "WaittingStandAmount";
		public const string LowReceiveAmount 		= "LowReceiveAmount";
		public const string HighReceiveAmount 		= "HighReceiveAmount";
		public const string RefereeGoalAmount 		= "RefereeGoalAmount";
		public const string RefereeFoulAmount 		= "RefereeFoulAmount";
		public const string GKMoveBySelf 			= "GKMoveBySelf";
		public const string AppearCere1Amount 		= "AppearCere1Amount";
		public const string AppearCere2Amount 		= "AppearCere2Amount";
		public const string ShaoLinAmount 			= "ShaoLinAmount";
		public const string KickAmount 				= "KickAmount";
		public const string ToothAmount 			= "ToothAmount";
		public const string SkillTackleAmount 		= "SkillTackleAmount";
		public const string SkillCrossAmount 		= "SkillCrossAmount";
		public const string SkillTackleRepeatAmount = "SkillTackleRepeatAmount";
		public const string ByDraggingAmount			= "ByDraggingAmount";
		public const string  SkillLongBallAmount	= "SkillLongBallAmount";
		public const string  SkillTerminatorAmount	= "SkillTerminatorAmount";
		public const string  SkillBoltAmount	= "SkillBoltAmount";
		public const string  SkillScorpionAmount	= "SkillScorpionAmount";
		public const string  SkillRainBowAmount	    = "SkillRainBowAmount";
		public const string  SkillCycleAmount  	    = "SkillCycleAmount";
		public const string  SkillMarseilleAmount  	    = "SkillMarseilleAmount";
		public const string SwayAmount = "SwayAmount";
		public const string MarseillelAmount = "MarseillelAmount";
		public const string MoveLateralAmount = "MoveLateralAmount";
		public const string CurveOfACrescentMoonAmount="CurveOfACrescentMoonAmount";
		public const string LongpassNewAmount="LongpassNewAmount";
		public const string PowerHeaderAmount="PowerHeaderAmount";
		public const string IdleLeftRightAmount="IdleLeftRightAmount";
		public const string StealFallAmount="StealFallAmount";
		public const string FaceToFaceNewAmount="FaceToFaceNewAmount";
		public const string  DribFlickBallAmount="DribFlickBallAmount";
		public const string  DribMarseilleAmount="DribMarseilleAmount";
		public const string  DribForwadRunningAmount="DribForwadRunningAmount";
		public const string  DriForwardBallAmount="DriForwardBallAmount";
		public const string  DribBackBallAmount="DribBackBallAmount";
		public const string  RightPullBall0Amount="RightPullBall0Amount";
		public const string  RightPullBall1Amount="RightPullBall1Amount";
		public const string  RightPullBallOneceAmount="RightPullBallOneceAmount";
		public const string  RightPullBallLoopAmount="RightPullBallLoopAmount";
		public const string  PullBallSideDialAmount="PullBallSideDialAmount";
		public const string  BackPullBallAmount="BackPullBallAmount";
		public const string  ReciveAmount="ReciveAmount";
		public const string CornerKickAmount="CornerKickAmount";

		private ParamName ()
		{
		}
	}

	/// <summary>
	/// Numeric constants for parameter values, plus one random helper. Several constants share a
	/// number: OPLeg_Left, Disable_M1 and M1 are all -1, Start_1 and OPLeg_Right are both 1, and
	/// Start_0 and D0 are both 0. The M and D constants are int and the rest are float.
	/// </summary>
	public sealed class ParamValue
	{
		public const float OPLeg_Right = 1f;
		public const float OPLeg_Left = -1f;
		public const float Disable_M1 = -1f;
		public const float Start_0 = 0f;
		/// <summary>
		/// These four steps, 0.1 to 0.4, are both the bucket bounds and the return values of
		/// probability_0_to_1. Changing one moves the bound and the value returned for that bucket
		/// together.
		/// </summary>
		public const float Ready_0D1 = 0.1f;
		public const float Execute_0D2 = 0.2f;
		public const float Execute_0D3 = 0.3f;
		public const float Execute_0D4 = 0.4f;
		public const float Start_1 = 1f;
		public const int M1 = -1;
		public const int D0 = 0;
		public const int D1 = 1;
		public const int D2 = 2;
		public const int D3 = 3;
		public const int D4 = 4;
		public const int D5 = 5;
		/// <summary>
		/// Passed as startParamValue by BySlideTackle, JumpSlideTackle and LateralMove in place of
		/// a fixed value. Code reading those entries can compare against this constant rather than
		/// the number.
		/// </summary>
		public const float SET_BY_LOGIC = -9999f;

		private ParamValue ()
		{
		}

		/// <summary>
		/// Codes passed as startParamValue to the shooting entries that share
		/// ParamName.ShootAmount, so the value is what separates them on that parameter. For
		/// example, ShootNormal passes 15 and ProwessShoot passes 2. Shoot and ShootWhileHolding
		/// are both 1, the constructor default. FootShoot, Shoot and ShootWhileHolding 1 to 3 pass
		/// nothing here and end up with that same 1.
		/// </summary>
		public sealed class ShootValue
		{
			public const float ShootWhileHolding = 1f;
			public const float Shoot = 1f;
			public const float AirVolley = 16;
			public const float ProwessShoot = 2f;
			public const float HeadShoot = 10;
			public const float HeadFlyingShoot = 11;
			public const float PokeShoot = 12;
			public const float FlipShoot = 13;
			public const float PushShoot = 14;
			public const float ShootNormal = 15;

			private ShootValue ()
			{
			}
		}
		/// <summary>
		/// Draws f uniformly between 0 and max + 0.1 with Unity's float Random.Range. It returns
		/// the first step whose bound f is below, or max once f is 0.4 or more. With max = 1 the
		/// draw spans 0 to 1.1, so each of the four steps comes back about 9 percent of the time
		/// (0.1 / 1.1) and max about 64 percent (0.7 / 1.1). When max is below 0.4, the result is
		/// mostly a step and can be larger than max: with max = 0.2, an f between 0.2 and 0.3
		/// returns 0.3.
		/// </summary>
		public static float probability_0_to_1(float max)
		{
			// The extra 0.1 widens the draw. For max = 0.4 the draw spans 0 to 0.5, and f from 0.4
			// upward returns 0.4, which happens about 20 percent of the time, the same share as
			// each step.
			float f = UnityEngine.Random.Range(0f,(max + 0.1f));
			// The checks run in ascending order, so each later branch sees only draws at or above
			// the previous bound. Reordering them would let a higher step catch draws meant for a
			// lower one.
			if(f < Ready_0D1)
			{
				return Ready_0D1;
			}
			else if(f < Execute_0D2)
			{
				return Execute_0D2;
			}
			else if(f < Execute_0D3)
			{
				return Execute_0D3;
			}
			else if(f < Execute_0D4)
			{
				return Execute_0D4;
			}
			else
			{
				// Reached for every draw of 0.4 or more. If max is below 0.4, this happens only in
				// the narrow top of the range, if at all. For max = 0.35, draws from 0.4 to 0.45
				// return 0.35.
				return max;
			}
		}
	}


	/// <summary>
	/// Entries are built in the order written when the class is initialized. Each depends only on
	/// constants, so their order does not matter. FootShoot shows the layout: hitTime 0.4, hitPosY
	/// 0 and wait 0.1, then the defaults start 1 and end -1, and an initializer that sets offsetPos
	/// to (0, 0, -0.3).
	/// </summary>
	public static readonly PRIVORAAnimatorParam FootShoot 				= new PRIVORAAnimatorParam(StateName.Shoot, ParamName.ShootAmount, 0.4f,0,0.100f)
																		{ offsetPos = new Vector3(0,0,-0.3f) };
	/// <summary>
	/// Passes ShootValue.PushShoot (14) as its start value. The ShootWhileHolding entries after it
	/// use state "Shoot" and keep the default 1.
	/// </summary>
	public static readonly PRIVORAAnimatorParam PushShoot 				= new PRIVORAAnimatorParam(StateName.PushShoot, ParamName.ShootAmount, 0.3f, 0, 1.360f, ParamValue.ShootValue.PushShoot)
																		{ offsetPos = new Vector3(0,0,-0.3f) };

	/// <summary>
	/// The three ShootWhileHolding entries share state, parameter, start value and offset. They
	/// differ only in hitTime and wait: 0.648/1.352, 0.38/1.235 and 0.356/1.970.
	/// </summary>
	public static readonly PRIVORAAnimatorParam ShootWhileHolding 		= new PRIVORAAnimatorParam(StateName.Shoot, ParamName.ShootAmount, 0.648f, 0, 1.352f)
																		{ offsetPos = new Vector3(0,0,-0.3f) };
	public static readonly PRIVORAAnimatorParam ShootWhileHolding2 		= new PRIVORAAnimatorParam(StateName.Shoot, ParamName.ShootAmount, 0.38f,0,1.235f)
																		{ offsetPos = new Vector3(0,0,-0.3f) };
	public static readonly PRIVORAAnimatorParam ShootWhileHolding3 		= new PRIVORAAnimatorParam(StateName.Shoot, ParamName.ShootAmount, 0.356f,0,1.970f)
																		{ offsetPos = new Vector3(0,0,-0.3f) };
	/// <summary>
	/// ShootNormal and Shoot share hitTime 0.35 and wait 0.3. They differ in state and start value
	/// (15 against the default 1), and neither sets an offset.
	/// </summary>
	public static readonly PRIVORAAnimatorParam ShootNormal 			= new PRIVORAAnimatorParam(StateName.ShootNormal, ParamName.ShootAmount, 0.35f, 0, 0.3f, ParamValue.ShootValue.ShootNormal);
	public static readonly PRIVORAAnimatorParam Shoot 					= new PRIVORAAnimatorParam(StateName.Shoot, ParamName.ShootAmount, 0.35f, 0, 0.3f);
	/// <summary>
	/// Its offset is -0.9 on z, further than the -0.3 of the foot shots and nearer than the -1.4 of
	/// PokeShoot and ShootFlip.
	/// </summary>
	public static readonly PRIVORAAnimatorParam ProwessShoot 			= new PRIVORAAnimatorParam(StateName.ProwessShoot, ParamName.ShootAmount, 0.26f, 0, 0.7f, ParamValue.ShootValue.ProwessShoot)
																		{ offsetPos = new Vector3(0,0,-0.9f)};

	/// <summary>
	/// The two header entries have the largest hitPosY of the shooting entries, 2.37 and 2.
	/// HeadShoot waits 0 after the hit and HeadFlyingShoot waits 1.5.
	/// </summary>
	public static readonly PRIVORAAnimatorParam HeadShoot 				= new PRIVORAAnimatorParam(StateName.HeadShoot, ParamName.ShootAmount, 0.23f, 2.37f, 0, ParamValue.ShootValue.HeadShoot);
	public static readonly PRIVORAAnimatorParam HeadFlyingShoot 		= new PRIVORAAnimatorParam(StateName.HeadFlyingShoot, ParamName.ShootAmount, 0.35f, 2f, 1.5f, ParamValue.ShootValue.HeadFlyingShoot);

	/// <summary>
	/// Start value 16 comes from ShootValue.AirVolley. The Dribbling entry passes the same number
	/// as a literal, but on a different parameter.
	/// </summary>
	public static readonly PRIVORAAnimatorParam AirVolley 				= new PRIVORAAnimatorParam(StateName.AirVolley, ParamName.ShootAmount, 0.4f, 0.28f, 0.3f, ParamValue.ShootValue.AirVolley);  //airVolley
	/// <summary>
	/// PokeShoot and ShootFlip share the -1.4 offset. They differ in hitPosY (0.6 against 0.30) and
	/// wait (0.3 against 0.6).
	/// </summary>
	public static readonly PRIVORAAnimatorParam PokeShoot 				= new PRIVORAAnimatorParam(StateName.PokeShoot, ParamName.ShootAmount, 0.35f, 0.6f, 0.3f , ParamValue.ShootValue.PokeShoot)
																		{ offsetPos = new Vector3(0,0,-1.4f)} ; //pokeShoot
	public static readonly PRIVORAAnimatorParam ShootFlip 				= new PRIVORAAnimatorParam(StateName.ShootFlip, ParamName.ShootAmount, 0.4f, 0.30f, 0.6f, ParamValue.ShootValue.FlipShoot)
																		{ offsetPos = new Vector3(0,0,-1.4f)} ; //attackBicycle

	/// <summary>
	/// Uses the state text "HeadingReceive" and start value 0.1.
	/// </summary>
	public static readonly PRIVORAAnimatorParam HeadReceive 			= new PRIVORAAnimatorParam(StateName.HeadReceive,ParamName.HeadReceiveAmount, 0.2f, 0, 0.6f, 0.1f);//ReceiveBallHead

	/// <summary>
	/// The only entry on the "Waiting" state. It uses DribbleAmount, start value 16, and all
	/// timings 0.
	/// </summary>
	public static readonly PRIVORAAnimatorParam Dribbling 				= new PRIVORAAnimatorParam(StateName.Waiting,ParamName.DribbleAmount, 0f, 0, 0, 16f);
	public static readonly PRIVORAAnimatorParam BreakThrough 			= new PRIVORAAnimatorParam(StateName.BreakThrough,ParamName.BreakThroughAmount, 0.42f, 0, 0.240f);
	public static readonly PRIVORAAnimatorParam BigGrab 			    = new PRIVORAAnimatorParam(StateName.BigGrab,ParamName.BigGrabAmount, 0.28f, 0, 1.650f);
	/// <summary>
	/// BreakThroughMarking and MarkLoop share MarkAmount, start 0.1 and end -0.01 instead of the
	/// default -1. They differ in state (Marking against MarkLoop) and in hitTime (0.7 against 2).
	/// </summary>
	public static readonly PRIVORAAnimatorParam BreakThroughMarking 	= new PRIVORAAnimatorParam(StateName.Marking,ParamName.MarkAmount, 0.7f, 0f, 0, 0.1f, -0.01f);
	public static readonly PRIVORAAnimatorParam MarkLoop 				= new PRIVORAAnimatorParam(StateName.MarkLoop,ParamName.MarkAmount, 2f, 0f, 0f, 0.1f, -0.01f);
	/// <summary>
	/// Four slide entries share SlideAmount and start 0.1. SlideTackle and SlideTackleFar have the
	/// same numbers (hitTime 0.6, wait 0) on different states.
	/// </summary>
	public static readonly PRIVORAAnimatorParam SlideTackle 			= new PRIVORAAnimatorParam(StateName.SlideTrackle,ParamName.SlideAmount, 0.6f, 0, 0, 0.1f);
	/// <summary>
	/// Same state, hitTime and start value as SlideTackleNearFail. Only the wait differs, 0.5
	/// against 1.2.
	/// </summary>
	public static readonly PRIVORAAnimatorParam SlideTackleNearSucc 	= new PRIVORAAnimatorParam(StateName.SlideTrackleNear,ParamName.SlideAmount, 0.2f , 0f, 0.5f, 0.1f);
	public static readonly PRIVORAAnimatorParam SlideTackleNearFail 	= new PRIVORAAnimatorParam(StateName.SlideTrackleNear, ParamName.SlideAmount, 0.2f, 0f, 1.2f, 0.1f);
	public static readonly PRIVORAAnimatorParam SlideTackleFar 			= new PRIVORAAnimatorParam(StateName.SlideTrackleFar, ParamName.SlideAmount, 0.6f, 0, 0, 0.1f);
	public static readonly PRIVORAAnimatorParam Stealing1 				= new PRIVORAAnimatorParam(StateName.Stealing1, ParamName.StealingAmount, 0.135f, 0, 0.115f, 0.1f);
	public static readonly PRIVORAAnimatorParam Stealing2 				= new PRIVORAAnimatorParam(StateName.Stealing2, ParamName.StealingAmount, 0.15f, 0, 0.1f, 0.1f);
	public static readonly PRIVORAAnimatorParam DefenseIntercept 		= new PRIVORAAnimatorParam(StateName.DefenseIntercept, ParamName.Defence, 0.1f, 0, 0.2f);
	/// <summary>
	/// BySlideTackle and JumpSlideTackle carry the SET_BY_LOGIC marker as their start value, and
	/// their end value stays at the default -1.
	/// </summary>
	public static readonly PRIVORAAnimatorParam BySlideTackle 			= new PRIVORAAnimatorParam(StateName.BySlideTackle, ParamName.BySlideAmount, 0f, 0f, 0,  ParamValue.SET_BY_LOGIC);
	public static readonly PRIVORAAnimatorParam Interference 			= new PRIVORAAnimatorParam(StateName.Interference, ParamName.InterferenceAmount, 0.6f, 0, 0);
	/// <summary>
	/// ByInterference passes only hitTime and hitPosY, so wait 0, start 1 and end -1 come from the
	/// defaults. Interference passes wait 0 explicitly and ends up with the same values.
	/// </summary>
	public static readonly PRIVORAAnimatorParam ByInterference 			= new PRIVORAAnimatorParam(StateName.ByInterference, ParamName.ByInterferenceAmount, 0.6f, 0);

	/// <summary>
	/// The four "By" entries pair a fall state with a not-fall state. Both fall forms use hitTime
	/// 1.5 and both not-fall forms use 0.5, with waits of 2.55, 0.2, 1 and 0.
	/// </summary>
	public static readonly PRIVORAAnimatorParam ByBlockedFall 			= new PRIVORAAnimatorParam(StateName.ByBlockedFall, ParamName.ByBlockedFallAmount, 1.5f, 0, 2.55f);
	public static readonly PRIVORAAnimatorParam ByBlockedNotFall 		= new PRIVORAAnimatorParam(StateName.ByBlockedNotFall, ParamName.ByBlockedNotFallAmount, 0.5f, 0, 0.2f);
	public static readonly PRIVORAAnimatorParam ByTacklingFall 			= new PRIVORAAnimatorParam(StateName.ByTacklingFall, ParamName.ByTacklingFallAmount, 1.5f, 0, 1f);
	public static readonly PRIVORAAnimatorParam ByTacklingNotFall 		= new PRIVORAAnimatorParam(StateName.ByTacklingNotFall, ParamName.ByTacklingNotFallAmount, 0.5f, 0, 0f);
	public static readonly PRIVORAAnimatorParam JumpSlideTackle 		= new PRIVORAAnimatorParam(StateName.JumpSlideTackle, ParamName.JumpSlideAmount, 0.65f, 0f, 0, ParamValue.SET_BY_LOGIC);
	/// <summary>
	/// Passes both ends: start SET_BY_LOGIC and end 0. It is the one entry whose end value is 0.
	/// </summary>
	public static readonly PRIVORAAnimatorParam LateralMove 			= new PRIVORAAnimatorParam(StateName.LateralMove, ParamName.LateralAmount, 0f, 0, 0, ParamValue.SET_BY_LOGIC, 0);
	public static readonly PRIVORAAnimatorParam FullTurn 				= new PRIVORAAnimatorParam(StateName.FullTurn, ParamName.FullTurnAmount, 0.4f, 0, 0);
	/// <summary>
	/// Pass, PassGround and PassHeight share PassAmount with the default start value 1. The
	/// TurnPassBall entries use the same parameter with start 0.1.
	/// </summary>
	public static readonly PRIVORAAnimatorParam Pass 					= new PRIVORAAnimatorParam(StateName.Pass, ParamName.PassAmount, 0.1f, 0, 0.35f);
	public static readonly PRIVORAAnimatorParam PassGround				= new PRIVORAAnimatorParam(StateName.PassGround, ParamName.PassAmount, 0.26f,0, 0.340f);
	public static readonly PRIVORAAnimatorParam PassHeight				= new PRIVORAAnimatorParam(StateName.PassHeight, ParamName.PassAmount, 0.23f,0, 0.330f);
	/// <summary>
	/// TakePass and TakeLongPass share state and parameter. They differ in hitTime (0.25 against
	/// 0.75) and start value (0.1 against 0.2).
	/// </summary>
	public static readonly PRIVORAAnimatorParam TakePass 				= new PRIVORAAnimatorParam(StateName.TakePass, ParamName.TakePassAmount, 0.25f, 0, 0f, 0.1f);
	public static readonly PRIVORAAnimatorParam TakeLongPass 			= new PRIVORAAnimatorParam(StateName.TakePass, ParamName.TakePassAmount, 0.75f, 0f, 0, 0.2f);
	/// <summary>
	/// Pairs the state "RuningReceive" with RunAmount. FootingReceive, KneeingReceive and
	/// ChestingReceive each use their own body-part parameter.
	/// </summary>
	public static readonly PRIVORAAnimatorParam RunningReceive 			= new PRIVORAAnimatorParam(StateName.RuningReceive, ParamName.RunAmount, 0.5f, 0, 0, 0.1f);
	public static readonly PRIVORAAnimatorParam FootingReceive 			= new PRIVORAAnimatorParam(StateName.FootingReceive, ParamName.FootAmount, 0.146f, 0, 0.28f, 0.1f);
	public static readonly PRIVORAAnimatorParam KneeingReceive 			= new PRIVORAAnimatorParam(StateName.KneeingReceive, ParamName.KneeAmount, 0.2f, 0, 0.2f, 0.1f);
	public static readonly PRIVORAAnimatorParam ChestingReceive 		= new PRIVORAAnimatorParam(StateName.ChestingReceive, ParamName.ChestAmount, 0.7f, 0f, 0.75f, 0.1f);
	/// <summary>
	/// SaveBall uses the prefixed "Keeper.SaveBall" state. SaveBallStandup uses "Keeper.Standup"
	/// with StandupAmount, not SaveBallAmount.
	/// </summary>
	public static readonly PRIVORAAnimatorParam SaveBall 				= new PRIVORAAnimatorParam(StateName.Keeper.SaveBall, ParamName.SaveBallAmount, 0.35f, 0, 0.4f, 0.1f);
	public static readonly PRIVORAAnimatorParam SaveBallStandup 		= new PRIVORAAnimatorParam(StateName.Keeper.Standup, ParamName.StandupAmount, 0.2f, 0, 0, 0.1f);
	/// <summary>
	/// The two referee entries have identical numbers (hitTime 2.4, wait 0.3, start 0.1) and differ
	/// only in state and parameter.
	/// </summary>
	public static readonly PRIVORAAnimatorParam RefereeGoal 			= new PRIVORAAnimatorParam(StateName.RefereeGoal, ParamName.RefereeGoalAmount, 2.4f, 0, 0.3f, 0.1f);
	public static readonly PRIVORAAnimatorParam RefereeFoul 			= new PRIVORAAnimatorParam(StateName.RefereeFoul, ParamName.RefereeFoulAmount, 2.4f, 0, 0.3f, 0.1f);
	/// <summary>
	/// ShaoLin, Kick and Tooth all use hitPosY 0.5 and start 0.1. Their hit times are 0.3, 0.6 and
	/// 0.5, and their waits are 2.7, 1.3 and 0.7.
	/// </summary>
	public static readonly PRIVORAAnimatorParam ShaoLin=new PRIVORAAnimatorParam(StateName.ShaoLin,ParamName.ShaoLinAmount,0.3f,0.5f,2.7f,0.1f);
	public static readonly PRIVORAAnimatorParam Kick=new PRIVORAAnimatorParam(StateName.Kick,ParamName.KickAmount,0.6f,0.5f,1.3f,0.1f);
	public static readonly PRIVORAAnimatorParam Tooth=new PRIVORAAnimatorParam(StateName.Tooth,ParamName.ToothAmount,0.5f,0.5f,0.7f,0.1f);
	public static readonly PRIVORAAnimatorParam SkillTackle=new PRIVORAAnimatorParam(StateName.SkillTackle,ParamName.SkillTackleAmount,0.6f,0.1f,2.2f,0.1f);
	/// <summary>
	/// Passes start 1f explicitly, the same as the default. LineThrowBall does the same.
	/// </summary>
	public static readonly PRIVORAAnimatorParam SkillCross=new PRIVORAAnimatorParam(StateName.SkillCross,ParamName.SkillCrossAmount,0.3f,0.25f,1f,1f);

	/// <summary>
	/// SkillTackleRepeat and ByDragging have identical numbers (1.5, 0.1, 0.8, 0.1) on different
	/// states and parameters.
	/// </summary>
	public static readonly PRIVORAAnimatorParam SkillTackleRepeat=new PRIVORAAnimatorParam(StateName.SkillTackleRepeat,ParamName.SkillTackleRepeatAmount,1.5f,0.1f,0.8f,0.1f);
	public static readonly PRIVORAAnimatorParam ByDragging=new PRIVORAAnimatorParam(StateName.ByDragging,ParamName.ByDraggingAmount,1.5f,0.1f,0.8f,0.1f);
	public static readonly PRIVORAAnimatorParam SkillLongBall=new PRIVORAAnimatorParam(StateName.SkillLongBall,ParamName.SkillLongBallAmount,0.5f,0f,1.2f,0.1f);
	public static readonly PRIVORAAnimatorParam SkillTerminator=new PRIVORAAnimatorParam(StateName.SkillTerminator,ParamName.SkillTerminatorAmount,0.5f,0f,1.2f,0.1f);
	/// <summary>
	/// ParamName has no constant named for this state. The entry uses SkillTerminatorAmount, shared
	/// with SkillTerminator, but with shorter timings (0.2 and 0.52 against 0.5 and 1.2).
	/// </summary>
	public static readonly PRIVORAAnimatorParam SkillNormalShoot2=new PRIVORAAnimatorParam(StateName.SkillNormalShoot2,ParamName.SkillTerminatorAmount,0.2f,0f,0.52f,0.1f);
	public static readonly PRIVORAAnimatorParam SkillBolt=new PRIVORAAnimatorParam(StateName.SkillBolt,ParamName.SkillBoltAmount,0.2f,0f,0.9f,0.1f);
	/// <summary>
	/// SkillRainBow, SkillCycle and SkillMarseille share hitTime 0.13, wait 0.6 and start 0.1, each
	/// on its own state and parameter.
	/// </summary>
	public static readonly PRIVORAAnimatorParam SkillRainBow =new PRIVORAAnimatorParam(StateName.SkillRainBow,ParamName.SkillRainBowAmount,0.13f,0f,0.6f,0.1f);
	public static readonly PRIVORAAnimatorParam SkillCycle =new PRIVORAAnimatorParam(StateName.SkillCycle,ParamName.SkillCycleAmount,0.13f,0f,0.6f,0.1f);
	public static readonly PRIVORAAnimatorParam SkillMarseille =new PRIVORAAnimatorParam(StateName.SkillMarseille,ParamName.SkillMarseilleAmount,0.13f,0f,0.6f,0.1f);
	/// <summary>
	/// MoveLateral and MoveLateral2 share MoveLateralAmount and hitTime 0. Their waits are 1 and
	/// 0.5.
	/// </summary>
	public static readonly PRIVORAAnimatorParam MoveLateral =new PRIVORAAnimatorParam(StateName.MoveLateral,ParamName.MoveLateralAmount,0f,0f,1f,0.1f);
	public static readonly PRIVORAAnimatorParam MoveLateral2 =new PRIVORAAnimatorParam(StateName.MoveLateral2,ParamName.MoveLateralAmount,0f,0f,0.5f,0.1f);
	public static readonly PRIVORAAnimatorParam CurveOfACrescentMoon =new PRIVORAAnimatorParam(StateName.CurveOfACrescentMoon,ParamName.CurveOfACrescentMoonAmount,0f,0f,0.5f,0.1f);
	/// <summary>
	/// Uses ShootAmount like the shooting entries, but passes 0.1 rather than a ShootValue code.
	/// </summary>
	public static readonly PRIVORAAnimatorParam OuterFlying=new PRIVORAAnimatorParam(StateName.OuterFlying,ParamName.ShootAmount , 0.12f,0f,0.61f,0.1f);
	public static readonly PRIVORAAnimatorParam LineThrowBall = new PRIVORAAnimatorParam(StateName.LineThrowBall,ParamName.LineThrowBallAmount,0.26f,0,0.35f,1f);
	public static readonly PRIVORAAnimatorParam LongpassNew=new PRIVORAAnimatorParam(StateName.LongpassNew,ParamName.LongpassNewAmount,0.36f,0f,0.7f,0.1f);
	/// <summary>
	/// GodHandsSkill, SkillFish, SkillHook and SkillScorpion all use HeadReceiveAmount with start
	/// 0.1. The state name and timings are what separate them.
	/// </summary>
	public static readonly PRIVORAAnimatorParam GodHandsSkill=new PRIVORAAnimatorParam(StateName.GodHandsSkill,ParamName.HeadReceiveAmount,0.35f,0f,0.483f,0.1f);
	public static readonly PRIVORAAnimatorParam SkillFish=new PRIVORAAnimatorParam(StateName.SkillFish,ParamName.HeadReceiveAmount,0.57f,0f,2.29f,0.1f);
	public static readonly PRIVORAAnimatorParam SkillHook=new PRIVORAAnimatorParam(StateName.SkillHook,ParamName.HeadReceiveAmount,0.655f,0f,3.005f,0.1f);
	/// <summary>
	/// Literals written with many digits are float literals and are rounded to the nearest float
	/// when compiled.
	/// </summary>
	public static readonly PRIVORAAnimatorParam SkillScorpion=new PRIVORAAnimatorParam(StateName.SkillScorpion,ParamName.HeadReceiveAmount,0.57416666f,0f,4.6416664f,0.1f);
	public static readonly PRIVORAAnimatorParam IdleLeftRight=new PRIVORAAnimatorParam(StateName.IdleLeftRight,ParamName.IdleLeftRightAmount,0.534f,0f,0.57f,0.1f);
	/// <summary>
	/// Every entry from here through FaceSaveBallTopMiss that is built on a StateName.Keeper state
	/// uses SaveBallAmount, hitPosY 0 and start 0.1. Only the state and the two times distinguish
	/// them.
	/// </summary>
	public static readonly PRIVORAAnimatorParam SidewaysCatchGround=new PRIVORAAnimatorParam(StateName.Keeper.SidewaysCatchGround,ParamName.SaveBallAmount,0.25f,0f,0.7f,0.1f);
	public static readonly PRIVORAAnimatorParam SaveHalfTipMiss=new PRIVORAAnimatorParam(StateName.Keeper.SaveHalfTipMiss,ParamName.SaveBallAmount,0.524f,0f,1.5f,0.1f);
	public static readonly PRIVORAAnimatorParam CatchMidStand=new PRIVORAAnimatorParam(StateName.Keeper.CatchMidStand,ParamName.SaveBallAmount,0.413f,0f,1.5f,0.1f);
	public static readonly PRIVORAAnimatorParam SaveTipMiss=new PRIVORAAnimatorParam(StateName.Keeper.SaveTipMiss,ParamName.SaveBallAmount,0.74f,0f,2.96f,0.1f);
	public static readonly PRIVORAAnimatorParam SaveGrounderMiss=new PRIVORAAnimatorParam(StateName.Keeper.SaveGrounderMiss,ParamName.SaveBallAmount,0.4f,0f,1.56f,0.1f);
	public static readonly PRIVORAAnimatorParam SaveMidMiss=new PRIVORAAnimatorParam(StateName.Keeper.SaveMidMiss,ParamName.SaveBallAmount,0.36f,0f,1.6f,0.1f);
	public static readonly PRIVORAAnimatorParam SaveAirLongMiss=new PRIVORAAnimatorParam(StateName.Keeper.SaveAirLongMiss,ParamName.SaveBallAmount,0.295f,0f,1.6f,0.1f);
	public static readonly PRIVORAAnimatorParam SaveAir30LongMiss =new PRIVORAAnimatorParam(StateName.Keeper.SaveAir30LongMiss,ParamName.SaveBallAmount,0.352f,0f,1.6f,0.1f);
	public static readonly PRIVORAAnimatorParam SidewaysCatchGround2=new PRIVORAAnimatorParam(StateName.Keeper.SidewaysCatchGround2,ParamName.SaveBallAmount,0.3132f,0f,2.167f,0.1f);
	/// <summary>
	/// The SaveKineticShootBall entries repeat the timings of the matching FaceSaveBall,
	/// MidFarSaveBall and FarSaveBall entries. For example, SaveKineticShootBallFaceSaveBallBottom
	/// and FaceSaveBallBottom both use 0.21499999 and 1.55. These are separate literals, so editing
	/// one group leaves the other unchanged.
	/// </summary>
	public static readonly PRIVORAAnimatorParam SaveKineticShootBallFaceSaveBallBottom=new PRIVORAAnimatorParam(StateName.Keeper.SaveKineticShootBallFaceSaveBallBottom,ParamName.SaveBallAmount,0.21499999f,0f,1.55f,0.1f);
	public static readonly PRIVORAAnimatorParam SaveKineticShootBallFaceSaveBallBottomSpeed=new PRIVORAAnimatorParam(StateName.Keeper.SaveKineticShootBallFaceSaveBallBottomSpeed,ParamName.SaveBallAmount,0.17666666f,0f,1f,0.1f);
	public static readonly PRIVORAAnimatorParam SaveKineticShootBallFaceSaveBallMiddle=new PRIVORAAnimatorParam(StateName.Keeper.SaveKineticShootBallFaceSaveBallMiddle,ParamName.SaveBallAmount,0.283f,0f,0.55f,0.1f);
	public static readonly PRIVORAAnimatorParam SaveKineticShootBallFaceSaveBallMiddleSpeed=new PRIVORAAnimatorParam(StateName.Keeper.SaveKineticShootBallFaceSaveBallMiddleSpeed,ParamName.SaveBallAmount,0.17200001f,0f,0.38333336f,0.1f);
	public static readonly PRIVORAAnimatorParam SaveKineticShootBallFaceSaveBallTop=new PRIVORAAnimatorParam(StateName.Keeper.SaveKineticShootBallFaceSaveBallTop,ParamName.SaveBallAmount,0.247f,0,0.653f,0.1f);
	public static readonly PRIVORAAnimatorParam SaveKineticShootBallFaceSaveBallTopSpeed=new PRIVORAAnimatorParam(StateName.Keeper.SaveKineticShootBallFaceSaveBallTopSpeed,ParamName.SaveBallAmount,0.148f,0,0.452f,0.1f);
	public static readonly PRIVORAAnimatorParam SaveKineticShootBallMidFarSaveBallBottom=new PRIVORAAnimatorParam(StateName.Keeper.SaveKineticShootBallMidFarSaveBallBottom,ParamName.SaveBallAmount,0.333f,0f,1.334f,0.1f);
	public static readonly PRIVORAAnimatorParam SaveKineticShootBallMidFarSaveBallBottomSpeed=new PRIVORAAnimatorParam(StateName.Keeper.SaveKineticShootBallMidFarSaveBallBottomSpeed,ParamName.SaveBallAmount,0.222f,0f,0.8893333f,0.1f);
	public static readonly PRIVORAAnimatorParam SaveKineticShootBallMidFarSaveBallMiddle=new PRIVORAAnimatorParam(StateName.Keeper.SaveKineticShootBallMidFarSaveBallMiddle,ParamName.SaveBallAmount,0.333f,0f,0.333f,0.1f);
	public static readonly PRIVORAAnimatorParam SaveKineticShootBallMidFarSaveBallMiddleSpeed=new PRIVORAAnimatorParam(StateName.Keeper.SaveKineticShootBallMidFarSaveBallMiddleSpeed,ParamName.SaveBallAmount,0.222f,0f,0.222f,0.1f);
	public static readonly PRIVORAAnimatorParam SaveKineticShootBallMidFarSaveBallTop=new PRIVORAAnimatorParam(StateName.Keeper.SaveKineticShootBallMidFarSaveBallTop,ParamName.SaveBallAmount,0.256f,0f,0.91f,0.1f);
	public static readonly PRIVORAAnimatorParam SaveKineticShootBallMidFarSaveBallTopSpeed=new PRIVORAAnimatorParam(StateName.Keeper.SaveKineticShootBallMidFarSaveBallTopSpeed,ParamName.SaveBallAmount,0.17066668f,0f,0.6066667f,0.1f);
	public static readonly PRIVORAAnimatorParam SaveKineticShootBallFarSaveBallBottom=new PRIVORAAnimatorParam(StateName.Keeper.SaveKineticShootBallFarSaveBallBottom,ParamName.SaveBallAmount,0.18f,0f,1.487f,0.1f);
	public static readonly PRIVORAAnimatorParam SaveKineticShootBallFarSaveBallBottomSpeed=new PRIVORAAnimatorParam(StateName.Keeper.SaveKineticShootBallFarSaveBallBottomSpeed,ParamName.SaveBallAmount,0.120000005f,0f,0.9913333f,0.1f);
	public static readonly PRIVORAAnimatorParam SaveKineticShootBallFarSaveBallMiddle=new PRIVORAAnimatorParam(StateName.Keeper.SaveKineticShootBallFarSaveBallMiddle,ParamName.SaveBallAmount,0.28f,0f,1.72f,0.1f);
	public static readonly PRIVORAAnimatorParam SaveKineticShootBallFarSaveBallMiddleSpeed=new PRIVORAAnimatorParam(StateName.Keeper.SaveKineticShootBallFarSaveBallMiddleSpeed,ParamName.SaveBallAmount,0.18666667f,0f,1.1466666f,0.1f);
	public static readonly PRIVORAAnimatorParam SaveKineticShootBallFarSaveBallTop=new PRIVORAAnimatorParam(StateName.Keeper.SaveKineticShootBallFarSaveBallTop,ParamName.SaveBallAmount,0.2f,0f,1.967f,0.1f);
	public static readonly PRIVORAAnimatorParam SaveKineticShootBallFarSaveBallTopSpeed=new PRIVORAAnimatorParam(StateName.Keeper.SaveKineticShootBallFarSaveBallTopSpeed,ParamName.SaveBallAmount,0.13333334f,0f,1.3113333f,0.1f);
	/// <summary>
	/// The MidFar and Far push entries likewise copy the MidFar and Far save timings, while the
	/// Face push entries have their own. PushKineticShootBallFaceAttackHandsSpeed has two thirds of
	/// its base entry's times: 0.497 becomes 0.33133334 and 0.2 becomes 0.13333334.
	/// </summary>
	public static readonly PRIVORAAnimatorParam PushKineticShootBallFaceAttackHands=new PRIVORAAnimatorParam(StateName.Keeper.PushKineticShootBallFaceAttackHands,ParamName.SaveBallAmount,0.497f,0f,0.2f,0.1f);
	public static readonly PRIVORAAnimatorParam PushKineticShootBallFaceAttackHandsSpeed=new PRIVORAAnimatorParam(StateName.Keeper.PushKineticShootBallFaceAttackHandsSpeed,ParamName.SaveBallAmount,0.33133334f,0f,0.13333334f,0.1f);
	public static readonly PRIVORAAnimatorParam PushKineticShootBallFaceTop=new PRIVORAAnimatorParam(StateName.Keeper.PushKineticShootBallFaceTop,ParamName.SaveBallAmount,0.528f,0f,0.272f,0.1f);
	public static readonly PRIVORAAnimatorParam PushKineticShootBallFaceTopSpeed=new PRIVORAAnimatorParam(StateName.Keeper.PushKineticShootBallFaceTopSpeed,ParamName.SaveBallAmount,0.214f,0f,0.186f,0.1f);
	public static readonly PRIVORAAnimatorParam PushKineticShootBallMidFarTop=new PRIVORAAnimatorParam(StateName.Keeper.PushKineticShootBallMidFarTop,ParamName.SaveBallAmount,0.256f,0f,0.91f,0.1f);
	public static readonly PRIVORAAnimatorParam PushKineticShootBallMidFarTopSpeed=new PRIVORAAnimatorParam(StateName.Keeper.PushKineticShootBallMidFarTopSpeed,ParamName.SaveBallAmount,0.17066668f,0f,0.6066667f,0.1f);
	public static readonly PRIVORAAnimatorParam PushKineticShootBallMidFarMid=new PRIVORAAnimatorParam(StateName.Keeper.PushKineticShootBallMidFarMid,ParamName.SaveBallAmount,0.333f,0f,0.333f,0.1f);
	public static readonly PRIVORAAnimatorParam PushKineticShootBallMidFarMidSpeed=new PRIVORAAnimatorParam(StateName.Keeper.PushKineticShootBallMidFarMidSpeed,ParamName.SaveBallAmount,0.222f,0f,0.222f,0.1f);
	public static readonly PRIVORAAnimatorParam PushKineticShootBallMidFarBottom=new PRIVORAAnimatorParam(StateName.Keeper.PushKineticShootBallMidFarBottom,ParamName.SaveBallAmount,0.333f,0f,1.334f,0.1f);
	public static readonly PRIVORAAnimatorParam PushKineticShootBallMidFarBottomSpeed=new PRIVORAAnimatorParam(StateName.Keeper.PushKineticShootBallMidFarBottomSpeed,ParamName.SaveBallAmount,0.222f,0f,0.8893333f,0.1f);
	public static readonly PRIVORAAnimatorParam PushKineticShootBallFarBottom=new PRIVORAAnimatorParam(StateName.Keeper.PushKineticShootBallFarBottom,ParamName.SaveBallAmount,0.18f,0f,1.487f,0.1f);
	public static readonly PRIVORAAnimatorParam PushKineticShootBallFarBottomSpeed=new PRIVORAAnimatorParam(StateName.Keeper.PushKineticShootBallFarBottomSpeed,ParamName.SaveBallAmount,0.120000005f,0f,0.9913333f,0.1f);
	public static readonly PRIVORAAnimatorParam PushKineticShootBallFarMid=new PRIVORAAnimatorParam(StateName.Keeper.PushKineticShootBallFarMid,ParamName.SaveBallAmount,0.28f,0f,1.72f,0.1f);
	public static readonly PRIVORAAnimatorParam PushKineticShootBallFarMidSpeed=new PRIVORAAnimatorParam(StateName.Keeper.PushKineticShootBallFarMidSpeed,ParamName.SaveBallAmount,0.18666667f,0f,1.1466666f,0.1f);
	public static readonly PRIVORAAnimatorParam PushKineticShootBallFarTop=new PRIVORAAnimatorParam(StateName.Keeper.PushKineticShootBallFarTop,ParamName.SaveBallAmount,0.2f,0f,1.967f,0.1f);
	public static readonly PRIVORAAnimatorParam PushKineticShootBallFarTopSpeed=new PRIVORAAnimatorParam(StateName.Keeper.PushKineticShootBallFarTopSpeed,ParamName.SaveBallAmount,0.13333334f,0f,1.3113333f,0.1f);
	/// <summary>
	/// The second set of miss entries has shorter hit times than the first. SaveTipMiss 0.74
	/// becomes 0.28 here, and SaveHalfTipMiss 0.524 becomes 0.2268.
	/// </summary>
	public static readonly PRIVORAAnimatorParam SaveHalfTipMiss2=new PRIVORAAnimatorParam(StateName.Keeper.SaveHalfTipMiss2,ParamName.SaveBallAmount,0.2268f,0f,1.6f,0.1f);
	public static readonly PRIVORAAnimatorParam CatchMidStand2=new PRIVORAAnimatorParam(StateName.Keeper.CatchMidStand2,ParamName.SaveBallAmount,0.2f,0f,1.567f,0.1f);
	public static readonly PRIVORAAnimatorParam SaveTipMiss2=new PRIVORAAnimatorParam(StateName.Keeper.SaveTipMiss2,ParamName.SaveBallAmount,0.28f,0f,2.967f,0.1f);
	public static readonly PRIVORAAnimatorParam SaveGrounderMiss2=new PRIVORAAnimatorParam(StateName.Keeper.SaveGrounderMiss2,ParamName.SaveBallAmount,0.1868f,0,1.5f,0.1f);
	public static readonly PRIVORAAnimatorParam SaveMidMiss2=new PRIVORAAnimatorParam(StateName.Keeper.SaveMidMiss2,ParamName.SaveBallAmount,0.1468f,0f,1.6f,0.1f);
	public static readonly PRIVORAAnimatorParam SaveAirLongMiss2=new PRIVORAAnimatorParam(StateName.Keeper.SaveAirLongMiss2,ParamName.SaveBallAmount,0.1332f,0f,1.633f,0.1f);
	public static readonly PRIVORAAnimatorParam SaveAir30LongMiss2 =new PRIVORAAnimatorParam(StateName.Keeper.SaveAir30LongMiss2,ParamName.SaveBallAmount,0.1468f,0f,1.6f,0.1f);
	/// <summary>
	/// Sits among the keeper entries but uses its own state and StealFallAmount, with hitTime 1.2
	/// and wait 0.
	/// </summary>
	public static readonly PRIVORAAnimatorParam StealFall=new PRIVORAAnimatorParam(StateName.StealFall,ParamName.StealFallAmount,1.2f,0f,0f,0.1f);
	/// <summary>
	/// The two special sideways catches share wait 2.1. Their hit times are 0.7 and 0.23.
	/// </summary>
	public static readonly PRIVORAAnimatorParam SidewaysCatchGroundSpecial=new PRIVORAAnimatorParam(StateName.Keeper.SidewaysCatchGroundSpecial,ParamName.SaveBallAmount,0.7f,0f,2.1f,0.1f);
	public static readonly PRIVORAAnimatorParam SidewaysCatchGroundSpecial3=new PRIVORAAnimatorParam(StateName.Keeper.SidewaysCatchGroundSpecial3,ParamName.SaveBallAmount,0.23f,0f,2.1f,0.1f);
	/// <summary>
	/// In the Far and MidFar groups, each Speed entry has two thirds of both times of its base
	/// entry: FarSaveBallTop's 0.2 and 1.967 become 0.13333334 and 1.3113333. Every Miss entry
	/// instead uses hitTime 0.2 with its own wait.
	/// </summary>
	public static readonly PRIVORAAnimatorParam FarSaveBallTop=new PRIVORAAnimatorParam(StateName.Keeper.FarSaveBallTop,ParamName.SaveBallAmount,0.2f,0f,1.967f,0.1f);
	public static readonly PRIVORAAnimatorParam FarSaveBallTopSpeed=new PRIVORAAnimatorParam(StateName.Keeper.FarSaveBallTopSpeed,ParamName.SaveBallAmount,0.13333334f,0f,1.3113333f,0.1f);
	public static readonly PRIVORAAnimatorParam FarSaveBallTopMiss=new PRIVORAAnimatorParam(StateName.Keeper.FarSaveBallTopMiss,ParamName.SaveBallAmount,0.2f,0f,2.2f,0.1f);
	public static readonly PRIVORAAnimatorParam FarSaveBallMiddle=new PRIVORAAnimatorParam(StateName.Keeper.FarSaveBallMiddle,ParamName.SaveBallAmount,0.28f,0f,1.72f,0.1f);
	/// <summary>
	/// This literal has more digits than a float keeps. It rounds to the same float as the
	/// 0.18666667f in PushKineticShootBallFarMidSpeed.
	/// </summary>
	public static readonly PRIVORAAnimatorParam FarSaveBallMiddleSpeed=new PRIVORAAnimatorParam(StateName.Keeper.FarSaveBallMiddleSpeed,ParamName.SaveBallAmount,0.18666666666666668f,0f,1.1466666f,0.1f);
	public static readonly PRIVORAAnimatorParam FarSaveBallMiddleMiss=new PRIVORAAnimatorParam(StateName.Keeper.FarSaveBallMiddleMiss,ParamName.SaveBallAmount,0.2f,0f,1.833f,0.1f);
	public static readonly PRIVORAAnimatorParam FarSaveBallBottom=new PRIVORAAnimatorParam(StateName.Keeper.FarSaveBallBottom,ParamName.SaveBallAmount,0.18f,0f,1.487f,0.1f);
	public static readonly PRIVORAAnimatorParam FarSaveBallBottomSpeed=new PRIVORAAnimatorParam(StateName.Keeper.FarSaveBallBottomSpeed,ParamName.SaveBallAmount,0.120000005f,0f,0.9913333f,0.1f);
	public static readonly PRIVORAAnimatorParam FarSaveBallBottomMiss=new PRIVORAAnimatorParam(StateName.Keeper.FarSaveBallBottomMiss,ParamName.SaveBallAmount,0.2f,0f,1.2f,0.1f);
	/// <summary>
	/// MidFarSaveBallBottom's 0.333 and 1.334 become 0.222 and 0.8893333 in the Speed entry. That
	/// follows the same two-thirds ratio as the Far group.
	/// </summary>
	public static readonly PRIVORAAnimatorParam MidFarSaveBallBottom=new PRIVORAAnimatorParam(StateName.Keeper.MidFarSaveBallBottom,ParamName.SaveBallAmount,0.333f,0f,1.334f,0.1f);
	public static readonly PRIVORAAnimatorParam MidFarSaveBallBottomSpeed=new PRIVORAAnimatorParam(StateName.Keeper.MidFarSaveBallBottomSpeed,ParamName.SaveBallAmount,0.222f,0f,0.8893333f,0.1f);
	public static readonly PRIVORAAnimatorParam MidFarSaveBallBottomMiss=new PRIVORAAnimatorParam(StateName.Keeper.MidFarSaveBallBottomMiss,ParamName.SaveBallAmount,0.2f,0f,1.367f,0.1f);
	public static readonly PRIVORAAnimatorParam MidFarSaveBallMiddle=new PRIVORAAnimatorParam(StateName.Keeper.MidFarSaveBallMiddle,ParamName.SaveBallAmount,0.333f,0f,0.333f,0.1f);
	public static readonly PRIVORAAnimatorParam MidFarSaveBallMiddleSpeed=new PRIVORAAnimatorParam(StateName.Keeper.MidFarSaveBallMiddleSpeed,ParamName.SaveBallAmount,0.222f,0f,0.222f,0.1f);
	public static readonly PRIVORAAnimatorParam MidFarSaveBallMiddleMiss=new PRIVORAAnimatorParam(StateName.Keeper.MidFarSaveBallMiddleMiss,ParamName.SaveBallAmount,0.2f,0f,0.367f,0.1f);
	public static readonly PRIVORAAnimatorParam MidFarSaveBallTop=new PRIVORAAnimatorParam(StateName.Keeper.MidFarSaveBallTop,ParamName.SaveBallAmount,0.256f,0f,0.91f,0.1f);
	public static readonly PRIVORAAnimatorParam MidFarSaveBallTopSpeed=new PRIVORAAnimatorParam(StateName.Keeper.MidFarSaveBallTopSpeed,ParamName.SaveBallAmount,0.17066668f,0f,0.6066667f,0.1f);
	public static readonly PRIVORAAnimatorParam MidFarSaveBallTopMiss=new PRIVORAAnimatorParam(StateName.Keeper.MidFarSaveBallTopMiss,ParamName.SaveBallAmount,0.2f,0f,0.867f,0.1f);
	/// <summary>
	/// The Face Speed entries do not follow the two-thirds ratio. FaceSaveBallBottom's 0.21499999
	/// and 1.55 become 0.17666666 and 1 in FaceSaveBallBottomSpeed.
	/// </summary>
	public static readonly PRIVORAAnimatorParam FaceSaveBallBottom=new PRIVORAAnimatorParam(StateName.Keeper.FaceSaveBallBottom,ParamName.SaveBallAmount,0.21499999f,0f,1.55f,0.1f);
	public static readonly PRIVORAAnimatorParam FaceSaveBallBottomSpeed=new PRIVORAAnimatorParam(StateName.Keeper.FaceSaveBallBottomSpeed,ParamName.SaveBallAmount,0.17666666f,0f,1f,0.1f);
	public static readonly PRIVORAAnimatorParam FaceSaveBallBottomMiss=new PRIVORAAnimatorParam(StateName.Keeper.FaceSaveBallBottomMiss,ParamName.SaveBallAmount,0.2f,0f,1.467f,0.1f);
	public static readonly PRIVORAAnimatorParam FaceSaveBallMiddle=new PRIVORAAnimatorParam(StateName.Keeper.FaceSaveBallMiddle,ParamName.SaveBallAmount,0.283f,0f,0.55f,0.1f);
	public static readonly PRIVORAAnimatorParam FaceSaveBallMiddleSpeed=new PRIVORAAnimatorParam(StateName.Keeper.FaceSaveBallMiddleSpeed,ParamName.SaveBallAmount,0.17200001f,0f,0.38333336f,0.1f);
	public static readonly PRIVORAAnimatorParam FaceSaveBallMiddleMiss=new PRIVORAAnimatorParam(StateName.Keeper.FaceSaveBallMiddleMiss,ParamName.SaveBallAmount,0.2f,0f,0.533f,0.1f);
	public static readonly PRIVORAAnimatorParam FaceSaveBallTop=new PRIVORAAnimatorParam(StateName.Keeper.FaceSaveBallTop,ParamName.SaveBallAmount,0.247f,0f,0.653f,0.1f);
	public static readonly PRIVORAAnimatorParam FaceSaveBallTopSpeed=new PRIVORAAnimatorParam(StateName.Keeper.FaceSaveBallTopSpeed,ParamName.SaveBallAmount,0.148f,0f,0.452f,0.1f);
	public static readonly PRIVORAAnimatorParam FaceSaveBallTopMiss=new PRIVORAAnimatorParam(StateName.Keeper.FaceSaveBallTopMiss,ParamName.SaveBallAmount,0.2f,0f,0.6f,0.1f);

	/// <summary>
	/// The face-to-face and block-tackle entries share FaceToFaceNewAmount, hitTime 0 and start
	/// 0.1. Only the state and the wait (1.4, 1.4, 1.0, 0.5, 0.8) differ.
	/// </summary>
	public static readonly PRIVORAAnimatorParam FaceToFaceNew =new PRIVORAAnimatorParam(StateName.FaceToFaceNew,ParamName.FaceToFaceNewAmount,0f,0f,1.4f,0.1f);
	public static readonly PRIVORAAnimatorParam BlockTackleFaceToFaceNew =new PRIVORAAnimatorParam(StateName.BlockTackleFaceToFaceNew,ParamName.FaceToFaceNewAmount,0f,0f,1.4f,0.1f);
	public static readonly PRIVORAAnimatorParam BlockTackle4 =new PRIVORAAnimatorParam(StateName.BlockTackle4,ParamName.FaceToFaceNewAmount,0f,0f,1.0f,0.1f);
	public static readonly PRIVORAAnimatorParam BlockTackle5 =new PRIVORAAnimatorParam(StateName.BlockTackle5,ParamName.FaceToFaceNewAmount,0f,0f,0.5f,0.1f);
	public static readonly PRIVORAAnimatorParam BlockTackle6 =new PRIVORAAnimatorParam(StateName.BlockTackle6,ParamName.FaceToFaceNewAmount,0f,0f,0.8f,0.1f);
	/// <summary>
	/// The dribble entries all have hitTime 0 and start 0.1. Pairs such as FlickBall and FlickBall2
	/// share a parameter, here DribFlickBallAmount, and differ in state and wait.
	/// </summary>
	public static readonly PRIVORAAnimatorParam FlickBall =new PRIVORAAnimatorParam(StateName.FlickBall,ParamName.DribFlickBallAmount,0f,0f,0.50f,0.1f);
	public static readonly PRIVORAAnimatorParam BlockTacleFlickBall =new PRIVORAAnimatorParam(StateName.BlockTacleFlickBall,ParamName.DribFlickBallAmount,0f,0f,1.033f,0.1f);
	public static readonly PRIVORAAnimatorParam MarseilleR2=new PRIVORAAnimatorParam(StateName.MarseilleR2,ParamName.DribMarseilleAmount,0f,0f,2.76f,0.1f);
	public static readonly PRIVORAAnimatorParam ForwadRunning=new PRIVORAAnimatorParam(StateName.ForwadRunning,ParamName.DribForwadRunningAmount,0f,0f,0.53f,0.1f);
	public static readonly PRIVORAAnimatorParam BlockTacleForwadRunning=new PRIVORAAnimatorParam(StateName.BlockTacleForwadRunning,ParamName.DribForwadRunningAmount,0f,0f,0.50f,0.1f);
	public static readonly PRIVORAAnimatorParam ForwardBall=new PRIVORAAnimatorParam(StateName.ForwardBall,ParamName.DriForwardBallAmount,0f,0f,0.53f,0.1f);
	/// <summary>
	/// BackBall and BackBall2 have identical numbers, including wait 1.33, and differ only in
	/// state.
	/// </summary>
	public static readonly PRIVORAAnimatorParam BackBall=new PRIVORAAnimatorParam(StateName.BackBall,ParamName.DribBackBallAmount,0f,0f,1.33f,0.1f);
	public static readonly PRIVORAAnimatorParam FlickBall2 =new PRIVORAAnimatorParam(StateName.FlickBall2,ParamName.DribFlickBallAmount,0f,0f,1.233f,0.1f);
	public static readonly PRIVORAAnimatorParam Marseille22R=new PRIVORAAnimatorParam(StateName.Marseille22R,ParamName.DribMarseilleAmount,0f,0f,1f,0.1f);
	public static readonly PRIVORAAnimatorParam ForwadRunning2=new PRIVORAAnimatorParam(StateName.ForwadRunning2,ParamName.DribForwadRunningAmount,0f,0f,0.65f,0.1f);
	public static readonly PRIVORAAnimatorParam ForwardBall2=new PRIVORAAnimatorParam(StateName.ForwardBall2,ParamName.DriForwardBallAmount,0f,0f,1.37f,0.1f);
	public static readonly PRIVORAAnimatorParam BackBall2=new PRIVORAAnimatorParam(StateName.BackBall2,ParamName.DribBackBallAmount,0f,0f,1.33f,0.1f);
	/// <summary>
	/// The pull-ball entries each have their own parameter and hitTime 0. BackPullBall and
	/// BlockTacleBackPullBall share BackPullBallAmount and wait 0.7.
	/// </summary>
	public static readonly PRIVORAAnimatorParam RightPullBall0=new PRIVORAAnimatorParam(StateName.RightPullBall0,ParamName.RightPullBall0Amount,0f,0f,0.543f,0.1f);
    public static readonly PRIVORAAnimatorParam RightPullBall1 = new PRIVORAAnimatorParam(StateName.RightPullBall1, ParamName.RightPullBall1Amount, 0f, 0f, 0.523f, 0.1f);
public static readonly PRIVORAAnimatorParam RightPullBallOnece=new PRIVORAAnimatorParam(StateName.RightPullBallOnece,ParamName.RightPullBallOneceAmount,0f,0f,0.667f,0.1f);
	public static readonly PRIVORAAnimatorParam RightPullBallLoop=new PRIVORAAnimatorParam(StateName.RightPullBalllLoop,ParamName.RightPullBallLoopAmount,0f,0f,0.567f,0.1f);
	public static readonly PRIVORAAnimatorParam PullBallSideDial=new PRIVORAAnimatorParam(StateName.PullBallSideDial,ParamName.PullBallSideDialAmount,0f,0f,1.33f,0.1f);
	public static readonly PRIVORAAnimatorParam BackPullBall=new PRIVORAAnimatorParam(StateName.BackPullBall,ParamName.BackPullBallAmount,0f,0f,0.7f,0.1f);
	public static readonly PRIVORAAnimatorParam BlockTacleBackPullBall=new PRIVORAAnimatorParam(StateName.BlockTacleBackPullBall,ParamName.BackPullBallAmount,0f,0f,0.7f,0.1f);
	/// <summary>
	/// The chesting and footing entries all share ReciveAmount. The chesting forms use hitTime 0.1
	/// and the footing forms use 0.
	/// </summary>
	public static readonly PRIVORAAnimatorParam ChestingSide= new PRIVORAAnimatorParam(StateName.ChestingSide,ParamName.ReciveAmount,0.1f,0f,0.7f,0.1f);
	public static readonly PRIVORAAnimatorParam ChestingSide45= new PRIVORAAnimatorParam(StateName.ChestingSide45,ParamName.ReciveAmount,0.1f,0f,0.633f,0.1f);
	public static readonly PRIVORAAnimatorParam ChestingSide135= new PRIVORAAnimatorParam(StateName.ChestingSide135,ParamName.ReciveAmount,0.1f,0f,1f,0.1f);
	public static readonly PRIVORAAnimatorParam ChestingBack= new PRIVORAAnimatorParam(StateName.ChestingBack,ParamName.ReciveAmount,0.1f,0f,0.7f,0.1f);
	public static readonly PRIVORAAnimatorParam FootingSide=new PRIVORAAnimatorParam(StateName.FootingSide,ParamName.ReciveAmount,0f,0f,0.467f,0.1f);
	public static readonly PRIVORAAnimatorParam FootingSide45=new PRIVORAAnimatorParam(StateName.FootingSide45,ParamName.ReciveAmount,0f,0f,0.5f,0.1f);
	public static readonly PRIVORAAnimatorParam FootingSide135=new PRIVORAAnimatorParam(StateName.FootingSide135,ParamName.ReciveAmount,0f,0f,0.667f,0.1f);
	public static readonly PRIVORAAnimatorParam FootingBack=new PRIVORAAnimatorParam(StateName.FootingBack,ParamName.ReciveAmount,0f,0f,0.733f,0.1f);
   
    /// <summary>
    /// The New footing entries use the same parameter and start value as the older footing entries,
    /// with their own waits.
    /// </summary>
    public static readonly PRIVORAAnimatorParam FootingSide45New=new PRIVORAAnimatorParam(StateName.FootingSide45New,ParamName.ReciveAmount,0f,0f,0.467f,0.1f);
    public static readonly PRIVORAAnimatorParam FootingSide90New=new PRIVORAAnimatorParam(StateName.FootingSide90New,ParamName.ReciveAmount,0f,0f,0.467f,0.1f);
    public static readonly PRIVORAAnimatorParam FootingSide135New=new PRIVORAAnimatorParam(StateName.FootingSide135New,ParamName.ReciveAmount,0f,0f,0.5f,0.1f);
    public static readonly PRIVORAAnimatorParam FootingBackNew=new PRIVORAAnimatorParam(StateName.FootingBackNew,ParamName.ReciveAmount,0f,0f,0.6666667f,0.1f);

    /// <summary>
    /// Use PassAmount with start 0.1. TurnPassBall45 and TurnPassBall90 have identical numbers,
    /// while TurnPassBall135 has a longer hit time (0.5) and a shorter wait (0.23).
    /// </summary>
    public static readonly PRIVORAAnimatorParam TurnPassBall45=new PRIVORAAnimatorParam(StateName.TurnPassBall45,ParamName.PassAmount,0.15f,0f,0.35f,0.1f);
	public static readonly PRIVORAAnimatorParam TurnPassBall90=new PRIVORAAnimatorParam(StateName.TurnPassBall90,ParamName.PassAmount,0.15f,0f,0.35f,0.1f);
	public static readonly PRIVORAAnimatorParam TurnPassBall135=new PRIVORAAnimatorParam(StateName.TurnPassBall135,ParamName.PassAmount,0.5f,0f,0.23f,0.1f);
	public static readonly PRIVORAAnimatorParam TurnPassBall180=new PRIVORAAnimatorParam(StateName.TurnPassBall180,ParamName.PassAmount,0.22f,0f,0.68f,0.1f);
	/// <summary>
	/// The three heading entries share HeadReceiveAmount with the HeadReceive entry and differ in
	/// hitTime and wait.
	/// </summary>
	public static readonly PRIVORAAnimatorParam HeadingFace =new PRIVORAAnimatorParam(StateName.HeadingFace,ParamName.HeadReceiveAmount,0.2f,0f,0.5f,0.1f);
	public static readonly PRIVORAAnimatorParam HeadingSide =new PRIVORAAnimatorParam(StateName.HeadingSide,ParamName.HeadReceiveAmount,0.38f,0f,0.42f,0.1f);
	public static readonly PRIVORAAnimatorParam HeadingBack =new PRIVORAAnimatorParam(StateName.HeadingBack,ParamName.HeadReceiveAmount,0.32f,0f,0.447f,0.1f);
	/// <summary>
	/// WaittingStand, LowReceive and HighReceive copy HeadingBack's 0.32 and 0.447 but each uses
	/// its own state and parameter.
	/// </summary>
	public static readonly PRIVORAAnimatorParam WaittingStand =new PRIVORAAnimatorParam(StateName.WaittingStand,ParamName.WaittingStandAmount,0.32f,0f,0.447f,0.1f);
	public static readonly PRIVORAAnimatorParam LowReceive =new PRIVORAAnimatorParam(StateName.LowReceive,ParamName.LowReceiveAmount,0.32f,0f,0.447f,0.1f);
	public static readonly PRIVORAAnimatorParam HighReceive =new PRIVORAAnimatorParam(StateName.HighReceive,ParamName.HighReceiveAmount,0.32f,0f,0.447f,0.1f);
	/// <summary>
	/// The FootReceive entries share FootAmount with FootingReceive. Their hit times run from 0.2
	/// to 0.25 and their waits from 0.083 to 0.233.
	/// </summary>
	public static readonly PRIVORAAnimatorParam FootReceiveFront =new PRIVORAAnimatorParam(StateName.FootReceiveFront,ParamName.FootAmount,0.2f,0f,0.233f,0.1f);
	public static readonly PRIVORAAnimatorParam FootReceiveSide45 =new PRIVORAAnimatorParam(StateName.FootReceiveSide45,ParamName.FootAmount,0.25f,0f,0.083f,0.1f);
	public static readonly PRIVORAAnimatorParam FootReceiveSide90 =new PRIVORAAnimatorParam(StateName.FootReceiveSide90,ParamName.FootAmount,0.2f,0f,0.133f,0.1f);
	public static readonly PRIVORAAnimatorParam FootReceiveSide135 =new PRIVORAAnimatorParam(StateName.FootReceiveSide135,ParamName.FootAmount,0.2f,0f,0.233f,0.1f);
	/// <summary>
	/// Has its own state but shares TakePassAmount and start 0.2 with TakeLongPass.
	/// </summary>
	public static readonly PRIVORAAnimatorParam TakeLinePass = new PRIVORAAnimatorParam(StateName.TakeLinePass, ParamName.TakePassAmount, 0.167f, 0, 0.333f, 0.2f);
	/// <summary>
	/// The largest hit time in the catalogue, 4.73, with wait 0.937 and start 0.2.
	/// </summary>
	public static readonly PRIVORAAnimatorParam CornerKick = new PRIVORAAnimatorParam(StateName.CornerKick, ParamName.CornerKickAmount, 4.73f, 0, 0.937f, 0.2f);
}
