namespace PRIVORA.PomeloProtocols{
	/// <summary>
	/// Each nested class groups the routes sent to one server handler. Every value follows Pomelo's
	/// "serverType.handlerName.methodName" form, and the server matches it character for character,
	/// so case and spelling must stay exactly as written. These are const fields, so C# copies each
	/// value into every assembly that reads it. After changing a string, rebuild every assembly
	/// that uses this table, or older copies will keep sending the previous route. The same member
	/// name, such as settlement or challengeMatch, can appear in several classes with a different
	/// handler segment, so always qualify it with the class name.
	/// </summary>
	public class game{
	/// <summary>
	/// playerHandler
	/// </summary>
	public class playerHandler{
	/// <summary>
	/// 进入游戏
	/// </summary>
	public const string enterGame = "game.playerHandler.enterGame";
	/// <summary>
	/// 微端进入游戏
	/// </summary>
	public const string entryGame = "game.playerHandler.entryGame";
	/// <summary>
	/// 购买气力
	/// </summary>
	public const string getEnergy = "game.playerHandler.getEnergy";
	/// <summary>
	/// 修改俱乐部名字
	/// </summary>
	public const string reviseClubName = "game.playerHandler.reviseClubName";
	/// <summary>
	/// 俱乐部名字 
	/// </summary>
	public const string createClubName = "game.playerHandler.createClubName";
	/// <summary>
	/// 设置引导完成
	/// </summary>
	public const string updateGuide = "game.playerHandler.updateGuide";
	/// <summary>
	/// 设置非强制完成
	/// </summary>
	public const string updateNotForceGuide = "game.playerHandler.updateNotForceGuide";
	/// <summary>
	/// 获取勇和杯比赛奖励
	/// </summary>
	public const string getYongCupMatchWinReward = "game.playerHandler.getYongCupMatchWinReward";
	/// <summary>
	/// 重置引导
	/// </summary>
	public const string resetGuide = "game.playerHandler.resetGuide";
	/// <summary>
	/// 设置俱乐部徽章
	/// </summary>
	public const string reviseClubBadgeId = "game.playerHandler.reviseClubBadgeId";
	/// <summary>
	/// 设置俱乐部彩边
	/// </summary>
	public const string reviseClubBorderId = "game.playerHandler.reviseClubBorderId";
	/// <summary>
	/// 金币换钻石
	/// </summary>
	public const string moneyExchange = "game.playerHandler.moneyExchange";
	/// <summary>
	/// 获取金币兑换钻石次数
	/// </summary>
	public const string getMoneyExchangeNumbers = "game.playerHandler.getMoneyExchangeNumbers";
	/// <summary>
	/// 钻石购买气力
	/// </summary>
	public const string diamondBuyEnergy = "game.playerHandler.diamondBuyEnergy";
	/// <summary>
	/// 获取钻石购买气力次数
	/// </summary>
	public const string getBuyEnergyNumbers = "game.playerHandler.getBuyEnergyNumbers";
	/// <summary>
	/// 改名
	/// </summary>
	public const string checkoutClubName = "game.playerHandler.checkoutClubName";
	/// <summary>
	/// 获取活动信息
	/// </summary>
	public const string getActivityInfo = "game.playerHandler.getActivityInfo";
	/// <summary>
	/// 游戏意见
	/// </summary>
	public const string opinion = "game.playerHandler.opinion";
	/// <summary>
	/// 获取球会取得意见回馈信息
	/// </summary>
	public const string suggestionInfo = "game.playerHandler.suggestionInfo";
	/// <summary>
	/// 获取服务器所有的意见信息
	/// </summary>
	public const string suggestionList = "game.playerHandler.suggestionList";
	/// <summary>
	/// 获取名片信息
	/// </summary>
	public const string getVisitingCard = "game.playerHandler.getVisitingCard";
	/// <summary>
	/// 设置名片中替补席球员的展示状态
	/// </summary>
	public const string setVisitingCardFalg = "game.playerHandler.setVisitingCardFalg";
	/// <summary>
	/// 获取名片中替补席球员的展示状态
	/// </summary>
	public const string getVisitingCardFalg = "game.playerHandler.getVisitingCardFalg";
	/// <summary>
	/// 获取彩边信息
	/// </summary>
	public const string getBorderInfo = "game.playerHandler.getBorderInfo";
	/// <summary>
	/// 社团赛匹配队伍
	/// </summary>
	public const string samPVP = "game.playerHandler.SamAskPVP";
	/// <summary>
	/// 社团赛同步与服务器信息
	/// </summary>
	public const string samPVPHeartBeat = "game.playerHandler.SamPVPHeartBeat";
	/// <summary>
	/// 设置背景图
	/// </summary>
	public const string setBackgroundImage = "game.playerHandler.setBackgroundImage";

	/// <summary>
	/// 联盟赛获取信息（废弃，新的合并到SamAskPVP 接口）
	/// </summary>
	public const string getLeagueEnemyInfo = "game.playerHandler.getLeagueEnemyInfo";
	/// <summary>
	/// 联盟赛获取球员信息（废弃，移植到leagueMatchHandler 里）
	/// </summary>
	public const string getLeagueEnemyCardInfo = "game.playerHandler.getLeagueEnemyCardInfo";
	
		/// <summary>
	/// 获取联盟赛分组积分信息
	/// </summary>
	public const string getClubMatchInfo = "game.playerHandler.getClubMatchInfo";
	/// <summary>
	/// 获取联盟赛积分排行帮信息
	/// </summary>
	public const string getClubMatchScoreRankInfo = "game.playerHandler.getClubMatchScoreRankInfo";
	/// <summary>
	/// 获取联盟赛比赛赛程信息
	/// </summary>
	public const string getCurLeagueMatchSchedules = "game.playerHandler.getCurLeagueMatchSchedules";
	/// <summary>
	/// 获取联盟赛本期射手排行榜、助攻排行榜，成功率排行榜
	/// </summary>
	public const string getCurLeagueShotRank = "game.playerHandler.getCurLeagueShotRank";
	/// <summary>
	/// 结束联盟赛，结算
	/// </summary>
	public const string getLeagueMatchResultInfo = "game.playerHandler.getLeagueMatchResultInfo";
	/// <summary>
	/// 获取联盟赛参赛一方俱乐部信息
	/// </summary>
	public const string getLeagueMatchClubInfo = "game.playerHandler.getLeagueMatchClubInfo";
	/// <summary>
	/// 获取红点提醒
	/// </summary>
	public const string getRedPointNotify = "game.playerHandler.getRedPointNotify";
	/// <summary>
	/// 登录前预置主界面
	/// </summary>
	public const string againSetClubInfo = "game.playerHandler.againSetClubInfo";
	/// <summary>
	/// 重置引导任务
	/// </summary>
	public const string resetGuideState = "game.playerHandler.resetGuideState";
	/// <summary>
	/// 联盟赛报名
	/// </summary>
	public const string getLeagueMatchSign = "game.playerHandler.getLeagueMatchSign";
	/// <summary>
	/// 联盟赛确认参赛
	/// </summary>
	public const string joinLeagueMatch = "game.playerHandler.joinLeagueMatch";
	/// <summary>
	/// 联盟赛推送
	/// </summary>
	public const string notifyLeagueMatchRank = "game.playerHandler.notifyLeagueMatchRank";
	/// <summary>
	/// 借卡
	/// </summary>
	public const string borrowCard = "game.playerHandler.borrowCard";
	/// <summary>
	/// 获取借出卡信息
	/// </summary>
	public const string lendCardByBorrowInfo = "game.playerHandler.lendCardByBorrowInfo";
	/// <summary>
	/// 解除借出卡
	/// </summary>
	public const string relieveLendCard = "game.playerHandler.relieveLendCard";
	/// <summary>
	/// 获取图鉴
	/// </summary>
	public const string getPokedex = "game.playerHandler.getPokedex";
	/// <summary>
	/// 获取图鉴奖励
	/// </summary>
	public const string getPokedexAwards = "game.playerHandler.getPokedexAwards";
	/// <summary>
	/// 登录前获取升星消耗
	/// </summary>
	public const string getGoldUpStar = "game.cardHandler.getGoldUpStar";

	/// <summary>
	/// 获取用户在线人数
	/// </summary>
	public const string getServerUserNum = "game.playerHandler.getServerUserNum";

	/// <summary>
	/// 发送IOS广告主数据
	/// </summary>
	public const string setBIiPhoneIDFA = "game.playerHandler.setBIiPhoneIDFA";

	/// <summary>
	/// 获取IOSHTTP推送信息
	/// </summary>
	public const string getIOSHttpPushMessage = "game.playerHandler.getIOSHttpPushMessage";

	/// <summary>
	/// 获取全部赛程链接
	/// </summary>
	public const string getAllMatchItems = "game.playerHandler.getAllMatchItems";

	/// <summary>
	/// 实名认证
	/// </summary>
	public const string realNameCertify = "game.playerHandler.realNameCertify";
	/// <summary>
	/// 获取实名认证状态
	/// </summary>
	public const string getBindingIdentityState = "game.playerHandler.getBindingIdentityState";

	/// <summary>
	/// 完成获取大礼包新手任务
	/// </summary>
	public const string updateGuideTaskCompleted = "game.playerHandler.updateGuideTaskCompleted";

	/// <summary>
	/// 获取双倍签到活动信息
	/// </summary>
	public const string getDoubleDayActivityInfo = "game.playerHandler.getDoubleDayActivityInfo";
	/// <summary>
	/// 测试教训
	/// </summary>
	public const string testCmd = "game.playerHandler.testCmd";

	/// <summary>
	/// 获取指定俱乐部基础信息
	/// </summary>
	public const string getClubBaseInfoById = "game.playerHandler.getClubBaseInfoById";
	/// <summary>
	/// 获取qq蓝钻专享信息
	/// </summary>
	public const string getQQBlueVipInfo = "game.playerHandler.getQQBlueVipInfo";
	/// <summary>
	/// 删除账号
	/// </summary>
	public const string deleteAccount = "game.playerHandler.deleteAccount";
	}

	/// <summary>
	/// honorRoomHandler
	/// </summary>
	public class honorRoomHandler{
	/// <summary>
	/// 获取荣誉室
	/// </summary>
	public const string getHonorRoom = "game.honorRoomHandler.getHonorRoom";
	/// <summary>
	/// 领取荣誉杯
	/// </summary>
	public const string getHonorRoomReward = "game.honorRoomHandler.getHonorRoomReward";
	/// <summary>
	/// 一键领取荣誉杯
	/// </summary>
	public const string getAllHonorRoomReward = "game.honorRoomHandler.getAllHonorRoomReward";
	/// <summary>
	/// 获取球会荣誉室
	/// </summary>
	public const string getSocietyHonorRoom = "game.honorRoomHandler.getSocietyHonorRoom";
	/// <summary>
	/// 获取球会荣誉杯
	/// </summary>
	public const string getOtherHonorRoom = "game.honorRoomHandler.getOtherHonorRoom";
	/// <summary>
	/// 设置个人荣誉
	/// </summary>
	public const string setHonorCupIcon = "game.honorRoomHandler.setHonorCupIcon";
	}

	/// <summary>
	/// cardHandler
	/// </summary>
	public class cardHandler{
	/// <summary>
	/// 解雇球员
	/// </summary>
	public const string fireCard = "game.cardHandler.fireCard";
	/// <summary>
	/// 装备护具
	/// </summary>
	public const string cardWearArmor = "game.cardHandler.cardWearArmor";
	/// <summary>
	/// 球员进阶
	/// </summary>
	public const string cardStepsUpgrade = "game.cardHandler.cardStepsUpgrade";
	/// <summary>
	/// 球员升级
	/// </summary>
	public const string cardLevelUpgrade = "game.cardHandler.cardLevelUpgrade";
	/// <summary>
	/// 球员升星
	/// </summary>
	public const string cardStarUpgrade = "game.cardHandler.cardStarUpgrade";
	/// <summary>
	/// 孵蛋&解封印 （确定：验证成功开始升级 取消：取消这个升级）
	/// </summary>
	public const string cardSummon = "game.cardHandler.cardSummon";
	/// <summary>
	/// 球员技能升级
	/// </summary>
	public const string cardSkillUpgrade = "game.cardHandler.cardSkillUpgrade";
	/// <summary>
	/// 获取球员技能培养信息
	/// </summary>
	public const string getSkillNumberInfo = "game.cardHandler.getSkillNumberInfo";
	/// <summary>
	/// 增加球员技能培养的次数
	/// </summary>
	public const string buySkillTimes = "game.cardHandler.buySkillTimes";
	/// <summary>
	/// 护具一键强化
	/// </summary>
	public const string cardArmorEnchantment = "game.cardHandler.cardArmorEnchantment";
	/// <summary>
	/// 护具一键升级
	/// </summary>
	public const string cardArmorOneKeyEnchantment = "game.cardHandler.cardArmorOneKeyEnchantment";
	/// <summary>
	/// 球员培养保留注入
	/// </summary>
	public const string saveNewToOld = "game.cardHandler.saveNewToOld";
	/// <summary>
	/// 更新单卡战斗力
	/// </summary>
	public const string updateCardAbility = "game.cardHandler.updateCardAbility";
	/// <summary>
	/// 更新阵容战斗力
	/// </summary>
	public const string updateLineupAbility = "game.cardHandler.updateLineupAbility";
	/// <summary>
	/// 设置球员技能概率
	/// </summary>
	public const string setCardSkillOdds = "game.cardHandler.setCardSkillOdds";
	/// <summary>
	/// 请求放生球员数量限制
	/// </summary>
	public const string releaseCard = "game.cardHandler.releaseCard";
	/// <summary>
	/// 预放生类型 1 一般放生 2 按照置顶/非置顶放生 3 按照置顶/非置顶/点卡替补放生
	/// </summary>
	public const string readyReleaseCard = "game.cardHandler.readyReleaseCard";
	/// <summary>
	/// 球员图鉴奖励领取
	/// </summary>
	public const string getLightCardAward = "game.cardHandler.getLightCardAward";
	/// <summary>
	/// 球员图鉴奖励一键领取
	/// </summary>
	public const string getAllLightCardAward = "game.cardHandler.getAllLightCardAward";
	/// <summary>
	/// 购买回收站的球员
	/// </summary>
	public const string buyBackCard = "game.cardHandler.buyBackCard";
	/// <summary>
	/// 使用特殊道具兑换指定球员
	/// </summary>
	public const string buyCardBySpecialItem = "game.cardHandler.buyCardBySpecialItem";
	/// <summary>
	/// 球员培养累积
	/// </summary>
	public const string cardForAccumulated = "game.cardHandler.cardForAccumulated";
	/// <summary>
	/// 获取球员累积奖励
	/// </summary>
	public const string getCardAccumulatedAwards = "game.cardHandler.getCardAccumulatedAwards";
	/// <summary>
	/// 球员射门值提升
	/// </summary>
	public const string cardStarShootUp = "game.cardHandler.cardStarShootUp";
	/// <summary>
	/// 改变球员锁定状态，priority为0解锁，为1时球员锁定（优先级2）
	/// </summary>
	public const string changeCardLockState = "game.cardHandler.changeCardLockState";
	/// <summary>
	/// 球员一键放生
	/// </summary>
	public const string batchReleaseCard = "game.cardHandler.batchReleaseCard";
	/// <summary>
	/// 准备一键放生球员
	/// </summary>
	public const string readyBatchReleaseCard = "game.cardHandler.readyBatchReleaseCard";
	/// <summary>
	/// 直接继承其他球员加成
	/// </summary>
	public const string cardInheritClassicCard = "game.cardHandler.cardInheritClassicCard";
	/// <summary>
	/// 准备完美继承球员
	/// </summary>
	public const string cardPerfectInheritNeedCoupom = "game.cardHandler.cardPerfectInheritNeedCoupom";
	/// <summary>
	/// 获取未展示球员
	/// </summary>
	public const string getUnShowCardInfo = "game.cardHandler.getUnShowCardInfo";
	/// <summary>
	/// 获取队长卡组
	/// </summary>
	public const string getCaptionCardGroup = "game.cardHandler.getCaptionCardGroup";
	/// <summary>
	/// 设置队长卡组
	/// </summary>
	public const string setCaptionCard = "game.cardHandler.setCaptionCard";
	}

