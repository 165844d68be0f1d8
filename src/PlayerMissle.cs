/*
 * Each init picks a target point and places the missile one unit above the camera's top edge, two
 * units left of that point. It then flies in a straight line at speed until it reaches the point
 * or touches a trigger. The blast goes through the static Throw_Grenades.hitRange, so grenades and
 * missiles damage enemies the same way.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 支援导弹（EffManager.addMissile）：从屏幕上方落向屏幕内随机一个敌人，没有敌人就落在主角前方，
/// 到达、落地或碰到敌人时爆炸，伤害range范围内的敌人（主角的bombATK），然后回到EffManager的池子
/// </summary>
public class PlayerMissle : MonoBehaviour
{
    public float speed = 20f;
    public float range = 2f;
    private Vector3 targetPos;
    private Vector3 dir;
    /// <summary>
    /// Guards the blast so it runs once, even when arrival and a trigger contact land in the same
    /// frame. init resets it, because pooled objects are reused.
    /// </summary>
    private bool isBoom;

    public void init()
    {
        isBoom = false;
        Camera cam = LevelControl.Instance.getCamera();
        List<Transform> onScreen = new List<Transform>();
        for (int i = 0; i < LevelControl.enemyList.Count; i++)
        {
            Transform e = LevelControl.enemyList[i];
            if (e == null || !e.gameObject.activeInHierarchy)
            {
                continue;
            }
            Vector3 v3 = cam.WorldToScreenPoint(e.position);
            // Only the horizontal screen position is tested, so enemies above or below the view
            // still count as on screen.
            if (v3.x >= 0 && v3.x <= Screen.width)
            {
                onScreen.Add(e);
            }
        }
        if (onScreen.Count > 0)
        {
            targetPos = onScreen[Random.Range(0, onScreen.Count)].position;
        }
        else
        {
            // The offset is moveState times a random 2 to 8 units, so its sign and size follow
            // moveState. With moveState 1 the point lies 2 to 8 units along +x from the player.
            targetPos = LevelControl.Instance.player.position + new Vector3(LevelControl.Instance.playerObj.moveState * Random.Range(2f, 8f), 0, 0);
        }
        //从屏幕上边外面斜着落下
        float top = cam.ScreenToWorldPoint(new Vector3(0, Screen.height, -cam.transform.position.z)).y + 1;
        transform.position = new Vector3(targetPos.x - 2, top, targetPos.z);
        dir = (targetPos - transform.position).normalized;
        transform.rotation = Quaternion.LookRotation(dir);
    }

    void Update()
    {
        if (LevelControl.isPause || isBoom)
        {
            return;
        }
        float step = speed * Time.deltaTime;
        // Snaps onto the target when it is within this frame's step instead of overshooting. With
        // speed 20 and a 0.02 s frame, the step is 0.4.
        if (Vector3.Distance(transform.position, targetPos) <= step)
        {
            transform.position = targetPos;
            boom();
            return;
        }
        transform.position += dir * step;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Map" || other.GetComponent<EnemyBase>() != null)
        {
            boom();
        }
    }

    void boom()
    {
        if (isBoom)
        {
            return;
        }
        isBoom = true;
        Vector3 pos = transform.position;
        EffManager.Instance().addEff(EffManager.EFF_MissileBoom, pos, 1);
        Music.Instance().playOtherSound(SoundName.Explosion);

        Throw_Grenades.hitRange(pos, range, LevelControl.Instance.playerObj.bombATK);
        // Back in the pool isBoom stays true, so Update idles until the next init.
        EffManager.Instance().remove(transform);
    }
}
