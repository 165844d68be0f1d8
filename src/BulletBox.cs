/*
 * init does the whole pickup at once, then hands the object back through EffManager.remove after
 * one second.
 */
using UnityEngine;
/// <summary>
/// 弹药箱（EffManager.addbulletBox，放在主角身上）：给当前的枪加一个弹夹，1秒后回到EffManager的池子
/// </summary>
public class BulletBox : MonoBehaviour
{
    public void init()
    {
        LevelControl.Instance.playerObj.setAddGunBullet();
        LevelControl.Instance.playerObj.setOpenEff(player.EFF6_AddBullet);
        Music.Instance().playOtherSound(SoundName.Pickup);
        EffManager.Instance().remove(transform, 1f);
    }
}
