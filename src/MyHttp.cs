/*
 * Server calls written as coroutines, which a MonoBehaviour must start because this class is not
 * one. Each requests url plus an endpoint name and waits for the reply. On an error it logs and
 * stops; otherwise it parses the JSON and writes the result into GameData.
 */
using UnityEngine;
using System;
using System.Collections;
using LitJson;

/// <summary>
/// 与游戏服务器通信：开关、邮件、公告
/// </summary>
public class MyHttp
{
	/// <summary>
	/// 服务器地址（环境变量 GAME_SERVER_URL，默认本机）
	/// </summary>
	public static string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://localhost:47301/";

	private static MyHttp _instance;

	public static MyHttp Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new MyHttp();
			}
			return _instance;
		}
	}

	/// <summary>
	/// 获取开关
	/// </summary>
	public IEnumerator GetCS()
	{
		WWW www = new WWW(url + "GetCS");
		yield return www;
		// A failed request returns before touching GameData, so the values from the last good
		// reply stay in place.
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.Log("GetCS error==" + www.error);
			yield break;
		}
		JsonData json = JsonMapper.ToObject(www.text);
		// Fields are written one at a time. If parsing stops partway, earlier switches already
		// hold new values while later ones keep their old values.
		GameData.kaiguan_1 = (int)json["kaiguan_1"];
		GameData.kaiguan_2 = (int)json["kaiguan_2"];
		GameData.kaiguan_3 = (int)json["kaiguan_3"];
		GameData.kaiguan_4 = (int)json["kaiguan_4"];
		GameData.kaiguan_5 = (int)json["kaiguan_5"];
		GameData.kaiguan_6 = (int)json["kaiguan_6"];
		GameData.kaiguan_7 = (int)json["kaiguan_7"];
		GameData.kaiguan_8 = (int)json["kaiguan_8"];
		GameData.kaiguan_9 = (int)json["kaiguan_9"];
		GameData.kaiguan_10 = (int)json["kaiguan_10"];
		GameData.kaiguan_11 = (int)json["kaiguan_11"];
		GameData.kaiguan_12 = (int)json["kaiguan_12"];
		GameData.kaiguan_SDK_MM = (int)json["kaiguan_SDK_MM"];
		GameData.kaiguan_SDK_other_13 = (int)json["kaiguan_SDK_other_13"];
		GameData.kaiguan_SDK_YD_14 = (int)json["kaiguan_SDK_YD_14"];
		GameData.kaiguan_SDK_DX_15 = (int)json["kaiguan_SDK_DX_15"];
		GameData.kaiguan_SDK_LT_16 = (int)json["kaiguan_SDK_LT_16"];
		GameData.kaiguan_moni1_17 = (int)json["kaiguan_moni1_17"];
		GameData.kaiguan_moni2_18 = (int)json["kaiguan_moni2_18"];
		GameData.kaiguan_yifu_19 = (int)json["kaiguan_yifu_19"];
		GameData.kaiguan_qiangjinbi_20 = (int)json["kaiguan_qiangjinbi_20"];
	}

	/// <summary>
	/// 获取邮件
	/// </summary>
	public IEnumerator GetMailList()
	{
		WWW www = new WWW(url + "GetMailList");
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.Log("GetMailList error==" + www.error);
			yield break;
		}
		// Mails come from the top-level mails array. The list is cleared only after a good reply,
		// then refilled in the server's order.
		JsonData list = JsonMapper.ToObject(www.text)["mails"];
		GameData.mails.Clear();
		for (int i = 0; i < list.Count; i++)
		{
			MailData mail = new MailData();
			mail.id = (int)list[i]["id"];
			mail.title = (string)list[i]["title"];
			mail.content = (string)list[i]["content"];
			mail.type = (int)list[i]["type"];
			mail.num = (int)list[i]["num"];
			GameData.mails.Add(mail);
		}
	}

	/// <summary>
	/// 获取公告
	/// </summary>
	public IEnumerator GetNotice()
	{
		WWW www = new WWW(url + "GetNotice");
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.Log("GetNotice error==" + www.error);
			yield break;
		}
		JsonData list = JsonMapper.ToObject(www.text)["notice"];
		// Notices are plain strings in the notice array, and they replace the old list only after
		// a good reply.
		GameData.noitce.Clear();
		for (int i = 0; i < list.Count; i++)
		{
			GameData.noitce.Add((string)list[i]);
		}
	}
}
