// Stand-in for the Unity engine, not the engine: the vectors, colours and maths that the scripts use.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => default;
        public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
        /// <summary>
        /// This is an exact comparison, while Unity's Vector2 equality allows a tiny tolerance.
        /// </summary>
        public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => default;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));

        /// <summary>A vector too short to have a direction becomes zero.</summary>
        public void Normalize()
        {
            float length = Distance(this, zero);
            this = length > 1e-5f ? this * (1 / length) : zero;
        }

        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime, float maxSpeed = float.PositiveInfinity) =>
            new Vector3(Mathf.SmoothDamp(current.x, target.x, ref velocity.x, smoothTime, maxSpeed),
                Mathf.SmoothDamp(current.y, target.y, ref velocity.y, smoothTime, maxSpeed),
                Mathf.SmoothDamp(current.z, target.z, ref velocity.z, smoothTime, maxSpeed));
    }

    /// <summary>Keeps the Euler angles it was made from.</summary>
    public struct Quaternion
    {
        /// <summary>
        /// Returned as given, so -30 stays -30; Unity reports angles normalised to 0 to 360, where
        /// the same lean would read 330.
        /// </summary>
        public Vector3 eulerAngles { get; private set; }
        public static Quaternion identity => default;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Color32
    {
        readonly byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public struct Bounds
    {
        Vector3 min, max;
        public Bounds(Vector3 center, Vector3 size) { min = center - size * 0.5f; max = center + size * 0.5f; }
        public Vector3 center => (min + max) * 0.5f;
        public Vector3 size => max - min;

        public void Encapsulate(Vector3 point)
        {
            min = new Vector3(Math.Min(min.x, point.x), Math.Min(min.y, point.y), Math.Min(min.z, point.z));
            max = new Vector3(Math.Max(max.x, point.x), Math.Max(max.y, point.y), Math.Max(max.z, point.z));
        }
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
        public static int RoundToInt(float f) => (int)MathF.Round(f);
        public static float Sin(float f) => MathF.Sin(f);
        public static float Max(params float[] values) => values.Max();
        public static float Min(params float[] values) => values.Min();

        /// <summary>
        /// Moves toward the target as a critically damped spring that settles in about smoothTime,
        /// over one frame of Time.deltaTime; the distance it chases is capped at maxSpeed *
        /// smoothTime, and it never passes the target.
        /// </summary>
        public static float SmoothDamp(float current, float target, ref float velocity, float smoothTime, float maxSpeed = float.PositiveInfinity)
        {
            // Unity keeps smoothTime at least 0.0001 and approximates the exponential with a
            // polynomial; this stub uses MathF.Exp with no lower bound, so its values differ
            // slightly from Unity's.
            float omega = 2 / smoothTime, dt = Time.deltaTime;
            float change = Math.Clamp(current - target, -maxSpeed * smoothTime, maxSpeed * smoothTime);
            float goal = current - change;
            float decay = MathF.Exp(-omega * dt);
            float step = (velocity + omega * change) * dt;
            velocity = (velocity - omega * step) * decay;
            float result = goal + (change + step) * decay;
            if (target - current > 0 == result > target)
            {
                velocity = 0;
                return target;
            }
            return result;
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        /// <summary>
        /// Unity uses its own generator, so the same seed gives a different sequence here.
        /// </summary>
        public static void InitState(int seed) => random = new System.Random(seed);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }
}
