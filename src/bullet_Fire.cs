/*
 * Enemies entering the trigger join a list and leave it on exit. Update acts every time_hit
 * seconds, hitting each listed enemy that still exists, is active and is alive, and drops the
 * rest. Damage is read from gunATK at the gun's saved level, and buffs are rolled anew for each
 * enemy on each tick.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 火焰枪喷出的火焰（BulletMaker.bullet_f，放在枪的子物体里）。开火时激活，
/// 每隔time_hit秒伤害火焰范围里的敌人，伤害取这把枪当前等级的攻击力
/// </summary>
public class bullet_Fire : MonoBehaviour
{
    public float time_hit = 0.2f;
    private BulletMaker bMaker;
    private float timer;
    private List<EnemyBase> enemys = new List<EnemyBase>();

    void Awake()
    {
        bMaker = GetComponentInParent<BulletMaker>();
    }

    void OnEnable()
    {
        enemys.Clear();
        // Clearing means only enemies that enter after activation are hit. A zero timer makes the
        // first tick fall on the first unpaused frame.
        timer = 0;
    }

    void Update()
    {
        if (LevelControl.isPause)
        {
            return;
        }
        timer -= Time.deltaTime;
        if (timer > 0)
        {
            return;
        }
        timer = time_hit;
        int gunID = bMaker.gunID;
        int atk = (int)BulletData.gunATK[gunID][GameBean.qiangxieBean[gunID].lv];
        // Walks backwards so RemoveAt doesn't skip the entry that follows.
        for (int i = enemys.Count - 1; i >= 0; i--)
        {
            if (enemys[i] == null || !enemys[i].gameObject.activeInHierarchy || enemys[i].IsDeath())
            {
                enemys.RemoveAt(i);
                continue;
            }
            enemys[i].Hit(atk, getBuff(gunID), EnemyHitType.Fire, false);
        }
    }

    /** 按几率附带枪的buff */
    private List<BulletBuff> getBuff(int gunID)
    {
        List<BulletBuff> buffs = new List<BulletBuff>();
        List<GunBuff> gunBuff = BulletData.gunMaker[gunID].gunBuff;
        for (int i = 0; i < gunBuff.Count; i++)
        {
            // random works as a probability: 0.3 attaches that buff on about 30% of rolls.
            if (Random.Range(0f, 1f) < gunBuff[i].random)
            {
                buffs.Add(gunBuff[i].bBuff);
            }
        }
        return buffs;
    }

    void OnTriggerEnter(Collider other)
    {
        EnemyBase enemy = other.GetComponent<EnemyBase>();
        if (enemy != null && !enemys.Contains(enemy))
        {
            enemys.Add(enemy);
        }
    }

    void OnTriggerExit(Collider other)
    {
        EnemyBase enemy = other.GetComponent<EnemyBase>();
        if (enemy != null)
        {
            enemys.Remove(enemy);
        }
    }
}
