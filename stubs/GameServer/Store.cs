// Stands in for the game servers' database: the accounts with their sign-in tokens (accounts.json), one club
// per account and mode (clubs/<account>.kof.json, clubs/<account>.privora.json) and the lists every club is
// shown (lists.json: guilds, chat, shop goods... under the names the replies give them), all JSON files in the
// stand-in's data folder. A new club is seeded from Seed; a stored club's coaches without a bonus get Seed's.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SimpleJson;

namespace GameServer
{
    public sealed class Store
    {
        readonly string dir_;
        readonly JsonObject accounts_;
        readonly Dictionary<string, JsonObject> clubs_ = new Dictionary<string, JsonObject>();
        public readonly JsonObject Lists;

        public Store(string dir)
        {
            dir_ = dir;
            Directory.CreateDirectory(Path.Combine(dir, "clubs"));
            accounts_ = Load("accounts.json") ?? PomeloServer.Json("next", 1L, "accounts", new JsonArray(), "tokens", new JsonObject());
            Lists = Load("lists.json") ?? Seed.Lists();
            Write("lists.json", Lists);
        }

        public string Folder { get { return dir_; } }

        public void SaveLists() { Write("lists.json", Lists); }

        JsonObject Load(string name)
        {
            string path = Path.Combine(dir_, name);
            return File.Exists(path) ? (JsonObject)SimpleJson.SimpleJson.DeserializeObject(File.ReadAllText(path)) : null;
        }

        // One write at a time: the servers' threads and a caller of the store's own (a test) may save the same file.
        void Write(string name, JsonObject o)
        {
            string path = Path.Combine(dir_, name);
            lock (this)
            {
                File.WriteAllText(path + ".new", o.ToString());
                File.Move(path + ".new", path, true);
            }
        }

        IEnumerable<JsonObject> Accounts { get { return ((JsonArray)accounts_["accounts"]).Cast<JsonObject>(); } }

        // The first account whose string field has the value (null: none).
        public JsonObject Account(string field, string value)
        {
            return string.IsNullOrEmpty(value) ? null : Accounts.FirstOrDefault(a => a.TryGetValue(field, out object v) && (v as string) == value);
        }

        public JsonObject Account(long id) { return Accounts.FirstOrDefault(a => (long)a["id"] == id); }

        public JsonObject NewAccount(params object[] fields)
        {
            long id = (long)accounts_["next"];
            accounts_["next"] = id + 1;
            JsonObject a = PomeloServer.Json(fields);
            a["id"] = id;
            a["cuid"] = "cuid" + id;
            ((JsonArray)accounts_["accounts"]).Add(a);
            SaveAccounts();
            return a;
        }

        public void SaveAccounts() { Write("accounts.json", accounts_); }

        // A sign-in token (signToken's tk): who it is and the server area it signed in to.
        public string NewToken(long account, long area)
        {
            string tk = Guid.NewGuid().ToString("N");
            ((JsonObject)accounts_["tokens"])[tk] = PomeloServer.Json("account", account, "area", area);
            SaveAccounts();
            return tk;
        }

        public JsonObject Token(string tk)
        {
            return tk != null && ((JsonObject)accounts_["tokens"]).TryGetValue(tk, out object t) ? (JsonObject)t : null;
        }

        static string Mode(Stack mode) { return mode == Stack.Kof ? "kof" : "privora"; }

        // The account's club of the mode, seeded the first time it is asked for.
        public JsonObject Club(long account, Stack mode)
        {
            string name = Path.Combine("clubs", account + "." + Mode(mode) + ".json");
            if (!clubs_.TryGetValue(name, out JsonObject club))
            {
                club = Load(name);
                if (club == null)
                {
                    club = mode == Stack.Kof ? Seed.KofClub(account) : Seed.PrivoraClub(account);
                    Write(name, club);
                }
                else Seed.CoachBonus(club);
                clubs_[name] = club;
            }
            return club;
        }

        public void SaveClub(long account, Stack mode)
        {
            string name = Path.Combine("clubs", account + "." + Mode(mode) + ".json");
            if (clubs_.TryGetValue(name, out JsonObject club)) Write(name, club);
        }

        // The mode's saved club with this club id, with its account (club null: none).
        public (long account, JsonObject club) ClubById(Stack mode, long id)
        {
            return Clubs(mode).FirstOrDefault(x => Schema.Long(x.club["id"]) == id);
        }

        // Every saved club of a mode, by account.
        public IEnumerable<(long account, JsonObject club)> Clubs(Stack mode)
        {
            foreach (string f in Directory.GetFiles(Path.Combine(dir_, "clubs"), "*." + Mode(mode) + ".json"))
            {
                string n = Path.GetFileName(f);
                if (long.TryParse(n.Substring(0, n.IndexOf('.')), out long account)) yield return (account, Club(account, mode));
            }
        }
    }
}
