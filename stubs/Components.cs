// Stand-in for the Unity engine's built-in components and assets (physics, camera, renderers,
// audio, animation, lights, legacy particles, TextMesh, materials, sprites, clips). They keep the
// values set on them; nothing is drawn, played or simulated. Physics answers queries from the
// positions of the active colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine {

    public class Collider : Component { }

    public class Collision {
        internal Collision(GameObject other) { gameObject = other; collider = other.GetComponent<Collider>(); }
        public GameObject gameObject { get; }
        public Collider collider { get; }
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool useGravity { get; set; } = true;
        public float mass { get; set; } = 1f;

        public void AddForce(Vector3 force, ForceMode mode) {
            // The Force mode scales by Time.deltaTime / mass and changes velocity at once; Unity
            // applies forces in the physics step and also has Acceleration and VelocityChange
            // modes.
            velocity = velocity + force * ((mode == ForceMode.Impulse ? 1f : Time.deltaTime) / mass);
        }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force) {
            Vector3 away = transform.position - explosionPosition;
            if (explosionRadius > 0 && away.magnitude > explosionRadius) {
                return;
            }
            // Every body within the radius gets the full force; in Unity the force falls off
            // linearly with distance.
            away.y += upwardsModifier;
            AddForce(away.normalized * explosionForce, mode);
        }
    }

    public struct Ray {
        internal Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        internal readonly Vector3 origin;
        internal readonly Vector3 direction;
    }

    public struct RaycastHit {
        internal Collider collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics {
        /// <summary>The colliders of active objects whose position lies within the radius.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius) {
            List<Collider> found = new List<Collider>();
            foreach (Collider c in Colliders()) {
                // Only the object's position is tested; Unity tests the collider's shape, so a
                // large collider centred outside the radius is missed here.
                if ((c.transform.position - position).magnitude <= radius) {
                    found.Add(c);
                }
            }
            return found.ToArray();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);
        }

        /// <summary>The nearest collider whose position lies within 1 unit of the ray.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            float nearest = float.MaxValue;
            foreach (Collider c in Colliders()) {
                Vector3 to = c.transform.position - origin;
                float along = Vector3.Dot(to, dir);
                if (along >= 0 && along <= maxDistance && along < nearest && (to - dir * along).magnitude <= 1f) {
                    nearest = along;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }

        static IEnumerable<Collider> Colliders() {
            foreach (GameObject go in EngineLoop.Objects) {
                Collider c = go.GetComponent<Collider>();
                if (c != null && go.activeInHierarchy) {
                    yield return c;
                }
            }
        }
    }

    public class Camera : Behaviour {
        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main {
            get {
                foreach (GameObject go in EngineLoop.Objects) {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled && go.tag == "MainCamera" && go.activeInHierarchy) {
                        return c;
                    }
                }
                return null;
            }
        }

        /// <summary>From the camera through the screen point, with a 60 degree vertical field of view.</summary>
        public Ray ScreenPointToRay(Vector3 position) {
            // The field of view is fixed at 60 degrees and the ray starts at the camera's
            // position; Unity uses the camera's fieldOfView and starts the ray on the near plane.
            float half = Screen.height * 0.5f;
            float tan = (float)Math.Tan(Math.PI / 6);
            Vector3 local = new Vector3((position.x - Screen.width * 0.5f) / half * tan, (position.y - half) / half * tan, 1f);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public class Light : Behaviour { }

    public class Material : Object {
        internal Material() { }
        public Color color { get; set; } = Color.white;
    }

    public class Sprite : Object {
        internal Sprite() { }
    }

    public class AudioClip : Object {
        internal AudioClip() { }
    }

    public class Renderer : Component {
        Material own;

        /// <summary>Reading it gives this renderer its own material, as Unity does.</summary>
        public Material material {
            get {
                if (own == null) {
                    own = new Material { name = sharedMaterial == null ? "Default" : sharedMaterial.name + " (Instance)", color = sharedMaterial == null ? Color.white : sharedMaterial.color };
                }
                return own;
            }
            set { own = value; sharedMaterial = value; }
        }

        public Material sharedMaterial { get; set; }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class LineRenderer : Renderer {
        internal Vector3[] positions = new Vector3[0];
        internal Color startColor, endColor;

        public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
    }

    public class AudioSource : Behaviour {
        internal AudioClip played;

        public AudioClip clip { get; set; }
        public void Play() { played = clip; }

        /// <summary>
        /// Plays nothing; Unity makes a temporary object that plays the clip and is then destroyed.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public class Animator : Behaviour {
        internal readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        /// <summary>
        /// The trigger stays true; Unity resets it when a transition uses it.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }
    }

    public class Animation : Behaviour {
        internal string playing;
        /// <summary>
        /// Returns true even for an unknown name; Unity gives false when no such clip exists.
        /// </summary>
        public bool Play(string animation) { playing = animation; return true; }
    }

    /// <summary>The legacy particle animator: five colours and a rotation axis.</summary>
    public class ParticleAnimator : Component {
        public Color[] colorAnimation { get; set; } = new Color[] { Color.white, Color.white, Color.white, Color.white, Color.white };
        public Vector3 worldRotationAxis { get; set; }
    }

    public class TextMesh : Component {
        public string text { get; set; }
    }
}
