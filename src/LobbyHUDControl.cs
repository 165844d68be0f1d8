/*
 * Lobby screen. Start plays the lobby music and refreshes the red dots with a pop. After a short
 * delay it opens the gun panel, either because a battle asked for an upgrade (static up) or
 * because guide step 106 has just ended. The other methods switch scenes or pass results on to
 * QiangxieScript.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 大厅界面
/// </summary>
public class LobbyHUDControl : MonoBehaviour
{
	private static LobbyHUDControl _instance;

	/// <summary>
	/// 提示框的父级
	/// </summary>
	public Transform parent;

	/// <summary>
	/// 新手引导：装备按钮、升级按钮
	/// </summary>
	public Transform guide_zhuangbei;

	public Transform guide_shengji;

	/// <summary>
	/// 任务、成就按钮上的红点
	/// </summary>
	public GameObject renwuHongdian;

	public GameObject chengjiuHongdian;

	/// <summary>
	/// 从战斗中选择去升级，进大厅后打开枪械界面
	/// </summary>
	public static bool up;

	public static LobbyHUDControl Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new LobbyHUDControl();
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
		Music.Instance().playMusic("lobbyMusic");
		setHongdian(true);
		if (up)
		{
			up = false;
			// up is cleared first, so a later return to the lobby does not reopen the panel. The
			// Invoke string must match the method name.
			Invoke("openQiangxie", 0.1f);
		}
		//教学关结束后回到大厅：引导把教学关捡到的枪装备到副武器栏
		else if (GameData.guideProgress == 106)
		{
			// Moving the guide to 107 first makes this branch run only once.
			GameData.guideProgress = 107;
			Invoke("openQiangxie2", 0.1f);
		}
	}

	private void openQiangxie()
	{
		QiangxieScript.Instance.OpenQiangxiePanel(0);
	}

	private void openQiangxie2()
	{
		QiangxieScript.Instance.OpenQiangxiePanel(1);
	}

	/// <summary>
	/// 打开地图界面
	/// </summary>
	public void openMap()
	{
		Music.Instance().playSound("UIButton");
		LoadLevel.loadLevel(LoadLevel.SceneName.MapHUD.ToString());
	}

	/// <summary>
	/// 刷新红点（可领取的任务、成就，可升级的枪械），tanchu为true时亮着的红点弹出
	/// </summary>
	public void setHongdian(bool tanchu)
	{
		bool renwu = false;
		for (int i = 0; i < GameBean.renwuBean.Count; i++)
		{
			// Tasks look up their requirement by their own index. For example, an entry with index
			// 4 compares jindu with renwuData[4].xuqiu. Achievements below use the list position
			// instead.
			if (GameBean.renwuBean[i].lingqu == 0 && GameBean.renwuBean[i].jindu >= GameData.renwuData[GameBean.renwuBean[i].index].xuqiu)
			{
				renwu = true;
			}
		}
		bool chengjiu = false;
		for (int i = 0; i < GameBean.chengjiuBean.Count; i++)
		{
			if (GameBean.chengjiuBean[i].lingqu == 0 && GameBean.chengjiuBean[i].jindu >= GameData.chengjiuData[i].xuqiu)
			{
				chengjiu = true;
			}
		}
		showHongdian(renwuHongdian, renwu, tanchu);
		showHongdian(chengjiuHongdian, chengjiu, tanchu);
		QiangxieScript.Instance.setHongdian();
	}

	private void showHongdian(GameObject hongdian, bool show, bool tanchu)
	{
		if (show && tanchu)
		{
			// Scale starts at zero so that DOScale grows the dot to 1 with an overshoot. Without
			// tanchu, the dot just shows or hides at its current scale.
			hongdian.transform.localScale = Vector3.zero;
			hongdian.transform.DOScale(1f, 0.3f).SetEase(Ease.OutBack);
		}
		hongdian.SetActive(show);
	}

	/// <summary>
	/// 一键满级支付成功，交给枪械界面
	/// </summary>
	public void yijianmanjiOK()
	{
		QiangxieScript.Instance.yijianmanjiOK();
	}
}
