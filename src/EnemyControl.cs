/*
 * Per-scene singleton that loads the enemy, boss, power-factor, item-drop and gold tables in
 * Awake, so other scripts can read them through Instance. Awake also chooses the hero level, and
 * Start turns off collisions between the enemy layers. Kill counts gathered during the level are
 * reported as achievements when the component is disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using LitJson;
using System.Globalization;

public class EnemyControl : MonoBehaviour
{
    private static EnemyControl instance;

    public static EnemyControl Instance
    {

        get
        {
            return instance;
        }
        set
        {
            instance = value;
        }
    }
    /* KEY值为结构体ID */
    public IDictionary<int, EnemyInfo> enemyInfo_idiction;
    public BossInfo[] bossInfos;
    /* 战力值 */
    private float powerAddition;
    /*英雄等级*/
    private float heroLevel;
    /* 当前小怪的战力系数 */
    public float PowerAddition
    {
        get
        {
            return powerAddition;
        }

        set
        {
            powerAddition = value;
        }
    }

    public float HeroLevel
    {
        get
        {
            return heroLevel;
        }

        set
        {
            heroLevel = value;
        }
    }

    public List<GoodsDrop> goodsDrop;
    /*每一关杀死敌人的总记录，结束的时候上传*/
    [HideInInspector]
    public int everyLevelNum;
    /*刀杀敌人的总记录,结束的时候上传*/
    [HideInInspector]
    public int swordKillNum;

    public GoldDrop goldDrop;

    void Awake()
    {
        // Instance is assigned before loading, so enemies that read bossInfos or HeroLevel in
        // their Start see the loaded data. A second EnemyControl replaces the first.
        instance = this;
        enemyInfo_idiction = new Dictionary<int, EnemyInfo>();
        goodsDrop = new List<GoodsDrop>();


        LoadEnemyInfo();
        LoadBossInfo();

        LoadEnemyFighting();
        LoadGoodsDropFun();
        LoadGoldInfo();

        if (GameData.guideProgress < 107)// 在开头前的新手教学，英雄等级特殊化一下
        {
            heroLevel = 1;
        }
        else
        {
            HeroLevel = GameData.heroLevelNum;
        }

    }


    void Start()
    {
        Physics.IgnoreLayerCollision(8, 8);//相同的敌人碰撞体忽略碰撞
        Physics.IgnoreLayerCollision(8, 9);//正常的敌人碰撞体和死亡敌人碰撞体忽略碰撞
        Physics.IgnoreLayerCollision(8, 13);//如果已经死亡的敌人的话就忽略碰撞
    }



    /// <summary>
    /// 读取金币掉落信息
    /// </summary>
    void LoadGoldInfo()
    {

        goldDrop = new StrategyGold().Strategy().LoadGoldFun();
    }

    /// <summary>
    /// 读取怪物信息
    /// </summary>
    public void LoadEnemyInfo()
    {

        enemyInfo_idiction = new StrategyEnemy().Strategy().LoadEnemyFun();

    }

    /// <summary>
    /// 读取Boss怪物信息
    /// </summary>
    public void LoadBossInfo()
    {

        bossInfos = new StrategyEnemy().BossStrategy();

    }

    /// <summary>
    /// 读取怪物描述战斗力的Excel文件
    /// </summary>
    void LoadEnemyFighting()
    {
        // Early guide stages and the try-on-map mode skip the table and use a factor of 1.
        if (GameData.guideProgress < 7 || GameRunSetting.getGameMode() == GameMode.GameTryOnMap)
        {
            PowerAddition = 1;//不到指定位置都为1
            return;
        }

        // Each row after the header holds a tab-separated lower bound, upper bound and factor. Row
        // 1 provides the top upper bound and the last row the bottom lower bound used for
        // clamping.
        string[] lineArray = MyTools.splitTxt(MyTools.loadTxt("EnemyFighting"));

        int guanId = GameData.guanID;

        //武器第一条
        string[] weaponFirstArray = lineArray[1].Split('\t');

        //武器最后一条
        string[] weaponEndArray = lineArray[lineArray.Length - 1].Split('\t');

        for (int i = 1; i < lineArray.Length; i++)
        {
            string[] weaponString = lineArray[i].Split('\t');

            // This is the gap between the player's power and the level's required power, clamped
            // into the table's range. Above the first row's upper bound it becomes that bound; at
            // or below the last row's lower bound it becomes that bound plus one. Example: if the
            // first row is 500, 1000, 1.2, a gap of 3000 becomes 1000 and gives a factor of 1.2.
            int powerDistance = GameData.power - GameData.levelData[guanId].power;//当前英雄战力与关卡开放战力的差值

            Debug.Log(GameData.levelData[guanId].power + "关卡战斗力");
            Debug.Log(powerDistance + "差的战斗力为===============");
            if (powerDistance > int.Parse(weaponFirstArray[1]))//大于的情况下
            {

                powerDistance = int.Parse(weaponFirstArray[1]);//把它指定在首尾之间

            }
            else if (powerDistance <= int.Parse(weaponEndArray[0]))//小于的情况下
            {

                powerDistance = int.Parse(weaponEndArray[0]) + 1;

            }

            // Ranges are open at the lower bound and closed at the upper bound. The first matching
            // row sets the factor and ends the load. If no row matches, PowerAddition keeps its
            // previous value and only a log line is written.
            if (powerDistance > int.Parse(weaponString[0]) && powerDistance <= int.Parse(weaponString[1]))
            {
                PowerAddition = float.Parse(weaponString[2], CultureInfo.InvariantCulture);

                Debug.Log("增加的战斗力提成为================" + powerAddition);
                return;
            }



        }
        Debug.Log("增加的战斗力提成为================出错" + GameData.zhangID + " }}" + GameData.guanID);
    }

    void LoadHeroLevel()
    {

        string[] lineArray = MyTools.splitTxt(MyTools.loadTxt("HeroLevel"));

        // The second line of the HeroLevel text is read as the hero level, using invariant-culture
        // parsing.
        HeroLevel = float.Parse(lineArray[1], CultureInfo.InvariantCulture);

    }

    /// <summary>
    /// 读取掉落物品相关内容
    /// </summary>
    public void LoadGoodsDropFun()
    {

        string[] lineArray = MyTools.splitTxt(MyTools.loadTxt("ItemDrop"));


        for (int i = 1; i < lineArray.Length; i++)
        {

            // Each row holds a name, a comma-separated list of item ids and a drop probability,
            // separated by tabs. Header row 0 is skipped.
            string[] wordArray = lineArray[i].Split('\t');

            GoodsDrop wordInfo = new GoodsDrop();//创建掉落物品
            wordInfo.name = wordArray[0];

            string[] ids = wordArray[1].Split(',');//分割ID数组们

            wordInfo.idArray = new List<int>();//创建掉落物品ID数组容器
            for (int j = 0; j < ids.Length; j++)//装入容器
            {
                // A blank or non-numeric id makes int.Parse throw, which stops loading for all
                // later rows.
                wordInfo.idArray.Add(int.Parse(ids[j]));

            }

            wordInfo.probability = float.Parse(wordArray[2], CultureInfo.InvariantCulture);
            goodsDrop.Add(wordInfo);
        }
    }

    private void OnDisable()
    {
        // Only positive counts are reported, so a level with no kills leaves the achievements
        // untouched.
        if (everyLevelNum > 0)
        {

            GameData.setChengjiu(8, everyLevelNum, 0);//杀敌数量的索引
            Debug.Log("本关杀死敌人数量为" + everyLevelNum);
        }
        if (swordKillNum > 0)
        {

            GameData.setChengjiu(9, swordKillNum, 0);//用刀杀敌的数量
            Debug.Log("本关用刀杀死敌人数量" + swordKillNum);
        }
        Debug.Log("EvenyControl的成就增加执行了");
    }
}

/// <summary>
/// One row of the ItemDrop table: a name, the item ids it can drop, and a probability parsed with
/// the invariant culture.
/// </summary>
public class GoodsDrop
{
    public string name;
    public List<int> idArray;
    public float probability;
}
