// Stand-in for the Unity engine's player loop: the scenes, the frame (Start, Update, coroutines,
// LateUpdate, destroy, scene change), messages sent by name, Instantiate and Destroy. The host
// drives it through the public members below.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

    internal class SceneData {
        internal readonly string name;
        internal readonly List<GameObject> objects = new List<GameObject>();
        internal SceneData(string name) { this.name = name; }
    }

    public static class EngineLoop {
        internal static SceneData current = new SceneData(string.Empty);
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly List<Action> nextFrame = new List<Action>();
        static string pendingScene;
        static AsyncOperation pendingLoad;
        static int frame;

        /// <summary>The builders of the scenes the game may load, by name.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        /// <summary>Gives the prefab that Resources.Load finds at a path, or null.</summary>
        public static Func<string, Object> Prefabs = path => null;
        /// <summary>Where each line the engine prints goes.</summary>
        public static Action<string> Output = Console.WriteLine;
        /// <summary>The folder that holds PlayerPrefs, the save file and the expansion files.</summary>
        public static string DataFolder = "data";
        public static bool QuitRequested { get; internal set; }
        public static string SceneName { get { return current.name; } }

        /// <summary>Starts again from nothing, as a new process would.</summary>
        public static void Reset(string dataFolder) {
            current = new SceneData(string.Empty);
            routines.Clear();
            toDestroy.Clear();
            loaded.Clear();
            nextFrame.Clear();
            UnityEngine.Purchasing.UnityPurchasing.AcceptsPayment = false;
            pendingScene = null;
            pendingLoad = null;
            frame = 0;
            Time.time = 0f;
            QuitRequested = false;
            DataFolder = dataFolder;
            PlayerPrefs.prefs = null;
            Application.platform = RuntimePlatform.Android;
            Screen.width = 750;
            Screen.height = 1334;
            Input.Clear();
        }

        public static void LoadFirstScene(string name) { ChangeScene(name); }

        public static IEnumerable<GameObject> Objects { get { return current.objects.ToArray(); } }

        public static Component[] ComponentsOf(GameObject go) { return go.components.ToArray(); }

        public static void Frame() {
            Action[] queued = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (Action action in queued) {
                action();
            }
            // Start, also for what another Start made.
            for (int pass = 0; pass < 10; pass++) {
                List<MonoBehaviour> starting = new List<MonoBehaviour>();
                foreach (GameObject go in current.objects) {
                    foreach (MonoBehaviour b in Behaviours(go)) {
                        if (!b.started) {
                            starting.Add(b);
                        }
                    }
                }
                if (starting.Count == 0) {
                    break;
                }
                foreach (MonoBehaviour b in starting) {
                    if (Live(b) && !b.started) {
                        b.started = true;
                        Call(b, "Start");
                    }
                }
            }
            List<GameObject> objects = new List<GameObject>(current.objects);
            Each(objects, "Update");
            foreach (Coroutine c in routines.ToArray()) {
                if (c.done || c.owner.destroyed || c.owner.destroyPending || !c.owner.gameObject.activeInHierarchy) {
                    routines.Remove(c);
                } else if (Ready(c)) {
                    Step(c);
                }
            }
            Each(objects, "LateUpdate");
            foreach (Object o in toDestroy.ToArray()) {
                Kill(o);
            }
            toDestroy.Clear();
            if (pendingLoad != null) {
                pendingLoad.progress = 0.9f;
                if (pendingLoad.allowSceneActivation) {
                    pendingLoad.progress = 1f;
                    pendingLoad.isDone = true;
                    pendingScene = pendingLoad.sceneName;
                    pendingLoad = null;
                }
            }
            if (pendingScene != null) {
                string name = pendingScene;
                pendingScene = null;
                ChangeScene(name);
            }
            frame++;
            Time.time = frame * Time.deltaTime;
        }

        static void Each(List<GameObject> objects, string message) {
            foreach (GameObject go in objects) {
                foreach (MonoBehaviour b in Behaviours(go)) {
                    if (b.started && Live(b)) {
                        Call(b, message);
                    }
                }
            }
        }

        static List<MonoBehaviour> Behaviours(GameObject go) {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            if (!go.destroyed && go.activeInHierarchy) {
                foreach (Component c in go.components) {
                    if (c is MonoBehaviour b && b.enabled && !b.destroyed) {
                        list.Add(b);
                    }
                }
            }
            return list;
        }

        static bool Live(MonoBehaviour b) {
            return !b.destroyed && b.enabled && !b.owner.destroyed && b.owner.activeInHierarchy && b.owner.scene == current;
        }

        /// <summary>Calls a message by name, private or public, as Unity does; an exception is printed and the frame goes on.</summary>
        public static void Call(Component target, string method, params object[] args) {
            MethodInfo m = Find(target.GetType(), method, args.Length);
            if (m == null) {
                return;
            }
            try {
                // A message written as a coroutine runs as one, as in Unity.
                if (m.Invoke(target, args) is IEnumerator routine && target is MonoBehaviour owner) {
                    StartCoroutine(owner, routine);
                }
            } catch (TargetInvocationException e) {
                Error(e.InnerException);
            }
        }

        static MethodInfo Find(Type type, string method, int argCount) {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (m.Name == method && m.GetParameters().Length == argCount) {
                        return m;
                    }
                }
            }
            return null;
        }

        /// <summary>Sends a message to every behaviour of an active object, as SendMessage does.</summary>
        public static void Send(GameObject go, string method, params object[] args) {
            // A message that no behaviour defines is skipped silently in this stub, unlike Unity's
            // SendMessage, which by default logs a "has no receiver" error.
            foreach (MonoBehaviour b in Behaviours(go)) {
                Call(b, method, args);
            }
        }

        public static void SendCollision(GameObject a, GameObject b) {
            Send(a, "OnCollisionEnter", new Collision(b));
            Send(b, "OnCollisionEnter", new Collision(a));
        }

        public static void SendTrigger(GameObject a, GameObject b) {
            Send(a, "OnTriggerEnter", b.GetComponent<Collider>());
            Send(b, "OnTriggerEnter", a.GetComponent<Collider>());
        }

        /// <summary>Runs at the start of the next frame, as a service's callback does.</summary>
        internal static void Later(Action action) { nextFrame.Add(action); }

        internal static void Error(Exception e) {
            Output("[error] " + e.GetType().Name + ": " + e.Message + " " + FirstFrame(e));
        }

        static string FirstFrame(Exception e) {
            string trace = e.StackTrace ?? string.Empty;
            int end = trace.IndexOf('\n');
            return (end < 0 ? trace : trace.Substring(0, end)).Trim();
        }

        // Coroutines ------------------------------------------------------------------------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
            if (!owner.gameObject.activeInHierarchy) {
                Output("[error] Coroutine couldn't be started because the game object '" + owner.gameObject.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine();
            c.owner = owner;
            c.stack.Push(routine);
            routines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(GameObject go) {
            foreach (Coroutine c in routines) {
                for (Transform t = c.owner.transform; t != null; t = t.parent) {
                    if (t.gameObject == (object)go) {
                        c.done = true;
                    }
                }
            }
        }

        static bool Ready(Coroutine c) {
            if (frame < c.readyFrame || Time.time < c.readyTime) {
                return false;
            }
            if (c.waitingOn is AsyncOperation op) {
                return op.isDone;
            }
            return true;
        }

        static void Step(Coroutine c) {
            try {
                while (c.stack.Count > 0) {
                    IEnumerator top = c.stack.Peek();
                    if (!top.MoveNext()) {
                        c.stack.Pop();
                        continue;
                    }
                    object wait = top.Current;
                    if (wait is IEnumerator nested) {
                        c.stack.Push(nested);
                        continue;
                    }
                    c.waitingOn = wait;
                    // Every yielded value, WaitForEndOfFrame included, resumes no sooner than the
                    // next frame in this stub, whereas Unity resumes a WaitForEndOfFrame later in
                    // the same frame.
                    c.readyFrame = frame + 1;
                    c.readyTime = wait is WaitForSeconds seconds ? Time.time + seconds.seconds : 0f;
                    return;
                }
            } catch (Exception e) {
                Error(e);
            }
            c.done = true;
        }

        // Destroy, Instantiate, scenes -------------------------------------------------------
        internal static void MarkDestroy(Object o) {
            if (!Object.IsNull(o)) {
                o.destroyPending = true;
                toDestroy.Add(o);
            }
        }

        /// <summary>
        /// No OnDisable or OnDestroy message is sent to the destroyed object's behaviours in this
        /// stub, unlike Unity, which calls OnDestroy on each of them.
        /// </summary>
        static void Kill(Object o) {
            if (o.destroyed) {
                return;
            }
            o.destroyed = true;
            if (o is GameObject go) {
                foreach (Transform child in go.transform.children.ToArray()) {
                    Kill(child.gameObject);
                }
                foreach (Component c in go.components) {
                    c.destroyed = true;
                }
                if (go.transform.parent != null) {
                    go.transform.parent.children.Remove(go.transform);
                }
                go.scene?.objects.Remove(go);
                StopCoroutines(go);
            } else if (o is Component c) {
                c.owner.components.Remove(c);
            }
        }

        internal static void RequestScene(string name) {
            if (!Scenes.ContainsKey(name)) {
                Output("[error] Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            pendingScene = name;
        }

        internal static AsyncOperation RequestSceneAsync(string name) {
            Output("[scene] requested " + name);
            if (!Scenes.ContainsKey(name)) {
                Output("[error] Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            pendingLoad = new AsyncOperation(name);
            return pendingLoad;
        }

        static void ChangeScene(string name) {
            foreach (GameObject go in current.objects.ToArray()) {
                Kill(go);
            }
            routines.Clear();
            toDestroy.Clear();
            current = new SceneData(name);
            Output("[scene] " + name);
            Scenes[name]();
        }

        /// <summary>A blank object of a Unity type, named: a GameObject, one that carries the component, or a plain asset.</summary>
        public static Object Blank(Type type, string name) {
            if (type == typeof(GameObject) || type == typeof(Object)) {
                return new GameObject(name);
            }
            if (typeof(Transform).IsAssignableFrom(type)) {
                return new GameObject(name).transform;
            }
            if (typeof(Component).IsAssignableFrom(type)) {
                return new GameObject(name).AddComponent(type);
            }
            Object asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        /// <summary>A GameObject that belongs to no scene: a prefab, which gets no messages until it is cloned.</summary>
        public static GameObject Prefab(string name) {
            return new GameObject(name, null);
        }

        internal static Object Load(string path) {
            if (!loaded.TryGetValue(path, out Object found)) {
                found = Prefabs(path);
                loaded[path] = found;
            }
            return found;
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation) {
            if (Object.IsNull(original)) {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original is Component oc ? oc.gameObject : original as GameObject;
            if (source == null) {
                return original;
            }
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = CloneTree(source, null, map);
            foreach (KeyValuePair<object, object> pair in map) {
                if (pair.Value is Component c) {
                    CopyFields((Component)pair.Key, c, map);
                }
            }
            copy.name = source.name + "(Clone)";
            // The clone's root is always made active in this stub, unlike Unity's Instantiate,
            // which keeps the original's active state, so an inactive original gives an inactive
            // clone there.
            copy.SetActive(true);
            if (position.HasValue) {
                copy.transform.position = position.Value;
                copy.transform.eulerAngles = rotation.Value.eulerAngles;
            }
            return original is Component ? (Object)map[original] : copy;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map) {
            GameObject copy = new GameObject(source.name, current);
            copy.tag = source.tag;
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components) {
                if (c != source.transform) {
                    map[c] = copy.AddComponent(c.GetType());
                }
            }
            copy.transform.parent = parent;
            foreach (Transform child in source.transform.children) {
                CloneTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        // Project scripts keep their public fields, as Unity serializes them; the engine's own
        // components keep all their state. References inside the cloned tree point at the clone.
        static void CopyFields(Component from, Component to, Dictionary<object, object> map) {
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType) {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    // Only public fields of project scripts are copied in this stub, so private
                    // fields marked [SerializeField] start at their defaults in the clone, unlike
                    // Unity, which copies them.
                    if ((engine && f.Name != "children" && f.Name != "parentTransform" && f.Name != "started") || (!engine && f.IsPublic)) {
                        f.SetValue(to, Remap(f.GetValue(from), map));
                    }
                }
            }
        }

        static object Remap(object value, Dictionary<object, object> map) {
            // Only arrays get a fresh copy here, so a List<T> field ends up shared by the original
            // and the clone in this stub, unlike Unity, which gives the clone its own list.
            if (value is Array array && !(value is string)) {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) {
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            return value != null && map.TryGetValue(value, out object mapped) ? mapped : value;
        }
    }
}
