// Stand-in for the Unity engine's platform services: Application, Debug, Input, Time, Screen,
// PlayerPrefs, Resources and TextAsset, and the engine enums the scripts name. Input, Time, Screen
// and Application.platform are set by whoever runs the frames (the start or a test).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android, WP8Player }

	public enum SystemLanguage { Chinese, English, Unknown }

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public enum KeyCode { None, Escape }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		static LogCallback logCallback;

		public static RuntimePlatform platform { get; set; }

		/// <summary>
		/// Set once Quit is called; whoever runs the frames ends the program then.
		/// </summary>
		public static bool isQuitRequested { get; private set; }

		public static void Quit()
		{
			isQuitRequested = true;
		}

		public static void RegisterLogCallback(LogCallback handler)
		{
			logCallback = handler;
		}

		internal static void ReportLog(string condition, string stackTrace, LogType type)
		{
			if (logCallback != null) {
				logCallback(condition, stackTrace, type);
			}
		}

		internal static void Reset()
		{
			logCallback = null;
			isQuitRequested = false;
			platform = RuntimePlatform.LinuxPlayer;
			Screen.width = 640;
			Screen.height = 960;
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild {
			get { return true; }
		}

		public static void Log(object message)
		{
			Write(message, LogType.Log);
		}

		public static void LogWarning(object message)
		{
			Write(message, LogType.Warning);
		}

		public static void LogError(object message)
		{
			Write(message, LogType.Error);
		}

		public static void LogException(Exception exception)
		{
			Write(exception, LogType.Exception);
		}

		static void Write(object message, LogType type)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.WriteLine("[" + type + "] " + text);
			Application.ReportLog(text, string.Empty, type);
		}
	}

	public static class Input
	{
		static readonly HashSet<int> buttonsDown = new HashSet<int>();
		static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

		public static bool GetMouseButtonDown(int button)
		{
			return buttonsDown.Contains(button);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return keysUp.Contains(key);
		}

		/// <summary>
		/// The button goes down in the next frame that runs.
		/// </summary>
		public static void PressMouseButton(int button)
		{
			buttonsDown.Add(button);
		}

		/// <summary>
		/// The key comes up in the next frame that runs.
		/// </summary>
		public static void ReleaseKey(KeyCode key)
		{
			keysUp.Add(key);
		}

		internal static void EndFrame()
		{
			buttonsDown.Clear();
			keysUp.Clear();
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 960;
	}

	/// <summary>
	/// Kept in memory; Save writes them to PlayerPrefs.txt in the working directory, one
	/// "key TAB type TAB value" a line, and that file is read at first use.
	/// </summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, object>();
					if (File.Exists(FileName)) {
						foreach (string line in File.ReadAllLines(FileName)) {
							string[] parts = line.Split('\t');
							if (parts.Length == 3) {
								values[parts[0]] = parts[1] == "int" ? int.Parse(parts[2], CultureInfo.InvariantCulture)
									: parts[1] == "float" ? (object)float.Parse(parts[2], CultureInfo.InvariantCulture)
									: parts[2];
							}
						}
					}
				}
				return values;
			}
		}

		public static void Save()
		{
			File.WriteAllLines(FileName, Values.Select(pair => pair.Key + "\t"
				+ (pair.Value is int ? "int" : pair.Value is float ? "float" : "string") + "\t"
				+ Convert.ToString(pair.Value, CultureInfo.InvariantCulture)));
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
		}

		public static void DeleteAll()
		{
			Values.Clear();
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			object value;
			return Values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static void SetFloat(string key, float value)
		{
			Values[key] = value;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
		}

		internal static void Unload()
		{
			values = null;
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Reads Resources/PATH.txt beside the program; null when there is none.
		/// </summary>
		public static T Load<T>(string path) where T : Object
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (typeof(T) != typeof(TextAsset) || !File.Exists(file)) {
				return null;
			}
			return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } as T;
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; private set; }
	}
}
