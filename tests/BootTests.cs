/*
 * Boots the game through Harness and checks two things: the boot ends in the LobbyHUD scene, and
 * loading level 0-1 makes the player and fills the objective text.
 */
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void BootSceneLoadsTheLobby()
	{
		Harness.Boot();
		Assert.NotNull(FrameworkInit.Instance);
		Assert.Equal("LobbyHUD", Harness.Scene);
	}
}

public class SceneTests
{
	[Fact]
	public void LevelSceneMakesThePlayerAndShowsTheObjective()
	{
		Harness.Boot();
		Harness.Level(0, 1);
		Assert.Equal("Level0_1", Harness.Scene);
		Assert.NotNull(LevelControl.Instance.playerObj);
		Assert.False(string.IsNullOrEmpty(GameHUD.Instance.mubiao.text));
	}
}
