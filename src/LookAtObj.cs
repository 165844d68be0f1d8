/*
 * Holds right-hand, left-hand and look target transforms, and each one defaults to null.
 */
using UnityEngine;
/// <summary>
/// 瞄准 
/// </summary>
public class LookAtObj : MonoBehaviour {
    public Transform rightHandObj = null;
    public Transform leftHandObj = null;
    public Transform lookObj = null;
}
