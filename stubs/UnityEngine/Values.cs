// Stand-in for Unity's engine (UnityEngine): vectors, colours, rectangles, Mathf and Random.
namespace UnityEngine
{
	public record struct Vector2(float x, float y)
	{
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	/// <summary>
	/// Equality here is exact per component; Unity's == on vectors counts differences under 1e-5 as
	/// equal.
	/// </summary>
	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
	}

	public record struct Vector4(float x, float y, float z, float w)
	{
		public static implicit operator Color(Vector4 v) => new Color(v.x, v.y, v.z, v.w);
	}

	public record struct Color(float r, float g, float b, float a);

	public record struct Rect(float x, float y, float width, float height);

	public static class Mathf
	{
		public const float PI = (float)System.Math.PI;
		public static float Abs(float f) => System.Math.Abs(f);
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
		public static float Clamp01(float value) => Clamp(value, 0f, 1f);
		public static int Min(int a, int b) => System.Math.Min(a, b);
		public static float Pow(float f, float p) => (float)System.Math.Pow(f, p);
		public static float Exp(float power) => (float)System.Math.Exp(power);
		public static float Sign(float f) => f >= 0f ? 1f : -1f;
		public static float Log(float f) => (float)System.Math.Log(f);
		public static float Sqrt(float f) => (float)System.Math.Sqrt(f);
		public static float Tan(float f) => (float)System.Math.Tan(f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
	}

	public static class Random
	{
		static System.Random generator = new System.Random();
		public static int seed { set => generator = new System.Random(value); }
		public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
	}
}
