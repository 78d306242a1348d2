// Stand-in for the Unity engine (UnityEngine): the members the game's scripts call, and Engine, the
// player loop that the host (example/ and tests/) drives frame by frame. No rendering, audio or
// physics simulation: triggers and collisions are delivered by the host, as the engine's physics would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The player loop: scenes by build index, lifecycle calls, frames, coroutines and held keys.
    /// </summary>
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
        static List<Action> nextFrame = new List<Action>();
        internal static bool building;
        internal static int pendingScene = -1;
        internal static AsyncOperation pendingAsync;
        public static int frameCount;
        public static string activeScene = "";
        public static float frameTime = 1f / 60f;

        public static void RegisterScene(int buildIndex, string name, Action build)
        {
            scenes[buildIndex] = new KeyValuePair<string, Action>(name, build);
        }

        /// <summary>Runs an action at the end of the next frame (the ad plugin's callbacks).</summary>
        public static void NextFrame(Action action) { nextFrame.Add(action); }

        public static void KeyDown(KeyCode key) { held.Add(key); }
        public static void KeyUp(KeyCode key) { held.Remove(key); released.Add(key); }

        /// <summary>Starts afresh: no scene, no coroutines, no keys, time running.</summary>
        public static void Reset()
        {
            Unload();
            coroutines.Clear(); nextFrame.Clear(); held.Clear(); released.Clear();
            pendingScene = -1; pendingAsync = null; activeScene = "";
            Time.timeScale = 1; Time.time = 0;
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds; t += frameTime) Frame();
        }

        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var b in Behaviours()) if (!b.started) { b.started = true; b.Call("Start"); }
            // FixedUpdate runs exactly once per frame while time runs. Unity instead runs it zero
            // or more times a frame, following its fixed timestep.
            if (Time.timeScale > 0) foreach (var b in Behaviours()) b.Call("FixedUpdate");
            foreach (var b in Behaviours()) b.Call("Update");
            foreach (var c in coroutines.ToArray())
            {
                if (c.done || c.startFrame == frameCount || Time.time < c.waitUntil) continue;
                c.Step();
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var b in Behaviours()) b.Call("LateUpdate");
            var actions = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (var a in actions) a();
            released.Clear();
            if (pendingAsync != null && pendingAsync.allowSceneActivation)
            {
                pendingAsync.isDone = true;
                pendingScene = pendingAsync.scene;
                pendingAsync = null;
            }
            if (pendingScene >= 0) Load();
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.ToArray().Where(o => o.activeSelf && !o.destroyed).SelectMany(o => o.components.ToArray())
                .OfType<MonoBehaviour>().Where(b => b.enabled && b.awakened && !b.gameObject.destroyed && b.gameObject.activeSelf);
        }

        /// <summary>Destroys every object of the scene; OnDestroy runs on each behaviour that woke.</summary>
        static void Unload()
        {
            foreach (var b in objects.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.awakened).ToArray())
                b.Call("OnDestroy");
            foreach (var o in objects) o.destroyed = true;
            objects.Clear();
        }

        static void Load()
        {
            var scene = scenes[pendingScene];
            pendingScene = -1;
            Unload();
            coroutines.Clear();
            activeScene = scene.Key;
            building = true;
            try { scene.Value(); }
            finally { building = false; }
            foreach (var o in objects.ToArray()) if (o.activeSelf) o.Awaken();
        }
    }

    /// <summary>
    /// There is no == overload or bool conversion, so a destroyed object here stays non-null. In
    /// Unity a destroyed object compares equal to null.
    /// </summary>
    public class Object
    {
        string objectName;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static void print(object message) { Debug.Log(message); }

        /// <summary>
        /// Unlike Unity, only a GameObject original works here: any other original gives a null
        /// source and throws. Components are copied with MemberwiseClone, so references stay
        /// shared, and a behaviour that already woke keeps its awakened and started flags, so Awake
        /// and Start never run on the copy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)c.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.activeSelf = false;
            copy.SetActive(source.activeSelf);
            return copy as T;
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        /// <summary>Components of type T on active objects, enabled or not.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool destroyed;
        public bool activeSelf { get; internal set; } = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (!Engine.building && activeSelf && !destroyed) Awaken();
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public bool CompareTag(string t) { return tag == t; }

        /// <summary>
        /// A tag that is not defined gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string t)
        {
            return Engine.objects.Where(o => o.activeSelf && o.tag == t).ToArray();
        }

        /// <summary>Awake (then OnEnable) once, when first active; later activations call OnEnable,
        /// deactivation OnDisable and the end of the object's coroutines.</summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (Engine.building || destroyed) return;
            foreach (var b in components.OfType<MonoBehaviour>().ToArray())
            {
                if (value && !b.awakened) b.Wake();
                else if (value && b.enabled) b.Call("OnEnable");
                else if (!value && b.awakened)
                {
                    b.StopAllCoroutines();
                    if (b.enabled) b.Call("OnDisable");
                }
            }
        }

        internal void Awaken()
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToArray()) if (!b.awakened && activeSelf) b.Wake();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        /// <summary>
        /// This searches only the object's own components, since there is no hierarchy. Unity also
        /// searches the children.
        /// </summary>
        public T GetComponentInChildren<T>() { return gameObject.GetComponent<T>(); }
        public bool CompareTag(string t) { return gameObject.tag == t; }
        internal object Clone() { return MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal bool awakened, started;

        internal void Wake()
        {
            awakened = true;
            Call("Awake");
            if (enabled && gameObject.activeSelf) Call("OnEnable");
        }

        /// <summary>Calls a lifecycle method found by name; as in the engine, an exception is logged
        /// and the loop goes on.</summary>
        internal void Call(string method)
        {
            var key = GetType().FullName + "." + method;
            if (!methods.TryGetValue(key, out var info))
                methods[key] = info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (info == null) return;
            // A Start written as an IEnumerator is invoked, but as an iterator it runs none of its
            // body. Unity runs such a Start as a coroutine.
            try { info.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null); }
            catch (Exception e) { Debug.LogException(e); }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = this, startFrame = Engine.frameCount };
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (var c in Engine.coroutines) if (c.owner == this) c.done = true;
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal int startFrame;
        internal float waitUntil;
        internal bool done;

        internal void Step()
        {
            if (owner.gameObject.destroyed || !owner.gameObject.activeSelf) { done = true; return; }
            try
            {
                if (!routine.MoveNext()) { done = true; return; }
            }
            catch (Exception e) { done = true; Debug.LogException(e); return; }
            // Anything yielded other than WaitForSeconds resumes after one frame, including a
            // nested coroutine or an AsyncOperation. Unity waits for that routine or load to
            // finish.
            var wait = routine.Current as WaitForSeconds;
            waitUntil = wait == null ? 0 : Time.time + wait.seconds;
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public void Translate(Vector3 translation) { position = position + TransformDirection(translation); }
        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        /// <summary>
        /// Each float is printed in full. Unity rounds each one to a fixed number of decimals.
        /// </summary>
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    /// <summary>Keeps the x, y, z, w it is given; rotates in the engine's order (z, then x, then y).</summary>
    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        public static Quaternion Euler(float x, float y, float z)
        {
            Func<float, float> s = a => (float)Math.Sin(a * Math.PI / 360), c = a => (float)Math.Cos(a * Math.PI / 360);
            var qx = new Quaternion(s(x), 0, 0, c(x));
            var qy = new Quaternion(0, s(y), 0, c(y));
            var qz = new Quaternion(0, 0, s(z), c(z));
            return qy * qx * qz;
        }

        public Vector3 eulerAngles
        {
            get
            {
                Func<double, float> deg = r => (float)((r * 180 / Math.PI % 360 + 360) % 360);
                double sx = Math.Max(-1, Math.Min(1, -2 * (y * z - w * x)));
                return new Vector3(deg(Math.Asin(sx)), deg(Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
                    deg(Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
            }
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color blue { get { return new Color(0, 0, 1); } }
        public static Color white { get { return new Color(1, 1, 1); } }
        /// <summary>
        /// Every channel is compared exactly. Unity's == allows a tiny tolerance.
        /// </summary>
        public static bool operator ==(Color p, Color q) { return p.r == q.r && p.g == q.g && p.b == q.b && p.a == q.a; }
        public static bool operator !=(Color p, Color q) { return !(p == q); }
        public override bool Equals(object o) { return o is Color && this == (Color)o; }
        public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode(); }
        public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime;
        public static float time;
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Max(0, Math.Min(1, t)); }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    /// <summary>Saved settings, kept for the run: 0, 0 and "" for a key never set.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the process. Unity writes them to disk.
        /// </summary>
        static Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key) { return values.TryGetValue(key, out var v) && v is int ? (int)v : 0; }
        public static float GetFloat(string key) { return values.TryGetValue(key, out var v) && v is float ? (float)v : 0f; }
        public static string GetString(string key) { return values.TryGetValue(key, out var v) && v is string ? (string)v : ""; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public enum KeyCode { A, B, C, Q, Escape }

    public static class Input
    {
        public static bool GetKey(KeyCode key) { return Engine.held.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return Engine.released.Contains(key); }
    }

    /// <summary>The engine's log, written to standard error.</summary>
    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogException(Exception e) { Console.Error.WriteLine(e); }
        /// <summary>
        /// This draws nothing. Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>The nearest active, enabled collider box that the ray enters (one it starts in is
        /// passed over).</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            foreach (var c in Object.FindObjectsOfType<Collider>().Where(c => c.enabled))
            {
                float near = 0, far = float.MaxValue;
                // The box is axis-aligned around the position and ignores rotation. Unity's box
                // colliders turn with their object.
                var min = c.transform.position - c.size * 0.5f;
                var max = c.transform.position + c.size * 0.5f;
                float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
                float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
                bool inside = true;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    inside &= o[i] >= lo[i] && o[i] <= hi[i];
                    if (d[i] == 0) { if (o[i] < lo[i] || o[i] > hi[i]) near = float.MaxValue; continue; }
                    float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (!inside && near <= far && near < hit.distance) hit = new RaycastHit { collider = c, distance = near };
            }
            return hit.collider != null;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public Vector3 size = Vector3.one;
    }

    public class WheelCollider : Collider
    {
        public float steerAngle, rpm;
    }

    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public class Camera : Behaviour { public float orthographicSize = 5; }
    public class Light : Behaviour { public float intensity = 1, range = 10, spotAngle = 30; }
    public class AudioClip : Object { }
    public class AudioListener : Behaviour { }
    public class Material : Object { }
    public class Sprite : Object { }
    public class SpriteRenderer : Component { public Color color = Color.white; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        /// <summary>Plays nothing: there is no audio here.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out var v) && v; }
    }

    public static class RenderSettings
    {
        public static Color ambientSkyColor, ambientGroundColor, ambientEquatorColor;
        public static Material skybox;
    }

    public static class QualitySettings
    {
        public static int masterTextureLimit;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int scene;
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
        public float progress { get { return isDone ? 1f : 0.9f; } }
    }
}
