/*
 * Walks the object back and forth along X between its start position and a point offset away.
 * Linear DOTween moves call the opposite leg on completion, so each method pair loops forever.
 */
using UnityEngine;
using DG.Tweening;

public class Flip : MonoBehaviour
{
	private float current;
	private float target;
	public float offset;
	public float duration;
	public bool isRight = false;

	// Use this for initialization
	public void Start ()
	{
		// isRight picks the direction. With start x 5 and offset 2, the target is 7 and the first
		// leg faces scale -1. Otherwise the target is 3 and the first leg faces scale 1.
		current = this.transform.position.x;
		if (isRight) {
			target = current + offset;
			PlayRight ();
		} else {
			target = current - offset;
			Play ();
		}
	}
	
	public void Play ()
	{
		this.transform.localScale = new Vector3 (1, 1, 1);
		this.transform.DOMoveX (target, duration).OnComplete (Reverse).SetEase (Ease.Linear);
	}

	public void Reverse ()
	{
		this.transform.localScale = new Vector3 (-1, 1, 1);
		this.transform.DOMoveX (current, duration).OnComplete (Play).SetEase (Ease.Linear);
	}

	public void PlayRight ()
	{
		this.transform.localScale = new Vector3 (-1, 1, 1);
		this.transform.DOMoveX (target, duration).OnComplete (ReverseRight).SetEase (Ease.Linear);
	}
	
	public void ReverseRight ()
	{
		this.transform.localScale = new Vector3 (1, 1, 1);
		this.transform.DOMoveX (current, duration).OnComplete (PlayRight).SetEase (Ease.Linear);
	}

}
