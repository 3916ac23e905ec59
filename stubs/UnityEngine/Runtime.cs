// Stand-in for the Unity engine (UnityEngine): time, screen, stored preferences, level loading,
// resources and touch input, with only the members that the game's scripts call.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float timeSinceLevelLoad;
		public static float deltaTime;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 800 by 480 in this stub, where Unity reports the real screen.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
		public static int sleepTimeout;
	}

	public static class PlayerPrefs
	{
		public static SortedDictionary<string, object> values = new SortedDictionary<string, object>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static int GetInt(string key) { return values.ContainsKey(key) && values[key] is int ? (int)values[key] : 0; }
		public static float GetFloat(string key) { return values.ContainsKey(key) && values[key] is float ? (float)values[key] : 0; }
	}

	public static class Application
	{
		public static void LoadLevel(string name) { Engine.requestedLevel = name; }
		public static void LoadLevelAsync(string name) { Engine.requestedLevel = name; }
		public static void Quit() { Engine.quitRequested = true; }
	}

	public static class Resources
	{
		/// <summary>
		/// The type argument is ignored, unlike Unity, which returns only an asset of that type.
		/// </summary>
		public static Object Load(string path, System.Type type)
		{
			return Engine.resources.ContainsKey(path) ? Engine.resources[path] : null;
		}
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		// Screen pixels, y from the bottom, as the host sets them.
		public static List<Vector2> touches = new List<Vector2>();
		public static Vector3 acceleration;

		public static int touchCount { get { return touches.Count; } }

		public static Touch GetTouch(int index)
		{
			Touch t = new Touch();
			t.position = touches[index];
			return t;
		}
	}
}
