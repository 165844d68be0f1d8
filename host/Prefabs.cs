// Prefabs: templates that the game instantiates or pools. A template is an active object under an
// asleep holder, so it never runs itself and its copies come out awake.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;
using static B;

/// <summary>
/// Builds the templates that the game clones or pools: the hero for each skin with its guns sorted
/// into gun_action groups, the small enemies by number with the attack parts each id needs, the two
/// bosses, and the SpawnPools for effects and player bullets. Components get their fields by name
/// through Set, so a renamed field in a receiving script throws MissingFieldException while the
/// template is built. Parts that show only on demand (effects, hit boxes, guns, canvases) start
/// inactive, and shot or bomb templates sit under an inactive "templates" child so they never run
/// themselves. The gun table from GameRunSetting sizes and fills the per-group gun arrays.
/// </summary>
static class Prefabs
{
	// GameRunSetting.gunReadyData: gun id -> (gun_action group, index in the group).
	static readonly int[][] gunSlot = GameRunSetting.gunReadyData;

	// The hero of skin `skin` (player comp, CharacterController, Animator, guns by gun_action group).
	public static GameObject Player(Transform holder, int skin)
	{
		GameObject root = Go("Player" + skin, holder).Tag("Player", "Player");
		// Turned to the right, as moveState starts.
		root.transform.rotation = Quaternion.Euler(0, 90, 0);
		var cc = root.AddComponent<CharacterController>();
		// Height 2 centred at y=1 puts the capsule's bottom at the root's origin (1 - 2/2 = 0), so
		// the hero stands on the point it is placed at.
		cc.height = 2f;
		cc.radius = 0.4f;
		cc.center = new Vector3(0, 1, 0);
		var animator = root.AddComponent<Animator>();
		var p = root.AddComponent<player>();
		Transform t = root.transform;
		var model = Add<SkinnedMeshRenderer>("model", t);
		model.sharedMaterials = new[] { Art.Mat() };
		GameObject canvas = Go("canvas", t, typeof(Canvas)).At(0, 2.4f);
		var reload = Add<Image>("reload", canvas.transform);
		canvas.SetActive(false);
		// Five groups, matching the five controllers Anim.PlayerControllers returns, so a group
		// index also picks its animator controller.
		var groups = new GunAction4Index[5];
		for (int g = 0; g < 5; g++)
		{
			groups[g] = Add<GunAction4Index>("gun_action" + g, t);
			groups[g].fireLookAt = Go("fireLookAt", groups[g].transform).At(0, 1.3f, 0.5f).transform;
			int n = 0;
			// Counts the gun ids whose group is g: if three table rows have s[0] == 2, group 2's
			// allGun gets length 3.
			foreach (int[] s in gunSlot) if (s[0] == g) n++;
			groups[g].allGun = new GameObject[n];
			groups[g].gameObject.SetActive(false);
		}
		// Each gun lands at its slot index in its group, so the table must give a group's guns
		// distinct indices 0..n-1, or the write goes out of range or leaves an entry null.
		for (int id = 0; id < gunSlot.Length; id++) groups[gunSlot[id][0]].allGun[gunSlot[id][1]] = Gun(id, groups[gunSlot[id][0]].transform);
		// One count sizes both allKnifeEff and allKnifeObj, so the two arrays line up by knife
		// index.
		int knives = Boot.Knives;
		// Each call builds a fresh controller array, so skins do not share controllers; the
		// grenade template goes under the holder, not under the hero.
		p.Set("playerCentre", Go("centre", t).At(0, 1).transform, "moveSplitBox", new Vector3(3, 2, 2),
			"canvas", canvas.GetComponent<Canvas>(), "reload", reload, "animator", animator,
			"runtimeAnimator", Anim.PlayerControllers(), "gun_action", groups, "playerAxisObj", Go("axis", t).transform,
			"skinMR", model, "playerTexture", Art.Tex(), "playerFireTexture", Art.Tex(),
			"p3jumpEff", Add<ParticleSystem>("p3jumpEff", t), "petPoint", new[] { Go("petPoint", t).At(-1, 2) },
			"controller", cc, "allEff", Objs("eff", t, 10, false), "allKnifeEff", Objs("knifeEff", t, knives, false),
			"allKnifeObj", Objs("knife", t, knives, false), "throwGrenades", Grenade(holder));
		return root;
	}

