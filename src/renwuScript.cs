/*
 * Start fills every daily task row, and setRenwuJindu refreshes one. The claim button shows only
 * while the task is unclaimed and its progress meets the requirement.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 每日任务界面
/// </summary>
public class renwuScript : MonoBehaviour
{
	private static renwuScript _instance;

	/// <summary>
	/// 每个任务一行：名字、进度、领取按钮
	/// </summary>
	public Text[] renwuName;

	public Text[] jindu;

	public GameObject[] lingqu;

	public static renwuScript Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new renwuScript();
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
		for (int i = 0; i < GameBean.renwuBean.Count; i++)
		{
			setRenwuJindu(i);
		}
	}

	/// <summary>
	/// 刷新第index个任务的进度
	/// </summary>
	public void setRenwuJindu(int index)
	{
		if (jindu == null)
		{
			return;
		}
		RenwuBean bean = GameBean.renwuBean[index];
		// The table row comes from bean.index, so each saved task chooses its own entry in
		// GameData.renwuData.
		RenwuData data = GameData.renwuData[bean.index];
		renwuName[index].text = data.name;
		jindu[index].text = bean.jindu + "/" + data.xuqiu;
		// Progress 2 against a requirement of 2 turns the button on until lingqu becomes 1.
		lingqu[index].SetActive(bean.lingqu == 0 && bean.jindu >= data.xuqiu);
	}
}
