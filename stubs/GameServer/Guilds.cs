// Stands in for the game servers' guilds (societies) and rank lists, as far as the client's guild and rank boards
// need them. The guilds of each mode are kept in the data folder's lists (kofGuilds, privoraGuilds): a guild's
// name (its leader renames it), emblem, notice and QQ group, whether anyone may join (isApproval: KOF 2, PRIVORA 0,
// else 1; its leader sets it), its dissolving pending (state 1, until cancelled), its members' club ids with their
// rank in it (leader 1, vice leader 2, member 3: the leader sets them or hands the guild over), the clubs that have
// applied to it, and its log. Its leader is offered the mode's other clubs with no guild to invite.
// A club with no guild has societyId -1; it creates a guild (and leads it), joins one open to all or applies to one
// (its leader or vice leaders, who see the applications, let it in or refuse it), and from then on every reply that
// carries a society carries its guild, the members read from their clubs, until it leaves or is put out; every reply
// gives the club its own guild id and rank. A rank list is the mode's clubs (or guilds, for a guild list) by level,
// with the club's own row (or its guild's) beside it (a KOF career stage's: the clubs under each of its top kinds, with their lineups); the
// KOF qualifying challengers are the other clubs in that order. A KOF guild's card rent lists the cards its members lend, which another member borrows for a day (up to its allowance, past which one it borrows is replaced); its guild league's season is open for sign-up (or at the stage the club's guildLeagueStage names: at 3 its teams' match
// day against the stand-in's guild), and a team it signs up is kept with the clubs it entered; a PRIVORA
// guild's league round is being played, with the club entered in its guild's one team.
// A guild's tasks are its mode's task table's; a member's day with them is kept in its club (KOF: taken on, given up;
// a reward taken once, while the club holds the item a task asks for: its award, and reputation for the guild).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SimpleJson;

namespace GameServer
{
    sealed class Guilds
    {
        const long MaxMembers = 30, Leader = 1, ViceLeader = 2, Member = 3, CreateLog = 6, JoinLog = 7, NoRank = -99;
        // The cards a KOF club may lend to its guild's card rent, and ask for, a day.
        const long LendsADay = 2, AsksADay = 2;
        // The cards a KOF club may hold borrowed at once (the client's default allowance), each for a day (ms), as a card
        // of its own whose id is the lent card's past the client's rentIdAdds.
        const long BorrowMax = 2, LeaseTime = 86400000, RentIdAdds = 10000;

        readonly StandIn s_;

        public Guilds(StandIn s) { s_ = s; }

        // The isApproval value of a guild anyone may join: KOF 2, PRIVORA 0.
        static long OpenToAll(Stack stack) { return stack == Stack.Kof ? 2 : 0; }

        static JsonObject J(params object[] kv) { return PomeloServer.Json(kv); }

        // A guild match's round against the stand-in's guild (the KOF guild league's match day, the guild cup's round):
        // none of the club's three battles played yet, the round undecided.
        internal static void AgainstStandInGuild(Call c)
        {
            c.Reply["oppositeSociety"] = J("id", 900001L, "areaId", c.Area, "name", "本地战队", "leaderName", "本地对手", "server", "本服", "supportClubId", 1L,
                "societyLeaguePoints", 0L, "result", A(new object[] { 0L, 0L, 0L }));
            c.Reply["myServer"] = "本服";
            c.Reply["myResult"] = A(new object[] { 0L, 0L, 0L });
            c.Reply["battleNum"] = 0L;
            c.Reply["totalBattleNum"] = 3L;
            c.Reply["isEnter"] = 1L;
            c.Reply["isWin"] = -1L;
        }

        static JsonArray A(IEnumerable<object> items) { var a = new JsonArray(); a.AddRange(items); return a; }

        JsonArray List(Stack stack)
        {
            string name = stack == Stack.Kof ? "kofGuilds" : "privoraGuilds";
            if (!(s_.Store.Lists.TryGetValue(name, out object l) && l is JsonArray list)) s_.Store.Lists[name] = list = new JsonArray();
            return list;
        }

        internal JsonObject Find(Stack stack, long id)
        {
            return List(stack).Cast<JsonObject>().FirstOrDefault(g => Schema.Long(g["id"]) == id);
        }

