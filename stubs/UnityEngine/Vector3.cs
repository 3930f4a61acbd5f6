// Stand-in for Unity's Vector3 and Mathf: the members the scripts call.
using System;

namespace UnityEngine {

	public struct Vector3 {
		public float x ;
		public float y ;
		public float z ;
		
		public Vector3 (float x, float y, float z) {
			this.x = x ;
			this.y = y ;
			this.z = z ;
		}
		
		public float sqrMagnitude { get { return x*x + y*y + z*z ; } }
		
		public Vector3 normalized {
			get {
				float m = Mathf.Sqrt(sqrMagnitude) ;
				// Unity returns a zero vector for any magnitude below a small epsilon, but this
				// stub divides unless the magnitude is exactly zero.
				return m == 0 ? this : new Vector3(x/m, y/m, z/m) ;
			}
		}
		
		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3(a.x-b.x, a.y-b.y, a.z-b.z) ;
		}
		
		public override string ToString () {
			return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z) ;
		}
	}
	
	public class Mathf {
		public const float Rad2Deg = (float)(180 / Math.PI) ;
		
		public static int RoundToInt (float f) {
			return (int)Math.Round(f) ;
		}
		
		public static float Sqrt (float f) {
			return (float)Math.Sqrt(f) ;
		}
		
		public static float Atan2 (float y, float x) {
			return (float)Math.Atan2(y, x) ;
		}
		
		public static float Clamp (float value, float min, float max) {
			return Math.Max(min, Math.Min(max, value)) ;
		}
		
		// The shortest turn from current to target, in degrees (-180..180).
		public static float DeltaAngle (float current, float target) {
			float d = (target - current) % 360 ;
			return d > 180 ? d - 360 : d <= -180 ? d + 360 : d ;
		}
		
		public static float MoveTowards (float current, float target, float maxDelta) {
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current)*maxDelta ;
		}
	}
}
