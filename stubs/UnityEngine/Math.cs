// Stand-in for the Unity engine, written for this project's calls; not the engine.
// Vectors, maths, randomness, time, the screen and the log.
using System;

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

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        /// <summary>
        /// This stub's Distance is internal, while Unity's Vector3.Distance is public.
        /// </summary>
        internal static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        // A critically damped spring towards target, settling in about smoothTime seconds.
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
        {
            // Here a smoothTime of zero or less jumps straight to target; Unity clamps smoothTime
            // to a small minimum and still damps.
            if (smoothTime <= 0)
                return target;
            float omega = 2 / smoothTime, decay = MathF.Exp(-omega * Time.deltaTime);
            Vector3 offset = current - target, push = (currentVelocity + offset * omega) * Time.deltaTime;
            currentVelocity = (currentVelocity - push * omega) * decay;
            return target + (offset + push) * decay;
        }

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) => MathF.Abs(f);
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static float value => (float)generator.NextDouble();
        public static float Range(float min, float max) => min + value * (max - min);
        public static int Range(int min, int max) => generator.Next(min, max);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    /// <summary>
    /// This stub lets callers set height; Unity's Screen.height is read-only.
    /// </summary>
    public static class Screen
    {
        // Set by the caller, as the window's size would be.
        public static int height { get; set; } = 768;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
