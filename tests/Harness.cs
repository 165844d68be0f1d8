// Starts the game as host/ does, on a fresh save folder, for each test; the engine is static, so tests run one at a time.
using System;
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
		Engine.Reset();
		global::Boot.Start();
		Engine.Step(3);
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
