/*
 * Boss projectile whose behaviour depends on the static goods value. Modes 0 and 1 fly forward at
 * 6 and 7 units per second and expire after 10 seconds. Mode 2 steps through the path points,
 * using a coroutine started in OnEnable. On touching the player it sets the owning boss's isHit
 * and deals atk damage. Player and Map contacts return it to EnemyPool or deactivate it, and mode
 * 2 also pops a hit effect from the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 敌人子弹
/// </summary>
public class BossBullet : MonoBehaviour
{

    public BossBase boss;

    /* 伤害值 */
    public float atk;

    private float timer;

    /// <summary>
    /// This field is static, so one value sets the mode of every bullet at once, including bullets
    /// already in flight.
    /// </summary>
    public static int goods;//1为radio子弹

    public List<Vector3> path;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Pooled bullets are re-enabled for reuse, so the timer resets here and path mode restarts its
    /// coroutine on every enable.
    /// </summary>
    private void OnEnable()
    {
        if (goods == 2)
        {
            StartCoroutine(PathIE());
        }
        timer = 0;
    }

    /// <summary>
    /// 依照预设点路径移动前进
    /// </summary>
    /// <returns></returns>
    private IEnumerator PathIE()
    {
        int i = 0;
        while (i < path.Count)
        {
            // Pausing, or leaving game state 0, holds the bullet on its current point without
            // using up path entries.
            while (LevelControl.isPause || LevelControl.gameState != 0)
            {
                yield return null;
            }

            transform.LookAt(path[i]);

            // The bullet jumps to one point every 0.05 seconds. For example, 20 points take about
            // one second before the bullet returns to the pool.
            transform.position = path[i];
            i++;
            yield return new WaitForSeconds(0.05f);
        }

        yield return null;

        EnemyPool.Instance.BulletPush(gameObject, EnemyBulletType.boss4SkyBullet);
    }

    void Update()
    {
        if (LevelControl.isPause || LevelControl.gameState != 0)
        {
            return;
        }

        switch (goods)
        {
            case 0:     //布偶速度6
                transform.Translate(Vector3.forward * 6 * Time.deltaTime, Space.Self);
                break;
            case 1:     //老Raido速度7
                transform.Translate(Vector3.forward * 7 * Time.deltaTime, Space.Self);
                break;
        }


        //激光存活时间
        timer += Time.deltaTime;
        // After 10 seconds of unpaused play, mode 0 goes back to the pool and mode 1 is only
        // deactivated. Mode 2 has no timeout here.
        if (timer >= 10 && goods == 0)
        {
            EnemyPool.Instance.BulletPush(gameObject, EnemyBulletType.boss4Bullet);
        }
        else if (timer >= 10 && goods == 1)
        {
            gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {

            boss.isHit = true;

            // Damage is sent as a negative integer with atk truncated. For example, atk 12.7 gives
            // -12.
            LevelControl.Instance.player.GetComponent<player>().setHit(-(int)atk, 1);

            switch (goods)
            {
                case 0://如果是布偶就跟之前一样
                    EnemyPool.Instance.BulletPush(gameObject, EnemyBulletType.boss4Bullet);

                    break;

                case 1:
                    gameObject.SetActive(false);
                    break;
                case 2:

                    var obj = EnemyPool.Instance.BulletPop(EnemyBulletType.Boss4BulletHit);
                    obj.transform.position = transform.position;
                    obj.SetActive(true);

                    EnemyPool.Instance.BulletPush(gameObject, EnemyBulletType.boss4SkyBullet);

                    break;

                default:
                    break;
            }
        }
        else if (other.tag == "Map")
        {

            // Map hits do nothing for mode 1, so those bullets pass through map colliders.
            if (goods == 0)
            {
                EnemyPool.Instance.BulletPush(gameObject, EnemyBulletType.boss4Bullet);
            }
            else if (goods == 2)
            {
                var obj = EnemyPool.Instance.BulletPop(EnemyBulletType.Boss4BulletHit);
                obj.transform.position = transform.position;
                obj.SetActive(true);

                EnemyPool.Instance.BulletPush(gameObject, EnemyBulletType.boss4SkyBullet);
            }
        }
    }
}
