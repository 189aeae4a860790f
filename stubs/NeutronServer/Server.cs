// Stands in for the Neutron game server: players, currencies, inventory, purchases, scores and messages kept in memory, served over HTTP on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using LitJson;

namespace NeutronServer
{
    /// <summary>
    /// Every route is a POST of a json object; the answer is {"success":true,"data":{...}} or
    /// {"success":false,"error":{"ErrorStatus","ErrorMessage", flag:true}}. A login answers with the uid and
    /// access-token headers, which the other player routes require.
    /// </summary>
    public class Server
    {
        const int PageSize = 10;
        const string NotValid = "!a@45Wrtkni8*03#!)!!bsd3k4k7LS_4"; // NeutronBackend.StatusString.NotValid
        static readonly string[] InfoKeys = { "Currency2", "Currency3", "Kills", "Deaths", "Wins", "Games", "Score1", "Score2" };

        public class Message { public string ID, From, Title, Text; public bool Read; }
        class Player
        {
            public string ID, Secret, UserName, DisplayName, Email, Salt, PasswordHash;
            public Dictionary<string, int> Balances = new(), Locks = new(), Info = new();
            public List<Item> Items = new();
            public List<Message> Messages = new();
        }
        class Item { public string ID, Key, InstanceData, Lock; }
        class Score { public Player Player; public int Value; public string Data; }
        class Definition { public string Key, Name; public int Initial, Max; }
        class Purchase { public string Key, Name, GoogleID, IosID; public Dictionary<string, int> Costs, Rewards; }
        class Fail : Exception
        {
            public int Status; public string Flag;
            public Fail(int status, string flag, string message) : base(message) { Status = status; Flag = flag; }
        }

        readonly HttpListener listener = new HttpListener();
        readonly object gate = new object();
        readonly Dictionary<string, Func<JsonData, JsonData>> routes;
        readonly Dictionary<string, Player> players = new();
        readonly Dictionary<string, Player> sessions = new();
        readonly HashSet<string> endedSessions = new();
        readonly Dictionary<string, List<Score>> leaderboards = new();
        readonly List<Definition> currencies = new(), items = new();
        readonly List<Purchase> virtualPurchases = new(), realMoneyPurchases = new();
        readonly Dictionary<string, string> answerHeaders = new();
        string uid, token;
        int next;

        /// <summary>Leaderboard that the near and top ranking read.</summary>
        public string RankingKey = "main";
        /// <summary>Optional: turn an encrypted request body into json, and json into an encrypted answer.</summary>
        public Func<string, string> RequestDecoder, ResponseEncoder;
        /// <summary>Special messages the players sent to the game.</summary>
        public readonly List<Message> SpecialMessages = new();
        public int Port { get; }
        public string Url => "http://127.0.0.1:" + Port;

