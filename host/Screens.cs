// The screen scenes: "LobbyHUD", "MapHUD" and "Game_HUD" (added to every level by Game.Awake).
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static B;

/// <summary>
/// Builds the lobby, map and battle HUD scenes in code: each builder makes a root, lays out a
/// canvas of named children, hands the game components their references, and wires buttons to
/// handler names with optional arguments. The lobby and battle HUD share the Scenario, Shop and
/// LibaoPanel parts, and the lobby also builds the Armoury. Order matters inside each builder: a
/// component whose fields another reads is filled first, and panels are hidden only after their
/// buttons are wired and nested. Each root is switched on last, and Into nests objects so that
/// hiding a panel also hides what it holds.
/// </summary>
static class Screens
{
	public static void Lobby()
	{
		Transform root = Root("LobbyHUD");
		// Registers the preview player (isUI), so it comes before it.
		Add<LevelControl>("LevelControl", root).isUI = true;
		Transform canvas = Go("Canvas", root, typeof(Canvas)).transform;
		Transform tips = Go("tips", canvas).transform;
		// The add buttons of the Gold and Diamond bars call the GameData statics openGold and
		// openDiamond, not a method on the bar.
		Add<Gold>("Gold", canvas).Fill().transform.Wire("add", typeof(GameData), "openGold");
		Add<Diamond>("Diamond", canvas).Fill().transform.Wire("add", typeof(GameData), "openDiamond");
		QiangxieScript qx = Armoury(canvas);
		// Needs the armoury built first: its guide targets are the armoury's zhuangbei and shengji
		// objects, which the armoury's Set supplies.
		var lobby = Add<LobbyHUDControl>("LobbyHUDControl", canvas).Set("parent", tips, "guide_zhuangbei", qx.zhuangbei.transform,
			"guide_shengji", qx.shengji.transform).Fill();
		canvas.Wire("map", lobby, "openMap");
		// The lobby's shop button passes 2 to openShop, the same argument the shop's first tab
		// passes.
		canvas.Wire("shop", Shop(canvas), "openShop", 2);
		Libao libao = LibaoPanel(canvas);
		// Six pack buttons, libao0 to libao5, each opening the pack of its own index.
		for (int i = 0; i < 6; i++) canvas.Wire("libao" + i, libao, "openLibao", i);
		var renwu = Add<renwuScript>("renwu", canvas);
		renwu.Set("renwuName", new Text[3], "jindu", new Text[3], "lingqu", new GameObject[3]).Fill();
		// The arrays are sized by GameData.chengjiuData.Count, so there is one row per entry.
		int n = GameData.chengjiuData.Count;
		Add<chengjiuScript>("chengjiu", canvas).Set("chengjiuName", new Text[n], "jindu", new Text[n], "lingqu", new GameObject[n]).Fill();
		Add<HeroScript>("hero", canvas);
		Add<qiandaoScript>("qiandao", canvas);
		GameObject models = Go("LobbyPlayer", root);
		// One preview model per skin, counted by Boot.Skins.
		models.AddComponent<LobbyPlayer>().players = Objs("model", models.transform, Boot.Skins);
		Scenario(canvas);
		// The preview player's shots.
		Transform holder = Go("prefabs", root).Off().transform;
		// The preview player's effect and bullet pools keep their templates under the prefabs
		// holder.
		Prefabs.EffPool(Add<EffManager>("EffManager", root), holder);
		Add<BulletManager>("BulletManager", root).spawnPool = Prefabs.BulletPool(root, holder);
		Go("ad", canvas, typeof(Image)).AddComponent<Delay>().delayTime = 2;
		// The settings toggles (their handlers are GameData.setYinyue/setYinxiao).
		Transform settings = Go("settings", canvas).transform;
		var yinyue = Add<Toggle>("yinyue", settings);
		var yinxiao = Add<Toggle>("yinxiao", settings);
		// Set from the saved flags (1 means on) before wiring; a click flips isOn and then calls
		// the handler with this toggle.
		yinyue.isOn = GameData.yinyue == 1;
		yinxiao.isOn = GameData.yinxiao == 1;
		yinyue.gameObject.Wire(typeof(GameData), "setYinyue", yinyue);
		yinxiao.gameObject.Wire(typeof(GameData), "setYinxiao", yinxiao);
		root.gameObject.SetActive(true);
	}

