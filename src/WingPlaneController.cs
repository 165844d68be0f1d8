/*
 * Drives a wing plane that trails a follow point, mirrors the player's facing and attacks whenever
 * the player's TestPlayerController has a target. Each frame Update calls Fire or UnFire, and Fire
 * acts by shootingType: timed bullet spreads, continuous flame particles, a timed laser line, or
 * timed spreads of homing TestBullets aimed at the player's current target. nextFire is shared by
 * the timed modes and holds the earliest Time.time for the next shot, so fireRate is the number of
 * seconds between shots.
 */
using UnityEngine;

public class WingPlaneController : MonoBehaviour {

    public float moveSpeed;
    private Transform myTransform;

    public GameObject bullet;


    public WingPlaneShootingType shootingType;
    public Transform targetPos;
    private float nextFire;
    public float fireRate;
    public Transform firePos;
    public int extraBullet;        //额外发射的子弹
    public float angle;            //额外子弹的角度
    private bool facingRight;         //判断人物朝向

    private Animation anim;
    public ParticleSystem[] particles;   //喷火武器
    public float range;                //眼睛激光武器的最远范围
    public Animation laserAnim;
    public LineRenderer line;

    //测试  
    private TestPlayerController controller;
	// Use this for initialization
	void Start () {
        myTransform = transform;
        anim = GetComponent<Animation>();
        // Requires an object tagged Player that has a TestPlayerController when Start runs.
        controller = GameObject.FindGameObjectWithTag("Player").GetComponent<TestPlayerController>();
	}
	
	// Update is called once per frame
	void Update () {
        if (controller.facingRight)
        {
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }else
        {
            transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        }
        // Lerp by moveSpeed × deltaTime closes that fraction of the gap each frame; for example, 5
        // × 0.02 moves a tenth of the way toward targetPos.
        myTransform.position = Vector3.Lerp(myTransform.position, targetPos.position, moveSpeed * Time.deltaTime);
        if (controller.target!=null)
        {
            Fire();
        }

        // Only Flame has anything to stop, so UnFire does nothing for the other shooting types.
        if (controller.target==null)
        {
            UnFire();
        }


    }


    private void Fire()
    {
        switch (shootingType)
        {
            case WingPlaneShootingType.Normal:
                // Normal mode checks only the cooldown, since Update calls Fire only when a target
                // exists.
                if (Time.time >= nextFire)
                {
                    anim.Play("WingAttack");
                    anim.PlayQueued("WingIdle");
                    nextFire = Time.time + fireRate;
                    // Extra bullets come in mirrored pairs tilted by ±i × angle about firePos's
                    // local X axis: extraBullet 2 with angle 10 fires at −20, −10, 0, 10 and 20
                    // degrees, five bullets in all.
                    if (extraBullet != 0)
                    {
                        for (int i = 1; i <= extraBullet; i++)
                        {
                            Instantiate(bullet, firePos.position, firePos.rotation * Quaternion.Euler(new Vector3(i * angle, 0, 0)));
                        }

                        for (int i = 1; i <= extraBullet; i++)
                        {
                            Instantiate(bullet, firePos.position, firePos.rotation * Quaternion.Euler(new Vector3(-i * angle, 0, 0)));
                        }

                    }
                    Instantiate(bullet, firePos.position, firePos.rotation);
                }
                break;
            case WingPlaneShootingType.Flame:
                // Flame has no cooldown: each particle system is started if idle and runs until
                // UnFire stops it.
                for (int i = 0; i < particles.Length; i++)
                {
                    if (!particles[i].isPlaying)
                    {
                        particles[i].Play();
                    }
                }
                break;
            case WingPlaneShootingType.Laser:
                // The line's start follows firePos every frame, but its end only moves when a shot
                // fires.
                line.SetPosition(0, firePos.position);
                if (controller.target!=null&&Time.time >= nextFire)
                {
                    anim.CrossFade("WingAttack");
                    anim.CrossFadeQueued("WingIdle");
                    nextFire = Time.time + fireRate;
                  
                    RaycastHit hitInfo; 
                    // The ray hits only the Obstacle layer, so the beam ends at the first obstacle
                    // within range, or else at full range.
                    if (Physics.Raycast(firePos.position, firePos.forward, out hitInfo, range, 1 << LayerMask.NameToLayer("Obstacle")))
                    {
                        line.SetPosition(1, hitInfo.point);
                        laserAnim.Play("Laser");
                    }else
                    {
                        line.SetPosition(1, firePos.position + range * firePos.forward);
                        laserAnim.Play("Laser");
                    }
                }
                break;
            case WingPlaneShootingType.Homing:
                if (controller.target!=null&&Time.time >= nextFire)
                {
                    anim.Play("WingAttack");
                    anim.PlayQueued("WingIdle");
                    nextFire = Time.time + fireRate;
                    if (extraBullet != 0)
                    {
                        for (int i = 1; i <= extraBullet; i++)
                        {
                            // The bullet prefab must carry a TestBullet; each bullet locks onto
                            // the target chosen at the moment of firing.
                            GameObject go=Instantiate(bullet, firePos.position, firePos.rotation * Quaternion.Euler(new Vector3(i * angle, 0, 0))) as GameObject;

                            go.GetComponent<TestBullet>().SetHomingTrue();
                            go.GetComponent<TestBullet>().SetTarget(controller.target);
                        }

                        for (int i = 1; i <= extraBullet; i++)
                        {
                            GameObject go= Instantiate(bullet, firePos.position, firePos.rotation * Quaternion.Euler(new Vector3(-i * angle, 0, 0))) as GameObject;

                            go.GetComponent<TestBullet>().SetHomingTrue();
                            go.GetComponent<TestBullet>().SetTarget(controller.target);
                        }

                    }
                    GameObject go1=Instantiate(bullet, firePos.position, firePos.rotation) as GameObject;

                    go1.GetComponent<TestBullet>().SetHomingTrue();
                    go1.GetComponent<TestBullet>().SetTarget(controller.target);
                }
                break;
        }
    }


    private void UnFire()
    {
        switch (shootingType)
        {
            case WingPlaneShootingType.Flame:
                for (int i = 0; i < particles.Length; i++)
                {
                    if (particles[i].isPlaying)
                    {
                        particles[i].Stop();
                    }
                }
                break;
        }
    }
}
