// Stand-in for the Unity engine, not Unity itself: its value types and static services, with only what the
// game's scripts, the example and the tests call.
using System;

namespace UnityEngine {
	/// <summary>
	/// Equality here is the record's exact comparison, unlike Unity's Vector3 ==, which treats
	/// nearly equal vectors as equal.
	/// </summary>
	public record struct Vector3(float x, float y, float z) {
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);

		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	// Holds the Euler angles alone, each read back in [0, 360) as Unity gives them.
	public record struct Quaternion(Vector3 eulerAngles) {
		public static Quaternion Euler(float x, float y, float z) => new Quaternion(new Vector3(Turn(x), Turn(y), Turn(z)));

		static float Turn(float angle) => (angle % 360 + 360) % 360;
	}

	public record struct Color(float r, float g, float b, float a = 1) {
		public static Color Lerp(Color a, Color b, float t) {
			t = Math.Clamp(t, 0, 1);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public struct Bounds {
	}

	public static class Mathf {
		public static float PingPong(float t, float length) => length - Math.Abs(t % (2 * length) - length);
	}

	public static class Random {
		static System.Random generator = new System.Random();

		public static float value => (float)generator.NextDouble();
		public static Quaternion rotation => Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f));

		public static void InitState(int seed) => generator = new System.Random(seed);

		// The max is excluded.
		public static int Range(int min, int max) => max > min ? generator.Next(min, max) : min;

		public static float Range(float min, float max) => min + value * (max - min);
	}

	// A fixed frame of 1/60 s.
	public static class Time {
		public static float deltaTime => 1f / 60;
		public static float time => Engine.frames * deltaTime;
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	public enum ScreenOrientation { Portrait, AutoRotation }

	public static class Screen {
		public static bool autorotateToPortrait = true;
		public static ScreenOrientation orientation;
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application {
		/// <summary>
		/// Always LinuxPlayer in this stub, unlike Unity, which reports the platform the game runs
		/// on.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
	}

	public static class Input {
		public static bool GetKeyDown(string name) => Engine.keysDown.Contains(name);
	}
}
