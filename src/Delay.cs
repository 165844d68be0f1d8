/*
 * Hides this object and its children at start, then schedules DelayFunc to reactivate them after
 * delayTime seconds.
 */
using UnityEngine;
using DG.Tweening;

public class Delay : MonoBehaviour
{

	public float delayTime = 1f;

	void Start ()
	{
		gameObject.SetActiveRecursively (false);
		Invoke ("DelayFunc", delayTime);
	}

	void DelayFunc ()
	{
		gameObject.SetActiveRecursively (true);

	}

}
