/*
 * Gift pack screen. openLibao records the pack ID and shows only that pack's content. buyLibao
 * turns away packs already owned and otherwise starts billing with the point mapped from the ID.
 * buyLibaoOK is called with the pack ID after payment succeeds: it grants the contents, closes the
 * panel and refreshes the lobby red dots.
 */
using UnityEngine;

/// <summary>
/// 礼包界面：0金币礼包 1钻石礼包 2加比纳套装 3卡维力套装 4道具礼包 5新手礼包 6新手教学后的新手礼包
/// </summary>
public class Libao : MonoBehaviour
{
	private static Libao _instance;

	public GameObject libaoPlane;

	/// <summary>
	/// 每个礼包的内容，按礼包ID
	/// </summary>
	public GameObject[] libaoObj;

	/// <summary>
	/// Set by openLibao and read by buyLibao. buyLibaoOK takes its own id argument instead.
	/// </summary>
	private int libaoID;

	/// <summary>
	/// 礼包对应的计费点（见SdkControl.payName）
	/// </summary>
	private int[] billingID = new int[] { 2, 6, 8, 9, 10, 11, 11 };

	public static Libao Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new Libao();
			}
			return _instance;
		}
	}

	public void Awake()
	{
		_instance = this;
	}

	public void openLibao(int id)
	{
		libaoID = id;
		libaoPlane.SetActive(true);
		for (int i = 0; i < libaoObj.Length; i++)
		{
			libaoObj[i].SetActive(i == id);
		}
	}

	public void closeLibao()
	{
		Music.Instance().playSound("UIButton");
		libaoPlane.SetActive(false);
	}

	/// <summary>
	/// 购买按钮
	/// </summary>
	public void buyLibao()
	{
		Music.Instance().playSound("UIButton");
		bool yongyou = false;
		// Packs 0, 1 and 4 have no owned check, so they can be bought again. Pack 2, for example,
		// counts as owned only if skin 1 and guns 3 and 14 are all owned.
		switch (libaoID)
		{
			case 2:
				yongyou = GameBean.pifuBean[1].yongyou == 1 && GameBean.qiangxieBean[3].yongyou == 1 && GameBean.qiangxieBean[14].yongyou == 1;
				break;
			case 3:
				yongyou = GameBean.pifuBean[2].yongyou == 1 && GameBean.qiangxieBean[4].yongyou == 1 && GameBean.qiangxieBean[16].yongyou == 1;
				break;
			case 5:
			case 6:
				yongyou = GameData.isBuyXinShouBox >= 1;
				break;
		}
		if (yongyou)
		{
			GameData.Instance.openTips("已拥有");
		}
		else
		{
			// Pack ID indexes billingID. For example, pack 3 uses point 9, and starter packs 5 and
			// 6 both use 11.
			SdkControl.onBilling(billingID[libaoID]);
		}
	}

	/// <summary>
	/// 支付成功，发放礼包内容
	/// </summary>
	public void buyLibaoOK(int id)
	{
		switch (id)
		{
			case 0://金币礼包
				Gold.Instance.setGold(GameData.goldData[2].num);
				break;
			case 1://钻石礼包
				Diamond.Instance.setDiamond(GameData.diamondData[2].num);
				break;
			case 2://加比纳套装：皮肤1，枪械3、14
				addTaozhuang(1, 3, 14);
				break;
			case 3://卡维力套装：皮肤2，枪械4、16
				addTaozhuang(2, 4, 16);
				break;
			case 4://道具礼包：医疗包、导弹箱、手雷各5个
				addItem(5);
				break;
			case 5:
			case 6://新手礼包：金币2000，道具各3个
				GameData.isBuyXinShouBox = 1;
				Gold.Instance.setGold(2000);
				addItem(3);
				break;
		}
		libaoPlane.SetActive(false);
		GameData.Instance.openTips("购买成功");
		Music.Instance().playSound("Reward");
		if (LobbyHUDControl.Instance != null)
		{
			LobbyHUDControl.Instance.setHongdian(false);
		}
	}

	private void addTaozhuang(int pifuID, int qiang1, int qiang2)
	{
		GameBean.pifuBean[pifuID].yongyou = 1;
		GameBean.pifuBean[pifuID].isNew = 1;
		GameBean.qiangxieBean[qiang1].yongyou = 1;
		GameBean.qiangxieBean[qiang1].isNew = 1;
		GameBean.qiangxieBean[qiang2].yongyou = 1;
		GameBean.qiangxieBean[qiang2].isNew = 1;
	}

	private void addItem(int num)
	{
		// Only the first three item slots grow, each by num. For example, the item pack adds 5 to
		// each.
		for (int i = 0; i < 3; i++)
		{
			GameData.itemData[i].num += num;
		}
		// The null check lets this run from screens that have no battle HUD.
		if (GameHUD.Instance != null)
		{
			GameHUD.Instance.setItemNum();
		}
	}
}
