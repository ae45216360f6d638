// Stand-in for the rest of the Unity engine that src/ calls: time, saved settings, the log, the
// application, input, audio, placeholder assets, the line renderer, the navigation agent, async
// loads, the Inspector attributes and RectTransformUtility. Sound is not played; clips and sprites
// are blank placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    /// <summary>Ints and strings kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);

        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();

        /// <summary>Not in Unity's API: what the start's `show` prints.</summary>
        public static IEnumerable<KeyValuePair<string, object>> All => values;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        IPhonePlayer,
        Android,
        LinuxPlayer
    }

    public enum SystemLanguage
    {
        English,
        German,
        Russian,
        Spanish,
        Turkish,
        Unknown
    }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

        /// <summary>From the first two letters of LANG.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                switch (lang.Length < 2 ? lang : lang.Substring(0, 2))
                {
                    case "en": return SystemLanguage.English;
                    case "de": return SystemLanguage.German;
                    case "ru": return SystemLanguage.Russian;
                    case "es": return SystemLanguage.Spanish;
                    case "tr": return SystemLanguage.Turkish;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        public static void Quit() => Engine.quit = true;
    }

    public static class Input
    {
        /// <summary>Not in Unity's API: the axes that the start holds, by name.</summary>
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Camera : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class LineRenderer : Component
    {
        Vector3[] points = new Vector3[0];
        public bool enabled = true;

        public int positionCount => points.Length;
        public Vector3 GetPosition(int index) => points[index];
        public void SetVertexCount(int count) => Array.Resize(ref points, count);
        public void SetPositions(Vector3[] positions) => Array.Copy(positions, points, Math.Min(positions.Length, points.Length));
    }

    public class NavMeshPath
    {
        public Vector3[] corners = new Vector3[0];
    }

    /// <summary>Setting destination gives a straight path from the agent to it; the agent does not move its object.</summary>
    public class NavMeshAgent : Behaviour
    {
        Vector3 target;
        public NavMeshPath path = new NavMeshPath();
        public bool hasPath { get; private set; }

        public Vector3 destination
        {
            get { return target; }
            set
            {
                target = value;
                path.corners = new[] { transform.position, value };
                hasPath = true;
            }
        }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type requiredComponent)
        {
            type = requiredComponent;
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>The screen point less the rect's position.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 position = rect.position;
            localPoint = new Vector2(screenPoint.x - position.x, screenPoint.y - position.y);
            return true;
        }
    }
}
