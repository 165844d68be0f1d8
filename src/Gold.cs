/*
 * Gold bar singleton whose Awake registers the scene copy. setGold adds num to GameData.gold and
 * refreshes the text, so a negative num spends gold.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 金币栏：显示玩家金币
/// </summary>
public class Gold : MonoBehaviour
{
	private static Gold _instance;

	public Text goldText;

	public static Gold Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new Gold();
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
		showGold();
	}

	/// <summary>
	/// 金币变化，num为负数时扣除
	/// </summary>
	public void setGold(int num)
	{
		// No lower bound is checked here, so callers must check the balance before spending.
		GameData.gold += num;
		showGold();
	}

	private void showGold()
	{
		//没有金币栏的场景只改数据
		if (goldText != null)
		{
			goldText.text = GameData.gold.ToString();
		}
	}
}
