/*
 * Client-side state of the player's club, built on TeamData. Most fields are filled from server
 * responses (those marked CCAsyncResponse); the rest hold local UI flags, caches and the per-match
 * copies of lineup data. The methods reshape that state in a few ways. Borrowed cards are told
 * apart from owned ones by adding rentIdAdds or sysRentIdAdds to their ids, and
 * GetNormalIdByCardId takes the offset back off. The sync methods merge server arrays of items,
 * guide states and free armor into the cached arrays, and syncLineup copies the current lineup
 * into the game* fields that a match reads. The guide helpers read and write guideStates, and the
 * save methods keep lists of seen ids on disk under a channel_area_account key. Many methods go
 * through GM.current.playerClub rather than this, so they assume this instance is that global
 * club.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UniLinq;
using SimpleJson;

[System.Serializable]
public class PlayerClubData : TeamData, ICCDataEventListener
{
	/// <summary>
	/// Fields carrying CCAsyncResponse, like this one, are the ones the response data fills. Fields
	/// without it, such as clickRankType, goldenAwardsRoteId or the match-time copies, are only
	/// written by code.
	/// </summary>
	[CCAsyncResponse]
	public int		vipLevel;
	[CCAsyncResponse]
	public int		exp;
	[CCAsyncResponse]
	public int		level;
	[CCAsyncResponse]
	public int		money;
	[CCAsyncResponse]
	public int		energy;
	[CCAsyncResponse]
	public int		scoutTicket;
	[CCAsyncResponse]
	public int		qualifyRank;
	[CCAsyncResponse]
	public int		qualifyRankMax;
	[CCAsyncResponse]
	public int		pataRank;
	[CCAsyncResponse]
	public int		pataRankMax;
	[CCAsyncResponse]
	public int		pataTimes;
	[CCAsyncResponse]
	public int		pataRefreshCurrency;
	public RankType	clickRankType;
	[CCAsyncResponse]
	public int		curMaxEnergy;
	[CCAsyncResponse]
	public int		signCount;
	/// <summary>
	/// needSignToday compares only the calendar date of this value with enterGameTime.Date, so the
	/// time of day on either side never matters.
	/// </summary>
	[CCAsyncResponse]
	public DateTime	signTime;
	[CCAsyncResponse]
	public int		diamond;
	/// <summary>
	/// 充值钻石.
	/// </summary>
	[CCAsyncResponse]
	public int		rechargeDiamond;
	/// <summary>
	/// getiFirstLargess reads this as one wrapping character, a comma list, and a closing
	/// character, for example "(3,5)". It must not be null, because getiFirstLargess reads its
	/// Length without a check.
	/// </summary>
	[CCAsyncResponse]
	public string	paymentFirstLargess;
	[CCAsyncResponse]
	public int		expedition;
	[CCAsyncResponse]
	public DateTime	enterGameTime;
	[CCAsyncResponse]
	public string	enterGameTimeStr;
	[CCAsyncResponse]
	public int		highest;
	[CCAsyncResponse]
	public int		goldenAwardsNumber;
	/// <summary>
	/// 战术币数量
	/// </summary>
	[CCAsyncResponse]
	public int		tacticsMoneyNumber;
	/// <summary>
	/// 当前比赛战术大赛组别. 本地数据, 根据比赛类型创建
	/// </summary>
	public int		goldenAwardsRoteId;
	/// <summary>
	/// 当前战术大赛相同国家的俱乐部数量
	/// </summary>
	public int		goldenAwardsSameCountryCount;
	/// <summary>
	/// 获取俱乐部数据的 pve 需要的队伍数据
	/// </summary>
	public GoldenAwardsTeam		goldenAwardsTeam;

	/// <summary>
	/// 刷新战术大赛对手消耗货币.
	/// </summary>
	public int		refreshCurrencyGoldenAwards;
	[CCAsyncResponse]
	public int		supportClubId;
	[CCAsyncResponse]
	public int[]	cloths;
	[CCAsyncResponse]
	public int[]	secretaryCloths;
	[CCAsyncResponse]
	public SecretaryFashionCloth[]	secretaryFashionCloths;
	/// <summary>
	/// 时装开关 1是开，0是关
	/// </summary>
	[CCAsyncResponse]
	public bool		secretaryOpenState;
	[CCAsyncResponse]
	public int		honorNumbers;
	[CCAsyncResponse]
	public int		popularityNumbers;
	[CCAsyncResponse]
	public int		cupNumbers;
	[CCAsyncResponse]
	public int		leagueNumbers;
	[CCAsyncResponse]
	public int		rank;
	/// <summary>
	/// 剩余加入公会次数
	/// </summary>
	[CCAsyncResponse]
	public int		societyCount;
	/// <summary>
	/// 已申请的公会数量
	/// </summary>
	[CCAsyncResponse]
	public int		societySum;
	/// <summary>
	/// 当前公会. 若无则返回空
	/// </summary>
	[CCAsyncResponse]
	public Society	society;
	/// <summary>
	/// 联赛比赛id.联赛的挑战按钮
	/// <para>-99为无联赛可以挑战</para>
	/// </summary>
	[CCAsyncResponse]
	public int		leagueMatchId;
	/// <summary>
	/// 有无联赛任务
	/// </summary>
	public bool		taskLeagueMatch;
	/// <summary>
	/// 开启自动发送法术
	/// </summary>
	public bool		isOpenChat;

	/// <summary>
	/// 联万卡
	/// </summary>
	public Card[]		rentCards;
	/// <summary>
	/// 被外援的卡片索引id数组
	/// </summary>
	[CCAsyncResponse]
	public int[]		lendedCardIs;
	/// <summary>
	/// 出租的卡信息
	/// </summary>
	[CCAsyncResponse]
	public BorrowCardInfo[] borrowCardInfos;
	/// <summary>
	/// 公会信息.
	/// </summary>
	[CCAsyncResponse]
	public Society[]	societys;
	/// <summary>
	/// 是否刷新
	/// </summary>
	public bool socieryNeedRefresh;
	/// <summary>
	/// 申请的公会信息.
	/// </summary>
	[CCAsyncResponse]
	public ApplySocietyInfo[] applySocietyInfos;
	/// <summary>
	/// 俱乐部职业模式所在的章等级
	/// </summary>
	[CCAsyncResponse]
	public int		career;
	/// <summary>
	/// 俱乐部职业模式所在的小小节等级
	/// </summary>
	[CCAsyncResponse]
	public int		careerBig;
	/// <summary>
	/// 精英赛所在的小等级.
	/// <para>等级,如右上角显示: 精英赛第{eliteCareer/3} - {eliteCareer % 3}</para>
	/// </summary>
	[CCAsyncResponse]
	public int		eliteCareer;
	/// <summary>
	/// 用来记录不再显示青训赛的标记. 真不显示, 假显示.
	/// </summary>
	[CCAsyncResponse]
	public int		cupYoung;
	/// <summary>
	/// 用于异步活动显示的条件活动条件type,时间,关卡等级等. 
	///决定左侧活动的显示类型动画和开启条件.
	/// </summary>
	public int		activeType;
	/// <summary>
	/// 在活动中的异步活动列表.
	/// </summary>
	[CCAsyncResponse]
	public ActivitiesInfo[]	preActivities;

	/// <summary>
	/// 挑战好友roomId.联万挑战时使用
	/// </summary>
	public string	challengeRoomId;
	/// <summary>
	/// 好友挑战名称.
	/// </summary>
	public string	challengeFriendName;
	/// <summary>
	/// 是否第一次打俱乐部pve
	/// </summary>
	public bool		isFristPVE;
	/// <summary>
	/// 是否第一次打俱乐部pvp
	/// </summary>
	public bool		isFristPVP;
	/// <summary>
	/// 是否第一次打topspeed.开始游戏时幵值, 结束时清空
	/// </summary>
	public bool		isFirstTopspeed;
	/// <summary>
	/// 是否第一次打热身赛.进入热身赛时幵值, 退出时清空.
	/// </summary>
	public bool		isFristWarmUp;
	/// <summary>
	/// 进入试玩会员周卡界面
	/// </summary>
	public bool		isRechargeGiftBoard = false;
	public bool		isZhiChong = false;
	/// <summary>
	/// 游客账号
	/// </summary>
	public bool		isGuest = false;
	/// <summary>
	/// 新秀数
	/// </summary>
	public int		youngStars = 0;
	/// <summary>
	/// 是否复制过阵型
	/// </summary>
	[CCAsyncResponse]
	public int		isAlreadyCopyLineup;
	/// <summary>
	/// 公会任务.
	/// </summary>
	[CCAsyncResponse]
	public TaskSocietyDaily[]	taskSocietyDailys;
	/// <summary>
	/// 完成的任务次数
	/// </summary>
	[CCAsyncResponse]
	public int		completedCount;
	/// <summary>
	/// 公会聊天频道参数
	/// </summary>
	public ChatHistoryData[] chatInfoUnion;
	/// <summary>
	/// 世界聊天频道参数
	/// </summary>
	public ChatHistoryData[] chatInfoWorld;
	/// <summary>
	/// 聊天频道
	/// </summary>
	public ChatChannel chatChannel;
	/// <summary>
	/// 选中的发红包人数id
	/// </summary>
	public List<int> selectSendClubIDs;
	/// <summary>
	/// 红包信息
	/// </summary>
	[CCAsyncResponse]
	public RedPack[] redPacks;
	public List<int> hadShowRedPackIDs;
	/// <summary>
	/// 发红包要赠送的钻石
	/// </summary>
	public string sendRedPackStr;
	/// <summary>
	/// 公会招募
	/// </summary>
	public string societyRecruitStr;
	/// <summary>
	/// 公会战绩
	/// </summary>
	public string societyMatchResultStr;
	/// <summary>
	/// 已获取当前俱乐部红包
	/// </summary>
	public bool HadLoadRedPack;
	/// <summary>
	/// 已显示红包列表;
	/// </summary>
	public bool ShowRedPackList;
	/// <summary>
	/// 已显示红包没打开提示；
	/// </summary>
	public bool ShowRedPackTip;
	public bool loadSocietyMatchList;
	/// <summary>
	/// 公会挑战信息
	/// </summary>
	public SocietyMatchMsg societyMatch;
	/// <summary>
	/// 主力位buff
	/// </summary>
	[CCAsyncResponse]
	public LotBuffInfo	lotsBuff;

	[CCAsyncResponse]
	public bool			flagOfEnterGame;
	/// <summary>
	/// 标识获得数据的模式是普通还是精英.
	/// </summary>
	[CCAsyncResponse]
	public bool			flagOfEliteEnterGame;
	/// <summary>
	/// Row cache of the CareerSmall table. getCurrentOpenCareerBigId loads it on first use and
	/// reuses it afterwards; it is never refreshed here.
	/// </summary>
	private CareerSmall[]	careerSmall_;
	/// <summary>
	/// 本地数据,保存配表的不是数据库的数据, 为了开启 主线赛战术学院任务 后使用
	/// </summary>
	public CareerSmall	lockCareerSmall;
	/// <summary>
	/// Row cache of the EliteCareerSmall table, loaded lazily by getCurrentOpenEliteCareerBigId in
	/// the same way as careerSmall_.
	/// </summary>
	private EliteCareerSmall[]	eliteCareerSmall_;
	/// <summary>
	/// 用来锁定精英赛备战界面的数据值, 使界面不受player数据影响
	/// </summary>
	public EliteCareerSmall		lockEliteCareerSmall;

	[CCAsyncResponse]
	public int		tower;
	[CCAsyncResponse]
	public int		specialTotal;
	/// <summary>
	/// 1：解锁挑战赛,0：未解锁挑战赛
	/// </summary>
	[CCAsyncResponse]
	public int		isLockChallenge;
	/// <summary>
	/// 1解锁巡回赛,0未解锁巡回赛
	/// </summary>
	[CCAsyncResponse]
	public int		isLockTour;
	/// <summary>
	/// 挑战赛结束后俱乐部拥有的卡
	/// <para>返回卡牌id列表</para>
	/// </summary>
	[CCAsyncResponse]
	public Card[]	addCards;
	/// <summary>
	/// 挑战赛结束之后俱乐部消耗品列表(万能默契卡)
	/// <para>返回道具id列表</para>
	/// </summary>
	[CCAsyncResponse]
	public Item[]	addItems;
	/// <summary>
	/// 进入游戏后选择的队长卡.下次比赛
	/// </summary>
	[CCAsyncResponse]
	public Card[]	selectCaptionCard;
	/// <summary>
	/// 配置过：true, 未配置过：false.只在排位赛主界面，选了队长卡进入排位赛任务界面开启
	/// </summary>
	public bool		isReSelect;
	/// <summary>
	/// 在pve中 点击Detail按钮的次数 在三次内显示注意条
	/// </summary>
	[CCAsyncResponse]
	public int		teamCardShowLevel;
	/// <summary>
	/// 允许匹配列表
	/// </summary>
	[CCAsyncResponse]
	public MatchItemInfo[]	matchItems;
	/// <summary>
	/// 刷新排位赛入口界面.
	/// </summary>
	public bool refreshQualifyMatchFlag;
	/// <summary>
	/// 十连抽
	/// </summary>
	[CCAsyncResponse]
	public DrawTenTimesList[]	drawTenTimesList;
	/// <summary>
	/// 充值活动数组
	/// </summary>
	[CCAsyncResponse]
	public AsyncActivities[]	steps;
	/// <summary>
	/// 标识是否所有核心parentId为13的任务全部完成.
	/// <para>用于异步活动充值检测扣除钻石的buy按钮显示</para>
	/// </summary>
	public bool					isDiscountAll;
	/// <summary>
	/// 总分
	/// </summary>
	public int					discountAllCount;
	/// <summary>
	/// 球员全息信息数组
	/// </summary>
	[CCAsyncResponse]
	public TeamCardInfo[] teamInfoArray;
	/// <summary>
	/// 道具.
	/// </summary>
	[CCAsyncResponse]
	public Item[]	items;
	/// <summary>
	/// 护甲获取次数信息数组
	/// </summary>
	[CCAsyncResponse]
	public FreeArmor[] freeArmors;
	/// <summary>
	/// 免费护甲抽取属性最大值
	/// </summary>
	[CCAsyncResponse]
	public int freeArmorRandomAttrMax;
	[CCAsyncResponse]
	public Item[]	societyitems;

	/// <summary>
	/// 联赛对战的二队伍数据
	/// </summary>
	[CCIgnore]
	public TeamData	teamDataA;
	/// <summary>
	/// Second team of a league pairing; it is excluded from response filling by CCIgnore, like
	/// teamDataA.
	/// </summary>
	[CCIgnore]
	public TeamData	teamDataB;
	/// <summary>
	/// 比赛胜利后给予装备.解锁模式
	/// </summary>
	[CCIgnore]
	public ItemGroup returnEnchantments;
	/// <summary>
	/// gameformationBuffs and gameformationArray are overwritten by syncLineup from formationBuffs
	/// and formationArray, so they always point at the same arrays as those fields after a sync.
	/// </summary>
	public FormationBuff[] gameformationBuffs;
	public FormationCost[] gameformationArray;
	/// <summary>
	/// Plain flag with no logic attached here.
	/// </summary>
	public bool isTactics;
	/// <summary>
	/// 主队持有的卡片
	/// </summary>
	public TotalCards[] gameTotalCardList;
	/// <summary>
	/// 主队持有的借用卡
	/// </summary>
	public Card[] gameLendCardIds;
	/// <summary>
	/// 比赛中有加成
	/// </summary>
	public FormationBuff gameFormationBuff;
	/// <summary>
	/// 主队上场球员
	/// </summary>
	public int[] gameCardStartingIds;
	/// <summary>
	/// 主队战术
	/// </summary>
	public LotBuffInfo		gameLotBuffInfo;

	/// <summary>
	/// 比赛中有加成(对手)
	/// </summary>
	public TotalCards[] gameTotalCardListTeamA;
	/// <summary>
	/// Team A counterparts of the game* match fields above. syncLineup fills only the unsuffixed
	/// fields, so these keep whatever another caller stores in them.
	/// </summary>
	public Card[] gameLendCardIdsTeamA;
	public FormationBuff gameFormationBuffTeamA;
	public int[] gameCardStartingIdsTeamA;
	public LotBuffInfo	gameLotBuffInfoTeamA;


	/// <summary>
	/// 比赛中有加成(对手)
	/// </summary>
	public TotalCards[] gameTotalCardListTeamB;
	/// <summary>
	/// Team B counterparts of the match fields, filled outside syncLineup like the Team A set.
	/// </summary>
	public Card[] gameLendCardIdsTeamB;
	public FormationBuff gameFormationBuffTeamB;
	public int[] gameCardStartingIdsTeamB;
	public LotBuffInfo	gameLotBuffInfoTeamB;
	/// <summary>
	/// 显示的奖杯图标id
	/// </summary>
	public int cupIconId;
	/// <summary>
	/// 加成类型的数组(外援和俱乐部间的持有关系)
	/// </summary>
	[CCAsyncResponse]
	public BuffListInfo[] buffList;
	/// <summary>
	/// 是否需要计算infomation
	/// </summary>
	public bool isChangeBaller;
	/// <summary>
	/// Owned and borrowed cards together. Any id above rentIdAdds is a borrowed card; GetRentCards,
	/// syncLineup, DeleteRentCard and refreshBallerInfo all split the list on that threshold.
	/// </summary>
	[CCAsyncResponse]
	public Card[]	cards;
	[CCAsyncResponse]
	public Card[]	waiyuanCard;
	/// <summary>
	/// Filled by getSortedSoulStoneCards and returned as-is by getCacheSoulStoneCard. It stays null
	/// until the first sort.
	/// </summary>
	[CCIgnore]
	public Card[]	soulStoneCards;
	/// <summary>
	/// 阵型id.阵型编号为1,2,3,4,5
	/// </summary>
	[CCAsyncResponse]
	public int[] formationIds;
	/// <summary>
	/// 助理教练信息
	/// </summary>
	[CCAsyncResponse]
	public AsyncCoach[]	coaches;
	/// <summary>
	/// Card collection records keyed by cardId. GetTotalCardById searches it, and allCardsRedPoint
	/// treats a state of 0 as claimable. Both assume it is not null.
	/// </summary>
	[CCAsyncResponse]
	public TotalCards[]	totalCards;
	[CCAsyncResponse]
	public FormationBuff[] formationBuffs;
	/// <summary>
	/// Copied by reference into gameformationArray by syncLineup.
	/// </summary>
	public FormationCost[]	formationArray;
	/// <summary>
	/// 是否有阵容buff刷新光效效果
	/// </summary>
	public bool refreshFormationEffective;
	/// <summary>
	/// 刷新闪烁羁绊信息.
	/// </summary>
	public bool	refreshCardFetterInfo;
	/// <summary>
	/// 候补红点
	/// </summary>
	bool allCardsRedPoint_ = false;

	/// <summary>
	/// AccountData里只存储VIP to Account Levels的值
	/// </summary>
	[CCAsyncResponse]
	public AccountData		account;
	/// <summary>
	/// 应对新的联赛系统(更新)
	/// <para>v1.1.2转会大赛</para>
	/// <para>pre_modify = true; old = false;</para>
	/// </summary>
	[CCAsyncResponse]
	public MatchCareer		matchCareer;
	/// <summary>
	/// 一般商店
	/// </summary>
	[CCAsyncResponse]
	public ItemsContext[]	shopNormalItemsContext;
	/// <summary>
	/// 神秘商店
	/// </summary>
	[CCAsyncResponse]
	public ItemsContext[]	shopMysticItemsContext;
	/// <summary>
	/// 贵族商店
	/// </summary>
	[CCAsyncResponse]
	public ItemsContext[]	shopRichItemsContext;
	/// <summary>
	/// 远征商店
	/// </summary>
	[CCAsyncResponse]
	public ItemsContext[]	shopExpeditionItemsContext;
	/// <summary>
	/// 竞技场商店
	/// </summary>
	[CCAsyncResponse]
	public ItemsContext[]	shopArenaItemsContext;
	/// <summary>
	/// 联赛商店
	/// </summary>
	[CCAsyncResponse]
	public ItemsContext[]	shopLeagueItemsContext;
	/// <summary>
	/// 公会商店
	/// </summary>
	[CCAsyncResponse]
	public ItemsContext[]	shopSocietyItemsContext;
	/// <summary>
	/// 俱乐部商店
	/// </summary>
	[CCAsyncResponse]
	public ItemsContext[]	guildShopItemsContext;
	/// <summary>
	/// 战术商店
	/// </summary>
	[CCAsyncResponse]
	public ItemsContext[]	shopGoldenAwardsItemsContext;
	/// <summary>
	/// 邮件信息
	/// </summary>
	[CCAsyncResponse]
	public Mail[]			mails;
	/// <summary>
	/// 缓存的邮件顺序
	/// </summary>
	Mail[] cacheMails;
	/// <summary>
	/// 联赛主界面四位世界球员数据.
	/// </summary>
	[CCAsyncResponse]
	public ArenaClub		leagueClub;
	/// <summary>
	/// 联赛日志
	/// </summary>
	[CCAsyncResponse]
	public LeagueLog[]		leagueLogs;
	/// <summary>
	/// 通知查看背包新增卡片
	/// </summary>
	public int[]			notifyPokedex;
	public int[]			notifyPokedexNum;
	/// <summary>
	/// 联赛俱乐部等级
	/// </summary>
	[CCAsyncResponse]
	public int				leagueMatchMaxLevel;
	/// <summary>
	/// 总教练的位置
	/// </summary>
	public AssistantMemoPosition girlPosion;
	/// <summary>
	/// 竞技场四位世界球员数据.
	/// </summary>
	[CCAsyncResponse]
	public ArenaClub[]		arenaClubs;
	/// <summary>
	/// 正常挑战队
	/// </summary>
	[CCAsyncResponse]
	public QualifyChallengersClub[] qualifyChallengersList;
	/// <summary>
	/// 排位赛挑战队
	/// </summary>
	[CCAsyncResponse]
	public QualifyChallengersClub	qualifyChallengers;
	/// <summary>
	/// 排位赛排行榜.
	/// </summary>
	[CCAsyncResponse]
	public QualifyMeterClub[] qualifyMeterList;
	/// <summary>
	/// 爬塔排行榜
	/// </summary>
	[CCAsyncResponse]
	public PataMeterClub[] pataMeterList;
	/// <summary>
	/// 排位赛总信息.
	/// </summary>
	[CCAsyncResponse]
	public QualifyInfo		qualifyInfo;
	/// <summary>
	/// 爬塔挑战队
	/// </summary>
	[CCAsyncResponse]
	public QualifyChallengersClub	pataChallengers;
	/// <summary>
	/// 竞技场日志
	/// </summary>
	[CCAsyncResponse]
	public ArenaLog[]		arenaLogs;
	/// <summary>
	/// 竞技场挑战次数
	/// </summary>
	[CCAsyncResponse]
	public int				arenaTimes;
	/// <summary>
	/// 竞技场购买次数
	/// </summary>
	[CCAsyncResponse]
	public int				arenaBuyTimes;
	/// <summary>
	/// 俱乐部竞技场队伍信息
	/// </summary>
	[CCAsyncResponse]
	public ArenaTeam		arenaLineup;
	/// <summary>
	/// 竞技场排名奖励.
	/// </summary>
	[CCAsyncResponse]
	public ItemGroup[]		rewardList;
	/// <summary>
	/// 超武模式
	/// </summary>
	[CCAsyncResponse]
	public SuperArenaClub	superArenaClub;
	/// <summary>
	/// 超武竞技场buff.pass时返回的
	/// <para>pass之后的下一场</para>
	/// </summary>
	public	int superArenaBuff;
	/// <summary>
	/// 超武第一次的奖励.
	/// </summary>
	[CCAsyncResponse]
	public TacticianReward[] tacticianRewardList;
	/// <summary>
	/// 世界上的战术大赛玩家的队员信息
	/// </summary>
	[CCAsyncResponse]
	public	TacticianClub		tacticianClub;
	/// <summary>
	/// 战术大师队伍信息.
	/// </summary>
	[CCAsyncResponse]
	public TacticianTeam		tacticianLineup;
	/// <summary>
	/// 战术大师挑战的卡组信息.
	/// </summary>
	[CCAsyncResponse]
	public Card[]				tacticianCards;
	/// <summary>
	/// 俱乐部战术大师队伍信息
	/// </summary>
	[CCAsyncResponse]
	public TacticianMyTeam		tacticianMyLineup;
	/// <summary>
	/// 俱乐部战术大师卡组.
	/// </summary>
	[CCAsyncResponse]
	public Card[] tacticianMyCards;
	/// <summary>
	/// 战术大师总次数
	/// </summary>
	[CCAsyncResponse]
	public int tacticianCupMatch;
	/// <summary>
	/// 弹窗逻辑, 战术大师是否为新报名.
	/// </summary>
	public bool isSignUpNew;
	public bool isShareBoard;
	/// <summary>
	/// 公会信息,玩家的公会信息.
	/// </summary>
	[CCAsyncResponse]
	public OpponentSocietyClub	opponentClub;
	/// <summary>
	/// 对手的公会信息
	/// </summary>
	[CCAsyncResponse]
	public MatchSociety			oppositeSociety;
	/// <summary>
	/// 公会挑战的卡组信息.
	/// </summary>
	[CCAsyncResponse]
	public Card[]				arenaCards;
	/// <summary>
	/// 公会挑战本地insertId.id_secondofday格式.
	/// </summary>
	[CCAsyncResponse]
	public int					insertId;
	/// <summary>
	/// 好友挑战对手本地id
	/// </summary>
	[CCAsyncResponse]
	public int		friendChallengeId;
	/// <summary>
	/// 排位赛排名信息
	/// </summary>
	[CCAsyncResponse]
	public QualifyingClub[] rankInfoList;
	/// <summary>
	/// 排位赛当前用户信息
	/// </summary>
	[CCAsyncResponse]
	public QualifyingClub selfRankInfo;
	/// <summary>
	/// 排位赛上一周排名奖励信息
	/// </summary>
	[CCAsyncResponse]
	public QualifyingClub[] lastRankInfoList;
	/// <summary>
	/// 报仇对手本地id.
	/// </summary>
	public int				revengeId;
	/// <summary>
	/// 精英赛每五关对战信息
	/// </summary>
	[CCAsyncResponse]
	public CupMatchClub[]	cupMatchClub;
	/// <summary>
	/// 返回精英赛条件
	/// </summary>
	[CCAsyncResponse]
	public CupMatchConditions retChallenge;
	/// <summary>
	/// 精英赛需要用到
	/// </summary>
	[CCAsyncResponse]
	public int[] preCupMatchResult;
	/// <summary>
	/// 精英赛数据列表.
	/// </summary>
	[CCAsyncResponse]
	public CupMatchClub		cupMatchInfoClub;
	/// <summary>
	/// 精英赛开启条件
	/// </summary>
	[CCAsyncResponse]
	public CupMatchSetting	cupMatchSetting;
	/// <summary>
	/// 精英赛完成条件
	/// </summary>
	[CCAsyncResponse]
	public SingInfo			signInfo;
	/// <summary>
	/// 精英赛本地insertId
	/// </summary>
	[CCAsyncResponse]
	public int				cupMatchinsertId;
	/// <summary>
	/// 公会才有的精英赛排行.
	/// </summary>
	[CCAsyncResponse]
	public CupMatchRankGroupInfo cupMatchRankGroupInfo;
	/// <summary>
	/// 精英赛挑战数据.
	/// </summary>
	[CCAsyncResponse]
	public CupMatchInfo[]	allMatchBaseInfo;
	/// <summary>
	/// 公会精英赛排名
	/// </summary>
	public CupMatchGuildClub cupMatchGuildClub;
	/// <summary>
	/// 是否已经加载过冠军名单.
	/// </summary>
	public bool			haveLoadChampion;
	/// <summary>
	/// 冠军俱乐部名单列表.
	/// </summary>
	[CCAsyncResponse]
	public ChampionClub[]	championClubs;
	/// <summary>
	/// 冠军公会名单列表.
	/// </summary>
	[CCAsyncResponse]
	public ChampionSociety[] championSocietys;
	/// <summary>
	/// 载入界面第一重略风云冠军.
	/// </summary>
	[CCAsyncResponse]
	public ChampionClub[] championAllClubs;
	/// <summary>
	/// 载入界面第一重略风云冠军.
	/// </summary>
	[CCAsyncResponse]
	public ChampionSociety[] championAllSocietys;
	/// <summary>
	/// 载入界面 品冠军记录. 俱乐部.
	/// <para>非数据库数据</para>
	/// </summary>
	public CupMatchChampionsType randomChampion;
	/// <summary>
	/// 载入界面竞技类冠军区分.
	/// </summary>
	public ChampionType	randomChampionMatch;
	/// <summary>
	/// 载入界没有特定月份限制.
	/// </summary>
	public bool		randomAllMoth;
	/// <summary>
	/// 世界排行榜列表.
	/// </summary>
	[CCAsyncResponse]
	public RankWorldListInfo[] LoadingWorldList;
	/// <summary>
	/// 公会排行榜列表.
	/// </summary>
	[CCAsyncResponse]
	public RankData[]	LoadingSocietyList;

	/// <summary>
	/// pkmatch时的对战的信息.
	/// </summary>
	[CCAsyncResponse]
	public	PKMatchSchedulePlayerInfo	pKMatchSchedulePlayerInfo;
	/// <summary>
	/// Pk博幕场次
	/// </summary>
	public int	pKMatchScheduleId;
	/// <summary>
	/// pkMatch 玩家的队伍信息.
	/// </summary>
	[CCAsyncResponse]
	public	PKMatchTeam	PKMatchLineup;
	/// <summary>
	/// 显示的卡片.
	/// </summary>
	[CCAsyncResponse]
	public Card[]		PKMatchCards;

	/// <summary>
	///  pk博幕是否运算中 防止玩家点击 退出，开始Nex
	/// </summary>
	public bool pkMatchOpenState = false;
	/// <summary>
	/// 被动挑战赛还是主动挑战赛
	/// </summary>
	[CCAsyncResponse]
	public bool isPkPassiveBattle;

	/// <summary>
	/// 防止进入不同世界排行榜界面.重复请求排行榜
	/// </summary>
	public bool haveGetWorldRankNumDic;
	/// <summary>
	/// 防止公会排行榜最后几个俱乐部会被显示出来
	/// </summary>
	public string[] unShowTeamCardIds;
	/// <summary>
	/// 防止公会排行榜最后几个俱乐部会被显示出来
	/// </summary>
	public string[] unShowCardIds;
	/// <summary>
	/// 显示的卡片UIid对应的规则信息.
	/// </summary>
	public Card[] allCards;//for promotion card
	/// <summary>
	/// 1,2,3,4联赛卡面底框 优化问题处理无特效时设定到每个卡面边框底框.
	/// </summary>
	private float minX;
	/// <summary>
	/// These, together with minX, are overwritten in every pass of the SaveParticle loop, so they
	/// end up as the last component's bounds. RestoreParticle then hands those same four values to
	/// every component.
	/// </summary>
	private float minY;
	private float maxX;
	private float maxY;
	/// <summary>
	/// 底框动画
	/// </summary>
	private SetParticlesSystems[] particlesSystems;
	public bool newInfo = false;
	public bool newCurrencyInfo = false;
	#region 世界波斯的buffer
	/// <summary>
	/// 自身BUFF是否可用
	/// </summary>
	public bool isWorldBossSelfBuff;
	/// <summary>
	/// 自身BUFF数值
	/// </summary>
	public float worldBossSelfNumber;
	/// <summary>
	/// 全局BUFF是否可用
	/// </summary>
	public WorldBossBuff worldBossAllBuff;
	/// <summary>
	/// 世界波斯Bufferd的名字
	/// </summary>
	public string worldBosseName;
	/// <summary>
	/// 世界波斯buffer的数值
	/// </summary>
	public float worldBosseNameNumber;
	/// <summary>
	/// 公会世界波斯的排行榜数据.
	/// </summary>
	public GuildWorldBossInfo guildWorldBossInfo;
	/// <summary>
	/// 公会世界波斯combo奖牌显示处理
	/// </summary>
	public bool guildWorldBossOpenState;
	/// <summary>
	/// 世界boss
	/// </summary>
	public GoldenAwardsTeam worldBossTeam;
	#endregion
	/// <summary>
	/// 周卡剩余领取次数.
	/// </summary>
	[CCAsyncResponse]
	public int					updateStateFreeTimes;
	/// <summary>
	/// 联赛区分世界波斯最后10秒做差分
	/// </summary>
	public bool isWorldBoss;
	/// <summary>
	/// 好友挑战的俱乐部卡面信息
	/// </summary>
	[CCAsyncResponse]
	public Card[] friendChallengeCards;
	/// <summary>
	/// 好友列表
	/// </summary>
	public AsyncFriend[] friends;
	/// <summary>
	/// 精英赛getWinBack
	/// </summary>
	public int CupMatchWinSiblingIndex;
	/// <summary>
	/// 播放pvp比赛数据.
	/// </summary>
	[CCAsyncResponse]
	public PVPTeam					pvpLineup;
	/// <summary>
	/// 播放pvp比赛卡面数据.
	/// </summary>
	[CCAsyncResponse]
	public Card[]					pvpCards;
	/// <summary>
	/// PVP session values: splash and start flags, the kickoff team, both sides' ids and addresses,
	/// and the room id. No method of this class reads them.
	/// </summary>
	public int						pvp_displaySplash;
	public bool						pvp_gamestart;
	public Team						pvp_kickoffteam;
	public int						pvp_myid;
	public string					pvp_myip;
	public int						pvp_enemyid;
	public string					pvp_enemyip;
	public int						pvp_roomid;
	/// <summary>
	/// 联万roomid,获取pvp预备界面需要的ip
	/// </summary>
	[CCAsyncResponse]
	public string					serverip;
	/// <summary>
	/// topspeed信息
	/// </summary>
	[CCAsyncResponse]
	public MatchTopspeed[]			matchTopspeed;
	/// <summary>
	/// topspeed开启状态
	/// </summary>
	[CCAsyncResponse]
	public int						isOpenTopSpeed;
	/// <summary>
	/// topspeed次数
	/// </summary>
	[CCAsyncResponse]
	public int				closeTopSpeedTime;
	/// <summary>
	/// 每日任务
	/// </summary>
	[CCAsyncResponse]
	public AsyncTaskDaily[]	taskDailys;
	/// <summary>
	/// 获取红点数据任务列表.
	/// </summary>
	[CCAsyncResponse]
	public AsyncTaskDaily[]	taskDailysAward;
	/// <summary>
	/// 主线任务
	/// </summary>
	[CCAsyncResponse]
	public AsyncTaskMain[]	taskMains;
	/// <summary>
	/// 吧里线路 标记点击进入主线任务界面
	/// </summary>
	public int				flagOfTask;
	/// <summary>
	/// 吧里线路  标记点击直接播放搜索规则动画 模拟指引跳过（免费抽卡中的逻辑用）
	/// </summary>
	public int				flagOfTaskGoto;
	/// <summary>
	/// 俱乐部所拥有徽章
	/// </summary>
	[CCAsyncResponse]
	public int[]			badges;
	/// <summary>
	/// 俱乐部所拥有边框
	/// </summary>
	[CCAsyncResponse]
	public int[]			borders;
	/// <summary>
	/// 俱乐部所拥有背景图片
	/// </summary>
	[CCAsyncResponse]
	public int				bgImageId;
	/// <summary>
	/// 俱乐部战力榜
	/// </summary>
	[CCAsyncResponse]
	public RankData[]		rankStrengthStartDatas;
	/// <summary>
	/// 俱乐部自己的战力数据
	/// </summary>
	[CCAsyncResponse]
	public RankData			rankStrengthStartSelfData;
	/// <summary>
	/// 俱乐部全员战力榜
	/// </summary>
	[CCAsyncResponse]
	public RankData[]		rankStrengthAllDatas;
	/// <summary>
	/// 俱乐部自己的战力数据
	/// </summary>
	[CCAsyncResponse]
	public RankData			rankStrengthAllSelfData;
	/// <summary>
	/// 俱乐部等级榜
	/// </summary>
	[CCAsyncResponse]
	public RankData[]		rankStrengthStarDatas;
	/// <summary>
	/// 俱乐部等级榜
	/// </summary>
	[CCAsyncResponse]
	public RankData			rankStrengthStarSelfData;
	/// <summary>
	/// 竞技场杯赛榜
	/// </summary>
	[CCAsyncResponse]
	public RankData[]		rankArenaCupLastTimeDatas;
	/// <summary>
	/// 竞技场杯赛榜
	/// </summary>
	[CCAsyncResponse]
	public RankData			rankArenaCupLastTimeSelfData;
	/// <summary>
	/// 竞技场连胜榜
	/// </summary>
	[CCAsyncResponse]
	public RankData[]		rankArenaBigWinNowDatas;
	/// <summary>
	/// 竞技场连胜榜
	/// </summary>
	[CCAsyncResponse]
	public RankData			rankArenaBigWinNowSelfData;
	/// <summary>
	/// 竞技场射手榜
	/// </summary>
	[CCAsyncResponse]
	public RankData[]		rankArenaShootNowDatas;
	/// <summary>
	/// 竞技场射手榜
	/// </summary>
	[CCAsyncResponse]
	public RankData			rankArenaShootNowSelfData;
	/// <summary>
	/// 竞技场助攻榜
	/// </summary>
	[CCAsyncResponse]
	public RankData[]		rankArenaAssistNowDatas;
	/// <summary>
	/// 竞技场助攻榜
	/// </summary>
	[CCAsyncResponse]
	public RankData			rankArenaAssistNowSelfData;
	/// <summary>
	/// 职业模式新秀榜
	/// </summary>
	[CCAsyncResponse]
	public RankData[]		rankCarrerStarDatas;
	/// <summary>
	/// 职业模式新秀榜
	/// </summary>
	[CCAsyncResponse]
	public RankData			rankCarrerStarSelfData;
	/// <summary>
	/// 职业+精英赛新秀榜
	/// </summary>
	[CCAsyncResponse]
	public RankData[]		rankCarrerEliteStarDatas;
	/// <summary>
	/// 职业+精英赛新秀榜
	/// </summary>
	[CCAsyncResponse]
	public RankData			rankCarrerEliteStarSelfData;
	/// <summary>
	/// 热度榜
	/// </summary>
	[CCAsyncResponse]
	public RankData[]		rankTopicActiveDatas;
	/// <summary>
	/// 热度榜
	/// </summary>
	[CCAsyncResponse]
	public RankData			rankTopicActiveSelfData;
	/// <summary>
	/// 徽章榜
	/// </summary>
	[CCAsyncResponse]
	public RankData[]		rankCollectBadgeDatas;
	/// <summary>
	/// 徽章榜
	/// </summary>
	[CCAsyncResponse]
	public RankData			rankCollectBadgeSelfData;
	/// <summary>
	/// 球衣榜
	/// </summary>
	[CCAsyncResponse]
	public RankData[]		rankCollectClothDatas;
	/// <summary>
	/// 球衣榜
	/// </summary>
	[CCAsyncResponse]
	public RankData			rankCollectClothSelfData;
	/// <summary>
	/// 边框榜
	/// </summary>
	[CCAsyncResponse]
	public RankData[]		rankCollectBoarderDatas;
	/// <summary>
	/// 边框榜
	/// </summary>
	[CCAsyncResponse]
	public RankData			rankCollectBoarderSelfData;
	/// <summary>
	/// 公会分数榜
	/// </summary>
	[CCAsyncResponse]
	public RankData[]		rankSocietyActiveDatas;
	/// <summary>
	/// 公会分数榜
	/// </summary>
	[CCAsyncResponse]
	public RankData			rankSocietyActiveSelfData;
	/// <summary>
	/// 冠军荣誉榜
	/// </summary>
	[CCAsyncResponse]
	public CareerRankData[] careerRankDatas;
	/// <summary>
	/// 新秀赛挑战次数
	/// </summary>
	[CCAsyncResponse]
	public int[]			challengeNumber;
	/// <summary>
	/// 精英赛购买次数
	/// <para>下标表示购买次数索引.从0开始</para>
	/// <para>多出来10下标为3用作存储商店是否开启</para>
	/// </summary>
	[CCAsyncResponse]
	public int[]			eliteBuyTimes;
	/// <summary>
	/// 新秀赛及精英赛最大挑战次数
	/// </summary>
	[CCAsyncResponse]
	public int[]			maxChallengeNumber;
	/// <summary>
	/// 七天活动表索引.(从第一天开始)
	/// </summary>
	[CCAsyncResponse]
	public int				sevenDay;
	/// <summary>
	/// 七天每天的签到情况(-1: 未签到;	1:已签到; 2:超签到).
	/// <para>数值为索引数据</para>
	/// </summary>
	[CCAsyncResponse]
	public int[]			sevenDayReward;
	/// <summary>
	/// VIP奖励领取状态数组(-1:还不能签;	1:可领取; 2:领取完成)
	/// </summary>
	[CCAsyncResponse]
	public int[]			vipReward;
	/// <summary>
	/// 标识是否已经进入游戏,防止重复请求.
	/// </summary>
	public bool enterGame;
	/// <summary>
	/// The attribute applies to lastAmount even though the summary comes after it, because
	/// attributes bind to the next declaration whatever comments lie between.
	/// </summary>
	[CCIgnore]
	/// <summary>
	/// 俱乐部之间的差值钻石数.(先这么设定的了)
	/// </summary>
	public float lastAmount = 0.0f;
	/// <summary>
	/// As with lastAmount, CCIgnore here belongs to asyncActivityShowTabs declared below.
	/// </summary>
	[CCIgnore]
	/// <summary>
	/// 活动红点显示队列
	/// </summary>
	public AsyncActivityShowTabs[] asyncActivityShowTabs = null;
	/// <summary>
	/// getSortedChallengeCards sorts this array in place, so its element order changes for every
	/// holder of the reference.
	/// </summary>
	[CCAsyncResponse]
	public Card[] curChallengeCards;
	/// <summary>
	/// 今日挑战信息.
	/// </summary>
	[CCAsyncResponse]
	public ChallengeTeam challengeTeam;
	/// <summary>
	/// 新手引导
	/// </summary>
	[CCAsyncResponse]
	public GuideState[]		guideStates;

	/// <summary>
	/// 返回级别排行榜信息.
	/// <para>只有每日的数据</para>
	/// </summary>
	[CCAsyncResponse]
	public RankRewardData[]	levelRankRewardData;
	/// <summary>
	/// 返回战力排行榜信息.
	/// <para>只有每日的数据</para>
	/// </summary>
	[CCAsyncResponse]
	public RankRewardData[]	strengthRankRewardData;
	/// <summary>
	/// 返回公会排行榜信息
	/// </summary>
	[CCAsyncResponse]
	public RankRewardData[] guildRankRewardData;
	/// <summary>
	/// 结束时间类型 1.每日	2. 赛季
	/// </summary>
	public int	levelRankRewordendTimeType;
	public bool	isFirstEnterGameForAppleTrans;

	/// <summary>
	/// logo界面是否登录 when into logo
	/// </summary>
	public bool	isLoginEnter;
	/// <summary>
	/// 有无通知
	/// </summary>
	public bool	isLeagueMatchSign;
	/// <summary>
	/// 联赛计时开始时间.
	/// </summary>
	public DateTime	joinBeginTime;
	/// <summary>
	/// 监听Loading处理时，不能让他处理.
	/// </summary>
	public bool LoadingBusy;
	/// <summary>
	/// 临时锁，监听非强制引导.
	/// </summary>
	public bool LockNoForceGuide;

	/// <summary>
	/// 摄像机退出时的处理.
	/// </summary>
	public bool closeLoadingBusy;

	/// <summary>
	/// Match-mode flags with no logic in this class; they only carry state between callers.
	/// </summary>
	public bool isHuangMaVSBaSaGame;
	public bool isTrainGame;
	/// <summary>
	/// 训练赛中关闭强制通用引导 (cleared when the centre-pass drill ends).
	/// </summary>
	public bool disableHardCommonGuide;
	/// <summary>
	/// 赛后状态: what is still pending for the club after a match.
	/// </summary>
	public ClubMatchState state = new ClubMatchState();
	/// <summary>
	/// PVP as the host: the result of the match once it is known (our goals, their goals), the
	/// skill change the server sends, and the turn being played.
	/// </summary>
	public int[] runmatchresult;
	/// <summary>
	/// Typed object, so it can hold any value the server sends for the skill change. Callers must
	/// cast it themselves.
	/// </summary>
	public object run_asserver_skilltwist;
	public int run_match_turn;

	/// <summary>
	/// As the PVP host, takes the result of the match just played.
	/// </summary>
	public void run_asserver_matchResult()
	{
		// Index 0 is teamA's score and index 1 is teamB's, read from the running CoreGameManager.
		// So the order matches the host's own side only if teamA is the host.
		runmatchresult = new int[] { CoreGameManager.current.teamA.score, CoreGameManager.current.teamB.score };
	}

	public bool isDownPassCenterGame;
	public bool isLongPassBallGame;
	public bool isTacticsMasterSpeedGame;

	/// <summary>
	/// 战术大师快速战斗开关.true为自动战斗.
	/// </summary>
	public bool isExeZhuXianRenWuFinish250;

	/// <summary>
	/// 半场前的60分钟时间记录
	/// </summary>
	public float oldHalfTime = 0f;

	/// <summary>
	/// 防止重复验证
	/// </summary>
	[CCAsyncResponse]
	public int createState;
	/// <summary>
	/// 只有分配护甲的时候才点亮卡片上面的红点
	/// </summary>
	public bool needRefreshCard = false;

	/// <summary>
	/// 计算全部卡片等级不去放新数据.
	/// </summary>
	public bool sumFetter = false;
	/// <summary>
	/// 全部卡片等级总和.
	/// </summary>
	public int fatterNumber = 0;
	public int fatterNumberOld = 0;
	/// <summary>
	/// 刷新缓存的默契卡
	/// </summary>
	List<Card> refreshFetterCards;
	/// <summary>
	/// 月卡结束时间.
	/// </summary>
	[CCAsyncResponse]
	public DateTime monthOfCardEndTime = CCObj.default_time;
	/// <summary>
	/// 点击免费金币结束时间
	/// </summary>
	[CCAsyncResponse]
	public DateTime endPayToFreeTime = CCObj.default_time;
	/// <summary>
	/// 因为下面的数据已有.用于面板显示,消耗阵容buff票在游戏中进行数据替换.
	/// </summary>
	public int lineupBuffTicket = -99;
	/// <summary>
	/// 存储buffco充值钻石数(总共充值钻石数).
	/// </summary>
	[CCAsyncResponse]
	public int addDaimond = -99;
	/// <summary>
	/// 保存扣除金币的值.
	/// </summary>
	[CCAsyncResponse]
	public int addMoney = -99;
	/// <summary>
	/// 周卡倒计时时间.
	/// </summary>
	public DateTime qualifyTime = CCObj.default_time;
	/// <summary>
	/// 周卡时间秒数.
	/// </summary>
	public int qualifySeconds = -99;
	/// <summary>
	/// 换一批后的数据倒计时结束时间
	/// </summary>
	public DateTime qualifyCoutdown = CCObj.default_time;
	/// <summary>
	/// 世界排名
	/// </summary>
	[CCAsyncResponse]
	public int worldRank = -99;
	/// <summary>
	/// 换一批后的数据倒计时秒数
	/// </summary>
	[CCAsyncResponse]
	public int surplusTime = -99;
	/// <summary>
	/// 全部体力
	/// </summary>
	public int fullEnergy = 100;
	/// <summary>
	/// 下次刷新时间
	/// </summary>
	[CCAsyncResponse]
	public int captionClubId = -99;
	/// <summary>
	/// 普通模式下选择的模式
	/// </summary>
	public PageState pageState = PageState.league;
	/// <summary>
	/// 挤压老冠军数据
	/// </summary>
	public int cupNumberOld = -99;
	/// <summary>
	/// 公会id
	/// </summary>
	[CCAsyncResponse]
	public int societyId = -99;
	/// <summary>
	/// 剩余膜拜次数
	/// </summary>
	[CCAsyncResponse]
	public int leagueWorshipTimes = -99;
	/// <summary>
	/// societyid
	/// </summary>
	[CCAsyncResponse]
	public int societyPrivilegeId = -99;
	/// <summary>
	/// 免费退出玩家的VIP等级.退会.
	/// </summary>
	[CCAsyncResponse]
	public int freeExitLevel = -99;
	/// <summary>
	/// 是否已经申请了
	/// </summary>
	public int isShowLeagueUp = -99;
	/// <summary>
	/// -99 is the starting value of this and many other int fields. Code such as syncItems,
	/// GetWorldRankNum and getOneHomePageRankData treats -99 as "no value yet", so any check must
	/// not read it as a real count.
	/// </summary>
	[CCAsyncResponse]
	public int societyHelpCount = -99;
	[CCAsyncResponse]
	public int societyAskCount = -99;
	[CCAsyncResponse]
	public int societyHelpMaxCount = -99;
	[CCAsyncResponse]
	public int societyAskMaxCount = -99;
	/// <summary>
	/// 联万的卡在本地的id增加值.从而和正常的卡区分开
	/// </summary>
	public int rentIdAdds = 10000;
	/// <summary>
	/// 联万不死卡在本地的id增加值.从而和正常的卡区分开
	/// </summary>
	public int sysRentIdAdds = 20000;
	/// <summary>
	/// canAsk compares the length of borrowCardInfos against this limit. While it is still -99, any
	/// non-null array makes canAsk false.
	/// </summary>
	[CCAsyncResponse]
	public int borrowMaxCount = -99;
	/// <summary>
	/// Read as milliseconds by GetNextSocietyAskTime, which adds it to a borrow record's
	/// societyAskTime.
	/// </summary>
	[CCAsyncResponse]
	public int leaseCardTime = -99;
	[CCAsyncResponse]
	public DateTime nextRefreshTime = CCObj.default_time;
	[CCAsyncResponse]
	public int maxRefreshCount = -99;
	[CCAsyncResponse]
	public int refreshCount = -99;
	[CCAsyncResponse]
	public DateTime nextSendTime = CCObj.default_time;
	[CCAsyncResponse]
	public int isOpneBindPhone = -99;
	[CCAsyncResponse]
	public int isBindPhone = -99;
	[CCAsyncResponse]
	public string smscode = string.Empty;
	[CCAsyncResponse]
	public string phoneNumber = string.Empty;
	[CCAsyncResponse]
	public int bindCount = -99;
	[CCAsyncResponse]
	public int isOpneBindIdentity = -99;
	[CCAsyncResponse]
	public int yunvaUserId = -99;
	public int yunvaFriendUserId = -99;
	public int challengeFriendBadgeId = -99;
	public int challengeFriendClubId = -99;
	/// <summary>
	/// 是否显示Young Cup资格图标特效
	/// </summary>
	public bool isShowYoungCupFx = true;
	/// <summary>
	/// 是否需要重置
	/// </summary>
	[CCAsyncResponse]
	public int resetState = -99;
	/// <summary>
	/// 下次免费钻石抽倒计时
	/// </summary>
	[CCAsyncResponse]
	public DateTime nextFreeDiamondDrawTime = CCObj.default_time;
	/// <summary>
	/// 当前的新手指引抽卡轮次
	/// </summary>
	[CCAsyncResponse]
	public int guideDrawCardCount = -99;
	/// <summary>
	/// 新手指引抽卡总次数
	/// </summary>
	[CCAsyncResponse]
	public int guideDrawCardTotalCount = -99;

	[CCAsyncResponse]
	public DateTime reAwardPayToFreeTime = CCObj.default_time;
	/// <summary>
	/// 服务器当前时间
	/// </summary>
	[CCAsyncResponse]
	public DateTime serverCurrentTime = CCObj.default_time;
	/// <summary>
	/// 当月排位赛赛季开始时间
	/// </summary>
	[CCAsyncResponse]
	public DateTime qualifyMatchBeginDate = CCObj.default_time;
	/// <summary>
	/// Starts as an empty array rather than null, so isFirstDrawListContains can run before any
	/// response arrives.
	/// </summary>
	[CCAsyncResponse]
	public int[] firstDrawList = new int[0];
	/// <summary>
	/// 首充折扣抽 ID 固定
	/// </summary>
	public int firstDiscountedDrawID = 17;     
	/// <summary>
	/// 折扣区结束时间
	/// </summary>
	[CCAsyncResponse]
	public DateTime discountEndTime = CCObj.default_time;	
	/// <summary>
	/// 下次报名联赛的比赛，一般为第二天零点
	/// </summary>
	[CCAsyncResponse]
	public DateTime nextArenaMatchTime = CCObj.default_time;
	/// <summary>
	/// 阵型中的助理服装id
	/// </summary>
	public int gameSecretaryClothId = -99;
	/// <summary>
	/// syncLineup sets gameSecretaryFashionClothId, guildBuffId and gameCaptainCardId together with
	/// gameSecretaryClothId.
	/// </summary>
	public int gameSecretaryFashionClothId = -99;
	public int guildBuffId = -99;
	public int gameCaptainCardId = -99;

	/// <summary>
	/// 阵型中的助理服装id
	/// </summary>
	public int gameSecretaryClothIdTeamA = -99;
	/// <summary>
	/// Team A values for the opposing side's assistant clothing, guild buff and captain. syncLineup
	/// does not set these.
	/// </summary>
	public int gameSecretaryFashionClothIdTeamA = -99;
	public int guildBuffIdTeamA = -99;
	public int gameCaptainCardIdTeamA = -99;

	/// <summary>
	/// 阵型中的助理服装id
	/// </summary>
	public int gameSecretaryClothIdTeamB = -99;
	/// <summary>
	/// Team B values, kept apart from the player's own game* copies in the same way.
	/// </summary>
	public int gameSecretaryFashionClothIdTeamB = -99;
	public int guildBuffIdTeamB = -99;
	public int gameCaptainCardIdTeamB = -99;
	/// <summary>
	/// 交换卡片的cardid
	/// </summary>
	public List<int> originalCardIds = new List<int>();
	/// <summary>
	/// 交换后的卡片的cardid
	/// </summary>
	public List<int> nowCardIds = new List<int>();
	/// <summary>
	/// 替换球员以后的数据
	/// </summary>
	public List<int> replacedCardIds = new List<int>();
	/// <summary>
	/// 每日自动刷新
	/// </summary>
	[CCAsyncResponse]
	public int refreshCurrencyShop = -99;
	/// <summary>
	/// 商店列表
	/// </summary>
	[CCAsyncResponse]
	public int[] shopList = new int[0];
	/// <summary>
	/// 按钮替换自动到下一个界面时间设定。备用
	/// </summary>
	public float shopBtnValue = 1.0f;
	/// <summary>
	/// 联赛级别	
	/// </summary>
	[CCAsyncResponse]
	public int leagueMatchLevel = -99;
	/// <summary>
	/// 联赛每日场次	
	/// </summary>
	[CCAsyncResponse]
	public int leagueMatchCount = -99;
	/// <summary>
	/// 刷新货币
	/// </summary>
	[CCAsyncResponse]
	public int refreshCurrencyArena = -99;
	/// <summary>
	/// 战术大师货币
	/// </summary>
	[CCAsyncResponse]
	public int myTacticianCurrency = -99;
	/// <summary>
	/// 下次可以发起挑战时间
	/// </summary>
	[CCAsyncResponse]
	public DateTime resetChallengeTime = CCObj.default_time;
	/// <summary>
	/// 当前轮次
	/// </summary>
	[CCAsyncResponse]
	public int myTacticianCurRound = -99;
	/// <summary>
	/// 当前轮次结束时间
	/// </summary>
	[CCAsyncResponse]
	public DateTime fightEndTime = CCObj.default_time;
	/// <summary>
	/// 本地化时联万，联万计时的本地时间.
	/// </summary>
	public DateTime localTime = CCObj.default_time;
	/// <summary>
	/// 我的战术大师认证编号
	/// </summary>
	[CCAsyncResponse]
	public	string myServer = string.Empty;
	
	/// <summary>
	/// 公会挑战的场地球队
	/// </summary>
	public int showTeamId = -99; 
	/// <summary>
	/// 精英赛剩余挑战次数
	/// </summary>
	[CCAsyncResponse]
	public int preCupMatchBuyTimes = -99;
	/// <summary>
	/// 精英赛总挑战次数
	/// </summary>
	[CCAsyncResponse]
	public	int preCupMatchTimes = -99;

	/// <summary>
	/// 精英赛开始时间
	/// <para>时间控制  精英赛到时间算挑战成功</para>
	/// </summary>
	public DateTime cupRaceTime = CCObj.default_time;
	/// <summary>
	/// 精英赛开始时间秒数
	/// <para>time's seconds</para>
	/// </summary>
	public int		cupRaceSeconds = -99;
	/// <summary>
	/// pkmatch 服务器生成的id.
	/// <para>1对1 显示的 id.用于选择卡片参加玩PK博幕的当前比赛场</para>
	/// </summary>
	public int matchId = -99;

	/// <summary>
	/// PK博幕等级
	/// </summary>
	public int pkMatchLevel = -99;
	/// <summary>
	/// pkMatch 调数据用的时间
	/// </summary>
	public DateTime lastRequestTime = CCObj.default_time;

	/// <summary>
	/// Keys are clubId and areaId joined with an underscore, for example "42_3", and each maps to a
	/// world rank. SetWorldRankNumDic fills it and GetWorldRankNum reads it.
	/// </summary>
	private Dictionary<string, int> worldRankNumDic = new Dictionary<string, int>();

	/// <summary>
	/// 弹幕信息
	/// </summary>
	public List<BrrrageInfo> barrage = new List<BrrrageInfo>();
	/// <summary>
	/// 联赛广播计时开始时间.
	/// </summary>
	public DateTime	barrageTime = CCObj.default_time;
	/// <summary>
	/// 联赛广播计时秒数.
	/// </summary>
	public int barrageSeconds = -99;
	/// <summary>
	/// 货币的联赛弹幕
	/// </summary>
	public List<BrrrageInfo> currencyBarrage = new List<BrrrageInfo>();
	/// <summary>
	/// 登录后返回的各种红点数据.
	/// </summary>
	public string pvpState = "";
	/// <summary>
	/// pvp需要的入口状态数据
	/// </summary>
	public string pvp_waitstate = "";
	/// <summary>
	/// 宝贝球衣ID
	/// </summary>
	public string babyJerseyId = "";
	/// <summary>
	/// topspeed最大次数.
	/// <para>跟随体力值恢复增长.</para>
	/// </summary>
	[CCAsyncResponse]
	public	int maxTopSpeedCount = -99;
	/// <summary>
	/// 今天已开启的次数
	/// <para>大于 maxTopSpeedCount 显示免费挑战.反之收费</para>
	/// </summary>
	[CCAsyncResponse]
	public	int	topspeedOpenTimes = -99;
	/// <summary>
	/// 禁言开始时间
	/// </summary>
	[CCAsyncResponse]
	public DateTime prohibitTalkStartTime = CCObj.default_time;

	/// <summary>
	/// 禁言结束时间
	/// </summary>
	[CCAsyncResponse]
	public DateTime prohibitTalkEndTime = CCObj.default_time;

	/// <summary>
	/// 服务器当前时间（用于禁言时间判断）
	/// </summary>
	[CCAsyncResponse]
	public	DateTime	serverNowTime = CCObj.default_time;
	/// <summary>
	/// 登录时间（用于禁言时间判断） v1.2.3禁言改正
	/// </summary>
	public DateTime loginTime = CCObj.default_time;
	/// <summary>
	/// CCIgnore marks these three as local only; none of them is touched by the methods here.
	/// </summary>
	[CCIgnore]
	public string lastOurTransId = "";
	[CCIgnore]
	public int lastBigMatchId = -1;
	[CCIgnore]
	public AsyncActivityEndTime asyncActivityEndTime = new AsyncActivityEndTime();
	/// <summary>
	/// 日榜单开始时间
	/// </summary>
	public string levelRankRewordStartTime = "";
	
	/// <summary>
	/// 日榜单结束时间
	/// </summary>
	public string levelRankRewordEndTime = "";
	/// <summary>
	/// 联赛赛季状态
	/// </summary>
	public int isLeagueSign = -99;
	/// <summary>
	/// 是否需要引导.
	/// </summary>
	[CCIgnore]
	public bool	HaveGuide = true;
	/// <summary>
	/// 点击卡片面板的时候判断.
	/// </summary>
	public int selectCardId = -99;
	/// <summary>
	/// Scratch dictionary and list reused by getSortedSoulStoneCards. Both are cleared at the start
	/// of each call, so their contents are valid only during that call.
	/// </summary>
	[CCIgnore]
	private Dictionary<int, Card> tempCardDic = new Dictionary<int, Card>();
	[CCIgnore]
	private List<Card> tempCardList = new List<Card>();
	
	/// <summary>
	/// Callbacks registered through addEventListener. invokeEventListeners runs them newest first
	/// and drops null entries.
	/// </summary>
	private List<Action> listenerList_ = new List<Action>();

	public PlayerClubData()
	{
		// route comes from a base class and names the server handler through which this object's
		// data is requested.
		this.route = "game.playerHandler.entryGame";
	}
	#region 扩展判断
	/// <summary>
	/// 判读是否Gm.
	/// <para>true 是, false 不是.</para>
	/// </summary>
	public bool isGM()
	{
		return true;
	}
	/// <summary>
	/// 分解当前获取的升级奖励.格式为(item,item,item,item).
	/// </summary>
	public string[] getiFirstLargess()
	{
		// Example: "(3,5,7)" loses its first and last characters to give "3,5,7", then splits into
		// three entries. "()" becomes "", and any string shorter than two characters gives an
		// empty array without splitting.
		string[] templarg = new string[0];
		string pay = this.paymentFirstLargess;
		if(pay.Length >= 2)
		{
			// The inner length is read from the field, but pay still equals the field at this
			// point, so it is the same as pay.Length.
			pay = pay.Substring(1,this.paymentFirstLargess.Length - 2);
			if(!pay.Equals(""))
			{
				templarg = pay.Split(',');
			}
		}
		return templarg;
	}
	#endregion

	#region 扩展属性 
	
	/// <summary>
	/// 时装Id 
	/// </summary>
	[CCAsyncResponse]
	public int		clothId
	{
		// Alias for the inherited jerseyId, so clothId and jerseyId always hold the same value.
		get{return jerseyId;	}	set{jerseyId = value;}
	}
	#endregion

	#region 用于logo处理时的获取id+Networth的数据.
	/// <summary>
	/// 获取原本的id.
	/// </summary>
	public int GetNormalIdByCardId(int cardId)
	{
		// The larger offset is tested first, because a system-rent id also exceeds rentIdAdds.
		// With the defaults 10000 and 20000: 20005 gives 5, 10005 gives 5, and 10000 stays 10000
		// because both tests are strict.
		if (cardId > sysRentIdAdds)
		{
			return cardId - sysRentIdAdds;
		}
		else if (cardId > rentIdAdds)
		{
			return cardId - rentIdAdds;
		}
		return cardId;
	}

	/// <summary>
	/// 判断是否是联万卡.
	/// </summary>
	public bool isRentCardId(int cardId)
	{
		// Also true for system-rent ids, since any id above sysRentIdAdds is above rentIdAdds too.
		// Use isSysRentCardId to tell the two kinds apart.
		if (cardId > rentIdAdds)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True only for ids strictly above sysRentIdAdds, which is 20000 by default.
	/// </summary>
	public bool isSysRentCardId(int cardId)
	{
		if (cardId > sysRentIdAdds)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// The parameter hides the rentCards field, and ids are compared raw, so 10005 and 5 count as
	/// different cards here.
	/// </summary>
	public bool rentCardsContains(Card[] rentCards ,int cardId)
	{
		bool isContains = false;
		if (rentCards != null)
		{
			for (int i = 0; i < rentCards.Length; i++)
			{
				if (cardId == rentCards[i].id)
				{
					isContains = true;
					break;
				}
			}
		}
		return isContains;
	}

	/// <summary>
	/// Returns the first card in the given array whose raw id equals cardId, or null when the array
	/// is null or has no match.
	/// </summary>
	public Card GetRentCardById(Card[] rentCards, int cardId)
	{
		if (rentCards != null)
		{
			for (int i = 0; i < rentCards.Length; i++)
			{
				if (cardId == rentCards[i].id)
				{
					return rentCards[i];
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Builds rentCards from the entries of cards whose id equals a borrowCardId, in
	/// borrowCardInfos order. A borrowed id missing from cards is skipped. When either array is
	/// null, rentCards keeps its old value.
	/// </summary>
	public void SetRentCardsByBorrowCardInfo()
	{
		if (cards != null && borrowCardInfos != null)
		{
			List<Card> tempList = new List<Card> ();
			for(int rentIndex = 0 , rentCount = borrowCardInfos.Length; rentIndex < rentCount; rentIndex++)
			{
				for(int index = 0,count = cards.Length;index<count;index++)
				{
					if(cards[index].id == borrowCardInfos[rentIndex].borrowCardId)
					{
						tempList.Add(cards[index]);
						break;
					}
				}

			}
			this.rentCards = tempList.ToArray();
		}
	}

	/// <summary>
	/// Owned cards always survive. A card in the rent range survives only if some borrowCardInfos
	/// entry names its id, so with borrowCardInfos null every borrowed card is dropped. There is no
	/// break, so a card named twice in borrowCardInfos is added twice.
	/// </summary>
	public void RefreshCardsByBorrowCardInfo()
	{
		if (cards != null)
		{
			List<Card> tempList = new List<Card> ();
			for(int index = 0,count = cards.Length;index < count;index++)
			{
				if(!isRentCardId(cards[index].id))
				{
					tempList.Add(cards[index]);
				}else if(borrowCardInfos!=null)
				{
					for (int i = 0, e = borrowCardInfos.Length; i < e; i++)
					{
						if (cards[index].id == borrowCardInfos[i].borrowCardId)
						{
							tempList.Add(cards[index]);
						}
					}
				}
			}
			this.cards = tempList.ToArray();
		}
	}

	//获取包括联赛工会借的卡片在内的所有卡片，以及比赛不死卡（在俱乐部显示为持有），。
	public TotalCards[] GetEnemyRentTotalCards(TotalCards[] totalCards ,Card[] rentCards)
	{
		// totalCards must not be null when rentCards is given. Each rent card's id has its offset
		// removed, and a synthetic AlreadyGet record is added when that id is missing from the
		// input. The lookup checks only the original input, so two rent cards with the same base
		// id both get a record. With rentCards null, the input array itself is returned.
		if (rentCards != null)
		{
			List<TotalCards> tempTotalCards = totalCards.ToList();
			for (int i = 0,count = rentCards.Length; i < count; i++)
			{
				int cardId = GetNormalIdByCardId (rentCards [i].id);
				if (GetEnemyTotalCardById (totalCards, cardId) == null)
				{
					TotalCards tempTotalCard = new TotalCards ();
					tempTotalCard.cardId = cardId;
					tempTotalCard.state = TotalAllCardsGetDiamond.AlreadyGet;
					tempTotalCards.Add (tempTotalCard);
				}
			}
			return tempTotalCards.ToArray ();
		}
		return totalCards;
	}
	/// <summary>
	/// 获取敌对对手的矩阵卡片卡片
	/// </summary>
	/// <returns>The enemy total card by identifier.</returns>
	/// <param name="totalCards_">Total cards.</param>
	/// <param name="cardId">Card identifier.</param>
	public TotalCards GetEnemyTotalCardById(TotalCards[] totalCards_, int cardId)
	{
		// Linear search on cardId that returns the first record or null. totalCards_ must not be
		// null.
		for (int index = 0, count = totalCards_.Length; index < count; index++)
		{
			if (totalCards_[index].cardId == cardId)
			{
				return totalCards_[index];
			}
		}
		return null;
	}

	//获取包括联赛工会借的卡片在内的所有卡片，以及比赛不死卡（在俱乐部显示为持有），。
	public TotalCards[] GetRentTotalCards(TotalCards[] totalCards, LineupMatchType matchyType = LineupMatchType.None)
	{
		// The borrowed cards come from the global club, and the presence check uses
		// GetTotalCardById, which searches this.totalCards rather than the totalCards argument.
		// matchyType is passed on, but GetRentCards does not use it.
		Card[] rentCards = GM.current.playerClub.GetRentCards(matchyType);
		if (rentCards != null)
		{
			List<TotalCards> tempTotalCards = totalCards.ToList();
			for (int i = 0,count = rentCards.Length; i < count; i++)
			{
				int cardId = GetNormalIdByCardId (rentCards [i].id);
				if (GetTotalCardById (cardId) == null)
				{
					TotalCards tempTotalCard = new TotalCards ();
					tempTotalCard.cardId = cardId;
					tempTotalCard.state = TotalAllCardsGetDiamond.AlreadyGet;
					tempTotalCards.Add (tempTotalCard);
				}
			}
			return tempTotalCards.ToArray ();
		}
		return totalCards;
	}

	/// <summary>
	/// Gets the total card by identifier.
	/// </summary>
	/// <returns>The total card by identifier.</returns>
	/// <param name="cardId">Card identifier.</param>
	public TotalCards GetTotalCardById(int cardId)
	{
		// Linear search on this.totalCards, which must not be null; returns null when no record
		// has that cardId.
		for (int index = 0, count = totalCards.Length; index < count; index++)
		{
			if (totalCards[index].cardId == cardId)
			{
				return totalCards[index];
			}
		}
		return null;
	}

	/// <summary>
	/// 获取应该删除的借来的卡
	/// </summary>
	/// <returns>The delect rent card identifies.</returns>
	public int[] GetDelectRentCardIds(Card[] rentCards, BorrowCardInfo[] borrowCardInfos)
	{
		// Returns the ids of the local rent cards that no borrowCardInfos entry names any more,
		// that is, borrowed cards that have since been returned. Either input being null gives an
		// empty array.
		List<int> tempCardIds = new List<int> ();
		if (rentCards != null && borrowCardInfos != null)
		{
			for (int rentIndex = 0 , rentCount = rentCards.Length; rentIndex < rentCount; rentIndex++)
			{
				bool isContains = false;
				for(int index = 0 , count = borrowCardInfos.Length; index < count; index++)
				{
					if (rentCards[rentIndex].id == borrowCardInfos[index].borrowCardId)
					{
						isContains = true;
						break;
					}
				}
				if (!isContains)
				{
					tempCardIds.Add (rentCards[rentIndex].id);
				}
			}
		}
		return tempCardIds.ToArray ();
	}

	/// <summary>
	/// 根据id删除卡片（删除不死卡片与外援）
	/// </summary>
	/// <returns>The rent card.</returns>
	/// <param name="cardIds">Card identifiers.</param>
	public Card[] DeleteRentCard(int[] cardIds)
	{
		// Only cards that are both listed and above rentIdAdds are removed. An owned card whose id
		// appears in cardIds stays. The removed cards are returned; a null list returns null and
		// leaves cards untouched.
		if (cardIds == null)
		{
			return null;
		}
		List<Card> tempCards = new List<Card> ();
		List<Card> deleteCards = new List<Card> ();
		for(int index = cards.Length,i = 0;i<index;i++)
		{
			if(cardIds.Contains(cards[i].id) && cards[i].id > rentIdAdds)
			{
				deleteCards.Add (cards [i]);
				continue;
			}
			tempCards.Add(cards[i]);
		}
		cards = tempCards.ToArray ();
		// Refreshes the game* copies, including gameLendCardIds, from the reduced card list so
		// match data no longer lists the removed cards.
		syncLineup ();
		return deleteCards.ToArray ();
	}

	/// <summary>
	/// 获取本地联万卡（自己借别人的卡）(与俱乐部自己拥有的卡相同的情况)
	/// </summary>
	/// <returns><c>true</c>, if borrowed same card was ised, <c>false</c> otherwise.</returns>
	/// <param name="cardId">Card identifier.</param>
	public bool isBorrowedSameCard(int cardId)
	{
		// Both ids lose their rent offset before the compare, so a borrowed 10005 matches an owned
		// card 5.
		if (borrowCardInfos != null)
		{
			for (int index = 0, count = borrowCardInfos.Length; index < count; index++)
			{
				if (GetNormalIdByCardId(borrowCardInfos[index].borrowCardId) == GetNormalIdByCardId(cardId))
				{
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Result is the borrow record's societyAskTime plus leaseCardTime milliseconds. With no borrow
	/// list or no matching record, the current server time is returned, so callers see the ask as
	/// due now.
	/// </summary>
	public DateTime GetNextSocietyAskTime(int  rentCardId)
	{
		if (borrowCardInfos != null)
		{
			for (int index = 0, count = borrowCardInfos.Length; index < count; index++)
			{
				if (borrowCardInfos[index].borrowCardId ==rentCardId)
				{
					return borrowCardInfos[index].societyAskTime.AddMilliseconds(leaseCardTime);
				}
			}
		}
		return serverCurrentTime;
	}

	public bool canAsk
	{
		get
		{
			// A null borrow list always allows asking. Otherwise the count must be strictly below
			// borrowMaxCount; with a limit of 3, two borrowed cards allow one more ask.
			return borrowCardInfos == null || borrowCardInfos.Length < borrowMaxCount;
		}
	}


	/// <summary>
	/// 获取对应页数显示的公会数据
	/// </summary>
	/// <param name="page">Page.</param>
	public Society[] societysOfPage(int page)
	{
		// Pages hold 20 entries, so page 0 covers indices 0 to 19 and page 2 covers 40 to 59. A
		// page past the end, or a negative page, returns an empty array. societys must not be
		// null.
		int sumCount = 20;
		int first = sumCount * page;
		int end = sumCount * (page + 1);
		int allLength = societys.Length;
		List<Society> list = new List<Society> ();
		for (int i = 0; i < allLength; i++)
		{
			if (i >= first && i < end)
			{
				list.Add (societys [i]);
			}
		}
		return list.ToArray ();
	}

	/// <summary>
	/// 修复客户端证件场数显示问题.
	/// </summary>
	/// <returns>The society club.</returns>
	public SocietyClub[] GetSocietyClub(SocietyClub[] clubs)
	{
		// Sets haveWorldRank in place to 0 when worldRank is 0 and to 1 otherwise, then returns
		// the same array instance.
		if (clubs == null)
		{
			return null;
		}
		for(int i = clubs.Length,j = 0;j<i;j++)
		{
			if(clubs[j].worldRank== 0)
			{
				clubs[j].haveWorldRank = 0;
			}else
			{
				clubs[j].haveWorldRank = 1;
			}
		}
		return clubs;
	}

	/// <summary>
	/// 战术学院是否开启.
	/// <para>(游戏查询的结果是否等于三章 before is medal)</para>
	/// </summary>
	/// <returns><c>true</c>, if pass training was gotten, <c>false</c> otherwise.</returns>
	public bool getIsPassTraining()
	{
		// Reads the global club's level rather than this instance's. Level 30 or more counts as
		// passed.
		if (GM.current.playerClub.level >= 30) 
		{
			return true;
		} 
		else 
		{
			return false;
		}
	}

	/// <summary>
	/// 性能：是否能够重置. 1能,0不能.
	/// </summary>
	/// <returns><c>true</c>, if reset state was gotten, <c>false</c> otherwise.</returns>
	public bool getResetState()
	{
		// Only a resetState of exactly 1 returns true, so the -99 start value and 0 both mean no
		// reset.
		if(resetState == 1)
		{
			return true;
		}else
		{
			return false;
		}
	}

	public int haveSocietyTaskNum
	{
		get
		{
			// Returns 0 when the list is null. Otherwise it counts tasks whose state, as an int,
			// is below 3.
			if(taskSocietyDailys == null)return 0;
			int unrewardedCount = 0;
			for(int i = 0;i < taskSocietyDailys.Length;i++)
			{
				if((int)taskSocietyDailys[i].state < 3)
				{
					unrewardedCount++;
				}
			}
			return unrewardedCount;
		}
	}

	/// <summary>
	/// 公会任务数组进行排序，红点顺序排序
	/// </summary>
	public SocietyTask[]  SortSocietyTask()
	{
		// Sorts society.societyTasks in place with a pairwise exchange sort and returns that same
		// array. Both society and taskSocietyDailys must be non-null, because each comparison
		// looks up each task's club record with FirstOrDefault.
		SocietyTask temp;
		SocietyTaskRule[] allRules = CCEntityFactory.createBySource<SocietyTaskRule>();
		int count = society.societyTasks.Length;
		for( int i = 0; i < count -1; i++ )
		{
			for( int j = i+1; j < count; j++)
			{
				TaskSocietyDaily tempI = taskSocietyDailys.FirstOrDefault(a => a.taskId == society.societyTasks[i].taskId);
				TaskSocietyDaily tempJ = taskSocietyDailys.FirstOrDefault(a => a.taskId == society.societyTasks[j].taskId);
				int stateI  = GetSortState(society.societyTasks[i],tempI);
				int stateJ = GetSortState(society.societyTasks[j],tempJ);
				
				// A lower GetSortState value moves to the front. Example: states [3,0,1]. With
				// i=0, 3>0 swaps to [0,3,1]; with i=1, 3>1 swaps to [0,1,3].
				bool isSwitch = stateI > stateJ;
				if(stateI == stateJ)
				{
					SocietyTaskRule tempISR = allRules.FirstOrDefault(a => a.id == society.societyTasks[i].taskId);
					SocietyTaskRule tempJSR = allRules.FirstOrDefault(a => a.id == society.societyTasks[j].taskId);
					// On equal states the task with the higher taskQuality goes first. If either
					// rule row is missing, the pair stays where it is.
					isSwitch = tempISR != null && tempJSR != null && tempISR.taskQuality < tempJSR.taskQuality;
				}
				if(isSwitch)
				{
					temp = society.societyTasks[i];
					society.societyTasks[i] = society.societyTasks[j];
					society.societyTasks[j] = temp;
				}
			}
		}
		return society.societyTasks;
	}

	/// <summary>
	/// Gives the sort key used by SortSocietyTask: 0 when the club record is Receive or Complete, 1
	/// when it is UnReceive or missing, 2 when it is Rewarded, and 3 for a Completed task. Any
	/// other task state keeps its own int value.
	/// </summary>
	public int GetSortState(SocietyTask stask,TaskSocietyDaily taskSocietyDaily)
	{
		int state = (int)stask.state;
		switch(stask.state)
		{
			case SocietyTaskState.Uncompleted://先判断状态是否为1
				if(taskSocietyDaily == null)
				{
					state = 1;
				}else
				{
					switch(taskSocietyDaily.state)
					{
						case ClubSocietyTaskState.UnReceive://再判断玩家本地状态为0
							state = 1;
							break;
						case ClubSocietyTaskState.Receive:
						case ClubSocietyTaskState.Complete:
							state = 0;
							break;
						case ClubSocietyTaskState.Rewarded:
							state = 2;
							break;
					}
				}
				break;
			case SocietyTaskState.Completed:
				state = 3;
				break;
		}
		return state;
	}
	#endregion

	/// <summary>
	/// 发过红包的clubId保存重置
	/// </summary>
	public void ResetRedPackIDs() 
	{
		if (hadShowRedPackIDs == null)
		{
			// Created on first use; later calls clear the same list, so holders of the reference
			// see it emptied.
			hadShowRedPackIDs = new List<int>();
		}
		else 
		{
			hadShowRedPackIDs.Clear();
		}
	}
	/// <summary>
	/// 添加一个红包
	/// </summary>
	/// <param name="msg"></param>
	public void AddRedPack(RedPackMsg msg) 
	{
		// An id already present makes this a no-op. msg must not be null: with a null msg the
		// guard is false and the next line dereferences it.
		if (this.redPacks != null && this.redPacks.Length > 0 && msg != null && this.redPacks.FirstOrDefault(a => a.id == msg.redPackId) != null) 
		{
			return;			
		}
		RedPack pack = new RedPack();
		pack.id = msg.redPackId;
		pack.state = msg.state;
		pack.clubState = msg.clubState;
		pack.content = msg.word;

		// The array is rebuilt through a list, so redPacks gets a new array instance on every add.
		List<RedPack> redList = this.redPacks != null ? this.redPacks.ToList() : new List<RedPack>();
		redList.Add(pack);
		this.redPacks = redList.ToArray();
	}
	/// <summary>
	/// 移除一个红包
	/// </summary>
	/// <param name="redPackId"></param>
	public void RemoveRedPack(int redPackId) 
	{
		if (this.redPacks == null || this.redPacks.Length <= 0) 
		{
			return;
		}
		// Only the first pack with that id is removed; a null or empty array, or an unknown id,
		// leaves redPacks unchanged.
		var temp = this.redPacks.FirstOrDefault(a => a.id == redPackId);
		if (temp == null) 
		{
			return;
		}
		List<RedPack> redList = this.redPacks.ToList();
		redList.Remove(temp);
		this.redPacks = redList.ToArray();
	}

	#region 助理服装接口
	/// <summary>
	/// 如果助理的服装id不为默认时，才加载模型.
	/// </summary>
	/// <value><c>true</c> if can load assistant jersey model; otherwise, <c>false</c>.</value>
	public bool CanLoadAssistantJerseyModel
	{
		get 
		{
			// Returns false only when both clothing ids are negative. An id of 0 passes here,
			// while GetWearAssistantJersey needs an id above 0.
			if ( ( secretaryFashionClothId < 0  && secretaryClothId < 0 ) )
			{
				return false;
			}
			return true;
		}
	}
	/// <summary>
	/// 当前穿戴的助理服装.
	/// </summary>
	/// <value></value>
	public AssistantJersey GetWearAssistantJersey
	{
		get 
		{
			//修改后只使用fashionValue
			if( secretaryFashionClothId > 0 && clothesState == 1)
			{
				// Fashion clothing wins when its id is positive and clothesState is 1. Otherwise
				// the plain cloth is used when its id is positive; when neither holds, the result
				// is null.
				return CCEntityFactory.createBySource<AssistantJerseyFashion>().FirstOrDefault(a => a.id == secretaryFashionClothId);
			}
			else if (secretaryClothId > 0)
			{
				return CCEntityFactory.createBySource<AssistantJersey>().FirstOrDefault(a => a.id == secretaryClothId);
			}
			return null;
		}
	}

	/// <summary>
	/// 如果助理的服装id不为默认时，才加载模型.
	/// </summary>
	/// <value><c>true</c> if can load assistant jersey model; otherwise, <c>false</c>.</value>
	public bool CanLoadAssistantJerseyModelById(int secretaryClothId_,int secretaryFashionClothId_)
	{
		// Same test as CanLoadAssistantJerseyModel, but on ids passed in, so it can be used for
		// another club's assistant.
		if ( ( secretaryFashionClothId_ < 0  && secretaryClothId_ < 0 ) )
		{
			return false;
		}
		return true;
	}
	/// <summary>
	/// 根据id获取穿戴的助理服装.
	/// </summary>
	/// <value></value>
	public AssistantJersey GetWearAssistantJerseyById(int secretaryClothId_,int secretaryFashionClothId_,int clothesState_)
	{
		//修改后只使用fashionValue
		if( secretaryFashionClothId_ > 0 && clothesState_ == 1)
		{
			// Same choice as GetWearAssistantJersey, driven by arguments: the fashion id with
			// state 1 first, then the plain cloth id, else null.
			return CCEntityFactory.createBySource<AssistantJerseyFashion>().FirstOrDefault(a => a.id == secretaryFashionClothId_);
		}
		else if (secretaryClothId_ > 0)
		{
			return CCEntityFactory.createBySource<AssistantJersey>().FirstOrDefault(a => a.id == secretaryClothId_);
		}
		return null;

	}

	/// <summary>
	/// 根据id获取助理服装.
	/// </summary>
	public AssistantJersey GetAssistantJersey(int id)
	{
		// Direct factory lookup by id, without the positive-id checks of the methods above.
		return CCEntityFactory.create<AssistantJersey>(id);
	}
	#endregion
	/// <summary>
	/// Career开启与否 responese.
	/// </summary>
	/// <returns><c>true</c>, if career open was ised, <c>false</c> otherwise.</returns>
	/// <param name="careerId">Career identifier.</param>
	public bool isCareerOpen(int careerId)
	{
		// Stages up to one past the cleared stage are open. With career = 5, ids 1 to 6 return
		// true.
		return careerId <= career + 1;
	}

	/// <summary>
	/// 获得当前应该打开到的大赛区
	/// </summary>
	public int getCurrentOpenCareerBigId()
	{
		// Career 0 goes to area 1. Otherwise the area of the next stage (career + 1) is used,
		// falling back to the current stage's area when there is no next row. The current stage
		// must exist in the table, or the final lookup returns null and throws.
		if (career == 0)
		{
			return 1;
		}
		if (careerSmall_ == null)
		{
			careerSmall_ = CCEntityFactory.createBySource<CareerSmall>();
		}
		CareerSmall c = careerSmall_.FirstOrDefault(a => a.id == career + 1);
		if (c != null)
		{
			return c.careerBigId;
		}
		return careerSmall_.FirstOrDefault(a => a.id == career).careerBigId;
	}
	/// <summary>
	/// 精英赛是否开放
	/// <para>不开启 false; 开启 true</para>
	/// </summary>
	public bool isEliteCareerOpen(int eliteCareerId)
	{
		// Same rule for the elite line: ids up to eliteCareer + 1 are open.
		return eliteCareerId <= eliteCareer + 1;
	}
	/// <summary>
	/// 得到当前应该打开到的大赛区编号
	/// </summary>
	public int getCurrentOpenEliteCareerBigId()
	{
		// Mirrors getCurrentOpenCareerBigId on the elite table: 0 gives 1, then the next stage's
		// area, then the current stage's area.
		if (eliteCareer == 0)
		{
			return 1;
		}
		
		if (eliteCareerSmall_ == null)
		{
			eliteCareerSmall_ = CCEntityFactory.createBySource<EliteCareerSmall>();
		}
		
		EliteCareerSmall e = eliteCareerSmall_.FirstOrDefault(a => a.id == eliteCareer + 1);
		if (e != null)
		{
			return e.eliteCareerBigId;
		}
		
		return eliteCareerSmall_.FirstOrDefault(a => a.id == eliteCareer).eliteCareerBigId;
	}
	
	public bool checkEnemyCardStartingOK(Card[] cards, int[] cardStartingIds)
	{
		bool isTrue = true;
		// Both arrays need at least 11 entries; 10 cards or 10 starting ids fail at once. After
		// that, every starting id must match a card id.
		if (cards.Length <= 10 || cardStartingIds.Length <= 10)
		{
			return false;
		}
		for (int i = 0; i < cardStartingIds.Length; i++)
		{
			if (cards.FirstOrDefault(a => a.id == cardStartingIds[i]) == null)
			{
				isTrue = false;
				break;
			}
		}
		return isTrue;
	}
	
	/// <summary>
	/// 联赛时对阵型id和卡片id的匹配检测.
	/// </summary>
	public bool checkCardStartingOK()
	{
		bool isTrue = true;
		// Checks the global club's lineup and cards, not this instance's. An empty starting list
		// passes.
		for (int i = 0; i < GM.current.playerClub.lineup.cardStartingIds.Length; i++)
		{
			if (GM.current.playerClub.cards.FirstOrDefault(a => a.id == GM.current.playerClub.lineup.cardStartingIds[i]) == null)
			{
				isTrue = false;
				break;
			}
		}
		return isTrue;
	}
	/// <summary>
	/// 判断比赛是否过大会产生误解,是否显示交换球员提示
	/// </summary>
	public bool getMatchItemInfo 
	{
		get
		{
			if (matchItems == null) 
			{
				return true;
			}
			else 
			{
				for (int i = 0; i < matchItems.Length; i++) 
				{
					// The gap is truncated to whole seconds. Any item whose timer is more than 600
					// seconds after the server time makes the result false. A null list, or items
					// all within 600 seconds, give true.
					if((int)(matchItems[i].timer - GM.current.playerClub.serverCurrentTime).TotalSeconds > 600)
					{
						return false;
					}
				}
				return true;
			}
		}
	}
	/// <summary>
	/// 十连抽打开才会执行代码来判断，是否包含首次抽卡id，包含则首充打折数值清零.
	/// </summary>
	public bool isFirstDrawListContains
	{
		get
		{
			// True when firstDrawList holds firstDiscountedDrawID, which defaults to 17.
			return firstDrawList.Contains(firstDiscountedDrawID);
		}
	}
	/// <summary>
	/// 是否已经弹出了打折窗口.
	/// </summary>
	/// <returns><c>true</c>, if discountendDraw was ised, <c>false</c> otherwise.</returns>
	/// <param name="id">Identifier.</param>
	public bool	isDiscountendDraw(int id)
	{
		// isDiscountAll short-circuits to true. Otherwise the result is true only when some step
		// has this rechargeId. Null steps give false.
		if (isDiscountAll)
		{
			return true;
		}
		else if (steps != null)
		{
			for (int	i = steps.Length,j = 0;j<i;j++)
			{
				if (steps[j].rechargeId == id)
				{
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// 获取折扣.
	/// </summary>
	/// <returns>The value.</returns>
	/// <param name="id">Identifier.</param>
	public int DiscountValue(int id)
	{
		// With no discount entry the result is 100. For example, a step with rechargeId 5 and
		// costCount 80 makes DiscountValue(5) return 80, and DiscountValue(6) return 100.
		if (isDiscountAll)
		{
			return discountAllCount;
		}
		else if (steps != null)
		{
			for (int i = steps.Length,j = 0;j<i;j++)
			{
				if (steps[j].rechargeId == id)
				{
					return steps[j].costCount;
				}
			}
		}
		return 100;
	}

	#region 同步服务器数据.
	#region replace the old whole
	/// <summary>
	/// 同步新手引导.
	/// </summary>
	[IFix.Core.IDTag(1)]
	public void syncGuideStates()
	{
		// Passing null selects the rebuild branch below, which rebuilds guideStates from the table
		// and keeps the known states.
		this.syncGuideStates(null);
	}
	/// <summary>
	/// 如果是服务器数据，则直接替换也可，如果是客户端请求后的反馈，建议逐个替换.
	/// copy data to this.guideStates from 'parameter guides'
	/// </summary>
	/// <param name="guides">Guides.</param>
	[IFix.Core.IDTag(0)]
	public void syncGuideStates(GuideState[] guides)
	{
		// With guides given, only the states of ids already cached are updated. New ids are
		// ignored, and nothing happens while guideStates is null.
		if(guides != null)
		{
			if (this.guideStates != null)
			{
				for (int index = 0; index < guides.Length; index++)
				{
					GuideState guide = guides[index];
					GuideState g = this.guideStates.FirstOrDefault(a => a.id == guide.id);
					if(g != null)
					{
						g.state = guide.state;
					}
				}
			}
		}else
		{
			if (this.guideStates != null)
			{
				// Rebuild branch: every table row starts at state 0 and then takes the cached
				// state for its id. Cached ids missing from the table are dropped, and new table
				// rows stay at 0.
				GuideState[] temp = CCEntityFactory.createBySource<GuideState>();
				for(int i = 0; i < temp.Length; i++)
				{
					temp[i].state = 0;
				}
				for (int index = 0; index < this.guideStates.Length; index++)
				{
					GuideState guide = this.guideStates[index];
					GuideState g = temp.FirstOrDefault(a => a.id == guide.id);
					if(g != null)
					{
						g.state = guide.state;
					}
				}
				this.guideStates = temp;
			}
		}
	}

	/// <summary>
	/// 清空itemsCache缓存数据.
	/// </summary>
	[IFix.Core.IDTag(1)]
	public void syncItems()
	{
		// Removes the cached ConsumeItem and ConsumeItemDebris factory data before the null branch
		// of syncItems recreates every item through the factory.
		CCEntityFactory.removeChache<ConsumeItem>();
		CCEntityFactory.removeChache<ConsumeItemDebris>();
		this.syncItems(null);
	}
	/// <summary>
	/// 如果是服务器数据，则直接替换也可，如果是客户端请求后的反馈，建议逐个替换.
	/// </summary>
	/// <param name="items">Items.</param>
	[IFix.Core.IDTag(0)]
	public void syncItems(Item[] items)
	{
		if(items != null)
		{
			// Merge branch. Incoming items are matched by id and type; new entries are put in
			// front of the existing ones. While this.items is null, the incoming array is ignored
			// entirely.
			List<Item> sync = new List<Item>();
			if (this.items != null)
			{
				List<Item> deel = this.items.ToList();
				for (int index = 0; index < items.Length; index++)
				{
					Item newItem = items[index];
					string	fullClassName = newItem.type.ToString ();//获取当前资源类名.
					Item item = deel.FirstOrDefault(a => a.id == newItem.id && a.type == newItem.type);
					//如果在缓存中有数据，则替换缓存中number，否则生成新的对象在缓存中.
					if(item != null && Type.GetType(fullClassName) == item.GetType ())//是否含有该类资源
					{
						// -99 in a response means the count was not sent, so the cached number is
						// kept.
						if(newItem.number != -99)
						{
							item.number = newItem.number;
						}
					}else
					{
						Item i = CCEntityFactory.create((ClassType)newItem.type, (int)newItem.id) as Item;
						i.number = newItem.number;
						sync.Add(i);
					}
				}
				sync.AddRange(deel);
				this.items = sync.ToArray();
			}
		}else if (this.items != null)
		{
			// Rebuild branch: each item is recreated through the factory by type and id, and only
			// number and isLock are copied over.
			List<Item> temp = new List<Item>();
			for(int i = 0;i < this.items.Length; i++)
			{
				Item ii = this.items[i];
				Item item = CCEntityFactory.create((ClassType)ii.type, (int)ii.id) as Item;
				item.number = ii.number;
				item.isLock = ii.isLock;
				temp.Add(item);
			}
			this.items = temp.ToArray();
		}
	}
	/// <summary>
	/// 清空免费穿戴缓存数据.
	/// </summary>
	[IFix.Core.IDTag(1)]
	public void syncFreeArmor()
	{
		// Null selects the rebuild branch of syncFreeArmor, which recreates each cached entry.
		this.syncFreeArmor(null);
	}
	/// <summary>
	/// 如果是服务器数据，则直接替换也可，如果是客户端请求后的反馈，建议逐个替换.
	/// </summary>
	/// <param name="freeArmorsList">Items.</param>
	[IFix.Core.IDTag(0)]
	public void syncFreeArmor(FreeArmor[] freeArmorsList)
	{
		// Unlike syncItems, this merges even when freeArmors is null, by starting from an empty
		// list. Matching uses id plus itemType, and new entries go in front of the old ones.
		if(freeArmorsList != null)
		{
			List<FreeArmor> sync = new List<FreeArmor>();
			List<FreeArmor> deel = new List<FreeArmor>();
			if (this.freeArmors != null)
			{
				deel = this.freeArmors.ToList();
			}
			for (int index = 0; index < freeArmorsList.Length; index++)
			{
				FreeArmor newFreeArmor = freeArmorsList[index];
				string	fullClassName = newFreeArmor.itemType.ToString ();//获取当前资源类名.
				FreeArmor item = deel.FirstOrDefault(a => a.id == newFreeArmor.id && a.itemType == newFreeArmor.itemType);
				//如果在缓存中有数据，则替换缓存中number，否则生成新的对象在缓存中.
				if(item != null && Type.GetType(fullClassName) == item.GetType ())//是否含有该类资源
				{
					// A number of -99 keeps the cached count, and a null extra keeps the cached
					// extra data.
					if(newFreeArmor.number != -99)
					{
						item.number = newFreeArmor.number;
					}
					if(newFreeArmor.extra != null)
					{
						item.extra = newFreeArmor.extra;
					}
				}else
				{
					// Built from the factory entry for itemType and itemId, then given this
					// record's own id, count and extra.
					FreeArmor i = (CCEntityFactory.create((ClassType)newFreeArmor.itemType, (int)newFreeArmor.itemId) as FreeArmor).ShallowCopy();
					i.number = newFreeArmor.number;
					i.id = newFreeArmor.id;
					i.itemId = newFreeArmor.itemId;
					i.extra = newFreeArmor.extra;
					sync.Add(i);
				}
			}
			sync.AddRange(deel);
			freeArmors = sync.ToArray();
		}
		else if (freeArmors != null)
		{
			// Rebuild branch: each entry is recreated through the factory and keeps its id,
			// itemId, number and extra.
			List<FreeArmor> temp = new List<FreeArmor>();
			for(int i = 0;i < this.freeArmors.Length; i++)
			{
				FreeArmor ii = this.freeArmors[i];
				FreeArmor item = (CCEntityFactory.create((ClassType)ii.itemType, (int)ii.itemId) as FreeArmor).ShallowCopy();
				item.number = ii.number;
				item.id = ii.id;
				item.itemId = ii.itemId;
				item.extra = ii.extra;
				temp.Add(item);
			}
			this.freeArmors = temp.ToArray();
		}
	}

	/// <summary>
	/// 如果是服务器数据，则直接替换也可，如果是客户端请求后的反馈，建议逐个替换.
	/// </summary>
	public void syncLineup()
	{
		// Copies the club's live settings into the game* fields a match reads. cards must not be
		// null. Guests read lineupGuest, and everyone else reads lineup.
		gameSecretaryClothId = secretaryClothId;
		gameSecretaryFashionClothId = secretaryFashionClothId;
		gameLotBuffInfo = lotsBuff;
		guildBuffId = guildSecretaryClothId;
		gameTotalCardList = totalCards;
		// Where and ToArray never return null, so gameLendCardIds gets the borrowed cards, or an
		// empty array when there are none.
		Card[] temp = cards.Where (a => a.id > rentIdAdds).ToArray ();
		if (temp != null)
		{
			gameLendCardIds = temp;
		}
		else
		{
			gameLendCardIds = null;
		}
		gameformationBuffs = formationBuffs;
		gameformationArray = formationArray;
		if (formationBuffs != null)
		{
			if(isGuest)
			{
				// The formation buff is the first one whose formationId equals the active lineup's
				// formation. It is null when none matches.
				gameFormationBuff = formationBuffs.FirstOrDefault (a => a.formationId == lineupGuest.formationId);
			}else
			{
				gameFormationBuff = formationBuffs.FirstOrDefault (a => a.formationId == lineup.formationId);
			}
		}else
		{
			gameFormationBuff = null;
		}
		if(isGuest)
		{
			gameCaptainCardId = lineupGuest.captainCardId;//可以放在 formationBuffs 之前,本地数据.
			this.gameCardStartingIds = this.lineupGuest.cardStartingIds;
		}else
		{
			gameCaptainCardId = lineup.captainCardId;
			this.gameCardStartingIds = this.lineup.cardStartingIds;
		}
	}

	/// <summary>
	/// 加载buff数据, 更新公会buff.
	/// </summary>
	public void LoadBuffData()
	{
		// Only unexpired Guild buffs count. Each one sets guildSecretaryClothId and re-runs
		// syncLineup so guildBuffId follows; with several such buffs the last one in the array
		// wins.
		if (buffList == null || buffList.Length == 0)
		{
			return;
		}
		for (int index = buffList.Length, i = 0; i < index; i++)
		{
			BuffListInfo buffInfo = buffList[i];
			if (buffInfo.endTime > serverCurrentTime)
			{
				BuffType buffType = buffInfo.type;
				if (buffType == BuffType.Guild)
				{
					guildSecretaryClothId = buffInfo.id;
					syncLineup();//更新Player的助教类阵型id数据.
				}
			}
		}
	}


	/// <summary>
	/// Res the state of the set tacticiam card fetter.
	/// <para>設置卡牌默契和卡牌錯位的显示 </para>
	/// </summary>
	public void resetTacticianCardFetter(TotalCards[] totalCardss, Card[] cardss)
	{
		// For each card, armor and tactician fetters are computed first, and abilityValue is then
		// taken from abilityValueZhanShu. Each card object in cardss is changed in place.
		TotalCards[] allTotalCards = totalCardss;
		for(int i = 0; i < cardss.Length; i++)
		{
			Card card = cardss[i];	
			card.calArmor ();
			card.isOnTacticianFetterAll (allTotalCards);
			card.abilityValue = card.abilityValueZhanShu;
		}
	}
	#endregion

	#region 请求背包数据封装
	/// <summary>
	/// 按种类来返回背包所有道具.
	/// </summary>
	public Item[] getSortedItems(BagItemType bagItemType)
	{
		List<Item> items = new List<Item>();
		if(this.items != null)
		{
			// Walks the array backwards, so the result is in reverse stored order, not sorted.
			// Items with number 0 are left out.
			for (int index = this.items.Length - 1; index >= 0; index--)
			{
				Item item = this.items[index];
				if(item.number!=0)
				{
					ClassType ItemType = item.type;
					// ItemBagItem collects armor, consumables and design scrolls. Any other bag
					// type collects the debris kinds, soul stones and FetterLevelUpDebris.
					if (bagItemType == BagItemType.ItemBagItem)
					{
						if (ItemType  == ClassType.Armor|| ItemType == ClassType.ConsumeItem || 
						    ItemType == ClassType.DesignScroll)
						{
							items.Add (item);
						}
					} 
					else 
					{
						if (ItemType == ClassType.ArmorDebris || ItemType == ClassType.ConsumeItemDebris ||
						    ItemType == ClassType.DesignScrollDebris || ItemType == ClassType.CardSoulStone||
							ItemType == ClassType.FetterLevelUpDebris)
						{
							items.Add (item);
						}
					}
				}
			}
		}
		return items.ToArray ();
	}
	#endregion
	/// <summary>
	/// 搜索到道具.
	/// <para>精英赛战术学院类型: 球探抽卡类型: 701</para>
	/// </summary>
	/// <returns>The scout ticket item.</returns>
	public Item getScoutTicketItem()
	{
		Item items =  new Item();
		if(this.items != null)
		{
			// The backwards loop reassigns on every match, so the entry kept is the earliest one
			// in the array. With no match a new empty Item is returned, never null.
			for (int index = this.items.Length - 1; index >= 0; index--)
			{
				Item item = this.items[index];
				if(item.type == ClassType.ConsumeItem && item.id == 701)
				{
					items = item;
				}
			}
		}
		return items;
	}

	#region 道具数据解析

	/// <summary>
	/// 解析服务端的数据转换为文本, 用于显示.For print and debug.
	/// <para>text media resource reward show (card . level)</para>
	/// </summary>
	public string GetGroupItemName(ItemGroupItem item)
	{
		string itemStr = "";
		ItemType[] itemTypes = CCEntityFactory.createBySource<ItemType>();
		// Null items and counts of 0 or less give an empty string. Each branch builds a localized,
		// colored label from the item type table or from the item's own name.
		if(item != null && item.number > 0)
		{
			ClassType itemType = item.type;
			int beginItemId = (int)item.id;
			int itemNumber = item.number;
			ItemType it = itemTypes.FirstOrDefault(a => a.id == (int)itemType);
			// These types are counters rather than objects, so the label uses the type table's
			// name followed by "x" and the count.
			if (itemType == ClassType.Money 
			    || itemType == ClassType.Diamond
			    || itemType == ClassType.TacticsMoney
			    || itemType == ClassType.ClubExp
			    || itemType == ClassType.Energy
			    || itemType == ClassType.PopularityNumbers
			    || itemType == ClassType.LeagueCount
			    || itemType == ClassType.SocietyCount
			    || itemType == ClassType.ExpeditionMoney
			    || itemType == ClassType.GoldenAwardsCount
				|| itemType == ClassType.VIPExp
				|| itemType == ClassType.SocietySum
				|| itemType == ClassType.SocietyLeaguePoints
				|| itemType == ClassType.SocietyReputationPoints
				|| itemType == ClassType.SocietyMoney
				)
			{
				itemStr = string.Format(l.localize("<color=#ff7200>{0}</color>"), it.name + "x" + itemNumber);
			} 
			else if (itemType == ClassType.Armor || itemType == ClassType.ConsumeItem
			         || itemType == ClassType.DesignScroll|| itemType == ClassType.FreeArmorMaterial)
			{
				Item i = CCEntityFactory.create(itemType, (int)beginItemId) as Item;
				itemStr = string.Format(l.localize("<color=#ff7200>{0}x{1}</color>"), i.name, itemNumber);
			}
			else if (itemType == ClassType.ArmorDebris || itemType == ClassType.ConsumeItemDebris
			         || itemType == ClassType.DesignScrollDebris || itemType == ClassType.CardSoulStone
			         || itemType == ClassType.FreeArmorDebris)
			{
				Item i = CCEntityFactory.create(itemType, (int)beginItemId) as Item;
				itemStr = string.Format(l.localize("<color=#ff7200>{0}碎片x{1}</color>"), i.name, itemNumber);
				// For this one soul-stone id the fragment suffix is replaced by the plain
				// name-and-count format.
				if(itemType == ClassType.CardSoulStone && (int)beginItemId == 99999)
				{
					itemStr = string.Format(l.localize("<color=#ff7200>{0}x{1}</color>"), i.name, itemNumber);
				}
			}
			else if (itemType == ClassType.Card)
			{
				Card card = CCEntityFactory.createBySource<Card>().FirstOrDefault(a => a.id == (int)beginItemId);
				// The card label combines the card's tier name, from getCardFIFAAbility and
				// getCardFIFAAbilityName, with the type name and the card's name.
				int fifaAbility = getCardFIFAAbility(card);
				string FIFAAbilityName = getCardFIFAAbilityName((FIFAAbilityEnum)fifaAbility);
				itemStr = string.Format(l.localize("<color=#ff7200>{0}</color>{1}<color=#ff7200>{2}</color>,俱乐部实力大增"), FIFAAbilityName, it.name, card.name);
			} 
			else if (itemType == ClassType.FetterLevelUpDebris)
			{
				Item i = CCEntityFactory.create(itemType, (int)beginItemId) as Item;
				itemStr = string.Format(l.localize("<color=#ff7200>{0}{1}x{2}</color>"), i.name, "默契卡", itemNumber);
				// For this one id the label switches to a fixed name instead of the item's own
				// name.
				if(beginItemId == 9999)
				{
					itemStr = string.Format(l.localize("{0}<color=#ff7200>x{1}</color>"), "万能默契卡", itemNumber);//万能默契卡
				}
			}
		}
		return itemStr;
	}
	/// <summary>
	/// 阵型Buff道具数量
	/// </summary>
	/// <returns>The lineup buff ticket item.</returns>
	public Item getLineupBuffTicketItem()
	{
		Item items = new Item();
		if(this.items != null)
		{
			// Same scan as getScoutTicketItem for consumable id 702: the earliest match wins, and
			// an empty Item comes back when none exists.
			for (int index = this.items.Length - 1; index >= 0; index--)
			{
				Item item = this.items[index];
				if(item.type == ClassType.ConsumeItem && item.id == 702)
				{
					items = item;
				}
			}
		}
		return items;
	}

	public Item getSpecificItem(ClassType classType, int itemId)
	{
		Item ball = new Item();
		if(this.items != null)
		{
			// Forward loop without a break, so the last matching entry wins. With no match an
			// empty Item is returned.
			for (int index = 0, count = this.items.Length; index < count; index++)
			{
				Item item = this.items[index];
				if(item.type == classType && item.id == itemId)
				{
					ball = item;
				}
			}
		}
		return ball;
	}
	/// <summary>
	/// 排序强化智勇.
	/// </summary>
	/// <returns>The enchant.</returns>
	public Item[]	getSortedEnchant()
	{
		List<Item> items = new List<Item>();
		if(this.items != null)
		{
			for (int index = 0, count = this.items.Length; index < count; index++)
			{
				Item item = this.items[index];
				if(item.number!=0)
				{
					// Consumables with goodsType 13 are added with whatever sortEnchantmentNumber
					// they already had; the other branches set it from the item's
					// enchantmentNumber first.
					if (item.type == ClassType.ConsumeItem && ((ConsumeItem)item).goodsType == 13)
					{
						items.Add (item);
					}
					ClassType ItemType = item.type;
					if(ItemType == ClassType.Armor)
					{
						item.sortEnchantmentNumber = ((Armor)item).enchantmentNumber;
						items.Add(item);
					}else if(ItemType == ClassType.ArmorDebris)
					{
						item.sortEnchantmentNumber = ((ArmorDebris)item).enchantmentNumber;
						items.Add(item);
					}else if(ItemType == ClassType.DesignScroll)
					{
						item.sortEnchantmentNumber = ((DesignScroll)item).enchantmentNumber;
						items.Add(item);
					}else if(ItemType == ClassType.DesignScrollDebris)
					{
						item.sortEnchantmentNumber = ((DesignScrollDebris)item).enchantmentNumber;
						items.Add(item);
					}
				}
			}
		}
		// OrderBy is stable, so items with equal sortEnchantmentNumber keep their scan order.
		return items.OrderBy(a => a.sortEnchantmentNumber).ToArray();
	}
	/// <summary>
	/// 包内是否存在
	/// </summary>
	/// <returns><c>true</c>, if exist was ised, <c>false</c> otherwise.</returns>
	/// <param name="type">Type.</param>
	/// <param name="id">Identifier.</param>
	public bool exist(ClassType type, int id)
	{
		// Reads the global club's items, which must not be null. Only entries with a count above 0
		// count as present.
		return GM.current.playerClub.items.Count(a => a.type == type && a.id == id && a.number > 0) > 0;
	}
	/// <summary>
	/// 背包中精英赛的扫荡卷数量.
	/// </summary>
	/// <returns>The item count.</returns>
	public int mopupItemCount()
	{
		// Looks for consumable id 1 in the global club's items and returns 0 when it is absent.
		Item ticket = GM.current.playerClub.items.FirstOrDefault(a => a.type == ClassType.ConsumeItem && a.id == 1);
		if( ticket == null)return 0;
		return ticket.number;
	}
	#endregion

	/// <summary>
	/// 所有卡片的红点标识
	/// </summary>
	[CCIgnore]
	public bool allCardsRedPoint
	{
		get
		{
			// The flag latches. Once a state-0 record sets it, later reads skip the scan until the
			// setter resets it to false. totalCards must not be null while the flag is false.
			if(!allCardsRedPoint_)
			{
				for(int i = 0;i < totalCards.Length; i++)
				{
					if((int)totalCards[i].state == 0)//可领取（默契）
					{
						allCardsRedPoint_ = true;
						break;
					}
				}
			}
			return allCardsRedPoint_;
		}
		set
		{
			allCardsRedPoint_ = value;
		}
	}

	/// <summary>
	/// 计算所有卡片的护甲.
	/// </summary>
	public void calAllCardsArmors()
	{
		// cards must not be null; calArmor is called on every card, borrowed ones included.
		for(int index = 0, count = cards.Length; index < count; index++)
		{
			cards[index].calArmor();
		}
	}
	#region 对请求回来的Card[] 按照位置排序（门将，前锋，后卫，中场）
	/// <summary>
	/// 助理教练数组排序
	/// </summary>
	/// <returns>The sorted coaches.</returns>
	public AsyncCoach[] getSortedCoaches()
	{
		List<AsyncCoach> items = new List<AsyncCoach>();
		List<AsyncCoach> items1 = new List<AsyncCoach>();
		if (coaches != null)
		{
			// The reversal only affects equal coaches. Array.Sort is not stable, so their final
			// order is not guaranteed either way.
			for (int index = coaches.Length - 1; index >= 0; index--)
			{
				AsyncCoach member = coaches[index];
				items1.Add(member);
			}
			AsyncCoach[] items2 = items1.ToArray();
			Array.Sort(items2, new CoachOrderComparer());
			items.AddRange(items2);
		}
		return items.ToArray();
	}

	/// <summary>
	/// 返回当前邮件顺序的地址.
	/// </summary>
	public Mail[] getCacheSortMails()
	{
		// Returns the array saved by the last getSortedMails call, or null before the first one.
		return cacheMails;
	}
	/// <summary>
	/// 对邮件根据先未读后已读，不可领取和可领取的状态排序,最新的放在列首
	/// </summary>
	/// <returns>The sorted mails.</returns>
	public Mail[] getSortedMails()
	{
		List<Mail> items = new List<Mail>();
		List<Mail> items1 = new List<Mail>();
		if (mails != null)
		{
			for (int index = mails.Length - 1; index >= 0; index--)
			{
				Mail member = mails[index];
				items1.Add(member);
			}
		}
		Mail[] items2 = items1.ToArray();
		// Null mails give an empty array. cacheMails and the returned array are separate arrays
		// holding the same Mail objects.
		Array.Sort(items2, new MailOrderComparer());
		items.AddRange(items2);
		cacheMails = items.ToArray();
		return items.ToArray();
	}
	#endregion
	//常驻红点的消除.
	/// <summary>
	/// 对应背包界面 中图标标记红点.
	/// <para>Determines whether this <see cref="PlayerClubData"/> constrins the specified id.</para>
	/// </summary>
	/// <returns><c>true</c> if this instance constrins the specified id; otherwise, <c>false</c>.</returns>
	/// <param name="id">Identifier.</param>
	public bool ConstainsPokedex(int id)
	{
		// notifyPokedex must not be null.
		for (int index = notifyPokedex.Length, i = 0; i < index; i++)
		{
			if (notifyPokedex[i] == id)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// 对应背包界面 中图标标记红点.
	/// <para>Deletes the pokedex.</para>
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void DeletePokedex(int id)
	{
		// Removes only the first occurrence of id and always replaces notifyPokedex with a new
		// array.
		List<int> notifyPokedexList = notifyPokedex.ToList();
		
		for (int index = notifyPokedexList.Count, i = 0; i < index; i++)
		{
			if (notifyPokedexList[i] == id)
			{
				notifyPokedexList.RemoveAt(i);
				break;
			}
		}
		notifyPokedex = notifyPokedexList.ToArray();
	}
	/// <summary>
	/// 返回卡片及联赛层级中心的中文数字.
	/// </summary>
	/// <returns>The capitalization number.</returns>
	/// <param name="num_">Number.</param>
	public string getCapitalizationNum(int num_)
	{
		string[] numberCapitalization = new string[]{"","一","二","三","四","五","六","七","八","九"};
		// Only 1 to 99 are spelled out; anything else returns "". Example: 7 uses the ones digit
		// alone, 15 becomes ten plus five, 20 becomes two, ten, and an empty ones entry, and 35
		// becomes three, ten, five.
		if (num_ < 100 && num_ > 0)
		{
			int leftNum = num_ / 10;
			int rightNum = num_ % 10;
			if (leftNum == 0)
			{
				return numberCapitalization[rightNum];
			}
			if(leftNum == 1)
			{
				return "十" + numberCapitalization[rightNum];
			}
			return numberCapitalization[leftNum] + "十" + numberCapitalization[rightNum];
		}
		return "";
	}
	/// <summary>
	/// 根据数组内id号，锁定界面背景色.
	/// </summary>
	/// <returns>The color.</returns>
	/// <param name="teamId">Team identifier.</param>
	public Color getColor(int teamId = 0)
	{
		// Ids 1 to 3 map to fixed RGB colors given as 0-255 values divided by 255. Id 0 and any
		// other id give white.
		switch(teamId)
		{
		case 0:
			return Color.white;
		case 1:
			return new Color(133f/255f, 0f, 0f);
		case 2:
			return new Color(7f/255f, 137f/255f, 83f/255f);;
		case 3:
			return new Color(3f/255f, 55f/255f, 116f/255f);
		default:
			return Color.white;
		}
	}
	/// <summary>
	/// 如果载入界面数据为null则隐藏
	/// </summary>
	/// <returns><c>true</c>, if loading rank was showed, <c>false</c> otherwise.</returns>
	public bool ShowLoadingRank()
	{
		// True when either champion list, clubs or societies, has at least one entry.
		return (championAllClubs != null && championAllClubs.Length > 0)
			|| (championAllSocietys != null && championAllSocietys.Length > 0);
	}
	/// <summary>
	/// 排行榜镶边计算是否取得的值小于最小边.
	/// <para>小于 : 25, 大于的还是拿本地数据.</para>
	/// <para>区别塔, fifa Club.</para>
	/// </summary>
	/// <returns>The blur identifier.</returns>
	/// <param name="BorderId">Border identifier.</param>
	public int GetBorderId(int BorderId, int clubId, int clubAreaId = -99)
	{
		int retBorderID = BorderId;
		// Border ids below 25 are raised to 25 before anything else, so 10 becomes 25.
		if(retBorderID < 25)
		{
			retBorderID = 25;
		}

		if(clubAreaId == -99)
			clubAreaId = CMM.current.user.areaId;

		if(GM.current.playerClub.championClubs == null || GM.current.playerClub.championClubs.Length < 0)
			return retBorderID;

		// Keeps effective champion entries for this club and area. The later OrderByDescending is
		// the primary key and is stable, so the result is sorted by matchType descending and then
		// by newChampionType ascending.
		ChampionClub[] cc = championClubs.Where(a => a.clubId == clubId && a.areaId == clubAreaId && a.isEffective).OrderBy(a => a.newChampionType).OrderByDescending(a => a.matchType).ToArray();
		if(cc != null && cc.Length > 0)
		{
			// A Border row with this match type and extra resource id must exist; otherwise
			// FirstOrDefault returns null and reading resId throws.
			retBorderID = CCEntityFactory.createBySource<Border>().Where(a => a.borderType == (int)cc[0].matchType).ToArray().FirstOrDefault(a => a.extraResId == cc[0].newChampionType).resId;

			// Only for the player's own club in the player's own area does the result also
			// overwrite the global club's borderId.
			if(clubId == GM.current.playerClub.id && clubAreaId == CMM.current.user.areaId)//不是自己的对手ID，不能修改自己的UIcad borderID
				GM.current.playerClub.borderId = retBorderID;
		}

		return retBorderID;
	}

	/// <summary>
	/// 为了防止进入页面时 把 系统判断与设定混合.做了分化设定. 从而拆分
	/// </summary>
	/// <returns>The world rank dic.</returns>
	public void SetWorldRankNumDic(RankWorldListInfo[] list)
	{
		// Rebuilt from scratch on every call. A null or empty list leaves the map empty but still
		// marks it as loaded.
		if (worldRankNumDic.Count > 0)
		{
			worldRankNumDic.Clear();
		}
		if(list != null && list.Length > 0)
		{
			for(int i = 0,j = list.Length;i<j;i++)
			{
				// Dictionary.Add throws on a repeated key, so the list must not hold the same club
				// and area twice.
				worldRankNumDic.Add(list[i].clubId + "_" + list[i].areaId,list[i].rank);
			}
		}
		haveGetWorldRankNumDic = true;
	}

	/// <summary>
	/// 世界排行榜页面的数据.
	/// </summary>
	/// <returns>The world rank number.</returns>
	public int GetWorldRankNum(int clubId = -99,int clubAreaId = -99)
	{ 
		// -99 in either argument, or an unknown pair, gives -1.
		if (clubId != -99 && clubAreaId != -99)
		{
			string key = clubId + "_" + clubAreaId;
			if(worldRankNumDic.ContainsKey(key))
			{
				return worldRankNumDic[key] ;
			}
		}
		return -1;
	}

	/// <summary>
	/// 保存body下的所有粒子系统数据.
	/// </summary>
	/// <returns>The particle.</returns>
	/// <param name="transform">Transform.</param>
	public void SaveParticle(Transform transform)
	{
		// Stores the SetParticlesSystems components under the transform so RestoreParticle can
		// reapply bounds after the body is rebuilt.
		particlesSystems = transform.GetComponentsInChildren<SetParticlesSystems>();
		if (particlesSystems == null)
		{
			return;
		}
		//新建每个卡面的粒子系统使用
		for(int i = 0,j = particlesSystems.Length;i<j;i++)
		{
			minX = particlesSystems[i].getMinX();
			minY = particlesSystems[i].getMinY();
			maxX = particlesSystems[i].getMaxX();
			maxY = particlesSystems[i].getMaxY();
		}
	}
	/// <summary>
	/// 对Body销毁后会丢失的动态粒子的还原
	/// </summary>
	public void RestoreParticle()
	{
		if (particlesSystems == null)
		{
			return;
		}
		//新建每个卡面的粒子系统使用
		for(int i = 0,j = particlesSystems.Length;i<j;i++)
		{
			// Applies the one saved set of bounds to every stored component. It does nothing
			// before SaveParticle has run.
			particlesSystems[i].loadData(minX,minY,maxX,maxY);
		}
	}
	/// <summary>
	/// 联赛弹幕.
	/// </summary>
	/// <param name="info">Info.</param>
	public void	addNewBarrge(string info)
	{
		// The first four characters are dropped without being checked, so info must have at least
		// four. The rest is split on '*', and fields 1 to 5 become name, club id, area id, chat
		// text and match id, while field 0 is unused. Example: "abcd" followed by
		// "x*Ann*12*3*hi*7" gives club 12, area 3, match 7.
		string data = info.Substring(4);
		if (string.IsNullOrEmpty(data))
		{
			return;
		}
		string[] str = data.Split('*');
		if(str.Length != 0)
		{
			BrrrageInfo bi = new BrrrageInfo();
			bi.name = str[1];
			bi.clubId = Convert.ToInt32(str[2]);
			bi.clubAreaId = Convert.ToInt32(str[3]);
			bi.chatInfo = str[4];
			bi.matchId = Convert.ToInt32(str[5]);
			// The list holds at most 30 entries; the oldest one is dropped to make room.
			if (barrage.Count == 30)
			{
				barrage.Remove(barrage[0]);
			}
			barrage.Add(bi);
		}
	}
	/// <summary>
	/// 货币弹幕.
	/// </summary>
	/// <param name="info">Info.</param>
	public void addCurrencyBarrge(string info)
	{
		// Same four-character prefix as addNewBarrge, but the remainder is kept whole as the chat
		// text, in a list capped at 30.
		string data = info.Substring(4);
		if (string.IsNullOrEmpty(data))
		{
			return;
		}
		if (data.Length > 0)
		{
			BrrrageInfo bi = new BrrrageInfo();
			bi.chatInfo = data;
			if (currencyBarrage.Count == 30)
			{
				currencyBarrage.Remove(currencyBarrage[0]);
			}
			currencyBarrage.Add(bi);
		}
	}
	/// <summary>
	/// 对联赛， 神秘商店，  抽卡返回的数据进行解析，判断道具中是否存在需要的卡片（用于界面球探发光效果）.
	/// <para>道具中含有卡片将会出现红色框(橙色.金色.红色.紫色.蓝色)</para>
	/// </summary>
	/// <returns>The cards lenght.</returns>
	/// <param name="itemGroup">Item group.</param>
	public bool GetCardsLenght (ItemGroup itemGroup)
	{
		// groupItems must not be null. A Card is created from every item's id before its type is
		// checked. The first Card or CardToCardSoulStone item whose card ranks Legend, DiamondCard
		// or GodCard returns true.
		for (int i = 0, j = itemGroup.groupItems.Length; i < j; i++)
		{
			ItemGroupItem igi = itemGroup.groupItems[i];
			if (igi != null)
			{
				Card card = CCEntityFactory.create<Card>(igi.id);
				FIFAAbilityEnum FIFAAbility = (FIFAAbilityEnum)GM.current.playerClub.getCardFIFAAbility(card);
				if (FIFAAbility == FIFAAbilityEnum.Legend || FIFAAbility == FIFAAbilityEnum.DiamondCard || FIFAAbility == FIFAAbilityEnum.GodCard)
				{
					if (itemGroup.groupItems[i].type == ClassType.Card || itemGroup.groupItems[i].type == ClassType.CardToCardSoulStone)
					{
						return true;
					}
				}
			}
		}
		return false;
	}
	/// <summary>
	/// 获取当前剩余的道具使用的次数.
	/// </summary>
	/// <value>The last top speed count.</value>
	public int lastTopSpeedCount
	{
		get
		{
			// Remaining uses are maximum minus opened; with a maximum of 5 and 2 opened, 3 remain.
			// While the maximum is not above 0, or the opened count is negative, the raw maximum,
			// possibly -99, is returned.
			if(maxTopSpeedCount > 0 && topspeedOpenTimes >= 0)
			{
				return maxTopSpeedCount - topspeedOpenTimes;
			}
			return maxTopSpeedCount;
		}
	}
	/// <summary>
	/// 原本设计在遮罩上的, 现在去除.
	/// </summary>
	public void	setCardRed()
	{
	}

	/// <summary>
	/// 得到玩家的areaid
	/// </summary>
	/// <returns>The area identifier.</returns>
	public int getAreaId() 
	{
		// Read from the saved user data on disk; -1 when no such record exists.
		CMUserDiskData diskData = CMDiskDataFactory.createFromDisk<CMUserDiskData>("CMUserDiskData");
		if (diskData != null)
		{
			return diskData.newAreaId;
		}
		return -1;
	}
	/// <summary>
	/// 获取联赛的服务器名字.
	/// </summary>
	/// <param name="str">String.</param>
	public string getUnionServer(string str)
	{
		if (string.IsNullOrEmpty(str))
		{
			return "";
		}
		// Field 0 of an '='-separated string, but only when there are at least two fields: "a=b"
		// gives "a", while "a" alone gives "".
		string[] m = str.Split('=');
		string m1 = "";
		if (m.Length > 1)
		{
			m1 = m[0];
		}
		return m1;
	}
	/// <summary>
	/// 获取联赛的名字.
	/// </summary>
	/// <param name="str">String.</param>
	public string getUnionName(string str)
	{
		if (string.IsNullOrEmpty(str))
		{
			return "";
		}
		string[] m = str.Split('=');
		string m1 = "";
		// Field 1 of the '='-separated string, or "" when there is no '='.
		if (m.Length > 1)
		{
			m1 = m[1];
		}
		return m1;
	}
	/// <summary>
	/// 获取联赛的服务器Id.
	/// </summary>
	/// <param name="str">String.</param>
	public string getUnionId(string str)
	{
		if (string.IsNullOrEmpty(str))
		{
			return "";
		}
		string[] m = str.Split('=');
		string m1 = "";
		// Field 2, returned only when there are exactly three fields; "a=b=c=d" gives "".
		if (m.Length == 3)
		{
			m1 = m[2];
		}
		return m1;
	}
	/// <summary>
	/// 获取“=”分割的字符串的属性值.
	/// </summary>
	/// <returns>The attribute string value.</returns>
	/// <param name="str">String.</param>
	public string getAttributeStringValue(string str,int index)
	{
		if (string.IsNullOrEmpty(str))
		{
			return "";
		}
		string[] m = str.Split('=');
		string m1 = "";
		// General form of the getters above. index must be 0 or more, because a negative index
		// passes the length test and then fails on the array access.
		if (m.Length > index)
		{
			m1 = m[index];
		}
		return m1;
	}
	/// <summary>
	/// 是否是开放新手引导的等级.
	/// </summary>
	[IFix.Core.IDTag(1)]
	public bool IsMatchLevel() 
	{
		// Level 20 or above counts as open.
		if (IsMatchLevel(20)) 
		{
			return true; 
		}
		return false;
	}

	[IFix.Core.IDTag(0)]
	public bool IsMatchLevel(int le) 
	{
		// True when the club level is at least le, the bound included.
		if (level >= le) 
		{
			return true; 
		}
		return false;
	}
	
	/// <summary>
	/// 封装禁言间字符串.
	/// </summary>
	/// <value>The prohibit talk string.</value>
	public string prohibitTalkStr
	{
		get
		{
			// Produces year-month-day hour:minute:second. Year, month and day are not padded; the
			// three time parts are padded to two digits.
			StringBuilder sb = new StringBuilder();
			sb.Remove(0, sb.Length);
			sb.Append(this.prohibitTalkEndTime.Year)
				.Append("-")
				.Append(this.prohibitTalkEndTime.Month)
				.Append("-")
				.Append(this.prohibitTalkEndTime.Day)
				.Append(" ")
				.Append(this.prohibitTalkEndTime.Hour.ToString().PadLeft(2, '0'))
				.Append(":")
				.Append(this.prohibitTalkEndTime.Minute.ToString().PadLeft(2, '0'))
				.Append(":")
				.Append(this.prohibitTalkEndTime.Second.ToString().PadLeft(2, '0'));
			return sb.ToString();
		}
	}
	public bool IsFobidenTalk()
	{
		// The default time in either bound means no ban is set.
		if (prohibitTalkStartTime == CCObj.default_time) 
		{
			return false;
		}
		if (prohibitTalkEndTime == CCObj.default_time)
		{
			return false;
		}
		// calculate local time.
		TimeSpan span = this.loginTime - this.serverNowTime;
		// Local time is estimated by shifting the device clock by the gap recorded at login. If
		// loginTime was 10:00 and serverNowTime 09:50, the device is taken to run 10 minutes ahead
		// and 10 minutes are subtracted.
		DateTime localTime = DateTime.Now - span;

		// The year, the month and the day are each compared with the larger parts above them, as a
		// quick rejection before the exact test below.
		if (prohibitTalkStartTime.Year > localTime.Year)
		{
			return false;
		}
		if (prohibitTalkStartTime.Year * 12 + prohibitTalkStartTime.Month > localTime.Year * 12 + localTime.Month)
		{
			return false;
		}
		if (prohibitTalkStartTime.Date > localTime.Date)
		{
			return false;
		}
		
		if (prohibitTalkEndTime.Year < localTime.Year)
		{
			return false;		}
		if (prohibitTalkEndTime.Year * 12 + prohibitTalkEndTime.Month < localTime.Year * 12 + localTime.Month)
		{
			return false;
		}
		if (prohibitTalkEndTime.Date < localTime.Date)
		{
			return false;
		}

		// Both bounds are inclusive, and every value passes through ToString and back, so anything
		// below one second is dropped. A ban that ends at the current second still counts as
		// active.
		if (this.getTimeSenconds(prohibitTalkEndTime.ToString()) >= this.getTimeSenconds(localTime.ToString())
		    && this.getTimeSenconds(localTime.ToString()) >= this.getTimeSenconds(prohibitTalkStartTime.ToString()))
		{
			return true;
		}else
		{
			return false;
		}
	}
	
	/// <summary>
	/// Returns whole seconds since a fixed base time, or -1 for an empty string. Values rebuilt
	/// from strings carry whole seconds, so TotalSeconds prints without a fraction and long.Parse
	/// accepts it.
	/// </summary>
	private long getTimeSenconds(string ctime)
	{
		if (string.IsNullOrEmpty(ctime))
		{
			return -1;
		}
		DateTime dt1 = Convert.ToDateTime("1900-1-1 00:00:00");
		TimeSpan ts = Convert.ToDateTime(ctime).Subtract(dt1);
		return long.Parse(ts.TotalSeconds.ToString());
	}

	/// <summary>
	/// 获取联赛的Id.
	/// </summary>
	/// <param name="str">String.</param>
	public string getClubId(string str)
	{
		if (string.IsNullOrEmpty(str))
		{
			return "";
		}
		// Any non-empty string yields field 0, so a string without '=' returns itself.
		string[] m = str.Split('=');
		string m1 = "";
		if (m.Length != 0) 
		{
			m1 = m[0];
		}
		return m1;
	}

	/// <summary>
	/// 获取Clubname.
	/// </summary>
	/// <param name="str">String.</param>
	public string getClubNmae(string str)
	{
		if (string.IsNullOrEmpty(str))
		{
			return "";
		}
		string[] m = str.Split('=');
		string m1 = "";
		// Field 1 of the '='-separated club record, or "".
		if (m.Length > 1) 
		{
			m1 = m[1];
		}
		return m1;
	}
	/// <summary>
	/// 加载 BadgeId.
	/// </summary>
	/// <param name="str">String.</param>
	public string getClubBadgeId(string str)
	{
		if (string.IsNullOrEmpty(str))
		{
			return "";
		}
		string[] m = str.Split('=');
		string m1 = "";
		// Field 2 of the same record.
		if (m.Length > 2) 
		{
			m1 = m[2];
		}
		return m1;
	}
	/// <summary>
	/// 获取边框Id.
	/// </summary>
	/// <returns>The club border identifier.</returns>
	/// <param name="str">String.</param>
	public string getClubBorderId(string str)
	{
		if (string.IsNullOrEmpty(str))
		{
			return "";
		}
		string[] m = str.Split('=');
		string m1 = "";
		// Field 3 of the same record.
		if (m.Length > 3) 
		{
			m1 = m[3];
		}
		return m1;
	}
	/// <summary>
	/// 获取levle.
	/// </summary>
	/// <param name="str">String.</param>
	public string getClubLevel(string str)
	{
		if (string.IsNullOrEmpty(str))
		{
			return "";
		}
		string[] m = str.Split('=');
		string m1 = "";
		// Field 4 of the same record.
		if (m.Length > 4) 
		{
			m1 = m[4];
		}
		return m1;
	}

	/// <summary>
	/// 获取VIP.
	/// </summary>
	/// <param name="str">String.</param>
	public string getClubVIPLevel(string str)
	{
		if (string.IsNullOrEmpty(str))
		{
			return "";
		}
		string[] m = str.Split('=');
		string m1 = "";
		// Field 5 of the same record.
		if (m.Length > 5) 
		{
			m1 = m[5];
		}
		return m1;
	}
	
	/// <summary>
	/// 战力.
	/// </summary>
	/// <returns>The club grid ranking.</returns>
	/// <param name="str">String.</param>
	public string getClubGridRanking(string str)
	{
		if (string.IsNullOrEmpty(str))
		{
			return "";
		}
		string[] m = str.Split('=');
		string m1 = "";
		// Field 6 of the same record.
		if (m.Length > 6) 
		{
			m1 = m[6];
		}
		return m1;
	}
	
	/// <summary>
	/// 世界排名.
	/// </summary>
	/// <returns>The world rank.</returns>
	/// <param name="str">String.</param>
	public string getWorldRank(string str)
	{
		if (string.IsNullOrEmpty(str))
		{
			return "";
		}
		string[] m = str.Split('=');
		string m1 = "";
		if (m.Length > 6) 
		{
			m1 = m[6];
		}
		return m1;
	}

	/// <summary>
	/// 红包数据shengcheng.
	/// </summary>
	/// <returns>The red pack string.</returns>
	/// <param name="str">String.</param>
	public string getRedPackStr(string str)
	{
		if (string.IsNullOrEmpty(str))
		{
			return "";
		}
		string[] m = str.Split('=');
		string m1 = "";
		// Field 7 of the same record.
		if (m.Length > 7) 
		{
			m1 = m[7];
		}
		return m1;
	}

	/// <summary>
	/// 公会签名.
	/// </summary>
	/// <returns>The society privilege identifier.</returns>
	/// <param name="str">String.</param>
	public string getSocietyPrivilegeId(string str)
	{
		if (string.IsNullOrEmpty(str))
		{
			return "";
		}
		string[] m = str.Split('=');
		string m1 = "";
		// Field 8 of the same record.
		if (m.Length > 8) 
		{
			m1 = m[8];
		}
		return m1;
	}

	/// <summary>
	/// 公会加入key.
	/// </summary>
	/// <returns>The society apply string.</returns>
	/// <param name="str">String.</param>
	public string getSocietyApplyStr(string str)
	{
		if (string.IsNullOrEmpty(str))
		{
			return "";
		}
		string[] m = str.Split('=');
		string m1 = "";
		// Field 9 of the same record.
		if (m.Length > 9) 
		{
			m1 = m[9];
		}
		return m1;
	}

	/// <summary>
	/// 挑战公会key.
	/// </summary>
	/// <returns>The society match string.</returns>
	/// <param name="str">String.</param>
	public string getSocietyMatchStr(string str)
	{
		if (string.IsNullOrEmpty(str))
		{
			return "";
		}
		string[] m = str.Split('=');
		string m1 = "";
		// Field 10 of the same record.
		if (m.Length > 10) 
		{
			m1 = m[10];
		}
		return m1;
	}

	/// <summary>
	/// 更新key.
	/// </summary>
	/// <returns>The time string.</returns>
	/// <param name="str">String.</param>
	public string getTimeStr(string str)
	{
		if (string.IsNullOrEmpty(str))
		{
			return "";
		}
		string[] m = str.Split('=');
		string m1 = "";
		// Field 11 of the same record.
		if (m.Length > 11) 
		{
			m1 = m[11];
		}
		return m1;
	}

	/// <summary>
	/// 镶边 卡类型.
	/// </summary>
	/// <returns>The horse first string.</returns>
	/// <param name="str">String.</param>
	public string getHorseFirstStr(string str)
	{
		if (string.IsNullOrEmpty(str))
		{
			return "";
		}
		string[] m = str.Split('=');
		string m1 = "";
		// Field 12 of the same record.
		if (m.Length > 12) 
		{
			m1 = m[12];
		}
		return m1;
	}

	/// <summary>
	/// 联盟俱乐部，自动回复功能开启状态
	/// </summary>
	public bool IsJointUnion()
	{
		// Any positive society id counts as membership; the -99 start value and 0 do not.
		return GM.current.playerClub.societyId > 0;
	}

	/// <summary>
	/// 各种类型活动的截止时间存储.
	/// </summary>
	public void	compareAsyncActivityEndTime(AsyncActivityShowTabs[] activityShowTabs)
	{
		// The disk key combines channel, area and account, and the record is also tied to the club
		// id. activityShowTabs must not be null.
		string userDataDiskKey = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
		AsyncActivityEndTime endTimes = DiskDataFactory.createFromDisk<AsyncActivityEndTime> (userDataDiskKey, GM.current.playerClub.id);
		// First run: every tab is saved with flag 0, and the global "all activities seen" flag is
		// cleared.
		if(endTimes == null)
		{
			List<ActivityEndTime> activityEndTimess = new List<ActivityEndTime>();
			for(int i = 0,l = activityShowTabs.Length;i < l;i++)
			{
				ActivityEndTime active = new ActivityEndTime();
				active.id = activityShowTabs[i].id;
				active.endTime = activityShowTabs[i].endTime;
				active.flag = 0;
				activityEndTimess.Add(active);
			}
			endTimes = new AsyncActivityEndTime ();
			endTimes.activityEndTimes = new ActivityEndTime[activityShowTabs.Length];
			endTimes.activityEndTimes = activityEndTimess.ToArray();
			endTimes.saveResponse(userDataDiskKey, GM.current.playerClub.id);
			CCGlobalVariable.isFinishAllActivitys_ = false;
		}else
		{
			CCGlobalVariable.isFinishAllActivitys_ = true;
			List<ActivityEndTime> activityEndTimess = new List<ActivityEndTime>();
			for(int i = 0,l = activityShowTabs.Length;i < l;i++)
			{
				ActivityEndTime active = new ActivityEndTime();
				active.id = activityShowTabs[i].id;
				active.endTime = activityShowTabs[i].endTime;
				if (asyncActivityEndTime == null)
				{
					asyncActivityEndTime = endTimes;
				}
				for(int j = 0,m = endTimes.activityEndTimes.Length;j < m;j++)
				{
					// A tab keeps flag 1 only when a saved entry matches both its id and its end
					// time. A changed end time resets the tab to unread.
					if(activityShowTabs[i].endTime == endTimes.activityEndTimes[j].endTime && activityShowTabs[i].id == endTimes.activityEndTimes[j].id)
					{
						if(endTimes.activityEndTimes[j].flag == 1)
						{
							active.flag = 1;
						}else
						{
							active.flag = 0;
							CCGlobalVariable.isFinishAllActivitys_ = false;
						}
					}
				}
				if(active.flag == 0)
				{
					CCGlobalVariable.isFinishAllActivitys_ = false;
				}
				activityEndTimess.Add(active);
			}
			AsyncActivityEndTime endTimesT = new AsyncActivityEndTime ();
			endTimesT.activityEndTimes = new ActivityEndTime[activityShowTabs.Length];
			endTimesT.activityEndTimes = activityEndTimess.ToArray();

			// The merged record is only written to disk. The field assigned below receives
			// endTimes, the record as it was loaded or newly created.
			endTimesT.saveResponse(userDataDiskKey, GM.current.playerClub.id);
		}
		asyncActivityEndTime = endTimes;
	}
	/// <summary>
	/// 刷新某个活动本地数据.已阅读.
	/// </summary>
	/// <param name="activityShowTab">Activity show tab.</param>
	public void updateDiskActivityData(AsyncActivityShowTabs activityShowTab)
	{
		string userDataDiskKey = string.Format("{0}_{1}_{2}",CMM.current.gameConfig.channelId,CMM.current.user.areaId,CMM.current.user.accountId);
		AsyncActivityEndTime endTimes = DiskDataFactory.createFromDisk<AsyncActivityEndTime>(userDataDiskKey, GM.current.playerClub.id);
		// Without a saved record nothing is written, and asyncActivityEndTime becomes null.
		if (endTimes != null)
		{
			List<ActivityEndTime> activityEndTimess = new List<ActivityEndTime>();
			AsyncActivityEndTime	asyncActivityEndTimeT = new AsyncActivityEndTime();
			asyncActivityEndTimeT.activityEndTimes = new ActivityEndTime[endTimes.activityEndTimes.Length];
			for(int j = 0,m = endTimes.activityEndTimes.Length;j < m;j++)
			{
				ActivityEndTime active = new ActivityEndTime();
				active.id = endTimes.activityEndTimes[j].id;
				active.endTime = endTimes.activityEndTimes[j].endTime;
				// The given tab is marked read (flag 1) and every other entry keeps its saved
				// flag, so no entry is ever unmarked here.
				if(endTimes.activityEndTimes[j].id == activityShowTab.id)
				{
					active.flag = 1;
				}else if(endTimes.activityEndTimes[j].flag == 1)
				{
					active.flag = 1;
				}else{
					active.flag = 0;
				}
				activityEndTimess.Add(active);
			}
			asyncActivityEndTimeT.activityEndTimes = activityEndTimess.ToArray();
			endTimes = asyncActivityEndTimeT;
			endTimes.saveResponse(userDataDiskKey, GM.current.playerClub.id);
		}
		asyncActivityEndTime = endTimes;
	}

	/// <summary>
	/// 根据排行榜加载不同的数据.
	/// </summary>
	/// <returns>The item group item by rank.</returns>
	/// <param name="rank">Rank.</param>
	public ItemGroupItem[] GetItemGroupItemByRank(int rank, RankRewardData[] rankRewardData)
	{
		if(rankRewardData != null)
		{
			for(int i = rankRewardData.Length,j = 0;j<i;j++)
			{
				// Ranges are inclusive at both ends, and the first range with a non-null group
				// wins. With start 4 and end 10, ranks 4 and 10 both match.
				if(rank >= rankRewardData[j].start && rank <= rankRewardData[j].end)
				{
					ItemGroup itemGroupStr = rankRewardData[j].itemGroupStr;
					if(itemGroupStr != null)
					{
						return itemGroupStr.groupItems;
					}
				}
			}
		}
		return null;
	}
	public HomePageRankData[] GetHomePageRankData<T>(T[] rankdatas, T rankdata, bool hideFirstMe = false , int lenght = 10)
	{
		List<HomePageRankData> rankDatas = new List<HomePageRankData>();
		//当数值为null时返回为空
		if (rankdatas == null || rankdatas.Length == 0)
		{
			// An empty or null list returns no rows, even when a self entry is given.
			return rankDatas.ToArray();
		}
		if (!hideFirstMe)
		{
			HomePageRankData dataResult = this.getOneHomePageRankData<T>(typeof(T).Name, rankdata);
			rankDatas.Add(dataResult);
		}
		// The self row comes first unless hideFirstMe is set, followed by at most lenght rows.
		// With 25 entries and the default 10, the result has 11 rows.
		int count = rankdatas.Length > lenght ? lenght : rankdatas.Length;
		for(int i = 0;i < count;i++)
		{
			HomePageRankData result = this.getOneHomePageRankData<T>(typeof(T).Name,rankdatas[i]);
			rankDatas.Add(result);
		}
		return rankDatas.ToArray ();
	}

	/// <summary>
	/// 获取对应排行榜的排名与昵称.
	/// </summary>
	/// <returns>The one home page rank data.</returns>
	/// <param name="typeName">Type name.</param>
	/// <param name="rankdata">Rankdata.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	private HomePageRankData getOneHomePageRankData<T>(string typeName , T rankdata)
	{
		HomePageRankData result = new HomePageRankData();
		//如果没有数据返回默认为 0 false.
		if (rankdata == null)
		{
			// A missing entry becomes a placeholder with rank and club id -99, so the UI can show
			// the self row as unranked.
			result.rank = -99;
			result.clubId = -99;
			result.clubName = "";
			result.isRobot = 0;
			return result;
		}
		//根据数据类型判断取不同字段
		switch (typeName)
		{
		// Dispatch is on the type's short name. A T outside these cases returns an empty
		// HomePageRankData. The first four cases use the player's own area, and the rest take area
		// and score from the entry.
		case "LeagueLog":
			LeagueLog cleagueLog = rankdata as LeagueLog;
			result.rank = cleagueLog.rank;
			result.clubId = cleagueLog.id;
			result.clubName = cleagueLog.clubName;
			result.isRobot = cleagueLog.isRobot;
			result.areaId = CMM.current.user.areaId;
			break;
		case "RankData":
			RankData cleagueRankData = rankdata as RankData;
			result.rank = cleagueRankData.rank;
			result.clubId = cleagueRankData.id;
			result.clubName = cleagueRankData.clubName;
			result.isRobot = 0;
			result.areaId = CMM.current.user.areaId;
			break;
		case "QualifyingClub":
			QualifyingClub qualifyingClub = rankdata as QualifyingClub;
			result.rank = qualifyingClub.rank;
			result.clubId = qualifyingClub.id;
			result.clubName = qualifyingClub.name;
			result.isRobot = qualifyingClub.npc;
			result.areaId = CMM.current.user.areaId;
			break;
		case "RankWorldListInfo":
			RankWorldListInfo rankWorldListInfo = rankdata as RankWorldListInfo;
			result.rank = rankWorldListInfo.rank;
			result.clubId = rankWorldListInfo.clubId;
			result.clubName = rankWorldListInfo.name;
			result.isRobot = 0;
			result.areaId = CMM.current.user.areaId;
			break;
		case "WorldBossGuildInfo":
			WorldBossGuildInfo worldBossGuildInfo = rankdata as WorldBossGuildInfo;
			result.rank = worldBossGuildInfo.rank;
			result.clubId = worldBossGuildInfo.societyId;
			result.clubName = worldBossGuildInfo.societyName;
			result.isRobot = 0;
			result.areaId = worldBossGuildInfo.areaId;
			result.score = worldBossGuildInfo.score;
			break;
		case "WorldBossClubInfo":
			WorldBossClubInfo worldBoss = rankdata as WorldBossClubInfo;
			result.rank = worldBoss.rank;
			result.clubId = worldBoss.clubId;
			result.clubName = worldBoss.clubName;
			result.isRobot = 0;
			result.areaId = worldBoss.areaId;
			result.score = worldBoss.winNum;
			break;
		case "SuperDrawCarInfo":
			SuperDrawCarInfo superDrawCarInfo = rankdata as SuperDrawCarInfo;
			result.rank = superDrawCarInfo.rank;
			result.clubId = superDrawCarInfo.clubId;
			result.clubName = superDrawCarInfo.clubName;
			result.isRobot = 0;
			result.areaId = superDrawCarInfo.areaId;
			result.score = Convert.ToInt32(superDrawCarInfo.score);
			break;
		case "SuperArenaData":
			SuperArenaData wData = rankdata as SuperArenaData;
			result.rank = wData.rank;
			result.clubId = wData.clubId;
			result.clubName = wData.clubName;
			result.areaId = wData.areaId;
			result.isRobot = 0;
			result.score = wData.grade;
			break;
		}

		return result;
	}
	#region 拿到全部的新手引导数据.
	/// <summary>
	/// 按照新手引导的id判断是否需要进行引导.
	/// <para>需要引导为true, 不需要为false.</para>
	/// </summary>
	/// <returns><c>true</c>, if guide was needed, <c>false</c> otherwise.</returns>
	/// <param name="guideId">Guide identifier.</param>
	public bool needGuide(int guideId)
	{
		// True only when the guide exists with state 1, the value closeGuide writes. The is*
		// helpers below negate it. guideStates must not be null.
		if (guideStates.Length != 0)
		{
			GuideState g = guideStates.FirstOrDefault(a => a.id == guideId);
			if(g != null)
			{
				return g.state == 1;
			}
		}
		return false;
	}
	/// <summary>
	/// 关闭新手引导.
	/// <para>在本地设为已阅读状态</para>
	/// </summary>
	/// <param name="guideId">Guide identifier.</param>
	public void closeGuide(int guideId)
	{
		// Writes state 1 locally and does not notify the server; an unknown id is only logged.
		if (guideStates.Length != 0)
		{
			GuideState g = guideStates.FirstOrDefault(a => a.id == guideId);
			if(g != null)
			{
				g.state = 1;
			}else{
				Debug.Log("Guide Id is not found : " + guideId);
			}
		}
	}
	/// <summary>
	/// 重置新手引导.
	/// <para>(吧里线路种,修复出现任务黄点,引导界面消失时的情况.)用到 .</para>
	/// <para>仅限本地化数据修改. 用于设定任务黄点 </para>
	/// </summary>
	/// <param name="guideId">Guide identifier.</param>
	public void resetGuide(int guideId)
	{
		// Sets state back to 0 locally, so needGuide for that id becomes false again.
		if (guideStates.Length != 0)
		{
			GuideState g = guideStates.FirstOrDefault(a => a.id == guideId);
			if(g != null)
			{
				g.state = 0;
			}else
			{
				Debug.Log("Guide Id is not found : " + guideId);
			}
		}
	}
	/// <summary>
	/// 重置新手引导的(组).
	/// </summary>
	/// <param name="guideIds">Guide identifiers.</param>
	public void resetGuides(int[] guideIds)
	{
		// Unknown ids are skipped without a log entry.
		if (guideStates.Length != 0)
		{
			for(int i = 0;i < guideIds.Length;i++)
			{
				GuideState g = guideStates.FirstOrDefault(a => a.id == guideIds[i]);
				if(g != null)
				{
					g.state = 0;
				}
			}
		}
	}

	/// <summary>
	/// 在战术大师-自动打时，关闭以前的保存数据.
	/// </summary>
	public void checkNoForceGuide()
	{
		// Only clears HaveGuide; no guide state changes.
		HaveGuide = false;
	}

	/// <summary>
	/// 从playerClub读取引导状态重置两队伍对战载入界面的confrence.
	/// </summary>
	public void resetTrainGame2PersonPass()
	{
		// Resets guide ids 51 and 52 on the global club, the pair read by the two 2-person-pass
		// checks below.
		GM.current.playerClub.resetGuide(51);
		GM.current.playerClub.resetGuide(52);
	}
	public void resetDownPassCenterGame()
	{
		// Resets a fixed block of guide ids for this drill in one call.
		GM.current.playerClub.resetGuides(new int[]{20001,20002,20003,20004,20005,20006,20007,20008,20009,20010,20011,20012,20013,20014,20015});
	}
	public void resetLongPassBallGame()
	{
		GM.current.playerClub.resetGuides(new int[] { 20101, 20102, 20103, 20104, 20105, 20106, 20107, 20108, 20109, 20110, 20111, 20112, 20113});
	}

	/// <summary>
	/// 是否需要2队传球的第一步.
	/// </summary>
	/// <returns><c>true</c>, if person pass1 was ised, <c>false</c> otherwise.</returns>
	public bool is2PersonPassMeiXiPassToSuYaLeiSi()
	{
		return !GM.current.playerClub.needGuide(51);
	}

	public void close2PersonPassMeiXiPassToSuYaLeiSi()
	{
		GM.current.playerClub.closeGuide(51);
	}
	/// <summary>
	/// 是否需要2队传球的第二步.
	/// </summary>
	/// <returns><c>true</c>, if person pass2 was ised, <c>false</c> otherwise.</returns>
	public bool	is2PersonPassSuYaLeiSiPassToMeiXi()
	{
		return !GM.current.playerClub.needGuide(52);
	}


	public void close2PersonPassSuYaLeiSiPassToMeiXi()
	{
		GM.current.playerClub.closeGuide(52);
	}

	/// <summary>
	/// 是否需要队伍赛多步指引的第39步.
	/// </summary>
	/// <returns><c>true</c>, if selecttem board was ised, <c>false</c> otherwise.</returns>
	public bool isSelectTeamBoard()
	{
		return !GM.current.playerClub.needGuide(22);
	}

	public void	closeSelectTeamBoard()
	{
		GM.current.playerClub.closeGuide(22);
	}

	/// <summary>
	/// 是否需要3队传球的第一步.
	/// </summary>
	/// <returns><c>true</c>, if person pass1 was ised, <c>false</c> otherwise.</returns>
	public bool	is3PersonPassAToB()
	{
		return !GM.current.playerClub.needGuide(61);
	}
	
	
	public void close3PersonPassAToB()
	{
		GM.current.playerClub.closeGuide(61);
	}
	/// <summary>
	/// 是否需要3队传球的第二步.
	/// </summary>
	/// <returns><c>true</c>, if person pass2 was ised, <c>false</c> otherwise.</returns>
	public bool	is3PersonPassBToC()
	{
		return !GM.current.playerClub.needGuide(62);
	}
	
	
	public void close3PersonPassBToC()
	{
		GM.current.playerClub.closeGuide(62);
	}
	/// <summary>
	/// 是否需要3队传球的第三步.
	/// </summary>
	/// <returns><c>true</c>, if person pass3 was ised, <c>false</c> otherwise.</returns>
	public bool	is3PersonPassCToA()
	{
		return !GM.current.playerClub.needGuide(63);
	}
	
	
	public void close3PersonPassCToA()
	{
		GM.current.playerClub.closeGuide(63);
	}

	public void	resetTrainGame3PersonPass()
	{
		//3人传球 重置
		GM.current.playerClub.resetGuide(61);
		GM.current.playerClub.resetGuide(62);
		GM.current.playerClub.resetGuide(63);
	}

	/// <summary>
	/// 是否新手引导，用于进入职业模式选农村
	/// </summary>
	/// <returns><c>true</c>, if first enter game was ised, <c>false</c> otherwise.</returns>
	public bool		isFirstEnterGame()
	{
		return !GM.current.playerClub.needGuide(1);
	}

	public void		closeFirstEnterGame()
	{
		GM.current.playerClub.closeGuide(1);
	}

	/// <summary>
	/// 包括pvp引导。新手引导用于进入PVP.
	/// </summary>
	/// <returns><c>true</c>, if new club was ised, <c>false</c> otherwise.</returns>
	public bool isNewClub()
	{
		// Any non-empty pvpState makes this false before the guide is consulted.
		if (pvpState != "")
		{
			return false;
		}
		return !GM.current.playerClub.needGuide(88);
	}

	/// <summary>
	/// 是否新手永动机引导过
	/// </summary>
	/// <returns><c>true</c>, if young cup guide was ised, <c>false</c> otherwise.</returns>
	public bool		isYongCupGuide()
	{
		return !GM.current.playerClub.needGuide(551);
	}

	public void		closeYongCupGuide()
	{
		GM.current.playerClub.closeGuide(551);
	}
	/// <summary>
	/// 关闭永久机提示
	/// </summary>
	public void closeYongCupGuideView()
	{
		GM.current.playerClub.closeGuide(552);
	}

	/// <summary>
	/// 是否开启永动机提示
	/// </summary>
	/// <returns><c>true</c>, if close young cup guide view was ised, <c>false</c> otherwise.</returns>
	public bool isCloseYongCupGuideView()
	{
		// Not negated, unlike the other checks: true once guide 552 has been closed.
		return GM.current.playerClub.needGuide(552);
	}
	/// <summary>
	/// 是否判断主线任务训练赛引导完成 已关闭
	/// </summary>
	/// <returns><c>true</c>, if close zhu xian ren wu xun lian sai guided guide was ised, <c>false</c> otherwise.</returns>
	public bool isCloseZhuXianRenWuXunLianSai()
	{
		return !GM.current.playerClub.needGuide(562);
	}

	public void closeZhuXianRenWuXunLianSai()
	{
		GM.current.playerClub.closeGuide(562);
	}
	/// <summary>
	/// 是否判断主线任务训练赛引导未完成 关闭
	/// </summary>.
	/// <returns><c>true</c>, if zhu xian ren wu xun lian sai kai qi was ised, <c>false</c> otherwise.</returns>
	public bool	isZhuXianRenWuXunLianSaiKaiQi()
	{
		return !GM.current.playerClub.needGuide(561);
	}

	public bool isCloseZhuXianRenWuXunLianSaiKaiQi()
	{
		return GM.current.playerClub.needGuide(561);
	}

	public void	closeZhuXianRenWuXunLianSaiKaiQi()
	{
		GM.current.playerClub.closeGuide(561);
	}

	public bool isZhuXianRenWuXunLianSaiWanCheng()
	{
		// True when 563 is at state 1 and 564 is not, that is, between the two steps.
		return GM.current.playerClub.needGuide(563) && !GM.current.playerClub.needGuide(564);
	}
	/// <summary>
	/// . 判断是否完成了选择疯狂牛（完成了，就屏蔽掉点击球星的引导）
	/// </summary>
	public bool isCloseZhuXianRenWuXunLianSaiLingQu()
	{
		return GM.current.playerClub.needGuide(565) && !GM.current.playerClub.needGuide(566);
	}

	public void closeZhuXianRenWuXunLianSaiLingQuZhuXianNiu()
	{
		GM.current.playerClub.closeGuide(566);
	}
	/// <summary>
	/// 判断任务模式是否开启（开启，外部需要做完上一场的balla引导）.
	/// </summary>
	/// <returns><c>true</c>, if zhu xian ren wu open was ised, <c>false</c> otherwise.</returns>
	public bool isZhuXianRenWuOpen()
	{
		// Needs career to be exactly 1; any other stage gives false.
		return GM.current.playerClub.career == 1 && !GM.current.playerClub.needGuide(701);
	}

	/// <summary>
	/// 判断balla线路是否开启
	/// </summary>
	/// <returns><c>true</c>, if ba li open was ised, <c>false</c> otherwise.</returns>
	public bool isBaLiOpen()
	{
		// Needs career to be exactly 7 and guide 10001 not at state 1.
		return GM.current.playerClub.career == 7 && !GM.current.playerClub.needGuide(10001);
	}

	/// <summary>
	/// 判断皇家冠军线路是否开启
	/// </summary>
	/// <returns><c>true</c>, if huang jin sai open was ised, <c>false</c> otherwise.</returns>
	public bool isHuangJinSaiOpen()
	{
		// Level 8 or above, while guide 801 is not at state 1.
		return GM.current.playerClub.level >= 8 && !GM.current.playerClub.needGuide(801);
	}
	/// <summary>
	/// 是否是第一次进入皇冠赛界面（是，开启新手引导）.
	/// </summary>
	/// <returns><c>true</c>, if huang jin sai first enter was ised, <c>false</c> otherwise.</returns>
	public bool isHuangJinSaiFirstEnter()
	{
		return !GM.current.playerClub.needGuide(803);
	}

	/// <summary>
	/// 移动至Control
	/// </summary>
	public bool	isLianSaiYinDaoJieShu()
	{
		return GM.current.playerClub.needGuide(5144);
	}
	public bool	issLianSaiFirstEnter()
	{
		// True only while 1701 and 1702 are at state 1 and 1703 is not.
		return GM.current.playerClub.needGuide(1701) && GM.current.playerClub.needGuide(1702) && !GM.current.playerClub.needGuide(1703);
	}

	/// <summary>
	/// 是否进入联赛的指引.
	/// </summary>
	/// <returns><c>true</c>, if jin ru lian sai yin dao was ised, <c>false</c> otherwise.</returns>
	public bool	isJinRuLianSaiYinDao()
	{
		return GM.current.playerClub.needGuide(5136) && !GM.current.playerClub.needGuide(5140);
	}
	/// <summary>
	/// 是否是退出联赛的指引.
	/// </summary>
	public bool	isTuiChuLianSaiYinDao()
	{
		// Level strictly above 2, with 5151 at state 1 and 5152 not.
		return GM.current.playerClub.level > 2 && !GM.current.playerClub.needGuide(5152) && GM.current.playerClub.needGuide(5151);
	}

	/// <summary>
	/// 天梯赛是否开启
	/// </summary>
	/// <returns><c>true</c>, if tian ti sai open was ised, <c>false</c> otherwise.</returns>
	public bool	isTianTiSaiOpen()
	{
		return GM.current.playerClub.level >= 6 && !GM.current.playerClub.needGuide(901);
	}
	/// <summary>
	/// 第一次进入天梯赛
	/// </summary>
	public bool	isTianTiSaiFirstEnter()
	{
		return GM.current.playerClub.needGuide(901) && GM.current.playerClub.needGuide(902) && !GM.current.playerClub.needGuide(903);
	}

	/// <summary>
	/// 极速赛是否入口状态
	/// </summary>
	/// <returns><c>true</c>, if ji su sai open was ised, <c>false</c> otherwise.</returns>
	public bool isJiSuSaiOpen()
	{
		ConstData bDat = CCEntityFactory.create<ConstData>(1);
		// The opening level comes from ConstData row 1, so it follows the table rather than a
		// fixed value.
		return GM.current.playerClub.level >= bDat.topSpeedOpenLv && !GM.current.playerClub.needGuide(1001);
	}
	/// <summary>
	/// 是否第一次进入极速赛
	/// </summary>
	/// <returns><c>true</c>, if ji su sai first enter was ised, <c>false</c> otherwise.</returns>
	public bool	isJiSuSaiFirstEnter()
	{
		return GM.current.playerClub.needGuide(1001) && GM.current.playerClub.needGuide(1002) && !GM.current.playerClub.needGuide(1003);
	}

	/// <summary>
	/// 排位赛是否开启
	/// </summary>
	/// <returns><c>true</c>, if pai wei sai open was ised, <c>false</c> otherwise.</returns>
	public bool isPaiWeiSaiOpen()
	{
		ConstData bDat = CCEntityFactory.create<ConstData>(1);
		return GM.current.playerClub.level >= bDat.qualifingLv && !GM.current.playerClub.needGuide(2101);
	}
	/// <summary>
	/// 是否第一次进入排位赛
	/// </summary>
	/// <returns><c>true</c>, if pai wei sai first enter was ised, <c>false</c> otherwise.</returns>
	public bool	isPaiWeiSaiFirstEnter()
	{
		return GM.current.playerClub.needGuide(2101) && GM.current.playerClub.needGuide(2102) && !GM.current.playerClub.needGuide(2103);
	}

	public bool	isGongHuiOpen()//公会
	{
		return GM.current.playerClub.level >= 5 && !GM.current.playerClub.needGuide(1101);
	}

	public bool	isJingYingShiXunSaiOpen()
	{
		// Also needs the current career area to be past area 1, as computed by
		// getCurrentOpenCareerBigId.
		return GM.current.playerClub.level >= 7 && GM.current.playerClub.getCurrentOpenCareerBigId() > 1 && !GM.current.playerClub.needGuide(1201);
	}

	public bool	isDianShiChengJinOpen()
	{
		return GM.current.playerClub.level >= 5 && !GM.current.playerClub.needGuide(1301);
	}

	public bool	isBallerStepUpgradeOpen()
	{
		return !GM.current.playerClub.needGuide(1401);
	}

	public bool	isBallerStarUpOpen()
	{
		return !GM.current.playerClub.needGuide(1501);
	}

	public bool	isBallerLevelUpOpen()
	{
		// Requires at least one topspeed record whose first entry has 3 or more stars.
		return GM.current.playerClub.matchTopspeed != null && GM.current.playerClub.matchTopspeed.Length >= 1 && GM.current.playerClub.matchTopspeed[0].star >= 3 && !GM.current.playerClub.needGuide(1601);
	}

	/// <summary>
	/// unlock second skill
	/// </summary>
	/// <returns><c>true</c> if this instance is baller level up opened; otherwise, <c>false</c>.</returns>
	public bool	isBallerLevelUpOpened()
	{
		return !GM.current.playerClub.needGuide(1601);
	}

	/// <summary>
	/// 开启默契按钮的流光效果.
	/// </summary>
	/// <returns><c>true</c>, if open active tui chu lian sai yin dao auto play was ised, <c>false</c> otherwise.</returns>
	public bool isAutoPlayGuideFinishUseForLock()
	{
		// cupYoung must be 0 and guide 20203 not at state 1.
		if (GM.current.playerClub.cupYoung == 0 && !GM.current.playerClub.needGuide(20203))
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// 时间秒数.
	/// </summary>
	/// <returns><c>true</c>, if open auto play was ised, <c>false</c> otherwise.</returns>
	public bool isOpenAutoPlay()
	{
		// True only for a level-1 club with cupYoung 0.
		if (GM.current.playerClub.cupYoung == 0 && GM.current.playerClub.level == 1)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// 主界面的流光效果,是否是第一个主线任务数据.
	/// </summary>
	/// <returns><c>true</c>, if active zhu xian ren wu?zhuan ye mo shi finish use for lock was ised, <c>false</c> otherwise.</returns>
	public bool isZhuXianRenWuZhuanYeMoShiFinishUseForLock()
	{
		// cupYoung below 1 gives false. With no task list, or no decided record for task 1, the
		// default true is returned.
		if (GM.current.playerClub.cupYoung < 1)
		{
			return false;
		}
		bool retItme = true;
		if(taskMains == null)return retItme;
		for(int i = 0;i < taskMains.Length;i++)
		{
			AsyncTaskMain taskItem = taskMains[i];
			if (taskItem.taskId == 1)
			{
				if(taskItem.state == TaskMainState.Uncompleted)
				{
					retItme = false;
					break;
				}
				else if(taskItem.state == TaskMainState.Completed)
				{
					retItme = true;
					break;
				}
			}
		}
		return retItme;
	}
	/// <summary>
	/// 主界面的流光效果,是否是第二个主线任务数据
	/// </summary>
	/// <returns><c>true</c>, if active zhu xian ren wu zhuan ye mo shi finish was ised, <c>false</c> otherwise.</returns>
	public bool isZhuXianRenWuZhuanYeMoShiFinish()
	{
		// Same scan as above for task 4, but without the cupYoung check; an Uncompleted record
		// gives false.
		bool retItme = true;
		if(taskMains == null)return retItme;
		for(int i = 0;i < taskMains.Length;i++)
		{
			AsyncTaskMain taskItem = taskMains[i];
			if (taskItem.taskId == 4)
			{
				if(taskItem.state == TaskMainState.Uncompleted)
				{
					retItme = false;
					break;
				}
				else if(taskItem.state == TaskMainState.Completed)
				{
					break;
				}
			}
		}
		return retItme;
	}
	/// <summary>
	/// 主界面的流光效果以及黄点提示,是否是第一个主线任务数据
	/// </summary>
	/// <returns><c>true</c>, if zhu xian ren wu is finish was ised, <c>false</c> otherwise.</returns>
	/// <param name="taskId">Task identifier.</param>
	public bool isZhuXianRenWuFinish(int taskId)
	{
		// General form: the first Uncompleted or Completed record for taskId decides, and anything
		// else leaves the default true.
		bool retItme = true;
		if(taskMains == null)return retItme;
		for(int i = 0;i < taskMains.Length;i++)
		{
			AsyncTaskMain taskItem = taskMains[i];
			if (taskItem.taskId == taskId)
			{
				if(taskItem.state == TaskMainState.Uncompleted)
				{
					retItme = false;
					break;
				}
				else if(taskItem.state == TaskMainState.Completed)
				{
					break;
				}
			}
		}
		return retItme;
	}
	#endregion


	#region 面板数据返回后变更按钮数据.(引导相关)
	/// <summary>
	/// 点击其他,系统,友谊赛设置.
	/// </summary>
	public Card[] GetRentCards(LineupMatchType matchyType = LineupMatchType.None)
	{
		// matchyType is not used. The result is null only when cards is null; otherwise it holds
		// every card above rentIdAdds, possibly none.
		Card[] retCards = null;
		if (cards != null)
		{
			retCards = cards.Where (a => a.id > rentIdAdds).ToArray ();
		}
		return retCards;
	}

	[IFix.Core.IDTag(0)]
	public Card[] getLineupCards(Lineup tlineup, Card[] cardsData = null)
	{
		// Changes shared cards: every card in the source gets isLineup cleared before the starters
		// are marked again. Duplicate card ids in the source make Dictionary.Add throw.
		Dictionary<int, Card> dic = new Dictionary<int, Card>();
		Card[] temp = cardsData;
		if (cardsData == null)
		{
			temp = GM.current.playerClub.cards;
		}
		for (int index = 0; index < temp.Length; index++)
		{
			Card card = temp[index];
			card.isLineup = false;
			dic.Add(card.id, card);
		}
		List<Card> items = new List<Card>();
		// The result follows cardStartingIds order. Missing ids are skipped, and a repeated id
		// appears once because its entry is removed after use.
		for (int j = 0; j < tlineup.cardStartingIds.Length; j++)
		{
			int cardStartingId = tlineup.cardStartingIds[j];
			if (dic.ContainsKey(cardStartingId))
			{
				Card card1 = dic[cardStartingId];
				card1.isLineup = true;
				items.Add(card1);
				dic.Remove(cardStartingId);
			}
		}
		return items.ToArray();
	}
	/// <summary>
	/// Gets the lineup cards.
	/// <para>获取当前阵型球员数据(阵型表不包含lineupId)</para>
	/// </summary>
	/// <returns>The lineup cards.</returns>
	[IFix.Core.IDTag(1)]
	public Card[] getLineupCards()
	{
		// No card array is passed, so the global club's cards are matched against this lineup.
		return getLineupCards(this.lineup);
	}
	/// <summary>
	/// Gets the team a lineup cards.
	/// <para>联赛状态下的获取对手的阵型球员数据,在Info界面使用</para>
	/// </summary>
	/// <returns>The team a lineup cards.</returns>
	public Card[] getTeamALineupCards()
	{
		if(CoreGameManager.currentMatchType == MatchType.Tactician)
		{
			// Tactician matches take the player's tactician deck; other match types use the global
			// club's cards, both against team A's lineup.
			return getLineupCards(CoreGameManager.current.teamA.data.lineup, GM.current.playerClub.tacticianMyCards);
		}else
		{
			return getLineupCards(CoreGameManager.current.teamA.data.lineup);
		}
	}
	/// <summary>
	/// Gets the lineup cards abillity.
	/// <para>0 主队 1  客队</para>
	/// </summary>
	/// <returns>The lineup cards abillity.</returns>
	public int getLineupCardsAbillity(int homeOrGuest)
	{
		if (homeOrGuest == 0)
		{
			// Slot index i is the position in the returned array, so a missing starter shifts
			// later cards into other slots. Example: abilities 70 and 80 sum to 150, and times 7
			// gives 1050.
			return this.getLineupCards(this.lineup).Select((a, i) => a.getAbilityValueByFormation(GM.current.playerClub.lineup.formation, i)).Sum() * 7;
		}
		else
		{
			return this.getLineupCards(this.lineupGuest).Select((a, i) => a.getAbilityValueByFormation(GM.current.playerClub.lineupGuest.formation, i)).Sum() * 7;
		}
	}

	[IFix.Core.IDTag(0)]
	public Card[] getPrepCards(Card[] cardsData, Lineup tLineup)
	{
		// Returns the cards not in the starting list, sorted with CardOrderComparer. isLineup
		// flags are not changed here.
		Card[] cards = cardsData;
		Dictionary<int, Card> dic = new Dictionary<int, Card>();
		for (int index = 0; index < cards.Length; index++)
		{
			Card card = cards[index];
			dic.Add(card.id, card);
		}
		for (int j = 0; j < tLineup.cardStartingIds.Length; j++) 
		{
			int cardStartingId = tLineup.cardStartingIds[j];
			if (dic.ContainsKey(cardStartingId))
			{
				dic.Remove(cardStartingId);
			}
		}
		Card[] retCards = dic.Values.ToArray();
		Array.Sort(retCards, new CardOrderComparer());
		return retCards;
	}

	/// <summary>
	///  排序为后面球队首发阵容界面的排序提供布大部数据来源 顺序为:  pastSeason_NEW > Hz_Y > FIFAAbility > cardLevel > isRentCardColor 
	///             剩余套色和原画套色的
	///             之前的此项注释--修改排序为这样 Y的暂时去掉--Y最高不下场 新卡在前H>W>Y FIFAAbility(HPA>P>G>S>M>D>Leg) 级别 
	/// </summary>
	public Card[] benchCardSorted(Card[] cards, CardPostionMini cardPostionMini)
	{
		//根据卡的位置排序....剩余卡
		Card[] postionCards =cards.Where(a => a.footballerPosition1.mini() == cardPostionMini).ToArray();
		
		// Only cards at the given mini position are kept. New cards come first in input order,
		// then tiers 7 down to 1 from getCardFIFAAbility. Without isImage every card lands in one
		// of these buckets.
		List<Card> newCards = new List<Card>();
		List<Card> hostCards = new List<Card>();
		List<Card> hCards = new List<Card>();
		List<Card> yCards = new List<Card>();
		List<Card> gCards = new List<Card>();
		List<Card> sCards = new List<Card>();
		List<Card> masterCards = new List<Card>();
		List<Card> legendCards = new List<Card>();
		int fifaAbility = 1;
		//先区分新卡和其他卡
		for (int index = 0; index < postionCards.Length; index++)
		{
			Card member = postionCards[index];
			if (member.isNew == 1) 
			{	
				newCards.Add(member);
			}
			else
			{
				//根据区分实力区分卡片
				fifaAbility = GM.current.playerClub.getCardFIFAAbility(member);
				if (fifaAbility == 7) 
				{
					legendCards.Add(member);
				}
				else if (fifaAbility == 6) 
				{
					masterCards.Add(member);
				} 
				else if (fifaAbility == 5) 
				{
					hostCards.Add(member);
				}
				else if (fifaAbility == 4) 
				{
					hCards.Add(member);
				}
				else if (fifaAbility == 3) 
				{
					yCards.Add(member);
				} 
				else if (fifaAbility == 2) 
				{
					gCards.Add(member);
				} 
				else if (fifaAbility == 1)
				{
					sCards.Add(member);
				}
			}
		}
		//对飞法斯的卡片排序.
		Card[] hostCardsSorted = hostCards.ToArray().OrderByDescending(a => a.abilityValue).ToArray();
		Card[] hCardsSorted = hCards.ToArray().OrderByDescending(a => a.abilityValue).ToArray();
		Card[] yCardsSorted = yCards.ToArray().OrderByDescending(a => a.abilityValue).ToArray();
		Card[] gCardsSorted = gCards.ToArray().OrderByDescending(a => a.abilityValue).ToArray();
		Card[] sCardsSorted = sCards.ToArray().OrderByDescending(a => a.abilityValue).ToArray();
		Card[] masterCardsSorted = masterCards.ToArray().OrderByDescending(a => a.abilityValue).ToArray();
		Card[] legendCardsSorted = legendCards.ToArray().OrderByDescending(a => a.abilityValue).ToArray();

		List<Card> rCards = new List<Card>();
		//首先添加new新卡.
		for (int index = 0; index < newCards.ToArray().Length; index++)
		{
			Card card = newCards.ToArray()[index];
			rCards.Add(card);
		}
		//区分实力添加高能力值到低能力值对应卡片.

		for (int index = 0; index < legendCardsSorted.Length; index++)
		{
			Card card = legendCardsSorted[index];
			rCards.Add(card);
		}
		for (int index = 0; index < masterCardsSorted.Length; index++)
		{
			Card card = masterCardsSorted[index];
			rCards.Add(card);
		}
		for (int index = 0; index < hostCardsSorted.Length; index++)
		{
			Card card = hostCardsSorted[index];
			rCards.Add(card);
		}
		for (int index = 0; index < hCardsSorted.Length; index++)
		{
			Card card = hCardsSorted[index];
			rCards.Add(card);
		}
		for (int index = 0; index < yCardsSorted.Length; index++)
		{
			Card card = yCardsSorted[index];
			rCards.Add(card);
		}
		for (int index = 0; index < gCardsSorted.Length; index++)
		{
			Card card = gCardsSorted[index];
			rCards.Add(card);
		}
		for (int index = 0; index < sCardsSorted.Length; index++)
		{
			Card card = sCardsSorted[index];
			rCards.Add(card);
		}
		return rCards.ToArray();
	}
	
	[IFix.Core.IDTag(1)]
	public Card[] getPrepCards(Card[] cardsData, Card[] currentLineupCards)
	{
		// Same as the lineup overload, but the excluded ids come from the given card objects.
		Card[] cards = cardsData;
		Dictionary<int, Card> dic = new Dictionary<int, Card>();
		for (int index = 0; index < cards.Length; index++)
		{
			Card card = cards[index];
			dic.Add(card.id, card);
		}
		for (int j = 0; j < currentLineupCards.Length; j++) 
		{
			int cardStartingId = currentLineupCards[j].id;
			if (dic.ContainsKey(cardStartingId))
			{
				dic.Remove(cardStartingId);
			}
		}
		Card[] retCards = dic.Values.ToArray();
		Array.Sort(retCards, new CardOrderComparer());
		return retCards;
	}

	/// <summary>
	/// 重置英语的线路卡面.
	/// </summary>
	public void resetCardLineup()
	{
		// fatterNumber is zeroed and sumFetter raised only around the loop, so the total rebuilds
		// from every card, borrowed cards included through GetRentTotalCards.
		TotalCards[] allTotalCards = GM.current.playerClub.GetRentTotalCards(totalCards);
		sumFetter = true;
		fatterNumber = 0;
		for(int i = 0,j = cards.Length;i<j;i++)
		{
			Card card = cards[i];
			card.isOnFetterAll(allTotalCards);
			card.abilityValue = card.newAbilityValue;
		}
		sumFetter = false;
	}

	/// <summary>
	/// Picks which cards need their fetter values recomputed, recomputes them against the records
	/// including borrowed cards, then empties the scratch list.
	/// </summary>
	public void resetCardFetter(Card[] changeCards,RefreshFetterType type = RefreshFetterType.AllCards)
	{
		if (refreshFetterCards == null)
		{
			refreshFetterCards = new List<Card> ();
		} 
		else
		{
			refreshFetterCards.Clear ();
		}

		switch (type)
		{
			case RefreshFetterType.AllCards:
				fatterNumber = 0;
				// Every card is recomputed and the running total is zeroed first; the scratch list
				// is replaced by a fresh copy of cards.
				refreshFetterCards = cards.ToList ();
				break;
			case RefreshFetterType.AddCards:
				if (changeCards != null && changeCards.Length != 0)
				{
					for (int i = 0, j = changeCards.Length; i < j; i++)
					{
						refreshFetterCards.Add (changeCards [i]);
						for (int index = 0, count = cards.Length; index < count; index++)
						{
							// Each added card plus every owned card linked to it is recomputed,
							// and Contains keeps a card from being queued twice.
							if (cards [index].isFetterCard (changeCards [i]) && !refreshFetterCards.Contains (cards [index]))
							{
								refreshFetterCards.Add (cards [index]);
							}
						}
					}
				}
				break;
			case RefreshFetterType.DeleteCards:
				if (changeCards != null && changeCards.Length != 0)
				{
					for (int i = 0, j = changeCards.Length; i < j; i++)
					{
						for (int index = 0, count = cards.Length; index < count; index++)
						{
							// Removed cards are not queued themselves, only the remaining cards
							// linked to them. There is no Contains check, so a card linked to two
							// removed cards is recomputed twice.
							if (cards [index].isFetterCard (changeCards [i]))
							{
								refreshFetterCards.Add (cards [index]);
							}
						}
					}
				}
				break;
		}


		TotalCards[] allTotalCards = GM.current.playerClub.GetRentTotalCards(totalCards);
		sumFetter = true;
		for (int i = 0; i < refreshFetterCards.Count; i++)
		{
			Card card = refreshFetterCards [i];
			card.isOnFetterAll (allTotalCards, type);
			card.abilityValue = card.newAbilityValue;
		}
		refreshFetterCards.Clear ();
		sumFetter = false;
	}
	/// <summary>
	///  排序为后面球队首发阵容界面的排序提供布大部数据来源 
	///  顺序为: PP(阵型中的不需要排布)联赛中的球员 > FIFAAbility(HPA>P>G>S>M>D>Leg) > 级别 > 回复（不需要排布） > 年级 > isRentCardColor 
	/// </summary>
	/// <returns></returns>
	public Card[] getSortedCards()
	{
		// Every card has isLineup and isBench cleared first. Starters then follow lineup order,
		// and the rest are sorted by CardOrderComparer.
		Dictionary<int, Card> dic = new Dictionary<int, Card>();
		for (int i = 0; i < cards.Length; i++)
		{
			Card card = cards[i];
			card.isLineup = false;
			card.isBench = false;
			dic.Add(card.id, card);
		}
		int[] newTempCardIds = lineup.cardStartingIds;
		List<Card> cardsTemp = new List<Card>();
		for (int j = 0; j < newTempCardIds.Length; j++)
		{
			int cardStartingId = newTempCardIds[j];
			if (dic.ContainsKey(cardStartingId))
			{
				Card card1 = dic[cardStartingId];
				card1.isLineup = true;
				cardsTemp.Add(card1);
				dic.Remove(cardStartingId);
			}else
			{
				// A starting id missing from cards is logged and skipped, so the result can hold
				// fewer than the full starting count.
				Debug.LogError(string.Format("CardBagList::reload cardStarting(id{0}) not found in cards",cardStartingId));
			}
		}
		List<Card> cs = new List<Card>();
		cs.AddRange(dic.Values);
		Card[] cardsArr = cs.ToArray();
		Array.Sort(cardsArr, new CardOrderComparer());
		cardsTemp.AddRange(cardsArr);
		return cardsTemp.ToArray();
	}

	/// <summary>
	/// 球探抽卡使用的球员本地数据源
	/// </summary>
	/// <returns></returns>
	public Card[]	getCacheSoulStoneCard()
	{
		return soulStoneCards;
	}

	public Card[] getSortedSoulStoneCards()
	{
		tempCardDic.Clear();
		for (int i = 0; i < cards.Length; i++)
		{
			Card card = cards[i];
			tempCardDic.Add(card.id, card);
		}
		tempCardList.Clear();
		// Candidates are table cards unlocked at the current level that the club does not own and
		// for which a soul-stone entry exists in items.
		Card[] allBallers = CCEntityFactory.createBySource<Card>().Where(a => a.displayLevelLimit <= level).ToArray();
		
		for (int j = 0; j < allBallers.Length; j++)
		{
			int cardStartingId = allBallers[j].id;
			if (!tempCardDic.ContainsKey(cardStartingId))
			{
				Card card = allBallers[j];
				Item item = GM.current.playerClub.items.FirstOrDefault(a => a.type == ClassType.CardSoulStone && a.id == cardStartingId);
				if (item != null)
				{
					if (item.number >= 0)
					{
						int fifaAbillity = this.getCardFIFAAbility(card);
						CardStarEvolution[] cse = CCEntityFactory.createBySource<CardStarEvolution>().Where(a => a.FIFAAbilityLevel == fifaAbillity).ToArray();
						// A star-evolution row must exist for this tier and starting star;
						// otherwise the threshold read below throws. Any recruitable card also
						// clears the global "all ballers done" flag.
						CardStarEvolution cardStarEvolution = cse.FirstOrDefault(a => a.starLevel == card.beginStar);
						if (item.number >= cardStarEvolution.callSoulStoneCount)//灵魂石数量大于抽卡需要的数量则返回可抽
						{
							card.isRecruit = true;
							CCGlobalVariable.isFinishAllBallers_ = false;
						}
						else
						{
							card.isRecruit = false;
						}
						card.soulStoneNumber = item.number;
					}
					else
					{
						// A negative stone count shows as 0 and leaves isRecruit unchanged.
						card.soulStoneNumber = 0;
					}
					tempCardList.Add(card);
				}
			}
			
		}

		// Result is sorted by FIFAAbility descending, then abilityValue ascending, and is kept for
		// getCacheSoulStoneCard.
		soulStoneCards = tempCardList.ToArray().OrderByDescending(a => a.FIFAAbility).ThenBy(a => a.abilityValue).ToArray();

		return soulStoneCards;
	}

	public ArenaLog[] getSortedArenaLogs()
	{
		List<ArenaLog> retItems = new List<ArenaLog> ();
		if (arenaLogs != null)
		{
			// Wins are sorted and placed first; all other logs follow in their stored order,
			// unsorted.
			ArenaLog[] items = arenaLogs.Where(a => a.state == ArenaMatchLogState.Win).ToArray();
			ArenaLog[] items2 = arenaLogs.Where(a => !(a.state == ArenaMatchLogState.Win)).ToArray();
			Array.Sort(items, new ArenaLogOrderComparer());
			retItems.AddRange(items);
			retItems.AddRange(items2);
		}
		return retItems.ToArray ();
	}
	/// <summary>
	/// taskDailysAward 来自Login
	/// </summary>
	/// <returns></returns>
	public AsyncTaskDaily[] getSortedTaskDailysAward()
	{
		List<AsyncTaskDaily> retItems = new List<AsyncTaskDaily> ();
		// Groups are Completed, then Uncompleted, then Rewarded; any other state is left out.
		// Array.Sort is not stable, so only the id comparer's order is certain after the second
		// sort. taskDailysAward must not be null.
		AsyncTaskDaily[] items = taskDailysAward.Where(a => a.state == TaskDailyState.Completed).ToArray();
		AsyncTaskDaily[] items1 = taskDailysAward.Where(a => a.state == TaskDailyState.Uncompleted).ToArray();
		AsyncTaskDaily[] items2 = taskDailysAward.Where(a => a.state == TaskDailyState.Rewarded).ToArray();
		Array.Sort(items, new TaskDailyOrderComparer());
		Array.Sort(items, new TaskDailyOrderComparerById());
		Array.Sort(items1, new TaskDailyOrderComparer());
		Array.Sort(items1, new TaskDailyOrderComparerById());
		Array.Sort(items2, new TaskDailyOrderComparer());
		Array.Sort(items2, new TaskDailyOrderComparerById());
		retItems.AddRange(items);
		retItems.AddRange(items1);
		retItems.AddRange(items2);
		return retItems.ToArray ();
	}
	
	public AsyncTaskDaily[] getSortedTaskDailys()
	{
		List<AsyncTaskDaily> retItems = new List<AsyncTaskDaily> ();
		//周卡 月卡
		AsyncTaskDaily[] taskDailyCX = taskDailys.Where(a => a.taskDailyTabs.reachType == TaskDailyType.limitWeekPackage && !(a.state == TaskDailyState.Rewarded)).ToArray();
		AsyncTaskDaily[] taskDailyYK = taskDailys.Where(a => a.taskDailyTabs.reachType == TaskDailyType.MonthCard && !(a.state == TaskDailyState.Rewarded)).ToArray();
		AsyncTaskDaily[] taskDaily = taskDailys.Where(a => a.state == TaskDailyState.Completed && a.state != TaskDailyState.Rewarded && 
			                                                   	a.taskDailyTabs.reachType != TaskDailyType.limitWeekPackage && !(a.taskDailyTabs.reachType == TaskDailyType.MonthCard)).ToArray();
		//未完成不能领取的数据.  周卡月卡 不参与活动界面的排序.
		AsyncTaskDaily[] taskDaily2 = taskDailys.Where(a => a.state != TaskDailyState.Completed && a.state != TaskDailyState.Rewarded && 
			                                                    a.taskDailyTabs.reachType != TaskDailyType.limitWeekPackage && !(a.taskDailyTabs.reachType == TaskDailyType.MonthCard)).ToArray();
		
		//转换为正常排序状态。适应任务界面的直接展示 
		Array.Sort(taskDailyCX, new TaskDailyOrderComparer());
		Array.Sort(taskDailyCX, new TaskDailyOrderComparerById());
		Array.Sort(taskDailyYK, new TaskDailyOrderComparer());
		Array.Sort(taskDailyYK, new TaskDailyOrderComparerById());
		retItems.AddRange(taskDailyCX);
		retItems.AddRange(taskDailyYK);
		retItems.AddRange(taskDaily);
		retItems.AddRange(taskDaily2);
		return retItems.ToArray ();
	}
	/// <summary>
	/// 取得主线任务界面
	/// </summary>
	/// <returns>The sorted task main.</returns>
	public AsyncTaskMain[] getSortedTaskMain()
	{
		List<AsyncTaskMain> retItems = new List<AsyncTaskMain> ();
		// Completed tasks come first and are sorted; the rest keep their stored order.
		AsyncTaskMain[] items = taskMains.Where(a => a.state == TaskMainState.Completed).ToArray();
		AsyncTaskMain[] items2 = taskMains.Where(a => !(a.state == TaskMainState.Completed)).ToArray();
		Array.Sort(items, new TaskMainOrderComparer());
		Array.Sort(items, new TaskMainOrderComparerById());
		retItems.AddRange(items);
		retItems.AddRange(items2);
		return retItems.ToArray ();
	}

	/// <summary>
	/// 保存已阅读主线任务.
	/// </summary>
	public void saveTaskMain()
	{
		// Appends each current task id to the saved comma list unless it is already there,
		// compared as strings. Stored "1,4" with tasks 1, 4, 7 becomes "1,4,7". Without a saved
		// record, a new one is filled with all ids.
		AsyncTaskMain[] tempTasks = GM.current.playerClub.getSortedTaskMain();
		string userDataDiskKey = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
		UserLocalDiskData userLocalDiskData = DiskDataFactory.createFromDisk<UserLocalDiskData> (userDataDiskKey + "_UserLocalDiskData");
		if(userLocalDiskData == null)
		{
			userLocalDiskData = new UserLocalDiskData();
			for(int i = 0;i < tempTasks.Length;i++)
			{
				AsyncTaskMain temp = tempTasks[i];
				if(userLocalDiskData.newTaskMains == "")
				{
					userLocalDiskData.newTaskMains = temp.taskId.ToString();
				}else
				{
					userLocalDiskData.newTaskMains = userLocalDiskData.newTaskMains + "," + temp.taskId.ToString();
				}
			}
			userLocalDiskData.saveResponse(userDataDiskKey);
		}else
		{
			if(userLocalDiskData.newTaskMains == "")
			{
				for(int i = 0;i < tempTasks.Length;i++)
				{
					AsyncTaskMain temp = tempTasks[i];
					if(userLocalDiskData.newTaskMains == "")
					{
						userLocalDiskData.newTaskMains = temp.taskId.ToString();
					}else
					{
						userLocalDiskData.newTaskMains = userLocalDiskData.newTaskMains + "," + temp.taskId.ToString();
					}
				}
			}else
			{
				string[] ids = userLocalDiskData.newTaskMains.Split(',');
				for(int i = 0;i < tempTasks.Length;i++)
				{
					AsyncTaskMain temp = tempTasks[i];
					bool alreadySaved = false;
					for(int j = 0;j < ids.Length;j++)
					{
						if(ids[j].Equals(temp.taskId.ToString()))
						{
							alreadySaved = true;
							break;
						}
					}
					if(!alreadySaved)
					{
						userLocalDiskData.newTaskMains = userLocalDiskData.newTaskMains + "," + temp.taskId.ToString();
					}
				}
			}
			userLocalDiskData.saveResponse(userDataDiskKey);
		}
	}

	public void saveTaskDailyAward()
	{
		// Same merge as saveTaskMain, over the award list, into newTaskRewardDailys.
		AsyncTaskDaily[] tempTasks = GM.current.playerClub.getSortedTaskDailysAward();
		string userDataDiskKey = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
		UserLocalDiskData userLocalDiskData = DiskDataFactory.createFromDisk<UserLocalDiskData> (userDataDiskKey + "_UserLocalDiskData");
		if(userLocalDiskData == null)
		{
			userLocalDiskData = new UserLocalDiskData();
			for(int i = 0;i < tempTasks.Length;i++)
			{
				AsyncTaskDaily temp = tempTasks[i];
				if(userLocalDiskData.newTaskRewardDailys == "")
				{
					userLocalDiskData.newTaskRewardDailys = temp.taskId.ToString();
				}else
				{
					userLocalDiskData.newTaskRewardDailys = userLocalDiskData.newTaskRewardDailys + "," + temp.taskId.ToString();
				}
			}
			userLocalDiskData.saveResponse(userDataDiskKey);
		}else
		{
			if(userLocalDiskData.newTaskRewardDailys == "")
			{
				for(int i = 0;i < tempTasks.Length;i++)
				{
					AsyncTaskDaily temp = tempTasks[i];
					if(userLocalDiskData.newTaskRewardDailys == "")
					{
						userLocalDiskData.newTaskRewardDailys = temp.taskId.ToString();
					}else
					{
						userLocalDiskData.newTaskRewardDailys = userLocalDiskData.newTaskRewardDailys + "," + temp.taskId.ToString();
					}
				}
			}else
			{
				string[] ids = userLocalDiskData.newTaskRewardDailys.Split(',');
				for(int i = 0;i < tempTasks.Length;i++)
				{
					AsyncTaskDaily temp = tempTasks[i];
					bool alreadySaved = false;
					for(int j = 0;j < ids.Length;j++)
					{
						if(ids[j].Equals(temp.taskId.ToString()))
						{
							alreadySaved = true;
							break;
						}
					}
					if(!alreadySaved)
					{
						userLocalDiskData.newTaskRewardDailys = userLocalDiskData.newTaskRewardDailys + "," + temp.taskId.ToString();
					}
				}
			}
			userLocalDiskData.saveResponse(userDataDiskKey);
		}
	}
	/// <summary>
	/// 保存已阅读任务.
	/// </summary>
	public void saveTaskDaily()
	{
		// Same merge as saveTaskMain, over getSortedTaskDailys, into newTaskDailys.
		AsyncTaskDaily[] tempTasks = GM.current.playerClub.getSortedTaskDailys();
		string userDataDiskKey = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
		UserLocalDiskData userLocalDiskData = DiskDataFactory.createFromDisk<UserLocalDiskData> (userDataDiskKey + "_UserLocalDiskData");
		if(userLocalDiskData == null)
		{
			userLocalDiskData = new UserLocalDiskData();
			for(int i = 0;i < tempTasks.Length;i++)
			{
				AsyncTaskDaily temp = tempTasks[i];
				if(userLocalDiskData.newTaskDailys == "")
				{
					userLocalDiskData.newTaskDailys = temp.taskId.ToString();
				}else
				{
					userLocalDiskData.newTaskDailys = userLocalDiskData.newTaskDailys + "," + temp.taskId.ToString();
				}
			}
			userLocalDiskData.saveResponse(userDataDiskKey);
		}else
		{
			if(userLocalDiskData.newTaskDailys == "")
			{
				for(int i = 0;i < tempTasks.Length;i++)
				{
					AsyncTaskDaily temp = tempTasks[i];
					if(userLocalDiskData.newTaskDailys == "")
					{
						userLocalDiskData.newTaskDailys = temp.taskId.ToString();
					}else
					{
						userLocalDiskData.newTaskDailys = userLocalDiskData.newTaskDailys + "," + temp.taskId.ToString();
					}
				}
			}else
			{
				string[] ids = userLocalDiskData.newTaskDailys.Split(',');
				for(int i = 0;i < tempTasks.Length;i++)
				{
					AsyncTaskDaily temp = tempTasks[i];
					bool alreadySaved = false;
					for(int j = 0;j < ids.Length;j++)
					{
						if(ids[j].Equals(temp.taskId.ToString()))
						{
							alreadySaved = true;
							break;
						}
					}
					if(!alreadySaved)
					{
						userLocalDiskData.newTaskDailys = userLocalDiskData.newTaskDailys + "," + temp.taskId.ToString();
					}
				}
			}
			userLocalDiskData.saveResponse(userDataDiskKey);
		}
	}
	/// <summary>
	/// 获取本地保存的服装数据.
	/// </summary>
	public void initSecretaryClothsLocal()
	{
		// Each of the three saved lists is filled only while it is empty, so this seeds the lists
		// once and never adds later ids. secretaryCloths and cloths must not be null; the fashion
		// list may be null.
		int[] items = GM.current.playerClub.secretaryCloths;
		SecretaryFashionCloth[] items2 = GM.current.playerClub.secretaryFashionCloths;
		int[] items3 = GM.current.playerClub.cloths;
		string userDataDiskKey = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
		UserLocalDiskData userLocalDiskData = DiskDataFactory.createFromDisk<UserLocalDiskData> (userDataDiskKey + "_UserLocalDiskData");
		if(userLocalDiskData == null)
		{
			userLocalDiskData = new UserLocalDiskData();
			for(int i = 0;i < items.Length;i++)
			{
				int temp = items[i];
				if(userLocalDiskData.localSecretaryCloths == "")
				{
					userLocalDiskData.localSecretaryCloths = temp.ToString();
				}else
				{
					userLocalDiskData.localSecretaryCloths = userLocalDiskData.localSecretaryCloths + "," + temp.ToString();
				}
			}
			//初始化时装服装数据.
			if(items2 != null)
			{
				for(int i = 0;i < items2.Length;i++)
				{
					int tempId = items2[i].id;
					if(userLocalDiskData.localSecretaryFashionCloths == "")
					{
						userLocalDiskData.localSecretaryFashionCloths = tempId.ToString();
					}else
					{
						userLocalDiskData.localSecretaryFashionCloths = userLocalDiskData.localSecretaryFashionCloths + "," + tempId.ToString();
					}
				}
			}
			for(int i = 0;i < items3.Length;i++)
			{
				int temp = items3[i];
				if(userLocalDiskData.localSecretaryBoyCloths == "")
				{
					userLocalDiskData.localSecretaryBoyCloths = temp.ToString();
				}else
				{
					userLocalDiskData.localSecretaryBoyCloths = userLocalDiskData.localSecretaryBoyCloths + "," + temp.ToString();
				}
			}
			userLocalDiskData.saveResponse(userDataDiskKey);
		}else
		{
			if(userLocalDiskData.localSecretaryCloths == "")
			{
				for(int i = 0;i < items.Length;i++)
				{
					int temp = items[i];
					if (userLocalDiskData.localSecretaryCloths == "")
					{
						userLocalDiskData.localSecretaryCloths = temp.ToString();
					}else
					{
						userLocalDiskData.localSecretaryCloths = userLocalDiskData.localSecretaryCloths + "," + temp.ToString();
					}
				}
			}
			if(userLocalDiskData.localSecretaryFashionCloths == "" && items2 != null)
			{
				for(int i = 0;i < items2.Length;i++)
				{
					int tempId = items2[i].id;
					if(userLocalDiskData.localSecretaryFashionCloths == "")
					{
						userLocalDiskData.localSecretaryFashionCloths = tempId.ToString();
					}else
					{
						userLocalDiskData.localSecretaryFashionCloths = userLocalDiskData.localSecretaryFashionCloths + "," + tempId.ToString();
					}
				}
			}
			if(userLocalDiskData.localSecretaryBoyCloths == "")
			{
				for(int i = 0;i < items3.Length;i++)
				{
					int temp = items3[i];
					if(userLocalDiskData.localSecretaryBoyCloths == "")
					{
						userLocalDiskData.localSecretaryBoyCloths = temp.ToString();
					}else
					{
						userLocalDiskData.localSecretaryBoyCloths = userLocalDiskData.localSecretaryBoyCloths + "," + temp.ToString();
					}
				}
			}
			userLocalDiskData.saveResponse(userDataDiskKey);
		}
	}

	/// <summary>
	/// 压入数据到本地用来显示服装八个按钮上的光效.
	/// </summary>
	public void saveSecretaryClothsToLocal()
	{
		// Unlike initSecretaryClothsLocal, this merges new plain and boy clothing ids into the
		// saved lists so they only grow.
		int[] items = GM.current.playerClub.secretaryCloths;
		SecretaryFashionCloth[] items2 = GM.current.playerClub.secretaryFashionCloths;
		int[] items3 = GM.current.playerClub.cloths;//中锋
		string userDataDiskKey = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
		UserLocalDiskData userLocalDiskData = DiskDataFactory.createFromDisk<UserLocalDiskData> (userDataDiskKey + "_UserLocalDiskData");
		if(userLocalDiskData == null)
		{
			userLocalDiskData = new UserLocalDiskData();
			for(int i = 0;i < items.Length;i++)
			{
				int temp = items[i];
				if(userLocalDiskData.localSecretaryCloths == "")
				{
					userLocalDiskData.localSecretaryCloths = temp.ToString();
				}else
				{
					userLocalDiskData.localSecretaryCloths = userLocalDiskData.localSecretaryCloths + "," + temp.ToString();
				}
			}
			//初始化时装服装数据.
			if(items2 != null)
			{
				for(int i = 0;i < items2.Length;i++)
				{
					int tempId = items2[i].id;
					if(userLocalDiskData.localSecretaryFashionCloths == "")
					{
						userLocalDiskData.localSecretaryFashionCloths = tempId.ToString();
					}else
					{
						userLocalDiskData.localSecretaryFashionCloths = userLocalDiskData.localSecretaryFashionCloths + "," + tempId.ToString();
					}
				}
			}
			for(int i = 0;i < items3.Length;i++)
			{
				int temp = items3[i];
				if(userLocalDiskData.localSecretaryBoyCloths == "")
				{
					userLocalDiskData.localSecretaryBoyCloths = temp.ToString();
				}else
				{
					userLocalDiskData.localSecretaryBoyCloths = userLocalDiskData.localSecretaryBoyCloths + "," + temp.ToString();
				}
			}
			userLocalDiskData.saveResponse(userDataDiskKey);
		} else {
			if (userLocalDiskData.localSecretaryCloths == "") {
				for (int i = 0; i < items.Length; i++) {
					int temp = items [i];
					if (userLocalDiskData.localSecretaryCloths == "") {
						userLocalDiskData.localSecretaryCloths = temp.ToString ();
					} else {
						userLocalDiskData.localSecretaryCloths = userLocalDiskData.localSecretaryCloths + "," + temp.ToString ();
					}
				}
			} else {
				string[] ids = userLocalDiskData.localSecretaryCloths.Split (',');
				for (int i = 0; i < items.Length; i++) {
					int temp = items [i];
					bool alreadySaved = false;
					for (int j = 0; j < ids.Length; j++) {
						if (ids [j].Equals (temp.ToString ())) {
							alreadySaved = true;
							break;
						}
					}
					if (!alreadySaved) {
						userLocalDiskData.localSecretaryCloths = userLocalDiskData.localSecretaryCloths + "," + temp.ToString ();
					}
				}
			}
			//保存cachids时 是先清空数组再保存.
			userLocalDiskData.localSecretaryFashionCloths = "";
			if(items2 != null)
			{
				for(int i = 0;i < items2.Length;i++)
				{
					SecretaryFashionCloth temp = items2 [i];
					if(userLocalDiskData.localSecretaryFashionCloths == "")
					{
						userLocalDiskData.localSecretaryFashionCloths = temp.id.ToString ();
					}else
					{
						userLocalDiskData.localSecretaryFashionCloths = userLocalDiskData.localSecretaryFashionCloths + "," + temp.id.ToString ();
					}
				}
			}
			if(userLocalDiskData.localSecretaryBoyCloths == "")
			{
				for(int i = 0;i < items3.Length;i++)
				{
					int temp = items3[i];
					if(userLocalDiskData.localSecretaryBoyCloths == "")
					{
						userLocalDiskData.localSecretaryBoyCloths = temp.ToString();
					}else
					{
						userLocalDiskData.localSecretaryBoyCloths = userLocalDiskData.localSecretaryBoyCloths + "," + temp.ToString();
					}
				}
			}else
			{
				string[] ids = userLocalDiskData.localSecretaryBoyCloths.Split(',');
				for(int i = 0;i < items3.Length;i++)
				{
					int temp = items3[i];
					bool alreadySaved = false;
					for(int j = 0;j < ids.Length;j++)
					{
						if(ids[j].Equals(temp.ToString()))
						{
							alreadySaved = true;
							break;
						}
					}
					if(!alreadySaved)
					{
						userLocalDiskData.localSecretaryBoyCloths = userLocalDiskData.localSecretaryBoyCloths + "," + temp.ToString();
					}
				}
			}
			userLocalDiskData.saveResponse(userDataDiskKey);
		}
	}

	public void saveNewCard(Card[] allCards, CardPostionMini cardPostionMini)
	{
		// Clears isNew on every card at the given mini position, changing the shared card objects.
		foreach (Card card in allCards.Where(a => a.footballerPosition1.mini() == cardPostionMini).ToArray())
		{
			card.isNew = 0;
		} 
	}

	/// <summary>
	/// 对联赛的卡片排序G>S>Y>HM>PMB>PDS>Leg
	/// </summary>
	/// <returns>The sorted set challenge cards.</returns>
	public Card[] getSortedChallengeCards()
	{
		// Sorts curChallengeCards in place, then returns a separate copy of the sorted array.
		Array.Sort(curChallengeCards, new CurChallengeCardsOrderComparer());
		return curChallengeCards.ToArray();
	}

	/// <summary>
	/// 打开时如果是今天没签到则弹出签到界面未签0，签到后登陆签了1.
	/// </summary>
	/// <returns><c>true</c>, if sign today was needed, <c>false</c> otherwise.</returns>
	public bool needSignToday() {
		// 是今天没签到则弹出签到界面
		return signCount == 0 || enterGameTime.Date > signTime.Date;
	}

	/// <summary>
	/// 判断玩家是否能支付该道具数. 货币 等.
	/// </summary>
	/// <returns><c>true</c>, if pay was caned, <c>false</c> otherwise.</returns>
	public bool canPay(ClassType classType, int itemNumber) 
	{
		// Each currency is compared with its own balance field, the amount included; any other
		// class type cannot be paid and gives false.
		if (classType == ClassType.Money) 
		{
			return money >= itemNumber;
		} 
		else if (classType == ClassType.Diamond) 
		{
			return diamond >= itemNumber;
		} 
		else if (classType == ClassType.PopularityNumbers) 
		{
			return popularityNumbers >= itemNumber;
		} 
		else if (classType == ClassType.ExpeditionMoney) 
		{
			return expedition >= itemNumber;
		} 
		else if (classType == ClassType.SocietyCount) 
		{
			return societyCount >= itemNumber;
		} 
		else if (classType == ClassType.LeagueCount) 
		{
			return leagueNumbers >= itemNumber;
		} 
		else if (classType == ClassType.GoldenAwardsCount) 
		{
			return goldenAwardsNumber >= itemNumber;
		}
		else if( classType == ClassType.TacticsMoney) 
		{
			return tacticsMoneyNumber >= itemNumber;
		}
		return false;
	}

	/// <summary>
	/// 卡片面板的球员数据.
	/// </summary>
	[IFix.Core.IDTag(1)]
	public void refreshBallerInfo()
	{
		// The flag starts as true and is cleared by the first owned starter with a pending action;
		// borrowed starters are skipped.
		CCGlobalVariable.isFinishAllBallers_ = true;
		Card[] lineUpCards = getLineupCards(lineup);

		if (CCGlobalVariable.isFinishAllBallers_)
		{
			for(int i = 0,l = lineUpCards.Length;i < l;i++)
			{
				//去除联游卡的查询.
				if(lineUpCards[i].id < rentIdAdds && refreshBallerInfo(lineUpCards[i]))
				{
					CCGlobalVariable.isFinishAllBallers_ = false;
					break;
				}
			}
		}

		//如果上阵卡面都已判断，灵魂石还有新的，还有红点
		if (CCGlobalVariable.isFinishAllBallers_ &&
		    getSortedSoulStoneCards().Where(a => a.isRecruit && a.id < rentIdAdds).ToArray().Length >= 1)
		{
			// Also cleared when any owned, not-yet-held card can be recruited from soul stones.
			// getSortedSoulStoneCards clears the flag for such cards on its own as well.
			CCGlobalVariable.isFinishAllBallers_ = false;
		}
	}
	/// <summary>
	/// 封装球员判断信息 内调用方法
	/// </summary>
	/// <returns><c>true</c>, if red point was ised, <c>false</c> otherwise.</returns>
	/// <param name="card">Card.</param>
	/// <param name="soulStoneCard">Soul stone card.</param>
	public bool	isRedPoint(Card card, Card soulStoneCard)
	{
		// The soul-stone check runs first; the card's own actions are checked only when it gives
		// nothing.
		bool retBool = false;
		if (soulStoneCard != null && refreshBallerSoulStoneInfo(soulStoneCard))
		{
			retBool = true;
		}
		if (!retBool && refreshBallerInfo(card))
		{
			retBool = true;
		}
		return retBool;
	}
	/// <summary>
	/// 封装球员灵魂石判断
	/// </summary>
	/// <returns><c>true</c>, if baller soul stone info was refreshed, <c>false</c> otherwise.</returns>
	/// <param name="soulStoneCard">Soul stone card.</param>
	public bool refreshBallerSoulStoneInfo(Card soulStoneCard)
	{
		// Returns the card's isRecruit flag, which getSortedSoulStoneCards sets.
		bool isClick = false;
		if (soulStoneCard.isRecruit)
		{
			isClick = true;
			return isClick;
		}
		return isClick;
	}

	/// <summary>
	/// 缓存标记函数refreshBallerInfo冗余.
	/// </summary>
	/// <returns><c>true</c>, if baller info was refreshed, <c>false</c> otherwise.</returns>
	/// <param name="card">Card.</param>
	[IFix.Core.IDTag(0)]
	public bool refreshBallerInfo(Card card)
	{
		// Checks run in a fixed order and return at the first hit: step-up, then soul stones for
		// the next star, then armor slots, then fetter level-up.
		bool  isExixt= false;//护甲相关
		bool isClick = false;//可进阶
	
		if (card.canStepUp())
		{
			isClick = true;
			return isClick;
		}
		
		if (card.star < 5)
		{
			Item item = GM.current.playerClub.items.FirstOrDefault(a => a.type == ClassType.CardSoulStone && a.id == card.id);
			int itemNumber = item == null ? 0 : item.number;
			int showFIFAAbillity = GM.current.playerClub.getCardFIFAAbility(card);
			CardStarEvolution[] cards = CCEntityFactory.createBySource<CardStarEvolution>().Where(a => a.FIFAAbilityLevel == showFIFAAbillity).ToArray();
			CardStarEvolution cse = cards.FirstOrDefault(a => a.starLevel == card.star);
			// The star-evolution row for this tier and the card's current star must exist, or cse
			// is null and this line throws.
			if (itemNumber >= cse.soulStoneCount)//灵魂石数量大于召唤数量.
			{
				isClick = true;
				return isClick;
			}
		}
		
		if (card.armors == null)
		{
			return isClick;
		}
		// Six armor slots are read, so armors must hold at least six entries. Only slots the
		// card's level has reached and that are not yet worn count.
		for (int j = 0; j < 6; j++)
		{
			isExixt = exist(ClassType.Armor, card.armors[j].id);
			if (card.level >= card.armors[j].limitLevel
			    && !card.isWearing(card.armors[j], j + 1))
			{
				if (isExixt)
				{
					if (card.star > 0)//根据星级判断护甲穿戴，红点判断整体[逻辑]修改成这样，一星不能穿戴判断护甲为红.
					{
						isClick = true;
						return isClick;
					}
				}
				else
				{
					ItemComTree itemTree = card.armors[j].getComTree();
					// A leaf item counts when any copy is owned, regardless of star level.
					if (itemTree.children == null)
					{
						if (itemTree.getOwnItemNumber() > 0)
						{
							isClick = true;
							return isClick;
						}
					}
					else if (itemTree.canBeComposedAll())
					{
						// Returns here even when a star-0 card turns the result back to false, so
						// later slots and the fetter check are not reached.
						isClick = true;
						if (card.star < 1)//根据星级判断护甲穿戴，红点判断整体[逻辑]修改成这样，一星不能穿戴判断护甲为红.
						{
							isClick = false;
						}
						return isClick;
					}
				}
			}
		}
		
		if (card.canLevelUpFetter())
		{
			isClick = true;
			return isClick;
		}

		return isClick;
	}

	/// <summary>
	/// 添加事件函数.
	/// </summary>
	/// <param name="action">Action.</param>
	public void addEventListener(Action action) 
	{
		// The same action added twice runs twice; removeEventListener drops only one copy per
		// call.
		listenerList_.Add(action);
	}
	/// <summary>
	/// 移除事件函数.
	/// </summary>
	/// <param name="action">Action.</param>
	public void removeEventListener(Action action) 
	{
		listenerList_.Remove(action);
	}
	/// <summary>
	/// 清除事件函数.
	/// </summary>
	public void clearEventListeners() 
	{
		listenerList_.Clear();
	}

	/// <summary>
	/// 处理对应功能点时, 增加的事件函数.
	/// </summary>
	public void invokeEventListeners()
	{
		// Iterating from the end lets null entries be removed in place without skipping the entry
		// that follows.
		for (int i = listenerList_.Count - 1; i >= 0; i--) 
		{
			Action action = listenerList_[i];
			if (action != null) 
			{
				action();
			}
			else 
			{
				listenerList_.RemoveAt(i);
			}
		}
	}

	/// <summary>
	/// 返回位置的汉字含义.
	/// </summary>
	/// <returns>The card position name.</returns>
	/// <param name="cardPos">Card position.</param>
	public string getCardPosChName(CardPostion cardPos)
	{
		// Positions outside these twelve return "".
		if(cardPos == CardPostion.GK)
		{
			return "门将";
		}
		else if(cardPos == CardPostion.LB)
		{
			return "左后卫";
		}
		else if(cardPos == CardPostion.CB)
		{
			return "中后卫";
		}
		else if(cardPos == CardPostion.RB)
		{
			return "右后卫";
		}
		else if(cardPos == CardPostion.CDM)
		{
			return "后腰";
		}
		else if(cardPos == CardPostion.CM)
		{
			return "中前卫";
		}
		else if(cardPos == CardPostion.LM)
		{
			return "左前卫";
		}
		else if(cardPos == CardPostion.RM)
		{
			return "右前卫";
		}
		else if(cardPos == CardPostion.CAM)
		{
			return "前腰";
		}
		else if(cardPos == CardPostion.LW)
		{
			return "左边锋";
		}
		else if(cardPos == CardPostion.ST)
		{
			return "前锋";
		}
		else if(cardPos == CardPostion.RW)
		{
			return "右边锋";
		}
		else
		{
			return "";
		}
	}

	/// <summary>
	/// 获取FIFAAbillity的加载图片编号.
	/// </summary>
	/// <returns></returns>
	/// <param name="card">Card.</param>
	[IFix.Core.IDTag(1)]
	public int getCardFIFAAbility(Card card, bool isImage = false)
	{
		int retValue = 1;
		// Thresholds come from CardFIFAAbility row 1 and the ranges are half-open. With level1 =
		// 60 and level2 = 70, a rating of 65 gives 2 and 70 gives 3. Tier 7 starts at level6.
		CardFIFAAbility tempCFA =  CCEntityFactory.create<CardFIFAAbility>(1);
		if (card.FIFAAbility < tempCFA.level1)
		{
			retValue = 1;
		}
		else if (card.FIFAAbility >= tempCFA.level1 && card.FIFAAbility < tempCFA.level2)
		{
			retValue = 2;
		}
		else if (card.FIFAAbility >= tempCFA.level2 && card.FIFAAbility < tempCFA.level3)
		{
			retValue = 3;
		}
		else if (card.FIFAAbility >= tempCFA.level3 && card.FIFAAbility < tempCFA.level4)
		{
			retValue = 4;
		}
		else if (card.FIFAAbility >= tempCFA.level4 && card.FIFAAbility < tempCFA.level5)
		{
			retValue = 5;
		}
		else if (card.FIFAAbility >= tempCFA.level5 && card.FIFAAbility < tempCFA.level6)
		{
			retValue = 6;
		}
		else if (card.FIFAAbility >= tempCFA.level6)
		{
			retValue = 7;
		}

		// When the card's composeId is 16 and an image number is wanted, 700 is added, so tier 3
		// becomes 703.
		if (card.composeId == 16 & isImage)
		{
			retValue = 700 + retValue;
		}
		return retValue;
	}

	/// <summary>
	/// 获取FIFAAbillity的加载图片编号.
	/// </summary>
	/// <returns>The card FIF aability.</returns>
	/// <param name="FIFAAbility">FIFA ability.</param>
	[IFix.Core.IDTag(0)]
	public int getCardFIFAAbility(int FIFAAbility)
	{
		int result = 1;
		// Same tiering as the card overload, applied to a raw rating, without the image offset.
		CardFIFAAbility cSql = CCEntityFactory.create<CardFIFAAbility>(1);
		if (FIFAAbility < cSql.level1)
		{
			result = 1;
		}
		else if (FIFAAbility >= cSql.level1 && FIFAAbility < cSql.level2)
		{
			result = 2;
		}
		else if (FIFAAbility >= cSql.level2 && FIFAAbility < cSql.level3)
		{
			result = 3;
		}
		else if (FIFAAbility >= cSql.level3 && FIFAAbility < cSql.level4)
		{
			result = 4;
		}
		else if (FIFAAbility >= cSql.level4 && FIFAAbility < cSql.level5)
		{
			result = 5;
		}
		else if (FIFAAbility >= cSql.level5 && FIFAAbility < cSql.level6)
		{
			result = 6;
		}
		else if (FIFAAbility >= cSql.level6)
		{
			result = 7;
		}

		return result;
	}
	/// <summary>
	/// Gets the card FIF aability.
	/// </summary>
	/// <returns>The card FIF aability.</returns>
	/// <param name="FIFAAbility">FIFA ability.</param>
	public string getCardFIFAAbilityName(FIFAAbilityEnum FIFAAbility)
	{
		string name = "";
		// Unknown enum values give "".
		switch (FIFAAbility)
		{
		case FIFAAbilityEnum.Amateur:
			name = "预备级";
			break;
		case FIFAAbilityEnum.Normal:
			name = "职业级";
			break;
		case FIFAAbilityEnum.Star:
			name = "明星级";
			break;
		case FIFAAbilityEnum.Master:
			name = "大师级";
			break;
		case FIFAAbilityEnum.Legend:
			name = "传说级";
			break;
		case FIFAAbilityEnum.DiamondCard:
			name = "世界级";
			break;
		case FIFAAbilityEnum.GodCard:
			name = "神级";
			break;
		}
		return name;
	}
	/// <summary>
	/// 计算在线断线状态.
	/// </summary>
	/// <returns>The off line time.</returns>
	/// <param name="enterGameTime">Enter game time.</param>.
	public string GetOffLineTime(DateTime enterGameTime)
	{
		// If either time equals the fixed sentinel time, the result is "". The parameter hides the
		// enterGameTime field.
		if (serverCurrentTime != new DateTime(2010, 1, 1, 1, 1, 1) && enterGameTime != new DateTime(2010, 1, 1, 1, 1, 1))
		{
			TimeSpan t1 = new TimeSpan(enterGameTime.Ticks);//enterGameTime是当前客户端时间;  
			TimeSpan t2 = new TimeSpan(serverCurrentTime.Ticks);//serverCurrentTime服务器发过来的时间   
			string time = null;
			// The gap is absolute. Hours is a component, so 1 h 30 m gives "刚刚"; only a gap of five
			// minutes or less in total gives "在线". Two hours or more shows hours; 1 to 7 days shows
			// days.
			TimeSpan t = t1.Subtract(t2).Duration();
			// Further cases: 2 h 10 m gives "2小时", exactly one day gives "1天", and eight days or
			// more give "1周以上".
			if (t.Days < 1)
			{
				if (t.Hours <= 1)
				{
					if (t.TotalMinutes <= 5)
					{
						time="在线";
					}else
					{
						time="刚刚";
					}
				}
				else if (t.Hours > 1)
				{
					time = t.Hours.ToString() + "小时";
				}
			} 
			else if (t.Days >= 1 && t.Days <= 7)
			{
				time = t.Days.ToString() + "天";
			}
			else if (t.Days > 7)
			{
				time = "1周以上";
			}
			return time;
		} else
		{
			return "";
		}
	}

	/// <summary>
	/// 联赛消耗的js.
	/// </summary>
	/// <returns>The rank.</returns>
	/// <param name="level">Level.</param>
	public string LeagueRank(int level)
	{
		// Levels 2 to 6 map to D up to S; 1, 0, negatives and anything above 6 give "E".
		switch (level)
		{
		case 6:
			return "S";
		case 5:
			return "A";
		case 4:
			return "B";
		case 3:
			return "C";
		case 2:
			return "D";
		default:
			return "E";
		}
	}
	#endregion

#endregion
}
