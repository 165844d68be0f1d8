/*
 * Drives the player character in a side-scrolling level: each frame Update applies gravity and
 * horizontal speed through the CharacterController, reads stick and keyboard input, then runs
 * timer helpers for aiming, the HP display, knife, grenade, reload, slow-down and missiles. HP
 * changes pass through setHit, which respects invulnerability, death and guide-mode floors and can
 * end in death or stored bullet buffs. Guns are grouped in gun_action entries, each holding
 * several gun objects; changeGunID picks a group and index from GameRunSetting.gunReadyData, swaps
 * the animator controller and re-binds bMaker, which firing, bullet direction and aiming all use.
 * Ammo and item counts live in static GameBean and GameData tables shared with the rest of the
 * game. With isUI set, the object registers itself with LevelControl and tries to fire every half
 * second, skipping all gameplay.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class player : MonoBehaviour 
{
    /// <summary>
    /// Read in OnEnable, Start, Update, initData, setPlayerFire and changeGunID_Item; its value
    /// when the object is enabled decides whether OnEnable registers it with LevelControl.
    /// </summary>
    public bool isUI;
    /// <summary>
    /// Angle window in degrees for getEnemy: facing right, a target's angle from the muzzle must be
    /// strictly between 0 and 90; facing left, after normalising to 0..360, strictly between 90 and
    /// 180.
    /// </summary>
    private const float LockRangeAngle = 90f;

    void Awake()
    {
        // Awake runs before OnEnable on the same object, so the cached transform is ready for the
        // registration below.
        mTransform = transform;
    }

    void OnEnable()
    {
        if (isUI == true)
        {
            // LevelControl.Instance must already exist when this object is enabled.
            LevelControl.Instance.player = mTransform;
            LevelControl.Instance.playerObj = mTransform.GetComponent<player>();
        }
    }

    /// <summary>
    /// Speed magnitude set by setMove; Update multiplies it by moveState to get velocity.x, so
    /// standing still means 0 here rather than a 0 direction.
    /// </summary>
    float moveSpeed;
    float crouchSpeed;
    /// <summary>
    /// Indexes into allEff, passed to setOpenEff; the two HeroHit names point to separate slots 1
    /// and 3.
    /// </summary>
    public const int EFF0_ADDHPBox = 0;
    public const int EFF1_HeroHit = 1;
    public const int EFF2_Jump1 = 2;
    public const int EFF1_HeroHit_Near = 3;
    public const int EFF4_passDoor = 4;
    public const int EFF5_AddHP = 5;
    public const int EFF6_AddBullet = 6;
    public const int EFF7_allBox = 7;
    public const int EFF8_addAtk = 8;
    public const int EFF9_addHp = 9;

    float moveSpeedMax=5;
    float moveSpeedSpilt=1;//移速比率
    /// <summary>
    /// setMove only ever stores -1 or 1 here, so the last facing is kept while standing. Model
    /// rotation, bullet direction, effect orientation, grenade side and auto-aim all read it.
    /// </summary>
    [HideInInspector]
    public int moveState = 1;//-1,向左0，1向右

    /// <summary>
    /// Last stick direction, 0 included; when the post-knife wait ends, setStopKnife re-applies it
    /// so walking resumes.
    /// </summary>
    [HideInInspector]
    public int saveMoveState;

    public Transform playerCentre;
    /// <summary>
    /// Size of the box around playerCentre that upData_moveSplit tests enemy positions against;
    /// OnDrawGizmos draws it in the editor.
    /// </summary>
    public Vector3 moveSplitBox;
    /// <summary>
    /// Countdown that limits the enemy-proximity check to once every 0.1 s.
    /// </summary>
    float time_moveSplitRefresh;
    float newDL;
    bool isCrouch;

    public Canvas canvas;
    public Image reload;
    public Animator animator;
    public RuntimeAnimatorController[] runtimeAnimator;
    public GunAction4Index[] gun_action;
    public Transform playerAxisObj;

    /// <summary>
    /// Missile barrage timer and frame counter: while time_missile is positive, upData_other spawns
    /// a missile every 10th frame, so a 2.5 s barrage at a steady 60 fps gives 150 frames and 15
    /// missiles.
    /// </summary>
    float time_missile;
    int count_missile;

    /// <summary>
    /// Reload state: while isReload is set, time_Reload counts down from timeMax_Reload, and
    /// gunID_Reload names the gun whose magazine is refilled at zero.
    /// </summary>
    bool isReload;
    float time_Reload;
    float timeMax_Reload;
    int gunID_Reload;

    public SkinnedMeshRenderer skinMR;
    public Texture playerTexture;
    public Texture playerFireTexture;
    /// <summary>
    /// Hit-flash state: setTexture(true) sets the count to 2, and the post-decrement in
    /// upData_other restores playerTexture on the third call (2 to 1, 1 to 0, then 0 passes the
    /// test).
    /// </summary>
    bool isHighlight;
    int cpuntHighlight;

    public ParticleSystem p3jumpEff;
    /// <summary>
    /// Countdown between low-HP warning pulses in upData_CurrentHp_100.
    /// </summary>
    float time_hpWarning;
    /// <summary>
    /// When true, Update stops right after physics and grounding, so no input or per-frame helper
    /// runs; changeGunID_Item is also ignored.
    /// </summary>
    public bool isMove;
    Vector3 v3;
    Vector3 lockV3;
    Vector3 gunFirePosition;
    float angle;
    GameObject e;
    int gunListIndex;
    int gunAction;
    int gunIndex;
    BulletMaker bMaker;
    /// <summary>
    /// Gun to go back to through changeGun_SaveGun; -1 means none, and changeGunID ignores negative
    /// IDs.
    /// </summary>
    int saveGunID = -1;
    /// <summary>
    /// velocity.y builds up gravity across frames and jumps set it to 15; velocity.x is recomputed
    /// every frame from moveSpeed and moveState.
    /// </summary>
    Vector2 velocity = Vector2.zero;
    Vector3 tempMove = Vector3.zero;
    List<BulletBuff> bBuff_list = new List<BulletBuff>();
    /// <summary>
    /// Distance limits for getEnemy: a target must be between dLMin and dL units from the muzzle,
    /// and getEnemy resets dL to 7 on every call.
    /// </summary>
    float dL = 5.5f;
    float dLMin = 2f;
    bool isFristShowGuid = true;
    /// <summary>
    /// Post-knife lockout: while positive, stick input cannot change movement on the ground and no
    /// new knife swing can start. Starting below zero lets the first checks pass.
    /// </summary>
    float time_playWait = -0.1f;

    /// <summary>
    /// Runs at most every 0.1 s: sets the move multiplier to 0.5 while any active enemy lies inside
    /// moveSplitBox around playerCentre, otherwise to 1. setMoveSplit only stores the value; the
    /// speed changes at the next setMove call.
    /// </summary>
    public void upData_moveSplit()
    { 
        time_moveSplitRefresh = time_moveSplitRefresh - FrameworkInit.dTime;
        if (time_moveSplitRefresh > 0)
        {
            return;
        }
        time_moveSplitRefresh = 0.1f;
        if (LevelControl.enemyList.Count > 0)
        {
            bool isHitBox = false;
            for (int i = 0; i < LevelControl.enemyList.Count; i++)
            {
                // Null and inactive entries are skipped, and the first hit is enough, so the loop
                // stops there.
                if (LevelControl.enemyList[i] != null && LevelControl.enemyList[i].gameObject.activeSelf)
                {
                    if (MyTools.collisions(playerCentre.position, moveSplitBox, LevelControl.enemyList[i].position))
                    {
                        isHitBox = true;
                        break;
                    }
                }
            }
            if (isHitBox == true)
            {
                setMoveSplit(0.5f);
            }
            else
            {
                setMoveSplit(1);
            }
        }
        else
        {
            setMoveSplit(1);
        }
    }

    /// <summary>
    /// setBulletDir binds bMaker to the gun that initData equipped. Outside UI mode the character
    /// starts grounded with a 1.5 s onstage phase.
    /// </summary>
    void Start()
    {
        animator.SetFloat("speed", 0);
        initData();
        setBulletDir(moveState);
        if (isUI == false)
        {
            animator.SetFloat("angle", 0);
            animator.SetBool("isGround", true);

            // Until this reaches zero, Update returns before gravity and input, so the character
            // stays in place while the onstage animation plays.
            playerParachuteTime = 1.5f;
            animator.SetTrigger("onstage");
        }

        // Enables the on-screen horizontal axis and zeroes it; setDieStudy turns it off again.
        setETCInPut(true);
    }
    

    IEnumerator dsadsa()
    {
        yield return new WaitForSeconds(1);
    }

    /// <summary>
    /// setHit keeps Hp within 0..HpMax, except for the HpMax/10 floors in guide and try-on modes.
    /// </summary>
    int Hp;
    int HpMax;

    bool isDead;
    /// <summary>
    /// Invulnerability set by newLife: setHit ignores every change, heals included, until
    /// upData_other counts time_god down from 3 s.
    /// </summary>
    bool isGod;
    float time_god;
    int knifeATK;
    [HideInInspector]
    public int bombATK;
    [HideInInspector]
    public int petAddATK_100;
    /// <summary>
    /// HP restored by one HP box, computed in initData.
    /// </summary>
    int hpBoxAddhp;
    int currentGunID;

    /// <summary>
    /// Fire state read by setReloadOver and setStopKnife to resume shooting after a reload or a
    /// knife swing.
    /// </summary>
    [HideInInspector]
    public bool saveFire;
    [HideInInspector]
    public bool isFire;

    Transform mTransform;

    public GameObject[] petPoint;
    //脚色控制器
    public CharacterController controller;
    /// <summary>
    /// isjump is set by the first jump and isjump2 by the double jump; Update clears both when the
    /// controller lands.
    /// </summary>
    [HideInInspector]
    public bool isjump;
    [HideInInspector]
    public bool isjump2;
    public GameObject[] allEff;
    public GameObject[] allKnifeEff;
    /// <summary>
    /// Index into allKnifeEff, allKnifeObj, BulletData.knifeBuff and GameData.jinzhanData; IDs
    /// below 6 use animator attackType 0 and the rest use 1.
    /// </summary>
    int knifeID=0;
    public GameObject[] allKnifeObj;
    public Throw_Grenades throwGrenades;

    /// <summary>
    /// Refills ammo for the first 17 guns. Outside UI mode it then derives HP, bomb and pet
    /// bonuses, the HP-box heal, knife stats and the starting gun from the selected skin and its
    /// level. A negative player ID returns before any of these are set.
    /// </summary>
    void initData()
    {
        // Fixed count of 17 gun slots: each magazine is set to its size at the gun's current
        // level, and spare clips are set to 10.
        for (int i = 0; i < 17; i++)
        {
            GameBean.qiangxieBean[i].zidanNum = GameData.qiangxieData[i].zidanMax[GameBean.qiangxieBean[i].lv];
            GameBean.qiangxieBean[i].danjiaNum = 10;
        }
        //从游戏中选择的pifu
        if (isUI == false)
        {
            isDead = false;
            if (GameRunSetting.getPlayerID() < 0)
            {
                return;
            }
            PifuData pifuData = GameData.pifuData[GameRunSetting.getPlayerID()];
            Hp = pifuData.getHP(GameRunSetting.getPlayerLv());
            Debug.Log("Hp=" + Hp);
            HpMax = Hp;

			// In these two scenes HP is set very high; HpMax is raised with it so the HP bar stays
			// full, and hpBoxAddhp below is computed from this value.
			if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Level003" || UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Level005")
			{
                Hp = 99999999;
                HpMax = Hp;
            }

            bombATK = pifuData.getBombAtk(GameRunSetting.getPlayerLv());

            petAddATK_100 = pifuData.getPetAddAtk_100(GameRunSetting.getPlayerLv());
            // Heal per box is a percentage of HpMax: base 40 plus the skin bonus. The product is
            // computed in long because 99999999 * 50 would overflow int. Example: HpMax 1000 with
            // bonus 10 gives 1000 * 50 / 100 = 500.
            hpBoxAddhp = (int)((long)HpMax * (40 + pifuData.getHpBoxAddHp_100(GameRunSetting.getPlayerLv())) / 100);
                     

            knifeID = GameRunSetting.getKnifeID();
            initKnifeBuff(pifuData);


            // Equips the gun in the selected equipment slot; changeGunID_Item also refreshes the
            // ammo HUD.
            changeGunID_Item(GameData.zhuangbei[GameData.currentSlot]);
        }
    }


    /// <summary>
    /// Buff templates for the current knife, kept in the same order as
    /// BulletData.knifeBuff[knifeID].gunBuff so that getKnifeList can pair each one with its
    /// trigger chance by index.
    /// </summary>
    List<BulletBuff> knifeBuff = new List<BulletBuff>();
    /// <summary>
    /// Rebuilds knifeBuff and knifeATK for knifeID. Attack is base * (100 + skin bonus) / 100, plus
    /// base * value / 100 when the game buff has type 2, using integer division. Example: base 200,
    /// bonus 25, buff 10 gives 250 + 20 = 270. Before guide step 107 it is overridden to 99999.
    /// </summary>
    void initKnifeBuff(PifuData pifuData)
    {
        knifeBuff.Clear();

        for (int i = 0; i < BulletData.knifeBuff[knifeID].gunBuff.Count; i++)
        {
            knifeBuff.Add(BulletData.knifeBuff[knifeID].gunBuff[i].bBuff);
            Debug.Log("knifeBuff   knifeBuff    =" + i + "   buff==" + knifeBuff[i].type);
        }

        int kAtk=GameData.jinzhanData[knifeID].getAtk(GameRunSetting.getKnifeLv());
        knifeATK = (kAtk * (100 + pifuData.getKnifeAddAtk_100(GameRunSetting.getPlayerLv()))) / 100;
        if (GameRunSetting.getGameBuff().type == 2)
        {                
            knifeATK = knifeATK + ((kAtk * GameRunSetting.getGameBuff().value) / 100);
        }
        if (GameData.guideProgress < 107)
        {
            knifeATK = 99999;
        }
        Debug.Log("knifeBuff   knifeATK    =" + knifeATK + "   knifeID==" + knifeID);
    }

    float timer = 0;

    /// <summary>
    /// Order matters: physics and grounding run before the isMove exit, so the character still
    /// falls and lands while input is locked; the helpers at the end run only when input is
    /// processed.
    /// </summary>
    void Update()
    {
        timer = timer + Time.deltaTime;
        if (isUI == true)
        {
            // In UI mode the display character repeats a fire request every 0.5 s, timed with
            // Time.deltaTime, and skips all gameplay.
            if (timer >= 0.5f)
            {
                setPlayerFire(true);
                timer = 0;
            }
            return;
        }

        if (LevelControl.isPause == true)
        {
            return;
        }

        if (playerParachuteTime > 0)
        {
            playerParachuteTime = playerParachuteTime - FrameworkInit.dTime;
            return;
        }

        // Gravity adds to velocity.y every frame. Timers outside UI mode use FrameworkInit.dTime.
        velocity.y = velocity.y - FrameworkInit.gravity * FrameworkInit.dTime;
        velocity.x = moveSpeed * moveState;

        // Puts z back to 0 before moving so the character stays on the gameplay plane.
        lockV3.Set(controller.transform.position.x, controller.transform.position.y, 0);
        controller.transform.position = lockV3;

        // In boss zones, horizontal motion stops when the character comes within a twentieth of
        // the screen width of the edge it moves toward. Example: on a 1920-pixel screen, moving
        // left stops once its screen x is 96 or less.
        if (LevelControl.Instance.isBossZone == true)
        {
            v3 = LevelControl.Instance.getCamera().WorldToScreenPoint(mTransform.position);
            if (moveState == -1 && v3.x > Screen.width / 20)
            {
                tempMove.Set(velocity.x, velocity.y, 0);
            }
            else if (moveState == 1 && v3.x < Screen.width - Screen.width / 20)
            {
                tempMove.Set(velocity.x, velocity.y, 0);
            }
            else
            {
                tempMove.Set(0, velocity.y, 0);
            }
            controller.Move(tempMove * FrameworkInit.dTime);
        }
        else
        {
            tempMove.Set(velocity.x, velocity.y, 0);
            controller.Move(tempMove * FrameworkInit.dTime);
        }

        // On the ground, velocity.y is reset to one frame of downward gravity so the next Move
        // still presses into the floor. Landing from a jump shows the gun again and plays the
        // landing effect.
        if (controller.isGrounded == true)
        {
            velocity.y = -FrameworkInit.gravity * FrameworkInit.dTime;
            if (isjump == true || isjump2 == true)
            {
                animator.SetBool("isGround", true);
                isjump = false;
                isjump2 = false;
                gun_action[gunAction].gameObject.SetActive(true);
                setOpenEff(EFF2_Jump1);
            }
        }

        // For player IDs 0, 1 and 2 the jump particle stops once the character starts falling.
        if (GameRunSetting.getPlayerID() == 2 || GameRunSetting.getPlayerID() == 0 || GameRunSetting.getPlayerID() == 1)
        {
            if (velocity.y < 0 && p3jumpEff && p3jumpEff.isPlaying)
            {
                p3jumpEff.Stop();
            }
        }

        if (isMove == true)
        {
            return;
        }

        // Stick input is used only when bossState is -1 and the onstage phase is over, and then
        // only while grounded outside the knife wait, or while airborne from a jump; the dead zone
        // is 0.1 either way.
        if (ETCInput.instance && LevelControl.Instance.bossState == -1 && playerParachuteTime <= 0)
        {
            float axis = ETCInput.GetAxis("Horizontal");
            if ((controller.isGrounded && time_playWait <= 0) || (isjump || isjump2))
            {
                if (axis < -0.1f)
                {
                    setMove(-1);
                    saveMoveState = -1;
                }
                else if (axis > 0.1f)
                {
                    setMove(1);
                    saveMoveState = 1;
                }
                else
                {
                    setMove(0);
                    saveMoveState = 0;
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            setJump();
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            setMove(-1);
        }
        if (Input.GetKeyUp(KeyCode.A))
        {
            setMove(0);
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            setMove(1);
        }
        if (Input.GetKeyUp(KeyCode.D))
        {
            setMove(0);
        }
        if (Input.GetKeyDown(KeyCode.J))
        {
            setPlayerFire(true);
        }
        else if (Input.GetKeyUp(KeyCode.J))
        {
            setPlayerFire(false);
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            animator.SetTrigger("reload");
        }
        if (Input.GetKeyDown(KeyCode.U))
        {
            animator.SetTrigger("boom");
        }
        if (Input.GetKeyDown(KeyCode.F))
        {
            setPlayKnife();
        }
        if (Input.GetKeyDown(KeyCode.E))
        {
            changeGun();
        }
        if (Input.GetKeyDown(KeyCode.K))
        {
            setBomb();
        }
        if (Input.GetKeyDown(KeyCode.L))
        {
            setMissile();
        }
        if (Input.GetKeyDown(KeyCode.T))
        {
            LevelControl.Instance.setLJVisible(true);
            GameRunSetting.setIsShowLJ(true);
        }

        // Per-frame helpers; each runs its own countdown with FrameworkInit.dTime.
        updata_LookAt();
        upData_CurrentHp_100();
        setStopKnife();
        setStopBomb();
        upData_Reload();
        upData_moveSplit();
        upData_other();
    }

    /// <summary>
    /// Spawns two guide enemies of kind 0, at 2 and 3 units to the player's right.
    /// </summary>
    public void addEnemyStudy()
    {
        EffManager.Instance().addEnemyStudy(transform.position + Vector3.right * 2, 0);
        EffManager.Instance().addEnemyStudy(transform.position + Vector3.right * 3, 0);
    }

    /// <summary>
    /// Same as addEnemyStudy with kind 1, spaced at 2.5 and 4 units.
    /// </summary>
    public void addEnemyStudy_Tank()
    {
        EffManager.Instance().addEnemyStudy(transform.position + Vector3.right * 2.5f, 1);
        EffManager.Instance().addEnemyStudy(transform.position + Vector3.right * 4, 1);
    }

    /// <summary>
    /// Also zeroes the axis, so a held value does not carry over after re-enabling.
    /// </summary>
    public void setETCInPut(bool isUse)
    {
        ETCInput.SetAxisEnabled("Horizontal", isUse);
        ETCInput.ResetAxis("Horizontal");
    }

    public void LateUpdate()
    {
    }

    /// <summary>
    /// Ignored outside the normal game state and at guide step 9. The speed cap is multiplied by
    /// moveSpeedSpilt at call time; with the default cap 5 and a 0.5 split the player moves at 2.5
    /// until the next call. A direction turns the model and re-points bullets and active effects; 0
    /// only stops and keeps the facing.
    /// </summary>
    public void setMove(int moveState, float moveSpeedMax = 5)
    {
        if (LevelControl.gameState != LevelControl.GameNormal || GameData.guideProgress == 9)
        {
            return;
        }

        moveSpeedMax = moveSpeedMax * moveSpeedSpilt;
        switch (moveState)
        {
            case -1:
                this.moveState = -1;
                moveSpeed = moveSpeedMax;
                // Yaw 270 faces left and 90 faces right; setOpenEff and setEffRotation choose
                // effect rotations to match these two facings.
                transform.rotation = Quaternion.Euler(0, 270, 0);
                animator.SetFloat("speed", 1.1f);
                setBulletDir(moveState);
                setEffRotation();
                break;
            case 0:
                moveSpeed = 0;
                animator.SetFloat("speed", 0);
                break;
            case 1:
                this.moveState = 1;
                moveSpeed = moveSpeedMax;
                transform.rotation = Quaternion.Euler(0, 90, 0);
                animator.SetFloat("speed", 1.1f);
                setBulletDir(moveState);
                setEffRotation();
                break;
        }
    }

    public void setMoveSplit(float moveSpeedSpilt)
    {
        this.moveSpeedSpilt = moveSpeedSpilt;
    }

    [HideInInspector]
    public Transform newLifePoint;
    /// <summary>
    /// Respawn position used by newLife when newLifeState is 1.
    /// </summary>
    public void setNewLifePoint(Transform transf) { newLifePoint = transf; }

    /// <summary>
    /// 1 tells newLife to move the player to newLifePoint; newLife then sets it to 0. The starting
    /// value is -1.
    /// </summary>
    int newLifeState=-1;
    public void setNewLifeState(int newLifeS=1)
    {
        newLifeState = newLifeS;
    }
       
    /// <summary>
    /// Revives the player: full HP, stopped and grounded, optionally moved to newLifePoint with the
    /// current z kept, a fresh missile barrage, 3 s of invulnerability, unpause, and two extra HP
    /// boxes and grenades (item slots 0 and 2) with a HUD refresh and tip.
    /// </summary>
    public void newLife()
    {              
        LevelControl.isInHoleDead = false;
        isDead = false;

        Hp = HpMax;

        setMove(0);

        isjump = false;
        isjump2 = false;
        animator.SetBool("isGround", true);

        if (newLifeState == 1)
        {
            transform.position = new Vector3(newLifePoint.position.x, newLifePoint.position.y, transform.position.z);
        }
        newLifeState = 0;

        // Starting time_missile runs the same barrage as setMissile without using a support item;
        // with the count reset, the first missile comes on the 10th frame.
        time_missile = timeMax_missile;
        count_missile = 0;

        Music.Instance().playOtherSound(SoundName.Bombard);
        isGod = true;
        time_god = 3;

        setOpenEff(EFF4_passDoor);

        LevelControl.isPause = false;
        GameData.itemData[0].num += 2;
        GameData.itemData[2].num += 2;
        GameHUD.Instance.setItemNum();

        GameData.Instance.openTips("获得手雷*2,医疗包*2");
    }

    /// <summary>
    /// Shows or hides the world-space reload bar and sets its fill when shown.
    /// </summary>
    public void setOpenReload(bool isOpen, float fill)
    {
        canvas.gameObject.SetActive(isOpen);
        if (isOpen == true)
        {
            reload.fillAmount = fill;
        }
    }

    /// <summary>
    /// Uses one HP box (item 0): heals hpBoxAddhp through setHit, records achievement 2, saves and
    /// refreshes the HUD. With no boxes left, the gift-pack screen opens instead when kaiguan_10 is
    /// 1 and the guide is past step 110; otherwise a tip is shown.
    /// </summary>
    public void setUseHpBox()
    {
        if (GameData.kaiguan_10 == 1 && GameData.itemData[0].num <= 0 && GameData.guideProgress > 110)
        {
            Libao.Instance.openLibao(4);
            return;
        }

        if (GameData.itemData[0].num <= 0)
        {
            GameData.Instance.openTips("医疗包已用完");
            Debug.Log("当前没有hp血包");
            return;
        }

        setOpenEff(EFF0_ADDHPBox);
        setHit(hpBoxAddhp);
        GameData.itemData[0].num -= 1;
        GameData.setChengjiu(2, 1);
        SaveData.save();
        Music.Instance().playOtherSound(SoundName.Heal);
        GameHUD.Instance.setItemNum();
    }

    /// <summary>
    /// Sends the HP fraction to the HUD every frame. Below 30% a warning pulses at an interval of 1
    /// - (0.3 - fraction) * 1.5, which shrinks as HP falls: 0.85 s at 20% and 0.55 s at 0%.
    /// </summary>
    public void upData_CurrentHp_100()
    {
        GameHUD.Instance.setHp(Hp * 1f / HpMax);
        if (Hp * 1f / HpMax < 0.3f)
        {
            time_hpWarning = time_hpWarning - FrameworkInit.dTime;
            if (time_hpWarning <= 0)
            {
                GameHUD.Instance.openPlayerHpWarning();
                time_hpWarning = 1 - (0.3f - Hp * 1f / HpMax) * 1.5f;
            }
            GameHUD.Instance.openPlayerHpBoxWarning(true);
        }
        else
        {
            GameHUD.Instance.openPlayerHpBoxWarning(false);
        }
    }

    public bool isHpFull()
    {
        return Hp >= HpMax;
    }

    /// <summary>
    /// Advances an active reload and fills the bar from 0 to 1; halfway through a 2 s reload the
    /// fill is 1 - 1/2 = 0.5. setReloadOver handles completion.
    /// </summary>
    void upData_Reload()
    {
        if (isReload == true && time_Reload > 0)
        {
            time_Reload = time_Reload - FrameworkInit.dTime;
            setOpenReload(true, 1 - time_Reload / timeMax_Reload);
            if (time_Reload <= 0)
            {
                time_Reload = 0;
                setReloadOver();
            }
        }
    }

    /// <summary>
    /// Starts a reload for gunID unless one is already running. While isReload is set, gun changes,
    /// starting fire and continued firing are blocked elsewhere in this class.
    /// </summary>
    public void setReloadNow(int gunID, float reloadTime)
    {
        if (isReload == true)
        {
            return;
        }
        timeMax_Reload = reloadTime;
        time_Reload = reloadTime;
        gunID_Reload = gunID;
        isReload = true;
        setOpenReload(true, 0);
        Music.Instance().playOtherSound(SoundName.Reload);
    }

    /// <summary>
    /// Refills the reloaded gun's magazine to its size at the gun's level, clears isReload, hides
    /// the bar, resumes fire if saveFire is held and updates the ammo HUD for the current gun.
    /// </summary>
    void setReloadOver()
    {
        GameBean.qiangxieBean[gunID_Reload].zidanNum = GameData.qiangxieData[gunID_Reload].zidanMax[GameBean.qiangxieBean[gunID_Reload].lv];
        if (GameRunSetting.getGameMode() == GameMode.GameTryOnMap || gunID_Reload == 0 || GameBean.qiangxieBean[gunID_Reload].lv >= 5 || GameData.guideProgress < 107)
        {
            Debug.Log("手枪ID0 其他枪械5级满级 子弹无限");
        }
        isReload = false;
        LevelControl.Instance.playerObj.setOpenReload(false, 0);
        // isReload is already false here, so setPlayerFire's reload guard passes; fireAction then
        // applies the state even if setPlayerFire returned early.
        setPlayerFire(saveFire);
        fireAction(saveFire);
        GameHUD.Instance.setZidan(GameBean.qiangxieBean[currentGunID].zidanNum, GameData.qiangxieData[currentGunID].zidanMax[GameBean.qiangxieBean[currentGunID].lv]);
    }

    public bool getIsReload()
    {
        return isReload;
    }

    /// <summary>
    /// Per-frame bookkeeping: cancels fire during a reload, holds the reload canvas unrotated, runs
    /// the missile barrage, ends invulnerability and removes the hit flash.
    /// </summary>
    void upData_other()
    {
        if (bMaker != null && isReload == true)
        {
            setPlayerFire(false);
        }

        if (canvas.gameObject.activeSelf == true)
        {
            // Keeps the reload canvas at zero world rotation every frame it is shown.
            canvas.transform.rotation = Quaternion.Euler(Vector3.zero);
        }

        if (time_missile > 0)
        {
            time_missile = time_missile - FrameworkInit.dTime;
            count_missile++;
            if (count_missile % 10 == 0)
            {
                EffManager.Instance().addMissile();
            }
            // When a guide barrage ends before step 106, setMissileStudyOver runs one second
            // later, called by name through Invoke.
            if (time_missile <= 0 && GameData.guideProgress < 106)
            {
                Invoke("setMissileStudyOver", 1);
            }
        }

        if (isGod == true)
        {
            time_god = time_god - FrameworkInit.dTime;
            if (time_god <= 0)
            {
                isGod = false;
            }
        }

        if (isHighlight == true)
        {
            if (cpuntHighlight-- <= 0)
            {
                setTexture(false);
            }
        }
    }

    public void OnDrawGizmos()
    {
        Gizmos.DrawWireCube(playerCentre.position, moveSplitBox);
    }

    /// <summary>
    /// Turning the effect off and on restarts it even if it is already playing. Local yaw 90 is
    /// used when facing left and -90 when facing right.
    /// </summary>
    public void setOpenEff(int Eff)
    {
        allEff[Eff].SetActive(false);
        allEff[Eff].SetActive(true);
        if (moveState == -1)
        {
            allEff[Eff].transform.localRotation = Quaternion.Euler(0, 90, 0);
        }
        else
        {
            allEff[Eff].transform.localRotation = Quaternion.Euler(0, -90, 0);
        }
    }

    /// <summary>
    /// Applies the same facing-dependent rotation to every effect still active, so a turn during an
    /// effect updates it too.
    /// </summary>
    void setEffRotation()
    {
        for (int i = 0; i < allEff.Length; i++)
        {
            if (allEff[i].activeSelf == true)
            {
                if (moveState == -1)
                {
                    allEff[i].transform.localRotation = Quaternion.Euler(0, 90, 0);
                }
                else
                {
                    allEff[i].transform.localRotation = Quaternion.Euler(0, -90, 0);
                }
            }
        }
    }

    /// <summary>
    /// Sets the animator fire flag for 0.05 s; the reset is called by name through Invoke.
    /// </summary>
    public void setShotGunPlay()
    {
        animator.SetBool("fire", true);
        Invoke("setShotGunStop", 0.05f);
    }

    public void setShotGunStop()
    {
        animator.SetBool("fire", false);
    }

    /// <summary>
    /// Aims the current gun at the nearest enemy. Guns 8, 10, 15 and 16 never auto-aim and fire at
    /// angle 0, as does any case with no bMaker or no enemy. With a target on the facing side, the
    /// angle comes from MyFUNC.getAngle measured from the muzzle. Facing left, 180 is added and the
    /// animator angle mirrored: getAngle 150 gives fire angle 330 and animator 30; -150 gives 30
    /// and -30.
    /// </summary>
    void updata_LookAt()
    {
        GameObject nearEnemy = null;
        float lookAngle = 0;
        if (bMaker != null)
        {
            if (bMaker.gunID == 10)
            {
                nearEnemy = null;
            }
            else if (bMaker.gunID == 15 || bMaker.gunID == 16)
            {
                nearEnemy = null;
            }
            else if (bMaker.gunID == 8)
            {
                nearEnemy = null;
            }
            else
            {
                nearEnemy = LevelControl.Instance.getNearEmeny();
            }
        }

        if (nearEnemy == null)
        {
            if (bMaker != null)
            {
                bMaker.setAngleFire(0);
            }
            animator.SetFloat("angle", 0);
            return;
        }

        gunFirePosition = gun_action[gunAction].fireLookAt.position;
        if (transform.position.x > nearEnemy.transform.position.x && moveState == -1)
        {
            lookAngle = MyFUNC.getAngle(gunFirePosition.x, gunFirePosition.y, nearEnemy.transform.position.x, nearEnemy.transform.position.y);
            bMaker.setAngleFire(lookAngle + 180);
            if (lookAngle > 0)
            {
                animator.SetFloat("angle", 180 - lookAngle);
            }
            else
            {
                animator.SetFloat("angle", -lookAngle - 180);
            }
        }
        else if (transform.position.x < nearEnemy.transform.position.x && moveState == 1)
        {
            lookAngle = MyFUNC.getAngle(gunFirePosition.x, gunFirePosition.y, nearEnemy.transform.position.x, nearEnemy.transform.position.y);
            bMaker.setAngleFire(lookAngle);
            animator.SetFloat("angle", lookAngle);
        }
        else
        {
            bMaker.setAngleFire(0);
            animator.SetFloat("angle", 0);
        }
    }

    /// <summary>
    /// Tests one candidate and returns it only if it lies on the facing side, inside the
    /// LockRangeAngle window, and 2 to 7 units from the muzzle. The shared fields are reset on each
    /// call, so a caller scanning several enemies must compare the results itself.
    /// </summary>
    public GameObject getEnemy(GameObject enemyObj)
    {
        e = null;
        dL = 7;
        angle = 0;
        newDL = 0;
        // playerAxisObj is moved to the muzzle and serves as the origin for angle and distance.
        playerAxisObj.position = gun_action[gunAction].fireLookAt.position;
        if (transform.position.x > enemyObj.transform.position.x && moveState == -1)
        {
            angle = MyFUNC.getAngle(playerAxisObj.position.x, playerAxisObj.position.y, enemyObj.transform.position.x, enemyObj.transform.position.y);
            // Maps negative angles into 0..360; for example, -170 becomes 190, which then fails
            // the 90-180 test.
            angle = angle + 360;
            angle = angle % 360;
            newDL = Vector3.Distance(playerAxisObj.position, enemyObj.transform.position);
            // Rounded to two decimals, so 6.996 becomes 7.00 and passes the 7 limit.
            newDL = Mathf.RoundToInt(newDL * 100) / 100f;
            if (angle > LockRangeAngle && angle < 180 && newDL <= dL && dLMin <= newDL)
            {
                dL = newDL;
                e = enemyObj;
            }
        }
        else if (transform.position.x < enemyObj.transform.position.x && moveState == 1)
        {
            angle = MyFUNC.getAngle(playerAxisObj.position.x, playerAxisObj.position.y, enemyObj.transform.position.x, enemyObj.transform.position.y);
            newDL = Vector3.Distance(playerAxisObj.position, enemyObj.transform.position);
            newDL = Mathf.RoundToInt(newDL * 100) / 100f;
            if (angle < LockRangeAngle && angle > 0 && newDL <= dL && dLMin <= newDL)
            {
                dL = newDL;
                e = enemyObj;
            }
        }
        return e;
    }

    /// <summary>
    /// Swaps the main texture of the first material; a true value also starts the 2-count flash
    /// that upData_other ends.
    /// </summary>
    public void setTexture(bool isHighlight)
    {
        this.isHighlight = isHighlight;
        if (isHighlight == true)
        {
            cpuntHighlight = 2;
            skinMR.materials[0].SetTexture("_MainTex", playerFireTexture);
        }
        else
        {
            skinMR.materials[0].SetTexture("_MainTex", playerTexture);
        }
    }

    /// <summary>
    /// Reads bMaker again from the active gun object, so it follows gun changes before the
    /// direction is set.
    /// </summary>
    public void setBulletDir(int dir)
    {
        bMaker = gun_action[gunAction].allGun[gunIndex].GetComponent<BulletMaker>();
        bMaker.setDir(dir);
    }

    /// <summary>
    /// Applies a signed HP change: negative damages, positive heals. Ignored while invulnerable,
    /// dead, or when gameState is 1. Before guide step 107, and in the try-on map mode, HP cannot
    /// go below HpMax/10 (integer division, so 1005 gives 100), which prevents death there whenever
    /// HpMax is at least 10. Damage shows hit feedback, then either kills at 0 or applies the
    /// incoming buffs; heals are capped at HpMax.
    /// </summary>
    public void setHit(int addHp, int hitEffType = 1, BulletBuff[] bBuff = null)
    {
        if (isGod == true)
        {
            return;
        }
        if (isDead == true)
        {
            return;
        }
        if (LevelControl.gameState == 1)
        {
            return;
        }

        Hp = Hp + addHp;
        if (GameData.guideProgress < 107 && Hp < HpMax / 10)
        {
            Hp = HpMax / 10;
            if (isFristShowGuid == true)
            {
                isFristShowGuid = false;
            }
        }
        if (GameRunSetting.getGameMode() == GameMode.GameTryOnMap && Hp < HpMax / 10)
        {
            Hp = HpMax / 10;
        }

        if (addHp < 0)
        {
            GameRunSetting.setAddPlayerHit();
            GameHUD.Instance.openPlayerHit();
            playHitEff(hitEffType);
            playHitNum(addHp);
            if (Hp <= 0)
            {
                Hp = 0;
                isDead = true;
                playDeadEff();
                setDead();
            }
            else
            {
                setBulletBuff(bBuff);
            }
        }
        else
        {
            playAddHpEff();
            if (Hp > HpMax)
            {
                Hp = HpMax;
            }
        }
    }

    /// <summary>
    /// Turns a percentage of HpMax into an absolute change: HpMax * p * 100 / 10000 equals HpMax *
    /// p / 100, so p 5 with HpMax 2000 gives 100. The int cast truncates toward zero. The default
    /// effect type is 0 here but 1 in setHit.
    /// </summary>
    public void setHit_100(float addHp_100, int hitEffType = 0, BulletBuff[] bBuff = null)
    {
        int addHp = (int)(HpMax * addHp_100 * 100 / 10000);
        setHit(addHp, hitEffType, bBuff);
    }

    public int getHpMax()
    {
        return HpMax;
    }

    /// <summary>
    /// A null array means the hit carried no buffs.
    /// </summary>
    void setBulletBuff(BulletBuff[] bBuffs)
    {
        if (bBuffs == null)
        {
            return;
        }
        for (int i = 0; i < bBuffs.Length; i++)
        {
            setUpDataBulletBuff(bBuffs[i]);
        }
    }

    /// <summary>
    /// Merges an incoming buff into bBuff_list: type none is dropped, an existing buff of the same
    /// type gets its value and time replaced rather than stacked, and a new type is added.
    /// </summary>
    void setUpDataBulletBuff(BulletBuff bBuff)
    {
        if (bBuff.type == BulletType.none)
        {
            return;
        }
        bool isHas = false;
        for (int i = 0; i < bBuff_list.Count; i++)
        {
            if (bBuff.type == bBuff_list[i].type)
            {
                isHas = true;
                bBuff_list[i].value = bBuff.value;
                bBuff_list[i].time = bBuff.time;
                break;
            }
        }
        if (isHas == false)
        {
            bBuff_list.Add(bBuff);
            setBulletBuffStart_end(true, bBuff);
        }
    }

    public void setAddGunBullet()
    {
        if (bMaker != null)
        {
            bMaker.addGunBullet();
        }
    }

    void playHitNum(int num, bool isBigNum = false)
    {
    }

    /// <summary>
    /// Type 0 plays the ranged hit effect and type 1 the near one; other values show nothing.
    /// </summary>
    void playHitEff(int hitType)
    {
        switch (hitType)
        {
            case 0:
                setOpenEff(EFF1_HeroHit);
                break;
            case 1:
                setOpenEff(EFF1_HeroHit_Near);
                break;
        }
    }

    void playAddHpEff()
    {
    }

    void playDeadEff()
    {
    }

    void updata_bulletBuff()
    {
        for (int i = 0, count = bBuff_list.Count; i < count; i++)
        {
            bBuff_list[i].timeCount += FrameworkInit.dTime;
            if (bBuff_list[i].timeCount > 1)
            {
                bBuff_list[i].time -= bBuff_list[i].timeCount;
                bBuff_list[i].timeCount = 0;
                setBulletBuffHit(bBuff_list[i]);
                if (bBuff_list[i].time <= 0)
                {
                    setBulletBuffStart_end(false, bBuff_list[i]);
                    bBuff_list.RemoveAt(i);
                    count = bBuff_list.Count;
                    i--;
                }
            }
        }
    }

    void setBulletBuffStart_end(bool isStart, BulletBuff bBuff)
    {
    }

    void setBulletBuffHit(BulletBuff bBuff)
    {
        switch (bBuff.type)
        {
            case BulletType.fire:
                setHit(-(int)bBuff.value);
                break;
            case BulletType.ice:
                break;
            case BulletType.toxin:
                setHit(-(int)bBuff.value);
                break;
        }
    }

    /// <summary>
    /// The first press sets upward speed to 15 and marks the player airborne. A press while isjump
    /// is set gives one more 15 as a double jump. Later presses do nothing until landing clears
    /// both flags. Grounding is not checked, so the first jump also works while falling. Blocked at
    /// guide step 9 and outside the normal state.
    /// </summary>
    public void setJump()
    {
        if (GameData.guideProgress == 9)
        {
            return;
        }
        if (LevelControl.gameState != LevelControl.GameNormal)
        {
            return;
        }

        if (isjump == true)
        {
            if (isjump2 == false)
            {
                velocity.y = 15;
                isjump2 = true;
                animator.SetTrigger("jump2");
                if (GameRunSetting.getPlayerID() == 2 || GameRunSetting.getPlayerID() == 0 || GameRunSetting.getPlayerID() == 1)
                {
                    if (p3jumpEff)
                    {
                        p3jumpEff.Play();
                    }
                }
                Music.Instance().playOtherSound(SoundName.Jump);
            }
            return;
        }

        velocity.y = 15;
        isjump = true;
        animator.SetTrigger("jump");
        animator.SetBool("isGround", false);
        if (GameRunSetting.getPlayerID() == 2 || GameRunSetting.getPlayerID() == 0 || GameRunSetting.getPlayerID() == 1)
        {
            if (p3jumpEff)
            {
                p3jumpEff.Play();
            }
        }
        Music.Instance().playOtherSound(SoundName.Jump);
    }

    public void setJump2Over()
    {
    }

    public void setPassDoor()
    {
        setOpenEff(EFF4_passDoor);
    }

    /// <summary>
    /// Moves to the next ID in GameRunSetting.getGunIDs() and wraps to the start, so with 3 guns
    /// index 2 goes to 0. Blocked outside the normal state and during a reload.
    /// </summary>
    public void changeGun()
    {
        if (LevelControl.gameState != LevelControl.GameNormal)
        {
            return;
        }
        if (bMaker != null && isReload == true)
        {
            return;
        }
        gunListIndex++;
        if (gunListIndex > GameRunSetting.getGunIDs().Length - 1)
        {
            gunListIndex = 0;
        }
        changeGunID(GameRunSetting.getGunIDs()[gunListIndex]);
    }

    void changeGunInit()
    {
        int[] gunIDs = GameRunSetting.getGunIDs();
        if (GameData.studyGunID != -1)
        {
            for (int i = 0; i < gunIDs.Length; i++)
            {
                if (i != 0 && GameData.studyGunID == gunIDs[i])
                {
                    GameData.studyGunID = -1;
                    return;
                }
            }
            GameData.studyGunID = -1;
        }
        for (int i = 0; i < gunIDs.Length; i++)
        {
            if (i != 0 && GameData.useGunID == gunIDs[i])
            {
                return;
            }
        }
        changeGunID(GameRunSetting.getGunIDs()[gunListIndex]);
    }

    /// <summary>
    /// Looks up [group, index] for GunID in gunReadyData. It stops fire on the old gun, hides the
    /// old group if the group changes, hides every gun in the new group, shows only the chosen one
    /// and swaps in that group's animator controller. runtimeAnimator must therefore line up index
    /// for index with gun_action. Negative IDs and calls during a reload are ignored.
    /// </summary>
    public void changeGunID(int GunID)
    {
        if (GunID < 0)
        {
            return;
        }
        if (bMaker != null && isReload == true)
        {
            return;
        }
        currentGunID = GunID;
        int newGunAction = GameRunSetting.gunReadyData[GunID][0];
        int newGunIndex = GameRunSetting.gunReadyData[GunID][1];

        // The old gun's BulletMaker is taken before gunAction and gunIndex change, so its fire is
        // turned off.
        bMaker = gun_action[gunAction].allGun[gunIndex].GetComponent<BulletMaker>();
        bMaker.setFire(false);

        if (newGunAction != gunAction)
        {
            gun_action[gunAction].gameObject.SetActive(false);
            gunAction = newGunAction;
        }
        gunIndex = newGunIndex;
        gun_action[gunAction].gameObject.SetActive(true);
        setAllGunVisible(gunAction);
        gun_action[gunAction].allGun[gunIndex].SetActive(true);

        animator.runtimeAnimatorController = runtimeAnimator[gunAction];
        // Re-binds bMaker to the new gun and applies the current facing.
        setBulletDir(moveState);
        Debug.Log("2222222222222222222222222222222222222222222");
        Debug.Log("bMaker.gunID===" + bMaker.gunID);
        bMaker.setFire(false);
        animator.SetBool("isGround", true);
    }

    /// <summary>
    /// Remembers the current gun in saveGunID before switching. Outside UI mode it refreshes the
    /// ammo HUD; in UI mode it turns fire off instead.
    /// </summary>
    public void changeGunID_Item(int gunID)
    {
        if (isMove == true)
        {
            return;
        }
        saveGunID = currentGunID;
        changeGunID(gunID);
        if (isUI == true)
        {
            setPlayerFire(false);
            return;
        }
        GameHUD.Instance.setZidan(GameBean.qiangxieBean[currentGunID].zidanNum, GameData.qiangxieData[currentGunID].zidanMax[GameBean.qiangxieBean[currentGunID].lv]);
    }

    /// <summary>
    /// Goes back to the gun stored by changeGunID_Item and clears the slot; with nothing stored,
    /// the -1 makes changeGunID return at once.
    /// </summary>
    public void changeGun_SaveGun()
    {
        changeGunID(saveGunID);
        saveGunID = -1;
    }

    /// <summary>
    /// Hides every gun in the given group; changeGunID then shows the chosen one.
    /// </summary>
    void setAllGunVisible(int gunAction)
    {
        for (int i = 0; i < gun_action[gunAction].allGun.Length; i++)
        {
            gun_action[gunAction].allGun[i].SetActive(false);
        }
    }

    void setFire(bool fire)
    {
        bMaker = gun_action[gunAction].allGun[gunIndex].GetComponent<BulletMaker>();
        bMaker.setFire(fire);
    }

    /// <summary>
    /// Guns 9, 11, 12, 13 and 14 form one group that ignores every request during a reload and
    /// skips the animator check. Other guns ignore only fire-start during a reload and act only
    /// when the request differs from the animator's fire flag. Outside UI mode, starting fire with
    /// an empty magazine and no spare clips is refused; at gun level 5 or above the BulletMaker is
    /// asked to reload instead.
    /// </summary>
    public void setPlayerFire(bool fire)
    {
        if (LevelControl.gameState != LevelControl.GameNormal)
        {
            return;
        }
        if (bMaker == null)
        {
            return;
        }

        if (bMaker.gunID == 9 || bMaker.gunID == 12 || bMaker.gunID == 14 || bMaker.gunID == 11 || bMaker.gunID == 13)
        {
            if (isReload == true)
            {
                return;
            }
            if (isUI == false && fire == true && GameBean.qiangxieBean[currentGunID].zidanNum == 0 && GameBean.qiangxieBean[currentGunID].danjiaNum == 0)
            {
                Debug.Log("枪械 ID=" + currentGunID + "  没有子弹");
                if (GameBean.qiangxieBean[currentGunID].lv >= 5)
                {
                    bMaker.gunReload();
                }
                return;
            }
            fireAction(fire);
        }
        else
        {
            if (isReload == true && fire == true)
            {
                return;
            }
            if (fire != animator.GetBool("fire"))
            {
                if (isUI == false && fire == true && GameBean.qiangxieBean[currentGunID].zidanNum == 0 && GameBean.qiangxieBean[currentGunID].danjiaNum == 0)
                {
                    Debug.Log("枪械 ID=" + currentGunID + "  没有子弹");
                    if (GameBean.qiangxieBean[currentGunID].lv >= 5)
                    {
                        bMaker.gunReload();
                    }
                    return;
                }
                fireAction(fire);
            }
        }
    }

    /// <summary>
    /// Fills both the magazine and the spare clips to their maximums for the current gun, at no
    /// cost.
    /// </summary>
    public void buyBullet()
    {
        GameBean.qiangxieBean[currentGunID].zidanNum = GameData.qiangxieData[currentGunID].zidanMax[GameBean.qiangxieBean[currentGunID].lv];
        GameBean.qiangxieBean[currentGunID].danjiaNum = GameData.qiangxieData[currentGunID].danjiaMax;
    }

    /// <summary>
    /// Spends one clip price in gold. An empty magazine is refilled first; otherwise one spare clip
    /// is added if below danjiaMax; otherwise a full notice is shown. Too little gold opens the
    /// gold screen.
    /// </summary>
    public void buyBullet1()
    {
        if (GameData.gold >= GameData.qiangxieData[currentGunID].danjiaPrice)
        {
            if (GameBean.qiangxieBean[currentGunID].zidanNum <= 0)
            {
                GameData.gold -= GameData.qiangxieData[currentGunID].danjiaPrice;
                GameBean.qiangxieBean[currentGunID].zidanNum = GameData.qiangxieData[currentGunID].zidanMax[GameBean.qiangxieBean[currentGunID].lv];
                GameData.Instance.openTips("子弹购买成功");
            }
            else if (GameBean.qiangxieBean[currentGunID].danjiaNum < GameData.qiangxieData[currentGunID].danjiaMax)
            {
                GameData.gold -= GameData.qiangxieData[currentGunID].danjiaPrice;
                GameBean.qiangxieBean[currentGunID].danjiaNum++;
                GameData.Instance.openTips("弹夹购买成功");
            }
            else
            {
                GameData.Instance.openTips("弹夹已满");
            }
        }
        else
        {
            GameData.openGold();
        }
    }

    /// <summary>
    /// Always forwards the state to the BulletMaker. The animator fire flag is raised only for guns
    /// outside the 9/11/12/13/14 group, but it is lowered for every gun.
    /// </summary>
    public void fireAction(bool openfire)
    {
        setFire(openfire);
        if (openfire == true)
        {
            if (bMaker.gunID != 9 && bMaker.gunID != 12 && bMaker.gunID != 14 && bMaker.gunID != 11 && bMaker.gunID != 13)
            {
                animator.SetBool("fire", openfire);
            }
        }
        else
        {
            animator.SetBool("fire", openfire);
        }
    }

    /// <summary>
    /// Always works on group index 1, whatever group is current.
    /// </summary>
    public void GunActive()
    {
        gun_action[1].gameObject.SetActive(true);
    }

    public void GunDeactive()
    {
        gun_action[1].gameObject.SetActive(false);
    }

    float time_playKnife;
    /// <summary>
    /// Starts a melee swing unless time_playKnife is above 0.1 or time_playWait is positive. It
    /// picks the attack type by knifeID, restarts the knife effect, shows the knife object for 0.7
    /// s, locks stick movement for 0.75 s and stops the player if grounded.
    /// </summary>
    public void setPlayKnife()
    {
        if (LevelControl.gameState != LevelControl.GameNormal)
        {
            return;
        }

        if (time_playKnife > 0.1f)
        {
            return;
        }

        if (time_playWait > 0)
        {
            return;
        }

        {            
            if (knifeID < 6)
            {
                animator.SetFloat("attackType", 0);
            }
            else
            {
                animator.SetFloat("attackType", 1);
            }

            if (isCrouch == false)
            {
                animator.SetBool("knife", true);
            }
            else
            {
                animator.SetTrigger("crouchKnife");
            }
        }

        time_playKnife = 0.7f;

        time_playWait = 0.75f;
        
        // Turning the effect off and on restarts it on every swing.
        allKnifeEff[knifeID].SetActive(false);
        allKnifeEff[knifeID].SetActive(true);

        Debug.Log(knifeID);
        allKnifeObj[knifeID].SetActive(true);

        Debug.Log("setPlayKnife-------------knifeID=" + knifeID);

        Music.Instance().playKnifeSound();
        if (controller.isGrounded == true)
        {
            setMove(0);
        }
    }
    public void setKnifeEnd()
    {
        animator.SetBool("knife", false);
    }
    /// <summary>
    /// Counts down both knife timers. When the wait ends, the one-hit guard resets and the saved
    /// stick direction is applied again. When the knife time ends, the knife object is hidden and
    /// the gun's fire returns to saveFire.
    /// </summary>
    public void setStopKnife()
    {
        if (time_playWait > 0)
        {
            time_playWait = time_playWait - FrameworkInit.dTime;
            if (time_playWait <= 0)
            {
                time_playWait = 0;
                playerKnife_once = false;

                if (saveMoveState != 0)
                {
                    setMove(saveMoveState);
                }
            }
        }

        if (time_playKnife > 0f)
        {
            time_playKnife = time_playKnife - FrameworkInit.dTime;
            if (time_playKnife <= 0)
            {
                time_playKnife = 0;
                allKnifeObj[knifeID].SetActive(false);
                bMaker.setFire(saveFire);
            }
        }       
    }
    
    float addAtk_liaoji;
    /// <summary>
    /// Stores the attack bonus and plays the attack-up effect only when the bonus display is turned
    /// on.
    /// </summary>
    public void setAddAtk_LiaoJi(float liaoji)
    {
        addAtk_liaoji = liaoji;
        if (GameRunSetting.getIsShowLJ() == true)
        {
            setOpenEff(EFF8_addAtk);
        }
    }

    public float getAddAtk_LiaoJi()
    {
        return addAtk_liaoji;
    }

    /// <summary>
    /// Opens the lose screen; setHit calls it once HP reaches 0.
    /// </summary>
    public void setDead()
    {
        GameHUD.Instance.openLose(0);
    }

    /// <summary>
    /// Stops, ceases fire, plays the win animation, turns to yaw 180 and hides the gun group.
    /// </summary>
    public void setWin()
    {
        setMove(0);
        setPlayerFire(false);
        animator.SetTrigger("win");
        transform.rotation = Quaternion.Euler(0, 180, 0);

        gun_action[gunAction].gameObject.SetActive(false);
     }

    /// <summary>
    /// Like setWin but plays the die animation and also disables the on-screen stick.
    /// </summary>
    public void setDieStudy()
    {
        setMove(0);
        setPlayerFire(false);
        animator.SetTrigger("die");
        gun_action[gunAction].gameObject.SetActive(false);
        setETCInPut(false);
    }

    float time_playBomb;
    
    /// <summary>
    /// Throws a grenade (item 2) with a 0.8 s cooldown; running out is handled as for HP boxes. The
    /// animation triggers now, and the throw and item use happen 0.2 s later in setBomb_play. The
    /// gun group stays hidden until setStopBomb shows it again at the end of the cooldown.
    /// </summary>
    public void setBomb()
    {
        if (time_playBomb > 0f)
        {
            return;
        }

        if (LevelControl.gameState != LevelControl.GameNormal)
        {
            return;
        }

        if (GameData.kaiguan_10 == 1 && GameData.itemData[2].num <= 0 && GameData.guideProgress > 110)
        {
            Libao.Instance.openLibao(4);
            return;
        }

        if (GameData.itemData[2].num <= 0)
        {
            GameData.Instance.openTips("手雷已用完");
            return;
        }


        animator.SetTrigger("boom");



        Invoke("setBomb_play", 0.2f);

        time_playBomb = 0.8f;

        gun_action[gunAction].gameObject.SetActive(false);
    }

    /// <summary>
    /// Creates a copy of the throwGrenades template, activates it, gives it the facing direction
    /// and places it 0.6 units ahead and 1.4 units above the player.
    /// </summary>
    void setBomb_play()
    {
        GameData.itemData[2].num -= 1;
        GameData.setChengjiu(3, 1);
        SaveData.save();

        Throw_Grenades tg = Instantiate(throwGrenades);

        tg.gameObject.SetActive(true);
        tg.setDir(moveState);

        if (moveState == -1)
        {
            tg.transform.position = mTransform.position + new Vector3(-0.6f, 1.4f, 0);
        }
        else
        {
            tg.transform.position = mTransform.position + new Vector3(0.6f, 1.4f, 0);
        }

        GameHUD.Instance.setItemNum();
    }

    /// <summary>
    /// Length of one missile barrage in seconds.
    /// </summary>
    float timeMax_missile = 2.5f;
    /// <summary>
    /// Onstage countdown that Update waits out; Start sets it to 1.5.
    /// </summary>
    [HideInInspector]
    public float playerParachuteTime = 1;

    /// <summary>
    /// Uses one support item (item 1) and starts a barrage. If a barrage is already running the
    /// item is still spent, but the timer is not extended.
    /// </summary>
    public void setMissile()
    {
        if (LevelControl.gameState != LevelControl.GameNormal)
        {
            return;
        }

        if (GameData.kaiguan_10 == 1 && GameData.itemData[1].num <= 0 && GameData.guideProgress > 110)
        {
            
            Libao.Instance.openLibao(4);
            return;
        }

        if (GameData.itemData[1].num <= 0)
        {
            GameData.Instance.openTips("支援包已用完");
            Debug.Log("当前没有支援包");
            return;
        }

        GameData.itemData[1].num -= 1;
        GameData.setChengjiu(4, 1);
        SaveData.save();

        if (time_missile <= 0f)
        {
            time_missile = timeMax_missile;
            count_missile = 0;
        }

        Music.Instance().playOtherSound(SoundName.Bombard);
    }

    /// <summary>
    /// Guide barrage: runs twice as long (5 s) without using an item, sets the boss teaching step
    /// and sets support items to zero.
    /// </summary>
    public void setMissileStudy()
    {
        time_missile = timeMax_missile*2;
        count_missile = 0;
        Music.Instance().playOtherSound(SoundName.Bombard);

        LevelControl.Instance.bossTeach.teachMissile = 1;
        GameData.itemData[1].num =0 ;
    }

    /// <summary>
    /// Moves the guide to step 106 and opens win screen 5.
    /// </summary>
    void setMissileStudyOver()
    {
        GameData.guideProgress = 106;
        GameHUD.Instance.openWin(5);
    }

    /// <summary>
    /// When the grenade cooldown ends, the gun group hidden by setBomb is shown again.
    /// </summary>
    void setStopBomb()
    {
        //每帧更新技能的时间
        if (time_playBomb > 0)
        {
            time_playBomb = time_playBomb - FrameworkInit.dTime;
            if (time_playBomb <= 0)
            {
                time_playBomb = 0;
                gun_action[gunAction].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Limits damage to one pass per swing; setKnifeAttack sets it and setStopKnife clears it when
    /// the post-knife wait ends.
    /// </summary>
    bool playerKnife_once;
    /// <summary>
    /// Sweeps a sphere of radius 1, starting a third of a unit above the player's position, 2 units
    /// forward, once against the Enemy layer and once against the Block layer. Every living enemy
    /// hit takes knifeATK with this swing's rolled buffs. If the roll included suckblood, the
    /// player heals that percentage of HpMax once per swing, however many enemies were hit. Each
    /// block hit gets boom().
    /// </summary>
    public void setKnifeAttack()
    {
        if (playerKnife_once == true)
        {
            return;
        }
        playerKnife_once = true;
        Debug.Log("近战");
        RaycastHit[] hit = Physics.SphereCastAll(transform.position + (Vector3.up) / 3, 1f, transform.forward, 2, 1 << MyData.getLayerID("Enemy"));
        RaycastHit[] hit1 = Physics.SphereCastAll(transform.position + (Vector3.up) / 3, 1f, transform.forward, 2, 1 << MyData.getLayerID("Block"));

        // Rolled once per swing, so every enemy in this sweep gets the same buffs.
        List<BulletBuff> bBuff = getKnifeList();

        if (hit.Length > 0)
        {
            for (int i = 0; i < hit.Length; i++)
            {
                EnemyBase eBase = hit[i].transform.GetComponent<EnemyBase>();
                if (eBase != null && !eBase.IsDeath())
                {
					eBase.Hit(knifeATK, bBuff, EnemyHitType.Sword, false);
                }
            }
            for (int i = 0; i < bBuff.Count; i++)
            {
                Debug.Log("!!!" + bBuff[i].type);
            }

            int bffIndex = getBulletBuffHas(bBuff, BulletType.suckblood);
            if (bffIndex != -1)
            {
                Debug.Log("近战吸血 百分之" + bBuff[bffIndex].value);
                setHit_100(bBuff[bffIndex].value);
                setOpenEff(EFF9_addHp);
            }
        }
        if (hit1.Length > 0)
        {
            for (int i = 0; i < hit1.Length; i++)
            {
                BlockBase eBase = hit1[i].transform.GetComponent<BlockBase>();
                eBase.boom();
            }

        }
    }

    /// <summary>
    /// Rolls each knife buff against its chance g.random using a uniform value in [0, 1], so a
    /// chance of 0.3 adds the buff on about 30% of swings. Returns a new list on each call.
    /// </summary>
    List<BulletBuff> getKnifeList()
    {
        List<BulletBuff> needBullet = new List<BulletBuff>();

        for (int i = 0; i < knifeBuff.Count; i++)
        {
            GunBuff g = BulletData.knifeBuff[knifeID].gunBuff[i];
            if (Random.Range(0f, 1f) < g.random)
            {
                needBullet.Add(knifeBuff[i]);
            }

        }
        return needBullet;
    }

    /// <summary>
    /// Index of the first buff of the given type, or -1 if there is none.
    /// </summary>
    int getBulletBuffHas(List<BulletBuff> Buffs, BulletType type)
    {
        int needNeed = -1;

        for (int i = 0; i < Buffs.Count; i++)
        {
            if (type == Buffs[i].type)
            {
                Debug.Log("return type=" + type);
                return i;
            }
        }

        return needNeed;
    }

    Vector3 v3_sick = new Vector3();
    /// <summary>
    /// Moves the controller horizontally by powerX units per second for this frame; a negative
    /// value moves it left.
    /// </summary>
    public void setSuckPosition(float powerX)
    {
        v3_sick.Set(powerX * FrameworkInit.dTime, 0, 0);
        controller.Move(v3_sick);
    }

    /// <summary>
    /// Switches knife and rebuilds its buffs and attack from the current skin; during the guide and
    /// in scenes Level003 and Level005 the attack is then set to 99999.
    /// </summary>
    public void ChangeKnife(int id)
    {
        knifeID = id;
        initKnifeBuff(GameData.pifuData[GameRunSetting.getPlayerID()]);

		if (GameData.guideProgress < 107 || UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Level003" || UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Level005")
		{
            knifeATK = 99999;
        }
    }
}
