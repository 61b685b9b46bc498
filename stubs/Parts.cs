// Stand-in for the game engine's (UnityEngine) parts: cameras, materials, renderers, animators,
// particles, box colliders and physics queries, scenes, resources, saved settings and input.
// Rendering, audio and input devices are not rebuilt: these parts hold state only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineLoop.Objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
                return null;
            }
        }
        public float depth;
        public float fieldOfView = 60;
        public Color backgroundColor;
        /// <summary>
        /// A fixed screen size that can be set here; in Unity these are read-only and follow the
        /// screen and the viewport.
        /// </summary>
        public float pixelWidth = 1280, pixelHeight = 720;

        /// <summary>A plain perspective projection: pixels across, pixels up, distance ahead.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float f = 0.5f * pixelHeight / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float z = Math.Abs(v.z) < 1e-5f ? 1e-5f : v.z;
            return new Vector3(pixelWidth / 2 + v.x * f / z, pixelHeight / 2 + v.y * f / z, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            float f = 0.5f * pixelHeight / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            Vector3 v = new Vector3((s.x - pixelWidth / 2) * s.z / f, (s.y - pixelHeight / 2) * s.z / f, s.z);
            return transform.position + transform.rotation * v;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public Color color;
        public void SetFloat(string prop, float v) { values[prop] = v; }
        public float GetFloat(string prop) { return values.TryGetValue(prop, out object v) ? (float)v : 0; }
        public void SetVector(string prop, Vector4 v) { values[prop] = v; }
        public Vector4 GetVector(string prop) { return values.TryGetValue(prop, out object v) ? (Vector4)v : default(Vector4); }
        public void SetColor(string prop, Color c) { values[prop] = c; }
        public Color GetColor(string prop) { return values.TryGetValue(prop, out object v) ? (Color)v : default(Color); }
    }

    public class Renderer : Component
    {
        Material mat;
        public bool enabled = true;
        public int sortingOrder;
        public Material sharedMaterial { get { return mat ?? (mat = new Material()); } set { mat = value; } }
        /// <summary>
        /// This gives the shared material itself; in Unity, reading material makes a copy for this
        /// renderer on first use.
        /// </summary>
        public Material material { get { return sharedMaterial; } set { mat = value; } }
    }

    public class MeshRenderer : Renderer { }

    /// <summary>Records triggers; the events that the scene set for a trigger are sent after their delay.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, List<KeyValuePair<float, string>>> events = new Dictionary<string, List<KeyValuePair<float, string>>>();
        public readonly List<string> triggers = new List<string>();
        /// <summary>
        /// This value is only stored: event delays in SetTrigger do not scale with it, though clip
        /// playback does in Unity.
        /// </summary>
        public float speed = 1;

        /// <summary>The scene's part: an animation event of the clip that a trigger plays.</summary>
        public void AddEvent(string trigger, float delay, string method)
        {
            if (!events.ContainsKey(trigger)) events[trigger] = new List<KeyValuePair<float, string>>();
            events[trigger].Add(new KeyValuePair<float, string>(delay, method));
        }

        public void SetTrigger(string trigger)
        {
            triggers.Add(trigger);
            if (!events.TryGetValue(trigger, out var list)) return;
            foreach (var e in list)
                EngineLoop.Schedule(e.Key, () => { if (gameObject.activeInHierarchy) gameObject.SendMessage(e.Value); });
        }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public string clip;
        public void Play() { isPlaying = true; }
        public void Play(string name) { clip = name; isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    /// <summary>A box: BoxCollider's center and size in the object's space; a plain Collider is a unit box.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual Vector3 Center { get { return Vector3.zero; } }
        internal virtual Vector3 Size { get { return Vector3.one; } }

        internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }

        /// <summary>World-space box bounds (axis-aligned around the rotated box).</summary>
        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 s = Vector3.Scale(transform.lossyScale, Size) / 2;
            Vector3 c = transform.TransformPoint(Center);
            Quaternion r = transform.rotation;
            Vector3 ext = Vector3.zero;
            // A rotated box grows to its axis-aligned bounds, so raycasts and overlaps here reach
            // space outside the box that Unity's oriented box tests miss.
            foreach (Vector3 axis in new[] { r * new Vector3(s.x, 0, 0), r * new Vector3(0, s.y, 0), r * new Vector3(0, 0, s.z) })
                ext += new Vector3(Math.Abs(axis.x), Math.Abs(axis.y), Math.Abs(axis.z));
            min = c - ext;
            max = c + ext;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 Center { get { return center; } }
        internal override Vector3 Size { get { return size; } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        static IEnumerable<Collider> Colliders(int layerMask)
        {
            return EngineLoop.Objects.ToArray().Where(go => (layerMask & (1 << go.layer)) != 0)
                .SelectMany(go => go.GetComponents<Collider>()).Where(c => c.Live);
        }

        /// <summary>
        /// The default mask of -1 takes every layer; Unity's default leaves out the Ignore Raycast
        /// layer.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask = -1)
        {
            return Raycast(ray.origin, ray.direction, out hit, maxDistance, layerMask);
        }

        /// <summary>The nearest box that the ray enters within maxDistance (slab test).</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask = -1)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            direction = direction.normalized;
            foreach (Collider c in Colliders(layerMask))
            {
                c.Bounds(out Vector3 min, out Vector3 max);
                // Because near starts at 0, a ray that starts inside a box hits it at distance 0;
                // Unity does not report colliders that contain the ray's origin.
                float near = 0, far = maxDistance;
                float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
                float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) near = far + 1; continue; }
                    float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < hit.distance)
                    hit = new RaycastHit { distance = near, point = origin + direction * near, collider = c };
            }
            return hit.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 center, float radius, int layerMask = -1)
        {
            return Colliders(layerMask).Where(c =>
            {
                c.Bounds(out Vector3 min, out Vector3 max);
                Vector3 nearest = new Vector3(Mathf.Clamp(center.x, min.x, max.x), Mathf.Clamp(center.y, min.y, max.y), Mathf.Clamp(center.z, min.z, max.z));
                return (nearest - center).sqrMagnitude <= radius * radius;
            }).ToArray();
        }

        static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax)
        {
            return amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y && amin.z <= bmax.z && amax.z >= bmin.z;
        }

        /// <summary>Sends OnTriggerEnter to both objects of each pair that starts to overlap, one of them a trigger.</summary>
        internal static void CheckTriggers(HashSet<(Collider, Collider)> touching)
        {
            // Pairs need no Rigidbody here, and only OnTriggerEnter is sent; Unity needs a
            // Rigidbody on one side and also sends OnTriggerStay and OnTriggerExit.
            Collider[] all = Colliders(-1).ToArray();
            Vector3[] min = new Vector3[all.Length], max = new Vector3[all.Length];
            for (int i = 0; i < all.Length; i++) all[i].Bounds(out min[i], out max[i]);
            List<(Collider, Collider)> now = new List<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                    if ((all[i].isTrigger || all[j].isTrigger) && all[i].gameObject != all[j].gameObject && Overlap(min[i], max[i], min[j], max[j]))
                        now.Add((all[i], all[j]));
            foreach (var pair in now)
                if (!touching.Contains(pair))
                {
                    if (pair.Item1.Live && pair.Item2.Live) pair.Item1.SendMessage("OnTriggerEnter", pair.Item2);
                    if (pair.Item1.Live && pair.Item2.Live) pair.Item2.SendMessage("OnTriggerEnter", pair.Item1);
                }
            touching.Clear();
            touching.UnionWith(now);
        }
    }

    public static class RenderSettings
    {
        public static Color fogColor;
        public static float fogStartDistance, fogEndDistance;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static Vector3 mousePosition;
        /// <summary>The keys the device reports pressed in this frame; the host adds one, the loop clears them after the frame.</summary>
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        public float progress { get { return isDone ? 1 : 0; } }
    }

    public static class Application
    {
        /// <summary>Replaces the scene: objects not kept by DontDestroyOnLoad go, the named scene is built.</summary>
        public static AsyncOperation LoadLevelAsync(string sceneName)
        {
            // The scene is replaced at once and the operation comes back done; Unity loads it over
            // later frames.
            EngineLoop.LoadScene(sceneName);
            return new AsyncOperation { isDone = true };
        }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        /// <summary>Reads Resources/&lt;path&gt;.txt beside the program; null when there is none.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            // Only a TextAsset comes back; for any other T the as cast gives null.
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) as T : null;
        }
    }

    /// <summary>Saved settings, kept in memory for the program's life.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static void SetInt(string key, int v) { values[key] = v; }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) ? (int)v : defaultValue; }
        public static void SetString(string key, string v) { values[key] = v; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) ? (string)v : defaultValue; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void Save() { }
    }
}