        public void Answer(Call c)
        {
            if (c.Route.StartsWith("game.rankHandler.") || c.Route.StartsWith("game.worldRankHandle.")) Ranks(c);
            switch (c.Route)
            {
                case "game.rankHandler.getCareerRank":
                    // A career stage's ranks: the clubs so ranked under each of the career's top kinds (each rank tab lists one),
                    // each with its lineup and the lineup's cards.
                    Set(c, "rankDatas", A(Enum.GetValues(typeof(CareerTopType)).Cast<CareerTopType>().SelectMany(kind => RankedClubs(c.Stack).Select((r, i) =>
                    {
                        r["rank"] = (long)i + 1;
                        r["careerTopType"] = (long)kind;
                        JsonObject club = s_.Store.ClubById(c.Stack, Schema.Long(r["id"]) ?? 0).club;
                        r["lineup"] = club["lineup"];
                        r["cards"] = Seed.LineupCards(club, "lineup");
                        return (object)r;
                    }))));
                    break;
                case "game.rankHandler.getTowerRank":
                    // The tower gives no rank rewards here (rankRewards none), so its rows carry none: an empty reward is one
                    // of no items, which a row cannot show (PRIVORATowerRankCell.cs:62).
                    foreach (JsonObject r in ((JsonArray)c.Reply["rankList"]).Cast<JsonObject>()) r.Remove("reward");
                    break;
                case "game.qualifyHandler.getQualifyChallengers":
                    // The challengers are the mode's other clubs, ranked as a rank list ranks them.
                    Set(c, "qualifyChallengersList", A(RankedClubs(c.Stack).Where(r => Schema.Long(r["id"]) != Schema.Long(c.Club["id"])).Select((r, i) => (object)J(
                        "clubID", r["id"], "clubName", r["name"], "ranking", (long)i + 1, "badgeId", r.TryGetValue("badgeId", out object b) ? b : 1L,
                        "borderId", r.TryGetValue("borderId", out object bo) ? bo : 25L, "jerseyId", 1L, "coachId", 1L, "npc", 0L))));
                    break;
                case "game.societyHandler.recommendSociety":
                    Set(c, "societys", A(List(c.Stack).Cast<JsonObject>().Select(g => (object)Society(c.Stack, g))));
                    break;
                case "game.societyInviteHandler.getCurrentRecommendList":
                    // The clubs a guild may invite: the mode's other named clubs with no guild, none invited yet (an
                    // invite is not kept), each with its last entry time where its club keeps one; and the server's time.
                    Set(c, "recommendClubs", A(s_.Store.Clubs(c.Stack).Where(x => Schema.Long(x.club["id"]) != Schema.Long(c.Club["id"])
                        && (Schema.Long(x.club.TryGetValue("societyId", out object g) ? g : null) ?? -1) <= 0).Select(x =>
                        {
                            JsonObject r = Row(x.club);
                            r["invited"] = 0L;
                            if (x.club.TryGetValue("enterGameTime", out object t)) r["enterGameTime"] = t;
                            return r;
                        }).Where(r => (string)r["name"] != "")));
                    c.Reply["serverCurrentTime"] = Schema.Date(DateTime.Now);
                    break;
                case "game.societyHandler.searchSocietyById":
                case "game.societyHandler.searchSocietyByName":
                    {
                        string text = c.Str("societyName").Trim();
                        Set(c, "returnSocietys", A(List(c.Stack).Cast<JsonObject>().Where(g => ((string)g["name"]).Contains(text))
                            .Select(g => (object)Society(c.Stack, g))));
                    }
                    break;
                case "game.societyHandler.createSociety":
                    {
                        string name = (c.Message.ContainsKey("societyName") ? c.Str("societyName") : c.Str("name")).Trim();
                        if (name == "" || List(c.Stack).Cast<JsonObject>().Any(g => (string)g["name"] == name)) { c.Error = Cdn.ClubNameTaken; return; }
                        long id = List(c.Stack).Cast<JsonObject>().Select(g => Schema.Long(g["id"]) ?? 0).DefaultIfEmpty(0).Max() + 1;
                        List(c.Stack).Add(J("id", id, "name", name, "supportClubId", c.Int("supportClubId"), "declaration", "", "isApproval", OpenToAll(c.Stack),
                            "members", new JsonArray(), "logs", new JsonArray()));
                        Enter(c.Club, Find(c.Stack, id), Leader, CreateLog);
                    }
                    break;
                case "game.societyHandler.joinSociety":
                    {
                        JsonObject guild = Find(c.Stack, c.Int("societyId"));
                        if (guild == null || c.ClubInt("societyId") > 0 || Schema.Long(guild["isApproval"]) != OpenToAll(c.Stack) || Members(guild).Count >= MaxMembers)
                        {
                            c.Error = 500;
                            return;
                        }
                        Enter(c.Club, guild, Member, JoinLog);
                    }
                    break;
                case "game.societyHandler.getSocietyLeaseInfo":
                    {
                        JsonArray leases = Leases(Find(c.Stack, c.ClubInt("societyId")));
                        var own = leases.Cast<JsonObject>().Where(l => Equals(l["lendClubId"], c.Club["id"])).ToList();
                        Set(c, "societyLeaseInfos", leases);
                        Set(c, "lendedCardIs", A(own.Select(l => ((JsonObject)((JsonArray)l["lendCardInfo"])[0])["id"])));
                        c.Reply["helpCount"] = Math.Max(0, LendsADay - own.Count);
                        c.Reply["helpMaxCount"] = LendsADay;
                        c.Reply["askCount"] = Math.Max(0, AsksADay - Asked(c.Club, leases));
                        c.Reply["askMaxCount"] = AsksADay;
                        // The cards it borrows, those past their lease time given back.
                        foreach (JsonObject b in Borrowed(c.Club).Cast<JsonObject>().ToArray())
                            if (DateTime.Parse((string)b["societyAskTime"], CultureInfo.InvariantCulture).AddMilliseconds(LeaseTime) < DateTime.Now) GiveBack(c.Club, b, null);
                        Set(c, "borrowCardInfos", Borrowed(c.Club));
                        c.Reply["borrowMaxCount"] = BorrowMax;
                        c.Reply["leaseCardTime"] = LeaseTime;
                    }
                    break;
                case "game.playerHandler.lendCard":
                    {
                        // A card of the club's lent to its guild's card rent, listed there with its lender.
                        JsonObject guild = Find(c.Stack, c.ClubInt("societyId"));
                        JsonObject card = c.Club.TryGetValue("cards", out object cs) ? ((JsonArray)cs).Cast<JsonObject>().FirstOrDefault(x => Schema.Long(x["id"]) == c.Int("lendCardId")) : null;
                        if (guild == null || card == null || Leases(guild).Cast<JsonObject>().Count(l => Equals(l["lendClubId"], c.Club["id"])) >= LendsADay) { c.Error = 500; return; }
                        var lease = J("societyLeaseId", (long)Leases(guild).Count + 1, "leaseType", 1L, "lendCardInfo", A(new object[] { card }), "lendName", c.Club["name"],
                            "lendClubId", c.Club["id"], "lendBadgeId", c.Club["badgeId"], "lendBorderId", c.Club["borderId"], "leaseState", 0L, "lendCardTime", Schema.Date(DateTime.Now));
                        Leases(guild).Add(lease);
                        s_.Store.SaveLists();
                        Set(c, "societyLeaseInfo", lease);
                        c.Reply["societyId"] = guild["id"];
                    }
                    break;
                case "game.playerHandler.borrowCardByLendInfo":
                case "game.playerHandler.replaceRentCard":
                    {
                        // A card another member lent to the guild borrowed while the club has asks left today and room in
                        // its allowance, or in place of one it borrows (borrowdCardId: given back, its lineup places to the
                        // new one); the lease shows its borrower.
                        JsonObject guild = Own(c), back = Borrowed(c.Club).Cast<JsonObject>().FirstOrDefault(b => Schema.Long(b["borrowCardId"]) == c.Int("borrowdCardId"));
                        JsonObject lease = Leases(guild).Cast<JsonObject>().FirstOrDefault(l => Schema.Long(l["societyLeaseId"]) == c.Int("societyLeaseId"));
                        if (lease == null || Schema.Long(lease["leaseState"]) != 0 || Equals(lease["lendClubId"], c.Club["id"]) || Asked(c.Club, Leases(guild)) >= AsksADay
                            || (c.Route.EndsWith(".replaceRentCard") ? back == null : Borrowed(c.Club).Count >= BorrowMax)) { c.Error = 500; return; }
                        var card = new JsonObject();
                        foreach (var kv in (JsonObject)((JsonArray)lease["lendCardInfo"])[0]) card[kv.Key] = kv.Value;
                        card["id"] = (Schema.Long(card["id"]) ?? 0) + RentIdAdds;
                        if (Borrowed(c.Club).Cast<JsonObject>().Any(b => b != back && Schema.Long(b["borrowCardId"]) == Schema.Long(card["id"]))) { c.Error = 500; return; }
                        if (back != null) GiveBack(c.Club, back, card["id"]);
                        ((JsonArray)c.Club["cards"]).Add(card);
                        Borrowed(c.Club).Add(J("borrowCardId", card["id"], "societyAskTime", Schema.Date(DateTime.Now), "societyLeaseId", lease["societyLeaseId"]));
                        foreach (var kv in J("leaseState", 1L, "borrowName", c.Club["name"], "borrowClubId", c.Club["id"], "borrowBadgeId", c.Club["badgeId"], "borrowBorderId",
                            c.Club["borderId"], "borrowCardTime", Schema.Date(DateTime.Now), "leaseCardTime", Schema.Date(DateTime.Now.AddMilliseconds(LeaseTime)))) lease[kv.Key] = kv.Value;
                        s_.Store.SaveLists();
                        Set(c, "societyLeaseInfo", lease);
                        Set(c, "card", A(new object[] { card }));
                        Set(c, "societyId", guild["id"]);
                    }
                    break;
                case "game.societyHandler.getSocietyMatchStatus":
                    {
                        // KOF: the guild league's season is open, in its sign-up (stage 1) for another day, or at the
                        // stage the club's guildLeagueStage names (the server's schedule; 3: the matches); its three
                        // teams, each signed up (curStage 2, with the clubs it entered; past the sign-up, the season's
                        // stage) once its guild has signed it up.
                        if (c.Stack != Stack.Kof) break;
                        JsonObject entered = Entered(Find(c.Stack, c.ClubInt("societyId")));
                        long stage = Math.Max(1, c.ClubInt("guildLeagueStage"));
                        c.Reply["open"] = 1L;
                        c.Reply["stage"] = stage;
                        c.Reply["curRound"] = 1L;
                        c.Reply["round"] = "1";
                        c.Reply["serverTime"] = Schema.Date(DateTime.Now);
                        c.Reply["beginTime"] = Schema.Date(DateTime.Now.AddHours(-1));
                        c.Reply["endTime"] = Schema.Date(DateTime.Now.AddDays(1));
                        // A team's size and its least cost in reputation: the values the client holds as its defaults.
                        c.Reply["costConstant"] = 1L;
                        c.Reply["totalSelectNumber"] = 7L;
                        c.Reply["minReputationPoint"] = 30000L;
                        Set(c, "teams", A(new[] { 1L, 2L, 3L }.Select(t => (object)(entered.TryGetValue(t.ToString(), out object ids)
                            ? J("teamId", t, "curStage", Math.Max(2, stage), "myEnter", 1L, "ClubIds", ids) : J("teamId", t, "curStage", 1L, "myEnter", 0L)))));
                    }
                    break;
                case "game.societyHandler.getSocietyMatchReadyInfo":
                    // KOF: the team's match day, open for another hour against the stand-in's guild; none of its three
                    // battles played yet, the round undecided.
                    AgainstStandInGuild(c);
                    ((JsonObject)c.Reply["oppositeSociety"])["teamId"] = 1L;
                    ((JsonObject)c.Reply["oppositeSociety"])["societyRank"] = 1L;
                    c.Reply["mySocietyRank"] = 1L;
                    c.Reply["mySocietyLeaguePoints"] = 0L;
                    c.Reply["fightStartTime"] = Schema.Date(DateTime.Now.AddHours(-1));
                    c.Reply["fightEndTime"] = Schema.Date(DateTime.Now.AddHours(1));
                    break;
                case "game.societyMatchHandler.getSocietyMatchStatus":
                    // PRIVORA: the guild league's round is being played (stage 3) for another hour, the club entered in its
                    // guild's one team.
                    if (c.ClubInt("societyId") <= 0) break;
                    c.Reply["open"] = 1L;
                    c.Reply["stage"] = 3L;
                    c.Reply["curRound"] = 1L;
                    c.Reply["round"] = "1";
                    c.Reply["serverTime"] = Schema.Date(DateTime.Now);
                    c.Reply["beginTime"] = Schema.Date(DateTime.Now.AddHours(-1));
                    c.Reply["endTime"] = Schema.Date(DateTime.Now.AddHours(1));
                    Set(c, "teams", A(new object[] { J("teamId", 1L, "curStage", 3L, "myEnter", 1L, "clubIds", A(new object[] { c.Club["id"] })) }));
                    break;
                case "game.societyHandler.signupSocietyMatch":
                    {
                        // The team's clubs are kept as entered; the guild's reputation is sent back as it stands.
                        JsonObject guild = Find(c.Stack, c.ClubInt("societyId"));
                        if (guild == null) { c.Error = 500; return; }
                        Entered(guild)[c.Int("teamId").ToString()] = c.Message["ClubIds"];
                        s_.Store.SaveLists();
                        c.Reply["reputationPoints"] = Schema.Long(guild.TryGetValue("reputationPoints", out object rp) ? rp : null) ?? 0;
                    }
                    break;
                case "game.societyHandler.saveSocietyIsApproval":
                    {
                        // Kept when the leader sets it, and sent back as the guild has it.
                        JsonObject guild = Find(c.Stack, c.ClubInt("societyId"));
                        if (guild != null && c.ClubInt("societyPrivilegeId") == Leader) { guild["isApproval"] = c.Int("isApproval"); s_.Store.SaveLists(); }
                        if (guild != null) c.Reply["isApproval"] = guild["isApproval"];
                    }
                    break;
                case "game.societyHandler.quitSociety":
                    // The club leaves its guild: off its members, with no guild (societyId -1) and no rank.
                    Leave(c.Stack, Own(c), c.Account);
                    break;
                case "game.societyHandler.kickClub":
                    // The member named is put out of the club's guild, as if it had left.
                    if (Own(c) != null && Members(Own(c)).Cast<JsonObject>().Any(m => Schema.Long(m["id"]) == c.Int("playerId"))) Leave(c.Stack, Own(c), c.Int("playerId"));
                    break;
                case "game.societyHandler.dissolveSociety":
                case "game.societyHandler.canelDissolveSociety":
                case "game.societyHandler.cancelDissolveSociety":
                    // The guild's dissolving is pending (state 1) until it is cancelled (state 0).
                    if (Own(c) == null) { c.Error = 500; return; }
                    Own(c)["state"] = c.Route.EndsWith(".dissolveSociety") ? 1L : 0L;
                    s_.Store.SaveLists();
                    break;
                case "game.societyHandler.changeSocietyName":
                    {
                        // The guild renamed, to a name no other guild has.
                        JsonObject guild = Own(c);
                        string name = c.Str("name").Trim();
                        if (guild == null || name == "" || List(c.Stack).Cast<JsonObject>().Any(g => g != guild && (string)g["name"] == name)) { c.Error = Cdn.ClubNameTaken; return; }
                        guild["name"] = name;
                        s_.Store.SaveLists();
                    }
                    break;
                case "game.societyHandler.changeDeclaration":
                case "game.societyHandler.updateQQGroup":
                    {
                        // The guild's notice (sent back as kept), or its QQ group.
                        string key = c.Route.EndsWith(".changeDeclaration") ? "declaration" : "qqGroup";
                        if (Own(c) == null) { c.Error = 500; return; }
                        Own(c)[key] = c.Reply[key] = c.Str(key);
                        s_.Store.SaveLists();
                    }
                    break;
                case "game.societyHandler.applyForSociety":
                    {
                        // An application kept on the guild (its applicants) and in the club's own applications.
                        JsonObject guild = Find(c.Stack, c.Int("societyId"));
                        if (guild == null || c.ClubInt("societyId") > 0) { c.Error = 500; return; }
                        if (!Applicants(guild).Contains(c.Club["id"])) Applicants(guild).Add(c.Club["id"]);
                        if (!(c.Club.TryGetValue("applySocietyInfos", out object a) && a is JsonArray own)) c.Club["applySocietyInfos"] = own = new JsonArray();
                        if (!own.Cast<JsonObject>().Any(x => Equals(x["societyId"], guild["id"]))) own.Add(J("societyId", guild["id"]));
                        s_.Store.SaveLists();
                    }
                    break;
                case "game.societyHandler.getApplyInfoList":
                    // KOF: the applications to the club's guild, for its leader and vice leaders (PRIVORA: in its society).
                    if (Own(c) != null && c.ClubInt("societyPrivilegeId") <= ViceLeader) Set(c, "applyInfos", Applications(c.Stack, Own(c)));
                    break;
                case "game.societyHandler.checkSocietyApply":
                case "game.societyHandler.oneKeyCheckSocietyApply":
                    {
                        // The application named (or every one) agreed (applyState 1: the applicant enters as a joining club
                        // does, while it has no guild and the guild has room) or refused; either way it is gone.
                        JsonObject guild = Own(c);
                        if (guild == null || c.ClubInt("societyPrivilegeId") > ViceLeader) { c.Error = 500; return; }
                        foreach (object id in Applicants(guild).ToArray())
                            if (c.Route.EndsWith(".oneKeyCheckSocietyApply") || Schema.Long(id) == c.Int("playerClubId"))
                            {
                                Applicants(guild).Remove(id);
                                JsonObject club = s_.Store.Club(Schema.Long(id) ?? 0, c.Stack);
                                if (club.TryGetValue("applySocietyInfos", out object a) && a is JsonArray own)
                                    foreach (JsonObject x in own.Cast<JsonObject>().Where(x => Equals(x["societyId"], guild["id"])).ToArray()) own.Remove(x);
                                if (c.Int("applyState") == 1 && Schema.Long(club["societyId"]) <= 0 && Members(guild).Count < MaxMembers) Enter(club, guild, Member, JoinLog);
                                s_.Store.SaveClub(Schema.Long(id) ?? 0, c.Stack);
                            }
                        s_.Store.SaveLists();
                    }
                    break;
                case "game.societyHandler.transferableSociety":
                case "game.societyHandler.upToViceMaster":
                case "game.societyHandler.downToNormal":
                case "game.societyHandler.changePrivilege":
                    {
                        // The member named gets the rank (KOF by the route, PRIVORA the one sent); the leader who hands
                        // the guild over becomes a member.
                        long rank = c.Route.EndsWith(".transferableSociety") ? Leader : c.Route.EndsWith(".upToViceMaster") ? ViceLeader
                            : c.Route.EndsWith(".downToNormal") ? Member : c.Int("changePrivilegeId");
                        JsonObject guild = Own(c);
                        if (guild == null || rank < Leader || rank > Member || !Members(guild).Cast<JsonObject>().Any(m => Schema.Long(m["id"]) == c.Int("playerId"))) { c.Error = 500; return; }
                        Rank(c.Stack, guild, c.Int("playerId"), rank);
                        if (rank == Leader) Rank(c.Stack, guild, Schema.Long(c.Club["id"]) ?? 0, Member);
                        s_.Store.SaveLists();
                    }
                    break;
                case "game.societyHandler.getSocietyTasks":
                case "game.societyHandler.getOneSocietyTask":
                case "game.societyHandler.giveupSocietyTask":
                case "game.societyHandler.getRewardSocietyTask":
                case "game.societyTaskHandler.getSocietyTasks":
                case "game.societyTaskHandler.getRewardSocietyTask":
                    if (!Tasks(c)) return;
                    break;
            }
            // The club's guild (or the guild the request names) wherever the reply carries one.
            if (!c.Reply.ContainsKey("society") && Schema.Game.ReplyMembers(c.Stack, c.Route).ContainsKey("society"))
            {
                JsonObject guild = Find(c.Stack, c.Route.EndsWith(".getSocietyById") ? c.Int("societyId") : c.ClubInt("societyId"));
                JsonObject society = guild == null ? null : Society(c.Stack, guild);
                // Its leader and vice leaders see the applications to it.
                if (society != null && guild == Own(c) && c.ClubInt("societyPrivilegeId") <= ViceLeader) society["applyInfos"] = Applications(c.Stack, guild);
                if (society != null) Set(c, "society", society);
            }
        }

