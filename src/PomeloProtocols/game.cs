/*
 * Names the request routes a Pomelo client sends to the game server type, grouped into nested
 * classes that mirror the server's handlers. Each public const string holds a route of the form
 * server.handler.method. A caller passes it to the Pomelo client's request or notify call, and the
 * server picks the handler object and method from the three dot-separated parts. The classes hold
 * no state and no methods, so nothing here sets an order of calls; any order comes from the
 * callers and the server. Because the values are C# constants, each one is copied into every call
 * site at compile time, so changing a route means rebuilding every assembly that uses it.
 */
namespace PomeloProtocols{
    /// <summary>
    ///  package: game
    /// </summary>
    public class game
    {
        /// <summary>
        /// Routes for account-wide player actions: entering the game, club identity (name, badge,
        /// border, cloth), guide progress, energy and money exchange, league sign-up and results,
        /// card lending, and several activity queries. The class is only a container for constants.
        /// Its name matches the middle segment of most of its strings, but not all of them, and
        /// only the string decides which server handler runs.
        /// </summary>
        public class playerHandler
        {
                /// <summary>
                /// enterGame and entryGame are two separate routes whose method segments differ by
                /// one word. Each reaches its own server method, so using one in place of the other
                /// sends a different request rather than an alias of the same one.
                /// </summary>
                public const string enterGame = "game.playerHandler.enterGame";
                public const string entryGame = "game.playerHandler.entryGame";
                public const string signClock = "game.playerHandler.signClock";
                public const string getEnergy = "game.playerHandler.getEnergy";
                /// <summary>
                /// reviseClubName, createClubName and checkoutClubName (further down) are three
                /// distinct routes on the same handler. A caller picks one by constant, and the
                /// server method named in the last segment decides what happens with the name sent.
                /// </summary>
                public const string reviseClubName = "game.playerHandler.reviseClubName";
                public const string createClubName = "game.playerHandler.createClubName";
                /// <summary>
                /// The guide-related routes are updateGuide, updateNotForceGuide, resetGuide,
                /// resetGuideState and updateGuideTaskCompleted. Each is its own server method, and
                /// nothing in this class ties them to one another or fixes an order between them.
                /// Any order comes from the callers that send them.
                /// </summary>
                public const string updateGuide = "game.playerHandler.updateGuide";
                public const string updateNotForceGuide = "game.playerHandler.updateNotForceGuide";
                public const string getYongCupMatchWinReward = "game.playerHandler.getYongCupMatchWinReward";
                public const string resetGuide = "game.playerHandler.resetGuide";
                /// <summary>
                /// The club appearance routes reviseClubBadgeId, reviseClubBorderId,
                /// reviseClubClothId and the secretary cloth routes each name a separate server
                /// method. Their constant names match their method segments letter for letter, so
                /// searching for either form finds the other.
                /// </summary>
                public const string reviseClubBadgeId = "game.playerHandler.reviseClubBadgeId";
                public const string reviseClubBorderId = "game.playerHandler.reviseClubBorderId";
                /// <summary>
                /// moneyExchange and getMoneyExchangeNumbers are a pair, as are diamondBuyEnergy
                /// and getBuyEnergyNumbers: one route performs the action and the other queries its
                /// counts. They are still separate requests, and this class does not force the
                /// query to come first.
                /// </summary>
                public const string moneyExchange = "game.playerHandler.moneyExchange";
                public const string getMoneyExchangeNumbers = "game.playerHandler.getMoneyExchangeNumbers";
                public const string diamondBuyEnergy = "game.playerHandler.diamondBuyEnergy";
                public const string getBuyEnergyNumbers = "game.playerHandler.getBuyEnergyNumbers";
                public const string checkoutClubName = "game.playerHandler.checkoutClubName";
                public const string getActivityInfo = "game.playerHandler.getActivityInfo";
                public const string redeemCode = "game.playerHandler.redeemCode";
                public const string getInteriorNotice = "game.playerHandler.getInteriorNotice";
                public const string opinion = "game.playerHandler.opinion";
                public const string getSevenDayReward = "game.playerHandler.getSevenDayReward";
                public const string reviseClubClothId = "game.playerHandler.reviseClubClothId";
                public const string reviseClothId = "game.playerHandler.reviseClothId";
                public const string reviseSecretaryClothId = "game.playerHandler.reviseSecretaryClothId";
                public const string reviseSecretaryFashionClothId = "game.playerHandler.reviseSecretaryFashionClothId";
                public const string getSecretaryFashionClothInfo = "game.playerHandler.getSecretaryFashionClothInfo";
                public const string clubClothState = "game.playerHandler.clubClothState";
                public const string getBorderInfo = "game.playerHandler.getBorderInfo";
                /// <summary>
                /// The constant is named samPVP, but the method segment it sends is SamAskPVP, with
                /// a capital S and an extra word. Server-side logs and handler code will show
                /// SamAskPVP. Renaming the constant leaves the route unchanged, while editing the
                /// string changes which server method is called.
                /// </summary>
                public const string samPVP = "game.playerHandler.SamAskPVP";
                /// <summary>
                /// The method segment keeps the capital S used by the route above, and letter case
                /// is part of the route text sent to the server.
                /// </summary>
                public const string samPVPHeartBeat = "game.playerHandler.SamPVPHeartBeat";
                public const string setBackgroundImage = "game.playerHandler.setBackgroundImage";
                /// <summary>
                /// The league routes from here down to notifyLeagueMatchRank all go to
                /// playerHandler, even though a separate leagueMatchHandler class exists below. The
                /// class a constant sits in does not move its request to another handler; only the
                /// middle segment of the string does.
                /// </summary>
                public const string getLeagueEnemyInfo = "game.playerHandler.getLeagueEnemyInfo";
                public const string getLeagueEnemyCardInfo = "game.playerHandler.getLeagueEnemyCardInfo";
                public const string getClubMatchInfo = "game.playerHandler.getClubMatchInfo";
                public const string getClubMatchScoreRankInfo = "game.playerHandler.getClubMatchScoreRankInfo";
                public const string getCurLeagueMatchSchedules = "game.playerHandler.getCurLeagueMatchSchedules";
                public const string getCurLeagueShotRank = "game.playerHandler.getCurLeagueShotRank";
                public const string getLeagueMatchResultInfo = "game.playerHandler.getLeagueMatchResultInfo";
                public const string getLeagueMatchClubInfo = "game.playerHandler.getLeagueMatchClubInfo";
                public const string getRedPointNotify = "game.playerHandler.getRedPointNotify";
                public const string againSetClubInfo = "game.playerHandler.againSetClubInfo";
                public const string resetGuideState = "game.playerHandler.resetGuideState";
                public const string getLeagueMatchSign = "game.playerHandler.getLeagueMatchSign";
                public const string joinLeagueMatch = "game.playerHandler.joinLeagueMatch";
                public const string notifyLeagueMatchRank = "game.playerHandler.notifyLeagueMatchRank";
                /// <summary>
                /// The card lending routes lendCard, borrowCard, borrowCardByLendInfo,
                /// replaceRentCard, lendCardByBorrowInfo and relieveLendCard are six separate
                /// methods. The ByLendInfo and ByBorrowInfo forms have their own method segments,
                /// so they are not overloads that the server tells apart by arguments.
                /// </summary>
                public const string lendCard = "game.playerHandler.lendCard";
                public const string borrowCard = "game.playerHandler.borrowCard";
                public const string borrowCardByLendInfo = "game.playerHandler.borrowCardByLendInfo";
                public const string replaceRentCard = "game.playerHandler.replaceRentCard";
                public const string lendCardByBorrowInfo = "game.playerHandler.lendCardByBorrowInfo";
                public const string relieveLendCard = "game.playerHandler.relieveLendCard";
                public const string getPokedex = "game.playerHandler.getPokedex";
                public const string getPokedexAwards = "game.playerHandler.getPokedexAwards";
                /// <summary>
                /// Although this constant is declared under playerHandler, its string targets
                /// cardHandler. The server therefore dispatches it to cardHandler's getGoldUpStar
                /// method. Moving the constant into the cardHandler class would change only the C#
                /// path used to reach it, not the route.
                /// </summary>
                public const string getGoldUpStar = "game.cardHandler.getGoldUpStar";
                public const string getServerUserNum = "game.playerHandler.getServerUserNum";
                public const string setBIiPhoneIDFA = "game.playerHandler.setBIiPhoneIDFA";
                public const string redeemCodeOpenState = "game.playerHandler.redeemCodeOpenState";
                public const string getAllMatchItems = "game.playerHandler.getAllMatchItems";
                public const string setHonorCupIcon = "game.playerHandler.setHonorCupIcon";
                public const string realNameCertify = "game.playerHandler.realNameCertify";
                public const string getBindingIdentityState = "game.playerHandler.getBindingIdentityState";
                public const string updateGuideTaskCompleted = "game.playerHandler.updateGuideTaskCompleted";
                /// <summary>
                /// Last playerHandler route. Adding a route means adding another const whose string
                /// carries the exact server, handler and method segments. The constant name is
                /// free, but every caller refers to it by that name.
                /// </summary>
                public const string getDoubleDayActivityInfo = "game.playerHandler.getDoubleDayActivityInfo";
        }
        /// <summary>
        /// Routes for honor room queries and reward claims. getHonorRoomReward and
        /// getAllHonorRoomReward are separate methods, so a claim-all is its own request rather
        /// than a loop over the single claim on the client.
        /// </summary>
        public class honorRoomHandler
        {
                public const string getHonorRoom = "game.honorRoomHandler.getHonorRoom";
                public const string getHonorRoomReward = "game.honorRoomHandler.getHonorRoomReward";
                public const string getAllHonorRoomReward = "game.honorRoomHandler.getAllHonorRoomReward";
                public const string getSocietyHonorRoom = "game.honorRoomHandler.getSocietyHonorRoom";
        }
        /// <summary>
        /// Routes for card management on cardHandler: dismissal, armor, step, level, star and skill
        /// upgrades, summons, release and buy-back, lock state, inheritance and captain selection.
        /// Every string in this class has cardHandler as its middle segment. One more cardHandler
        /// route, getGoldUpStar, is declared under playerHandler.
        /// </summary>
        public class cardHandler
        {
                public const string fireCard = "game.cardHandler.fireCard";
                public const string cardWearArmor = "game.cardHandler.cardWearArmor";
                /// <summary>
                /// cardStepsUpgrade, cardLevelUpgrade, cardStarUpgrade and cardSkillUpgrade are
                /// four independent routes, one per growth axis. cardStarShootUp, further down, is
                /// a fifth, separate star-related route.
                /// </summary>
                public const string cardStepsUpgrade = "game.cardHandler.cardStepsUpgrade";
                public const string cardLevelUpgrade = "game.cardHandler.cardLevelUpgrade";
                public const string cardStarUpgrade = "game.cardHandler.cardStarUpgrade";
                public const string cardSummon = "game.cardHandler.cardSummon";
                public const string cardSkillUpgrade = "game.cardHandler.cardSkillUpgrade";
                public const string getSkillNumberInfo = "game.cardHandler.getSkillNumberInfo";
                public const string buySkillTimes = "game.cardHandler.buySkillTimes";
                /// <summary>
                /// cardArmorEnchantment and cardArmorOneKeyEnchantment are distinct server methods.
                /// The one-key form is a single request, not repeated calls of the first.
                /// </summary>
                public const string cardArmorEnchantment = "game.cardHandler.cardArmorEnchantment";
                public const string cardArmorOneKeyEnchantment = "game.cardHandler.cardArmorOneKeyEnchantment";
                public const string saveNewToOld = "game.cardHandler.saveNewToOld";
                public const string updateCardAbility = "game.cardHandler.updateCardAbility";
                public const string updateLineupAbility = "game.cardHandler.updateLineupAbility";
                public const string setCardSkillOdds = "game.cardHandler.setCardSkillOdds";
                /// <summary>
                /// releaseCard and readyReleaseCard are two routes, and batchReleaseCard and
                /// readyBatchReleaseCard repeat the pattern for several cards. Whether a ready
                /// request must come before a release is decided by the callers and the server;
                /// these constants do not enforce it.
                /// </summary>
                public const string releaseCard = "game.cardHandler.releaseCard";
                public const string readyReleaseCard = "game.cardHandler.readyReleaseCard";
                public const string getLightCardAward = "game.cardHandler.getLightCardAward";
                public const string getAllLightCardAward = "game.cardHandler.getAllLightCardAward";
                public const string buyBackCard = "game.cardHandler.buyBackCard";
                public const string buyCardBySpecialItem = "game.cardHandler.buyCardBySpecialItem";
                public const string cardForAccumulated = "game.cardHandler.cardForAccumulated";
                public const string getCardAccumulatedAwards = "game.cardHandler.getCardAccumulatedAwards";
                public const string cardStarShootUp = "game.cardHandler.cardStarShootUp";
                public const string changeCardLockState = "game.cardHandler.changeCardLockState";
                public const string batchReleaseCard = "game.cardHandler.batchReleaseCard";
                public const string readyBatchReleaseCard = "game.cardHandler.readyBatchReleaseCard";
                /// <summary>
                /// Both inheritance routes keep their method segments exactly as the server names
                /// them, including the spelling of cardPerfectInheritNeedCoupom. The client
                /// constant and the route text are identical here.
                /// </summary>
                public const string cardInheritClassicCard = "game.cardHandler.cardInheritClassicCard";
                public const string cardPerfectInheritNeedCoupom = "game.cardHandler.cardPerfectInheritNeedCoupom";
                public const string getUnShowCardInfo = "game.cardHandler.getUnShowCardInfo";
                public const string getCaptionCardGroup = "game.cardHandler.getCaptionCardGroup";
                public const string setCaptionCard = "game.cardHandler.setCaptionCard";
        }
        /// <summary>
        /// Routes for fetter card leveling and for reading how many fetters are open. Only two
        /// methods exist on this handler.
        /// </summary>
        public class fetterCardHandler
        {
                public const string levelUp = "game.fetterCardHandler.levelUp";
                public const string openedFetterNumber = "game.fetterCardHandler.openedFetterNumber";
        }
        /// <summary>
        /// Routes for lineup and formation state: formation choice, coach, duties, unlocks,
        /// strength and tactics. getFormationBuffs, buyFormationBuff and setLineupNewTacticsId
        /// share constant names with tacticianHandler. Those strings go to a different handler, so
        /// the outer class name picks which server method runs.
        /// </summary>
        public class formationHandler
        {
                public const string changeFormation = "game.formationHandler.changeFormation";
                public const string setLineupFormation = "game.formationHandler.setLineupFormation";
                public const string setCoach = "game.formationHandler.setCoach";
                public const string unlockFormation = "game.formationHandler.unlockFormation";
                public const string setBallerDuty = "game.formationHandler.setBallerDuty";
                public const string inviteCoach = "game.formationHandler.inviteCoach";
                public const string updateLineupStrength = "game.formationHandler.updateLineupStrength";
                /// <summary>
                /// The constant and the method segment are both spelled getLinupInfo. A caller
                /// looking for a lineup query has to use this exact name.
                /// </summary>
                public const string getLinupInfo = "game.formationHandler.getLinupInfo";
                public const string getFormationBuffs = "game.formationHandler.getFormationBuffs";
                public const string buyFormationBuff = "game.formationHandler.buyFormationBuff";
                public const string getFormationBuffById = "game.formationHandler.getFormationBuffById";
                public const string setLineupNewTacticsId = "game.formationHandler.setLineupNewTacticsId";
                public const string updateLineupCardState = "game.formationHandler.updateLineupCardState";
        }
        /// <summary>
        /// Routes for career mode challenges and their settlement. careerHandler.settlement and
        /// arenaHandler.settlement share a constant name but send different routes, and C# requires
        /// the class prefix to reach either one from outside.
        /// </summary>
        public class careerHandler
        {
                public const string settlement = "game.careerHandler.settlement";
                public const string challengeCareer = "game.careerHandler.challengeCareer";
        }
        /// <summary>
        /// Routes for pataMatch: info, challenger lists, launching a challenge and reading its
        /// result, result history, layer rewards and buying extra attempts. All strings target
        /// pataMatchHandler.
        /// </summary>
        public class pataMatchHandler
        {
                public const string getPataMatchInfo = "game.pataMatchHandler.getPataMatchInfo";
                public const string getPataMatchChallengers = "game.pataMatchHandler.getPataMatchChallengers";
                /// <summary>
                /// LaunchPataMatchChallenge and LaunchPataMatchChallengeResult begin with a capital
                /// L in both the constant and the method segment. Because the route text is sent as
                /// written, the case has to stay as it is for the server to find the method.
                /// </summary>
                public const string LaunchPataMatchChallenge = "game.pataMatchHandler.LaunchPataMatchChallenge";
                public const string LaunchPataMatchChallengeResult = "game.pataMatchHandler.LaunchPataMatchChallengeResult";
                public const string getPataMatchResultList = "game.pataMatchHandler.getPataMatchResultList";
                public const string getPataMatchResultClubDetail = "game.pataMatchHandler.getPataMatchResultClubDetail";
                public const string getPataMatchResultDetail = "game.pataMatchHandler.getPataMatchResultDetail";
                public const string queryPataMatchChallengerInfo = "game.pataMatchHandler.queryPataMatchChallengerInfo";
                public const string openPataLayerReward = "game.pataMatchHandler.openPataLayerReward";
                public const string buyPataTimes = "game.pataMatchHandler.buyPataTimes";
        }
        /// <summary>
        /// Routes for qualify mode: meter, challengers, launching challenges and results, revenge,
        /// extra attempts and rankings.
        /// </summary>
        public class qualifyHandler
        {
                public const string getQualifyMeter = "game.qualifyHandler.getQualifyMeter";
                /// <summary>
                /// The constant ends in List, but the method segment is getQualifyChallengers. The
                /// server sees only the string, so the List suffix exists only on the client side.
                /// </summary>
                public const string getQualifyChallengersList = "game.qualifyHandler.getQualifyChallengers";
                public const string LaunchQualifyChallenge = "game.qualifyHandler.LaunchQualifyChallenge";
                public const string getLaunchQualifyChallengeResult = "game.qualifyHandler.getLaunchQualifyChallengeResult";
                /// <summary>
                /// The supplement form of the challenge result route is its own server method,
                /// separate from getLaunchQualifyChallengeResult. Each has to be sent by its own
                /// constant.
                /// </summary>
                public const string supplementGetLaunchQualifyChallengeResult = "game.qualifyHandler.supplementGetLaunchQualifyChallengeResult";
                public const string getQualifyLeaguerInfo = "game.qualifyHandler.getQualifyLeaguerInfo";
                public const string buyQualifyTime = "game.qualifyHandler.buyQualifyTime";
                public const string qualifyRevenge = "game.qualifyHandler.qualifyRevenge";
                public const string getQualifyRankings = "game.qualifyHandler.getQualifyRankings";
                public const string getQualifyRankingByClubID = "game.qualifyHandler.getQualifyRankingByClubID";
                public const string getLastQualifyRankings = "game.qualifyHandler.getLastQualifyRankings";
                public const string getQualifyMeterDetailResult = "game.qualifyHandler.getQualifyMeterDetailResult";
        }
        /// <summary>
        /// Routes for the cup match: preliminary (Pre) challenges with their results and extra
        /// attempts, then the cup stage challenges, detail queries, result history and chat. Every
        /// Launch route has a matching Result route and a supplement Result route, each a separate
        /// method.
        /// </summary>
        public class cupMatchHandler
        {
                public const string getAllCupMatchInfo = "game.cupMatchHandler.getAllCupMatchInfo";
                public const string getPreCupMatchChallengers = "game.cupMatchHandler.getPreCupMatchChallengers";
                public const string LaunchPreCupMatchChallenge = "game.cupMatchHandler.LaunchPreCupMatchChallenge";
                public const string LaunchPreCupMatchChallengeResult = "game.cupMatchHandler.LaunchPreCupMatchChallengeResult";
                public const string supplementLaunchPreCupMatchChallengeResult = "game.cupMatchHandler.supplementLaunchPreCupMatchChallengeResult";
                public const string buyPreCupMatchTime = "game.cupMatchHandler.buyPreCupMatchTime";
                public const string getCupMatchInfo = "game.cupMatchHandler.getCupMatchInfo";
                public const string getCupMatchChallengerInfo = "game.cupMatchHandler.getCupMatchChallengerInfo";
                public const string LaunchCupMatchChallenge = "game.cupMatchHandler.LaunchCupMatchChallenge";
                public const string LaunchCupMatchChallengeResult = "game.cupMatchHandler.LaunchCupMatchChallengeResult";
                public const string supplementLaunchCupMatchChallengeResult = "game.cupMatchHandler.supplementLaunchCupMatchChallengeResult";
                public const string queryCupMatchChallengerInfo = "game.cupMatchHandler.queryCupMatchChallengerInfo";
                public const string getCupMatchDetailInfo = "game.cupMatchHandler.getCupMatchDetailInfo";
                public const string getPreCupMatchResultList = "game.cupMatchHandler.getPreCupMatchResultList";
                public const string getPreCupMatchResultDetail = "game.cupMatchHandler.getPreCupMatchResultDetail";
                public const string getPreCupMatchResultClubDetail = "game.cupMatchHandler.getPreCupMatchResultClubDetail";
                public const string sendCupMatchChatInfo = "game.cupMatchHandler.sendCupMatchChatInfo";
        }
        /// <summary>
        /// Routes for the society cup match, the society-wide counterpart of cupMatchHandler:
        /// sign-up, selected clubs, preliminary challenges, start and finish, logs, statistics,
        /// rankings and attempt purchases.
        /// </summary>
        public class societyCupMatchHandler
        {
                public const string getAllSocietyCupMatchInfo = "game.societyCupMatchHandler.getAllSocietyCupMatchInfo";
                public const string getSocietyCupMatchInfo = "game.societyCupMatchHandler.getSocietyCupMatchInfo";
                public const string signupSocietyCupMatch = "game.societyCupMatchHandler.signupSocietyCupMatch";
                public const string getSocietyCupMatchMySelectedClubIds = "game.societyCupMatchHandler.getSocietyCupMatchMySelectedClubIds";
                /// <summary>
                /// In these four constants the name puts Society before Pre, while the method
                /// segments put Pre before Society (for example getPreSocietyCupMatchChallengers).
                /// The strings are what the server matches, so callers go by the constant name and
                /// the server by the string.
                /// </summary>
                public const string getSocietyPreCupMatchChallengers = "game.societyCupMatchHandler.getPreSocietyCupMatchChallengers";
                public const string LaunchSocietyPreCupMatchChallenge = "game.societyCupMatchHandler.LaunchPreSocietyCupMatchChallenge";
                public const string LaunchSocietyPreCupMatchChallengeResult = "game.societyCupMatchHandler.LaunchPreSocietyCupMatchChallengeResult";
                public const string supplementLaunchSocietyPreCupMatchChallengeResult = "game.societyCupMatchHandler.supplementLaunchPreSocietyCupMatchChallengeResult";
                public const string getSocietyCupMatchLog = "game.societyCupMatchHandler.getSocietyCupMatchLog";
                public const string getSocietyCupMatchStatistics = "game.societyCupMatchHandler.getSocietyCupMatchStatistics";
                public const string getSocietyCupMatchDetailInfo = "game.societyCupMatchHandler.getSocietyCupMatchDetailInfo";
                public const string getSocietyCupMatchReadyInfo = "game.societyCupMatchHandler.getSocietyCupMatchReadyInfo";
                public const string startSocietyCupMatch = "game.societyCupMatchHandler.startSocietyCupMatch";
                public const string finishSocietyCupMatch = "game.societyCupMatchHandler.finishSocietyCupMatch";
                /// <summary>
                /// supplementFinishSocietyCupMatch is a separate method from finishSocietyCupMatch.
                /// This mirrors the supplement routes on other match handlers in this class set.
                /// </summary>
                public const string supplementFinishSocietyCupMatch = "game.societyCupMatchHandler.supplementFinishSocietyCupMatch";
                public const string getSocietyCupMatchClubList = "game.societyCupMatchHandler.getSocietyCupMatchClubList";
                public const string getSocietyCupMatchResult = "game.societyCupMatchHandler.getSocietyCupMatchResult";
                public const string querySocietyCupMatchChallengerInfo = "game.societyCupMatchHandler.querySocietyCupMatchChallengerInfo";
                /// <summary>
                /// These three result routes use Pre before Society in both the constant name and
                /// the string, unlike the challenger routes above.
                /// </summary>
                public const string getPreSocietyCupMatchResultList = "game.societyCupMatchHandler.getPreSocietyCupMatchResultList";
                public const string getPreSocietyCupMatchResultDetail = "game.societyCupMatchHandler.getPreSocietyCupMatchResultDetail";
                public const string getPreSocietyCupMatchResultClubDetail = "game.societyCupMatchHandler.getPreSocietyCupMatchResultClubDetail";
                public const string getSocietyCupMatchRankClubList = "game.societyCupMatchHandler.getSocietyCupMatchRankClubList";
                public const string buyPreSocietyCupMatchTime = "game.societyCupMatchHandler.buyPreSocietyCupMatchTime";
        }
        /// <summary>
        /// Routes for the main match flow: challenge, settlement, sweep, star rewards, career info,
        /// top-speed runs and the finish routes of several training matches. goldenHandler defines
        /// constants with some of the same names (getMatchInfo, challengeMatch, settlementMatch,
        /// sweepMatch) that target its own handler instead.
        /// </summary>
        public class matchHandler
        {
                public const string settlementMatch = "game.matchHandler.settlementMatch";
                public const string challengeMatch = "game.matchHandler.challengeMatch";
                public const string getMatchInfo = "game.matchHandler.getMatchInfo";
                public const string sweepMatch = "game.matchHandler.sweepMatch";
                public const string buyEliteCareerTimes = "game.matchHandler.buyEliteCareerTimes";
                public const string forceQuitMatch = "game.matchHandler.forceQuitMatch";
                public const string getStarReward = "game.matchHandler.getStarReward";
                public const string getEliteStarReward = "game.matchHandler.getEliteStarReward";
                public const string getMatchCareer = "game.matchHandler.getMatchCareer";
                public const string startTopSpeed = "game.matchHandler.startTopSpeed";
                /// <summary>
                /// The constant and its method segment are both trainMatchFinaish, while the other
                /// training finish routes below end in Finish. Each string must match its server
                /// method exactly, so this one is not interchangeable with those.
                /// </summary>
                public const string trainMatchFinaish = "game.matchHandler.trainMatchFinaish";
                public const string changeBallerFinish = "game.matchHandler.changeBallerFinish";
                public const string downPassCenterTrainMatchFinish = "game.matchHandler.downPassCenterTrainMatchFinish";
                public const string longPassTrainMatchFinish = "game.matchHandler.longPassTrainMatchFinish";
                /// <summary>
                /// conditionSkip and sweepTopSpeedMatch are the last matchHandler routes.
                /// sweepTopSpeedMatch is separate from sweepMatch, and each reaches its own method.
                /// </summary>
                public const string conditionSkip = "game.matchHandler.conditionSkip";
                public const string sweepTopSpeedMatch = "game.matchHandler.sweepTopSpeedMatch";
        }
        /// <summary>
        /// Routes for the shops. Most shops come as a get, refresh and buy triple with the shop's
        /// name as the suffix: Normal, Mystic, Rich, Expedition, Arena, Society, guild, League, and
        /// the Golden and Gold variants. The generic getShop, refreshShop and buyShop routes at the
        /// end are a further triple.
        /// </summary>
        public class shopHandler
        {
                public const string getShopNormal = "game.shopHandler.getShopNormal";
                public const string refreshShopNormal = "game.shopHandler.refreshShopNormal";
                public const string buyShopNormal = "game.shopHandler.buyShopNormal";
                public const string getShopMystic = "game.shopHandler.getShopMystic";
                public const string refreshShopMystic = "game.shopHandler.refreshShopMystic";
                public const string buyShopMystic = "game.shopHandler.buyShopMystic";
                public const string getShopRich = "game.shopHandler.getShopRich";
                public const string refreshShopRich = "game.shopHandler.refreshShopRich";
                public const string buyShopRich = "game.shopHandler.buyShopRich";
                public const string getShopExpedition = "game.shopHandler.getShopExpedition";
                public const string refreshShopExpedition = "game.shopHandler.refreshShopExpedition";
                public const string buyShopExpedition = "game.shopHandler.buyShopExpedition";
                public const string getShopArena = "game.shopHandler.getShopArena";
                public const string refreshShopArena = "game.shopHandler.refreshShopArena";
                public const string buyShopArena = "game.shopHandler.buyShopArena";
                public const string getShopSociety = "game.shopHandler.getShopSociety";
                public const string refreshShopSociety = "game.shopHandler.refreshShopSociety";
                public const string buyShopSociety = "game.shopHandler.buyShopSociety";
                /// <summary>
                /// The guild shop triple uses a lowercase guild in both names and strings, and its
                /// order is get, buy, refresh instead of get, refresh, buy. Declaration order has
                /// no effect on the routes.
                /// </summary>
                public const string getguildShop = "game.shopHandler.getguildShop";
                public const string buyguildShop = "game.shopHandler.buyguildShop";
                public const string refreshguildShop = "game.shopHandler.refreshguildShop";
                /// <summary>
                /// The League shop constants drop the Match suffix that their strings carry
                /// (getShopLeagueMatch and so on). The server sees the longer form.
                /// </summary>
                public const string getShopLeague = "game.shopHandler.getShopLeagueMatch";
                public const string refreshShopLeague = "game.shopHandler.refreshShopLeagueMatch";
                public const string buyShopLeague = "game.shopHandler.buyShopLeagueMatch";
                /// <summary>
                /// The golden shop group has get and refresh routes named GoldenAwards, while its
                /// two buy routes are named GoldMatch and GoldMatchItems. These are four distinct
                /// method segments with no shared suffix.
                /// </summary>
                public const string getShopGoldenAwards = "game.shopHandler.getShopGoldenAwards";
                public const string refreshShopGoldenAwards = "game.shopHandler.refreshShopGoldenAwards";
                public const string buyShopGoldMatch = "game.shopHandler.buyShopGoldMatch";
                public const string buyShopGoldMatchItems = "game.shopHandler.buyShopGoldMatchItems";
                public const string springChangeDressActivityInfo = "game.shopHandler.springChangeDressActivityInfo";
                public const string shopDiscountActivityInfo = "game.shopHandler.shopDiscountActivityInfo";
                public const string getShop = "game.shopHandler.getShop";
                public const string refreshShop = "game.shopHandler.refreshShop";
                public const string buyShop = "game.shopHandler.buyShop";
                public const string getShopBoxItems = "game.shopHandler.getShopBoxItems";
        }
        /// <summary>
        /// Routes for payments and paid activities: payment info, VIP and first-payment rewards,
        /// daily and seven-day payment awards, accumulated payment and consumption awards, level
        /// and strength milestones, and transaction handling. paymentForTest is an ordinary route
        /// like the rest, and nothing here limits when it can be sent.
        /// </summary>
        public class paymentHandler
        {
                public const string paymentForTest = "game.paymentHandler.paymentForTest";
                public const string getPaymentInfo = "game.paymentHandler.getPaymentInfo";
                public const string buyVIPReward = "game.paymentHandler.buyVIPReward";
                public const string paymentForFirst = "game.paymentHandler.paymentForFirst";
                public const string paymentForEveryDay = "game.paymentHandler.paymentForEveryDay";
                public const string getPaymentEveryDayAwards = "game.paymentHandler.getPaymentEveryDayAwards";
                public const string paymentForSevenDay = "game.paymentHandler.paymentForSevenDay";
                public const string levelDiamondForAccumulated = "game.paymentHandler.levelDiamondForAccumulated";
                public const string getLevelDiamondAccumulatedAwards = "game.paymentHandler.getLevelDiamondAccumulatedAwards";
                public const string buyLevelDiamondAccumulated = "game.paymentHandler.buyLevelDiamondAccumulated";
                public const string getBuySoulStoneBoxInfo = "game.paymentHandler.getBuySoulStoneBoxInfo";
                public const string buySoulStoneBox = "game.paymentHandler.buySoulStoneBox";
                public const string levelUpForAccumulated = "game.paymentHandler.levelUpForAccumulated";
                public const string getLevelUpAccumulatedAwards = "game.paymentHandler.getLevelUpAccumulatedAwards";
                public const string strengthForAccumulated = "game.paymentHandler.strengthForAccumulated";
                public const string getGoldCardOutInfo = "game.paymentHandler.getGoldCardOutInfo";
                public const string getStrengthAccumulatedAwards = "game.paymentHandler.getStrengthAccumulatedAwards";
                public const string getPaymentSevenDayAwards = "game.paymentHandler.getPaymentSevenDayAwards";
                public const string getPaymentFirstAwards = "game.paymentHandler.getPaymentFirstAwards";
                /// <summary>
                /// getTransId and the routes after it each name a separate server method, one per
                /// payment channel, distinguished only by suffix. A caller chooses one by constant.
                /// Adding a channel means adding both a constant here and the matching server
                /// method.
                /// </summary>
                public const string getTransId = "game.paymentHandler.getTransId";
                public const string getTransIdForIOS360 = "game.paymentHandler.getTransIdForIOS360";
                public const string getTransIdForIOSSelleTor = "game.paymentHandler.getTransIdForIOSSelleTor";
                public const string getTransIdForAndroid360 = "game.paymentHandler.getTransIdForAndroid360";
                public const string getTransIdForAndroid360ZQCQ = "game.paymentHandler.getTransIdForAndroid360ZQCQ";
                public const string getTransIdForSteam = "game.paymentHandler.getTransIdForSteam";
                public const string getTransIdForAndroidKongZhongUC = "game.paymentHandler.getTransIdForAndroidKongZhongUC";
                public const string getTransIdForAndroidDQD = "game.paymentHandler.getTransIdForAndroidDQD";
                public const string getTransIdForAndroidTouTiao = "game.paymentHandler.getTransIdForAndroidTouTiao";
                public const string getTransIdForAndroidWeChat = "game.paymentHandler.getTransIdForAndroidWeChat";
                public const string getTransIdForAndroidAliPay = "game.paymentHandler.getTransIdForAndroidAliPay";
                /// <summary>
                /// queryWeChatPaymentState and getTransState query a transaction's status, while
                /// the submit routes below send transaction data back to the server. All of them
                /// are plain string routes with no client-side sequencing.
                /// </summary>
                public const string queryWeChatPaymentState = "game.paymentHandler.queryWeChatPaymentState";
                public const string getTransState = "game.paymentHandler.getTransState";
                public const string submitElnoLinTransId = "game.paymentHandler.submitElnoLinTransId";
                public const string submitAppleTransInfo = "game.paymentHandler.submitAppleTransInfo";
                public const string submitSteamTransInfo = "game.paymentHandler.submitSteamTransInfo";
                public const string paymentForAccumulated = "game.paymentHandler.paymentForAccumulated";
                public const string consumeForAccumulated = "game.paymentHandler.consumeForAccumulated";
                public const string getPaymentAccumulatedAwards = "game.paymentHandler.getPaymentAccumulatedAwards";
                public const string getConsumeAccumulatedAwards = "game.paymentHandler.getConsumeAccumulatedAwards";
                public const string leagueHomeForAccumulated = "game.paymentHandler.leagueHomeForAccumulated";
                public const string getLeagueHomeAccumulatedAwards = "game.paymentHandler.getLeagueHomeAccumulatedAwards";
                public const string getActiveRank = "game.paymentHandler.getActiveRank";
                /// <summary>
                /// The 648 suffix is part of both the constant names and the method segments of
                /// this pair. It makes them separate from paymentForFirst and getPaymentFirstAwards
                /// above.
                /// </summary>
                public const string paymentForFirst648 = "game.paymentHandler.paymentForFirst648";
                public const string getPaymentFirstAwards648 = "game.paymentHandler.getPaymentFirstAwards648";
                public const string levelPaymentActivity = "game.paymentHandler.levelPaymentActivity";
                public const string getLevelPaymentAwards = "game.paymentHandler.getLevelPaymentAwards";
                /// <summary>
                /// getCanPayFlag is the last payment route.
                /// </summary>
                public const string getCanPayFlag = "game.paymentHandler.getCanPayFlag";
        }
        /// <summary>
        /// Routes for the mail box: system mail, attachments, club flag refresh, deletion, and
        /// sending to one player or to all society members. The constant names match their method
        /// segments letter for letter, including sendMailToPalyer and sendMailsToSociatyMembers.
        /// </summary>
        public class mailHandler
        {
                public const string getSysMail = "game.mailHandler.getSysMail";
                public const string getMailAccessory = "game.mailHandler.getMailAccessory";
                public const string refreshClubFlagSysMail = "game.mailHandler.refreshClubFlagSysMail";
                public const string deleteClubSysMail = "game.mailHandler.deleteClubSysMail";
                public const string sendMailToPalyer = "game.mailHandler.sendMailToPalyer";
                public const string sendMailsToSociatyMembers = "game.mailHandler.sendMailsToSociatyMembers";
                public const string searchClubIdByClubName = "game.mailHandler.searchClubIdByClubName";
                public const string deleteReadedMailsByClubId = "game.mailHandler.deleteReadedMailsByClubId";
        }
        /// <summary>
        /// Routes for guild tasks, written in lowercase in both constant and string.
        /// </summary>
        public class guildTaskInfoHandler
        {
                public const string getguildtaskinfo = "game.guildTaskInfoHandler.getguildtaskinfo";
                public const string changeguildtaskiteminfo = "game.guildTaskInfoHandler.changeguildtaskiteminfo";
        }
        /// <summary>
        /// Routes for rankings of several kinds. Most target rankHandler, but the five world and
        /// cup rank constants below target a handler segment spelled worldRankHandle.
        /// </summary>
        public class rankHandler
        {
                public const string getDifferentRankByType = "game.rankHandler.getDifferentRankByType";
                public const string getRankClubInfoById = "game.rankHandler.getRankClubInfoById";
                public const string getSocietyLeague = "game.rankHandler.getSocietyLeague";
                public const string getSocietyReputation = "game.rankHandler.getSocietyReputation";
                public const string getCareerRank = "game.rankHandler.getCareerRank";
                public const string getSocietyRank = "game.rankHandler.getSocietyRank";
                public const string getRankAward = "game.rankHandler.getRankAward";
                public const string getSocietyWorldRank = "game.rankHandler.getSocietyWorldRank";
                public const string getAllKindsOfChampions = "game.rankHandler.getAllKindsOfChampions";
                /// <summary>
                /// These five constants sit under rankHandler, but their strings name
                /// worldRankHandle. The server dispatches them there, and the middle segment has to
                /// keep this exact spelling to be found.
                /// </summary>
                public const string getWorldRankById = "game.worldRankHandle.getWorldRankById";
                public const string getWorldRankList = "game.worldRankHandle.getWorldRankList";
                public const string getCrossWorldRank = "game.worldRankHandle.getCrossWorldRank";
                public const string getCrossCupRank = "game.worldRankHandle.getCrossCupRank";
                public const string getCupRankLog = "game.worldRankHandle.getCupRankLog";
                /// <summary>
                /// getSuperArenaRank and getTacticianRank return to rankHandler. They differ from
                /// the superArenaHandler and tacticianHandler routes of similar names.
                /// </summary>
                public const string getSuperArenaRank = "game.rankHandler.getSuperArenaRank";
                public const string getTacticianRank = "game.rankHandler.getTacticianRank";
        }
        /// <summary>
        /// Routes for drawing cards: draw info, the draw itself, discount activity info, and the
        /// team card info array.
        /// </summary>
        public class drawCardHandler
        {
                public const string getDrawCardInfo = "game.drawCardHandler.getDrawCardInfo";
                public const string drawCards = "game.drawCardHandler.drawCards";
                public const string drawCardDiscountActivityInfo = "game.drawCardHandler.drawCardDiscountActivityInfo";
                public const string getTeamCardInfoArray = "game.drawCardHandler.getTeamCardInfoArray";
        }
        /// <summary>
        /// Routes for a league match run: start, matching info, finish, and a supplement finish
        /// route. The finish and supplement finish routes are separate methods.
        /// </summary>
        public class leagueMatchHandler
        {
                public const string startLeagueMatch = "game.leagueMatchHandler.startLeagueMatch";
                public const string setLeagueMatchingInfo = "game.leagueMatchHandler.setLeagueMatchingInfo";
                public const string finishLeagueMatch = "game.leagueMatchHandler.finishLeagueMatch";
                public const string supplementLeagueFinish = "game.leagueMatchHandler.supplementLeagueFinish";
        }
        /// <summary>
        /// Routes for the arena: opponent list and its change, matching info, challenges, attempt
        /// purchases, settlement, top 50, match log, timers and forced quit.
        /// </summary>
        public class arenaHandler
        {
                public const string getArenaList = "game.arenaHandler.getArenaList";
                public const string changeArenaList = "game.arenaHandler.changeArenaList";
                public const string setArenaMatchingInfo = "game.arenaHandler.setArenaMatchingInfo";
                public const string challengeClub = "game.arenaHandler.challengeClub";
                public const string buyArenaTimes = "game.arenaHandler.buyArenaTimes";
                public const string settlement = "game.arenaHandler.settlement";
                public const string supplementArenaFinish = "game.arenaHandler.supplementArenaFinish";
                public const string getTop50 = "game.arenaHandler.getTop50";
                public const string getMatchLog = "game.arenaHandler.getMatchLog";
                public const string resetNextArenaTime = "game.arenaHandler.resetNextArenaTime";
                public const string forceQuitArenaMatch = "game.arenaHandler.forceQuitArenaMatch";
                /// <summary>
                /// Although declared under arenaHandler, this route targets
                /// matchDetailResultHandler. Arena code reaches it through arenaHandler, but the
                /// server handles it elsewhere.
                /// </summary>
                public const string getMatchDetailResultById = "game.matchDetailResultHandler.getMatchDetailResultById";
        }
        /// <summary>
        /// Routes for the super arena: info, logs, attempts, timers, challenge, settlement, forced
        /// quit, detail results, supplement finish and rewards. Each string targets
        /// superArenaHandler.
        /// </summary>
        public class superArenaHandler
        {
                public const string getSuperArenaInfo = "game.superArenaHandler.getSuperArenaInfo";
                public const string getSuperArenaMatchLog = "game.superArenaHandler.getSuperArenaMatchLog";
                public const string buySuperArenaTimes = "game.superArenaHandler.buySuperArenaTimes";
                public const string resetNextSuperArenaTime = "game.superArenaHandler.resetNextSuperArenaTime";
                public const string superArenaChallenge = "game.superArenaHandler.superArenaChallenge";
                public const string superArenaSettlement = "game.superArenaHandler.superArenaSettlement";
                /// <summary>
                /// The constant and the string both use a lowercase s in forceQuitsuperArenaMatch,
                /// which sets it apart from the other superArena names. The route must keep that
                /// case.
                /// </summary>
                public const string forceQuitsuperArenaMatch = "game.superArenaHandler.forceQuitsuperArenaMatch";
                public const string getSuperArenaMatchDetailResultById = "game.superArenaHandler.getSuperArenaMatchDetailResultById";
                public const string supplementFinishSuperArenaMatch = "game.superArenaHandler.supplementFinishSuperArenaMatch";
                public const string getSuperArenaRewards = "game.superArenaHandler.getSuperArenaRewards";
        }
        /// <summary>
        /// Routes for the tactician mode: buying and selling cards, refreshing the card list,
        /// sign-up, challenges, logs and settlement, plus its own lineup data and formation buff
        /// routes.
        /// </summary>
        public class tacticianHandler
        {
                public const string getTacticianInfo = "game.tacticianHandler.getTacticianInfo";
                public const string buyTacticianCard = "game.tacticianHandler.buyTacticianCard";
                public const string tacticianSellCard = "game.tacticianHandler.tacticianSellCard";
                public const string tacticianResetChallengeTime = "game.tacticianHandler.tacticianResetChallengeTime";
                public const string refreshCurAddCardList = "game.tacticianHandler.refreshCurAddCardList";
                public const string getTacticianRewards = "game.tacticianHandler.getTacticianRewards";
                public const string tacticianSignUp = "game.tacticianHandler.tacticianSignUp";
                public const string tacticianChallenge = "game.tacticianHandler.tacticianChallenge";
                public const string getTacticianLog = "game.tacticianHandler.getTacticianLog";
                public const string getTacticianDetailResultById = "game.tacticianHandler.getTacticianDetailResultById";
                public const string tacticianSettlement = "game.tacticianHandler.tacticianSettlement";
                public const string forceQuitTactician = "game.tacticianHandler.forceQuitTactician";
                public const string supplementFinishTactician = "game.tacticianHandler.supplementFinishTactician";
                public const string getTacticianClubInfo = "game.tacticianHandler.getTacticianClubInfo";
                public const string getTacticianLineupData = "game.tacticianHandler.getTacticianLineupData";
                public const string setTacticianLineupData = "game.tacticianHandler.setTacticianLineupData";
                /// <summary>
                /// These three constants repeat names from formationHandler, but target
                /// tacticianHandler. Code that imports both nested classes must qualify each use,
                /// or the compiler reports an ambiguous reference.
                /// </summary>
                public const string getFormationBuffs = "game.tacticianHandler.getFormationBuffs";
                public const string buyFormationBuff = "game.tacticianHandler.buyFormationBuff";
                public const string setLineupNewTacticsId = "game.tacticianHandler.setLineupNewTacticsId";
        }
        /// <summary>
        /// Routes for the item bag: listing, selling, compositing items and armor, using
        /// consumables, conversions, exchanges, lock states, batch releases, box info and item
        /// selection.
        /// </summary>
        public class itemHandler
        {
                public const string getItemAllList = "game.itemHandler.getItemAllList";
                public const string sellItem = "game.itemHandler.sellItem";
                public const string compositeItem = "game.itemHandler.compositeItem";
                public const string compositeArmor = "game.itemHandler.compositeArmor";
                public const string usingConsumeItem = "game.itemHandler.usingConsumeItem";
                public const string startSecretaryDressRoom = "game.itemHandler.startSecretaryDressRoom";
                /// <summary>
                /// The constant carries a Wrapper suffix that the method segment lacks; the server
                /// receives wanNengChangeCard.
                /// </summary>
                public const string wanNengChangeCardWrapper = "game.itemHandler.wanNengChangeCard";
                public const string soulStoneChangeWanNeng = "game.itemHandler.soulStoneChangeWanNeng";
                public const string fetterCardToWanNeng = "game.itemHandler.fetterCardToWanNeng";
                public const string diamondBuyScoutTicket = "game.itemHandler.diamondBuyScoutTicket";
                public const string changeSoulStoneLockState = "game.itemHandler.changeSoulStoneLockState";
                public const string changeFetterLockState = "game.itemHandler.changeFetterLockState";
                public const string batchReleaseSoulStone = "game.itemHandler.batchReleaseSoulStone";
                public const string batchReleaseFetter = "game.itemHandler.batchReleaseFetter";
                public const string consumeItemDebrisConversion = "game.itemHandler.consumeItemDebrisConversion";
                public const string itemExchangeInfo = "game.itemHandler.itemExchangeInfo";
                public const string itemExchange = "game.itemHandler.itemExchange";
                public const string getBoxInfo = "game.itemHandler.getBoxInfo";
                public const string selectItem = "game.itemHandler.selectItem";
        }
        /// <summary>
        /// Routes for freeArmor: equipping, unsnatching, composing, splitting, leveling and
        /// selling. Leveling has four forms: plain or card-bound, each with a ByFreeArmor variant,
        /// and all four are separate methods.
        /// </summary>
        public class freeArmorHandler
        {
                public const string equip = "game.freeArmorHandler.equip";
                public const string unsnatch = "game.freeArmorHandler.unsnatch";
                public const string composeFreeArmor = "game.freeArmorHandler.composeFreeArmor";
                public const string splitFreeArmor = "game.freeArmorHandler.splitFreeArmor";
                public const string freeArmorLevelup = "game.freeArmorHandler.freeArmorLevelup";
                public const string cardFreeArmorLevelup = "game.freeArmorHandler.cardFreeArmorLevelup";
                public const string sellFreeArmor = "game.freeArmorHandler.sellFreeArmor";
                public const string freeArmorLevelupByFreeArmor = "game.freeArmorHandler.freeArmorLevelupByFreeArmor";
                public const string cardFreeArmorLevelupByFreeArmor = "game.freeArmorHandler.cardFreeArmorLevelupByFreeArmor";
        }
        /// <summary>
        /// Routes for festival activities: login awards, several turntable types (fixed, best,
        /// sequence, card, super draw card, hotspot, card debris), turntable chat, snowball, and
        /// lots. Most turntables have an Info route and an Award route, and some add a TenAward
        /// route, a separate method for ten draws at once.
        /// </summary>
        public class festivalHandler
        {
                public const string loginAwardInfo = "game.festivalHandler.loginAwardInfo";
                public const string loginAward = "game.festivalHandler.loginAward";
                public const string getFixedTurntableInfo = "game.festivalHandler.getFixedTurntableInfo";
                public const string getFixedTurntableAward = "game.festivalHandler.getFixedTurntableAward";
                public const string getFixedTurntableTenAward = "game.festivalHandler.getFixedTurntableTenAward";
                public const string getBestTurntableInfo = "game.festivalHandler.getBestTurntableInfo";
                public const string getBestTurntableAward = "game.festivalHandler.getBestTurntableAward";
                public const string getSequenceTurntableInfo = "game.festivalHandler.getSequenceTurntableInfo";
                public const string getSequenceTurntableAward = "game.festivalHandler.getSequenceTurntableAward";
                public const string sequenceTurnTableActivityInfo = "game.festivalHandler.sequenceTurnTableActivityInfo";
                public const string bestTurnTableActivityInfo = "game.festivalHandler.bestTurnTableActivityInfo";
                public const string fixedTurnTableActivityInfo = "game.festivalHandler.fixedTurnTableActivityInfo";
                public const string getTurntableChatInfo = "game.festivalHandler.getTurntableChatInfo";
                public const string sendTurntableChatInfo = "game.festivalHandler.sendTurntableChatInfo";
                public const string getCardTurntableInfo = "game.festivalHandler.getCardTurntableInfo";
                public const string getCardTurntableAward = "game.festivalHandler.getCardTurntableAward";
                public const string getCardTurntableTenAward = "game.festivalHandler.getCardTurntableTenAward";
                /// <summary>
                /// getCardTurntableUpdate ends in Update, while getSuperDrawCardTurntableUpDate
                /// below ends in UpDate with a capital D. Each string has to keep its own case to
                /// match its server method.
                /// </summary>
                public const string getCardTurntableUpdate = "game.festivalHandler.getCardTurntableUpdate";
                public const string getSuperDrawCardTurntableInfo = "game.festivalHandler.getSuperDrawCardTurntableInfo";
                public const string getSuperDrawCardTurntableAward = "game.festivalHandler.getSuperDrawCardTurntableAward";
                public const string getSuperDrawCardTurntableUpDate = "game.festivalHandler.getSuperDrawCardTurntableUpDate";
                public const string getSuperDrawCardClubRank = "game.festivalHandler.getSuperDrawCardClubRank";
                public const string getSuperDrawCardLog = "game.festivalHandler.getSuperDrawCardLog";
                public const string getHotspotTurntableInfo = "game.festivalHandler.getHotspotTurntableInfo";
                public const string getHotspotTurntableAward = "game.festivalHandler.getHotspotTurntableAward";
                public const string getHotspotTurntableTenAward = "game.festivalHandler.getHotspotTurntableTenAward";
                public const string getCardDebrisTurntableInfo = "game.festivalHandler.getCardDebrisTurntableInfo";
                public const string refreshCardDebrisTurntableInfo = "game.festivalHandler.refreshCardDebrisTurntableInfo";
                public const string getCardDebrisTurntableAward = "game.festivalHandler.getCardDebrisTurntableAward";
                public const string getCardDebrisTurntableTenAward = "game.festivalHandler.getCardDebrisTurntableTenAward";
                /// <summary>
                /// The snowball routes getSnowBallInfo, getSnowBallShoot, startSnowBall,
                /// updateSnowBall and displaySnowBall are five separate methods. This class does
                /// not enforce any order among them.
                /// </summary>
                public const string getSnowBallInfo = "game.festivalHandler.getSnowBallInfo";
                public const string getSnowBallShoot = "game.festivalHandler.getSnowBallShoot";
                public const string startSnowBall = "game.festivalHandler.startSnowBall";
                public const string updateSnowBall = "game.festivalHandler.updateSnowBall";
                public const string displaySnowBall = "game.festivalHandler.displaySnowBall";
                /// <summary>
                /// The lots group is drawLotsInfo, drawLots, useLots and getLotsBuff, the last
                /// festivalHandler routes.
                /// </summary>
                public const string drawLotsInfo = "game.festivalHandler.drawLotsInfo";
                public const string drawLots = "game.festivalHandler.drawLots";
                public const string useLots = "game.festivalHandler.useLots";
                public const string getLotsBuff = "game.festivalHandler.getLotsBuff";
        }
        /// <summary>
        /// Routes for daily tasks, daily rewards, sharing, pay activity state, the OneRmb task and
        /// reward, answers and pre-activities.
        /// </summary>
        public class taskDailyHandler
        {
                /// <summary>
                /// The constant says AllList but the method segment is getTaskDailyList, with no
                /// All. taskMainHandler follows the same pattern.
                /// </summary>
                public const string getTaskDailyAllList = "game.taskDailyHandler.getTaskDailyList";
                public const string getTaskDailySevenDayReward = "game.taskDailyHandler.getTaskDailySevenDayReward";
                public const string getTaskDailyRewardGroup = "game.taskDailyHandler.getTaskDailyRewardGroup";
                public const string ShareTaskDaily = "game.taskDailyHandler.ShareTaskDaily";
                public const string getPayActivityState = "game.taskDailyHandler.getPayActivityState";
                public const string getOneRmbReward = "game.taskDailyHandler.getOneRmbReward";
                public const string getOneRmbTaskInfo = "game.taskDailyHandler.getOneRmbTaskInfo";
                public const string getAnswer = "game.taskDailyHandler.getAnswer";
                public const string setAnswer = "game.taskDailyHandler.setAnswer";
                public const string getAnswerAward = "game.taskDailyHandler.getAnswerAward";
                public const string getPreActivities = "game.taskDailyHandler.getPreActivities";
        }
        /// <summary>
        /// Routes for main tasks and their reward groups, plus addQQgroupTask.
        /// </summary>
        public class taskMainHandler
        {
                /// <summary>
                /// As with the daily list, the constant's AllList name maps to a method segment
                /// without All: getTaskMainList.
                /// </summary>
                public const string getTaskMainAllList = "game.taskMainHandler.getTaskMainList";
                public const string getTaskMainRewardGroup = "game.taskMainHandler.getTaskMainRewardGroup";
                public const string addQQgroupTask = "game.taskMainHandler.addQQgroupTask";
        }
        /// <summary>
        /// Routes for challenge mode: info, club info, starting a match, settlement, rewards and
        /// refresh.
        /// </summary>
        public class challengeHandler
        {
                public const string getChallengeInfo = "game.challengeHandler.getChallengeInfo";
                public const string getChallengeClubInfo = "game.challengeHandler.getChallengeClubInfo";
                public const string challengeStartMatch = "game.challengeHandler.challengeStartMatch";
                public const string settlementMatchChallenge = "game.challengeHandler.settlementMatchChallenge";
                public const string getChallengeReward = "game.challengeHandler.getChallengeReward";
                public const string refreshChallengeInfo = "game.challengeHandler.refreshChallengeInfo";
        }
        /// <summary>
        /// Routes for chat channels: world and society send and get, the Suona channel's send and
        /// open, and getPaoMaInfo.
        /// </summary>
        public class chatHandler
        {
                public const string sendSuonaChatInfo = "game.chatHandler.sendSuonaChatInfo";
                public const string openSuonaChat = "game.chatHandler.openSuonaChat";
                public const string sendWorldChatInfo = "game.chatHandler.sendWorldChatInfo";
                public const string getWorldChatInfo = "game.chatHandler.getWorldChatInfo";
                public const string sendSocietyChatInfo = "game.chatHandler.sendSocietyChatInfo";
                public const string getSocietyChatInfo = "game.chatHandler.getSocietyChatInfo";
                public const string getPaoMaInfo = "game.chatHandler.getPaoMaInfo";
        }
        /// <summary>
        /// Routes for the society: discovery and applications, membership and roles, tasks, logs,
        /// settings such as faith, badge, name, declaration and approval, dissolution, and the
        /// society match from sign-up to results.
        /// </summary>
        public class societyHandler
        {
                public const string recommendSociety = "game.societyHandler.recommendSociety";
                public const string createSociety = "game.societyHandler.createSociety";
                public const string applyForSociety = "game.societyHandler.applyForSociety";
                public const string getSocietyIsApproval = "game.societyHandler.getSocietyIsApproval";
                public const string searchSocietyById = "game.societyHandler.searchSocietyById";
                public const string getClubSociety = "game.societyHandler.getClubSociety";
                public const string getSocietyById = "game.societyHandler.getSocietyById";
                public const string getApplyInfoList = "game.societyHandler.getApplyInfoList";
                public const string getSocietyClubsInfoList = "game.societyHandler.getSocietyClubsInfoList";
                public const string changeDeclaration = "game.societyHandler.changeDeclaration";
                public const string getSocietyTasks = "game.societyHandler.getSocietyTasks";
                public const string getOneSocietyTask = "game.societyHandler.getOneSocietyTask";
                public const string getRewardSocietyTask = "game.societyHandler.getRewardSocietyTask";
                public const string giveupSocietyTask = "game.societyHandler.giveupSocietyTask";
                public const string rejectApplyFromClub = "game.societyHandler.rejectApplyFromClub";
                public const string getSocietyAllLogs = "game.societyHandler.getSocietyAllLogs";
                public const string checkSocietyApply = "game.societyHandler.checkSocietyApply";
                public const string getSocietyClubInfoById = "game.societyHandler.getSocietyClubInfoById";
                public const string oneKeyCheckSocietyApply = "game.societyHandler.oneKeyCheckSocietyApply";
                public const string sendMailByAllClubs = "game.societyHandler.sendMailByAllClubs";
                public const string viewClubInfo = "game.societyHandler.viewClubInfo";
                /// <summary>
                /// downToNormal, upToViceMaster, transferableSociety, quitSociety and kickClub are
                /// separate membership methods. Any rule about who may send them is enforced by the
                /// server, not here.
                /// </summary>
                public const string downToNormal = "game.societyHandler.downToNormal";
                public const string upToViceMaster = "game.societyHandler.upToViceMaster";
                public const string transferableSociety = "game.societyHandler.transferableSociety";
                public const string quitSociety = "game.societyHandler.quitSociety";
                public const string kickClub = "game.societyHandler.kickClub";
                public const string worshipSociety = "game.societyHandler.worshipSociety";
                public const string changeSocietyFaithId = "game.societyHandler.changeSocietyFaithId";
                public const string updateClubSocietyId = "game.societyHandler.updateClubSocietyId";
                public const string changeSocietyBadgeId = "game.societyHandler.changeSocietyBadgeId";
                public const string saveSocietyIsApproval = "game.societyHandler.saveSocietyIsApproval";
                public const string joinSociety = "game.societyHandler.joinSociety";
                /// <summary>
                /// dissolveSociety and canelDissolveSociety form a pair. The second keeps the
                /// spelling canel in both constant and route.
                /// </summary>
                public const string dissolveSociety = "game.societyHandler.dissolveSociety";
                public const string canelDissolveSociety = "game.societyHandler.canelDissolveSociety";
                public const string getSocietyLeaseInfo = "game.societyHandler.getSocietyLeaseInfo";
                public const string getClubSocietyId = "game.societyHandler.getClubSocietyId";
                public const string getSocietyPointLogById = "game.societyHandler.getSocietyPointLogById";
                public const string updateQQGroup = "game.societyHandler.updateQQGroup";
                public const string changeSocietyName = "game.societyHandler.changeSocietyName";
                /// <summary>
                /// From here the routes cover the society match: status, ready info, sign-up, enemy
                /// clubs, start, lineups, finish, a supplement finish, logs, results, statistics,
                /// score rank, selected clubs and champion.
                /// </summary>
                public const string getSocietyMatchStatus = "game.societyHandler.getSocietyMatchStatus";
                public const string getSocietyMatchReadyInfo = "game.societyHandler.getSocietyMatchReadyInfo";
                public const string signupSocietyMatch = "game.societyHandler.signupSocietyMatch";
                public const string getEnemySocietyClubList = "game.societyHandler.getEnemySocietyClubList";
                public const string getEnemySocietyClubDetailed = "game.societyHandler.getEnemySocietyClubDetailed";
                public const string startSocietyMatch = "game.societyHandler.startSocietyMatch";
                public const string getSocietyClubLineup = "game.societyHandler.getSocietyClubLineup";
                public const string finishSocietyMatch = "game.societyHandler.finishSocietyMatch";
                public const string supplementFinishSocietyMatch = "game.societyHandler.supplementFinishSocietyMatch";
                public const string getSocietyMatchLog = "game.societyHandler.getSocietyMatchLog";
                public const string getSocietyMatchResult = "game.societyHandler.getSocietyMatchResult";
                public const string getSocietyMatchStatistics = "game.societyHandler.getSocietyMatchStatistics";
                public const string guildMatchScoreRank = "game.societyHandler.guildMatchScoreRank";
                public const string getSelectedClubIds = "game.societyHandler.getSelectedClubIds";
                public const string getSocietyMatchChampion = "game.societyHandler.getSocietyMatchChampion";
        }
        /// <summary>
        /// Routes for the society world boss: boss info, launching a challenge and fetching its
        /// result, club info, log, and guild and club ranks. Its launch routes start with a
        /// lowercase l, unlike the Launch routes of the cup and pataMatch handlers.
        /// </summary>
        public class societyBossHandler
        {
                public const string getSocietyWorldBoss = "game.societyBossHandler.getSocietyWorldBoss";
                public const string launchWorldBossChallenge = "game.societyBossHandler.launchWorldBossChallenge";
                public const string launchWorldBossChallengeResult = "game.societyBossHandler.launchWorldBossChallengeResult";
                public const string getSocietyWorldBossClubInfo = "game.societyBossHandler.getSocietyWorldBossClubInfo";
                public const string getGuildWorldBossLog = "game.societyBossHandler.getGuildWorldBossLog";
                public const string getWorldBossGuildRank = "game.societyBossHandler.getWorldBossGuildRank";
                public const string getWorldBossClubRank = "game.societyBossHandler.getWorldBossClubRank";
        }
        /// <summary>
        /// Routes for society invitations: current and refreshed recommendation lists, inviting a
        /// club, and agreeing to an invite.
        /// </summary>
        public class societyInviteHandler
        {
                public const string getCurrentRecommendList = "game.societyInviteHandler.getCurrentRecommendList";
                public const string getRefreshRecommendList = "game.societyInviteHandler.getRefreshRecommendList";
                public const string inviteClub = "game.societyInviteHandler.inviteClub";
                public const string agreeInvite = "game.societyInviteHandler.agreeInvite";
        }
        /// <summary>
        /// Routes for the golden match. getMatchInfo, challengeMatch, settlementMatch and
        /// sweepMatch repeat matchHandler constant names but target goldenHandler, so the class
        /// prefix chooses the server handler.
        /// </summary>
        public class goldenHandler
        {
                public const string getMatchInfo = "game.goldenHandler.getMatchInfo";
                public const string setGoldRote = "game.goldenHandler.setGoldRote";
                public const string startGoldenMatch = "game.goldenHandler.startGoldenMatch";
                public const string challengeMatch = "game.goldenHandler.challengeMatch";
                public const string settlementMatch = "game.goldenHandler.settlementMatch";
                public const string buyGoldenMatchTimes = "game.goldenHandler.buyGoldenMatchTimes";
                public const string sweepMatch = "game.goldenHandler.sweepMatch";
                public const string goldenPigActivityInfo = "game.goldenHandler.goldenPigActivityInfo";
                public const string goldenDropActivityInfo = "game.goldenHandler.goldenDropActivityInfo";
        }
        /// <summary>
        /// Routes for friends: listing, searching, recommendations, applications with single and
        /// bulk agree or reject, friend lineups, saving a Yunva user id, and a friend challenge
        /// flow.
        /// </summary>
        public class friendHandler
        {
                public const string getFriends = "game.friendHandler.getFriends";
                public const string addStrangerFriend = "game.friendHandler.addStrangerFriend";
                public const string removeFriend = "game.friendHandler.removeFriend";
                public const string getRecommendFriend = "game.friendHandler.getRecommendFriend";
                public const string searchFriend = "game.friendHandler.searchFriend";
                public const string getFriendsApply = "game.friendHandler.getFriendsApply";
                public const string addFriendApply = "game.friendHandler.addFriendApply";
                public const string agreeFriendApply = "game.friendHandler.agreeFriendApply";
                public const string rejectFriendApply = "game.friendHandler.rejectFriendApply";
                public const string agreeAllFriendApply = "game.friendHandler.agreeAllFriendApply";
                public const string rejectAllFriendApply = "game.friendHandler.rejectAllFriendApply";
                /// <summary>
                /// Both the constant and the method segment are spelled getFirendLineup, so this
                /// route must be referenced by that exact name.
                /// </summary>
                public const string getFirendLineup = "game.friendHandler.getFirendLineup";
                public const string saveYunvaUserId = "game.friendHandler.saveYunvaUserId";
                /// <summary>
                /// The friend challenge routes are startChallenge, agreeChallenge,
                /// isChallengeReady, cancelChallenge, enterMatch, finishMatch, isCancel, and
                /// challenge at the end. Each is a separate server method. Any order between them
                /// is set by callers and the server, not by these constants.
                /// </summary>
                public const string startChallenge = "game.friendHandler.startChallenge";
                public const string agreeChallenge = "game.friendHandler.agreeChallenge";
                public const string isChallengeReady = "game.friendHandler.isChallengeReady";
                public const string cancelChallenge = "game.friendHandler.cancelChallenge";
                public const string enterMatch = "game.friendHandler.enterMatch";
                public const string finishMatch = "game.friendHandler.finishMatch";
                public const string getMatchLog = "game.friendHandler.getMatchLog";
                public const string isCancel = "game.friendHandler.isCancel";
                public const string isFriend = "game.friendHandler.isFriend";
                public const string challenge = "game.friendHandler.challenge";
        }
        /// <summary>
        /// Routes for red packs: society red pack info, creating and opening, details, lookups by
        /// society, club or red pack id, and the red pack activity info and open routes.
        /// </summary>
        public class redPackHandler
        {
                public const string getSocietyRedPackInfo = "game.redPackHandler.getSocietyRedPackInfo";
                public const string createRedPack = "game.redPackHandler.createRedPack";
                public const string openRedPack = "game.redPackHandler.openRedPack";
                public const string getRedPackDetailById = "game.redPackHandler.getRedPackDetailById";
                public const string findRedPackBySocietyId = "game.redPackHandler.findRedPackBySocietyId";
                public const string getRecordsByClubId = "game.redPackHandler.getRecordsByClubId";
                public const string getRecordsByRedPackId = "game.redPackHandler.getRecordsByRedPackId";
                public const string getRedPackActivityInfo = "game.redPackHandler.getRedPackActivityInfo";
                public const string openRedPackActivity = "game.redPackHandler.openRedPackActivity";
        }
        /// <summary>
        /// Routes for binding a phone: bind, unbind, info and sending an SMS code.
        /// </summary>
        public class bindPhoneHandler
        {
                public const string bindPhone = "game.bindPhoneHandler.bindPhone";
                public const string unbindPhone = "game.bindPhoneHandler.unbindPhone";
                public const string getBindPhoneInfo = "game.bindPhoneHandler.getBindPhoneInfo";
                /// <summary>
                /// bindPhoneHandler.sendSmscode and smsHandler.sendSmscode share a constant name
                /// but target different handlers. The class prefix decides which server method
                /// receives the request.
                /// </summary>
                public const string sendSmscode = "game.bindPhoneHandler.sendSmscode";
        }
        /// <summary>
        /// Routes for binding account and device info. The class name and the middle segment of
        /// every string are both spelled bindAccountDevInfoHendler, and the server matches that
        /// exact text.
        /// </summary>
        public class bindAccountDevInfoHendler
        {
                public const string getAccountDevBindInfo = "game.bindAccountDevInfoHendler.getAccountDevBindInfo";
                public const string bindUsernameAndPassword = "game.bindAccountDevInfoHendler.bindUsernameAndPassword";
                public const string verifyPhoneNumber = "game.bindAccountDevInfoHendler.verifyPhoneNumber";
                public const string bindPhoneNumber = "game.bindAccountDevInfoHendler.bindPhoneNumber";
                public const string changeBindPhoneNumber = "game.bindAccountDevInfoHendler.changeBindPhoneNumber";
        }
        /// <summary>
        /// smsHandler holds a single route.
        /// </summary>
        public class smsHandler
        {
                public const string sendSmscode = "game.smsHandler.sendSmscode";
        }
        /// <summary>
        /// Routes for the pk match: golden award rankings by day and in total, local server rank or
        /// schedule, appointment send, change, cancel and agree, challenge, result commit,
        /// supplement result and detail results.
        /// </summary>
        public class pkmatchHandler
        {
                public const string getWinGoldenAwardsDayRank = "game.pkmatchHandler.getWinGoldenAwardsDayRank";
                public const string getWinGoldenAwardsSumRank = "game.pkmatchHandler.getWinGoldenAwardsSumRank";
                public const string getLocalServerRankOrSchedule = "game.pkmatchHandler.getLocalServerRankOrSchedule";
                public const string getAppointment = "game.pkmatchHandler.getAppointment";
                public const string sendAppointment = "game.pkmatchHandler.sendAppointment";
                public const string changeAppointment = "game.pkmatchHandler.changeAppointment";
                public const string cancelAppointment = "game.pkmatchHandler.cancelAppointment";
                public const string agreeAppointment = "game.pkmatchHandler.agreeAppointment";
                public const string challenge = "game.pkmatchHandler.challenge";
                public const string commitResult = "game.pkmatchHandler.commitResult";
                /// <summary>
                /// The supplement result route is its own method, separate from commitResult. It
                /// follows the supplement routes of the other match handlers.
                /// </summary>
                public const string supplementPKMatchChallengeResult = "game.pkmatchHandler.supplementPKMatchChallengeResult";
                public const string getDetailResult = "game.pkmatchHandler.getDetailResult";
        }
    }
}
