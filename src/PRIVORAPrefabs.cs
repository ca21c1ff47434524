/*
 * Holds the path strings that prefabs, images and sounds are loaded from, grouped into nested
 * classes by asset kind. Most classes declare a folder prefix named path and build each entry as
 * path plus a leaf name, so changing that prefix moves every entry built on it; other classes
 * spell out full literals instead. Every field except Ballers.SkillFXBigObj is a compile-time
 * string constant. Values ending in "/" are folder prefixes that need a leaf appended; the others
 * name a single asset with no file extension.
 */
using UnityEngine;

public class PRIVORAPrefabs
{
    public class ui
    {
        /// <summary>
        /// Nested classes that declare their own path (DynamicReading, Images, SnowBall, Audio)
        /// hide this one inside their bodies, so a plain path there means their own root;
        /// DynamicReading reaches this one explicitly as ui.path.
        /// </summary>
        public const string path = "Prefabs/UI/";
        // DFC战斗界面等3D场景下的部分UI
        public const string DFCGKName = path + "CoreGame/DFCGKName";
        /// <summary>
        /// Resolves to "Prefabs/UI/CoreGame/PRIVORABallerName"; this CoreGame subfolder is the same
        /// one DFCui.coreGame spells out.
        /// </summary>
        public const string PRIVORABallerName = path + "CoreGame/PRIVORABallerName";
        public const string PRIVORARadarGreen = path + "CoreGame/PRIVORARadarGreen";
        public const string PRIVORARadarRed = path + "CoreGame/PRIVORARadarRed";
        public const string PRIVORARadarBall = path + "CoreGame/PRIVORARadarBall";
        public const string PRIVORAPerformSkill = path + "CoreGame/PRIVORAPerformSkill";
        /// <summary>
        /// These sit directly under Prefabs/UI, not under CoreGame like PRIVORAPerformSkill above.
        /// </summary>
        public const string PerformSkill0 = path + "PerformSkill0";
        public const string PerformSkill1 = path + "PerformSkill1";
        public const string PerformSkill2 = path + "PerformSkill2";
        public const string PerformSkill3 = path + "PerformSkill3";
        public const string CardBagItem = path + "CardBagItem";
        public const string Footballer_NumberItem = path + "Footballer_NumberItem";

        /// <summary>
        /// Listed apart from the CoreGame block above but in the same folder:
        /// "Prefabs/UI/CoreGame/PRIVORAJoystickDragNextballer".
        /// </summary>
        public const string PRIVORAJoystickDragNextballer = path + "CoreGame/PRIVORAJoystickDragNextballer";

        public const string UICanvasStay = path + "UICanvasStay";

        /// <summary>
        /// Declares only a root; the flying-text entry for this folder is in Flying_Text.
        /// </summary>
        public class DynamicReading
        {
            /// <summary>
            /// Qualified as ui.path because a plain path here would refer to the constant being
            /// declared; the result "Prefabs/UI/DynamicReading/" equals Flying_Text.path.
            /// </summary>
            public const string path = ui.path + "DynamicReading/";
        }

        public class Images
        {
            /// <summary>
            /// Unlike ui.path, this root has no "Prefabs/" part, and the folder names below are not
            /// joined to it, so coachQualityPath holds only the relative segment "CoachQuality/".
            /// </summary>
            public const string path = "Images/";
            public const string coachQualityPath = "CoachQuality/";
            public const string coachQualitySmallPath = "CoachQualitySmall/";
            public const string coachHeadIconPath = "CoachHeadIcon/";
            public const string newFormationPath = "NewFormation/";
            public const string task = "Task/";
            public const string VIP = "VIP/";
            public const string Common = "Common/";
            /// <summary>
            /// 加成翻译图标加载路径
            /// </summary>
            public const string guildBuffNamePath = "GuildBuffName/";
            /// <summary>
            /// 公会buff图标加载路径
            /// </summary>
            public const string guildBuffNameEnPath = "GuildBuffNameEn/";
            /// <summary>
            /// QQ平台游戏内图标加载路径
            /// </summary>
            public const string qqGamePath = "QQGame/";
            /// <summary>
            /// 教练技能头像图片加载路径
            /// </summary>
            public const string coachSkillHeadIconPath = "CoachSkillHeadIcon/";
            /// <summary>
            /// 球衣品质光图片加载路径
            /// </summary>
            public const string coachSkillQualityPath = "CoachSkillQuality/";
        }

