// Stand-in for the Unity engine's services and built-in components (UnityEngine): time and input
// set by the host, camera, 2D physics, saved preferences, logging, resources, renderers and sound.
// Only the members the game and its host call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>Steps by a fixed frame time that the host chooses.</summary>
    public static class Time
    {
        public static float deltaTime = 1f / 30f;
        public static float time { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Reset() { time = 0f; frameCount = 0; }
        internal static void Advance() { frameCount++; time += deltaTime; }
    }

    public enum KeyCode { None, Space, Escape }

    /// <summary>Pointer and keys as the host sets them for the next frame.</summary>
    public static class Input
    {
        private static bool mouseHeld, mouseWasHeld;
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition;

        public static void SetMouse(Vector3 screenPosition, bool held)
        {
            mousePosition = screenPosition;
            mouseHeld = held;
        }

        public static void PressKey(KeyCode key) { keysDown.Add(key); }

        /// <summary>
        /// Only button 0 can ever read as held in this stub; Unity also reports the other mouse
        /// buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        internal static bool MouseWentDown { get { return mouseHeld && !mouseWasHeld; } }

        internal static void EndFrame()
        {
            keysDown.Clear();
            mouseWasHeld = mouseHeld;
        }

        internal static void Reset()
        {
            mouseHeld = mouseWasHeld = false;
            keysDown.Clear();
        }
    }

    /// <summary>An orthographic camera on a portrait screen of pixelWidth by pixelHeight.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public int pixelWidth = 1080;
        public int pixelHeight = 1920;

        public static Camera main
        {
            get
            {
                foreach (Camera camera in Engine.FindAll<Camera>())
                    if (camera.CompareTag("MainCamera"))
                        return camera;
                return null;
            }
        }

        private Vector3 Half { get { return new Vector3(orthographicSize * pixelWidth / pixelHeight, orthographicSize, 0f); } }

        /// <summary>
        /// The camera's rotation is ignored and the projection is always orthographic, unlike
        /// Unity, which uses the camera's full transform and its own projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (screen.x / pixelWidth * 2f - 1f) * Half.x, p.y + (screen.y / pixelHeight * 2f - 1f) * Half.y, p.z + screen.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 p = transform.position;
            return new Vector3(((world.x - p.x) / Half.x + 1f) / 2f * pixelWidth, ((world.y - p.y) / Half.y + 1f) / 2f * pixelHeight, world.z - p.z);
        }
    }

    public class Collider2D : Behaviour
    {
        internal virtual bool OverlapPoint(Vector2 point) { return false; }
        internal virtual float Entry(Vector2 origin, Vector2 direction, float distance) { return -1f; }
    }

    /// <summary>An axis-aligned box of size (scaled with the object) round the object's position.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        private void Box(out Vector2 min, out Vector2 max)
        {
            Vector3 p = transform.position;
            Vector3 s = transform.lossyScale;
            Vector2 half = new Vector2(Math.Abs(size.x * s.x) / 2f, Math.Abs(size.y * s.y) / 2f);
            min = new Vector2(p.x - half.x, p.y - half.y);
            max = new Vector2(p.x + half.x, p.y + half.y);
        }

        internal override bool OverlapPoint(Vector2 point)
        {
            Box(out Vector2 min, out Vector2 max);
            return point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y;
        }

        /// <summary>Where along the ray the box is first met (0 from inside), or -1.</summary>
        internal override float Entry(Vector2 origin, Vector2 direction, float distance)
        {
            Box(out Vector2 min, out Vector2 max);
            float near = 0f, far = distance;
            float[] o = { origin.x, origin.y }, d = { direction.x, direction.y }, lo = { min.x, min.y }, hi = { max.x, max.y };
            for (int axis = 0; axis < 2; axis++)
            {
                if (Math.Abs(d[axis]) < 1e-6f)
                {
                    if (o[axis] < lo[axis] || o[axis] > hi[axis])
                        return -1f;
                    continue;
                }
                float t1 = (lo[axis] - o[axis]) / d[axis], t2 = (hi[axis] - o[axis]) / d[axis];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far)
                    return -1f;
            }
            return near;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
    }

    public static class Physics2D
    {
        /// <summary>The nearest enabled collider on the layers of the mask that the ray meets.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            // With no hit, the result keeps a null collider and a distance of float.MaxValue,
            // where Unity returns a zeroed hit. Distances are counted in lengths of direction
            // because it is not normalized here, while Unity normalizes it. For example, direction
            // (2, 0) reaching a box edge 4 units away gives a distance of 2.
            RaycastHit2D hit = new RaycastHit2D { distance = float.MaxValue };
            foreach (Collider2D collider in Engine.FindAll<Collider2D>())
            {
                if (!collider.enabled || (layerMask & (1 << collider.gameObject.layer)) == 0)
                    continue;
                float t = collider.Entry(origin, direction, distance);
                if (t >= 0f && t < hit.distance)
                    hit = new RaycastHit2D { collider = collider, distance = t };
            }
            return hit;
        }
    }

    /// <summary>Kept in memory; read from and written to the file that the host names.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private static string file;

        private sealed class Stored
        {
            public Dictionary<string, int> Int { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Float { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> String { get; set; } = new Dictionary<string, string>();
        }

        /// <summary>Host: forget everything, then read the file when there is one.</summary>
        public static void Load(string path)
        {
            values.Clear();
            file = path;
            if (path == null || !File.Exists(path))
                return;
            Stored stored = JsonSerializer.Deserialize<Stored>(File.ReadAllText(path));
            foreach (var p in stored.Int) values[p.Key] = p.Value;
            foreach (var p in stored.Float) values[p.Key] = p.Value;
            foreach (var p in stored.String) values[p.Key] = p.Value;
        }

        public static void Save()
        {
            if (file == null)
                return;
            Stored stored = new Stored();
            foreach (var p in values)
            {
                if (p.Value is int i) stored.Int[p.Key] = i;
                else if (p.Value is float f) stored.Float[p.Key] = f;
                else stored.String[p.Key] = (string)p.Value;
            }
            File.WriteAllText(file, JsonSerializer.Serialize(stored, new JsonSerializerOptions { WriteIndented = true }));
        }

        private static T Get<T>(string key, T defaultValue)
        {
            return values.TryGetValue(key, out object value) && value is T typed ? typed : defaultValue;
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
    }

    /// <summary>Writes to standard error; errors are also kept for the host to read.</summary>
    public static class Debug
    {
        public static readonly List<string> errors = new List<string>();

        public static void Log(object message) { Console.Error.WriteLine("log: " + message); }

        public static void LogError(object message)
        {
            errors.Add(message.ToString());
            Console.Error.WriteLine("error: " + message);
        }
    }

    public static class Application
    {
        /// <summary>
        /// Only logs the address, where Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("open " + url); }

        /// <summary>Saves the preferences and asks the host to end the program.</summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.QuitRequested = true;
        }
    }

    /// <summary>Art and sound are not here: every asset is a blank placeholder named by its path.</summary>
    public static class Resources
    {
        /// <summary>
        /// A missing path never gives null, as it does in Unity, and each call makes a new object
        /// instead of returning the same loaded asset.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            return new T { name = path };
        }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Renderer : Component
    {
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    /// <summary>No sound is played here.</summary>
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    /// <summary>Plays nothing: triggers are only recorded.</summary>
    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();

        public void SetTrigger(string name) { triggers.Add(name); }
    }

    /// <summary>Alive for its duration from the first time it is asked.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1f;
        private float started = -1f;

        public bool IsAlive()
        {
            if (started < 0f)
                started = Time.time;
            return Time.time - started < duration;
        }
    }

    public class CanvasGroup : Behaviour
    {
        [SerializeField] private float m_Alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;

        public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
    }
}
