/*
 * Empty component: its Start and Update do nothing.
 */
using UnityEngine;

public class HitNumTextControl : MonoBehaviour {

	void Start () {
	}

	void Update () {
	}
}
