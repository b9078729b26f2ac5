// Stand-in for the Unity engine (UnityEngine): the value types, settings, input, logging and the
// built-in components that the game's scripts use. No rendering, physics or sound output.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
        public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) => (this.x, this.y) = (x, y);
        public static Vector2 right => new(1, 0);
        public static Vector2 left => new(-1, 0);
        public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);
        public static Quaternion identity => new(0, 0, 0, 1);
    }

    public static class Mathf
    {
        public static float Floor(float f) => MathF.Floor(f);
    }

    /// <summary>Saved settings, kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    /// <summary>Logs to standard output. A message repeated on the next frames is printed once, as the console's Collapse shows it.</summary>
    public static class Debug
    {
        static HashSet<string> lastFrame = new(), thisFrame = new();

        public static void Log(object message)
        {
            var text = message?.ToString() ?? "Null";
            if (thisFrame.Add(text) && !lastFrame.Contains(text))
                Console.WriteLine(text);
        }

        internal static void EndFrame()
        {
            (lastFrame, thisFrame) = (thisFrame, lastFrame);
            thisFrame.Clear();
        }

        internal static void Clear()
        {
            lastFrame.Clear();
            thisFrame.Clear();
        }
    }

    public enum KeyCode { Escape, Home }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new();
        public static bool GetKey(KeyCode key) => held.Contains(key);

        /// <summary>Holds the key down for one frame.</summary>
        public static void Hold(KeyCode key)
        {
            held.Add(key);
            PlayerLoop.Run(1);
            held.Remove(key);
        }
    }

    public static class Application
    {
        /// <summary>Set by Quit; the start program ends when it sees it.</summary>
        public static bool quitRequested { get; internal set; }
        /// <summary>
        /// Only prints the URL, unlike Unity, which opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            quitRequested = true;
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Animation : Behaviour
    {
        string played;
        /// <summary>
        /// The last clip named counts as playing until another Play call and never ends on its own;
        /// in Unity a clip that does not loop stops playing when it has run its length.
        /// </summary>
        public void Play(string animation) => played = animation;
        public bool IsPlaying(string animation) => played == animation;
    }

    public class Animator : Behaviour
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        /// <summary>
        /// Plays nothing and leaves isPlaying as it was, unlike Unity, which plays the clip once
        /// alongside whatever the source is already playing.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Collision
    {
        public Collision(GameObject other) => gameObject = other;
        public GameObject gameObject { get; }
    }

    /// <summary>While enabled, moves its object straight toward the destination at its speed each frame.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination { get; private set; }
        bool hasPath;

        /// <summary>
        /// Always returns true, while Unity's returns false when the request for a path fails.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return hasPath = true;
        }

        void Update()
        {
            var left = Vector3.Distance(transform.position, destination);
            var stride = speed * Time.deltaTime;
            if (hasPath && left > 0)
                transform.position = left <= stride ? destination : transform.position + (destination - transform.position) * (stride / left);
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// Ignores the type, so nothing is added, unlike Unity, which adds the named component when
        /// the script is added in the editor.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Toggle : Behaviour
    {
        public bool isOn = true;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}

// Imported by the scripts and never used.
namespace UnityEngine.Networking { }
namespace DG.Tweening { }
namespace GoogleMobileAds.Common { }
namespace GoogleMobileAds.Api.Mediation.AppLovin { }
namespace GoogleMobileAds.Api.Mediation.UnityAds { }
namespace GoogleMobileAds.Api.Mediation.Vungle { }
namespace GoogleMobileAds.Api.Mediation.Tapjoy { }