	/// <summary>
	/// fetterCardHandler
	/// </summary>
	public class fetterCardHandler{
	/// <summary>
	/// 升级羁绊卡
	/// </summary>
	public const string levelUp = "game.fetterCardHandler.levelUp";
	/// <summary>
	/// Unlike its neighbour, this route has no summary. Its handler segment is fetterCardHandler,
	/// so the request goes to the same handler as levelUp.
	/// </summary>
	public const string openedFetterNumber = "game.fetterCardHandler.openedFetterNumber";
	}

	/// <summary>
	/// formationHandler
	/// </summary>
	public class formationHandler{
	/// <summary>
	/// 更换阵型
	/// </summary>
	public const string changeFormation = "game.formationHandler.changeFormation";
	/// <summary>
	/// 上下场
	/// </summary>
	public const string setLineupFormation = "game.formationHandler.setLineupFormation";
	/// <summary>
	/// 任命教练
	/// </summary>
	public const string setCoach = "game.formationHandler.setCoach";
	/// <summary>
	/// 解锁教练席
	/// </summary>
	public const string unlockFormation = "game.formationHandler.unlockFormation";
	/// <summary>
	/// 设定场上球员战术值
	/// </summary>
	public const string setBallerDuty = "game.formationHandler.setBallerDuty";
	/// <summary>
	/// 教练挖角,邀请教练
	/// </summary>
	public const string inviteCoach = "game.formationHandler.inviteCoach";
	/// <summary>
	/// 更新战力
	/// </summary>
	public const string updateLineupStrength = "game.formationHandler.updateLineupStrength";
	/// <summary>
	/// 获取阵容信息
	/// </summary>
	public const string getLinupInfo = "game.formationHandler.getLinupInfo";
	/// <summary>
	/// 获取当前阵容战术
	/// </summary>
	public const string getFormationBuffs = "game.formationHandler.getFormationBuffs";
	/// <summary>
	/// 购买阵法一次
	/// </summary>
	public const string buyFormationBuff = "game.formationHandler.buyFormationBuff";
	/// <summary>
	/// 获取一个阵容信息
	/// </summary>
	public const string getFormationBuffById = "game.formationHandler.getFormationBuffById";
	/// <summary>
	/// 阵容选中阵法
	/// </summary>
	public const string setLineupNewTacticsId = "game.formationHandler.setLineupNewTacticsId";
	/// <summary>
	/// 改变阵容球员状态
	/// </summary>
	public const string updateLineupCardState = "game.formationHandler.updateLineupCardState";

	}

	/// <summary>
	/// careerHandler
	/// </summary>
	public class careerHandler{
	/// <summary>
	/// 生涯快速完成
	/// </summary>
	public const string settlement = "game.careerHandler.settlement";
	/// <summary>
	/// 挑战比赛并返回战报（无伤害计算）
	/// </summary>
	public const string challengeCareer = "game.careerHandler.challengeCareer";
	}

	/// <summary>
	/// Every route in this class targets game.pataMatchHandler. Apart from those starting with
	/// "get", the constant names start with an upper-case letter only where the route's method
	/// segment does too, as in LaunchPataMatchChallenge. Changing the case of a constant name is
	/// safe, but changing the case inside the string changes the route.
	/// </summary>
	public class pataMatchHandler
	{
		/// <summary>
		/// 获取帕塔争霸-个人信息
		/// </summary>
		public const string getPataMatchInfo = "game.pataMatchHandler.getPataMatchInfo";
		/// <summary>
		///  获取可挑战列表
		/// </summary>
		public const string getPataMatchChallengers = "game.pataMatchHandler.getPataMatchChallengers";
		/// <summary>
		///  发起挑战
		/// </summary>
		public const string LaunchPataMatchChallenge = "game.pataMatchHandler.LaunchPataMatchChallenge";
		/// <summary>
		/// 挑战结果
		/// </summary>
		public const string LaunchPataMatchChallengeResult = "game.pataMatchHandler.LaunchPataMatchChallengeResult";
		/// <summary>
		/// 挑战记录列表
		/// </summary>
		public const string getPataMatchResultList = "game.pataMatchHandler.getPataMatchResultList";
		/// <summary>
		/// 挑战详情(俱乐部)
		/// </summary>
		public const string getPataMatchResultClubDetail = "game.pataMatchHandler.getPataMatchResultClubDetail";
		/// <summary>
		/// 挑战详情(双方的所有球员)
		/// </summary>
		public const string getPataMatchResultDetail = "game.pataMatchHandler.getPataMatchResultDetail";
		/// <summary>
		/// 查询 帕塔争霸挑战者信息
		/// </summary>
		public const string queryPataMatchChallengerInfo = "game.pataMatchHandler.queryPataMatchChallengerInfo";
		/// <summary>
		/// 领取帕塔争霸界面层数奖励
		/// </summary>
		public const string openPataLayerReward = "game.pataMatchHandler.openPataLayerReward";
		/// <summary>
		/// 购买帕塔次数
		/// </summary>
		public const string buyPataTimes = "game.pataMatchHandler.buyPataTimes";
	}

	/// <summary>
	/// The constant name does not always match the method segment. getQualifyChallengersList sends
	/// "getQualifyChallengers", so look up the route by the string, not by the constant name.
	/// </summary>
	public class qualifyHandler
	{
		/// <summary>
		/// 获取排位战-个人信息
		/// </summary>
		public const string getQualifyMeter = "game.qualifyHandler.getQualifyMeter";
		/// <summary>
		/// 排位战-可挑战列表
		/// </summary>
		public const string getQualifyChallengersList = "game.qualifyHandler.getQualifyChallengers";
		/// <summary>
		/// 发起排位战挑战
		/// </summary>
		public const string LaunchQualifyChallenge = "game.qualifyHandler.LaunchQualifyChallenge";
		/// <summary>
		/// 获取排位战战报
		/// </summary>
		public const string getLaunchQualifyChallengeResult = "game.qualifyHandler.getLaunchQualifyChallengeResult";
		/// <summary>
		/// 补发获取排位战战报
		/// </summary>
		public const string supplementGetLaunchQualifyChallengeResult = "game.qualifyHandler.supplementGetLaunchQualifyChallengeResult";
		/// <summary>
		/// 查询排位挑战者综合信息
		/// </summary>
		public const string getQualifyLeaguerInfo = "game.qualifyHandler.getQualifyLeaguerInfo";
		/// <summary>
		/// 购买排位挑战次数
		/// </summary>
		public const string buyQualifyTime = "game.qualifyHandler.buyQualifyTime";
		/// <summary>
		/// 排位战复仇
		/// </summary>
		public const string qualifyRevenge = "game.qualifyHandler.qualifyRevenge";
		/// <summary>
		/// 查询排位赛某人排名信息
		/// </summary>
		public const string getQualifyRankingByClubID = "game.qualifyHandler.getQualifyRankingByClubID";
		/// <summary>
		/// 查询排位赛所有排名信息
		/// </summary>
		public const string getLastQualifyRankings = "game.qualifyHandler.getLastQualifyRankings";

		/// <summary>
		/// This route has no summary. It belongs to the same qualifyHandler as getQualifyMeter, and
		/// its method segment adds "DetailResult" to that name.
		/// </summary>
		public const string getQualifyMeterDetailResult = "game.qualifyHandler.getQualifyMeterDetailResult";
	}

	/// <summary>
	/// clothRoomHandler
	/// </summary>
	public class clothRoomHandler{
	/// <summary>
	/// 修改俱乐部服饰id
	/// </summary>
	public const string reviseClubClothId = "game.clothRoomHandler.reviseClubClothId";
	/// <summary>
	/// 修改服饰
	/// </summary>
	public const string reviseClothId = "game.clothRoomHandler.reviseClothId";
	/// <summary>
	/// 修改女秘书服饰
	/// </summary>
	public const string reviseSecretaryClothId = "game.clothRoomHandler.reviseSecretaryClothId";

	/// <summary>
	/// This route has no summary. It targets clothRoomHandler, like reviseSecretaryClothId above,
	/// but its method segment differs by "Fashion". The two strings are distinct, so each reaches a
	/// separate server action.
	/// </summary>
	public const string reviseSecretaryFashionClothId = "game.clothRoomHandler.reviseSecretaryFashionClothId";
	/// <summary>
	/// This route has no summary. It is the read counterpart of reviseSecretaryFashionClothId and
	/// uses the same handler segment.
	/// </summary>
	public const string getSecretaryFashionClothInfo = "game.clothRoomHandler.getSecretaryFashionClothInfo";
	/// <summary>
	/// 获取服饰状态
	/// </summary>
	public const string clubClothState = "game.clothRoomHandler.clubClothState";

	/// <summary>
	/// 女秘书换装
	/// </summary>
	public const string startSecretaryDressRoom = "game.clothRoomHandler.startSecretaryDressRoom";
	}

	/// <summary>
	/// societyCupMatchHandler
	/// </summary>
	public class societyCupMatchHandler{
	/// <summary>
	/// 获取所有球会杯赛信息
	/// </summary>
	public const string getAllSocietyCupMatchInfo = "game.societyCupMatchHandler.getAllSocietyCupMatchInfo";
	/// <summary>
	/// 获取球会杯赛信息
	/// </summary>
	public const string getSocietyCupMatchInfo = "game.societyCupMatchHandler.getSocietyCupMatchInfo";
	/// <summary>
	/// 报名球会杯赛信息
	/// </summary>
	public const string signupSocietyCupMatch = "game.societyCupMatchHandler.signupSocietyCupMatch";
	/// <summary>
	/// 获取球会球员挑战信息
	/// </summary>
	public const string getSocietyCupMatchMySelectedClubIds = "game.societyCupMatchHandler.getSocietyCupMatchMySelectedClubIds";
	/// <summary>
	/// 获取元老争霸赛挑战者列表
	/// </summary>
	public const string getSocietyPreCupMatchChallengers = "game.societyCupMatchHandler.getPreSocietyCupMatchChallengers";
	/// <summary>
	/// 发起元老争霸赛挑战
	/// </summary>
	public const string LaunchSocietyPreCupMatchChallenge = "game.societyCupMatchHandler.LaunchPreSocietyCupMatchChallenge";
	/// <summary>
	/// 元老争霸赛挑战结果
	/// </summary>
	public const string LaunchSocietyPreCupMatchChallengeResult = "game.societyCupMatchHandler.LaunchPreSocietyCupMatchChallengeResult";
	/// <summary>
	/// This route has no summary. The string puts "Pre" right after "Launch", giving
	/// "supplementLaunchPreSocietyCupMatchChallengeResult", while the constant name uses
	/// "SocietyPre". Keep the string as it is when renaming the constant.
	/// </summary>
	public const string supplementLaunchSocietyPreCupMatchChallengeResult = "game.societyCupMatchHandler.supplementLaunchPreSocietyCupMatchChallengeResult";
	/// <summary>
	/// 显示双方球会杯赛对阵信息
	/// </summary>
	public const string getSocietyCupMatchLog = "game.societyCupMatchHandler.getSocietyCupMatchLog";
	/// <summary>
	/// 球会杯赛统计数据
	/// </summary>
	public const string getSocietyCupMatchStatistics = "game.societyCupMatchHandler.getSocietyCupMatchStatistics";
	/// <summary>
	/// 显示球会杯赛双方球会详细信息
	/// </summary>
	public const string getSocietyCupMatchDetailInfo = "game.societyCupMatchHandler.getSocietyCupMatchDetailInfo";
	/// <summary>
	/// 显示双方球会杯赛双方球会详细信息（开赛准备）
	/// </summary>
	public const string getSocietyCupMatchReadyInfo = "game.societyCupMatchHandler.getSocietyCupMatchReadyInfo";

	/// <summary>
	/// 请求开始杯赛打比赛
	/// </summary>
	public const string startSocietyCupMatch = "game.societyCupMatchHandler.startSocietyCupMatch";
	/// <summary>
	/// 战报结算
	/// </summary>
	public const string finishSocietyCupMatch = "game.societyCupMatchHandler.finishSocietyCupMatch";
	/// <summary>
	/// This route has no summary. It sits beside finishSocietyCupMatch, and the two strings differ
	/// only by the "supplement" prefix in the method segment, so choosing one over the other
	/// selects a different server action.
	/// </summary>
	public const string supplementFinishSocietyCupMatch = "game.societyCupMatchHandler.supplementFinishSocietyCupMatch";
	/// <summary>
	/// 取得杯赛统计中的球会列表
	/// </summary>
	public const string getSocietyCupMatchClubList = "game.societyCupMatchHandler.getSocietyCupMatchClubList";
	/// <summary>
	/// 决赛里的冠亚季军
	/// </summary>
	public const string getSocietyCupMatchResult = "game.societyCupMatchHandler.getSocietyCupMatchResult";
	/// <summary>
	/// 元老争霸赛查找连胜最高者
	/// </summary>
	public const string querySocietyCupMatchChallengerInfo = "game.societyCupMatchHandler.querySocietyCupMatchChallengerInfo";
	/// <summary>
	/// This route has no summary. It has the same "getPre…SocietyCupMatch" word order as the route
	/// strings above. The constant name keeps that order too, unlike
	/// getSocietyPreCupMatchChallengers.
	/// </summary>
	public const string getPreSocietyCupMatchResultList = "game.societyCupMatchHandler.getPreSocietyCupMatchResultList";
	/// <summary>
	/// This route has no summary. Its method segment ends in "ResultDetail", and the one on the
	/// next line ends in "ResultClubDetail". The same split appears in pataMatchHandler.
	/// </summary>
	public const string getPreSocietyCupMatchResultDetail = "game.societyCupMatchHandler.getPreSocietyCupMatchResultDetail";
	/// <summary>
	/// This route has no summary. It is the club-level counterpart of
	/// getPreSocietyCupMatchResultDetail on the same handler.
	/// </summary>
	public const string getPreSocietyCupMatchResultClubDetail = "game.societyCupMatchHandler.getPreSocietyCupMatchResultClubDetail";
	/// <summary>
	/// This route has no summary. It targets societyCupMatchHandler, not rankHandler, even though
	/// the name mentions a rank.
	/// </summary>
	public const string getSocietyCupMatchRankClubList = "game.societyCupMatchHandler.getSocietyCupMatchRankClubList";
	/// <summary>
	/// 球会购买元老争霸赛次数
	/// </summary>
	public const string buyPreSocietyCupMatchTime = "game.societyCupMatchHandler.buyPreSocietyCupMatchTime";
	}

