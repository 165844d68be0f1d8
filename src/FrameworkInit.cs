/*
 * Persistent startup component. Awake registers the static Instance, turns off logging on Android,
 * keeps the object across scene loads, loads the chosen start scene and sets downPath for the
 * platform. Start then caps the frame rate at 45 and loads bullet data.
 */
using UnityEngine;

public class FrameworkInit : MonoBehaviour
{

	public static FrameworkInit Instance;

	public bool isOpenAllLevel;

	public GameObject gameCamera;

	public GameObject gameWorldCanvas;

	public static string downPath;

	public bool isNet = true;

	public bool isNetLog = true;

	//  控制是否保存到SVN配置文件下
	public bool isSvnSave = true;

	public bool isShowGuide = true;

	public static float gravity = 45f;

	public static float dTime = 0.022f;

	public GameObject[] player;

	public GameObject[] liaoJi;

	// 枪枪射击噢散
	public GameObject hitNum1;
	// 枪械伤害
	public GameObject hitNum2;
	// 暴击伤害

	public GameObject hitBaoji;
	// 弱点伤害
	public GameObject hitBisha;
	// 关卡开局直接加载场景,在关卡主界面查看配置
	public LoadLevel.SceneName startScene = LoadLevel.SceneName.LobbyHUD;
	void Awake()
	{
		Instance = this;
		if (Application.platform == RuntimePlatform.Android) {
			Debug.logger.logEnabled = false;
		}
		// Keeping this object alive means Instance still points at a live component after
		// loadNewLevel replaces the current scene.
		DontDestroyOnLoad(gameObject);
		init();
	}

	public void Start()
	{
		Application.targetFrameRate = 45;
		BulletData.load();
	}

	// 初始化
	private void init()
	{
		LoadLevel.loadNewLevel(startScene.ToString());

		// downPath is left unset on any platform other than the Windows editor and Android.
		if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			downPath = Application.dataPath + "/Resources/DownLoad/";
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			downPath = Application.persistentDataPath + "/";
		}
	}
}
