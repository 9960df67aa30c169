// A plain stand-in for the Unity engine, not Unity itself: its values, settings, log and clock, with
// only the members that the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key) => prefs.TryGetValue(key, out object value) ? (int)value : 0;

        public static void SetInt(string key, int value) => prefs[key] = value;

        public static string GetString(string key) => prefs.TryGetValue(key, out object value) ? (string)value : "";

        public static void SetString(string key, string value) => prefs[key] = value;

        public static void DeleteAll() => prefs.Clear();
    }

    // Scaled time, which the engine's loop advances.
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }
}
