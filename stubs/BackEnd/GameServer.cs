// Stand-in for the BackEnd game server, answered in-process: gamers, game-info rows per table,
// messages, device tokens and used coupons are kept in one JSON file, BackEndServer.json, under
// Application.persistentDataPath. Coupons are the operator's data: Coupons.csv in the same folder,
// one "code,uuid" line each. Receipt validation refuses unless a test says otherwise.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using LitJson;
using BackEnd.Util;
using UnityEngine;

namespace BackEnd
{
    internal static class GameServer
    {
        /// <summary>For tests only: receipts pass validation.</summary>
        internal static bool receiptsValid;
        /// <summary>For tests only: moves the server clock.</summary>
        internal static TimeSpan clockOffset;

        static readonly object sync = new object();
        static JsonData db;
        static string loadedFrom;
        static DateTime loadedWrite;
        static DateTime lastInDate;
        static string FilePath => Path.Combine(Application.persistentDataPath, "BackEndServer.json");

        internal static (int status, string body) Handle(string method, string url, SortedList parameters, string token)
        {
            lock (sync)
            {
                Load();
                string path = url.Split('?')[0];
                string query = url.Contains("?") ? url.Substring(url.IndexOf('?') + 1) : "";
                JsonData gamer = db["gamers"].Cast<JsonData>().FirstOrDefault(g => token != "" && g["token"].ToString() == token);
                string Param(string key) => parameters != null && parameters.Contains(key) ? Convert.ToString(parameters[key], CultureInfo.InvariantCulture) : "";

                if (method == "POST" && path == URLS.SIGN_UP) return SignUp(Param("customId"), Param("customPassword"));
                if (method == "POST" && path == URLS.LOGIN) return Login(Param("customId"), Param("customPassword"));
                if (method == "GET" && path == URLS.SERVER_TIME)
                    return Reply(200, Obj("utcTime", new JsonData(DateTime.UtcNow.Add(clockOffset).ToString("yyyy-MM-ddTHH:mm:ss.fffZ"))));
                if (gamer == null) return Reply(401, Obj("message", new JsonData("bad token: log in first")));
                string me = gamer["inDate"].ToString();

                if (method == "PUT" && path == URLS.DEVICE_TOKEN) { db["tokens"][me] = new JsonData(Param("token")); return Save(204, ""); }
                if (method == "GET" && path == URLS.TABLE_LIST)
                    return Reply(200, Obj("tables", Arr(db["tables"].Keys.Select(k => new JsonData(k)))));
                if (method == "GET" && path.StartsWith(URLS.PUBLIC_CONTENTS))
                {
                    int limit = query.StartsWith("limit=") ? int.Parse(query.Substring(6)) : 10;
                    return Reply(200, Obj("rows", Arr(Table(path.Substring(URLS.PUBLIC_CONTENTS.Length)).Cast<JsonData>().Reverse().Take(limit))));
                }
                if (path.StartsWith(URLS.GAME_INFO))
                {
                    string[] parts = path.Substring(URLS.GAME_INFO.Length).Split('/');
                    if (method == "POST" && parts.Length == 1) return Insert(parts[0], parameters, me);
                    if (method == "GET" && parts.Length == 2)
                    {
                        JsonData row = Table(parts[0]).Cast<JsonData>().FirstOrDefault(r => r["inDate"]["S"].ToString() == parts[1]);
                        return row == null ? NotFound("row") : Reply(200, Obj("row", Arr(new[] { row })));
                    }
                }
                if (method == "GET" && path == URLS.COUPON_LIST)
                    return Reply(200, Obj("rows", Arr(Coupons().Values.Distinct().Select(u => Obj("uuid", new JsonData(u))))));
                if (method == "POST" && path.StartsWith(URLS.USE_COUPON)) return UseCoupon(path.Substring(URLS.USE_COUPON.Length), me);
                if (method == "POST" && path == URLS.GOOGLE_RECEIPT)
                    return receiptsValid ? Reply(200, Obj("message", new JsonData("valid receipt"))) : Reply(400, Obj("message", new JsonData("invalid receipt")));
                if (method == "GET" && path.StartsWith(URLS.GET_INDATES_BY_NICKNAME))
                {
                    string nick = path.Substring(URLS.GET_INDATES_BY_NICKNAME.Length);
                    var found = db["gamers"].Cast<JsonData>().Where(g => g["nickname"] != null && g["nickname"].ToString() == nick).ToList();
                    return found.Count == 0 ? NotFound("nickname") : Reply(200, Obj("rows", Arr(found.Select(g => Obj("inDate", S(g["inDate"].ToString()))))));
                }
                if (path.StartsWith("/v1/social/message")) return Messages(method, path, Param("receiverInDate"), Param("content"), me);
                return NotFound("api");
            }
        }

