/*
 * Counts delay seconds down in Update, then spins the object about rotateAxis in local space at
 * angle degrees per second.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour
{
	Transform myTransform;
	float timer = 0;
	
	public float angle = 0;
	public Vector3 rotateAxis = new Vector3 (0, 0, 0);
	
	public float delay = 0;
	
	// Use this for initialization
	void Start ()
	{
		myTransform = transform;
		timer = delay;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (timer <= 0) {
			myTransform.Rotate (rotateAxis, angle * Time.deltaTime);
		} else {
			timer -= Time.deltaTime;
		}
	}
}
