// Stand-in for the Unity engine, not Unity itself: the maths types that this project calls,
// computing as Unity documents them.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float a_fX, float a_fY) { x = a_fX; y = a_fY; }

		public static implicit operator Vector3(Vector2 a_f2Value) { return new Vector3(a_f2Value.x, a_f2Value.y, 0); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float a_fX, float a_fY, float a_fZ) { x = a_fX; y = a_fY; z = a_fZ; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }

		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }

		/// <summary>A critically damped spring toward the target, stepped by Time.deltaTime.</summary>
		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
		{
			float loDeltaTime = Time.deltaTime;
			float loOmega = 2f / Mathf.Max(0.0001f, smoothTime);
			float loX = loOmega * loDeltaTime;
			float loExp = 1f / (1f + loX + 0.48f * loX * loX + 0.235f * loX * loX * loX);
			Vector3 loChange = current - target;
			Vector3 loTemp = (currentVelocity + loOmega * loChange) * loDeltaTime;
			currentVelocity = (currentVelocity - loOmega * loTemp) * loExp;
			Vector3 loOutput = target + (loChange + loTemp) * loExp;
			// No overshoot: stop on the target once it is passed.
			Vector3 loToOutput = loOutput - target;
			if (loChange.x * loToOutput.x + loChange.y * loToOutput.y + loChange.z * loToOutput.z < 0) {
				currentVelocity = zero;
				return target;
			}
			return loOutput;
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float a_fX, float a_fY, float a_fZ, float a_fW) { x = a_fX; y = a_fY; z = a_fZ; w = a_fW; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			float loLength = (float)Math.Sqrt(axis.sqrMagnitude);
			float loHalf = angle * Mathf.Deg2Rad * 0.5f;
			float loSin = (float)Math.Sin(loHalf) / loLength;
			return new Quaternion(axis.x * loSin, axis.y * loSin, axis.z * loSin, (float)Math.Cos(loHalf));
		}

		/// <summary>Rotates about z, then x, then y.</summary>
		public static Quaternion Euler(Vector3 euler)
		{
			return AngleAxis(euler.y, Vector3.up) * AngleAxis(euler.x, Vector3.right) * AngleAxis(euler.z, Vector3.forward);
		}

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static float Angle(Quaternion a, Quaternion b)
		{
			float loDot = Math.Min(Math.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w), 1f);
			return loDot > 0.999999f ? 0 : (float)Math.Acos(loDot) * 2f * Mathf.Rad2Deg;
		}

		public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
		{
			float loAngle = Angle(from, to);
			if (loAngle == 0) {
				return to;
			}
			float loT = Math.Min(1f, maxDegreesDelta / loAngle);
			float loDot = from.x * to.x + from.y * to.y + from.z * to.z + from.w * to.w;
			float loSign = loDot < 0 ? -1 : 1;
			double loTheta = Math.Acos(Math.Min(loDot * loSign, 1f));
			float loA = (float)(Math.Sin((1 - loT) * loTheta) / Math.Sin(loTheta));
			float loB = (float)(Math.Sin(loT * loTheta) / Math.Sin(loTheta)) * loSign;
			return new Quaternion(from.x * loA + to.x * loB, from.y * loA + to.y * loB, from.z * loA + to.z * loB, from.w * loA + to.w * loB);
		}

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
			Quaternion loResult = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(loResult.x, loResult.y, loResult.z);
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180);
		public const float Rad2Deg = (float)(180 / Math.PI);

		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static float Clamp01(float value) { return value < 0 ? 0 : value > 1 ? 1 : value; }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float a_fR, float a_fG, float a_fB, float a_fA) { r = a_fR; g = a_fG; b = a_fB; a = a_fA; }

		public static Color clear { get { return new Color(0, 0, 0, 0); } }
	}
}
