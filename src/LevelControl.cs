/*
 * Runs one battle level. Awake resets the shared static flags, picks the level row by
 * GameData.guanID and spawns the camera, the world canvas and the player. Each frame, Update ages
 * the damage numbers. Unless the game is paused or over, it then runs the countdown, the boss-zone
 * trigger, the end-point check and the fall check. LateUpdate moves the camera after that, so the
 * camera follows the player's final position for the frame. Enemies and bullets read isPause and
 * gameState to freeze. A lobby copy with isUI ticked stops Awake after the reset, and its Update
 * and LateUpdate do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 关卡控制：生成主角和镜头，关卡目标（levelData.type 0-5）计数、计时，Boss战区域，伤害数字。
/// 大厅里展示用的关卡控制勾选isUI，只登记展示用的主角。
/// </summary>
public class LevelControl : MonoBehaviour
{
    private static LevelControl _instance;

    public static LevelControl Instance
    {
        get
        {
            if (_instance == null)
                _instance = new LevelControl();
            return _instance;
        }
    }

    /// <summary>
    /// 游戏进行中
    /// </summary>
    public const int GameNormal = 0;

    /// <summary>
    /// gameState的值（0进行中，1胜利）
    /// </summary>
    public class GameState
    {
        public const int Run = 0;
        /// <summary>
        /// battle has the same value as Run and GameNormal, so FireBallFly's check against battle
        /// tests the same running state.
        /// </summary>
        public const int battle = 0;
    }

    /// <summary>
    /// bossState的值：-2 Boss在屏幕外等待，-1 没有Boss，0 出场，1 战斗
    /// </summary>
    public class BossState
    {
        /// <summary>
        /// updata_Boss sets this value when the wait after entering the boss zone ends.
        /// </summary>
        public const int dlready = 0;
        public const int battle = 1;
    }

    public static bool isPause;
    public static int gameState;
    /* 掉进坑里死亡 */
    public static bool isInHoleDead;
    /// <summary>
    /// Row of GameData.levelData chosen in Awake. type selects the goal. mubiao holds the goal
    /// count, or seconds for the timed types.
    /// </summary>
    public static LevelData levelData;
    /* 场景里的敌人（敌人的centre） */
    public static List<Transform> enemyList = new List<Transform>();

    /* 大厅展示用 */
    public bool isUI;
    /* 出生点 */
    public Transform startPoint;
    /* Boss战区域，主角到达后开始Boss战（没有Boss的关卡不填） */
    public Transform bossPoint;
    /* 限时找到终点（类型4）的终点 */
    public Transform endPoint;
    /* 低于这个高度算掉进坑里 */
    public float holeY = -10f;
    /* 进入Boss区域后等待多久Boss出场 */
    public float time_bossWait = 2f;
    /* 教学关的Boss */
    public EnemyBase bossTeach;

    [HideInInspector]
    public Transform player;
    [HideInInspector]
    public player playerObj;
    /// <summary>
    /// Starts at -1, and only -1 lets updata_Boss enter the boss zone, so the boss zone is entered
    /// once per level.
    /// </summary>
    [HideInInspector]
    public int bossState = -1;
    [HideInInspector]
    public bool isBossZone;
    [HideInInspector]
    public int mapMode;
    [HideInInspector]
    public float mapTime;
    [HideInInspector]
    public bool isRun;
    [HideInInspector]
    public Transform targetViewPoint;

    Camera mCamera;
    Transform camTran;
    Vector3 camOffset;
    Vector3 camPos;
    StopType stopType = StopType.move;
    float time_shake;
    Transform worldCanvas;
    GameObject ljObj;

    int killNum;
    int targetNum;
    float time_boss;
    int showTime;

    List<HitNumControl> hitNums = new List<HitNumControl>();
    List<float> hitNumTimes = new List<float>();
    bool isHitNumPause;

    void Awake()
    {
        _instance = this;
        isPause = false;
        gameState = GameNormal;
        isInHoleDead = false;
        // enemyList is static and outlives the scene. Unity's null check removes entries whose
        // objects were destroyed.
        enemyList.RemoveAll(e => e == null);
        if (isUI)
        {
            return;
        }
        Time.timeScale = 1;
        levelData = GameData.levelData[GameData.guanID];
        mapMode = levelData.type;
        // Types 2 and 4 are timed. The clock runs only once the guide has reached step 106.
        if (mapMode == 2 || mapMode == 4)
        {
            mapTime = levelData.mubiao;
            showTime = levelData.mubiao;
            isRun = GameData.guideProgress >= 106;
        }

        GameObject cam = Instantiate(FrameworkInit.Instance.gameCamera);
        mCamera = cam.GetComponent<Camera>();
        camTran = cam.transform;
        // The prefab's position is kept as the offset added to every camera target.
        camOffset = camTran.position;
        worldCanvas = Instantiate(FrameworkInit.Instance.gameWorldCanvas).transform;

        initPlayer();
        // Placing the camera here skips the easing from the prefab's spot on the first frame.
        camPos = new Vector3(player.position.x, player.position.y, 0) + camOffset;
        camTran.position = camPos;
    }

    /// <summary>
    /// 按当前装备设置本局数据并生成主角
    /// </summary>
    void initPlayer()
    {
        //教学关用新兵
        int skin = GameData.guideProgress < 100 ? 0 : GameData.zhuangbei[2];
        List<int> gunIDs = new List<int>();
        // Slots 0 and 1 hold gun IDs, and a negative value means the slot is empty. For example,
        // {7, -1} gives a single gun, 7.
        for (int i = 0; i < 2; i++)
        {
            if (GameData.zhuangbei[i] >= 0)
            {
                gunIDs.Add(GameData.zhuangbei[i]);
            }
        }
        GameRunSetting.Rest();
        if (MapHUDControl.isTryOn)
        {
            GameRunSetting.setGameMode(GameMode.GameTryOnMap, GameData.guanID);
        }
        GameRunSetting.setPlayer(skin, GameBean.pifuBean[skin].lv, 0, 0, gunIDs.ToArray());

        GameObject obj = Instantiate(FrameworkInit.Instance.player[skin]);
        obj.transform.position = startPoint.position;
        player = obj.transform;
        playerObj = obj.GetComponent<player>();
        playerObj.setNewLifePoint(startPoint);
        TalkingDataControl.OnEvent(skin, 0);
    }

    void Update()
    {
        if (isUI)
        {
            return;
        }
        // Runs before the pause check so that damage numbers can be frozen and resumed.
        updata_HitNum();
        if (isPause || gameState != GameNormal)
        {
            return;
        }
        updata_Time();
        updata_Boss();
        // isRun is cleared first, so reaching the end counts once, and only while the clock is
        // still running.
        if (mapMode == 4 && isRun && player.position.x >= endPoint.position.x)
        {
            //到达终点
            isRun = false;
            setMubiao(0);
        }
        // The flag stops the fall death from firing again on later frames below holeY.
        if (!isInHoleDead && player.position.y < holeY)
        {
            isInHoleDead = true;
            playerObj.setNewLifeState(1);
            playerObj.setDead();
        }
    }

    void LateUpdate()
    {
        if (isUI)
        {
            return;
        }
        updata_Camera();
    }

    /// <summary>
    /// 坚守阵地/限时找到终点的倒计时
    /// </summary>
    void updata_Time()
    {
        if (!isRun)
        {
            return;
        }
        mapTime = mapTime - Time.deltaTime;
        if (mapTime <= 0)
        {
            mapTime = 0;
            isRun = false;
        }
        // The HUD updates only when the rounded-up second changes. For example, 59.9 down to 59.01
        // all show 60.
        if (Mathf.CeilToInt(mapTime) != showTime)
        {
            showTime = Mathf.CeilToInt(mapTime);
            GameHUD.Instance.setLevelMubiao(showTime);
        }
        // Time has run out. Because isRun was just cleared, this point is reached once.
        if (mapTime > 0)
        {
            return;
        }
        // Type 2 is won by holding out. Type 4 opens the lose screen instead.
        if (mapMode == 2)
        {
            setMubiao(0);
        }
        else
        {
            //时间到，打开复活界面，复活再给60秒
            GameHUD.Instance.openLose(0);
        }
    }

    /// <summary>
    /// 到达Boss区域：镜头停在Boss区域，警告，Boss等待后出场
    /// </summary>
    void updata_Boss()
    {
        // Needs a bossPoint, so a level without one never enters this state.
        if (bossState == -1 && bossPoint != null && player.position.x >= bossPoint.position.x)
        {
            isBossZone = true;
            bossState = -2;
            time_boss = time_bossWait;
            playerObj.setMove(0);
            GameHUD.Instance.openJinggao();
            GameHUD.Instance.openBossHp();
        }
        else if (bossState == -2)
        {
            // Counts down time_bossWait, 2 seconds by default, before the boss may appear.
            time_boss = time_boss - Time.deltaTime;
            if (time_boss <= 0)
            {
                bossState = BossState.dlready;
            }
        }
    }

    void updata_Camera()
    {
        Vector3 target;
        // The target is the boss zone first, then a MoveTarget point, then the player.
        if (isBossZone)
        {
            target = bossPoint.position;
        }
        else if (stopType == StopType.MoveTarget)
        {
            // With MoveTarget but no point set, subtracting the offset from camPos aims the camera
            // where it already is, so it holds still.
            if (!targetViewPoint)
            {
                //没有目标点，镜头停住
                target = camPos - camOffset;
            }
            else
            {
                target = targetViewPoint.position;
            }
        }
        else
        {
            target = player.position;
        }
        target.z = 0;
        // Closes 5*deltaTime of the remaining gap each frame, about 8% at 60 fps. This eases in
        // quickly but never lands exactly on the target.
        camPos = Vector3.Lerp(camPos, target + camOffset, 5 * Time.deltaTime);
        // The jitter of up to 0.1 goes on the shown position only, so camPos does not drift.
        if (time_shake > 0)
        {
            time_shake = time_shake - Time.deltaTime;
            camTran.position = camPos + new Vector3(Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f), 0);
        }
        else
        {
            camTran.position = camPos;
        }
    }

    /// <summary>
    /// 伤害数字：暂停时停住，1秒后消失
    /// </summary>
    void updata_HitNum()
    {
        // pause and resume are called only when isPause changes, not on every frame.
        if (isHitNumPause != isPause)
        {
            isHitNumPause = isPause;
            for (int i = 0; i < hitNums.Count; i++)
            {
                if (isPause)
                {
                    hitNums[i].pause();
                }
                else
                {
                    hitNums[i].resume();
                }
            }
        }
        if (isPause)
        {
            return;
        }
        // The loop runs backwards so RemoveAt skips nothing. hitNums and hitNumTimes share indices
        // and must change together.
        for (int i = hitNums.Count - 1; i >= 0; i--)
        {
            hitNumTimes[i] = hitNumTimes[i] - Time.deltaTime;
            if (hitNumTimes[i] <= 0)
            {
                hitNums[i].destroy();
                hitNums.RemoveAt(i);
                hitNumTimes.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// 目标剩余数量，完成时胜利
    /// </summary>
    void setMubiao(int num)
    {
        //教学关不算目标
        if (GameData.guideProgress < 106 || gameState != GameNormal)
        {
            return;
        }
        // Clamped so that overshooting the goal still shows 0 and wins.
        if (num < 0)
        {
            num = 0;
        }
        GameHUD.Instance.setLevelMubiao(num);
        if (num == 0)
        {
            GameHUD.Instance.openWin(5);
        }
    }

    public static void RemoveEnemy(GameObject enemy)
    {
        // The list holds centre transforms, so callers pass the centre's GameObject, as
        // EnemyStudyCreate does.
        enemyList.Remove(enemy.transform);
    }

    public Camera getCamera()
    {
        return mCamera;
    }

    public void setSotpCamera(StopType type)
    {
        stopType = type;
        // Going back to following the player drops any target point.
        if (type == StopType.move)
        {
            targetViewPoint = null;
        }
    }

    /// <summary>
    /// 镜头震动
    /// </summary>
    public void shankCamera()
    {
        // Each call restarts a 0.2 second shake rather than adding to it.
        time_shake = 0.2f;
    }

    /// <summary>
    /// 伤害数字 0普通 1暴击数字 2暴击 3必杀
    /// </summary>
    public void addHitNum(int kind, int value, Vector3 pos)
    {
        // Kind 0 and any unknown kind use hitNum1 with the value. Kind 2 shows the crit text in
        // place of the number.
        GameObject prefab = FrameworkInit.Instance.hitNum1;
        string str = "" + value;
        switch (kind)
        {
            case 1:
                prefab = FrameworkInit.Instance.hitNum2;
                break;
            case 2:
                prefab = FrameworkInit.Instance.hitBaoji;
                str = "暴击";
                break;
            case 3:
                prefab = FrameworkInit.Instance.hitBisha;
                break;
        }
        GameObject obj = Instantiate(prefab, worldCanvas);
        HitNumControl hitNum = obj.GetComponent<HitNumControl>();
        hitNum.setText(str, pos);
        hitNums.Add(hitNum);
        // Each number lives for 1 second of unpaused time, counted in updata_HitNum.
        hitNumTimes.Add(1f);
    }

    /// <summary>
    /// 消灭敌人（类型0）
    /// </summary>
    public void setKillEnemyNum()
    {
        // Kills count in every mode, but only type 0 reports them. For example, mubiao 20 with 5
        // kills leaves 15.
        killNum++;
        if (mapMode == 0)
        {
            setMubiao(levelData.mubiao - killNum);
        }
    }

    /// <summary>
    /// 消灭通缉目标：寻找宝箱（类型1）的宝箱和消灭通缉怪（类型3）的通缉怪
    /// </summary>
    public void setMapKillTarget()
    {
        // Chests and wanted targets count in every mode, but only types 1 and 3 report them.
        targetNum++;
        if (mapMode == 1 || mapMode == 3)
        {
            setMubiao(levelData.mubiao - targetNum);
        }
    }

    /// <summary>
    /// 主角前方最近的可锁定敌人
    /// </summary>
    public GameObject getNearEmeny()
    {
        GameObject near = null;
        // minDis starts at 0, but the near == null test takes the first candidate before any
        // comparison.
        float minDis = 0;
        for (int i = 0; i < enemyList.Count; i++)
        {
            if (enemyList[i] == null || !enemyList[i].gameObject.activeInHierarchy)
            {
                continue;
            }
            // getEnemy gives the object whose distance is measured, and a null result skips the
            // entry.
            GameObject e = playerObj.getEnemy(enemyList[i].gameObject);
            if (e == null)
            {
                continue;
            }
            float dis = Vector3.Distance(player.position, e.transform.position);
            if (near == null || dis < minDis)
            {
                near = e;
                minDis = dis;
            }
        }
        return near;
    }

    /// <summary>
    /// 显示/隐藏僚机（跟在主角的petPoint[0]上）
    /// </summary>
    public void setLJVisible(bool isShow)
    {
        // The wing plane is created on its first show, under petPoint[0]. Hiding it before that
        // does nothing.
        if (ljObj == null)
        {
            if (!isShow)
            {
                return;
            }
            // A negative pet ID falls back to plane 0.
            int petID = GameRunSetting.getPetID() < 0 ? 0 : GameRunSetting.getPetID();
            ljObj = Instantiate(FrameworkInit.Instance.liaoJi[petID], playerObj.petPoint[0].transform);
            ljObj.transform.localPosition = Vector3.zero;
        }
        ljObj.SetActive(isShow);
    }
}
