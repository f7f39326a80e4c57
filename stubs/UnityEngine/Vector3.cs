// Stand-in for the Unity engine: Vector3, Color, Mathf and the Quaternion arithmetic that Transform
// and Camera need, handed on to System.Numerics.
using System;
using System.Globalization;
using N = System.Numerics;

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

        public void Set(float newX, float newY, float newZ)
        {
            x = newX;
            y = newY;
            z = newZ;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 back => new Vector3(0, 0, -1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        internal static Vector3 Escalar(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        internal static Vector3 Inversa(Vector3 a) => new Vector3(1 / a.x, 1 / a.y, 1 / a.z);
        internal N.Vector3 numerico => new N.Vector3(x, y, z);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    /// <summary>
    /// Unlike Unity, where Quaternion is a struct and the type of Transform.rotation, this is a
    /// static helper over System.Numerics.Quaternion. Euler and AngleAxis still take degrees, as
    /// Unity's do.
    /// </summary>
    internal static class Quaternion
    {
        const float Grado = MathF.PI / 180;

        // Turns z, then x, then y.
        internal static N.Quaternion Euler(float x, float y, float z) => N.Quaternion.CreateFromYawPitchRoll(y * Grado, x * Grado, z * Grado);

        internal static N.Quaternion AngleAxis(float angle, Vector3 axis) => N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.numerico), angle * Grado);

        internal static Vector3 Rotar(N.Quaternion q, Vector3 v)
        {
            N.Vector3 r = N.Vector3.Transform(v.numerico, q);
            return new Vector3(r.X, r.Y, r.Z);
        }

        // The angles that Euler turns by, each in [0, 360).
        internal static Vector3 Angulos(N.Quaternion q)
        {
            float seno = 2 * (q.W * q.X - q.Y * q.Z);
            if (MathF.Abs(seno) > 0.99999f)
                return new Vector3(Grados(MathF.CopySign(MathF.PI / 2, seno)), Grados(2 * MathF.Atan2(q.Y, q.W)), 0);
            return new Vector3(Grados(MathF.Asin(seno)),
                Grados(MathF.Atan2(2 * (q.W * q.Y + q.X * q.Z), 1 - 2 * (q.X * q.X + q.Y * q.Y))),
                Grados(MathF.Atan2(2 * (q.W * q.Z + q.X * q.Y), 1 - 2 * (q.X * q.X + q.Z * q.Z))));
        }

        static float Grados(float radianes)
        {
            float grados = radianes / Grado % 360;
            if (grados < 0) grados += 360;
            return grados >= 360 ? 0 : grados + 0f; // + 0f turns -0 into 0
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1;
        }

        public static Color red => new Color(1, 0, 0);
        public static Color blue => new Color(0, 0, 1);
        public static Color black => new Color(0, 0, 0);
        public static Color yellow => new Color(1, 0.92f, 0.016f);
        public static Color white => new Color(1, 1, 1);
    }

    public static class Mathf
    {
        public const float PI = MathF.PI;

        public static float Atan2(float y, float x) => MathF.Atan2(y, x);

        public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
    }
}
