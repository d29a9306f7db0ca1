// Stand-in for the Unity engine: math value types and helpers (vectors, quaternions, colours, Mathf, Random, curves).
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float pX, float pY)
		{
			x = pX;
			y = pY;
		}

	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float pX, float pY, float pZ)
		{
			x = pX;
			y = pY;
			z = pZ;
		}

		public Vector3(float pX, float pY) : this(pX, pY, 0) { }

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);

		public static Vector3 operator +(Vector3 pA, Vector3 pB) => new Vector3(pA.x + pB.x, pA.y + pB.y, pA.z + pB.z);
		public static Vector3 operator -(Vector3 pA, Vector3 pB) => new Vector3(pA.x - pB.x, pA.y - pB.y, pA.z - pB.z);
		public static Vector3 operator *(Vector3 pA, float pD) => new Vector3(pA.x * pD, pA.y * pD, pA.z * pD);
		public static Vector3 operator *(float pD, Vector3 pA) => new Vector3(pA.x * pD, pA.y * pD, pA.z * pD);
		public static Vector3 operator /(Vector3 pA, float pD) => new Vector3(pA.x / pD, pA.y / pD, pA.z / pD);

		// As in Unity: == is approximate, Equals is exact.
		public static bool operator ==(Vector3 pA, Vector3 pB)
		{
			float dx = pA.x - pB.x, dy = pA.y - pB.y, dz = pA.z - pB.z;
			return dx * dx + dy * dy + dz * dz < 9.99999944E-11f;
		}

		public static bool operator !=(Vector3 pA, Vector3 pB) => !(pA == pB);

		public override bool Equals(object pOther) => pOther is Vector3 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
		public override int GetHashCode() => HashCode.Combine(x, y, z);

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float pX, float pY, float pZ, float pW)
		{
			x = pX;
			y = pY;
			z = pZ;
			w = pW;
		}

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		// Degrees, applied Z then X then Y: q = qY * qX * qZ.
		public static Quaternion Euler(float pX, float pY, float pZ)
		{
			double hx = pX * Mathf.Deg2Rad * 0.5, hy = pY * Mathf.Deg2Rad * 0.5, hz = pZ * Mathf.Deg2Rad * 0.5;
			Quaternion qx = new Quaternion((float)Math.Sin(hx), 0, 0, (float)Math.Cos(hx));
			Quaternion qy = new Quaternion(0, (float)Math.Sin(hy), 0, (float)Math.Cos(hy));
			Quaternion qz = new Quaternion(0, 0, (float)Math.Sin(hz), (float)Math.Cos(hz));
			return qy * qx * qz;
		}

		public static Quaternion Euler(Vector3 pEuler) => Euler(pEuler.x, pEuler.y, pEuler.z);

		public Vector3 eulerAngles
		{
			get
			{
				// Rotation matrix entries of R = Ry * Rx * Rz.
				double m02 = 2 * (x * z + w * y), m12 = 2 * (y * z - w * x), m22 = 1 - 2 * (x * x + y * y);
				double m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
				double m00 = 1 - 2 * (y * y + z * z), m20 = 2 * (x * z - w * y);
				double ex = Math.Asin(Math.Clamp(-m12, -1, 1)), ey, ez;
				if(Math.Abs(m12) < 0.999999)
				{
					ey = Math.Atan2(m02, m22);
					ez = Math.Atan2(m10, m11);
				}
				else
				{
					// Gimbal lock: x is +-90, put all the turn on Y.
					ex = m12 < 0 ? Math.PI / 2 : -Math.PI / 2;
					ey = Math.Atan2(-m20, m00);
					ez = 0;
				}
				return new Vector3(ToDegrees(ex), ToDegrees(ey), ToDegrees(ez));
			}
		}

		static float ToDegrees(double pRadians)
		{
			float d = (float)(pRadians * 180.0 / Math.PI) % 360f;
			if(d < 0) d += 360f;
			return d >= 360f || d == 0 ? 0f : d;
		}

		public static Quaternion operator *(Quaternion pA, Quaternion pB) => new Quaternion(
			pA.w * pB.x + pA.x * pB.w + pA.y * pB.z - pA.z * pB.y,
			pA.w * pB.y + pA.y * pB.w + pA.z * pB.x - pA.x * pB.z,
			pA.w * pB.z + pA.z * pB.w + pA.x * pB.y - pA.y * pB.x,
			pA.w * pB.w - pA.x * pB.x - pA.y * pB.y - pA.z * pB.z);

		public static Vector3 operator *(Quaternion pQ, Vector3 pV)
		{
			// v' = v + 2w (q x v) + 2 q x (q x v)
			float tx = 2 * (pQ.y * pV.z - pQ.z * pV.y);
			float ty = 2 * (pQ.z * pV.x - pQ.x * pV.z);
			float tz = 2 * (pQ.x * pV.y - pQ.y * pV.x);
			return new Vector3(
				pV.x + pQ.w * tx + (pQ.y * tz - pQ.z * ty),
				pV.y + pQ.w * ty + (pQ.z * tx - pQ.x * tz),
				pV.z + pQ.w * tz + (pQ.x * ty - pQ.y * tx));
		}

		public static Quaternion Slerp(Quaternion pA, Quaternion pB, float pT)
		{
			float t = Mathf.Clamp01(pT);
			float dot = pA.x * pB.x + pA.y * pB.y + pA.z * pB.z + pA.w * pB.w;
			if(dot < 0)
			{
				pB = new Quaternion(-pB.x, -pB.y, -pB.z, -pB.w);
				dot = -dot;
			}
			double wa, wb;
			if(dot > 0.9995f)
			{
				wa = 1 - t;
				wb = t;
			}
			else
			{
				double theta = Math.Acos(dot), sin = Math.Sin(theta);
				wa = Math.Sin((1 - t) * theta) / sin;
				wb = Math.Sin(t * theta) / sin;
			}
			Quaternion r = new Quaternion((float)(wa * pA.x + wb * pB.x), (float)(wa * pA.y + wb * pB.y),
				(float)(wa * pA.z + wb * pB.z), (float)(wa * pA.w + wb * pB.w));
			float len = (float)Math.Sqrt(r.x * r.x + r.y * r.y + r.z * r.z + r.w * r.w);
			return new Quaternion(r.x / len, r.y / len, r.z / len, r.w / len);
		}

		public static Quaternion Inverse(Quaternion pQ)
		{
			float n = pQ.x * pQ.x + pQ.y * pQ.y + pQ.z * pQ.z + pQ.w * pQ.w;
			return new Quaternion(-pQ.x / n, -pQ.y / n, -pQ.z / n, pQ.w / n);
		}

	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float pR, float pG, float pB, float pA)
		{
			r = pR;
			g = pG;
			b = pB;
			a = pA;
		}

		public Color(float pR, float pG, float pB) : this(pR, pG, pB, 1) { }

		public static Color white => new Color(1, 1, 1, 1);

	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;

		public static float Sin(float pF) => (float)Math.Sin(pF);
		public static float Cos(float pF) => (float)Math.Cos(pF);
		public static float Abs(float pF) => Math.Abs(pF);
		public static float Floor(float pF) => (float)Math.Floor(pF);

		public static float Min(float pA, float pB) => pA < pB ? pA : pB;
		public static float Max(float pA, float pB) => pA > pB ? pA : pB;

		public static float Min(params float[] pValues)
		{
			if(pValues.Length == 0) return 0;
			float m = pValues[0];
			for(int i = 1; i < pValues.Length; i++) if(pValues[i] < m) m = pValues[i];
			return m;
		}

		public static float Clamp(float pValue, float pMin, float pMax) => pValue < pMin ? pMin : pValue > pMax ? pMax : pValue;
		public static float Clamp01(float pValue) => Clamp(pValue, 0f, 1f);

		public static float Repeat(float pT, float pLength) => Clamp(pT - Floor(pT / pLength) * pLength, 0f, pLength);
		public static float PingPong(float pT, float pLength) => pLength - Abs(Repeat(pT, pLength * 2f) - pLength);

	}

	public static class Random
	{
		/// <summary>
		/// Starts from the fixed seed 0, and Engine.Reset reseeds it to 0, so runs repeat, while
		/// Unity seeds its generator differently each run.
		/// </summary>
		static System.Random mRandom = new System.Random(0);

		public static void InitState(int pSeed)
		{
			mRandom = new System.Random(pSeed);
		}

		public static int Range(int pMin, int pMax) => pMax > pMin ? mRandom.Next(pMin, pMax) : pMin;
		/// <summary>
		/// NextDouble stays below 1, so pMax is never returned here, while Unity's float Range
		/// includes pMax.
		/// </summary>
		public static float Range(float pMin, float pMax) => pMin + (float)mRandom.NextDouble() * (pMax - pMin);
	}

	public struct Keyframe
	{
		public float time;
		public float value;

		public Keyframe(float pTime, float pValue)
		{
			time = pTime;
			value = pValue;
		}
	}

	public class AnimationCurve
	{
		Keyframe[] mKeys;

		public AnimationCurve(params Keyframe[] pKeys)
		{
			mKeys = (Keyframe[])pKeys.Clone();
			Array.Sort(mKeys, (pA, pB) => pA.time.CompareTo(pB.time));
		}

		public static AnimationCurve Linear(float pTimeStart, float pValueStart, float pTimeEnd, float pValueEnd)
			=> new AnimationCurve(new Keyframe(pTimeStart, pValueStart), new Keyframe(pTimeEnd, pValueEnd));

		// Piecewise linear, clamped outside the key range.
		public float Evaluate(float pT)
		{
			// Unity blends neighbouring keys through their tangents, so curved keys evaluate
			// differently here, while curves made by Linear match.
			if(mKeys.Length == 0) return 0;
			if(pT <= mKeys[0].time) return mKeys[0].value;
			for(int i = 1; i < mKeys.Length; i++)
			{
				if(pT <= mKeys[i].time)
				{
					Keyframe a = mKeys[i - 1], b = mKeys[i];
					return a.value + (b.value - a.value) * (pT - a.time) / (b.time - a.time);
				}
			}
			return mKeys[mKeys.Length - 1].value;
		}
	}
}
