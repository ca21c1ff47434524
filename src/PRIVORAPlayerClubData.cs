/*
 * Stores the player's club state as fields with no logic of their own. Callers read and write the
 * fields directly, so no call order is required, and nothing here validates, clamps or keeps
 * related fields in step. Only redPointDic, activeStateDic and autoSelectCardIDs get an instance
 * from their declarations. Other reference fields start null, numbers at 0, bools false, DateTime
 * fields at DateTime.MinValue and enum fields at their zero value. Because the class extends
 * PRIVORATeamData, an instance also fits the teamDataA, teamDataB and otherTeamData fields it
 * declares.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using IFix;
using SimpleJson;

[Serializable]
public partial class PRIVORAPlayerClubData : PRIVORATeamData, IDFCDataEventListener {

    /// <summary>
    /// Club state kept on the client. Fields marked PRIVORAAsyncResponse are filled from server
    /// responses, and PRIVORAIgnore fields are excluded from that handling. Unmarked fields are
    /// client-side state that other parts of the game set and read during play. The class is a
    /// partial class, so members declared elsewhere can read these fields.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int vipLevel;
    [PRIVORAAsyncResponse]
    public int exp;
    [PRIVORAAsyncResponse]
    public int level;
    [PRIVORAAsyncResponse]
    public int money;
    [PRIVORAAsyncResponse]
    public int energy;
    [PRIVORAAsyncResponse]
    public int scoutTicket;
    /// <summary>
    /// qualifyRank and qualifyRankMax are independent ints. Nothing in this class raises the
    /// maximum when the current rank changes, so each holds only the value last written to it.
    /// pataRank and pataRankMax below follow the same rule.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int qualifyRank;//当前竞技排名
    [PRIVORAAsyncResponse]
    public int qualifyRankMax;//历史最高竞技排名
    [PRIVORAAsyncResponse]
    public int pataRank;//当前争霸赛排名
    [PRIVORAAsyncResponse]
    public int pataRankMax; //历史最高fata排名
    [PRIVORAAsyncResponse]
    public int pataTimes;//挑战次数
    [PRIVORAAsyncResponse]
    public int pataRefreshCurrency;//刷新卡牌货币
    /// <summary>
    /// energy and curMaxEnergy are separate fields with no clamp between them, so energy can hold a
    /// value above curMaxEnergy if one is written. Any cap has to be applied by the code that reads
    /// them.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int curMaxEnergy; // 当前软妹蛋币最大值
    [PRIVORAAsyncResponse]
    public int qualifyMatchUseEnergy; // 匹配使用蛋币
    [PRIVORAAsyncResponse]
    public int teamMatchUseEnergy; // 团队战使用蛋币
    [PRIVORAAsyncResponse]
    public int signCount; // 签到次数
    /// <summary>
    /// A DateTime is a value type, so this field is never null. Before it is written it holds
    /// DateTime.MinValue, so a check for an unset sign-in time has to compare against that value.
    /// </summary>
    [PRIVORAAsyncResponse]
    public DateTime signTime; // 签到时间
    [PRIVORAAsyncResponse]
    public int diamond; // 钻石
    [PRIVORAAsyncResponse]
    public int rechargeDiamond; //充值的钻石
    [PRIVORAAsyncResponse]
    public string paymentFirstLargess ; // 首次充值赠送物品
    [PRIVORAAsyncResponse]
    public int entryGameRet;//入场券
    /// <summary>
    /// A reference field without an initializer is null until a value is assigned, so readers must
    /// test it before touching its members.
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORABlueVipInfo blueVipInfo;//蓝钻等级
    [PRIVORAAsyncResponse]
    public int qqGroupRedeemGetState;//入群奖励领取状态
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup qqGroupRedeemItemGroupStr;//入群奖励
    [PRIVORAAsyncResponse]
    public int expedition;//外卡赛入场券
    /// <summary>
    /// enterGameTime and enterGameTimeStr are written independently and this class never derives
    /// one from the other. Code that updates only one leaves the pair disagreeing.
    /// </summary>
    [PRIVORAAsyncResponse]
    public DateTime enterGameTime;
    [PRIVORAAsyncResponse]
    public string enterGameTimeStr;// 服务器下发的时间
    [PRIVORAAsyncResponse]
    public int highest; // 战术大师历史最高点数

    [PRIVORAAsyncResponse]
    public int goldenAwardsNumber;// 奖章赛战术次数
    [PRIVORAAsyncResponse]
    public int tacticsMoneyNumber;// 战术杯自带金币数量
    /// <summary>
    /// These golden-awards fields sit beside response-filled ones but have no attribute. The ints
    /// read 0 and goldenAwardsTeam reads null until code assigns them.
    /// </summary>
    public int goldenAwardsRoteId;// 选择的是哪一个阵容 1 2 3
    public int goldenAwardsSameCountryCount;// 进口比例
    public PRIVORAGoldenAwardsTeam goldenAwardsTeam;// 下发的阵容数据

    public int refreshCurrencyGoldenAwards;// 刷新所用货币数量

    [PRIVORAAsyncResponse]
    public int supportClubId;//助威俱乐部

    /// <summary>
    /// Int arrays declared without an initializer, such as cloths and secretaryCloths, start null,
    /// unlike autoSelectCardIDs. A loop over Length on them throws NullReferenceException before
    /// they are assigned.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int[] cloths;
    [PRIVORAAsyncResponse]
    public int[] secretaryCloths;//秘书时装ID
    [PRIVORAAsyncResponse]
    public PRIVORASecretaryFashionCloth[] secretaryFashionCloths;
    [PRIVORAAsyncResponse]
    public bool secretaryOpenState; //秘书开启状态
    [PRIVORAAsyncResponse]
    public int honorNumbers; // 荣耀数量
    [PRIVORAAsyncResponse]
    public int popularityNumbers; //人气数量
    [PRIVORAAsyncResponse]
    public int cupNumbers; // 奖杯数量
    [PRIVORAAsyncResponse]
    public int leagueNumbers; //联赛勋章数量
    [PRIVORAAsyncResponse]
    public int rank; // 俱乐部排名
    [PRIVORAAsyncResponse]
    public int societyCount;
    [PRIVORAAsyncResponse]
    public int societySum; //加入工会花费每日总重置时间
    /// <summary>
    /// society holds one PRIVORASociety while societys holds an array of the same type. They are
    /// separate fields, so changing one does not update the other.
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORASociety society; // 简易工会信息
    [PRIVORAAsyncResponse]
    public int minLeaguePoints; // 最低联赛积分
    [PRIVORAAsyncResponse]
    public int leagueMatchId; // 联赛阶段 0准备
    public bool taskLeagueMatch;//任务b 用
    public bool isOpenChat;
    [PRIVORAAsyncResponse]
    public int upLoadState;
    [PRIVORAAsyncResponse]
    public int[] lendedCoachIds;//借调教练列表
    /// <summary>
    /// The explicit false is the value a bool field gets by default, so removing the initializer
    /// changes nothing at run time.
    /// </summary>
    public bool refreshCoach = false;
    [PRIVORAAsyncResponse]
    public PRIVORACoach[] coachs;//指定教练场教练列表
    [PRIVORAAsyncResponse]
    public PRIVORAStarCard[] starCardsCommunity;//足球派明星卡
    [PRIVORAAsyncResponse]
    public int[] bannedCardIds;//禁用球员卡ID
    [PRIVORAAsyncResponse]
    public PRIVORASociety[] societys;// 工会列表
    public bool socieryNeedRefresh;//工会列表刷新
    /// <summary>
    /// A private List with no initializer, so it is null until assigned and reachable only from
    /// members of PRIVORAPlayerClubData. Unlike the societys array, it can grow and shrink in
    /// place.
    /// </summary>
    private List<PRIVORASociety> backupSocietys;
    [PRIVORAAsyncResponse]
    public PRIVORAApplySocietyInfo[] applySocietyInfos;// 已申请过的工会
    [PRIVORAAsyncResponse]
    public int career;
    [PRIVORAAsyncResponse]
    public int careerBig;//生涯模式大关卡
    [PRIVORAAsyncResponse]
    public int eliteCareer;//精英生涯
    [PRIVORAAsyncResponse]
    public int cupYoung;//青年杯模式
    public int activeType;//0首页 1任务日常指标 2任务日常宝箱
    [PRIVORAAsyncResponse]
    public PRIVORAActivitiesInfo[] preActivities;//活动前置条件
    /// <summary>
    /// challengeRoomId and challengeFriendName have no initializer, so they are null rather than
    /// empty until set. string.IsNullOrEmpty covers both states.
    /// </summary>
    public string challengeRoomId;
    public string  challengeFriendName;
    public bool isFristPVE;
    public bool isFristPVP;
    public bool isFirstTopspeed;
    public bool isFristWarmUp;
    public bool isRechargeGiftBoard;
    public bool isZhiChong;
    public bool isGuest;
    public bool isShowGuide806;
    public int youngStars; //小球童推荐球星
    /// <summary>
    /// Stored as int, not bool, despite the is prefix, so tests must compare with a number, and it
    /// reads 0 before any value arrives. isLockChallenge, isLockTour, isOpenTopSpeed,
    /// isLockRefreshCard, isChallengeMatch, isOpenOperation and isOperationTeamMate are ints in the
    /// same way.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int isAlreadyCopyLineup;

    [PRIVORAAsyncResponse]
    public PRIVORATaskSocietyDaily[] taskSocietyDailys;
    [PRIVORAAsyncResponse]
    public int maxTaskCount;
    [PRIVORAAsyncResponse]
    public int completedCount;
    public PRIVORANotice[] notices;//广播
    [PRIVORAAsyncResponse]
    public PRIVORARedPack[] redPacks;//红包

    /// <summary>
    /// A List&lt;int&gt; with no initializer, so it is null until a list is assigned, and calling
    /// Add on it before then throws NullReferenceException.
    /// </summary>
    public List<int> selectSendClubIDs; // 红包领取成功，重新领取的话，就用选中的ID的俱乐部进行发送

    [PRIVORAAsyncResponse]
    public PRIVORALotBuffInfo lotsBuff;//抽签buff
    [PRIVORAAsyncResponse]
    public bool flagOfEnterGame;
    [PRIVORAAsyncResponse]
    public bool flagOfEliteEnterGame;

    /// <summary>
    /// A private array paired with the public lockCareerSmall of the same element type;
    /// eliteCareerSmall_ and lockEliteCareerSmall below repeat the pattern. Only members of this
    /// class can reach the arrays.
    /// </summary>
    private PRIVORACareerSmall[] careerSmall_;
    public PRIVORACareerSmall lockCareerSmall;

    private PRIVORAEliteCareerSmall[] eliteCareerSmall_;
    public PRIVORAEliteCareerSmall lockEliteCareerSmall;

    [PRIVORAAsyncResponse]
    public int tower;
    [PRIVORAAsyncResponse]
    public int specialTotal;
    [PRIVORAAsyncResponse]
    public int isLockChallenge;
    [PRIVORAAsyncResponse]
    public int isLockTour;
    /// <summary>
    /// addCards and addItems start null, so a list that was never filled and an empty list look
    /// different to readers; check for null before Length.
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORACard[] addCards;
    [PRIVORAAsyncResponse]
    public PRIVORAItem[] addItems;

    [PRIVORAAsyncResponse]
    public PRIVORACard[] selectCaptionCard; // 选把位置
    public bool isReSelect; // mono的GetMessage返回到了handle2处理，用这个变量做临时处理

    [PRIVORAAsyncResponse]
    public int teamCardShowLevel;
    [PRIVORAAsyncResponse]
    public PRIVORAQualifySeasonInfo qualifySeasonInfo;
    [PRIVORAAsyncResponse]
    public PRIVORAQualifySeasonInfo teamSeasonInfo;
    public bool refreshQualifyMatchFlag;
    [PRIVORAAsyncResponse]
    public PRIVORADrawTenTimesList[] drawTenTimesList;
    [PRIVORAAsyncResponse]
    public PRIVORAAsyncActivities[] steps; //折扣商店步骤
    public bool isDiscountAll; // 是否是全折扣的
    public int discountAllCount; // 查看协议背包：折扣？

    [PRIVORAAsyncResponse]
    public PRIVORATeamCardInfo[] teamInfoArray;
    [PRIVORAAsyncResponse]
    public PRIVORAItem[] items; // 俱乐部物品
    [PRIVORAAsyncResponse]
    public PRIVORAFreeArmor[] freeArmors;
    [PRIVORAAsyncResponse]// 免费装备随机属性最大值
    public int freeArmorRandomAttrMax;

    [PRIVORAAsyncResponse]
    public PRIVORAItem[] societyitems; // 工会物品

    /// <summary>
    /// teamDataA and teamDataB are typed as the base class PRIVORATeamData, so each can hold either
    /// plain team data or a PRIVORAPlayerClubData instance.
    /// </summary>
    [PRIVORAIgnore]
    public PRIVORATeamData teamDataA;
    [PRIVORAIgnore]
    public PRIVORATeamData teamDataB;
    [PRIVORAIgnore]
    public PRIVORAItemGroup returnEnchantments;

    public bool guide10206;

    [PRIVORAAsyncResponse]
    public PRIVORARedPoint[] redpoints; // 红点
    /// <summary>
    /// Created empty with the object, so lookups never meet a null dictionary. Entries keyed by
    /// PRIVORARedPointType come from redpoints, and a duplicate type can hold only one entry.
    /// </summary>
    private Dictionary<PRIVORARedPointType, PRIVORARedPoint> redPointDic = new Dictionary<PRIVORARedPointType, PRIVORARedPoint>();

    [PRIVORAAsyncResponse]
    public PRIVORAActivityActiveState[] activeStates; // 活动入口
    /// <summary>
    /// Created empty with the object. It is keyed by PRIVORAActiveType, so each type maps to exactly
    /// one int state.
    /// </summary>
    private Dictionary<PRIVORAActiveType, int> activeStateDic = new Dictionary<PRIVORAActiveType, int>();

    public bool isTactics;

    [PRIVORAAsyncResponse]
    public int cupIconId;//素材ID

    [PRIVORAAsyncResponse]
    public PRIVORABuffListInfo[] buffList;

    /// <summary>
    /// These four line-up flags start false explicitly, which equals the bool default. Each is a
    /// separate field, so setting isChangeBaller does not touch isExeChangeBaller.
    /// </summary>
    public bool isChangeBaller = false; //是否正在交换球员
    public bool isExeChangeBaller = false;
    public bool isMatchOpenLineupBoard = false;
    public bool isCacheLineupBoard = false;

    [PRIVORAAsyncResponse]
    public PRIVORACard[] cards;//卡槽上所有卡牌（包括替补球员），但不包括选把位
    [PRIVORAAsyncResponse]
    public PRIVORACard[] waiyuanCard;//卡槽上的外援卡
    /// <summary>
    /// soulStoneCards has the same PRIVORACard[] type as cards and waiyuanCard, but it is the one
    /// of the three marked PRIVORAIgnore rather than PRIVORAAsyncResponse.
    /// </summary>
    [PRIVORAIgnore]
    public PRIVORACard[] soulStoneCards;// 灵魂石卡牌
    [PRIVORAAsyncResponse]
    public int[] formationIds;//解锁的阵型
    [PRIVORAAsyncResponse]
    public PRIVORATotalCards[] totalCards;//全部牌
    [PRIVORAAsyncResponse]
    public PRIVORAFormationBuff[] formationBuffs;
    /// <summary>
    /// formationArray has no attribute, while formationBuffs above is response-filled. The two
    /// refresh flags that follow are plain bools, false until something sets them.
    /// </summary>
    public PRIVORAFormationCost[] formationArray;
    public bool refreshFormationEffective;
    public bool refreshCardFetterInfo;
    public PRIVORACardAllChannel cardAllChannel;
    /// <summary>
    /// A field with no access modifier is private in a C# class, so this flag, like gamePoint_ and
    /// cacheMails, is reachable only from members of this class.
    /// </summary>
    bool allCardsRedPoint_;

    [PRIVORAAsyncResponse]
    public PRIVORAAccountData account;//账号数据
    [PRIVORAAsyncResponse]
    public PRIVORAMatchCareer matchCareer;

    /// <summary>
    /// Nine shop arrays share the element type PRIVORAItemsContext, one field per shop. Each starts
    /// null and is independent, so replacing one shop's array leaves the others as they were.
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORAItemsContext[] shopNormalItemsContext;//初级商店
    [PRIVORAAsyncResponse]
    public PRIVORAItemsContext[] shopMysticItemsContext;//神秘商店
    [PRIVORAAsyncResponse]
    public PRIVORAItemsContext[] shopRichItemsContext;//豪华商店
    [PRIVORAAsyncResponse]
    public PRIVORAItemsContext[] shopExpeditionItemsContext;//外卡赛商店
    [PRIVORAAsyncResponse]
    public PRIVORAItemsContext[] shopArenaItemsContext;//竞技场商店
    [PRIVORAAsyncResponse]
    public PRIVORAItemsContext[] shopLeagueItemsContext;//联盟商店
    [PRIVORAAsyncResponse]
    public PRIVORAItemsContext[] shopSocietyItemsContext;//工会商店
    [PRIVORAAsyncResponse]
    public PRIVORAItemsContext[] guildShopItemsContext;//公会首页商店
    [PRIVORAAsyncResponse]
    public PRIVORAItemsContext[] shopGoldenAwardsItemsContext;//奖章赛商店
    [PRIVORAAsyncResponse]
    public PRIVORASocietyShopLevelInfo societyShopLevelInfo;//公会商店等级信息
    /// <summary>
    /// mails is response-filled, while cacheMails is a private, unmarked array of the same type.
    /// Nothing in this class copies between them.
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORAMail[] mails;
    PRIVORAMail[] cacheMails;
    [PRIVORAAsyncResponse]
    public PRIVORAArenaClub leagueClub;//联赛
    [PRIVORAAsyncResponse]
    public PRIVORALeagueLog[] leagueLogs;
    // 图鉴
    public int[] notifyPokedex;//已奖励
    public int[] notifyPokedexNum;//进度数
    [PRIVORAAsyncResponse]
    public int leagueMatchMaxLevel;//最高联赛
    public PRIVORAAssistantMemoPosition girlPosion; // 小球童 位置记录 信息

    [PRIVORAAsyncResponse]
    public PRIVORAArenaClub[] arenaClubs;//竞技场列表
    /// <summary>
    /// qualifyChallengersList and qualifyChallengers share the element type
    /// PRIVORAQualifyChallengersClub: one is a list, the other a single club. pataChallengers below
    /// uses the same type.
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORAQualifyChallengersClub[] qualifyChallengersList;//竞技场挑战者
    [PRIVORAAsyncResponse]
    public PRIVORAQualifyChallengersClub qualifyChallengers;//竞技场挑战者
    [PRIVORAAsyncResponse]
    public PRIVORAQualifyMeterClub[] qualifyMeterList;//竞技场表盘列表
    [PRIVORAAsyncResponse]
    public PRIVORAPataMeterClub[] pataMeterList;//争霸赛列表
    [PRIVORAAsyncResponse]
    public PRIVORAQualifyInfo qualifyInfo;//竞技场基本数据
    [PRIVORAAsyncResponse]
    public PRIVORAQualifyChallengersClub pataChallengers;//争霸赛挑战者
    [PRIVORAAsyncResponse]
    public PRIVORAArenaLog[] arenaLogs;//iMacth 废弃
    [PRIVORAAsyncResponse]
    public int arenaTimes;//剩余挑战次数
    [PRIVORAAsyncResponse]
    public int arenaBuyTimes;//购买次数
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup[] rewardList; // 每日竞技 争霸大奖 联赛排名大奖数据 元素为1或者3个 分别代表对应 不同的值
    [PRIVORAAsyncResponse]
    public PRIVORASuperArenaClub superArenaClub; // 封神战
    /// <summary>
    /// superArenaBuff is an unmarked int next to the response-filled superArenaClub, and nothing
    /// here derives it from that object.
    /// </summary>
    public int superArenaBuff;//封神榜对手俱乐部提供的BUFF
    [PRIVORAAsyncResponse]
    public PRIVORATacticianReward[] tacticianRewardList;//战术大师奖励
    [PRIVORAAsyncResponse]
    public PRIVORATacticianMyTeam tacticianMyLineup;//战术大师本队信息
    [PRIVORAAsyncResponse]
    public PRIVORACard[] tacticianMyCards; // 战术大师当前阵容

    [PRIVORAAsyncResponse]
    public int tacticianCupMatch;//战术杯时间判定
    
    public bool isSignUpNew;
    public bool isShareBoard;

    [PRIVORAAsyncResponse]
    public PRIVORAOpponentSocietyClub opponentClub;//请战俱乐部
    /// <summary>
    /// oppositeSociety and mySociety share the type PRIVORAMatchSociety, but only oppositeSociety
    /// carries PRIVORAAsyncResponse. mySociety is marked PRIVORAIgnore, so the two sides are filled
    /// by different routes.
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORAMatchSociety oppositeSociety;// 请战工会
    [PRIVORAIgnore]
    public PRIVORAMatchSociety mySociety;// 我的请战工会
    /// <summary>
    /// An enum field with no initializer holds the enum's zero value, even if no named member has
    /// that value. matchType, bigStage, smallStage, randomChampion and randomChampionMatch start
    /// the same way.
    /// </summary>
    [PRIVORAAsyncResponse]//下一场比赛游戏类型
    public PRIVORAGameMatchType waitMatchType;

    public bool showGuildInfoBoard;//标志是否需要显示GuildHomePageBoard面板

    // 火爆
    public bool isSysHotsPotRedPoint;
    [PRIVORAAsyncResponse]
    public int noLimitedFire; // 没有限制
    [PRIVORAAsyncResponse]
    public int doubleSettlement; //双倍联赛
    [PRIVORAAsyncResponse]
    public int speedRace; // 超速联赛
    [PRIVORAAsyncResponse]
    public int richMatch;//豪门
    [PRIVORAAsyncResponse]
    public int societyBattle;// 公会战

    [PRIVORAAsyncResponse]
    public int curCardShopLevel; // 当前卡牌商店等级
    [PRIVORAAsyncResponse]
    public int maxCardShopLevel; // 最大卡牌商店等级
    /// <summary>
    /// upgradeShopInfos and upgradeShopRichMatchInfos use different element types. Each starts
    /// null, and their lengths are not tied to each other or to curCardShopLevel and
    /// maxCardShopLevel.
    /// </summary>
    [PRIVORAAsyncResponse]
    public QualifyRandomCard[] upgradeShopInfos; // 各个等级卡牌信息
    [PRIVORAAsyncResponse]
    public QualifyRichMatchRandomCard[] upgradeShopRichMatchInfos; // 各个等级卡牌信息
    [PRIVORAAsyncResponse]
    public int otherTeamBuff; // 俱乐部竞技对手球队buff数量
    [PRIVORAAsyncResponse]
    public int cityMatchOtherTeamBuff; // 城服对手球队buff数量
    [PRIVORAAsyncResponse]
    public PRIVORAMatchItemInfo[] matchItems; //报名道具
    [PRIVORAAsyncResponse]
    public PRIVORACard[] arenaCards; // 竞技场 挑战者 阵容综合强度比自己高 临时显示字段
    [PRIVORAAsyncResponse]
    public int insertId;
    [PRIVORAAsyncResponse]
    public int friendChallengeId; // 对方俱乐部ID 好友战随机的时候 对方所在俱乐部可能不是游戏好友  但是对方使用的道具是来源于我的好友对象
    /// <summary>
    /// rankInfoList, selfRankInfo and lastRankInfoList all use PRIVORAQualifyingClub: two lists
    /// plus the player's own entry kept as a separate single field.
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORAQualifyingClub[] rankInfoList; // 排位赛当日排名
    [PRIVORAAsyncResponse]
    public PRIVORAQualifyingClub selfRankInfo; // 我的排名信息
    [PRIVORAAsyncResponse]
    public PRIVORAQualifyingClub[] lastRankInfoList; // 排位昨日排名
    public int revengeId; // 我惩罚的玩家

    [PRIVORAAsyncResponse]
    public PRIVORACupMatchClub[] cupMatchClub;//杯赛报名
    [PRIVORAAsyncResponse]
    public PRIVORACupMatchConditions retChallenge;
    [PRIVORAAsyncResponse]
    public int[] preCupMatchResult;
    /// <summary>
    /// cupMatchClub is an array and cupMatchInfoClub a single PRIVORACupMatchClub. They are
    /// separate fields, so an entry in one is not reflected in the other.
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORACupMatchClub cupMatchInfoClub;//杯赛信息
    [PRIVORAAsyncResponse]
    public PRIVORACupMatchSetting cupMatchSetting;//杯赛设置 晋级杯赛数量
    [PRIVORAAsyncResponse]
    public PRIVORASingInfo signInfo;//签到信息
    [PRIVORAAsyncResponse]
    public int cupMatchinsertId;
    [PRIVORAAsyncResponse]
    public PRIVORACupMatchRankGroupInfo cupMatchRankGroupInfo;//分组情况以及比赛歌情况
    [PRIVORAAsyncResponse]
    public PRIVORACupMatchInfo[] allMatchBaseInfo;//杯赛基础信息
    public bool joinCupMatch;
    public bool joinCupDoubleMatch;
    public bool haveLoadChampion;
    /// <summary>
    /// Four champion fields use two element types. championClubs and championAllClubs hold
    /// PRIVORAChampionClub, while championSocietys and championAllSocietys hold
    /// PRIVORAChampionSociety, and each is its own array.
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORAChampionClub[] championClubs;//本月冠军队俱乐部
    [PRIVORAAsyncResponse]
    public PRIVORAChampionSociety[] championSocietys;//本月冠军队工会
    [PRIVORAAsyncResponse]
    public PRIVORAChampionClub[] championAllClubs;//本月冠军队俱乐部
    [PRIVORAAsyncResponse]
    public PRIVORAChampionSociety[] championAllSocietys;//本月冠军队工会
    public PRIVORACupMatchChampionsType randomChampion;//抽签名的杯赛项
    public PRIVORAChampionType randomChampionMatch;//抽签内容
    public bool randomAllMoth;//点击查看历届冠军

    [PRIVORAAsyncResponse]
    public PRIVORAHomePageRankData[] LoadingQualifyRankList; // 排位赛排名
    [PRIVORAAsyncResponse]
    public PRIVORASocietyRankData[] LoadingSocietyList; // 请战俱乐部个人排名

    [PRIVORAAsyncResponse]
    public DFCPKMatchSchedulePlayerInfo pKMatchSchedulePlayerInfo; // 你PK我赛阵容
    /// <summary>
    /// pKMatchScheduleId and pkMatchOpenState are unmarked, while the PK line-up, cards and
    /// passive-battle flag beside them are response-filled.
    /// </summary>
    public int pKMatchScheduleId;
    [PRIVORAAsyncResponse]
    public DFCPKMatchTeam PKMatchLineup; // PK赛车子阵容
    [PRIVORAAsyncResponse]
    public PRIVORACard[] PKMatchCards; // PK赛当期阵容
    public bool pkMatchOpenState; // PK赛开启状态
    [PRIVORAAsyncResponse]
    public bool isPkPassiveBattle;  // 是否被动对战

    /// <summary>
    /// The world-boss block gives explicit initial values (false, 0.0f, null) that equal the
    /// defaults these types get anyway.
    /// </summary>
    public bool haveGetWorldRankNumDic = false;
    public string[] unShowTeamCardIds;
    public string[] unShowCardIds;
    public PRIVORACard[] allCards; // 全部卡牌
    public bool newInfo = false;
    public bool newCurrencyInfo = false;
    public bool isWorldBossSelfBuff = false;
    public float worldBossSelfNumber = 0.0f;
    public PRIVORAWorldBossBuff worldBossAllBuff = null;
    public string worldBosseName = null;
    public float worldBosseNameNumber = 0.0f;
    public PRIVORAGuildWorldBossInfo guildWorldBossInfo = null;
    public bool guildWorldBossOpenState = false;
    /// <summary>
    /// worldBossTeam has the same type as goldenAwardsTeam. The two are separate references, each
    /// null until assigned.
    /// </summary>
    public PRIVORAGoldenAwardsTeam worldBossTeam;

    [PRIVORAAsyncResponse]
    public int updateStateFreeTimes;//何时更新引导状态

    public bool isWorldBoss;

    [PRIVORAAsyncResponse]
    public PRIVORACard[] friendChallengeCards; // 好友战对方球队卡牌

    public PRIVORAAsyncFriend[] friends;//好友列表
    public int CupMatchWinSiblingIndex; // 风云杯赛胜利后跳转的比赛局数

    /// <summary>
    /// In the pvp_ set, the ids and pvp_roomid are ints starting at 0 and the ip strings start
    /// null. pvp_displaySplash is an int, not a bool, and of the strings only serverip carries the
    /// response attribute.
    /// </summary>
    [PRIVORAAsyncResponse]
    public DFCPVPTeam pvpLineup;
    [PRIVORAAsyncResponse]
    public PRIVORACard[] pvpCards;
    public int pvp_displaySplash; // PVP比赛前等待标志
    public bool pvp_gamestart;
    public int pvp_myid;
    public string pvp_myip;
    public int pvp_enemyid;
    public string pvp_enemyip;
    public int pvp_roomid;
    [PRIVORAAsyncResponse]
    public string serverip;

    [PRIVORAAsyncResponse]
    public PRIVORAMatchTopspeed[] matchTopspeed;
    [PRIVORAAsyncResponse]
    public int isOpenTopSpeed;
    [PRIVORAAsyncResponse]
    public int closeTopSpeedTime;
    /// <summary>
    /// taskDailys and taskDailysAward share the element type PRIVORAAsyncTaskDaily. flagOfTask and
    /// flagOfTaskGoto below are unmarked ints starting at 0.
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORAAsyncTaskDaily[] taskDailys;
    [PRIVORAAsyncResponse]
    public PRIVORAAsyncTaskDaily[] taskDailysAward;
    [PRIVORAAsyncResponse]
    public PRIVORAAsyncTaskMain[] taskMains;
    public int flagOfTask;
    public int flagOfTaskGoto;

    [PRIVORAAsyncResponse]
    public int[] badges;//徽章
    [PRIVORAAsyncResponse]
    public int[] borders;//边框
    [PRIVORAAsyncResponse]
    public int bgImageId;
    /// <summary>
    /// Each ranking board comes as a pair: a PRIVORARankData array plus a single PRIVORARankData in
    /// the matching SelfData field. Adding a board means adding both. The pair shares no storage,
    /// so the self row is not looked up from the array.
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORARankData[] rankStrengthStartDatas;
    [PRIVORAAsyncResponse]
    public PRIVORARankData rankStrengthStartSelfData;
    [PRIVORAAsyncResponse]
    public PRIVORARankData[] rankStrengthAllDatas;
    [PRIVORAAsyncResponse]
    public PRIVORARankData rankStrengthAllSelfData;
    [PRIVORAAsyncResponse]
    public PRIVORARankData[] rankStrengthStarDatas;
    [PRIVORAAsyncResponse]
    public PRIVORARankData rankStrengthStarSelfData;
    [PRIVORAAsyncResponse]
    public PRIVORARankData[] rankArenaCupLastTimeDatas;//  赛季上演时长
    [PRIVORAAsyncResponse]
    public PRIVORARankData rankArenaCupLastTimeSelfData;//  赛季上演时长
    [PRIVORAAsyncResponse]
    public PRIVORARankData[] rankArenaBigWinNowDatas;
    [PRIVORAAsyncResponse]
    public PRIVORARankData rankArenaBigWinNowSelfData;
    [PRIVORAAsyncResponse]
    public PRIVORARankData[] rankArenaShootNowDatas;
    [PRIVORAAsyncResponse]
    public PRIVORARankData rankArenaShootNowSelfData;
    [PRIVORAAsyncResponse]
    public PRIVORARankData[] rankArenaAssistNowDatas;
    [PRIVORAAsyncResponse]
    public PRIVORARankData rankArenaAssistNowSelfData;
    [PRIVORAAsyncResponse]
    public PRIVORARankData[] rankCarrerStarDatas;
    [PRIVORAAsyncResponse]
    public PRIVORARankData rankCarrerStarSelfData;
    [PRIVORAAsyncResponse]
    public PRIVORARankData[] rankCarrerEliteStarDatas;
    [PRIVORAAsyncResponse]
    public PRIVORARankData rankCarrerEliteStarSelfData;
    [PRIVORAAsyncResponse]
    public PRIVORARankData[] rankTopicActiveDatas;
    [PRIVORAAsyncResponse]
    public PRIVORARankData rankTopicActiveSelfData;
    [PRIVORAAsyncResponse]
    public PRIVORARankData[] rankCollectBadgeDatas;
    [PRIVORAAsyncResponse]
    public PRIVORARankData rankCollectBadgeSelfData;
    [PRIVORAAsyncResponse]
    public PRIVORARankData[] rankCollectClothDatas;
    [PRIVORAAsyncResponse]
    public PRIVORARankData rankCollectClothSelfData;
    [PRIVORAAsyncResponse]
    public PRIVORARankData[] rankCollectBoarderDatas;
    [PRIVORAAsyncResponse]
    public PRIVORARankData rankCollectBoarderSelfData;
    [PRIVORAAsyncResponse]
    public PRIVORARankData[] rankSocietyActiveDatas; // 工会活力排行
    [PRIVORAAsyncResponse]
    public PRIVORARankData rankSocietyActiveSelfData; // 个人活力排行

    [PRIVORAAsyncResponse]
    public PRIVORACareerRankData[] careerRankDatas; // 生涯精选：个人星星信息

    /// <summary>
    /// challengeNumber, eliteBuyTimes and maxChallengeNumber are independent int arrays, each null
    /// until assigned. No shared length is enforced, so indexing one with another's length can go
    /// out of range.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int[] challengeNumber;//生涯模式挑战次数
    [PRIVORAAsyncResponse]
    public int[] eliteBuyTimes; // 生涯精英购买次数
    [PRIVORAAsyncResponse]
    public int[] maxChallengeNumber; // 生涯精英最大挑战次数
    [PRIVORAAsyncResponse]
    public int sevenDay;//标记第几天
    [PRIVORAAsyncResponse]
    public int[] sevenDayReward; // 七日礼包领取状态
    [PRIVORAAsyncResponse]
    public int sevendayGetAwardHour;//七天大礼包的时候，领完今天的，还剩的时间，小时
    /// <summary>
    /// createTime, like the other DateTime fields here, defaults to DateTime.MinValue rather than
    /// null.
    /// </summary>
    [PRIVORAAsyncResponse]
    public DateTime createTime;
    [PRIVORAAsyncResponse]
    public int[] vipReward;//vip礼包领取状态
    public bool enterGame;

    /// <summary>
    /// The int literal 0 converts implicitly to float here.
    /// </summary>
    [PRIVORAIgnore]
    public float lastAmount = 0;//测试流畅度
    [PRIVORAIgnore]
    public PRIVORAAsyncActivityShowTabs[] asyncActivityShowTabs;
    [PRIVORAAsyncResponse]
    public PRIVORACard[] curChallengeCards;
    [PRIVORAAsyncResponse]
    public PRIVORAChallengeTeam challengeTeam;
    [PRIVORAAsyncResponse]
    public PRIVORAGuideState[] guideStates;

    [PRIVORAAsyncResponse]
    public PRIVORARankRewardData[] levelRankRewardData; // 等级排行领取信息
    [PRIVORAAsyncResponse]
    public PRIVORARankRewardData[] strengthRankRewardData; // 强度排行领取信息
    [PRIVORAAsyncResponse]
    public PRIVORARankRewardData[] guildRankRewardData; // 工会活力领取信息
    public int levelRankRewordendTimeType;//标记 等级排行结束时间

    public bool isFirstEnterGameForAppleTrans; // 苹果申请获取弹窗

    public bool isLoginEnter; // 首次进入游戏，选择语言成功
    public bool isLeagueMatchSign; // 报名请战转排位赛
    /// <summary>
    /// An unmarked DateTime that stays DateTime.MinValue until code assigns it, so a missing click
    /// time reads as that value rather than null.
    /// </summary>
    public DateTime joinBeginTime; //点击报名的系统时间

    public bool LoadingBusy; // 游戏是否处于加载忙碌状态
    public bool LockNoForceGuide; // 是否锁定非强制引导
    public bool LockCoachSkillGuide; // 锁定训练技能引导
    public bool LockCoachSkillGuideTips; // 锁定训练技能引导
    public bool closeLoadingBusy;// 回收战斗场景使用多余资源

    public bool isHuangMaVSBaSaGame;
    public bool isTrainGame;

    public bool isDownPassCenterGame;
    public bool isLongPassBallGame;
    public bool isTacticsMasterSpeedGame;
    public bool isExeZhuXianRenWuFinish250; // 是否执行了主线任务250 联赛勋章引导
    public float oldHalfTime;// 用于引导
    [PRIVORAAsyncResponse]
    public int createState;//账号删掉后，24小时内再次创建角色的判定

    public bool needRefreshCard;//cardShop合成卡牌成功后刷新卡牌、卡牌buff
    public bool sumFetter; // 是否为组合羁绊

    /// <summary>
    /// fatterNumber and fatterNumberOld are separate ints, and nothing in this class copies the
    /// current count into the old one. Code comparing them must store the old value itself before
    /// updating the current one.
    /// </summary>
    public int fatterNumber; // 当前卡槽羁绊总数量
    public int fatterNumberOld; // 之前卡槽羁绊总数量
    public testDatas myTestData;//attribute测试
    [PRIVORAAsyncResponse]
    public GameQualifyInfo gameQualify; // 远程数据
    [PRIVORAAsyncResponse]
    public PRIVORAQualifyStartTeam privoRaQualifyStart;
    [PRIVORAAsyncResponse]
    public PRIVORACard[] qualifyStartCards;
    [PRIVORAAsyncResponse]
    public PRIVORALienupInfo[] dFClineupList;
    /// <summary>
    /// Ids of the cards picked for the player automatically (not placed by hand); selling one of
    /// them makes the sell board fetch the line-up again.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int[] autoSelectCardIDs = new int[0];
    /// <summary>
    /// selectIndex starts at 0, so an unset value cannot be told apart from a choice of the first
    /// entry. friendlySelectIndex below behaves the same way.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int selectIndex;
    [PRIVORAAsyncResponse]
    public int chooseDoubleRowLineupId; // 所选择的双排位...
    [PRIVORAAsyncResponse]
    public int doubleRowSign; //开启双排位转盘
    [PRIVORAAsyncResponse]
    public int cityMatchSign;  // 报名城市联赛
    [PRIVORAAsyncResponse]
    public int oneOnOneSign;  // 报名城市个人对决
    [PRIVORAAsyncResponse]
    public int softGuideQualifyScore; // 软引导后竞技初始积分

    public bool FetterGuideState = false; // 羁绊引导状态，默认是未完成
    public bool qualifyUp = false; // 排位赛积分上升
    [PRIVORAAsyncResponse]
    public PRIVORAGameMatchType matchType;
    [PRIVORAAsyncResponse]
    public PRIVORATacticianClub matchClub;
    [PRIVORAAsyncResponse]
    public PRIVORATacticianTeam matchLineup;
    [PRIVORAAsyncResponse]
    public PRIVORACard[] matchCards;
    /// <summary>
    /// otherTeamData is typed as PRIVORATeamData, the base of this class, so it can reference
    /// another PRIVORAPlayerClubData as well as plain team data.
    /// </summary>
    public PRIVORATeamData otherTeamData;
    [PRIVORAAsyncResponse]
    public int isLockRefreshCard; // 是否锁定详情刷新
    [PRIVORAAsyncResponse]
    public StageBigType bigStage; //战术大师关卡类型
    [PRIVORAAsyncResponse]
    public StageSmallType smallStage; //小关卡状态
    [PRIVORAAsyncResponse]
    public int dieOut; //战术大师已被淘汰？
    [PRIVORAAsyncResponse]
    public int haveRoundReward;   // 轮数奖励状态          0未达成 1可领取 2已领取
    [PRIVORAAsyncResponse]
    public DateTime dieOutTime;
    [PRIVORAAsyncResponse]
    public DateTime matchTime;// 请战赛开始时间
    /// <summary>
    /// round and totalRound are separate ints with no bound checked here, so round can exceed
    /// totalRound if written that way. Both are 0 until set.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int round;// 请战赛轮数
    [PRIVORAAsyncResponse] // 请战赛总轮数
    public int totalRound;
    [PRIVORAAsyncResponse] // 是否挑战比赛，1：显示再兜一次
    public int isChallengeMatch;
    /// <summary>
    /// Three PRIVORALineupItem arrays are held apart, and none is built from the others in this
    /// class.
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORALineupItem[] privoRaLineupItems;
    [PRIVORAAsyncResponse]
    public PRIVORALineupItem[] privoRaMyLineupItems;
    [PRIVORAAsyncResponse]
    public PRIVORALineupItem[] privoRaEnemyLineupItems;

    [PRIVORAAsyncResponse]
    public PRIVORARankClubInfo[] privoRaRankClubInfos;
    public bool isQualifyWait; // 竞技场异步战报判断
    [PRIVORAAsyncResponse]
    public int qualifyWait; // 排位赛战报数量
    [PRIVORAAsyncResponse]
    public int qualifyWaitCityMatchTypeId; // 城市联赛竞技类型
    [PRIVORAAsyncResponse]
    public int oneOnOneWait;  // 城市个人对决战报数量

    /// <summary>
    /// A float that is 0 until set. If it is used as a price multiplier before it is filled, any
    /// price times 0 comes out as 0.
    /// </summary>
    [PRIVORAAsyncResponse]
    public float sellMatchCardDiscount; // 出售比赛中购买的一次性卡片的打折情况
    public PRIVORAQualifyResulthWrapper qualifyResult;
    public bool isQualifyResult;// 竞技场本地战报判断
    public bool isClinetAutoGetServerQualifyResult;
    public bool isClinetLineupErrorTryGetServerData;
    public bool enterCityMatch;
    public bool enterOneOnOne;
    /// <summary>
    /// The field and its type share the name notifyClubEntryQualifyMatch. C# resolves that name to
    /// the type or the field by context, so static members of the type stay reachable through the
    /// same identifier.
    /// </summary>
    public notifyClubEntryQualifyMatch notifyClubEntryQualifyMatch;

    /// <summary>
    /// These arrays have no initializer and no fixed size here, so they are null until assigned,
    /// and their length is whatever the assigned array has.
    /// </summary>
    public PRIVORALineupItem[] coreGameArmors;//初始化4个装备
    public PRIVORALineupItem[] coreGameSkillBooks;//初始化4个技能书
    public PRIVORALineupItem[] coreGamePror;//初始化4个教练技能
    public string[] rankClubInfoAttributes; // 俱乐部数据属性值
    public string[] privoraCardAtribute; // 卡片数据属性值
    public PRIVORALineupItem[] useCoreGamePror;//当前球队正在使用的教练技能

    [PRIVORAAsyncResponse]
    public PRIVORARankInfo rankInfo; // 轮盘数据
    [PRIVORAAsyncResponse]
    public PRIVORAQualifyRankInfo qualifyRankInfo; // 竞技场轮盘数据
    public bool rankInfoRefresh; // 刷新rank面板用到的数据

    public PRIVORACard[] npcCards; // NPC球队信息

    public bool showFriendlyBoard; // 发送友谊赛请求开启友谊赛面板
    [PRIVORAAsyncResponse]
    public int friendlySelectIndex;// 好友对决pk索引

    /// <summary>
    /// The city-match and one-on-one arrays all start null. curCityMatchTime and totalCityMatchTime
    /// are ints with no check that the current value stays within the total.
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORACityMatchTypeInfo[] cityMatchTypeInfos; // 获取城市联赛信息
    [PRIVORAAsyncResponse]
    public PRIVORACityMatchPlayerInfo[] cityMatchPlayerInfos; // 城市联赛玩家信息
    [PRIVORAAsyncResponse]
    public int curCityMatchTime; // 城市联赛当前时间
    [PRIVORAAsyncResponse]
    public int totalCityMatchTime; // 城市联赛总时间
    [PRIVORAAsyncResponse]
    public int totalOneOnOneTime; // 城市个人对决总时间
    [PRIVORAAsyncResponse]
    public PRIVORAOneOnOnePlayerInfo[] oneOnOnePlayerInfos; // 城市个人对决个人信息
    [PRIVORAAsyncResponse]
    public PRIVORAOneOnOnePKInfo[] oneOnOnePkInfos; // 城市个人对决pk相关信息

    /// <summary>
    /// friendOrlatelyList is its own response field, and this class does not build it from
    /// friendList and latelyFriendsList, so the three arrays can differ.
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORADoubleRowTeamClubInfo[] friendList; // 双排位友 列表
    [PRIVORAAsyncResponse]
    public PRIVORADoubleRowTeamClubInfo[] latelyFriendsList; // 最近 列表
    [PRIVORAAsyncResponse]
    public PRIVORADoubleRowTeamClubInfo[] friendOrlatelyList; // 友最 合并列表
    public string[] privoRaDoubleRowTeamAttribute; // 俱乐部双排位数据
    /// <summary>
    /// A const is implicitly static and is copied into the code that reads it at compile time, so a
    /// change reaches other assemblies only once they are rebuilt. protected limits it to this
    /// class and classes derived from it.
    /// </summary>
    protected const int chatAreaIndex = 1000000;
    [PRIVORAAsyncResponse]
    public PRIVORADoubleRowTeamInfo doubleRowTeamInfo; // 双排位队员信息
    [PRIVORAAsyncResponse]
    public GameDoubleQualifyInfo gameDoubleRow; // 双排位远程数据
    [PRIVORAAsyncResponse]
    public PRIVORALineup teamMateLineup; // 队友阵容
    public int doubleRowTeamId; // 默认是0，匹配双排位之前，得到TOKEN之后，得到正确的ID
    [PRIVORAAsyncResponse]
    public int isOpenOperation; // 玩家自己队伍是否开启一键操作
    [PRIVORAAsyncResponse]
    public int isOperationTeamMate; // 队友一键操作

    /// <summary>
    /// sellCardIds is an unmarked int array that is null until assigned, unlike autoSelectCardIDs,
    /// which starts empty.
    /// </summary>
    public int[] sellCardIds; // 一键出售时卡片id

    public bool isTeamMateLineup = false; // 是否操作队友阵容
    public bool isWaitingLinupDataSaveToServer = false; // 是否正在将阵容信息保存到服务器
    /// <summary>
    /// Three private flags, reachable only inside this class; their explicit false initializers
    /// equal the default.
    /// </summary>
    private bool isExeIEchangeAllArmor_ = false; // 是否正在执行people合并接口交换所有装备
    private bool isLineupLoadData_ = false; // 正在加载 完成表单LineupBoard数据  默认完成
    private bool isOneKeyExe_ = false; // 是否是在进行一键操作

    /// <summary>
    /// After the GameObject is destroyed, Unity's overloaded == reports it equal to null even
    /// though the field still holds the reference. Test it with == null rather than ReferenceEquals
    /// or the ?. operator, which skip that check.
    /// </summary>
    public GameObject currentDragCardItem;//当前拖拽的卡片Item 
    GamePoint gamePoint_; // 游戏积分

    public PRIVORAItemGroup autoRewardItemGroup; // 每日2次赛后奖励

    public PRIVORADoubleRowRoomVoiceState[] voiceStates; // 在房间对应的位置的语音状态

    public bool ScrollMove = false;//是否在滑动列表

    /// <summary>
    /// buffArray is an unmarked int array that starts null. It is separate from the response-filled
    /// buffList, whose elements are PRIVORABuffListInfo.
    /// </summary>
    public int[] buffArray;//战术大师buff
}