        // The club's own guild (null: none).
        JsonObject Own(Call c) { return Find(c.Stack, c.ClubInt("societyId")); }

        // The guild tasks as the shipped tables hold them (SocietyTaskRule, PRIVORASocietyTaskRule: task 1, the club to
        // hold an item, taskParameter2 its type and id, taskParameter1 how many; a PRIVORA task's totalFinish; each
        // task's reward "1,0,100", the stand-in's award, and societyReward "12,0,10", the guild's reputation), a KOF
        // task's day states (accepted, rewarded) and the tasks a club may do a day (no table gives it).
        static readonly (long id, long itemType, long itemId, long number)[] KofTasks = { (1, 31, 1, 1) }, PrivoraTasks = { (1, 22, 1, 1) };
        const long PrivoraFinishes = 1, TaskReputation = 10, Accepted = 1, Rewarded = 3, TasksADay = 3;

        // The guild's tasks (every row of the mode's task table) and the club's day with them, kept in the club and begun
        // anew each day: KOF: a task accepted (its day's state 1) while the club's tasks under way and done are fewer than
        // TasksADay, given up (off the day's list), its reward taken (state 3) once the club holds the items it asks for;
        // PRIVORA: its reward taken while the club holds them, up to its finishes (the day's progress) and TasksADay done.
        // A reward is the club's award (money) and reputation for the guild.
        bool Tasks(Call c)
        {
            // A club with no guild has none (the board of a club just put out still asks) and none to take on.
            JsonObject guild = Own(c);
            if (guild == null) { if (!c.Route.EndsWith(".getSocietyTasks")) c.Error = 500; return false; }
            string today = DateTime.Now.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
            if (!(c.Club.TryGetValue("societyTaskDay", out object d) && Equals(d, today)))
            {
                c.Club["societyTaskDay"] = today;
                c.Club["taskSocietyDailys"] = new JsonArray();
                c.Club["completedCount"] = 0L;
            }
            bool kof = c.Stack == Stack.Kof;
            var day = (JsonArray)c.Club["taskSocietyDailys"];
            var tasks = kof ? KofTasks : PrivoraTasks;
            var task = tasks.FirstOrDefault(t => t.id == c.Int("taskId"));
            JsonObject own = day.Cast<JsonObject>().FirstOrDefault(t => Schema.Long(t["taskId"]) == task.id);
            long done = c.ClubInt("completedCount"), state = Of(own, "state"), progress = Of(own, "progress");
            if (c.Route.EndsWith(".getOneSocietyTask"))
            {
                if (task.id == 0 || own != null || day.Cast<JsonObject>().Count(t => Schema.Long(t["state"]) < Rewarded) >= TasksADay - done) { c.Error = Cdn.NotDone; return false; }
                day.Add(J("taskId", task.id, "state", Accepted));
            }
            else if (c.Route.EndsWith(".giveupSocietyTask"))
            {
                if (state != Accepted) { c.Error = Cdn.NotDone; return false; }
                day.Remove(own);
            }
            else if (c.Route.EndsWith(".getRewardSocietyTask"))
            {
                bool held = Answers.Held(c.Club, task.itemType, task.itemId) >= task.number;
                if (!held || (kof ? state != Accepted : task.id == 0 || progress >= PrivoraFinishes || done >= TasksADay)) { c.Error = Cdn.NotDone; return false; }
                if (own == null) day.Add(own = J("taskId", task.id));
                if (kof) own["state"] = Rewarded;
                else own["progress"] = progress + 1;
                c.Club["completedCount"] = done + 1;
                guild["reputationPoints"] = (Schema.Long(guild.TryGetValue("reputationPoints", out object rp) ? rp : null) ?? 0) + TaskReputation;
                s_.Store.SaveLists();
                Answers.Award(c, null, 0);
                c.Reply["itemGroupStr"] = c.Reply["itemGroup"];
                c.Reply.Remove("itemGroup");
                c.Reply["reputationPoints"] = guild["reputationPoints"];
            }
            // KOF: each task in the state in which the board offers its buttons (SocietyTaskState.UnDisplayed, 2);
            // PRIVORA: its finishes of the day, done (state 1) at its totalFinish.
            Set(c, "societyTasks", A(tasks.Select(t =>
            {
                long n = Of(day.Cast<JsonObject>().FirstOrDefault(x => Schema.Long(x["taskId"]) == t.id), "progress");
                return (object)(kof ? J("taskId", t.id, "state", 2L) : J("taskId", t.id, "totalFinish", n, "totalCount", PrivoraFinishes, "state", n >= PrivoraFinishes ? 1L : 0L));
            })));
            Set(c, "taskSocietyDaily", day);
            Set(c, "maxTaskCount", TasksADay);
            Set(c, "completedCount", c.Club["completedCount"]);
            return true;
        }