	// One gun: BulletMaker with its fire point; 12 and 14 spray a flame, 15 fires laser bullets.
	static GameObject Gun(int id, Transform group)
	{
		GameObject g = Go("gun" + id, group).At(0, 1.2f, 0.3f);
		var bm = g.AddComponent<BulletMaker>();
		GameObject fp = Go("firePoint", g.transform).At(0, 0, 0.8f);
		bm.Set("gunID", id, "firePoint", fp, "bulletPos", Go("bulletPos", g.transform).transform, "newGunFire", new List<GameObject>());
		// Flame guns: a trigger 3 deep centred 1.5 ahead of the fire point covers 0..3 units in
		// front of it, and it starts off.
		if (id == 12 || id == 14)
		{
			GameObject flame = Go("bullet_Fire", fp.transform).Box(1, 1, true, 0, 3).At(0, 0, 1.5f).Off();
			bm.Set("fireGun", Add<ParticleSystem>("fireGun", g.transform), "bullet_f", flame.AddComponent<bullet_Fire>());
		}
		else bm.Set("gunFire", Add<ParticleSystem>("gunFire", fp.transform), "gunType", id == 15 ? BulletType.laser : BulletType.normal);
		// Guns stay inactive until one is chosen.
		g.SetActive(false);
		return g;
	}

	static Throw_Grenades Grenade(Transform holder) => Go("Throw_Grenades", holder).Box(0.3f, 0.3f, true).AddComponent<Throw_Grenades>();

	// A prefab with Text + HitNumControl (damage numbers).
	public static GameObject HitNum(string name, Transform holder) => Go(name, holder, typeof(Text), typeof(HitNumControl));

	// A tip prefab: child 0 holds the Text.
	public static GameObject Tips(string name, Transform holder)
	{
		GameObject tip = Go(name, holder, typeof(Image));
		// The Text must stay the first child of the tip.
		Go("text", tip.transform, typeof(Text));
		return tip;
	}

	// How far the melee swing of ProgressAttack_0's enemies reaches (their attackDis).
	static readonly Dictionary<int, float> reach = new Dictionary<int, float> { { 1002, 6 }, { 1004, 1.2f }, { 1005, 1.5f }, { 1009, 5 }, { 1014, 0.5f } };

