// Stand-in for the Unity engine's services (UnityEngine.Time, Input, Debug, Application, PlayerPrefs,
// Resources, Screen, JsonUtility, the yield instructions, WWW) and UnityEngine.SceneManagement: they
// keep what the host sets and do the plain work; WWW makes a real HTTP request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine {

    public static class Time {
        public static float time { get; internal set; }
        public static float deltaTime { get { return 1f / 30f; } }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { Escape }

    public struct Touch {
        public Touch(Vector2 position, TouchPhase phase) { this.position = position; this.phase = phase; }
        public Vector2 position { get; }
        public TouchPhase phase { get; }
    }

    /// <summary>Input state, set by the host for each frame. Mouse button 0 is "Fire1".</summary>
    public static class Input {
        static Touch[] touches = new Touch[0];
        static bool buttonDown, button, buttonUp, escape, escapeDown;

        public static Vector3 mousePosition { get; private set; }
        public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && buttonDown; }
        public static bool GetButton(string buttonName) { return buttonName == "Fire1" && button; }
        public static bool GetButtonUp(string buttonName) { return buttonName == "Fire1" && buttonUp; }
        /// <summary>No host command moves a stick, so every axis rests at 0.</summary>
        public static float GetAxis(string axisName) { return 0f; }
        public static bool GetKey(KeyCode key) { return key == KeyCode.Escape && escape; }
        /// <summary>True on the first frame of a press only.</summary>
        public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && escapeDown; }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        /// <summary>The host's input for the next frame.</summary>
        public static void Set(Vector3 mouse, bool down, bool held, bool up, bool escapeKey, params Touch[] touching) {
            mousePosition = mouse;
            buttonDown = down;
            button = held;
            buttonUp = up;
            escapeDown = escapeKey && !escape;
            escape = escapeKey;
            touches = touching;
        }

        internal static void Clear() {
            Set(Vector3.zero, false, false, false, false);
        }
    }

    public static class Debug {
        public static void Log(object message) { EngineLoop.Output("[log] " + message); }
    }

    public enum RuntimePlatform { IPhonePlayer, Android, LinuxPlayer }

    public static class Application {
        /// <summary>Android: the host plays an Android device. A test may set another.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static string persistentDataPath { get { return Path.GetFullPath(EngineLoop.DataFolder) + "/files"; } }
        public static string dataPath { get { return Path.GetFullPath(EngineLoop.DataFolder) + "/Assets"; } }

        public static void Quit() {
            EngineLoop.Output("[quit]");
            EngineLoop.QuitRequested = true;
        }
    }

    /// <summary>Kept in a file of the data folder, so it lasts from one run to the next.</summary>
    public static class PlayerPrefs {
        internal static Dictionary<string, int> prefs;

        static string FilePath { get { return Path.Combine(EngineLoop.DataFolder, "playerprefs.json"); } }

        static Dictionary<string, int> Prefs {
            get {
                if (prefs == null) {
                    prefs = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, int>();
                }
                return prefs;
            }
        }

        public static int GetInt(string key) { return Prefs.TryGetValue(key, out int v) ? v : 0; }

        public static void SetInt(string key, int value) {
            Prefs[key] = value;
            Directory.CreateDirectory(EngineLoop.DataFolder);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
        }
    }

    public static class Resources {
        /// <summary>The host's prefab for the path, else null.</summary>
        public static Object Load(string path) { return EngineLoop.Load(path); }

        /// <summary>A sprite is a blank one named by its path.</summary>
        public static T Load<T>(string path) where T : Object {
            if (typeof(T) == typeof(Sprite)) {
                return (T)(Object)new Sprite { name = path };
            }
            return Load(path) as T;
        }
    }

    public static class Screen {
        public static int width { get; set; } = 750;
        public static int height { get; set; } = 1334;
    }

    /// <summary>Public fields, compact JSON.</summary>
    public static class JsonUtility {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction {
        internal readonly string sceneName;
        internal bool isDone;
        internal AsyncOperation(string sceneName) { this.sceneName = sceneName; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public class WWWForm {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    /// <summary>
    /// Posts the form (application/x-www-form-urlencoded) when it is made, and has the answer by the
    /// next frame. Where the setting WWW_SERVER is set, the request goes there in place of the URL's
    /// scheme and host, keeping the path.
    /// </summary>
    public class WWW : IDisposable {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public WWW(string url, WWWForm form) {
            string server = Environment.GetEnvironmentVariable("WWW_SERVER");
            if (!string.IsNullOrEmpty(server)) {
                url = server.TrimEnd('/') + new Uri(url).PathAndQuery;
            }
            try {
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url);
                request.Content = new FormUrlEncodedContent(form.fields);
                using (HttpResponseMessage response = client.Send(request)) {
                    text = new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
                    if (!response.IsSuccessStatusCode) {
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            } catch (Exception e) {
                error = e.Message;
                text = string.Empty;
            }
        }

        public string error { get; private set; }
        public string text { get; private set; }
        public void Dispose() { }
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        /// <summary>Switches at the end of the frame; a scene the host does not know prints an error.</summary>
        public static void LoadScene(string sceneName) { EngineLoop.RequestScene(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return EngineLoop.RequestSceneAsync(sceneName); }
    }
}
