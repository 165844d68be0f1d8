// The level scenes "Level{z}_{g}": a strip of ground 150 units long with spawners, the objective's
// objects for GameData.levelData[z*12+g].type, a boss on type-5 levels, camera zones, a checkpoint,
// blocks and decorations; Level0_0 while GameData.guideProgress < 106 is the tutorial.
using UnityEngine;
using static B;

static class Level
{
	public static void Build(int z, int g)
	{
		int guanID = z * 12 + g;
		LevelData data = GameData.levelData[guanID];
		bool tutorial = guanID == 0 && GameData.guideProgress < 106;
		Transform root = Root("Level" + z + "_" + g);
		// LevelControl wakes first: it sets the level state and makes the camera and the player.
		var lc = Add<LevelControl>("LevelControl", root);
		lc.startPoint = Go("startPoint", root).At(0, 0.05f).transform;
		Add<EnemyControl>("EnemyControl", root);
		Transform holder = Go("prefabs", root).Off().transform;
		var pool = Add<EnemyPool>("EnemyPool", root);
		var enemies = new GameObject[15];
		for (int n = 0; n < 15; n++) enemies[n] = Prefabs.Enemy(n, holder);
		GameObject hit = Go("boss4BulletHit", holder);
		hit.AddComponent<DestroyGoods>().DestroyTime = 1;
		pool.Set("enemyArray_perfab", enemies, "enemySmall_parent", Go("enemies", root).transform, "boss4Bullet_parent", Go("bossBullets", root).transform,
			"boss4Bullet_perfab", BossBullet(holder), "boss4SkyBullet_perfab", BossBullet(holder), "boss4BulletHit_parent", hit);
		Prefabs.EffPool(Add<EffManager>("EffManager", root), holder);
		Add<BulletManager>("BulletManager", root).spawnPool = Prefabs.BulletPool(root, holder);
		Add<Game>("Game", root);
		Transform world = Go("world", root).transform;
		// Ground from -15 to 155 with a hole at 56..58 after the checkpoint (none in the tutorial), walls at both ends.
		if (tutorial) Go("ground", world).Tag("Map", "Map").Box(170, 1, false).At(70, -0.5f);
		else
		{
			Go("ground", world).Tag("Map", "Map").Box(71, 1, false).At(20.5f, -0.5f);
			Go("ground2", world).Tag("Map", "Map").Box(97, 1, false).At(106.5f, -0.5f);
		}
		Go("wallStart", world).Tag("Map", "Map").Box(1, 20, false).At(-5, 10);
		Go("wallEnd", world).Tag("Map", "Map").Box(1, 20, false).At(150, 10);
		GameObject plat = Go("platform", world).At(22, 3);
		plat.AddComponent<PlatformType>().type = PlatformEnum.Both;
		Go("top", plat.transform).Tag("Map", "Map").Box(4, 0.3f, false).Off();
		Go("bottom", plat.transform).Tag("Map", "Map").Box(4, 0.3f, false, -0.3f).Off();

		// Spawners: four kinds of enemy per level, turning with chapter and level so every kind appears.
		int[] kinds = { (3 * z + g) % 15, (3 * z + g + 4) % 15, (3 * z + g + 8) % 15, (3 * z + g + 12) % 15 };
		for (int i = 0; i < 4; i++)
		{
			GameObject sp = Go("EnemyCreate" + i, world).At(15 + 20 * i, 0);
			sp.AddComponent<EnemyCreate>().Set("initPos", (EnemyCreate.InitPos)(i % 3), "enemyNum", tutorial ? 1 : 3, "dis", 12f,
				"offsetPos", new Vector3(4, 0, 0), "enemyOffset", new Vector3(1, 0, 0), "kind_id", new[] { kinds[i], kinds[(i + 1) % 4], kinds[i] },
				"refreshCount", tutorial ? 1 : 5, "refreshTime", 3f, "effect", Go("effect", sp.transform));
		}
		GameObject guard = Place(enemies[kinds[0]], world, 95, false);
		Go("EnemyCreateDeath", world).At(95, 0).AddComponent<EnemyCreate>().Set("initType", EnemyCreate.InitType.DeathType, "enemyNum", 2,
			"offsetPos", new Vector3(3, 0, 0), "kind_id", new[] { kinds[1], kinds[2] }, "enemy", guard, "refreshTime", 2f,
			"effect", Go("effect", world));

		// The objective: chests (type 1) and wanted monsters (type 3) are wanted enemies; type 4 has a goal.
		if (data.type == 1 || data.type == 3)
			for (int i = 0; i < data.mubiao; i++) Place(enemies[data.type == 1 ? 13 : 4], world, 30 + 25 * i, true);
		if (data.type == 4) lc.endPoint = Go("endPoint", world).At(140, 0).transform;
		if (data.type == 5 || tutorial)
		{
			lc.bossPoint = Go("bossPoint", world).At(110, 0).transform;
			GameObject boss = Prefabs.Boss(g == 11, world, new Vector3(118, 0, 0));
			if (tutorial) lc.bossTeach = boss.GetComponent<BossBase>();
		}

		// Camera zones, a checkpoint, a block to break.
		Go("CameraMoveToTarget", world).At(45, 1).Box(1, 4, true).AddComponent<CameraMoveToTarget>().targetPoint = Go("view", world).At(52, 3).transform;
		Go("CameraStop", world).At(80, 1).Box(1, 4, true).AddComponent<CameraStop>().type = StopType.MoveTarget;
		Go("NewLifePoint", world).At(50, 1).Box(1, 4, true).AddComponent<NewLifePoint>();
		Go("block", world).Tag(null, "Block").At(28, 0.5f).Box(1, 1, false).AddComponent<BlockBase>();
		Decorations(world);
		if (tutorial) Tutorial(world);
		root.gameObject.SetActive(true);
	}

