// Stand-in for the rest of the Unity engine the game touches: time, saved prefs, input fed by the host,
// camera, lights, render settings, audio and particles (they record that they play; nothing is heard or
// drawn), the application, the log, inspector attributes, screenshots and yield instructions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    // Kept in a plain file in the working directory, so the next start sees the last run's values.
    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.txt";
        static Dictionary<string, int> prefs;

        static Dictionary<string, int> Prefs => prefs ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Prefs.TryGetValue(key, out int value) ? value : 0;
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void SetInt(string key, int value) { Prefs[key] = value; Save(); }
        public static void DeleteAll() { Prefs.Clear(); Save(); }
        static void Save() => File.WriteAllLines(path, Prefs.Select(p => p.Key + "=" + p.Value));
    }

    public enum KeyCode { C, F, N, R, S }

    // Fed by the host: the keys held and pressed in the next frame, and the finger (mouse button 0).
    public static class Input
    {
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
        public static bool mouseDown, mouseUp;
        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetMouseButtonDown(int button) => mouseDown;
        public static bool GetMouseButtonUp(int button) => mouseUp;
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
        public static Camera main => Engine.objects.FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy)?.GetComponent<Camera>();
    }

    public class Light : Behaviour
    {
        public float intensity;
        public Color color;
    }

    public static class RenderSettings
    {
        public static Material skybox;
        public static Color ambientLight, fogColor;
    }

    public class Material : Object { }

    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class Application
    {
        public static string persistentDataPath => Directory.GetCurrentDirectory();
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    // No renderer: the screenshot is an empty placeholder file.
    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename) => File.WriteAllBytes(filename, new byte[0]);
    }

    public class WaitForFixedUpdate { }

    public class WaitForEndOfFrame { }

    public abstract class PropertyAttribute : Attribute { }

    public class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SpaceAttribute : PropertyAttribute
    {
        public SpaceAttribute(float height) { }
    }

    public class RangeAttribute : PropertyAttribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class HideInInspector : Attribute { }

    // Every UI Graphic has one; CrossFadeAlpha tweens its alpha over simulated time.
    public class CanvasRenderer : Component
    {
        float alpha = 1, from, to, duration, elapsed;
        internal bool ignoreTimeScale;

        public float GetAlpha() => alpha;
        public void SetAlpha(float value) => alpha = value;

        internal void CrossFade(float target, float seconds, bool ignoreScale)
        {
            from = alpha;
            to = target;
            duration = seconds;
            elapsed = 0;
            ignoreTimeScale = ignoreScale;
            Engine.tweens.Remove(this);
            Engine.tweens.Add(this);
            Tick(0);
        }

        internal void Tick(float dt)
        {
            elapsed += dt;
            alpha = duration <= 0 ? to : Mathf.Lerp(from, to, elapsed / duration);
            if (elapsed >= duration) Engine.tweens.Remove(this);
        }
    }
}
