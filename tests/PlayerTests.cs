// The player in a level: move, jump, shoot and reload, knife, grenade, missiles, heal, gun switch.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests
{
	// A first start past the tutorial with the given guns, in Level0_1 once the player has landed.
	static player Play(int gun2 = -1)
	{
		Harness.Boot();
		GameData.guideProgress = 110;
		GameData.zhuangbei[1] = gun2;
		Harness.Level(0, 1, 80);
		return LevelControl.Instance.playerObj;
	}

	// A soldier (enemy 1002) out of the level's pool, standing dx ahead of the player.
	static EnemySmall Enemy(float dx)
	{
		GameObject g = EnemyPool.Instance.EnemyPop(1);
		g.transform.position = new Vector3(LevelControl.Instance.player.position.x + dx, 0, 0);
		g.SetActive(true);
		Engine.Step(1);
		return g.GetComponent<EnemySmall>();
	}

	static void Press(KeyCode k, int frames = 1)
	{
		Input.SetKey(k, true);
		Engine.Step(frames);
		Input.SetKey(k, false);
		Engine.Step(1);
	}

	static T Get<T>(object o, string field) => (T)Harness.Get(o, field);
	static float X => LevelControl.Instance.player.position.x;
	static string[] Tips() => GameHUD.Instance.parent.Cast<Transform>().Select(t => t.GetChild(0).GetComponent<Text>().text).ToArray();

	[Fact]
	public void KeysJoystickAndHudButtonsMoveThePlayer()
	{
		player p = Play();
		Input.SetKey(KeyCode.D, true);
		Engine.Step(45);
		Assert.InRange(X, 4.5f, 5.5f);
		Input.SetKey(KeyCode.D, false);
		Engine.Step(10);
		float x = X;
		ETCInput.SetAxis("Horizontal", -1);
		Engine.Step(45);
		ETCInput.SetAxis("Horizontal", 0);
		Engine.Step(2);
		Assert.InRange(x - X, 4.5f, 5.5f);
		Assert.Equal(270f, p.transform.eulerAngles.y, 1);
		// A HUD button turns and steps the player; the resting stick stops it the next frame.
		x = X;
		GameHUD.Instance.moveRight();
		Engine.Step(1);
		Assert.Equal(90f, p.transform.eulerAngles.y, 1);
		Assert.Equal(x + 5f / 45, X, 2);
		GameHUD.Instance.moveRightUP();
		Engine.Step(5);
		Assert.Equal(0f, p.animator.GetFloat("speed"));
		Assert.Equal(x + 5f / 45, X, 2);
	}

	[Fact]
	public void SpaceJumpsAndTheControllerLandsOnTheGround()
	{
		player p = Play();
		Press(KeyCode.Space);
		Engine.Step(10);
		Assert.True(p.isjump && LevelControl.Instance.player.position.y > 1.5f);
		GameHUD.Instance.jumpDown();
		GameHUD.Instance.jumpUp();
		Assert.True(p.isjump2);
		Engine.Step(90);
		Assert.True(p.controller.isGrounded && !p.isjump && !p.isjump2);
		Assert.InRange(LevelControl.Instance.player.position.y, -0.05f, 0.1f);
		Assert.True(p.animator.GetBool("isGround"));
	}

	[Fact]
	public void ShotsHitTheEnemyAheadSpendAmmoAndTheEmptyMagazineReloads()
	{
		player p = Play();
		// The joystick's Att button and the HUD's attack button fire while held (nothing within reach).
		ETCInput.SetButton("Att", true);
		Engine.Step(20);
		ETCInput.SetButton("Att", false);
		GameHUD.Instance.qiangxieAtt();
		Engine.Step(20);
		GameHUD.Instance.qiangxieAttUp();
		Engine.Step(20);
		int n = GameBean.qiangxieBean[0].zidanNum;
		Assert.InRange(n, 8, 10);
		Assert.Equal(n + "/12", GameHUD.Instance.zidanshu.text);
		EnemySmall e = Enemy(5);
		int hp = e.hp;
		Input.SetKey(KeyCode.J, true);
		Engine.Step(30);
		Assert.True(e.hp < hp);
		Assert.True(GameBean.qiangxieBean[0].zidanNum < n);
		Engine.Step(150);
		Assert.True(p.getIsReload());
		Assert.True(p.canvas.gameObject.activeSelf && p.reload.fillAmount > 0);
		Engine.Step(60);
		Assert.False(p.getIsReload() || p.canvas.gameObject.activeSelf);
		Assert.True(GameBean.qiangxieBean[0].zidanNum > 8);
		Input.SetKey(KeyCode.J, false);
	}

	[Fact]
	public void TheKnifeEventHurtsTheEnemyInFrontAndBreaksABlock()
	{
		player p = Play();
		EnemySmall e = Enemy(1.2f);
		int hp = e.hp;
		Press(KeyCode.F);
		Assert.True(p.animator.GetCurrentAnimatorStateInfo(0).IsName("knife"));
		Assert.Equal(hp, e.hp);
		Engine.Step(12);
		Assert.True(e.hp < hp);
		// The level's block stands at x 28: the attack button strikes what is within 2 ahead.
		Engine.Step(40);
		p.transform.position = new Vector3(26.6f, 0.05f, 0);
		GameObject block = Engine.All<BlockBase>()[0].gameObject;
		GameHUD.Instance.qiangxieAtt();
		Engine.Step(15);
		Assert.False(block.activeSelf);
	}

	[Fact]
	public void AGrenadeHurtsTheEnemyAndSpendsOneFromTheSavedStock()
	{
		player p = Play();
		GameData.itemData[2].num = 2;
		EnemySmall e = Enemy(4);
		int hp = e.hp;
		Press(KeyCode.K);
		Engine.Step(60);
		Assert.True(e.hp < hp);
		Assert.Equal(1, GameData.itemData[2].num);
		Assert.DoesNotContain(Engine.All<Throw_Grenades>(), t => t.gameObject.activeInHierarchy);
		Harness.Boot(freshSave: false);
		Assert.Equal(1, GameData.itemData[2].num);
	}

	[Fact]
	public void MissilesFallOnTheEnemyOnScreen()
	{
		player p = Play();
		GameData.itemData[1].num = 1;
		EnemySmall e = Enemy(6);
		int hp = e.hp;
		GameHUD.Instance.useMissileBox();
		Assert.Equal(0, GameData.itemData[1].num);
		Assert.Equal("0", GameHUD.Instance.itemNum[1].text);
		Engine.Step(30);
		Assert.Contains(Engine.All<PlayerMissle>(), m => m.gameObject.activeInHierarchy);
		Engine.Step(60);
		Assert.True(e.hp < hp);
	}

	[Fact]
	public void TheHpBoxHealsAfterAHitAndRefusesAtFullHp()
	{
		player p = Play();
		GameData.itemData[0].num = 2;
		GameHUD.Instance.useHpBox();
		Assert.Equal(new[] { "当前生命已满" }, Tips());
		Assert.Equal(2, GameData.itemData[0].num);
		int max = p.getHpMax();
		p.setHit(-max / 2);
		Engine.Step(20);
		Assert.Equal(0.5f, GameHUD.Instance.hp.fillAmount, 2);
		GameHUD.Instance.useHpBox();
		Assert.Equal(max / 2 + max * 40 / 100, Get<int>(p, "Hp"));
		Assert.Equal(1, GameData.itemData[0].num);
		Engine.Step(20);
		Assert.Equal(0.9f, GameHUD.Instance.hp.fillAmount, 2);
	}

	[Fact]
	public void EAndTheHudButtonsSwitchBetweenTheTwoGuns()
	{
		player p = Play(3);
		Assert.Equal(0, Get<int>(p, "currentGunID"));
		Press(KeyCode.E);
		Assert.Equal(3, Get<int>(p, "currentGunID"));
		Assert.True(p.gun_action[GameRunSetting.gunReadyData[3][0]].allGun[GameRunSetting.gunReadyData[3][1]].activeSelf);
		GameHUD.Instance.huanqiang();
		Assert.Equal(0, Get<int>(p, "currentGunID"));
		Program.Run("click GameHUD.changeGun");
		Assert.Equal(3, Get<int>(p, "currentGunID"));
		Assert.Equal(1, GameData.currentSlot);
		Assert.EndsWith("/" + GameData.qiangxieData[3].zidanMax[0], GameHUD.Instance.zidanshu.text);
	}

	// Empty stocks: a tip names the item; once the tutorial is past and the switch is on, the item pack opens.
	[Fact]
	public void EmptyStocksGiveATipOrOfferTheItemPack()
	{
		player p = Play();
		p.setBomb();
		GameHUD.Instance.useMissileBox();
		p.setHit(-100);
		GameHUD.Instance.useHpBox();
		Engine.Step(20);
		Assert.Equal(new[] { "手雷已用完", "支援包已用完", "医疗包已用完" }, Tips());
		Assert.DoesNotContain(Engine.All<Throw_Grenades>(), t => t.gameObject.activeInHierarchy);
		GameData.kaiguan_10 = 1;
		GameData.guideProgress = 111;
		p.setBomb();
		Assert.True(Libao.Instance.libaoPlane.activeSelf && Libao.Instance.libaoObj[4].activeSelf);
	}

	// Rules the shooting rests on.

	// A dry gun without a spare magazine stops and does not reload; a bullet box adds a spare, the next
	// trigger reloads, and no gun switch happens while it does.
	[Fact]
	public void ADryGunWithoutSpareWaitsForABulletBox()
	{
		player p = Play(3);
		BulletMaker gun = p.gun_action[0].allGun[0].GetComponent<BulletMaker>();
		GameBean.qiangxieBean[0].zidanNum = 2;
		GameBean.qiangxieBean[0].danjiaNum = 0;
		Input.SetKey(KeyCode.J, true);
		Engine.Step(60);
		Assert.Equal(0, GameBean.qiangxieBean[0].zidanNum);
		Assert.False(p.getIsReload() || Get<bool>(gun, "isFire") || p.saveFire);
		Input.SetKey(KeyCode.J, false);
		Engine.Step(2);
		Press(KeyCode.J);
		Assert.False(p.getIsReload() || Get<bool>(gun, "isFire"));
		EffManager.Instance().addbulletBox();
		Assert.Equal(1, GameBean.qiangxieBean[0].danjiaNum);
		Press(KeyCode.J);
		Assert.True(p.getIsReload());
		Press(KeyCode.E);
		Assert.Equal(0, Get<int>(p, "currentGunID"));
		Engine.Step(60);
		Assert.Equal(12, GameBean.qiangxieBean[0].zidanNum);
		Press(KeyCode.E);
		Assert.Equal(3, Get<int>(p, "currentGunID"));
	}

	// Bullets fly the way the player faces, stop at the level's wall (x -5, tagged Map) and go back to the
	// pool once off screen, long before their 3 s life.
	[Fact]
	public void BulletsStopAtTheWallOrLeaveTheScreenBackToThePool()
	{
		Play();
		GameHUD.Instance.moveLeft();
		GameHUD.Instance.moveLeftUP();
		Press(KeyCode.J, 3);
		Playerbullet b = Engine.All<Playerbullet>().Single(x => x.gameObject.activeInHierarchy);
		Engine.Step(6);
		Assert.True(b.transform.position.x < X - 3);
		Engine.Step(4);
		Assert.False(b.gameObject.activeInHierarchy);
		Assert.True(b.transform.position.x > -5);
		GameHUD.Instance.moveRight();
		GameHUD.Instance.moveRightUP();
		Engine.Step(20);
		Press(KeyCode.J, 3);
		b = Engine.All<Playerbullet>().Single(x => x.gameObject.activeInHierarchy);
		Engine.Step(12);
		Assert.True(b.gameObject.activeInHierarchy);
		Engine.Step(20);
		Assert.False(b.gameObject.activeInHierarchy);
		Assert.InRange(b.transform.position.x, 9, 14);
	}

	// The flame gun's stream (bullet_Fire) burns what stands in it while the trigger is held.
	[Fact]
	public void TheFlameGunBurnsTheEnemyInItsStream()
	{
		player p = Play(12);
		Press(KeyCode.E);
		Press(KeyCode.D);
		EnemySmall e = Enemy(2.5f);
		int hp = e.hp;
		Input.SetKey(KeyCode.J, true);
		Engine.Step(30);
		Assert.True(e.hp < hp);
		Assert.True(GameBean.qiangxieBean[12].zidanNum < GameData.qiangxieData[12].zidanMax[0]);
		Input.SetKey(KeyCode.J, false);
		Engine.Step(2);
		hp = e.hp;
		Engine.Step(20);
		Assert.Equal(hp, e.hp);
	}

	// The laser gun (15) fires laser bullets: the first hit takes its damage and pops its number.
	[Fact]
	public void TheLaserGunHurtsAndShowsItsHitNumber()
	{
		Play(15);
		Press(KeyCode.E);
		Press(KeyCode.D);
		EnemySmall e = Enemy(5);
		int hp = e.hp;
		Input.SetKey(KeyCode.J, true);
		for (int i = 0; i < 30 && e.hp == hp; i++) Engine.Step(1);
		Input.SetKey(KeyCode.J, false);
		Transform canvas = Get<Transform>(LevelControl.Instance, "worldCanvas");
		Assert.Contains("" + (hp - e.hp), canvas.GetComponentsInChildren<Text>().Select(t => t.text));
	}
}
