/*
 * The boss's hit trigger: touching the Player flags the boss as hit, counts the hit and damages
 * the player by the boss's attack.
 */
using UnityEngine;
/*
   Desc: Boss攻击碰撞器
*/
public class BossAtkBox : MonoBehaviour
{

    public BossBase boss;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            //打中玩家，Boss按isHit/hitCount选下一招
            boss.isHit = true;
            boss.hitCount++;
            LevelControl.Instance.player.GetComponent<player>().setHit(-(int)boss.attack, 1);
        }
    }
}