        // A number of a kept object (0: none).
        static long Of(JsonObject o, string key) { return o != null && o.TryGetValue(key, out object v) ? Schema.Long(v) ?? 0 : 0; }

        // The club ids that have applied to the guild.
        static JsonArray Applicants(JsonObject guild)
        {
            if (!(guild.TryGetValue("applicants", out object a) && a is JsonArray applicants)) guild["applicants"] = applicants = new JsonArray();
            return applicants;
        }

        // The applications to the guild as its leaders see them: the applicant clubs' rows, with (PRIVORA) the
        // qualifying level of the club's score (the shipped PRIVORAQualifyScore: a level each 100 points, 1 to 25).
        JsonArray Applications(Stack stack, JsonObject guild)
        {
            return A(Applicants(guild).Select(id =>
            {
                JsonObject club = s_.Store.Club(Schema.Long(id) ?? 0, stack), row = Row(club);
                long score = club.TryGetValue("gameQualify", out object q) && q is JsonObject qo && qo.TryGetValue("qualifySocre", out object v) ? Schema.Long(v) ?? 0 : 0;
                row["societyId"] = guild["id"];
                row["qualifyLevel"] = Math.Min(25, score / 100 + 1);
                return (object)row;
            }));
        }

        // The club leaves the guild (or is put out of it): off its members, with no guild and no rank.
        void Leave(Stack stack, JsonObject guild, long clubId)
        {
            if (guild == null) return;
            foreach (JsonObject m in Members(guild).Cast<JsonObject>().Where(m => Schema.Long(m["id"]) == clubId).ToArray()) Members(guild).Remove(m);
            JsonObject club = s_.Store.Club(clubId, stack);
            club["societyId"] = -1L;
            club.Remove("societyPrivilegeId");
            s_.Store.SaveClub(clubId, stack);
            s_.Store.SaveLists();
        }

