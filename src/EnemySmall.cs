/*
 * Drives one small enemy through a per-frame state machine. Update stops when the level is paused,
 * gameState is non-zero, the player is parachuting, or the enemy is more than 300 pixels off
 * either side of the screen; otherwise State switches between standby, patrol, attack, hit-stun
 * and death. Init loads stats from EnemyControl's table and scales hp. Hit applies bullet buffs,
 * subtracts hp and can force Rigidity or Death. The Death branch removes the enemy from
 * LevelControl.enemyList, rolls drops, and starts ExplodeTimer, which hands the object back to
 * EnemyPool and deactivates it.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 小型敌人类
/// </summary>
public class EnemySmall : EnemyBase
{
    /// <summary>
    /// When set on a non-destruction enemy, each hit it survives switches it to Rigidity, where the
    /// "hit" clip plays until 0.3 s into the clip.
    /// </summary>
    public bool isRigidity;
    /// <summary>
    /// Marks a self-destructing variant. It skips the material lookup in Awake, the red flash and
    /// the hit effects. Its kill is counted in Hit instead of in the Death branch, and on death it
    /// damages a player within distance 1 before its shorter 1-second return to the pool.
    /// </summary>
    public bool isDestruction;
    //是否飞行
    public FlyFloor flyFloor;
    //编号
    public int enemyNumber;
    /// <summary>
    /// Awake sets it to Standby, and ExplodeTimer sets it back before pooling; Hit and State both
    /// write it, and Death or AlreadyDeath make Hit return at once.
    /// </summary>
    public EnemyState enemyState;
    /// <summary>
    /// Cached from EnemyControl in Start; DeathDrop reads its probability, coin-count range and
    /// unit price, and Hit reads unitPrice for id 1014.
    /// </summary>
    private GoldDrop gold;
    /// <summary>
    /// Largest vertical gap to the player allowed for entering Attack and for staying in most
    /// attack routines.
    /// </summary>
    protected float axisSize_Y = 3;
    //计算攻击速度倍率（攻速时间）
    public float atkSpeedTimer = 0;
    //状态持续
    private float stateTime = 0;
    private float buffTimer = 0;
    /// <summary>
    /// Seconds spent patrolling before going back to Standby; Init picks it with the integer
    /// overload of Random.Range, so it is 4, 5 or 6.
    /// </summary>
    private float patrolTime = 0;
    /// <summary>
    /// Seconds in Standby before patrolling, a float drawn from 1 to 2.1 in Init; the Standby
    /// branch only starts checking for the player after 1.5 s.
    /// </summary>
    private float standbyTime = 0;
    //动画
    public Animation anim;
    protected Transform transform_this;
    protected Material material_this;
    protected GameObject atkBox;
    public GameObject canvas;
    //巡逻范围
    protected Vector3 centrePos;
    //巡逻方向
    protected bool isPatrolDre = false;
    //巡逻范围距离
    public float patrolRange;
    //死亡爆炸效果
    public GameObject ExplodeEffects;
    //攻击特效
    public GameObject attackEffect;
    public GameObject attackEffect2;
    //瞬间变红颜色
    private Color myColor = Color.white;
    /// <summary>
    /// OnEnable arms it; the Death branch plays "die" and hides the canvas children only once while
    /// it is true.
    /// </summary>
    private bool isPlayDeathAnim = false;
    private GameObject hp_canvas;
    private Slider hp_Slider;
    /// <summary>
    /// Fire clock for ProgressAttack_7; a bomb is thrown once it passes 2, and starting at 3 lets
    /// the first throw happen on the first qualifying frame.
    /// </summary>
    private float timer = 3;
    private int count = -1;
    //算hp
    private float hpValue;
    /// <summary>
    /// Lets HpEffectIE start the low-health blink only once; OnEnable and the Death branch set it
    /// back to true.
    /// </summary>
    private bool isHp = true;
    //敌人移动速度 上下左右
    private float speed = 8;
    //判断是否进入游戏画面
    private bool isScreen = false;
    //狼人的爪子
    public BoxCollider clawBox;
    int atk_1004 = 0;
    //机器人
    private float attackTImer;
    /// <summary>
    /// For ProgressAttack_4 and _7 this is a template that is instantiated per shot. For id 1011 it
    /// is a single object that is reused, and its activeSelf both blocks a new shot and stops
    /// JudgePlayerPos from turning the enemy.
    /// </summary>
    public GameObject bullet;
    private Transform bulletParent;
    public GameObject bulletEffect;
    /// <summary>
    /// ProgressAttack_4 zeroes attackTImer whenever this byte is 0: on its first call, and then
    /// every 256th call, because the byte increment wraps.
    /// </summary>
    byte count_1008;
    /// <summary>
    /// The next five objects are the charge, dust and muzzle effects and the shell template that
    /// the Tank coroutine shows and spawns for id 1012.
    /// </summary>
    public GameObject dustTank_eff;
    public GameObject gatherTank_eff;
    public GameObject gunTank_eff;
    public GameObject bulletTank;
    public GameObject bulletTank_eff;
    public bool move = false;
    private Vector3 playerPos;
    private float distanceToTarget;
	public Transform zhaDan_perfab;

    /// <summary>
    /// Indexed by hit type in EnemyHitEffect: 0 gun, 1 sword, 2 ice, 3 fire, 4 laser, so
    /// non-destruction enemies need at least five entries.
    /// </summary>
    public GameObject[] HitEffects;
    #region 函数体
    public void Awake()
    {
        // Caches the transform, the Animation and the "centre" child, which serves as this enemy's
        // handle in LevelControl's list and as the point where drops spawn. It then finds the
        // material whose color is restored after hit, ice and death tints.
        enemyState = EnemyState.Standby;
        transform_this = transform;
        anim = GetComponent<Animation>();
        centre = transform_this.Find("centre");
        if (!isDestruction && flyFloor!=FlyFloor.Fly)
        {
            // The second child is treated as the visible model here and also in Death and
            // ExplodeTimer, which hide and show it.
            material_this = transform_this.GetChild(1).GetComponent<SkinnedMeshRenderer>().material;
        }   
        if (!isDestruction)
        {
            if (material_this == null && flyFloor != FlyFloor.Fly)
            {
                // Builds the fallback child name from enemyNumber+1, padding with a zero below 10:
                // enemyNumber 4 gives "Enemy_05" and 11 gives "Enemy_12".
                if (enemyNumber + 1 > 9)
                {
                    material_this = transform_this.Find("Enemy_" + (enemyNumber + 1)).GetComponent<Material>();
                }
                else
                {
                    material_this = transform_this.Find("Enemy_0" + (enemyNumber + 1)).GetComponent<Material>();
               }
            }
        }
        if (material_this != null)
        {
            // The original color is captured only once, before any tint, so later restores return
            // to the authored color.
            myColor = material_this.color;
        }     
    }
    public void OnEnable()
    {
        // The check keeps a pooled object from being listed twice when it is enabled again.
        if (!LevelControl.enemyList.Contains(centre))
        {
            LevelControl.enemyList.Add(centre);
        }
        centrePos = transform_this.position;
        // A large start value lets a re-enabled enemy attack at once unless atkSpeed is over 10;
        // on the first spawn, Start runs Init afterwards and overwrites atkSpeedTimer with
        // atkSpeed.
        atkSpeedTimer = 10;
        attackTImer = 10;
        // Id 1008 starts both clocks at zero, so it waits a full interval before its first shot.
        if (id == 1008)
        {
            atkSpeedTimer = 0;
            attackTImer = 0;
        }
        if (isWanted)
        {
            canvas.transform.Find("Wanted").gameObject.SetActive(true);
        }
        hp_canvas = canvas.transform.Find("HP").gameObject;
        hp_Slider = hp_canvas.GetComponent<Slider>();
        // Resets the HP bar to green and full, since a pooled instance may come back with the bar
        // drained.
        hp_canvas.transform.GetChild(0).GetComponent<Image>().color = Color.green;
        hp_Slider.value = 1;
        isHp = true;
        // Re-arms the one-shot death animation for this life.
        isPlayDeathAnim = true;
        if (material_this != null)
        {
            material_this.color = myColor;
        }

    }
    public void Start()
    {
        isScreen = true;
        Init();
        gold = EnemyControl.Instance.goldDrop;
        // Only ids 1003, 1005 and 1010 look up the AtkBox child; ProgressAttack_1 and _3 use
        // atkBox without a null check, so those prefabs need it.
        if (id == 1003 || id == 1005 || id == 1010)
        {
            atkBox = transform_this.Find("AtkBox").gameObject;
        }
        if (!LevelControl.enemyList.Contains(centre))
        {
            LevelControl.enemyList.Add(centre);
        }
    }
    /// <summary>
    /// 重写数据
    /// </summary>
    public void Init()
    {
        // Loads stats by enemyNumber and then scales hp: by heroAddition when guanType is 1, and
        // always by PowerAddition, truncating to int each time. Example: base hp 100, heroAddition
        // 1.5 and PowerAddition 2 give 150, then 300. maxHp is set to the scaled value.
        EnemyInfo enemyInfo = EnemyControl.Instance.enemyInfo_idiction[enemyNumber];
        name = enemyInfo.name;
        id = enemyInfo.id;
        attackDis = enemyInfo.attackDis;
        moveSpeed = enemyInfo.moveSpeed;
        maxMoveSpeed = enemyInfo.moveSpeed;
        hp = enemyInfo.hp;
        if (enemyNumber == 12)
        {
            Debug.Log("enemy12的hp" + hp);
        }
        attack = enemyInfo.attack;
        atkSpeed = enemyInfo.attackSpeed;
        maxHp = enemyInfo.hp;
        //英雄等级属性加成
        heroAddition = EnemyControl.Instance.HeroLevel;
        if (GameData.guanType == 1)
        {
            hp = (int)(hp * heroAddition);
        }
        // A zero multiplier is logged and written back as 1 on the shared EnemyControl, so every
        // later Init uses 1 as well.
        if (EnemyControl.Instance.PowerAddition == 0)
        {
            Debug.Log("BOSS初始化出错了----------------------------");
            EnemyControl.Instance.PowerAddition = 1;
        }
        hp = (int)(hp * EnemyControl.Instance.PowerAddition);
        // Keeps a small base hp times a small multiplier from truncating to 0, which would make
        // State kill the enemy on its first frame.
        if (hp == 0)
        {
            hp = 1;
        }
        maxHp = hp;
        // The current position becomes the centre that PatrolControl measures patrolRange from.
        centrePos = transform_this.position;
        // Starts the attack clock at its full interval so the first attack can come without
        // waiting.
        atkSpeedTimer = atkSpeed;
        patrolTime = UnityEngine.Random.Range(4, 7);
        standbyTime = UnityEngine.Random.Range(1, 2.1f);
        if (material_this != null)
        {
            material_this.color = myColor;
        }
        ExplodeEffects.SetActive(false);
        //怪物行动范围
        if (patrolRange <= 1)
        {
            patrolRange = 3;
        }
    }
    public void Update()
    {
        // A zero attack is taken to mean the stats are not loaded yet, so Init runs again each
        // frame until attack comes back non-zero.
        if (attack == 0)
        {
            Init();
        }
        // While the level is paused or not in state 0, the animation is stopped and no state logic
        // runs, so clocks that use Time.deltaTime stop too.
        if (LevelControl.isPause || LevelControl.gameState != 0)
        {
            anim.Stop();
            return;
        }
        if (LevelControl.Instance != null && LevelControl.Instance.playerObj != null && LevelControl.Instance.playerObj.playerParachuteTime > 0)
        {
            return;
        }
        // Measures the horizontal screen position with a 300-pixel margin on each side; off-screen
        // enemies skip State entirely, including the death sequence, until they come back into
        // view.
        if (Camera.main != null && (Camera.main.WorldToScreenPoint(transform_this.position).x > Screen.width + 300 || Camera.main.WorldToScreenPoint(transform_this.position).x < -300))
        {
            isScreen = false;
        }
        else
        {
            isScreen = true;
        }
        if (isScreen)
        {
            State();
        }
    }
    public void State()
    {
        // Any route that drops hp to 0 or below, not only Hit, ends up in the Death branch on the
        // next State call.
        if (hp <= 0 && enemyState != EnemyState.AlreadyDeath && enemyState != EnemyState.Death)
        {
            enemyState = EnemyState.Death;
       
        }
        switch (enemyState)
        {
            case EnemyState.Birth:
                enemyState = EnemyState.Standby;
                break;
            case EnemyState.Standby:
                // Id 1015 is set to Attack here, but the rest of this branch still runs this
                // frame, so the standby timer can overwrite it with Patrol.
                if (id == 1015)
                {
                    enemyState = EnemyState.Attack;
                }
                if (clawBox != null)
                {
                    clawBox.enabled = false;
                }
                if (anim != null && anim["idle"] != null)
                {
                    anim.Play("idle");
                }
                stateTime += Time.deltaTime;
                // The player check starts only after 1.5 s of standby; AttackState may set Attack,
                // and the standbyTime test below can still replace that with Patrol in the same
                // frame.
                if (stateTime >= 1.5f)
                {
                    AttackState();
                }
                if (stateTime >= standbyTime)
                {
                    stateTime = 0;
                    enemyState = EnemyState.Patrol;
                }
                break;
            case EnemyState.Patrol:
                // Id 1015 does nothing in Patrol; it only leaves through a hit, death, or an
                // outside state change.
                if (id == 1015)
                {
                    return;
                }
                if (clawBox != null)
                {
                    clawBox.enabled = false;
                }
                // PatrolControl may set Standby at the patrol edge, then AttackState may set
                // Attack; the last write wins.
                PatrolControl();
                AttackState();
                anim.Play("move");
                stateTime += Time.deltaTime;
                if (stateTime >= patrolTime)
                {
                    stateTime = 0;
                    enemyState = EnemyState.Standby;
                }
                break;
            case EnemyState.Attack:
                if ((flyFloor == FlyFloor.Floor && !isDestruction) || (flyFloor == FlyFloor.Floor && isDestruction))
                {
                    // Only floor enemies run an attack routine, chosen by id; ids not listed here
                    // do nothing while in Attack.
                    if (id == 1002 || id == 1005 || id == 1004 || id == 1014)
                    {
                        ProgressAttack_0();
                    }
                    else if (id == 1003)
                    {
                        ProgressAttack_1();
                    }
                    else if (id == 1009)
                    {
                        ProgressAttack_0();
                    }
                    else if (id == 1010)
                    {
                        ProgressAttack_3();
                    }
                    else if (id == 1001 || id == 1008)
                    {
                        ProgressAttack_4();
                    }
                    else if (id == 1011)
                    {
                        ProgressAttack_5();
                    }
                    else if (id == 1012)
                    {
                        ProgressAttack_6();                       
                    }
                    else if (id == 1015)
                    {
                        ProgressAttack_7();
                    }
                }
                break;
            case EnemyState.Rigidity:
                // Attack visuals are hidden first so a hit interrupts any attack effect.
                if (attackEffect != null)
                {
                    attackEffect.SetActive(false);
                }
                if (attackEffect2 != null)
                {
                    attackEffect2.SetActive(false);
                }
                // Without a "hit" clip the stun ends at once.
                if (anim == null || anim["hit"] == null)
                {
                    enemyState = EnemyState.Standby;
                    return;
                }
                if (!anim.IsPlaying("hit"))
                {
                    anim.Play("hit");
                    // Id 1015 also flashes attackEffect for 0.5 s each time the hit clip starts.
                    if (id == 1015)
                    {
                        StartCoroutine(HitEffectIE(attackEffect, 0.5f));
                    }
                }
                // Reads the clip time rather than waiting for the clip to end, so the stun lasts
                // about 0.3 s whatever the clip length.
                if (anim["hit"].time >= 0.3f)
                {
                    enemyState = EnemyState.Standby;
                }
                break;
            case EnemyState.Death:
                // The Death branch runs in two phases. While "die" plays, the method returns early
                // each frame. Once the clip stops, the state becomes AlreadyDeath, so the cleanup
                // below runs exactly once.
                if (LevelControl.enemyList.Contains(centre))
                {
                    LevelControl.enemyList.Remove(centre);
                }
                if (atkBox != null)
                {
                    atkBox.SetActive(false);
                }
                if (anim != null && anim["die"] != null)
                {
                    if (material_this != null)
                    {
                        // Greys the model for the duration of the death clip.
                        material_this.color = new Color(0.5f, 0.5f, 0.5f, 1);
                    }
                    if (isPlayDeathAnim)
                    {
                        anim.Play("die");
                        isPlayDeathAnim = false;
                        for (int i = 0; i < canvas.transform.childCount; i++)
                        {
                            canvas.transform.GetChild(i).gameObject.SetActive(false);
                        }
                    }
                    if (anim.IsPlaying("die"))
                    {
                        return;
                    }
                }
                enemyState = EnemyState.AlreadyDeath;
                // Destruction variants are counted in Hit instead, so this avoids counting them
                // twice.
                if (!isDestruction)
                {
                    LevelControl.Instance.setKillEnemyNum();
                }
                LevelControl.Instance.shankCamera();
                if (attackEffect != null)
                {
                    attackEffect.SetActive(false);
                }
                if (attackEffect2 != null)
                {
                    attackEffect2.SetActive(false);
                }
                hp_canvas.SetActive(false);
                if (isWanted)
                {
                    LevelControl.Instance.setMapKillTarget();
                }
                for (int i = 0; i < canvas.transform.childCount; i++)
                {
                    canvas.transform.GetChild(i).gameObject.SetActive(false);
                }
                // Drops are rolled while centre still marks the body's position, before the model
                // is hidden.
                DeathDrop();
                // Disables the collider so the corpse cannot take more hits or block rays;
                // ExplodeTimer enables it again before pooling.
                GetComponent<Collider>().enabled = false;
                if (clawBox != null)
                {
                    clawBox.enabled = false;
                }
                ExplodeEffects.SetActive(true);
                // Death hides the model and starts ExplodeTimer, which later returns the object to
                // the pool.
                Death();
                isHp = true;
                isWanted = false;
                GameRunSetting.setAddKillEnemy();
				LevelControl.RemoveEnemy (this.centre.gameObject);
                break;
            default:
                break;
        }
    }
    public override bool IsDeath()
    {
        if (hp <= 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    //怪物死亡
    private void Death()
    {
        // Destruction variants hurt the player if within distance 1 and are pooled after 1 s.
        // Other enemies are pooled after 2 s, hiding the flying enemy's own MeshRenderer when it
        // has one and otherwise the second child.
        if (isDestruction)
        {
            if (playerEnemyDis() <= 1)
            {
                LevelControl.Instance.playerObj.setHit(-(int)attack, 1, null);
            }
            transform_this.GetChild(1).gameObject.SetActive(false);
            StartCoroutine(ExplodeTimer(1));
        }
        else
        {
            if (attackEffect != null)
            {
                attackEffect.SetActive(false);
            }
            if (flyFloor == FlyFloor.Fly && GetComponent<MeshRenderer>() != null)
            {
                GetComponent<MeshRenderer>().enabled = false;
            }
            else
            {
                transform_this.GetChild(1).gameObject.SetActive(false);
            }
            StartCoroutine(ExplodeTimer(2));
        }

    }
    private void DeathDrop()
    {
        // Each configured drop whose idArray contains this id gets one roll. The 0–1 probability
        // is scaled to a percentage and compared with an integer from 0 to 99. Example: 0.25
        // becomes 25, so rolls 0–24 drop it, a 25% chance. The drop name picks the prop type.
        List<GoodsDrop> goodsDrop = EnemyControl.Instance.goodsDrop;
        for (int i = 0; i < goodsDrop.Count; i++)
        {
            if (goodsDrop[i].name == "医疗包")
            {
                for (int j = 0; j < goodsDrop[i].idArray.Count; j++)
                {
                    if (id == goodsDrop[i].idArray[j])
                    {
                        float oriProbability = goodsDrop[i].probability;
                        float probability = oriProbability * 100;
                        int temp = UnityEngine.Random.Range(0, 100);
                        if (temp < probability)
                        {
                            EffManager.Instance().addPropItem(PropType.item_addHpBox, centre.position);
                        }
                        // Stops scanning idArray after the first match, so one entry never drops
                        // twice.
                        break;
                    }
                }
            }
            else if (goodsDrop[i].name == "手雷")
            {
                //开启手雷使用教程后，敌人才会掉落手雷
                if (GameData.guideProgress < 107)
                {
                    continue;
                }
                for (int j = 0; j < goodsDrop[i].idArray.Count; j++)
                {
                    if (id == goodsDrop[i].idArray[j])
                    {
                        float oriProbability = goodsDrop[i].probability;
                        float probability = oriProbability * 100;
                        int temp = UnityEngine.Random.Range(0, 100);
                        if (temp < probability)
                        {
                            EffManager.Instance().addPropItem(PropType.item_addGrenades, centre.position);
                        }
                        break;
                    }
                }
            }
            else if (goodsDrop[i].name == "血瓶")
            {
                for (int j = 0; j < goodsDrop[i].idArray.Count; j++)
                {
                    if (id == goodsDrop[i].idArray[j])
                    {
                        float oriProbability = goodsDrop[i].probability;
                        float probability = oriProbability * 100;
                        int temp = UnityEngine.Random.Range(0, 100);
                        if (temp < probability)
                        {
                            EffManager.Instance().addPropItem(PropType.item_addhp, centre.position);
                        }
                        break;
                    }
                }
            }
            else if (goodsDrop[i].name == "弹夹")
            {
                for (int j = 0; j < goodsDrop[i].idArray.Count; j++)
                {
                    if (id == goodsDrop[i].idArray[j])
                    {
                        float oriProbability = goodsDrop[i].probability;
                        float probability = oriProbability * 100;
                        int temp = UnityEngine.Random.Range(0, 100);
                        if (temp < probability)
                        {
                            EffManager.Instance().addPropItem(PropType.item_addBullet, centre.position);
                        }
                        break;
                    }
                }
            }

        }
        //金币掉落
        int temp2 = UnityEngine.Random.Range(0, 100);
        // Gold probability is compared directly as a percentage, with no scaling; id 1013 always
        // drops gold.
        if (temp2 < gold.probability || id == 1013)
        {
            // The integer Range is exclusive at the top, so maxNum+1 makes maxNum reachable.
            // Example: min 2, max 4 gives 2 to 4 coins; 3 coins at unitPrice 10 give 30.
            int temp1 = UnityEngine.Random.Range(gold.minNum, gold.maxNum + 1);
            int money = temp1 * gold.unitPrice;

            EffManager.Instance().addMoney(money, centre.position, temp1);
        }
    }
    #region 移动
    IEnumerator ExplodeTimer(float timer)
    {
        // Waits out any pause, turns off gravity so the dead body does not fall, then waits the
        // given seconds of scaled time. After that it restores the renderer, moves the object to
        // the origin, resets the state to Standby and pushes it to EnemyPool. Last it restores the
        // model, gravity, collider and explosion so the object is clean before SetActive(false)
        // triggers OnDisable.
        while (LevelControl.isPause || LevelControl.gameState != 0)
        {
            yield return null;
        }
        GetComponent<Rigidbody>().useGravity = false;
        yield return new WaitForSeconds(timer);
        while (LevelControl.isPause || LevelControl.gameState != 0)
        {
            yield return null;
        }
        if (flyFloor == FlyFloor.Fly && GetComponent<MeshRenderer>() != null)
        {
            GetComponent<MeshRenderer>().enabled = true;
        }
        transform_this.position = Vector3.zero;
        enemyState = EnemyState.Standby;
        EnemyPool.Instance.EnemyPush(gameObject);
        transform_this.GetChild(1).gameObject.SetActive(true);
        GetComponent<Rigidbody>().useGravity = true;
        GetComponent<Collider>().enabled = true;
        ExplodeEffects.SetActive(false);
        gameObject.SetActive(false);
    }
    //地面敌人攻击
    private void ProgressAttack_0()
    {
        // Short-range pattern for ids 1002, 1004, 1005, 1009 and 1014. Beyond 8 units, too far off
        // vertically, or more than 1 unit above the player, it goes back to Standby unless
        // attack01 is playing. Otherwise it walks toward the player and attacks when its clock
        // allows.
        atkSpeedTimer += Time.deltaTime;
        float distance = Vector3.Distance(transform_this.position, LevelControl.Instance.player.position);
        if (distance > 8 || Mathf.Abs(LevelControl.Instance.player.position.y - transform_this.position.y) > axisSize_Y || transform_this.position.y - LevelControl.Instance.player.position.y > 1)
        {
            if (!anim.IsPlaying("attack01"))
            {
                enemyState = EnemyState.Standby;
            }
        }
        // Walking starts one second before the attack is ready. Example: with atkSpeed 2, a
        // distant enemy idles facing the player until its clock reaches 1 s, then advances, and
        // can attack at 2 s once it is within attackDis with ground ahead.
        if (distance > attackDis && atkSpeedTimer >= atkSpeed - 1 && RayGround() && !anim.IsPlaying("attack01"))
        {
            anim.Play("move");
            JudgePlayerPos();
            transform_this.Translate(Vector3.forward * Time.deltaTime * moveSpeed, Space.Self);
        }
        else
        {
            JudgePlayerPos();
            if (atkSpeedTimer >= atkSpeed && RayGround())
            {
                anim.Play("attack01");
                // Restarts the interval at the swing, so attacks are at least atkSpeed seconds
                // apart.
                atkSpeedTimer = 0;
                GameObject effect = null;
                if (id == 1001)
                {
                    effect = transform_this.Find("Enmey_01@effects_attack").gameObject;
                    if (effect != null)
                    {
                        StartCoroutine(AttackTimer(effect, 0.5f));
                    }
                }
                if (id == 1002)
                {
                    // The delay and visible time of the effect differ by id: 1002 shows it after
                    // 0.1 s for 0.5 s, 1005 after 0.2 s for 0.2 s, and 1004 at once for 0.8 s.
                    StartCoroutine(AttackTimer(attackEffect, 0.5f, 0.1f));
                }
                if (id == 1005)
                {
                    StartCoroutine(AttackTimer(attackEffect, 0.2f, 0.2f));
                }             
                if (id == 1004)
                {
                    StartCoroutine(AttackTimer(attackEffect, 0.8f, 0));
                }
            }
            else
            {
                if (!anim.IsPlaying("attack01"))
                {
                    anim.Play("idle");
                }

            }
        }
        RayGround();
    }
    public IEnumerator AttackTimer(GameObject obj, float time, float timer = 0)
    {
        // Waits out any pause, waits the delay, and shows the object only if the enemy is still
        // alive. It hides the object again after the given time, checking for pause before each
        // step.
        while (LevelControl.isPause || LevelControl.gameState != 0)
        {
            yield return null;
        }
        yield return new WaitForSeconds(timer);
        while (LevelControl.isPause || LevelControl.gameState != 0)
        {
            yield return null;
        }
        if (hp > 0)
        {
            obj.SetActive(true);
        }

        yield return new WaitForSeconds(time);
        while (LevelControl.isPause || LevelControl.gameState != 0)
        {
            yield return null;
        }
        obj.SetActive(false);
    }
    //独眼怪攻击
    private void ProgressAttack_1()
    {
        // Charging attack for id 1003. When it leaves range it hides atkBox and its effect, sets
        // the clock to 2 and returns to Standby. Otherwise it approaches like ProgressAttack_0,
        // then charges forward with the hitbox on.
        float distance = Vector3.Distance(transform_this.position, LevelControl.Instance.player.position);
        atkSpeedTimer += Time.deltaTime;
        if (distance > 8 || Mathf.Abs(LevelControl.Instance.player.position.y - transform_this.position.y) > axisSize_Y
         || transform_this.position.y - LevelControl.Instance.player.position.y > 1)
        {
            atkBox.SetActive(false);
            // Leaving range sets the clock to 2 s, so the next approach starts partly charged.
            atkSpeedTimer = 2;
            enemyState = EnemyState.Standby;

            attackEffect.SetActive(false);
        }
        if (distance > attackDis && atkSpeedTimer >= atkSpeed - 1 && RayGround())
        {
            atkBox.SetActive(false);
            anim.Play("move");
            JudgePlayerPos();
            transform_this.Translate(Vector3.forward * Time.deltaTime * moveSpeed, Space.Self);
            attackEffect.SetActive(false);
        }
        else
        {
            if (RayGround())
            {
                // The charge starts strictly after atkSpeed and moves at twice moveSpeed. It ends
                // once the player is out of attackDis or the clock reaches 3.5 s. Example: with
                // atkSpeed 2, a charge that keeps contact runs from 2 s to 3.5 s, then the clock
                // resets to 0.
                if (atkSpeedTimer > atkSpeed)
                {
                    atkBox.SetActive(true);
                    float mySpeed = moveSpeed + moveSpeed;
                    anim.Play("attack01");
                    if (attackEffect != null)
                    {
                        attackEffect.SetActive(true);
                    }

                    transform_this.Translate(Vector3.forward * Time.deltaTime * mySpeed, Space.Self);
                    distance = Vector3.Distance(transform_this.position, LevelControl.Instance.player.position);
                    if (distance > attackDis || atkSpeedTimer >= 3.5f)
                    {
                        atkBox.SetActive(false);
                        atkSpeedTimer = 0;
                        JudgePlayerPos();
                        transform_this.Translate(Vector3.forward * Time.deltaTime * mySpeed, Space.Self);
                        anim.Play("idle");
                        if (attackEffect != null)
                        {
                            attackEffect.SetActive(false);
                        }

                    }
                }
                else
                {
                    
                    atkBox.SetActive(false);
                    if (anim["move"].time >= 0.2f)
                    {
                        anim.Play("idle");
                    }
                    anim.Play("idle");
                    if (attackEffect != null)
                    {
                        attackEffect.SetActive(false);
                    }
                    JudgePlayerPos();
                }
            }
            else
            {
                // With no ground ahead, the clock restarts, so it never charges off a ledge.
                atkSpeedTimer = 0;
                JudgePlayerPos();
                atkBox.SetActive(false);
                anim.Play("idle");
                if (attackEffect != null)
                {
                    attackEffect.SetActive(false);
                }
                JudgePlayerPos();
            }
        }
    }
    //狼人攻击
    private void ProgressAttack_2()
    {
        float distance = Vector3.Distance(transform_this.position, LevelControl.Instance.player.position);
        if (distance > attackDis && RayGround() && !anim.IsPlaying("attack01"))
        {
            anim.Play("move");
            JudgePlayerPos();
            transform_this.Translate(Vector3.forward * Time.deltaTime * moveSpeed, Space.Self);
        }
        else
        {
            atkSpeedTimer += Time.deltaTime;
            if (anim.IsPlaying("move"))
            {
                anim.IsPlaying("idle");
            }

            if (atkSpeedTimer >= atkSpeed)
            {
                if (!clawBox.enabled && atk_1004 == 0)
                {
                    if (anim["attack01"].speed == 1)
                    {
                        anim["attack01"].speed = 0.7f;
                    }

                    JudgePlayerPos();
                    atk_1004++;
                    clawBox.enabled = true;
                    anim.Play("attack01");
                }
                if (!anim.IsPlaying("attack01"))
                {
                    enemyState = EnemyState.Standby;
                    stateTime = 0;
                    clawBox.enabled = false;
                    atkSpeedTimer = 0;
                    atk_1004 = 0;
                }
            }
            else
            {
                if (!anim.IsPlaying("attack01"))
                {
                    anim.Play("idle");
                }              
            }
        }
    }
    //石人攻击
    private void ProgressAttack_3()
    {
        // Slam attack for id 1010; its hitbox and two effects stay on for a whole atkSpeed-long
        // window.
        float distance = Vector3.Distance(transform_this.position, LevelControl.Instance.player.position);

        // Because && binds tighter than ||, the attack01 check applies only to the vertical tests;
        // a distance over 8 always ends the attack here.
        if (distance > 8 || (Mathf.Abs(LevelControl.Instance.player.position.y - transform_this.position.y) > axisSize_Y
            || transform_this.position.y - LevelControl.Instance.player.position.y > 1) && !anim.IsPlaying("attack01"))
        {
            enemyState = EnemyState.Standby;
            atkSpeedTimer = 0;
            if (atkBox.activeSelf)
            {
                atkBox.SetActive(false);
            }
            attackEffect.SetActive(false);
            attackEffect2.SetActive(false);
        }
        if (distance > attackDis && RayGround() && !anim.IsPlaying("attack01"))
        {
            // While walking, the clock is pinned at 2, so once in reach the slam begins after
            // atkSpeed−2 more seconds. Example: atkSpeed 3 gives 1 s.
            atkSpeedTimer = 2;
            anim.Play("move");
            JudgePlayerPos();
            transform_this.Translate(Vector3.forward * Time.deltaTime * moveSpeed, Space.Self);
        }
        else
        {
            atkSpeedTimer += Time.deltaTime;
            // The slam covers clock values from atkSpeed up to twice atkSpeed. Example: atkSpeed 3
            // keeps the hitbox and effects on from 3 s to 6 s, then it resets and returns to
            // Standby.
            if (atkSpeedTimer >= atkSpeed)
            {
                if (!atkBox.activeSelf)
                {
                    atkBox.SetActive(true);
                    JudgePlayerPos();
                }
                anim.Play("attack01");
                attackEffect.SetActive(true);
                attackEffect2.SetActive(true);
                if (atkSpeedTimer >= atkSpeed * 2)
                {
                    atkSpeedTimer = 0;
                    if (atkBox.activeSelf)
                    {
                        atkBox.SetActive(false);
                    }
                    stateTime = 0;
                    enemyState = EnemyState.Standby;
                    attackEffect.SetActive(false);
                    attackEffect2.SetActive(false);
                }
            }
            else
            {
                if (!anim.IsPlaying("attack01"))
                {
                    anim.Play("idle");
                }               
            }
        }
        RayGround();
    }
    //机器人
    private void ProgressAttack_4()
    {
        // Ranged pattern for ids 1001 and 1008. It holds position within 10 units, walks closer
        // only when farther than 10, and fires one projectile every atkSpeed seconds on
        // attackTImer.
        if (count_1008 == 0)
        {
            attackTImer = 0;
        }
        count_1008++;
        attackTImer += Time.deltaTime;
        float distance = Vector3.Distance(transform_this.position, LevelControl.Instance.player.position);

        // The same precedence as in ProgressAttack_3 applies: distance over 10 always forces
        // Standby, and the attack01 guard covers only the vertical tests.
        if (distance > 10 || (Mathf.Abs(LevelControl.Instance.player.position.y - transform_this.position.y) > axisSize_Y
            || transform_this.position.y - LevelControl.Instance.player.position.y > 1) && !anim.IsPlaying("attack01"))
        {
            atkSpeedTimer = 2;
            enemyState = EnemyState.Standby;
        }
        if (distance > 10 && RayGround() && !anim.IsPlaying("attack01"))
        {
            anim.Play("move");
            JudgePlayerPos();
            transform_this.Translate(Vector3.forward * Time.deltaTime * moveSpeed, Space.Self);
        }
        else if (attackTImer >= atkSpeed)
        {
            JudgePlayerPos();
            anim.Play("attack01");
            // The offset is the muzzle position passed to Bullet, where the Bullet child is moved
            // before each shot.
            StartCoroutine(Bullet(new Vector3(0, 1.064f, 1.811f)));
            attackTImer = 0;
        }
        else
        {
            if (!anim.IsPlaying("attack01"))
            {
                anim.Play("idle");
            }           
        }
    }
    private void ProgressAttack_6()
    {
        // Cannon pattern for id 1012. It approaches to attackDis and then fires through Tank on a
        // fixed 1.5 s interval of attackTImer, not on atkSpeed.
        attackTImer += Time.deltaTime;
        float distance = Vector3.Distance(transform_this.position, LevelControl.Instance.player.position);

        if (distance > 8 || (Mathf.Abs(LevelControl.Instance.player.position.y - transform_this.position.y) > axisSize_Y
            || transform_this.position.y - LevelControl.Instance.player.position.y > 1) && !anim.IsPlaying("attack01"))
        {
            atkSpeedTimer = 2;
            enemyState = EnemyState.Standby;
        }
        if (distance > attackDis && RayGround() && !anim.IsPlaying("attack01"))
        {
            anim.Play("move");
            JudgePlayerPos();
            transform_this.Translate(Vector3.forward * Time.deltaTime * moveSpeed, Space.Self);
        }
        else
        {
            if (attackTImer >= 1.5)
            {
                JudgePlayerPos();
                anim.Play("attack01");
                StartCoroutine(Tank());
                attackTImer = 0;
            }
            else
            {
                if (!anim.IsPlaying("attack01"))
                {
                    anim.Play("idle");
                }              
            }
        }      
    }
    IEnumerator Tank()
    {
        // Sequence of one cannon shot: 0.2 s after the start the charge effect appears. After
        // another 0.3 s the dust and muzzle effects appear and a shell is spawned under the
        // muzzle, with a reference back to this enemy and its impact effect. After 0.2 s more all
        // three effects are hidden.
        while (LevelControl.isPause || LevelControl.gameState != 0)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.2f);
        gatherTank_eff.SetActive(true);
        while (LevelControl.isPause || LevelControl.gameState != 0)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.3f);
        while (LevelControl.isPause || LevelControl.gameState != 0)
        {
            yield return null;
        }
        dustTank_eff.SetActive(true);
        gunTank_eff.SetActive(true);
        GameObject bullet1 = GameObject.Instantiate(bulletTank) as GameObject;
        bullet1.transform.parent = gunTank_eff.transform;
        bullet1.transform.localPosition = Vector3.zero;
        bullet1.transform.localRotation = Quaternion.identity;
        // The shell gets this enemy and the impact effect object through its EnemySmallBuffet
        // component.
        bullet1.GetComponent<EnemySmallBuffet>().enemy = this;
        bullet1.GetComponent<EnemySmallBuffet>().BulletEffect1013 = bulletTank_eff;
        yield return new WaitForSeconds(0.2f);
        while (LevelControl.isPause || LevelControl.gameState != 0)
        {
            yield return null;
        }
        gatherTank_eff.SetActive(false);
        dustTank_eff.SetActive(false);
        gunTank_eff.SetActive(false);
    }
    void ProgressAttack_7()
    {
        // Bomb thrower for id 1015. It fires when a grounded player is within 8 units and less
        // than 1 unit apart vertically, or when a jumping player is within 4 units vertically,
        // with no horizontal limit in that case. The throw repeats every 2 s of timer.
        float distance = Vector3.Distance(transform_this.position, LevelControl.Instance.player.position);
        if ((distance < 8 && Mathf.Abs(transform.position.y - LevelControl.Instance.player.position.y) < 1 
            && (!LevelControl.Instance.player.GetComponent<player>().isjump)) || (LevelControl.Instance.player.GetComponent<player>().isjump && Mathf.Abs(transform.position.y - LevelControl.Instance.player.position.y) < 4))
        {         
            timer += Time.deltaTime;
            if (timer>2)
            {                                                                                                                                                                             
                JudgePlayerPos();
                anim.Play("hit");
				GameObject bullet1 = GameObject.Instantiate (bullet) as GameObject;
                bullet1.transform.position = transform.position;                                                     
                bullet1.GetComponent<SmallBomb>().damage = (int)attack;
                // A yaw of about 90 means facing +x (see JudgePlayerPos), so the bomb is told it
                // is not going left; every other yaw counts as left.
                bullet1.GetComponent<SmallBomb>().isLeft = transform.eulerAngles.y > 89 && transform.eulerAngles.y < 91  ? false:true;               
                timer = 0;
            }
        }
    }
    private void ProgressAttack_5()
    {
        // Lob attack for id 1011, using one reusable projectile. A new shot needs the projectile
        // inactive, more than 2 s on attackTImer, and attack01 not playing.
        attackTImer += Time.deltaTime;
        float distance = Vector3.Distance(transform_this.position, LevelControl.Instance.player.position);

        if (distance > 8 || (Mathf.Abs(LevelControl.Instance.player.position.y - transform_this.position.y) > axisSize_Y
            || transform_this.position.y - LevelControl.Instance.player.position.y > 1) && !anim.IsPlaying("attack01"))
        {
            atkSpeedTimer = 2;
            enemyState = EnemyState.Standby;
        }
        if (distance > attackDis && RayGround() && !anim.IsPlaying("attack01"))
        {
            atkSpeedTimer = 2;
            anim.Play("move");
            JudgePlayerPos();
            transform_this.Translate(Vector3.forward * Time.deltaTime * moveSpeed, Space.Self);
        }
        else
        {
            if (!bullet.activeSelf && attackTImer > 2 && !anim.IsPlaying("attack01"))
            {
                JudgePlayerPos();
                anim.Play("attack01");
                // Puts the reused projectile back at the launch point on the enemy before ShootIE
                // reads its world position.
                bullet.transform.localPosition = new Vector3(0, 0.686f, 0.461f);
                StartCoroutine(ShootIE());
            }
            else
            {
                if (!anim.IsPlaying("attack01"))
                {
                    anim.Play("idle");
                }
            }
        }
    }
    IEnumerator ShootIE()
    {
        while (LevelControl.isPause || LevelControl.gameState != 0)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.2f);
        // Solves for a launch velocity that reaches the player's position in timer=1 second under
        // a fixed gravity of −9.81. vx = dx/t and vy = dy/t − t·g/2. Example: dx 6 and dy 0 give
        // (6, 4.905); at t=1, y = 4.905 − 4.905 = 0. Velocity along z stays 0.
        float timer = 1;
        float x = bullet.transform.position.x;
        float y = bullet.transform.position.y;
        float targetx = LevelControl.Instance.player.position.x;
        float targety = LevelControl.Instance.player.position.y;
        // A target behind the facing direction is moved to the launch x, so the lob goes straight
        // up instead of backwards.
        if (transform.eulerAngles.y < 91 && transform.eulerAngles.y > 89)
        {
            if (targetx < x)
            {
                targetx = x;
            }
        }
        else if (transform.eulerAngles.y < 271 && transform.eulerAngles.y > 269)
        {
            if (targetx > x)
            {
                targetx = x;
            }
        }
        Vector3 FixedJumpForce = new Vector3(0, 0, 0);
        FixedJumpForce.x = (targetx - x) / timer;
        float gravity = -9.81f;
        FixedJumpForce.y = ((targety - y) / timer)-(timer*gravity)/2f;
        bullet.SetActive(true);
        bullet.GetComponent<Rigidbody>().velocity = FixedJumpForce;
        bullet.GetComponent<Rigidbody>().useGravity = true;
        // The shot clock restarts only here, after the 0.2 s wind-up; until then the wind-up is
        // protected by the attack01 and activeSelf checks.
        attackTImer = 0;
    }
    private IEnumerator Bullet(Vector3 pos, float jiaodu = 0)
    {
        // Shows the muzzle effect for 0.5 s, then spawns one projectile. The Bullet child is
        // placed at pos with pitch jiaodu, and the copy is parented to it at zero local offset, so
        // it inherits that pose.
        while (LevelControl.isPause || LevelControl.gameState != 0)
        {
            yield return null;
        }
        attackEffect.SetActive(true);
        bulletParent = transform_this.Find("Bullet");
        yield return new WaitForSeconds(0.5f);
        attackEffect.SetActive(false);
        while (LevelControl.isPause || LevelControl.gameState != 0)
        {
            yield return null;
        }

        for (int i = 0; i < 1; i++)
        {
            while (LevelControl.isPause || LevelControl.gameState != 0)
            {
                yield return null;
            }
            GameObject bullet1 = GameObject.Instantiate(bullet) as GameObject;
            bulletParent.transform.localRotation = Quaternion.Euler(jiaodu, 0, 0);
            bulletParent.transform.localPosition = pos;
            bullet1.transform.parent = bulletParent;
            bullet1.transform.localPosition = Vector3.zero;
            bullet1.transform.localRotation = Quaternion.identity;
            yield return new WaitForSeconds(0.2f);
        }
    }
    #endregion
    protected void JudgePlayerPos()
    {
        // Id 1011 keeps its facing while its lobbed projectile is in flight.
        if (id == 1011&& bullet.activeSelf)
        {
            return ;
        }
        if (LevelControl.Instance.player != null)
        {
            // Faces the player along x only: yaw −90 when the player is to the left, 90 otherwise,
            // and 90 when there is no player. The canvas gets the opposite local yaw (90 or 270),
            // so its world yaw stays 0 and the HP bar never mirrors.
            if (LevelControl.Instance.player.position.x < transform_this.position.x)
            {
                transform_this.rotation = Quaternion.Euler(0, -90, 0);
                if (canvas != null)
                {
                    canvas.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 90, 0);
                }
            }
            else
            {
                transform_this.rotation = Quaternion.Euler(0, 90, 0);
                if (canvas != null)
                {
                    canvas.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 270, 0);
                }
            }
        }
        else
        {
            transform_this.rotation = Quaternion.Euler(0, 90, 0);
            if (canvas != null)
            {
                canvas.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 270, 0);
            }
        }
    }
    //进入攻击状态
    private void AttackState()
    {
        // Id 1003 has its charge hitbox turned off whenever it is checked for Attack.
        if (id == 1003)
        {
            atkBox.SetActive(false);
        }
        // A ground enemy enters Attack when the player is within 8 units, there is ground ahead,
        // the vertical gap is under axisSize_Y, and the enemy is less than 1 unit above the
        // player. A flying enemy needs only the distance and vertical gap. RayGround here may also
        // call StandbyState.
        if ((playerEnemyDis() < 8 && RayGround() && (Mathf.Abs(transform_this.position.y - LevelControl.Instance.player.position.y)) < axisSize_Y
             && transform_this.position.y - LevelControl.Instance.player.position.y < 1) || (flyFloor == FlyFloor.Fly && playerEnemyDis() < 8
            && Mathf.Abs(transform_this.position.y - LevelControl.Instance.player.position.y) < axisSize_Y))
        {
            enemyState = EnemyState.Attack;
        }
    }
    //巡逻
    protected void PatrolControl()
    {
        // Copying y makes the patrol distance ignore height. At the edge of patrolRange, or with
        // no ground ahead, it picks the direction back toward centrePos, drops to Standby and
        // restarts stateTime. Movement still happens this frame. Example: centre x 10 and range 3;
        // at x 13.1 isPatrolDre turns true, and the enemy faces yaw 270, toward −x.
        centrePos.y = transform_this.position.y;
        float distance = Vector3.Distance(transform_this.position, centrePos);
        if (distance > patrolRange || !RayGround())
        {
            if (transform_this.position.x < centrePos.x)
            {
                isPatrolDre = false;
                enemyState = EnemyState.Standby;
                stateTime = 0;
            }
        }
        if (distance > patrolRange || !RayGround())
        {
            if (transform_this.position.x >= centrePos.x)
            {
                isPatrolDre = true;
                enemyState = EnemyState.Standby;
                stateTime = 0;
            }
        }
        if (isPatrolDre)
        {
            transform_this.localRotation = Quaternion.Euler(0, 270, 0);
            transform_this.Translate(Vector3.forward * Time.deltaTime * moveSpeed, Space.Self);
            canvas.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 90, 0);
        }
        else
        {
            transform_this.localRotation = Quaternion.Euler(0, 90, 0);
            transform_this.Translate(Vector3.forward * Time.deltaTime * moveSpeed, Space.Self);
            canvas.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 270, 0);
        }
    }
    //玩家与敌人距离超过范围
    private void StandbyState()
    {
        // Called only when RayGround fails; it leaves Attack only when the player is also more
        // than 8 units away.
        if (enemyState == EnemyState.Attack && playerEnemyDis() > 8)
        {
            enemyState = EnemyState.Standby;
        }
    }
    //地面射线
    protected bool RayGround()
    {
        // The probe point is 1 unit up and 1 unit ahead on the facing side, using yaw about 90 as
        // +x. A 2-unit ray down against layer 11 must hit the "Map" layer. A 0.5-unit ray forward
        // from the same point then succeeds if it is clear or hits an Enemy or Player tag, and
        // fails on any other collider.
        RaycastHit hit;
        RaycastHit hit1;
        Vector3 startPosition = transform_this.position + new Vector3(0, 0.5f, 0);
        if (transform_this.eulerAngles.y > 89 && transform_this.eulerAngles.y < 91)
        {
            startPosition = transform_this.position + new Vector3(1, 1f, 0);
        }
        else
        {
            startPosition = transform_this.position + new Vector3(-1, 1f, 0);
        }
        if (Physics.Raycast(startPosition, -Vector3.up, out hit, 2, 1 << 11))
        {
            if (hit.collider.gameObject.layer != LayerMask.NameToLayer("Map"))
            {
                StandbyState();
                return false;
            }
            if (Physics.Raycast(startPosition, transform_this.forward, out hit1, 0.5f))
            {
                if (hit1.collider.tag == "Enemy" || hit1.collider.tag == "Player")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }
        else
        {
            StandbyState();
            return false;
        }
    }
    //受到伤害 1伤害数值 2子弹附带效果 3伤害类型
    public override void Hit(int attack_out, List<BulletBuff> buff = null, EnemyHitType hitType = EnemyHitType.Gun, bool isCritical = false)
    {
        // Hits are ignored once dying, so kills and drops are counted once.
        if (enemyState == EnemyState.AlreadyDeath || enemyState == EnemyState.Death)
        {
            return;
        }
        // Buffs run first and may change the damage: a kill buff sets it to the current hp, and
        // doubleatk doubles it.
        AtkEffect(buff, ref attack_out, hitType);     
        if (id == 1014)
        {
            // Id 1014 ignores the incoming damage and always loses maxHp/50 with integer division,
            // paying one unit of gold per hit. Example: maxHp 500 means 10 per hit, so 50 hits to
            // kill.
            attack_out = maxHp / 50;
            EffManager.Instance().addMoney(gold.unitPrice, centre.position,1);
        }
        hp = hp - attack_out;
        EnemyHitEffect(hitType);
        HpNumberEffect(attack_out, buff, isCritical);
        if (hp <= 0)
        {
            if (enemyState != EnemyState.Death && enemyState != EnemyState.AlreadyDeath)
            {
                EnemyControl.Instance.everyLevelNum++;
                if (isDestruction)
                {
                    LevelControl.Instance.setKillEnemyNum();
                }
                if (hitType == EnemyHitType.Sword)
                {
                    //近战击败
                    EnemyControl.Instance.swordKillNum++;
                }
            }

            // Calls State at once so the death sequence starts on this hit even if the enemy is
            // off-screen.
            enemyState = EnemyState.Death;
            State();
            return;
        }        
        if (!hp_canvas.activeSelf)
        {
            hp_canvas.SetActive(true);
        }
        // Sets the target that HpEffectIE drains the slider down to; restarting the coroutine by
        // name means only one drain runs at a time.
        hpValue = (float)hp / maxHp;
        StopCoroutine("HpEffectIE");
        StartCoroutine("HpEffectIE");
        if (!isDestruction && material_this != null)
        {
            // Flashes red for 0.3 s unless the enemy is already red or is blue from ice, so a
            // flash never covers the ice tint.
            if (material_this.color != Color.red && material_this.color != Color.blue)
            {
                material_this.color = Color.red;
                if (material_this != null)
                {
                    StartCoroutine(Colortimer());
                }
            }
        }
        if (!isDestruction && isRigidity)
        {
            enemyState = EnemyState.Rigidity;
        }
        State();
    }

    private void HpNumberEffect(int attack, List<BulletBuff> bulletBuff, bool isCritical)
    {
        // Damage numbers appear at the top centre of the collider bounds.
        Vector3 pos = GetComponent<Collider>().bounds.center + Vector3.up * GetComponent<Collider>().bounds.size.y * 0.5f;        
        bool isKill = false;
        if (bulletBuff != null)
        {
            for (int i = 0; i < bulletBuff.Count; i++)
            {
                if (bulletBuff[i].type == BulletType.kill)
                {
                    isKill = true;
                    break;
                }
            }
        }
        // A kill buff shows style 3, offset 0.5 up and right. A critical hit shows style 2 at that
        // offset plus style 1 at the base point. Other hits show style 0.
        if (isKill)//斩杀伤害
        {
            Vector3 cutPos =new Vector3(pos.x+0.5f, pos.y+0.5f, pos.z);
            LevelControl.Instance.addHitNum(3, attack, cutPos);
        }
        else if (isCritical)//暴击伤害
        {
            Vector3 criPos = new Vector3(pos.x + 0.5f, pos.y + 0.5f, pos.z);
            LevelControl.Instance.addHitNum(2, attack, criPos);
            LevelControl.Instance.addHitNum(1, attack, pos);
        }
        else
        {
            LevelControl.Instance.addHitNum(0, attack, pos);
        }
    }

    IEnumerator HpEffectIE()
    {
        // Lowers the slider by 0.01 per step until it falls below hpValue. The body always runs at
        // least once. Example: from 1.0 to a target of 0.7 takes 31 steps. At 0.25 or lower it
        // starts the one-time blink.
        do
        {
            hp_Slider.value -= 0.01f;
            if (hp_Slider.value <= 0.25f && isHp)
            {
                StartCoroutine(HpCanvasIE());
                isHp = false;
            }
            yield return new WaitForSeconds(0.01f);
        } while (hp_Slider.value >= hpValue);

    }
    private void AtkEffect(List<BulletBuff> buff, ref int attack_out, EnemyHitType hitType)
    {
        if (buff == null)
        {
            return;
        }
        // Buffs apply in list order, so a kill buff followed by doubleatk yields twice the current
        // hp.
        for (int i = 0; i < buff.Count; i++)
        {
            switch (buff[i].type)
            {
                case BulletType.beatback:
                    HitTrepel(buff[i], hitType);
                    break;
                case BulletType.ice:
                    if (material_this != null)
                    {
                        // Ice applies only while not already blue: speed is halved once, attack01
                        // plays at half speed, and Ice_IE restores both after the buff's time.
                        if (material_this.color != Color.blue)
                        {
                            moveSpeed = moveSpeed / 2;
                            material_this.color = Color.blue;
                            if (anim != null && anim["attack01"] != null)
                            {
                                anim["attack01"].speed = 0.5f;
                            }
                            StartCoroutine(Ice_IE(buff[i].time));
                        }
                    }
                    break;
                case BulletType.fire:
                    break;
                case BulletType.kill:
                    Debug.Log(1234567);
                    attack_out = hp;
                    break;
                case BulletType.doubleatk:
                    attack_out = attack_out * 2;
                    break;
            }
        }
    }
    private void HitTrepel(BulletBuff bulletBuff, EnemyHitType hitType)
    {
        // MoveSpeedIE sets moveSpeed to 0 synchronously before its first yield. The push below
        // therefore moves the enemy value×deltaTime along its local right or left for this one
        // frame. Example: value 30 at 60 fps gives 0.5 units.
        if (moveSpeed != 0)
        {
            StartCoroutine(MoveSpeedIE());
        }
        if (hitType == EnemyHitType.Sword)
        {
            Debug.Log(bulletBuff.value + "----------------------------------------");
            if (transform_this.position.x > LevelControl.Instance.player.position.x)
            {
                transform_this.Translate(Vector3.right * (moveSpeed + bulletBuff.value) * Time.deltaTime, Space.Self);
            }
            else
            {
                transform_this.Translate(Vector3.left * (moveSpeed + bulletBuff.value) * Time.deltaTime, Space.Self);
            }
        }
        else
        {
            Debug.Log(bulletBuff.value + "----------------------------------------");
            if (transform_this.position.x > LevelControl.Instance.player.position.x)
            {
                transform_this.Translate(Vector3.right * (moveSpeed + bulletBuff.value) * Time.deltaTime, Space.Self);
            }
            else
            {
                transform_this.Translate(Vector3.left * (moveSpeed + bulletBuff.value) * Time.deltaTime, Space.Self);
            }
        }
    }
    private IEnumerator MoveSpeedIE()
    {
        // Freezes movement for 0.5 s, then restores maxMoveSpeed.
        moveSpeed = 0;
        yield return new WaitForSeconds(0.5f);
        moveSpeed = maxMoveSpeed;
    }

    private void EnemyHitEffect(EnemyHitType hitType = EnemyHitType.Gun)
    {
        if (isDestruction)
        {
            return;
        }
        // Each hit type shows its own effect, skipped if already showing or if the hit was lethal.
        // The effect lasts 0.5 s, except fire at 1.5 s and laser at 0.4 s.
        switch (hitType)
        {
            case EnemyHitType.Gun:
                if (!HitEffects[0].activeSelf && hp > 0)
                {
                    StartCoroutine(HitEffectIE(HitEffects[0], 0.5f));
                }
                break;
            case EnemyHitType.Sword:
                if (!HitEffects[1].activeSelf && hp > 0)
                {
                    StartCoroutine(HitEffectIE(HitEffects[1], 0.5f));
                }
                break;
            case EnemyHitType.Ice:
                if (!HitEffects[2].activeSelf && hp > 0)
                {
                    StartCoroutine(HitEffectIE(HitEffects[2], 0.5f));
                }
                break;
            case EnemyHitType.Fire:
                if (!HitEffects[3].activeSelf && hp > 0)
                {
                    StartCoroutine(HitEffectIE(HitEffects[3], 1.5f));
                }
                break;
            case EnemyHitType.Laser:
                if (!HitEffects[4].activeSelf && hp > 0)
                {
                    StartCoroutine(HitEffectIE(HitEffects[4], 0.4f));
                }
                break;
        }
    }
    private IEnumerator HitEffectIE(GameObject obj, float time)
    {
        // Unlike the loops in ExplodeTimer, this check delays by only one frame while paused.
        if(LevelControl.isPause || LevelControl.gameState != 0)
            yield return null;
        
        obj.SetActive(true);
        yield return new WaitForSeconds(time);
        if(LevelControl.isPause || LevelControl.gameState != 0)
            yield return null;
        
        obj.SetActive(false);
    }

    #region I IE
    private IEnumerator Colortimer()
    {
        if (LevelControl.isPause || LevelControl.gameState != 0)
            yield return null;       
        // Returns the material to its authored color after 0.3 s, ending the hit flash.
        yield return new WaitForSeconds(0.3f);
        if (LevelControl.isPause)
            yield return null;
        
        material_this.color = myColor;
    }
    private IEnumerator Ice_IE(float timer)
    {
        if (LevelControl.isPause || LevelControl.gameState != 0)
            yield return null;  
        yield return new WaitForSeconds(timer);
        if (LevelControl.isPause || LevelControl.gameState != 0)
            yield return null;
        
        // Ends the ice slow: color, moveSpeed and the attack clip speed go back to normal.
        material_this.color = myColor;
        moveSpeed = maxMoveSpeed;
        if (anim != null && anim["attack01"] != null)
        {
            anim["attack01"].speed = 1;
        }
    }
    #endregion
    protected float playerEnemyDis()
    {
        // With no player the distance reads 0, which callers treat as in range.
        if (LevelControl.Instance.player == null)
        {
            return 0;
        }
        return Vector3.Distance(transform.position, LevelControl.Instance.player.position);
    }
    private void OnDisable()
    {
        // Reloads stats so the pooled object comes back with full, freshly scaled hp.
        Init();
        LevelControl.RemoveEnemy(centre.gameObject);
    }
    private IEnumerator HpCanvasIE()
    {
        // Blinks the slider's first child every 0.5 s until the enemy is dying, then leaves it
        // visible.
        while (enemyState != EnemyState.AlreadyDeath && enemyState != EnemyState.Death)
        {
            hp_canvas.transform.GetChild(0).gameObject.SetActive(false);
            yield return new WaitForSeconds(0.5f);
            if (enemyState != EnemyState.AlreadyDeath && enemyState != EnemyState.Death)
            {
                hp_canvas.transform.GetChild(0).gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(0.5f);
        }
        hp_canvas.transform.GetChild(0).gameObject.SetActive(true);
    }
    #endregion
    #region 枚举
    /// <summary>
    /// Fly skips the model-material lookup in Awake, hides its own MeshRenderer on death, needs no
    /// ground for AttackState, and runs no attack routine in the Attack state.
    /// </summary>
    public enum FlyFloor : byte
    {
        Floor = 0,
        Fly = 1
    }
    //状态枚举
    public enum EnemyState : byte
    {
        /// <summary>
        /// Birth passes straight to Standby. Death runs until the die clip ends and then becomes
        /// AlreadyDeath, which State does nothing with.
        /// </summary>
        Birth = 0,
        Standby = 1,
        Patrol = 2,
        Attack = 3,
        Death = 4,
        Rigidity = 5,
        AlreadyDeath = 6
    }
    #endregion
}
