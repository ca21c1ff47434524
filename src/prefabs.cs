/*
 * Collects asset paths for prefabs, audio clips, images, materials and effects as string
 * constants, grouped into nested classes by asset kind, so callers write names such as
 * prefabs.ui.Audio.shoot instead of literals. Most nested classes offer a path field ending in a
 * slash, a folder prefix to which an asset name can be appended, while the other constants are
 * full paths written out rather than built from that prefix. Because const values are compiled
 * into each caller, editing a string here takes effect only once those callers are recompiled. The
 * one piece of mutable state is the static GameObject field on Ballers.
 */
using UnityEngine;
using System;

public class prefabs
{
	/// <summary>
	/// Groups UI prefab paths under Prefabs/UI/ with nested classes for other folders; nesting does
	/// not place those folders under Prefabs/UI/, as Images, BabyAudio, SnowBall and Audio show.
	/// </summary>
	public class ui
	{
		/// <summary>
		/// Folder prefix that matches the start of each full UI prefab constant in this class, such
		/// as GKName, RadarGreen and UICanvasStay.
		/// </summary>
		public const String path = "Prefabs/UI/";

		#region 虚拟利器球员名称
		/// <summary>
		/// 虚拟利器守门员名称
		/// </summary>
		public const String GKName = "Prefabs/UI/GKName";
		/// <summary>
		/// 虚拟利器球员名称
		/// </summary>
		public const String BallerName = "Prefabs/UI/BallerName";
		#endregion


		/// <summary>
		/// Folder prefix one level below ui.path; Flying_Text.path holds the same string, so both
		/// point at one folder.
		/// </summary>
		public class DynamicReading
		{
			public const String path = "Prefabs/UI/DynamicReading/";
		}

		#region 雷达
		/// <summary>
		/// 雷达绿色点
		/// </summary>
		public const string RadarGreen = "Prefabs/UI/RadarGreen";
		/// <summary>
		/// 雷达红色点
		/// </summary>
		public const string RadarRed = "Prefabs/UI/RadarRed";
		/// <summary>
		/// 雷达球点
		/// </summary>
		public const string RadarBall = "Prefabs/UI/RadarBall";

		#endregion


		/// <summary>
		/// 游戏中球员播放技能动画时的技能点
		/// </summary>
		public const string PerformSkill = "Prefabs/UI/PerformSkill";
		/// <summary>
		/// PerformSkill0 through PerformSkill3 are four separate constants rather than an array, so
		/// code that picks one by number has to name each constant.
		/// </summary>
		public const string PerformSkill0 = "Prefabs/UI/PerformSkill0";

		public const string PerformSkill1 = "Prefabs/UI/PerformSkill1";

		public const string PerformSkill2 = "Prefabs/UI/PerformSkill2";

		public const string PerformSkill3 = "Prefabs/UI/PerformSkill3";



		#region 小窗口排位赛卡牌背包上一级item
		/// <summary>
		/// 小窗口排位赛卡牌背包上一级item
		/// </summary>
		public const string CardBagItem = "Prefabs/UI/CardBagItem";
		#endregion

		/// <summary>
		/// 球员背后的背号Item
		/// </summary>
		public const string Footballer_NumberItem = "Prefabs/UI/Footballer_NumberItem";


		/// <summary>
		/// 上下方向键用来移动以及WSAD用来拖动下落球球员形成的碰撞器
		/// </summary>
		public const string JoystickDragNextballer = "Prefabs/UI/JoystickDragNextballer";

		/// <summary>
		/// Resolves to the top-level Images/ folder, not Prefabs/UI/Images/, even though the class
		/// is nested in ui.
		/// </summary>
		public class Images
		{
			public const String path = "Images/";
		}

		#region 宝宝Item
		/// <summary>
		/// Points to Audio/BabyAudio/, a folder in the top-level Audio/ tree rather than under
		/// Prefabs.
		/// </summary>
		public class BabyAudio
		{
			public const string path = "Audio/BabyAudio/";
		}
		#endregion
		#region 小窗口Prefabs
		public const string UICanvasStay = "Prefabs/UI/UICanvasStay";
		#endregion

