// Stands in for the game's two game servers, KOF (gate + connector, one connection per request) and PRIVORA
// (gate + a kept connection with pushes), with one club per account and mode kept in the data folder. Every
// route is answered in the shape of the client's own reply class (Schema): each member the client reads as its
// type's default, then, where a member has the name of a club member, the stored club's value (or the list of
// that name from lists.json); request members named like club members are stored back in the club; a few flags
// the client's happy path needs are set (Flags); the answers in Answers.cs follow; and the club-delta members
// (money, items, cards...) that changed go back as the club's absolute values.
using System;
using System.Collections.Generic;
using System.Linq;
using SimpleJson;

namespace GameServer
{
    // One request as a specific answer sees it.
    sealed class Call
    {
        public Stack Stack;
        public string Route;
        public JsonObject Message, Club;
        public long Account, Area;
        public Connection Connection;
        public readonly JsonObject Reply = new JsonObject();   // members the answer sets, over every other rule
        public int Error;                                       // a Pomelo error code instead of the reply
        public JsonObject Whole;                                // the whole reply, when the answer builds it

        public long Int(string name) { return Schema.Long(Message.TryGetValue(name, out object v) ? v : null) ?? 0; }
        public long ClubInt(string name) { return Schema.Long(Club.TryGetValue(name, out object v) ? v : null) ?? 0; }
        public string Str(string name) { return Message.TryGetValue(name, out object v) && v != null ? Convert.ToString(v) : ""; }
    }

    sealed class ClubServer
    {
        // Request members never stored back: the entity's own id and name, and the guild id and money a request
        // names (the guild it looks at, a red packet's amount), are not the club's.
        static readonly HashSet<string> NotStored = new HashSet<string> { "id", "errorCode", "name", "societyId", "societyMoney" };

        // Flags the client's happy path needs (the notes' checks.tsv): route -> members.
        static readonly Dictionary<string, object[]> Flags = new Dictionary<string, object[]>
        {
            ["game.playerHandler.getServerUserNum"] = new object[] { "isEnterGame", 1L },
            ["game.friendHandler.cancelChallenge"] = new object[] { "canCancel", 1L },
            ["game.matchHandler.getBuyCardList"] = new object[] { "freeRefreshNumber", 1L },
            ["game.matchHandler.refreshCardList"] = new object[] { "freeRefreshNumber", 1L },
            ["game.matchHandler.overMatch"] = new object[] { "isResulth", 1L },
            ["game.playerHandler.realNameCertify"] = new object[] { "isWait", 0L },
            ["game.playerHandler.getBindingIdentityState"] = new object[] { "isBindIdentity", 1L },
            ["game.playerHandler.getClubMatchInfo"] = new object[] { "isOpenMatch", 1L, "matchLevel", 1L, "matchCount", 1L,   // the first league (LeagueMatchesName 1), its first round,
                "enemyClubInfo", Seed.LeagueClub() },   // against the stand-in's opponent, with its lineup and cards
            ["game.societyMatchHandler.getSocietyMatchStatus"] = new object[] { "open", 1L },
            ["game.matchDetailResultHandler.getMatchDetailResultById"] = new object[] { "detailedResult", "{}" },
            ["game.superArenaHandler.getSuperArenaMatchDetailResultById"] = new object[] { "detailedResult", "{}" },
            ["game.tacticianHandler.getTacticianDetailResultById"] = new object[] { "detailedResult", "{}" },
            ["game.pkmatchHandler.getDetailResult"] = new object[] { "detailResult", "{}" },
            ["game.playerHandler.redeemCodeOpenState"] = new object[] { "redeemState", 1L },
            ["game.taskDailyHandler.getPayActivityState"] = new object[] { "activeThreeRecharge", 1L, "activeAccumulatedLevelDiamond", 1L, "activeAccumulatedLevelUp", 1L, "notifyLoginAward", 1L, "notifyCupMatchState", 1L,
                "pkMatchOpenState", 1L, "pkMatchLevel", 1L, "guildWorldBossOpenState", 1L },   // the first pay's offer (ThreeRecharge 1), the growth fund, the level-up awards, the login award, the KOF cup and PK match (from level 1) and the guild world boss on,
            ["game.paymentHandler.paymentForFirst"] = new object[] { "step", 1L },                           // at its first step
            ["game.settingHandler.redeemCodeOpenState"] = new object[] { "redeemState", 1L },
            ["game.playerHandler.getRedPointNotify"] = new object[] { "doubleDay", new JsonArray { 1L, 1L, 1L, 1L, 1L } },   // no mode's drops doubled
        };

        readonly StandIn s_;
        readonly Stack stack_;
        readonly Answers answers_;

