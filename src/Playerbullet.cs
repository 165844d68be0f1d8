/*
 * Travels along a direction built from an angle in degrees and hits the first living enemy it
 * touches through EnemyBase.Hit, passing the damage, buffs, hit type and crit flag. A bomb buff
 * adds splash to other living enemies within bombRange, and a penetrate buff keeps the bullet
 * flying after a hit. setInit must run on every reuse from the pool, because it resets life,
 * direction and isRemove. remove() returns the buffs and then the bullet to BulletManager.
 * isRemove then blocks further movement and hits until setInit runs again.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 主角的子弹，BulletManager.addBullet生成。按角度飞行，打中敌人时调用EnemyBase.Hit，
/// 碰到地面、飞出屏幕或飞行3秒后连同身上的buff回到BulletManager的池子
/// </summary>
public class Playerbullet : MonoBehaviour
{
    private Transform transform_this;
    /// <summary>
    /// Holds a copy filled in setInit, so later changes to the caller's list don't reach this
    /// bullet.
    /// </summary>
    private List<BulletBuff> bBuffs = new List<BulletBuff>();
    private int atk;
    private float speed;
    private BulletType type;
    private bool isBaoJi;
    private Vector3 dir;
    private float time_life;
    private bool isRemove;
    /* 爆炸子弹的范围 */
    public float bombRange = 1.5f;

    public void setInit(List<BulletBuff> bBuffs, int Atk, float angle, float speed, BulletType type, bool isBaoJi)
    {
        transform_this = transform;
        this.bBuffs.Clear();
        this.bBuffs.AddRange(bBuffs);
        atk = Atk;
        this.speed = speed;
        this.type = type;
        this.isBaoJi = isBaoJi;
        // Angle 0 points along +x and 90 along +y. 45 gives about (0.707, 0.707, 0).
        dir.Set(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad), 0);
        //子弹模型朝向飞行方向
        transform_this.rotation = Quaternion.Euler(-angle, 90, 0);
        // The three-second lifetime restarts on each setInit, since the object is pooled.
        time_life = 3;
        isRemove = false;
    }

    void Update()
    {
        if (LevelControl.isPause || isRemove)
        {
            return;
        }
        transform_this.position += dir * speed * Time.deltaTime;
        time_life -= Time.deltaTime;
        if (time_life <= 0)
        {
            remove();
            return;
        }
        if (Camera.main != null)
        {
            Vector3 v3 = Camera.main.WorldToScreenPoint(transform_this.position);
            // A 50-pixel margin lets the bullet leave the view fully before it is pooled.
            if (v3.x < -50 || v3.x > Screen.width + 50 || v3.y < -50 || v3.y > Screen.height + 50)
            {
                remove();
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (isRemove)
        {
            return;
        }
        if (other.tag == "Map")
        {
            EffManager.Instance().addEff(EffManager.EFF_bullet_hit, transform_this.position);
            remove();
            return;
        }
        EnemyBase enemy = other.GetComponent<EnemyBase>();
        if (enemy == null || enemy.IsDeath())
        {
            return;
        }
        enemy.Hit(atk, bBuffs, getHitType(), isBaoJi);
        if (hasBuff(BulletType.bomb))
        {
            //爆炸子弹伤害周围的敌人
            EffManager.Instance().addEff(EffManager.EFF_bullet_sqBomb, transform_this.position);
            Collider[] hits = Physics.OverlapSphere(transform_this.position, bombRange, 1 << MyData.getLayerID("Enemy"));
            for (int i = 0; i < hits.Length; i++)
            {
                EnemyBase e = hits[i].GetComponent<EnemyBase>();
                if (e != null && e != enemy && !e.IsDeath())
                {
                    // Splash victims get null buffs, so only the enemy struck directly receives
                    // the bullet's buffs.
                    e.Hit(atk, null, getHitType(), isBaoJi);
                }
            }
        }
        else
        {
            EffManager.Instance().addEff(EffManager.EFF_bullet_hit, transform_this.position);
        }
        //穿透子弹继续飞
        if (!hasBuff(BulletType.penetrate))
        {
            remove();
        }
    }

    private EnemyHitType getHitType()
    {
        switch (type)
        {
            case BulletType.ice:
                return EnemyHitType.Ice;
            case BulletType.fire:
                return EnemyHitType.Fire;
            case BulletType.laser:
                return EnemyHitType.Laser;
        }
        // Every other type, including bomb and penetrate, counts as an ordinary gun hit.
        return EnemyHitType.Gun;
    }

    private bool hasBuff(BulletType buffType)
    {
        for (int i = 0; i < bBuffs.Count; i++)
        {
            if (bBuffs[i].type == buffType)
            {
                return true;
            }
        }
        return false;
    }

    private void remove()
    {
        isRemove = true;
        // The buffs go back before the local list is cleared. In the opposite order BulletManager
        // would receive an empty list.
        BulletManager.Instance().removeBulletBuff(bBuffs);
        bBuffs.Clear();
        BulletManager.Instance().remove(transform_this);
    }
}
