// Stand-in for the game engine's vector and rotation math (UnityEngine): the real math, for the
// members the scripts use.
using System;
using System.Globalization;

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

        public static Vector3 up => new Vector3(0f, 1f, 0f);
        public static Vector3 right => new Vector3(1f, 0f, 0f);
        public float magnitude => MathF.Sqrt(Dot(this, this));
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : new Vector3(0f, 0f, 0f);

        public void Normalize() => this = normalized;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static bool operator ==(Vector3 a, Vector3 b) => Dot(a - b, a - b) < 1e-10f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

        /// <summary>The unsigned angle in degrees, 0 to 180.</summary>
        public static float Angle(Vector3 from, Vector3 to)
        {
            float denominator = from.magnitude * to.magnitude;
            return denominator < 1e-15f ? 0f : MathF.Acos(Math.Clamp(Dot(from, to) / denominator, -1f, 1f)) * 180f / MathF.PI;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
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

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            var unit = axis.normalized;
            float half = angle * MathF.PI / 360f, sin = MathF.Sin(half);
            return new Quaternion(unit.x * sin, unit.y * sin, unit.z * sin, MathF.Cos(half));
        }

        /// <summary>Degrees about z, then x, then y.</summary>
        public static Quaternion Euler(Vector3 euler) =>
            AngleAxis(euler.y, Vector3.up) * AngleAxis(euler.x, Vector3.right) * AngleAxis(euler.z, new Vector3(0f, 0f, 1f));

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            var axis = new Vector3(rotation.x, rotation.y, rotation.z);
            var t = Cross(axis, point) * 2f;
            return point + t * rotation.w + Cross(axis, t);
        }

        private static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    public static class Mathf
    {
        public static float Floor(float f) => MathF.Floor(f);

        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }
}
