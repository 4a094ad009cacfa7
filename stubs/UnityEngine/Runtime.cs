// Stand-in for Unity (not Unity's code): Time, Input, Screen, Application, Resources,
// PlayerPrefs (kept in a file), Debug and WWW (real HTTP GET).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime => Engine.DeltaTime;
		public static float time => (float)Engine.Time;
		public static float timeScale { get { return Engine.TimeScale; } set { Engine.TimeScale = value; } }
	}

	public enum KeyCode { None, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		internal static List<Touch> Touches = new List<Touch>();
		internal static bool MouseDown, MouseUp;
		internal static HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
		public static Touch[] touches => Touches.ToArray();
		public static Touch GetTouch(int index) => Touches[index];
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown(int button) => button == 0 && MouseDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && MouseUp;
		public static bool GetKeyDown(KeyCode key) => KeysDown.Contains(key);
		internal static void EndFrame()
		{
			Touches.Clear();
			MouseDown = MouseUp = false;
			KeysDown.Clear();
		}
	}

	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
	}

	public static class Application
	{
		/// <summary>The scene is switched at the end of the frame.</summary>
		public static void LoadLevel(string name) => Engine.PendingLevel = name;
		public static void OpenURL(string url)
		{
			Host.OpenedUrls.Add(url);
			Host.Output.WriteLine("[OpenURL] " + url);
		}
		public static void Quit()
		{
			Host.QuitRequested = true;
			Host.Output.WriteLine("[Quit]");
		}
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			Engine.Prefabs.TryGetValue(path, out Object found);
			return found;
		}
	}

	/// <summary>Kept as JSON in the file Host.PrefsPath, written on every change.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> _values;
		static Dictionary<string, string> Values
		{
			get
			{
				if (_values == null)
					_values = File.Exists(Host.PrefsPath)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Host.PrefsPath))
						: new Dictionary<string, string>();
				return _values;
			}
		}
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string v) ? v : defaultValue;
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); Save(); }
		public static void SetString(string key, string value) { Values[key] = value; Save(); }
		public static void Save() => File.WriteAllText(Host.PrefsPath, JsonSerializer.Serialize(Values));
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			string line = message == null ? "Null" : message.ToString();
			Host.Log.Add(line);
			Host.LogWriter?.WriteLine(line);
		}
		public static void LogError(object message)
		{
			Host.Errors.Add(message?.ToString());
			Log("ERROR: " + message);
			Console.Error.WriteLine("ERROR: " + message);
		}
		public static void LogException(Exception e) => LogError(e.ToString());
	}

	public class WWW
	{
		static HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task _task;
		public string text { get; private set; } = "";
		public string error { get; private set; }
		public byte[] bytes { get; private set; } = new byte[0];
		public bool isDone => _task.IsCompleted;

		public WWW(string url)
		{
			_task = Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage response = await _client.GetAsync(url);
					bytes = await response.Content.ReadAsByteArrayAsync();
					text = System.Text.Encoding.UTF8.GetString(bytes);
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
				catch (Exception e) { error = e.Message; }
			});
		}
		internal void WaitDone() => _task.Wait(TimeSpan.FromSeconds(15));

		/// <summary>Takes the width and height of a PNG; other data leaves the texture as it is.</summary>
		public void LoadImageIntoTexture(Texture2D tex)
		{
			WaitDone();
			byte[] b = bytes;
			if (b.Length < 24 || b[1] != 'P' || b[2] != 'N' || b[3] != 'G') return;
			tex.width = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
			tex.height = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
		}
	}

	/// <summary>
	/// The stand-in's own host API (not part of Unity): what the program that plays Unity's part
	/// uses to register scenes and prefabs, step frames, feed input, click buttons and read the screen.
	/// </summary>
	public static class Host
	{
		public static float FrameTime = 0.02f;
		public static string PrefsPath = "playerprefs.json";
		public static TextWriter LogWriter;
		public static TextWriter Output = Console.Out;
		public static List<string> Log = new List<string>();
		public static List<string> Errors = new List<string>();
		public static List<string> OpenedUrls = new List<string>();
		public static bool QuitRequested;
		/// <summary>Raised once a frame after the coroutines; plugins that animate hook in here.</summary>
		public static event Action Frame;
		internal static void RaiseFrame() => Frame?.Invoke();

		public static void RegisterScene(string name, Action builder) => Engine.Scenes[name] = builder;
		/// <summary>Builds a prefab without running any of its callbacks and keeps it out of the scene.</summary>
		public static void RegisterPrefab(string path, Func<GameObject> builder)
		{
			GameObject go = null;
			Engine.LoadDepth++;
			try { go = builder(); }
			finally { Engine.LoadDepth--; }
			Engine.Roots.Remove(go);
			go._prefab = true;
			Engine.Prefabs[path] = go;
		}
		/// <summary>Builds a scene whole, then wakes its active objects, as a scene load does.</summary>
		public static void LoadScene(string name) => Engine.Build(Engine.Scenes[name]);
		public static void Step() => Engine.Step(FrameTime);
		public static void Wait(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames && !QuitRequested; i++) Step();
		}
		public static void Touch(Vector2 from, Vector2 to)
		{
			Input.Touches.Add(new Touch { phase = TouchPhase.Began, position = from });
			Step();
			Input.Touches.Add(new Touch { phase = TouchPhase.Ended, position = to });
			Step();
		}
		public static void Mouse(Vector2 from, Vector2 to)
		{
			Input.mousePosition = from;
			Input.MouseDown = true;
			Step();
			Input.mousePosition = to;
			Input.MouseUp = true;
			Step();
		}
		public static void Key(KeyCode key)
		{
			Input.KeysDown.Add(key);
			Step();
		}
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.AllObjects()) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
		/// <summary>Clicks the active button of that name; false when there is none.</summary>
		public static bool Click(string buttonName)
		{
			foreach (GameObject go in Engine.AllObjects())
			{
				UI.Button button = go.GetComponent<UI.Button>();
				if (go.name == buttonName && button != null && button.isActiveAndEnabled)
				{
					button.onClick.Invoke();
					return true;
				}
			}
			return false;
		}
		/// <summary>The texts of active Text and TextMesh components and this frame's GUI labels.</summary>
		public static List<string> Screen()
		{
			List<string> lines = new List<string>();
			foreach (GameObject go in Engine.AllObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go._components)
				{
					string text = c is UI.Text t && t.enabled ? t.text : c is TextMesh m ? m.text : null;
					if (!string.IsNullOrEmpty(text)) lines.Add(go.name + ": " + text.Replace("\n", " | "));
				}
			}
			foreach (string label in Engine.GuiLabels) lines.Add("GUI: " + label);
			return lines;
		}
		public static IEnumerable<GameObject> Objects() => Engine.AllObjects();
	}
}
