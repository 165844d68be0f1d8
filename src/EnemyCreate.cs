/*
 * Spawns waves of pooled enemies near this spawner's position and then removes the spawner. Update
 * does nothing while the level is paused or not running, or while the player is parachuting.
 * Otherwise it takes one of two paths. TimeType waits until the player comes within dis, then
 * spawns a wave every refreshTime seconds while the player is in range, and destroys itself after
 * refreshCount waves. DeathType waits until the tracked enemy is gone, then after refreshTime
 * spawns one wave and destroys itself. LeftCreate, RightCreate and RoundCreate lay out each wave
 * from EnemyPool by kind_id, and effectTimer flashes the effect object for every wave.
 */
using UnityEngine;
using System.Collections;

public class EnemyCreate : MonoBehaviour {

    public enum InitPos
    {
        Left,
        Right,
        Round
    }
    public enum InitType
    {
        TimeType,
        DeathType
    }

    /// <summary>
    /// Selects which of LeftCreate, RightCreate or RoundCreate lays out each wave.
    /// </summary>
    public InitPos initPos;
    public InitType initType;
    public int enemyNum;
    /// <summary>
    /// Distance from the player at which TimeType spawning starts, and within which the player must
    /// be for each wave to fire.
    /// </summary>
    public float dis=5f;
    public Vector3 offsetPos;
    /// <summary>
    /// Step applied before each enemy is placed: subtracted on the left side and added on the right
    /// side. The first enemy is therefore already one step out from the offset start point.
    /// </summary>
    public Vector3 enemyOffset;

    /// <summary>
    /// Ids passed to EnemyPool.EnemyPop, so each must be a valid index into its enemyArray_perfab.
    /// TimeType picks among them at random, while DeathType uses them in order from the first
    /// entry.
    /// </summary>
    public int[] kind_id;

    private Transform transform_this;

    /// <summary>
    /// For DeathType, the enemy whose death releases the wave. It is cleared once its EnemySmall hp
    /// drops to 0 or below, and a null value lets the countdown start at once.
    /// </summary>
    public GameObject enemy;

    //判断时间type出生
    public float existTime;
    public float timer;
    public float enemyTime;
    //死亡type出生
    private int count;
    public int refreshCount;
    public float refreshTime=5;
    /// <summary>
    /// Seconds since the last wave or since spawning became possible. Both types use it, but only
    /// TimeType resets it after a wave.
    /// </summary>
    public float timer_3;  
    public GameObject effect; 
    
    /// <summary>
    /// Latches true the first time the player is within dis and is never reset, so TimeType keeps
    /// counting time even after the player leaves.
    /// </summary>
    private bool isCreat;

    /// <summary>
    /// Index into kind_id for the enemy being placed. It is kept as a field so DeathType's
    /// sequential count runs from 0 upward across the loop.
    /// </summary>
    private int index;

    void Start()
    {
        // DeathType walks kind_id one entry per enemy, so enemyNum is capped to its length; for
        // example, 5 enemies with 3 ids spawns 3.
        if (initType == InitType.DeathType)
        {
            if (enemyNum > kind_id.Length)
            {
                enemyNum = kind_id.Length;
            }
        }
        transform_this = transform;

        // effect must be assigned here, and it stays hidden until effectTimer shows it for a wave.
        effect.SetActive(false);
    }

