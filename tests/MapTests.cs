// The map: reached from the lobby, its buttons choose the chapter, the mode and the level; a locked level is refused.
using TalkingData;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests
{
	static void Press(string button)
	{
		GameObject.Find(button).GetComponent<Button>().onClick.Invoke();
		Engine.Step(2);
	}

	[Fact]
	public void MapOpensTheFirstOrAnOpenedLevelAndRefusesALockedOne()
	{
		Harness.Boot();
		Press("map");
		Assert.Equal("MapHUD", Harness.Scene);
		Press("guan1");
		Assert.Equal("MapHUD", Harness.Scene);
		Assert.Equal("关卡未开放", MapHUDControl.Instance.parent.GetChild(0).GetChild(0).GetComponent<Text>().text);
		Assert.DoesNotContain(TalkingDataRecord.calls, c => c.StartsWith("TDGAMission.OnBegin"));
		// A new player's first level is the tutorial: reported begun, the recruit (hero 0) on stage.
		Press("guan0");
		Assert.Equal("Level0_0", Harness.Scene);
		Assert.NotEmpty(Engine.All<ChangePlayer>());
		Assert.Contains("TDGAMission.OnBegin(0)", TalkingDataRecord.calls);
		Assert.Contains("TalkingDataGA.OnEvent(主角id=0上场次数, 主角上场=1)", TalkingDataRecord.calls);

		GameData.guideProgress = 110;
		GameBean.levelBean[14].starYX = 0;
		LoadLevel.loadLevel("MapHUD");
		Engine.Step(2);
		Press("zhang1");
		Press("guanType1");
		Press("guan2");
		Assert.Equal("Level1_2", Harness.Scene);
		Assert.Equal((1, 14, 1), (GameData.zhangID, GameData.guanID, GameData.guanType));
	}
}