        // The member's rank in the guild, on its member list and in its club.
        void Rank(Stack stack, JsonObject guild, long clubId, long rank)
        {
            foreach (JsonObject m in Members(guild).Cast<JsonObject>().Where(m => Schema.Long(m["id"]) == clubId)) m["societyPrivilegeId"] = rank;
            s_.Store.Club(clubId, stack)["societyPrivilegeId"] = rank;
            s_.Store.SaveClub(clubId, stack);
        }

        static JsonArray Members(JsonObject guild) { return (JsonArray)guild["members"]; }

        // The KOF guild league's teams the guild has signed up (team id -> the club ids entered); none without a guild.
        static JsonObject Entered(JsonObject guild)
        {
            if (guild == null) return new JsonObject();
            if (!(guild.TryGetValue("leagueTeams", out object e) && e is JsonObject entered)) guild["leagueTeams"] = entered = new JsonObject();
            return entered;
        }

        // The cards the guild's members lend (KOF card rent); none without a guild.
        static JsonArray Leases(JsonObject guild)
        {
            if (guild == null) return new JsonArray();
            if (!(guild.TryGetValue("leases", out object l) && l is JsonArray leases)) guild["leases"] = leases = new JsonArray();
            return leases;
        }

        // The cards the club borrows (KOF card rent: each card's id, when it was borrowed, and its lease).
        static JsonArray Borrowed(JsonObject club)
        {
            if (!(club.TryGetValue("borrowCardInfos", out object b) && b is JsonArray borrowed)) club["borrowCardInfos"] = borrowed = new JsonArray();
            return borrowed;
        }

