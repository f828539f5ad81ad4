// Stand-in for the game server (not in this code): the console program. The port is a setting:
// `--port N` on the command line, else the GAME_SERVER_PORT environment variable, else 9222
// (ChannelManager's default server). The GM accounts are a setting too: `--gm NAME` (repeatable),
// else GAME_SERVER_GM (names separated by commas). It runs until Ctrl+C or until it is stopped.
using System;
using System.Collections.Generic;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = Server.DEFAULT_PORT;
			var env = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
			if (!string.IsNullOrEmpty(env))
			{
				port = int.Parse(env);
			}
			var gms = new List<string>((Environment.GetEnvironmentVariable("GAME_SERVER_GM") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries));
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--port")
				{
					port = int.Parse(args[i + 1]);
				}
				if (args[i] == "--gm")
				{
					gms.Add(args[i + 1]);
				}
			}
			var stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (sender, e) =>
			{
				e.Cancel = true;
				stop.Set();
			};
			AppDomain.CurrentDomain.ProcessExit += (sender, e) => stop.Set();
			using (var server = new Server(port))
			{
				server.Accounts.GmAccounts.UnionWith(gms);
				server.Start();
				stop.WaitOne();
			}
			Console.WriteLine("GameServer: stopped");
			return 0;
		}
	}
}
