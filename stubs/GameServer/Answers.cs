// Stands in for the parts of the game servers' rules that the client's jobs depend on, and no more: entry
// (KOF: the whole club; PRIVORA: answered, then the club pushed as notifyEntryGame once the client can hear it,
// again on each retry), the new club's name and guide states, the GM commands the client sends, match start
// (energy spent) and settlement (the result and its rewards stored in the club), the PRIVORA room flow (sign up
// or cancel, then the waiting and entry pushes, the room with the club's lineup and cards and an opponent, its round (a
// challenge match of the club's length, its cards synced, its starters), the end push (also on a quit); the room of a scheduled match
// (the cup signed up for, the guild's league round) when asked for its wait; the friendly's sign-up and match stages), the KOF arena's opponent when
// challenged (and a qualifying, tower or friend challenge's; the league's day, today's league match and the tower's floors), the KOF topspeed stages played and the golden awards' lever (the rate chosen, the slots stopped on the first
// country, the lever reset by the settlement), the KOF count-down board's events and their match windows sent as open (the ladder, the
// tactician contest with its sign-up kept, the cup's pre-round, the PK match's schedule, the guild cup's pre-round with the club's guild signed up; both cups in the
// knockout round that the club's cupRound names, its pair the club and the stand-in's opponent), each with the stand-in's opponent when
// challenged (so is the KOF guild league's battle), chat (updateChatInfo pushed to the clubs' connections), currency exchanges and shop goods refused when
// the currency falls short, the KOF lineup and card members a lineup or card request sends (kept in the lineup or card
// it names), a KOF club's card and its tactician contest card (the lineups and their cards of the club asked for, or of the stand-in's opponent), a KOF card's star-up (one star more), a KOF formation's boosts (the stand-in's own costs, bought with lineup boost
// tickets or diamonds for those short, the boost's end kept), a PRIVORA coach's post (and his decompose: gone, a money back) and lineup formation, awards claimed (kept as claimed, a little money each; so are gift codes, the
// stand-in's own, once a club), the day's sign-in and quiz (the days signed and the questions answered counted), a VIP
// level's package (bought once, for a level the club has reached), the growth fund (bought for diamonds, its steps
// claimed by club level), the level-up awards (claimed by club level), the KOF card catalogue's collection awards
// (claimed by cards collected), the day's login award, a draw or card-turntable spin (a card the club lacks), scout tickets bought
// with diamonds, fragments made into their item (an armour's taken and paid for, refused when short), the KOF guide's captain card group, the PRIVORA upgrade board's
// decompose (the items taken, a money a unit back), the mails (read, deleted, the read ones cleared, attachments taken,
// sent to another club), items sold (their price in), KOF cards released (a soul stone
// back), KOF soul stones and fetter cards released in a batch (paid at their conversion rate), a KOF card's armour
// enchanted (its materials taken and paid for, its slot's experience and level raised), an item made from its formula
// (its materials taken, its cost paid), soul stone and fetter locks, and payments, which are never paid; guilds and rank lists are answered
// in Guilds, friends in Friends.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SimpleJson;

namespace GameServer
{
    sealed class Answers
    {
        // What the stand-in charges and pays: energy for a match, diamonds for the exchanges, and a match's
        // reward by result (win, draw, loss).
        const long MatchEnergy = 6, EnergyPrice = 50, EnergyBought = 60, ExchangePrice = 20, ExchangeMoney = 2000, AwardMoney = 100,
            QuizQuestions = 10, GrowthFundPrice = 1000, GrowthFundDiamonds = 200;
        static readonly long[] GrowthFundLevels = { 2, 5, 10 };   // the growth fund's steps (club levels)
        static readonly long[] LevelUpLevels = { 3, 5, 8 };       // the level-up awards' steps (club levels)
        static readonly long[] CardAwardCounts = { 5, 10, 15, 20, CardIds };   // the card catalogue's tasks 1..5 (cards collected)
        // A scout ticket (ConsumeItem 701, its price the table's effectId1), the card ids a draw hands out and the
        // fragments (ConsumeItemDebris) that make one consume item of the same id (the table's consumeNumber).
        const long ScoutTicketPrice = 20, ScoutTicket = 701, CardIds = 22, FragmentsPerItem = 5;
        // What an armour takes of its fragments (ArmorDebris: the tables' consumeNumber) and in money (their consumeMoney).
        const long FragmentsPerArmor = 5, ArmorMoney = 100;
        // A KOF formation's boosts (no table gives them): a short and a long one for each formation the club has, their
        // hours and their price in lineup boost tickets (ConsumeItem 702; FormationCost id: the formation's id * 10 + 1 or 2).
        static readonly long[] BoostHours = { 1, 8 }, BoostTickets = { 2, 10 };
        const long BoostTicket = 702;
        // An item's sell price (the item tables' price, which the sell board shows: 1 on every row that sells), and
        // what a KOF card's release gives back: a soul stone (CardSoulStone 1, the one the shipped table holds).
        const long ItemPrice = 1;
        const string ReleaseReturn = "30,1,";
        // A soul stone's or fetter card's worth in a batch release (the shipped CardSoulStoneConversionRate and
        // FetterCardConversionRate: 1 at quality 1, the quality of every such item the tables hold).
        const double ConversionRate = 1;
        // A KOF armour's enchanting, as the shipped tables have it: the experience each level of Enchantment type 1
        // takes to the next (levels 0 to 3, the top), a money a point, and a material's points (Armor 1's
        // enchantmentNumber, the one material the tables hold).
        static readonly long[] EnchantmentLevelUp = { 100, 200, 300 };
        const long EnchantmentNumber = 100, EnchantmentMoneyRate = 1;
        // The items made from a formula, as the shipped ArmorFormula has them (PRIVORAArmorFormula holds none): the mode, the
        // item's type and id, its costMoney and its materials ("type,id,number;" each).
        static readonly (Stack stack, long type, long id, long cost, string materials)[] Formulas = { (Stack.Kof, 31, 1, 1, "32,1,5") };
        // The PRIVORA fixed-grade turntable: ten prizes (ConsumeItem 1, then 100 money, in turn), a spin costing one
        // ConsumeItem 2, the last prize the best; a spin always wins the first.
        const string TurntablePrizes = "22,1,1;1,0,100;22,1,1;1,0,100;22,1,1;1,0,100;22,1,1;1,0,100;22,1,1;1,0,100";
        // The KOF draw board's card turntable: cards 13..22 (prize n is card 12 + n), a spin costing one ConsumeItem 2.
        const string CardTurntablePrizes = "21,13,1;21,14,1;21,15,1;21,16,1;21,17,1;21,18,1;21,19,1;21,20,1;21,21,1;21,22,1";
        static readonly long[] RewardMoney = { 500, 200, 100 }, RewardExp = { 20, 10, 5 }, RewardScore = { 20, 5, 0 };

        static readonly HashSet<string> Starts = new HashSet<string>
        {
            "game.matchHandler.challengeMatch", "game.practiceMatchHandler.startMatch", "game.towerMatchHandler.startMatch",
            "game.societyBossHandler.launchWorldBossChallenge", "game.societyHandler.startSocietyMatch",
        };
        static readonly HashSet<string> Settlements = new HashSet<string>
        {
            "game.matchHandler.settlementMatch", "game.arenaHandler.settlement", "game.practiceMatchHandler.overMatch", "game.towerMatchHandler.overMatch",
            "game.superArenaHandler.superArenaSettlement", "game.tacticianHandler.tacticianSettlement", "game.cupMatchHandler.LaunchPreCupMatchChallengeResult",
            "game.pkmatchHandler.commitResult",
            "game.goldenHandler.settlementMatch", "game.societyCupMatchHandler.LaunchPreSocietyCupMatchChallengeResult",
            "game.cupMatchHandler.LaunchCupMatchChallengeResult", "game.societyCupMatchHandler.finishSocietyCupMatch",
            "game.societyBossHandler.launchWorldBossChallengeResult", "game.societyHandler.finishSocietyMatch",
        };

        readonly StandIn s_;
        static long nextRoom_ = 1;
        readonly Dictionary<long, long> signedUp_ = new Dictionary<long, long>();   // account -> room being formed
        readonly Guilds guilds_;
        readonly Friends friends_;

        public Answers(StandIn s) { s_ = s; guilds_ = new Guilds(s); friends_ = new Friends(s); }

        static JsonObject J(params object[] kv) { return PomeloServer.Json(kv); }
        static JsonArray A(params object[] items) { var a = new JsonArray(); a.AddRange(items); return a; }
        static string Now(double seconds = 0) { return Schema.Date(DateTime.Now.AddSeconds(seconds)); }