        public class BabyAudio
        {
            /// <summary>
            /// Audio here resolves to the sibling class ui.Audio declared further down, giving
            /// "Audio/BabyAudio/"; C# resolves dependencies between constants regardless of
            /// declaration order.
            /// </summary>
            public const string path = Audio.path + "BabyAudio/";
        }

        public class SnowBall
        {
            /// <summary>
            /// Written as a literal rather than Audio.path + "SnowBall/", although both give
            /// "Audio/SnowBall/"; changing Audio.path would not move these entries.
            /// </summary>
            public const string path = "Audio/SnowBall/";
            /// <summary>
            /// SnowBall.path is the explicit form of a plain path, which inside this class resolves
            /// to the same constant; baoji becomes "Audio/SnowBall/baoji".
            /// </summary>
            public const string baoji = SnowBall.path + "baoji";
            public const string bisaikaishi = SnowBall.path + "bisaikaishi";
            public const string dejiang = SnowBall.path + "dejiang";
            public const string dianji = SnowBall.path + "dianji";
            public const string jianxue = SnowBall.path + "jianxue";
            public const string miss = SnowBall.path + "miss";
            public const string puqiu = SnowBall.path + "puqiu";
            public const string qingwei = SnowBall.path + "qingwei";
            public const string shuaxin = SnowBall.path + "shuaxin";
            public const string tanqi = SnowBall.path + "tanqi";
            public const string touqiu2 = SnowBall.path + "touqiu2";
            public const string toushi = SnowBall.path + "toushi";
            public const string touyun = SnowBall.path + "touyun";
            public const string zaren = SnowBall.path + "zaren";
            public const string jizhong = SnowBall.path + "jizhong";
        }

        public class Audio
        {
            /// <summary>
            /// Sound root with no "Prefabs/" part; inside this class a plain path means this value,
            /// not ui.path.
            /// </summary>
            public const string path = "Audio/";
            /// <summary>
            /// Ends in "/" and so is a folder prefix, as is skillSoundEffect; the other members
            /// here are single clips.
            /// </summary>
            public const string commentaryPath = path + "Commentary/";
            /// <summary>
            /// Leaf names that start with a digit keep a leading underscore in both the field and
            /// the string, because an identifier cannot begin with a digit; _11RefereeLongWhistle
            /// is "Audio/_11RefereeLongWhistle".
            /// </summary>
            public const string _11RefereeLongWhistle = path + "_11RefereeLongWhistle";
            public const string _12RefereeShortWhistle = path + "_12RefereeShortWhistle";
            public const string firstHalfEnd = path + "firstHalfEnd";
            public const string _14RefereeTimeOut = path + "_14RefereeTimeOut";
            public const string _21KickBall1 = path + "_21KickBall1";
            public const string _21KickBall2 = path + "_21KickBall2";
            public const string shoot = path + "shoot";
            public const string headShoot = path + "headShoot";
            public const string headShootNormal = path + "headShootNormal";
            public const string shootOnColumn = path + "shootOnColumn";
            public const string skillSoundEffect = path + "skillAudio/";
            /// <summary>
            /// The slowCamera fields drop the Effect suffix in their leaves; slowCameraShootEffect
            /// is "Audio/slowCameraShoot".
            /// </summary>
            public const string slowCameraShootEffect = path + "slowCameraShoot";
            public const string slowCameraGoalEffect = path + "slowCameraGoal";
            public const string slowCameraReceiveEffect = path + "slowCameraReceive";
            public const string _38Celebrate = path + "_38Celebrate";
            public const string _40OurTeamCornerBall = path + "_40OurTeamCornerBall";
            public const string _42OurTeamShootMiss = path + "_42OurTeamShootMiss";
            public const string _43OtherTeamFoul = path + "_43OtherTeamFoul";
            public const string ourTeamGoal = path + "ourTeamGoal";
            public const string _56OtherTeamShootMiss = path + "_56OtherTeamShootMiss";
            public const string enterCoreGame = path + "enterCoreGame";
            public const string exeSkill = path + "exeSkill";
            /// <summary>
            /// The Home entries go one level deeper: login is "Audio/Home/login", while loginVoice
            /// next to it stays at "Audio/loginVoice".
            /// </summary>
            public const string login = path + "Home/login";
            public const string loginVoice = path + "loginVoice";
            public const string community = path + "Home/community";
            public const string cupDown = path + "Home/cupDown";
            public const string league = path + "Home/league";
            public const string cupDownAfter = path + "Home/cupDownAfter";

