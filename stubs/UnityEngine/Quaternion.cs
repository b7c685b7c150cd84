// Stand-in for the Unity engine: a rotation, on System.Numerics. Euler angles are Unity's order:
// z, then x, then y.
using System;

namespace UnityEngine;

public struct Quaternion {
    System.Numerics.Quaternion value;

    Quaternion(System.Numerics.Quaternion value) {
        this.value = value;
    }

    public static Quaternion identity => new Quaternion(System.Numerics.Quaternion.Identity);

    public Vector3 eulerAngles {
        get {
            var q = value;
            float x = MathF.Asin(Math.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1, 1));
            float y = MathF.Atan2(2 * (q.W * q.Y + q.X * q.Z), 1 - 2 * (q.X * q.X + q.Y * q.Y));
            float z = MathF.Atan2(2 * (q.W * q.Z + q.X * q.Y), 1 - 2 * (q.X * q.X + q.Z * q.Z));
            return new Vector3(Degrees(x), Degrees(y), Degrees(z));
        }
    }

    static float Degrees(float radians) => (radians / Mathf.Deg2Rad % 360 + 360) % 360;

    public static Quaternion Euler(float x, float y, float z) {
        return new Quaternion(System.Numerics.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
    }

    public static Quaternion Inverse(Quaternion rotation) => new Quaternion(System.Numerics.Quaternion.Inverse(rotation.value));
    public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => new Quaternion(System.Numerics.Quaternion.Lerp(a.value, b.value, Mathf.Clamp01(t)));

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.value * b.value);

    public static Vector3 operator *(Quaternion rotation, Vector3 point) {
        var rotated = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(point.x, point.y, point.z), rotation.value);
        return new Vector3(rotated.X, rotated.Y, rotated.Z);
    }
}
