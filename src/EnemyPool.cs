/*
 * Keeps stacks of inactive GameObjects for reuse: one stack per enemy prefab plus three for boss4
 * bullet kinds. A pop takes from the matching stack, and when that stack is empty it first
 * instantiates one new inactive instance through the Init method. The returned object is still
 * inactive, so the caller must activate it. A push deactivates the object, moves it to the origin
 * and stacks it again. Awake publishes Instance, while the stacks are only created in Start.
 */
using UnityEngine;
using System.Collections;

public class EnemyPool : MonoBehaviour {

	/// <summary>
	/// Set by the most recent EnemyPool to run Awake; spawners read it through Instance.
	/// </summary>
	private static EnemyPool instance;

    public EnemyBulletType enemyType;

    public GameObject[] enemyArray_perfab;

    public GameObject boss4Bullet_perfab;
    public GameObject boss4SkyBullet_perfab;
    public GameObject boss4BulletHit_parent;

	private Stack boss4BulletHitStack;
	private Stack[] enemyStack;
    private Stack boss4BulletStack;
    private Stack boss4BulletSkyStack;
    private Transform transform_this;

    public Transform enemySmall_parent, boss4Bullet_parent;

	public static EnemyPool Instance
	{
		get { return instance; }
		set { instance = value; }
	}
	void Awake()
	{
        Instance = this;
        transform_this = transform;
	}
    void Start()
    {
        // One stack per prefab, so an enemy id indexes both enemyArray_perfab and enemyStack.
        enemyStack = new Stack[enemyArray_perfab.Length];
        for (int i = 0; i < enemyStack.Length; i++)
        {
            enemyStack[i] = new Stack();
        }
        boss4BulletStack = new Stack();
        boss4BulletSkyStack = new Stack();
		boss4BulletHitStack = new Stack ();
    }
    /// <summary>
    /// Adds one inactive instance for the given bullet type, parented under boss4Bullet_parent;
    /// other types add nothing.
    /// </summary>
    public void BulletInit(EnemyBulletType enemyType)
    {
        if (enemyType == EnemyBulletType.boss4Bullet)
        {
            GameObject g = Instantiate(boss4Bullet_perfab) as GameObject;
            g.SetActive(false);
            boss4BulletStack.Push(g);
            g.transform.parent = boss4Bullet_parent;
        }
        else if (enemyType == EnemyBulletType.boss4SkyBullet)
        {
            GameObject g = Instantiate(boss4SkyBullet_perfab) as GameObject;
            g.SetActive(false);
            boss4BulletSkyStack.Push(g);
            g.transform.parent = boss4Bullet_parent;
        }
		else if(enemyType == EnemyBulletType.Boss4BulletHit)
		{
			// The hit kind is cloned from the boss4BulletHit_parent object.
			GameObject g = Instantiate(boss4BulletHit_parent) as GameObject;
			g.SetActive(false);
			boss4BulletHitStack.Push(g);
			g.transform.parent = boss4Bullet_parent;
		}
    }
    public void BulletPush(GameObject obj, EnemyBulletType enemyType)
    {
        if (obj.activeSelf)
        {
            obj.SetActive(false);
        }
        if (enemyType == EnemyBulletType.boss4Bullet)
        {
            obj.transform.position = Vector3.zero;
            boss4BulletStack.Push(obj);
        }
        else if (enemyType == EnemyBulletType.boss4SkyBullet)
        {
            obj.transform.position = Vector3.zero;
            boss4BulletSkyStack.Push(obj);
        }
		else if(enemyType == EnemyBulletType.Boss4BulletHit)
		{
			obj.transform.position = Vector3.zero;
			boss4BulletHitStack.Push(obj);
		}
    }

    /// <summary>
    /// Returns null for any type other than the three boss4 kinds.
    /// </summary>
    public GameObject BulletPop(EnemyBulletType enemyType)
    {
        GameObject obj=null;
        if (enemyType == EnemyBulletType.boss4Bullet)
        {
            if (boss4BulletStack.Count == 0)
            {
                BulletInit(enemyType);
            }
            obj = boss4BulletStack.Pop() as GameObject;
        }
        else if (enemyType == EnemyBulletType.boss4SkyBullet)
        {
            if (boss4BulletSkyStack.Count == 0)
            {
                BulletInit(enemyType);
            }
            obj = boss4BulletSkyStack.Pop() as GameObject;
        }
		else if(enemyType == EnemyBulletType.Boss4BulletHit)
		{
			if(boss4BulletHitStack.Count == 0)
			{
				BulletInit(enemyType);
			}
			obj = boss4BulletHitStack.Pop() as GameObject;
		}
        return obj;
    }

    /// <summary>
    /// New enemies start inactive under enemySmall_parent.
    /// </summary>
    public void EnemyInit(int id)//多预制和pool
    {
        GameObject g = Instantiate(enemyArray_perfab[id]) as GameObject;
        EnemySmall es = g.GetComponent<EnemySmall>();
        g.SetActive(false);         
        enemyStack[id].Push(g);
        g.transform.parent = enemySmall_parent;

    }
	/// <summary>
	/// Objects without an EnemySmall are destroyed instead of pooled. Others return to the stack
	/// chosen by their enemyNumber, which must equal the prefab index they were popped with, and
	/// their state resets to Birth for the next use.
	/// </summary>
	public void EnemyPush(GameObject obj)
	{
        EnemySmall es = obj.GetComponent<EnemySmall>();
        if (es == null)
        {
            Destroy(obj);
            return;
        }
        int index = es.enemyNumber;
		if(obj.activeSelf)
		{
			obj.SetActive(false);
		}
        obj.transform.position = Vector3.zero;
        es.enemyState = EnemySmall.EnemyState.Birth;
        enemyStack[index].Push(obj);
	}
    /// <summary>
    /// id must be within enemyArray_perfab; an empty stack gets one fresh instance before popping.
    /// </summary>
    public GameObject EnemyPop(int id)
	{
		if(enemyStack[id].Count == 0)
		{
            EnemyInit(id);
		}
        return enemyStack[id].Pop() as GameObject;
	}
}