        public void Answer(Call c)
        {
            JsonObject club = c.Club;
            if (Starts.Contains(c.Route))
            {
                if (c.ClubInt("energy") < MatchEnergy) { c.Error = Cdn.NotEnoughEnergy; return; }
                club["energy"] = c.ClubInt("energy") - MatchEnergy;
                club["lastStart"] = J("route", c.Route, "message", c.Message);   // the start as it came, kept as a settlement is
            }
            if (Settlements.Contains(c.Route)) Settle(c);
            if (c.Route.StartsWith("game.shopHandler.buy") && !Buy(c)) return;
            if (c.Stack == Stack.Kof && c.Route.StartsWith("game.formationHandler.")) KeepLineup(c);
            if (c.Stack == Stack.Kof && c.Route.StartsWith("game.cardHandler.")) KeepCard(c);
            if (c.Stack == Stack.Kof && (c.Message.ContainsKey("societyClubId") || c.Message.ContainsKey("otherClubID"))) ClubCard(c);
            guilds_.Answer(c);
            if (c.Error != 0) return;
            switch (c.Route)
            {
                case "game.playerHandler.entryGame":
                    if (c.Stack == Stack.Kof)
                    {
                        c.Whole = Schema.Game.Entity(typeof(PlayerClubData), club, "errorCode");
                        // The entry time, which the client also reads as the text of its Unix time (the first 10
                        // digits: seconds).
                        c.Whole["enterGameTime"] = Now();
                        c.Whole["enterGameTimeStr"] = DateTimeOffset.Now.ToUnixTimeMilliseconds().ToString();
                        c.Whole["formationArray"] = FormationCosts(club);
                    }
                    else
                    {
                        c.Whole = new JsonObject();
                        // The client hears notifyEntryGame only once the reply has come back (its handler is
                        // registered after it), so the club goes out a moment later.
                        long account = c.Account;
                        s_.Later(700, () => PushTo(account, "notifyEntryGame", EntryPush(account)));
                    }
                    break;
                case "game.matchHandler.startTopSpeed":
                    // The topspeed event opens for the club, with an hour of its time (ms) left.
                    club["isOpenTopSpeed"] = 1L;
                    club["closeTopSpeedTime"] = 3600000L;
                    break;
                case "game.societyBossHandler.getSocietyWorldBoss":
                    // The guild world boss, open for a day: the boss of the first country (GoldenAwardsTeam typeId 1),
                    // one challenge for the match's energy.
                    c.Reply["state"] = 1L;
                    c.Reply["serverCurrentTime"] = Now();
                    c.Reply["endTime"] = Now(86400);
                    c.Reply["worldBossEnergy"] = MatchEnergy;
                    c.Reply["info"] = J("countryType", 1L, "number", 1L, "totalNumber", 1L, "clubScore", 0L, "guildScore", 0L, "failNumber", 0L,
                        "buffName", "", "bossBuffNumber", 0L, "failBuffNumber", 0L);
                    break;
                case "game.goldenHandler.setGoldRote":
                    // The rate chosen (GoldenRote), which the match info then sends back.
                    club["isRote"] = 1L;
                    club["goldenAwardsRoteId"] = c.Int("goldenAwardsRoteId");
                    break;
                case "game.goldenHandler.startGoldenMatch":
                    // The lever's pull: one match less, the three slots stop on the first country (GoldenAwardsTeam typeId 1).
                    club["goldenMatchTimes"] = Math.Max(0, c.ClubInt("goldenMatchTimes") - 1);
                    club["matchGolden"] = J("one", 0L, "two", 0L, "three", 0L, "isFinish", 0L);
                    break;
                case "game.goldenHandler.settlementMatch":
                    // The country's match is played: the lever waits for the next pull, with no rate chosen.
                    club["matchGolden"] = J("isFinish", 1L);
                    club["isRote"] = 0L;
                    c.Reply["goldenAwardsNumber"] = c.ClubInt("goldenAwardsNumber");   // the golden balls the club holds (the board shows those won)
                    break;
                case "game.playerHandler.setBIiPhoneIDFA":
                    c.Reply["newServerId"] = c.Area;
                    c.Reply["currency"] = "CNY";
                    break;
                case "game.playerHandler.checkoutClubName":
                    {
                        var names = c.Message.TryGetValue("randomNames", out object rn) && rn is JsonArray a && a.Count > 0
                            ? a.Select(x => Convert.ToString(x)) : Enumerable.Range(1, 20).Select(i => "俱乐部" + (1000 + (c.Account * 37 + i * 101) % 9000));
                        var free = new JsonArray();
                        free.AddRange(names.Where(n => !NameTaken(c, n)).Cast<object>());
                        c.Reply["arrClubName"] = free;
                    }
                    break;
                case "game.playerHandler.createClubName":
                case "game.playerHandler.reviseClubName":
                    {
                        string name = c.Str(c.Route.EndsWith("createClubName") ? "clubName" : "changeName").Trim();
                        if (name == "" || NameTaken(c, name)) { c.Error = Cdn.ClubNameTaken; return; }
                        club["name"] = name;
                    }
                    break;
                case "game.playerHandler.updateNotForceGuide":
                    foreach (string id in c.Str("guideIds").Split(','))
                        if (long.TryParse(id.Trim(), out long g)) Guide(club, g);
                    break;
                case "game.playerHandler.updateGuide":
                    Guide(club, c.Int("guideId"));
                    break;
                case "game.playerHandler.reviseClothId":
                case "game.clothRoomHandler.reviseClothId":
                    club["clothId"] = club["jerseyId"] = c.Int("clothId");
                    break;
                case "game.clothRoomHandler.reviseClubClothId":
                    club["clothId"] = club["jerseyId"] = c.Int("societyIconId");
                    c.Reply["clothId"] = c.Int("societyIconId");
                    break;
                case "game.gmHandler.cmd":
                    Command(c);
                    break;
                case "game.playerHandler.diamondBuyEnergy":
                    if (!Pay(c, "diamond", EnergyPrice, Cdn.NotEnoughDiamond)) return;
                    club["energy"] = c.ClubInt("energy") + EnergyBought;
                    break;
                case "game.playerHandler.moneyExchange":
                    {
                        long times = Math.Max(1, c.Int("continuousTen"));   // the uses asked for at once (1, or the continuous uses)
                        if (!Pay(c, "diamond", ExchangePrice * times, Cdn.NotEnoughDiamond)) return;
                        club["money"] = c.ClubInt("money") + ExchangeMoney * times;
                        club["moneyExchangeTimes"] = c.ClubInt("moneyExchangeTimes") + times;
                        c.Reply["moneyExchangeTimes"] = club["moneyExchangeTimes"];
                        c.Reply["multipleNum"] = 1L;
                        var records = new JsonArray();
                        for (int i = 0; i < times; i++) records.Add(J("money", ExchangeMoney, "diamond", ExchangePrice, "multipleNum", 1L));
                        c.Reply["exchangeRecord"] = records;
                    }
                    break;
                case "game.paymentHandler.buyVIPReward":
                    {
                        // A VIP level's package, once, for a level the club has reached: kept as bought in the club's
                        // flags (one a level), its content the shipped VIPReward rows' package (ItemGroup 1).
                        long level = c.Int("vipRewardId");
                        var bought = c.Club.TryGetValue("vipReward", out object v) && v is JsonArray va ? va : new JsonArray();
                        if (level < 1 || level > c.ClubInt("vipLevel") || level > bought.Count || Schema.Long(bought[(int)level - 1]) != 0) { c.Error = Cdn.NotDone; return; }
                        bought[(int)level - 1] = 1L;
                        c.Reply["vipReward"] = bought;
                        c.Reply["nItemGroupId"] = 1L;
                    }
                    break;
                case "game.paymentHandler.levelDiamondForAccumulated":
                case "game.paymentHandler.buyLevelDiamondAccumulated":
                case "game.paymentHandler.getLevelDiamondAccumulatedAwards":
                    if (!GrowthFund(c)) return;
                    break;
                case "game.paymentHandler.levelUpForAccumulated":
                case "game.paymentHandler.getLevelUpAccumulatedAwards":
                    if (!LevelUpAwards(c)) return;
                    break;
                case "game.cardHandler.cardForAccumulated":
                case "game.cardHandler.getCardAccumulatedAwards":
                    if (!CardAwards(c)) return;
                    break;
                case "game.festivalHandler.loginAwardInfo":
                case "game.festivalHandler.loginAward":
                    {
                        // The day's login award: once a day, kept as claimed for the day.
                        string today = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                        bool claimed = c.Club.TryGetValue("loginAwardDay", out object day) && Equals(day, today);
                        if (c.Route.EndsWith("Info")) { c.Reply["state"] = claimed ? 0L : 1L; break; }
                        if (claimed) { c.Error = Cdn.NotDone; return; }
                        club["loginAwardDay"] = today;
                        Award(c, null, 0);
                        c.Reply["itemGroupStr"] = c.Reply["itemGroup"];
                        c.Reply.Remove("itemGroup");
                    }
                    break;
                case "game.drawCardHandler.drawCards":
                    c.Reply["itemGroup"] = J("id", 0L, "contexts", "21," + Draw(c) + ",1");
                    break;
                case "game.itemHandler.diamondBuyScoutTicket":
                    if (!Pay(c, "diamond", ScoutTicketPrice * c.Int("conversionNumber"), Cdn.NotEnoughDiamond)) return;
                    AddItem(club, 22, ScoutTicket, c.Int("conversionNumber"));
                    break;
                case "game.itemHandler.consumeItemDebrisConversion":
                    {
                        long id = c.Int("itemId"), made = c.Int("itemNumber");
                        AddItem(club, 29, id, -FragmentsPerItem * made);
                        AddItem(club, 22, id, made);
                        c.Reply["itemGroup"] = J("id", 0L, "contexts", "22," + id + "," + made);
                    }
                    break;
                case "game.itemHandler.compositeItem":
                    {
                        // itemNumber of the fragments' item (the type before theirs, of their id: Armor 31 of ArmorDebris 32),
                        // each made of their table's number and money; refused when the club holds too few.
                        long type = c.Int("itemType"), id = c.Int("itemId"), made = c.Int("itemNumber");
                        if (Held(club, type, id) < FragmentsPerArmor * made) { c.Error = Cdn.NotDone; return; }
                        if (!Pay(c, "money", ArmorMoney * made, Cdn.NotEnoughMoney)) return;
                        AddItem(club, type, id, -FragmentsPerArmor * made);
                        AddItem(club, type - 1, id, made);
                    }
                    break;
                case "game.itemHandler.dcomposeUpGrage":
                    {
                        // The PRIVORA upgrade board's items ("id_type_number;...") leave the club; the stand-in gives one
                        // money a unit back (the game's own rate is its server's rule).
                        long units = 0;
                        foreach (string[] part in (c.Message.TryGetValue("upGrageItems", out object ui) ? ui as string ?? "" : "").Split(';', StringSplitOptions.RemoveEmptyEntries).Select(x => x.Split('_')))
                        {
                            AddItem(club, long.Parse(part[1]), long.Parse(part[0]), -long.Parse(part[2]));
                            units += long.Parse(part[2]);
                        }
                        club["money"] = c.ClubInt("money") + units;
                        c.Reply["itemGroup"] = J("id", 0L, "contexts", "1,0," + units);
                    }
                    break;
                case "game.itemHandler.sellItem":
                    // The items sold leave the club and their price comes in as money.
                    AddItem(club, c.Int("itemType"), c.Int("itemId"), -c.Int("itemNumber"));
                    club["money"] = c.ClubInt("money") + ItemPrice * c.Int("itemNumber");
                    break;
                case "game.itemHandler.changeSoulStoneLockState":
                case "game.itemHandler.changeFetterLockState":
                    // The lock kept on the card's soul stones (CardSoulStone 30) or fetter cards (FetterLevelUpDebris 36).
                    foreach (JsonObject item in ((JsonArray)club["items"]).OfType<JsonObject>().Where(x => Schema.Long(x["id"]) == c.Int("cardId")
                        && Schema.Long(x["type"]) == (c.Route.EndsWith("changeSoulStoneLockState") ? 30 : 36)))
                        item["isLock"] = c.Int("isLock");
                    break;
                case "game.itemHandler.batchReleaseSoulStone":
                case "game.itemHandler.batchReleaseFetter":
                    ReleaseItems(c);
                    break;
                case "game.cardHandler.cardArmorEnchantment":
                    if (!Enchant(c)) return;
                    break;
                case "game.itemHandler.compositeArmor":
                case "game.itemHandler.compositePRIVORAItem":
                    if (!Compose(c)) return;
                    break;
                case "game.cardHandler.releaseCard":
                case "game.cardHandler.batchReleaseCard":
                case "game.cardHandler.readyReleaseCard":
                case "game.cardHandler.readyBatchReleaseCard":
                    ReleaseCards(c);
                    break;
                case "game.festivalHandler.getFixedTurntableInfo":
                case "game.festivalHandler.getCardTurntableInfo":
                    {
                        long held = Held(club, 22, 2);
                        bool cards = c.Route.EndsWith("getCardTurntableInfo");
                        c.Reply["turnTableInfos"] = new JsonArray { J("itemGroup", J("id", 0L, "contexts", cards ? CardTurntablePrizes : TurntablePrizes),
                            "consumeItemGroup", J("id", 0L, "contexts", "22,2,1"), "consumeTenItemGroup", J("id", 0L, "contexts", "22,2,10"),
                            "haveItemGroup", J("id", 0L, "contexts", "22,2," + held), "bestItem", 10L, "bestTableGotInfo", new JsonArray(), "extraInfo", new JsonArray()) };
                        c.Reply["positions"] = new JsonArray { 1L, 2L, 3L, 4L, 5L, 6L, 7L, 8L, 9L, 10L };   // the card turntable's prizes in order
                        c.Reply["discount"] = 100L;
                        c.Reply["activityId"] = 1L;
                        c.Reply["startTime"] = Now();
                        c.Reply["endTime"] = Now(7 * 24 * 3600);
                    }
                    break;
                case "game.festivalHandler.getFixedTurntableAward":
                    AddItem(club, 22, 2, -1);
                    AddItem(club, 22, 1, 1);
                    c.Reply["resultId"] = 1L;
                    c.Reply["itemGroup"] = J("id", 0L, "contexts", "22,1,1");
                    break;
                case "game.festivalHandler.getCardTurntableAward":   // a spin wins the first prize card the club lacks
                    {
                        AddItem(club, 22, 2, -1);
                        long id = Draw(c);
                        c.Reply["resultId"] = Math.Max(1L, id - 12);
                        c.Reply["itemGroup"] = J("id", 0L, "contexts", "21," + id + ",1");
                    }
                    break;
                case "game.paymentHandler.getTransState":
                    c.Reply["transState"] = 1L;   // never paid
                    break;
                case "game.playerHandler.getSevenDayReward":
                case "game.taskDailyHandler.getSevenDayReward":
                    Award(c, "sevenDayReward", c.Int("rewardNum"));
                    break;
                case "game.taskDailyHandler.getTaskDailyRewardGroup":
                case "game.taskMainHandler.getTaskMainRewardGroup":
                    {
                        var tasks = c.Club.TryGetValue(c.Route.Contains("Daily") ? "taskDaily" : "taskMain", out object t) && t is JsonArray ta ? ta : new JsonArray();
                        JsonObject task = tasks.OfType<JsonObject>().FirstOrDefault(x => Schema.Long(x["taskId"]) == c.Int("taskId"));
                        if (task == null || Schema.Long(task["state"]) != 2) { c.Error = Cdn.NotDone; return; }
                        task["state"] = 3L;   // its award claimed
                        Award(c, null, 0);
                    }
                    break;
                case "game.playerHandler.signClock":
                case "game.taskDailyHandler.signClock":
                    // Signed in today: one more day signed this month, its award.
                    club["signCount"] = c.ClubInt("signCount") + 1;
                    club["signTime"] = Now();
                    Award(c, null, 0);
                    break;
                case "game.playerHandler.redeemCode":
                case "game.settingHandler.redeemCode":
                    {
                        // A gift code of the stand-in's list, once for each club; any other is refused.
                        string code = c.Str("redeemCode").Trim();
                        bool known = s_.Store.Lists.TryGetValue("redeemCodes", out object codes) && codes is JsonArray ca && ca.Any(x => Equals(x, code));
                        bool used = c.Club.TryGetValue("redeemedCodes", out object done) && done is JsonArray da && da.Any(x => Equals(x, code));
                        if (!known || used) { c.Error = Cdn.BadCode; return; }
                        Award(c, "redeemedCodes", code);
                        c.Reply["itemGroupStr"] = c.Reply["itemGroup"];
                c.Reply.Remove("itemGroup");
                    }
                    break;
                case "game.taskDailyHandler.getAnswer":
                case "game.taskDailyHandler.setAnswer":
                    {
                        // The day's quiz of each kind: how many of its questions were answered (and how many
                        // right); its award, some money, for the whole quiz.
                        string kind = "quiz" + c.Int("type");
                        JsonObject quiz = c.Club.TryGetValue(kind, out object q) && q is JsonObject qo ? qo : J("total", 0L, "right", 0L);
                        if (c.Route.EndsWith("setAnswer") && Schema.Long(quiz["total"]) < QuizQuestions)
                        {
                            quiz["total"] = Schema.Long(quiz["total"]) + 1;
                            quiz["right"] = Schema.Long(quiz["right"]) + (c.Int("right") == 1 ? 1 : 0);
                        }
                        c.Club[kind] = quiz;
                        c.Reply["total"] = quiz["total"];
                        c.Reply["right"] = quiz["right"];
                        c.Reply["totalNum"] = QuizQuestions;
                        c.Reply["award"] = 0L;
                        c.Reply["itemGroup"] = J("id", 0L, "contexts", "1,0," + AwardMoney);
                    }
                    break;
                case "game.matchHandler.signUpRoom":
                    if (c.Stack == Stack.Privora) SignUp(c, c.Int("matchType"));
                    break;
                case "game.doubleRowMatchHandler.buildTeam":
                    // A 2v2 team of the club alone (its partner is matched with the room), for this kind of 2v2.
                    c.Reply["doubleRowTeamInfo"] = J("doubleRowTeamId", c.Account, "doubleRowMatchType", c.Int("doubleRowMatchType"), "doubleRowScore", 0L,
                        "doubleRowEndTime", Now(60), "serverCurrentTime", Now(), "teamClubs", A(J("clubId", c.Account, "name", club["name"],
                        "badgeId", club["badgeId"], "borderId", club["borderId"], "doubleRowSocre", 0L, "qualifyLineupId", 0L, "state", 1L)));
                    break;
                case "game.doubleRowMatchHandler.selectLineupConfirm":
                    // The team's lineup confirmed: it waits for a 2v2 room as a sign-up does.
                    PushTo(c.Account, "notifyDoubleRowWaitMatch", new JsonObject());
                    SignUp(c, c.Int("doubleRowMatchType"));
                    break;
                case "game.arenaHandler.challengeClub":
                case "game.qualifyHandler.LaunchQualifyChallenge":
                case "game.pataMatchHandler.LaunchPataMatchChallenge":
                case "game.friendHandler.challenge":
                    // The challenged club's (the tower's, a friend's) lineup and cards; the tower names its opponent too.
                    if (c.Stack != Stack.Kof) break;
                    OpponentTeam(c, "arenaLineup", typeof(ArenaTeam), "arenaCards");
                    if (c.Route.StartsWith("game.pataMatchHandler"))
                    {
                        JsonObject o = Seed.ArenaClub();
                        foreach (string m in new[] { "clubName", "badgeId", "borderId", "coachId" }) c.Reply[m] = o[m];
                        c.Reply["clothId"] = o["jerseyId"];
                    }
                    break;
                case "game.playerHandler.getAllMatchItems":
                    // The KOF events of the count-down board, each open for a day (MacthType: 9 cup, 11 PK, 13 ladder,
                    // 18 tactician, 10 guild cup; state 1 running).
                    if (c.Stack != Stack.Kof) break;
                    c.Reply["matchItems"] = new JsonArray { CountDown(9, "杯赛"), CountDown(11, "PK对决"), CountDown(13, "天梯赛"), CountDown(18, "战术大师"), CountDown(10, "战队杯赛") };
                    break;
                case "game.superArenaHandler.getSuperArenaInfo":
                    // The ladder's battle window is open (openState 2) for an hour, with five free challenges; the
                    // three battle kinds' buffs and score multiples.
                    c.Reply["openState"] = 2L;
                    c.Reply["serverCurrentTime"] = Now();
                    c.Reply["openTime"] = Now(-3600);
                    c.Reply["battleEndTime"] = Now(3600);
                    c.Reply["closeTime"] = Now(7200);
                    c.Reply["nextSuperArenaMatchTime"] = Now(-60);
                    c.Reply["freeBattleTime"] = c.Reply["totalBattleTime"] = 5L;
                    c.Reply["buffs"] = new JsonArray { 0L, 10L, 20L };
                    c.Reply["multiples"] = new JsonArray { 1L, 2L, 3L };
                    break;
                case "game.superArenaHandler.superArenaChallenge":
                    // The ladder's opponent, with the lineup and cards it plays with.
                    c.Reply["superArenaClub"] = Seed.ArenaClub();
                    OpponentTeam(c, "arenaLineup", typeof(ArenaTeam), "arenaCards");
                    break;
                case "game.tacticianHandler.getTacticianInfo":
                    // The tactician contest's battle window is open (stage 2) for an hour, free to enter; the club has
                    // joined once it signed up, with three challenges.
                    c.Reply["stage"] = 2L;
                    c.Reply["isJoin"] = c.ClubInt("tacticianJoin");
                    c.Reply["costDiamond"] = 0L;
                    c.Reply["battleTime"] = c.Reply["totalBattleTime"] = 3L;
                    c.Reply["serverCurrentTime"] = Now();
                    c.Reply["battleOpenTime"] = Now(-3600);
                    c.Reply["battleEndTime"] = Now(3600);
                    c.Reply["closeTime"] = Now(7200);
                    break;
                case "game.tacticianHandler.tacticianSignUp":
                    club["tacticianJoin"] = 1L;
                    break;
                case "game.tacticianHandler.getTacticianLineupData":
                    // The contest's lineup and cards (and the cards it has had, which the cards' fetters are read from): the club's own.
                    c.Reply["tacticianLineup"] = Schema.Game.Shape(club["lineup"], typeof(TacticianMyTeam), 1);
                    c.Reply["tacticianLineupGuest"] = Schema.Game.Shape(club["lineupGuest"], typeof(TacticianMyTeam), 1);
                    c.Reply["tacticianCards"] = Schema.Game.Shape(club["cards"], typeof(Card[]), 1);
                    c.Reply["tacticianTotalCardList"] = Schema.Game.Shape(club["totalCards"], typeof(TotalCards[]), 1);
                    break;
                case "game.tacticianHandler.getTacticianClubInfo":
                    TacticianClub(c);
                    break;
                case "game.tacticianHandler.tacticianChallenge":
                    // The contest's opponent, with the lineup and cards it plays with.
                    c.Reply["tacticianClub"] = Seed.ArenaClub();
                    OpponentTeam(c, "tacticianLineup", typeof(TacticianTeam), "tacticianCards");
                    break;
                case "game.cupMatchHandler.getAllCupMatchInfo":
                    // One KOF cup (CupMatchIcon 1), launched and open, in its pre-round (or the club's cup round).
                    c.Reply["allMatchBaseInfo"] = new JsonArray { J("matchId", 1L, "cupMatchName", "杯赛", "openState", 1L, "cupMatchLaunchDate", Now(-3600),
                        "cupMatchCloseDate", Now(7 * 24 * 3600), "notifyCupMatch", 0L, "matchTypeId", 1L, "startRound", 1L, "curRound", c.ClubInt("cupRound")) };
                    break;
                case "game.matchHandler.getAllCupMatchInfo":
                    // One PRIVORA cup (PRIVORACupMatchIcon 1) taking sign-ups for another day, or, once the club has signed
                    // up for it, at its match time (stage 4).
                    {
                        bool signed = c.ClubInt("cupMatchId") == 1;
                        c.Reply["allMatchBaseInfo"] = new JsonArray { J("matchType", 2L, "matchId", 1L, "cupMatchName", "杯赛", "openState", 1L, "cupMatchBigStage", signed ? 4L : 2L,
                            "signUpState", signed ? 1L : 0L, "cupMatchLaunchDate", Now(-3600), "cupMatchCloseDate", Now(24 * 3600), "matchTypeId", 1L, "startRound", 1L, "curRound", 0L) };
                    }
                    c.Reply["serverCurrentTime"] = Now();
                    break;
                case "game.matchHandler.getFrienflyMatchInfo":
                    // The friendly: taking sign-ups (stage 2) for a money fee; once the club has signed up, its match is on
                    // (stage 3) for the next hour.
                    {
                        bool signed = c.ClubInt("waitMatchType") == 6;
                        c.Reply["stage"] = signed ? 3L : 2L;
                        c.Reply["isSignUp"] = signed ? 1L : 0L;
                        c.Reply["dieOut"] = 0L;
                        c.Reply["isOverMatch"] = 0L;
                        c.Reply["qualifyLineupId"] = 0L;
                        c.Reply["signUpItem"] = J("id", 0L, "contexts", "1,0,100");
                        c.Reply["rewardItem"] = J("id", 0L, "contexts", "1,0,500");
                        c.Reply["signUpTime"] = Now(3600);
                        c.Reply["matchTime"] = Now(signed ? 3600 : 7200);
                        c.Reply["serverCurrentTime"] = Now();
                    }
                    break;
                case "game.matchHandler.getCupStatus":
                    // That cup: a cup of one (no doubles), no conditions, no ticket, its fee some money, no rewards listed.
                    c.Reply["matchType"] = 2L;
                    c.Reply["specialItem"] = null;
                    c.Reply["startRound"] = 1L;
                    c.Reply["Reward"] = new JsonArray();
                    c.Reply["requires"] = new JsonArray();
                    c.Reply["moneyRequires"] = J("id", 0L, "contexts", "1,0,100");
                    break;
                case "game.cupMatchHandler.getCupMatchInfo":
                    // The cup's pre-round (or the club's cup round) runs for another hour; three challenges left.
                    c.Reply["preCupMatchTimes"] = 3L;
                    c.Reply["cupMatchSetting"] = CupSetting(c, "杯赛");
                    break;
                case "game.cupMatchHandler.getCupMatchDetailInfo":
                case "game.societyCupMatchHandler.getSocietyCupMatchDetailInfo":
                    // A knockout round: the club (its guild) may play it; the bracket's lists are left empty.
                    c.Reply["canChallenge"] = 1L;
                    c.Reply["societyId"] = c.ClubInt("societyId");
                    c.Reply["societyAreaId"] = c.Area;
                    break;
                case "game.cupMatchHandler.getCupMatchChallengerInfo":
                    // The round's pair: the club at home to the stand-in's opponent (an NPC), neither leg played.
                    c.Reply["cupMatchChallengerInfo"] = new JsonArray { RoundClub(c, c.ClubInt("id"), 0, (string)club["name"]), RoundClub(c, 900001L, 1, "本地对手") };
                    break;
                case "game.cupMatchHandler.LaunchCupMatchChallenge":
                    // The challenged club's lineup and cards, its jersey and coach.
                    c.Reply["insertId"] = 1L;
                    c.Reply["clothId"] = c.Reply["coachId"] = 1L;
                    OpponentTeam(c, "arenaLineup", typeof(ArenaTeam), "arenaCards");
                    break;
                case "game.societyCupMatchHandler.getSocietyCupMatchReadyInfo":
                    // The round's other guild (the stand-in's), no battle of the club's three played yet, the round undecided.
                    Guilds.AgainstStandInGuild(c);
                    break;
                case "game.societyCupMatchHandler.getSocietyCupMatchRankClubList":
                    // The other guild's clubs to challenge: the stand-in's opponent (an NPC), ranked.
                    c.Reply["societyCupMatchRankClubs"] = new JsonArray { J("id", 900001L, "areaId", c.Area, "npcId", 1L, "name", "本地对手", "level", 1L, "badgeId", 1L,
                        "borderId", 25L, "strength", 100L, "societyPrivilegeId", 1L, "isRank", 1L, "clubAreaName", "本服") };
                    break;
                case "game.societyCupMatchHandler.startSocietyCupMatch":
                    // The challenged club, with its jersey, coach, lineup and cards.
                    c.Reply["insertId"] = 1L;
                    c.Reply["opponentClub"] = J("matchSocietyClub", J("name", "本地对手", "badgeId", 1L, "borderId", 25L, "level", 1L, "strength", 100L), "jerseyId", 1L, "coachId", 1L);
                    OpponentTeam(c, "arenaLineup", typeof(ArenaTeam), "arenaCards");
                    break;
                case "game.societyHandler.startSocietyMatch":
                    // The guild league's battle: a club of the stand-in's guild (the stand-in's opponent), with its jersey and coach.
                    c.Reply["opponentClub"] = J("id", 900001L, "matchSocietyClub", J("id", 900001L, "name", "本地对手", "badgeId", 1L, "borderId", 25L, "level", 1L,
                        "strength", 100L, "singlePoint", 0L), "jerseyId", 1L, "coachId", 1L);
                    c.Reply["mySingleResult"] = A(0L, 0L, 0L);
                    c.Reply["mySinglePoint"] = 0L;
                    c.Reply["enemyAreaId"] = c.Area;
                    break;
                case "game.societyHandler.finishSocietyMatch":
                    c.Reply["singlePoint"] = 0L;   // the team's points as they stand
                    break;
                case "game.societyHandler.getSocietyClubLineup":
                    // The challenged club's lineup and cards.
                    OpponentTeam(c, "arenaLineup", typeof(ArenaTeam), "arenaCards");
                    break;
                case "game.cupMatchHandler.getPreCupMatchChallengers":
                    // The pre-round's challengers: the stand-in's opponent (an NPC, its entry 100 money); the club is not
                    // ranked yet (rankPos -1) and may challenge.
                    c.Reply["preCupMatchChallengersList"] = new JsonArray { J("id", 0L, "clubId", 900001L, "npc", 1L, "name", "本地对手", "badgeId", 1L, "borderId", 25L,
                        "strength", 100L, "clothId", 1L, "coachId", 1L, "clubAreaId", c.Area, "clubAreaName", "本服", "locking", 0L, "moneyRequires", J("id", 0L, "contexts", "1,0,100")) };
                    c.Reply["matchingFlag"] = 0L;
                    c.Reply["rankPos"] = -1L;
                    c.Reply["retChallenge"] = J("canChallenge", 1L, "reason", 0L);
                    c.Reply["matchId"] = c.Int("matchId");
                    break;
                case "game.cupMatchHandler.LaunchPreCupMatchChallenge":
                case "game.societyCupMatchHandler.LaunchPreSocietyCupMatchChallenge":
                    // The challenged club's lineup and cards.
                    c.Reply["insertId"] = 1L;
                    OpponentTeam(c, "arenaLineup", typeof(ArenaTeam), "arenaCards");
                    break;
                case "game.societyCupMatchHandler.getSocietyCupMatchInfo":
                    // The guild cup's pre-round (or the club's cup round) runs for another hour, the club's guild signed up;
                    // three challenges left.
                    c.Reply["preCupMatchTimes"] = 3L;
                    c.Reply["cupMatchSetting"] = CupSetting(c, "战队杯赛");
                    c.Reply["signInfo"] = J("signed", 1L);
                    break;
                case "game.societyCupMatchHandler.getPreSocietyCupMatchChallengers":
                    // The pre-round's challengers: the stand-in's guild, its strongest club the stand-in's opponent (an NPC,
                    // its entry 100 money); the club's guild is not ranked yet (rankPos -1), has no result yet and may challenge.
                    c.Reply["preCupMatchChallengersList"] = new JsonArray { J("id", 0L, "locking", 0L, "societyId", 900001L, "societyAreaId", c.Area, "societyName", "本地战队",
                        "highestClubInfo", J("clubId", 900001L, "npc", 1L, "name", "本地对手", "badgeId", 1L, "borderId", 25L, "strength", 100L, "clothId", 1L, "coachId", 1L,
                        "clubAreaId", c.Area, "clubAreaName", "本服"), "moneyRequires", J("id", 0L, "contexts", "1,0,100")) };
                    c.Reply["matchingFlag"] = 0L;
                    c.Reply["rankPos"] = -1L;
                    c.Reply["preCupMatchResult"] = new JsonArray { 0L };
                    c.Reply["retChallenge"] = J("canChallenge", 1L, "reason", 0L);
                    c.Reply["societyId"] = c.ClubInt("societyId");
                    break;
                case "game.pkmatchHandler.getLocalServerRankOrSchedule":
                    // The PK match's schedule (state 1) for another hour: the club at home to the stand-in's opponent,
                    // neither leg played (goals -1), no handicap.
                    c.Reply["state"] = 1L;
                    c.Reply["serverCurrentTime"] = Now();
                    c.Reply["endTime"] = Now(3600);
                    c.Reply["scheduleArray"] = new JsonArray { J("id", 1L, "deposit", 100L, "isEnd", 0L, "letBalls", 0L,
                        "clubs", new JsonArray { PkClub(c.ClubInt("id"), (string)club["name"]), PkClub(900001L, "本地对手") },
                        "homeGuestResults", new JsonArray { J("goal0", -1L, "goal1", -1L, "discard", 0L), J("goal0", -1L, "goal1", -1L, "discard", 0L) }) };
                    break;
                case "game.pkmatchHandler.challenge":
                    // The opponent's lineup and cards, its coach and jersey.
                    OpponentTeam(c, "lineup", typeof(PKMatchTeam), "cards");
                    c.Reply["coachId"] = c.Reply["jerseyId"] = 1L;
                    break;
                case "game.arenaHandler.settlement":
                    c.Reply["cupNumbers"] = c.ClubInt("cupNumbers");   // the club's cups, which the result board shows
                    break;
                case "game.playerHandler.getClubMatchInfo":
                    c.Reply["curTime"] = Now();   // the league's day
                    break;
                case "game.playerHandler.getCurLeagueMatchSchedules":
                    // Today's league match, at home against the league's opponent, not yet played.
                    c.Reply["scheduleInfo"] = new JsonArray { J("time", Now(), "homeOrGuest", 0L, "clubName", Seed.ArenaClub()["clubName"], "badgeId", 1L, "borderId", 25L,
                        "clubLevel", 1L, "leagueMatchCount", 1L, "leagueMatchRound", 1L, "clubId", Seed.ArenaClub()["id"]) };
                    break;
                case "game.pataMatchHandler.getPataMatchInfo":
                    {
                        // The tower's three floors, none of their rewards taken, and the day's attempts.
                        JsonArray Rewards() { return new JsonArray { J("id", 0L, "contexts", "1,0,100"), J("id", 0L, "contexts", "1,0,200"), J("id", 0L, "contexts", "1,0,300") }; }
                        c.Reply["totalLayer"] = 3L;
                        c.Reply["pataTimes"] = 5L;
                        c.Reply["layerGotRewards"] = new JsonArray { 0L, 0L, 0L };
                        c.Reply["layerRewardsInfo"] = Rewards();
                        c.Reply["layerRankRewardsInfo"] = Rewards();
                        c.Reply["endTime"] = Now(7 * 24 * 3600);
                        c.Reply["serverCurrentTime"] = Now();
                    }
                    break;
                case "game.matchHandler.joinRoom":
                    // The room's lineup and cards are the club's own (members the client reads from this reply).
                    if (c.Stack != Stack.Privora) break;
                    c.Reply["lineup"] = Schema.Game.Shape(club["lineup"], typeof(PRIVORALineup), 1);
                    c.Reply["cards"] = Schema.Game.Shape(club["cards"], typeof(PRIVORACard[]), 1);
                    // The room's core items (armors, skill books, props): none; the lineup board's item list reads them.
                    c.Reply["lineupItems"] = new JsonArray();
                    break;
                case "game.matchHandler.waitMatchInfo":
                    // A club asks for the room of its scheduled match: the cup it signed up for (the cup it names), else its
                    // guild's league round (a club in a guild). The room has an opponent, is open to join for a minute
                    // from now, and its match has begun.
                    if (c.Stack == Stack.Privora)
                    {
                        long type = c.Int("cupMatchId") > 0 && c.Int("cupMatchId") == c.ClubInt("cupMatchId") ? 2 : c.ClubInt("societyId") > 0 ? 3 : 0;
                        if (type == 0) break;
                        long room = c.ClubInt("roomId") > 0 ? c.ClubInt("roomId") : nextRoom_++;
                        club["roomId"] = room;
                        club["matchType"] = club["waitMatchType"] = type;
                        Seed.Opponent(club, room);
                        foreach (var kv in J("matchType", type, "roomId", room, "cupMatchId", c.ClubInt("cupMatchId"), "joinRoomEndTime", Now(60),
                            "matchBeginTime", Now(), "serverCurrentTime", Now())) c.Reply[kv.Key] = kv.Value;
                    }
                    break;
                case "game.matchHandler.cancelSignUpRoom":
                    signedUp_.Remove(c.Account);
                    club["roomId"] = 0L;
                    c.Reply["signUpResult"] = 0L;
                    break;
                case "game.matchHandler.getMatchInfo":
                    // KOF: the topspeed stages the club has played (the client takes the list as it comes).
                    if (c.Stack == Stack.Kof) c.Reply["matchTopspeed"] = Schema.Game.Shape(club.TryGetValue("matchTopspeed", out object mt) ? mt : null, typeof(MatchTopspeed[]), 1);
                    if (c.Stack == Stack.Privora)
                    {
                        c.Reply["isChallengeMatch"] = 1L;
                        c.Reply["round"] = 1L;
                        c.Reply["totalRound"] = 1L;
                        c.Reply["roundEndTime"] = Now(180);
                        // The match's length in real seconds, from which the client takes its halves' ((t-40)/2, (t-20)/2):
                        // the club's, else halves of 60 and 70 s.
                        if (!club.ContainsKey("matchUseTime")) c.Reply["matchUseTime"] = 160L;
                        // The room's cards are the club's (the client drops the cards a room's sync does not list).
                        if (club.TryGetValue("cards", out object rc) && rc is JsonArray roomCards)
                        {
                            var sync = new JsonArray();
                            sync.AddRange(roomCards.OfType<JsonObject>().Select(x => (object)J("id", x["id"], "firstCard", 0L, "lockClubId", 0L)));
                            c.Reply["syncCards"] = sync;
                        }
                    }
                    break;
                case "game.matchHandler.getAllMatchItems":
                    // The PRIVORA hotspot list: the tower event (match type 8, activity 1), the one-on-one (match type 11,
                    // the menu's item 19), the friendly (match type 6) and the guild war (a ranked entry of hotspot type 16),
                    // on for a day from now.
                    if (c.Stack == Stack.Privora)
                        c.Reply["matchItems"] = A(J("type", 0L, "matchType", 8L, "matchName", "世界巡回赛", "timerName", "世界巡回赛", "timer", Now(86400),
                            "stage", 1L, "state", 1L, "enterGame", 1L, "matchId", 1L, "activityId", 1L),
                            J("type", 19L, "matchType", 11L, "matchName", "1V1单挑赛", "timerName", "1V1单挑赛", "timer", Now(86400),
                            "stage", 1L, "state", 1L, "enterGame", 1L, "matchId", 2L, "activityId", 2L),
                            J("type", 15L, "matchType", 6L, "matchName", "友谊赛", "timerName", "友谊赛", "timer", Now(86400),
                            "stage", 1L, "state", 1L, "enterGame", 1L, "matchId", 3L, "activityId", 3L),
                            J("type", 16L, "matchType", 1L, "matchName", "公会大战", "timerName", "公会大战", "timer", Now(86400),
                            "stage", 1L, "state", 1L, "enterGame", 1L, "matchId", 4L, "activityId", 4L));
                    break;
                case "game.matchHandler.getOneOnOneInfo":
                    // The one-on-one's rewards, which its room match's settlement pays: a win's money and a loss's.
                    c.Reply["winReward"] = J("id", 0L, "contexts", "1,0," + RewardMoney[0]);
                    c.Reply["loseReward"] = J("id", 0L, "contexts", "1,0," + RewardMoney[2]);
                    break;
                case "game.towerMatchHandler.getStepInfo":
                    // The tower's first step (PRIVORATowerData 1), not yet played (state 0), its cards playable three times.
                    c.Reply["stepArray"] = A(J("id", 1L, "tableStepId", 1L, "state", 0L, "buffSwitch", 0L, "buffSwitchState", 0L, "ball", 0L, "score", 0L));
                    c.Reply["useMaxNum"] = 3L;
                    break;
                case "game.matchHandler.getLineupData":
                    // The room lineup's starters: the club lineup's.
                    if (c.Stack == Stack.Privora && club.TryGetValue("lineup", out object rl) && rl is JsonObject roomLineup)
                        c.Reply["cardStartingIds"] = roomLineup["cardStartingIds"];
                    break;
                case "game.matchHandler.getMatchAllLienupInfo":
                    // Each match lineup's cards are the club's cards that it starts, in its slots' order (a lineup's board
                    // puts card i on the formation's slot i, PRIVORARankLineupBoard.cs:170).
                    if (c.Stack == Stack.Privora && club.TryGetValue("lineupList", out object ml) && ml is JsonArray)
                    {
                        var lineups = (JsonArray)Schema.Game.Shape(ml, typeof(PRIVORALienupInfo[]), 1);
                        var cards = ((JsonArray)Schema.Game.Shape(club["cards"], typeof(PRIVORACard[]), 1)).OfType<JsonObject>();
                        foreach (JsonObject x in lineups)
                            x["cardList"] = A(((JsonArray)((JsonObject)x["lineup"])["cardStartingIds"]).Select(id => (object)cards.First(card => Equals(card["id"], id))).ToArray());
                        c.Reply["lineupList"] = lineups;
                    }
                    break;
                case "game.matchHandler.setLineupFormation":
                    // The formation goes into the club's lineup and its copies in the match lineups.
                    if (c.Stack != Stack.Privora) break;
                    foreach (object l in new[] { club.TryGetValue("lineup", out object own) ? own : null }
                        .Concat(club.TryGetValue("lineupList", out object ll) && ll is JsonArray list ? list.OfType<JsonObject>().Select(x => x["lineup"]) : new object[0]))
                        if (l is JsonObject lineup) lineup["formationId"] = c.Int("formationId");
                    break;
                case "game.matchHandler.overMatch":
                    if (club.TryGetValue("lastMatch", out object last)) c.Reply["rank"] = ((JsonObject)last)["result"] is long r && r == 0 ? 1L : 2L;
                    club["roomId"] = 0L;
                    c.Reply["serverCurrentTime"] = Now();
                    break;
                case "game.matchHandler.forceQuitMatch":
                    // A room match left through its exit (the reply class reads no member): the match is lost, its end push
                    // goes out at once and the club leaves the room, as at a settlement (else the menu takes the club back
                    // to the room, whose round starts again).
                    if (c.Stack != Stack.Privora) break;
                    club["roomId"] = 0L;
                    long quitter = c.Account;
                    JsonObject lost = J("matchType", c.Int("matchType"), "rank", 2L, "resultLogClubInfos", new JsonArray(), "serverCurrentTime", Now());
                    s_.Later(0, () => PushTo(quitter, "notifyClientQualifyEnd", lost));
                    break;
                case "game.formationHandler.getFormationBuffs":
                case "game.tacticianHandler.getFormationBuffs":
                    c.Reply["formationArray"] = FormationCosts(club);
                    break;
                case "game.formationHandler.buyFormationBuff":
                case "game.tacticianHandler.buyFormationBuff":
                    if (!BuyFormationBuff(c)) return;
                    break;
                case "game.formationHandler.getFormationBuffById":
                    c.Reply["formationBuff"] = Schema.Game.Shape(FormationBuffs(club).FirstOrDefault(x => Schema.Long(x["formationId"]) == c.Int("formationId")), typeof(FormationBuff), 1);
                    break;
                case "game.cardHandler.cardStarUpgrade":
                    // The card named gains a star (the changed card goes back with the club's cards).
                    foreach (JsonObject card in ((JsonArray)club["cards"]).OfType<JsonObject>().Where(x => Schema.Long(x["id"]) == c.Int("cardId")))
                        card["star"] = (Schema.Long(card.TryGetValue("star", out object st) ? st : null) ?? 0) + 1;
                    break;
                case "game.cardHandler.getCaptionCardGroup":
                    // The KOF guide's captain cards to sign: the cards that the shipped CaptionClub table names (card 1).
                    c.Reply["cardsId"] = new JsonArray { 1L };
                    break;
                case "game.coachHandler.setCoachIdentity":
                    // The coach named takes the post (1 head coach, 2 assistant); the one who held it has none.
                    if (club.TryGetValue("coachs", out object cl) && cl is JsonArray coaches)
                        foreach (JsonObject coach in coaches.OfType<JsonObject>())
                            if (Schema.Long(coach["id"]) == c.Int("coachId")) coach["identity"] = c.Int("identity");
                            else if (Schema.Long(coach["identity"]) == c.Int("identity")) coach["identity"] = 0L;
                    break;
                case "game.coachHandler.decompose":
                    // The coach leaves the club; the stand-in gives one money back for him (the game's own yield is its
                    // server's rule), which the result board lists.
                    ((JsonArray)club["coachs"]).RemoveAll(x => x is JsonObject coach && Schema.Long(coach["id"]) == c.Int("coachId"));
                    club["money"] = c.ClubInt("money") + ItemPrice;
                    c.Reply["itemGroup"] = J("id", 0L, "contexts", "1,0," + ItemPrice);
                    break;
                case "game.chatHandler.sendChatInfo":
                    Chat(c);
                    break;
                case "game.playerHandler.getVisitingCard":
                    {
                        // The visited club's card, from the club the stand-in keeps under that id.
                        JsonObject visited = s_.Store.ClubById(c.Stack, c.Int("visitedClubId")).club;
                        if (visited == null) break;
                        var card = new JsonObject();
                        foreach (var kv in visited) card[kv.Key] = kv.Value;
                        // Its qualifying record, its best season at least the first (the season table's first row).
                        var qualify = new JsonObject { ["qualifyMaxSeason"] = 1L };
                        if (visited.TryGetValue("gameQualify", out object q) && q is JsonObject qo)
                            foreach (var kv in qo) qualify[kv.Key] = kv.Value;
                        card["qualify"] = qualify;
                        // Its double-row record so, from its 2v2 record (gameDoubleRow), its best season the team match score table's first.
                        var doubleQualify = new JsonObject { ["doubleRowMaxSeason"] = 1L };
                        if (visited.TryGetValue("gameDoubleRow", out object d) && d is JsonObject dq)
                            foreach (var kv in dq) doubleQualify[kv.Key] = kv.Value;
                        card["doubleQualify"] = doubleQualify;
                        c.Reply["vistingCard"] = Schema.Game.Entity(Schema.Game.Named("PRIVORAClubShareInfo"), card);
                    }
                    break;
                case "game.playerHandler.getVisitingCardFalg":
                    {
                        // The visited club's flag, not the caller's, as setVisitingCardFalg keeps it; 0 where none is: shown.
                        JsonObject visited = s_.Store.ClubById(c.Stack, c.Int("visitedClubId")).club ?? new JsonObject();
                        c.Reply["visitCardFlag"] = visited.TryGetValue("visitCardFlag", out object flag) ? flag : 0L;
                    }
                    break;
                case "game.playerHandler.setVisitingCardFalg":
                    club["visitCardFlag"] = c.Int("visitingCardFalg");   // the flag the club's card is shown by
                    break;
                case "game.redPackHandler.openRedPack":
                    OpenRedPack(c, c.Int("redPackId"));
                    break;
                case "game.mailHandler.getMailAccessory":
                    {
                        // PRIVORA reads back the mail claimed (its copy leaves the list) and what came in.
                        string taken = TakeMail(c, c.Int("mailId"));
                        if (c.Stack != Stack.Privora) break;
                        c.Reply["mailId"] = c.Int("mailId");
                        c.Reply["mailState"] = (long)MailState.Reward;
                        c.Reply["itemGroup"] = J("contexts", taken);
                    }
                    break;
                case "game.mailHandler.getAllMailAccessory":
                    {
                        // Every mail with an attachment is taken as one is: their ids and all that came in.
                        var ids = Mails(club).OfType<JsonObject>().Where(m => m.TryGetValue("accessory", out object ac) && ac is JsonArray a && a.Count > 0).Select(m => Schema.Long(m["id"]) ?? 0).ToList();
                        c.Reply["mailIds"] = A(ids.Cast<object>().ToArray());
                        c.Reply["itemGroup"] = J("contexts", string.Join(";", ids.Select(id => TakeMail(c, id))));
                    }
                    break;
                case "game.mailHandler.refreshClubFlagSysMail":
                    {
                        // The mail is read: kept so, its id and state sent back for the client's copy.
                        JsonObject mail = Mail(club, c.Int("mailId"));
                        if (mail != null) mail["state"] = (long)MailState.Read;
                        c.Reply["mailId"] = c.Int("mailId");
                        c.Reply["mailState"] = (long)MailState.Read;
                    }
                    break;
                case "game.mailHandler.deleteClubSysMail":
                    Mails(club).Remove(Mail(club, c.Int("mailId")));
                    break;
                case "game.mailHandler.deleteReadedMailsByClubId":
                    // The read mails leave the club, and the claimed ones, which the client's list ranks after them.
                    Mails(club).RemoveAll(m => m is JsonObject o && o.TryGetValue("state", out object st) && Schema.Long(st) != (long)MailState.New);
                    break;
                case "game.mailHandler.sendMailToPalyer":
                    SendMail(c, c.Int("toClubId"), c.Str("content"));
                    break;
                case "game.mailHandler.searchClubIdByClubName":
                    // The id of the mode's club of that name (the club a KOF reply goes to; 0: none).
                    c.Reply["clubId"] = s_.Store.Clubs(c.Stack).Select(x => x.club).Where(x => Equals(x["name"], c.Str("clubName"))).Select(x => x["id"]).FirstOrDefault() ?? 0L;
                    break;
                case "game.chatHandler.getChatInfo":
                    // How many lines the client keeps and shows (the client's own starting limits).
                    c.Reply["chatLimitConfig"] = J("chatLimitCount", 50L, "chatMaxCount", 100L, "displayLimitCount", 10L);
                    break;
                case "game.chatHandler.sendWorldChatInfo":
                    if (c.Message.TryGetValue("chatInfo", out object info) && info is JsonObject history)
                        Append("chatInfo", history);
                    break;
            }
            friends_.Answer(c);   // after the visiting card, which it marks a friend's or not
        }

