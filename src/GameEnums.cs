/*
 * 游戏里用到的枚举：受击方式、音效、掉落道具、僚机射击、镜头停止、枪械动作、敌人子弹池。
 */

/// <summary>
/// 敌人受击方式
/// </summary>
public enum EnemyHitType
{
    Gun,//枪械
    Sword,//近战
    Ice,//冰冻
    Fire,//燃烧
    Laser,//激光
}

/// <summary>
/// 其他音效，顺序同Music.playOtherSound
/// </summary>
public enum SoundName
{
    Revive,//复活
    Grenade,//手雷
    Bombard,//轰炸
    Heal,//恢复血量
    Pickup,//拾取物
    Explosion,//爆炸
    Thorn,//荆棘
    Smash,//破坏物
    Jump,//跳跃
    Reload,//换弹
}

/// <summary>
/// 掉落道具，顺序同EffManager的特效编号
/// </summary>
public enum PropType
{
    item_addhp,//加血
    item_addBullet,//加子弹
    item_addGrenades,//加手雷
    item_addHpBox,//医疗包
    item_addMissileBox,//导弹箱
}

/// <summary>
/// 僚机射击方式
/// </summary>
public enum WingPlaneShootingType
{
    Normal,//普通
    Flame,//火焰
    Laser,//激光
    Homing,//追踪
}

/// <summary>
/// 镜头停止方式
/// </summary>
public enum StopType
{
    move,//继续跟随
    MoveTarget,//移向目标点
}

/// <summary>
/// 枪械动作种类（没有用到的值）
/// </summary>
public enum GunAationType
{
}

/// <summary>
/// 敌人子弹池种类
/// </summary>
public enum EnemyBulletType
{
    boss4Bullet,//boss4子弹
    boss4SkyBullet,//boss4空中子弹
    Boss4BulletHit,//boss4子弹击中
}