	/// <summary>
	/// matchHandler
	/// </summary>
	public class matchHandler{
	/// <summary>
	/// 城市比赛快速结算
	/// </summary>
	public const string settlementMatch = "game.matchHandler.settlementMatch";
	/// <summary>
	/// 挑战比赛并返回战报（无伤害计算）
	/// </summary>
	public const string challengeMatch = "game.matchHandler.challengeMatch";
	/// <summary>
	/// 获取pve城市比赛信息
	/// </summary>
	public const string getMatchInfo = "game.matchHandler.getMatchInfo";
	/// <summary>
	/// 挑战比赛并返回战报（无伤害计算）
	/// </summary>
	public const string sweepMatch = "game.matchHandler.sweepMatch";
	/// <summary>
	/// 购买联赛的次数
	/// </summary>
	public const string buyEliteCareerTimes = "game.matchHandler.buyEliteCareerTimes";
	/// <summary>
	/// 强制退出比赛
	/// </summary>
	public const string forceQuitMatch = "game.matchHandler.forceQuitMatch";
	/// <summary>
	/// 领取星级奖励
	/// </summary>
	public const string getStarReward = "game.matchHandler.getStarReward";
	/// <summary>
	/// This route has no summary. It is listed next to getStarReward, and the two method segments
	/// differ only by "Elite".
	/// </summary>
	public const string getEliteStarReward = "game.matchHandler.getEliteStarReward";
	/// <summary>
	/// This route has no summary. Its handler segment is matchHandler, not careerHandler.
	/// </summary>
	public const string getMatchCareer = "game.matchHandler.getMatchCareer";
	/// <summary>
	/// 开始极速挑战
	/// </summary>
	public const string startTopSpeed = "game.matchHandler.startTopSpeed";

	/// <summary>
	/// 练球完成
	/// </summary>
	public const string trainMatchFinaish = "game.matchHandler.trainMatchFinaish";

	/// <summary>
	/// 更换球员并完成练习
	/// </summary>
	public const string changeBallerFinish = "game.matchHandler.changeBallerFinish";

	/// <summary>
	/// 小后场传球完成
	/// </summary>
	public const string downPassCenterTrainMatchFinish = "game.matchHandler.downPassCenterTrainMatchFinish";

	/// <summary>
	/// 长传射门完成
	/// </summary>
	public const string longPassTrainMatchFinish = "game.matchHandler.longPassTrainMatchFinish";

	/// <summary>
	/// 保持阵型完成
	/// </summary>
	public const string conditionSkip = "game.matchHandler.conditionSkip";

	/// <summary>
	/// This route has no summary. It targets the same matchHandler as startTopSpeed, and its method
	/// segment combines "sweep" with "TopSpeedMatch".
	/// </summary>
	public const string sweepTopSpeedMatch = "game.matchHandler.sweepTopSpeedMatch";

	}

	/// <summary>
	/// shopHandler
	/// </summary>
	public class shopHandler{
	/// <summary>
	/// 获取普通商店信息
	/// </summary>
	public const string getShopNormal = "game.shopHandler.getShopNormal";
	/// <summary>
	/// 普通商店信息
	/// </summary>
	public const string refreshShopNormal = "game.shopHandler.refreshShopNormal";
	/// <summary>
	/// 购买普通商店信息
	/// </summary>
	public const string buyShopNormal = "game.shopHandler.buyShopNormal";
	/// <summary>
	/// 获取神秘商店信息
	/// </summary>
	public const string getShopMystic = "game.shopHandler.getShopMystic";
	/// <summary>
	/// 刷新神秘商店信息
	/// </summary>
	public const string refreshShopMystic = "game.shopHandler.refreshShopMystic";
	/// <summary>
	/// 购买神秘商店信息
	/// </summary>
	public const string buyShopMystic = "game.shopHandler.buyShopMystic";
	/// <summary>
	/// 获取富豪商店信息
	/// </summary>
	public const string getShopRich = "game.shopHandler.getShopRich";
	/// <summary>
	/// 刷新富豪商店信息
	/// </summary>
	public const string refreshShopRich = "game.shopHandler.refreshShopRich";
	/// <summary>
	/// 购买富豪商店信息
	/// </summary>
	public const string buyShopRich = "game.shopHandler.buyShopRich";
	/// <summary>
	/// 获取远征商店信息
	/// </summary>
	public const string getShopExpedition = "game.shopHandler.getShopExpedition";
	/// <summary>
	/// 刷新远征商店信息
	/// </summary>
	public const string refreshShopExpedition = "game.shopHandler.refreshShopExpedition";
	/// <summary>
	/// 购买远征商店信息
	/// </summary>
	public const string buyShopExpedition = "game.shopHandler.buyShopExpedition";
	/// <summary>
	/// 获取竞技场商店信息
	/// </summary>
	public const string getShopArena = "game.shopHandler.getShopArena";
	/// <summary>
	/// 刷新竞技场商店信息
	/// </summary>
	public const string refreshShopArena = "game.shopHandler.refreshShopArena";
	/// <summary>
	/// 购买竞技场商店信息
	/// </summary>
	public const string buyShopArena = "game.shopHandler.buyShopArena";
	/// <summary>
	/// 获取球会商店信息
	/// </summary>
	public const string getShopSociety = "game.shopHandler.getShopSociety";
	/// <summary>
	/// 刷新球会商店信息
	/// </summary>
	public const string refreshShopSociety = "game.shopHandler.refreshShopSociety";
	/// <summary>
	/// 购买球会商店信息
	/// </summary>
	public const string buyShopSociety = "game.shopHandler.buyShopSociety";
	/// <summary>
	/// 获取球会商店信息
	/// </summary>
	public const string getguildShop = "game.shopHandler.getguildShop";

	/// <summary>
	/// 购买球会商店信息
	/// </summary>
	public const string buyguildShop = "game.shopHandler.buyguildShop";

	/// <summary>
	/// 刷新球会商店信息
	/// </summary>
	public const string refreshguildShop = "game.shopHandler.refreshguildShop";

	/// <summary>
	/// 获取联盟商店信息
	/// </summary>
	public const string getShopLeague = "game.shopHandler.getShopLeagueMatch";
	/// <summary>
	/// 刷新联赛商店信息
	/// </summary>
	public const string refreshShopLeague = "game.shopHandler.refreshShopLeagueMatch";
	/// <summary>
	/// 购买联盟商店信息
	/// </summary>
	public const string buyShopLeague = "game.shopHandler.buyShopLeagueMatch";

	/// <summary>
	/// 获取黄金商店信息
	/// </summary>
	public const string getShopGoldenAwards = "game.shopHandler.getShopGoldenAwards";
	/// <summary>
	/// 刷新黄金商店信息
	/// </summary>
	public const string refreshShopGoldenAwards = "game.shopHandler.refreshShopGoldenAwards";
	/// <summary>
	/// 购买黄金商店信息
	/// </summary>
	public const string buyShopGoldMatch = "game.shopHandler.buyShopGoldMatch";
	/// <summary>
	/// 批量购买
	/// </summary>
	public const string buyShopGoldMatchItems = "game.shopHandler.buyShopGoldMatchItems";
	/// <summary>
	/// 获取换装活动的信息
	/// </summary>
	public const string springChangeDressActivityInfo = "game.shopHandler.springChangeDressActivityInfo";

	/// <summary>
	/// This route has no summary. Its method name pattern matches springChangeDressActivityInfo
	/// above, and it uses the same shopHandler.
	/// </summary>
	public const string shopDiscountActivityInfo = "game.shopHandler.shopDiscountActivityInfo";


	/// <summary>
	/// 获得商店的信息
	/// </summary>
	public const string getShop = "game.shopHandler.getShop";
	/// <summary>
	/// 刷新商店的信息
	/// </summary>
	public const string refreshShop = "game.shopHandler.refreshShop";
	/// <summary>
	/// 购买商店里的道具
	/// </summary>
	public const string buyGoods = "game.shopHandler.buyGoods";
	/// <summary>
	/// 获取宝箱商店里的信息
	/// </summary>
	public const string getShopBoxItems = "game.shopHandler.getShopBoxItems";


	}

	/// <summary>
	/// paymentHandler
	/// </summary>
	public class paymentHandler{
	/// <summary>
	/// 测试充值
	/// </summary>
	public const string paymentForTest = "game.paymentHandler.paymentForTest";
	/// <summary>
	/// 获取充值信息
	/// </summary>
	public const string getPaymentInfo = "game.paymentHandler.getPaymentInfo";
	/// <summary>
	/// 购买VIP等级所需要的金额
	/// </summary>
	public const string buyVIPReward = "game.paymentHandler.buyVIPReward";
	/// <summary>
	/// 充值首次有礼
	/// </summary>
	public const string paymentForFirst = "game.paymentHandler.paymentForFirst";
	/// <summary>
	/// 充值每日有礼
	/// </summary>
	public const string paymentForEveryDay = "game.paymentHandler.paymentForEveryDay";
	/// <summary>
	/// 获取充值每日有礼领取奖励
	/// </summary>
	public const string getPaymentEveryDayAwards = "game.paymentHandler.getPaymentEveryDayAwards";
	/// <summary>
	/// 充值每日有礼
	/// </summary>
	public const string paymentForSevenDay = "game.paymentHandler.paymentForSevenDay";
	/// <summary>
	/// 顶级钻石的累积冲值
	/// </summary>
	public const string levelDiamondForAccumulated = "game.paymentHandler.levelDiamondForAccumulated";
	/// <summary>
	/// 顶级钻石的累积冲值的领取
	/// </summary>
	public const string getLevelDiamondAccumulatedAwards = "game.paymentHandler.getLevelDiamondAccumulatedAwards";

	/// <summary>
	/// 顶级钻石的累积冲值的领取 (购买)
	/// </summary>
	public const string buyLevelDiamondAccumulated = "game.paymentHandler.buyLevelDiamondAccumulated";
	/// <summary>
	/// This route has no summary. It is a read route on paymentHandler and pairs with
	/// buySoulStoneBox on the next line.
	/// </summary>
	public const string getBuySoulStoneBoxInfo = "game.paymentHandler.getBuySoulStoneBoxInfo";
	/// <summary>
	/// This route has no summary. It shares the "SoulStoneBox" stem with getBuySoulStoneBoxInfo
	/// above.
	/// </summary>
	public const string buySoulStoneBox = "game.paymentHandler.buySoulStoneBox";

	/// <summary>
	/// 冲值等级整天的累积充值
	/// </summary>
	public const string levelUpForAccumulated = "game.paymentHandler.levelUpForAccumulated";
	/// <summary>
	/// 冲值等级整天的累积充值--领取
	/// </summary>
	public const string getLevelUpAccumulatedAwards = "game.paymentHandler.getLevelUpAccumulatedAwards";
	/// <summary>
	/// 充值体力
	/// </summary>
	public const string strengthForAccumulated = "game.paymentHandler.strengthForAccumulated";
	/// <summary>
	/// 获取出卡概率
	/// </summary>
	public const string getGoldCardOutInfo = "game.paymentHandler.getGoldCardOutInfo";
	/// <summary>
	/// 充值体力-领取
	/// </summary>
	public const string getStrengthAccumulatedAwards = "game.paymentHandler.getStrengthAccumulatedAwards";
	/// <summary>
	/// 获取充值七日有礼
	/// </summary>
	public const string getPaymentSevenDayAwards = "game.paymentHandler.getPaymentSevenDayAwards";
	/// <summary>
	/// 获取首次募捐奖励
	/// </summary>
	public const string getPaymentFirstAwards = "game.paymentHandler.getPaymentFirstAwards";
	/// <summary>
	/// 获取充值参数
	/// </summary>
	public const string getTransId = "game.paymentHandler.getTransId";
	/// <summary>
	/// 获取IOS360充值订单
	/// </summary>
	public const string getTransIdForIOS360 = "game.paymentHandler.getTransIdForIOS360";

	/// <summary>
	/// 获取IOS光道充值订单
	/// </summary>
	public const string getTransIdForIOSSelleTor = "game.paymentHandler.getTransIdForIOSSelleTor";
	/// <summary>
	/// 获取Steam充值订单
	/// </summary>
	public const string getTransIdForSteam = "game.paymentHandler.getTransIdForSteam";
	/// <summary>
	/// 获取QQ充值订单
	/// </summary>
	public const string getTransIdForQQGame = "game.paymentHandler.getTransIdForQQGame";
	/// <summary>
	/// 获取Android360充值订单
	/// </summary>
	public const string getTransIdForAndroid360 = "game.paymentHandler.getTransIdForAndroid360";
	/// <summary>
	/// 获取Android360足球传奇充值订单
	/// </summary>
	public const string getTransIdForAndroid360ZQCQ = "game.paymentHandler.getTransIdForAndroid360ZQCQ";
	/// <summary>
	/// This route has no summary. Like the other getTransIdFor… routes, it has its own method
	/// segment on paymentHandler, and the suffix selects the variant.
	/// </summary>
	public const string getTransIdForAndroidKongZhongUC = "game.paymentHandler.getTransIdForAndroidKongZhongUC";
	/// <summary>
	/// This route has no summary. It is another getTransIdFor… variant, and the server tells the
	/// variants apart only by the suffix.
	/// </summary>
	public const string getTransIdForAndroidDQD = "game.paymentHandler.getTransIdForAndroidDQD";

	/// <summary>
	/// This route has no summary. It is another getTransIdFor… variant on paymentHandler.
	/// </summary>
	public const string getTransIdForAndroidTouTiao = "game.paymentHandler.getTransIdForAndroidTouTiao";