        static (int, string) SignUp(string id, string password)
        {
            if (id == "" || password == "") return Reply(400, Obj("message", new JsonData("customId and customPassword are required")));
            if (Gamer(id) != null) return Reply(409, Obj("message", new JsonData("Duplicated customId")));
            JsonData g = Obj("id", new JsonData(id));
            g["password"] = new JsonData(password);
            g["inDate"] = new JsonData(NewInDate());
            g["nickname"] = null;
            g["token"] = new JsonData("");
            db["gamers"].Add(g);
            return Tokens(201, g);
        }

        static (int, string) Login(string id, string password)
        {
            JsonData g = Gamer(id);
            if (g == null) return Reply(401, Obj("message", new JsonData("bad customId")));
            if (g["password"].ToString() != password) return Reply(401, Obj("message", new JsonData("bad customPassword")));
            return Tokens(200, g);
        }

        static (int, string) Tokens(int status, JsonData g)
        {
            g["token"] = new JsonData(Guid.NewGuid().ToString("N"));
            JsonData reply = Obj("access_token", g["token"]);
            // The refresh token is made but never kept, so nothing here can renew a session with
            // it, while the BackEnd service accepts its refresh token to issue new tokens.
            reply["refresh_token"] = new JsonData(Guid.NewGuid().ToString("N"));
            return Save(status, Json(reply));
        }

        static (int, string) Insert(string table, SortedList parameters, string me)
        {
            var row = new JsonData();
            row.SetJsonType(JsonType.Object);
            if (parameters != null)
                foreach (DictionaryEntry e in parameters) row[(string)e.Key] = Typed(e.Value);
            string inDate = NewInDate();
            row["inDate"] = S(inDate);
            row["owner_inDate"] = S(me);
            if (!((IDictionary)db["tables"]).Contains(table)) db["tables"][table] = Arr(new JsonData[0]);
            db["tables"][table].Add(row);
            return Save(200, Json(Obj("inDate", new JsonData(inDate))));
        }

        static (int, string) UseCoupon(string code, string me)
        {
            if (!Coupons().TryGetValue(code, out string uuid)) return NotFound("coupon");
            string used = me + ":" + code;
            if (db["usedCoupons"].Cast<JsonData>().Any(u => u.ToString() == used))
                return Reply(412, Obj("message", new JsonData("already used coupon")));
            db["usedCoupons"].Add(new JsonData(used));
            return Save(200, Json(Obj("uuid", new JsonData(uuid))));
        }

        static (int, string) Messages(string method, string path, string receiver, string content, string me)
        {
            JsonData all = db["messages"];
            if (method == "POST" && path == URLS.SEND_MESSAGE)
            {
                if (!db["gamers"].Cast<JsonData>().Any(g => g["inDate"].ToString() == receiver)) return NotFound("receiver");
                JsonData m = Obj("inDate", S(NewInDate()));
                m["sender"] = S(me); m["receiver"] = S(receiver); m["content"] = S(content);
                m["senderDeleted"] = new JsonData(false); m["receiverDeleted"] = new JsonData(false);
                all.Add(m);
                return Save(200, Json(Obj("inDate", m["inDate"]["S"])));
            }
            bool received = path.StartsWith(URLS.GET_RECEIVED_MESSAGE_LIST);
            string side = received ? "receiver" : "sender";
            var mine = all.Cast<JsonData>().Where(m => m[side]["S"].ToString() == me && !(bool)m[side + "Deleted"]).ToList();
            string listUrl = received ? URLS.GET_RECEIVED_MESSAGE_LIST : URLS.GET_SENT_MESSAGE_LIST;
            if (method == "GET" && path == listUrl) return Reply(200, Obj("rows", Arr(mine.AsEnumerable().Reverse().Select(Shown))));
            string id = path.Substring(listUrl.Length + 1);
            JsonData one = mine.FirstOrDefault(m => m["inDate"]["S"].ToString() == id);
            if (one == null) return NotFound("message");
            if (method == "GET") return Reply(200, Obj("row", Shown(one)));
            one[side + "Deleted"] = new JsonData(true);
            return Save(204, "");
        }

