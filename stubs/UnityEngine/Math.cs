// Stand-in for the Unity engine (not Unity's code): the math types and Random, with only the
// members the game's scripts call.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    /// <summary>Kept as its Euler angles, which is all the scripts and the screen use.</summary>
    public struct Quaternion
    {
        internal Vector3 euler;
        public Vector3 eulerAngles => euler;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { euler = new Vector3(x, y, z) };
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static int Abs(int value) => Math.Abs(value);
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);

        /// <summary>Both ends included.</summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + random.Next(0x1000001) / (float)0x1000000 * (maxInclusive - minInclusive);

        /// <summary>The upper end left out; with the ends reversed, a value between them.</summary>
        public static int Range(int minInclusive, int maxExclusive) =>
            minInclusive <= maxExclusive ? random.Next(minInclusive, maxExclusive) : random.Next(maxExclusive + 1, minInclusive + 1);
    }
}