	/// <summary>
	/// 获取微信支付的充值订单
	/// </summary>
	public const string getTransIdForAndroidWeChat = "game.paymentHandler.getTransIdForAndroidWeChat";
	/// <summary>
	/// 获取支付宝支付的充值订单
	/// </summary>
	public const string getTransIdForAndroidAliPay = "game.paymentHandler.getTransIdForAndroidAliPay";
	/// <summary>
	/// 请求查询微信订单，轮循直到成功为止
	/// </summary>
	public const string queryWeChatPaymentState = "game.paymentHandler.queryWeChatPaymentState";
	/// <summary>
	/// 获取是否可以支付，审核不准支付
	/// </summary>
	public const string getCanPayFlag = "game.paymentHandler.getCanPayFlag";
	/// <summary>
	/// 获取充值订单的状态，如果全部充值要记录日志
	/// </summary>
	public const string getTransState = "game.paymentHandler.getTransState";

	/// <summary>
	/// This route has no summary. Its method segment starts with "submit", like the submit routes
	/// below, but it sends a transaction id rather than "TransInfo".
	/// </summary>
	public const string submitElnoLinTransId = "game.paymentHandler.submitElnoLinTransId";
	/// <summary>
	/// 提交苹果支付订单
	/// </summary>
	public const string submitAppleTransInfo = "game.paymentHandler.submitAppleTransInfo";
	/// <summary>
	/// 提交Steam的充值信息
	/// </summary>
	public const string submitSteamTransInfo = "game.paymentHandler.submitSteamTransInfo";
	/// <summary>
	/// 累积充值
	/// </summary>
	public const string paymentForAccumulated = "game.paymentHandler.paymentForAccumulated";
	/// <summary>
	/// 累积消费
	/// </summary>
	public const string consumeForAccumulated = "game.paymentHandler.consumeForAccumulated";
	/// <summary>
	/// 领取累积充值
	/// </summary>
	public const string getPaymentAccumulatedAwards = "game.paymentHandler.getPaymentAccumulatedAwards";
	/// <summary>
	/// 领取累积消费
	/// </summary>
	public const string getConsumeAccumulatedAwards = "game.paymentHandler.getConsumeAccumulatedAwards";

	/// <summary>
	/// 联赛等级整天的累积充值
	/// </summary>
	public const string leagueHomeForAccumulated = "game.paymentHandler.leagueHomeForAccumulated";
	/// <summary>
	/// 联赛等级整天的累积充值--领取
	/// </summary>
	public const string getLeagueHomeAccumulatedAwards = "game.paymentHandler.getLeagueHomeAccumulatedAwards";
	/// <summary>
	/// 获取活动排名
	/// </summary>
	public const string getActiveRank = "game.paymentHandler.getActiveRank";

	/// <summary>
	/// 首冲648奖励
	/// </summary>
	public const string paymentForFirst648 = "game.paymentHandler.paymentForFirst648";
	/// <summary>
	/// 机器猫首充开启
	/// </summary>
	public const string getPaymentFirstAwards648 = "game.paymentHandler.getPaymentFirstAwards648";
	/// <summary>
	/// 冲级活动
	/// </summary>
	public const string levelPaymentActivity = "game.paymentHandler.levelPaymentActivity";
	/// <summary>
	/// 领取充值等级活动的奖励
	/// </summary>
	public const string getLevelPaymentAwards = "game.paymentHandler.getLevelPaymentAwards";
	/// <summary>
	/// 领取排名奖励
	/// </summary>
	public const string getRankAward = "game.paymentHandler.getRankAward";

	/// <summary>
	/// qq版充值有礼
	/// </summary>
	public const string paymentForFirstQQ = "game.paymentHandler.paymentForFirstQQ";
	/// <summary>
	/// 获取QQ版充值首冲有礼
	/// </summary>
	public const string getPaymentFirstAwardsQQ = "game.paymentHandler.getPaymentFirstAwardsQQ";
	/// <summary>
	/// qq版充值冲级
	/// </summary>
	public const string levelPaymentActivityQQ = "game.paymentHandler.levelPaymentActivityQQ";
	/// <summary>
	/// 领取QQ版充值等级活动的奖励
	/// </summary>
	public const string getLevelPaymentAwardsQQ = "game.paymentHandler.getLevelPaymentAwardsQQ";
	/// <summary>
	/// QQ版本充值每日有礼
	/// </summary>
	public const string paymentForEveryDayQQ = "game.paymentHandler.paymentForEveryDayQQ";
	/// <summary>
	/// 领取QQ版本每日充值的奖励
	/// </summary>
	public const string getPaymentEveryDayAwardsQQ = "game.paymentHandler.getPaymentEveryDayAwardsQQ";

	/// <summary>
	/// qq版充值有礼
	/// </summary>
	public const string paymentForFirstQQBlueVip = "game.paymentHandler.paymentForFirstQQBlueVip";
	/// <summary>
	/// 获取QQ版充值首冲有礼
	/// </summary>
	public const string getPaymentFirstAwardsQQBlueVip = "game.paymentHandler.getPaymentFirstAwardsQQBlueVip";
	/// <summary>
	/// qq版充值冲级
	/// </summary>
	public const string levelPaymentActivityQQBlueVip = "game.paymentHandler.levelPaymentActivityQQBlueVip";
	/// <summary>
	/// 领取QQ版充值等级活动的奖励
	/// </summary>
	public const string getLevelPaymentAwardsQQBlueVip = "game.paymentHandler.getLevelPaymentAwardsQQBlueVip";
	/// <summary>
	/// QQ版本充值每日有礼
	/// </summary>
	public const string paymentForEveryDayQQBlueVip = "game.paymentHandler.paymentForEveryDayQQBlueVip";
	/// <summary>
	/// 领取QQ版本每日充值的奖励
	/// </summary>
	public const string getPaymentEveryDayAwardsQQBlueVip = "game.paymentHandler.getPaymentEveryDayAwardsQQBlueVip";
	}

	/// <summary>
	/// mailHandler
	/// </summary>
	public class mailHandler{
	/// <summary>
	/// 获取系统邮件
	/// </summary>
	public const string getSysMail = "game.mailHandler.getSysMail";
	/// <summary>
	/// 获取邮件访问对象
	/// </summary>
	public const string getMailAccessory = "game.mailHandler.getMailAccessory";
	/// <summary>
	/// 获取全部邮件访问对象
	/// </summary>
	public const string getAllMailAccessory = "game.mailHandler.getAllMailAccessory";
	/// <summary>
	/// 修改系统邮件的标记
	/// </summary>
	public const string refreshClubFlagSysMail = "game.mailHandler.refreshClubFlagSysMail";
	/// <summary>
	/// 删除系统邮件
	/// </summary>
	public const string deleteClubSysMail = "game.mailHandler.deleteClubSysMail";
	/// <summary>
	/// 发送邮件给指定的玩家
	/// </summary>
	public const string sendMailToPalyer = "game.mailHandler.sendMailToPalyer";
	/// <summary>
	/// 给球会所有成员发送邮件
	/// </summary>
	public const string sendMailsToSociatyMembers= "game.mailHandler.sendMailsToSociatyMembers";
	/// <summary>
	/// 获取clubid
	/// </summary>
	public const string searchClubIdByClubName = "game.mailHandler.searchClubIdByClubName";

	/// <summary>
	/// This route has no summary. The spelling "Readed" is part of the route string and must stay
	/// exactly as written.
	/// </summary>
	public const string deleteReadedMailsByClubId = "game.mailHandler.deleteReadedMailsByClubId";
	}

	/// <summary>
	/// guildTaskInfoHandler
	/// </summary>
	public class guildTaskInfoHandler{
	/// <summary>
	/// 用于获取球会任务信息
	/// </summary>
	public const string getguildtaskinfo = "game.guildTaskInfoHandler.getguildtaskinfo";

	/// <summary>
	/// This route has no summary. Like getguildtaskinfo, its method segment is all lower case, and
	/// the string must keep that case.
	/// </summary>
	public const string changeguildtaskiteminfo = "game.guildTaskInfoHandler.changeguildtaskiteminfo";
	}

	/// <summary>
	/// rankHandler
	/// </summary>
	public class rankHandler{
	/// <summary>
	/// 获取不同类型的榜单，及能力值，耍大牌榜，球员排行榜，ID排行榜
	/// </summary>
	public const string getDifferentRankByType = "game.rankHandler.getDifferentRankByType";
	/// <summary>
	/// 获取俱乐部排行榜信息
	/// </summary>
	public const string getRankClubInfoById = "game.rankHandler.getRankClubInfoById";
	/// <summary>
	/// 球会排位赛获取
	/// </summary>
	public const string getSocietyLeague = "game.rankHandler.getSocietyLeague";
	/// <summary>
	/// 球会声望排行
	/// </summary>
	public const string getSocietyReputation = "game.rankHandler.getSocietyReputation";
	/// <summary>
	/// 生涯排行榜
	/// </summary>
	public const string getCareerRank = "game.rankHandler.getCareerRank";
	/// <summary>
	/// 球会成员排行榜
	/// </summary>
	public const string getSocietyRankList = "game.rankHandler.getSocietyRankList";
	/// <summary>
	/// 球会世界排行榜
	/// </summary>
	public const string getSocietyWorldRank = "game.rankHandler.getSocietyWorldRank";
	/// <summary>
	/// 获取每种类型的冠军信息
	/// </summary>
	public const string getAllKindsOfChampions = "game.rankHandler.getAllKindsOfChampions";
	/// <summary>
	/// 获取世界榜top10
	/// </summary>
	public const string getWorldRankById = "game.worldRankHandle.getWorldRankById";
	/// <summary>
	/// 获取相应类型的世界排行榜的排行榜列表
	/// </summary>
	public const string getWorldRankList = "game.worldRankHandle.getWorldRankList";
	/// <summary>
	/// 获取跨服世界排行榜
	/// </summary>
	public const string getCrossWorldRank = "game.worldRankHandle.getCrossWorldRank";
	/// <summary>
	/// 获取竞技场的排名
	/// </summary>
	public const string getSuperArenaRank = "game.rankHandler.getSuperArenaRank";
	/// <summary>
	/// 获取战术家的排行榜
	/// </summary>
	public const string getTacticianRank = "game.rankHandler.getTacticianRank";
	/// <summary>
	/// 获取排位战的排行榜
	/// </summary>
	public const string getQualifyRankList = "game.rankHandler.getQualifyRankList";
	/// <summary>
	/// 获取所有所短榜的接口
	/// </summary>
	public const string getAllShortRankList = "game.rankHandler.getAllShortRankList";
	/// <summary>
	/// 社团对抗赛排行榜
	/// </summary>
	public const string getSocietyBattleRank = "game.rankHandler.getSocietyBattleRank";
	/// <summary>
	/// 球队对抗赛排行榜
	/// </summary>
	public const string getClubBattleRank= "game.rankHandler.getClubBattleRank";
	/// <summary>
	/// 通天塔排行榜
	/// </summary>
	public const string getTowerRank= "game.rankHandler.getTowerRank";
	/// <summary>
	/// 获取双排匹配排行榜
	/// </summary>
	public const string getDoubleRowRankList = "game.rankHandler.getDoubleRowRankList";
	/// <summary>
	/// 获取青训赛
	/// </summary>
	public const string getCityMatchRankList = "game.rankHandler.getCityMatchRankList";
	/// <summary>
	/// 获取巅峰赛排行榜
	/// </summary>
	public const string getSingleMatchRankList = "game.rankHandler.getSingleMatchRankList";
	/// <summary>
	/// 获取巅峰赛当日排行榜
	/// </summary>
	public const string getDaySingleMatchRankList= "game.rankHandler.getDaySingleMatchRankList";
	}

	/// <summary>
	/// drawCardHandler
	/// </summary>
	public class drawCardHandler{
	/// <summary>
	/// 获得系统的抽卡的信息
	/// </summary>
	public const string getDrawCardInfo = "game.drawCardHandler.getDrawCardInfo";
	/// <summary>
	/// 抽卡接口，抽10次
	/// </summary>
	public const string drawCards = "game.drawCardHandler.drawCards";

	/// <summary>
	/// This route has no summary. It targets drawCardHandler and follows the
	/// "…DiscountActivityInfo" pattern used by shopHandler.shopDiscountActivityInfo.
	/// </summary>
	public const string drawCardDiscountActivityInfo = "game.drawCardHandler.drawCardDiscountActivityInfo";
	/// <summary>
	/// This route has no summary. It is a read route on the same drawCardHandler.
	/// </summary>
	public const string  getTeamCardInfoArray= "game.drawCardHandler.getTeamCardInfoArray";
	}

	/// <summary>
	/// leagueMatchHandler
	/// </summary>
	public class leagueMatchHandler{
	/// <summary>
	/// This route has no summary. It starts a match on leagueMatchHandler, and finishLeagueMatch
	/// below ends one.
	/// </summary>
	public const string startLeagueMatch = "game.leagueMatchHandler.startLeagueMatch";
	/// <summary>
	/// This route has no summary. Its method name matches arenaHandler.setArenaMatchingInfo, but
	/// the handler segment is different.
	/// </summary>
	public const string setLeagueMatchingInfo = "game.leagueMatchHandler.setLeagueMatchingInfo";
	/// <summary>
	/// 联赛结果
	/// </summary>
	public const string finishLeagueMatch = "game.leagueMatchHandler.finishLeagueMatch";
	/// <summary>
	/// This route has no summary. Its string differs from finishLeagueMatch, so it is a separate
	/// server action.
	/// </summary>
	public const string supplementLeagueFinish = "game.leagueMatchHandler.supplementLeagueFinish";
	}

	/// <summary>
	/// arenaHandler
	/// </summary>
	public class arenaHandler{
	/// <summary>
	/// 获取俱乐部信息
	/// </summary>
	public const string getArenaList = "game.arenaHandler.getArenaList";
	/// <summary>
	/// 刷新对手
	/// </summary>
	public const string changeArenaList = "game.arenaHandler.changeArenaList";
	/// <summary>
	/// 查询竞技场对手信息
	/// </summary>
	public const string setArenaMatchingInfo = "game.arenaHandler.setArenaMatchingInfo";
	/// <summary>
	/// 发起挑战
	/// </summary>
	public const string challengeClub = "game.arenaHandler.challengeClub";
	/// <summary>
	/// 购买次数
	/// </summary>
	public const string buyArenaTimes = "game.arenaHandler.buyArenaTimes";
	/// <summary>
	/// 跳转战报
	/// </summary>
	public const string settlement = "game.arenaHandler.settlement";
	/// <summary>
	/// This route has no summary. It sits beside settlement on the same arenaHandler.
	/// </summary>
	public const string supplementArenaFinish = "game.arenaHandler.supplementArenaFinish";
	/// <summary>
	/// 获取top50
	/// </summary>
	public const string getTop50 = "game.arenaHandler.getTop50";
	/// <summary>
	/// 获取战报列表
	/// </summary>
	public const string getMatchLog = "game.arenaHandler.getMatchLog";
	/// <summary>
	/// 重置竞技场下次挑战时间
	/// </summary>
	public const string resetNextArenaTime= "game.arenaHandler.resetNextArenaTime";