	// The armoury: the lobby's two gun slots open its panel, which slides in with 17 gun cells from
	// qiangxiePrefab (0 selected, 1 icon, 2 name, 3 stars at 5..9, 4 red dot; a tap chooses the gun), the
	// preview player (showPlayer's child 0, isUI) and the buttons to buy, equip, upgrade, max out and close.
	static QiangxieScript Armoury(Transform canvas)
	{
		var qx = Add<QiangxieScript>("Qiangxie", canvas);
		Transform t = Go("qiangxiePanel", qx.transform).transform;
		// The cell template sits under the templates holder, and its children are made in the
		// index order listed above, so reordering the lines below shifts those indexes.
		GameObject cell = Go("qiangxiePrefab", Go("templates", t).Off().transform, typeof(Image), typeof(GunCell));
		Go("xuanzhong", cell.transform);
		Go("icon", cell.transform, typeof(Image));
		Go("name", cell.transform, typeof(Image));
		Objs("star", Go("stars", cell.transform).transform, 10);
		Go("hongdian", cell.transform);
		// The preview player is a copy of the first player prefab flagged isUI; showPlayer is
		// hidden right after.
		GameObject show = Go("showPlayer", t);
		((GameObject)Object.Instantiate(FrameworkInit.Instance.player[0], show.transform)).GetComponent<player>().isUI = true;
		show.SetActive(false);
		// The 17-entry sprite arrays match the 17 gun cells, and zhuangbei and shengji are wired
		// here so Lobby can read them back as guide targets.
		qx.Set("qiangxiePrefab", cell, "upTypeSprite", Sprites(2), "goumaiSprite", Sprites(2), "yijianmanjiSprite", Sprites(2),
			"qiangNameSprite", Sprites(17), "qiangIconSprite", Sprites(17), "zhuangbeixuanzhong", Sprites(2),
			"qiang1xx", Objs("qiang1x", t, 5), "qiang2xx", Objs("qiang2x", t, 5), "showPlayer", show,
			"zhuangbei", Go("zhuangbei", t).Wire(qx, "zhuangbeiqiang"), "shengji", Go("shengji", t).Wire(qx, "up"),
			"qiangxiePanel", t.gameObject, "qiangxiePrefabParent", Go("qiangxieList", t).transform,
			"goumai", Add<Image>("goumai", t), "yijianmanji", Add<Image>("yijianmanji", t), "qiang1", Add<Image>("qiang1", t),
			"qiang2", Add<Image>("qiang2", t)).Fill();
		qx.goumai.gameObject.Wire(qx, "buy");
		qx.yijianmanji.gameObject.Wire(qx, "yijianmanjiButton");
		// The panel's two gun images and the two lobby slots below all open the panel with slot
		// index 0 or 1.
		qx.qiang1.gameObject.Wire(qx, "OpenQiangxiePanel", 0);
		qx.qiang2.gameObject.Wire(qx, "OpenQiangxiePanel", 1);
		t.Wire("close", qx, "CloseQiangxiePanel");
		for (int i = 0; i < 2; i++) qx.transform.Wire("slot" + i, qx, "OpenQiangxiePanel", i);
		return qx;
	}

	// The shop: its tabs (toggle 1 gold, 2 diamonds, 0 packs), the buys on each, the close button.
	static Shop Shop(Transform canvas)
	{
		var shop = Add<Shop>("Shop", canvas);
		GameObject plane = Go("shangchengPlane", shop.transform);
		Transform all = Go("allObj", plane.transform).transform;
		shop.Set("parent", canvas, "shangchengPlane", plane, "allObj", all, "libaoObj", Go("libaoObj", all).Off(),
			"goldObj", Go("goldObj", all).Off(), "diamondObj", Go("diamondObj", all).Off(),
			"toggle", Many<Toggle>("toggle", plane.transform, 3)).Fill();
		shop.huodePlane.SetActive(false);
		// Tab i calls openShop((i + 2) % 3): tab 0 passes 2, tab 1 passes 0 and tab 2 passes 1.
		for (int i = 0; i < 3; i++) shop.toggle[i].gameObject.Wire(shop, "openShop", (i + 2) % 3);
		// One buy button for each entry in GameData.goldData and GameData.diamondData, with its
		// index as the argument.
		for (int i = 0; i < GameData.goldData.Count; i++) shop.goldObj.transform.Wire("buy" + i, shop, "buyGold", i);
		for (int i = 0; i < GameData.diamondData.Count; i++) shop.diamondObj.transform.Wire("buy" + i, shop, "buyDiamond", i);
		for (int i = 0; i < 4; i++) shop.libaoObj.transform.Wire("buy" + i, shop, "openLibao", i);
		plane.transform.Wire("close", shop, "closeShop");
		// Hidden only after wiring; while the plane is hidden its buttons fail the click command's
		// activeInHierarchy check.
		plane.SetActive(false);
		return shop;
	}

	static Libao LibaoPanel(Transform canvas)
	{
		var libao = Add<Libao>("Libao", canvas);
		GameObject plane = Go("libaoPlane", libao.transform);
		// Seven pack objects share the single buy button and close button wired below.
		libao.Set("libaoPlane", plane, "libaoObj", Objs("libao", plane.transform, 7, false)).Fill();
		plane.transform.Wire("buy", libao, "buyLibao");
		plane.transform.Wire("close", libao, "closeLibao");
		plane.SetActive(false);
		return libao;
	}

