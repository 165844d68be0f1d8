/*
 * Pays out in one call every sign-in reward from the first unclaimed day to the last, then marks
 * all days and today as signed.
 */
using UnityEngine;

/// <summary>
/// 签到界面
/// </summary>
public class qiandaoScript : MonoBehaviour
{
	private static qiandaoScript _instance;

	public static qiandaoScript Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new qiandaoScript();
			}
			return _instance;
		}
	}

	public void Awake()
	{
		_instance = this;
	}

	/// <summary>
	/// 全部领取支付成功：发放还没签到的每天奖励
	/// </summary>
	public void qiandaoBuyAllOK()
	{
		for (int i = GameData.qiandaoNum; i < GameData.qiandaoData.Count; i++)
		{
			int num = GameData.qiandaoData[i].num;
			switch (GameData.qiandaoData[i].type)
			{
				case 0://金币
					Gold.Instance.setGold(num);
					break;
				case 1://钻石
					Diamond.Instance.setDiamond(num);
					break;
				case 2://医疗包
				case 3://导弹箱
				case 4://手雷
					// Types 2 to 4 map to item slots 0 to 2, so type 4 adds to itemData[2].
					GameData.itemData[GameData.qiandaoData[i].type - 2].num += num;
					break;
			}
		}
		// With qiandaoNum at the table's length, the loop start equals its end, so a repeated call
		// pays nothing.
		GameData.qiandaoNum = GameData.qiandaoData.Count;
		GameData.jinriqiandao = 1;
		GameData.Instance.openTips("奖励已全部获取");
		Music.Instance().playSound("Reward");
	}
}