            public const string failGame = path + "failGame";
            public const string winGame = path + "winGame";

            public const string getDiamond = path + "getDiamond";
            public const string getMoney = path + "getMoney";
            public const string getEnergy = path + "getEnergy";
            public const string clubLevelUp = path + "clubLevelUp";
            public const string enchant = path + "enchant";
            public const string itemCompose = path + "itemCompose";
            public const string equipArmor = path + "equipArmor";
            public const string upgrade = path + "upgrade";
            public const string changeFormation = path + "changeFormation";
            public const string changeCard = path + "changeCard";
            public const string careerGame = path + "careerGame";
            public const string cardLevelUp = path + "cardLevelUp";
            public const string footStepEffect = path + "footStepEffect";
            public const string turnToBigCareer = path + "turnToBigCareer";
            public const string closeBoard = path + "closeBoard";
            public const string waringEffect = path + "waringEffect";
            public const string hitButton = path + "hitButton";
            /// <summary>
            /// Field and leaf names differ here: shootButton points at "Audio/shootTap" and
            /// passButton at "Audio/passTap".
            /// </summary>
            public const string shootButton = path + "shootTap";
            public const string passButton = path + "passTap";
            public const string slideTackle = path + "slideTackle";
            public const string steal = path + "steal";
            public const string receiveItems = path + "receiveItems";
            public const string drawItems = path + "drawItems";
            public const string useExpItem = path + "useExpItem";
            public const string standByEnterGame = path + "standByEnterGame";
            public const string startUp = path + "startUp";
            public const string ArenaMatchLevelUp = path + "ArenaMatchLevelUp";
            public const string ArenaMatchLevelDown = path + "ArenaMatchLevelDown";
            public const string drawCardCamera = path + "drawCardCamera";
            public const string drawCardCheer = path + "drawCardCheer";
            public const string drawCardFireworks = path + "drawCardFireworks";
            public const string drawCardHandclap = path + "drawCardHandclap";
            public const string drawCardFIFAAbility = path + "drawCardFIFAAbility";
            public const string nickDoor = path + "nickDoor";
            public const string typing = path + "typing";

            public const string shaTan = path + "shaTan";
            public const string gengYiShi = path + "gengYiShi";
            public const string baLi = path + "baLi";

            public const string jiuDian = path + "jiuDian";

            public const string randomName = path + "randomName";
            public const string topspeedItems = path + "topspeedItems";
            public const string changeRoom = path + "changeRoom";

            // newYearAward
            public const string goldenAwardsSpinButton = path + "goldenAwardsSpinButton";
            public const string goldenAwardsTwoSame = path + "goldenAwardsTwoSame";
            public const string goldenAwardsThreeSame = path + "goldenAwardsThreeSame";
            public const string goldenAwardsCountryButton = path + "goldenAwardsCountryButton";
            public const string goldenAwardsBGMusic = path + "goldenAwardsBGMusic";
            public const string turtableAward = path + "turtableAward";
            public const string topSpeedMatchBGMusic = path + "topSpeedMatchBGMusic";
            public const string gameOverVictory = path + "gameOverVictory";
            public const string gameOverDraw = path + "gameOverDraw";
            public const string gameOverLose = path + "gameOverLose";

            public const string trainBegin = path + "trainBegin";

            public const string training = path + "training";

            public const string goal_fx = path + "goal_fx";

            public const string specialAward = path + "specialAward";
            public const string commonAward = path + "commonAward";
            public const string redPackageAward = path + "redPackageAward";

            // ArenaMatch 
            public const string arenaImageFade = path + "arenaImageFade";

            public const string lineupAbilityUp = path + "lineupAbilityUp";
            public const string lineupAbilityDown = path + "lineupAbilityDown";

            public const string signNewBallerBGMusic = path + "signNewBallerBGMusic";
            public const string signNewBallerEffect = path + "signNewBallerEffect";
            public const string signNewBallerEffect1 = path + "signNewBallerEffect1";

            public const string youngCupWin1 = path + "youngCupWin1";
            public const string youngCupWin2 = path + "youngCupWin2";
            public const string huadong = path + "huadong";

