// Stands in for the game servers' starting data: the club a new account gets in each mode, the opponent of a
// room match and the lists every club is shown. Every card, item, formation, tactic, coach, badge and border id
// is one the shipped tables hold (src/Resources: cards 1..22, formations 1 and 2, tactics 2/52, coach 1, items 1 and 2,
// card 1's soul stones...).
// A new club has no name and no guide done, so the client starts it in the new-player guide; it has no guild
// (societyId -1). A PRIVORA club's coaches boost two positions each (CoachBonus).
using System.Linq;
using SimpleJson;

namespace GameServer
{
    public static class Seed
    {
        // Club cards 1..16: 1..11 start (1 is the goalkeeper and captain), 12..16 on the bench.
        const int Cards = 16;
        static readonly long[] Starting = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
        // Opponents field cards 12..22 with 1 in goal.
        static readonly long[] OpponentStarting = { 1, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21 };

        // The clients' "no such time" (CCObj/PRIVORAObj.default_time): no ban from chat.
        const string NoTime = "2010-01-01 01:01:01";

        static JsonObject J(params object[] kv) { return PomeloServer.Json(kv); }
        static JsonArray A(params object[] items) { var a = new JsonArray(); a.AddRange(items); return a; }

        // Formation 1, tactics attack 2 / defend 52, coach 1, the set pieces taken by starters; the tactics board's
        // attack and defence, which the clients read as their enums (1: attack through the middle; 1: stand off).
        public static JsonObject Lineup(long id, long[] starting)
        {
            return J("id", id, "formationId", 1L, "coachId", 1L, "captainCardId", starting[0], "cardStartingIds", A(starting.Cast<object>().ToArray()),
                "tacticsAttackId", 2L, "tacticsDefendId", 52L, "newTacticsAttackId", 1L, "newTacticsDefendId", 1L,
                "penaltyKickCardId", starting[10], "freeKickCardId", starting[9], "rightCornerKickCardId", starting[8], "leftCornerKickCardId", starting[7],
                "rightLineThrowCardId", starting[2], "leftLineThrowCardId", starting[1]);
        }

        static JsonObject Common(long account)
        {
            return J("id", account, "name", "", "level", 1L, "exp", 0L, "vipLevel", 0L, "money", 10000L, "diamond", 200L, "energy", 60L, "curMaxEnergy", 60L,
                "badgeId", 1L, "borderId", 25L, "jerseyId", 1L, "clothId", 1L, "cloths", A(1L, 2L), "formationIds", A(1L, 2L), "guideStates", new JsonArray(), "societyId", -1L,
                "prohibitTalkStartTime", NoTime, "prohibitTalkEndTime", NoTime,
                "lineup", Lineup(1, Starting), "lineupGuest", Lineup(2, Starting),
                "enterGameTimeStr", System.DateTimeOffset.Now.ToUnixTimeMilliseconds().ToString(),   // made now (ms since 1970)
                "sevenDay", 1L, "sevenDayReward", new JsonArray(),   // on its first day, no day's award claimed
                "signCount", 0L, "signTime", "2000-01-01 00:00:00",   // never signed in
                "vipReward", A(Enumerable.Repeat((object)0L, 25).ToArray()),   // no VIP level's package claimed
                "taskDaily", A(Task()), "taskMain", A(Task()),   // a daily and a main task done, their awards not claimed
                // No lot buff and no guild secretary outfit (the client's -99).
                "lotsBuff", J("itemId", -99L, "propertyId", -99L), "guildSecretaryClothId", -99L);
        }

        // Task 1 (of the daily or main tasks) done (state 2), its award not yet claimed.
        static JsonObject Task() { return J("taskId", 1L, "progress", 1L, "state", 2L); }

        public static JsonObject KofClub(long account)
        {
            JsonObject club = Common(account);
            club["cards"] = A(Enumerable.Range(1, Cards).Select(i => (object)J("id", (long)i, "level", 1L, "star", 1L, "steps", 1L)).ToArray());
            // The cards the club has had (the card catalogue's owned ones), their award taken.
            club["totalCards"] = A(Enumerable.Range(1, Cards).Select(i => (object)J("cardId", (long)i, "state", 1L)).ToArray());
            // Consume items 1 and 2, fragments of item 1, and card 1's soul stones (CardSoulStone 1), enough for its first star-up.
            club["items"] = A(J("id", 1L, "type", 22L, "number", 10L), J("id", 2L, "type", 22L, "number", 5L), J("id", 1L, "type", 29L, "number", 10L),
                J("id", 1L, "type", 30L, "number", 10L));
            club["mails"] = A(J("id", 1L, "sendName", "系统", "title", "欢迎", "content", "欢迎来到本地服务器。", "accessory", new JsonArray(), "state", 0L, "type", 0L));
            // The topspeed event: no stage played yet, five tries a day, none used.
            club["matchTopspeed"] = new JsonArray();
            club["maxTopSpeedCount"] = 5L;
            club["topspeedOpenTimes"] = 0L;
            // The golden awards: the lever not yet pulled (isFinish 1), no rate chosen.
            club["matchGolden"] = J("isFinish", 1L);
            club["isRote"] = 0L;
            // A second main task, the pass drill (TaskMain 2650, its go button starts the drill), not yet done.
            club["taskMain"] = A(Task(), J("taskId", 2650L, "progress", 0L, "state", 1L));
            return club;
        }

