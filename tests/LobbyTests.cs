// The lobby: armoury, shop, settings, tasks and achievements, tips (the paid grants are in PaidActivityTests).
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts from Harness.Boot, which ends in the lobby, and calls the lobby scripts'
/// handlers directly. Billing requests come back unpaid, so the checks cover the request string,
/// the tip and the unchanged balances.
/// </summary>
public class LobbyTests
{
	// A first start with this much gold, the armoury open on slot.
	static QiangxieScript Armoury(int gold, int slot = 0)
	{
		Harness.Boot();
		GameData.gold = gold;
		QiangxieScript qx = QiangxieScript.Instance;
		qx.OpenQiangxiePanel(slot);
		// These frames let the panel reach its open position; the first test checks for x 0.
		Engine.Step(20);
		return qx;
	}

	/// <summary>
	/// Invoking onClick runs whatever listeners the scene wired to the button, not just one chosen
	/// method.
	/// </summary>
	static void Press(GameObject button) => button.GetComponent<Button>().onClick.Invoke();

	// The texts of the tips shown under parent.
	static string[] Tips(Transform parent) => Enumerable.Range(0, parent.childCount).Select(parent.GetChild)
		.Where(t => t.childCount > 0 && t.GetChild(0).GetComponent<Text>() != null).Select(t => t.GetChild(0).GetComponent<Text>().text).ToArray();

	[Fact]
	public void ArmouryBuysAGunWithGoldOrDiamondsAndTheSaveKeepsIt()
	{
		QiangxieScript qx = Armoury(10000);
		Assert.Equal(0f, qx.qiangxiePanel.GetComponent<RectTransform>().anchoredPosition.x);
		qx.tab(3);
		// Selecting a tab also puts that gun on the lobby's player.
		Assert.Equal(3, Harness.Get(LevelControl.Instance.playerObj, "currentGunID"));
		Assert.True(qx.goumai.gameObject.activeSelf);
		Assert.Equal("8000", qx.buyPrice.text);
		// Gun 3 costs 8000 gold, leaving 2000. Buying it again spends nothing because it is
		// already owned.
		qx.buy();
		Assert.Equal(2000, GameData.gold);
		Assert.Equal("2000", Gold.Instance.goldText.text);
		Assert.Equal(1, GameBean.qiangxieBean[3].yongyou);
		Assert.True(qx.zhuangbei.activeSelf && !qx.goumai.gameObject.activeSelf);
		Assert.Equal(1f, GameBean.chengjiuBean[18].jindu);
		qx.buy();
		Assert.Equal(2000, GameData.gold);
		// Gun 11 is sold for 300 diamonds.
		GameData.diamond = 500;
		qx.tab(11);
		qx.buy();
		Assert.Equal(200, GameData.diamond);
		Assert.Equal("200", Diamond.Instance.diamondText.text);
		Assert.Equal(1, GameBean.qiangxieBean[11].yongyou);

		// The reboot reads ownership and both balances back from the save.
		Harness.Boot(freshSave: false);
		Assert.Equal(2000, GameData.gold);
		Assert.Equal(200, GameData.diamond);
		Assert.Equal(1, GameBean.qiangxieBean[3].yongyou);
		Assert.Equal(1, GameBean.qiangxieBean[11].yongyou);
	}

	[Fact]
	public void ArmouryShortFundsOpenTheShopOrTheLibao()
	{
		QiangxieScript qx = Armoury(0);
		Shop shop = Shop.Instance;
		qx.tab(3);
		// With no gold, gun 3 opens the shop on its gold tab. Gun 16 opens the diamond tab
		// instead.
		qx.buy();
		Assert.Equal(0, GameBean.qiangxieBean[3].yongyou);
		Assert.True(shop.shangchengPlane.activeSelf && shop.goldObj.activeSelf);
		qx.tab(16);
		qx.buy();
		Assert.True(shop.diamondObj.activeSelf && !shop.goldObj.activeSelf);
		shop.closeShop();
		Assert.False(shop.shangchengPlane.activeSelf);

		// With kaiguan_3 on, the same shortfall opens libao 1 and leaves the shop closed.
		GameData.kaiguan_3 = 1;
		qx.buy();
		Assert.False(shop.shangchengPlane.activeSelf);
		Libao libao = Libao.Instance;
		Assert.True(libao.libaoPlane.activeSelf && libao.libaoObj[1].activeSelf && !libao.libaoObj[0].activeSelf);
		qx.tab(0);
		// An upgrade with too little gold opens libao 0 and leaves the level at 0.
		qx.up();
		Assert.True(libao.libaoObj[0].activeSelf);
		Assert.Equal(0, GameBean.qiangxieBean[0].lv);
	}

