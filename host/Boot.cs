// The boot scene (FrameworkInit with the prefabs it hands out and the managers kept beside it), the
// scene registry, and the scene for the test scripts.
using System.Text.RegularExpressions;
using UnityEngine;
using static B;

public static class Boot
{
	public const int Skins = 3, Knives = 3;
	// Coins' solid cores: they rest on the ground, and the hero and enemies pass through them.
	public const string CoinLayer = "Ignore Raycast";
	// Prefabs that live as long as the game (the boot scene's assets).
	public static Transform prefabs;

	// Registers the scene builders, builds the boot scene and runs its first frame, at whose end
	// FrameworkInit's request for "LobbyHUD" is carried out.
	public static void Start()
	{
		Engine.RegisterScene("LobbyHUD", Screens.Lobby);
		Engine.RegisterScene("MapHUD", Screens.Map);
		Engine.RegisterScene("Game_HUD", Screens.GameHud);
		Engine.RegisterScene("TestScene", TestScene);
		Engine.SceneResolver = name =>
		{
			Match m = Regex.Match(name, @"^Level([0-3])_(\d|1[01])$");
			if (!m.Success) return null;
			int z = int.Parse(m.Groups[1].Value), g = int.Parse(m.Groups[2].Value);
			return () => Level.Build(z, g);
		};
		// The project's collision matrix.
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer(CoinLayer), LayerMask.NameToLayer("Player"));
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer(CoinLayer), LayerMask.NameToLayer("Enemy"));
		Build();
		Engine.Step(1);
	}

	static void Build()
	{
		prefabs = Root("Prefabs", true);
		Transform root = Root("FrameworkInit");
		var players = new GameObject[Skins];
		for (int s = 0; s < Skins; s++) players[s] = Prefabs.Player(prefabs, s);
		GameObject cam = Go("GameCamera", prefabs, typeof(Camera)).Tag("MainCamera").At(0, 2, -10);
		cam.GetComponent<Camera>().orthographic = true;
		cam.GetComponent<Camera>().orthographicSize = 6;
		root.gameObject.AddComponent<FrameworkInit>().Set("gameCamera", cam, "gameWorldCanvas", Go("GameWorldCanvas", prefabs, typeof(Canvas)),
			"player", players, "liaoJi", new[] { Go("liaoJi0", prefabs) },
			"hitNum1", Prefabs.HitNum("hitNum1", prefabs), "hitNum2", Prefabs.HitNum("hitNum2", prefabs),
			"hitBaoji", Prefabs.HitNum("hitBaoji", prefabs), "hitBisha", Prefabs.HitNum("hitBisha", prefabs));
		Add<GameData>("GameData", root).Set("tips", Prefabs.Tips("tips", prefabs), "texingTips", Prefabs.Tips("texingTips", prefabs));
		Add<GameBean>("GameBean", root);
		var music = Add<Music>("Music", root);
		music.Set("ss", Add<SoundRes>("SoundRes", music.transform), "MusicSource", music.gameObject.AddComponent<AudioSource>()).Fill();
		Add<SdkControl>("SdkControl", root);
		Add<TalkingDataControl>("TalkingDataControl", root);
		root.gameObject.SetActive(true);
	}

	// The test scripts' scene: a TestPlayerController ("Player") with four WingPlaneControllers, one per
	// shooting type, two enemies ahead of it (+z), an obstacle wall, an IK model and a viewport camera.
	static void TestScene()
	{
		Transform root = Root("TestScene");
		GameObject main = Go("Main Camera", root, typeof(Camera)).Tag("MainCamera").At(0, 2, -10);
		main.GetComponent<Camera>().orthographic = true;
		main.GetComponent<Camera>().orthographicSize = 6;
		GameObject hero = Go("TestPlayer", root).Tag("Player", "Player");
		hero.AddComponent<TestPlayerController>().Set("speed", 3f, "detectRadius", 12f, "viewAngle", 90f,
			"enemyMask", (LayerMask)(1 << LayerMask.NameToLayer("Enemy")));
		for (int i = 0; i < 2; i++)
		{
			GameObject e = Go("Enemy" + i, root).Tag("Enemy", "Enemy").Box(1, 2, true, 1).At(i * 2 - 1, 0, 6 + i * 3);
			e.AddComponent<MeshRenderer>().sharedMaterial = Art.Mat();
			e.AddComponent<enemyTest>();
		}
		Go("Wall", root).Tag(null, "Obstacle").Box(10, 10, false).At(0, 0, 20);
		Transform tpl = Go("templates", root).Off().transform;
		GameObject bullet = Go("TestBullet", tpl).Box(0.3f, 0.3f, true);
		bullet.AddComponent<Rigidbody>().isKinematic = true;
		bullet.AddComponent<TestBullet>().speed = 8;
		for (int k = 0; k < 4; k++)
		{
			GameObject wing = Go("Wing" + (WingPlaneShootingType)k, root).At(k - 1.5f, 3);
			Anim.Legacy(wing, "WingAttack", "WingIdle");
			GameObject laser = Go("laser", wing.transform);
			Anim.Legacy(laser, "Laser");
			wing.AddComponent<WingPlaneController>().Set("moveSpeed", 5f, "bullet", bullet, "shootingType", (WingPlaneShootingType)k,
				"targetPos", Go("wingPoint" + k, hero.transform).At(k - 1.5f, 3).transform, "fireRate", 0.5f,
				"firePos", Go("firePos", wing.transform).transform, "extraBullet", 1, "angle", 10f,
				"particles", Many<ParticleSystem>("flame", wing.transform, 2), "range", 30f,
				"laserAnim", laser.GetComponent<Animation>(), "line", laser.AddComponent<LineRenderer>());
		}
		GameObject look = Go("LookAt", root).At(2, 2, 2);
		var targets = look.AddComponent<LookAtObj>().Set("rightHandObj", Go("rightHand", look.transform).At(0.5f, 0).transform,
			"leftHandObj", Go("leftHand", look.transform).At(-0.5f, 0).transform, "lookObj", Go("look", look.transform).At(0, 1).transform);
		GameObject ik = Go("IKModel", root, typeof(Animator)).At(2, 0, 2);
		ik.GetComponent<Animator>().runtimeAnimatorController = Anim.IK();
		ik.AddComponent<IKControl>().Set("ikActive", true, "lobj", targets,
			"rightHandObj", targets.rightHandObj, "leftHandObj", targets.leftHandObj, "lookObj", targets.lookObj);
		Go("ViewportCamera", root, typeof(Camera)).AddComponent<UIViewport>().Set("sourceCamera", main.GetComponent<Camera>(),
			"topLeft", Go("topLeft", root).At(-3, 4).transform, "bottomRight", Go("bottomRight", root).At(3, 0).transform, "fullSize", 6f);
		root.gameObject.SetActive(true);
	}
}