	/// <summary>
	/// 强制退出比赛
	/// </summary>
	public const string forceQuitArenaMatch = "game.arenaHandler.forceQuitArenaMatch";

	/// <summary>
	/// 获取比赛的战绩
	/// </summary>
	public const string getMatchDetailResultById = "game.matchDetailResultHandler.getMatchDetailResultById";

	}

	/// <summary>
	/// superArenaHandler
	/// </summary>
	public class superArenaHandler{
	/// <summary>
	/// 获取竞技场的信息
	/// </summary>
	public const string getSuperArenaInfo = "game.superArenaHandler.getSuperArenaInfo";
	/// <summary>
	/// 获取战报的信息
	/// </summary>
	public const string getSuperArenaMatchLog = "game.superArenaHandler.getSuperArenaMatchLog";
	/// <summary>
	/// 购买竞技场的次数
	/// </summary>
	public const string buySuperArenaTimes = "game.superArenaHandler.buySuperArenaTimes";
	/// <summary>
	/// 重置竞技场下次挑战的时间
	/// </summary>
	public const string resetNextSuperArenaTime = "game.superArenaHandler.resetNextSuperArenaTime";
	/// <summary>
	/// 竞技场挑战接口
	/// </summary>
	public const string superArenaChallenge = "game.superArenaHandler.superArenaChallenge";
	/// <summary>
	/// 竞技场快速战斗接口
	/// </summary>
	public const string superArenaSettlement = "game.superArenaHandler.superArenaSettlement";
	/// <summary>
	/// 强制退出比赛
	/// </summary>
	public const string forceQuitsuperArenaMatch = "game.superArenaHandler.forceQuitsuperArenaMatch";
	/// <summary>
	/// 获取比赛的战绩
	/// </summary>
	public const string getSuperArenaMatchDetailResultById = "game.superArenaHandler.getSuperArenaMatchDetailResultById";
	/// <summary>
	/// 补充竞技场结算
	/// </summary>
	public const string supplementFinishSuperArenaMatch = "game.superArenaHandler.supplementFinishSuperArenaMatch";
	/// <summary>
	/// 获取竞技场排名的奖励
	/// </summary>
	public const string getSuperArenaRewards= "game.superArenaHandler.getSuperArenaRewards";
	}

	/// <summary>
	/// tacticianHandler
	/// </summary>
	public class tacticianHandler{
	/// <summary>
	/// 获取战术家的信息
	/// </summary>
	public const string getTacticianInfo = "game.tacticianHandler.getTacticianInfo";
	/// <summary>
	/// 向商店购买擂台球员
	/// </summary>
	public const string buyTacticianCard = "game.tacticianHandler.buyTacticianCard";
	/// <summary>
	/// 将擂台球员卖给商店
	/// </summary>
	public const string tacticianSellCard= "game.tacticianHandler.tacticianSellCard";
	/// <summary>
	/// 重置最高擂台的挑战次数的时间
	/// </summary>
	public const string tacticianResetChallengeTime = "game.tacticianHandler.tacticianResetChallengeTime";
	/// <summary>
	/// 更换擂台的球员
	/// </summary>
	public const string refreshCurAddCardList = "game.tacticianHandler.refreshCurAddCardList";
	/// <summary>
	/// 获取领取奖励
	/// </summary>
	public const string getTacticianRewards = "game.tacticianHandler.getTacticianRewards";
	/// <summary>
	/// 战术家快速报名
	/// </summary>
	public const string tacticianSignUp = "game.tacticianHandler.tacticianSignUp";
	/// <summary>
	/// 战术家战斗
	/// </summary>
	public const string tacticianChallenge = "game.tacticianHandler.tacticianChallenge";
	/// <summary>
	/// 获取战斗的所有记录
	/// </summary>
	public const string getTacticianLog = "game.tacticianHandler.getTacticianLog";
	/// <summary>
	/// 获取每次战斗的详细信息
	/// </summary>
	public const string getTacticianDetailResultById = "game.tacticianHandler.getTacticianDetailResultById";
	/// <summary>
	/// 战斗快速结算
	/// </summary>
	public const string tacticianSettlement = "game.tacticianHandler.tacticianSettlement";
	/// <summary>
	/// 强制退出比赛
	/// </summary>
	public const string forceQuitTactician = "game.tacticianHandler.forceQuitTactician";
	/// <summary>
	/// 补充战术家的战斗
	/// </summary>
	public const string supplementFinishTactician = "game.tacticianHandler.supplementFinishTactician";
	/// <summary>
	/// 战术家获取俱乐部的信息
	/// </summary>
	public const string getTacticianClubInfo = "game.tacticianHandler.getTacticianClubInfo";
	/// <summary>
	/// 战术家获取俱乐部的阵容的信息
	/// </summary>
	public const string getTacticianLineupData = "game.tacticianHandler.getTacticianLineupData";
	/// <summary>
	/// 战术家修改俱乐部的阵容的信息
	/// </summary>
	public const string setTacticianLineupData = "game.tacticianHandler.setTacticianLineupData";
	/// <summary>
	/// 获取当前阵容战术
	/// </summary>
	public const string getFormationBuffs= "game.tacticianHandler.getFormationBuffs";
	/// <summary>
	/// 购买阵法一次
	/// </summary>
	public const string buyFormationBuff = "game.tacticianHandler.buyFormationBuff";
	/// <summary>
	/// ff 阵容选中阵法
	/// </summary>
	public const string setLineupNewTacticsId= "game.tacticianHandler.setLineupNewTacticsId";
	}

	/// <summary>
	/// itemHandler
	/// </summary>
	public class itemHandler{
	/// <summary>
	/// 获取道具总的信息
	/// </summary>
	public const string getItemAllList = "game.itemHandler.getItemAllList";
	/// <summary>
	/// 出售道具或者灵魂石
	/// </summary>
	public const string sellItem = "game.itemHandler.sellItem";
	/// <summary>
	/// 一键合成
	/// </summary>
	public const string compositeItem = "game.itemHandler.compositeItem";
	/// <summary>
	/// DFC合成
	/// </summary>
	public const string compositePRIVORAItem = "game.itemHandler.compositePRIVORAItem";
	/// <summary>
	/// 使用消耗型（有使用条件）道具
	/// </summary>
	public const string usingConsumeItem = "game.itemHandler.usingConsumeItem";
	/// <summary>
	/// 使用升级材料（无使用条件）
	/// </summary>
	public const string upGrageItem = "game.itemHandler.upGrageItem";
	/// <summary>
	/// 净化开启羁绊
	/// </summary>
	public const string dcomposeUpGrage = "game.itemHandler.dcomposeUpGrage";
	/// <summary>
	/// 万能卡兑换对应的球员4步
	/// </summary>
	public const string wanNengChangeCardWrapper = "game.itemHandler.wanNengChangeCard";
	/// <summary>
	/// 灵魂石兑换万能卡
	/// </summary>
	public const string soulStoneChangeWanNeng = "game.itemHandler.soulStoneChangeWanNeng";
	/// <summary>
	/// 羁绊兑换万能卡 及万能之卡的分解
	/// </summary>
	public const string fetterCardToWanNeng = "game.itemHandler.fetterCardToWanNeng";
	/// <summary>
	/// 用钻石购买工资条
	/// </summary>
	public const string diamondBuyScoutTicket = "game.itemHandler.diamondBuyScoutTicket";
	/// <summary>
	/// 改变灵魂石锁定状态
	/// </summary>
	public const string changeSoulStoneLockState = "game.itemHandler.changeSoulStoneLockState";
	/// <summary>
	/// 改变羁绊卡锁定状态
	/// </summary>
	public const string changeFetterLockState = "game.itemHandler.changeFetterLockState";
	/// <summary>
	/// 灵魂石一键分解(dfc球员灵魂石，羁绊卡)
	/// </summary>
	public const string batchReleaseSoulStone = "game.itemHandler.batchReleaseSoulStone";
	/// <summary>
	/// privora 一键分解羁绊
	/// </summary>
	public const string batchReleaseFetter = "game.itemHandler.batchReleaseFetter";
	/// <summary>
	/// 消耗道具碎片转换
	/// </summary>
	public const string consumeItemDebrisConversion = "game.itemHandler.consumeItemDebrisConversion";
	/// <summary>
	/// 道具转换
	/// </summary>
	public const string itemExchangeInfo = "game.itemHandler.itemExchangeInfo";
	/// <summary>
	/// 道具转换→请求转换
	/// </summary>
	public const string itemExchange = "game.itemHandler.itemExchange";
	/// <summary>
	/// 获得宝箱卡
	/// </summary>
	public const string getBoxInfo = "game.itemHandler.getBoxInfo";
	/// <summary>
	/// 选择道具（after 2015-12-10版本）
	/// </summary>
	public const string selectItem = "game.itemHandler.selectItem";
	}

	/// <summary>
	/// freeArmorHandler
	/// </summary>
	public class freeArmorHandler{
	/// <summary>
	/// 装备（合成后合并穿着）
	/// </summary>
	public const string equip = "game.freeArmorHandler.equip";
	/// <summary>
	/// 卸下
	/// </summary>
	public const string unsnatch = "game.freeArmorHandler.unsnatch";
	/// <summary>
	/// 合成
	/// </summary>
	public const string composeFreeArmor = "game.freeArmorHandler.composeFreeArmor";
	/// <summary>
	/// 分解
	/// </summary>
	public const string splitFreeArmor = "game.freeArmorHandler.splitFreeArmor";
	/// <summary>
	/// 进阶
	/// </summary>
	public const string freeArmorLevelup = "game.freeArmorHandler.freeArmorLevelup";
	/// <summary>
	/// 球员护具进阶
	/// </summary>
	public const string cardFreeArmorLevelup = "game.freeArmorHandler.cardFreeArmorLevelup";
	/// <summary>
	/// 出售
	/// </summary>
	public const string sellFreeArmor = "game.freeArmorHandler.sellFreeArmor";
	/// <summary>
	/// 进阶卡替换成进阶材料
	/// </summary>
	public const string freeArmorLevelupByFreeArmor = "game.freeArmorHandler.freeArmorLevelupByFreeArmor";
	/// <summary>
	/// 球员的护具进阶卡替换成进阶材料
	/// </summary>
	public const string cardFreeArmorLevelupByFreeArmor = "game.freeArmorHandler.cardFreeArmorLevelupByFreeArmor";
	}

	/// <summary>
	/// superDrawCardHandler
	/// </summary>
	public class superDrawCardHandler{
	/// <summary>
	/// 抽卡大转盘信息
	/// </summary>
	public const string getSuperDrawCardTurntableInfo = "game.superDrawCardHandler.getSuperDrawCardTurntableInfo";
	/// <summary>
	/// 抽牌大转盘 单抽
	/// </summary>
	public const string getSuperDrawCardTurntableAward = "game.superDrawCardHandler.getSuperDrawCardTurntableAward";
	/// <summary>
	/// 有球会参与抽牌大转盘 <抽卡 抽卡获得的奖励 球会成员抽牌记录>
	/// </summary>
	public const string getSuperDrawCardTurntableUpDate = "game.superDrawCardHandler.getSuperDrawCardTurntableUpDate";
	/// <summary>
	/// 获取球员排行榜
	/// </summary>
	public const string getSuperDrawCardClubRank = "game.superDrawCardHandler.getSuperDrawCardClubRank";
	/// <summary>
	/// 获取本服务器抽牌大礼包日志 Super_Draw_Card_Get_All_Log
	/// </summary>
	public const string getSuperDrawCardLog = "game.superDrawCardHandler.getSuperDrawCardLog";
	}

	/// <summary>
	/// festivalHandler
	/// </summary>
	public class festivalHandler{
	/// <summary>
	/// 七日登陆信息
	/// </summary>
	public const string loginAwardInfo = "game.festivalHandler.loginAwardInfo";
	/// <summary>
	/// 七日登陆礼包
	/// </summary>
	public const string loginAward = "game.festivalHandler.loginAward";
	/// <summary>
	/// 固定转盘信息
	/// </summary>
	public const string getFixedTurntableInfo = "game.festivalHandler.getFixedTurntableInfo";
	/// <summary>
	/// 固定转盘抽奖
	/// </summary>
	public const string getFixedTurntableAward = "game.festivalHandler.getFixedTurntableAward";
	/// <summary>
	/// 固定转盘10连抽
	/// </summary>
	public const string getFixedTurntableTenAward = "game.festivalHandler.getFixedTurntableTenAward";
	/// <summary>
	/// 元素转盘信息
	/// </summary>
	public const string getBestTurntableInfo = "game.festivalHandler.getBestTurntableInfo";
	/// <summary>
	/// 元素转盘抽奖
	/// </summary>
	public const string getBestTurntableAward = "game.festivalHandler.getBestTurntableAward";
	/// <summary>
	/// 顺序转盘信息
	/// </summary>
	public const string getSequenceTurntableInfo = "game.festivalHandler.getSequenceTurntableInfo";
	/// <summary>
	/// 顺序转盘抽奖
	/// </summary>
	public const string getSequenceTurntableAward = "game.festivalHandler.getSequenceTurntableAward";
	/// <summary>
	/// 顺序转盘活动入口信息
	/// </summary>
	public const string sequenceTurnTableActivityInfo = "game.festivalHandler.sequenceTurnTableActivityInfo";
	/// <summary>
	/// 顺序转盘活动入口信息
	/// </summary>
	public const string bestTurnTableActivityInfo = "game.festivalHandler.bestTurnTableActivityInfo";
	/// <summary>
	/// 获取转盘聊天信息
	/// </summary>
	public const string getTurntableChatInfo = "game.festivalHandler.getTurntableChatInfo";
	/// <summary>
	/// 发送转盘聊天信息
	/// </summary>
	public const string sendTurntableChatInfo = "game.festivalHandler.sendTurntableChatInfo";
	/// <summary>
	/// 元素转盘信息
	/// </summary>
	public const string getCardTurntableInfo = "game.festivalHandler.getCardTurntableInfo";
	/// <summary>
	/// 球员抽奖
	/// </summary>
	public const string getCardTurntableAward = "game.festivalHandler.getCardTurntableAward";
	/// <summary>
	/// 球员十抽
	/// </summary>
	public const string getCardTurntableTenAward = "game.festivalHandler.getCardTurntableTenAward";
	/// <summary>
	/// 元素转盘球员兑换信息球员抽奖
	/// </summary>
	public const string getCardTurntableUpdate = "game.festivalHandler.getCardTurntableUpdate";
	/// <summary>
	/// 元素转盘信息
	/// </summary>
	public const string getHotspotTurntableInfo = "game.festivalHandler.getHotspotTurntableInfo";
	/// <summary>
	/// 元素转盘抽奖
	/// </summary>
	public const string getHotspotTurntableAward = "game.festivalHandler.getHotspotTurntableAward";
	/// <summary>
	/// 元素转盘10连抽
	/// </summary>
	public const string getHotspotTurntableTenAward = "game.festivalHandler.getHotspotTurntableTenAward";
	/// <summary>
	/// 雪球信息
	/// </summary>
	public const string getSnowBallInfo = "game.festivalHandler.getSnowBallInfo";
	/// <summary>
	/// 雪球射门接口
	/// </summary>
	public const string getSnowBallShoot = "game.festivalHandler.getSnowBallShoot";
	/// <summary>
	/// 开始雪球数值的接口
	/// </summary>
	public const string startSnowBall = "game.festivalHandler.startSnowBall";
	/// <summary>
	/// 雪球更新游戏中的数值
	/// </summary>
	public const string updateSnowBall = "game.festivalHandler.updateSnowBall";
	/// <summary>
	/// 雪球轮播接口
	/// </summary>
	public const string displaySnowBall = "game.festivalHandler.displaySnowBall";
	/// <summary>
	/// 抽签信息
	/// </summary>
	public const string drawLotsInfo = "game.festivalHandler.drawLotsInfo";
	/// <summary>
	/// 抽签接口
	/// </summary>
	public const string drawLots = "game.festivalHandler.drawLots";
	/// <summary>
	/// 使用签
	/// </summary>
	public const string useLots = "game.festivalHandler.useLots";
	/// <summary>
	/// 获取Buff
	/// </summary>
	public const string getLotsBuff = "game.festivalHandler.getLotsBuff";
	}

