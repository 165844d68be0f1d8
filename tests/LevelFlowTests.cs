// The level flow: objectives, win and stars, gold grab, lottery, death and revive, timed levels, pause,
// the way out (map, lobby, retry) and the in-level shop.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test boots a save, drives the level by calling GameHUD and LevelControl members directly,
/// and advances frames with Engine.Step so timers and coroutines run. The assertions read the same
/// statics and UI objects the player would see.
/// </summary>
public class LevelFlowTests
{
	/// <summary>
	/// Hud and Lc read Instance on every access, so no reference is held across the scene loads
	/// that Harness.Level and chonglai cause.
	/// </summary>
	static GameHUD Hud => GameHUD.Instance;
	static LevelControl Lc => LevelControl.Instance;

	// A first start past the tutorial, in level zhang_guan once the player has landed.
	static void Play(int zhang, int guan)
	{
		Harness.Boot();
		// Tests that use guideProgress 106 or 50 see tutorial behaviour, so 110 is the value that
		// gives normal saving and scoring.
		GameData.guideProgress = 110;
		// Both switches are cleared so a win shows neither the lottery nor the gold grab. Tests
		// that want those panels set the switch to 1 themselves after Play.
		GameData.kaiguan_11 = 0;
		GameData.kaiguan_qiangjinbi_20 = 0;
		Harness.Level(zhang, guan, 80);
	}

	static void Until(Func<bool> done, int frames = 400)
	{
		// Steps one frame at a time and stops as soon as done holds. With the default of 400, the
		// condition gets at most 400 frames.
		for (int i = 0; i < frames && !done(); i++) Engine.Step(1);
		// Checked again after the loop, so running out of frames fails the test instead of passing
		// silently.
		Assert.True(done());
	}

	// Enemies of kind n out of the level's pool, dx ahead of the player, killed by a heavy hit.
	static EnemySmall[] Kill(int count, int n = 1, float dx = 4, bool wanted = false)
	{
		var list = new EnemySmall[count];
		for (int i = 0; i < count; i++)
		{
			// The enemies come from the level's own pool, so the kinds available depend on the
			// loaded level.
			GameObject g = EnemyPool.Instance.EnemyPop(n);
			// Each enemy is spaced half a unit further along x. For example, count 2 with dx 4
			// places them at +4 and +4.5 from the player.
			g.transform.position = Lc.player.position + new Vector3(dx + i * 0.5f, 0, 0);
			g.SetActive(true);
			list[i] = g.GetComponent<EnemySmall>();
			list[i].isWanted = wanted;
		}
		// One frame passes so the newly activated enemies are live before the hit lands.
		Engine.Step(1);
		foreach (EnemySmall e in list) e.Hit(1000000);
		// Gives the deaths 60 frames to reach the objective counter and the HUD before the caller
		// reads them.
		Engine.Step(60);
		return list;
	}

	/// <summary>
	/// Passes a large negative amount to setHit. The tests expect this to empty the player's health
	/// and open the revive panel.
	/// </summary>
	static void Die() => Lc.playerObj.setHit(-1000000);

	/// <summary>
	/// Reads the Text on the first child of every tip under Hud.parent. Any child without children
	/// or without that Text would throw here.
	/// </summary>
	static string[] Tips() => Hud.parent.Cast<Transform>().Select(t => t.GetChild(0).GetComponent<Text>().text).ToArray();

	/// <summary>
	/// The objective text includes its rich-text color tags, so comparisons are literal.
	/// </summary>
	static string Mubiao => Hud.mubiao.text;