	// Small enemy n (enemyNumber n, id 1001+n), as EnemySmall reads it: child 0 "centre", child 1 the
	// mesh, a world canvas with "Wanted" and "HP" (Slider, child 0 the fill), and per id its attack parts.
	public static GameObject Enemy(int n, Transform holder)
	{
		// n runs 0..14, so ids run 1001..1015; n=6 gives 1007, the only flier.
		int id = 1001 + n;
		bool fly = id == 1007;
		// Solid 1 wide, 2 high and 1 deep, centred 1 up, so it spans y 0..2 above the root.
		GameObject root = Go("Enemy_" + id, holder).Tag("Enemy", "Enemy").Box(1, 2, false, 1, 1);
		root.AddComponent<Rigidbody>().isKinematic = fly; // a flier keeps its height
		if (id == 1006) root.AddComponent<MeshRenderer>().sharedMaterial = Art.Mat();
		// The flier gets extra Run and Attack clips besides the common five.
		Anim.Legacy(root, fly ? new[] { "Run", "Attack", "idle", "move", "hit", "die", "attack01" } : new[] { "idle", "move", "hit", "die", "attack01" });
		Transform t = root.transform;
		Go("centre", t).At(0, 1);
		// Mesh name padded to two digits: n=3 gives "Enemy_04", n=11 gives "Enemy_12". Creating it
		// after "centre" keeps it child 1.
		Add<SkinnedMeshRenderer>(fly ? "Enemy_yinyinglong" : (n + 1 > 9 ? "Enemy_" : "Enemy_0") + (n + 1), t).sharedMaterial = Art.Mat();
		GameObject canvas = Go("canvas", t, typeof(Canvas)).At(0, 2.5f);
		Go("Wanted", canvas.transform, typeof(Image)).Off();
		GameObject hp = Go("HP", canvas.transform, typeof(Slider));
		Go("Fill", hp.transform, typeof(Image));
		Transform tpl = Go("templates", t).Off().transform;
		// SpecialFly3 goes in the EnemySmall slot for the flier; all later Set calls go through
		// the same fields.
		EnemySmall e = fly ? root.AddComponent<SpecialFly3>() : root.AddComponent<EnemySmall>();
		e.Set("centre", t.Find("centre"), "enemyNumber", n, "id", id, "flyFloor", fly ? EnemySmall.FlyFloor.Fly : EnemySmall.FlyFloor.Floor,
			"isDestruction", id == 1006, "isRigidity", true, "patrolRange", 3f, "anim", root.GetComponent<Animation>(), "canvas", canvas,
			"ExplodeEffects", Go("ExplodeEffects", t).Off(), "attackEffect", Go("attackEffect", t).At(0, 1, 1).Off(),
			"HitEffects", Objs("hitEffect", t, 5, false));
		// Melee swings hurt through their shown attackEffect, a box reaching attackDis ahead.
		if (reach.TryGetValue(id, out float r))
			((GameObject)Get(e, "attackEffect")).Box(1, 2, true, 1, r).At(0, 0, r / 2).AddComponent<EnemyAtkBox>().enemy = e;
		// Body-contact hit boxes: only 1003's keeps hurting over time, and only 1006's starts
		// active.
		if (id == 1003 || id == 1005 || id == 1006 || id == 1010)
		{
			GameObject box = Go("AtkBox", t).Box(1.5f, 2, true, 1).At(0, 0, 0.8f);
			box.AddComponent<EnemyAtkBox>().Set("enemy", e, "isContinueAtk", id == 1003, "continueTime", 1f);
			if (id != 1006) box.SetActive(false);
		}
		if (id == 1010) e.Set("attackEffect2", Go("attackEffect2", t).Off());
		// The claw collider starts disabled, and clawBox hands it to the enemy script to switch
		// on.
		if (id == 1004)
		{
			GameObject claw = Go("Claw", t).Box(1, 1, true, 1).At(0, 0, 0.8f);
			claw.AddComponent<EnemyClaw>();
			BoxCollider cb = claw.GetComponent<BoxCollider>();
			cb.enabled = false;
			e.Set("clawBox", cb);
		}
		// Shooters: "Bullet" marks the muzzle, and the shot template under "templates" flies at
		// speed 8.
		if (id == 1001 || id == 1008)
		{
			Go("Bullet", t).At(0, 1.064f, 1.811f);
			if (id == 1001) Go("Enmey_01@effects_attack", t).Off();
			GameObject b = Go("bullet", tpl).Box(0.4f, 0.4f, true);
			b.AddComponent<EnemyAtkBox>().Set("enemy", e);
			b.AddComponent<TestBullet>().speed = 8;
			e.Set("bullet", b);
		}
		if (id == 1011)
		{
			// This bullet is an inactive child with a non-kinematic Rigidbody, not a template
			// under "templates".
			GameObject b = Go("bullet", t).Box(0.4f, 0.4f, true).Off();
			b.AddComponent<Rigidbody>();
			b.AddComponent<EnemyAtkBox>().Set("enemy", e, "BulletEffect1007", Go("bulletEffect", tpl));
			e.Set("bullet", b);
		}
		if (id == 1012)
		{
			// Tank parts: the muzzle effect, the dust and gather effects, and the shell with its
			// hit effect.
			GameObject gun = Go("gunTank_eff", t).At(0, 1.2f, 1.5f).Off();
			GameObject shell = Go("bulletTank", tpl).Box(0.5f, 0.5f, true);
			shell.AddComponent<EnemySmallBuffet>();
			e.Set("dustTank_eff", Go("dustTank_eff", t).Off(), "gatherTank_eff", Go("gatherTank_eff", t).Off(), "gunTank_eff", gun,
				"bulletTank", shell, "bulletTank_eff", Go("bulletTank_eff", tpl));
		}
		if (id == 1015)
		{
			GameObject b = Go("bullet", tpl).Box(0.5f, 0.5f, true);
			b.AddComponent<SmallBomb>();
			e.Set("bullet", b);
		}
		// The flier's bomb and its blast effect are handed to both the bomb and the enemy.
		if (fly)
		{
			GameObject bomb = Go("zhaDanFly", tpl).Box(0.5f, 0.5f, true);
			bomb.AddComponent<Rigidbody>();
			GameObject boom = Go("BulletEffect1007", tpl);
			bomb.AddComponent<EnemyAtkBox>().Set("enemy", e, "BulletEffect1007", boom);
			e.Set("zhaDanFly", bomb, "BulletEffect1007", boom);
		}
		return root;
	}