        // A side of a PK match's fixture.
        static JsonObject PkClub(long id, string name)
        {
            return J("clubId", id, "name", name, "rank", 1L, "strength", 100L, "badgeId", 1L, "borderId", 25L);
        }

        // An event of the KOF count-down board, of its MacthType, open for a day.
        static JsonObject CountDown(long type, string name)
        {
            return J("type", type, "matchId", 1L, "matchName", name, "timerName", name, "timer", Now(24 * 3600), "notifyMatch", 0L, "state", 1L);
        }

        // The club as notifyEntryGame carries it: the whole PRIVORA club, entered (200).
        JsonObject EntryPush(long account)
        {
            JsonObject o = Schema.Game.Entity(typeof(PRIVORAPlayerClubData), s_.Store.Club(account, Stack.Privora), "errorCode");
            o["entryGameRet"] = 200L;
            o["serverCurrentTime"] = Now();
            return o;
        }

        // A push to every PRIVORA connection the account is signed in on.
        void PushTo(long account, string route, JsonObject body)
        {
            foreach (Connection con in s_.Privora.Connections)
            {
                JsonObject t = s_.Store.Token(con.Token);
                if (t != null && (long)t["account"] == account) con.Push(route, body);
            }
        }

        // A cup's round (the club's cupRound: 0 the pre-round, else that knockout round) open for another hour.
        static JsonObject CupSetting(Call c, string name)
        {
            return J("curRound", c.ClubInt("cupRound"), "startRound", 1L, "numberOfClubs", 2L, "curRoundBeginTime", Now(-3600), "curRoundEndTime", Now(3600),
                "curRoundFinishTime", Now(5400), "nextRoundPreBeginTime", Now(7200), "nextRoundBeginTime", Now(7200), "serverCurrentTime", Now(), "buyTimeDiamondBase", 10L,
                "cupMatchName", name, "localServerOnly", 1L);
        }

