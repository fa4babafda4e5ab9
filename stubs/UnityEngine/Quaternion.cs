// Stand-in for Unity's Quaternion: rotations, with Unity's Euler order (Z, then X, then Y).
using System;

namespace UnityEngine
{
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float half = angle * Mathf.Deg2Rad * 0.5f;
            Vector3 v = axis.normalized * (float)Math.Sin(half);
            return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(half));
        }

        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
        }

        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        /// <summary>
        /// Degrees about x, y and z, each in [0, 360), read back from the rotation matrix Ry * Rx * Rz.
        /// </summary>
        public Vector3 eulerAngles
        {
            get
            {
                float m00 = 1f - 2f * (y * y + z * z), m02 = 2f * (x * z + w * y);
                float m10 = 2f * (x * y + w * z), m11 = 1f - 2f * (x * x + z * z), m12 = 2f * (y * z - w * x);
                float m20 = 2f * (x * z - w * y), m22 = 1f - 2f * (x * x + y * y);
                double cosX = Math.Sqrt(m10 * m10 + m11 * m11);
                if (cosX < 1e-5)
                {
                    // Gimbal lock: only y + z (or y - z) is known, so z is taken as 0.
                    return new Vector3(Wrap360(Math.Atan2(-m12, cosX)), Wrap360(Math.Atan2(-m20, m00)), 0f);
                }
                return new Vector3(Wrap360(Math.Atan2(-m12, cosX)), Wrap360(Math.Atan2(m02, m22)), Wrap360(Math.Atan2(m10, m11)));
            }
            set
            {
                this = Euler(value);
            }
        }

        private static float Wrap360(double radians)
        {
            float degrees = (float)(radians * Mathf.Rad2Deg) % 360f;
            if (degrees < 0f)
            {
                degrees += 360f;
            }
            // Adding 0 turns -0 into 0.
            return degrees >= 360f ? degrees - 360f : degrees + 0f;
        }

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = 2f * Vector3.Cross(u, v);
            return v + q.w * t + Vector3.Cross(u, t);
        }

        /// <summary>
        /// Approximate, by dot product as in Unity.
        /// </summary>
        public static bool operator ==(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w > 0.999999f;
        public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);

        public override bool Equals(object other) => other is Quaternion q && x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w);
        public override int GetHashCode() => HashCode.Combine(x, y, z, w);
    }
}
