// The level dressing, the sound manager and the test scripts, in the scenes host/ places them.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class DecorationTests
{
	/// <summary>
	/// Looks up the first live component of type T on an object with exactly this name. First
	/// throws if nothing matches, so a renamed scene object fails the test here rather than as a
	/// null reference later.
	/// </summary>
	static T One<T>(string name) where T : Component => Engine.All<T>().First(c => c.name == name);

	/// <summary>
	/// Makes a bare GameObject carrying a Toggle that is already on, so the GameData setters can be
	/// handed an on state without the settings UI.
	/// </summary>
	static Toggle On(string name)
	{
		var t = new GameObject(name).AddComponent<Toggle>();
		t.isOn = true;
		return t;
	}

	/// <summary>
	/// Loads the scene directly and steps one frame so its objects are in place before a test reads
	/// them; the tests from TestPlayerTargetsTheNearestEnemyInView onward start here.
	/// </summary>
	static void TestScene()
	{
		Harness.Boot();
		SceneManager.LoadScene("TestScene");
		Engine.Step(1);
	}

	/// <summary>
	/// The RotateObject test shows that 9 frames add 18 degrees at 90 degrees a second, so each
	/// Engine.Step frame is 1/45 s and 45 frames are one second. The bird has a 90-frame leg out
	/// and a 90-frame leg back. The turn flips the sign of localScale.x. The last step is 47
	/// frames, not 45, so that at 182 frames the bird is just past its second turn.
	/// </summary>
	[Fact]
	public void FlipWalksOutAndBackFacingItsWay()
	{
		Harness.Boot();
		Harness.Level(0, 1, 1);
		Transform bird = One<Flip>("bird").transform;
		Assert.Equal(10f, bird.position.x, 1);
		Engine.Step(45);                                  // halfway out, facing +1
		Assert.InRange(bird.position.x, 7.5f, 8.5f);
		Assert.Equal(1f, bird.localScale.x);
		Engine.Step(45);                                  // at 10 - offset, turns round
		Engine.Step(45);
		Assert.Equal(-1f, bird.localScale.x);
		Assert.InRange(bird.position.x, 7.5f, 8.5f);
		Engine.Step(47);                                  // back at the start, out again
		Assert.Equal(1f, bird.localScale.x);
		Assert.InRange(bird.position.x, 9.8f, 10f);
	}

	[Fact]
	public void RotateObjectSpinsOnlyAfterItsDelay()
	{
		Harness.Boot();
		Harness.Level(0, 1, 40);
		Transform fan = One<RotateObject>("fan").transform;
		Assert.Equal(0f, fan.eulerAngles.z, 2);
		Engine.Step(50);                                  // past 1 s: 90 degrees a second about z
		float a = fan.eulerAngles.z;
		// After 50 frames (about 1.11 s) the spin has run only briefly, so the angle is above 2
		// degrees but still well short of a full second's 90. That also means a value below 360,
		// so the wrap of eulerAngles cannot interfere.
		Assert.InRange(a, 2f, 90f);
		Engine.Step(9);
		// 9 frames x 1/45 s = 0.2 s, and 0.2 s x 90 degrees a second = 18 degrees.
		Assert.Equal(a + 18f, fan.eulerAngles.z, 1);
		Assert.Equal(0f, fan.eulerAngles.x, 2);
	}

	[Fact]
	public void DelayHidesThenShowsAgainWhileInactive()
	{
		Harness.Boot();
		Harness.Level(0, 1, 5);
		GameObject sign = One<Delay>("sign").gameObject;
		Assert.False(sign.activeSelf);
		// The test relies on the scheduled call running even though the object stays inactive
		// until it fires.
		Engine.Step(55);                                  // 1.5 s: the Invoke fires on the inactive object
		Assert.False(sign.activeSelf);
		Engine.Step(15);
		Assert.True(sign.activeSelf);
		Engine.Step(10);
		Assert.True(sign.activeSelf);                     // Start does not run again
	}

	// UVScroll, UVAnimation (from its own start, so a torch lit late plays too) and the burn-out pulse
	// write their values into the renderers' materials.
	[Fact]
	public void MaterialScriptsWriteOffsetsFramesAndFloats()
	{
		Harness.Boot();
		Harness.Level(0, 1, 2);
		Renderer river = One<UVScroll>("river").GetComponent<Renderer>();
		Renderer torch = One<UVAnimation>("torch").GetComponent<Renderer>();
		// Reads the private start time by reflection, so the expected frame is measured from the
		// torch's own start and not from level load.
		float t0 = (float)Harness.Get(torch.GetComponent<UVAnimation>(), "_startTime");
		MeshRenderer[] parts = One<OBRELINBurnoutExample>("turret").GetComponentsInChildren<MeshRenderer>();
		int burnOut = Shader.PropertyToID("_BurnOut");
		float x0 = river.materials[1].mainTextureOffset.x;
		Engine.Step(10);
		// Only the second material scrolls, at 0.5 texture units a second on x; after 10 frames
		// the offset has grown by 10 x deltaTime x 0.5.
		Assert.Equal(x0 + 10 * Time.deltaTime * 0.5f, river.materials[1].mainTextureOffset.x, 4);
		Assert.Equal(Vector2.zero, river.materials[0].mainTextureOffset);
		for (int f = 0; f < 30; f += 3)
		{
			// The frame advances 10 times a second and is capped at index 7, which is the last
			// cell of a 4 by 2 grid.
			int i = Math.Min((int)((Time.timeSinceLevelLoad - t0) * 10), 7);   // played once: the last frame stays
			// Worked example: i = 2 gives (0.5, 0.5), top row; i = 5 gives (0.25, 0.5 - 1 x 0.5) =
			// (0.25, 0), bottom row.
			Assert.Equal(new Vector2(i % 4 * 0.25f, 0.5f - i / 4 * 0.5f), torch.material.GetTextureOffset("_MainTex"));
			Assert.Equal(new Vector2(0.25f, 0.5f), torch.material.GetTextureScale("_MainTex"));
			foreach (MeshRenderer p in parts)
				Assert.Equal(Mathf.Lerp(0f, 2f, Mathf.Sin(Time.time) / 2f), p.material.GetFloat(burnOut), 4);
			Engine.Step(3);
		}
		Engine.Step(150);                                 // the sine is below 0
		// A negative t is clamped to 0 by Lerp, which is why an exact 0 is expected here.
		Assert.All(parts, p => Assert.Equal(0f, p.material.GetFloat(burnOut)));
		UVAnimation late = new GameObject("late torch").AddComponent<UVAnimation>();
		(late._uvTieX, late._uvTieY) = (4, 2);
		late.gameObject.AddComponent<MeshRenderer>().sharedMaterial = torch.sharedMaterial;
		Engine.Step(1);
		// Frame index 0 maps to (0 % 4 x 0.25, 0.5 - 0) = (0, 0.5), the top-left cell.
		Assert.Equal(new Vector2(0, 0.5f), late.GetComponent<Renderer>().material.GetTextureOffset("_MainTex"));
	}

	// EnemyChain draws the line to its child while the game runs; PlatformType shows the children of its type.
	[Fact]
	public void ChainFollowsItsChildAndPlatformShowsItsParts()
	{
		Harness.Boot();
		Harness.Level(0, 1, 2);
		LineRenderer line = One<EnemyChain>("chain").GetComponent<LineRenderer>();
		Transform end = line.transform.GetChild(0);
		Assert.Equal(line.transform.position, line.GetPosition(0));
		Assert.Equal(end.position, line.GetPosition(1));
		// While paused the chain stops redrawing, so moving the child leaves point 1 stale; after
		// unpausing, one frame is enough for the line to catch up.
		LevelControl.isPause = true;
		end.position += Vector3.right;
		Engine.Step(1);
		Assert.NotEqual(end.position, line.GetPosition(1));
		LevelControl.isPause = false;
		Engine.Step(1);
		Assert.Equal(end.position, line.GetPosition(1));
		Transform plat = One<PlatformType>("platform").transform;
		// Checks that both of the first two children of the platform are active.
		Assert.True(plat.GetChild(0).gameObject.activeSelf && plat.GetChild(1).gameObject.activeSelf);
	}

	// Music: the track follows the scene and the music toggle; sounds take free sources, guns their own.
	[Fact]
	public void MusicFollowsSceneAndTogglesAndSoundsUseFreeSources()
	{
		Harness.Boot();
		Music music = Music.Instance();
		AudioSource src = music.MusicSource;
		Assert.False(src.isPlaying);                      // a first start has music and sounds off
		// GameData.setYinyue reads the toggle's state, and an on toggle stores 1.
		GameData.setYinyue(On("yinyue"));                 // the settings toggles, switched on
		Assert.Equal(1, GameData.yinyue);
		Harness.Level(0, 1, 3);
		// Entering level 0_1 selects zhang1Music and plays it on a loop.
		Assert.Same(music.zhang1Music, src.clip);
		Assert.True(src.isPlaying && src.loop);
		GameHUD hud = GameHUD.Instance;
		hud.yinyue.isOn = false;
		// GameHUD.setYinyue reads hud.yinyue.isOn: off stops the source, and on restarts the same
		// clip rather than a new one.
		hud.setYinyue();
		Assert.False(src.isPlaying);
		hud.yinyue.isOn = true;
		hud.setYinyue();
		Assert.Same(music.zhang1Music, src.clip);
		Assert.True(src.isPlaying);
		LoadLevel.loadLevel("LobbyHUD");
		Engine.Step(3);
		Assert.Same(music.lobbyMusic, src.clip);
		Assert.True(src.isPlaying);

		SoundRes ss = music.ss;
		// Private fields read by reflection: the dedicated gun source and the list of shared
		// sources.
		AudioSource gun = (AudioSource)Harness.Get(ss, "gunSoundSource");
		var sources = (System.Collections.Generic.List<AudioSource>)Harness.Get(ss, "SoundSourceList");
		Func<AudioSource[]> playing = () => sources.Where(s => s.isPlaying).ToArray();
		music.playSound("Victory");
		Assert.Empty(playing());                          // sounds off
		GameData.setYinxiao(On("yinxiao"));
		for (int i = 0; i < 16; i++) music.playSound("Victory");
		// At most 15 shared sources play at once, and a request with none free is dropped.
		Assert.Equal(15, playing().Length);               // the 16th finds no free source
		Assert.All(playing(), s => Assert.Same(music.Victory, s.clip));
		// These clips last no more than one frame here, so one step frees every source.
		Engine.Step(1);                                   // the clips end: free again
		Assert.Empty(playing());
		music.playOtherSound(SoundName.Reload);
		music.playKnifeSound();
		// The reload and knife sounds take free sources in the order they were requested.
		Assert.Equal(new[] { music.Reload, music.Melee }, playing().Select(s => s.clip));
		music.playGunIDSound(12);
		Assert.Same(music.Gun_Main14, gun.clip);
		Assert.True(gun.isPlaying);
		// Gun ID 12 plays Gun_Main14 on the gun's own source, which is not counted among the
		// shared sources, so the count stays 2.
		Assert.Equal(2, playing().Length);
	}

	[Fact]
	public void ReloadLogsWhenTheReloadStateEnds()
	{
		Harness.Boot();
		Harness.Level(0, 1, 90);                          // the player has landed
		// Debug output is captured by swapping Console.Error; the finally restores it so later
		// tests keep the real stream.
		Debug.logger.logEnabled = true;
		TextWriter err = Console.Error;
		var log = new StringWriter();
		Console.SetError(log);
		try
		{
			Input.SetKey(KeyCode.R, true);
			// The message is absent after 30 frames (about 0.67 s) and present after 60 (about
			// 1.33 s), so the reload state ends in between.
			Engine.Step(30);
			Assert.DoesNotContain("换弹夹完毕", log.ToString());
			Engine.Step(30);
			Assert.Contains("换弹夹完毕", log.ToString());
		}
		finally { Console.SetError(err); }
	}

	// TestPlayerController picks the nearest enemy in its view and paints it; enemyTest lists itself.
	[Fact]
	public void TestPlayerTargetsTheNearestEnemyInView()
	{
		TestScene();
		Renderer e0 = One<enemyTest>("Enemy0").GetComponent<Renderer>(), e1 = One<enemyTest>("Enemy1").GetComponent<Renderer>();
		var hero = Engine.All<TestPlayerController>()[0];
		// enemyList holds each enemy's transform, in scene order.
		Assert.Equal(new[] { e0.transform, e1.transform }, LevelControl.enemyList);
		Assert.Same(e0.transform, hero.target);
		// The current target is painted red and every other enemy stays white; losing the target
		// restores white.
		Assert.Equal(Color.red, e0.material.color);
		Assert.Equal(Color.white, e1.material.color);
		Input.SetAxis("Horizontal", -1);                  // turns round: nothing in view
		Engine.Step(1);
		Assert.False(hero.facingRight);
		Assert.Null(hero.target);
		Assert.Equal(Color.white, e0.material.color);
	}

	[Fact]
	public void WingPlanesFireAtTheEnemyInEachShootingType()
	{
		TestScene();
		// Unity's bool conversion drops destroyed bullets, and the activity check drops pooled
		// ones.
		Func<TestBullet[]> bullets = () => Engine.All<TestBullet>().Where(b => b && b.gameObject.activeInHierarchy).ToArray();
		// ToDictionary throws on a repeated key, so this also asserts one wing per shooting type.
		var wings = Engine.All<WingPlaneController>().ToDictionary(w => w.shootingType);
		Assert.Equal(6, bullets().Length);                // Normal and Homing: one ahead and one each side
		Assert.Equal(3, bullets().Count(b => (bool)Harness.Get(b, "isHoming")));
		Assert.All(wings[WingPlaneShootingType.Flame].particles, p => Assert.True(p.isPlaying));
		WingPlaneController laser = wings[WingPlaneShootingType.Laser];
		Assert.Equal(19f, laser.line.GetPosition(1).z, 2);  // stops at the wall's face
		Assert.Equal(laser.firePos.position, laser.line.GetPosition(0));
		Assert.True(laser.laserAnim.IsPlaying("Laser"));
		Engine.Step(22);
		Assert.Equal(6, bullets().Length);
		// 22 frames (about 0.49 s) stay under the 0.5 s fire rate; 24 frames (about 0.53 s) pass
		// it, adding a volley of 3 or more to the 6.
		Engine.Step(2);                                   // fireRate 0.5 s: the next volley
		Assert.InRange(bullets().Length, 9, 12);
		Input.SetAxis("Horizontal", -1);                  // no target: the flame stops, no more shots
		Engine.Step(2);
		Assert.All(wings[WingPlaneShootingType.Flame].particles, p => Assert.False(p.isPlaying));
		// All wings have turned with the hero to a yaw of 180 degrees.
		Assert.All(wings.Values, w => Assert.Equal(180f, w.transform.eulerAngles.y, 1));
	}

	// A homing bullet turns onto its target and is gone when it hits an enemy; a plain one flies straight
	// and is gone after 3 s.
	[Fact]
	public void TestBulletHomesOntoItsTarget()
	{
		TestScene();
		TestBullet[] all = Engine.All<TestBullet>().Where(b => b.gameObject.activeInHierarchy).ToArray();
		TestBullet homing = all.First(b => (bool)Harness.Get(b, "isHoming"));
		// The plain bullet fired straight ahead is the one with identity rotation.
		TestBullet plain = all.First(b => !(bool)Harness.Get(b, "isHoming") && b.transform.rotation == Quaternion.identity);
		Transform target = One<enemyTest>("Enemy0").transform;
		float d = Vector3.Distance(homing.transform.position, target.position);
		Engine.Step(5);
		Assert.True(Vector3.Distance(homing.transform.position, target.position) < d);
		Assert.True(Vector3.Angle(homing.transform.forward, target.position - homing.transform.position) < 30f);
		float x = plain.transform.position.x;
		Engine.Step(40);
		// A destroyed Unity object compares equal to null, which is how removal is checked.
		Assert.True(homing == null);
		Assert.Equal(x, plain.transform.position.x, 3);
		Assert.False(plain == null);
		Engine.Step(95);
		// The plain bullet is gone after 141 frames (about 3.13 s), but was still present at 46
		// frames.
		Assert.True(plain == null);
	}

	[Fact]
	public void IKControlHandsTheTargetsToTheAnimator()
	{
		TestScene();
		IKControl ik = Engine.All<IKControl>()[0];
		Animator an = ik.GetComponent<Animator>();
		Assert.Equal(ik.rightHandObj.position, an.GetIKPosition(AvatarIKGoal.RightHand));
		Assert.Equal(ik.leftHandObj.rotation, an.GetIKRotation(AvatarIKGoal.LeftHand));
		Assert.Equal(1f, an.GetIKPositionWeight(AvatarIKGoal.LeftHand));
		var look = new GameObject("other").AddComponent<LookAtObj>();
		look.rightHandObj = look.leftHandObj = look.lookObj = new GameObject("hand").transform;
		look.rightHandObj.position = new Vector3(7, 1, 0);
		// Swapping in new targets takes effect on the next frame's IK pass.
		ik.setLookAt(look);
		Engine.Step(1);
		Assert.Equal(new Vector3(7, 1, 0), an.GetIKPosition(AvatarIKGoal.RightHand));
		ik.ikActive = false;
		Engine.Step(1);
		// With ikActive off, the weights drop to 0, so the animator ignores the targets.
		Assert.Equal(0f, an.GetIKPositionWeight(AvatarIKGoal.RightHand));
		Assert.Equal(0f, an.GetIKRotationWeight(AvatarIKGoal.LeftHand));
	}

	[Fact]
	public void UIViewportFitsTheCameraBetweenItsMarkers()
	{
		TestScene();
		UIViewport vp = Engine.All<UIViewport>()[0];
		Camera cam = vp.GetComponent<Camera>();
		Vector3 tl = vp.sourceCamera.WorldToScreenPoint(vp.topLeft.position), br = vp.sourceCamera.WorldToScreenPoint(vp.bottomRight.position);
		// Screen points are normalised by 1280 x 720. x comes from the top-left marker and y from
		// the bottom-right, since screen y grows upward. Worked example: tl (128, 648) and br
		// (640, 360) give the rect (0.1, 0.5, 0.4, 0.4).
		Assert.Equal(new Rect(tl.x / 1280, br.y / 720, (br.x - tl.x) / 1280, (tl.y - br.y) / 720), cam.rect);
		// The orthographic size scales with the rect's height, so the world keeps its scale inside
		// the smaller viewport.
		Assert.Equal(vp.fullSize * cam.rect.height, cam.orthographicSize, 4);
		Assert.True(cam.enabled);
		vp.topLeft.gameObject.SetActive(false);
		Engine.Step(1);
		// A missing or inactive marker switches the camera off instead of fitting it.
		Assert.False(cam.enabled);
		vp.topLeft.gameObject.SetActive(true);
		vp.bottomRight.position += new Vector3(1, -1, 0);
		Engine.Step(1);
		Assert.True(cam.enabled);
		// Moving the bottom-right marker right and down widens the rect.
		Assert.True(cam.rect.width > (br.x - tl.x) / 1280);
	}
}