	[Fact]
	public void ArmouryEquipsIntoTheOpenSlot()
	{
		QiangxieScript qx = Armoury(0, slot: 1);
		// Slot 1 opens empty, with qiangxieID at -1.
		Assert.Equal(-1, qx.qiangxieID);
		Assert.True(qx.qiang2weizhuangbei.activeSelf);
		GameBean.qiangxieBean[5].yongyou = GameBean.qiangxieBean[3].yongyou = 1;
		qx.tab(5);
		Press(qx.zhuangbei);
		// zhuangbei holds one gun id per slot, and slot 1 now holds gun 5.
		Assert.Equal(new[] { 0, 5, 0 }, GameData.zhuangbei);
		Assert.Equal(1, GameBean.qiangxieBean[5].zhuangbei);
		// Power is the sum over slots: 100 for gun 0, 200 for gun 5 and 100 for the third slot
		// gives 400. Replacing gun 0 with gun 3 raises 100 to 160.
		Assert.Equal(100 + 200 + 100, GameData.power);
		Assert.Equal("400", qx.powerAll.text);
		Assert.True(qx.qiang2Icon.gameObject.activeSelf && !qx.qiang2weizhuangbei.activeSelf);
		Assert.True(qx.shengji.activeSelf);

		qx.OpenQiangxiePanel(0);
		qx.tab(3);
		Press(qx.zhuangbei);
		Assert.Equal(new[] { 3, 5, 0 }, GameData.zhuangbei);
		Assert.Equal(0, GameBean.qiangxieBean[0].zhuangbei);
		Assert.Equal(160 + 200 + 100, GameData.power);
		Harness.Boot(freshSave: false);
		Assert.Equal(new[] { 3, 5, 0 }, GameData.zhuangbei);
	}

	[Fact]
	public void ArmouryUpgradesToFiveStarsAndNoFurther()
	{
		QiangxieScript qx = Armoury(100000);
		// Task row 0 is pointed at index 3, which the first upgrade advances to 1.
		GameBean.renwuBean[0].index = 3;
		Press(qx.shengji);
		Assert.Equal(1, GameBean.qiangxieBean[0].lv);
		Assert.Equal(99500, GameData.gold);
		Assert.Equal(125 + 100, GameData.power);
		Assert.True(qx.qiang1xx[0].activeSelf && !qx.qiang1xx[1].activeSelf);
		Assert.Equal(1, GameBean.renwuBean[0].jindu);
		Assert.Equal(1f, GameBean.chengjiuBean[20].jindu);
		for (int i = 0; i < 4; i++) Press(qx.shengji);
		Assert.Equal(5, GameBean.qiangxieBean[0].lv);
		// Five levels cost 500, 1000, 1500, 2500 and 4000, 9500 in all, leaving 90500. Power rises
		// 25 per level, so level 5 gives 225.
		Assert.Equal(100000 - 500 - 1000 - 1500 - 2500 - 4000, GameData.gold);
		Assert.Equal(225 + 100, GameData.power);
		Assert.True(qx.yimanji.activeSelf && !qx.shengji.activeSelf);
		// At level 5 upgrading changes nothing and costs nothing.
		qx.up();
		Assert.Equal(5, GameBean.qiangxieBean[0].lv);
		Assert.Equal(90500, GameData.gold);
		// Gun 11 is upgraded with diamonds.
		GameBean.qiangxieBean[11].yongyou = 1;
		GameData.diamond = 30;
		qx.tab(11);
		// Gun 11's first level costs exactly 30 diamonds.
		qx.up();
		Assert.Equal(0, GameData.diamond);
		Assert.Equal(1, GameBean.qiangxieBean[11].lv);
	}

	[Fact]
	public void ArmouryOneClickMaxAsksBillingAndAnswersUnpaid()
	{
		QiangxieScript qx = Armoury(0);
		qx.yijianmanjiButton();
		Engine.Step(1);
		// One-click max asks billing index 12. The unpaid answer leaves one failure tip and level
		// 0.
		Assert.Contains("doBilling_YD(12, OnBillingPublic)", UnityPlayerActivity.calls);
		Assert.Equal(new[] { "支付失败" }, Tips(LobbyHUDControl.Instance.parent));
		Assert.Equal(0, GameBean.qiangxieBean[0].lv);
	}