            public const string logon = path + "logon";
            public const string loginbegin = path + "loginbegin";
            public const string logonKick = path + "logonKick";
            /// <summary>
            /// Begin maps to the lowercase leaf "begin" and BeginShengDan to "beginShengDan", while
            /// BeginSpringFestival keeps its capital B.
            /// </summary>
            public const string Begin = path + "begin";
            public const string BeginShengDan = path + "beginShengDan";
            public const string BeginSpringFestival = path + "BeginSpringFestival";
            public const string goldCount = path + "goldCount";
            public const string redEnvelop = path + "redEnvelop";

            public const string elsword = path + "elsword";
            public const string drawLots = path + "drawLots";
        }
    }

    public class DressingGirl
    {
        /// <summary>
        /// Skin prefab folder outside the UI tree; leaves repeat the prefab names, and some, such
        /// as HeiSeYongZhuang or PiKu, carry no _skin suffix.
        /// </summary>
        public const string path = "Prefabs/PRIVORADressingGirl/";
        public const string AJia_skin = path + "AJia_skin";
        public const string AoDaLiYa_skin = path + "AoDaLiYa_skin";
        public const string baby002_skin = path + "baby002_skin";
        public const string baby003_skin = path + "baby003_skin";
        public const string baby004_skin = path + "baby004_skin";
        public const string baby008_skin = path + "baby008_skin";
        public const string baby_skin = path + "baby_skin";
        public const string EChao_skin = path + "EChao_skin";
        public const string FaYi_skin = path + "FaYi_skin";
        public const string HeiSeYongZhuang = path + "HeiSeYongZhuang";
        public const string HeLan_skin = path + "HeLan_skin";
        public const string HongQunZi = path + "HongQunZi";
        public const string LanSeYongZhuang_skin = path + "LanSeYongZhuang_skin";
        public const string PiKu = path + "PiKu";
        public const string PuTaoYa_skin = path + "PuTaoYa_skin";
        public const string XiYi_skin = path + "XiYi_skin";
        public const string YiDaLi_skin = path + "YiDaLi_skin";
        public const string YingGeLan = path + "YingGeLan";
        public const string YingGuan_skin = path + "YingGuan_skin";
        public const string YiYi_skin = path + "YiYi_skin";
    }

    public class Ballers
    {
        /// <summary>
        /// Root for core game models, "Prefabs/PRIVORACoreGame/", which is separate from the UI
        /// folder "Prefabs/UI/CoreGame/"; Skill_Effect.path also lies under this root.
        /// </summary>
        public const string path = "Prefabs/PRIVORACoreGame/";
        /// <summary>
        /// Resolves to "Prefabs/PRIVORACoreGame/PRIVORABaller".
        /// </summary>
        public const string PRIVORABaller = path + "PRIVORABaller";
        public const string BallerInfo3D = path + "BallerInfo3D";
        public const string PRIVORAGoalKeeper = path + "PRIVORAGoalKeeper";
        public const string GoalKeeperInfo3D = path + "GoalKeeperInfo3D";
        public const string RefereeBaller = path + "RefereeBaller";
        public const string RefereeBallerInfo3D = path + "RefereeBallerInfo3D";
        public const string PRIVORASkillFX = path + "PRIVORASkillFX";
        /// <summary>
        /// This entry and the Main3DPoser entries add a PRIVORA prefix that the field names lack;
        /// DressingRoomBallerInfo3D is "Prefabs/PRIVORACoreGame/PRIVORADressingRoomBallerInfo3D".
        /// </summary>
        public const string DressingRoomBallerInfo3D = path + "PRIVORADressingRoomBallerInfo3D";
        public const string DressingRoomGoalKeeperInfo3D = path + "PRIVORADressingRoomGoalKeeperInfo3D";
        public const string PRIVORABallerShadowMesh = path + "PRIVORABallerShadowMesh";
        public const string Main3DPoserGoalKeeper = path + "PRIVORAMain3DPoserGoalKeeper";
        public const string Main3DPoserBaller = path + "PRIVORAMain3DPoserBaller";

        /// <summary>
        /// The one field in this file that is not const: a static GameObject slot shared by every
        /// reader. It starts as null and is not assigned anywhere in this file.
        /// </summary>
        public static GameObject SkillFXBigObj;
    }

    public class Flag
    {
        /// <summary>
        /// Flag, Border, BallersGirl and Audios each hold only a folder root, with no leaf entries.
        /// </summary>
        public const string path = "Prefabs/Flag/";
    }

    public class Border
    {
        public const string path = "Prefabs/PRIVORABorder/";
    }

