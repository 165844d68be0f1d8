/// <summary>
/// Holds the settings for one run in static fields: mode and trial map, hero, knife and pet ids and
/// levels, chosen gun ids, one active GameRunBuff, gold, and hit and kill counters. Rest puts every
/// field back to its default (ids -1, counters 0, no buff) and is meant to run before the setters,
/// as testSettingGame does. The getters return the stored values as they are. setAddMoney applies
/// the gold buff, clamps the total and pushes it to GameHUD.
/// </summary>
public enum GameMode
{
    GameNormal,//普通模式
    GameCatchMonster,//捕捉怪物
    GameEditMap,//编辑地图
    GameTest,//面板里面的测试模式
    GameTryOnMap,//试玩地图
}


public class GameRunSetting
{
    //***********编辑地图使用meFun进入对应测试关卡*************
    private static GameMode mode = GameMode.GameNormal;
    /** 试用的地图id */
    private static int tryOnMapID = -1;
    /** 主角数据 */
    private static int playerID = -1;
    private static int playerLv = -1;
    /** 宠物数据 */
    private static int knifeID = -1;
    private static int knifeLv = -1;
    private static int petID = -1;
    private static int petLv = -1;
    private static int money = 0;

    private static GameRunBuff gameBuff = new GameRunBuff();

    /// <summary>
    /// Keeps the array passed to setPlayer as it is; it is null after Rest until setPlayer runs.
    /// </summary>
    private static int[] gunIDs;

    //是否显示联机
    private static bool isShowLJ = true;

    public static int[][] gunReadyData = { new int[] { 0, 0 }, new int[] { 0, 1 }, new int[] { 0, 2 }, new int[] { 0, 3 },
                                            new int[] { 0, 4 }, new int[] { 1, 0 }, new int[] { 1, 1 }, new int[] { 1, 2 }, new int[] { 2, 0 },

                                            new int[] { 3, 0 }, new int[] { 4, 0 }, new int[] { 1, 3 }, new int[] { 3, 1 }, new int[] { 1, 4 },
                                            new int[] { 3, 2 }, new int[] { 4, 1 }, new int[] { 4, 2 } };

    private static int playerHit = 0;
    private static int killEnemy = 0;

    //测试游戏配置
    public static void testSettingGame()
    {
        // Clearing first means no value from an earlier run, such as a pet or a buff, carries into
        // the test setup.
        Rest();

        setGameMode(GameMode.GameNormal);
        int[] gunData = { 0, 5 };
        setPlayer(0, 0, 0, 0, gunData);
    }

    /** 重置 */
    public static void Rest()
    {

        mode = GameMode.GameNormal;
        tryOnMapID = -1;
        isShowLJ = true;

        playerID = -1;
        playerLv = -1;
        knifeID = -1;
        knifeLv = -1;

        petID = -1;
        petLv = -1;

        money = 0;

        gunIDs = null;

        // Type -1 matches none of the buff types read elsewhere (0, 1 and 3), so no bonus applies.
        setGameBuff(-1, 0);

        playerHit = 0;
        killEnemy = 0;
    }

    /** 此方法在关卡里设置，因为涉及到解锁关卡 */
    public static void setGameMode(GameMode mode, int mapID = -1)
    {
        GameRunSetting.mode = mode;
        GameRunSetting.tryOnMapID = mapID;
    }

    public static void setIsShowLJ(bool isShow)
    {
        isShowLJ = isShow;
    }

    /** 此方法在关卡里设置，因为玩家真正进入游戏判定才用的算法，中间会有入口退出 */
    public static void setPlayer(int id, int lv, int kId, int kLv, int[] gunData)
    {
        GameRunSetting.playerID = id;
        GameRunSetting.playerLv = lv;
        GameRunSetting.knifeID = kId;
        GameRunSetting.knifeLv = kLv;
        GameRunSetting.gunIDs = gunData;
    }

    /** 此方法在关卡里设置*/
    public static void setpet(int id, int lv)
    {
        GameRunSetting.petID = id;
        GameRunSetting.petLv = lv;
    }

    /** 设置玩家游戏中的能力 */
    public static void setGameBuff(int type, int value)
    {
        gameBuff.type = type;
        gameBuff.value = value;
    }

    /** 1.战气强化2.刀剑能力强化3.金币翻倍 */
    public static GameRunBuff getGameBuff()
    {
        return gameBuff;
    }

    //*************************************************
    public static GameMode getGameMode()
    {
        return mode;
    }

    public static int getTryOnMapID()
    {
        return tryOnMapID;
    }

    public static int getPlayerID()
    {
        return playerID;
    }

    public static int getPlayerLv()
    {
        return playerLv;
    }

    public static int getKnifeID()
    {
        return knifeID;
    }

    public static int getKnifeLv()
    {
        return knifeLv;
    }

    public static int getPetID()
    {
        return petID;
    }

    public static int getPetLv()
    {
        return petLv;
    }
    public static int[] getGunIDs()
    {
        return gunIDs;
    }

    public static void setAddMoney(int add)
    {
        // With buff type 3 the bonus is value percent of the gain in integer math. For example,
        // add 50 with value 100 gives 100, and with value 30 gives 50 + 15 = 65. Negative amounts
        // are scaled the same way.
        if (gameBuff.type == 3)
        {//金币翻倍
            add += add * gameBuff.value / 100;
        }
        money += add;
        // The total is kept within 0..999999999. GameHUD receives the running total, not the
        // amount just added, so GameHUD.Instance must exist whenever gold changes.
        if (money < 0)
        {
            money = 0;
        }
        if (money > 999999999)
        {
            money = 999999999;
        }
        GameHUD.Instance.addGold(money);
    }
    public static int getMoney()
    {
        return money;
    }

    public static void setAddPlayerHit()
    {
        playerHit++;
    }

    public static int getPlayerHit()
    {
        return playerHit;
    }

    public static void setAddKillEnemy()
    {
        killEnemy++;
    }

    public static int getKillEnemy()
    {
        return killEnemy;
    }

    public static bool getIsShowLJ()
    {
        return isShowLJ;
    }
}
