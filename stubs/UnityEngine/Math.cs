// Stands in for the Unity engine: vectors, rotations and random numbers.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2 (float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3 (float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward
        {
            get { return new Vector3 (0f, 0f, 1f); }
        }

        public static Vector3 operator + (Vector3 a, Vector3 b)
        {
            return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator - (Vector3 a, Vector3 b)
        {
            return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    public struct Quaternion
    {
        /// <summary>
        /// The components are private in this stub; in Unity, x, y, z and w are public fields.
        /// </summary>
        float x, y, z, w;

        Quaternion (float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity
        {
            get { return new Quaternion (0f, 0f, 0f, 1f); }
        }

        // Unity turns about z first, then x, then y.
        public static Quaternion Euler (Vector3 euler)
        {
            return AngleAxis (euler.y, new Vector3 (0f, 1f, 0f)) * AngleAxis (euler.x, new Vector3 (1f, 0f, 0f))
                * AngleAxis (euler.z, Vector3.forward);
        }

        internal static Quaternion AngleAxis (float angle, Vector3 axis)
        {
            var half = angle * Math.PI / 360.0;
            var sin = (float)Math.Sin (half);
            return new Quaternion (axis.x * sin, axis.y * sin, axis.z * sin, (float)Math.Cos (half));
        }

        internal static Quaternion Inverse (Quaternion q)
        {
            return new Quaternion (-q.x, -q.y, -q.z, q.w);
        }

        public static Quaternion operator * (Quaternion a, Quaternion b)
        {
            return new Quaternion (
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator * (Quaternion q, Vector3 v)
        {
            var tx = 2f * (q.y * v.z - q.z * v.y);
            var ty = 2f * (q.z * v.x - q.x * v.z);
            var tz = 2f * (q.x * v.y - q.y * v.x);
            return new Vector3 (
                v.x + q.w * tx + q.y * tz - q.z * ty,
                v.y + q.w * ty + q.z * tx - q.x * tz,
                v.z + q.w * tz + q.x * ty - q.y * tx);
        }
    }

    public static class Mathf
    {
        public static int FloorToInt (float f)
        {
            return (int)Math.Floor (f);
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random ();

        // The maximum is excluded, as in Unity's Range on ints.
        public static int Range (int min, int max)
        {
            return generator.Next (min, max);
        }
    }
}