        // A side of a cup round's pair, neither leg played (goals -1).
        static JsonObject RoundClub(Call c, long id, long npc, string name)
        {
            return J("clubId", id, "npc", npc, "name", name, "win", 0L, "badgeId", 1L, "borderId", 25L, "strength", 100L, "clubAreaId", c.Area, "clubAreaName", "本服",
                "homeGuestResults", J("goal0", -1L, "goal1", -1L, "discard", 0L, "ResultLog", "{}"));
        }

        // The stand-in's opponent's lineup and cards in the reply members a challenge's answer names. The lineup as
        // stored: the entities it does not hold (its formation buff...) are left out, so the client keeps its own
        // "none" (-99) for them.
        static void OpponentTeam(Call c, string lineup, Type team, string cards)
        {
            var reply = new JsonObject();
            Seed.ArenaTeam(reply);
            c.Reply[lineup] = Schema.Game.Shape(reply["arenaLineup"], team, 3);
            c.Reply[cards] = Schema.Game.Shape(reply["arenaCards"], typeof(Card[]), 1);
        }

        // A KOF lineup request (formationHandler) keeps the lineup members it sends in the side it names
        // (homeOrGuest 1: the guest lineup), or in both while it says the lineups are copied (isAlreadyCopyLineup 1: the
        // client keeps the two as one, LineupBoard.cs:2025).
        static void KeepLineup(Call c)
        {
            if (Schema.Game.ReplyMembers(c.Stack, c.Route).ContainsKey("homeOrGuest")) c.Reply["homeOrGuest"] = c.Int("homeOrGuest");   // answered as asked
            foreach (string side in c.Int("isAlreadyCopyLineup") == 1 ? new[] { "lineup", "lineupGuest" } : new[] { c.Int("homeOrGuest") == 1 ? "lineupGuest" : "lineup" })
            {
                if (!c.Club.TryGetValue(side, out object l) || !(l is JsonObject lineup)) continue;
                foreach (Member m in Schema.Game.Response(typeof(Lineup)))
                    if (m.Name != "id" && c.Message.TryGetValue(m.Name, out object v) && v != null) lineup[m.Name] = v;
            }
        }