        public ClubServer(StandIn s, Stack stack)
        {
            s_ = s;
            stack_ = stack;
            answers_ = new Answers(s);
        }

        PomeloServer Server { get { return stack_ == Stack.Kof ? s_.Kof : s_.Privora; } }

        public JsonObject Handle(Request r)
        {
            if (r.Route == "gate.gateHandler.queryEntry") return Server.Gate();
            JsonObject token = s_.Store.Token(r.Token);
            if (token == null) return PomeloServer.Error(Cdn.NotSignedIn);
            Schema schema = Schema.Game;
            var call = new Call { Stack = stack_, Route = r.Route, Message = r.Message, Account = (long)token["account"], Area = (long)token["area"], Connection = r.Connection };
            call.Club = s_.Store.Club(call.Account, stack_);
            JsonObject club = call.Club;
            var before = new Dictionary<string, string>();
            foreach (var kv in club) before[kv.Key] = kv.Value == null ? null : SimpleJson.SimpleJson.SerializeObject(kv.Value);

            // Request members named like club members are stored back, a list only in the place of a list of the same
            // kind (the card ids whose skill odds are set are not the club's cards).
            Dictionary<string, Type> clubMembers = ClubMembers();
            foreach (Type t in schema.Classes(stack_, r.Route))
                foreach (Member m in schema.Request(t))
                    if (clubMembers.TryGetValue(m.Name, out Type held) && (held == m.Type || !held.IsArray && !m.Type.IsArray) && !NotStored.Contains(m.Name) && r.Message.TryGetValue(m.Name, out object v) && v != null)
                        Store(club, m.Name, v);

            answers_.Answer(call);
            if (call.Error != 0)
            {
                // A refused request leaves the club as it was.
                club.Clear();
                foreach (var kv in before) club[kv.Key] = kv.Value == null ? null : SimpleJson.SimpleJson.DeserializeObject(kv.Value);
                return PomeloServer.Error(call.Error);
            }

            JsonObject reply = call.Whole;
            Dictionary<string, Type> members = schema.ReplyMembers(stack_, r.Route);
            if (reply == null)
            {
                reply = schema.DefaultReply(stack_, r.Route);
                foreach (string name in reply.Keys.ToArray())
                {
                    if (name == "serverCurrentTime") continue;
                    if (club.TryGetValue(name, out object v) || s_.Store.Lists.TryGetValue(name, out v))
                    {
                        object x = schema.Shape(v, members[name], 1);
                        if (x != null) reply[name] = x;
                    }
                }
                if (Flags.TryGetValue(r.Route, out object[] flags))
                    for (int i = 0; i < flags.Length; i += 2)
                        if (members.ContainsKey((string)flags[i])) reply[(string)flags[i]] = flags[i + 1];
            }
            foreach (var kv in call.Reply) reply[kv.Key] = kv.Value;

            // The club deltas that changed go back as the club's values.
            bool deltas = schema.HasDeltas(stack_, r.Route);
            foreach (var m in members)
            {
                if (!deltas || !schema.IsDelta(stack_, m.Key) || reply.ContainsKey(m.Key) || !club.TryGetValue(m.Key, out object v)) continue;
                before.TryGetValue(m.Key, out string old);
                string now = v == null ? null : SimpleJson.SimpleJson.SerializeObject(v);
                if (old != now)
                {
                    object x = schema.Shape(v, m.Value, 1);
                    if (x != null) reply[m.Key] = x;
                }
            }
            s_.Store.SaveClub(call.Account, stack_);
            return PomeloServer.Sealed(reply);
        }

        // A sent list of entities (cards) updates the club's entities of the same ids and adds none; any other
        // value replaces the club's.
        static void Store(JsonObject club, string name, object sent)
        {
            if (sent is JsonArray list && list.Count > 0 && list.All(x => x is JsonObject o && o.ContainsKey("id")) && club.TryGetValue(name, out object held) && held is JsonArray own)
            {
                foreach (JsonObject item in list)
                {
                    JsonObject mine = own.OfType<JsonObject>().FirstOrDefault(x => x.TryGetValue("id", out object id) && Equals(id, item["id"]));
                    if (mine != null)
                        foreach (var kv in item) mine[kv.Key] = kv.Value;
                }
                return;
            }
            club[name] = sent;
        }

        Dictionary<string, Type> clubMembers_;
        Dictionary<string, Type> ClubMembers()
        {
            return clubMembers_ ?? (clubMembers_ = Schema.Game.Response(Schema.Game.Club(stack_)).ToDictionary(m => m.Name, m => m.Type));
        }
    }
}
