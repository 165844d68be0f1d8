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
}
