/*
 * Base component holding the stats shared by all enemies. Its virtual IsDeath and Hit do nothing
 * here, and IsDeath always reports alive, until a subclass such as BossBase overrides them.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyBase : MonoBehaviour
{

    /// <summary>
    /// BossBase adds this transform to LevelControl.enemyList, and EnemyAtkBox removes its game
    /// object from the level list.
    /// </summary>
    public Transform centre;
    public bool isWanted;
    public string name;
    public int id;
    public float attackDis;
    public float maxMoveSpeed;
    public float moveSpeed;
    public int maxHp;
    public int hp;
    public float attack;
    public float atkSpeed;
    [HideInInspector]
    public float heroAddition;
    /* 敌人在教学关卡被导弹射杀  0 为否  1 为是*/
    [HideInInspector]
    public int teachMissile;



    /// <summary>
    /// 敌人是否死亡
    /// </summary>
    /// <returns></returns>
    public virtual bool IsDeath()
    {
        return false;
    }
    /// <summary>
    /// 敌人被攻击时的执行的方法
    /// </summary>
    /// <param name="attack">玩家的攻击</param>
    public virtual void Hit(int attack, List<BulletBuff> buff = null, EnemyHitType hitType = EnemyHitType.Gun, bool isCritical = false)
    {

    }
}