        public static JsonObject PrivoraClub(long account)
        {
            JsonObject club = Common(account);
            // Its guide list holds every guide the client names, none done: an answer's list then tells the client of
            // a step it closed only on its side (the coach button's 200), which the assistant coach's step sends.
            club["guideStates"] = A(System.Enum.GetValues(typeof(PRIVORAGuideStateType)).Cast<int>().Distinct().Select(id => (object)J("id", (long)id, "state", 0L)).ToArray());
            club["cards"] = A(Enumerable.Range(1, Cards).Select(i => (object)J("id", (long)i)).ToArray());
            // Consume items 1 and 2, fragments of item 1, and card 1's soul stones (PRIVORACardSoulStone 1).
            club["items"] = A(J("id", 1L, "type", 22L, "number", 10L), J("id", 2L, "type", 22L, "number", 5L), J("id", 1L, "type", 29L, "number", 10L),
                J("id", 1L, "type", 30L, "number", 10L));
            club["gameQualify"] = J("qualifySocre", 0L);
            club["qualifySeasonInfo"] = J("id", 1L, "picId", 1L, "startTime", "2026-01-01 00:00:00", "endTime", "2027-01-01 00:00:00");   // the ranked season (its art 1)
            club["oneOnOneSign"] = 1L;   // the one-on-one open to it, three matches a day
            club["totalOneOnOneTime"] = 3L;
            // The 2v2 open to it, its 2v2 score none yet, in the first season.
            club["doubleRowSign"] = 1L;
            club["gameDoubleRow"] = J("doubleRowSocre", 0L, "doubleRowStarNum", 0L);
            club["teamSeasonInfo"] = J("id", 1L, "picId", 1L, "startTime", "2026-01-01 00:00:00", "endTime", "2027-01-01 00:00:00");
            // The city match open to it, three a day: one city (PRIVORACityMatchData 1), its sign-up 10 diamonds, its
            // three places' rewards and its total prize some money; its ticket (PRIVORAConsumeItem 2400) not held.
            club["cityMatchSign"] = 1L;
            club["totalCityMatchTime"] = 3L;
            club["cityMatchTypeInfos"] = A(J("cityMatchTypeId", 1L, "specialItem", J("id", 0L, "contexts", "22,2400,1"), "signItem", J("id", 0L, "contexts", "5,0,10"), "reward1", J("id", 0L, "contexts", "1,0,500"),
                "reward2", J("id", 0L, "contexts", "1,0,200"), "reward3", J("id", 0L, "contexts", "1,0,100"), "totalItem", J("id", 0L, "contexts", "1,0,800")));
            club["activeStates"] = A(J("type", 1000L, "state", 1L), J("type", 1L, "state", 1L), J("type", 10L, "state", 1L), J("type", 23L, "state", 1L), J("type", 6L, "state", 1L));   // the activities on: the lantern riddles (the day's quiz), the first pay, the growth fund, the fixed-grade turntable, the level-up awards
            // Two coaches of the club (coach country, club and skill 1): 1 the head coach, 2 not yet given a post.
            club["coachs"] = A(new long[] { 1, 2 }.Select(id => (object)J("id", id, "name", "教练" + id, "quality", 3L, "clubId", account, "headIcon", 1L,
                "countryId", 1L, "teamId", 1L, "skillId", 1L, "identity", id == 1 ? 1L : 0L, "ownerType", 0L)).ToArray());
            CoachBonus(club);
            // The match lineups the client picks from (getMatchAllLienupInfo, which lists each one's cards): the club's lineup.
            club["lineupList"] = A(J("openLevel", 0L, "lineup", Lineup(1, Starting)));
            club["mails"] = A(J("id", 1L, "sendName", "系统", "title", "欢迎", "content", "欢迎来到本地服务器。", "accessory", new JsonArray(), "state", 0L, "type", 0L));
            // The opponent of its room matches, which the client reads from the entry.
            Opponent(club, 0);
            return club;
        }

