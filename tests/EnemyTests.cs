// Enemies and bosses in the level scenes host/ builds.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class EnemyTests
{
	static LevelControl Lc => LevelControl.Instance;
	static player Hero => Lc.playerObj;
	static int HeroHp => (int)Harness.Get(Hero, "Hp");
	static Transform Spawned => EnemyPool.Instance.enemySmall_parent;
	static int Lv(string f) => (int)Harness.Get(Lc, f);
	static int Active<T>() where T : Component => Engine.All<T>().Count(c => c.gameObject.activeInHierarchy);

	// Level z_g, hero past the tutorial (real damage), landed; quiet: no spawners; hero put at x.
	static void Open(int z, int g, bool quiet = false, float x = -1)
	{
		Harness.Boot();
		GameData.guideProgress = 107;
		Harness.Level(z, g, 100);
		if (quiet) foreach (EnemyCreate c in Engine.All<EnemyCreate>()) Object.Destroy(c.gameObject);
		if (x >= 0) Hero.transform.position = new Vector3(x, 0.05f, 0);
		Engine.Step(60); // the camera catches up
	}

	// Enemy number n from the pool, dx from the hero, facing him.
	static EnemySmall Pop(int n, float dx, float y = 0)
	{
		GameObject e = EnemyPool.Instance.EnemyPop(n);
		e.transform.position = new Vector3(Hero.transform.position.x + dx, y, 0);
		e.transform.rotation = Quaternion.Euler(0, dx < 0 ? 90 : -90, 0);
		e.SetActive(true);
		return e.GetComponent<EnemySmall>();
	}

	static bool Until(Func<bool> done, int frames)
	{
		for (int i = 0; i < frames && !done(); i++) Engine.Step(1);
		return done();
	}

	// Level 0_g, quiet, the hero put at x 105 and walked right until bossState is state.
	static T WalkToBoss<T>(int g, int state, int frames) where T : Component
	{
		Open(0, g, true, 105);
		ETCInput.SetAxis("Horizontal", 1);
		Assert.True(Until(() => Lc.bossState == state, frames));
		ETCInput.SetAxis("Horizontal", 0);
		return Engine.All<T>()[0];
	}

	static BulletBuff Buff(BulletType t) => new GameObject("buff").AddComponent<BulletBuff>().init(t, 0, 0, 0);

	// ---- 1. data ----

	[Fact]
	public void TablesReachEnemyInitAndBossStart()
	{
		Open(0, 5, true, 60);
		float pa = EnemyControl.Instance.PowerAddition;
		EnemySmall e = Pop(9, 6);
		Engine.Step(1);
		Assert.Equal(("机械蜘蛛", 1010, (int)(250 * pa), 55f, 3f, 1.5f, 1.5f), (e.name, e.id, e.maxHp, e.attack, e.maxMoveSpeed, e.atkSpeed, e.attackDis));
		var boss = Engine.All<Boss1>()[0];
		Assert.Equal((1, "巨锤暴君", (int)(3000 * pa), 80 * pa, 2 * 1.15f), (boss.id, boss.name, boss.maxHp, boss.attack, boss.moveSpeed));
	}

	// EnemyFighting: hero power minus level power picks the factor (1 before guide 7), clamped into the
	// first and the last row; hero mode x HeroLevel.
	[Fact]
	public void PowerGapAndHeroModeScaleEnemies()
	{
		Open(0, 1, true, 60);
		int lp = GameData.levelData[1].power;
		foreach (var (gap, k) in new[] { (600, 0.8f), (500, 1f), (1, 1f), (0, 1.2f), (-700, 1.5f), (-2000, 2f), (-200000, 2f) })
		{
			GameData.power = lp + gap;
			Assert.Equal(k, new GameObject().AddComponent<EnemyControl>().PowerAddition);
		}
		GameData.guideProgress = 6;
		Assert.Equal(1f, new GameObject().AddComponent<EnemyControl>().PowerAddition);
		GameData.guideProgress = 107;
		GameData.guanType = 1;
		EnemyControl ec = new GameObject().AddComponent<EnemyControl>();
		Assert.Equal(GameData.heroLevelNum, ec.HeroLevel);
		EnemySmall e = Pop(9, 6);
		Engine.Step(1);
		Assert.Equal((int)((int)(250 * ec.HeroLevel) * 2f), e.hp);
	}

	// ---- 2. spawning ----

	[Fact]
	public void TimeSpawnerFillsEnemyListAsTheHeroWalksIn()
	{
		Open(0, 2);
		EnemyCreate sp = Engine.All<EnemyCreate>().First(c => c.name == "EnemyCreate0");
		sp.refreshCount = 2;
		int n0 = LevelControl.enemyList.Count;
		Engine.Step(100); // hero 15 from it: nothing
		Assert.Equal(n0, LevelControl.enemyList.Count);
		ETCInput.SetAxis("Horizontal", 1);
		Assert.True(Until(() => Hero.transform.position.x >= 3.5f, 300));
		ETCInput.SetAxis("Horizontal", 0);
		Assert.True(Until(() => LevelControl.enemyList.Count == n0 + 3, 140));
		EnemySmall[] wave = Spawned.GetComponentsInChildren<EnemySmall>();
		Assert.Equal(3, wave.Length);
		Assert.All(wave, e => Assert.Contains(e.enemyNumber, sp.kind_id));
		Assert.True(Until(() => sp == null, 140)); // the second wave was its last
		Assert.Equal(6, Spawned.childCount);
	}

	// Each side of a time spawner draws every kind it lists, the last one too.
	[Fact]
	public void TimeSpawnersDrawEveryListedKind()
	{
		Open(0, 2);
		EnemyCreate[] sides = Engine.All<EnemyCreate>().Where(c => c.name != "EnemyCreateDeath").OrderBy(c => c.name).Take(3).ToArray();
		for (int i = 0; i < 3; i++)
			(sides[i].kind_id, sides[i].enemyNum, sides[i].refreshCount, sides[i].dis) = (new[] { 0, i + 1 }, 12, 1, 100f);
		Assert.Equal(new[] { EnemyCreate.InitPos.Left, EnemyCreate.InitPos.Right, EnemyCreate.InitPos.Round }, sides.Select(c => c.initPos));
		Assert.True(Until(() => sides.All(c => c == null), 200));
		Assert.Superset(new HashSet<int> { 1, 2, 3 }, Spawned.GetComponentsInChildren<EnemySmall>().Select(e => e.enemyNumber).ToHashSet());
	}

	// The DeathType spawner waits for its enemy; the dead enemy goes back to the pool of its number.
	[Fact]
	public void DeathSpawnerRefillsAndTheDeadGoBackToThePool()
	{
		Open(0, 1, false, 85);
		foreach (EnemyCreate c in Engine.All<EnemyCreate>()) if (c.initType == EnemyCreate.InitType.TimeType) Object.Destroy(c.gameObject);
		EnemyCreate sp = Engine.All<EnemyCreate>().First(c => c.initType == EnemyCreate.InitType.DeathType);
		EnemySmall guard = sp.enemy.GetComponent<EnemySmall>();
		Engine.Step(150);
		Assert.Equal(0, Spawned.childCount);
		guard.Hit(guard.hp);
		Assert.True(Until(() => sp == null, 100)); // 2 s later: kind_id[0], kind_id[1]
		Assert.Equal(new[] { 1006, 1010 }, Spawned.GetComponentsInChildren<EnemySmall>().Select(e => e.id));
		Assert.True(Until(() => !guard.gameObject.activeSelf, 300));
		Assert.False(LevelControl.enemyList.Contains(guard.centre));
		Assert.Same(guard.gameObject, EnemyPool.Instance.EnemyPop(guard.enemyNumber));
		Assert.Equal(EnemySmall.EnemyState.Birth, guard.enemyState);
	}

	// ---- 3. fights ----

	// Shooters, melee, spikes, AtkBox windows, lob, tank, mines, bomber: each takes its attack off the hero.
	[Fact]
	public void EachAttackerHurtsTheHeroByItsAttack()
	{
		Open(0, 2, true, 60);
		var failed = new List<string>();
		foreach (var (n, dx) in new[] { (0, 6f), (7, 6f), (1, 7f), (3, 4f), (4, 4f), (2, -0.95f), (9, 4f), (10, 6f), (11, 7f), (14, 2.5f), (6, 5f) })
		{
			Hero.setHit(99999);
			int hp = HeroHp;
			EnemySmall e = Pop(n, dx, n == 6 ? 3 : 0);
			if (!Until(() => HeroHp < hp, 400) || hp - HeroHp != (int)e.attack) failed.Add(e.id + ": " + (hp - HeroHp));
			e.gameObject.SetActive(false);
			Engine.Step(150); // its shots die out
		}
		Assert.Empty(failed);
	}

	// Spikes hurt after continueTime, not on contact; a claw on contact; a lobbed shell ends on the
	// ground; a mine goes off once.
	[Fact]
	public void AttackBoxesClawShellsAndMinesFollowTheirRules()
	{
		Open(0, 2, true, 60);
		EnemyAtkBox spikes = Pop(2, -0.95f).transform.Find("AtkBox").GetComponent<EnemyAtkBox>();
		int hp = HeroHp;
		Assert.True(Until(() => spikes.gameObject.activeSelf, 200));
		Engine.Step(40);
		Assert.Equal(hp, HeroHp);
		Assert.True(Until(() => HeroHp < hp, 60));
		Assert.Equal(hp - 30, HeroHp);
		spikes.enemy.gameObject.SetActive(false);

		EnemySmall wolf = Pop(3, 1.2f);
		Engine.Step(2);
		wolf.clawBox.enabled = true;
		hp = HeroHp;
		Engine.Step(2);
		Assert.Equal(hp - 30, HeroHp);
		wolf.gameObject.SetActive(false);

		EnemySmall lob = Pop(10, 6);
		GameObject shell = lob.bullet;
		shell.transform.position = Hero.transform.position + new Vector3(3, 3, 0);
		shell.SetActive(true);
		hp = HeroHp;
		Assert.True(Until(() => !shell.activeSelf, 60));  // fell on the ground, the hero untouched
		Assert.Equal(hp, HeroHp);
		lob.gameObject.SetActive(false);

		var bomb = Object.Instantiate(Pop(14, 9).bullet).GetComponent<SmallBomb>();
		bomb.damage = 100;
		bomb.transform.position = Hero.transform.position + new Vector3(2, 0.5f, 0);
		bomb.isLeft = true;
		Engine.Step(30);
		Assert.Equal(hp - 100, HeroHp);
		Assert.True(bomb == null);
	}

	// Ice halves the speed and a knockback stops the enemy for 0.5 s; both over, it walks at full speed.
	[Fact]
	public void IceAndKnockbackWearOffToFullSpeed()
	{
		Open(0, 1, true, 60);
		EnemySmall e = Pop(1, 6);
		Engine.Step(2);
		e.Hit(1, new List<BulletBuff> { Buff(BulletType.ice).init(BulletType.ice, 0, 1, 0) });
		Assert.Equal(e.maxMoveSpeed / 2, e.moveSpeed);
		e.Hit(1, new List<BulletBuff> { Buff(BulletType.beatback) });
		Engine.Step(90);
		Assert.Equal(e.maxMoveSpeed, e.moveSpeed);
	}

	// ---- 4. death and drops ----

	[Fact]
	public void ShotDownEnemyCountsDropsPaysAndGoesBack()
	{
		Open(0, 1, true, 60);
		EnemyControl.Instance.goldDrop.probability = 100;
		foreach (GoodsDrop d in EnemyControl.Instance.goodsDrop) d.probability = d.name == "医疗包" ? 1 : -1;
		GameBean.qiangxieBean[GameData.zhuangbei[0]].danjiaNum = 9;
		EnemySmall e = Pop(1, 4);
		e.isWanted = true;
		int items = GameData.itemData[0].num;
		Input.SetKey(KeyCode.J, true);
		Assert.True(Until(() => e.enemyState == EnemySmall.EnemyState.AlreadyDeath, 600));
		Input.SetKey(KeyCode.J, false);
		Assert.True((float)Harness.Get(Lc, "time_shake") > 0);
		Assert.Equal((1, 1, 1, 1), (Lv("killNum"), Lv("targetNum"), EnemyControl.Instance.everyLevelNum, GameRunSetting.getKillEnemy()));
		Assert.False(LevelControl.enemyList.Contains(e.centre));
		int coins = Active<money>();
		Assert.InRange(coins, 1, 3);
		Assert.Equal(1, Active<PropItems>());
		Engine.Step(60);
		ETCInput.SetAxis("Horizontal", 1); // walk over what fell
		Assert.True(Until(() => GameRunSetting.getMoney() == EnemyControl.Instance.goldDrop.unitPrice * coins, 400));
		ETCInput.SetAxis("Horizontal", 0);
		Assert.Equal("" + EnemyControl.Instance.goldDrop.unitPrice * coins, GameHUD.Instance.fenshu.text);
		Assert.Equal(items + 1, GameData.itemData[0].num);
		Assert.False(e.gameObject.activeSelf);
		Assert.Same(e.gameObject, EnemyPool.Instance.EnemyPop(1));
	}

	// Items by id (grenades from guide 107), coins by GoldDrop, always for 1013; 1014 loses maxHp/50
	// and pays a coin per hit.
	[Fact]
	public void DropsFollowItemDropAndGoldDrop()
	{
		Open(0, 1, true, 60);
		foreach (GoodsDrop d in EnemyControl.Instance.goodsDrop) d.probability = 1;
		EnemyControl.Instance.goldDrop.probability = -1;
		string Drops(int n)
		{
			EffManager.Instance().spawnPool.DespawnAll();
			EnemySmall e = Pop(n, 5);
			Engine.Step(2);
			e.Hit(e.hp);
			Until(() => e.enemyState == EnemySmall.EnemyState.AlreadyDeath, 200);
			return string.Join(",", Engine.All<PropItems>().Where(p => p.gameObject.activeInHierarchy).Select(p => p.type).OrderBy(t => t)) + "/" + Active<money>();
		}
		Assert.Equal("item_addhp/0", Drops(2));
		Assert.Equal("item_addhp,item_addGrenades,item_addHpBox/0", Drops(0));
		Assert.Matches("^/[123]$", Drops(12));
		GameData.guideProgress = 106;
		Assert.Equal("item_addhp/0", Drops(3));
		EffManager.Instance().spawnPool.DespawnAll();
		EnemySmall chest = Pop(13, 5);
		Engine.Step(2);
		chest.Hit(200);
		Assert.Equal((chest.maxHp - chest.maxHp / 50, 1), (chest.hp, Active<money>()));
	}

	// A pick-up that the hero touches adds its item and goes back to the pool.
	[Fact]
	public void TakenDropAddsItsItem()
	{
		Open(0, 1, true, 60);
		int[] before = { GameData.itemData[0].num, GameData.itemData[2].num };
		EffManager.Instance().addPropItem(PropType.item_addHpBox, Hero.transform.position + Vector3.up);
		EffManager.Instance().addPropItem(PropType.item_addGrenades, Hero.transform.position + new Vector3(3, 1, 0));
		Engine.Step(3);
		Assert.Equal(before[0] + 1, GameData.itemData[0].num);
		Assert.Equal(1, Active<PropItems>());
		ETCInput.SetAxis("Horizontal", 1);
		Engine.Step(40);
		Assert.Equal(before[1] + 1, GameData.itemData[2].num);
		Assert.Equal(0, Active<PropItems>());
	}

	// ---- 5. damage numbers ----

	[Fact]
	public void HitsPopDamageNumbers()
	{
		Open(0, 1, true, 60);
		Transform canvas = (Transform)Harness.Get(Lc, "worldCanvas");
		EnemySmall e = Pop(12, 30);
		Engine.Step(2);
		e.Hit(7);
		Assert.Equal(new[] { "7" }, canvas.GetComponentsInChildren<UnityEngine.UI.Text>().Select(t => t.text));
		e.Hit(5, new List<BulletBuff> { Buff(BulletType.doubleatk) }, EnemyHitType.Gun, true);
		Assert.Equal(new[] { "7", "暴击", "10" }, canvas.GetComponentsInChildren<UnityEngine.UI.Text>().Select(t => t.text));
		Engine.Step(46); // a number lasts 1 s
		Assert.Equal(0, canvas.childCount);
		int left = e.hp;
		e.Hit(1, new List<BulletBuff> { Buff(BulletType.kill) });
		Assert.Equal(FrameworkInit.Instance.hitBisha.name + "(Clone)", canvas.GetChild(0).name);
		Assert.Equal("" + left, canvas.GetChild(0).GetComponent<UnityEngine.UI.Text>().text);
	}

	// ---- 6. bosses ----

	[Fact]
	public void Boss1DropsInAttacksAndDiesIntoTheWin()
	{
		Boss1 boss = WalkToBoss<Boss1>(5, -2, 200);
		Engine.Step(2);
		Assert.True(boss.transform.position.y > 10); // parked above the screen
		Assert.True(GameHUD.Instance.bossHpImage.activeSelf);
		Assert.True(Until(() => Lc.bossState == 0, 100));
		Assert.True(Until(() => boss.GetComponent<Animation>().IsPlaying("skill02_fall"), 300));
		Assert.True(Until(() => boss.transform.position.y < 0.05f, 45)); // landed
		Assert.True(Until(() => Lc.bossState == 1, 400));
		Assert.True(Until(() => boss.GetComponent<Animation>().IsPlaying("attack01"), 300));
		Assert.InRange(boss.transform.position.x, 113.5f, 115f); // walked up to 4 from the hero
		GameBean.qiangxieBean[GameData.zhuangbei[0]].danjiaNum = 9;
		int hp = boss.hp;
		Input.SetKey(KeyCode.J, true); // shot, then knifed
		Assert.True(Until(() => boss.hp < hp, 60));
		Input.SetKey(KeyCode.J, false);
		Input.SetKey(KeyCode.D, true);
		Engine.Step(25);
		Input.SetKey(KeyCode.D, false);
		hp = boss.hp;
		Input.SetKey(KeyCode.F, true);
		Assert.True(Until(() => boss.hp < hp, 45));
		Engine.Step(10);
		Assert.Equal((float)boss.hp / boss.maxHp, GameHUD.Instance.bossHp.fillAmount, 3);
		boss.Hit(boss.hp);
		Engine.Step(2);
		Assert.Equal(1, LevelControl.gameState);
		Assert.False(LevelControl.enemyList.Contains(boss.centre));
		Assert.Equal(1f, GameBean.chengjiuBean[0].jindu);  // first clear of chapter 1's boss
		Engine.Step(40);
		Assert.True(GameHUD.Instance.winPanel.activeSelf);
	}

	// The swing's AtkBox and the charge's atkBoss take the boss's attack off the hero once each and
	// count the hit for the boss's next move (isHit, hitCount).
	[Fact]
	public void Boss1SwingAndChargeHurtTheHeroByItsAttack()
	{
		Boss1 boss = WalkToBoss<Boss1>(5, -2, 200);
		int hp = HeroHp;
		Assert.True(Until(() => HeroHp < hp, 900));
		Assert.Equal((hp - (int)boss.attack, true, 1), (HeroHp, boss.isHit, boss.hitCount));
		Assert.True(Until(() => boss.atkBoss.activeSelf, 900));
		hp = HeroHp;
		Assert.True(Until(() => !boss.atkBoss.activeSelf, 600));
		Assert.Equal(hp - (int)boss.attack, HeroHp);
	}

	[Fact]
	public void Boss3TeleportsVolleysBurstsAndDies()
	{
		Boss3 boss = WalkToBoss<Boss3>(11, 0, 300);
		int hp = HeroHp;
		var volley = new HashSet<FireBallFly>(); // the entrance volley does no harm
		Assert.True(Until(() => { volley.UnionWith(Engine.All<FireBallFly>()); return Lc.bossState == 1; }, 500));
		Assert.Equal(8, volley.Count);
		Assert.All(volley, f => Assert.Equal(1, f.attackType));
		Assert.Equal(hp, HeroHp);
		Assert.True(Until(() => HeroHp < hp, 300)); // battle fireballs hurt
		Assert.Equal(hp - (int)boss.attack, HeroHp);
		boss.audioClips[2] = AudioClip.Create("attack03", 88200, 1, 44100, false); // a two-second cry
		Assert.True(Until(() => { Hero.setHit(9999); return boss.GetComponent<Animation>().IsPlaying("attack03"); }, 900));
		Engine.Step(20);
		Assert.InRange(boss.GetComponent<AudioSource>().time, 0.4f, 0.5f); // the shockwave's windup cries once
		Assert.True(Until(() => { Hero.setHit(9999); return Active<EnemyBullet>() == 10; }, 1500)); // the bomb bursts into 10
		Assert.All(Engine.All<EnemyBullet>(), b => Assert.Same(boss, b.boss));
		boss.Hit(boss.hp);
		Engine.Step(40);
		Assert.True(GameHUD.Instance.winPanel.activeSelf);
		Assert.Equal(1, GameRunSetting.getKillEnemy());
	}

	// Boss-4 pool: pop makes or reuses, push parks; a BossBullet that hits goes back; mode 2 leaves a
	// hit mark that DestroyGoods gives back, and goes back to its pool at its path's end; mode 1 ends
	// after 10 s.
	[Fact]
	public void BossBulletPoolServesItsCallers()
	{
		Open(0, 5, true, 60);
		EnemyPool pool = EnemyPool.Instance;
		GameObject b = pool.BulletPop(EnemyBulletType.boss4Bullet);
		pool.BulletPush(b, EnemyBulletType.boss4Bullet);
		Assert.Same(b, pool.BulletPop(EnemyBulletType.boss4Bullet));
		var bb = b.GetComponent<BossBullet>();
		bb.boss = Engine.All<Boss1>()[0];
		bb.atk = 40;
		int hp = HeroHp;
		b.transform.position = Hero.transform.position + Vector3.up;
		b.SetActive(true);
		Engine.Step(2);
		Assert.Equal(hp - 40, HeroHp);
		Assert.False(b.activeSelf);
		Assert.Same(b, pool.BulletPop(EnemyBulletType.boss4Bullet));
		BossBullet.goods = 2;
		GameObject sky = pool.BulletPop(EnemyBulletType.boss4SkyBullet);
		sky.GetComponent<BossBullet>().boss = bb.boss;
		sky.GetComponent<BossBullet>().path = new List<Vector3> { Hero.transform.position + Vector3.up };
		sky.SetActive(true);
		Engine.Step(3);
		BossBullet.goods = 0;
		var mark = Engine.All<DestroyGoods>().Single(d => d.gameObject.activeInHierarchy);
		Assert.False(sky.activeSelf);
		Engine.Step(46);
		Assert.False(mark.gameObject.activeSelf);
		Assert.Same(mark.gameObject, pool.BulletPop(EnemyBulletType.Boss4BulletHit));
		BossBullet.goods = 2;
		sky = pool.BulletPop(EnemyBulletType.boss4SkyBullet);
		sky.GetComponent<BossBullet>().path = new List<Vector3> { Hero.transform.position + 20 * Vector3.up };
		sky.SetActive(true);
		Engine.Step(5);
		Assert.Same(sky, pool.BulletPop(EnemyBulletType.boss4SkyBullet));
		BossBullet.goods = 1;
		b.transform.position = Hero.transform.position + 20 * Vector3.up;
		b.SetActive(true);
		Engine.Step(460);
		BossBullet.goods = 0;
		Assert.False(b.activeSelf);
	}
}
