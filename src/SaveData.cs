/*
 * The player's progress in one PlayerPrefs entry: save() writes GameData's numbers and every
 * GameBean list as JSON (LitJson), read() puts them back. With no save yet (first start) read()
 * keeps the values that GameData and GameBean set and marks the gun and skin worn as owned.
 * miao counts whole seconds since the start.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// save() and read() copy the same fields in both directions, so a field added to Record needs a
/// line in each.
/// </summary>
public static class SaveData
{
	/// <summary>
	/// Key of the single PlayerPrefs string that holds the whole save as JSON. With another key,
	/// read() would find no save.
	/// </summary>
	const string KEY = "SaveData";

	/// <summary>
	/// 启动以来的秒数(一直在走)
	/// </summary>
	public static int miao
	{
		get
		{
			// realtimeSinceStartup ignores Time.timeScale. The cast truncates, so 12.9 s reads as
			// 12.
			return (int)Time.realtimeSinceStartup;
		}
	}

	/// <summary>
	/// 存档内容
	/// </summary>
	class Record
	{
		public int gold;
		public int diamond;
		/// <summary>
		/// Arrays and lists are assigned by reference, so the Record shares the objects GameData
		/// and GameBean hold at save time.
		/// </summary>
		public int[] zhuangbei;
		public int currentSlot;
		public int guideProgress;
		public int yinyue;
		public int yinxiao;
		/// <summary>
		/// Stores only each item's owned count, in the order of GameData.itemData.
		/// </summary>
		public int[] itemNum;
		public int isBuyXinShouBox;
		public int qiandaoNum;
		public int buqianNum;
		public string oneTime;
		public string qiandaoTime;
		public int lianxuqiandaoNum;
		public int jinriqiandao;
		public int[] zaixian;
		public int[] zaixianLingqu;
		public string oldMailIDs;
		public int power;
		public List<PifuBean> pifuBean;
		public List<JinzhanBean> jinzhanBean;
		public List<QiangxieBean> qiangxieBean;
		public List<ChengjiuBean> chengjiuBean;
		public List<RenwuBean> renwuBean;
		public List<LevelBean> levelBean;
	}

	/// <summary>
	/// 保存
	/// </summary>
	public static void save(){
		Record r = new Record ();
		r.gold = GameData.gold;
		r.diamond = GameData.diamond;
		r.zhuangbei = GameData.zhuangbei;
		r.currentSlot = GameData.currentSlot;
		r.guideProgress = GameData.guideProgress;
		r.yinyue = GameData.yinyue;
		r.yinxiao = GameData.yinxiao;
		// Sized from the item table on every save.
		r.itemNum = new int[GameData.itemData.Count];
		for (int i = 0; i < r.itemNum.Length; i++) {
			r.itemNum [i] = GameData.itemData [i].num;
		}
		r.isBuyXinShouBox = GameData.isBuyXinShouBox;
		r.qiandaoNum = GameData.qiandaoNum;
		r.buqianNum = GameData.buqianNum;
		r.oneTime = GameData.oneTime;
		r.qiandaoTime = GameData.qiandaoTime;
		r.lianxuqiandaoNum = GameData.lianxuqiandaoNum;
		r.jinriqiandao = GameData.jinriqiandao;
		r.zaixian = GameData.zaixian;
		r.zaixianLingqu = GameData.zaixianLingqu;
		r.oldMailIDs = GameData.oldMailIDs;
		r.power = GameData.power;
		r.pifuBean = GameBean.pifuBean;
		r.jinzhanBean = GameBean.jinzhanBean;
		r.qiangxieBean = GameBean.qiangxieBean;
		r.chengjiuBean = GameBean.chengjiuBean;
		r.renwuBean = GameBean.renwuBean;
		r.levelBean = GameBean.levelBean;
		// PlayerPrefs.Save writes the changed prefs to disk right away instead of waiting for the
		// application to quit.
		PlayerPrefs.SetString (KEY, JsonMapper.ToJson (r));
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// 读档,没有存档时(第一次启动)只把身上的枪和皮肤记为已拥有、已装备
	/// </summary>
	public static void read(){
		// On a first start nothing is written, so the key exists only after save() runs.
		// zhuangbei[0] indexes the gun list and zhuangbei[2] the skin list. For example,
		// zhuangbei[0] = 3 marks qiangxieBean[3] as owned and equipped.
		if (!PlayerPrefs.HasKey (KEY)) {
			GameBean.qiangxieBean [GameData.zhuangbei [0]].yongyou = 1;
			GameBean.qiangxieBean [GameData.zhuangbei [0]].zhuangbei = 1;
			GameBean.pifuBean [GameData.zhuangbei [2]].yongyou = 1;
			return;
		}
		// The lists built from the JSON replace GameBean's lists, so references to the old lists
		// taken before read() don't see the loaded values.
		Record r = JsonMapper.ToObject<Record> (PlayerPrefs.GetString (KEY));
		GameData.gold = r.gold;
		GameData.diamond = r.diamond;
		GameData.zhuangbei = r.zhuangbei;
		GameData.currentSlot = r.currentSlot;
		GameData.guideProgress = r.guideProgress;
		GameData.yinyue = r.yinyue;
		GameData.yinxiao = r.yinxiao;
		// Counts are matched to items by position, so table order decides which saved number each
		// item receives.
		for (int i = 0; i < GameData.itemData.Count; i++) {
			GameData.itemData [i].num = r.itemNum [i];
		}
		GameData.isBuyXinShouBox = r.isBuyXinShouBox;
		GameData.qiandaoNum = r.qiandaoNum;
		GameData.buqianNum = r.buqianNum;
		GameData.oneTime = r.oneTime;
		GameData.qiandaoTime = r.qiandaoTime;
		GameData.lianxuqiandaoNum = r.lianxuqiandaoNum;
		GameData.jinriqiandao = r.jinriqiandao;
		GameData.zaixian = r.zaixian;
		GameData.zaixianLingqu = r.zaixianLingqu;
		GameData.oldMailIDs = r.oldMailIDs;
		GameData.power = r.power;
		GameBean.pifuBean = r.pifuBean;
		GameBean.jinzhanBean = r.jinzhanBean;
		GameBean.qiangxieBean = r.qiangxieBean;
		GameBean.chengjiuBean = r.chengjiuBean;
		GameBean.renwuBean = r.renwuBean;
		GameBean.levelBean = r.levelBean;
	}
}
