// Stand-in for the Scoreoid leaderboard web service, which can't be had here: a small working replacement
// that keeps players and their scores in memory while it runs. It answers the form posts that the game makes
// to /v1/createPlayer, /v1/createScore, /v1/getPlayer and /v1/getBestScores with XML; api_key and game_id
// are taken as sent. `dotnet run --project stubs/Scoreoid [-- PREFIX]`, http://127.0.0.1:8480/ by default.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;

namespace Scoreoid
{
    public static class Server
    {
        // Each player's best score.
        static readonly Dictionary<string, int> players = new Dictionary<string, int>();

        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8480/";
            Start(prefix);
            Console.WriteLine("Scoreoid stand-in listening on " + prefix);
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(string prefix)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(() => Serve(listener)) { IsBackground = true }.Start();
            return listener;
        }

        static void Serve(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                Dictionary<string, string> form = body.Split('&').Select(p => p.Split('=')).Where(p => p.Length == 2)
                    .GroupBy(p => WebUtility.UrlDecode(p[0])).ToDictionary(g => g.Key, g => WebUtility.UrlDecode(g.First()[1]));
                byte[] answer = Encoding.UTF8.GetBytes(Answer(context.Request.Url.AbsolutePath, form));
                context.Response.ContentType = "text/xml";
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
        }

        static string Field(Dictionary<string, string> form, string name)
        {
            string value;
            return form.TryGetValue(name, out value) ? value : "";
        }

        static string Error(string message) { return "<error>" + SecurityElement.Escape(message) + "</error>"; }

        static string Player(string name, int score)
        {
            return "<player username=\"" + SecurityElement.Escape(name) + "\"><score score=\"" + score + "\"/></player>";
        }

        public static string Answer(string path, Dictionary<string, string> form)
        {
            string name = Field(form, "username");
            int score;
            int.TryParse(Field(form, "score"), out score);
            lock (players)
            {
                switch (path)
                {
                    case "/v1/createPlayer":
                        if (name == "") return Error("A username is required");
                        if (players.ContainsKey(name)) return Error("A player with that username already exists");
                        players[name] = score;
                        return "<success>The player has been created</success>";
                    case "/v1/createScore":
                        if (name == "") return Error("A username is required");
                        players[name] = players.ContainsKey(name) ? Math.Max(players[name], score) : score;
                        return "<success>The score has been saved</success>";
                    case "/v1/getPlayer":
                        if (!players.ContainsKey(name)) return Error("Player not found");
                        return Player(name, players[name]);
                    case "/v1/getBestScores":
                        int limit;
                        if (!int.TryParse(Field(form, "limit"), out limit) || limit <= 0) limit = int.MaxValue;
                        IEnumerable<KeyValuePair<string, int>> best = players.OrderByDescending(p => p.Value).ThenBy(p => p.Key);
                        return "<scores>" + string.Concat(best.Take(limit).Select(p => Player(p.Key, p.Value))) + "</scores>";
                    default:
                        return Error("Unknown method " + path);
                }
            }
        }
    }
}
