/*
 * Keeps a static reference to the start screen component, set in Awake, together with the parent
 * for tip boxes.
 */
using UnityEngine;

/// <summary>
/// 开始界面
/// </summary>
public class StartHUDControl : MonoBehaviour
{
	private static StartHUDControl _instance;

	/// <summary>
	/// 提示框的父级
	/// </summary>
	public Transform parent;

	public static StartHUDControl Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new StartHUDControl();
			}
			return _instance;
		}
	}

	public void Awake()
	{
		_instance = this;
	}
}
