// Stand-in for the Unity engine's services: Time, Screen, Input, PlayerPrefs (held in memory), Application and Debug.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		// deltaTime is the frame's share of game time, so it is zero while timeScale is zero.
		public static float time, deltaTime, timeScale = 1, fixedDeltaTime = 0.02f;
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
	}

	public enum KeyCode
	{
		Escape
	}

	public struct Touch
	{
		public Vector2 position;
		public int tapCount;
	}

	// The host sets the tilt and the touches, and the keys that go down in the next frame.
	public static class Input
	{
		public static Vector3 acceleration;
		public static Touch[] touches = new Touch[0];
		public static readonly List<KeyCode> keysDown = new List<KeyCode>();

		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value;
	}

	public class AsyncOperation
	{
		public float progress;
		internal int level;
	}

	public static class Application
	{
		// The host registers one builder per level index.
		public static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
		public static int loadedLevel = -1;
		public static bool quit;
		static int next = -1;
		static AsyncOperation loading;

		public static void LoadLevel(int index) => next = index;

		public static AsyncOperation LoadLevelAsync(int index) => loading = new AsyncOperation { level = index };

		public static void Quit() => quit = true;

		// A load takes effect at the end of the frame; an async one once its progress is complete.
		internal static void EndFrame()
		{
			if (loading != null && (loading.progress = Math.Min(1f, loading.progress + 0.25f)) >= 1f)
			{
				next = loading.level;
				loading = null;
			}
			if (next < 0)
				return;
			int level = next;
			next = -1;
			Engine.Load(level);
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine("Debug.Log: " + message);
	}
}
