/*
 * Floating hit number. setText places it and sets its text. Each LateUpdate then moves it by a
 * sideways drift, picked once between -4 and 4, and a vertical speed that starts at 4 and falls by
 * 5 per second. pause freezes the motion.
 */
using UnityEngine;
using UnityEngine.UI;

public class HitNumControl : MonoBehaviour {

	private Text mText;
	private float offMin = -4f;
	private float offMax = 4f;
	private float offX;
	private float jumpSpeedInit = 4f;
	private readonly float jumpSpeedDecay = 5;
	private Vector3 temp = Vector3.zero;
	private Transform mTransform;

	private bool isPause;

	public void Awake()
	{
		mText = GetComponent<Text>();
		mTransform = transform;
		offX = Random.Range(offMin,offMax);
	}
	
	public void setText(string num ,Vector3 position)
	{
		mText.text = num;
		mTransform.position = position;
		mTransform.localScale = Vector3.one;
	}
	
	public void LateUpdate()
	{
		if (isPause)
			return;
		// After 0.8 s the vertical speed reaches 4 − 5 × 0.8 = 0, which is the peak; after that it
		// turns negative and the number sinks.
		jumpSpeedInit -= jumpSpeedDecay * Time.deltaTime;
		temp.Set(offX, jumpSpeedInit, 0);
		mTransform.Translate(temp * Time.deltaTime);
	}

	public void destroy()
	{
		Destroy(gameObject);
	}

    public void pause()
    {
        isPause = true;
    }

    public void resume()
    {
        isPause = false;
    }
}
