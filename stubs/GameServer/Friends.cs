// Stands in for the game servers' friends, as far as the client's friend boards and club cards need them. Each club
// keeps in its club file its friends (friendIds) and the clubs that asked to be its friends (friendApplyIds), by club
// id. An application is kept at the club asked; agreeing makes both clubs friends and drops the applications between
// them, refusing drops them, and a removal ends the friendship on both sides. The lists answer as rows of the
// client's reply classes, filled from the clubs of the store; the mode's other named clubs that are not yet friends
// are recommended, and a search finds the mode's clubs by name. Whether a club is a friend: KOF isFriend answers 0
// for a friend (the card hides its add on 0), PRIVORA's visiting card 1 (it shows its add on 0).
using System.Collections.Generic;
using System.Linq;
using SimpleJson;

namespace GameServer
{
    sealed class Friends
    {
        const string FriendIds = "friendIds", ApplyIds = "friendApplyIds";

        readonly StandIn s_;

        public Friends(StandIn s) { s_ = s; }

        public void Answer(Call c)
        {
            long own = c.ClubInt("id");
            switch (c.Route)
            {
                case "game.friendHandler.addFriendApply":
                    {
                        // The club asked keeps the application, once; a club the store does not hold is refused.
                        JsonObject asked = Club(c, c.Int("applyClubId"));
                        if (asked == null) { c.Error = 500; return; }
                        if (!Ids(asked, ApplyIds).Contains(own)) ((JsonArray)asked[ApplyIds]).Add(own);
                        Save(c, asked);
                    }
                    break;
                case "game.friendHandler.agreeFriendApply":
                case "game.friendHandler.agreeAllFriendApply":
                    foreach (long id in Asked(c))
                    {
                        JsonObject other = Club(c, id);
                        if (other == null) continue;
                        Drop(c.Club, ApplyIds, id);
                        Drop(other, ApplyIds, own);
                        if (!Ids(c.Club, FriendIds).Contains(id)) ((JsonArray)c.Club[FriendIds]).Add(id);
                        if (!Ids(other, FriendIds).Contains(own)) ((JsonArray)other[FriendIds]).Add(own);
                        Save(c, other);
                    }
                    break;
                case "game.friendHandler.rejectFriendApply":
                case "game.friendHandler.rejectAllFriendApply":
                    foreach (long id in Asked(c)) Drop(c.Club, ApplyIds, id);
                    break;
                case "game.friendHandler.removeFriend":
                    {
                        Drop(c.Club, FriendIds, c.Int("friendId"));
                        JsonObject other = Club(c, c.Int("friendId"));
                        if (other != null) { Drop(other, FriendIds, own); Save(c, other); }
                    }
                    break;
                case "game.friendHandler.getFriends":
                    Guilds.Set(c, "friends", Rows(c, Ids(c.Club, FriendIds)));
                    break;
                case "game.friendHandler.getFriendsApply":
                    Guilds.Set(c, "friendsApply", Rows(c, Ids(c.Club, ApplyIds)));
                    break;
                case "game.friendHandler.getRecommendFriend":
                    {
                        // KOF recommendfriends, PRIVORA recommendClubs.
                        var rows = Rows(c, s_.Store.Clubs(c.Stack).Select(x => Schema.Long(x.club["id"]) ?? 0)
                            .Where(id => id != own && !Ids(c.Club, FriendIds).Contains(id)));
                        Guilds.Set(c, "recommendfriends", rows);
                        Guilds.Set(c, "recommendClubs", rows);
                    }
                    break;
                case "game.friendHandler.searchFriend":
                    {
                        // KOF searchFriends, PRIVORA searchFriend: the clubs of that name.
                        string name = c.Str("friendName").Trim();
                        var rows = Rows(c, s_.Store.Clubs(c.Stack).Where(x => (string)x.club["name"] == name).Select(x => Schema.Long(x.club["id"]) ?? 0));
                        Guilds.Set(c, "searchFriends", rows);
                        Guilds.Set(c, "searchFriend", rows);
                    }
                    break;
                case "game.friendHandler.isFriend":
                    c.Reply["result"] = Ids(c.Club, FriendIds).Contains(c.Int("friendClubId")) ? 0L : 1L;
                    break;
                case "game.playerHandler.getVisitingCard":
                    if (c.Reply.TryGetValue("vistingCard", out object card) && card is JsonObject vc)
                        vc["isFriend"] = Ids(c.Club, FriendIds).Contains(c.Int("visitedClubId")) ? 1L : 0L;
                    break;
            }
        }

        // The club ids a request names: one (applyClubId) or several (clubIds).
        static IEnumerable<long> Asked(Call c)
        {
            if (!(c.Message.TryGetValue("clubIds", out object ids) && ids is JsonArray a)) return new[] { c.Int("applyClubId") };
            return a.Select(x => Schema.Long(x) ?? 0).ToList();
        }

        // The club of the mode with this id among the clubs of the store (null: none).
        JsonObject Club(Call c, long id)
        {
            return s_.Store.ClubById(c.Stack, id).club;
        }

        void Save(Call c, JsonObject club) { s_.Store.SaveClub(Schema.Long(club["id"]) ?? 0, c.Stack); }

        // A club's list of club ids (made empty the first time).
        static List<long> Ids(JsonObject club, string list)
        {
            if (!(club.TryGetValue(list, out object l) && l is JsonArray a)) club[list] = a = new JsonArray();
            return a.Select(x => Schema.Long(x) ?? 0).ToList();
        }

        static void Drop(JsonObject club, string list, long id)
        {
            Ids(club, list);
            ((JsonArray)club[list]).RemoveAll(x => Schema.Long(x) == id);
        }

        // The clubs as the friend rows name them (KOF AsyncFriend; PRIVORA PRIVORAAsyncFriend, PRIVORAApplyFriend).
        JsonArray Rows(Call c, IEnumerable<long> ids)
        {
            var rows = new JsonArray();
            foreach (long id in ids)
            {
                JsonObject club = Club(c, id);
                if (club == null || (string)club["name"] == "") continue;
                var row = new JsonObject { ["friendClubId"] = id, ["applyClubId"] = id, ["clubName"] = club["name"] };
                foreach (string k in new[] { "badgeId", "borderId", "jerseyId", "vipLevel" })
                    if (club.TryGetValue(k, out object v)) row[k] = v;
                row["clubLevel"] = club.TryGetValue("level", out object level) ? level : 1L;
                rows.Add(row);
            }
            return rows;
        }
    }
}
