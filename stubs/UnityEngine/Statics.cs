// Stand-in of the Unity engine's static services (Time, Input, Screen, Application, PlayerPrefs,
// Random, Debug) and of its immediate-mode GUI, not Unity itself. The screen is 800x600; a GUI
// call is recorded for the screen line, and a button reads the frame's click. Host.cs runs them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Kept in double so that waits end on the frame they should.
		/// </summary>
		internal static double now;

		public static float deltaTime { get; internal set; }

		public static float time
		{
			get { return (float)now; }
		}

		public static float timeScale { get; set; }
	}

	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static string keyDown;
		internal static Vector3? click;

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0;
		}

		public static bool GetKeyDown(string name)
		{
			return keyDown == name;
		}

		public static bool GetButton(string buttonName)
		{
			return GetAxis(buttonName) != 0;
		}
	}

	public static class Screen
	{
		public static int width
		{
			get { return 800; }
		}

		public static int height
		{
			get { return 600; }
		}

		public static bool showCursor { get; set; }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		/// <summary>
		/// The load runs at the end of the frame.
		/// </summary>
		public static void LoadLevel(int index)
		{
			Host.Current.pendingLevel = index;
		}

		public static void LoadLevel(string name)
		{
			Host.Current.pendingLevel = Host.Current.SceneIndex(name);
		}

		public static void Quit()
		{
			Host.Current.Quit();
		}
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void Save()
		{
		}
	}

	public static class Random
	{
		internal static System.Random generator = new System.Random();

		/// <summary>
		/// max is excluded.
		/// </summary>
		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Host.Current.Print("log: " + message);
		}
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		internal string name;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		public static Matrix4x4 matrix { get; set; }

		/// <summary>
		/// True when this frame's click falls in the rect mapped through the matrix; the click is
		/// then used up.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Vector3 from = matrix.MultiplyPoint(position.x, position.y);
			Vector3 to = matrix.MultiplyPoint(position.x + position.width, position.y + position.height);
			Host.Current.Draw(string.Format("[{0} {1},{2}]", style.name, Math.Round((from.x + to.x) / 2), Math.Round((from.y + to.y) / 2)));
			Vector3? click = Input.click;
			if(click == null || click.Value.x < from.x || click.Value.x > to.x || click.Value.y < from.y || click.Value.y > to.y)
				return false;
			Input.click = null;
			return true;
		}

		/// <summary>
		/// The same label drawn again in a row, as an outline draws it, shows once.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style)
		{
			if(!string.IsNullOrEmpty(text))
				Host.Current.Draw("\"" + text + "\"", true);
		}

		public static void DrawTexture(Rect position, Texture2D image)
		{
			Host.Current.Draw("<" + image.name + ">");
		}
	}
}
