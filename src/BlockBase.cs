/*
 * A breakable block that, on boom, plays the smash sound, spawns a bullet-bomb effect and hides
 * itself.
 */
using UnityEngine;
/// <summary>
/// 可破坏物（Block层），近战和手雷可以把它炸掉
/// </summary>
public class BlockBase : MonoBehaviour
{
    public void boom()
    {
        Music.Instance().playOtherSound(SoundName.Smash);
        EffManager.Instance().addEff(EffManager.EFF_BulletBomb, transform.position, 1);
        gameObject.SetActive(false);
    }
}