        // The leases the club borrowed today: each was one of its day's asks.
        static long Asked(JsonObject club, JsonArray leases)
        {
            string today = Schema.Date(DateTime.Now).Substring(0, 10);
            return leases.Cast<JsonObject>().Count(l => l.TryGetValue("borrowClubId", out object b) && Equals(b, club["id"]) && ((string)l["borrowCardTime"]).StartsWith(today));
        }

        // A borrowed card leaves the club; a place it held in a lineup goes to the card borrowed in its stead (none: to
        // the first of the club's cards that the lineup does not hold).
        static void GiveBack(JsonObject club, JsonObject borrowed, object instead)
        {
            long id = Schema.Long(borrowed["borrowCardId"]) ?? 0;
            var cards = (JsonArray)club["cards"];
            Borrowed(club).Remove(borrowed);
            foreach (JsonObject card in cards.Cast<JsonObject>().Where(x => Schema.Long(x["id"]) == id).ToArray()) cards.Remove(card);
            foreach (JsonObject lineup in new[] { "lineup", "lineupGuest" }.Select(side => club.TryGetValue(side, out object l) ? l as JsonObject : null).Where(l => l != null))
            {
                var ids = (JsonArray)lineup["cardStartingIds"];
                object to = instead ?? cards.Cast<JsonObject>().Select(x => x["id"]).FirstOrDefault(x => !ids.Any(i => Schema.Long(i) == Schema.Long(x)));
                for (int i = 0; i < ids.Count; i++) if (Schema.Long(ids[i]) == id) ids[i] = to;
                foreach (string key in lineup.Keys.Where(k => k.EndsWith("CardId")).ToArray()) if (Schema.Long(lineup[key]) == id) lineup[key] = to;
            }
        }

