// Stand-in of the engine (not the engine): time, input, camera, rendering, sound, logging and saved
// values, written from what the scripts in src/ call. The host (Host.cs) sets input and time.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime => Host.FrameTime * timeScale;
        internal static float time;
    }

    public enum KeyCode
    {
        None,
        Space,
        Tab,
        Escape,
        A,
        D,
        E,
        F,
        N,
        Q,
        R,
        S,
        W,
        Mouse0
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }
        public static Vector2 mouseScrollDelta { get; internal set; }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && heldBefore.Contains(key);
        public static bool GetButton(string buttonName) => buttonName == "Fire1" && GetKey(KeyCode.Mouse0);

        public static float GetAxisRaw(string axisName) => axisName switch
        {
            "Horizontal" => (GetKey(KeyCode.D) ? 1f : 0f) - (GetKey(KeyCode.A) ? 1f : 0f),
            "Vertical" => (GetKey(KeyCode.W) ? 1f : 0f) - (GetKey(KeyCode.S) ? 1f : 0f),
            _ => 0f
        };
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Host.Log.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Held in memory for this process only, while Unity's PlayerPrefs are saved to disk and
        /// read back in later runs.
        /// </summary>
        static readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out float value) ? value : defaultValue;

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            // Only raises a flag for the host; Unity's Quit ends the player.
            Host.QuitAsked = true;
        }
    }

    // A perspective camera of 60 degrees vertical field of view on a 1920 x 1080 screen.
    public class Camera : Behaviour
    {
        const float Width = 1920f, Height = 1080f;
        static readonly float pixelsPerUnit = Height / 2f / MathF.Tan(30f * Mathf.Deg2Rad);

        public static Camera main => Host.Live().Where(o => o.CompareTag("MainCamera")).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Ray ScreenPointToRay(Vector3 pos) =>
            new Ray(transform.position, transform.rotation * new Vector3((pos.x - Width / 2f) / pixelsPerUnit, (pos.y - Height / 2f) / pixelsPerUnit, 1f));

        // x and y in pixels, z the depth in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 seen = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(Width / 2f + seen.x / seen.z * pixelsPerUnit, Height / 2f + seen.y / seen.z * pixelsPerUnit, seen.z);
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true from here on, while Unity's turns false once the clip ends or
            // the source stops.
            isPlaying = true;
        }
    }
}
