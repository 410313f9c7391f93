// A plain stand-in for the Unity engine, written from the calls of the scripts in src/; it is not
// Unity. Time, input, animator parameters, media that only keep time, preferences and UI fields.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Every frame is 0.02 s of game time.</summary>
        public const float deltaTime = 0.02f;
        public static int frameCount { get; internal set; }
        public static float time => frameCount * deltaTime;
    }

    public static class Random
    {
        static readonly System.Random random = new();

        /// <summary>Both ends included.</summary>
        public static float Range(float min, float max) => min + (max - min) * random.Next((1 << 24) + 1) / (1 << 24);

        /// <summary>max left out.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public enum KeyCode { Return }

    /// <summary>Holds what the host says is pressed for the coming frames.</summary>
    public static class Input
    {
        static readonly Dictionary<string, (float value, int firstFrame)> held = new();

        public static void Hold(string name, float value = 1) => held.TryAdd(name, (value, Time.frameCount + 1));
        public static void Release() => held.Clear();

        public static float GetAxisRaw(string axisName) => held.TryGetValue(axisName, out var h) ? h.value : 0;
        public static bool GetButton(string buttonName) => held.ContainsKey(buttonName);
        public static bool GetButtonDown(string buttonName) => held.TryGetValue(buttonName, out var h) && h.firstFrame == Time.frameCount;
        public static bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());
    }

    public class Animator : Component
    {
        Dictionary<string, object> parameters = new();

        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && (bool)v;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;

        internal override Object Clone()
        {
            var copy = (Animator)base.Clone();
            copy.parameters = new(parameters);
            return copy;
        }

        /// <summary>The parameters that are set, as name=value.</summary>
        public override string ToString() => string.Join(" ", parameters.Select(p => p.Key + "=" + p.Value));
    }

    /// <summary>No sound is output: a clip counts as playing for one second from Play.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        float? started;

        public bool isPlaying => clip && Time.time < started + 1;
        public void Play() => started = Time.time;
    }

    public class AudioClip : Object { }

    public class Texture : Object { }

    /// <summary>Shows nothing: it plays for the length that the host sets.</summary>
    public class MovieTexture : Texture
    {
        public float length;
        public AudioClip audioClip;
        float? started;

        public bool isPlaying => Time.time < started + length;
        public void Play() => started = Time.time;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> prefs = new();

        public static string GetString(string key) => prefs.GetValueOrDefault(key, "");
        public static void SetString(string key, string value) => prefs[key] = value;
    }

    public static class Application
    {
        public static bool quitAsked;

        public static void Quit() => quitAsked = true;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class HideInInspector : Attribute { }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public float fillAmount = 1;
    }

    public class InputField : Component
    {
        public string text = "";
    }

    public class RawImage : Component
    {
        public Texture texture;
    }
}
