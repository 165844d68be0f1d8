/*
 * Start fills every achievement row, and setChengjiuJindu refreshes a single row after progress
 * changes. The claim button shows only while the reward is unclaimed and progress has reached the
 * requirement.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 成就界面
/// </summary>
public class chengjiuScript : MonoBehaviour
{
	private static chengjiuScript _instance;

	/// <summary>
	/// 每个成就一行：名字、进度、领取按钮
	/// </summary>
	public Text[] chengjiuName;

	public Text[] jindu;

	public GameObject[] lingqu;

	public static chengjiuScript Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new chengjiuScript();
			}
			return _instance;
		}
	}

	public void Awake()
	{
		_instance = this;
	}

	void Start()
	{
		for (int i = 0; i < GameBean.chengjiuBean.Count; i++)
		{
			setChengjiuJindu(i);
		}
	}

	/// <summary>
	/// 刷新第index个成就的进度
	/// </summary>
	public void setChengjiuJindu(int index)
	{
		if (jindu == null)
		{
			return;
		}
		ChengjiuBean bean = GameBean.chengjiuBean[index];
		// Saved state and table data share the index, so both lists must keep the same order.
		ChengjiuData data = GameData.chengjiuData[index];
		chengjiuName[index].text = data.name;
		// Progress 3 with requirement 10 shows "3/10".
		jindu[index].text = bean.jindu + "/" + data.xuqiu;
		lingqu[index].SetActive(bean.lingqu == 0 && bean.jindu >= data.xuqiu);
	}
}
