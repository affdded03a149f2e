// Stand-in for the game's server (not the real one): lets the client's network jobs run on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using LitJson;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace GameServer
{
    public static class Program
    {
        // Resources/GConfig.json beside the running program (copied there by the project).
        static JsonData Config() =>
            JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "GConfig.json")));

        /// <summary>In-process entry: a running server; version null means GConfig's GameVersion.</summary>
        public static Host Start(int port, string version)
        {
            JsonData config = Config();
            return new Host(port, version ?? config["GameVersion"].ToString(), config);
        }

        public static void Main(string[] args)
        {
            JsonData config = Config();
            int port = new Uri(config["VersionUrl"].ToString()).Port;
            string version = config["GameVersion"].ToString();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--version") version = args[i + 1];
            }
            Host host = Start(port, version);
            Console.WriteLine("listening on http://127.0.0.1:" + port);
            Console.WriteLine(Host.Usage);
            for (string line; (line = Console.ReadLine()) != "quit";)
            {
                // No console (e.g. started with < /dev/null): keep serving until killed.
                if (line == null) Thread.Sleep(Timeout.Infinite);
                host.Broadcast(line);
            }
            host.Stop();
        }
    }

    /// <summary>A running server: HTTP GET of the version and SMS-code paths, WebSocket at /game.</summary>
    public class Host
    {
        public const string Usage = "commands: marquee <text> | disconnect <text> | tips <text> | quit";

        /// <summary>Every raw text received on the WebSocket (C2S_* and Ping); lock it to read.</summary>
        public readonly List<string> Received = new List<string>();

        internal readonly World World = new World();
        readonly HttpServer http;
        readonly Timer pong;

        internal Host(int port, string version, JsonData config)
        {
            string site = "http://127.0.0.1:" + port, ws = "ws://127.0.0.1:" + port + "/game";
            string versionPath = new Uri(config["VersionUrl"].ToString()).AbsolutePath;
            string smsPath = config["ConsumptionSmsCodePath"].ToString();
            string versionJson = JsonMapper.ToJson(new
            {
                Game = "pet",
                AndroidVersion = version,
                AndroidDownloadUrl = site + "/download",
                iOSVersion = version,
                iOSDownloadUrl = site + "/download",
                ActivityUrl = site + "/activity",
                PlatformUrl = site + "/platform",
                FeedPetUrl = site + "/feedpet",
                Servers = new[] { "SWC", "ABA" }.Select(n => new { Name = n, WSAddr = ws, HTTPAddr = site, Enable = true }).ToArray(),
            });
            string smsJson = JsonMapper.ToJson(new { ErrCode = 0, ErrMsg = "验证码已发送" });

            http = new HttpServer(IPAddress.Loopback, port);
            http.OnGet += (s, e) =>
            {
                string path = e.Request.Url.AbsolutePath;
                string body = path == versionPath ? versionJson : path == smsPath ? smsJson : null;
                Console.WriteLine("GET " + e.Request.RawUrl + (body == null ? " -> 404" : " -> " + body));
                if (body == null)
                {
                    e.Response.StatusCode = 404;
                    return;
                }
                e.Response.ContentType = "application/json";
                e.Response.ContentEncoding = Encoding.UTF8;
                e.Response.WriteContent(Encoding.UTF8.GetBytes(body));
            };
            http.AddWebSocketService<Session>("/game", session => session.Host = this);
            http.Start();
            pong = new Timer(_ => Sessions.Broadcast("{\"Pong\":{}}"), null, 5000, 5000);
        }

        WebSocketSessionManager Sessions => http.WebSocketServices["/game"].Sessions;

        /// <summary>A console line: "marquee|disconnect|tips text" sends {Msg: text} to every session.</summary>
        public void Broadcast(string line)
        {
            int space = line.IndexOf(' ');
            string command = space < 0 ? line : line.Substring(0, space);
            string name = command == "marquee" ? "S2C_Marquee" : command == "disconnect" ? "S2C_Disconnect"
                : command == "tips" ? "S2C_ShowTips" : null;
            if (name == null)
            {
                Console.WriteLine(Usage);
                return;
            }
            string json = Session.Json(name, new { Msg = space < 0 ? "" : line.Substring(space + 1) });
            Console.WriteLine("=> " + json);
            Sessions.Broadcast(json);
        }

        public void Stop()
        {
            pong.Dispose();
            http.Stop();
        }
    }
}
