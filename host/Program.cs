// Runs the game with the engine's part done by GameHost: 60 frames a second, one command a line
// from stdin. Usage: Host [--port N]   (N: the stand-in server's port on 127.0.0.1, default 9222)
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int? port = null;
            var index = Array.IndexOf(args, "--port");
            if (index >= 0 && index + 1 < args.Length)
            {
                port = int.Parse(args[index + 1]);
            }
            var lines = new BlockingCollection<string>();
            var reader = new Thread(() => {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    lines.Add(line);
                }
                lines.Add("quit");
            }) { IsBackground = true };
            reader.Start();

            var host = new GameHost(port);
            host.Start();
            while (!host.Quit)
            {
                while (!host.Waiting && lines.TryTake(out var line))
                {
                    var output = host.Execute(line);
                    if (output.Length > 0)
                    {
                        Console.WriteLine(output.TrimEnd());
                    }
                    if (host.Quit)
                    {
                        break;
                    }
                }
                host.Step();
                Thread.Sleep(16);
            }
            UnityEngine.EngineLoop.Reset();
        }
    }
}
