// Stand-in for the Unity engine (UnityEngine): Vector3, Quaternion (as Euler angles), Color.
namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    // Holds the Euler angles, read back in [0, 360) as Unity does.
    public struct Quaternion
    {
        Vector3 e;
        /// <summary>
        /// Angles come back as set, wrapped only; Unity rebuilds them from the rotation and may
        /// return another triple for it.
        /// </summary>
        public Vector3 eulerAngles { get => Norm(e); set => e = value; }
        public static Quaternion Euler(Vector3 euler) => new Quaternion { e = euler };
        static float Norm(float a) => (a % 360 + 360) % 360;
        internal static Vector3 Norm(Vector3 v) => new Vector3(Norm(v.x), Norm(v.y), Norm(v.z));
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
        public static Color clear => new Color(0, 0, 0, 0);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f);
        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color blue => new Color(0, 0, 1);
    }
}