	[Fact]
	public void TypeZeroLevelIsWonByKillingItsEnemies()
	{
		Play(0, 0);
		GameData.kaiguan_11 = 1;
		Assert.Equal("还需消灭怪物<color=#0cff00ff>15</color>只", Mubiao);
		// The next level's row starts at -1, and the win is expected to raise it to 0.
		Assert.Equal(-1, GameBean.levelBean[1].star);
		// Pointing task row 0 at index 1 with no progress lets the test see the win advance it to
		// 1.
		GameBean.renwuBean[0].index = 1;
		GameBean.renwuBean[0].jindu = 0;
		// Two kind-12 enemies half a unit ahead take the count from 15 to 13. The money check
		// afterwards shows that the kills dropped run money, collected within 150 frames.
		Kill(2, 12, 0.5f);
		Engine.Step(150);
		Assert.True(GameRunSetting.getMoney() > 0);
		Assert.Equal("还需消灭怪物<color=#0cff00ff>13</color>只", Mubiao);
		Assert.False(Hud.win);
		Kill(13);
		Assert.Equal("完成", Mubiao);
		Assert.True(Hud.win && LevelControl.gameState == 1);
		// Gold is expected to equal this run total once the win panel shows, so on a fresh save
		// the win moves the run money into gold.
		int money = GameRunSetting.getMoney();
		Until(() => Hud.winPanel.activeSelf);
		Assert.Equal(3, GameBean.levelBean[0].star);
		Assert.Equal(0, GameBean.levelBean[1].star);
		Assert.Equal(money, GameData.gold);
		Assert.Equal(1, GameBean.renwuBean[0].jindu);
		Assert.Contains("TDGAMission.OnCompleted(0)", TalkingData.TalkingDataRecord.calls);
		Until(() => Hud.starTexiao.All(s => s.activeSelf), 120);
		Assert.True(Hud.winObj.gameObject.activeSelf);
		Assert.True(Hud.choujiangPanel.activeSelf && !Hud.goldPanel.activeSelf);

		// Without freshSave the save folder is kept, while statics go back to their first-boot
		// values. Everything read after this therefore comes from the save file.
		Harness.Boot(freshSave: false);
		Assert.Equal(money, GameData.gold);
		Assert.Equal(3, GameBean.levelBean[0].star);
		Assert.Equal(0, GameBean.levelBean[1].star);
	}

	// openWin with this much health left, the level started secondsAgo (real time, as GameHUD counts it).
	static int Win(float health, int secondsAgo)
	{
		const System.Reflection.BindingFlags f = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
		// Hp is private, so it is written by reflection as a fraction of the maximum. For example,
		// 0.75 of the maximum.
		typeof(player).GetField("Hp", f).SetValue(Lc.playerObj, (int)(Lc.playerObj.getHpMax() * health));
		Engine.Step(30);
		// The HUD bar is set to the same fraction so both health readings agree.
		Hud.hp.fillAmount = health;
		// Shifting the private start time back makes the elapsed real time read as secondsAgo.
		typeof(GameHUD).GetField("dateTime", f).SetValue(Hud, DateTime.Now.AddSeconds(-secondsAgo));
		// Clearing win lets openWin run again, because tests call it several times in one level.
		Hud.win = false;
		Hud.openWin(5);
		Engine.Step(40);
		// winStar is private and holds the stars this win scored, separate from the saved best.
		return (int)Harness.Get(Hud, "winStar");
	}