        // What each coach of a PRIVORA club boosts (PRIVORACoach.positions, as PRIVORACardPostion names, each with its
        // bonus attribute in attrs), which the game's server gives a coach when it is made: the stand-in's boost the
        // strikers' shooting and the central midfielders' passing. A stored coach without any gets them when its club
        // is read.
        public static void CoachBonus(JsonObject club)
        {
            if (club.TryGetValue("coachs", out object cl) && cl is JsonArray coaches)
                foreach (JsonObject coach in coaches.OfType<JsonObject>().Where(o => !o.ContainsKey("positions")))
                {
                    coach["positions"] = A("ST", "CM");
                    coach["attrs"] = A(J("shoot", 5L), J("passBall", 5L));
                }
        }

        // A room match's opponent (the club fields the PRIVORA lineup board reads when the match starts).
        public static void Opponent(JsonObject club, long roomId)
        {
            club["matchClub"] = J("id", 900000L + roomId, "clubId", 900000L + roomId, "clubName", "本地对手", "badgeId", 1L, "jerseyId", 1L, "borderId", 25L, "clubLevel", 1L);
            club["matchLineup"] = Lineup(3, OpponentStarting);
            club["matchCards"] = A(OpponentStarting.Select(id => (object)J("id", id)).ToArray());
        }

        // A KOF arena opponent (one of the arena list) and the lineup and cards it plays with when challenged.
        public static JsonObject ArenaClub()
        {
            JsonObject club = J("id", 900001L, "clubName", "本地对手", "badgeId", 1L, "borderId", 25L, "jerseyId", 1L, "coachId", 1L, "clubLevel", 1L, "strength", 100L);
            club["commonAttribute"] = J("jerseyId", club["jerseyId"], "clubLevel", club["clubLevel"], "vipLevel", 0L);   // what its club card shows of it
            return club;
        }

        // The league's opponent: the arena's, with the lineup and cards it plays with.
        public static JsonObject LeagueClub()
        {
            JsonObject club = ArenaClub(), lineup = Lineup(3, OpponentStarting);
            foreach (var kv in lineup) if (kv.Key != "id") club[kv.Key] = kv.Value;
            club["lineup"] = lineup;   // also as its club card reads it, with its strength
            lineup["strength"] = club["strength"];
            club["lineupCards"] = A(OpponentStarting.Select(id => (object)J("id", id, "level", 1L, "star", 1L, "steps", 1L)).ToArray());
            club["tmpTotalCardList"] = A();   // the total cards its lineup's cards add up with: none
            return club;
        }

        // The cards of a club's lineup (its "lineup" or "lineupGuest"), in the lineup's order.
        public static JsonArray LineupCards(JsonObject club, string side)
        {
            var cards = ((JsonArray)club["cards"]).OfType<JsonObject>().ToList();
            return A(((JsonArray)((JsonObject)club[side])["cardStartingIds"]).SelectMany(id => cards.Where(x => Equals(x["id"], id))).ToArray());
        }

        public static void ArenaTeam(JsonObject reply)
        {
            reply["arenaLineup"] = Lineup(3, OpponentStarting);
            reply["arenaCards"] = A(OpponentStarting.Select(id => (object)J("id", id, "level", 1L, "star", 1L, "steps", 1L)).ToArray());
        }

        // The lists every club is shown, by the reply member names that carry them (the draw pool: DrawCard 1; the draw
        // board's card groups: team 2 of DrawTeamShow, open, whose two draws are DrawCard 2 and 3); a club's own list of
        // the same name (in its club file) comes first.
        public static JsonObject Lists()
        {
            return J("societys", new JsonArray(), "chatInfo", new JsonArray(), "worldChatDatas", new JsonArray(),
                "arenaClubs", A(ArenaClub()), "itemsContext", Goods(), "shopList", A(1L, 10L), "redeemCodes", A("WELCOME"),
                "drawCardList", A(J("id", 1L)), "teamInfoArray", A(J("sortId", 1L, "teamId", 2L, "openState", 1L)));
        }

        // The goods every shop shows (ItemsContext: the item as type, id and number, its price as currency type and
        // number): items 1 and 2 for money (1) or diamonds (5), and a pack of item 2 dearer than a new club's diamonds.
        static JsonArray Goods()
        {
            return A(J("id", 1L, "itemType", 22L, "itemId", 1L, "itemNumber", 1L, "consumeItemType", 1L, "consumeItemNumber", 500L, "discount", 0L),
                J("id", 2L, "itemType", 22L, "itemId", 2L, "itemNumber", 1L, "consumeItemType", 5L, "consumeItemNumber", 20L, "discount", 0L),
                J("id", 3L, "itemType", 22L, "itemId", 2L, "itemNumber", 50L, "consumeItemType", 5L, "consumeItemNumber", 1000L, "discount", 0L));
        }
    }
}