	// ScenarioManager on an object that stays active; its canvas (dialog module, click mask) starts hidden.
	static void Scenario(Transform canvas)
	{
		var sm = Add<ScenarioManager>("ScenarioManager", canvas);
		// While this canvas is active, a click is refused unless clickMask's parent has been moved
		// off this canvas and the button lies under that parent.
		GameObject sc = Go("canvas", sm.transform, typeof(Canvas));
		var dm = new DialogModule { dialogBox = Add<Text>("dialogBox", sc.transform), personName = Add<Text>("personName", sc.transform),
			head = Add<Image>("head", sc.transform), next = Go("next", sc.transform).Off() };
		sm.Set("canvas", sc, "dialogModule", new[] { dm }, "clickMask", Go("clickMask", sc.transform, typeof(Image)).transform);
		// Starts hidden so the buttons beneath it can be clicked.
		sc.SetActive(false);
	}

	public static void Map()
	{
		Transform root = Root("MapHUD");
		Transform canvas = Go("Canvas", root, typeof(Canvas)).transform;
		var map = Add<MapHUDControl>("MapHUDControl", canvas);
		map.parent = Go("tips", canvas).transform;
		// One Button per choice: chapters zhang0..3, modes guanType0/1, levels guan0..11, and back to the lobby.
		Transform t = map.transform;
		for (int i = 0; i < 4; i++) t.Wire("zhang" + i, map, "setZhang", i);
		for (int i = 0; i < 2; i++) t.Wire("guanType" + i, map, "setGuanType", i);
		// Twelve levels per chapter, matching how the scene command computes guanID: Level2_5
		// gives zhangID 2 and guanID 2 * 12 + 5 = 29.
		for (int i = 0; i < 12; i++) t.Wire("guan" + i, map, "openGuan", i);
		t.Wire("back", map, "backLobby");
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
		// The child order is fixed: index 1 is yinliaobao (hpBox), 2 zhiyuanbao (missile), 3 jump,
		// 4 shoulei and 5 dao, and both this method and HudButtons use those indexes.
		string[] buttons = { "att", "yinliaobao", "zhiyuanbao", "jump", "shoulei", "dao" };
		foreach (string b in buttons) Go(b, bottom.transform, typeof(Image));
		Transform hpBox = bottom.transform.GetChild(1), missile = bottom.transform.GetChild(2), shoulei = bottom.transform.GetChild(4);
		Go("num", shoulei, typeof(Text));
		var items = new Image[6];
		// Six choujiangItem cards, each with fanpai1, fanpai2, guang, icon and num children that
		// start hidden.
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
		// Runs after the fields are filled, because it reads panels such as pausePanel and
		// topPanel from hud.
		HudButtons(hud);
		// Hidden after HudButtons has wired and nested every button; the names are GameHUD's own
		// fields.
		foreach (string panel in new[] { "jinggao", "goldPanel", "winPanel", "choujiangPanel", "losePanel", "pausePanel", "fuhuoPanel",
			"tuichuPanel", "shouleiLibao", "yiliaobaoLibao", "zhiyuanbaoLibao", "bossHpImage", "etcInputLeft", "etcInputRight" })
			((GameObject)Get(hud, panel)).SetActive(false);
		// These are components, so their GameObjects are switched off; winObj and loseObj already
		// sit inside their panels.
		foreach (string c in new[] { "winObj", "loseObj", "playerhit", "playerHpWarning", "playerHpBoxWarning", "playerMissileBoxWarning" })
			((Component)Get(hud, c)).gameObject.SetActive(false);
		var guide = Add<GuideControl>("GuideControl", canvas).Fill();
		// Moves uiGuide under planeBack, keeping its local position, and wires its click to
		// onClick.
		guide.uiGuide.transform.SetParent(guide.planeBack.transform, false);
		guide.uiGuide.Wire(guide, "onClick");
		Scenario(canvas);
		Shop(canvas);
		LibaoPanel(canvas);
		root.gameObject.SetActive(true);
	}