	[Fact]
	public void StarsFollowTimeAndHealthAndEachWinSavesItsBestOnce()
	{
		Play(0, 0);
		// Known cases from this test: 0.75 health at 0 s gives 2; 0.85 at 75 s gives 3; full
		// health at 100 s gives 2 and at 120 s gives 1; 0.45 gives 1 at any time.
		Assert.Equal(2, Win(0.75f, 0));
		Assert.Equal(2, GameBean.levelBean[0].star);
		Assert.Equal(0, GameBean.levelBean[1].star);
		// Giving the next level 2 stars checks that a win only raises that row from -1 and never
		// lowers it.
		GameBean.levelBean[1].star = 2;
		Assert.Equal(3, Win(0.85f, 75));
		Assert.Equal(3, GameBean.levelBean[0].star);
		Assert.Equal(2, GameBean.levelBean[1].star);
		Assert.Equal(2, Win(1f, 100));
		Assert.Equal(1, Win(1f, 120));
		Assert.Equal(1, Win(0.45f, 0));
		// The later, poorer wins (2, 1, 1) leave the saved 3, so only a better result is written.
		Assert.Equal(3, GameBean.levelBean[0].star);
		// the other mode keeps its own stars
		GameData.guanType = 1;
		// With guanType 1 the score is saved to starYX, and star stays untouched.
		Assert.Equal(1, Win(0.45f, 0));
		Assert.Equal(1, GameBean.levelBean[0].starYX);
		Assert.Equal(0, GameBean.levelBean[1].starYX);
		// during the tutorial every win is three stars and nothing is saved
		GameData.guanType = 0;
		GameData.guideProgress = 106;
		// Low health and 300 s still give 3 stars here. The retry button stays hidden and level
		// 2's row stays at -1.
		Assert.Equal(3, Win(0.2f, 300));
		Assert.False(Hud.chongxinkaishi.activeSelf);
		Assert.Equal(-1, GameBean.levelBean[2].star);
		Engine.Step(70);
		Assert.True(Libao.Instance.libaoObj[6].activeInHierarchy);
		// survive, goal and boss levels count health only
		Harness.Boot();
		GameData.guideProgress = 110;
		Harness.Level(0, 3, 80);
		// On level 0_3, the 300 s elapsed has no effect: 0.85 gives 3, 0.55 gives 2 and 0.45 gives
		// 1.
		Assert.Equal(3, Win(0.85f, 300));
		Assert.Equal(2, Win(0.55f, 300));
		Assert.Equal(1, Win(0.45f, 0));
	}

	[Fact]
	public void GoldGrabAddsFiftyATapAfterTheNeedle()
	{
		Play(0, 0);
		GameData.kaiguan_qiangjinbi_20 = 1;
		GameData.kaiguan_11 = 1;
		GameData.gold = 0;
		// With the qiangjinbi switch on, the win shows the gold panel instead of the lottery. The
		// lottery follows once the gold is taken.
		Hud.openWin(5);
		Until(() => Hud.goldPanel.activeSelf);
		Assert.False(Hud.choujiangPanel.activeSelf);
		// a tap now and one two seconds on: slower than the 1.5 a second that ends the grab
		Hud.qiangjinbi();
		Engine.Step(95);
		Hud.qiangjinbi();
		Engine.Step(10);
		// Two taps at 50 each give x100.
		Assert.Equal("x100", Hud.goldNumText.text);
		Assert.False(Hud.goldQueding.activeSelf);
		Until(() => Hud.goldQueding.activeSelf, 140);
		Assert.True(Hud.goldStr2.activeSelf && Hud.goldClose.activeSelf && !Hud.goldLingqu.activeSelf);
		// This credits exactly the counted gold, posts a tip, and moves on to the lottery because
		// kaiguan_11 is 1.
		Hud.buyGold();
		Assert.Equal(100, GameData.gold);
		Assert.Contains("金币+100", Tips());
		Assert.False(Hud.goldPanel.activeSelf);
		Assert.True(Hud.choujiangPanel.activeSelf);
	}

	[Fact]
	public void GoldGrabTappedTooFastOffersGoldForMoneyAnsweredUnpaid()
	{
		Play(0, 0);
		GameData.kaiguan_qiangjinbi_20 = 1;
		GameData.gold = 0;
		Hud.openWin(5);
		Until(() => Hud.goldPanel.activeSelf);
		// Four taps in the same frame count as too fast, which switches the panel to the paid
		// offer of x36000.
		for (int i = 0; i < 4; i++) Hud.qiangjinbi();
		Until(() => Hud.goldQueding.activeSelf, 50);
		Assert.True(Hud.goldStr3.activeSelf && Hud.goldPrice.activeSelf);
		Assert.Equal("x36000", Hud.goldNumText.text);
		Hud.buyGold();
		Engine.Step(1);
		// Billing is asked with index 3. The run answers unpaid, so a failure tip appears and gold
		// stays 0.
		Assert.Contains(UnityPlayerActivity.calls, c => c.Contains("(3, OnBillingPublic)"));
		Assert.Contains("支付失败", Tips());
		Assert.Equal(0, GameData.gold);
		Hud.closeGold();
		Assert.False(Hud.goldPanel.activeSelf);
	}

