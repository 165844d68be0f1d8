// Starts the game as host/ does, on a fresh save folder, for each test; the engine is static, so tests run one at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Harness
{
	// A new save folder, the boot scene and the lobby, as a first start of the game.
	public static void Boot(bool freshSave = true)
	{
		if (freshSave || Environment.GetEnvironmentVariable("GAME_DATA_PATH") == null)
			Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N")));
		if (Environment.GetEnvironmentVariable("GAME_SERVER_URL") == null)
		{
			// this test run's own server stand-in, on a free port of this machine
			var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			l.Start();
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://localhost:" + ((System.Net.IPEndPoint)l.LocalEndpoint).Port + "/");
			l.Stop();
		}
		Engine.Reset();
		RestoreStatics();
		global::Boot.Start();
		Engine.Step(3);
	}

	// The game keeps its state in statics (tables only append, defaults come from initializers): the
	// first boot records every static field of src/ and stand-ins, later boots put those values back,
	// as a new process would start.
	static List<(FieldInfo f, object value, object[] items)> statics;

	static void RestoreStatics()
	{
		if (statics == null)
		{
			statics = new List<(FieldInfo, object, object[])>();
			foreach (Type t in typeof(GameData).Assembly.GetTypes())
					if (!t.IsGenericTypeDefinition && !t.Name.Contains("<"))
						foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						{
							if (f.IsLiteral || f.IsInitOnly && !(f.GetValue(null) is IList || f.GetValue(null) is IDictionary)) continue;
							object v = f.GetValue(null);
							statics.Add((f, v, v is IEnumerable e && (v is IList || v is IDictionary) ? e.Cast<object>().ToArray() : null));
						}
			return;
		}
		foreach (var (f, v, items) in statics)
		{
			if (!f.IsInitOnly) f.SetValue(null, v);
			if (v is Array arr) Array.Copy(items, arr, items.Length);
			else if (v is IList l) { l.Clear(); foreach (object o in items) l.Add(o); }
			else if (v is IDictionary d) { d.Clear(); foreach (DictionaryEntry o in items) d.Add(o.Key, o.Value); }
		}
	}

	// Opens a level as the map screen does (zhangID, guanID), through the game's own LoadLevel.
	public static void Level(int zhang, int guan, int frames = 10)
	{
		GameData.zhangID = zhang;
		GameData.guanID = zhang * 12 + guan;
		LoadLevel.loadLevel("Level" + zhang + "_" + guan);
		Engine.Step(frames);
	}

	public static string Scene => SceneManager.GetActiveScene().name;

	public static T Find<T>() where T : class => Engine.All<T>().Length > 0 ? Engine.All<T>()[0] : null;

	public static object Get(object o, string field) =>
		o.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(o);
}