	// Boss1 (charger) or Boss3 (fire mage) placed at pos under parent: child 0 "centre", child 1 the mesh.
	public static GameObject Boss(bool three, Transform parent, Vector3 pos)
	{
		// Solid 2 wide, 3 high, centred 1.5 up, so it spans y 0..3.
		GameObject root = Go(three ? "Boss3" : "Boss1", parent).Tag("Enemy", "Enemy").Box(2, 3, false, 1.5f);
		root.transform.position = pos;
		// Yaw 270 faces -x, back toward the level start, since the hero is turned to +x.
		root.transform.rotation = Quaternion.Euler(0, 270, 0);
		root.AddComponent<Rigidbody>();
		root.AddComponent<AudioSource>();
		Anim.Legacy(root, three ? new[] { "attack01", "attack02", "attack03", "attack04", "idle", "die", "move" }
			: new[] { "attack01", "die", "move", "idle", "skill02_fall", "skill02_jump", "rage", "skill01_start", "skill01_cast" });
		Transform t = root.transform;
		Transform centre = Go("centre", t).At(0, 1.5f).transform;
		Add<SkinnedMeshRenderer>("model", t).sharedMaterial = Art.Mat();
		Transform tpl = Go("templates", t).Off().transform;
		BossBase b;
		// Boss3's attack objects: the big shot, the fireball and bomb templates, their spawn
		// parents and effects, all hidden until used.
		if (three)
		{
			GameObject big = Go("attack1_obj", t).At(0, 2.34f, 3.25f).Box(1, 1, true).Off();
			Go("fire", big.transform);
			GameObject bomb = Go("attack3_0_obj", t).At(0, 2, 1).Box(0.5f, 0.5f, true).Off();
			b = root.AddComponent<Boss3>().Set("attack1_obj", big, "attack1Effect", Go("attack1Effect", t).Off(),
				"fireBall", Go("fireBall", tpl).Box(0.5f, 0.5f, true), "attack2Parent", Go("attack2Parent", t).At(0, 2.5f, 1).transform,
				"attack3Effect", Go("attack3Effect", t).Off(), "attack3_0_obj", bomb.transform,
				"attack3_1_prefab", Go("attack3_1", tpl).Box(0.4f, 0.4f, true), "attack3_1_parent", Go("attack3_1_parent", t).transform,
				"attack4Effect", Go("attack4Effect", t).Off());
		}
		else
		{
			// Not stored in a field: the name lookup below finds it and atkBoss and gives each a
			// BossAtkBox; for Boss3 only attack1_obj matches. Its box is 6 deep centred 2 ahead,
			// reaching from 1 behind to 5 in front.
			Go("AtkBox", t).Box(2, 2, true, 1, 6).At(0, 0.82f, 2).Off();
			b = root.AddComponent<Boss1>().Set("atkBoss", Go("atkBoss", t).Box(2, 3, true, 1.5f).Off(),
				"attack1Effect", Go("attack1Effect", t).Off(), "jump1Effect", Go("jump1Effect", t).Off(),
				"jump2Effect", Go("jump2Effect", t).Off(), "chargeEffect", Go("chargeEffect", t).Off());
		}
		// Fields on BossBase that both bosses share.
		b.Set("centre", centre, "deathEffect", Go("deathEffect", t).Off(), "HitEffects", Objs("hitEffect", t, 5, false));
		// The swing, the charge and the shockwave hurt the hero by the boss's attack.
		foreach (string n in new[] { "AtkBox", "atkBoss", "attack1_obj" }) if (t.Find(n)) t.Find(n).gameObject.AddComponent<BossAtkBox>().boss = b;
		return root;
	}

