using UnityEngine;
using UnityEngine.AI;

public class enemyTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		LevelControl.enemyList.Add(transform);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
