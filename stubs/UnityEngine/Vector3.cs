// Stand-in for the Unity engine: Vector3.
namespace UnityEngine {
    public struct Vector3 {
        public float x;
        public float y;
        public float z;

        public static readonly Vector3 zero = new Vector3(0, 0, 0);
        public static readonly Vector3 one = new Vector3(1, 1, 1);

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude {
            get {
                return (float)System.Math.Sqrt(x * x + y * y + z * z);
            }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b) {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d) {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        /// <summary>
        /// Unity prints all three components; this stub prints only x and y, each with two
        /// decimals.
        /// </summary>
        public override string ToString() {
            return string.Format("({0:0.00}, {1:0.00})", x, y);
        }
    }
}
