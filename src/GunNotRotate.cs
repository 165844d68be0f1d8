using UnityEngine;
/// <summary>
/// 拿着武器不乱转
/// </summary>
public class GunNotRotate : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