	// The pool of objects EffManager spawns by name (its EFF_Name list), with the component each one needs.
	public static SpawnPool EffPool(EffManager em, Transform holder)
	{
		// The pool sits under EffManager and is stored in its spawnPool before any prefab is
		// added.
		var pool = em.spawnPool = Add<SpawnPool>("EffPool", em.transform);
		// The order of this private list sets the indices the EffManager constants are compared
		// with below.
		string[] names = (string[])Get(em, "EFF_Name");
		for (int i = 0; i < names.Length; i++)
		{
			// Only the money fly sits under a RectTransform holder, so Go gives it a RectTransform
			// and it is UI.
			GameObject fx = Go(names[i], i == EffManager.EFF_MoneyFly ? Go("ui", holder, typeof(RectTransform)).transform : holder);
			if (i == EffManager.EFF_Missile) fx.Box(0.5f, 0.5f, true).AddComponent<PlayerMissle>();
			else if (i == EffManager.EFF_Money)
			{
				// A trigger to be picked up, and a solid core on the coin layer that lands on the ground.
				fx.Box(0.5f, 0.5f, true).AddComponent<Rigidbody>().gameObject.AddComponent<money>();
				// The core's layer does not collide with Player or Enemy, so the coin rests on the
				// ground while its trigger handles pickup.
				Go("core", fx.transform).Tag(null, Boot.CoinLayer).Box(0.3f, 0.3f, false, 0, 0.3f);
			}
			else if (i >= EffManager.EFF_item_addHp && i <= EffManager.EFF_item_addMissileBox)
				fx.Box(0.8f, 0.8f, true).AddComponent<PropItems>().type = (PropType)(i - EffManager.EFF_item_addHp);
			else if (i == EffManager.EFF_MoneyFly) fx.AddComponent<Image>().gameObject.AddComponent<MoneyFly>();
			else if (i == EffManager.EFF_bullet_Box) fx.AddComponent<BulletBox>();
			else if (i == EffManager.EnemyStudyCreate)
				fx.Tag("Enemy", "Enemy").Box(1.5f, 2, false, 1).AddComponent<EnemyStudyCreate>().Set("centre", Go("centre", fx.transform).At(0, 1).transform,
					"enemyObj", new[] { Go("soldier", fx.transform), Go("tank", fx.transform) });
			// Prefabs join the pool in EFF_Name order.
			pool.prefabs.Add(fx.transform);
		}
		return pool;
	}

	// The pool of player bullets "bullet_0".."bullet_25" and "BulletBuff".
	public static SpawnPool BulletPool(Transform parent, Transform holder)
	{
		var pool = Add<SpawnPool>("BulletPool", parent);
		// Indices 0..25 give the names "bullet_0".."bullet_25"; each is a trigger 0.3 square and 1
		// deep.
		for (int i = 0; i < 26; i++) pool.prefabs.Add(Go("bullet_" + i, holder).Box(0.3f, 0.3f, true, 0, 1).AddComponent<Playerbullet>().transform);
		pool.prefabs.Add(Add<BulletBuff>("BulletBuff", holder).transform);
		return pool;
	}
}
