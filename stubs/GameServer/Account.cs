// Stands in for the game's account server (gate + connector, sealed replies): accounts kept in the data folder,
// register (a taken name refused), login by name and password (a wrong password refused), visitor login by
// device id, SMS codes (made here, printed and returned as the client reads them) and phone login with them,
// password reset, real-name certification, the user agreement, saved-token check, signToken (the token the game
// servers know the player by, the account id and the game server's host and port), the account's clubs.
// Steam login answers as for a user not signed in to Steam; the advertising callbacks are only answered.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using SimpleJson;

namespace GameServer
{
    sealed class AccountServer
    {
        readonly StandIn s_;
        readonly Dictionary<string, string> smsCodes_ = new Dictionary<string, string>();

        public AccountServer(StandIn s) { s_ = s; }

        static string Str(JsonObject m, string name) { return m.TryGetValue(name, out object v) && v != null ? Convert.ToString(v).Trim() : ""; }

        static long Certified(JsonObject a) { return a.TryGetValue("certified", out object c) && c is bool b && b ? 1 : 0; }

        public JsonObject Handle(Request r)
        {
            if (r.Route == "gate.gateHandler.queryEntry") return s_.Account.Gate();
            JsonObject m = r.Message, reply = Schema.Game.DefaultReply(Stack.Account, r.Route);
            Store store = s_.Store;
            JsonObject a;
            switch (r.Route.Substring(r.Route.LastIndexOf('.') + 1))
            {
                case "registerAccount":
                    if (Str(m, "username") == "" || store.Account("name", Str(m, "username")) != null) return PomeloServer.Error(Cdn.NameTaken);
                    a = store.NewAccount("name", Str(m, "username"), "password", Str(m, "password"), "certified", false, "agreed", 0L);
                    reply["cuid"] = a["cuid"];
                    break;
                case "login":
                case "loginByUsernameAndPassword":
                    a = store.Account("name", Str(m, "uname"));
                    if (a == null || Str(a, "password") != Str(m, "upwd")) return PomeloServer.Error(Cdn.WrongPassword);
                    reply["cuid"] = a["cuid"];
                    reply["isBindIdentity"] = Certified(a);
                    break;
                case "visterLogin":
                    a = store.Account("device", Str(m, "userIMEI"));
                    reply["registerState"] = a == null ? 1L : 0L;
                    a = a ?? store.NewAccount("device", Str(m, "userIMEI"), "visitor", true, "agreed", 0L);
                    reply["cuid"] = a["cuid"];
                    break;
                case "sendSmscode":
                    {
                        string code = RandomNumberGenerator.GetInt32(100000, 1000000).ToString();
                        smsCodes_[Str(m, "phoneNumber")] = code;
                        s_.Log("SMS code for " + Str(m, "phoneNumber") + ": " + code);
                        reply["smscode"] = code;
                    }
                    break;
                case "loginByPhoneNumberAndSmscode":
                    if (!smsCodes_.TryGetValue(Str(m, "phoneNumber"), out string sent) || sent != Str(m, "smscode")) return PomeloServer.Error(Cdn.WrongSmsCode);
                    a = store.Account("phone", Str(m, "phoneNumber"));
                    reply["registerState"] = a == null ? 1L : 0L;
                    a = a ?? store.NewAccount("phone", Str(m, "phoneNumber"), "certified", false, "agreed", 0L);
                    reply["cuid"] = a["cuid"];
                    reply["isBindIdentity"] = Certified(a);
                    break;
                case "resetPasswrod":
                    if (!smsCodes_.TryGetValue(Str(m, "phoneNumber"), out string code2) || code2 != Str(m, "smscode")) return PomeloServer.Error(Cdn.WrongSmsCode);
                    a = store.Account("name", Str(m, "username"));
                    if (a == null) return PomeloServer.Error(Cdn.NoAccount);
                    a["password"] = Str(m, "password");
                    a["phone"] = Str(m, "phoneNumber");
                    store.SaveAccounts();
                    break;
                case "realNameCertify":
                    a = store.Account("cuid", Str(m, "cuid"));
                    if (a == null) return PomeloServer.Error(Cdn.NoAccount);
                    a["certified"] = true;
                    a["realName"] = Str(m, "realName");
                    a["idCard"] = Str(m, "idCard");
                    store.SaveAccounts();
                    reply["isWait"] = 0L;
                    break;
                case "userAgreement":
                    a = store.Account("cuid", Str(m, "cuid"));
                    if (a == null) return PomeloServer.Error(Cdn.NoAccount);
                    a["agreed"] = Schema.Long(m.TryGetValue("isSign", out object sign) ? sign : null) ?? 0;
                    store.SaveAccounts();
                    break;
                case "verifyToken":
                    {
                        JsonObject t = store.Token(Str(m, "token"));
                        a = t == null ? null : store.Account((long)t["account"]);
                        reply["resultCode"] = a == null ? 0L : 1L;
                        if (a == null) break;
                        reply["cuid"] = a["cuid"];
                        reply["isBindIdentity"] = Certified(a);
                    }
                    break;
                case "signToken":
                    {
                        a = store.Account("cuid", Str(m, "cuid"));
                        if (a == null) return PomeloServer.Error(Cdn.NoAccount);
                        long area = Schema.Long(m.TryGetValue("areaId", out object ar) ? ar : null) ?? 0;
                        long id = (long)a["id"];
                        reply["tk"] = store.NewToken(id, area);
                        reply["accountId"] = id;
                        reply["isSign"] = a["agreed"];
                        reply["gameServerIp"] = "127.0.0.1";
                        reply["gameServerPort"] = (area >= 30000 && area <= 40000 ? s_.Privora.Port : s_.Kof.Port).ToString();
                    }
                    break;
                case "checkSteamLogin":
                    reply["checkAccount"] = 0L;   // no one is signed in to Steam here
                    break;
                case "getServerUserInfo":
                    {
                        a = store.Account("cuid", Str(m, "cuid"));
                        var clubs = new JsonArray();
                        if (a != null)
                            foreach (Stack mode in new[] { Stack.Kof, Stack.Privora })
                                foreach (var (account, club) in store.Clubs(mode))
                                    if (account == (long)a["id"])
                                        clubs.Add(Schema.Game.Entity(Schema.Game.Named("CMAccountClub"), PomeloServer.Json("accountId", account,
                                            "areaId", (long)(mode == Stack.Kof ? Cdn.KofServerId : Cdn.PrivoraServerId), "clubId", club["id"],
                                            "clubName", club["name"], "level", club["level"], "vipLevel", club["vipLevel"], "badgeId", club["badgeId"], "borderId", club["borderId"])));
                        reply["accountClubs"] = clubs;
                    }
                    break;
            }
            return PomeloServer.Sealed(reply);
        }
    }
}