	[Fact]
	public void LotteryDealsRevealsAndRefusesBuyAllUnpaid()
	{
		Play(0, 0);
		GameData.kaiguan_11 = 1;
		GameData.kaiguan_1 = 1;
		int gold = GameData.gold, potions = GameData.itemData[0].num;
		Hud.openWin(5);
		Until(() => Hud.choujiangPanel.activeSelf);
		Transform card = Hud.choujiangItem[2].transform;
		// The first tap comes before the cards are ready and reveals nothing.
		Hud.chouqu(2);
		Assert.False(card.GetChild(1).gameObject.activeSelf);
		Engine.Step(90);
		Hud.chouqu(2);
		// The second pick (card 4) must add nothing: potions rise by exactly the two from card 2.
		Hud.chouqu(4);
		Assert.True(card.GetChild(1).gameObject.activeSelf);
		Assert.Equal(potions + 2, GameData.itemData[0].num); // the picked card's two potions
		Assert.Same(Hud.choujiangkapai[2], Hud.choujiangItem[2].sprite);
		// Each 46-frame step reveals more. At the first step the picked card shows its icon and
		// x2, while card 4's amount is still hidden. At the next step all six amounts show.
		Engine.Step(46);
		Assert.Equal("x2", card.GetChild(4).GetComponent<Text>().text);
		Assert.Same(Hud.choujiangIconSprite[2], card.GetChild(3).GetComponent<Image>().sprite);
		Assert.False(Hud.choujiangItem[4].transform.GetChild(4).gameObject.activeSelf);
		Engine.Step(46);
		Assert.Equal(new[] { "x100", "x10", "x2", "x2", "x2", "x200" }, Hud.choujiangItem.Select(c => c.transform.GetChild(4).GetComponent<Text>().text));
		Assert.Same(Hud.choujiangkapai[1], Hud.choujiangItem[4].sprite);
		Assert.True(Hud.choujiangClose.activeSelf && Hud.quanbugoumai.activeSelf && !Hud.choujiangXuanze.activeSelf);
		// Billing index 14 answers unpaid, so gold is unchanged.
		Hud.buyAll();
		Engine.Step(1);
		Assert.Contains(UnityPlayerActivity.calls, c => c.Contains("(14, OnBillingPublic)"));
		Assert.Contains("支付失败", Tips());
		Assert.Equal(gold, GameData.gold);
		Hud.closeChoujiang();
		Engine.Step(20);
		Assert.False(Hud.choujiangPanel.activeSelf);
		// Closing the lottery must leave time running at normal speed.
		Assert.Equal(1f, Time.timeScale);
		// Only one mission-completed record is expected for the whole win flow.
		Assert.Single(TalkingData.TalkingDataRecord.calls, c => c.StartsWith("TDGAMission.OnCompleted"));
	}

