// Stand-in for the Unity engine (UnityEngine.dll), not Unity itself: time, screen, input, the application,
// the log, PlayerPrefs, Resources and the components that keep plain state (no physics, sound or rendering).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime;
        public static float timeScale = 1;
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public enum KeyCode { None, A, Space, Escape, UpArrow }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastFrame = new HashSet<KeyCode>();
        static readonly List<Touch> touchList = new List<Touch>();
        static float horizontal;
        public static Vector3 acceleration { get; private set; }
        public static Touch[] touches { get { return touchList.ToArray(); } }

        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        /// <summary>
        /// Unlike Unity, where GetKeyDown holds only in the frame the key goes down, here it is
        /// true in every frame the host sets the key, just as GetKey is.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return lastFrame.Contains(key) && !keys.Contains(key); }
        /// <summary>
        /// Every axis name but Horizontal gives 0 here, where Unity reads the named axis from its
        /// input settings.
        /// </summary>
        public static float GetAxis(string axisName) { return axisName == "Horizontal" ? horizontal : 0; }

        // Host-only setters. A key and a touch last one frame; the axis and the tilt stay until changed.
        public static void SetKey(KeyCode key) { keys.Add(key); }
        public static void SetTouch(Vector2 position, TouchPhase phase) { touchList.Add(new Touch { position = position, phase = phase }); }
        public static void SetAxis(float value) { horizontal = value; }
        public static void SetAcceleration(Vector3 value) { acceleration = value; }

        internal static void Clear() { lastFrame.Clear(); lastFrame.UnionWith(keys); keys.Clear(); touchList.Clear(); }
    }

    public static class Application
    {
        public static int loadedLevel;
        public static void LoadLevel(int index) { Engine.pending = index.ToString(); }
        public static void LoadLevel(string name) { Engine.pending = name; }
        public static void Quit() { Debug.Log("Application.Quit"); Engine.Quit = true; }
        /// <summary>
        /// Only logged; Unity opens the address in a browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Write(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Engine.Write("Error: " + message); }
    }

    // In memory; Save writes them to PlayerPrefs.txt in the working folder, read back at the first use in a later run.
    public static class PlayerPrefs
    {
        const string File = "PlayerPrefs.txt";
        static Dictionary<string, object> prefs;

        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, object>();
                if (System.IO.File.Exists(File))
                    foreach (string[] p in System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                        prefs[p[0]] = p[1] == "int" ? (object)int.Parse(p[2]) : p[2];
                return prefs;
            }
        }

        public static int GetInt(string key) { object v; return Prefs.TryGetValue(key, out v) && v is int ? (int)v : 0; }
        public static string GetString(string key) { object v; return Prefs.TryGetValue(key, out v) && v is string ? (string)v : ""; }
        public static void SetInt(string key, int value) { Prefs[key] = value; }
        public static void SetString(string key, string value) { Prefs[key] = value; }
        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static void DeleteAll() { prefs = new Dictionary<string, object>(); }
        public static void Save() { System.IO.File.WriteAllLines(File, Lines()); }

        internal static IEnumerable<string> Lines()
        {
            return Prefs.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value).ToList();
        }
    }

    public static class Resources
    {
        // A Texture2D named path where Resources/path.png stands beside the assemblies, else null.
        public static Object Load(string path)
        {
            // Only png files give anything, and always as a Texture2D; Unity's Resources.Load
            // returns any kind of asset kept under a Resources folder.
            if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png"))) return null;
            return new Texture2D(1, 1) { name = path };
        }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, isPlaying;
        /// <summary>
        /// isPlaying stays true until Stop, while Unity's turns false once a clip that does not
        /// loop has ended.
        /// </summary>
        public void Play() { isPlaying = true; Debug.Log(name + " plays " + (clip ? clip.name : "nothing") + (loop ? " in a loop" : "")); }
        public void Stop() { isPlaying = false; Debug.Log(name + " stops " + (clip ? clip.name : "nothing")); }
        public void PlayOneShot(AudioClip clip) { Debug.Log(name + " plays " + (clip ? clip.name : "nothing") + " once"); }
    }

    public class AudioListener : Behaviour
    {
        public static bool pause;
        public static float volume = 1;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, centerOfMass;
        public float drag;
    }

    public class Collider : Component { }

    public class WheelCollider : Collider
    {
        public float radius = 0.5f, rpm, steerAngle, motorTorque, brakeTorque;
    }

    public struct ContactPoint
    {
        public Collider otherCollider;
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    public class Camera : Behaviour
    {
        public float farClipPlane = 1000;
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;

        // Answers whether the texture is enabled or not, as Unity's does.
        public bool HitTest(Vector3 screenPosition)
        {
            Vector3 p = transform.position;
            Rect r = new Rect(pixelInset.x + p.x * Screen.width, pixelInset.y + p.y * Screen.height, pixelInset.width, pixelInset.height);
            return r.Contains(screenPosition);
        }
    }
}
