/*
 * Describes one effect a bullet can carry: a BulletType plus its value, duration and remaining
 * time. init sets all four fields and returns the same object, so it can be chained onto creation,
 * as normalBuff shows.
 */
using UnityEngine;

public enum BulletType
{
    normal,//普通子弹
    beatback,//击退效果
    ice,//冰冻效果
    fire,//燃烧效果
    kill,//必杀效果
    doubleatk,//双倍伤害
    suckblood,//吸血效果
    penetrate,//穿透效果
    bomb,//爆炸效果
    lockon,//锁定效果
    split,//分裂效果
    toxin,//剧毒效果
    laser,//激光子弹
    addAtk,//增加自身伤害
    addHp,//恢复HP
    formerBullet,//最先前一颗子弹
    none,//无效果
}
public class BulletBuff : MonoBehaviour
{

    public static BulletBuff normalBuff = new BulletBuff().init(BulletType.normal, 0,0, 0);
    

    public BulletType type;
    public float value;//效果数值
    
    
    public float time;//效果时间
    public float timeCount;//效果时间记数,剩余时间

    public BulletBuff init(BulletType type, float value, float time,float timeCount)
    {
        this.type = type;
        this.value = value;
        this.time = time;
        this.timeCount = timeCount;
        return this;
    }
}
