/*
 * Shared behaviour for boss enemies built on EnemyBase. Start caches the animation, the transform
 * and the material of the second child's skinned mesh, registers the boss centre with LevelControl
 * and its audio source with the music manager, then picks a BossInfo entry from the current level
 * id. Hit lowers hp, flashes the material red through Colortimer, shows a hit effect and damage
 * numbers, switches bossState to Death once hp reaches zero and sends the hp fraction to the HUD.
 * Subclasses drive movement with MovePlayer, MovePlayer4, JudgePlayerPos and Flee, and time
 * effects and sounds with the coroutines, while Update only keeps the audio volume matched to
 * GameData.yinxiao.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 敌方类
/// </summary>
public class BossBase : EnemyBase
{
    /// <summary>
    /// Current behaviour state. Start sets it to Attack1, and Hit sets Death when hp drops to zero
    /// or below unless the state is already DlreadyDeath.
    /// </summary>
    public BossState bossState;

    protected AudioSource thisAudio;
    public AudioClip[] audioClips;

    public float attackSTimer = 0;//距离上次攻击的时间

    public float attackInterval = 0;//攻击之间的间隔，暂时用于1001boss的攻击间隔

    public int hitCount = 0;//弓箭对协会造成的伤害计数，暂时用于1001boss的攻击间隔

    protected Animation anim;

    protected Transform transform_this;

    /// <summary>
    /// Material of the second child's SkinnedMeshRenderer. Hit tints it red and Colortimer later
    /// restores myColor.
    /// </summary>
    private Material material_this;

    /// <summary>
    /// BossBullet and EnemyBullet set this to true when one of their bullets touches the player.
    /// </summary>
    public bool isHit = false;

    [HideInInspector]
    public bool isBossStartAnim = false;//Boss的出场动画


    protected BossInfo bossinfo;

    /// <summary>
    /// Colour read from the material in Start and restored after each red hit flash.
    /// </summary>
    private Color myColor;

    /// <summary>
    /// EnemyHitEffect indexes this array as 0 Gun, 1 Sword, 2 Ice and 3 Fire, so it needs at least
    /// four entries for those hit types.
    /// </summary>
    public GameObject[] HitEffects;

    /// <summary>
    /// Boss的状态
    /// </summary>
    public enum BossState : byte
    {
        Idle,
        Run,
        Attack1,
        Attack2,
        Attack3,
        Attack4,
        Attack5,
        Death,
        DlreadyDeath,//已经死亡

    }

    /// <summary>
    /// Hit and the movement helpers use the fields cached here, so they depend on Start having run.
    /// GetChild(1) needs the boss to have at least two child objects.
    /// </summary>
    public void Start()
    {
        bossState = BossState.Attack1;
        anim = GetComponent<Animation>();
        transform_this = transform;

        //获取子物体Mesh的材质
        material_this = material_this = transform_this.GetChild(1).GetComponent<SkinnedMeshRenderer>().material;


        if (material_this != null)
        {
            myColor = material_this.color;
        }



        // The centre transform is registered in the level's enemy list, not the boss object
        // itself.
        LevelControl.enemyList.Add(centre);

        thisAudio = GetComponent<AudioSource>();

        if (GetComponent<AudioSource>() != null)
        {

            Music.Instance().bossSourec.Add(GetComponent<AudioSource>());//添加Boss组件音源到音乐管理器
        }

        attackSTimer = 0;

        isBossStartAnim = false;//开始游戏时Boss出场动画

        // heroAddition copies the hero level that EnemyControl chose in its Awake.
        heroAddition = EnemyControl.Instance.HeroLevel;

        BossInfo();


    }



    /// <summary>
    /// 每一个子类都应该检测
    /// </summary>
    protected void Update()
    {
        // The volume is assigned only when it differs from the sound-effect setting, so a change
        // to the setting takes effect on the next frame.
        if (thisAudio != null && thisAudio.volume != GameData.yinxiao)
        {

            thisAudio.volume = GameData.yinxiao;
        }

    }


    /// <summary>
    /// 获取组件上面的Boss信息
    /// </summary>
    private void BossInfo()
    {
        // Level ids 5, 11, 17, 23, 29, 35, 41 and 47 select bossInfos[0] through [7] in that
        // order. Any other id falls back to index 6, the same entry that level 41 uses.
        if (GameData.guanID == 5)
        {
            bossinfo = EnemyControl.Instance.bossInfos[0];
        }
        else if (GameData.guanID == 11)
        {
            bossinfo = EnemyControl.Instance.bossInfos[1];
        }
        else if (GameData.guanID == 17)
        {
            bossinfo = EnemyControl.Instance.bossInfos[2];
        }
        else if (GameData.guanID == 23)
        {

            bossinfo = EnemyControl.Instance.bossInfos[3];
        }
        else if (GameData.guanID == 29)
        {
            bossinfo = EnemyControl.Instance.bossInfos[4];
        }
        else if (GameData.guanID == 35)
        {
            bossinfo = EnemyControl.Instance.bossInfos[5];
        }
        else if (GameData.guanID == 41)
        {
            bossinfo = EnemyControl.Instance.bossInfos[6];
        }
        else if (GameData.guanID == 47)
        {
            bossinfo = EnemyControl.Instance.bossInfos[7];
        }
        else
        {
            bossinfo = EnemyControl.Instance.bossInfos[6];
        }
    }

    /// <summary>
    /// 得到人物与敌人的距离
    /// </summary>
    /// <returns></returns>
    protected float playerEnemyDis()
    {
        return Vector3.Distance(LevelControl.Instance.player.position, transform.position);
    }

    /// <summary>
    /// 判断人物位于怪物左边还是右边
    /// </summary>
    protected void JudgePlayerPos()
    {

        // The boss only ever faces along world x: -90 degrees on y when the player is to its left,
        // and 90 otherwise. A missing player also ends in the 90 branch.
        if (LevelControl.Instance.player != null && LevelControl.Instance.player.position.x < transform_this.position.x)
        {


            transform_this.rotation = Quaternion.Euler(0, -90, 0);//朝向人物左边
        }
        else
        {

            transform_this.rotation = Quaternion.Euler(0, 90, 0);//朝向人物右边
        }

    }

    /// <summary>
    /// 玩家的攻击造成伤害的方法
    /// </summary>
    /// <param name="attack"></param>
    public override void Hit(int attack, List<BulletBuff> buff = null, EnemyHitType hitType = EnemyHitType.Gun, bool isCritical = false)
    {

        // During guide step 7 the boss cannot drop below 80% of maxHp. A hit that would cross that
        // line sets hp to 80%, updates the HUD and skips the flash, effects and numbers. Example:
        // with maxHp 1000, hp 850 and attack 100, the result 750 is below 800, so hp becomes 800.
        if (GameData.guideProgress == 7)
        {

            if (hp - attack < maxHp * 0.8f)
            {
                hp = (int)(maxHp * 0.8f);
                var hpPercentage = (float)hp / maxHp;
                GameHUD.Instance.setBossHp(hpPercentage);
                return;
            }

        }


        // The flash only starts when the colour is not already red, so hits during a running flash
        // do not queue further Colortimer coroutines.
        if (material_this.color != Color.red)
        {
            material_this.color = Color.red;
            StartCoroutine(Colortimer());
        }


        if (buff != null)
        {

            for (var i = 0; i < buff.Count; i++)
            {

                var bulletType = buff[i].type;//子弹类型
                switch (bulletType)
                {

                    case BulletType.fire:
                        break;
                    default:

                        break;
                }
            }
        }

        hp -= attack;
        EnemyHitEffect(hitType);

        HpNumberEffect(attack, buff, isCritical);

        // hp itself is not clamped and can go negative. Only the state switch is guarded.
        if (hp <= 0 && bossState != BossState.DlreadyDeath)
        {
            bossState = BossState.Death;
        }

        // hp is cast to float before dividing so the result is not integer division. For example,
        // hp 300 of maxHp 1200 sends 0.25 to the HUD.
        var changeHp = (float)hp / maxHp;

        GameHUD.Instance.setBossHp(changeHp);
    }


    /// <summary>
    /// 打击特效
    /// </summary>
    /// <param name="hitType"></param>
    private void EnemyHitEffect(EnemyHitType hitType = EnemyHitType.Gun)
    {
        Debug.Log(hitType);
        // Each effect is shown for 0.5 seconds. Laser and unlisted types show nothing.
        switch (hitType)
        {
            case EnemyHitType.Gun:
                StartCoroutine(HitEffectIE(HitEffects[0], 0.5f));

                break;
            case EnemyHitType.Sword:
                StartCoroutine(HitEffectIE(HitEffects[1], 0.5f));

                break;
            case EnemyHitType.Ice:
                StartCoroutine(HitEffectIE(HitEffects[2], 0.5f));

                break;
            case EnemyHitType.Fire:
                StartCoroutine(HitEffectIE(HitEffects[3], 0.5f));

                break;
            case EnemyHitType.Laser:

                break;
            default:
                break;
        }
    }

    public override bool IsDeath()
    {
        // Death here depends only on hp being at or below zero, not on bossState.
        if (this.hp <= 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 打击攻击特效显现、隐藏
    /// </summary>
    public IEnumerator HitEffectIE(GameObject obj, float time)
    {
        // While paused, activation waits one frame and then goes ahead regardless of the flag.
        if (LevelControl.isPause)
        {
            yield return null;
        }
        obj.SetActive(true);

        yield return new WaitForSeconds(time);

        if (LevelControl.isPause)
        {
            yield return null;
        }
        obj.SetActive(false);
    }
    /// <summary>
    /// 受到攻击刷新颜色
    /// </summary>
    private IEnumerator Colortimer()
    {
        if (LevelControl.isPause)
        {
            yield return null;
        }
        // After 0.3 seconds the original colour returns, which ends the red flash started in Hit.
        yield return new WaitForSeconds(0.3f);

        if (LevelControl.isPause)
        {
            yield return null;
        }
        material_this.color = myColor;
    }


    /// <summary>
    /// 过一段时间隐藏起来的方法
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="time"></param>
    /// <returns></returns>
    public IEnumerator AttackEffectTimer(GameObject obj, float time, float t = 0)
    {
        if (LevelControl.isPause)
        {
            yield return null;
        }
        // The object is shown after t seconds and hidden time seconds later. With the default t of
        // 0 this behaves like HitEffectIE.
        yield return new WaitForSeconds(t);

        if (LevelControl.isPause)
        {
            yield return null;
        }
        obj.SetActive(true);

        yield return new WaitForSeconds(time);

        if (LevelControl.isPause)
        {
            yield return null;
        }
        obj.SetActive(false);

    }

    /// <summary>
    /// 音效
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public IEnumerator AudioPlay(float time)
    {
        if (LevelControl.isPause)
        {
            yield return null;
        }
        yield return new WaitForSeconds(time);

        if (LevelControl.isPause)
        {
            yield return null;
        }

        // Plays whatever clip is already set on the AudioSource. This method does not touch
        // audioClips.
        thisAudio.Play();
    }

    /// <summary>
    /// 敌人受到伤害后加伤害数字的方法
    /// </summary>
    /// <param name="attack">伤害值</param>
    /// <param name="isCritical">是否是暴击值</param>

    private void HpNumberEffect(int attack, List<BulletBuff> bulletBuff, bool isCritical)
    {

        // Damage numbers appear at the top centre of the collider's bounds, which is the bounds
        // centre plus half their height.
        Vector3 orignpos = transform_this.GetComponent<Collider>().bounds.center + Vector3.up * transform_this.GetComponent<Collider>().bounds.size.y * 0.5f;

        bool isKill = false;
        // A kill-type buff anywhere in the list selects the kill style. The loop stops at the
        // first one it finds.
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

        if (isKill)//优先显示斩杀伤害，然后显示暴击后的伤害，然后显示普通的伤害字，
        {
            Vector3 vec3 = new Vector3(orignpos.x + 1, orignpos.y, orignpos.z);
            LevelControl.Instance.addHitNum(3, attack, vec3);
        }
        else if (isCritical)
        {
            // A critical hit shows two numbers: style 2 shifted one unit along x, and style 1 at
            // the original point.
            Vector3 vec2 = new Vector3(orignpos.x + 1, orignpos.y, orignpos.z);
            LevelControl.Instance.addHitNum(2, attack, vec2);

            LevelControl.Instance.addHitNum(1, attack, orignpos);

        }
        else
        {
            LevelControl.Instance.addHitNum(0, attack, orignpos);
        }
    }


    /// <summary>
    /// 玩家与敌人距离大于攻击范围，移动向玩家
    /// </summary>
    protected void MovePlayer()
    {
        // The boss walks toward the player while at least 4 units away. When it is closer, or when
        // there is no player, it plays idle.
        if (LevelControl.Instance.player != null && playerEnemyDis() >= 4f)
        {
            // The move clip is optional. Without it, the boss still turns and translates.
            if (anim["move"] != null)
            {
                anim.Play("move");
            }
            JudgePlayerPos();
            // After JudgePlayerPos turns the boss to ±90 degrees, local forward points along world
            // x toward the player.
            transform_this.Translate(Vector3.forward * moveSpeed * Time.deltaTime, Space.Self);
        }
        else
        {
            anim.Play("idle");
        }
    }

    /// <summary>
    /// 玩家与敌人距离大于攻击范围，移动向玩家，玩家即使上下移动敌人仍保持高度
    /// </summary>
    protected void MovePlayer4()
    {
        // Only the horizontal gap counts here, so the boss stops within 0.5 units in x and never
        // closes a vertical gap.
        if (LevelControl.Instance.player != null && Mathf.Abs(transform_this.position.x - LevelControl.Instance.player.position.x) > 0.5f)
        {
            if (anim["move"] != null)
            {
                anim.Play("move");
            }
            JudgePlayerPos();
            transform_this.Translate(Vector3.forward * moveSpeed * Time.deltaTime, Space.Self);
        }
        else
        {
            anim.Play("idle");
        }
    }

    /// <summary>
    /// 逃离方法
    /// </summary>
    protected void Flee()
    {
        // While the boss is left of a point 200 pixels beyond the right screen edge, it runs right
        // at 1.5 times moveSpeed. Each call made after it passes that point sets guide progress
        // 106 and opens HUD window 5.
        if (Camera.main.WorldToScreenPoint(transform_this.position).x <= Screen.width + 200)
        {
            transform_this.rotation = Quaternion.Euler(0, 90, 0);
            transform_this.Translate(Vector3.right * (moveSpeed * 1.5f) * Time.deltaTime, Space.World);
        }
        else
        {
            GameData.guideProgress = 106;
            GameHUD.Instance.openWin(5);
        }
    }
}