		#region 下雪球音效
		/// <summary>
		/// Each clip constant equals path plus the clip name, so moving the folder means editing
		/// path and all fifteen clip strings together.
		/// </summary>
		public class SnowBall
		{
			public const string path = "Audio/SnowBall/";
			public const string baoji = "Audio/SnowBall/baoji";
			public const string bisaikaishi = "Audio/SnowBall/bisaikaishi";
			public const string dejiang = "Audio/SnowBall/dejiang";
			public const string dianji = "Audio/SnowBall/dianji";
			public const string jianxue = "Audio/SnowBall/jianxue";
			public const string miss = "Audio/SnowBall/miss";
			public const string puqiu = "Audio/SnowBall/puqiu";
			public const string qingwei = "Audio/SnowBall/qingwei";
			public const string shuaxin = "Audio/SnowBall/shuaxin";
			public const string tanqi = "Audio/SnowBall/tanqi";
			public const string touqiu2 = "Audio/SnowBall/touqiu2";
			public const string toushi = "Audio/SnowBall/toushi";
			public const string touyun = "Audio/SnowBall/touyun";
			public const string zaren = "Audio/SnowBall/zaren";
			public const string jizhong = "Audio/SnowBall/jizhong";
		}
		#endregion

		/// <summary>
		/// Most clip constants sit directly under path, Audio/; commentaryPath and skillSoundEffect
		/// instead name subfolders and end with a slash.
		/// </summary>
		public class Audio
		{
			public const String path = "Audio/";
			/// <summary>
			/// Subfolder prefix ending in a slash; a clip name has to be appended before it names a
			/// single clip.
			/// </summary>
			public const string commentaryPath = "Audio/Commentary/";


			#region 裁判鸣笛声
			/// <summary>
			/// Constant names keep a leading underscore and number, as in _11RefereeLongWhistle,
			/// and the file names repeat them exactly.
			/// </summary>
			public const string _11RefereeLongWhistle = "Audio/_11RefereeLongWhistle";

			public const string _12RefereeShortWhistle = "Audio/_12RefereeShortWhistle";
			/// <summary>
			/// 上半场结束
			/// </summary>
			public const string firstHalfEnd = "Audio/firstHalfEnd";


			public const string _14RefereeTimeOut = "Audio/_14RefereeTimeOut";
			#endregion


			#region 球员开球后Audio片段
			/// <summary>
			/// 踢球声
			/// </summary>
			public const string _21KickBall1 = "Audio/_21KickBall1";
			/// <summary>
			/// 踢球声
			/// </summary>
			public const string _21KickBall2 = "Audio/_21KickBall2";
			#endregion

			#region 射门出现的Audio片段
			/// <summary>
			/// 射门声
			/// </summary>
			public const string shoot = "Audio/shoot";

			/// <summary>
			/// 头球 射门声
			/// </summary>
			public const string headShoot = "Audio/headShoot";

			/// <summary>
			/// 头球 射门声2
			/// </summary>
			public const string headShootNormal = "Audio/headShootNormal";


			/// <summary>
			/// 射门打门柱出现的Audio片段 
			/// </summary>
			public const string shootOnColumn = "Audio/shootOnColumn";
			#endregion

			/// <summary>
			/// Folder prefix even though it sits among single-clip constants; unlike
			/// slowCameraShootEffect below, it ends with a slash.
			/// </summary>
			public const string skillSoundEffect = "Audio/skillAudio/";
			/// <summary>
			/// The three slowCamera constants drop the Effect suffix in their file names, so the
			/// constant name and the file name differ.
			/// </summary>
			public const string slowCameraShootEffect = "Audio/slowCameraShoot";
			public const string slowCameraGoalEffect = "Audio/slowCameraGoal";
			public const string slowCameraReceiveEffect = "Audio/slowCameraReceive";

			#region 进球后庆祝Audio片段
			/// <summary>
			/// Some names in this group keep numeric prefixes while ourTeamGoal has none, so each
			/// string is copied as written rather than derived from a pattern.
			/// </summary>
			public const string _38Celebrate = "Audio/_38Celebrate";
			public const string _40OurTeamCornerBall = "Audio/_40OurTeamCornerBall";
			public const string _42OurTeamShootMiss = "Audio/_42OurTeamShootMiss";
			public const string _43OtherTeamFoul = "Audio/_43OtherTeamFoul";
			public const string ourTeamGoal = "Audio/ourTeamGoal";
			public const string _56OtherTeamShootMiss = "Audio/_56OtherTeamShootMiss";
			#endregion