	// The buttons a player presses in a level, on the panels that GameHUD shows and hides for them; the
	// bottom bar's held buttons are pressed and let go (pointer down and up) through their own handlers.
	static void HudButtons(GameHUD hud)
	{
		Transform bottom = hud.bottomPanel.transform;
		hud.guide_YinLiaoBao.gameObject.Wire(hud, "useHpBox");
		hud.guide_ZhiYuanBao.gameObject.Wire(hud, "useMissileBox");
		// A held button gets two wirings, jumpDown as the press and jumpUp as the release, so a
		// script clicks GameHUD.jumpDown and then GameHUD.jumpUp.
		bottom.GetChild(3).gameObject.Wire(hud, "jumpDown", null, true).Wire(hud, "jumpUp", null, true);
		hud.guide_ShouLei.gameObject.Wire(hud, "shouleiAtt", null, true).Wire(hud, "shouleiUp", null, true);
		hud.guide_Dao.gameObject.Wire(hud, "qiangxieAtt", null, true).Wire(hud, "qiangxieAttUp", null, true);
		bottom.Wire("huanqiang", hud, "huanqiang");
		bottom.Wire("changeGun", hud, "changeGun");
		hud.topPanel.transform.Wire("pause", hud, "openPause");
		// The music and sound toggles move into the pause panel, and the pause buttons below are
		// wired on that panel's transform.
		Transform pause = Into(hud.pausePanel, hud.yinyue, hud.yinxiao);
		hud.yinyue.gameObject.Wire(hud, "setYinyue");
		hud.yinxiao.gameObject.Wire(hud, "setYinxiao");
		foreach (string h in new[] { "closePause", "openTuichu", "chonglai" }) pause.Wire(h, hud, h);
		foreach (string h in new[] { "backMap", "backLobby", "closeTuichu" }) hud.tuichuPanel.transform.Wire(h, hud, h);
		foreach (string h in new[] { "fuhuo", "closeFuhuo" }) hud.fuhuoPanel.transform.Wire(h, hud, h);
		// Nested twice, first the buttons into winObj and then winObj into winPanel, so hiding
		// winPanel also leaves these buttons inactive to a click.
		Transform win = Into(hud.winObj.gameObject, hud.chongxinkaishi, hud.jixuyouxi);
		Into(hud.winPanel, hud.winObj);
		hud.chongxinkaishi.Wire(hud, "chonglai");
		hud.jixuyouxi.gameObject.Wire(hud, "backMap");
		foreach (string h in new[] { "backLobbyUp", "closeWin" }) win.Wire(h, hud, h);
		Transform lose = Into(hud.loseObj.gameObject, hud.shibaiItemNum);
		Into(hud.losePanel, hud.loseObj);
		foreach (string h in new[] { "chonglai", "backMap", "backLobbyUp", "closeLose" }) lose.Wire(h, hud, h);
		// Three buyItem buttons with arguments 0 to 2, one for each shibaiItemNum text.
		for (int i = 0; i < 3; i++) lose.Wire("buyItem" + i, hud, "buyItem", i);
		Into(hud.goldPanel, hud.goldLingqu, hud.goldQueding, hud.goldClose, hud.goldNumText);
		hud.goldLingqu.Wire(hud, "qiangjinbi");
		hud.goldQueding.Wire(hud, "buyGold");
		hud.goldClose.Wire(hud, "closeGold");
		Transform cards = Into(hud.choujiangObj.gameObject, hud.choujiangItem);
		Into(hud.choujiangPanel, hud.choujiangObj);
		// Tapping card i calls chouqu with i, from 0 to 5.
		for (int i = 0; i < hud.choujiangItem.Length; i++) hud.choujiangItem[i].gameObject.Wire(hud, "chouqu", i);
		// The close and both buy-all buttons start hidden, and quanbugoumai and quanbulingqu share
		// the buyAll handler.
		Into(cards.gameObject, hud.choujiangClose.Wire(hud, "closeChoujiang").Off(), hud.quanbugoumai.Wire(hud, "buyAll").Off(),
			hud.quanbulingqu.Wire(hud, "buyAll").Off());
		hud.shouleiLibao.transform.Wire("buy", hud, "buyShouleiLibao");
		hud.yiliaobaoLibao.transform.Wire("buy", hud, "buyYiliaobaoLibao");
		hud.zhiyuanbaoLibao.transform.Wire("buy", hud, "buyZhiyuanbaoLibao");
	}

	// Puts the objects (GameObjects or components') under panel, as the scene nests them; gives the panel.
	static Transform Into(GameObject panel, params object[] things)
	{
		// Arrays are unrolled element by element, anything that is not a GameObject must be a
		// Component or the cast throws, and worldPositionStays false keeps each local position.
		foreach (object o in things)
			foreach (object x in o as System.Array ?? new[] { o })
				(x is GameObject g ? g.transform : ((Component)x).transform).SetParent(panel.transform, false);
		return panel.transform;
	}
}

// An armoury cell's tap chooses its gun (the cell is named by its index when the armoury makes it).
public class GunCell : MonoBehaviour
{
	/// <summary>
	/// The cell's name must parse as an int or Start throws; the number becomes the tab argument.
	/// </summary>
	void Start() => gameObject.Wire(QiangxieScript.Instance, "tab", int.Parse(name));
}
