/*
 * Drives a boss enemy as a per-frame state machine. Start copies stats from bossinfo and scales
 * them. Update runs a drop-in intro through StartAnim until isBossStartAnim is set. After that,
 * AttackCount steps through a numbered attack cycle, which changes to a shorter second cycle once
 * hp falls below half. The cycle calls Attack1 (walk up and swing), Attack2 (jump off screen and
 * slam down) and Attack3 (charge across the screen); each raises attackCount itself when its move
 * starts or ends, and Patrol fills the gap after melee. Coroutines time the hitboxes and effects
 * and wait out pauses, while State handles the Death bossState on a single frame and schedules
 * DeathIE to destroy the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss1 : BossBase
{
    /// <summary>
    /// Step index into the attack cycle in AttackCount. Attack1, Attack2 and Attack3 increment it
    /// themselves, and Update resets it to 0 during the intro and on entering the second phase.
    /// </summary>
    int attackCount;
    Rigidbody rigid;
    bool isAttack;
    /// <summary>
    /// Contact hitbox that is shown during an Attack3 charge and hidden when a pass ends.
    /// </summary>
    public GameObject atkBoss;
    public GameObject deathEffect;
    int StartAnimStep;
    /// <summary>
    /// Half of the scaled maxHp, using integer division. For example, maxHp 1001 gives 500, so the
    /// second phase can begin once hp is 499 or lower.
    /// </summary>
    int hpDivide2;
    /// <summary>
    /// Set once when the second phase begins and not cleared after Start. It selects which half of
    /// AttackCount runs.
    /// </summary>
    bool isHp_50;
    /// <summary>
    /// Sampled when the chase step ends: true if the player was more than 5 units away, which picks
    /// a jump slam over melee.
    /// </summary>
    bool isDis;
    bool isAttackState;
    bool isPatrolDre;
    /// <summary>
    /// Patrol anchor, fixed at the end of the intro 2 units left of where the boss landed.
    /// </summary>
    Vector3 centrePos;
    float patrolTImer;
    /// <summary>
    /// Cleared at the start of every attack call and set when a swing starts, a slam lands or a
    /// charge sequence ends, so the phase switch in Update happens between moves.
    /// </summary>
    bool isAttackAccomplish;
    float atkTimer;
    bool isPlayerAudio = false;
    public GameObject attack1Effect;
    float player_x;
    float attack2Timer;
    public GameObject jump1Effect, jump2Effect;
    /// <summary>
    /// Where the takeoff effect is pinned; Vector3.zero means it has not been recorded yet for the
    /// current jump.
    /// </summary>
    Vector3 effectPos;
    bool isCharge;
    /// <summary>
    /// Charge passes finished in the current Attack3 sequence, compared against its count argument.
    /// </summary>
    byte chargeCount;
    /// <summary>
    /// 0 until skill01_start has been played for the current pass, then 1 so later frames move on
    /// to skill01_cast.
    /// </summary>
    byte ChargeAnim;
    /// <summary>
    /// Gates a single rage animation at the start of Attack2 and of each Attack3 pass; it is
    /// re-armed when that move lands or a pass ends.
    /// </summary>
    bool isBeat = true;
    /// <summary>
    /// True during the jump-and-fall part of Attack2. It is cleared on landing, so the next call
    /// runs the reset branch.
    /// </summary>
    bool isJump = true;
    /// <summary>
    /// Stops a second Attack2IE from starting before the previous one has hidden the jump effects.
    /// </summary>
    bool isAttack2IE = true;
    public GameObject chargeEffect;
    /// <summary>
    /// While true, Attack3 keeps atkBoss active on the frames it runs.
    /// </summary>
    public bool isAtkCharge = false;
    // Use this for initialization
    void Start()
    {
        base.Start();
        id = bossinfo.id;
        name = bossinfo.name;
        maxHp = bossinfo.hp;
        hp = bossinfo.hp;
        moveSpeed = bossinfo.moveSpeed;
        // The boss moves 15% faster than its table speed, e.g. 4 becomes 4.6.
        moveSpeed = moveSpeed * 1.15f;
        attack = bossinfo.attack;
        attackInterval = bossinfo.attackInterval;
        attackDis = bossinfo.attackDis;
        // Hero levels multiply by heroAddition before PowerAddition is applied, so the factors
        // stack: hp 1000 with 1.5 and 2 gives 3000.
        if (GameData.guanType == 1)
        {
            hp = (int)(hp * heroAddition);
            attack = attack * heroAddition;
        }

        // A PowerAddition of 0 would zero hp and attack, so it is logged and set to 1 instead.
        if (EnemyControl.Instance.PowerAddition == 0)
        {
            Debug.Log("BOSS初始化出错了----------------------------");
            EnemyControl.Instance.PowerAddition = 1;
        }

        hp = (int)(hp * EnemyControl.Instance.PowerAddition);
        attack = attack * EnemyControl.Instance.PowerAddition;
        // maxHp is taken after scaling, so the half-hp threshold below uses the scaled value.
        maxHp = hp;
        attackCount = 0;
        rigid = GetComponent<Rigidbody>();
        anim["attack01"].speed = 0.5f;
        deathEffect.SetActive(false);
        isHp_50 = false;

        // Clip slots used below: 0 swing, 1 charge, 2 landing, 3 jump.
        audioClips = new AudioClip[4];
        bossState = BossState.Idle;
        audioClips[0] = Music.Instance().boss1_skill1;
        audioClips[1] = Music.Instance().boss1_skill2;
        audioClips[2] = Music.Instance().boss1_skill3_Fall;
        audioClips[3] = Music.Instance().boss1_skill3_Jump;
        hpDivide2 = maxHp / 2;
        bossinfo.id = 0;
    }
    // Update is called once per frame
    void Update()
    {
        base.Update();
        // Nothing below runs while paused or outside gameState 0, so the timers accumulated with
        // Time.deltaTime also stop.
        if (LevelControl.isPause || LevelControl.gameState != 0)
            return;
        // bossState -2 is the pre-entry state in which StartAnim holds the boss above the screen;
        // the boss music starts once while in it.
        if (LevelControl.Instance.bossState == (-2))
        {
            if (!isPlayerAudio)
            {
                Music.Instance().playMusic("boss1");
                isPlayerAudio = true;
            }
        }
        // Until the intro finishes, attackCount is held at 0 so the cycle begins with the chase
        // step.
        if (!isBossStartAnim)
        {
            StartAnim();
            attackCount = 0;
            return;
        }
        // The switch waits for isAttackAccomplish so a move in progress is not cut off. isJump is
        // re-armed because a finished Attack2 leaves it false.
        if (hp < hpDivide2 && !isHp_50 && isAttackAccomplish)
        {
            isHp_50 = true;
            attackCount = 0;
            isJump = true;
        }
        AttackCount();
        State();

    }

    void State()
    {
        switch (bossState)
        {
            case BossState.Attack1:
                {
                    Attack1();
                    break;
                }
            case BossState.Attack2:
                {
                    Attack2();
                    break;
                }
            case BossState.Attack3:
                {
                    Attack3();
                    break;
                }
            case BossState.Death:
                {
                    // This case runs for one frame, because switching to DlreadyDeath, which has
                    // no case here, stops it repeating. Turning off the collider and gravity keeps
                    // the body from taking hits or falling while die and deathEffect play.
                    anim.Play("die");
                    LevelControl.RemoveEnemy(centre.gameObject);
                    bossState = BossState.DlreadyDeath;
                    LevelControl.Instance.setKillEnemyNum();
                    deathEffect.SetActive(true);
                    GetComponent<Collider>().enabled = false;
                    GetComponent<Rigidbody>().useGravity = false;
                    GameRunSetting.setAddKillEnemy();
                    // Levels 5 and 41 call setChengjiu only while that level has no star yet,
                    // checking star in normal mode (guanType 0) and starYX in hero mode (guanType
                    // 1).
                    if (GameData.guanType == 0 && GameData.guanID == 5 && GameBean.levelBean[5].star < 1)
                    {
                        Debug.Log("Boss1死亡");
                        GameData.setChengjiu(0, 1, GameData.zhangID);
                        Debug.Log("普通BOSS");
                    }
                    else if (GameData.guanType == 1 && GameData.guanID == 5 && GameBean.levelBean[5].starYX < 1)
                    {
                        Debug.Log("英雄BOSS");
                        GameData.setChengjiu(1, 1, GameData.zhangID);
                    }

                    if (GameData.guanType == 0 && GameData.guanID == 41 && GameBean.levelBean[41].star < 1)
                    {
                        GameData.setChengjiu(0, 1, GameData.zhangID);
                    }
                    else if (GameData.guanType == 1 && GameData.guanID == 41 && GameBean.levelBean[41].starYX < 1)
                    {
                        GameData.setChengjiu(1, 1, GameData.zhangID);
                    }
                    GameData.setRenwu(3, 1);
                    GameHUD.Instance.openWin(5);
                    // Returns to the chapter music named from zhangID + 1, e.g. zhangID 0 plays
                    // zhang1Music.
                    Music.Instance().playMusic("zhang" + (GameData.zhangID + 1) + "Music");
                    StartCoroutine(DeathIE());
                    GameHUD.Instance.openPlayerMissileBoxWarning(false);
                    break;
                }
        }
    }
    /// <summary>
    /// Phase one runs these steps: 0 chase for 3 s, 1 slam onto the player if far, 2-4 up to three
    /// swings, 5 patrol for 6 s if hit, 6 slam near the right edge, 7-8 two charges, 9 restart
    /// after the charge clip. Phase two runs: 0 chase for 2 s, 1 slam if far, 2 branch on hitCount,
    /// 3-4 swings, 5 slam at the screen centre, 6 one charge, 7 restart.
    /// </summary>
    void AttackCount()
    {
        if (!isHp_50)
        {
            if (attackCount == 0)
            {
                attackSTimer += Time.deltaTime;
                MovePlayer();
                if (attackSTimer >= 3)
                {
                    isDis = false;
                    attackCount++;
                    attackSTimer = 0;
                    // Distance is sampled only at the end of the chase, so the decision holds even
                    // if the player moves afterwards.
                    if (playerEnemyDis() > 5)
                    {
                        isDis = true;
                    }
                }
            }
            else if (attackCount == 1)
            {
                if (isDis)
                {
                    Attack2();
                }
                else
                    attackCount++;
                // isHit is cleared on every frame of this step, so step 5 only sees hits
                // registered after it.
                isHit = false;
            }
            else if ((attackCount == 2 || attackCount == 3 || attackCount == 4 || anim.IsPlaying("attack01")) && !anim.IsPlaying("skill02_fall"))
            {
                attackSTimer += Time.deltaTime;
                atkTimer += Time.deltaTime;
                if (anim.IsPlaying("attack01"))
                    return;
                // A swing starting raises attackCount, so 2 is the first swing, 3 the second once
                // atkTimer passes 0.5, and 4 the third. atkTimer is pinned to 0 while step 2 walks
                // in.
                if (attackCount == 2)
                {
                    Attack1();
                    atkTimer = 0;
                }
                else if (attackCount == 3 && atkTimer >= 0.5f)
                {
                    Attack1();
                }
                else if (attackCount == 4)
                {
                    Attack1();
                }
                // After 8 s of melee, for example if the player stays out of reach, the remaining
                // swings are dropped and the cycle goes to step 5.
                if (attackSTimer >= 8 && !isAttackState)
                {

                    attackSTimer = 0;
                    attackCount = 5;
                }
            }
            else if (attackCount == 5 && !anim.IsPlaying("attack01"))
            {
                // Patrol only if a hit was registered since step 1; otherwise go straight to the
                // edge slam.
                if (isHit)
                {
                    attackSTimer += Time.deltaTime;
                    if (attackSTimer < 6)
                    {
                        Patrol();
                    }
                    else
                    {
                        attackSTimer = 0;
                        attackCount++;
                    }

                }
                else
                    attackCount++;
            }
            else if (attackCount == 6)
            {
                // posState 2 lands 7 world units to the right of a point 50 px inside the right
                // screen edge.
                Attack2(2);
            }
            else if (attackCount == 7 && !anim.IsPlaying("skill02_fall"))
            {
                // Forcing isCharge makes Attack3 skip its walk-to-edge part and charge from where
                // the boss stands. One pass raises attackCount, so steps 7 and 8 give two passes.
                isCharge = true;
                Attack3();
            }
            else if (attackCount == 8)
            {
                isCharge = true;
                Attack3();
            }
            else if (attackCount == 9 && !anim.IsPlaying("skill01_start"))
            {
                attackCount = 0;
            }
        }
        else
        {
            Debug.Log(1);
            if (attackCount == 0)
            {
                attackSTimer += Time.deltaTime;
                MovePlayer();
                if (attackSTimer >= 2)
                {
                    isDis = false;
                    attackCount++;
                    attackSTimer = 0;
                    if (playerEnemyDis() > 5)
                    {
                        isDis = true;
                    }
                }
                // hitCount is zeroed throughout the chase, so step 2 only counts hits that came
                // after it.
                isHit = false;
                hitCount = 0;
            }
            else if (attackCount == 1)
            {
                if (isDis)
                {
                    Attack2(3);
                }
                else
                {
                    // When the player is close, the slam is skipped and the cycle goes straight to
                    // the swings.
                    attackCount = 3;
                    hitCount = 0;
                }
            }
            else if (attackCount == 2 && !anim.IsPlaying("skill02_fall"))
            {
                // If the slam hit, the swings follow; otherwise the cycle goes to the centre slam
                // at step 5.
                if (hitCount != 0)
                {
                    attackCount++;
                    hitCount = 0;
                }
                else
                    attackCount = 5;

            }
            else if (attackCount == 3 || attackCount == 4)
            {
                attackSTimer += Time.deltaTime;
                atkTimer += Time.deltaTime;
                if (attackCount == 3)
                {
                    Attack1();
                }
                else if (attackCount == 4 && atkTimer > 0.5f)
                {
                    Attack1();
                }
                // Any hit during the swings ends melee early. So does 6 s passing while the swing
                // effect is hidden.
                if (hitCount != 0 && attackCount != 5)
                {
                    attackCount = 5;

                }
                if (attackSTimer > 6 && !attack1Effect.activeSelf)
                {
                    attackCount = 5;


                }
            }
            else if (attackCount == 5 && !anim.IsPlaying("attack01"))
            {
                // posState 0 lands at the horizontal centre of the screen.
                Attack2(0);
            }
            else if (attackCount == 6 && !anim.IsPlaying("skill02_fall"))
            {

                isCharge = true;
                Attack3();
            }
            else if (attackCount == 7)
            {
                attackCount = 0;
            }
        }
    }


    /// <summary>
    /// While LevelControl.bossState is -2, the boss is held kinematic in its jump pose 500 px above
    /// the screen. At 0 the steps run: 0 waits 2 s; 1 releases the body to physics and after 1.5 s
    /// plays the landing shake, sound and effect; 2 plays rage once the fall clip ends and 1 s has
    /// passed; 3 plays rage again; 4 waits 2 s, then sets isBossStartAnim, the patrol centre and
    /// bossState 1.
    /// </summary>
    void StartAnim()
    {
        attackSTimer += Time.deltaTime;
        if (LevelControl.Instance.bossState == 0)
        {

            if (StartAnimStep == 0)
            {
                if (attackSTimer > 2)
                {
                    StartAnimStep = 1;
                    attackSTimer = 0;
                }
            }
            else if (StartAnimStep == 1)
            {
                rigid.isKinematic = false;
                attack2Timer += Time.deltaTime;
                if (attack2Timer >= 1.5f)
                {
                    LevelControl.Instance.shankCamera();
                    thisAudio.clip = audioClips[2];
                    thisAudio.Play();
                    anim.Play("skill02_fall");
                    attack2Timer = 0;
                    jump2Effect.SetActive(true);
                    StartAnimStep = 2;
                    attackSTimer = 0;
                }
            }
            else if (StartAnimStep == 2)
            {
                if (!anim.IsPlaying("skill02_fall"))
                {
                    if(attackSTimer>1) {
                    anim.Play("rage");
                    StartAnimStep = 3;
                    // Hides both jump effects 1 s later.
                    StartCoroutine(Attack2IE());
                     }
                }
            }
            else if (StartAnimStep == 3)
            {
                if (!anim.IsPlaying("rage"))
                {
                    anim.Play("rage");
                    StartAnimStep = 4;
                    attackSTimer = 0;
                }
			}
			else if (StartAnimStep == 4)
			{
				if (!anim.IsPlaying("rage")&&attackSTimer>=2)
				{
					
                    isBossStartAnim = true;
                    attackSTimer = 0;
                    centrePos = transform_this.position;
                    centrePos.x -= 2;
                    LevelControl.Instance.bossState = 1;
                    GameHUD.Instance.openPlayerMissileBoxWarning(true);
                }
            }
        }
        else if (LevelControl.Instance.bossState == -2)
        {
            anim.Play("skill02_jump");
            // Round-trips through screen space, keeping the depth from WorldToScreenPoint, to
            // place the boss 500 px above the top edge; z is then flattened to 0.
            Vector3 pos = Camera.main.WorldToScreenPoint(transform_this.position);
            pos.y = Screen.height + 500;
            transform_this.position = Camera.main.ScreenToWorldPoint(pos);
            transform_this.position = new Vector3(transform_this.position.x, transform_this.position.y, 0);
            rigid.isKinematic = true;

        }

    }
    //死亡协程
    IEnumerator DeathIE()
    {
        // Pauses are only checked before and after the 0.8 s wait. Collider and gravity are
        // restored just before the object is destroyed.
        while (LevelControl.isPause || LevelControl.gameState != 0)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.8f);
        while (LevelControl.isPause || LevelControl.gameState != 0)
        {
            yield return null;
        }
        GetComponent<Collider>().enabled = true;
        GetComponent<Rigidbody>().useGravity = true;
        deathEffect.SetActive(false);
        Destroy(gameObject);
    }
    /// <summary>
    /// Walks toward the player until within 4 units, then starts an attack01 swing if none is
    /// playing and raises attackCount. isAttackState ends true only on in-range frames where a
    /// swing is already playing.
    /// </summary>
    void Attack1()
    {
        isAttackAccomplish = false;
        if (LevelControl.Instance.player != null && playerEnemyDis() >= 4f)
        {

            anim.Play("move");
            JudgePlayerPos();
            transform_this.Translate(Vector3.forward * moveSpeed * Time.deltaTime, Space.Self);
            isAttackState = false;
        }
        else
        {

            isAttackState = true;
            if (!anim.IsPlaying("attack01"))
            {
                // AtkBox is placed 0.82 up and 4 forward of the boss before each swing; Attack1IE
                // switches it on and off.
                transform_this.Find("AtkBox").transform.localPosition = new Vector3(0, 0.82f, 4);
                isAttackAccomplish = true;
                isAttackState = false;
                JudgePlayerPos();
                isBeat = true;
                anim.Play("attack01");

                thisAudio.clip = audioClips[0];
                // The swing clip is handed to AudioPlay with a 0.5 delay argument.
                StartCoroutine(AudioPlay(0.5f));
                attackCount++;
                StartCoroutine(Attack1IE());
            }
        }
    }
    /// <summary>
    /// Swing timeline, not counting pauses: effect appears at 0.6 s, AtkBox turns on at 0.9 s, both
    /// turn off at 1.1 s. atkTimer is then reset, so the 0.5 s gap before a second swing counts
    /// from here.
    /// </summary>
    IEnumerator Attack1IE()
    {
        while (LevelControl.isPause || LevelControl.gameState != 0)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.6f);
        while (LevelControl.isPause || LevelControl.gameState != 0)
        {
            yield return null;
        }
        attack1Effect.SetActive(true);
        yield return new WaitForSeconds(0.3f);

        transform_this.Find("AtkBox").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        while (LevelControl.isPause || LevelControl.gameState != 0)
        {
            yield return null;
        }
        attack1Effect.SetActive(false);
        transform_this.Find("AtkBox").gameObject.SetActive(false);
        atkTimer = 0;
    }
    /// <summary>
    /// Called every frame until it lands. With isJump set it plays rage once, then climbs at 30
    /// units/s as kinematic. Once 50 px above the screen it waits 1 s, moves to the x chosen by
    /// posState (0 centre, 1 left, 2 right, 3 player) and drops at -20. The next call, with isJump
    /// clear, re-arms the move and starts Attack2IE.
    /// </summary>
    void Attack2(int posState = 3)
    {
        isAttackAccomplish = false;
        if (isJump)
        {
            if (isBeat)
            {
                anim.Play("rage");
                isBeat = false;
            }
            if (anim.IsPlaying("rage"))
                return;
            if (Camera.main.WorldToScreenPoint(transform_this.position).y >= Screen.height + 50)
            {
                attack2Timer += Time.deltaTime;
                if (attack2Timer >= 1)
                {
                    // The isKinematic check makes the move and launch happen once; afterwards the
                    // body is dynamic and this block is skipped.
                    if (rigid.isKinematic)
                    {
                        rigid.isKinematic = false;

                        switch (posState)
                        {
                            case 0:
                                player_x = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2f, 0)).x;
                                break;
                            case 1:
                                player_x = Camera.main.ScreenToWorldPoint(new Vector3(50, 0)).x - 7;
                                break;
                            case 2:
                                player_x = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width - 50, 0)).x + 7;
                                break;
                            case 3:
                                player_x = LevelControl.Instance.player.position.x;
                                break;
                        }
                        transform_this.position = new Vector3(player_x, transform_this.position.y, transform_this.position.z);
                        // A launch speed of -20 keeps velocity.y well under -1 until the ground
                        // stops the body.
                        rigid.velocity = new Vector3(0, -20, 0);
                    }
                }
            }
            else if (attack2Timer == 0)
            {
                // Recorded on the first upward frame, so the takeoff effect stays where the boss
                // left the ground.
                if (effectPos == Vector3.zero)
                {
                    effectPos = transform_this.position;
                }
                jump1Effect.transform.position = effectPos;
                if (!anim.IsPlaying("skill02_jump") && !rigid.isKinematic)
                {



                    thisAudio.clip = audioClips[3];
                    thisAudio.Play();
                    anim.Play("skill02_jump");
                    rigid.isKinematic = true;
                }
                jump1Effect.SetActive(true);
                transform_this.Translate(Vector3.up * 30f * Time.deltaTime, Space.World);
                // The jump clip freezes 0.2 s in to hold its pose during the climb; landing
                // restores speed 1.
                if (anim["skill02_jump"].time >= 0.2f)
                {
                    anim["skill02_jump"].speed = 0f;
                }
            }
            Debug.Log(rigid.velocity.y);
            // Landing test: while falling, velocity.y is far below -1, and once the ground stops
            // the body it rises to -1 or above. Kinematic frames are excluded because the climb
            // uses Translate.
            if (rigid.velocity.y >= -1 && !rigid.isKinematic)
            {
                LevelControl.Instance.shankCamera();
                thisAudio.clip = audioClips[2];
                thisAudio.Play();
                anim.Play("skill02_fall");
                isJump = false;
                attackCount++;
                attack2Timer = 0;
                anim["skill02_jump"].speed = 1f;
                isBeat = true;
                jump2Effect.SetActive(true);
                isAttackAccomplish = true;
                isAttack2IE = true;
            }
        }
        else
        {
            // Reset branch, reached on the call after landing. attackCount was already raised on
            // landing, so it is not changed here.
            isJump = true;
            attackSTimer = 0;
            effectPos = Vector3.zero;
            if (isAttack2IE)
            {
                StartCoroutine(Attack2IE());
                isAttack2IE = false;
            }
        }
    }
    /// <summary>
    /// Hides both jump effects after 1 s of unpaused time and reopens the isAttack2IE gate.
    /// </summary>
    IEnumerator Attack2IE()
    {
        while (LevelControl.isPause || LevelControl.gameState != 0)
        {
            yield return null;
        }
        yield return new WaitForSeconds(1);
        while (LevelControl.isPause || LevelControl.gameState != 0)
        {
            yield return null;
        }
        jump1Effect.SetActive(false);
        jump2Effect.SetActive(false);
        isAttack2IE = true;

    }
    /// <summary>
    /// Without isCharge it walks to the nearer horizontal screen edge, with a 50 px margin, and
    /// turns to face inward. With isCharge it runs count passes: rage while facing the player, then
    /// skill01_start, then skill01_cast at 3x speed until the far edge, where it turns around and
    /// counts the pass. After the last pass it clears its state and raises attackCount.
    /// </summary>
    void Attack3(int count = 1)
    {
        isAttackAccomplish = false;
        float screenX = Camera.main.WorldToScreenPoint(transform_this.position).x;
        if (!isCharge)
        {
            anim.Play("move");
            // For example, on a 1920 px screen at screenX 1880 the boss is within 50 px of the
            // right edge, so it faces yaw -90 and switches to charging.
            if (screenX > Screen.width / 2)
            {
                if (screenX <= Screen.width - 50)
                {
                    transform_this.rotation = Quaternion.Euler(0, 90, 0);
                    transform_this.Translate(Vector3.forward * moveSpeed * Time.deltaTime, Space.Self);
                }
                else
                {
                    transform_this.rotation = Quaternion.Euler(0, -90, 0);
                    anim.Play("idle");
                    isCharge = true;
                    attackSTimer = 1;
                }
            }
            if (screenX <= Screen.width / 2)
            {
                if (screenX >= 50)
                {
                    transform_this.rotation = Quaternion.Euler(0, -90, 0);
                    transform_this.Translate(Vector3.forward * moveSpeed * Time.deltaTime, Space.Self);
                }
                else
                {
                    isCharge = true;
                    transform_this.rotation = Quaternion.Euler(0, 90, 0);
                    attackSTimer = 1;
                }
            }
        }
        else if (chargeCount < count)
        {
            // atkBoss is hidden unless isAtkCharge is set; starting skill01_start sets it again.
            if (!isAtkCharge)
            {
                atkBoss.SetActive(false);
            }
            if (isBeat)
            {
                JudgePlayerPos();
                anim.Play("rage");
                isBeat = false;
            }
            if (anim.IsPlaying("rage"))
                return;
            if (ChargeAnim == 0)
            {
                anim.Play("skill01_start");
                ChargeAnim++;
                isAtkCharge = true;
                thisAudio.clip = audioClips[1];
                thisAudio.Play();

            }
            else
            {
                if (!anim.IsPlaying("skill01_start"))
                {
                    anim.Play("skill01_cast");
                    chargeEffect.SetActive(true);
                }
            }
            if (isAtkCharge)
            {
                atkBoss.SetActive(true);
            }
            if (!anim.IsPlaying("skill01_start"))
            {
                transform_this.Translate(Vector3.forward * moveSpeed * 3f * Time.deltaTime, Space.Self);
            }
            // A pass ends only at the edge it is running toward. eulerAngles reports yaw -90 as
            // 270, so 89-91 means moving right and 269-271 means moving left.
            if (screenX > Screen.width - 50)
            {
                if (transform_this.eulerAngles.y >= 89 && transform_this.eulerAngles.y <= 91)
                {
                    chargeEffect.SetActive(false);
                    anim.Play("skill01_start");
                    // The turn waits until the replayed skill01_start clip is 0.22 s in, then
                    // resets the per-pass state and counts the pass.
                    if (anim["skill01_start"].time >= 0.22f)
                    {
                        atkBoss.SetActive(false);
                        ChargeAnim = 0;
                        isBeat = true;
                        attackSTimer = 1;
                        transform_this.rotation = Quaternion.Euler(0, -90, 0);
                        chargeCount++;
                        isAtkCharge = true;

                    }
                }
            }
            if (screenX <= 50)
            {
                if (transform_this.eulerAngles.y >= 269 && transform_this.eulerAngles.y <= 271)
                {
                    chargeEffect.SetActive(false);
                    anim.Play("skill01_start");
                    if (anim["skill01_start"].time >= 0.22f)
                    {
                        atkBoss.SetActive(false);
                        ChargeAnim = 0;
                        isBeat = true;
                        attackSTimer = 1;
                        transform_this.rotation = Quaternion.Euler(0, 90, 0);
                        chargeCount++;
                        isAtkCharge = true;
                    }
                }
            }
        }
        else
        {
            // All passes are done, so the state is reset for the next Attack3 and the cycle
            // advances.
            atkBoss.SetActive(false);
            attackCount++;
            chargeCount = 0;
            attackSTimer = 0;
            isCharge = false;
            isAtkCharge = true;
            isAttackAccomplish = true;
        }
    }
    /// <summary>
    /// Wanders around centrePos: more than 4 units away it heads back, otherwise it reverses
    /// whenever patrolTImer passes the threshold. At centre.x + 5 the distance is 5 and x is not
    /// less than the centre, so isPatrolDre becomes true and the boss faces yaw 270, moving toward
    /// -x.
    /// </summary>
    void Patrol()
    {
        anim.Play("move");
        patrolTImer += Time.deltaTime;
        float dis = Vector3.Distance(transform_this.position, centrePos);
        if (dis > 4 && transform_this.position.x < centrePos.x)
        {
            isPatrolDre = false;
        }
        else if (dis > 4 && transform_this.position.x >= centrePos.x)
        {
            isPatrolDre = true;
        }

        // Random.Range with int arguments excludes the maximum, so the threshold is 2, 3 or 4,
        // drawn again on every frame.
        if (patrolTImer >= UnityEngine.Random.Range(2, 5))
        {
            isPatrolDre = !isPatrolDre;
            patrolTImer = 0;
        }
        if (isPatrolDre)
        {

            transform_this.localRotation = Quaternion.Euler(0, 270, 0);
            transform_this.Translate(Vector3.forward * Time.deltaTime * moveSpeed, Space.Self);
        }

        else
        {
            transform_this.localRotation = Quaternion.Euler(0, 90, 0);
            transform_this.Translate(Vector3.forward * Time.deltaTime * moveSpeed, Space.Self);
        }
    }
}
