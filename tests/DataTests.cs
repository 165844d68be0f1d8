using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DataTests
{
	// The boot loads every table (FrameworkInit: BulletData.load, GameData.initData) and GameBean sizes
	// the save lists from them; a first start, with no save, keeps the code's defaults.
	[Fact]
	public void BootLoadsTheTablesAndSizesTheSave()
	{
		Harness.Boot();
		Assert.Equal(17, BulletData.gunMaker.Count);
		Assert.Equal(17, BulletData.gunATK.Count);
		Assert.All(BulletData.gunATK, a => Assert.Equal(6, a.Length));
		Assert.Equal(3, BulletData.knifeBuff.Count);
		Assert.Equal(BulletData.liaoJiMaker.Count, BulletData.liaojiATK.Count);
		Assert.Equal(48, GameData.levelData.Count);
		Assert.Equal(17, GameData.qiangxieData.Count);
		Assert.All(GameData.qiangxieData, q => { Assert.Equal(6, q.att.Length); Assert.Equal(6, q.zidanMax.Length); Assert.Equal(5, q.upPrice.Length); });
		Assert.Equal(4, GameData.goldData.Count);
		Assert.Equal(4, GameData.diamondData.Count);
		Assert.Equal(3, GameData.itemData.Count);
		Assert.All(Enumerable.Range(0, 15), t => Assert.Contains(GameData.chengjiuData, c => c.type == t));
		Assert.All(Enumerable.Range(0, 6), t => Assert.Contains(GameData.levelData, l => l.type == t));
		for (int g = 5; g < 48; g += 6) Assert.Equal(5, GameData.levelData[g].type);

		Assert.Equal(GameData.pifuData.Count, GameBean.pifuBean.Count);
		Assert.Equal(GameData.jinzhanData.Count, GameBean.jinzhanBean.Count);
		Assert.Equal(17, GameBean.qiangxieBean.Count);
		Assert.Equal(GameData.chengjiuData.Count, GameBean.chengjiuBean.Count);
		Assert.All(GameBean.levelBean, l => Assert.Equal(-1, l.star));
		Assert.Equal(48, GameBean.levelBean.Count);
		Assert.Equal(new[] { 0, -1, 0 }, GameData.zhuangbei);
		Assert.Equal((1, 1), (GameBean.qiangxieBean[0].yongyou, GameBean.pifuBean[0].yongyou));
		// three distinct daily tasks, each a row of Renwu
		Assert.Equal(3, GameBean.renwuBean.Select(r => r.index).Distinct().Count());
		Assert.All(GameBean.renwuBean, r => Assert.InRange(r.index, 0, GameData.renwuData.Count - 1));
	}

	// The loaders' format rules on the real tables: header row skipped, "-1" buff cell, ';' and '>' in
	// buff cells, ',' arrays, Pifu's '~' groups (one per addType), enemy and boss keys.
	[Fact]
	public void LoadersFollowTheTableFormats()
	{
		Harness.Boot();
		Assert.Equal(0, BulletData.gunMaker[0].iconID);
		Assert.Equal(0, BulletData.knifeBuff[0].id);
		Assert.Equal("医疗包", GameData.itemData[0].name);
		Assert.Equal(20f, BulletData.gunATK[0][0]);
		Assert.Equal((0, 0, 3, 11), (GameData.levelData[0].zhang, GameData.levelData[0].jie, GameData.levelData[47].zhang, GameData.levelData[47].jie));

		Assert.Same(GunBuff.GunBuffNomal, Assert.Single(BulletData.gunMaker[0].gunBuff));
		Assert.Same(GunBuff.GunBuffNomal, Assert.Single(BulletData.knifeBuff[0].gunBuff));
		List<GunBuff> rocket = BulletData.gunMaker[16].gunBuff;
		Assert.Equal(new[] { BulletType.bomb, BulletType.beatback }, rocket.Select(b => b.bBuff.type));
		Assert.Equal((50f, 1f, 0.5f), (rocket[0].bBuff.value, rocket[0].random, rocket[1].random));
		GunBuff fire = Assert.Single(BulletData.gunMaker[4].gunBuff);
		Assert.Equal((BulletType.fire, 5f, 3f, 0.5f, 0.3f), (fire.bBuff.type, fire.bBuff.value, fire.bBuff.time, fire.bBuff.timeCount, fire.random));
		Assert.Equal(2, BulletData.knifeBuff[2].gunBuff.Count);

		PifuData skin = GameData.pifuData[1];
		Assert.Equal((5, 6), (skin.addNum.GetLength(0), skin.addNum.GetLength(1)));
		Assert.Equal((1300, 1950, 390), (skin.getHP(0), skin.getHP(5), skin.getBombAtk(5)));
		Assert.Equal((10, 24, 8), (skin.getPetAddAtk_100(2), skin.getKnifeAddAtk_100(4), skin.getHpBoxAddHp_100(4)));
		Assert.Equal(new[] { 60, 72, 84, 96, 108, 120 }, GameData.jinzhanData[0].att);
		Assert.Equal(120, GameData.jinzhanData[0].getAtk(5));

		IDictionary<int, EnemyInfo> enemies = new StrategyEnemy().Strategy().LoadEnemyFun();
		Assert.Equal(Enumerable.Range(0, 15), enemies.Keys.OrderBy(k => k));
		Assert.All(enemies, e => Assert.Equal(1001 + e.Key, e.Value.id));
		Assert.Equal(Enumerable.Range(1, 8), new StrategyEnemy().BossStrategy().Select(b => b.id));
		GoldDrop gold = new StrategyGold().Strategy().LoadGoldFun();
		Assert.True(gold.probability > 0 && gold.minNum <= gold.maxNum && gold.unitPrice > 0);
	}

	// Scenario: runs of '-' separate the scenes, a 2-field line heads a scene, a 3-field line opens a
	// speaker, other lines are that speaker's text; every id the code shows is there with its heads.
	[Fact]
	public void ScenarioSplitsScenesAndSpeakers()
	{
		Harness.Boot();
		var load = new LoadScenarioContent();
		List<ScenarioContentInfo> scenes = load.SciList();
		Assert.Same(scenes, load.SciList());
		Assert.Equal(Enumerable.Range(0, 9), scenes.Select(s => s.id));
		ScenarioContentInfo swap = scenes[5];
		Assert.Equal(new[] { "hero0", "hero1", "hero0" }, swap.contentList.Select(c => c.headPortrait));
		Assert.Equal("", swap.contentList[0].audioClip);
		Assert.All(swap.contentList, c => Assert.Single(c.contentTextList));
		Assert.Equal(2, scenes[0].contentList[0].contentTextList.Count);
		Assert.All(scenes.SelectMany(s => s.contentList), c =>
		{
			Assert.NotNull(new Scenario().GetSprite(c.headPortrait));
			Assert.All(c.contentTextList, t => Assert.False(t.Contains('\t') || t.Contains('\r') || t == ""));
		});
	}

	// A level's EnemyControl reads Enemy, Boss, EnemyFighting (power difference -> multiplier, clamped
	// above the first row), ItemDrop and GoldDrop.
	[Fact]
	public void EnemyControlReadsItsTables()
	{
		Harness.Boot();
		GameData.guideProgress = 107;
		int levelPower = GameData.levelData[2].power;
		var cases = new[] { (600, 0.8f), (1000000, 0.8f), (0, 1.2f), (-700, 1.5f), (-5000, 2f) };
		foreach (var (diff, mult) in cases)
		{
			GameData.power = levelPower + diff;
			Harness.Level(0, 2, 2);
			Assert.Equal(mult, EnemyControl.Instance.PowerAddition);
		}
		EnemyControl ec = EnemyControl.Instance;
		Assert.Equal(15, ec.enemyInfo_idiction.Count);
		Assert.Equal(8, ec.bossInfos.Length);
		Assert.Equal(new[] { "医疗包", "手雷", "血瓶", "弹夹" }, ec.goodsDrop.Select(g => g.name));
		Assert.Contains(1012, ec.goodsDrop[0].idArray);
		Assert.NotNull(ec.goldDrop);
	}

	// A phone whose locale writes decimals with a comma reads the tables' decimals as they are written.
	[Fact]
	public void DecimalsReadTheSameUnderACommaLocale()
	{
		object Decimals()
		{
			Harness.Boot();
			Harness.Level(0, 2, 2);
			EnemyControl ec = EnemyControl.Instance;
			return (GameData.heroLevelNum, GameData.qiangxieData[0].shesu, BulletData.gunMaker[0].time_fire, BulletData.knifeBuff[1].gunBuff[0].random,
				ec.HeroLevel, ec.goodsDrop[0].probability, ec.enemyInfo_idiction[0].attackDis, ec.bossInfos[1].moveSpeed);
		}
		object invariant = Decimals();
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try { Assert.Equal(invariant, Decimals()); }
		finally { CultureInfo.CurrentCulture = culture; }
	}

	// Progress saved by the game's own jobs (buying a gun with gold, the music toggle) comes back on a
	// second start, with everything else the save holds.
	[Fact]
	public void SaveRoundTripsTheProgress()
	{
		Harness.Boot();
		GameData.gold = 10000;
		GameData.itemData[2].num = 7;
		GameData.qiandaoNum = 3;
		GameData.qiandaoTime = "01/02/2016";
		GameData.zaixianLingqu[1] = 1;
		GameData.oldMailIDs = "4,5";
		GameData.zhuangbei[1] = 5;
		GameBean.levelBean[1].star = 2;
		GameBean.pifuBean[1].yongyou = 1;
		int[] tasks = GameBean.renwuBean.Select(r => r.index).ToArray();

		QiangxieScript.Instance.tab(2);
		QiangxieScript.Instance.buy();
		Assert.Equal(10000 - GameData.qiangxieData[2].buyPrice, GameData.gold);
		var toggle = new GameObject("yinyue").AddComponent<Toggle>();
		toggle.isOn = true;
		GameData.setYinyue(toggle);

		Harness.Boot(freshSave: false);
		Assert.Equal(10000 - GameData.qiangxieData[2].buyPrice, GameData.gold);
		Assert.Equal(1, GameBean.qiangxieBean[2].yongyou);
		Assert.Equal(1f, GameBean.chengjiuBean[GameData.chengjiuData.FindIndex(c => c.type == 12)].jindu);
		Assert.Equal(1, GameData.yinyue);
		Assert.Equal((7, 3, "01/02/2016", 1, "4,5"), (GameData.itemData[2].num, GameData.qiandaoNum, GameData.qiandaoTime, GameData.zaixianLingqu[1], GameData.oldMailIDs));
		Assert.Equal(new[] { 0, 5, 0 }, GameData.zhuangbei);
		Assert.Equal((2, -1, 1), (GameBean.levelBean[1].star, GameBean.levelBean[2].star, GameBean.pifuBean[1].yongyou));
		Assert.Equal(tasks, GameBean.renwuBean.Select(r => r.index));
	}
}
