/*
 * Small helpers for the data loaders and the player: reads a text table from Resources, cuts it
 * into lines, and tests whether a point lies inside a box.
 */
using UnityEngine;
using System;

public static class MyTools
{
	/// <summary>
	/// 读取Resources下的文本表(name不带扩展名)
	/// </summary>
	public static string loadTxt(string name){
		TextAsset txt = Resources.Load (name) as TextAsset;
		return txt.text;
	}

	/// <summary>
	/// 按行分割文本,空行去掉(\r\n或\n都可以),第0行是表头
	/// </summary>
	public static string[] splitTxt(string text){
		return text.Split (new char[]{ '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
	}

	/// <summary>
	/// 点是否在盒子里(横版游戏,只比较x和y)
	/// </summary>
	/// <param name="boxCentre">盒子中心</param>
	/// <param name="boxSize">盒子大小</param>
	/// <param name="point">点</param>
	public static bool collisions(Vector3 boxCentre, Vector3 boxSize, Vector3 point){
		return Mathf.Abs (point.x - boxCentre.x) <= boxSize.x / 2
			&& Mathf.Abs (point.y - boxCentre.y) <= boxSize.y / 2;
	}
}
