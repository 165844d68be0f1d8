/*
 * Trigger that damages the player by the attack of the parent EnemySmall on every entry, and
 * clears isGrasp whenever it is disabled.
 */
using UnityEngine;
/// <summary>
/// 敌人抓子
/// </summary>
public class EnemyClaw : MonoBehaviour
{

    private Transform player;//桥不做抓仔判断了

    private Transform transform_this;

    public bool isGrasp;

    // Use this for initialization
    void Start()
    {
        transform_this = transform;
    }


    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // The parent must carry an EnemySmall, which is looked up again on every hit.
            var smallEnemy = transform.parent.GetComponent<EnemySmall>();
            LevelControl.Instance.player.GetComponent<player>().setHit(-(int)smallEnemy.attack, 1);
        }
    }

    private void OnDisable()
    {
        isGrasp = false;
    }

}
