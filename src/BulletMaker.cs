/*
 * Fires one gun: Start loads its stats from BulletData and the gun level, the owner switches
 * shooting with setFire, and Update counts down the fire interval and calls fire. fire spawns a
 * single bullet, a burst spread over frames or an instant spread, and addBullet gives each bullet
 * its own crit roll and random buffs. Ammo lives in GameBean.qiangxieBean[gunID]. setBulletNum
 * takes one round per shot or finished burst and asks the player object to reload, which halts
 * Update until getIsReload turns false. Guns using fireGun or LaserGun only toggle those objects
 * and spawn no bullets here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BulletMaker : MonoBehaviour
{
    float timeMax_fire = 0.1f;
    /// <summary>
    /// Length of a whole burst in seconds; above 0.1, fire treats a multi-bullet gun as a burst,
    /// otherwise as an instant spread.
    /// </summary>
    float timeMax_Onecfire = 0.1f;
    int fireNum = 1;
    float angle_range = 10f;
    float timeMax_Reload = 2f;
    /// <summary>
    /// Fire cooldown. It keeps dropping while the trigger is up, so the first shot after pressing
    /// can come as soon as firstFire is spent.
    /// </summary>
    private float time_fire;
    private float time_Onecfire;
    private float time_OneNumfire;
    /// <summary>
    /// True while a burst is still emitting; it blocks ammo use and stops setFire(false) from
    /// cutting the burst short.
    /// </summary>
    private bool isOnecFirePlaying;
    private int fireNumCurrent;
    /// <summary>
    /// Base aim angle in degrees. For gun ids above 4, each shot nudges it by up to one degree, and
    /// the drift adds up until setAngleFire sets it again.
    /// </summary>
    private float angle_fire;
    private int bulletID;
    public int gunID;//别人用，别人实例化子弹时的数据
    private int gunLv;
    private int Atk;
    private float speed;
    private bool isFire;
    /** 如果第一发是普通攻击，我的真实发射位置不要也 */
    private int firstFire;
    public GameObject firePoint;

    public GunBuff[] gunBuff;
    public BulletType gunType;
    public ParticleSystem gunFire;
    private GunMakerBaseData gunMakerData;

    public ParticleSystem fireGun;
    public GameObject LaserGun;
    public bullet_Fire bullet_f;
    /// <summary>
    /// 0 spawns bullets, 1 plays the fireGun stream, 2 shows LaserGun; Start sets it from which of
    /// those is assigned, and LaserGun wins if both are.
    /// </summary>
    private int typeBullet;
    public List<GameObject> newGunFire;
    private List<float> time_newGunFire = new List<float>();
    private int playGunFireIndex;

    /// <summary>
    /// Either 1 or -1; -1 turns every bullet angle by 180 degrees and is passed to the
    /// bullet-position effect.
    /// </summary>
    private int dir = 1;
    public Transform bulletPos;

    private List<BulletBuff> fireBulletBuff = new List<BulletBuff>();

    // Use this for initialization
    void Start()
    {
        //数据库读取数据
        testInitGunBuff();
        if (gunFire)
        {
            gunFire.gameObject.SetActive(false);
        }
        if (fireGun)
        {
            fireGun.Stop();
            typeBullet = 1;
        }
        if (LaserGun)
        {
            LaserGun.SetActive(false);
            typeBullet = 2;
        }
        if (newGunFire != null && newGunFire.Count > 0)
        {
            for (int i = 0; i < newGunFire.Count; i++)
            {
                newGunFire[i].gameObject.SetActive(false);
                time_newGunFire.Add(0);
            }
        }
        // Before guide progress 107, or in Level003 or Level005, attack is forced to 99999,
        // overriding the table value set in testInitGunBuff.
        if (GameData.guideProgress < 107 || (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Level003" ||
            UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Level005"))
        {
            ChangeAttack(99999);
        }
    }

    private void testInitGunBuff()
    {
        gunMakerData = BulletData.gunMaker[gunID];
        gunBuff = new GunBuff[gunMakerData.gunBuff.Count];
        for (int i = 0; i < gunBuff.Length; i++)
        {
            gunBuff[i] = gunMakerData.gunBuff[i];
        }
        timeMax_fire = gunMakerData.time_fire;
        fireNum = gunMakerData.onceFireNum;
        angle_range = gunMakerData.range_onceFirefire;

        bulletID = gunMakerData.iconID;
        timeMax_Onecfire = gunMakerData.time_onceFireOver;
        // Example: a 0.3 s burst of 3 bullets gives one bullet every 0.1 s.
        time_OneNumfire = (timeMax_Onecfire) / fireNum;
        fireNumCurrent = fireNum;

        gunLv = GameBean.qiangxieBean[gunID].lv;
        // Attack comes from this gun's gunATK row at its current level. With run buff type 1,
        // value percent of the table's base atk is added; for example, atk 20 and value 50 add 10.
        Atk = (int)BulletData.gunATK[gunID][gunLv];
        if (GameRunSetting.getGameBuff().type == 1)
        {//战气强化
            Atk += gunMakerData.atk * GameRunSetting.getGameBuff().value / 100;
        }
        speed = gunMakerData.speed;
        timeMax_Reload = gunMakerData.reloadTime;
    }

    private void setBulletNum()
    {

        // Ammo is not touched during a reload or while a burst runs, so a burst costs one round,
        // taken in the Update after its last bullet.
        if (LevelControl.Instance != null && LevelControl.Instance.playerObj.getIsReload()) return;
        //换弹时不能发射
        if (isOnecFirePlaying) return;

        if (GameBean.qiangxieBean[gunID].zidanNum > 0)
        {
            // In UI mode a shot still fires, but no round is removed and the HUD is not updated.
            if (!LevelControl.Instance.isUI)
            {
                GameBean.qiangxieBean[gunID].zidanNum--;
                GameHUD.Instance.setZidan(GameBean.qiangxieBean[gunID].zidanNum, GameData.qiangxieData[gunID].zidanMax[GameBean.qiangxieBean[gunID].lv]);
            }
            // An empty magazine starts a reload when a spare one exists; otherwise firing stops
            // and the player's shotgun animation is stopped.
            if (GameBean.qiangxieBean[gunID].zidanNum == 0)
            {
                if (GameBean.qiangxieBean[gunID].danjiaNum > 0)
                {
                    gunReload();
                }
                else
                {
                    Debug.Log("setBulletNum===   false");
                    isFire = false;
                    //枪的弹夹里没有子弹了，改变枪使用保存状态
                    LevelControl.Instance.playerObj.saveFire = false;
                    LevelControl.Instance.playerObj.setShotGunStop();
                }
            }
        }
    }

    public void setFire(bool fire)
    {
        // A release during a burst is ignored so the burst finishes; fire calls setFire(false)
        // itself at the burst's end when saveFire is off.
        if (isOnecFirePlaying)
        {
            if (!fire)
            {
                return;
            }
        }
        isFire = fire;

        if (fire)
        {
            firstFire = 1;
        }
        // Only a release with the cooldown already elapsed restarts the interval and makes an
        // empty magazine reload or stop; pressing the trigger never reloads here.
        if (!isFire && time_fire < 0)
        {
            time_fire = timeMax_fire;
            if (GameBean.qiangxieBean[gunID].zidanNum == 0)
            {
                if (GameBean.qiangxieBean[gunID].danjiaNum > 0)
                {
                    gunReload();
                }
                else
                {
                    Debug.Log("setFire===   false");
                    isFire = false;
                    if (LevelControl.Instance != null)
                    {
                        //枪的弹夹里没有子弹了，改变枪使用保存状态
                        LevelControl.Instance.playerObj.saveFire = false;
                        LevelControl.Instance.playerObj.setShotGunStop();
                    }

                }
            }
        }
        if (gunFire)
        {
            gunFire.gameObject.SetActive(fire);
            // While the cooldown is still running, the muzzle particles are shown but stopped;
            // Update plays them on the next shot.
            if (time_fire > 0)
            {
                gunFire.Stop();
            }
        }

        // Stream and laser guns are driven only here: their effect objects follow the trigger
        // state, and the stream is moved to firePoint on each call.
        if (typeBullet == 1)
        {
            if (fire)
            {
                fireGun.Play();
                bullet_f.gameObject.SetActive(fire);
            }
            else
            {
                fireGun.Stop();
                bullet_f.gameObject.SetActive(fire);
            }
            fireGun.transform.position = firePoint.transform.position;
        }
        else if (typeBullet == 2)
        {
            LaserGun.SetActive(fire);
        }

    }

    public void gunReload()
    {
        if (LevelControl.Instance != null)
        {
            // The reload length comes from the table; the player object owns the reload state,
            // which Update and setBulletNum read through getIsReload.
            LevelControl.Instance.playerObj.setReloadNow(gunID, timeMax_Reload);
        }
    }

    private void playNewGunFire()
    {
        if (newGunFire != null && newGunFire.Count > 0)
        {
            // One flash is picked at random and shown for 0.05 s; updata_NewGunFire counts that
            // down with FrameworkInit.dTime and hides it.
            int index = UnityEngine.Random.Range(0, newGunFire.Count);
            playGunFireIndex = index;
            newGunFire[index].transform.position = firePoint.transform.position;
            newGunFire[index].SetActive(true);
            time_newGunFire[index] = 0.05f;
        }
    }

    private void updata_NewGunFire()
    {
        if (newGunFire != null && newGunFire.Count > 0)
        {
            for (int i = 0; i < newGunFire.Count; i++)
            {
                if (newGunFire[i].activeSelf)
                {
                    time_newGunFire[i] -= FrameworkInit.dTime;
                    if (time_newGunFire[i] <= 0)
                    {
                        newGunFire[i].SetActive(false);
                    }
                }
            }
        }
    }

    private void setPlayBulletPos()
    {
        if (bulletPos != null)
        {
            EffManager.Instance().addEff_dir(EffManager.EFF_bullet_Pos, bulletPos.position, dir, 2);
        }
    }

    /** 设置发射问题，枪用不上 */
    public void setAngleFire(float angle)
    {
        angle_fire = angle;
    }

    public void setDir(int dir)
    {
        this.dir = dir;
    }

    public void addGunBullet()
    {
        // Adds one spare magazine, which setBulletNum and setFire need before they can reload.
        GameBean.qiangxieBean[gunID].danjiaNum++;
    }

    void Update()
    {
        if (LevelControl.isPause) return;
        updata_NewGunFire();
        // Returning before the countdown freezes time_fire during a reload, so the interval
        // resumes where it stopped.
        if (LevelControl.Instance != null && LevelControl.Instance.playerObj != null && LevelControl.Instance.playerObj.getIsReload()) return;
        //控制子弹发射
        time_fire -= Time.deltaTime;

        if (!isFire) return;

        if (firstFire > 0)
        {
            firstFire--;
            return;
        }

        // Guns of type 1 and 2 spawn nothing here but still spend ammo every interval through
        // setBulletNum below.
        if (time_fire <= 0)
        {
            if (typeBullet == 1)
            {
                isOnecFirePlaying = false;
            }
            else if (typeBullet == 2)
            {//子弹类型是激光
                isOnecFirePlaying = false;
            }
            else
            {
                fire();
                if (gunFire && !gunFire.isPlaying)
                {//子弹粒子
                    gunFire.Play();
                }
            }
            // During a burst time_fire is not reset, so fire runs every frame until the burst
            // ends, and time_fire then restarts from the full interval.
            if (!isOnecFirePlaying)
            {
                time_fire = timeMax_fire;
            }

            setBulletNum();
        }
    }
    private Vector3 tempShake = Vector3.zero;
    private void fire()
    {
        if (LevelControl.Instance != null)
        {
            LevelControl.Instance.playerObj.setTexture(true);
        }

        playNewGunFire();
        //枪的子弹个数
        int fireNum_ = fireNum;

        float yPos = 0;
        // Gun ids above 4 get a random vertical offset (twice as wide for id 8) plus angle drift;
        // ids 9 and 11 to 14 also start the player's shotgun animation.
        if (gunID > 4)
        {
            if (gunID == 8)
            {
                yPos = UnityEngine.Random.Range(-0.1f, 0.1f);
            }
            else
            {
                yPos = UnityEngine.Random.Range(-0.05f, 0.05f);
            }
            angle_fire += UnityEngine.Random.Range(-1f, 1f);
        }
        if (gunID == 9 || gunID == 12 || gunID == 14 || gunID == 11 || gunID == 13)
        {
            if (LevelControl.Instance != null)
            {
                LevelControl.Instance.playerObj.setShotGunPlay();
            }
        }
        
        if (fireNum_ == 1)
        {
            tempShake.Set(firePoint.transform.position.x, firePoint.transform.position.y + yPos, firePoint.transform.position.z);
            // In UI mode single shots ignore angle_fire and fly at 0 degrees, and no sound plays.
            if (LevelControl.Instance.playerObj.isUI)
            {
                this.addBullet(tempShake, 0);
            }
            else
            {
                this.addBullet(tempShake, angle_fire);
            }

            if (!LevelControl.Instance.playerObj.isUI)
            {
                Music.Instance().playGunIDSound(gunID);
            }
            //EFF
            setPlayBulletPos();
        }
        else
        {
            // In a burst, each frame adds dTime, and one bullet is released whenever
            // time_OneNumfire has built up.
            if (timeMax_Onecfire > 0.1f)
            {
                isOnecFirePlaying = true;
                if (fireNumCurrent > 0)
                {
                    time_Onecfire += FrameworkInit.dTime;
                    if (time_Onecfire >= time_OneNumfire)
                    {
                        time_Onecfire = 0f;
                        fireNumCurrent--;

                        tempShake.Set(firePoint.transform.position.x, firePoint.transform.position.y + yPos, firePoint.transform.position.z);
                        if (LevelControl.Instance.playerObj.isUI)
                        {
                            this.addBullet(tempShake, 0);
                        }
                        else
                        {
                            this.addBullet(tempShake, angle_fire);
                        }
                        //按照时间差增加 子弹

                        if (fireNumCurrent <= 0)
                        {
                            // After the last bullet the count is refilled; unless the player holds
                            // saveFire, the gun stops itself, except in UI mode, where it keeps
                            // firing.
                            isOnecFirePlaying = false;
                            fireNumCurrent = fireNum;
                            if (!LevelControl.Instance.playerObj.saveFire)
                            {
                                if (LevelControl.Instance.playerObj.isUI)
                                {
                                    Debug.Log("UI");
                                }
                                else
                                {
                                    setFire(false);
                                }
                            }
                        }
                        if (!LevelControl.Instance.playerObj.isUI)
                        {
                            Music.Instance().playGunIDSound(gunID);
                        }
                        setPlayBulletPos();
                    }
                }
            }
            else//多个瞬时子弹（散弹）
            {
                // Instant spread: bullets fan out from angle_fire plus half the range, downward in
                // equal steps. For example, 3 bullets over 10 degrees fly at +5, 0 and -5 around
                // angle_fire. These bullets skip the yPos offset.
                float angle = angle_fire + angle_range / 2;
                float angleRangePer = angle_range / (fireNum - 1);

                //多次添加子弹
                for (; fireNum_ > 0; fireNum_--)
                {
                    tempShake.Set(firePoint.transform.position.x, firePoint.transform.position.y, firePoint.transform.position.z);
                    this.addBullet(tempShake, angle - angleRangePer * (fireNum - fireNum_));
                }
                if (!LevelControl.Instance.playerObj.isUI)
                {
                    Music.Instance().playGunIDSound(gunID);
                }
                setPlayBulletPos();
            }
        }
    }



    private void addBullet(Vector3 position, float angle)
    {
        // Facing -1 adds 180 degrees, so an angle of 10 becomes 190.
        if (dir == -1)
        {
            angle += 180;
        }
        setBulletBuff();
        int damagePlus = Atk;
        bool baoJi = false;
        int probabilityBaoJi = gunMakerData.range_BaoJi;

        // Run buff type 0 raises the crit chance to its value when that is higher, and never
        // lowers it.
        if (GameRunSetting.getGameBuff().type == 0)
        {
            if (GameRunSetting.getGameBuff().value > probabilityBaoJi)
            {
                probabilityBaoJi = GameRunSetting.getGameBuff().value;
            }
        }
        // Random.Range(0, 100) gives 0 to 99, so a chance of 25 crits on 25 of 100 rolls and 100
        // or more always crits; a crit makes the damage 2 × Atk.
        if (UnityEngine.Random.Range(0, 100) < probabilityBaoJi)
        {//强袭子弹暴击率
            damagePlus += Atk;
            baoJi = true;
        }
        BulletManager.Instance().addBullet(bulletID, position, fireBulletBuff, damagePlus, angle, speed, gunType, baoJi);
    }

    /** 计算随机buff */
    private void setBulletBuff()
    {
        fireBulletBuff.Clear();
        for (int i = 0; i < gunBuff.Length; i++)
        {
            // Each table buff is rolled on its own, so one bullet can carry several; a chance of
            // 0.3 hits about 30% of shots and a chance of 0 never does.
            float random = UnityEngine.Random.Range(0f, 1);
            if (random < gunBuff[i].random)
            {//命中buff
                BulletBuff bBuff = getCopyBuff(gunBuff[i].bBuff);
                fireBulletBuff.Add(bBuff);
            }
        }
    }

    private BulletBuff getCopyBuff(BulletBuff bBuff)
    {
        // A buff object is taken from BulletManager and filled with the table's values, so the
        // BulletData entry itself is never passed to a bullet.
        BulletBuff buff = BulletManager.Instance().getBulletBuff();
        buff.init(bBuff.type, bBuff.value, bBuff.time, bBuff.timeCount);
        return buff;
    }

    /** 改变攻击力 */
    public void ChangeAttack(int atk)
    {
        // Replaces the attack computed in Start; every bullet fired afterward uses it as its base
        // damage.
        Atk = atk;
    }
}
