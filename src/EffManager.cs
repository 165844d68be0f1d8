/*
 * Spawns visual effects, coins, pickups, missiles, ammo boxes and enemy-spawn markers from one
 * SpawnPool by name, using the public int constants as indexes into EFF_Name. Plain effects from
 * addEff and addEff_dir are scheduled to despawn after lifeTime at the moment they are spawned, so
 * callers never return them. The other add methods leave the object alive and call its component's
 * init, so that object must later come back through remove. The static instance is set in Awake
 * and is null before it.
 */
using UnityEngine;

public class EffManager : MonoBehaviour
{
	private static EffManager instance;
	public PathologicalGames.SpawnPool spawnPool;
	private string[] EFF_Name = {"Sence_01@effects_grenade", 
		"Sence_01@Missile_explosion_VIP" , "Missile" , "Enmey_02@effects_hit" ,"money" ,
		"PropItem_addhp" , "PropItem_addBullet" , "PropItem_addGrenades" , "PropItem_addHpBox" ,
		"PropItem_addMissileBox" , "Justin_Gatlin@hit" , "Pistol@effects_hit_baozhaqiang" , 
		"Pistol_all@effects_hit" ,"moneyFly", "Machine gun_01@effects_hit","Justin_Gatlin@bullet shells","bulletBox","Enmey_02@effects_hit_explosion","Boss@effects_Death broken","EnemyStudyCreate"};
	/// <summary>
	/// Each constant is the position of its prefab name in EFF_Name, so the two lists must change
	/// together.
	/// </summary>
	public static int EFF_ThrowGrenade = 0;
	public static int EFF_MissileBoom = 1;
	public static int EFF_Missile = 2;
	public static int EFF_BulletBomb = 3;
	public static int EFF_Money= 4;
	public static int EFF_item_addHp = 5;
	public static int EFF_item_addBullet = 6;
	public static int EFF_item_addGrenades = 7;
	public static int EFF_item_addHpBox = 8;
	public static int EFF_item_addMissileBox = 9;
    public static int EFF_bullet_hit = 10;
	public static int EFF_bullet_sqBomb = 11;
	public static int EFF_bullet_sqAllHit = 12;
	public static int EFF_MoneyFly = 13;
	public static int EFF_bullet8_Fire = 14;
	public static int EFF_bullet_Pos = 15;
	public static int EFF_bullet_Box = 16;
	public static int Eff_enemy_deadBoom = 17;
	public static int Eff_Boss_deadBoom = 18;
	public static int EnemyStudyCreate = 19;
	
	// Use this for initialization
	public void Awake()
	{
		instance = this;
	}

	public static EffManager Instance()
	{
		return instance;
	}

	public void addEff (int effIndex, Vector3 v3, float lifeTime = 0.5f)
	{
		Transform tran = null;
		tran = spawnPool.Spawn(EFF_Name[effIndex]);
		tran.position = v3;
		tran.gameObject.SetActive (true);
		spawnPool.Despawn (tran.transform, lifeTime);
	}


	public void addEff_dir(int effIndex, Vector3 v3, int dir, float lifeTime = 0.5f)
	{
		Transform tran = null;
		tran = spawnPool.Spawn(EFF_Name[effIndex]);
		tran.position = v3;
		// Only -1 mirrors the effect by turning it 180 degrees about Y; every other value sets the
		// identity rotation.
		if (dir == -1)
		{
			tran.rotation = Quaternion.Euler(0, 180, 0);
		}
		else 
		{
			tran.rotation = Quaternion.Euler(0, 0, 0);
		}
		tran.gameObject.SetActive (true);
		spawnPool.Despawn (tran.transform, lifeTime);
	}

	public void addEnemyStudy(Vector3 v3,int id)
	{
		Transform tran = null;
		tran = spawnPool.Spawn(EFF_Name[EnemyStudyCreate]);
		tran.position = v3;
		EnemyStudyCreate studyCr = tran.GetComponent<EnemyStudyCreate>();
		studyCr.init (id);
		tran.gameObject.SetActive (true);
	}
	

	public void addbulletBox()
	{
		Transform tran = null;
		tran = spawnPool.Spawn(EFF_Name[EFF_bullet_Box]);
		// The box is placed on the player, so LevelControl.Instance.playerObj must exist when this
		// is called.
		tran.position = LevelControl.Instance.playerObj.transform.position ;
		BulletBox b = tran.GetComponent<BulletBox> ();
		b.init ();
		tran.gameObject.SetActive (true);
	}

	
	public void addMissile()
	{
		Transform tran = null;
		// No position is set here; PlayerMissle.init runs before the object is activated.
		tran = spawnPool.Spawn(EFF_Name[EFF_Missile]);
		PlayerMissle missle = tran.GetComponent<PlayerMissle> ();
		missle.init();
		tran.gameObject.SetActive (true);
	}
	
	
	public void addMoney(int moneyValue, Vector3 v3, int num = 3)
	{

		// Splits moneyValue across num coins with integer division: 10 over 3 gives three coins of
		// 3 each; num 0 spawns nothing and never divides.
		for (int i = 0; i < num; i++) 
		{
			Transform tran = null;
			tran = spawnPool.Spawn (EFF_Name [EFF_Money]);
			tran.position = v3;
			money m = tran.GetComponent<money> ();
			tran.gameObject.SetActive (true);
			m.init (moneyValue / num);
		}
	}

	public GameObject getMoneyFly()
	{
		Transform tran = null;
		tran = spawnPool.Spawn(EFF_Name[EFF_MoneyFly]);
		tran.gameObject.SetActive (true);
		return tran.gameObject;
	}

	
	public void addPropItem(PropType type, Vector3 v3)
	{
		Transform tran = null;
		// A type not listed below keeps index 0 and spawns the first name in EFF_Name.
		int effIndex = 0;
		switch (type) 
		{
		case PropType.item_addhp :
			effIndex = EFF_item_addHp;
			break;
		case PropType.item_addBullet :
			effIndex = EFF_item_addBullet;
			break;
		case PropType.item_addGrenades :
			effIndex = EFF_item_addGrenades;
			break;
		case PropType.item_addHpBox :
			effIndex = EFF_item_addHpBox;
			break;
		case PropType.item_addMissileBox :
			effIndex = EFF_item_addMissileBox;
			break;
		}
		tran = spawnPool.Spawn(EFF_Name[effIndex]);
		tran.position = v3;
		PropItems p = tran.GetComponent<PropItems>();
		p.init();
		tran.gameObject.SetActive (true);
	}

	public void remove(Transform instance, float time = 0)
	{
		spawnPool.Despawn(instance, time);
	}
}
