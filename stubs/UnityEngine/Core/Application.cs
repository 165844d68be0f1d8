// Stands in for UnityEngine's Application (always an Android player), Screen (1280x720) and Debug.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsEditor = 7, Android = 11 }

	public static class Application
	{
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static int targetFrameRate = -1;

		// GAME_DATA_PATH if set, else a folder under the user's local application data.
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(p))
					p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "side-shooter");
				Directory.CreateDirectory(p);
				return p;
			}
		}
		public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');

	}

	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
	}

	public interface ILogger
	{
		bool logEnabled { get; set; }
	}

	public sealed class Logger : ILogger
	{
		public bool logEnabled { get; set; } = true;
	}

	// Messages go to standard error while the logger is enabled; exceptions thrown by scripts always do.
	public static class Debug
	{
		static readonly Logger theLogger = new Logger();
		public static ILogger logger => theLogger;

		static void Write(string kind, object message)
		{
			if (theLogger.logEnabled) Console.Error.WriteLine(kind + (message == null ? "Null" : message.ToString()));
		}
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
		internal static void Clear() { theLogger.logEnabled = true; }
	}
}