			public const string enterCoreGame = "Audio/enterCoreGame";
			public const string exeSkill = "Audio/exeSkill";
			public const string loginVoice = "Audio/loginVoice";
			public const string failGame = "Audio/failGame";
			public const string winGame = "Audio/winGame";
			public const string getDiamond = "Audio/getDiamond";
			public const string getMoney = "Audio/getMoney";
			public const string getEnergy = "Audio/getEnergy";
			public const string clubLevelUp = "Audio/clubLevelUp";
			public const string enchant = "Audio/enchant";
			public const string itemCompose = "Audio/itemCompose";
			public const string equipArmor = "Audio/equipArmor";
			public const string upgrade = "Audio/upgrade";
			public const string changeFormation = "Audio/changeFormation";
			public const string changeCard = "Audio/changeCard";
			public const string careerGame = "Audio/careerGame";
			public const string cardLevelUp = "Audio/cardLevelUp";
			public const string footStepEffect = "Audio/footStepEffect";
			public const string turnToBigCareer = "Audio/turnToBigCareer";
			public const string closeBoard = "Audio/closeBoard";
			public const string waringEffect = "Audio/waringEffect";

			public const string hitButton = "Audio/hitButton";
			/// <summary>
			/// Constant names and file names differ here: shootButton loads shootTap and passButton
			/// loads passTap.
			/// </summary>
			public const string shootButton = "Audio/shootTap";
			public const string passButton = "Audio/passTap";
			public const string slideTackle = "Audio/slideTackle";
			public const string steal = "Audio/steal";
			public const string receiveItems = "Audio/receiveItems";
			public const string drawItems = "Audio/drawItems";
			public const string useExpItem = "Audio/useExpItem";
			public const string standByEnterGame = "Audio/standByEnterGame";
			public const string startUp = "Audio/startUp";
			public const string ArenaMatchLevelUp = "Audio/ArenaMatchLevelUp";
			public const string ArenaMatchLevelDown = "Audio/ArenaMatchLevelDown";
			public const string drawCardCamera = "Audio/drawCardCamera";
			public const string drawCardCheer = "Audio/drawCardCheer";
			public const string drawCardFireworks = "Audio/drawCardFireworks";
			public const string drawCardHandclap = "Audio/drawCardHandclap";
			public const string drawCardFIFAAbility = "Audio/drawCardFIFAAbility";
			public const string nickDoor = "Audio/nickDoor";
			public const string typing = "Audio/typing";
			public const string shaTan = "Audio/shaTan";
			public const string gengYiShi = "Audio/gengYiShi";
			public const string baLi = "Audio/baLi";
			public const string jiuDian = "Audio/jiuDian";
			public const string randomName = "Audio/randomName";
			public const string topspeedItems = "Audio/topspeedItems";
			public const string changeRoom = "Audio/changeRoom";
			public const string goldenAwardsSpinButton = "Audio/goldenAwardsSpinButton";  //开始抽奖
			public const string goldenAwardsTwoSame = "Audio/goldenAwardsTwoSame";  // 两个相同的图标
			public const string goldenAwardsThreeSame = "Audio/goldenAwardsThreeSame"; // 三个相同的图标
			public const string goldenAwardsCountryButton = "Audio/goldenAwardsCountryButton"; // 当点击国家按钮的声音
			public const string goldenAwardsBGMusic = "Audio/goldenAwardsBGMusic"; // 金装编年史的背景音乐
			public const string turtableAward = "Audio/turtableAward"; // 转盘奖励的声音
			public const string topSpeedMatchBGMusic = "Audio/topSpeedMatchBGMusic"; // 极速联赛的背景音乐
			public const string gameOverVictory = "Audio/gameOverVictory"; // 极速联赛游戏结束胜利
			public const string gameOverDraw = "Audio/gameOverDraw"; // 极速联赛游戏结束平局
			public const string gameOverLose = "Audio/gameOverLose"; // 极速联赛游戏结束失败
			public const string trainBegin = "Audio/trainBegin"; // 金球训练开始
			public const string training = "Audio/training"; // 金球训练点击
			public const string goal_fx = "Audio/goal_fx"; // 奖励动画音效
			public const string specialAward = "Audio/specialAward";     // 翻开稀有的卡片该卡片上有粒子特效 Audio
			public const string commonAward = "Audio/commonAward";       // 翻开卡片
			public const string redPackageAward = "Audio/redPackageAward";  // 翻开稀有的卡片并且有红装 Audio
			public const string arenaImageFade = "Audio/arenaImageFade";// 竞技场首页的UI显隐
			public const string lineupAbilityUp = "Audio/lineupAbilityUp"; // 强化战术－提高能力
			public const string lineupAbilityDown = "Audio/lineupAbilityDown"; // 强化战术－降低能力
			public const string signNewBallerBGMusic = "Audio/signNewBallerBGMusic";
			public const string signNewBallerEffect = "Audio/signNewBallerEffect";
			public const string signNewBallerEffect1 = "Audio/signNewBallerEffect1";
			public const string youngCupWin1 = "Audio/youngCupWin1";
			public const string youngCupWin2 = "Audio/youngCupWin2";
			#region 登录界面输入框的滑动（新添加）
			public const string huadong = "Audio/huadong";
			#endregion