	/// <summary>
	/// taskDailyHandler
	/// </summary>
	public class taskDailyHandler{
	/// <summary>
	/// 获取每日任务列表
	/// </summary>
	public const string getTaskDailyAllList = "game.taskDailyHandler.getTaskDailyList";
	/// <summary>
	/// 获取任务累积领取
	/// </summary>
	public const string getTaskDailySevenDayReward = "game.taskDailyHandler.getTaskDailySevenDayReward";
	/// <summary>
	/// 领取任务奖励
	/// </summary>
	public const string getTaskDailyRewardGroup = "game.taskDailyHandler.getTaskDailyRewardGroup";
	/// <summary>
	/// 玩家分享任务
	/// </summary>
	public const string ShareTaskDaily = "game.taskDailyHandler.ShareTaskDaily";
	/// <summary>
	/// 充值活动
	/// </summary>
	public const string getPayActivityState = "game.taskDailyHandler.getPayActivityState";
	/// <summary>
	/// 领取2元任务奖励
	/// </summary>
	public const string getOneRmbReward = "game.taskDailyHandler.getOneRmbReward";
	/// <summary>
	/// 获取2元充值任务信息 GET_ONE_RMB_TASK_INFO
	/// </summary>
	public const string getOneRmbTaskInfo = "game.taskDailyHandler.getOneRmbTaskInfo";
	/// <summary>
	/// 获取答图答案
	/// </summary>
	public const string getAnswer = "game.taskDailyHandler.getAnswer";
	/// <summary>
	/// 提交答图答案
	/// </summary>
	public const string setAnswer = "game.taskDailyHandler.setAnswer";
	/// <summary>
	/// 领取答题奖励
	/// </summary>
	public const string getAnswerAward = "game.taskDailyHandler.getAnswerAward";
	/// <summary>
	/// 领取预下载奖励 GET_PRE_ACTIVITIES
	/// </summary>
	public const string getPreActivities = "game.taskDailyHandler.getPreActivities";
	/// <summary>
	/// 领取7天奖励 GET_SEVEN_DAY_REWARD
	/// </summary>
	public const string getSevenDayReward = "game.taskDailyHandler.getSevenDayReward";
	/// <summary>
	/// 签到打卡 SIGN_CLOCK
	/// </summary>
	public const string signClock = "game.taskDailyHandler.signClock";
	/// <summary>
    /// 加入进"全民足球"QQ群
	/// </summary>
	public const string addQQgroupTask = "game.taskDailyHandler.addQQgroupTask";
	}

	/// <summary>
	/// taskMainHandler
	/// </summary>
	public class taskMainHandler {
	/// <summary>
	/// 获取主线任务列表
	/// </summary>
	public const string getTaskMainAllList = "game.taskMainHandler.getTaskMainList";
	/// <summary>
	/// 领取主线任务奖励
	/// </summary>
	public const string getTaskMainRewardGroup = "game.taskMainHandler.getTaskMainRewardGroup";
	}

	/// <summary>
	/// challengeHandler
	/// </summary>
	public class challengeHandler{
	/// <summary>
	/// 获取比赛挑战信息
	/// </summary>
	public const string getChallengeInfo = "game.challengeHandler.getChallengeInfo";
	/// <summary>
	/// 获取比赛挑战备战信息
	/// </summary>
	public const string getChallengeClubInfo = "game.challengeHandler.getChallengeClubInfo";
	/// <summary>
	/// 开始比赛挑战
	/// </summary>
	public const string challengeStartMatch = "game.challengeHandler.challengeStartMatch";
	/// <summary>
	/// 比赛挑战战报
	/// </summary>
	public const string settlementMatchChallenge = "game.challengeHandler.settlementMatchChallenge";
	/// <summary>
	/// 获取可领取奖励
	/// </summary>
	public const string getChallengeReward = "game.challengeHandler.getChallengeReward";
	/// <summary>
	/// 刷新挑战信息
	/// </summary>
	public const string refreshChallengeInfo = "game.challengeHandler.refreshChallengeInfo";
	}

	/// <summary>
	/// chatHandler
	/// </summary>
	public class chatHandler{
	/// <summary>
	/// 发送喇叭聊天信息
	/// </summary>
	public const string sendSuonaChatInfo = "game.chatHandler.sendSuonaChatInfo";
	/// <summary>
	/// 开启喇叭聊天室
	/// </summary>
	public const string openSuonaChat = "game.chatHandler.openSuonaChat";
	/// <summary>
	/// 发送聊天内容
	/// </summary>
	public const string sendChatInfo= "game.chatHandler.sendChatInfo";
	/// <summary>
	/// 获取聊天信息
	/// </summary>
	public const string getChatInfo= "game.chatHandler.getChatInfo";
	/// <summary>
	/// 获取跑马灯信息
	/// </summary>
	public const string getPaoMaInfo= "game.chatHandler.getPaoMaInfo";
	}

	/// <summary>
	/// gmHandler
	/// </summary>
	public class gmHandler{
	/// <summary>
	/// 修改用户的信息
	/// </summary>
	public const string cmd = "game.gmHandler.cmd";
	}

	/// <summary>
	/// coachHandler
	/// </summary>
	public class coachHandler{
	/// <summary>
	/// 教练合成
	/// </summary>
	public const string compose = "game.coachHandler.compose";
	/// <summary>
	/// 教练分解
	/// </summary>
	public const string decompose = "game.coachHandler.decompose";
	/// <summary>
	/// 设置教练栏位身份
	/// </summary>
	public const string setCoachIdentity = "game.coachHandler.setCoachIdentity";
	/// <summary>
	/// 租用教练参加比赛
	/// </summary>
	public const string rentCoachForMatch = "game.coachHandler.rentCoachForMatch";
	}
	/// <summary>
	/// societyHandler
	/// </summary>
	public class societyHandler{
	/// <summary>
	/// 推荐球会
	/// </summary>
	public const string recommendSociety = "game.societyHandler.recommendSociety";
	/// <summary>
	/// 创建球会
	/// </summary>
	public const string createSociety = "game.societyHandler.createSociety";
	/// <summary>
	/// 申请加入球会
	/// </summary>
	public const string applyForSociety = "game.societyHandler.applyForSociety";
	/// <summary>
	/// 球会是否需要验证
	/// </summary>
	public const string getSocietyIsApproval = "game.societyHandler.getSocietyIsApproval";
	/// <summary>
	/// 根据球会名称搜素
	/// </summary>
	public const string searchSocietyByName = "game.societyHandler.searchSocietyByName";
	/// <summary>
	/// 查看我的球会
	/// </summary>
	public const string getClubSociety = "game.societyHandler.getClubSociety";
	/// <summary>
	/// 获取球会信息
	/// </summary>
	public const string getSocietyById = "game.societyHandler.getSocietyById";
	/// <summary>
	/// 获取申请信息
	/// </summary>
	public const string getApplyInfoList = "game.societyHandler.getApplyInfoList";
	/// <summary>
	/// 修改球会宣言
	/// </summary>
	public const string changeDeclaration = "game.societyHandler.changeDeclaration";
	/// <summary>
	/// 拒绝入会申请
	/// </summary>
	public const string rejectApplyFromClub = "game.societyHandler.rejectApplyFromClub";
	/// <summary>
	/// 球会日志
	/// </summary>
	public const string getSocietyAllLogs = "game.societyHandler.getSocietyAllLogs";
	/// <summary>
	/// 接受球员入会申请
	/// </summary>
	public const string checkSocietyApply = "game.societyHandler.checkSocietyApply";
	/// <summary>
	/// 球会信息球员信息
	/// </summary>
	public const string getSocietyClubInfoById = "game.societyHandler.getSocietyClubInfoById";
	/// <summary>
	/// 一键接受入会申请
	/// </summary>
	public const string oneKeyCheckSocietyApply = "game.societyHandler.oneKeyCheckSocietyApply";
	/// <summary>
	/// 发送邮件给所有的球会成员
	/// </summary>
	public const string sendMailByAllClubs = "game.societyHandler.sendMailByAllClubs";
	/// <summary>
	/// 查看球会球员信息
	/// </summary>
	public const string viewClubInfo = "game.societyHandler.viewClubInfo";
	/// <summary>
	/// 修改权限
	/// </summary>
	public const string changePrivilege = "game.societyHandler.changePrivilege";
	/// <summary>
	/// 退出球会
	/// </summary>
	public const string quitSociety = "game.societyHandler.quitSociety";
	/// <summary>
	/// 踢出球会
	/// </summary>
	public const string kickClub = "game.societyHandler.kickClub";
	/// <summary>
	/// 球会膜拜
	/// </summary>
	public const string worshipSociety = "game.societyHandler.worshipSociety";
	/// <summary>
	/// 球会信仰变动
	/// </summary>
	public const string changeSocietyFaithId = "game.societyHandler.changeSocietyFaithId";
	/// <summary>
	/// 修改玩家的球会数据
	/// </summary>
	public const string updateClubSocietyId = "game.societyHandler.updateClubSocietyId";
	/// <summary>
	/// 更改球会徽章
	/// </summary>
	public const string changeSocietyBadgeId = "game.societyHandler.changeSocietyBadgeId";
	/// <summary>
	/// 保存球会是否需要审核
	/// </summary>
	public const string saveSocietyIsApproval = "game.societyHandler.saveSocietyIsApproval";
	/// <summary>
	/// 申请加入球会
	/// </summary>
	public const string joinSociety = "game.societyHandler.joinSociety";
	/// <summary>
	/// 球会解散
	/// </summary>
	public const string dissolveSociety = "game.societyHandler.dissolveSociety";
	/// <summary>
	/// 球会取消解散
	/// </summary>
	public const string cancelDissolveSociety = "game.societyHandler.cancelDissolveSociety";
	/// <summary>
	/// 获取球会ID
	/// </summary>
	public const string getClubSocietyId = "game.societyHandler.getClubSocietyId";
	/// <summary>
	/// 根据球会获取球会积分记录
	/// </summary>
	public const string getSocietyPointLogById = "game.societyHandler.getSocietyPointLogById";
	/// <summary>
	/// 根据球会ID和QQ群更新QQ群
	/// </summary>
	public const string updateQQGroup = "game.societyHandler.updateQQGroup";
	/// <summary>
	/// 根据球会ID和名称更名
	/// </summary>
	public const string changeSocietyName = "game.societyHandler.changeSocietyName";
	/// <summary>
	/// 根据球会ID升级球会商店
	/// </summary>
	public const string upgradeSocietyShop = "game.societyHandler.upgradeSocietyShop";
	/// <summary>
	/// 根据球会ID获取所有在buf的buff 
	/// </summary>
	public const string getSocietyBuffs = "game.societyHandler.getSocietyBuffs";
	/// <summary>
	/// 球会刷新buff
	/// </summary>
	public const string refreshSocietyBuff = "game.societyHandler.refreshSocietyBuff";
	/// <summary>
	/// 球会购买buff
	/// </summary>
	public const string buySocietyBuff = "game.societyHandler.buySocietyBuff";

	}

	/// <summary>
	/// societyMatchHandler
	/// </summary>
	public class societyMatchHandler{
	/// <summary>
	/// 获取社团赛事当前状态
	/// </summary>
	public const string getSocietyMatchStatus = "game.societyMatchHandler.getSocietyMatchStatus";
	/// <summary>
	/// 获取社团赛事准备信息
	/// </summary>
	public const string getSocietyMatchReadyInfo = "game.societyMatchHandler.getSocietyMatchReadyInfo";
	/// <summary>
	/// 社团赛事报名
	/// </summary>
	public const string signupSocietyMatch = "game.societyMatchHandler.signupSocietyMatch";
	/// <summary>
	/// 获取敌方俱乐部列表
	/// </summary>
	public const string getEnemySocietyClubList = "game.societyMatchHandler.getEnemySocietyClubList";
	/// <summary>
	/// 查询敌方俱乐部
	/// </summary>
	public const string getEnemySocietyClubDetailed = "game.societyMatchHandler.getEnemySocietyClubDetailed";
	/// <summary>
	/// 开始比赛
	/// </summary>
	public const string startSocietyMatch = "game.societyMatchHandler.startSocietyMatch";
	/// <summary>
	/// 获取比赛双方球会详细信息
	/// </summary>
	public const string getSocietyClubLineup = "game.societyMatchHandler.getSocietyClubLineup";
	/// <summary>
	/// 结束比赛(传入是否成功参数)
	/// </summary>
	public const string finishSocietyMatch = "game.societyMatchHandler.finishSocietyMatch";
	/// <summary>
	/// This route has no summary. Its method segment adds the "supplement" prefix to
	/// finishSocietyMatch.
	/// </summary>
	public const string supplementFinishSocietyMatch = "game.societyMatchHandler.supplementFinishSocietyMatch";
	/// <summary>
	/// 获取俱乐部战斗记录
	/// </summary>
	public const string getSocietyMatchLog = "game.societyMatchHandler.getSocietyMatchLog";
	/// <summary>
	/// 获取俱乐部战报
	/// </summary>
	public const string getSocietyMatchResult = "game.societyMatchHandler.getSocietyMatchResult";
	/// <summary>
	/// 俱乐部战报统计
	/// </summary>
	public const string getSocietyMatchStatistics = "game.societyMatchHandler.getSocietyMatchStatistics";
	/// <summary>
	/// 球会对战积分排行
	/// </summary>
	public const string guildMatchScoreRank = "game.societyMatchHandler.guildMatchScoreRank";
	/// <summary>
	/// 获取已选择的俱乐部
	/// </summary>
	public const string getSelectedClubIds= "game.societyMatchHandler.getSelectedClubIds";
	/// <summary>
	/// 获取比赛前三名
	/// </summary>
	public const string getSocietyMatchChampion= "game.societyMatchHandler.getSocietyMatchChampion";
	/// <summary>
	/// 球会挑战设置
	/// </summary>
	public const string setSocietyMatchLineupId= "game.societyMatchHandler.setSocietyMatchLineupId";
	}

