/*
 * Level map screen. setZhang and setGuanType store the chapter and difficulty in GameData.
 * openGuan turns them into a level, checks that the level is open and loads its scene.
 */
using UnityEngine;

/// <summary>
/// 地图界面
/// </summary>
public class MapHUDControl : MonoBehaviour
{
	private static MapHUDControl _instance;

	/// <summary>
	/// 提示框的父级
	/// </summary>
	public Transform parent;

	/// <summary>
	/// 是否是试玩关卡
	/// </summary>
	public static bool isTryOn;

	public static MapHUDControl Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new MapHUDControl();
			}
			return _instance;
		}
	}

	public void Awake()
	{
		_instance = this;
	}

	/// <summary>
	/// 选择章节（0..3）
	/// </summary>
	public void setZhang(int id)
	{
		GameData.zhangID = id;
	}

	/// <summary>
	/// 选择难度：0普通，1英雄（两种难度的星级分开记录）
	/// </summary>
	public void setGuanType(int type)
	{
		GameData.guanType = type;
	}

	/// <summary>
	/// 进入本章第id关（0..11）；星级为-1的关卡未开放，弹出提示（每种难度的第一关始终开放，打开全部关卡时不限制）
	/// </summary>
	public void openGuan(int id)
	{
		Music.Instance().playSound("UIButton");
		// Each chapter holds 12 levels. For example, chapter 2 level 5 gives guanID 29 and loads
		// scene Level2_5.
		int guanID = GameData.zhangID * 12 + id;
		int star = GameData.guanType == 0 ? GameBean.levelBean[guanID].star : GameBean.levelBean[guanID].starYX;
		// guanID 0 is always allowed. Any other level needs a star of 0 or more in the chosen
		// difficulty, unless isOpenAllLevel is set.
		if (guanID > 0 && star < 0 && !FrameworkInit.Instance.isOpenAllLevel)
		{
			GameData.Instance.openTips1(parent, "关卡未开放");
			return;
		}
		GameData.guanID = guanID;
		TalkingDataControl.onBegin("" + guanID);
		LoadLevel.loadLevel("Level" + GameData.zhangID + "_" + id);
	}

	/// <summary>
	/// 返回大厅
	/// </summary>
	public void backLobby()
	{
		Music.Instance().playSound("UIButton");
		LoadLevel.loadLevel(LoadLevel.SceneName.LobbyHUD.ToString());
	}
}
