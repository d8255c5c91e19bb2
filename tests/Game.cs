using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Host;
using Stubs;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests {

    /// <summary>
    /// A game run through the host's scene table and frame loop, with the time-server stand-in on a
    /// free port and a fresh data folder. The game's statics start as a new process has them.
    /// </summary>
    public sealed class Game : IDisposable {
        static readonly TimeServer server = new TimeServer();
        static readonly Dictionary<FieldInfo, object> initial = new Dictionary<FieldInfo, object>();
        public readonly List<string> Lines = new List<string>();
        public readonly string Data = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
        public Player Player;

        // The game's statics as a new process has them, read before any test changes them.
        static Game() {
            foreach (Type t in typeof(CommonData).Assembly.GetTypes()) {
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
                    if (!f.IsInitOnly && !f.IsLiteral) {
                        initial[f] = f.GetValue(null) is Array a ? a.Clone() : f.GetValue(null);
                    }
                }
            }
        }

        public Game(bool timeServer = true) {
            Environment.SetEnvironmentVariable("WWW_SERVER", timeServer ? server.Url : "http://127.0.0.1:9");
            EngineLoop.Output = Lines.Add;
            Launch();
        }

        /// <summary>A new launch on the same data folder, as a new process.</summary>
        public void Launch() {
            foreach (KeyValuePair<FieldInfo, object> pair in initial) {
                pair.Key.SetValue(null, pair.Value is Array a ? a.Clone() : pair.Value);
            }
            Lines.Clear();
            Player = new Player(Data);
        }

        public void Run(params string[] commands) {
            foreach (string c in commands) {
                Player.Run(c);
            }
        }

        /// <summary>Runs frames until the scene is built, at most the seconds given.</summary>
        public void RunUntilScene(string scene, float seconds = 20) {
            for (int i = 0; i < seconds * 30 && EngineLoop.SceneName != scene; i++) {
                Player.Frames(1);
            }
            Assert.Equal(scene, EngineLoop.SceneName);
        }

        public T Find<T>(string name) where T : Component { return Player.Named(name).GetComponent<T>(); }

        public string SaveFile { get { return Path.Combine(Data, "savefile"); } }

        /// <summary>The save file on disk, decrypted.</summary>
        public MaterialInfo Saved() {
            return JsonUtility.FromJson<MaterialInfo>(CommonAES.AESDecrypt256(File.ReadAllText(SaveFile), CommonAES.AESExam()));
        }

        /// <summary>No frame of the run threw.</summary>
        public void NoErrors() { Assert.DoesNotContain(Lines, l => l.StartsWith("[error]")); }

        public void Dispose() {
            if (Directory.Exists(Data)) {
                Directory.Delete(Data, true);
            }
        }
    }
}
