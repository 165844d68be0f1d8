/*
 * Turns on a platform's optional child objects at Start, based on the type chosen in the
 * Inspector.
 */
using UnityEngine;

public enum PlatformEnum {
    Solid,//固定的方型
    Up,//单向
    Both//两面都可踩
}

public class PlatformType : MonoBehaviour {
    public PlatformEnum type;
    /// <summary>
    /// Child order matters: Up shows child 0, Both shows children 0 and 1, and Solid changes
    /// nothing.
    /// </summary>
    void Start() {
        switch (type) {
            case PlatformEnum.Solid:
                break;
            case PlatformEnum.Up:
                transform.GetChild(0).gameObject.SetActive (true);
                break;
            case PlatformEnum.Both:
                transform.GetChild(0).gameObject.SetActive(true);
                transform.GetChild(1).gameObject.SetActive(true);
                break;
        }
    }
}
