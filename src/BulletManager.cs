/*
 * Spawns player bullets and bullet-buff objects from one SpawnPool and returns them to it, reached
 * through a static instance that Awake sets. addBullet picks a prefab by id, places it and passes
 * the combat values to its Playerbullet; buffs fetched with getBulletBuff go back through
 * removeBulletBuff.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletManager : MonoBehaviour
{
	private string[] bulletName = {"bullet_0", "bullet_1", "bullet_2", "bullet_3",
		"bullet_4", "bullet_5", "bullet_6","bullet_7", "bullet_8","bullet_9",
		"bullet_10", "bullet_11", "bullet_12","bullet_13", "bullet_14","bullet_15",
		"bullet_16", "bullet_17", "bullet_18","bullet_19", "bullet_20","bullet_21",
		"bullet_22", "bullet_23", "bullet_24","bullet_25",
	};
	public PathologicalGames.SpawnPool spawnPool;
	
	/// <summary>
	/// Holds whichever BulletManager ran Awake last; Instance returns null until one has.
	/// </summary>
	private static BulletManager instance;
	// Use this for initialization
	public void Awake()
	{
		instance = this;
	}

	public static BulletManager Instance()
	{
		return instance;
	}

    public void addBullet(int id, Vector3 v3, List<BulletBuff> bBuffs, int Atk, float angle, float speed, BulletType type , bool isBaoJi)
	{
		Transform tran = null;
		// id indexes bulletName, so only 0 to 25 are valid; any other value throws before anything
		// is spawned.
		tran = spawnPool.Spawn(bulletName[id]);
		tran.position = new Vector3(v3.x, v3.y, v3.z);
		tran.gameObject.SetActive (true);
		Playerbullet playbullet = tran.GetComponent<Playerbullet> ();
        playbullet.setInit(bBuffs, Atk, angle, speed, type , isBaoJi);
		playbullet.gameObject.SetActive (true);
	}

	public void remove(Transform instance, float dTime = 0)
	{
		spawnPool.Despawn(instance, dTime);
	}

	public void removeAll()
	{
		spawnPool.DespawnAll();
	}

	public BulletBuff getBulletBuff()
	{
		return spawnPool.Spawn("BulletBuff").GetComponent<BulletBuff> ();
	}

    public void removeBulletBuff( GameObject obj)
    {
        spawnPool.Despawn(obj.transform, 0f);
    }
    public void removeBulletBuff(List<BulletBuff> bb)
    {
        for(int i = 0; i < bb.Count ;i++)
        {
            spawnPool.Despawn(bb[i].transform, 0f);
        }
    }
}
