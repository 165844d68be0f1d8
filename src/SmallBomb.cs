/*
 * Does nothing while paused or while gameState is not 0. Otherwise it slides for time_move seconds
 * and destroys itself when time_life runs out. Its first Player contact deals damage, plays an
 * effect and a sound, and destroys it.
 */
using UnityEngine;
/// <summary>
/// 1015放出的地雷：向isLeft的一侧滑出一段后停住，主角碰到时爆炸造成damage伤害，time_life秒后自己消失
/// </summary>
public class SmallBomb : MonoBehaviour
{
    public int damage;
    public bool isLeft;
    public float moveSpeed = 4f;
    public float time_move = 0.5f;
    public float time_life = 5f;
    private bool isBoom;

    void Update()
    {
        if (LevelControl.isPause || LevelControl.gameState != 0)
        {
            return;
        }
        if (time_move > 0)
        {
            time_move -= Time.deltaTime;
            // Moves in world space, so the object's rotation doesn't change the direction. With
            // the defaults it slides about 4 × 0.5 = 2 units.
            transform.Translate((isLeft ? Vector3.left : Vector3.right) * moveSpeed * Time.deltaTime, Space.World);
        }
        time_life -= Time.deltaTime;
        if (time_life <= 0)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (isBoom || other.tag != "Player")
        {
            return;
        }
        isBoom = true;
        // setHit receives damage negated.
        LevelControl.Instance.playerObj.setHit(-damage, 1);
        EffManager.Instance().addEff(EffManager.Eff_enemy_deadBoom, transform.position, 1);
        Music.Instance().playOtherSound(SoundName.Explosion);
        Destroy(gameObject);
    }
}
