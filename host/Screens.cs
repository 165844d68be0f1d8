// The screen scenes: "LobbyHUD", "MapHUD" and "Game_HUD" (added to every level by Game.Awake).
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static B;

static class Screens
{
	public static void Lobby()
	{
		Transform root = Root("LobbyHUD");
		// Registers the preview player (isUI), so it comes before it.
		Add<LevelControl>("LevelControl", root).isUI = true;
		Transform canvas = Go("Canvas", root, typeof(Canvas)).transform;
		Transform tips = Go("tips", canvas).transform;
		Add<Gold>("Gold", canvas).Fill();
		Add<Diamond>("Diamond", canvas).Fill();
		QiangxieScript qx = Armoury(canvas);
		Add<LobbyHUDControl>("LobbyHUDControl", canvas).Set("parent", tips, "guide_zhuangbei", qx.zhuangbei.transform,
			"guide_shengji", qx.shengji.transform).Fill();
		Shop(canvas);
		LibaoPanel(canvas);
		var renwu = Add<renwuScript>("renwu", canvas);
		renwu.Set("renwuName", new Text[3], "jindu", new Text[3], "lingqu", new GameObject[3]).Fill();
		int n = GameData.chengjiuData.Count;
		Add<chengjiuScript>("chengjiu", canvas).Set("chengjiuName", new Text[n], "jindu", new Text[n], "lingqu", new GameObject[n]).Fill();
		Add<HeroScript>("hero", canvas);
		Add<qiandaoScript>("qiandao", canvas);
		GameObject models = Go("LobbyPlayer", root);
		models.AddComponent<LobbyPlayer>().players = Objs("model", models.transform, Boot.Skins);
		Scenario(canvas);
		// The preview player's shots.
		Transform holder = Go("prefabs", root).Off().transform;
		Prefabs.EffPool(Add<EffManager>("EffManager", root), holder);
		Add<BulletManager>("BulletManager", root).spawnPool = Prefabs.BulletPool(root, holder);
		Go("ad", canvas, typeof(Image)).AddComponent<Delay>().delayTime = 2;
		// The settings toggles (their handlers are GameData.setYinyue/setYinxiao).
		Transform settings = Go("settings", canvas).transform;
		Add<Toggle>("yinyue", settings).isOn = GameData.yinyue == 1;
		Add<Toggle>("yinxiao", settings).isOn = GameData.yinxiao == 1;
		root.gameObject.SetActive(true);
	}

	// The armoury: 17 gun cells from qiangxiePrefab (0 selected, 1 icon, 2 name, 3 stars at 5..9, 4 red dot)
	// and the preview player (showPlayer's child 0, isUI).
	static QiangxieScript Armoury(Transform canvas)
	{
		var qx = Add<QiangxieScript>("Qiangxie", canvas);
		Transform t = qx.transform;
		GameObject cell = Go("qiangxiePrefab", Go("templates", t).Off().transform, typeof(Image));
		Go("xuanzhong", cell.transform);
		Go("icon", cell.transform, typeof(Image));
		Go("name", cell.transform, typeof(Image));
		Objs("star", Go("stars", cell.transform).transform, 10);
		Go("hongdian", cell.transform);
		GameObject show = Go("showPlayer", t);
		((GameObject)Object.Instantiate(FrameworkInit.Instance.player[0], show.transform)).GetComponent<player>().isUI = true;
		show.SetActive(false);
		qx.Set("qiangxiePrefab", cell, "upTypeSprite", Sprites(2), "goumaiSprite", Sprites(2), "yijianmanjiSprite", Sprites(2),
			"qiangNameSprite", Sprites(17), "qiangIconSprite", Sprites(17), "zhuangbeixuanzhong", Sprites(2),
			"qiang1xx", Objs("qiang1x", t, 5), "qiang2xx", Objs("qiang2x", t, 5), "showPlayer", show,
			"zhuangbei", Go("zhuangbei", t, typeof(Button)), "shengji", Go("shengji", t, typeof(Button))).Fill();
		qx.zhuangbei.GetComponent<Button>().onClick.AddListener(qx.zhuangbeiqiang);
		qx.shengji.GetComponent<Button>().onClick.AddListener(qx.up);
		return qx;
	}

	static void Shop(Transform canvas)
	{
		var shop = Add<Shop>("Shop", canvas);
		GameObject plane = Go("shangchengPlane", shop.transform);
		Transform all = Go("allObj", plane.transform).transform;
		shop.Set("parent", canvas, "shangchengPlane", plane, "allObj", all, "libaoObj", Go("libaoObj", all).Off(),
			"goldObj", Go("goldObj", all).Off(), "diamondObj", Go("diamondObj", all).Off(),
			"toggle", Many<Toggle>("toggle", plane.transform, 3)).Fill();
		shop.huodePlane.SetActive(false);
		plane.SetActive(false);
	}

