// Stand-in for Unity's math types (UnityEngine.Vector3, Quaternion, Mathf); System.Numerics does the
// quaternion arithmetic.
using System;
using Numerics = System.Numerics;

#pragma warning disable 660, 661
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

        public static Vector3 up => new Vector3(0, 1, 0);

        internal float this[int axis]
        {
            get => axis == 0 ? x : axis == 1 ? y : z;
            set
            {
                if (axis == 0) x = value;
                else if (axis == 1) y = value;
                else z = value;
            }
        }

        public void Set(float newX, float newY, float newZ)
        {
            x = newX;
            y = newY;
            z = newZ;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        internal static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        internal static Vector3 Scale(Vector3 a, float b) => new Vector3(a.x * b, a.y * b, a.z * b);

        public static Vector3 Normalize(Vector3 value)
        {
            float length = (float)Math.Sqrt(value.x * value.x + value.y * value.y + value.z * value.z);
            return length > 1e-5f ? Scale(value, 1 / length) : new Vector3(0, 0, 0);
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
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

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        static Quaternion From(Numerics.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) =>
            From(Numerics.Quaternion.Lerp(new Numerics.Quaternion(a.x, a.y, a.z, a.w), new Numerics.Quaternion(b.x, b.y, b.z, b.w), Mathf.Clamp(t, 0, 1)));

        public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
        {
            var from = Numerics.Vector3.Normalize(new Numerics.Vector3(fromDirection.x, fromDirection.y, fromDirection.z));
            var to = Numerics.Vector3.Normalize(new Numerics.Vector3(toDirection.x, toDirection.y, toDirection.z));
            Numerics.Vector3 axis = Numerics.Vector3.Cross(from, to);
            float dot = Numerics.Vector3.Dot(from, to);
            // Opposite directions: half a turn about any axis across them.
            if (dot < -0.99999f)
            {
                axis = Numerics.Vector3.Cross(from, Numerics.Vector3.UnitX);
                if (axis.LengthSquared() < 1e-6f) axis = Numerics.Vector3.Cross(from, Numerics.Vector3.UnitY);
                dot = -1;
            }
            return From(Numerics.Quaternion.Normalize(new Numerics.Quaternion(axis, 1 + dot)));
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);

        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

        public static float Min(float a, float b) => Math.Min(a, b);
    }
}
