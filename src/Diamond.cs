/*
 * Keeps the diamond counter text in step with GameData.diamond: setDiamond adds to the saved total
 * and redraws.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 钻石栏：显示玩家钻石
/// </summary>
public class Diamond : MonoBehaviour
{
	private static Diamond _instance;

	public Text diamondText;

	public static Diamond Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new Diamond();
			}
			return _instance;
		}
	}

	public void Awake()
	{
		// Each Awake replaces the instance, so the bar that woke most recently is the one Instance
		// returns.
		_instance = this;
	}

	void Start()
	{
		showDiamond();
	}

	/// <summary>
	/// 钻石变化，num为负数时扣除
	/// </summary>
	public void setDiamond(int num)
	{
		GameData.diamond += num;
		showDiamond();
	}

	private void showDiamond()
	{
		//没有钻石栏的场景只改数据
		if (diamondText != null)
		{
			diamondText.text = GameData.diamond.ToString();
		}
	}
}