	[Fact]
	public void LobbyOpensTheArmouryWhenBackFromBattleToUpgrade()
	{
		Harness.Boot();
		// The static flag is set before the lobby loads; the lobby clears it and opens the
		// armoury.
		LobbyHUDControl.up = true;
		SceneManager.LoadScene("LobbyHUD");
		Engine.Step(10);
		Assert.False(LobbyHUDControl.up);
		Assert.True(QiangxieScript.Instance.isQianxiePanle);
		Assert.True(QiangxieScript.Instance.showPlayer.activeSelf);
	}

	[Fact]
	public void ShopSwitchesTabsAndPurchasesAnswerUnpaid()
	{
		Harness.Boot();
		Shop shop = Shop.Instance;
		shop.openShop(1);
		// Tab and toggle indices differ: tab 1 pairs with toggle 2, tab 2 with toggle 0, and tab 0
		// with toggle 1.
		Assert.True(shop.shangchengPlane.activeSelf && shop.diamondObj.activeSelf && shop.toggle[2].isOn && !shop.toggle[1].isOn);
		shop.openShop(2);
		Assert.True(shop.libaoObj.activeSelf && !shop.diamondObj.activeSelf && shop.toggle[0].isOn && !shop.toggle[2].isOn);
		shop.openShop(0);
		Assert.True(shop.goldObj.activeSelf && !shop.libaoObj.activeSelf && shop.toggle[1].isOn && !shop.toggle[0].isOn);

		shop.buyGold(1);
		shop.buyDiamond(2);
		shop.openLibao(2);
		Libao.Instance.openLibao(4);
		Libao.Instance.buyLibao();
		Engine.Step(1);
		// The four requests map to billing indices 1, 6, 10 and 10, and each is answered with an
		// unpaid tip.
		Assert.Equal(new[] { "doBilling_YD(1, OnBillingPublic)", "doBilling_YD(6, OnBillingPublic)", "doBilling_YD(10, OnBillingPublic)",
			"doBilling_YD(10, OnBillingPublic)" }, UnityPlayerActivity.calls.Where(c => c.StartsWith("doBilling")));
		Assert.Equal(Enumerable.Repeat("支付失败", 4), Tips(LobbyHUDControl.Instance.parent));
		Assert.Equal(0, GameData.gold);
		Assert.Equal(0, GameData.diamond);
		Assert.Equal(0, GameData.itemData[0].num);
	}

	[Fact]
	public void OwnedPacksAreNotSoldAgain()
	{
		Harness.Boot();
		Shop shop = Shop.Instance;
		GameBean.pifuBean[1].yongyou = GameBean.qiangxieBean[3].yongyou = 1;
		shop.openLibao(0);
		// Owning pifu 1 and gun 3 is not enough to skip billing index 8 for pack 0.
		Assert.Contains("doBilling_YD(8, OnBillingPublic)", UnityPlayerActivity.calls);
		GameBean.qiangxieBean[14].yongyou = 1;
		GameData.isBuyXinShouBox = 1;
		UnityPlayerActivity.calls.Clear();
		shop.openLibao(0);
		shop.openLibao(3);
		Libao.Instance.openLibao(2);
		Libao.Instance.buyLibao();
		Libao.Instance.openLibao(6);
		Libao.Instance.buyLibao();
		// Once gun 14 is owned and isBuyXinShouBox is 1, none of the four requests bills. Two
		// owned tips appear under the shop's parent and two under the lobby's.
		Assert.DoesNotContain(UnityPlayerActivity.calls, c => c.StartsWith("doBilling"));
		Assert.Equal(new[] { "已拥有", "已拥有" }, Tips(shop.parent).Where(t => t == "已拥有"));
		Assert.Equal(new[] { "已拥有", "已拥有" }, Tips(LobbyHUDControl.Instance.parent).Where(t => t == "已拥有"));
	}

	[Fact]
	public void SettingsTogglesSwitchMusicAndSoundAndSave()
	{
		Harness.Boot();
		Music music = Music.Instance();
		Toggle yinyue = GameObject.Find("yinyue").GetComponent<Toggle>(), yinxiao = GameObject.Find("yinxiao").GetComponent<Toggle>();
		Assert.False(yinyue.isOn || yinxiao.isOn);
		Assert.False(music.MusicSource.isPlaying);
		yinyue.isOn = true;
		// setYinyue reads the toggle passed in, so isOn is set first.
		GameData.setYinyue(yinyue);
		Assert.Equal(1, GameData.yinyue);
		Assert.True(music.MusicSource.isPlaying);
		yinyue.isOn = false;
		GameData.setYinyue(yinyue);
		Assert.Equal(0, GameData.yinyue);
		Assert.False(music.MusicSource.isPlaying);

		yinxiao.isOn = true;
		GameData.setYinxiao(yinxiao);
		Assert.Equal(1, GameData.yinxiao);
		music.playSound("Reward");
		Assert.Contains(Engine.All<AudioSource>(), s => s.isPlaying && s.clip == music.Reward);
		yinxiao.isOn = false;
		GameData.setYinxiao(yinxiao);
		Assert.Equal(0, GameData.yinxiao);
		yinyue.isOn = true;
		GameData.setYinyue(yinyue);

		// The saved settings survive the reboot: music on and sound off, with the lobby clip
		// playing.
		Harness.Boot(freshSave: false);
		music = Music.Instance();
		Assert.Equal(1, GameData.yinyue);
		Assert.Equal(0, GameData.yinxiao);
		Assert.True(music.MusicSource.isPlaying);
		Assert.Same(music.lobbyMusic, music.MusicSource.clip);
	}