    void Update()
    {
        if (LevelControl.isPause||LevelControl.gameState!=LevelControl.GameState.Run)
        {
            return;
        }

        // Neither spawning nor the wave timers advance while the player is still parachuting in.
        if (LevelControl.Instance != null && LevelControl.Instance.player != null && LevelControl.Instance != null && LevelControl.Instance.playerObj != null && LevelControl.Instance.playerObj.playerParachuteTime > 0)
        {
            return;
        }

        if(initType==InitType.TimeType)
        {
            if(LevelControl.Instance != null&&LevelControl.Instance.player!=null)
            {
                if(Vector3.Distance(transform_this.position,LevelControl.Instance.player.position)<=dis)
                    isCreat= true;          
            }
            
            if(isCreat)
            {
                TimeTypeFun();
            }                        
        }
        else
        {
                  
            // A dead tracked enemy counts as gone, which lets DeathTypeFun start its countdown.
            // The timer only advances on frames with no living tracked enemy.
            if (enemy!=null&&enemy.GetComponent<EnemySmall>().hp <= 0)
            {
                    enemy = null;
            }
            if (enemy == null)
            {
                 DeathTypeFun();
                
            }
        }               
    }

    /// <summary>
    /// timer_3 keeps growing while the player is out of range, so a wave fires on the first frame
    /// the player returns if refreshTime has already passed. With timer_3 starting at 0,
    /// refreshTime 5 and refreshCount 3, waves come at about 5, 10 and 15 seconds and the spawner
    /// is then destroyed.
    /// </summary>
    private void TimeTypeFun()
    {  
         timer_3 += Time.deltaTime;
          if(LevelControl.Instance != null &&LevelControl.Instance.player!=null)
           { 
             if (timer_3 >= refreshTime&&Vector3.Distance(transform_this.position, LevelControl.Instance.player.position) <= dis)
             {                
                StartCoroutine(effectTimer());

                  count++;               
                  switch (initPos)
                  {
                    case InitPos.Left:
                      LeftCreate();
                      timer_3 = 0;
                      break;
                    case InitPos.Right:
                      RightCreate();
                      timer_3 = 0;
                        break;
                    case InitPos.Round:
                      RoundCreate();
                      timer_3 = 0;
                    break;
                  }
                if (count >= refreshCount)
                {
                   Destroy(gameObject);
                }          
             }
         }                                                       
    }
    /// <summary>
    /// Runs a single wave: once timer_3 reaches refreshTime the layout is spawned and the spawner
    /// destroys itself, so it fires only once.
    /// </summary>
    private void DeathTypeFun()
    {
        timer_3 += Time.deltaTime;
        if (timer_3 >= refreshTime)
        {
            StartCoroutine(effectTimer());

            switch (initPos)
            {
                case InitPos.Left:
                    LeftCreate();
                    break;
                case InitPos.Right:
                    RightCreate();
                    break;
                case InitPos.Round:
                    RoundCreate();
                    break;
            }
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Both loops hold the effect's current state while the game is paused or not running. The 0.5
    /// second WaitForSeconds uses scaled time.
    /// </summary>
    private IEnumerator effectTimer()
    {
        while (LevelControl.isPause||LevelControl.gameState!=LevelControl.GameState.Run)
        {
            yield return null;
        }

        effect.SetActive(true);
        yield return new WaitForSeconds(0.5f);

        while (LevelControl.isPause||LevelControl.gameState!=LevelControl.GameState.Run)
        {
            yield return null;
        }

        effect.SetActive(false);
    }
    private void TimeCreation()
    {
        if (Camera.main != null)
        {
            if (Camera.main.WorldToScreenPoint(transform_this.position).x > 0)
            {
                if (Camera.main.WorldToScreenPoint(transform_this.position).x <= Screen.width)
                {
                    Destroy(gameObject, existTime);
                    timer += Time.deltaTime;
                    if (timer >= enemyTime)
                    {
                        Vector3 pos = transform_this.position;
                        int ind=Random.Range(0, kind_id.Length);
                        GameObject g = EnemyPool.Instance.EnemyPop(kind_id[ind]);
                        if (g.GetComponent<EnemySmall>().flyFloor == EnemySmall.FlyFloor.Fly)
                        {
                            g.transform.position = pos + new Vector3(0, 3, 0);
                        }
                        else
                        {
                            g.transform.position =pos;
                        }
                        g.SetActive(true);

                        timer = 0;

                    }
                }
            }
        } 
    }
    
    /// <summary>
    /// Starts from the position offset by offsetPos negated in x and z but raised by offsetPos.y,
    /// then steps back by enemyOffset for each enemy. With position (10,0,0), offsetPos (2,1,0),
    /// enemyOffset (1,0,0) and two enemies, they land at (7,1,0) and (6,1,0).
    /// </summary>
    private void LeftCreate()
    {
        Vector3 pos = transform_this.position;
        pos -= new Vector3(offsetPos.x, -offsetPos.y, offsetPos.z);

      
        for (int i = 0; i < enemyNum; i++)
        {
            pos -= enemyOffset;

            if(initType==InitType.TimeType)
            {
                index = Random.Range(0, kind_id.Length);
            }
            else
            {              
                if(i>0)
                    index++;          
            }

            GameObject g = EnemyPool.Instance.EnemyPop(kind_id[index]);

            // Stops the rest of the wave if the pool returns nothing.
            if(g==null)
            {
                return;
            }
            // Enemies flagged Fly are placed 3 units above the computed ground position.
            if (g.GetComponent<EnemySmall>() != null && g.GetComponent<EnemySmall>().flyFloor == EnemySmall.FlyFloor.Fly)
            {
                g.transform.position = pos + new Vector3(0, 3, 0);
            }
            else
            {
                g.transform.position = pos;
            }                           
                     
           g.SetActive(true);
        }
    }
    /// <summary>
    /// Lays out the wave in the positive direction; with the same numbers as LeftCreate, the
    /// enemies land at (13,1,0) and (14,1,0).
    /// </summary>
    private void RightCreate()
    {
        Vector3 pos = transform_this.position;
        pos += offsetPos;

     
        for (int i = 0; i < enemyNum; i++)
        {
            pos += enemyOffset;

            if(initType==InitType.TimeType)
            {
                index = Random.Range(0, kind_id.Length);
            }
            else
            {
                if(i>0)
                index++;
            }
            
            GameObject g = EnemyPool.Instance.EnemyPop(kind_id[index]);

            if (g.GetComponent<EnemySmall>().flyFloor == EnemySmall.FlyFloor.Fly)
            {
                g.transform.position = pos + new Vector3(0, 3, 0);
            }
            else
            {
                g.transform.position = pos;
            }          
            
            g.SetActive(true);
        }
    }

    /// <summary>
    /// Alternates sides: even i extends the left chain and odd i the right one, each stepping from
    /// the same start points as LeftCreate and RightCreate. With enemyNum 3 the enemies go left,
    /// right, left, so the left side gets the extra one.
    /// </summary>
    private void RoundCreate()
    {
        Vector3 pos_1 = transform_this.position - new Vector3(offsetPos.x, -offsetPos.y, offsetPos.z);
        Vector3 pos_2 = transform_this.position + offsetPos;

        for (int i = 0; i < enemyNum; i++)
        {
            if (initType == InitType.TimeType)
            {
                index = Random.Range(0, kind_id.Length);
            }
            else
            {
                if (i > 0)
                    index++;
            }

            if (i%2==0)
            {
                pos_1 -= enemyOffset;
                Debug.Log(enemyNum);
                GameObject g = EnemyPool.Instance.EnemyPop(kind_id[index]);

                if (g.GetComponent<EnemySmall>().flyFloor == EnemySmall.FlyFloor.Fly)
                {
                    g.transform.position = pos_1 + new Vector3(0, 3, 0);
                }
                else
                {
                    g.transform.position = pos_1;

                }        
                g.SetActive(true);
            }
            else
            {
                pos_2 += enemyOffset;
                GameObject g = EnemyPool.Instance.EnemyPop(kind_id[index]);
                if (g.GetComponent<EnemySmall>().flyFloor == EnemySmall.FlyFloor.Fly)
                    g.transform.position = pos_2 + new Vector3(0, 3, 0);
                else
                    g.transform.position = pos_2;
                g.SetActive(true);
            }
        }
    }
}
