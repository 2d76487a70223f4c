// Stand-in for the game's PHP server (the CKS_*.php pages): a small HTTP server on a loopback
// port that keeps its players in memory and answers the form POSTs that DatabaseManager sends.
// Usage: dotnet run --project stubs/GameServer -- <port> [coupon code ...]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Keeps players in a list that every request handler reads and changes under a lock, so requests
/// never touch it at the same time. Start must be called before anything is served; Serve then runs
/// on a background task until Dispose closes the listener, which ends its loop through the caught
/// exceptions. Each request body is parsed as URL-encoded form fields, where a missing field reads
/// as an empty string and an unparseable number as zero, and the path picks the answer. An unknown
/// path gives 404 with an empty body, while a taken name, an unknown player or a reused coupon
/// gives an error string and changes nothing.
/// </summary>
public sealed class GameServer : IDisposable
{
    class Player
    {
        public string name;
        public int gold, catStone, catCanLive, treasureKey, specialPoint;
        // Scores by language suffix: "" Korean, "E" English, "J" Japanese.
        public readonly Dictionary<string, string[]> scores = new Dictionary<string, string[]>();
        public readonly HashSet<string> usedCoupons = new HashSet<string>();
    }

    readonly HttpListener listener = new HttpListener();
    readonly List<Player> players = new List<Player>();
    readonly HashSet<string> coupons;

    public string Address { get; }

    public GameServer(int port, params string[] coupons)
    {
        Address = "http://127.0.0.1:" + port;
        listener.Prefixes.Add(Address + "/");
        this.coupons = new HashSet<string>(coupons);
    }

    public GameServer Start()
    {
        listener.Start();
        Task.Run(Serve);
        return this;
    }

    public void Dispose()
    {
        listener.Close();
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (HttpListenerException) { return; }
            catch (ObjectDisposedException) { return; }
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            var form = new Dictionary<string, string>();
            foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = pair.Split('=', 2);
                form[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
            }
            string answer;
            lock (players) answer = Answer(context.Request.Url.AbsolutePath.TrimStart('/'), form);
            context.Response.StatusCode = answer == null ? 404 : 200;
            context.Response.ContentType = "text/plain; charset=utf-8";
            byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "");
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    static string Field(Dictionary<string, string> form, string name)
    {
        return form.TryGetValue(name, out string value) ? value : "";
    }

    static int Number(string text)
    {
        int.TryParse(text, out int n);
        return n;
    }

    Player Find(string name)
    {
        return players.FirstOrDefault(p => p.name == name);
    }

    // Players with a score in that language, best world score first, then best town score.
    List<Player> Ranking(string language)
    {
        return players.Where(p => p.scores.ContainsKey(language))
            .OrderByDescending(p => Number(p.scores[language][1]))
            .ThenByDescending(p => Number(p.scores[language][0])).ToList();
    }

    // Answers are joined by '\n' with no trailing newline: the game splits them on it.
    string Answer(string page, Dictionary<string, string> form)
    {
        Player player;
        switch (page)
        {
            case "CKS_SetValue.php":
                if (Find(Field(form, "set_username")) != null) return "중복입니다";
                players.Add(new Player { name = Field(form, "set_username") });
                return "등록 되었습니다.";
            case "CKS_SaveGoods.php":
                player = Find(Field(form, "set_username"));
                if (player == null) return "NotUser";
                player.gold = Number(Field(form, "set_userGold"));
                player.catStone = Number(Field(form, "set_userCatstone"));
                player.catCanLive = Number(Field(form, "set_userCatCanLive"));
                player.treasureKey = Number(Field(form, "set_userTreasureKey"));
                player.specialPoint = Number(Field(form, "set_userSpecialpoint"));
                return "Saved";
            case "CKS_SetCoupon.php":
                player = Find(Field(form, "set_username"));
                string coupon = Field(form, "set_couponNum");
                if (player == null || !coupons.Contains(coupon) || !player.usedCoupons.Add(coupon)) return "NotCoupon";
                return "Success";
        }
        foreach (string language in new[] { "", "E", "J" })
        {
            if (page == "CKS_SaveScores" + language + ".php")
            {
                player = Find(Field(form, "set_username"));
                if (player == null) return "NotUser";
                player.scores[language] = new[] { Field(form, "set_userscore_town"), Field(form, "set_userscore_world") };
                return "Saved";
            }
            if (page == "CKS_CheckValue" + language + ".php")
            {
                player = Find(Field(form, "check_username"));
                if (player == null) return "";
                List<Player> ranking = Ranking(language);
                int rank = ranking.Contains(player) ? ranking.IndexOf(player) + 1 : ranking.Count + 1;
                string score = player.scores.TryGetValue(language, out string[] s) ? s[1] : "0";
                return rank + ":" + player.name + "\n" + string.Join(":", player.catCanLive, player.gold, player.name,
                    player.catStone, player.treasureKey, score, player.specialPoint);
            }
            if (page == "CKS_LoadPScores" + language + ".php")
            {
                var lines = new List<string> { "username:town:world" };
                foreach (Player p in Ranking(language))
                    lines.Add(p.name + ":" + p.scores[language][0] + ":" + p.scores[language][1]);
                return string.Join("\n", lines);
            }
        }
        return null;
    }

    public static int Main(string[] args)
    {
        if (args.Length < 1 || !int.TryParse(args[0], out int port))
        {
            Console.Error.WriteLine("usage: GameServer <port> [coupon code ...]");
            return 2;
        }
        using (var server = new GameServer(port, args.Skip(1).ToArray()).Start())
        {
            Console.WriteLine("Game server stand-in listening on " + server.Address);
            Thread.Sleep(Timeout.Infinite);
        }
        return 0;
    }
}
