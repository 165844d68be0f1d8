// The tutorial: GuideControl's talk, ScenarioManager's dialogues and forced clicks, the tutorial
// level's triggers (gun pick-up, gift packs, hero swap, study enemies), its end, the armoury's guide.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialTests
{
	static ScenarioManager Sm => ScenarioManager._Instance;
	static GameHUD Hud => GameHUD.Instance;
	static string Said => Sm.dialogModule[0].dialogBox.text;

	// A new player in the tutorial level, standing at its first T that matches (none: at the start).
	static T Tutorial<T>(System.Func<T, bool> pick = null) where T : Component
	{
		Harness.Boot();
		Harness.Level(0, 0, 60);
		T at = Engine.All<T>().FirstOrDefault(pick ?? (x => true));
		if (at != null) Put(at.transform.position.x);
		return at;
	}

	static void Tutorial() => Tutorial<LevelControl>(x => false);

	static void Put(float x)
	{
		LevelControl.Instance.player.position = new Vector3(x, 0.05f, 0);
		Engine.Step(20);
	}

	static void Click(int after = 20)
	{
		Input.SetMouse(0, true, Vector3.zero);
		Engine.Step(1);
		Input.SetMouse(0, false, Vector3.zero);
		Engine.Step(after);
	}

	// Clicks the running dialogue to its end (a forced click that follows keeps the canvas up).
	static void ClickThrough()
	{
		var d = (ScenarioDialog)Harness.Get(Sm, "dialog");
		for (int i = 0; i < 15 && d.IsEnd(); i++) Click();
	}

	// Whether the joystick moves the player (setETCInPut).
	static bool Stick()
	{
		ETCInput.SetAxis("Horizontal", 1);
		bool on = ETCInput.GetAxis("Horizontal") == 1;
		ETCInput.SetAxis("Horizontal", 0);
		return on;
	}

	static void Press(Transform t) => t.GetComponent<Button>().onClick.Invoke();

	[Fact]
	public void BossWarningTypesTheFirstGuideTextAndClicksAdvanceAndSave()
	{
		Tutorial();
		GuideControl g = GuideControl.Instance;
		Put(LevelControl.Instance.bossPoint.position.x + 1);
		Assert.True(g.planeBack.activeSelf);
		Engine.Step(60);
		string typed = g.t_talkstr.text;
		Assert.True(typed.Length > 0 && typed.Length < 21 && "前面出现一辆战车，请蹲下后使用手雷消灭它！".StartsWith(typed));
		g.onClick();
		Engine.Step(1);
		Assert.Equal("前面出现一辆战车，请蹲下后使用手雷消灭它！", g.t_talkstr.text);
		Assert.Equal(0, GameData.guideProgress);
		g.onClick();
		Assert.Equal(1, GameData.guideProgress);
		Engine.Step(30);
		Assert.False(g.uiGuide.activeSelf);
		Assert.True(g.planeBack.activeSelf);
		Harness.Boot(freshSave: false);
		Assert.Equal(1, GameData.guideProgress);
	}

	[Fact]
	public void GunPickUpGivesTheGunAndPlaysDialogue8ByClicks()
	{
		Tutorial<PropItemGun>();
		Assert.Equal(1, GameBean.qiangxieBean[5].yongyou);
		Assert.Equal(5, Harness.Get(LevelControl.Instance.playerObj, "currentGunID"));
		Assert.Null(Harness.Find<PropItemGun>());
		Assert.False(Stick());
		Engine.Step(20);
		Assert.True(Sm.canvas.activeSelf);
		Assert.Equal("指挥官", Sm.dialogModule[0].personName.text);
		ClickThrough();
		Assert.Equal("它射速很快，对付成群的敌人正合适。", Said);
		Assert.False(Sm.canvas.activeSelf);
		Assert.True(Stick());
	}

	// The knife on the way replaces the player's knife with its own buffs (knife 1: fire).
	[Fact]
	public void KnifePickUpGivesThatKnifesBuffs()
	{
		Tutorial<PropItemLJ>();
		player p = LevelControl.Instance.playerObj;
		Assert.Equal(1, Harness.Get(p, "knifeID"));
		Assert.Equal(BulletType.fire, Assert.Single((System.Collections.Generic.List<BulletBuff>)Harness.Get(p, "knifeBuff")).type);
	}

	[Fact]
	public void GrenadePackGivesAGrenadeTanksDialogue0AndForcesTheGrenadeClick()
	{
		Tutorial<EnemyStudyFlush>();
		Assert.True(Hud.shouleiLibao.activeSelf);
		Assert.False(Stick());
		Hud.buyShouleiLibao();
		Assert.False(Hud.shouleiLibao.activeSelf);
		Assert.Equal(1, GameData.itemData[2].num);
		EnemyStudyCreate[] tanks = Engine.All<EnemyStudyCreate>().Where(e => e.gameObject.activeInHierarchy).ToArray();
		Assert.Equal(2, tanks.Length);
		Assert.All(tanks, t => Assert.True(t.id == 1 && t.hp == 300 && LevelControl.enemyList.Contains(t.centre)));
		ClickThrough();
		Assert.Equal("点击手雷按钮，把它扔向那辆坦克！", Said);
		// The forced click: only the grenade button is above the mask.
		Transform grenade = Hud.guide_ShouLei;
		Assert.Same(Sm.clickMask.parent, grenade);
		Assert.Same(Sm.canvas.transform, grenade.parent);
		Assert.False(Stick());
		// a held button: pressed and let go, as the start's click does
		Program.Run("click GameHUD.shouleiAtt");
		Program.Run("click GameHUD.shouleiUp");
		Assert.Same(Hud.bottomPanel.transform, grenade.parent);
		Assert.Same(Sm.canvas.transform, Sm.clickMask.parent);
		Assert.False(Sm.canvas.activeSelf);
		Assert.True(Stick());
		Engine.Step(15);
		Assert.Equal(0, GameData.itemData[2].num);
	}

	[Fact]
	public void MedkitPackHurtsDialogue1AndTheMedkitButtonEndsTheForcedClick()
	{
		Tutorial<GuideShowControl>();
		Assert.True(Hud.yiliaobaoLibao.activeSelf);
		Hud.buyYiliaobaoLibao();
		Assert.Equal(1, GameData.itemData[0].num);
		Assert.True(LevelControl.Instance.playerObj.isHpFull() == false);
		ClickThrough();
		Assert.Same(Sm.canvas.transform, Hud.guide_YinLiaoBao.parent);
		Press(Hud.guide_YinLiaoBao);
		Assert.Equal(0, GameData.itemData[0].num);
		Assert.Same(Hud.bottomPanel.transform, Hud.guide_YinLiaoBao.parent);
		Assert.False(Sm.canvas.activeSelf);
		Assert.True(Stick());
	}

	[Fact]
	public void MissilePackEndsTheTutorialWith106AndTheWinPanel()
	{
		Tutorial<EnemyStudyFlush>(f => f.talkID == 4);
		Assert.True(Hud.zhiyuanbaoLibao.activeSelf);
		Hud.buyZhiyuanbaoLibao();
		ClickThrough();
		Assert.Same(Sm.canvas.transform, Hud.guide_ZhiYuanBao.parent);
		Press(Hud.guide_ZhiYuanBao);
		Assert.Equal(0, GameData.itemData[1].num);
		Assert.False(Sm.canvas.activeSelf);
		Engine.Step(100);
		Assert.True(GameData.guideProgress < 106);
		Engine.Step(100);
		Assert.Equal(106, GameData.guideProgress);
		Assert.True(Hud.winPanel.activeSelf);
		Assert.True(Libao.Instance.libaoPlane.activeSelf && Libao.Instance.libaoObj[6].activeSelf);
		// Saved: the next start's lobby reads 106 and begins the armoury guide.
		Harness.Boot(freshSave: false);
		Assert.Equal(107, GameData.guideProgress);
	}

	// setMissileStudy (the boss's lesson): a 5 s barrage, the boss marked taught, the packs gone.
	[Fact]
	public void MissileStudyBarrageLastsFiveSecondsThenEndsTheTutorial()
	{
		Tutorial();
		GameData.itemData[1].num = 2;
		LevelControl.Instance.playerObj.setMissileStudy();
		Assert.Equal(1, LevelControl.Instance.bossTeach.teachMissile);
		Assert.Equal(0, GameData.itemData[1].num);
		Engine.Step(250);
		Assert.True(GameData.guideProgress < 106);
		Engine.Step(100);
		Assert.Equal(106, GameData.guideProgress);
		Assert.True(Hud.winPanel.activeSelf);
	}

	[Fact]
	public void HeroSwapWalksTheNewHeroInTalksAndHandsItTheControls()
	{
		ChangePlayer cp = Tutorial<ChangePlayer>();
		int id = (int)Harness.Get(cp, "guideID");
		Transform old = LevelControl.Instance.player;
		Assert.Equal(id + 2, GameData.guideProgress);
		Assert.True(Sm.canvas.activeSelf);
		ClickThrough();
		Assert.Equal("好，小心点！", Said);
		Assert.Equal(id + 3, GameData.guideProgress);
		Engine.Step(100);
		Assert.Equal(id + 4, GameData.guideProgress);
		Assert.True(old == null);
		Assert.Same(cp.player.transform, LevelControl.Instance.player);
		Assert.Equal("Player", cp.player.tag);
		Assert.Equal(StopType.move, Harness.Get(LevelControl.Instance, "stopType"));
	}

	// A study enemy takes its hp from enemyStudyHp by id, shows that model, and on death leaves the
	// enemy list and goes back to the pool.
	[Fact]
	public void StudyEnemyHpModelAndDeath()
	{
		Tutorial();
		EffManager.Instance().addEnemyStudy(new Vector3(5, 0, 0), 0);
		EnemyStudyCreate e = Engine.All<EnemyStudyCreate>().First(x => x.gameObject.activeInHierarchy);
		Assert.Equal(50, e.hp);
		Assert.True(e.enemyObj[0].activeSelf && !e.enemyObj[1].activeSelf);
		e.Hit(49);
		Assert.False(e.IsDeath());
		e.Hit(1);
		Assert.True(e.IsDeath());
		Assert.False(LevelControl.enemyList.Contains(e.centre));
		Engine.Step(2);
		Assert.False(e.gameObject.activeSelf);
	}

	[Fact]
	public void ArmouryGuideEquipsTheTutorialGunUpgradesItAndEnds()
	{
		Tutorial();
		GameData.guideProgress = 106;
		GameData.gold = 300;
		Hud.backMap();
		Engine.Step(40);
		Assert.Equal("LobbyHUD", Harness.Scene);
		Assert.Equal(108, GameData.guideProgress);
		ClickThrough();
		QiangxieScript qx = QiangxieScript.Instance;
		Assert.Same(Sm.canvas.transform, qx.zhuangbei.transform.parent);
		Press(qx.zhuangbei.transform);
		Assert.Equal(5, GameData.zhuangbei[1]);
		Engine.Step(10);
		Assert.Equal(109, GameData.guideProgress);
		Assert.Equal(1, GameData.currentSlot);
		ClickThrough();
		Assert.Same(Sm.canvas.transform, qx.shengji.transform.parent);
		Press(qx.shengji.transform);
		Assert.Equal(1, GameBean.qiangxieBean[5].lv);
		Assert.Equal(0, GameData.gold);
		Engine.Step(10);
		Assert.Equal(1000, GameData.guideProgress);
		ClickThrough();
		Assert.Equal("基础训练到此结束，去战场证明自己吧！", Said);
		Harness.Boot(freshSave: false);
		Assert.Equal(1000, GameData.guideProgress);
	}

	// GuideControl.Start: an unfinished tutorial starts over, a finished one stays, the skip switch ends it.
	[Fact]
	public void GuideStartResetsOrSkipsTheTutorial()
	{
		foreach (var (saved, skip, expect) in new[] { (5, false, 0), (107, false, 107), (0, true, 1000) })
		{
			Harness.Boot();
			GameData.guideProgress = saved;
			FrameworkInit.Instance.isShowGuide = !skip;
			Harness.Level(0, 1, 5);
			Assert.Equal(expect, GameData.guideProgress);
		}
	}

	// GuideControl.next: the first click finishes the line, the second moves on and saves; reaching 7
	// or 112 lifts the dark back and gives back the stick (112 also frees gun 5). At 2 a click finishes
	// and closes the talk, which starts the line over: step 2 never passes by clicks.
	[Fact]
	public void GuideClicksCloseTheTalkAtTheNamedSteps()
	{
		Harness.Boot();
		Harness.Level(0, 1, 5);
		GuideControl g = GuideControl.Instance;
		void Talk(int p)
		{
			LevelControl.Instance.playerObj.setETCInPut(false);
			GameData.guideProgress = p;
			g.StartCoroutine(g.showGuide(p));
			Engine.Step(40);
			g.onClick();
			g.onClick();
			Engine.Step(30);
		}
		Talk(6);
		Assert.Equal(7, GameData.guideProgress);
		Assert.False(g.planeBack.activeSelf);
		Assert.True(g.uiGuide.activeSelf && Stick());
		Talk(111);
		Assert.Equal(112, GameData.guideProgress);
		Assert.Equal(5, GameData.studyGunID);
		Assert.True(Stick());
		Talk(2);
		g.onClick();
		Engine.Step(30);
		Assert.Equal(2, GameData.guideProgress);
		Assert.False(g.planeBack.activeSelf);
		Assert.True(Stick());
	}

	// ScenarioManager: a dialogue asked for while one runs is dropped; a click finishes the line being
	// typed; the manager's dialogue is reused for the next scene; a Button target ends its forced click,
	// after which CloseClickScenario does nothing.
	[Fact]
	public void DialoguesQueueNothingAndButtonTargetsEndTheirForcedClick()
	{
		Tutorial();
		int first = 0, second = 0, clicked = 0;
		Sm.ShowDialogScenario(3, () => first++);
		Sm.ShowDialogScenario(4, () => second++);
		Engine.Step(3);
		Click(0);
		Assert.Equal("副武器装好了，战斗中可以随时切换。", Said);
		ClickThrough();
		Assert.Equal((1, 0), (first, second));
		Assert.False(Sm.canvas.activeSelf);
		Sm.ShowDialogScenario(4, () => second++);
		Engine.Step(3);
		Assert.StartsWith("升", Said);
		ClickThrough();
		Assert.Equal(1, second);
		Transform t = Hud.guide_YinLiaoBao;
		Transform parent = t.parent;
		Vector2 at = ((RectTransform)t).anchoredPosition;
		Sm.ShowClickScenario(t, () => clicked++);
		Assert.True(Sm.canvas.activeSelf);
		Press(t);
		Assert.Same(parent, t.parent);
		Assert.Equal(at, ((RectTransform)t).anchoredPosition);
		Sm.CloseClickScenario();
		Assert.Equal(1, clicked);
		Assert.False(Sm.canvas.activeSelf);
	}

	// The paid-pack switch (kaiguan_moni1_17) puts the item pack in place of the free medkit and missile packs.
	[Fact]
	public void PaidPackSwitchOffersTheItemPackInstead()
	{
		Tutorial();
		GameData.kaiguan_moni1_17 = 1;
		Hud.openZhiyuanbaoLibao();
		Assert.False(Hud.zhiyuanbaoLibao.activeSelf);
		Assert.True(Libao.Instance.libaoObj[4].activeSelf);
		Assert.Equal(3, GameHUD.yindaoID);
		Hud.buyYiliaobaoLibao();
		Assert.Equal(1, GameHUD.yindaoID);
		Assert.Equal(1, GameData.itemData[0].num);
		Assert.False(Sm.canvas.activeSelf);
	}
}
