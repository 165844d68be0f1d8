using UnityEngine;

public class MyData
{
	/// <summary>
	/// 设备ID
	/// </summary>
	public static string myUid = "";
	/// <summary>
	/// 游戏版本
	/// </summary>
	public static string gameVer = "";
	/// <summary>
	/// 渠道ID
	/// </summary>
	public static string gameCid = "";
	/// <summary>
	/// 游戏用户ID
	/// </summary>
	public static string gameUid = "";
	/// <summary>
	/// 商户
	/// </summary>
	public static string merchant = "";

	/// <summary>
	/// 获取层ID
	/// </summary>
	public static int getLayerID(string name)
	{
		return LayerMask.NameToLayer(name);
	}
}
