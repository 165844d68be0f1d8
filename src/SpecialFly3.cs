/*
 * Drives a flying enemy each frame. It waits while the game is paused, not in state 0, the player
 * is parachuting, or it is more than 300 pixels past either screen edge. Otherwise it either
 * patrols around centrePos or, when the player is close and below it, moves in on the player's x
 * and drops a zhaDanFly object every two seconds. The yingCang child is hidden when hp reaches 0
 * and shown again in OnEnable and OnDisable, so a re-enabled instance comes back visible.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

/// <summary>
/// 敌人脚本_空中敌人_特殊飞机_会丢炸弹
/// </summary>
public class SpecialFly3 : EnemySmall
{
    /// <summary>
    /// Seconds counted toward the next drop; it only advances while Attack runs, so time spent
    /// patrolling does not count toward the two-second wait.
    /// </summary>
    private float attackTImerThis;
    public GameObject zhaDanFly;
    private GameObject yingCang;
    public GameObject BulletEffect1007;
    void Awake()
    {    //初始化
        base.Awake();
    }
    void Start()
    {    //共通开始执行方法
        base.Start();
        // The child is found by name, so the prefab needs an Enemy_yinyinglong child;
        // material_this is then taken from that child's SkinnedMeshRenderer rather than from the
        // root.
        yingCang = transform_this.Find("Enemy_yinyinglong").gameObject;
        material_this = yingCang.transform.GetComponent<SkinnedMeshRenderer>().material;
    }
    void OnEnable()
    {
        base.OnEnable();
        if (yingCang != null)
        {
            yingCang.SetActive(true);
        }
    }
    void Update()
    {    //敌人控制
        if (LevelControl.isPause || LevelControl.gameState != 0)
        {
            return;
        }
        if (hp <= 0)
        {
            yingCang.SetActive(false);
            return;
        }
        if (LevelControl.Instance != null && LevelControl.Instance.playerObj != null && LevelControl.Instance.playerObj.playerParachuteTime > 0)
        {
            return;
        }
        if (Camera.main != null)
        {
            //判断person在镜头右侧画面时
            if (Camera.main.WorldToScreenPoint(transform_this.position).x > Screen.width + 300 || Camera.main.WorldToScreenPoint(transform_this.position).x < -300)
            {
                return;
            }
        }

        // Attack mode needs a playerEnemyDis() value under 10 and the enemy level with or at most
        // 5 units above the player; for example, a player 6 units below keeps it patrolling.
        if (LevelControl.Instance.player != null && (playerEnemyDis() < 10) && (LevelControl.Instance.player.position.y <= transform_this.position.y && transform_this.position.y - LevelControl.Instance.player.position.y <= 5))
        {
            if (LevelControl.Instance.player != null)
            {
                Attack();
            }
        }
        else if (LevelControl.Instance.player != null)
        {
            PatrolControl();
        }
    }
    void Attack()
    {    //攻击
        attackTImerThis += Time.deltaTime;
        float disPlayer = Vector3.Distance(transform_this.position, LevelControl.Instance.player.position);
        //X轴相对距离>0.5向player移动
        if (Mathf.Abs(transform_this.position.x - LevelControl.Instance.player.position.x) >= 0.5f)
        {
            JudgePlayerPos();    //判断player方向
            transform_this.Translate(Vector3.forward * Time.deltaTime * moveSpeed, Space.Self);    //敌人位移
            anim.Play("Run");
        }
        //<0.5时
        else
        {
            // When over the player (under 0.5 units apart on x) it drops only once the timer
            // reaches 2 seconds, then restarts the count; between drops it goes back to Run unless
            // Attack is still playing.
            if (attackTImerThis >= 2f)
            {
                anim.Play("Attack");
                StartCoroutine(AttackIE());
                StartCoroutine(AttackTimer(attackEffect, 0.5f, 0));
                attackTImerThis = 0;
            }
            else
            {
                if (!anim.IsPlaying("Attack"))
                {
                    anim.Play("Run");
                }
            }
        }
    }
    IEnumerator AttackIE()
    {
        // The bomb appears 0.2 s after the Attack animation starts; the zhaDanFly prefab must
        // carry an EnemyAtkBox, which is handed this enemy and the effect prefab.
        yield return new WaitForSeconds(0.2f);
        GameObject obj = Instantiate(zhaDanFly, transform_this.position, Quaternion.Euler(0, 90, 0)) as GameObject;
        obj.GetComponent<EnemyAtkBox>().enemy = this;
        obj.GetComponent<EnemyAtkBox>().BulletEffect1007 = BulletEffect1007;
    }
    //巡逻
    protected void PatrolControl()
    {
        float dis_person_This = Vector3.Distance(transform_this.position, centrePos);    //自身距离中心位置距离
        // Direction only changes once the enemy is farther than patrolRange from centrePos: left
        // of the centre it clears isPatrolDre, at or right of it it sets it, so inside the range
        // it keeps its current heading.
        if (dis_person_This > patrolRange)
        {    //超出巡逻范围时
            if (transform_this.position.x < centrePos.x)
            {
                isPatrolDre = false;
            }
        }
        if (dis_person_This > patrolRange)
        {
            if (transform_this.position.x >= centrePos.x)
            {
                isPatrolDre = true;
            }
        }
        if (isPatrolDre)
        {
            anim.Play("Run");
            // isPatrolDre true means a yaw of 270 with the canvas at 90; false swaps both, so the
            // health bar's yaw always offsets the body's.
            transform_this.localRotation = Quaternion.Euler(0, 270, 0);

            transform_this.Translate(Vector3.forward * Time.deltaTime * moveSpeed, Space.Self);
            //血条方向保持
            canvas.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 90, 0);
        }
        else
        {
            anim.Play("Run");
            transform_this.localRotation = Quaternion.Euler(0, 90, 0);
            transform_this.Translate(Vector3.forward * Time.deltaTime * moveSpeed, Space.Self);
            //血条方向保持
            canvas.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 270, 0);
        }
    }
    void OnDisable()
    {
        if (yingCang != null)
        {
            yingCang.SetActive(true);
        }
        // Re-showing yingCang here undoes the hiding done at hp 0, before the inherited Init runs.
        Init();
    }
}