        // A KOF club's card (its home and away lineups and their cards) for the club that the request names: a club of the
        // store as it keeps it, else the stand-in's opponent, which plays its one lineup home and away. The lineups as
        // stored (as OpponentTeam's): a formation boost none holds is left out, so the client keeps its own "none".
        void ClubCard(Call c)
        {
            JsonObject club = s_.Store.ClubById(c.Stack, c.Int(c.Message.ContainsKey("otherClubID") ? "otherClubID" : "societyClubId")).club, opponent = Seed.LeagueClub();
            foreach (string side in new[] { "lineup", "lineupGuest" })
            {
                Guilds.Set(c, side, club == null ? opponent["lineup"] : club[side], 3);
                Guilds.Set(c, side + "Cards", club == null ? opponent["lineupCards"] : Seed.LineupCards(club, side));
            }
        }

        // A KOF club's contest card (the contest board's own badge, a rank or log row) for the club asked for (clubId): a club of the
        // store, else the stand-in's opponent, as a club's card finds it; its lineups as stored (no formation boost none holds),
        // its cards and the cards it has had, as getTacticianLineupData sends the own club's.
        void TacticianClub(Call c)
        {
            JsonObject club = s_.Store.ClubById(c.Stack, c.Int("clubId")).club, o = club ?? Seed.LeagueClub();
            JsonObject guild = club == null ? null : guilds_.Find(c.Stack, Schema.Long(club["societyId"]) ?? -1);
            Guilds.Set(c, "tacticianClub", J("clubId", o["id"], "areaId", c.Area, "serverName", "本服", "clubName", club == null ? o["clubName"] : club["name"],
                "badgeId", o["badgeId"], "borderId", o["borderId"], "jerseyId", o["jerseyId"], "level", club == null ? o["clubLevel"] : club["level"],
                "vipLevel", club == null ? 0L : club["vipLevel"], "societyId", guild == null ? -1L : guild["id"], "societyName", guild == null ? "" : guild["name"]));
            Guilds.Set(c, "tacticianLineup", club == null ? o["lineup"] : club["lineup"], 3);
            Guilds.Set(c, "tacticianLineupGuest", club == null ? o["lineup"] : club["lineupGuest"], 3);
            Guilds.Set(c, "tacticianCards", club == null ? o["lineupCards"] : club["cards"]);
            Guilds.Set(c, "tacticianTotalCardList", club == null ? new JsonArray() : club["totalCards"]);
        }