    public class BallersGirl
    {
        public const string path = "Prefabs/BallersGirl/";
    }

    public class Audios
    {
        /// <summary>
        /// Prefab folder "Prefabs/AudioSources/", which is different from the sound root
        /// ui.Audio.path, "Audio/".
        /// </summary>
        public const string path = "Prefabs/AudioSources/";
    }

    public class Materials
    {
        /// <summary>
        /// This root is "Prefabs/Skill_Effect/", a different tree from Skill_Effect.path
        /// "Prefabs/PRIVORACoreGame/PRIVORASkillEffect/".
        /// </summary>
        public const string path = "Prefabs/Skill_Effect/NewSkill/Materials/";
    }

    /// <summary>
    /// Its path lies inside the folder of Ballers.path but is typed out in full, so changing
    /// Ballers.path does not move it.
    /// </summary>
    public class Skill_Effect
    {
        /// <summary>
        /// The class is qualified explicitly in the lines below. PRIVORASkill and PRIVORABuff are folder
        /// prefixes, while the PRIVORALevel entries are leaves.
        /// </summary>
        public const string path = "Prefabs/PRIVORACoreGame/PRIVORASkillEffect/";
        /// <summary>
        /// Folder prefix "Prefabs/PRIVORACoreGame/PRIVORASkillEffect/PRIVORASkill/"; PRIVORABuff
        /// below ends the same way, with "PRIVORABuff/".
        /// </summary>
        public const string PRIVORASkill = Skill_Effect.path + "PRIVORASkill/";
        public const string PRIVORABuff = Skill_Effect.path + "PRIVORABuff/";

        /// <summary>
        /// Resolves to "Prefabs/PRIVORACoreGame/PRIVORASkillEffect/PRIVORALevel/DaShi".
        /// </summary>
        public const string DaShi = Skill_Effect.path + "PRIVORALevel/DaShi";
        public const string ChuanShuo = Skill_Effect.path + "PRIVORALevel/ChuanShuo";
        /// <summary>
        /// A leaf, like DaShi and ChuanShuo:
        /// "Prefabs/PRIVORACoreGame/PRIVORASkillEffect/PRIVORALevel/Glass".
        /// </summary>
        public const string Glass = Skill_Effect.path + "PRIVORALevel/Glass";
    }

    public class Flying_Text
    {
        /// <summary>
        /// Gives the same string as ui.DynamicReading.path, but the "DynamicReading/" literal is
        /// repeated, so renaming that folder means changing both.
        /// </summary>
        public const string path = PRIVORAPrefabs.ui.path + "DynamicReading/";
        /// <summary>
        /// Resolves to "Prefabs/UI/DynamicReading/OtherTeamShootScoreFlyingText".
        /// </summary>
        public const string OtherTeamShootScoreFlyingText = path + "OtherTeamShootScoreFlyingText";
    }

    /// <summary>
    /// Folder prefixes for UI boards, written as full literals rather than built from ui.path;
    /// guide is the folder PRIVORABoardCloseController passes to CMM.current.ui.show when it opens
    /// a guide board.
    /// </summary>
    public class DFCui
    {
        /// <summary>
        /// The only root in this class that lies outside "Prefabs/UI/".
        /// </summary>
        public const string common = "Prefabs/Common/";
        public const string guild = "Prefabs/UI/Guild/";
        public const string clubInfo = "Prefabs/UI/ClubInfo/";
        public const string dressRoom = "Prefabs/UI/DressRoom/";
        /// <summary>
        /// Same string as ui.path + "CoreGame/", but typed out, so the two do not follow each other
        /// if one changes.
        /// </summary>
        public const string coreGame = "Prefabs/UI/CoreGame/";
        public const string shop = "Prefabs/UI/Shop/";
        public const string honorRoom = "Prefabs/UI/HonorRoom/";
        public const string currency = "Prefabs/UI/Currency/";
        public const string rechargeDiamond = "Prefabs/UI/RechargeDiamond/";
        public const string lineup = "Prefabs/UI/Lineup/";
        public const string friend = "Prefabs/UI/Friend/";
        public const string task = "Prefabs/UI/Task/";
        public const string mail = "Prefabs/UI/Mail/";
        public const string cardAll = "Prefabs/UI/CardAll/";
        public const string rank = "Prefabs/UI/Rank/";
        public const string bag = "Prefabs/UI/Bag/";
        public const string active = "Prefabs/UI/Active/";
        public const string chat = "Prefabs/UI/Chat/";
        public const string redPacket = "Prefabs/UI/RedPacket/";
        public const string set = "Prefabs/UI/Set/";
        public const string guide = "Prefabs/UI/Guide/";
        public const string coach = "Prefabs/UI/Coach/";
        public const string share = "Prefabs/UI/Share/";
        public const string cupMatch = "Prefabs/UI/CupMatch/";
        public const string Practice = "Prefabs/UI/Practice/";
        public const string compose = "Prefabs/UI/Compose/";

