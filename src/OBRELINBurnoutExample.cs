/*
 * Pulses the _BurnOut float on every child mesh's material each frame, using a property ID looked
 * up once at start.
 */
using UnityEngine;

public class OBRELINBurnoutExample : MonoBehaviour
{
	private MeshRenderer[] turretParts;

	private int BurnoutID;

	void Start ()
	{
		BurnoutID = Shader.PropertyToID ("_BurnOut");
		
		turretParts = this.GetComponentsInChildren<MeshRenderer> ();
	}

	// Update is called once per frame
	void Update ()
	{
		foreach (var t in turretParts) {
			// Lerp clamps the sine to 0..0.5, so the value rests at 0 for half of each cycle and
			// peaks at 1.
			t.material.SetFloat (BurnoutID, Mathf.Lerp (0f, 2f, Mathf.Sin (Time.time) / 2f));
		}
	}
}