        // A KOF card request (cardHandler) keeps the card members it sends on the club's card it names (cardId).
        static void KeepCard(Call c)
        {
            if (!c.Club.TryGetValue("cards", out object cs) || !(cs is JsonArray cards)) return;
            JsonObject card = cards.OfType<JsonObject>().FirstOrDefault(x => Schema.Long(x["id"]) == c.Int("cardId"));
            if (card == null) return;
            foreach (Member m in Schema.Game.Response(typeof(Card)))
                if (m.Name != "id" && c.Message.TryGetValue(m.Name, out object v) && v != null) card[m.Name] = v;
        }

        // KOF cards released (cardId) or released in a batch (cardIds) leave the club's cards and give back a soul stone
        // a card, which their preview (ready...: no money asked) names without releasing.
        static void ReleaseCards(Call c)
        {
            long[] ids = c.Message.TryGetValue("cardIds", out object l) && l is JsonArray list ? list.Select(x => Schema.Long(x) ?? 0).ToArray()
                : new[] { c.Int("cardId") };
            var cards = (JsonArray)c.Club["cards"];
            var released = cards.OfType<JsonObject>().Where(x => ids.Contains(Schema.Long(x["id"]) ?? 0)).ToList();
            c.Reply["itemGroup"] = J("id", 0L, "contexts", ReleaseReturn + released.Count);
            if (c.Route.Contains(".ready")) return;
            foreach (JsonObject card in released) cards.Remove(card);
            AddItem(c.Club, 30, 1, released.Count);
        }

        // A KOF card's armour enchanted (armorIndex: its slot, 1 to 6) with the materials sent (arritemData: "type,id,number;"
        // each): they leave the club and their points, paid for in money, go to the slot's experience, which raises its
        // level (enchantment1..6, enchantmentExp1..6) by the Enchantment table's steps.
        bool Enchant(Call c)
        {
            JsonObject card = ((JsonArray)c.Club["cards"]).OfType<JsonObject>().FirstOrDefault(x => Schema.Long(x["id"]) == c.Int("cardId"));
            if (card == null) { c.Error = Cdn.NotDone; return false; }
            string slot = c.Int("armorIndex").ToString(CultureInfo.InvariantCulture);
            long level = Schema.Long(card.TryGetValue("enchantment" + slot, out object l) ? l : null) ?? 0;
            long[][] parts = Parts(c.Str("arritemData"));
            long points = EnchantmentNumber * parts.Sum(part => part[2]);
            if (!Pay(c, "money", EnchantmentMoneyRate * points, Cdn.NotEnoughMoney)) return false;
            foreach (long[] part in parts) AddItem(c.Club, part[0], part[1], -part[2]);
            long exp = (Schema.Long(card.TryGetValue("enchantmentExp" + slot, out object e) ? e : null) ?? 0) + points;
            for (; level < EnchantmentLevelUp.Length && exp >= EnchantmentLevelUp[level]; level++) exp -= EnchantmentLevelUp[level];
            card["enchantment" + slot] = level;
            card["enchantmentExp" + slot] = exp;
            return true;
        }

        // An item made from its formula (itemId, and itemType: the item's, or its materials' where they are fragments): its
        // materials taken and its costMoney paid, refused when the club holds too few of them or too little money.
        bool Compose(Call c)
        {
            long type = c.Int("itemType"), id = c.Int("itemId");
            var formula = Formulas.FirstOrDefault(f => f.stack == c.Stack && f.id == id && (f.type == type || f.materials.StartsWith(type + ",")));
            long[][] parts = Parts(formula.materials ?? "");
            if (parts.Length == 0 || parts.Any(part => Held(c.Club, part[0], part[1]) < part[2])) { c.Error = Cdn.NotDone; return false; }
            if (!Pay(c, "money", formula.cost, Cdn.NotEnoughMoney)) return false;
            foreach (long[] part in parts) AddItem(c.Club, part[0], part[1], -part[2]);
            AddItem(c.Club, formula.type, formula.id, 1);
            return true;
        }

        // Items as "type,id,number;" each.
        static long[][] Parts(string items)
        {
            return items.Split(';', StringSplitOptions.RemoveEmptyEntries).Select(x => x.Split(',').Select(long.Parse).ToArray()).ToArray();
        }

        // KOF soul stones or fetter cards released in a batch (cardIds, each its number) leave the club and are paid as
        // their release board showed: their count at the conversion rate, cut to a whole number, in all-purpose ones (id
        // 99999) of the same kind.
        static void ReleaseItems(Call c)
        {
            long type = c.Route.EndsWith("SoulStone") ? 30 : 36;
            long[] ids = ((JsonArray)c.Message["cardIds"]).Select(x => Schema.Long(x) ?? 0).ToArray();
            long[] numbers = ((JsonArray)c.Message["number"]).Select(x => Schema.Long(x) ?? 0).ToArray();
            for (int i = 0; i < ids.Length; i++) AddItem(c.Club, type, ids[i], -numbers[i]);
            long paid = (long)(numbers.Sum() * ConversionRate);
            AddItem(c.Club, type, 99999, paid);
            c.Reply["itemGroup"] = J("id", 0L, "contexts", type + ",99999," + paid);
        }

