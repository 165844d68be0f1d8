/*
 * Straight-flying boss bullet that also provides a static cubic Bezier path builder. Start
 * schedules destruction after 10 seconds and takes the damage value from the owning BossBase.
 * Update moves the bullet forward, one unit per second faster for boss id 2, and destroys it once
 * it is more than 50 pixels off either side of the screen. Touching the player marks the boss as
 * hit, deals the damage and destroys the bullet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Boss内部的子弹类
/// </summary>
public class EnemyBullet : MonoBehaviour
{
    private Transform transform_this;

    [HideInInspector]
    public float moveSpeed = 5f;//移动速度
    /// <summary>
    /// 路径
    /// </summary>
    private List<Vector3> path;
    private int pathCount = 0;
    /* 拥有者 */
    [HideInInspector]
    public BossBase boss;
    /*boss伤害值*/
    private float atk;

    /// <summary>
    /// Shared by all bullets. Each QuXian call increments it, so successive curves alternate their
    /// bend direction.
    /// </summary>
    public static int count; // 判断上下曲线
    static Vector3 p0;
    static Vector3 p1;
    static Vector3 p2;
    static Vector3 p3;
    static float t;
    static Vector3 a1;
    static Vector3 a2;
    static Vector3 a3;
    static Vector3 b1;
    static Vector3 b2;
    static List<Vector3> varray;

    void Start()
    {
        transform_this = transform;
        Destroy(gameObject, 10);

        if (boss == null)
        {
            // When no boss is assigned, the bullet expects to sit two levels below the boss object
            // in the hierarchy.
            boss = transform_this.parent.parent.GetComponent<BossBase>();
        }
        // Damage is read once here, so later changes to boss.attack do not affect bullets already
        // spawned.
        atk = boss.attack;

    }

    void Update()
    {
        if (LevelControl.isPause)
        {
            return;
        }
        if (boss == null)
            return;

        if (boss.id != 2)
        {
            transform_this.Translate(Vector3.forward * moveSpeed * Time.deltaTime, Space.Self);
        }
        else if (boss.id == 2)
        {
            transform_this.Translate(Vector3.forward * (moveSpeed + 1) * Time.deltaTime, Space.Self);

        }
        if (Camera.main.WorldToScreenPoint(transform_this.position).x > Screen.width + 50 ||
            Camera.main.WorldToScreenPoint(transform_this.position).x < -50)
        {
            Destroy(gameObject);
        }

    }

    /// <summary>
    /// 曲线坐标
    /// </summary>
    /// <returns></returns>
    IEnumerator Path()
    {
        do
        {
            transform_this.localPosition = path[pathCount];
            pathCount++;
            yield return null;

        } while (pathCount < varray.Count - 1);
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            boss.isHit = true;
            LevelControl.Instance.player.GetComponent<player>().setHit(-(int)atk, 1);

            Destroy(gameObject);
        }
    }



    /// <summary>
    /// 贝塞尔曲线算法
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static List<Vector3> QuXian(Transform obj)
    {
        count++;
        if (count % 2 == 0) // 偶数上凸， 奇数下凸
        {
            p0 = obj.localPosition;
            // Control points are in local space with x set to zero. The start's local x feeds the
            // z axis, so the curve ends 18 units further in z at the starting height.
            p1 = new Vector3(0, p0.y - 3, p0.x + 6);
            p2 = new Vector3(0, p0.y + 3, p0.x + 12);
            p3 = new Vector3(0, p0.y, p0.x + 18);
        }
        else
        {
            p0 = obj.localPosition;
            p1 = new Vector3(0, p0.y + 3, p0.x + 6);
            p2 = new Vector3(0, p0.y - 3, p0.x + 12);
            p3 = new Vector3(0, p0.y, p0.x + 18);
        }

        varray = new List<Vector3>();
        t = 0;
        // t steps by 0.01 starting from 0.01, and three rounds of Lerp evaluate the cubic curve at
        // each step. This adds roughly 100 points, the first of which is just past p0 rather than
        // p0 itself.
        do // do- while 第一次必执行
        {
            t += 0.01f;
            a1 = Vector3.Lerp(p0, p1, t);
            a2 = Vector3.Lerp(p1, p2, t);
            a3 = Vector3.Lerp(p2, p3, t);
            b1 = Vector3.Lerp(a1, a2, t);
            b2 = Vector3.Lerp(a2, a3, t);
            Vector3 b = Vector3.Lerp(b1, b2, t);
            varray.Add(b);
        } while (t <= 1);
        return varray;

    }
}
