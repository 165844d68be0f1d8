/*
 * Lobby hero display. Start shows the model for the skin in GameData.zhuangbei[2]. ChangePlayer
 * turns on only the model at the given index, so an index outside the array hides them all.
 */
using UnityEngine;

/// <summary>
/// 大厅里展示的英雄
/// </summary>
public class LobbyPlayer : MonoBehaviour
{
	private static LobbyPlayer _instance;

	/// <summary>
	/// 每个皮肤的模型，按皮肤ID
	/// </summary>
	public GameObject[] players;

	public static LobbyPlayer Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new LobbyPlayer();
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
		ChangePlayer(GameData.zhuangbei[2]);
	}

	/// <summary>
	/// 换成皮肤skin的模型
	/// </summary>
	public void ChangePlayer(int skin)
	{
		for (int i = 0; i < players.Length; i++)
		{
			players[i].SetActive(i == skin);
		}
	}
}