	/// <summary>
	/// societyTaskHandler
	/// </summary>
	public class societyTaskHandler{
	/// <summary>
	/// 获取社会任务任务
	/// </summary>
	public const string getSocietyTasks = "game.societyTaskHandler.getSocietyTasks";
	/// <summary>
	/// 领取球会任务奖励
	/// </summary>
	public const string getRewardSocietyTask = "game.societyTaskHandler.getRewardSocietyTask";
	}

	/// <summary>
	/// societyLeaseHandler
	/// </summary>
	public class societyLeaseHandler{
	/// <summary>
	/// 获取俱乐部的租出和租入的球员
	/// </summary>
	public const string getSocietyLeaseInfo = "game.societyLeaseHandler.getSocietyLeaseInfo";
	/// <summary>
	/// 出租教练
	/// </summary>
	public const string lendCoach = "game.societyLeaseHandler.lendCoach";
	/// <summary>
	/// 借出的租金信息
	/// </summary>
	public const string borrowCoachByLendInfo = "game.societyLeaseHandler.borrowCoachByLendInfo";
	/// <summary>
	/// 教练替换租借的教练
	/// </summary>
	public const string replaceRentCoach = "game.societyLeaseHandler.replaceRentCoach";
	}

	/// <summary>
	/// societyBossHandler
	/// </summary>
	public class societyBossHandler{
	/// <summary>
	/// 获取世界BOSS信息
	/// </summary>
	public const string getSocietyWorldBoss = "game.societyBossHandler.getSocietyWorldBoss";
	/// <summary>
	/// 发起世界BOSS挑战
	/// </summary>
	public const string launchWorldBossChallenge = "game.societyBossHandler.launchWorldBossChallenge";
	/// <summary>
	/// 获取世界BOSS挑战战报
	/// </summary>
	public const string launchWorldBossChallengeResult = "game.societyBossHandler.launchWorldBossChallengeResult";
	/// <summary>
	/// 获取世界BOSS双方俱乐部信息
	/// </summary>
	public const string getSocietyWorldBossClubInfo = "game.societyBossHandler.getSocietyWorldBossClubInfo";
	/// <summary>
	/// 获取世界BOSS战报
	/// </summary>
	public const string getGuildWorldBossLog = "game.societyBossHandler.getGuildWorldBossLog";
	/// <summary>
	/// 获取球会杀死BOSS数量排行
	/// </summary>
	public const string getWorldBossGuildRank = "game.societyBossHandler.getWorldBossGuildRank";
	/// <summary>
	/// 获取球会内球员杀死BOSS数量排行
	/// </summary>
	public const string getWorldBossClubRank = "game.societyBossHandler.getWorldBossClubRank";
	}

    /// <summary>
	/// societyInviteHandler
	/// </summary>
	public class societyInviteHandler{
		/// <summary>
    /// 获取球会招募信息
    /// </summary>
  public const string getCurrentRecommendList = "game.societyInviteHandler.getCurrentRecommendList";
    /// <summary>
    /// 获取球会招募信息
    /// </summary>
  public const string getRefreshRecommendList = "game.societyInviteHandler.getRefreshRecommendList";
    /// <summary>
    /// 邀请俱乐部加入球会
    /// </summary>
  public const string inviteClub = "game.societyInviteHandler.inviteClub";

    /// <summary>
    /// 同意加入球会
    /// </summary>
  public const string agreeInvite = "game.societyInviteHandler.agreeInvite";
  }
  /// <summary>
	/// goldenHandler
	/// </summary>
	public class goldenHandler{
	/// <summary>
	/// 获取寻宝的信息
	/// </summary>
	public const string getMatchInfo = "game.goldenHandler.getMatchInfo";
	/// <summary>
	/// 设置黄金赛的倍率
	/// </summary>
	public const string setGoldRote = "game.goldenHandler.setGoldRote";
	/// <summary>
	/// 开始寻宝开始进入正式的比赛
	/// </summary>
	public const string startGoldenMatch = "game.goldenHandler.startGoldenMatch";
	/// <summary>
	/// 发起挑战
	/// </summary>
	public const string challengeMatch = "game.goldenHandler.challengeMatch";
	/// <summary>
	/// 快速结束
	/// </summary>
	public const string settlementMatch = "game.goldenHandler.settlementMatch";
	/// <summary>
	/// 购买次数
	/// </summary>
	public const string buyGoldenMatchTimes = "game.goldenHandler.buyGoldenMatchTimes";
	/// <summary>
	/// 快速战斗
	/// </summary>
	public const string sweepMatch = "game.goldenHandler.sweepMatch";
	/// <summary>
	/// 金猪活动入口信息
	/// </summary>
	public const string goldenPigActivityInfo = "game.goldenHandler.goldenPigActivityInfo";
	/// <summary>
	/// 点金手活动入口信息
	/// </summary>
	public const string goldenDropActivityInfo = "game.goldenHandler.goldenDropActivityInfo";
	}

	/// <summary>
	/// friendHandler
	/// </summary>
	public class friendHandler{
		/// <summary>
		/// 获取好友列表
		/// </summary>
		public const string getFriends = "game.friendHandler.getFriends";
		/// <summary>
		/// 添加陌生人为好友
		/// </summary>
		public const string addStrangerFriend = "game.friendHandler.addStrangerFriend";
		/// <summary>
		/// 删除好友
		/// </summary>
		public const string removeFriend= "game.friendHandler.removeFriend";
		/// <summary>
		/// 获取推荐好友（搜素所有的玩家，但是不在好友列表中的）
		/// </summary>
		public const string getRecommendFriend= "game.friendHandler.getRecommendFriend";
		/// <summary>
		/// 搜索好友
		/// </summary>
		public const string searchFriend = "game.friendHandler.searchFriend";
		/// <summary>
		/// 获取请求信息
		/// </summary>
		public const string getFriendsApply = "game.friendHandler.getFriendsApply";
		/// <summary>
		/// 发送好友申请
		/// </summary>
		public const string addFriendApply = "game.friendHandler.addFriendApply";
		/// <summary>
		/// 同意好友申请
		/// </summary>
		public const string agreeFriendApply = "game.friendHandler.agreeFriendApply";
		/// <summary>
		/// 拒绝好友申请
		/// </summary>
		public const string rejectFriendApply = "game.friendHandler.rejectFriendApply";
		/// <summary>
		///同意全部好友申请
		/// </summary>
		public const string agreeAllFriendApply = "game.friendHandler.agreeAllFriendApply";
		/// <summary>
		///批量拒绝好友申请
		/// </summary>
		public const string rejectAllFriendApply= "game.friendHandler.rejectAllFriendApply";
		/// <summary>
		/// 发起挑战查看自己的阵容信息
		/// </summary>
		public const string getFirendLineup = "game.friendHandler.getFirendLineup";
		/// <summary>
		/// 设置自己的yunvaid
		/// </summary>
		public const string saveYunvaUserId = "game.friendHandler.saveYunvaUserId";
		/// <summary>
		/// 发起对战
		/// </summary>
		public const string startChallenge = "game.friendHandler.startChallenge";
		/// <summary>
		/// 受邀接受对战
		/// </summary>
		public const string agreeChallenge = "game.friendHandler.agreeChallenge";
		/// <summary>
		/// 查询闯关阵容是否准备好
		/// </summary>
		public const string isChallengeReady = "game.friendHandler.isChallengeReady";
		/// <summary>
		/// 取消好友对战
		/// </summary>
		public const string cancelChallenge = "game.friendHandler.cancelChallenge";
		/// <summary>
		/// 进入赛场
		/// </summary>
		public const string enterMatch = "game.friendHandler.enterMatch";
		/// <summary>
		/// 结束比赛
		/// </summary>
		public const string finishMatch = "game.friendHandler.finishMatch";
		/// <summary>
		/// 获取比赛的日志
		/// </summary>
		public const string getMatchLog = "game.friendHandler.getMatchLog";
		/// <summary>
		/// 查询我是否取消了挑战
		/// </summary>
		public const string isCancel = "game.friendHandler.isCancel";
		/// <summary>
		/// 查询异步的好有关系 一方可能足球没有关注
		/// </summary>
		public const string isFriend = "game.friendHandler.isFriend";
    /// <summary>
    /// 好友战 线上对战接口
    /// </summary>
    public const string challenge = "game.friendHandler.challenge";
	}

	/// <summary>
	/// redPackHandler
	/// </summary>
	public class redPackHandler{
		/// <summary>
		/// 获取红包信息
		/// </summary>
		public const string getSocietyRedPackInfo = "game.redPackHandler.getSocietyRedPackInfo";
		/// <summary>
		/// 发红包详情
		/// </summary>
		public const string createRedPack = "game.redPackHandler.createRedPack";
		/// <summary>
		/// 抢红包
		/// </summary>
		public const string openRedPack = "game.redPackHandler.openRedPack";
		/// <summary>
		///根据红包的Id获取红包的记录
		/// </summary>
		public const string getRedPackDetailById= "game.redPackHandler.getRedPackDetailById";
		/// <summary>
		/// 根据球会的ID查询红包的信息
		/// </summary>
		public const string findRedPackBySocietyId = "game.redPackHandler.findRedPackBySocietyId";
		/// <summary>
		/// 获得俱乐部的领取记录
		/// </summary>
		public const string getRecordsByClubId = "game.redPackHandler.getRecordsByClubId";
		/// <summary>
		/// 根据红包ID获得俱乐部的领取记录
		/// </summary>
		public const string getRecordsByRedPackId = "game.redPackHandler.getRecordsByRedPackId";
		/// <summary>
		/// 获得红包的上下限的活动信息
		/// </summary>
		public const string getRedPackActivityInfo = "game.redPackHandler.getRedPackActivityInfo";
		/// <summary>
		/// 领取活动的红包
		/// </summary>
		public const string openRedPackActivity = "game.redPackHandler.openRedPackActivity";
	}

	/// <summary>
	/// The misspelling "Hendler" appears in both the class name and every route string. The strings
	/// must keep it, because the server matches the handler segment exactly.
	/// </summary>
	public class bindAccountDevInfoHendler
	{
		/// <summary>
		/// 获取游客账号绑定信息
		/// </summary>
		public const string getAccountDevBindInfo = "game.bindAccountDevInfoHendler.getAccountDevBindInfo";
		/// <summary>
		/// 绑定用户名和密码
		/// </summary>
		public const string bindUsernameAndPassword = "game.bindAccountDevInfoHendler.bindUsernameAndPassword";
		/// <summary>
		/// 验证手机
		/// </summary>
		public const string verifyPhoneNumber = "game.bindAccountDevInfoHendler.verifyPhoneNumber";
		/// <summary>
		/// 绑定手机
		/// </summary>
		public const string bindPhoneNumber = "game.bindAccountDevInfoHendler.bindPhoneNumber";
		/// <summary>
		/// 更改手机绑定
		/// </summary>
		public const string changeBindPhoneNumber = "game.bindAccountDevInfoHendler.changeBindPhoneNumber";
		/// <summary>
		/// 发送验证码
		/// </summary>
		public const string sendSmscode = "game.bindAccountDevInfoHendler.sendSmscode";
	}

  /// <summary>
  /// This class has no summary, but its routes follow the same form as the rest and target
  /// game.settingHandler.
  /// </summary>
  public class settingHandler {
    /// <summary>
    /// 获取全局公告
    /// </summary>
    public const string getInteriorNotice = "game.settingHandler.getInteriorNotice";
    /// <summary>
    /// 兑换码
    /// </summary>
    public const string redeemCode = "game.settingHandler.redeemCode";
    /// <summary>
    /// 兑换码开启状态
    /// </summary>
    public const string redeemCodeOpenState = "game.settingHandler.redeemCodeOpenState";
	}

