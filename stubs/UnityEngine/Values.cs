// Stands in for the Unity engine: its values and static helpers, with only what the game's scripts and the host call.
using System.Collections.Generic;

namespace UnityEngine {

	public struct Color {

		public float r, g, b;

		public Color(float r, float g, float b) {
			this.r = r;
			this.g = g;
			this.b = b;
		}
	}

	public struct Vector2 {

		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static float Distance(Vector2 a, Vector2 b) {
			return (float)System.Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}
	}

	public struct Vector3 {

		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion {

		public static Quaternion identity = new Quaternion();
	}

	public static class Mathf {

		public static float Abs(float f) {
			return System.Math.Abs(f);
		}
	}

	public static class Input {

		// Set by the host
		public static Vector3 mousePosition;
	}

	public class WaitForSeconds {

		public float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class LayerMask {

		static List<string> layers = new List<string> { "Default" };

		// A layer is added to the project's layers when first named
		public static int NameToLayer(string layerName) {
			if(!layers.Contains(layerName)) layers.Add(layerName);
			return layers.IndexOf(layerName);
		}
	}

	public static class Random {

		/// <summary>
		/// A seed gives a different sequence from Unity's generator, so the seed 155 board holds
		/// only here.
		/// </summary>
		static System.Random random = new System.Random();

		public static int Range(int min, int max) {
			return random.Next(min, max);
		}

		public static void InitState(int seed) {
			random = new System.Random(seed);
		}
	}

	public static class Resources {

		// The project holds no art: every asset loads as a blank placeholder, a plain white material
		public static T Load<T>(string path) where T : Object, new() {
			return new T();
		}
	}
}
