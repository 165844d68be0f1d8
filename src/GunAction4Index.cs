using UnityEngine;
/// <summary>
/// 根据种类开启gunAction 的 刀跟手雷
/// </summary>
public class GunAction4Index : MonoBehaviour {
    public GameObject[] allGun;
    public Transform fireLookAt;
}