	[Fact]
	public void DeathOpensTheReviveThatDiamondsPayFor()
	{
		Play(0, 0);
		GameData.diamond = 300;
		player p = Lc.playerObj;
		Die();
		Assert.True(Hud.fuhuoPanel.activeSelf && LevelControl.isPause && Hud.lose);
		// Reviving costs 200 diamonds, clears pause and lose, refills health and sets isGod. It
		// also completes achievement row 11.
		Hud.fuhuo();
		Assert.Equal(100, GameData.diamond);
		Assert.True(!Hud.fuhuoPanel.activeSelf && !LevelControl.isPause && !Hud.lose);
		Assert.True(p.isHpFull() && (bool)Harness.Get(p, "isGod"));
		Assert.Equal(1f, GameBean.chengjiuBean[11].jindu);
		// While isGod lasts, a second death opens no revive panel.
		Die();
		Assert.False(Hud.fuhuoPanel.activeSelf);
		Engine.Step(140);
		Die();
		// After 140 frames isGod has worn off. With only 100 diamonds left, reviving opens the
		// shop, keeps the panel and spends nothing.
		Hud.fuhuo();
		Assert.True(Shop.Instance.shangchengPlane.activeSelf && Hud.fuhuoPanel.activeSelf);
		Assert.Equal(100, GameData.diamond);
		GameData.kaiguan_3 = 1;
		// With kaiguan_3 on, the shortfall opens libao 1 instead of the shop.
		Hud.fuhuo();
		Assert.True(Libao.Instance.libaoObj[1].activeInHierarchy);
		GameData.kaiguan_8 = 1;
		// With kaiguan_8 on, closing the revive shows the lose panel at once, while its content
		// and libao 3 appear only 25 frames later.
		Hud.closeFuhuo();
		Assert.True(!Hud.fuhuoPanel.activeSelf && Hud.losePanel.activeSelf && !Hud.loseObj.gameObject.activeSelf);
		Engine.Step(25);
		Assert.True(Hud.loseObj.gameObject.activeSelf && Libao.Instance.libaoObj[3].activeInHierarchy);
		Hud.closeLose();
		Assert.False(Hud.losePanel.activeSelf || Hud.loseObj.gameObject.activeSelf);
	}

	[Fact]
	public void TimedLevelRunsOutIntoTheReviveAndFuhuoGivesSixtySeconds()
	{
		Play(0, 7);
		GameData.diamond = 200;
		Assert.Equal("倒计时<color=#0cff00ff>" + Mathf.CeilToInt(Lc.mapTime) + "</color>秒内找到终点", Mubiao);
		// Level 0_7 starts near 118 s, and the text shows the rounded-up value.
		Assert.InRange(Lc.mapTime, 117f, 119f);
		Lc.mapTime = 1;
		Until(() => Hud.fuhuoPanel.activeSelf, 50);
		// Running out of time stops the run and offers the revive. It is not counted as a win.
		Assert.True(!Lc.isRun && Lc.mapTime == 0 && !Hud.win);
		Assert.Equal("倒计时<color=#0cff00ff>0</color>秒内找到终点", Mubiao);
		Hud.fuhuo();
		Assert.True(Lc.isRun && Lc.mapTime == 60);
		Engine.Step(50);
		// Fifty frames take the timer from 60 to between 58.8 and 59, about 0.02 s a frame. The
		// text shows the ceiling, 59.
		Assert.InRange(Lc.mapTime, 58.8f, 59f);
		Assert.Equal("倒计时<color=#0cff00ff>59</color>秒内找到终点", Mubiao);
	}

	[Fact]
	public void PauseFreezesEnemiesAndTheTimer()
	{
		Play(0, 3);
		Transform e = EnemyPool.Instance.EnemyPop(3).transform;
		e.position = Lc.player.position + new Vector3(5, 0, 0);
		e.gameObject.SetActive(true);
		Vector3 at = e.position;
		// Waiting until the enemy moves proves it is active before pausing.
		Until(() => e.position != at, 90);
		Hud.openPause();
		Assert.True(Hud.pausePanel.activeSelf && LevelControl.isPause);
		at = e.position;
		float time = Lc.mapTime;
		Engine.Step(45);
		Assert.Equal(at, e.position);
		Assert.Equal(time, Lc.mapTime);
		Hud.closePause();
		Engine.Step(45);
		Assert.False(Hud.pausePanel.activeSelf);
		Assert.NotEqual(at, e.position);
		// After the 45 frames following closePause, the timer has lost about 0.9 to 1.1 s, the
		// same rate as an unpaused run.
		Assert.InRange(time - Lc.mapTime, 0.9f, 1.1f);
	}