        // The club's formation boosts (FormationCost), BoostHours' and BoostTickets' for each of its formations.
        static JsonArray FormationCosts(JsonObject club)
        {
            var costs = new JsonArray();
            foreach (long f in ((JsonArray)club["formationIds"]).Select(x => Schema.Long(x) ?? 0))
                for (int k = 0; k < BoostHours.Length; k++)
                    costs.Add(J("id", f * 10 + k + 1, "formationId", f, "hours", BoostHours[k], "costNumber", BoostTickets[k]));
            return costs;
        }

        static List<JsonObject> FormationBuffs(JsonObject club)
        {
            return club.TryGetValue("formationBuffs", out object b) && b is JsonArray a ? a.OfType<JsonObject>().ToList() : new List<JsonObject>();
        }

        // A formation's boost bought (a FormationCosts entry, by its id): its tickets taken, a diamond for each one short
        // (the client's offer), and its hours added to the formation's boost (from now, or from the end of the one running).
        bool BuyFormationBuff(Call c)
        {
            JsonObject cost = FormationCosts(c.Club).OfType<JsonObject>().FirstOrDefault(x => Schema.Long(x["id"]) == c.Int("formationBuffId"));
            if (cost == null) { c.Error = Cdn.NotDone; return false; }
            long price = (long)cost["costNumber"], formation = (long)cost["formationId"];
            long tickets = Math.Min(price, Held(c.Club, 22, BoostTicket));
            if (!Pay(c, "diamond", price - tickets, Cdn.NotEnoughDiamond)) return false;
            if (tickets > 0) AddItem(c.Club, 22, BoostTicket, -tickets);
            List<JsonObject> buffs = FormationBuffs(c.Club);
            JsonObject buff = buffs.FirstOrDefault(x => Schema.Long(x["formationId"]) == formation);
            if (buff == null) buffs.Add(buff = J("formationId", formation, "endTime", Now()));
            DateTime end = DateTime.Parse((string)buff["endTime"], CultureInfo.InvariantCulture);
            if (end <= DateTime.Now) { end = DateTime.Now; buff["startTime"] = Now(); }
            buff["endTime"] = Schema.Date(end.AddHours((long)cost["hours"]));
            c.Club["formationBuffs"] = A(buffs.Cast<object>().ToArray());
            return true;
        }

        bool NameTaken(Call c, string name)
        {
            return s_.Store.Clubs(c.Stack).Any(x => x.account != c.Account && x.club.TryGetValue("name", out object n) && (n as string) == name);
        }

        static void Guide(JsonObject club, long id)
        {
            var guides = club.TryGetValue("guideStates", out object g) && g is JsonArray a ? a : new JsonArray();
            JsonObject found = guides.Cast<JsonObject>().FirstOrDefault(x => Schema.Long(x["id"]) == id);
            if (found == null) guides.Add(J("id", id, "state", 1L));
            else found["state"] = 1L;
            club["guideStates"] = guides;
        }

        bool Pay(Call c, string currency, long price, int error)
        {
            if (c.ClubInt(currency) < price) { c.Error = error; return false; }
            c.Club[currency] = c.ClubInt(currency) - price;
            return true;
        }

        // A shop's goods (the itemsContext list every shop shows), named by their id or (PRIVORA) their place in the
        // list: paid for in their currency and put in the club, refused when the currency falls short; what a pack
        // holds (the golden-awards shop asks before buying) is the goods themselves.
        bool Buy(Call c)
        {
            var goods = ((JsonArray)s_.Store.Lists["itemsContext"]).Cast<JsonObject>().ToList();
            string idName = c.Message.Keys.FirstOrDefault(k => k.EndsWith("Id"));
            JsonObject g = c.Message.ContainsKey("shopIndex") ? goods.ElementAtOrDefault((int)c.Int("shopIndex"))
                : goods.FirstOrDefault(x => idName != null && Schema.Long(x["id"]) == c.Int(idName));
            if (g == null) return true;
            long price = Schema.Long(g["consumeItemNumber"]) ?? 0, type = Schema.Long(g["itemType"]) ?? 0, id = Schema.Long(g["itemId"]) ?? 0, number = Schema.Long(g["itemNumber"]) ?? 1;
            JsonObject content = J("id", 0L, "contexts", type + "," + id + "," + number);
            if (c.Route.EndsWith("Items"))
            {
                c.Reply["itemInfos"] = content;
                return true;
            }
            bool money = Schema.Long(g["consumeItemType"]) == 1;
            if (!Pay(c, money ? "money" : "diamond", price, money ? Cdn.NotEnoughMoney : Cdn.NotEnoughDiamond)) return false;
            AddItem(c.Club, type, id, number);
            c.Reply["itemContextId"] = g["id"];
            c.Reply["itemGroup"] = content;
            return true;
        }

        // An award claimed (a day of the seven days...): its number joins the club's list of those claimed (where it
        // has one), which goes back, and the award, some money, is added to the club and shown.
        internal static void Award(Call c, string list, object id)
        {
            var claimed = list != null && c.Club.TryGetValue(list, out object l) && l is JsonArray a ? a : new JsonArray();
            if (list != null && !claimed.Any(x => Equals(x, id))) claimed.Add(id);
            if (list != null) c.Club[list] = claimed;
            c.Club["money"] = c.ClubInt("money") + AwardMoney;
            c.Reply["itemGroup"] = J("id", 0L, "contexts", "1,0," + AwardMoney);
        }

        // The growth fund: bought once for its diamonds; then each of its steps (a club level) gives its diamonds once the
        // club has reached that level, kept as claimed. Every answer sends the steps as they stand.
        bool GrowthFund(Call c)
        {
            var claimed = c.Club.TryGetValue("growthFundClaimed", out object l) && l is JsonArray a ? a : new JsonArray();
            bool bought = c.ClubInt("growthFund") > 0;
            long level = c.ClubInt("level");
            if (c.Route.EndsWith("buyLevelDiamondAccumulated"))
            {
                if (bought) { c.Error = Cdn.NotDone; return false; }
                if (!Pay(c, "diamond", GrowthFundPrice, Cdn.NotEnoughDiamond)) return false;
                c.Club["growthFund"] = 1L;
                bought = true;
            }
            if (c.Route.EndsWith("Awards"))
            {
                long step = c.Int("taskId");
                if (!bought || !GrowthFundLevels.Contains(step) || level < step || claimed.Any(x => Schema.Long(x) == step)) { c.Error = Cdn.NotDone; return false; }
                claimed.Add(step);
                c.Club["growthFundClaimed"] = claimed;
                c.Club["diamond"] = c.ClubInt("diamond") + GrowthFundDiamonds;
                c.Reply["itemGroupStr"] = J("id", 0L, "contexts", "5,0," + GrowthFundDiamonds);
            }
            c.Reply["accumulatedMoney"] = bought ? 1L : 0L;
            c.Reply["endTimeType"] = 1L;   // no end
            var steps = new JsonArray();
            foreach (long step in GrowthFundLevels)
                steps.Add(J("taskId", step, "costCount", step, "itemGroupStr", J("id", 0L, "contexts", "5,0," + GrowthFundDiamonds),
                    "state", claimed.Any(x => Schema.Long(x) == step) ? 2L : bought && level >= step ? 1L : 0L));
            c.Reply["steps"] = steps;
            return true;
        }

        // The level-up awards: each of their steps (a club level) gives its money once the club has reached that level,
        // kept as claimed. Every answer sends the steps as they stand.
        bool LevelUpAwards(Call c)
        {
            var claimed = c.Club.TryGetValue("levelUpClaimed", out object l) && l is JsonArray a ? a : new JsonArray();
            long level = c.ClubInt("level");
            if (c.Route.EndsWith("Awards"))
            {
                long step = c.Int("taskId");
                if (!LevelUpLevels.Contains(step) || level < step || claimed.Any(x => Schema.Long(x) == step)) { c.Error = Cdn.NotDone; return false; }
                claimed.Add(step);
                c.Club["levelUpClaimed"] = claimed;
                Award(c, null, 0);
                c.Reply["itemGroupStr"] = c.Reply["itemGroup"];
                c.Reply.Remove("itemGroup");
            }
            c.Reply["endTimeType"] = 1L;   // no end
            var steps = new JsonArray();
            foreach (long step in LevelUpLevels)
                steps.Add(J("taskId", step, "costCount", step, "itemGroupStr", J("id", 0L, "contexts", "1,0," + AwardMoney),
                    "state", claimed.Any(x => Schema.Long(x) == step) ? 2L : level >= step ? 1L : 0L));
            c.Reply["steps"] = steps;
            return true;
        }

        // The card catalogue's collection awards: tasks 1..5 (its five slots) and 10 + each compose (its composed slot,
        // the whole catalogue), each giving its money once the club has collected that many cards (totalCards), kept as
        // claimed. The list answer sends the steps as they stand; the claim's reply reads only the club's changes.
        bool CardAwards(Call c)
        {
            var claimed = c.Club.TryGetValue("cardAwardsClaimed", out object l) && l is JsonArray a ? a : new JsonArray();
            long collected = c.Club.TryGetValue("totalCards", out object t) && t is JsonArray ta ? ta.Count : 0;
            var steps = CardAwardCounts.Select((n, i) => (task: i + 1L, count: n)).Concat(Enum.GetValues(typeof(ComposeEnum)).Cast<ComposeEnum>()
                .Where(x => x != ComposeEnum.None).Select(x => (task: 10L + (long)x, count: CardIds)));
            if (c.Route.EndsWith("Awards"))
            {
                long task = c.Int("taskId");
                if (!steps.Any(x => x.task == task && collected >= x.count) || claimed.Any(x => Schema.Long(x) == task)) { c.Error = Cdn.NotDone; return false; }
                Award(c, "cardAwardsClaimed", task);
                c.Reply.Remove("itemGroup");
                return true;
            }
            c.Reply["steps"] = A(steps.Select(x => (object)J("taskId", x.task, "costCount", x.count, "itemGroupStr", J("id", 0L, "contexts", "1,0," + AwardMoney),
                "state", claimed.Any(y => Schema.Long(y) == x.task) ? 2L : collected >= x.count ? 1L : 0L)).ToArray());
            return true;
        }

        // The GM commands the client sends ("GM addMoney 1000" typed in chat; the debug buttons' "addarmor 7 100").
        void Command(Call c)
        {
            string[] w = c.Str("command").Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return;
            long n1 = w.Length > 1 && long.TryParse(w[1], out long a) ? a : 0, n2 = w.Length > 2 && long.TryParse(w[2], out long b) ? b : 1;
            string cmd = w[0].ToLowerInvariant();
            string[] currencies = { "money", "diamond", "energy", "exp", "level", "viplevel" };
            if (cmd.StartsWith("add") && currencies.Contains(cmd.Substring(3)) || cmd.StartsWith("set") && currencies.Contains(cmd.Substring(3)))
            {
                string field = cmd.Substring(3) == "viplevel" ? "vipLevel" : cmd.Substring(3);
                c.Club[field] = (cmd.StartsWith("add") ? c.ClubInt(field) : 0) + n1;
                return;
            }
            if (cmd == "addcard")
            {
                AddCard(c, n1);
                return;
            }
            var types = new Dictionary<string, string> { ["additem"] = "ConsumeItem", ["addarmor"] = "Armor", ["addarmordebris"] = "ArmorDebris",
                ["adddesignscroll"] = "DesignScroll", ["adddesignscrolldebris"] = "DesignScrollDebris", ["addcardsoulstone"] = "CardSoulStone" };
            if (!types.TryGetValue(cmd, out string type)) return;
            Type classType = c.Stack == Stack.Kof ? typeof(ClassType) : typeof(PRIVORAClassType);
            if (!Enum.TryParse(classType, type, out object t) && !Enum.TryParse(classType, "PRIVORA" + type, out t)) return;
            AddItem(c.Club, Convert.ToInt64(t, CultureInfo.InvariantCulture), n1, n2);
        }