        // The club becomes a member of the guild (its leader when it made it), which logs it.
        void Enter(JsonObject club, JsonObject guild, long privilege, long logType)
        {
            Members(guild).Add(J("id", club["id"], "societyPrivilegeId", privilege));
            ((JsonArray)guild["logs"]).Add(J("id", (long)((JsonArray)guild["logs"]).Count + 1, "clubId", club["id"], "clubName", club["name"],
                "logType", logType, "logTime", Schema.Date(DateTime.Now)));
            club["societyId"] = guild["id"];
            club["societyPrivilegeId"] = privilege;
            s_.Store.SaveLists();
        }

        // A guild as the mode's society entity carries it: its members from their clubs, its size and its log
        // (KOF: one line of text an entry).
        JsonObject Society(Stack stack, JsonObject guild)
        {
            var o = new JsonObject();
            foreach (var kv in guild) o[kv.Key] = kv.Value;
            var clubs = new JsonArray();
            foreach (JsonObject m in Members(guild).Cast<JsonObject>())
            {
                JsonObject club = s_.Store.Club(Schema.Long(m["id"]) ?? 0, stack);
                JsonObject row = Row(club);
                row["societyPrivilegeId"] = m["societyPrivilegeId"];
                clubs.Add(row);
            }
            o["clubs"] = clubs;
            o["curPlayersCount"] = (long)clubs.Count;
            o["maxPlayersCount"] = MaxMembers;
            o["level"] = 1L;
            var logs = new JsonArray();
            foreach (JsonObject log in ((JsonArray)guild["logs"]).Cast<JsonObject>())
                logs.Add(stack != Stack.Kof ? log
                    : log["logTime"] + " " + log["clubName"] + (Schema.Long(log["logType"]) == CreateLog ? " 创建了公会" : " 加入了公会"));
            o["societyLogs"] = logs;
            o["societyId"] = o["id"];
            o["societyName"] = o["name"];
            o["borderId"] = o["supportClubId"];   // a KOF guild rank row shows the emblem as its border
            return o;
        }

