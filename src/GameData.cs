/*
 * Holds the game's shared state in static fields and loads the tab-separated config tables into
 * static lists. The first GameData to wake registers itself as the singleton and runs initData,
 * which calls one loader per table through MyTools.loadTxt and MyTools.splitTxt. Every loader
 * skips the header row, then parses each row into a data object. setRenwu and setChengjiu advance
 * the GameBean progress entries against those loaded rows and call SaveData.save once whenever
 * something changed. The instance methods spawn the tips and texingTips prefabs as floating UI
 * text, under the transform that getParent finds or under one the caller passes in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Diagnostics;
using DG.Tweening;
using System.Globalization;

/// <summary>
/// The tables and settings are static, so every script reads them without a GameData reference. The
/// Instance property is needed only for the instance members: the prefab fields and the tip
/// methods.
/// </summary>
public class GameData : MonoBehaviour
{
	/// <summary>
	/// 加点类型
	/// </summary>
	public static string[] addType = new string[]{ "生命值","手雷伤害","机甲伤害加成","近战伤害加成","血包加成"};

	/// <summary>
	/// 是否有网络
	/// </summary>
	public static int netWorkState = 0;//0:不能网 1:可用wifi 2:可用流量

    /// <summary>
    /// 使用枪械ID
    /// </summary>
    public static int useGunID = 0;
	/// <summary>
	/// 研究枪械ID
	/// </summary>
	public static int studyGunID = -1;
    /// <summary>
    /// 手机内存
    /// </summary>
    public static long ram = 0;

	/// <summary>
	/// 当前玩家数据槽
	/// </summary>
	public static int currentSlot = 0;

	/// <summary>
	/// 章ID
	/// </summary>
	public static int zhangID;
	/// <summary>
	/// 关ID
	/// </summary>
	public static int guanID;
	/// <summary>
	/// 合作关卡ID
	/// </summary>
	public static int guanID_JY;
	/// <summary>
	/// 关卡类型
	/// </summary>
	public static int guanType;

	/// <summary>
	/// 英雄战斗力
	/// </summary>
	public static int power;

	/// <summary>
	/// 游戏音乐开关
	/// </summary>
	public static int yinyue=0;

	/// <summary>
	/// 游戏音效开关
	/// </summary>
	public static int yinxiao=0;

	/// <summary>
	/// 玩家金币
	/// </summary>
	public static int gold;
	/// <summary>
	/// 玩家钻石
	/// </summary>
	public static int diamond;
	/// <summary>
	/// 在线时间状态1
	/// </summary>
	public static int[] zaixian;
	/// <summary>
	/// 在线时间领取状态1
	/// </summary>
	public static int[] zaixianLingqu;

	/// <summary>
	/// 签到次数
	/// </summary>
	public static int qiandaoNum;
	/// <summary>
	/// 补签次数
	/// </summary>
	public static int buqianNum;
	public static string oneTime;
	/// <summary>
	/// 签到时间
	/// </summary>
	public static string qiandaoTime;
	/// <summary>
	/// 连续签到次数
	/// </summary>
	public static int lianxuqiandaoNum;
	/// <summary>
	/// 今日签到状态
	/// </summary>
	public static int jinriqiandao;

	/// <summary>
	/// 玩家装备 [近战ID,枪械ID,皮肤ID]
	/// </summary>
	public static int[] zhuangbei=new int[3]{0, -1, 0};

	/// <summary>
	/// 在线时间间隔
	/// </summary>
	public static int[] zaixianTime=new int[] { 5, 15, 30, 60, 90 };

	/// <summary>
	/// 新手引导进度
	/// </summary>
	public static int guideProgress = 0;//0:未引导 1:通关第一章 2:通关第二章 3:查看过商城 4:通关第三章 5:通关第一个任务 6:查看过偏电 7:通关第一个合作 8:通关第1-7关 9:新手引导结束 100:全引导完

	/// <summary>
	/// 新手礼包的购物状态
	/// </summary>
	public static int isBuyXinShouBox=0;//0.未购买 1.已购买

	/// <summary>
	/// 神秘奖励领取状态
	/// </summary>
	public static int shenmiIndex=-1;//-1.时间到 0.

	/// <summary>
	/// 复活价格
	/// </summary>
	public static int fuhuoPrice=200;

	/// <summary>
	/// 每次抽奖需要的钻石 
	/// </summary>
	public static int choujiangNum = 50;

	/// <summary>
	/// 战前道具价格
	/// </summary>
	public static int[] zhanqiandaoju=new int[4]{ 100, 500, 300 ,600 };

	/// <summary>
	/// 连续签到需要达到的天数
	/// </summary>
	public static int buqianNumMax = 7;

	/// <summary>
	/// 补签价格
	/// </summary>
	public static int buqianPrice = 20;

	/// <summary>
	/// 装备栏解锁价格
	/// </summary>
	public static int[] zhuangbeilanPrice= new int[2] { 500, 500 };

	/// <summary>
	/// 武器商店抽取价格1
	/// </summary>
	public static int liaojichouquPrice1 = 100;

	/// <summary>
	/// 武器商店抽取价格2
	/// </summary>
	public static int liaojichouquPrice2 = 888;

	/// <summary>
	/// 服务器时间
	/// </summary>
	public static string severTime="01/01/2016";

	/// <summary>
	/// 是否是新的一天
	/// </summary>
	public static bool isNewDay= false;

	/// <summary>
	/// 道具数组
	/// </summary>
	public static List<ItemData> itemData = new List<ItemData>();

	/// <summary>
	/// 在线奖励数组
	/// </summary>
	public static List<ZaixianjiangliData> zaixianjiangliData = new List<ZaixianjiangliData>();

	/// <summary>
	/// 任务数组
	/// </summary>
	public static List<RenwuData> renwuData = new List<RenwuData>();

	/// <summary>
	/// 成就数组
	/// </summary>
	public static List<ChengjiuData> chengjiuData = new List<ChengjiuData>();

	/// <summary>
	/// 金币数组
	/// </summary>
	public static List<GoldData> goldData = new List<GoldData>();

	/// <summary>
	/// 钻石数组
	/// </summary>
	public static List<DiamondData> diamondData = new List<DiamondData>();

	/// <summary>
	/// 关卡数组
	/// </summary>
	public static List<LevelData> levelData = new List<LevelData>();

	/// <summary>
	/// 皮肤数组
	/// </summary>
	public static List<PifuData> pifuData = new List<PifuData>();

	/// <summary>
	/// 近战数组
	/// </summary>
	public static List<JinzhanData> jinzhanData = new List<JinzhanData>();

	/// <summary>
	/// 枪械数组
	/// </summary>
	public static List<QiangxieData> qiangxieData = new List<QiangxieData>();

	/// <summary>
	/// 抽奖数组
	/// </summary>
	public static List<ChoujiangData> choujiangData = new List<ChoujiangData>();

	/// <summary>
	/// 神秘奖励数组
	/// </summary>
	public static List<ShenmijiangliData> shenmijiangliData = new List<ShenmijiangliData>();

	/// <summary>
	/// 签到数组
	/// </summary>
	public static List<QiandaoData> qiandaoData = new List<QiandaoData>();

	/// <summary>
	/// 连续签到数组
	/// </summary>
	public static List<LianxuqiandaoData> lianxuqiandaoData = new List<LianxuqiandaoData>();

	/// <summary>
	/// 战斗胜利抽奖数据
	/// </summary>
	public static List<Choujiang1Data> winChoujiang1Data = new List<Choujiang1Data>();//第一张
	/// <summary>
	/// Shares the Choujiang2Data type with winChoujiang3Data. loadWinChoujiang2 and
	/// loadWinChoujiang3 fill the two lists from tables with the same column layout.
	/// </summary>
	public static List<Choujiang2Data> winChoujiang2Data = new List<Choujiang2Data>();//2-4张
	public static List<Choujiang2Data> winChoujiang3Data = new List<Choujiang2Data>();//5-8张

	/// <summary>
	/// 封装已读邮件ID
	/// </summary>
	public static string oldMailIDs=string.Empty;

	/// <summary>
	/// 试穿的关卡ID
	/// </summary>
	public static int tryOnMapID = 0;

    /// <summary>
    /// 敌人HP数据
    /// </summary>
    public static List<int> enemyStyudyHpData = new List<int>();

	/// <summary>
	/// 英雄属性
	/// </summary>
	public static float heroLevelNum=1.5f;

    /// <summary>
    /// 保存关卡和Block数据
    /// </summary>
    public static IDictionary<string, int> mBlock = new Dictionary<string, int>();

	public static List<MailData> mails = new List<MailData>();

	public static List<string> noitce = new List<string>();

	public static string oldVer = "1.00.00.000";

	/// <summary>
	/// getColor returns opaque white only when this is exactly 1. Any other value gives the
	/// half-transparent grey.
	/// </summary>
	public static int kaiguan_1 = 1; //最新攻略开关

	public static int kaiguan_2; //引导开关

	/// <summary>
	/// openGold and openDiamond send the player to Libao when this equals 1. Any other value sends
	/// them to Shop.
	/// </summary>
	public static int kaiguan_3; //礼包隐藏开关

	public static int kaiguan_4; //商店隐藏开关

    public static int kaiguan_5; //武器隐藏开关

	public static int kaiguan_6; //签到隐藏开关

	public static int kaiguan_7; //神秘隐藏开关

	public static int kaiguan_8; //抽奖隐藏开关

	public static int kaiguan_9; //活动隐藏开关

	public static int kaiguan_10 = 0; //属性开关

	public static int kaiguan_11; //枪械改造开关

	public static int kaiguan_12 = 0; //联网开关

	public static int kaiguan_SDK_MM; //mmSDK开关

	public static int kaiguan_SDK_other_13 = 0; //充值代码开关

	public static int kaiguan_SDK_YD_14 = 0; //移动mmSDK开关

	public static int kaiguan_SDK_DX_15 = 0; //电信mmSDK开关

	public static int kaiguan_SDK_LT_16 = 0; //联通mmSDK开关

	public static int kaiguan_moni1_17 = 0; //模拟商店购买成功开关 （是否推送给后台购买单号）

	public static int kaiguan_moni2_18 = 0; //模拟充值API短信网关开关

	public static int kaiguan_yifu_19 = 0; //服装充值开关

	public static int kaiguan_qiangjinbi_20 = 0; //强制弹购金币充值界面开关

	/// <summary>
	/// 提示预制体
	/// </summary>
	public GameObject tips;
	/// <summary>
	/// The prefab that openTexingTips instantiates. Unlike the tips prefab, it does not destroy
	/// itself.
	/// </summary>
	public GameObject texingTips;

	/// <summary>
	/// 单例
	/// </summary>
	private static GameData _instance;
	/// <summary>
	/// 单例
	/// </summary>
	public static GameData Instance
	{
		// Returns the object that Awake registered. If no object has been registered yet, it
		// builds one with new. That object has not run Awake, so it loaded no tables and has no
		// prefab references assigned.
		get
		{
			if (_instance == null)
			{
				_instance = new GameData();
			}
			return _instance;
		}
	}

	public void Awake()
    {
        // A second GameData, for example in a scene loaded later, removes its whole GameObject at
        // once and returns before initData. Without this check the tables would be appended to the
        // static lists a second time, and mBlock.Add would meet keys it already holds.
        if (_instance != null)
        {
            DestroyImmediate(this.gameObject);
            return;
        }
		// _instance is set before initData, so Instance already returns this object while the
		// tables load.
		_instance = this;
		initData ();
		UnityEngine.Debug.Log ("GameData-->Start");
	}


	// Use this for initialization
	public void Start ()
	{
		
	}

	/// <summary>
	/// 初始化数组
	/// </summary>
	void initData(){
		// Both arrays start all zero with length 5, matching the five entries of zaixianTime.
		zaixian = new int[5];
		zaixianLingqu = new int[5];
		// The loaders run in this order, one after another. If a cell fails to parse, the
		// exception leaves Awake and none of the loaders after it run. A bad Level row, for
		// example, would leave the Jinzhan, Qiangxie and later tables empty.
		loadItem ("Item");
		loadZaixianjiangli ("Zaixianjiangli");
		loadRenwu ("Renwu");
		loadChengjiu ("Chengjiu");
		loadGold ("Gold");
		loadDiamond ("Diamond");
		loadLevel ("Level");
		loadJinzhan ("Jinzhan");
		loadQiangxie ("Qiangxie");
		loadPifu ("Pifu");
		loadChoujiang ("Choujiang");
		loadShenmijiangli ("Shenmijiangli");
		loadQiandao ("Qiandao");
		loadLianxuqiandao ("Lianxuqiandao");
		loadWinChoujiang1 ("WinChoujiang1");
		loadWinChoujiang2 ("WinChoujiang2");
		loadWinChoujiang3 ("WinChoujiang3");
		loadTeshuData ("HeroLevel");
        loadScenesBlockData("Block");//读取关卡Block数据
        loadEnemyStudyData("enemyStudyHp");
    }

    /// <summary>
    /// 读取道具数据
    /// </summary>
    /// <param name="txt"></param>
    void loadItem(string txt){
		// loadTxt returns the whole table named by txt, and splitTxt breaks it into rows. Row 0 is
		// the header, so the loop starts at 1.
		string text=MyTools.loadTxt (txt);
		string[] lines = MyTools.splitTxt (text);
		for (int line = 1; line < lines.Length; line++) {
			//txt配置表里第b行
			ItemData t = new ItemData ();
			// Trim removes leading and trailing tabs too. A row whose first or last cell is empty
			// therefore loses that cell, and the columns shift or run short. Splitting on the
			// single tab character gives one string per column.
			string[] content = lines [line].Trim ().Split ("\t"[0]);	
            //content[0]是第c列,content[1]是第d列

            //-----------------------------------------------------
            t.name = content[0];//str
            t.info = content[1];//str
            // int.Parse uses the device's current culture and throws on a blank or non-numeric
            // cell. A row with fewer than six columns throws IndexOutOfRangeException.
            t.type = int.Parse (content[2]);//int
			t.id=int.Parse (content[3]);//int
			t.useType = int.Parse (content[4]);//int
			t.useNum = int.Parse (content[5]);//int
			//-----------------------------------------------------

			itemData.Add (t);
		}
		UnityEngine.Debug.Log("道具长度============="+itemData.Count);
	}


	/// <summary>
	/// 读取在线奖励数据
	/// </summary>
	/// <param name="txt"></param>
	void loadZaixianjiangli(string txt){
		string text=MyTools.loadTxt (txt);
		string[] lines = MyTools.splitTxt (text);
		for (int line = 1; line < lines.Length; line++) {
			//txt配置表里第b行
			ZaixianjiangliData t = new ZaixianjiangliData ();
			string[] content = lines [line].Trim ().Split ("\t"[0]);	
			//content[0]是第c列,content[1]是第d列

			//-----------------------------------------------------
			t.name = content[0];//str
			// Columns map by position: 0 is name, 1 is type, 2 is jilv and 3 is num. A row needs
			// at least four tab-separated cells.
			t.type = int.Parse (content[1]);//int
			t.jilv=int.Parse (content[2]);//int
			t.num = int.Parse (content[3]);//int
			//-----------------------------------------------------

			zaixianjiangliData.Add (t);
		}
		UnityEngine.Debug.Log("在线奖励长度============="+zaixianjiangliData.Count);
	}

	/// <summary>
	/// 读取任务数据
	/// </summary>
	/// <param name="txt"></param>
	void loadRenwu(string txt){
		string text=MyTools.loadTxt (txt);
		string[] lines = MyTools.splitTxt (text);
		for (int line = 1; line < lines.Length; line++) {
			//txt配置表里第b行
			RenwuData t = new RenwuData ();
			string[] content = lines [line].Trim ().Split ("\t"[0]);	
			//content[0]是第c列,content[1]是第d列

			//-----------------------------------------------------
			t.name = content[0];//str
			t.info = content[1];//str
			// Task rows have eight columns. The type read here is the value setRenwu matches
			// against, and xuqiu is the cap that setRenwu clamps progress to.
			t.type = int.Parse (content[2]);//int
			t.id=int.Parse (content[3]);//int
			t.xuqiu = int.Parse (content[4]);//int
			t.jiangliType = int.Parse (content[5]);//int
			t.jiangliID = int.Parse (content[6]);//int
			t.jiangliNum = int.Parse (content[7]);//int
			//-----------------------------------------------------

			renwuData.Add (t);
		}
		UnityEngine.Debug.Log("任务长度============="+renwuData.Count);
	}

	/// <summary>
	/// 读取成就数据
	/// </summary>
	/// <param name="txt"></param>
	void loadChengjiu(string txt){
		string text=MyTools.loadTxt (txt);
		string[] lines = MyTools.splitTxt (text);
		for (int line = 1; line < lines.Length; line++) {
			//txt配置表里第b行
			ChengjiuData t = new ChengjiuData ();
			string[] content = lines [line].Trim ().Split ("\t"[0]);	
			//content[0]是第c列,content[1]是第d列

			//-----------------------------------------------------
			t.name = content[0];//str
			t.info = content[1];//str
			t.type = int.Parse (content[2]);//int
			t.id=int.Parse (content[3]);//int
			// InvariantCulture makes the decimal separator always '.', whatever the device locale.
			// Without it, "1.5" would fail to parse or misread on a locale that uses ','. The
			// other float columns in this class are parsed the same way.
			t.xuqiu = float.Parse (content[4], CultureInfo.InvariantCulture);//float
			t.jiangliType = int.Parse (content[5]);//int
			t.jiangliID = int.Parse (content[6]);//int
			t.jiangliNum = int.Parse (content[7]);//int
			//-----------------------------------------------------

			chengjiuData.Add (t);
		}
		UnityEngine.Debug.Log("成就长度============="+chengjiuData.Count);
	}

	/// <summary>
	/// 读取金币商店表
	/// </summary>
	/// <param name="txt"></param>
	void loadGold(string txt){
		string text=MyTools.loadTxt (txt);
		string[] lines = MyTools.splitTxt (text);
		for (int line = 1; line < lines.Length; line++) {
			//txt配置表里第b行

			GoldData t = new GoldData ();
			string[] content = lines [line].Trim ().Split ("\t"[0]);	
			//content[0]是第c列,content[1]是第d列

			//-----------------------------------------------------
			t.num = int.Parse (content[0]);//int
			t.price = int.Parse (content[1]);//int
			t.tuijian = int.Parse (content[2]);//int
			t.info = content[3];//str
			//-----------------------------------------------------

			goldData.Add (t);
		}
		UnityEngine.Debug.Log("金币商城长度============="+goldData.Count);
	}
	/// <summary>
	/// 读取钻石商店表
	/// </summary>
	/// <param name="txt"></param>
	void loadDiamond(string txt){
		string text=MyTools.loadTxt (txt);
		string[] lines = MyTools.splitTxt (text);
		for (int line = 1; line < lines.Length; line++) {
			//txt配置表里第b行

			DiamondData t = new DiamondData ();
			string[] content = lines [line].Trim ().Split ("\t"[0]);	
			//content[0]是第c列,content[1]是第d列

			//-----------------------------------------------------
			t.num = int.Parse (content[0]);//int
			t.price = int.Parse (content[1]);//int
			t.tuijian = int.Parse (content[2]);//int
			t.info = content[3];//str
			//-----------------------------------------------------

			diamondData.Add (t);
		}
		UnityEngine.Debug.Log("钻石商城长度============="+diamondData.Count);
	}

	/// <summary>
	/// 读取关卡数据
	/// </summary>
	/// <param name="txt"></param>
	void loadLevel(string txt){
		string text=MyTools.loadTxt (txt);
		string[] lines = MyTools.splitTxt (text);
		for (int line = 1; line < lines.Length; line++) {
			//txt配置表里第b行

			LevelData t = new LevelData ();
			string[] content = lines [line].Trim ().Split ("\t"[0]);	
			//content[0]是第c列,content[1]是第d列

			//-----------------------------------------------------
			t.name = content[0];//str
			t.info = content[1];//str
			// Level rows need seven columns, the last five numeric.
			t.type = int.Parse (content[2]);//int
			t.power = int.Parse (content[3]);//int
			t.zhang = int.Parse (content[4]);//int
			t.jie = int.Parse (content[5]);//int
			t.mubiao = int.Parse (content[6]);//int
			//-----------------------------------------------------

			levelData.Add (t);
		}
		System.Random ran=new System.Random();
		UnityEngine.Debug.Log("关卡长度============="+levelData.Count);
	}
	/// <summary>
	/// 读取近战数据
	/// </summary>
	/// <param name="txt"></param>
	void loadJinzhan(string txt){
		string text=MyTools.loadTxt (txt);
		string[] lines = MyTools.splitTxt (text);
		for (int line = 1; line < lines.Length; line++) {
			//txt配置表里第b行

			JinzhanData t = new JinzhanData ();
			string[] content = lines [line].Trim ().Split ("\t"[0]);	
			//content[0]是第c列,content[1]是第d列

			//-----------------------------------------------------
			t.name = content[0];//str
			t.info = content[1];//str
			t.pinzhi = int.Parse (content[2]);//int
			// A list cell holds comma-separated integers, and the array is sized by how many
			// pieces the split gives. For example, "10,20,30" becomes {10, 20, 30}. A trailing
			// comma leaves an empty piece, and int.Parse throws on it.
			string[] t1 = content[3].Trim ().Split (","[0]);//数组string
			t.att = new int[t1.Length];//数组声明
			for(int i=0;i<t1.Length;i++){
				t.att[i] = int.Parse (t1[i]);//int
			}
			// Melee rows store texing as an integer, while gun rows keep it as text.
			t.texing = int.Parse (content[4]);//int
			t1 = content[5].Trim ().Split (","[0]);//数组string
			t.upPrice = new int[t1.Length];//数组声明
			for(int i=0;i<t1.Length;i++){
				t.upPrice[i] = int.Parse (t1[i]);//int
			}
			t.buyType = int.Parse (content[6]);//int
			t.buyPrice = int.Parse (content[7]);//int
			t.crit = int.Parse (content[8]);//int
			t.upPriceType = int.Parse (content[9]);//int
			// Melee rows need eleven columns. Columns 3, 5 and 10 are comma lists, and the rest
			// are single values.
			t1 = content[10].Trim ().Split (","[0]);//数组string
			t.power = new int[t1.Length];//数组声明
			for(int i=0;i<t1.Length;i++){
				t.power[i] = int.Parse (t1[i]);//int
			}
			//-----------------------------------------------------

			jinzhanData.Add (t);
		}
		UnityEngine.Debug.Log("近战武器长度============="+jinzhanData.Count);
	}
	/// <summary>
	/// 读取枪械数据
	/// </summary>
	/// <param name="txt"></param>
	void loadQiangxie(string txt){
		string text=MyTools.loadTxt (txt);
		string[] lines = MyTools.splitTxt (text);
		for (int line = 1; line < lines.Length; line++) {
			//txt配置表里第b行

			QiangxieData t = new QiangxieData ();
			string[] content = lines [line].Trim ().Split ("\t"[0]);	
			//content[0]是第c列,content[1]是第d列

			//-----------------------------------------------------
			t.name = content[0];//str
			t.info = content[1];//str
			t.pinzhi = int.Parse (content[2]);//int
			string[] t1 = content[3].Trim ().Split (","[0]);//数组string
			t.att = new int[t1.Length];//数组声明
			for(int i=0;i<t1.Length;i++){
				t.att[i] = int.Parse (t1[i]);//int
			}
			// Kept as the raw string, so no parsing can fail on this column.
			t.texing = content[4];//str
			t1 = content[5].Trim ().Split (","[0]);//数组string
			t.upPrice = new int[t1.Length];//数组声明
			for(int i=0;i<t1.Length;i++){
				t.upPrice[i] = int.Parse (t1[i]);//int
			}
			// Parsed with InvariantCulture, like the other floats, so '.' is the decimal point.
			t.shesu = float.Parse (content[6], CultureInfo.InvariantCulture);//float
			t.buyType = int.Parse (content[7]);//int
			t.buyPrice = int.Parse (content[8]);//int
			t.crit = int.Parse (content[9]);//int
			t.upPriceType = int.Parse (content[10]);//int
			t1 = content[11].Trim ().Split (","[0]);//数组string
			t.power = new int[t1.Length];//数组声明
			for(int i=0;i<t1.Length;i++){
				t.power[i] = int.Parse (t1[i]);//int
			}
			// Gun rows need thirteen columns. Columns 3, 5, 11 and 12 are comma lists.
			t1 = content[12].Trim ().Split (","[0]);//数组string
			t.zidanMax = new int[t1.Length];//数组声明
			for(int i=0;i<t1.Length;i++){
				t.zidanMax[i] = int.Parse (t1[i]);//int
			}
			//-----------------------------------------------------

			qiangxieData.Add (t);
		}
		UnityEngine.Debug.Log("枪械长度============="+qiangxieData.Count);
	}

	/// <summary>
	/// 读取皮肤数据 
	/// </summary>
	/// <param name="txt"></param>
	void loadPifu(string txt){
		string text=MyTools.loadTxt (txt);
		string[] lines = MyTools.splitTxt (text);
		for (int line = 1; line < lines.Length; line++) {
			//txt配置表里第b行

			PifuData t = new PifuData ();
			string[] content = lines [line].Trim ().Split ("\t"[0]);	
			//content[0]是第c列,content[1]是第d列

			//-----------------------------------------------------
			t.name = content[0];//str
			t.info = content[1];//str
			t.pinzhi = int.Parse (content[2]);//int
			string[] t1 = content[3].Trim ().Split (","[0]);//数组string
			// One entry per comma piece of column 3.
			t.addType = new int[t1.Length];//数组声明
			for (int i = 0; i < t1.Length; i++)
			{
				t.addType[i] = int.Parse (t1[i]);//int
			}
			// Column 4 is a two-level list: '~' separates groups and ',' separates the numbers
			// inside a group. Each group fills one row of addNum. The row width is fixed at 6, so
			// a group with more than six numbers throws IndexOutOfRangeException, and a shorter
			// group leaves its remaining slots at 0. For example, "1,2~3,4,5" gives row 0 =
			// {1,2,0,0,0,0} and row 1 = {3,4,5,0,0,0}.
			t1 = content[4].Trim ().Split ("~"[0]);//数组string
			t.addNum = new int[t1.Length, 6];//数组声明
			for (int i = 0; i < t1.Length; i++)
			{
				string[] t2 = t1[i].Trim ().Split (","[0]);//数组string
				for (int j = 0; j < t2.Length; j++)
				{
					t.addNum[i, j] = int.Parse (t2[j]);//int
				}
			}
			t1 = content[5].Trim ().Split (","[0]);//数组string
			t.upPrice = new int[t1.Length];//数组声明
			for(int i=0;i<t1.Length;i++){
				t.upPrice[i] = int.Parse (t1[i]);//int
			}
			t.buyType = int.Parse (content[6]);//int
			t.buyPrice = int.Parse (content[7]);//int
			t.upPriceType = int.Parse (content[8]);//int
			// Skin rows need ten columns.
			t1 = content[9].Trim ().Split (","[0]);//数组string
			t.power = new int[t1.Length];//数组声明
			for(int i=0;i<t1.Length;i++){
				t.power[i] = int.Parse (t1[i]);//int
			}
			//-----------------------------------------------------

			pifuData.Add (t);
		}
		UnityEngine.Debug.Log("皮肤长度============="+pifuData.Count);
	}

	/// <summary>
	/// 读取抽奖数据
	/// </summary>
	/// <param name="txt"></param>
	void loadChoujiang(string txt){
		string text=MyTools.loadTxt (txt);
		string[] lines = MyTools.splitTxt (text);
		for (int line = 1; line < lines.Length; line++) {
			//txt配置表里第b行
			ChoujiangData t = new ChoujiangData ();
			string[] content = lines [line].Trim ().Split ("\t"[0]);	
			//content[0]是第c列,content[1]是第d列

			//-----------------------------------------------------
			t.type = int.Parse (content[0]);//int
			t.id = int.Parse (content[1]);//int
			t.num =int.Parse (content[2]);//int
			t.jilv = int.Parse (content[3]);//int
			//-----------------------------------------------------

			choujiangData.Add (t);
		}
		UnityEngine.Debug.Log("抽奖长度============="+choujiangData.Count);
	}

	/// <summary>
	/// 读取神秘奖励数据
	/// </summary>
	/// <param name="txt"></param>
	void loadShenmijiangli(string txt){
		string text=MyTools.loadTxt (txt);
		string[] lines = MyTools.splitTxt (text);
		for (int line = 1; line < lines.Length; line++) {
			//txt配置表里第b行

			ShenmijiangliData t = new ShenmijiangliData ();
			string[] content = lines [line].Trim ().Split ("\t"[0]);	
			//content[0]是第c列,content[1]是第d列

			//-----------------------------------------------------
			t.type = int.Parse (content[0]);//int
			t.id = int.Parse (content[1]);//int
			t.info =content[2];//str
			t.num = int.Parse (content[3]);//int
			//-----------------------------------------------------

			shenmijiangliData.Add (t);
		}
		UnityEngine.Debug.Log("神秘奖励长度============="+shenmijiangliData.Count);
	}

	/// <summary>
	/// 读取签到数据
	/// </summary>
	/// <param name="txt"></param>
	void loadQiandao(string txt){
		string text=MyTools.loadTxt (txt);
		string[] lines = MyTools.splitTxt (text);
		for (int line = 1; line < lines.Length; line++) {
			//txt配置表里第b行
			QiandaoData t = new QiandaoData ();
			string[] content = lines [line].Trim ().Split ("\t"[0]);	
			//content[0]是第c列,content[1]是第d列

			//-----------------------------------------------------
			t.type = int.Parse (content[0]);//int
			t.num = int.Parse (content[1]);//int
			//-----------------------------------------------------

			qiandaoData.Add (t);
		}
		UnityEngine.Debug.Log("签到长度============="+qiandaoData.Count);
	}

	/// <summary>
	/// 读取连续签到数据
	/// </summary>
	/// <param name="txt"></param>
	void loadLianxuqiandao(string txt){
		string text=MyTools.loadTxt (txt);
		string[] lines = MyTools.splitTxt (text);
		for (int line = 1; line < lines.Length; line++) {
			//txt配置表里第b行
			LianxuqiandaoData t = new LianxuqiandaoData ();
			string[] content = lines [line].Trim ().Split ("\t"[0]);	
			//content[0]是第c列,content[1]是第d列

			//-----------------------------------------------------
			t.type = int.Parse (content[0]);//int
			t.num = int.Parse (content[1]);//int
			//-----------------------------------------------------

			lianxuqiandaoData.Add (t);
		}
		UnityEngine.Debug.Log("连续签到长度============="+lianxuqiandaoData.Count);
	}

	/// <summary>
	/// Reads a table whose columns come in four pairs. The single IDs sit in even columns 0, 2, 4
	/// and 6. The comma lists sit in the odd column right after each ID: 1, 3, 5 and 7.
	/// </summary>
	void loadWinChoujiang1(string txt){
		string text=MyTools.loadTxt (txt);
		string[] lines = MyTools.splitTxt (text);
		for (int line = 1; line < lines.Length; line++) {
			//txt配置表里第b行
			Choujiang1Data t = new Choujiang1Data ();
			string[] content = lines [line].Trim ().Split ("\t"[0]);	
			//content[0]是第c列,content[1]是第d列

			//-----------------------------------------------------
			t.zhang1ID = int.Parse (content[0]);//int
			t.zhang2ID = int.Parse (content[2]);//int
			t.zhang3ID = int.Parse (content[4]);//int
			t.zhang4ID = int.Parse (content[6]);//int
			string[] t1 = content[1].Trim ().Split (","[0]);//数组string
            t.zhang1Num = new int[t1.Length];//数组声明
			for(int i=0;i<t1.Length;i++){
				t.zhang1Num[i] = int.Parse (t1[i]);//int
			}
			t1 = content[3].Trim ().Split (","[0]);//数组string
			t.zhang2Num = new int[t1.Length];//数组声明
			for(int i=0;i<t1.Length;i++){
				t.zhang2Num[i] = int.Parse (t1[i]);//int
			}
			t1 = content[5].Trim ().Split (","[0]);//数组string
			t.zhang3Num = new int[t1.Length];//数组声明
			for(int i=0;i<t1.Length;i++){
				t.zhang3Num[i] = int.Parse (t1[i]);//int
			}
			t1 = content[7].Trim ().Split (","[0]);//数组string
			t.zhang4Num = new int[t1.Length];//数组声明
			for(int i=0;i<t1.Length;i++){
				t.zhang4Num[i] = int.Parse (t1[i]);//int
			}
			//-----------------------------------------------------

			winChoujiang1Data.Add (t);
		}
		UnityEngine.Debug.Log("战斗胜利抽奖数据1============="+winChoujiang1Data.Count);
	}
	/// <summary>
	/// Each row is id, pinzhi and jiazhi, appended to winChoujiang2Data.
	/// </summary>
	void loadWinChoujiang2(string txt){
		string text=MyTools.loadTxt (txt);
		string[] lines = MyTools.splitTxt (text);
		for (int line = 1; line < lines.Length; line++) {
			//txt配置表里第b行
			Choujiang2Data t = new Choujiang2Data ();
			string[] content = lines [line].Trim ().Split ("\t"[0]);	
			//content[0]是第c列,content[1]是第d列

			//-----------------------------------------------------
			t.id = int.Parse (content[0]);//int
			t.pinzhi = int.Parse (content[1]);//int
			t.jiazhi = int.Parse (content[2]);//int
			//-----------------------------------------------------

			winChoujiang2Data.Add (t);
		}
		UnityEngine.Debug.Log("战斗胜利抽奖数据2============="+winChoujiang2Data.Count);
	}
	/// <summary>
	/// Same parsing as loadWinChoujiang2, but the rows go into winChoujiang3Data.
	/// </summary>
	void loadWinChoujiang3(string txt){
		string text=MyTools.loadTxt (txt);
		string[] lines = MyTools.splitTxt (text);
		for (int line = 1; line < lines.Length; line++) {
			//txt配置表里第b行
			Choujiang2Data t = new Choujiang2Data ();
			string[] content = lines [line].Trim ().Split ("\t"[0]);	
			//content[0]是第c列,content[1]是第d列

			//-----------------------------------------------------
			t.id = int.Parse (content[0]);//int
			t.pinzhi = int.Parse (content[1]);//int
			t.jiazhi = int.Parse (content[2]);//int
			//-----------------------------------------------------
			winChoujiang3Data.Add (t);
		}
		UnityEngine.Debug.Log("战斗胜利抽奖数据3============="+winChoujiang3Data.Count);
	}

	/// <summary>
	/// Each data row overwrites heroLevelNum with its column 1, so the last row wins and column 0
	/// is ignored. A table with only a header leaves the default of 1.5.
	/// </summary>
	void loadTeshuData(string txt){
		string text=MyTools.loadTxt (txt);
		string[] lines = MyTools.splitTxt (text);
		for (int line = 1; line < lines.Length; line++) {
			//txt配置表里第b行
			string[] content = lines [line].Trim ().Split ("\t"[0]);	
			//content[0]是第c列,content[1]是第d列

			//-----------------------------------------------------
			heroLevelNum = float.Parse (content[1], CultureInfo.InvariantCulture);//float
			//-----------------------------------------------------
		}
	}

    /// <summary>
    /// 读取关卡BlockCount
    /// </summary>
    /// <param name="txt"></param>
    void loadScenesBlockData(string txt)
    {
        // This is the only loader that clears its target first. Even so, Dictionary.Add throws
        // ArgumentException if the table itself repeats a key in column 0.
        mBlock.Clear();
        string text = MyTools.loadTxt(txt);
        string[] lines = MyTools.splitTxt(text);
        for (int line = 1; line < lines.Length; line++) {
			//txt配置表里第b行
			string[] content = lines [line].Split ("\t"[0]);	
			//content[0]是第c列,content[1]是第d列

			//-----------------------------------------------------
			mBlock.Add(content[0], int.Parse(content[1]));//int
		}
    }
    /// <summary>
    /// 读取敌人教学HP数据
    /// </summary>
    /// <param name="txt"></param>
    void loadEnemyStudyData(string txt){
		string text=MyTools.loadTxt (txt);
		string[] lines = MyTools.splitTxt (text);
		for (int line = 1; line < lines.Length; line++) {
			//txt配置表里第b行
			string[] content = lines [line].Trim ().Split ("\t"[0]);	
			//content[0]是第c列,content[1]是第d列
			
			//-----------------------------------------------------
			int t = int.Parse (content[1]);//int
			//-----------------------------------------------------
			enemyStyudyHpData.Add (t);
		}
		UnityEngine.Debug.Log("敌人教学HP数据============="+enemyStyudyHpData.Count);
	}
	/// <summary>
	/// 任务奖励
	/// </summary>
	/// <param name="type"></param>
	/// <param name="num"></param>
	public static void setRenwu(int type,int num){
		int save =0;
		for(int i=0;i<GameBean.renwuBean.Count;i++){
			if(renwuData[GameBean.renwuBean[i].index].type==type
				&&GameBean.renwuBean[i].lingqu==0
				&&GameBean.renwuBean[i].jindu < renwuData[GameBean.renwuBean[i].index].xuqiu){
				// Several entries can match the same type, and each of them gets num in this same
				// call.
				GameBean.renwuBean[i].jindu = GameBean.renwuBean[i].jindu + num;
				if(GameBean.renwuBean[i].jindu>= renwuData[GameBean.renwuBean[i].index].xuqiu){
					GameBean.renwuBean[i].jindu = renwuData[GameBean.renwuBean[i].index].xuqiu;
				}
				// The UI refresh runs only while LobbyHUDControl exists. During a battle the value
				// changes silently and shows the next time the lobby reads it.
				if(LobbyHUDControl.Instance!=null){//大厅脚本存在
					renwuScript.Instance.setRenwuJindu(i);
				}
				// save only needs to become non-zero. A later entry can set it back from 2 to 1
				// without changing the single save at the end.
				save=1;
				if(GameBean.renwuBean[i].jindu>= renwuData[GameBean.renwuBean[i].index].xuqiu){
					save=2;
					if(LobbyHUDControl.Instance!=null){//大厅脚本存在
						LobbyHUDControl.Instance.setHongdian(false);
					}
				}
			}
		}
		// Saves once per call, after the whole loop, and not at all when no entry matched.
		if(save>0){
			SaveData.save();
		}
	}

	/// <summary>
	/// 成就奖励
	/// </summary>
	/// <param name="type"></param>
	/// <param name="num"></param>
	public static void setChengjiu(int type, int num, int zhangID = 0){
		int save =0;
		switch(type)
		{
		case 0://第一章
			{
				for(int i=0;i<GameBean.chengjiuBean.Count;i++){
					// Type 0 advances only the entry whose position equals zhangID. With the
					// default zhangID of 0, that is entry 0.
					if(chengjiuData[i].type==type
						&&GameBean.chengjiuBean[i].lingqu==0
						&&GameBean.chengjiuBean[i].jindu < chengjiuData[i].xuqiu
						&&i==zhangID){
						GameBean.chengjiuBean[i].jindu = GameBean.chengjiuBean[i].jindu + num;
						save=1;
						if(GameBean.chengjiuBean[i].jindu>= chengjiuData[i].xuqiu){
							GameBean.chengjiuBean[i].jindu = chengjiuData[i].xuqiu;
							save=2;
							if(LobbyHUDControl.Instance!=null){//大厅脚本存在
								LobbyHUDControl.Instance.setHongdian(false);
							}
						}
					}
				}
			}
			// The type 0 and type 1 branches never call chengjiuScript.setChengjiuJindu. Only the
			// default branch refreshes the list UI.
			break;
		case 1://第二章
			{
				for(int i=0;i<GameBean.chengjiuBean.Count;i++){
					// Type 1 entries start at position 4, so zhangID 2 selects entry 6.
					if(chengjiuData[i].type==type
						&&GameBean.chengjiuBean[i].lingqu==0
						&&GameBean.chengjiuBean[i].jindu < chengjiuData[i].xuqiu
						&&i-4==zhangID){
						GameBean.chengjiuBean[i].jindu = GameBean.chengjiuBean[i].jindu + num;
						save=1;
						if(GameBean.chengjiuBean[i].jindu>= chengjiuData[i].xuqiu){
							GameBean.chengjiuBean[i].jindu = chengjiuData[i].xuqiu;
							save=2;
							if(LobbyHUDControl.Instance!=null){//大厅脚本存在
								LobbyHUDControl.Instance.setHongdian(false);
							}
						}
					}
				}
			}
			break;
		default:
			{
				// Any other type advances every matching entry, whatever zhangID is.
				for(int i=0;i<GameBean.chengjiuBean.Count;i++){
					if(chengjiuData[i].type==type
						&&GameBean.chengjiuBean[i].lingqu==0
						&&GameBean.chengjiuBean[i].jindu < chengjiuData[i].xuqiu){
						GameBean.chengjiuBean[i].jindu = GameBean.chengjiuBean[i].jindu + num;
						// Clamps like setRenwu. With xuqiu 3, jindu 2 and num 4, jindu becomes 3.
						if(GameBean.chengjiuBean[i].jindu>= chengjiuData[i].xuqiu){
							GameBean.chengjiuBean[i].jindu = chengjiuData[i].xuqiu;
						}
						if(LobbyHUDControl.Instance!=null){//大厅脚本存在
							chengjiuScript.Instance.setChengjiuJindu(i);
						}
						save=1;
						if(GameBean.chengjiuBean[i].jindu>= chengjiuData[i].xuqiu){
							save=2;
							if(LobbyHUDControl.Instance!=null){//大厅脚本存在
								LobbyHUDControl.Instance.setHongdian(false);
							}
						}
					}
				}
			}
			break;
		}
		// Saves once when at least one entry changed.
		if(save>0){
			SaveData.save();
		}
	}

	/// <summary>
	/// 打开金币商店
	/// </summary>
	public static void openGold(){
		// Index 0 selects the gold page in both Libao and Shop, and openDiamond passes 1 for
		// diamonds.
		if (kaiguan_3 == 1) {
			Libao.Instance.openLibao (0);
		} else {
			Shop.Instance.openShop (0);
		}
	}
	/// <summary>
	/// 打开钻石商店
	/// </summary>
	public static void openDiamond(){
		if (kaiguan_3 == 1) {
			Libao.Instance.openLibao (1);
		} else {
			Shop.Instance.openShop (1);
		}
	}

	/// <summary>
	/// Spawns a floating message under the active HUD parent. It starts 100 units up, rises to
	/// anchored Y 300 over 1.5 seconds with an InExpo ease, and is destroyed after 2 seconds, once
	/// the tween has finished. If getParent finds no HUD, the tip lands at the scene root.
	/// </summary>
	public void openTips(string str){
		GameObject texing = Instantiate(tips,Vector3.zero,Quaternion.identity) as GameObject;
		texing.transform.parent = getParent ();
		// Re-parenting through transform.parent keeps the world scale, which changes the local
		// scale. Resetting it to 1 makes the tip match the canvas.
		texing.transform.localScale = new Vector3 (1, 1, 1);
		texing.GetComponent<RectTransform>().localPosition=new Vector3(0, 100, 0);
		texing.GetComponent<RectTransform>().DOAnchorPosY(300, 1.5f).SetEase(Ease.InExpo);
		// The prefab must have a Text component on its first child. Otherwise GetComponent returns
		// null and setting text throws.
		texing.transform.GetChild(0).GetComponent<Text>().text=str;
		Destroy (texing,2);
	}

	/// <summary>
	/// Same as openTips, but under the transform the caller passes in instead of the one getParent
	/// finds.
	/// </summary>
	public void openTips1(Transform parent1,string str){
		GameObject texing = Instantiate(tips,Vector3.zero,Quaternion.identity) as GameObject;
		texing.transform.parent = parent1;
		texing.transform.localScale = new Vector3 (1, 1, 1);
		texing.GetComponent<RectTransform>().localPosition=new Vector3(0, 100, 0);
		texing.GetComponent<RectTransform>().DOAnchorPosY(300, 1.5f).SetEase(Ease.InExpo);
		texing.transform.GetChild(0).GetComponent<Text>().text=str;
		Destroy (texing,2);
	}
	/// <summary>
	/// Holds only the latest texingTips instance. Each openTexingTips call replaces the reference,
	/// so closeTexingTips removes only the most recent one.
	/// </summary>
	GameObject texingObj ;

	/// <summary>
	/// Places the prefab 40 units above the parent's origin, with no tween and no timed destroy. It
	/// stays until closeTexingTips is called.
	/// </summary>
	public void openTexingTips(Transform parent,string str){
		texingObj = Instantiate (texingTips, Vector3.zero, Quaternion.identity) as GameObject;
		texingObj.transform.parent = parent;
		texingObj.transform.localScale = new Vector3 (1, 1, 1);
		texingObj.GetComponent<RectTransform>().localPosition =new Vector3 (0, 40, 0);
		texingObj.transform.GetChild(0).GetComponent<Text>().text=str;
	}

	public void closeTexingTips(){
		Destroy(texingObj);
	}
	
	/// <summary>
	/// 设置背景音乐开关
	/// </summary>
	/// <param name="obg"></param>
	public static void setYinyue(Toggle obg){
		// The click sound plays before the flag changes, on both branches.
		Music.Instance().playSound("UIButton");
		// Turning music on resumes the track stored in Music.musicID. Turning it off pauses the
		// music, and yinyue is then set to 0.
		if (obg.isOn) {
			yinyue = 1;
			Music.Instance ().playMusic(Music.musicID);
		} else {
			Music.Instance().PauseMusic();
			yinyue = 0;
		}
		// Every toggle writes the save right away.
		SaveData.save ();
	}

	/// <summary>
	/// 设置游戏音效开关
	/// </summary>
	/// <param name="obg"></param>
	public static void setYinxiao(Toggle obg){
		// yinxiao is 1 for on and 0 for off, and every change is saved.
		Music.Instance().playSound("UIButton");
		if (obg.isOn) {
			yinxiao = 1;
		} else {
			yinxiao = 0;
		}
		SaveData.save ();
	}

	public static Color getColor(){
		// This first value is always replaced by one of the two branches below.
		Color c = new Color (1,1,1,0);
		if (kaiguan_1 == 1) {
			c = new Color (1, 1, 1, 1);
		} else {
			c = new Color (0.5f, 0.5f, 0.5f, 0.5f);
		}
		return c;
	}

	/// <summary>
	/// Checks the HUD singletons in a fixed order: Start, Lobby, Map, then the in-game HUD. It
	/// returns the parent of the first one that exists, or null if none do.
	/// </summary>
	public static Transform getParent()
	{
		Transform tran=null;
		if(StartHUDControl.Instance!=null){
			tran=StartHUDControl.Instance.parent;
		}else if(LobbyHUDControl.Instance!=null){
			tran=LobbyHUDControl.Instance.parent;
		}else if(MapHUDControl.Instance!=null){
			tran=MapHUDControl.Instance.parent;
		}else if(GameHUD.Instance!=null){
			tran=GameHUD.Instance.parent;
		}
		return tran;
	}

	/// <summary>
	/// oldMailIDs is a comma-separated list of mail IDs, and a duplicate ID leaves it unchanged.
	/// Starting from "3,7", adding 7 returns early, while adding 9 gives "3,7,9". The list is not
	/// saved here.
	/// </summary>
	public void addOldMailID(int id){
		if (oldMailIDs.Equals (string.Empty)) {
			// For an empty list the concatenation simply turns id into text, so adding 5 gives
			// "5".
			oldMailIDs = oldMailIDs+string.Empty + id;
		} else {
			string[] oldMailIDArray = oldMailIDs.Split (","[0]);
			for (int i = 0; i < oldMailIDArray.Length; i++) {
				// Every stored piece must be an integer, or int.Parse throws here.
				if (id == int.Parse (oldMailIDArray [i])) {
					return;
				}
			}
			oldMailIDs = oldMailIDs + "," + id;
		}
	}
}