	[Fact]
	public void TasksAndAchievementsAdvanceRowsRedDotsAndSave()
	{
		Harness.Boot();
		LobbyHUDControl lobby = LobbyHUDControl.Instance;
		renwuScript renwu = renwuScript.Instance;
		chengjiuScript chengjiu = chengjiuScript.Instance;
		// Rows: "upgrade once" (type 2, 1), "upgrade 3 times" (type 2, 3), "2 silver grades" (type 0).
		for (int i = 0; i < 3; i++) GameBean.renwuBean[i].index = new[] { 2, 3, 0 }[i];
		Assert.False(lobby.renwuHongdian.activeSelf);
		GameData.setRenwu(2, 1);
		Assert.Equal(new[] { 1, 1, 0 }, GameBean.renwuBean.Select(r => r.jindu));
		Assert.Equal("1/1", renwu.jindu[0].text);
		Assert.Equal("1/3", renwu.jindu[1].text);
		Assert.True(renwu.lingqu[0].activeSelf && !renwu.lingqu[1].activeSelf);
		Assert.True(lobby.renwuHongdian.activeSelf);
		// Progress is capped at each row's goal, so 5 more gives 1 and 3, not 6.
		GameData.setRenwu(2, 5);
		Assert.Equal(new[] { 1, 3, 0 }, GameBean.renwuBean.Select(r => r.jindu));

		GameData.setChengjiu(12, 1);
		// Type 12 advances row 18 to 1 of 5. That row is not complete, so no red dot shows.
		Assert.Equal(1f, GameBean.chengjiuBean[18].jindu);
		Assert.Equal("1/5", chengjiu.jindu[18].text);
		Assert.False(lobby.chengjiuHongdian.activeSelf);
		// Chapter achievements: type 0 row = zhangID, type 1 row = 4 + zhangID.
		GameData.setChengjiu(1, 1, 2);
		Assert.Equal(1f, GameBean.chengjiuBean[6].jindu);
		Assert.Equal(0f, GameBean.chengjiuBean[2].jindu);
		Assert.True(lobby.chengjiuHongdian.activeSelf);
		GameBean.chengjiuBean[19].lingqu = 1;
		// With lingqu set to 1 on row 19, this call leaves its progress at 0.
		GameData.setChengjiu(13, 1);
		Assert.Equal(0f, GameBean.chengjiuBean[19].jindu);

		Harness.Boot(freshSave: false);
		Assert.Equal(new[] { 1, 3, 0 }, GameBean.renwuBean.Select(r => r.jindu));
		Assert.Equal(1f, GameBean.chengjiuBean[6].jindu);
		// Red dots are rebuilt from the saved progress after the reboot.
		Assert.True(LobbyHUDControl.Instance.renwuHongdian.activeSelf && LobbyHUDControl.Instance.chengjiuHongdian.activeSelf);
	}

	[Fact]
	public void TipsRiseAndVanishAfterTwoSeconds()
	{
		Harness.Boot();
		Transform parent = LobbyHUDControl.Instance.parent;
		GameData.Instance.openTips("金币+100");
		Assert.Equal(new[] { "金币+100" }, Tips(parent));
		var tip = (RectTransform)parent.GetChild(0);
		// A tip starts at y 100 and has risen to 300 after 70 frames. By 95 frames it is removed.
		Assert.Equal(100f, tip.anchoredPosition.y);
		Engine.Step(70);
		Assert.Equal(300f, tip.anchoredPosition.y);
		Engine.Step(25);
		Assert.Equal(0, parent.childCount);

		Transform texing = QiangxieScript.Instance.texing.transform;
		GameData.Instance.openTexingTips(texing, "击退");
		Assert.Equal(new[] { "击退" }, Tips(texing));
		// Closing removes the texing tip within one frame.
		GameData.Instance.closeTexingTips();
		Engine.Step(1);
		Assert.Equal(0, texing.childCount);
	}
}
