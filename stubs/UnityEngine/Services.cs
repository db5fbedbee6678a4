// Stand-in for the Unity engine (not Unity's code): logging, settings, JSON, screen, time, camera,
// audio, Animator, scene loading and the Android bridge, with only the members the game's scripts
// call and what a host needs to drive them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogException(Exception exception) => Console.WriteLine($"{exception.GetType().Name}: {exception.Message}");
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>Fills the fields whose names match the JSON keys exactly.</summary>
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    /// <summary>Set by the host.</summary>
    public static class Screen
    {
        public static int width { get; set; }
        public static int height { get; set; }
    }

    public static class Time
    {
        public static float deltaTime => Engine.FrameTime;
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;
        internal override string Describe() => $"camera size {orthographicSize:0.##}";
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
        internal override string Describe() => $"alpha {alpha:0.##}";
    }

    /// <summary>Only a name: the game's sounds are blank placeholders.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Component
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("[sound] " + clip?.name);
    }

    /// <summary>Plays named clips. The host gives a clip its length and the event sent to this
    /// object, as SendMessage, when the clip ends.</summary>
    public class Animator : MonoBehaviour
    {
        public float speed = 1;
        public Dictionary<string, (float length, string endEvent)> clips = new Dictionary<string, (float, string)>();
        [NonSerialized] readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        string clip;
        float played;
        bool ended;

        public void AddClip(string name, float length, string endEvent) => clips[name] = (length, endEvent);

        public void Play(string stateName)
        {
            clip = stateName;
            played = 0;
            ended = false;
        }

        public void SetFloat(string name, float value) => floats[name] = value;

        /// <summary>Re-enabled, it starts again from no clip, as Unity's does.</summary>
        void OnDisable() => clip = null;

        void Update()
        {
            if (ended || clip == null || !clips.TryGetValue(clip, out var info)) return;
            played += Time.deltaTime * speed;
            if (played < info.length - 1e-4f) return;
            ended = true;
            gameObject.SendMessage(info.endEvent);
        }

        internal override string Describe() =>
            $"animator {clip ?? "-"} x{speed:0.##}" + string.Concat(floats.Select(f => $" {f.Key}={f.Value:0.##}"));
    }

    /// <summary>The Android side. Each Call goes to the handler the host set; with none, Call throws,
    /// as it does off Android.</summary>
    public class AndroidJavaObject
    {
        public static Action<string, object[]> handler;

        public void Call(string methodName, params object[] args)
        {
            if (handler == null) throw new InvalidOperationException("no Android activity for " + methodName);
            handler(methodName, args);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject();
    }

    public class AsyncOperation
    {
        internal string sceneName;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Progress climbs to 0.9 over frames; once activation is allowed the scene
        /// replaces the old one and isDone turns true.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.loading = new AsyncOperation { sceneName = sceneName };

        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}