	[Fact]
	public void RetryReloadsTheLevelAndTheBackButtonsLeaveIt()
	{
		Play(1, 3);
		Engine.Step(45);
		Hud.chonglai();
		Engine.Step(2);
		Assert.Equal("Level1_3", Harness.Scene);
		// A timer of 74.9 to 75 two frames after chonglai shows the reload restarted this level's
		// countdown.
		Assert.InRange(Lc.mapTime, 74.9f, 75f);
		Hud.openPause();
		Hud.backMap();
		Engine.Step(2);
		Assert.Equal("MapHUD", Harness.Scene);
		// Leaving from the pause panel must also clear isPause.
		Assert.False(LevelControl.isPause);
		Harness.Level(1, 3);
		Hud.backLobby();
		Engine.Step(2);
		Assert.Equal("LobbyHUD", Harness.Scene);
		Harness.Level(1, 3);
		// This lands in the lobby with the armoury panel already open.
		Hud.backLobbyUp();
		Engine.Step(10);
		Assert.Equal("LobbyHUD", Harness.Scene);
		Assert.True(QiangxieScript.Instance.isQianxiePanle);
		// the map is reached only after the tutorial: right after it, the lobby; during it, nowhere
		Harness.Level(1, 3);
		GameData.guideProgress = 106;
		// With guideProgress 106, backMap goes to the lobby. At 50 it stays in the level and shows
		// a tip.
		Hud.backMap();
		Engine.Step(2);
		Assert.Equal("LobbyHUD", Harness.Scene);
		Harness.Level(1, 3);
		GameData.guideProgress = 50;
		Hud.backMap();
		Engine.Step(2);
		Assert.Equal("Level1_3", Harness.Scene);
		Assert.Contains("新手教学关，无法退出游戏", Tips());
	}

	[Fact]
	public void InLevelShopSellsFiveOfAnItemForDiamondsOrOpensTheShop()
	{
		Play(0, 0);
		GameData.diamond = 1250;
		int[] had = { GameData.itemData[0].num, GameData.itemData[1].num, GameData.itemData[2].num };
		Hud.buyItem(0);
		// Button 0 costs 300 diamonds (1250 to 950) and adds five of item 0.
		Assert.Equal(950, GameData.diamond);
		Assert.Equal(had[0] + 5, GameData.itemData[0].num);
		Assert.Equal("" + (had[0] + 5), Hud.itemNum[0].text);
		Assert.Contains(GameData.itemData[0].name + 5, Tips());
		// Buttons and items are crossed: button 1 costs 400 and adds item 2, and button 2 costs
		// 500 and adds item 1.
		Hud.buyItem(1);
		Assert.Equal(550, GameData.diamond);
		Assert.Equal(had[2] + 5, GameData.itemData[2].num);
		Hud.buyItem(2);
		Assert.Equal(50, GameData.diamond);
		Assert.Equal(had[1] + 5, GameData.itemData[1].num);
		// With 50 diamonds, too few for button 0's 300, nothing is spent and the shop opens.
		Hud.buyItem(0);
		Assert.Equal(50, GameData.diamond);
		Assert.True(Shop.Instance.shangchengPlane.activeSelf);
		Harness.Boot(freshSave: false);
		Assert.Equal(50, GameData.diamond);
		Assert.Equal(had[0] + 5, GameData.itemData[0].num);
	}

