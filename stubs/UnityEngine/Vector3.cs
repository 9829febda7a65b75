// Stand-in for the Unity engine: the vectors, rotations and maths that the scripts use.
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

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 up => new Vector3(0f, 1f, 0f);
        public static Vector3 right => new Vector3(1f, 0f, 0f);
        public static Vector3 left => new Vector3(-1f, 0f, 0f);
        public static Vector3 forward => new Vector3(0f, 0f, 1f);
        public static Vector3 back => new Vector3(0f, 0f, -1f);

        public Vector3 normalized
        {
            get
            {
                float length = Distance(this, zero);
                return length > 1e-5f ? this / length : zero;
            }
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public static Vector3 operator /(Vector3 v, float f) => new Vector3(v.x / f, v.y / f, v.z / f);

        public override string ToString()
        {
            return FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
        }
    }

    public struct Quaternion
    {
        // The Euler angles in degrees, since the scripts build every rotation with Euler.
        private float x, y, z;

        /// <summary>
        /// Zero angles make the default struct the identity here, whereas in Unity a default
        /// Quaternion is all zeros and is not the identity.
        /// </summary>
        public static Quaternion identity => new Quaternion();

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { x = x, y = y, z = z };

        // Turns the vector around Z, then X, then Y.
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            float r = q.z * MathF.PI / 180f;
            v = new Vector3(v.x * MathF.Cos(r) - v.y * MathF.Sin(r), v.x * MathF.Sin(r) + v.y * MathF.Cos(r), v.z);
            r = q.x * MathF.PI / 180f;
            v = new Vector3(v.x, v.y * MathF.Cos(r) - v.z * MathF.Sin(r), v.y * MathF.Sin(r) + v.z * MathF.Cos(r));
            r = q.y * MathF.PI / 180f;
            return new Vector3(v.x * MathF.Cos(r) + v.z * MathF.Sin(r), v.y, v.z * MathF.Cos(r) - v.x * MathF.Sin(r));
        }
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;

        /// <summary>
        /// This throws when min exceeds max, because Math.Clamp does, whereas Unity's Mathf.Clamp
        /// returns a value without throwing.
        /// </summary>
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }
}
