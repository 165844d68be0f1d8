/*
 * Hero screen singleton. After a payment succeeds, buyHeroOK marks skin 2 as owned and new, then
 * shows a purchase tip and plays the reward sound.
 */
using UnityEngine;

/// <summary>
/// 英雄（皮肤）界面
/// </summary>
public class HeroScript : MonoBehaviour
{
	private static HeroScript _instance;

	public static HeroScript Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new HeroScript();
			}
			return _instance;
		}
	}

	public void Awake()
	{
		_instance = this;
	}

	/// <summary>
	/// 购买英雄卡维力（皮肤2）支付成功
	/// </summary>
	public void buyHeroOK()
	{
		GameBean.pifuBean[2].yongyou = 1;
		GameBean.pifuBean[2].isNew = 1;
		GameData.Instance.openTips("购买成功");
		Music.Instance().playSound("Reward");
	}
}