			#region logon
			/// <summary>
			/// logon
			/// </summary>
			public const string logon = "Audio/logon";
			#endregion

			#region loginbegin
			/// <summary>
			/// loginbegin
			/// </summary>
			public const string loginbegin = "Audio/loginbegin";
			#endregion

			#region logonKick
			/// <summary>
			/// logonKick
			/// </summary>
			public const string logonKick = "Audio/logonKick";
			#endregion


			#region 点击'开始'，‘开始圣诞节’，‘开始春节’按钮时
			/// <summary>
			/// 点击'开始'
			/// </summary>
			public const string Begin = "Audio/begin";
			/// <summary>
			/// Casing differs between files: Begin points to begin and BeginShengDan to
			/// beginShengDan, while BeginSpringFestival keeps a capital B, so each string follows
			/// its asset's own name rather than the constant name.
			/// </summary>
			public const string BeginShengDan = "Audio/beginShengDan";
			public const string BeginSpringFestival = "Audio/BeginSpringFestival";
			#endregion

			#region	春节活动中的红包视效音效
			/// <summary>
			/// 增加金币数
			/// </summary>
			public const string goldCount = "Audio/goldCount";
			/// <summary>
			/// 红包掉落飞到右下角
			/// </summary>
			public const string redEnvelop = "Audio/redEnvelop";
			#endregion

			#region 元素切换
			public const string elsword = "Audio/elsword";
			#endregion


			#region 抽签音效
			/// <summary>
			/// 抽签音效
			/// </summary>
			public const string drawLots = "Audio/drawLots";
			#endregion
		}
	}

	/// <summary>
	/// Holds a folder prefix and a full path for each skin prefab under Prefabs/DressingGirl/; some
	/// names end in _skin and some do not, so the strings are listed exactly as the assets are
	/// named.
	/// </summary>
	public class DressingGirl
	{
		public const String path = "Prefabs/DressingGirl/";
		public const string AJia_skin = "Prefabs/DressingGirl/AJia_skin";
		public const string AoDaLiYa_skin = "Prefabs/DressingGirl/AoDaLiYa_skin";
		public const string baby002_skin = "Prefabs/DressingGirl/baby002_skin";
		public const string baby003_skin = "Prefabs/DressingGirl/baby003_skin";
		public const string baby004_skin = "Prefabs/DressingGirl/baby004_skin";
		public const string baby008_skin = "Prefabs/DressingGirl/baby008_skin";
		public const string baby_skin = "Prefabs/DressingGirl/baby_skin";
		public const string EChao_skin = "Prefabs/DressingGirl/EChao_skin";
		public const string FaYi_skin = "Prefabs/DressingGirl/FaYi_skin";
		public const string HeiSeYongZhuang = "Prefabs/DressingGirl/HeiSeYongZhuang";
		public const string HeLan_skin = "Prefabs/DressingGirl/HeLan_skin";
		public const string HongQunZi = "Prefabs/DressingGirl/HongQunZi";
		public const string LanSeYongZhuang_skin = "Prefabs/DressingGirl/LanSeYongZhuang_skin";
		public const string PiKu = "Prefabs/DressingGirl/PiKu";
		public const string PuTaoYa_skin = "Prefabs/DressingGirl/PuTaoYa_skin";
		public const string XiYi_skin = "Prefabs/DressingGirl/XiYi_skin";
		public const string YiDaLi_skin = "Prefabs/DressingGirl/YiDaLi_skin";
		public const string YingGeLan = "Prefabs/DressingGirl/YingGeLan";
		public const string YingGuan_skin = "Prefabs/DressingGirl/YingGuan_skin";
		public const string YiYi_skin = "Prefabs/DressingGirl/YiYi_skin";
	}

