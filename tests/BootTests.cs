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