        public Server(int port)
        {
            Port = port;
            listener.Prefixes.Add(Url + "/");
            routes = new Dictionary<string, Func<JsonData, JsonData>>
            {
                ["/player/create"] = CreatePlayer,
                ["/player/loginusingemail"] = b => LogIn(players.Values.FirstOrDefault(p => p.Email == Str(b, "Email")), Str(b, "Password")),
                ["/player/loginusingusername"] = b => LogIn(players.Values.FirstOrDefault(p => p.UserName == Str(b, "UserName")), Str(b, "Password")),
                ["/player/loginusingneutronid"] = b =>
                {
                    players.TryGetValue(Str(b, "NeutronID") ?? "", out Player p);
                    if (p == null || p.Secret != Str(b, "NeutronSecret")) throw new Fail(401, "InvalidCredentials", "Wrong NeutronID or secret.");
                    return StartSession(p);
                },
                ["/player/logout"] = b =>
                {
                    if (token == null || !sessions.TryGetValue(token, out Player p) || p.ID != uid) throw Invalid("No session to log out.");
                    sessions.Remove(token);
                    endedSessions.Add(token);
                    return Obj();
                },
                ["/player/changeemail"] = b =>
                {
                    Player p = CheckPassword(Me(), Str(b, "Password"));
                    string email = Str(b, "NewEmail");
                    if (string.IsNullOrEmpty(email)) throw Invalid("NewEmail is required.");
                    if (players.Values.Any(o => o != p && o.Email == email)) throw new Fail(409, "EmailTaken", "Email already in use.");
                    p.Email = email;
                    return Obj("NewEmail", email);
                },
                ["/player/changepassword"] = b =>
                {
                    Player p = CheckPassword(Me(), Str(b, "OldPassword"));
                    if (string.IsNullOrEmpty(Str(b, "NewPassword"))) throw Invalid("NewPassword is required.");
                    SetPassword(p, Str(b, "NewPassword"));
                    return Obj();
                },
                ["/player/resetpassword"] = b =>
                {
                    if (!players.Values.Any(p => p.Email == Str(b, "Email"))) throw new Fail(404, "NotFound", "No player with this email.");
                    return Obj();
                },
                ["/currency/getbalance"] = b =>
                {
                    Player p = Me();
                    JsonData keys = Get(b, "Keys");
                    IEnumerable<string> wanted = keys != null && keys.IsArray && keys.Count > 0
                        ? Enumerable.Range(0, keys.Count).Select(i => keys[i].IsString ? (string)keys[i] : null) : currencies.Select(c => c.Key);
                    return Obj("Balances", Arr(wanted.Select(k => currencies.FirstOrDefault(c => c.Key == k) ?? throw Invalid("No currency " + k + "."))
                        .Select(c => Obj("Key", c.Key, "Name", c.Name, "Amount", Amount(p, c), "WriteLock", Lock(p, c.Key)))));
                },
                ["/currency/setbalance"] = b => ChangeBalance(b, false),
                ["/currency/add"] = b => ChangeBalance(b, true),
                ["/inventory/get"] = b => Obj("Items", Arr(Me().Items.Select(i => Obj("ItemID", i.ID, "Key", i.Key, "Name", ItemDefinition(i.Key).Name,
                    "InstanceData", i.InstanceData, "WriteLock", i.Lock)))),
                ["/inventory/additem"] = b =>
                {
                    Player p = Me();
                    Definition d = items.FirstOrDefault(x => x.Key == Str(b, "Key")) ?? throw new Fail(404, "InventoryItemNotFound", "No item " + Str(b, "Key") + ".");
                    string id = Str(b, "ItemID");
                    if (id != null && players.Values.Any(o => o.Items.Any(i => i.ID == id))) throw new Fail(409, "InventoryItemExists", "Item " + id + " exists.");
                    Item item = AddItem(p, d.Key, id, Str(b, "InstanceData"));
                    return Obj("ItemID", item.ID, "WriteLock", item.Lock);
                },
                ["/inventory/removeitem"] = b =>
                {
                    Player p = Me();
                    string id = Str(b, "ItemID"), key = Str(b, "Key"), writeLock = Str(b, "WriteLock");
                    Item item = p.Items.FirstOrDefault(i => id != null ? i.ID == id : i.Key == key) ?? throw new Fail(404, "InventoryItemNotFound", "No such item in the inventory.");
                    if (writeLock != null && writeLock != item.Lock) throw new Fail(409, "InventoryWriteConflict", "The item changed since it was read.");
                    p.Items.Remove(item);
                    return Obj();
                },
                ["/purchase/makevirtual"] = b =>
                {
                    Player p = Me();
                    Purchase v = virtualPurchases.FirstOrDefault(x => x.Key == Str(b, "Key")) ?? throw new Fail(404, "PurchaseItemNotFound", "No purchase " + Str(b, "Key") + ".");
                    foreach (KeyValuePair<string, int> cost in v.Costs)
                        if (Count(p, cost.Key) < cost.Value) throw new Fail(400, "PurchaseCostsNotMet", "Not enough " + cost.Key + ".");
                    return Obj("Costs", Exchange(p, v.Costs, -1), "Rewards", Exchange(p, v.Rewards, 1));
                },
                ["/iap/redeemapple"] = b => Iap(b, true),
                ["/iap/redeemgoogle"] = b => Iap(b, true),
                ["/iap/validateapple"] = b => Iap(b, false),
                ["/iap/validategoogle"] = b => Iap(b, false),
                ["/definition/getrealmoneypurchase"] = b => Definitions(b, realMoneyPurchases, v => Obj("Key", v.Key, "Name", v.Name,
                    "GoogleID", v.GoogleID, "IosID", v.IosID, "Rewards", ExchangeDefinition(v.Rewards))),
                ["/definition/getvirtualpurchase"] = b => Definitions(b, virtualPurchases, v => Obj("Key", v.Key, "Name", v.Name,
                    "Costs", ExchangeDefinition(v.Costs), "Rewards", ExchangeDefinition(v.Rewards))),
                ["/score/add"] = b =>
                {
                    Player p = Me();
                    string key = Str(b, "Key");
                    if (key == null) throw Invalid("Key is required.");
                    if (!leaderboards.TryGetValue(key, out List<Score> board)) leaderboards[key] = board = new List<Score>();
                    Score s = board.FirstOrDefault(x => x.Player == p);
                    if (s == null) board.Add(s = new Score { Player = p, Value = int.MinValue });
                    int score = Int(b, "Score");
                    if (score > s.Value)
                    {
                        board.Remove(s);
                        s.Value = score;
                        s.Data = Str(b, "Data");
                        board.Insert(board.Count(x => x.Value >= score), s);
                    }
                    return Obj("Score", s.Value, "Rank", board.IndexOf(s) + 1);
                },
                ["/score/get"] = b =>
                {
                    Player p = Me();
                    List<Score> board = Board(Str(b, "Key"));
                    Score s = board.FirstOrDefault(x => x.Player == p) ?? throw new Fail(404, "LeaderboardScoreCouldNotBeFound", "No score on this leaderboard yet.");
                    return Obj("Score", s.Value, "Rank", board.IndexOf(s) + 1, "Data", s.Data);
                },
                ["/score/getall"] = b =>
                {
                    Me();
                    List<Score> board = Board(Str(b, "Key"));
                    return Obj("Scores", Arr(Page(board, Int(b, "Page")).Select(s => ScoreJson(board, s))));
                },
                ["/ranking/gettopranking"] = b =>
                {
                    Me();
                    return Obj("Ranking", Arr(Ranking.Take(PageSize).Select(s => ScoreJson(Ranking, s))));
                },
                ["/ranking/getnearranking"] = b =>
                {
                    Me();
                    int page = Int(b, "RankPage"), position = Int(b, "RankPosition");
                    if (page < 0 || position < 0 || position >= PageSize) throw Invalid("No such rank.");
                    int at = page * PageSize + position, from = Math.Max(0, at - PageSize / 2);
                    return Obj("Ranking", Arr(Ranking.Skip(from).Take(at + PageSize / 2 + 1 - from).Select(s => ScoreJson(Ranking, s))));
                },
                ["/message/send"] = b =>
                {
                    Player p = Me();
                    if (!players.TryGetValue(Str(b, "To") ?? "", out Player to)) throw new Fail(404, "PlayerNotFound", "No player " + Str(b, "To") + ".");
                    Message m = NewMessage(p, b);
                    to.Messages.Add(m);
                    return Obj("MessageID", m.ID);
                },
                ["/message/getall"] = b =>
                {
                    List<Message> list = Page(Me().Messages.Where(m => !Bool(b, "UnreadOnly") || !m.Read), Int(b, "Page")).ToList();
                    JsonData answer = Obj("Messages", Arr(list.Select(m => Obj("MessageID", m.ID, "From", m.From, "Title", m.Title, "Text", m.Text, "Read", m.Read))));
                    if (Bool(b, "MarkAsRead")) list.ForEach(m => m.Read = true);
                    return answer;
                },
                ["/message/markasread"] = b =>
                {
                    MyMessage(b).Read = true;
                    return Obj();
                },
                ["/message/delete"] = b =>
                {
                    Me().Messages.Remove(MyMessage(b));
                    return Obj();
                },
                ["/message/sendspecial"] = b =>
                {
                    Message m = NewMessage(Me(), b);
                    SpecialMessages.Add(m);
                    return Obj("MessageID", m.ID);
                },
                ["/additionalplayerinfo/getadditionalplayerinfo"] = b =>
                {
                    Player me = Me();
                    if (!players.TryGetValue(Str(b, "NeutronID") ?? me.ID, out Player p)) throw Invalid("No player " + Str(b, "NeutronID") + ".");
                    return Info(p);
                },
                ["/additionalplayerinfo/updateadditionalplayerinfo"] = b =>
                {
                    Player p = Me();
                    if ((Str(b, "NeutronID") ?? p.ID) != p.ID) throw Invalid("Only one's own info can be updated.");
                    foreach (string key in InfoKeys) p.Info[key] = Int(b, key);
                    return Info(p);
                },
            };
        }

