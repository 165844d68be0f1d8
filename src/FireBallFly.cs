/*
 * Fireball on a ballistic path. Start takes its starting velocity from forward times moveSpeed. On
 * each running frame, Update takes 9.81 per second off the vertical speed and moves by the
 * velocity. Touching the player or the map destroys it, and it is destroyed after 5 seconds in any
 * case.
 */
using UnityEngine;
/// <summary>
/// Boss3的小火球（Attack2IE里AddComponent）：斜着向上飞出后落下，碰到地面消失。
/// attackType 0 碰到主角造成伤害，1 出场时放的火球不造成伤害
/// </summary>
public class FireBallFly : MonoBehaviour
{
    public int attackType;
    public float moveSpeed = 8f;
    private BossBase boss;
    private Vector3 velocity;

    void Start()
    {
        // The boss must be looked up before the reparent below, because after it the boss is no
        // longer a parent.
        boss = GetComponentInParent<BossBase>();
        velocity = transform.forward * moveSpeed;
        //Boss传送时火球不跟着走
        transform.parent = boss.transform.parent;
        Destroy(gameObject, 5);
    }

    void Update()
    {
        if (LevelControl.isPause || LevelControl.gameState != LevelControl.GameState.battle)
        {
            return;
        }
        velocity.y -= 9.81f * Time.deltaTime;
        transform.position += velocity * Time.deltaTime;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (attackType == 0)
            {
                boss.isHit = true;
                LevelControl.Instance.playerObj.setHit(-(int)boss.attack, 1);
            }
            Destroy(gameObject);
        }
        else if (other.tag == "Map")
        {
            Destroy(gameObject);
        }
    }
}