        static bool AddCard(Call c, long id)
        {
            var cards = (JsonArray)c.Club["cards"];
            if (cards.Cast<JsonObject>().Any(x => Schema.Long(x["id"]) == id)) return false;
            cards.Add(c.Stack == Stack.Kof ? J("id", id, "level", 1L, "star", 1L) : J("id", id));
            return true;
        }

        // A plain draw, no odds: the first card of the shared ids that the club does not hold (else card 1 again).
        static long Draw(Call c)
        {
            for (long id = 1; id <= CardIds; id++)
                if (AddCard(c, id)) return id;
            return 1;
        }

        // How many of an item the club holds.
        internal static long Held(JsonObject club, long type, long id)
        {
            return club["items"] is JsonArray items ? items.Cast<JsonObject>().Where(x => Schema.Long(x["id"]) == id && Schema.Long(x["type"]) == type)
                .Select(x => Schema.Long(x["number"]) ?? 0).FirstOrDefault() : 0;
        }

        static void AddItem(JsonObject club, long type, long id, long number)
        {
            var items = club.TryGetValue("items", out object i) && i is JsonArray a ? a : new JsonArray();
            JsonObject found = items.Cast<JsonObject>().FirstOrDefault(x => Schema.Long(x["id"]) == id && Schema.Long(x["type"]) == type);
            if (found == null) items.Add(J("id", id, "type", type, "number", number, "isLock", 0L));
            else found["number"] = Schema.Long(found["number"]) + number;
            club["items"] = items;
        }

        // A guild red packet the club keeps opened: the club gets an even share of its diamonds (its total over its
        // packets) and is recorded among its openers, which the reply lists with the packet.
        void OpenRedPack(Call c, long id)
        {
            var packs = c.Club.TryGetValue("redPacks", out object r) && r is JsonArray a ? a : new JsonArray();
            JsonObject pack = packs.OfType<JsonObject>().FirstOrDefault(x => Schema.Long(x["id"]) == id);
            if (pack == null) return;
            long share = (Schema.Long(pack.TryGetValue("totalDiamond", out object t) ? t : null) ?? 0)
                / Math.Max(1, Schema.Long(pack.TryGetValue("packetNumber", out object n) ? n : null) ?? 1);
            var records = pack.TryGetValue("openRecords", out object o) && o is JsonArray oa ? oa : new JsonArray();
            records.Add(J("clubName", c.Club["name"], "diamond", share, "isBest", 0L));
            pack["openRecords"] = records;
            pack["clubState"] = 1L;
            c.Club["diamond"] = c.ClubInt("diamond") + share;
            c.Reply["redPackState"] = 0L;
            c.Reply["redPack"] = pack;
            c.Reply["redPackOpenRecords"] = records;
        }

        // A club's stored mails (the list getSysMail answers), kept in it.
        static JsonArray Mails(JsonObject club)
        {
            if (!(club.TryGetValue("mails", out object m) && m is JsonArray mails)) club["mails"] = mails = new JsonArray();
            return mails;
        }

        static JsonObject Mail(JsonObject club, long id) { return Mails(club).OfType<JsonObject>().FirstOrDefault(x => Schema.Long(x["id"]) == id); }

        // A player's mail (type 1) with its text from the club to the mode's club of that id, kept in its mails under
        // their next id: unread, no attachment, sent now, its sender the club (id, name, badge and border, which a
        // reply is sent back to).
        void SendMail(Call c, long to, string content)
        {
            var (account, club) = s_.Store.ClubById(c.Stack, to);
            if (club == null) return;
            long id = Mails(club).OfType<JsonObject>().Select(x => Schema.Long(x["id"]) ?? 0).DefaultIfEmpty(0).Max() + 1;
            Mails(club).Add(J("id", id, "type", 1L, "sendId", c.Club["id"], "sendName", c.Club["name"], "badgeId", c.Club["badgeId"], "borderId", c.Club["borderId"],
                "title", "", "content", content, "accessory", new JsonArray(), "state", (long)MailState.New, "sendTime", Now()));
            s_.Store.SaveClub(account, c.Stack);
        }

        // A mail's attachment taken: the mail leaves the club and what it held is added (money, diamonds and energy
        // to the club's own, anything else to its items); what was taken comes back as an item group's contexts.
        string TakeMail(Call c, long id)
        {
            JsonObject mail = Mail(c.Club, id);
            if (mail == null) return "";
            Mails(c.Club).Remove(mail);
            var taken = new List<string>();
            foreach (JsonObject item in mail.TryGetValue("accessory", out object ac) && ac is JsonArray al ? al.OfType<JsonObject>() : Enumerable.Empty<JsonObject>())
            {
                long type = Schema.Long(item["type"]) ?? 0, number = Schema.Long(item["number"]) ?? 0, itemId = item.TryGetValue("id", out object i) ? Schema.Long(i) ?? 0 : 0;
                string currency = type == 1 ? "money" : type == 5 ? "diamond" : type == 6 ? "energy" : null;
                if (currency != null) c.Club[currency] = c.ClubInt(currency) + number;
                else AddItem(c.Club, type, itemId, number);
                taken.Add(type + "," + itemId + "," + number);
            }
            return string.Join(";", taken);
        }

        // A match's end: its result stored in the club (lastMatch, matchRecord, PRIVORA's qualifying score and
        // streaks) and its rewards added; the changed club members go back as deltas, and KOF's lineup cards with them.
        void Settle(Call c)
        {
            JsonObject club = c.Club;
            // The goals as each settlement names them (the cup's enemyGoal, the PK match's goal0/goal1).
            long our = c.Route.StartsWith("game.towerMatchHandler") ? c.Int("ball") : c.Message.ContainsKey("goal0") ? c.Int("goal0") : c.Int("ourGoal"),
                their = c.Message.ContainsKey("enemyGoal") ? c.Int("enemyGoal") : c.Message.ContainsKey("goal1") ? c.Int("goal1") : c.Int("npcGoal");
            int result = our > their ? 0 : our == their ? 1 : 2;
            club["money"] = c.ClubInt("money") + RewardMoney[result];
            club["exp"] = c.ClubInt("exp") + RewardExp[result];
            club["lastMatch"] = J("route", c.Route, "matchType", c.Int("matchType"), "ourGoal", our, "npcGoal", their, "result", (long)result, "time", Now());
            JsonObject record = club.TryGetValue("matchRecord", out object r) && r is JsonObject ro ? ro : J("win", 0L, "draw", 0L, "lose", 0L);
            string key = new[] { "win", "draw", "lose" }[result];
            record[key] = Schema.Long(record[key]) + 1;
            club["matchRecord"] = record;
            c.Reply["matchStar"] = new[] { 3L, 1L, 0L }[result];
            if (c.Stack == Stack.Kof) c.Reply["cards"] = Seed.LineupCards(club, "lineup");   // the lineup's cards, as they stand: no card gains experience here
            if (c.Stack != Stack.Privora || c.Route != "game.matchHandler.settlementMatch") return;

            JsonObject q = club.TryGetValue("gameQualify", out object g) && g is JsonObject go ? go : new JsonObject();
            string[] counts = { "qualifyWin", "qualifyDraw", "qualifyLose" };
            q[counts[result]] = (Schema.Long(q.TryGetValue(counts[result], out object v) ? v : null) ?? 0) + 1;
            long score = (Schema.Long(q.TryGetValue("qualifySocre", out object s) ? s : null) ?? 0) + RewardScore[result];
            q["qualifySocre"] = score;
            club["gameQualify"] = q;
            club["continueWin"] = result == 0 ? c.ClubInt("continueWin") + 1 : 0L;
            club["continueLost"] = result == 2 ? c.ClubInt("continueLost") + 1 : 0L;
            c.Reply["totalGrade"] = score;
            c.Reply["changeGrade"] = RewardScore[result];
            c.Reply["continueWin"] = club["continueWin"];
            c.Reply["continueLost"] = club["continueLost"];
            c.Reply["myBorderId"] = club["borderId"];
            // The room's match is over: the result goes out as the end push, and the club leaves the room.
            long account = c.Account, matchType = c.Int("matchType");
            JsonObject end = J("matchType", matchType, "rank", result == 0 ? 1L : 2L, "getMoney", RewardMoney[result], "getExp", RewardExp[result],
                "getScore", RewardScore[result], "qualifyRank", 0L, "itemGroup", J("id", 0L, "contexts", "1,1," + RewardMoney[result]),
                "resultLogClubInfos", new JsonArray(), "serverCurrentTime", Now());
            club["roomId"] = 0L;
            s_.Later(1000, () => PushTo(account, "notifyClientQualifyEnd", end));
        }

        // PRIVORA sign-up: answered at once; then the club is told it waits for a match (the scheduled matches only:
        // cup, guild, friendly and cup 2v2; the client takes the notice as a wrong match type for the others), and a
        // moment later that its room (with an opponent) is ready, unless it cancelled in between.
        void SignUp(Call c, long matchType)
        {
            long room = nextRoom_++, account = c.Account;
            signedUp_[account] = room;
            c.Club["waitMatchType"] = matchType;
            c.Club["lastSignUp"] = c.Message;   // the sign-up as it came (its match, city or cup)
            long cup = matchType == 2 ? c.Int("matchId") : 0;
            if (cup != 0) c.Club["cupMatchId"] = cup;
            c.Reply["signUpResult"] = 0L;
            s_.Later(1000, () =>
            {
                if (!signedUp_.TryGetValue(account, out long r) || r != room || !new long[] { 2, 3, 6, 9 }.Contains(matchType)) return;
                PushTo(account, "notifyClubWaitMatch", J("matchType", matchType, "roomId", room, "cupMatchId", cup, "joinRoomEndTime", Now(60),
                    "matchBeginTime", Now(5), "serverCurrentTime", Now()));
            });
            s_.Later(2000, () =>
            {
                if (!signedUp_.TryGetValue(account, out long r) || r != room) return;
                signedUp_.Remove(account);
                JsonObject club = s_.Store.Club(account, Stack.Privora);
                club["roomId"] = room;
                club["matchType"] = matchType;
                Seed.Opponent(club, room);
                s_.Store.SaveClub(account, Stack.Privora);
                PushTo(account, "notifyClubEntryQualifyMatch", J("matchType", matchType, "roomId", room));
            });
        }

        // A chat message, signed with the sender's club, kept in the world list and pushed to every club's
        // PRIVORA connection.
        void Chat(Call c)
        {
            JsonObject club = c.Club;
            JsonObject data = c.Message.TryGetValue("chatData", out object d) && d is JsonObject o ? o : new JsonObject();
            data["chatClubMsg"] = J("clubId", club["id"], "clubName", club["name"], "clubBadgeId", club["badgeId"], "clubBorderId", club["borderId"],
                "clubLevel", club["level"], "clubVipLevel", club["vipLevel"], "areaId", c.Area);
            data["cTime"] = Now();
            JsonObject chat = Schema.Game.Entity(Schema.Game.Named("PRIVORAChatData"), data);
            Append("worldChatDatas", chat);
            foreach (Connection con in s_.Privora.Connections)
                if (s_.Store.Token(con.Token) != null) con.Push("updateChatInfo", chat);
        }

        void Append(string list, JsonObject item)
        {
            var a = s_.Store.Lists.TryGetValue(list, out object l) && l is JsonArray la ? la : new JsonArray();
            a.Add(item);
            if (a.Count > 50) a.RemoveAt(0);
            s_.Store.Lists[list] = a;
            s_.Store.SaveLists();
        }
    }
}
