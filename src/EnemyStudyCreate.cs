/*
 * Tutorial enemy. init takes hp from enemyStyudyHpData by id, shows only the model at that index
 * and adds centre to the shared enemy list once. Hit subtracts the damage and shows a hit number.
 * At zero or below it leaves the enemy list, shakes the camera, plays an explosion and passes its
 * transform to EffManager.remove.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 教学关的敌人（EffManager.addEnemyStudy生成）：id 0 士兵，1 战车，
/// HP取enemyStudyHp表，被打死后爆炸并回到EffManager的池子
/// </summary>
public class EnemyStudyCreate : EnemyBase
{
    /* 每种敌人的模型，按id */
    public GameObject[] enemyObj;

    public void init(int id)
    {
        this.id = id;
        maxHp = GameData.enemyStyudyHpData[id];
        hp = maxHp;
        for (int i = 0; i < enemyObj.Length; i++)
        {
            enemyObj[i].SetActive(i == id);
        }
        if (!LevelControl.enemyList.Contains(centre))
        {
            LevelControl.enemyList.Add(centre);
        }
    }

    public override bool IsDeath()
    {
        return hp <= 0;
    }

    public override void Hit(int attack, List<BulletBuff> buff = null, EnemyHitType hitType = EnemyHitType.Gun, bool isCritical = false)
    {
        if (IsDeath())
        {
            return;
        }
        // Overkill goes below zero, for example hp 30 hit by 50 gives -20. hp is then set to 0, so
        // the IsDeath guard turns away later hits.
        hp = hp - attack;
        LevelControl.Instance.addHitNum(isCritical ? 1 : 0, attack, centre.position);
        if (hp > 0)
        {
            return;
        }
        hp = 0;
        LevelControl.RemoveEnemy(centre.gameObject);
        LevelControl.Instance.shankCamera();
        EffManager.Instance().addEff(EffManager.Eff_enemy_deadBoom, centre.position, 1);
        Music.Instance().playOtherSound(SoundName.Explosion);
        EffManager.Instance().remove(transform);
    }
}
