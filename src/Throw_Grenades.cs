/*
 * setDir must run before the first Update, because it sets the launch velocity, the fuse timer and
 * isBoom. After that the grenade integrates its velocity each frame. boom() runs once: it damages
 * enemies through the shared hitRange, calls boom on each BlockBase found on the Block layer
 * within range, and destroys the grenade.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 主角扔出的手雷：向setDir的方向抛出，落地、碰到敌人或time_boom秒后爆炸，
/// 伤害range范围内的敌人（主角的bombATK）并炸掉可破坏物
/// </summary>
public class Throw_Grenades : MonoBehaviour
{
    public float speedX = 7f;
    public float speedY = 9f;
    public float range = 2.5f;
    public float time_boom = 2f;
    private Vector3 velocity;
    private float timer;
    private bool isBoom;

    public void setDir(int dir)
    {
        // dir scales only x: with the defaults, 1 gives (7, 9, 0) and -1 gives (-7, 9, 0).
        velocity.Set(speedX * dir, speedY, 0);
        timer = time_boom;
        isBoom = false;
    }

    void Update()
    {
        if (LevelControl.isPause || isBoom)
        {
            return;
        }
        // Only half of FrameworkInit.gravity is applied, and it is integrated per frame, so the
        // arc depends on frame time as well as the speeds.
        velocity.y -= FrameworkInit.gravity * 0.5f * Time.deltaTime;
        transform.position += velocity * Time.deltaTime;
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            boom();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Map" || other.GetComponent<EnemyBase>() != null)
        {
            boom();
        }
    }

    void boom()
    {
        if (isBoom)
        {
            return;
        }
        isBoom = true;
        Vector3 pos = transform.position;
        EffManager.Instance().addEff(EffManager.EFF_ThrowGrenade, pos, 1);
        Music.Instance().playOtherSound(SoundName.Grenade);

        hitRange(pos, range, LevelControl.Instance.playerObj.bombATK);
        Collider[] blocks = Physics.OverlapSphere(pos, range, 1 << MyData.getLayerID("Block"));
        for (int i = 0; i < blocks.Length; i++)
        {
            BlockBase block = blocks[i].GetComponent<BlockBase>();
            if (block != null)
            {
                block.boom();
            }
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// 伤害范围内的敌人（手雷和支援导弹用），一个敌人只算一次
    /// </summary>
    public static void hitRange(Vector3 pos, float range, int atk)
    {
        // One enemy can own several colliders inside the sphere. This list keeps each enemy to a
        // single Hit per blast.
        List<EnemyBase> hited = new List<EnemyBase>();
        // 1 << layer builds a mask that selects only the Enemy layer.
        Collider[] hits = Physics.OverlapSphere(pos, range, 1 << MyData.getLayerID("Enemy"));
        for (int i = 0; i < hits.Length; i++)
        {
            EnemyBase enemy = hits[i].GetComponent<EnemyBase>();
            if (enemy != null && !enemy.IsDeath() && !hited.Contains(enemy))
            {
                hited.Add(enemy);
                enemy.Hit(atk);
            }
        }
    }
}
