// Stand-in for Unity's math types (UnityEngine): vectors, colours, Mathf and Random, as src/ uses
// them. It is not Unity's code.
namespace UnityEngine {
    public record struct Vector2(float x, float y);

    public record struct Vector3(float x, float y, float z) {
        public static Vector3 right => new Vector3(1, 0, 0);
        public float this[int i] => i == 0 ? x : i == 1 ? y : z;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
    }

    public record struct Vector4(float x, float y, float z, float w) {
        public static implicit operator Color(Vector4 v) => new Color(v.x, v.y, v.z, v.w);
    }

    public record struct Color(float r, float g, float b, float a);

    public struct Quaternion {
        public static Quaternion identity => default;
    }

    public static class Mathf {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        internal static float Clamp01(float t) => t < 0 ? 0 : t > 1 ? 1 : t;
    }

    public static class Random {
        static readonly System.Random random = new System.Random();
        // The int form leaves out max; the float form takes any value from min to max.
        public static int Range(int min, int max) => random.Next(min, max);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }
}