	/// <summary>
	/// pkmatchHandler
	/// </summary>
	public class pkmatchHandler{
		/// <summary>
		/// 获取pk赛三胜奖励日排名
		/// </summary>
		public const string getWinGoldenAwardsDayRank = "game.pkmatchHandler.getWinGoldenAwardsDayRank";
		/// <summary>
		/// 获取pk赛三胜奖励总排名
		/// </summary>
		public const string getWinGoldenAwardsSumRank = "game.pkmatchHandler.getWinGoldenAwardsSumRank";
		/// <summary>
		/// 获取本服本次pk赛排名或者赛程
		/// </summary>
		public const string getLocalServerRankOrSchedule= "game.pkmatchHandler.getLocalServerRankOrSchedule";
		/// <summary>
		/// 取得邀请信息
		/// </summary>
		public const string getAppointment = "game.pkmatchHandler.getAppointment";
		/// <summary>
		/// 发起预约
		/// </summary>
		public const string sendAppointment = "game.pkmatchHandler.sendAppointment";
		/// <summary>
		/// 改变预约时间
		/// </summary>
		public const string changeAppointment = "game.pkmatchHandler.changeAppointment";
		/// <summary>
		/// 取消预约
		/// </summary>
		public const string cancelAppointment = "game.pkmatchHandler.cancelAppointment";
		/// <summary>
		/// 选择时间同意预约
		/// </summary>
		public const string agreeAppointment = "game.pkmatchHandler.agreeAppointment";
		/// <summary>
		/// 发起对战
		/// </summary>
		public const string challenge = "game.pkmatchHandler.challenge";
		/// <summary>
		/// 上传本服一场比赛的结果
		/// </summary>
		public const string commitResult = "game.pkmatchHandler.commitResult";
		/// <summary>
		/// 补充 PK赛战斗结果
		/// </summary>
		public const string supplementPKMatchChallengeResult = "game.pkmatchHandler.supplementPKMatchChallengeResult";
		/// <summary>
		/// 打开PK赛详情界面
		/// </summary>
		public const string getDetailResult = "game.pkmatchHandler.getDetailResult";


	}
	/// <summary>
	/// PRIVORAMatchHandler
	/// </summary>
	public class PRIVORAMatchHandler{
		/// <summary>
		/// 获取巅峰赛排位赛资格信息
		/// </summary>
		public const string getQualifyState = "game.matchHandler.getQualifyState";
		/// <summary>
		/// 获取巅峰最新阵容信息
		/// </summary>
		public const string getMatchAllLienupInfo= "game.matchHandler.getMatchAllLienupInfo";
		/// <summary>
		/// 设置巅峰赛使用阵容
		/// </summary>
		public const string setMatchLienupId= "game.matchHandler.setMatchLienupId";
		/// <summary>
		/// 报名巅峰赛
		/// </summary>
		public const string signUpRoom = "game.matchHandler.signUpRoom";
		/// <summary>
		/// 取消报名
		/// </summary>
		public const string cancelSignUpRoom = "game.matchHandler.cancelSignUpRoom";
		/// <summary>
		/// 巅峰赛结算
		/// </summary>
		public const string overMatch= "game.matchHandler.overMatch";
		/// <summary>
		/// 获取比赛信息
		/// </summary>
		public const string getMatchInfo = "game.matchHandler.getMatchInfo";
		/// <summary>
		/// 加入房间
		/// </summary>
		public const string joinRoom = "game.matchHandler.joinRoom";
		/// <summary>
		/// 强制退出
		/// </summary>
		public const string forceQuitRoom = "game.matchHandler.forceQuitRoom";
		/// <summary>
		/// 获取房间信息
		/// </summary>
		public const string getRoomInfo = "game.matchHandler.getRoomInfo";
		/// <summary>
		/// 获取当前赛季巅峰赛开小奖的排行数据
		/// </summary>
		public const string getRankListInfo = "game.matchHandler.getRankListInfo";
		/// <summary>
		/// 获取本赛季已开放的赛季奖励信息
		/// </summary>
		public const string getSeasonRewardListInfo = "game.matchHandler.getSeasonRewardListInfo";
		/// <summary>
		/// 领取赛季奖励
		/// </summary>
		public const string receiveSeasonReward = "game.matchHandler.receiveSeasonReward";
		/// <summary>
		/// 查看玩家当前赛季排位信息、赛季阵容
		/// </summary>
		public const string getRankClubInfo = "game.matchHandler.getRankClubInfo";
		/// <summary>
		/// 客户端打开好友界面时，获取卡牌批次
		/// </summary>
		public const string getBuyCardList = "game.matchHandler.getBuyCardList";
		/// <summary>
		/// 客户端设置是否锁定刷新按钮
		/// </summary>
		public const string setRefreshCardLockStatus = "game.matchHandler.setRefreshCardLockStatus";
		/// <summary>
		/// 客户端点击刷新按钮，刷新批次号
		/// </summary>
		public const string refreshCardList = "game.matchHandler.refreshCardList";
		/// <summary>
		/// 巅峰赛购买球员
		/// </summary>
		public const string buyMatchCard = "game.matchHandler.buyMatchCard";
		/// <summary>
		/// 出售球员
		/// </summary>
		public const string sellMatchCard = "game.matchHandler.sellMatchCard";
		/// <summary>
		/// 结算后获取奖励选择列表
		/// </summary>
		public const string getRoundRewardList = "game.matchHandler.getRoundRewardList";
		/// <summary>
		/// 结算后选择奖励
		/// </summary>
		public const string selectRoundReward = "game.matchHandler.selectRoundReward";
		/// <summary>
		/// 装备护具
		/// </summary>
		public const string wearlArmor = "game.matchHandler.wearlArmor";
		/// <summary>
		/// 卸下护具
		/// </summary>
		public const string uninstallArmor = "game.matchHandler.uninstallArmor";
		/// <summary>
		/// 卸下散搭配
		/// </summary>
		public const string uninstallAllArmor = "game.matchHandler.uninstallAllArmor";
		/// <summary>
		/// 巅峰赛更换球员护具
		/// </summary>
		public const string changeCardArmor = "game.matchHandler.changeCardArmor";
		/// <summary>
		/// 巅峰赛使用祈福道具
		/// </summary>
		public const string useProp = "game.matchHandler.useProp";
		/// <summary>
		/// 巅峰赛兑换祈福道具
		/// </summary>
		public const string exchangeProp = "game.matchHandler.exchangeProp";
		/// <summary>
		/// 巅峰赛更换护具
		/// </summary>
		public const string changeArmor = "game.matchHandler.changeArmor";
		/// <summary>
		/// 护具升级接口
		/// </summary>
		public const string upgradeArmor = "game.matchHandler.upgradeArmor";
		/// <summary>
		/// 球员商店升级接口
		/// </summary>
		public const string upgradeCardShopLevel = "game.matchHandler.upgradeCardShopLevel";
		/// <summary>
		/// 开始对战
		/// </summary>
		public const string challengeMatch = "game.matchHandler.challengeMatch";
		/// <summary>
		/// 快速战斗
		/// </summary>
		public const string settlementMatch = "game.matchHandler.settlementMatch";
		/// <summary>
		/// 强制退出比赛
		/// </summary>
		public const string forceQuitMatch = "game.matchHandler.forceQuitMatch";
		/// <summary>
		/// 设置阵型
		/// </summary>
		public const string setLineupFormation = "game.matchHandler.setLineupFormation";
		/// <summary>
		/// 保存俱乐部阵容信息(阵型和球员)
		/// </summary>
		public const string saveLineupData = "game.matchHandler.saveLineupData";
		/// <summary>
		/// 获取阵容信息
		/// </summary>
		public const string getLineupData = "game.matchHandler.getLineupData";
		/// <summary>
		/// 设置球员上下场位置
		/// </summary>
		public const string setBallerDuty = "game.matchHandler.setBallerDuty";
		/// <summary>
		/// 设置球员技能上下场位置
		/// </summary>
		public const string setCardSkillOdds = "game.matchHandler.setCardSkillOdds";
		/// <summary>
		/// 上场选战术
		/// </summary>
		public const string setLineupNewTacticsId = "game.matchHandler.setLineupNewTacticsId";
		/// <summary>
		/// 获取当前阵容战术
		/// </summary>
		public const string getFormationBuffs = "game.matchHandler.getFormationBuffs";
		/// <summary>
		/// 购买阵法一次
		/// </summary>
		public const string buyFormationBuff = "game.matchHandler.buyFormationBuff";
		/// <summary>
		/// 排位战战斗记录
		/// </summary>
		public const string getQualifyRankLog = "game.matchHandler.getQualifyRankLog";
		/// <summary>
		/// 排位赛比赛结果查询球员战绩信息
		/// </summary>
		public const string getQualifyRankLogDetailedInfo = "game.matchHandler.getQualifyRankLogDetailedInfo";
		/// <summary>
		/// 排位赛比赛结果查询球会信息
		/// </summary>
		public const string getQualifyRankLogClubInfo = "game.matchHandler.getQualifyRankLogClubInfo";
		/// <summary>
		/// 排位赛比赛结果查询球员战绩信息
		/// </summary>
		public const string getCupMatchLogDetailedInfo = "game.matchHandler.getCupMatchLogDetailedInfo";
		/// <summary>
		/// 排位赛比赛结果查询球会信息
		/// </summary>
		public const string getCupMatchLogClubInfo = "game.matchHandler.getCupMatchLogClubInfo";
		/// <summary>
		/// 一键全开彩蛋
		/// </summary>
		public const string openAllColoredEgg = "game.matchHandler.openAllColoredEgg";
		/// <summary>
		/// 是否开启杯赛
		/// </summary>
		public const string getCupStatus = "game.matchHandler.getCupStatus";
		/// <summary>
		/// 获得杯赛的所有的信息
		/// </summary>
		public const string getAllCupMatchInfo = "game.matchHandler.getAllCupMatchInfo";
		/// <summary>
		/// 获得比赛的个人信息
		/// </summary>
		public const string getCupMatchInfo = "game.matchHandler.getCupMatchInfo";
		/// <summary>
		/// 获得我的小组
		/// </summary>
		public const string getMyCupGroup = "game.matchHandler.getMyCupGroup";
		/// <summary>
		/// 获得小组的球队信息
		/// </summary>
		public const string getGroupInfo = "game.matchHandler.getGroupInfo";
		/// <summary>
		/// 获得阶段奖励
		/// </summary>
		public const string getTimeReward = "game.matchHandler.getTimeReward";
		/// <summary>
		/// 获得对战玩家的信息
		/// </summary>
		public const string recordRobotClubInfo = "game.matchHandler.recordRobotClubInfo";
		/// <summary>
		/// 进入比赛推送战斗信息
		/// </summary>
		public const string enterRoom = "game.matchHandler.enterRoom";
		/// <summary>
		/// 获得比赛日期安排
		/// </summary>
		public const string getAllMatchItems = "game.matchHandler.getAllMatchItems";
		/// <summary>
		/// 获得比赛到某阶段之前的日期
		/// </summary>
		public const string waitMatchInfo = "game.matchHandler.waitMatchInfo";
		/// <summary>
		/// 引导完成
		/// </summary>
		public const string guideOverMatch = "game.matchHandler.guideOverMatch";
		/// <summary>
		/// 获得预选赛的奖励
		/// </summary>
		public const string getQualifyResult = "game.matchHandler.getQualifyResult";
		/// <summary>
		/// 训练赛信息
		/// </summary>
		public const string getFrienflyMatchInfo = "game.matchHandler.getFrienflyMatchInfo";
		/// <summary>
		/// 获取巅峰赛联赛、四大赛区的球员id列表
		/// </summary>
		public const string getSyncCardsInfo = "game.matchHandler.getSyncCardsInfo";
		/// <summary>
		/// 获取collcetCardData，value中的数据为cardId列表
		/// </summary>
		public const string getStarCards = "game.matchHandler.getStarCards";
		/// <summary>
		/// 青训赛信息
		/// </summary>
		public const string getCityMatchInfo = "game.matchHandler.getCityMatchInfo";
		/// <summary>
		/// 一对一赛信息
		/// </summary>
		public const string getOneOnOneInfo = "game.matchHandler.getOneOnOneInfo";
		/// <summary>
		/// 关闭一对一赛
		/// </summary>
		public const string closeOneOnOne = "game.matchHandler.closeOneOnOne";
	}

	/// <summary>
	/// practiceMatchHandler
	/// </summary>
	public class practiceMatchHandler{
	/// <summary>
	/// 获取训练赛信息
	/// </summary>
	public const string getStepInfo = "game.practiceMatchHandler.getStepInfo";
	/// <summary>
	/// 开始比赛
	/// </summary>
	public const string startMatch = "game.practiceMatchHandler.startMatch";
	/// <summary>
	/// 训练赛结算
	/// </summary>
	public const string overMatch = "game.practiceMatchHandler.overMatch";
	}

	/// <summary>
	/// towerMatchHandler
	/// </summary>
	public class towerMatchHandler{
	/// <summary>
	/// 获取pkmatch间信息
	/// </summary>
	public const string getStepInfo = "game.towerMatchHandler.getStepInfo";
	/// <summary>
	/// 开始比赛
	/// </summary>
	public const string startMatch = "game.towerMatchHandler.startMatch";
	/// <summary>
	/// 比赛结算
	/// </summary>
	public const string overMatch = "game.towerMatchHandler.overMatch";
	/// <summary>
	/// 选择buff
	/// </summary>
	public const string selectBuff = "game.towerMatchHandler.selectBuff";
	}

	/// <summary>
	/// This is the only route here whose server segment is "connector" rather than "game", so
	/// Pomelo sends it to a connector server.
	/// </summary>
	public class gameEntryHandler{
	/// <summary>
	/// 进入游戏
	/// </summary>
	public const string entry = "connector.gameEntryHandler.entry";
	}

	/// <summary>
	/// doubleRowMatchHandler
	/// </summary>
	public class doubleRowMatchHandler {
		/// <summary>
		/// 获取队伍信息
		/// </summary>
		public const string getTeamInfo = "game.doubleRowMatchHandler.getTeamInfo";
		/// <summary>
		/// 组建队伍
		/// </summary>
		public const string buildTeam = "game.doubleRowMatchHandler.buildTeam";
		/// <summary>
		/// 自由组队
		/// </summary>
		public const string joinTeam = "game.doubleRowMatchHandler.joinTeam";
		/// <summary>
		/// 俱乐部间组队
		/// </summary>
		public const string invitationClub = "game.doubleRowMatchHandler.invitationClub";
		/// <summary>
		/// 退出组队
		/// </summary>
		public const string quitTeam = "game.doubleRowMatchHandler.quitTeam";
		/// <summary>
		/// 获取队员好友列表
		/// </summary>
		public const string getFriendList = "game.doubleRowMatchHandler.getFriendList";
		/// <summary>
		/// 选择当前阵容
		/// </summary>
		public const string selectLineup = "game.doubleRowMatchHandler.selectLineup";
		/// <summary>
		/// 确认阵容
		/// </summary>
		public const string selectLineupConfirm = "game.doubleRowMatchHandler.selectLineupConfirm";
		/// <summary>
		/// 开启自动战术
		/// </summary>
		public const string setOpenOperationr = "game.doubleRowMatchHandler.setOpenOperationr";
		/// <summary>
		/// 获取球员列表
		/// </summary>
		public const string getTeamCards = "game.doubleRowMatchHandler.getTeamCards";
		/// <summary>
		/// 设置球员列表锁定状态
		/// </summary>
		public const string setCardLockState = "game.doubleRowMatchHandler.setCardLockState";

		/// <summary>
		/// 设置队员语言权限
		/// </summary>
		public const string setTeamVoiceState = "game.doubleRowMatchHandler.setTeamVoiceState";

		/// <summary>
		/// 设置战斗全语言权限
		/// </summary>
		public const string setMatchVoiceState = "game.doubleRowMatchHandler.setMatchVoiceState";
	}

  /// <summary>
  /// This class has no summary. All three routes target game.reportHandler.
  /// </summary>
  public class reportHandler {
    /// <summary>
    /// 上报战报
    /// </summary>
    public const string toReport = "game.reportHandler.toReport";
	/// <summary>
	/// 获取每日定位详细数据
	/// </summary>
	public const string getUpLoadState = "game.reportHandler.getUpLoadState";
	/// <summary>
	/// 设置每日定位详细数据
	/// </summary>
	public const string setUpLoadState = "game.reportHandler.setUpLoadState";

	}
	}
}