        /// <summary>
        /// Lies inside the guide folder but is typed in full rather than as guide + "Strategy/".
        /// </summary>
        public const string strategy = "Prefabs/UI/Guide/Strategy/";

        public const string hotspot = "Prefabs/UI/Hotspot/";
        /// <summary>
        /// Built on hotspot: snatchPoint resolves to "Prefabs/UI/Hotspot/SnatchPoint/".
        /// </summary>
        public const string snatchPoint = hotspot + "SnatchPoint/";
        public const string societyWar = hotspot + "SocietyWar/";
        public const string tower = hotspot + "Tower/";
        public const string report = "Prefabs/UI/Report/";

        public const string friendlyMatch = "Prefabs/UI/FriendlyMatch/";
        public const string cityMatch = "Prefabs/UI/CityMatch/";
        /// <summary>
        /// Also under hotspot, although listed among the match folders:
        /// "Prefabs/UI/Hotspot/OneOnOne/".
        /// </summary>
        public const string oneOnOne = hotspot + "OneOnOne/";
        public const string doubleRow = "Prefabs/UI/DoubleRow/";
        public const string qqGame = "Prefabs/UI/QQGame/";
        public const string qqGroup = "Prefabs/UI/QQGroup/";
    }

    public class DFCUIEffect
    {
        /// <summary>
        /// Effect prefab folders under "Prefabs/Effect/"; each is a prefix ending in "/".
        /// </summary>
        public const string ResultBoard = "Prefabs/Effect/ResultBoard/";
        public const string Lineup = "Prefabs/Effect/Lineup/";
        public const string Community = "Prefabs/Effect/Community/";
        public const string CupMatch = "Prefabs/Effect/CupMatch/";
    }

    public class PRIVORAAudio
    {
        /// <summary>
        /// Sound root "Audio/Qualify/"; timer resolves to "Audio/Qualify/timer".
        /// </summary>
        public const string qualifyPath = "Audio/Qualify/";
        public const string timer = qualifyPath + "timer";
        public const string battle = qualifyPath + "battle";
        public const string buy = qualifyPath + "buy";
        public const string error = qualifyPath + "error";
        public const string off = qualifyPath + "off";
        public const string refresh = qualifyPath + "refresh";
        public const string sell = qualifyPath + "sell";
        public const string use = qualifyPath + "use";
        public const string waiting = qualifyPath + "waiting";
        public const string wear = qualifyPath + "wear";
        public const string Win = qualifyPath + "Win";
        public const string addStar = qualifyPath + "addStar";
        public const string applause = qualifyPath + "applause";
        public const string levelup = qualifyPath + "levelup";
        public const string warn = qualifyPath + "warn";
        public const string upgradeSuccess = qualifyPath + "upgradeSuccess";
        public const string upgradeFail = qualifyPath + "upgradeFail";

        /// <summary>
        /// 领取奖励声音。
        /// </summary>
        public const string awardPath = "Audio/Award/";

        /// <summary>
        /// Built on qualifyPath like the entries above, so getDiamond is
        /// "Audio/Qualify/getDiamond"; ui.Audio.getDiamond shares the name but is a separate
        /// constant, "Audio/getDiamond", so the class named decides which clip is meant.
        /// </summary>
        public const string getDiamond = qualifyPath + "getDiamond";
        public const string getMoney = qualifyPath + "getMoney";
        public const string getEnergy = qualifyPath + "getEnergy";
        public const string getExp = qualifyPath + "getExp";
        public const string getItem = qualifyPath + "getItem";
        /// <summary>
        /// waringEffect is likewise "Audio/Qualify/waringEffect" here and "Audio/waringEffect" in
        /// ui.Audio.
        /// </summary>
        public const string waringEffect = qualifyPath + "waringEffect";
        public const string shizihou = qualifyPath + "shizihou";
    }
}
