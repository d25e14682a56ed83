// Stands in for the game's server, run as a program: dotnet run --project stubs/GameServer [-- port]
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;

public partial class GameServer
{
    /// <summary>
    /// Serves on the port of the game server url in the shipped cdn.json (copied beside this
    /// program), or on the port given, until stopped with Ctrl+C.
    /// </summary>
    public static int Main(string[] args)
    {
        int port;
        if (args.Length > 0)
        {
            port = int.Parse(args[0]);
        }
        else
        {
            string cdn = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "PersistentData", "cdn.json"));
            port = int.Parse(Regex.Match(cdn, @"tcp://127\.0\.0\.1:(\d+)").Groups[1].Value);
        }
        GameServer server = new GameServer(port);
        ManualResetEvent stop = new ManualResetEvent(false);
        Console.CancelKeyPress += delegate(object sender, ConsoleCancelEventArgs e)
        {
            e.Cancel = true;
            stop.Set();
        };
        server.Start();
        stop.WaitOne();
        server.Stop();
        return 0;
    }
}