        static JsonData Shown(JsonData m)
        {
            JsonData r = Obj("inDate", m["inDate"]);
            foreach (string k in new[] { "sender", "receiver", "content" }) r[k] = m[k];
            return r;
        }

        static JsonData Typed(object v)
        {
            switch (v)
            {
                case string s: return S(s);
                case bool b: return Obj("BOOL", new JsonData(b));
                case int _: case long _: case double _: case float _:
                    return Obj("N", new JsonData(Convert.ToString(v, CultureInfo.InvariantCulture)));
                // Any other value, such as a list or a dictionary, is kept as a string of its JSON
                // text, whereas the BackEnd server gives such columns back as nested typed values,
                // "L" for lists and "M" for maps.
                default: return S(JsonMapper.ToJson(v));
            }
        }

        static Dictionary<string, string> Coupons()
        {
            string file = Path.Combine(Application.persistentDataPath, "Coupons.csv");
            return !File.Exists(file) ? new Dictionary<string, string>() : File.ReadAllLines(file)
                .Select(l => l.Split(',')).Where(p => p.Length == 2).ToDictionary(p => p[0].Trim(), p => p[1].Trim());
        }

        static JsonData Gamer(string id) => db["gamers"].Cast<JsonData>().FirstOrDefault(g => g["id"].ToString() == id);
        static IList Table(string name) => ((IDictionary)db["tables"]).Contains(name) ? (IList)db["tables"][name] : new List<JsonData>();

        static string NewInDate()
        {
            DateTime now = DateTime.UtcNow.Add(clockOffset);
            if (now <= lastInDate) now = lastInDate.AddMilliseconds(1);
            lastInDate = now;
            return now.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
        }

        static JsonData S(string s) => Obj("S", new JsonData(s));
        static JsonData Obj(string key, JsonData value)
        {
            var d = new JsonData();
            d.SetJsonType(JsonType.Object);
            d[key] = value;
            return d;
        }
        static JsonData Arr(IEnumerable<JsonData> items)
        {
            var d = new JsonData();
            d.SetJsonType(JsonType.Array);
            foreach (JsonData i in items) d.Add(i);
            return d;
        }
        static (int, string) Reply(int status, JsonData body) => (status, Json(body));
        /// <summary>JSON of the data as it is now (JsonData.ToJson keeps an old text once nested values change).</summary>
        internal static string Json(JsonData d)
        {
            var w = new JsonWriter();
            d.ToJson(w);
            return w.ToString();
        }
        static (int, string) NotFound(string what) => Reply(404, Obj("message", new JsonData(what + " not found")));

        static (int, string) Save(int status, string body)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            // Written beside and swapped in whole, so a reader never sees half a file.
            File.WriteAllText(FilePath + ".tmp", Json(db));
            if (File.Exists(FilePath)) File.Replace(FilePath + ".tmp", FilePath, null);
            else File.Move(FilePath + ".tmp", FilePath);
            loadedWrite = File.GetLastWriteTimeUtc(FilePath);
            return (status, body);
        }

        static void Load()
        {
            // The file is read again when another hand (the operator, another process) changed it.
            DateTime written = File.Exists(FilePath) ? File.GetLastWriteTimeUtc(FilePath) : DateTime.MinValue;
            if (db != null && loadedFrom == FilePath && written == loadedWrite) return;
            loadedFrom = FilePath;
            loadedWrite = written;
            db = File.Exists(FilePath) ? JsonMapper.ToObject(File.ReadAllText(FilePath)) : Obj("gamers", Arr(new JsonData[0]));
            foreach (string list in new[] { "gamers", "messages", "usedCoupons" })
                if (!((IDictionary)db).Contains(list)) db[list] = Arr(new JsonData[0]);
            foreach (string map in new[] { "tables", "tokens" })
                if (!((IDictionary)db).Contains(map)) db[map] = Obj("_", null);
            ((IDictionary)db["tables"]).Remove("_");
            ((IDictionary)db["tokens"]).Remove("_");
        }
    }
}
