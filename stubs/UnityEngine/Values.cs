// Stand-in for Unity's value types and small static classes: Vector3, Color (with HSVToRGB), Random,
// Time, Input, KeyCode and Debug.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z = 0f)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one
        {
            get { return new Vector3(1f, 1f, 1f); }
        }

        public static Vector3 operator *(Vector3 v, float d)
        {
            return new Vector3(v.x * d, v.y * d, v.z * d);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white
        {
            get { return new Color(1f, 1f, 1f); }
        }

        public static Color HSVToRGB(float H, float S, float V)
        {
            float h = (H - (float)Math.Floor(H)) * 6f;
            int i = (int)h % 6;
            float f = h - (int)h;
            float p = V * (1f - S), q = V * (1f - S * f), t = V * (1f - S * (1f - f));
            float[][] rgb = { new[] { V, t, p }, new[] { q, V, p }, new[] { p, V, t }, new[] { p, q, V }, new[] { t, p, V }, new[] { V, p, q } };
            return new Color(rgb[i][0], rgb[i][1], rgb[i][2]);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The maximum is excluded.
        public static int Range(int min, int max)
        {
            return max > min ? random.Next(min, max) : min;
        }

        // The maximum is included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)(random.Next() / (double)(int.MaxValue - 1));
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    /// <summary>
    /// Only three key codes exist here, with Unity's numbers, so Enum.Parse of any other key name
    /// throws, where Unity defines every key.
    /// </summary>
    public enum KeyCode
    {
        Backspace = 8,
        Return = 13,
        Escape = 27
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // Writes to standard output, where Unity writes to its log, so messages appear among
            // the player's printed lines.
            Console.WriteLine(message);
        }
    }
}
