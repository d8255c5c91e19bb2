using System;
using System.IO;
using Stubs;
using UnityEngine;

namespace Host {

    /// <summary>
    /// Starts the time-server stand-in, points WWW_SERVER at it, uses the data folder of GAME_DATA
    /// (default ./data), builds scene Start and plays the commands read from standard input, or
    /// from the file given as argument.
    /// </summary>
    public static class Program {
        public static int Main(string[] args) {
            using (TimeServer server = new TimeServer()) {
                Environment.SetEnvironmentVariable("WWW_SERVER", server.Url);
                string data = Environment.GetEnvironmentVariable("GAME_DATA");
                Player player = new Player(string.IsNullOrEmpty(data) ? "data" : data);
                TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
                string line;
                while (!EngineLoop.QuitRequested && (line = input.ReadLine()) != null) {
                    if (!player.Run(line)) {
                        break;
                    }
                }
            }
            return 0;
        }
    }
}