        // A club as the rows of the client's lists name it (members, rank rows).
        static JsonObject Row(JsonObject club)
        {
            var row = new JsonObject();
            foreach (string k in new[] { "id", "name", "level", "exp", "badgeId", "borderId", "vipLevel", "highest" })
                if (club.TryGetValue(k, out object v)) row[k] = v;
            row["clubId"] = row["id"];
            row["clubName"] = row.TryGetValue("name", out object n) ? n : "";
            row["clubLevel"] = row.TryGetValue("level", out object l) ? l : 1L;
            return row;
        }

        // The mode's named clubs by level, then experience.
        List<JsonObject> RankedClubs(Stack stack)
        {
            return s_.Store.Clubs(stack).Select(x => Row(x.club)).Where(r => (string)r["name"] != "")
                .OrderByDescending(r => Schema.Long(r["level"]) ?? 0).ThenByDescending(r => Schema.Long(r.TryGetValue("exp", out object e) ? e : null) ?? 0).ToList();
        }

        // A rank reply: every member whose entity has a rank gets the list (the clubs, or the guilds for a guild's
        // entity, by level, ranked from 1), its champion the first row and any other single row the club's own (or,
        // where there is none, a row ranked -99, which the client takes for none).
        void Ranks(Call c)
        {
            Dictionary<string, Type> members = Schema.Game.ReplyMembers(c.Stack, c.Route);
            long area = c.Area, ownGuild = c.ClubInt("societyId");
            foreach (var m in members)
            {
                Type entity = m.Value.IsArray ? m.Value.GetElementType() : m.Value;
                if (!Schema.IsEntity(entity) || !Schema.Game.Response(entity).Any(x => x.Name == "rank")) continue;
                bool guilds = entity.Name.Contains("Society");
                List<JsonObject> rows = guilds
                    ? List(c.Stack).Cast<JsonObject>().Select(g => Society(c.Stack, g)).OrderByDescending(g => Schema.Long(g["curPlayersCount"])).ToList()
                    : RankedClubs(c.Stack);
                for (int i = 0; i < rows.Count; i++)
                {
                    rows[i]["rank"] = (long)i + 1;
                    rows[i]["rankType"] = c.Int("rankType");
                    rows[i]["areaId"] = area;
                }
                if (m.Value.IsArray) Set(c, m.Key, A(rows));
                else
                {
                    JsonObject row = m.Key == "champion" ? rows.FirstOrDefault()
                        : rows.FirstOrDefault(r => Schema.Long(r["id"]) == (guilds ? ownGuild : Schema.Long(c.Club["id"])));
                    Set(c, m.Key, row ?? J("rank", NoRank, "rankType", NoRank));   // none: the client's "no rank" mark
                }
            }
            if (members.ContainsKey("rankType")) c.Reply["rankType"] = c.Int("rankType");
        }

        // A reply member, shaped to its type (none where the mode's reply has no member of that name); Friends sets its lists so too.
        internal static void Set(Call c, string name, object value, int depth = 1)
        {
            if (Schema.Game.ReplyMembers(c.Stack, c.Route).TryGetValue(name, out Type t)) c.Reply[name] = Schema.Game.Shape(value, t, depth);
        }
    }
}
