/*
 * Shell that moves along its own forward axis on each running, unpaused frame and is destroyed
 * after 3 seconds if nothing stops it first. Its first trigger contact with the player or the map
 * calls boom. boom spawns a one-second explosion copy where the shell is and destroys the shell.
 * isBoom blocks a second contact in the same frame from exploding or dealing damage again.
 */
using UnityEngine;
/// <summary>
/// 坦克（1012）的炮弹：离开炮口向前飞，碰到主角造成伤害，碰到主角或地面时爆炸（BulletEffect1013）
/// </summary>
public class EnemySmallBuffet : MonoBehaviour
{
    public EnemySmall enemy;
    public GameObject BulletEffect1013;
    public float moveSpeed = 8f;
    private bool isBoom;

    void Start()
    {
        //炮口特效会被隐藏，炮弹不能跟着它
        transform.parent = null;
        Destroy(gameObject, 3);
    }

    void Update()
    {
        if (LevelControl.isPause || LevelControl.gameState != 0)
        {
            return;
        }
        transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime, Space.Self);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (isBoom)
        {
            return;
        }
        if (other.tag == "Player")
        {
            // Damage is enemy.attack cut to an int and negated. For example, attack 12.7 gives
            // -12.
            LevelControl.Instance.playerObj.setHit(-(int)enemy.attack, 1);
            boom();
        }
        else if (other.tag == "Map")
        {
            boom();
        }
    }

    void boom()
    {
        isBoom = true;
        var bulletEffect = GameObject.Instantiate(BulletEffect1013);
        bulletEffect.transform.position = transform.position;
        bulletEffect.SetActive(true);
        Destroy(bulletEffect, 1);
        Destroy(gameObject);
    }
}