	[Fact]
	public void EachObjectiveTypeCountsItsOwnEventsToTheWin()
	{
		// chests (type 1) count wanted enemies only
		Play(0, 1);
		// Level 0_1 counts only wanted kills toward its chests: two plain kills leave 3, and one
		// wanted kill leaves 2.
		Assert.Equal("还需找到<color=#0cff00ff>3</color>个宝箱", Mubiao);
		Kill(2);
		Assert.Equal("还需找到<color=#0cff00ff>3</color>个宝箱", Mubiao);
		Kill(1, wanted: true);
		Assert.Equal("还需找到<color=#0cff00ff>2</color>个宝箱", Mubiao);
		// wanted monsters (type 3)
		Harness.Level(0, 4, 80);
		Kill(2, wanted: true);
		Assert.True(Hud.win);
		Assert.Equal("完成", Mubiao);
		// survive (type 2): the countdown shows and its end wins
		Harness.Level(0, 3, 80);
		Assert.Equal("坚持<color=#0cff00ff>" + Mathf.CeilToInt(Lc.mapTime) + "</color>秒", Mubiao);
		// Dropping the survive timer to 0.5 s should end in a win within 30 frames.
		Lc.mapTime = 0.5f;
		Until(() => Hud.win, 30);
		// reach the goal (type 4) in time
		Harness.Level(0, 7, 80);
		// Placing the player just above the end point wins within 5 frames, with more than 100 s
		// still on the timer.
		Lc.player.position = Lc.endPoint.position + Vector3.up;
		Until(() => Hud.win, 5);
		Assert.True(Lc.mapTime > 100);
		// the boss (type 5): its entrance, then its death wins
		Harness.Level(0, 5, 80);
		Assert.Equal("找到首领并成功击杀", Mubiao);
		Lc.player.position = Lc.bossPoint.position + Vector3.right;
		// Coming near bossPoint sets bossState to -2 and shows the boss health bar. The battle
		// state follows within 800 frames.
		Until(() => Lc.bossState == -2 && Hud.bossHpImage.activeSelf, 5);
		Until(() => Lc.bossState == LevelControl.BossState.battle, 800);
		Assert.False(Hud.win);
		// There is no win before the boss takes this hit, and it wins within 5 frames after.
		Harness.Find<BossBase>().Hit(100000000);
		Until(() => Hud.win, 5);
		// during the tutorial nothing counts
		Harness.Level(0, 2, 80);
		GameData.guideProgress = 50;
		Kill(2);
		// With guideProgress 50, the two kills leave the count at 17.
		Assert.Equal("还需消灭怪物<color=#0cff00ff>17</color>只", Mubiao);
		Assert.False(Hud.win);
	}

	[Fact]
	public void CameraZonesAndTheCheckpointWhereAFallRevives()
	{
		Play(0, 1);
		Transform cam = Lc.getCamera().transform;
		Lc.player.position = new Vector3(45, 0.05f, 0);
		Engine.Step(90);
		// At x 45 the camera settles between 51.5 and 52.
		Assert.InRange(cam.position.x, 51.5f, 52f);
		Lc.player.position = new Vector3(50, 0.05f, 0);
		Engine.Step(90);
		// Reaching x 50 sets the player's checkpoint to NewLifePoint and centres the camera on 50.
		Assert.Equal("NewLifePoint", Lc.playerObj.newLifePoint.name);
		Assert.InRange(cam.position.x, 49.9f, 50.1f);
		Lc.player.position = new Vector3(80, 0.05f, 0);
		Engine.Step(45);
		// At x 80 the camera stays at 50, so this zone holds the camera in place.
		Assert.InRange(cam.position.x, 49.9f, 50.1f);
		// into the hole: the fall opens the revive, which puts the player back on the checkpoint
		Lc.player.position = new Vector3(57, 0.05f, 0);
		// x 57 is over a hole. The fall sets isInHoleDead and opens the revive panel.
		Until(() => Hud.fuhuoPanel.activeSelf, 90);
		Assert.True(LevelControl.isInHoleDead);
		GameData.diamond = 200;
		Hud.fuhuo();
		Engine.Step(1);
		// The revive puts the player back on the checkpoint at x 50 and clears isInHoleDead.
		Assert.InRange(Lc.player.position.x, 49.9f, 50.1f);
		Assert.False(LevelControl.isInHoleDead);
	}
}
