/*
 * Holds a weapon's integer id, which defaults to 0, and its action type.
 */
using UnityEngine;

public class GunType : MonoBehaviour {
    /// <summary>
    /// 武器ID
    /// </summary>
    public int id = 0;
	public GunAationType GunAationType;
}