	/// <summary>
	/// Holds paths of player, goalkeeper and referee prefabs and their Info3D counterparts under
	/// Prefabs/Ballers/, plus one static GameObject field that, unlike the constants, can be
	/// reassigned at run time and is shared by all code that reads it.
	/// </summary>
	public class Ballers
	{
		public const String path = "Prefabs/Ballers/";
		public const String Baller = "Prefabs/Ballers/Baller";
		public const String BallerInfo3D = "Prefabs/Ballers/BallerInfo3D";
		public const String GoalKeeper = "Prefabs/Ballers/GoalKeeper";
		public const String GoalKeeperInfo3D = "Prefabs/Ballers/GoalKeeperInfo3D";
		public const String RefereeBaller = "Prefabs/Ballers/RefereeBaller";
		public const String RefereeBallerInfo3D = "Prefabs/Ballers/RefereeBallerInfo3D";
		public const String SkillFX = "Prefabs/Ballers/SkillFX";
		public const string DressingRoomBallerInfo3D = "Prefabs/Ballers/DressingRoomBallerInfo3D";
		public const string DressingRoomGoalKeeperInfo3D = "Prefabs/Ballers/DressingRoomGoalKeeperInfo3D";
        public const string BallerShadowMesh = "Prefabs/Ballers/BallerShadowMesh";

		#region 替换主界面主角立绘添加预制体
		/// <summary>
		/// 默认替换主界面主角立绘添加预制体(守门员)
		/// </summary>
		public const string Main3DPoserGoalKeeper = "Prefabs/Ballers/Main3DPoserGoalKeeper";

		/// <summary>
		/// 默认替换主界面主角立绘添加预制体(前锋)
		/// </summary>
		public const string Main3DPoserBaller = "Prefabs/Ballers/Main3DPoserBaller";

		#endregion  

		/// <summary>
		/// 缓存大招前激活的Obj
		/// </summary>
		public static GameObject SkillFXBigObj;

	}

	/// <summary>
	/// Like Border, BallersGirl and Audios below, this class holds only a folder prefix, so any
	/// asset in it is named by appending to path.
	/// </summary>
	public class Flag
	{
		public const String path = "Prefabs/Flag/";
	}

    public class Border
    {
        public const string path = "Prefabs/Border/";
    }

	public class BallersGirl
	{
		public const String path = "Prefabs/BallersGirl/";
	}



	/// <summary>
	/// Prefabs/AudioSources/下的两个震撼音效Audio。
	/// </summary>
	public class Audios
	{
		public const String path = "Prefabs/AudioSources/";
	}
	/// <summary>
	/// Prefabs/Skill_Effect/NewSkill/Materials下的材质
	/// </summary>
	public class Materials
	{
		/// <summary>
		/// Materials folder nested inside Skill_Effect.path, so renaming the NewSkill folder means
		/// editing both this prefix and Skill_Effect.path.
		/// </summary>
		public const String path = "Prefabs/Skill_Effect/NewSkill/Materials/";
	}
	/// <summary>
	/// Prefabs/Skill_Effect/ 下的技能特效
	/// </summary>
	public class Skill_Effect
	{

		/// <summary>
		/// Active_Skill and Buff extend this prefix with a subfolder and a trailing slash, while
		/// DaShi, ChuanShuo and Glass are full paths into the Level subfolder.
		/// </summary>
		public const String path = "Prefabs/Skill_Effect/NewSkill/";
		/// <summary>
		/// 主动技能通过特殊程序，不需要Animation来动画播放，而是通过骨骼中心点进行（因为Animation驱动模式为Animate PHysics，所以要使用骨骼位置（Animation驱动模式为EveryFrame），使用的缩放出现问题，故用此方法解决。
		/// </summary>
		public const string Active_Skill = "Prefabs/Skill_Effect/NewSkill/Active_Skill/";


		/// <summary>
		/// 卡牌等级特效
		/// </summary>
		public const string Buff = "Prefabs/Skill_Effect/NewSkill/Buff/";

        /// <summary>
        /// No constant names the Level folder itself, so these three strings each repeat the full
        /// Prefabs/Skill_Effect/NewSkill/Level/ prefix.
        /// </summary>
        public const string DaShi = "Prefabs/Skill_Effect/NewSkill/Level/DaShi";

        public const string ChuanShuo = "Prefabs/Skill_Effect/NewSkill/Level/ChuanShuo";

        public const string Glass = "Prefabs/Skill_Effect/NewSkill/Level/Glass";
	}
	/// <summary>
	/// 飘字
	/// </summary>
	public class Flying_Text
	{

		/// <summary>
		/// Same string as ui.DynamicReading.path, so both classes resolve to one folder and must be
		/// edited together if it moves.
		/// </summary>
		public const string path = "Prefabs/UI/DynamicReading/";
		/// <summary>
		/// Full path of a single prefab inside that shared folder, written out rather than built
		/// from path.
		/// </summary>
		public const string OtherTeamShootScoreFlyingText = "Prefabs/UI/DynamicReading/OtherTeamShootScoreFlyingText";
	}
}
