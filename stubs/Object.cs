// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform): plain objects that keep their values. EngineLoop.cs sends
// them their messages; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

    public class Object {
        internal bool destroyed;
        internal bool destroyPending;

        /// <summary>
        /// In Unity a component's name is its GameObject's name; here every object keeps its own,
        /// so a component's name stays null unless it is set.
        /// </summary>
        public string name { get; set; }

        public static void Destroy(Object obj) { EngineLoop.MarkDestroy(obj); }
        public static Object Instantiate(Object original) { return EngineLoop.Clone(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return EngineLoop.Clone(original, position, rotation); }

        internal static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

        // A destroyed object compares equal to null, as Unity's objects do.
        public static bool operator ==(Object a, Object b) {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            if (aNull || bNull) {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        /// <summary>
        /// Unity gives the name followed by the type in brackets; this stub gives the name alone,
        /// and null for an object whose name was never set.
        /// </summary>
        public override string ToString() { return name; }
    }

    public enum PrimitiveType { Quad }
    public enum Space { World, Self }

    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal readonly RectTransform rectTransform;
        internal SceneData scene;
        bool active = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, EngineLoop.current) { }

        internal GameObject(string name, SceneData scene) {
            this.name = name;
            tag = "Untagged";
            // Unity gives a plain GameObject a Transform, not a RectTransform; here every object
            // gets a RectTransform, so GetComponent<RectTransform>() finds one on any object.
            rectTransform = new RectTransform();
            rectTransform.owner = this;
            components.Add(rectTransform);
            this.scene = scene;
            if (scene != null) {
                scene.objects.Add(this);
            }
        }

        public Transform transform { get { return rectTransform; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value) {
            if (active != value) {
                active = value;
                // Deactivating an object stops the coroutines of its behaviours and its children's.
                if (!value) {
                    EngineLoop.StopCoroutines(this);
                }
            }
        }

        public T GetComponent<T>() {
            foreach (Component c in components) {
                if (c is T found && !c.destroyPending) {
                    return found;
                }
            }
            return default(T);
        }

        public Component AddComponent(Type componentType) {
            Component c = (Component)Activator.CreateInstance(componentType);
            c.owner = this;
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name) {
            foreach (GameObject go in EngineLoop.current.objects) {
                // Unity's Find also follows a path with slashes through the hierarchy; here the
                // name must match exactly, and the first active match in the scene's list is
                // returned.
                if (go.name == name && go.activeInHierarchy && !go.destroyed) {
                    return go;
                }
            }
            return null;
        }

        // A quad carries a renderer and a collider, as Unity's primitive does.
        public static GameObject CreatePrimitive(PrimitiveType type) {
            GameObject go = new GameObject(type.ToString());
            go.AddComponent(typeof(MeshRenderer));
            go.AddComponent(typeof(Collider));
            return go;
        }
    }

    public class Component : Object {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }

        /// <summary>
        /// Unity searches only active GameObjects unless it is told to include inactive ones; this
        /// search visits the owner and then all children depth first, whatever their active state.
        /// </summary>
        public T GetComponentInChildren<T>() {
            T found = owner.GetComponent<T>();
            if (found != null) {
                return found;
            }
            foreach (Transform child in owner.transform.children) {
                found = child.GetComponentInChildren<T>();
                if (found != null) {
                    return found;
                }
            }
            return default(T);
        }
    }

    public class Behaviour : Component {
        public bool enabled { get; set; } = true;
    }

    public class Coroutine {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal bool done;
        internal int readyFrame;
        internal float readyTime;
        internal object waitingOn;
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine); }

        public void Invoke(string methodName, float time) { StartCoroutine(InvokeLater(methodName, time)); }

        IEnumerator InvokeLater(string methodName, float time) {
            yield return new WaitForSeconds(time);
            EngineLoop.Call(this, methodName);
        }
    }

    // Positions and angles are kept relative to the parent by offset only; a parent's rotation and
    // scale do not carry over to its children.
    public class Transform : Component {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Vector3 localPosition;
        Vector3 localAngles;

        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Vector3 position {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Vector3 eulerAngles {
            get { return Wrap(parentTransform == null ? localAngles : parentTransform.eulerAngles + localAngles); }
            set { localAngles = Wrap(parentTransform == null ? value : value - parentTransform.eulerAngles); }
        }

        public Vector3 localEulerAngles {
            get { return Wrap(localAngles); }
            set { localAngles = Wrap(value); }
        }

        public Quaternion rotation { get { return Quaternion.Euler(eulerAngles); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Transform parent {
            get { return parentTransform; }
            set {
                Vector3 worldPosition = position;
                Vector3 worldAngles = eulerAngles;
                if (parentTransform != null) {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null) {
                    value.children.Add(this);
                }
                position = worldPosition;
                eulerAngles = worldAngles;
            }
        }

        public void LookAt(Vector3 worldPosition) {
            Vector3 d = worldPosition - position;
            if (d.magnitude < 1e-5f) {
                return;
            }
            float flat = (float)Math.Sqrt(d.x * d.x + d.z * d.z);
            float yaw = (float)(Math.Atan2(d.x, d.z) * 180.0 / Math.PI);
            float pitch = (float)(-Math.Atan2(d.y, flat) * 180.0 / Math.PI);
            eulerAngles = new Vector3(pitch, yaw, 0);
        }

        public void Rotate(Vector3 eulers) { eulerAngles = eulerAngles + eulers; }
        public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }

        public void Translate(Vector3 translation, Space relativeTo) {
            position = position + (relativeTo == Space.World ? translation : rotation * translation);
        }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }

        static Vector3 Wrap(Vector3 v) { return new Vector3(Wrap(v.x), Wrap(v.y), Wrap(v.z)); }
        static float Wrap(float a) {
            a %= 360f;
            return a < 0 ? a + 360f : a;
        }
    }

    public class RectTransform : Transform {
        public Vector2 anchorMin { get; set; }
        public Vector2 anchorMax { get; set; } = new Vector2(1, 1);
    }
}