        /// <summary>A loopback port that nothing listens on now.</summary>
        public static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); } catch (Exception) { return; }
                    try { Handle(context); } catch (Exception) { }
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop() => listener.Close();

        public void DefineCurrency(string key, string name, int initial, int max)
        {
            lock (gate) currencies.Add(new Definition { Key = key, Name = name, Initial = initial, Max = max });
        }

        public void DefineItem(string key, string name)
        {
            lock (gate) items.Add(new Definition { Key = key, Name = name });
        }

        /// <summary>Costs and rewards map currency or item keys to amounts.</summary>
        public void DefineVirtualPurchase(string key, string name, Dictionary<string, int> costs, Dictionary<string, int> rewards)
        {
            lock (gate) virtualPurchases.Add(new Purchase { Key = key, Name = name, Costs = costs, Rewards = rewards });
        }

        public void DefineRealMoneyPurchase(string key, string name, string googleID, string iosID, Dictionary<string, int> rewards)
        {
            lock (gate) realMoneyPurchases.Add(new Purchase { Key = key, Name = name, GoogleID = googleID, IosID = iosID, Costs = new(), Rewards = rewards });
        }

        void Handle(HttpListenerContext context)
        {
            int status = 200;
            string text;
            lock (gate)
            {
                uid = context.Request.Headers["uid"];
                token = context.Request.Headers["access-token"];
                answerHeaders.Clear();
                JsonData body = null;
                try
                {
                    string raw = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    body = JsonMapper.ToObject(RequestDecoder != null ? RequestDecoder(raw) : raw);
                }
                catch (Exception) { }

                if (!routes.TryGetValue(context.Request.Url.AbsolutePath, out Func<JsonData, JsonData> route)) { status = 404; text = "No route " + context.Request.Url.AbsolutePath; }
                else if (context.Request.HttpMethod != "POST") { status = 405; text = "Only POST is served."; }
                else if (body == null || !body.IsObject) { status = 400; text = "The body is not a json object."; }
                else
                {
                    JsonData answer;
                    try { answer = Obj("success", true, "data", route(body)); }
                    catch (Fail f) { answer = Obj("success", false, "error", Obj("ErrorStatus", f.Status, "ErrorMessage", f.Message, f.Flag, true)); }
                    text = answer.ToJson();
                    if (ResponseEncoder != null) text = ResponseEncoder(text);
                }
            }

            foreach (KeyValuePair<string, string> header in answerHeaders) context.Response.Headers[header.Key] = header.Value;
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            context.Response.StatusCode = status;
            context.Response.ContentType = status == 200 ? "application/json" : "text/plain";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        JsonData CreatePlayer(JsonData b)
        {
            string userName = Str(b, "UserName"), email = Str(b, "Email"), password = Str(b, "Password");
            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password)) throw Invalid("UserName, Email and Password are required.");
            if (players.Values.Any(p => p.Email == email)) throw new Fail(409, "EmailTaken", "Email already in use.");
            if (players.Values.Any(p => p.UserName == userName)) throw new Fail(409, "UserNameTaken", "User name already in use.");
            Player player = new Player { ID = NewID("N"), UserName = userName, DisplayName = Str(b, "DisplayName") ?? userName, Email = email };
            SetPassword(player, password);
            players[player.ID] = player;
            return StartSession(player);
        }

        JsonData LogIn(Player p, string password)
        {
            if (p == null) throw new Fail(401, "InvalidCredentials", "Wrong credentials.");
            return StartSession(CheckPassword(p, password));
        }

        // Each login gives a new secret and a new session token.
        JsonData StartSession(Player p)
        {
            p.Secret = RandomToken();
            string newToken = RandomToken();
            sessions[newToken] = p;
            answerHeaders["uid"] = p.ID;
            answerHeaders["access-token"] = newToken;
            return Obj("NeutronID", p.ID, "NeutronSecret", p.Secret);
        }

        // The player of the session in the request headers.
        Player Me()
        {
            if (token == null || !sessions.TryGetValue(token, out Player p) || p.ID != uid)
                throw new Fail(401, token != null && endedSessions.Contains(token) ? "ExpiredConnectAccessToken" : "InvalidConnectAccessToken", "No valid session.");
            return p;
        }

        static Player CheckPassword(Player p, string password) =>
            p.PasswordHash == Hash(p.Salt + password) ? p : throw new Fail(401, "InvalidCredentials", "Wrong password.");

        void SetPassword(Player p, string password)
        {
            p.Salt = RandomToken();
            p.PasswordHash = Hash(p.Salt + password);
        }

        JsonData ChangeBalance(JsonData b, bool add)
        {
            Player p = Me();
            Definition c = currencies.FirstOrDefault(x => x.Key == Str(b, "Key")) ?? throw new Fail(404, "CurrencyItemNotFound", "No currency " + Str(b, "Key") + ".");
            string writeLock = Str(b, "WriteLock");
            if (writeLock != null && writeLock != Lock(p, c.Key)) throw new Fail(409, "CurrencyBalanceWriteConflict", "The balance changed since it was read.");
            int amount = Int(b, "Amount") + (add ? Amount(p, c) : 0);
            if (amount < 0) throw Invalid("A balance cannot go below 0.");
            if (c.Max > 0 && amount > c.Max) throw new Fail(400, "CurrencyMaximumExceeded", "The maximum of " + c.Key + " is " + c.Max + ".");
            SetAmount(p, c, amount);
            return Obj("Key", c.Key, "Amount", amount, "WriteLock", Lock(p, c.Key));
        }

        static int Amount(Player p, Definition c) => p.Balances.TryGetValue(c.Key, out int amount) ? amount : c.Initial;
        static string Lock(Player p, string key) => p.Locks.GetValueOrDefault(key).ToString();

        static void SetAmount(Player p, Definition c, int amount)
        {
            p.Balances[c.Key] = amount;
            p.Locks[c.Key] = p.Locks.GetValueOrDefault(c.Key) + 1;
        }

        Definition ItemDefinition(string key) => items.First(d => d.Key == key);

        Item AddItem(Player p, string key, string id = null, string instanceData = null)
        {
            Item item = new Item { ID = id ?? NewID("I"), Key = key, InstanceData = instanceData, Lock = NewID("L") };
            p.Items.Add(item);
            return item;
        }

        int Count(Player p, string key)
        {
            Definition c = currencies.FirstOrDefault(x => x.Key == key);
            return c != null ? Amount(p, c) : p.Items.Count(i => i.Key == key);
        }

        // Takes (sign -1) or gives (sign 1) the amounts, answering what was exchanged.
        JsonData Exchange(Player p, Dictionary<string, int> amounts, int sign)
        {
            List<JsonData> currencyList = new(), itemList = new();
            foreach (KeyValuePair<string, int> pair in amounts)
            {
                Definition c = currencies.FirstOrDefault(x => x.Key == pair.Key);
                if (c != null)
                {
                    SetAmount(p, c, Amount(p, c) + sign * pair.Value);
                    currencyList.Add(Obj("Name", c.Name, "Key", c.Key, "Amount", pair.Value));
                    continue;
                }
                List<JsonData> ids = new();
                for (int n = 0; n < pair.Value; n++)
                {
                    Item item = sign > 0 ? AddItem(p, pair.Key) : p.Items.First(i => i.Key == pair.Key);
                    if (sign < 0) p.Items.Remove(item);
                    ids.Add(new JsonData(item.ID));
                }
                itemList.Add(Obj("Name", ItemDefinition(pair.Key).Name, "Key", pair.Key, "Amount", pair.Value, "ItemIDs", Arr(ids)));
            }
            return Obj("Currencies", Arr(currencyList), "Items", Arr(itemList));
        }

        JsonData ExchangeDefinition(Dictionary<string, int> amounts)
        {
            List<JsonData> currencyList = new(), itemList = new();
            foreach (KeyValuePair<string, int> pair in amounts)
            {
                Definition c = currencies.FirstOrDefault(x => x.Key == pair.Key);
                if (c != null) currencyList.Add(Obj("ItemDefinition", Obj("Key", c.Key, "Name", c.Name, "Initial", c.Initial, "Max", c.Max), "Amount", pair.Value));
                else itemList.Add(Obj("ItemDefinition", Obj("Key", pair.Key, "Name", ItemDefinition(pair.Key).Name), "Amount", pair.Value));
            }
            return Obj("Currencies", Arr(currencyList), "Items", Arr(itemList));
        }

        JsonData Definitions(JsonData b, List<Purchase> list, Func<Purchase, JsonData> json)
        {
            Me();
            string key = Str(b, "Key");
            return Obj("Definitions", Arr(Page(list.Where(v => key == null || v.Key == key), Int(b, "Page")).Select(json)));
        }

        // No receipt is ever valid here.
        JsonData Iap(JsonData b, bool redeem)
        {
            Me();
            JsonData answer = Obj("Status", NotValid, "ProductId", Str(b, "ProductId"));
            if (redeem) answer["Redeemed"] = false;
            return answer;
        }

        List<Score> Board(string key) =>
            key != null && leaderboards.TryGetValue(key, out List<Score> board) ? board : throw new Fail(404, "LeaderboardCouldNotBeFound", "No leaderboard " + key + ".");

        List<Score> Ranking => leaderboards.TryGetValue(RankingKey, out List<Score> board) ? board : new List<Score>();

        static JsonData ScoreJson(List<Score> board, Score s) =>
            Obj("NeutronID", s.Player.ID, "DisplayName", s.Player.DisplayName, "Score", s.Value, "Rank", board.IndexOf(s) + 1);

        Message NewMessage(Player from, JsonData b) =>
            new Message { ID = NewID("M"), From = from.ID, Title = Str(b, "Title"), Text = Str(b, "Text") };

        Message MyMessage(JsonData b) =>
            Me().Messages.FirstOrDefault(m => m.ID == Str(b, "MessageID")) ?? throw new Fail(404, "MessageNotFound", "No message " + Str(b, "MessageID") + ".");

        // Currency1 is the first defined currency, Inventory1/2 count the items of the first two defined items.
        JsonData Info(Player p)
        {
            JsonData info = Obj("DisplayName", p.DisplayName, "Currency1", currencies.Count > 0 ? Amount(p, currencies[0]) : 0,
                "Inventory1", items.Count > 0 ? Count(p, items[0].Key) : 0, "Inventory2", items.Count > 1 ? Count(p, items[1].Key) : 0);
            foreach (string key in InfoKeys) info[key] = p.Info.GetValueOrDefault(key);
            int index = Ranking.FindIndex(s => s.Player == p);
            info["IsInTopRank"] = index >= 0;
            info["RankPage"] = Math.Max(index, 0) / PageSize;
            info["RankPosition"] = Math.Max(index, 0) % PageSize;
            return info;
        }

        string NewID(string prefix) => prefix + (++next);

        static string RandomToken() => Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
        static string Hash(string text) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(text)));
        static Fail Invalid(string message) => new Fail(400, "InvalidRequest", message);
        static IEnumerable<T> Page<T>(IEnumerable<T> all, int page) => all.Skip(page * PageSize).Take(PageSize);

        static JsonData Get(JsonData d, string key) => d.ContainsKey(key) ? d[key] : null;
        static string Str(JsonData d, string key) => Get(d, key) is JsonData v && v.IsString ? (string)v : null;
        static int Int(JsonData d, string key) => Get(d, key) is JsonData v && v.IsInt ? (int)v : 0;
        static bool Bool(JsonData d, string key) => Get(d, key) is JsonData v && v.IsBoolean && (bool)v;

        // A json object from name/value pairs; null values are left out.
        static JsonData Obj(params object[] pairs)
        {
            JsonData d = new JsonData();
            d.SetJsonType(JsonType.Object);
            for (int i = 0; i < pairs.Length; i += 2)
                if (pairs[i + 1] != null) d[(string)pairs[i]] = pairs[i + 1] as JsonData ?? new JsonData(pairs[i + 1]);
            return d;
        }

        static JsonData Arr(IEnumerable<JsonData> values)
        {
            JsonData d = new JsonData();
            d.SetJsonType(JsonType.Array);
            foreach (JsonData v in values) d.Add(v);
            return d;
        }
    }
}