	static void LibaoPanel(Transform canvas)
	{
		var libao = Add<Libao>("Libao", canvas);
		GameObject plane = Go("libaoPlane", libao.transform);
		libao.Set("libaoPlane", plane, "libaoObj", Objs("libao", plane.transform, 7, false)).Fill();
		plane.SetActive(false);
	}

	// ScenarioManager on an object that stays active; its canvas (dialog module, click mask) starts hidden.
	static void Scenario(Transform canvas)
	{
		var sm = Add<ScenarioManager>("ScenarioManager", canvas);
		GameObject sc = Go("canvas", sm.transform, typeof(Canvas));
		var dm = new DialogModule { dialogBox = Add<Text>("dialogBox", sc.transform), personName = Add<Text>("personName", sc.transform),
			head = Add<Image>("head", sc.transform), next = Go("next", sc.transform).Off() };
		sm.Set("canvas", sc, "dialogModule", new[] { dm }, "clickMask", Go("clickMask", sc.transform, typeof(Image)).transform);
		sc.SetActive(false);
	}

	public static void Map()
	{
		Transform root = Root("MapHUD");
		Transform canvas = Go("Canvas", root, typeof(Canvas)).transform;
		Add<MapHUDControl>("MapHUDControl", canvas).parent = Go("tips", canvas).transform;
		root.gameObject.SetActive(true);
	}

	// The battle HUD: GameHUD with every panel it reads (the pop-up panels start hidden), the joystick,
	// GuideControl, ScenarioManager, and the Shop and Libao panels that its handlers open.
	public static void GameHud()
	{
		Transform root = Root("Game_HUD");
		Transform canvas = Go("Canvas", root, typeof(Canvas)).transform;
		Add<ETCInput>("ETCInput", root);
		var hud = Add<GameHUD>("GameHUD", canvas);
		Transform t = hud.transform;
		GameObject bottom = Go("bottomPanel", t);
		string[] buttons = { "att", "yinliaobao", "zhiyuanbao", "jump", "shoulei", "dao" };
		foreach (string b in buttons) Go(b, bottom.transform, typeof(Image));
		Transform hpBox = bottom.transform.GetChild(1), missile = bottom.transform.GetChild(2), shoulei = bottom.transform.GetChild(4);
		Wire(hpBox, hud.useHpBox);
		Wire(missile, hud.useMissileBox);
		Go("num", shoulei, typeof(Text));
		var items = new Image[6];
		for (int i = 0; i < 6; i++)
		{
			items[i] = Add<Image>("choujiangItem" + i, t);
			Go("fanpai1", items[i].transform).Off();
			Go("fanpai2", items[i].transform).Off();
			Go("guang", items[i].transform, typeof(Image)).Off();
			Go("icon", items[i].transform, typeof(Image)).Off();
			Go("num", items[i].transform, typeof(Text)).Off();
		}
		hud.Set("canvas", canvas.GetComponent<Canvas>(), "parent", Go("tips", canvas).transform, "bottomPanel", bottom,
			"guide_YinLiaoBao", hpBox, "guide_ZhiYuanBao", missile, "guide_ShouLei", shoulei, "guide_Dao", bottom.transform.GetChild(5),
			"playerHeadSprite", Sprites(Boot.Skins), "itemNum", new Text[3], "shibaiItemNum", new Text[3],
			"starTexiao", Objs("star", t, 3, false), "choujiangkapai", Sprites(3), "choujiangIconSprite", Sprites(23),
			"choujiangBuySprite", Sprites(2), "choujiangItem", items).Fill();
		hud.yinyue.isOn = GameData.yinyue == 1;
		hud.yinxiao.isOn = GameData.yinxiao == 1;
		foreach (string panel in new[] { "jinggao", "goldPanel", "winPanel", "choujiangPanel", "losePanel", "pausePanel", "fuhuoPanel",
			"tuichuPanel", "shouleiLibao", "yiliaobaoLibao", "zhiyuanbaoLibao", "bossHpImage", "etcInputLeft", "etcInputRight" })
			((GameObject)Get(hud, panel)).SetActive(false);
		foreach (string c in new[] { "winObj", "loseObj", "playerhit", "playerHpWarning", "playerHpBoxWarning", "playerMissileBoxWarning" })
			((Component)Get(hud, c)).gameObject.SetActive(false);
		Add<GuideControl>("GuideControl", canvas).Fill();
		Scenario(canvas);
		Shop(canvas);
		LibaoPanel(canvas);
		root.gameObject.SetActive(true);
	}

	// A Button on target wired to handler, as the scene's button is.
	static void Wire(Transform target, UnityAction handler) => target.gameObject.AddComponent<Button>().onClick.AddListener(handler);
}
