// Stand-in for the Unity engine: time, saved preferences, logging, input, physics, resources and the plain components.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, unscaledDeltaTime, time;
        public static float timeScale = 1;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this in-memory dictionary and are lost when the process ends, unlike
        /// Unity, which writes PlayerPrefs to disk.
        /// </summary>
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return prefs.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { prefs.Remove(key); }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    /// <summary>
    /// Only three keys exist here, unlike Unity's KeyCode with its full keyboard, mouse and
    /// joystick set.
    /// </summary>
    public enum KeyCode { B, C, V }

    public static class Input
    {
        static HashSet<KeyCode> next = new HashSet<KeyCode>(), now = new HashSet<KeyCode>();
        /// <summary>The stand-in's own call: the key counts as pressed down during the next frame.</summary>
        public static void Press(KeyCode key) { next.Add(key); }
        public static bool GetKeyDown(KeyCode key) { return now.Contains(key); }
        internal static void BeginFrame() { now = next; next = new HashSet<KeyCode>(); }
    }

    public struct RaycastHit { public Vector3 point; }

    public static class Physics
    {
        // No colliders are simulated, so a ray hits nothing.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = default;
            return false;
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Application
    {
        /// <summary>
        /// A writable field here, set by scene loads; in Unity loadedLevelName is a read-only
        /// property.
        /// </summary>
        public static string loadedLevelName = "";
        public static bool isLoadingLevel { get { return Engine.loading; } }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Func<string, GameObject>> builders = new Dictionary<string, Func<string, GameObject>>();
        static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

        /// <summary>The stand-in's own call: the builder makes the prefab for a path, or for every path under a prefix.</summary>
        public static void Register(string pathOrPrefix, Func<string, GameObject> builder) { builders[pathOrPrefix] = builder; }

        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out var go)) return go;
            var key = builders.ContainsKey(path) ? path : builders.Keys.Where(path.StartsWith).OrderByDescending(k => k.Length).FirstOrDefault();
            if (key == null) return null;
            Engine.buildingAsset = true;
            try { go = builders[key](path); } finally { Engine.buildingAsset = false; }
            return loaded[path] = go;
        }

        public static T Load<T>(string path) where T : Object
        {
            // Whatever T asks for, this returns a new Sprite named after the path, so any other T
            // gives null; Unity loads the asset of type T at the path.
            return new Sprite { name = path } as T;
        }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Material : Object
    {
        public Color color = Color.white;
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial = new Material();
        bool own;
        // Reading material gives this renderer its own copy, as in Unity.
        public Material material
        {
            get { if (!own) { sharedMaterial = new Material(sharedMaterial); own = true; } return sharedMaterial; }
            set { sharedMaterial = value; own = true; }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, centerOfMass;
    }

    public class Collider : Component { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1, spatialBlend;
        public bool loop;
        /// <summary>
        /// Plays nothing in this stub, unlike Unity, which starts the clip.
        /// </summary>
        public void Play() { }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime;
        public bool IsName(string name) { return state == name; }
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        AnimatorStateInfo current;
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { current = new AnimatorStateInfo { state = stateName, normalizedTime = normalizedTime }; }
        public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return current; }
    }


    [AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class SpaceAttribute : Attribute { public SpaceAttribute() { } }
}
