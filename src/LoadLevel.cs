using UnityEngine.SceneManagement;

/// <summary>
/// 场景加载
/// </summary>
public class LoadLevel
{
	/// <summary>
	/// 界面场景名
	/// </summary>
	public enum SceneName
	{
		LobbyHUD,//大厅
		MapHUD,//地图
		Game_HUD,//战斗界面
	}

	/// <summary>
	/// 切换场景
	/// </summary>
	public static void loadLevel(string name)
	{
		SceneManager.LoadScene(name, LoadSceneMode.Single);
	}

	/// <summary>
	/// 启动时加载第一个场景
	/// </summary>
	public static void loadNewLevel(string name)
	{
		loadLevel(name);
	}

	/// <summary>
	/// 叠加加载场景（关卡加上战斗界面）
	/// </summary>
	public static void loadLevelAdd(string name)
	{
		SceneManager.LoadScene(name, LoadSceneMode.Additive);
	}
}
