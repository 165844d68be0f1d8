/*
 * Attack collider attached under an EnemySmall that deals that enemy's attack to the player, with
 * its behaviour chosen by enemy id. Normal boxes hit once per trigger entry. When isContinueAtk is
 * set, entering does nothing, and OnTriggerStay deals damage every continueTime seconds while the
 * player stays inside. Ids 1006, 1007 and 1011 also react to contact: 1006 explodes and removes
 * its enemy, while 1007 and 1011 spawn a one-second rebound effect and vanish, also on some map
 * hits.
 */
using UnityEngine;
/*
   Desc: 敌人碰撞器
*/
public class EnemyAtkBox : MonoBehaviour
{

    private Transform parent;
    public EnemySmall enemy;
    /*1003地刺持续伤害*/
    public bool isContinueAtk = false;
    //检测时间
    public float continueTime;
    private float timer;

    public GameObject BulletEffect1007;

    // Use this for initialization
    void Start()
    {
        parent = transform.parent;
        if (enemy == null)
        {
            // When no enemy is assigned, the parent's EnemySmall is used. enemy must resolve,
            // because later checks read enemy.id.
            enemy = parent.GetComponent<EnemySmall>();
        }
        if (enemy.id == 1007)
        {
            // Boxes for id 1007 destroy themselves after 5 seconds even if they never hit
            // anything.
            Destroy(gameObject, 5);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {

            if (isContinueAtk)
            {
                return;
            }

            LevelControl.Instance.player.GetComponent<player>().setHit(-(int)enemy.attack, 1);
            if (enemy.id == 1003)
            {
                gameObject.SetActive(false);
            }

            if (enemy.id == 1006)
            {
                // The mesh is hidden and the explosion shown first. The centre is then removed
                // from the level list, and the enemy is destroyed 0.3 seconds later.
                enemy.gameObject.GetComponent<MeshRenderer>().enabled = false;

                enemy.ExplodeEffects.SetActive(true);

                LevelControl.RemoveEnemy(enemy.centre.gameObject);

                Destroy(enemy.gameObject, 0.3f);
            }
            else if (enemy.id == 1007)
            {

                //我要反弹特效
                var bulletEffect = GameObject.Instantiate(BulletEffect1007);
                bulletEffect.transform.position = transform.position;
                Destroy(bulletEffect, 1);

                // Id 1007 destroys its box, while 1011 only deactivates it.
                Destroy(gameObject);


            }
            else if (enemy.id == 1011)
            {

                //我要反弹特效
                var bulletEffect = GameObject.Instantiate(BulletEffect1007);
                bulletEffect.transform.position = transform.position;
                Destroy(bulletEffect, 1);

                gameObject.SetActive(false);

            }

        }
        else if (other.tag == "Map")
        {

            if (enemy.id == 1007)
            {

                //我要反弹特效
                var bulletEffect = GameObject.Instantiate(BulletEffect1007);
                bulletEffect.transform.position = transform.position;
                Destroy(bulletEffect, 1);

                Destroy(gameObject);

            }
            else if (enemy.id == 1011)
            {
                //我要反弹特效
                if (other.GetComponent<PlatformType>() == null)
                {
                    var bulletEffect = GameObject.Instantiate(BulletEffect1007);
                    bulletEffect.transform.position = transform.position;
                    Destroy(bulletEffect, 1);

                    gameObject.SetActive(false);
                }

            }
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (!isContinueAtk)
        {
            return;
        }

        if (other.tag == "Player")
        {
            // Time accumulates only while the player is inside. For example, continueTime 0.5
            // deals damage about twice per second.
            timer += Time.deltaTime;
            if (timer >= continueTime)
            {

                LevelControl.Instance.player.GetComponent<player>().setHit(-(int)enemy.attack, 1);
                timer = 0;
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {

        if (other.tag == "Player")
        {
            // Setting the timer to the threshold makes the first stay frame after the player
            // re-enters deal damage at once.
            timer = continueTime;
        }

    }
}