	// A copy of an enemy template standing in the level (wanted: counts for the objective).
	static GameObject Place(GameObject template, Transform parent, float x, bool wanted)
	{
		var e = ((GameObject)Object.Instantiate(template, parent)).GetComponent<EnemySmall>();
		e.transform.position = new Vector3(x, e.flyFloor == EnemySmall.FlyFloor.Fly ? 3 : 0, 0);
		e.isWanted = wanted;
		return e.gameObject;
	}

	static GameObject BossBullet(Transform holder) => Go("bossBullet", holder).Box(0.4f, 0.4f, true).AddComponent<global::BossBullet>().gameObject;

	// Level dressing with its scripts: Flip, RotateObject, UVScroll, UVAnimation, EnemyChain, Delay,
	// OBRELINBurnoutExample, MyCommon.
	static void Decorations(Transform world)
	{
		Go("bird", world).At(10, 6).AddComponent<Flip>().Set("offset", 4f, "duration", 2f);
		Go("fan", world).At(12, 4).AddComponent<RotateObject>().Set("angle", 90f, "rotateAxis", Vector3.forward, "delay", 1f);
		GameObject river = Go("river", world).At(60, -0.4f);
		river.AddComponent<MeshRenderer>().sharedMaterials = new[] { Art.Mat(), Art.Mat() };
		river.AddComponent<UVScroll>().xspeed = 0.5f;
		GameObject fire = Go("torch", world).At(35, 1);
		fire.AddComponent<MeshRenderer>().sharedMaterial = Art.Mat();
		fire.AddComponent<UVAnimation>().Set("_uvTieX", 4, "_uvTieY", 2);
		GameObject chain = Go("chain", world).At(65, 6);
		chain.AddComponent<LineRenderer>();
		Go("end", chain.transform).At(0, -3);
		chain.AddComponent<EnemyChain>();
		Go("sign", world).At(5, 2).AddComponent<Delay>().delayTime = 1.5f;
		GameObject turret = Go("turret", world).At(90, 1);
		for (int i = 0; i < 2; i++) Go("part" + i, turret.transform).AddComponent<MeshRenderer>().sharedMaterial = Art.Mat();
		turret.AddComponent<OBRELINBurnoutExample>();
		Go("MyCommon", world).AddComponent<MyCommon>().middileMap = Objs("map", world, 2);
	}

	// The tutorial's triggers: a gun and a knife to pick up, gift-pack stops (EnemyStudyFlush,
	// GuideShowControl), and the hero swap (ChangePlayer) before the last stop, whose missile pack ends it.
	static void Tutorial(Transform world)
	{
		GameObject gun = Go("PropItemGun", world).At(8, 1).Box(1, 2, true);
		gun.AddComponent<PropItemGun>().Set("gunID", 5, "obj", Objs("gun", gun.transform, 2, false));
		GameObject knife = Go("PropItemLJ", world).At(18, 1).Box(1, 2, true);
		knife.AddComponent<PropItemLJ>().Set("ljID", 1, "showLJIndex", 1, "obj", Objs("knife", knife.transform, 3, false));
		Go("EnemyStudyFlush0", world).At(25, 1).Box(1, 4, true).AddComponent<EnemyStudyFlush>().talkID = 0;
		Go("GuideShowControl", world).At(40, 1).Box(1, 4, true).AddComponent<GuideShowControl>();
		Go("EnemyStudyFlush4", world).At(60, 1).Box(1, 4, true).AddComponent<EnemyStudyFlush>().talkID = 4;
		// The stand-in hero waits within 3 of the swap trigger (at guideProgress 9 nobody can walk).
		GameObject hero = (GameObject)Object.Instantiate(FrameworkInit.Instance.player[1], world);
		hero.transform.position = new Vector3(52.5f, 0.05f, 0);
		Go("ChangePlayer", world).At(50, 1).Box(1, 4, true).AddComponent<ChangePlayer>().Set("targetPoint", Go("view", world).At(52, 2).transform,
			"id", 5, "guideID", 8, "player", hero);
	}
}
