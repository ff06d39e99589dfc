// Stand-in for the Unity engine's value types, statics, attributes, Animator and Camera, as far as the
// game's scripts use them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    /// <summary>A named image asset; it draws nothing here.</summary>
    public class Sprite : Object { }

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)Math.Round(f);
        public static float Max(float a, float b) => Math.Max(a, b);
    }

    public static class Time
    {
        /// <summary>Scales the time that passes in each frame; 0 stops scaled time.</summary>
        public static float timeScale { get; set; } = 1;
        public static float time { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        internal int scene;
        internal SceneManagement.LoadSceneMode mode;
        /// <summary>Climbs over frames and holds at 0.9 while allowSceneActivation is false.</summary>
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        public static bool isPlaying => true;
        /// <summary>The app's bundle identifier, set by the host.</summary>
        public static string identifier { get; set; }
        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
        public static bool CanStreamedLevelBeLoaded(int levelIndex) => levelIndex >= 0 && levelIndex < Engine.scenes.Count;
        public static bool CanStreamedLevelBeLoaded(string levelName) => Engine.Index(levelName) >= 0;
    }

    /// <summary>Kept in memory, and in a plain key=value text file when the host names one.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void Save()
        {
            if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }

        internal static void Open(string path)
        {
            values.Clear();
            file = path;
            if (path == null || !File.Exists(path)) return;
            foreach (var kv in File.ReadAllLines(path).Select(l => l.Split('=')))
                if (kv.Length == 2 && int.TryParse(kv[1].Trim(), out var n)) values[kv[0].Trim()] = n;
        }
    }

    public enum HumanBodyBones { Hips, LeftHand, RightHand }

    /// <summary>A plain rig: a bone is the descendant transform named after it.</summary>
    public class Animator : Behaviour
    {
        public Transform GetBoneTransform(HumanBodyBones humanBoneId) => Find(transform, humanBoneId.ToString());

        static Transform Find(Transform t, string bone)
        {
            foreach (var child in t.children)
            {
                var found = child.gameObject.name == bone ? child : Find(child, bone);
                if (found != null) return found;
            }
            return null;
        }
    }

    /// <summary>A perspective camera at its position, looking along +z.</summary>
    public class Camera : Behaviour
    {
        /// <summary>Vertical field of view in degrees.</summary>
        public float fieldOfView { get; set; } = 60;
        public float aspect { get; set; } = 16f / 9;

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var d = position - transform.position;
            float halfHeight = d.z * (float)Math.Tan(fieldOfView * Math.PI / 360);
            return new Vector3(0.5f + d.x / (2 * halfHeight * aspect), 0.5f + d.y / (2 * halfHeight), d.z);
        }
    }

    public static class Social
    {
        public static SocialPlatforms.ISocialPlatform Active { get; set; }
        public static SocialPlatforms.ILocalUser localUser => Active.localUser;
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
    public sealed class ExecuteInEditMode : Attribute { }
    public sealed class SerializeField : Attribute { }
    public sealed class HideInInspector : Attribute { }
    public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }
}
