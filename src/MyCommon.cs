/*
 * Exposes the last-awoken MyCommon and its middileMap objects statically.
 */
using UnityEngine;      
 
 
 
 public class MyCommon : MonoBehaviour {

	public static MyCommon Instance;

	/// <summary>
	/// 场景内图块
	/// </summary>
	public GameObject[] middileMap;

	public void Awake()
	{
		Instance=this;
	}
	
}
