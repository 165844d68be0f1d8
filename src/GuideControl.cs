/*
 * Runs the tutorial dialogue. Start maps each guide-progress key to its line, and showGuide slides
 * the portrait and talk box in when the requested progress has been reached. Update then reveals
 * the line for GameData.guideProgress one character every 0.1 s. onClick either completes the
 * typing at once or advances guideProgress and saves; at certain values it slides the panel out
 * and gives player input back. isClick blocks clicks while the panel slides out.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.UI;

public class GuideControl : MonoBehaviour {

	public GameObject planeBack;

	public GameObject uiGuide;

	public UnityEngine.UI.Text t_talkstr;

	public RectTransform guideHand;

	public RectTransform i_girl;

	public RectTransform i_talkBack;

	private Transform guideNode;

	private int talkStrIndex;

	private bool isRun;

	/// <summary>
	/// Starting at -0.3 delays the first character by about 0.4 s; after that timeTemp resets to 0,
	/// so each later character takes 0.1 s.
	/// </summary>
	private float timeTemp = -0.3f;
	private float timeTempMax = 0.1f;

	public static GuideControl Instance{get;set;}

	/// <summary>
	/// Paired with talks by position; Start indexes both arrays together, so they must have the
	/// same length.
	/// </summary>
	private int[] talksIndexs = new int[]{0, 2, 4, 6, 7,107,111,113,115,1003,1013};

	private string[] talks = new string[]{
		"前面出现一辆战车，请蹲下后使用手雷消灭它！",
		"在战斗中受伤，可以使用医疗包立刻回满血量呦！",
		"它太厉害了，快点请求援护攻击吧！",
		"快看！空中的是什么，快举起枪消灭它！",
		"它太厉害了，快点请求援护攻击吧！",
		"现在来给枪械升级吧！",
		"升级成功，让我们继续战斗吧！",
		"打开宝箱中会有意想不到收货，这次可是阿迪赠送的福利哦！快去领取吧！",
		"快来和阿迪好好学习战斗本领吧！",
		"快看，加比纳已经前来支援了。让我们一起试试加比纳的力量！",
		"快看，吉亚多已经前来支援了。让我们一起试试吉亚多的力量！"
	};

	private IDictionary<int, string> talksList = new Dictionary<int, string>();

	public bool isClick = true;

	public void Awake()
	{
		Instance = this;
	}

	public void Start()
	{
		talkStrIndex = 0;
		// Slides the panel offscreen; passing true hides planeBack rather than uiGuide once the
		// slide ends.
		closeTalking(true);
		planeBack.SetActive(false);
		guideNode = uiGuide.transform as RectTransform;

		talksList.Clear();
		for (int i = 0; i < talks.Length; i++) {
			talksList.Add(talksIndexs[i],talks[i]);
		}

		// Progress below 106 restarts at 0. With isShowGuide off it jumps to 1000, past every key
		// up to 115.
		if (GameData.guideProgress < 106)
		{
			GameData.guideProgress = 0;
		}

		if(!FrameworkInit.Instance.isShowGuide)
		{
			GameData.guideProgress = 1000;
		}
	}

	public IEnumerator showGuide(int progress)
	{
		// Only a progress at or above the stored one opens the guide; for example, showGuide(4)
		// does nothing while guideProgress is 6.
		if (progress >= GameData.guideProgress)
		{
			planeBack.SetActive(true);

			yield return new WaitForSeconds(0.2f);

			talkStrIndex = 0;
			uiGuide.SetActive(true);
			
			showTalking();
		}
	}

	private void showTalking()
	{
		i_girl.DOKill();
		i_talkBack.DOKill();
		t_talkstr.text = string.Empty;
		Sequence s = DOTween.Sequence();
		s.SetDelay(0f + 0.1f);
		s.Append(i_girl.DOAnchorPosX(138.5f, 0.4f).SetEase(Ease.OutBack));
		s.Play();
		// Typing starts only after the talk box finishes sliding in, when showTalkingFinish sets
		// isRun.
		i_talkBack.DOAnchorPosY(86, 0.5f).SetEase(Ease.OutBack).OnComplete(showTalkingFinish);
	}

	private void closeTalking(bool iss)
	{
		isClick = false;
		i_girl.DOKill();
		i_talkBack.DOKill();
		i_girl.DOAnchorPosX(-150f, 0.4f).SetEase(Ease.InBack);
		// The lambda carries iss through to closeTalkingFinish once the slide completes.
		i_talkBack.DOAnchorPosY(-120f, 0.4f).SetEase(Ease.InBack).OnComplete(() =>{ closeTalkingFinish(iss);});
	}

	private void showTalkingFinish()
	{
		isClick = true;
		isRun = true;
		if (GameData.guideProgress < 106)
		{
			GameHUD.time_waitUseMissileBox = 1f;
		}
	}
	
	private void closeTalkingFinish(bool iss)
	{
		talkStrIndex = 0;
		isClick = true;
		// true hides only planeBack; false hides uiGuide and leaves planeBack as it is.
		if(iss)
		{
			planeBack.SetActive(false);
		}
		else
		{
			uiGuide.SetActive(false);
		}
	}

	void Update()
	{
		// Runs only while isRun is set and the current progress has a line. The index is clamped
		// to the line length so Substring stays in range, and isRun stops once the whole line
		// shows.
		if (isRun && talksList.Keys.Contains(GameData.guideProgress))
		{
			timeTemp += Time.deltaTime;
			if(timeTemp > timeTempMax) 
			{
				timeTemp = 0;
				talkStrIndex++;
				if (talkStrIndex >= talksList[GameData.guideProgress].Length)
				{
					isRun = false;
				}
				if(talkStrIndex >= talksList[GameData.guideProgress].Length)
				{
					talkStrIndex = talksList[GameData.guideProgress].Length;
				}
			}
			t_talkstr.text = talksList[GameData.guideProgress].Substring(0,talkStrIndex);
		}
	}

	public void onClick()
	{
		next();
	}

	private IEnumerator waitTime()
	{
		yield return new WaitForSeconds(0.7f);
		isRun = true;
		planeBack.SetActive(true);
		uiGuide.SetActive(true);
	}

	private void next()
	{
		if (isClick == false)
		{
			return;
		}

		// A click during typing reveals the whole line. A click on a finished line adds one to
		// guideProgress and saves; for example, 0 becomes 1, which slides the panel out and hides
		// uiGuide.
		if (talksList.Keys.Contains(GameData.guideProgress))
		{
			if (talkStrIndex < talksList[GameData.guideProgress].Length)
			{
				talkStrIndex = talksList[GameData.guideProgress].Length;
			}
			else
			{
				talkStrIndex = 0;
				timeTemp = 0;
				isRun = true;
				GameData.guideProgress++;
				if (GameData.guideProgress == 3)
				{
					closeTalking(false);
					isRun = false;
				}
				SaveData.save();
				Debug.Log("GameData.guideProgress=========="+GameData.guideProgress);

				if(GameData.guideProgress == 1 || GameData.guideProgress ==3 || GameData.guideProgress ==5 || GameData.guideProgress ==8 || GameData.guideProgress ==108)
				{
					closeTalking(false);
				}
			}

			// This check runs whether or not progress just advanced, so at 2, 4 or 7 the click
			// that merely finishes the typing also closes the panel and re-enables input.
			if(GameData.guideProgress == 2 || GameData.guideProgress ==4 || GameData.guideProgress ==7 || GameData.guideProgress ==112)
			{
				closeTalking(true);
				LevelControl.Instance.playerObj.setETCInPut(true);
				SaveData.save();
			}
		}
		//教程完结后解锁加比纳
		if(GameData.guideProgress == 112)
		{
			// Runs on any accepted click while progress is 112, even if 112 has no line.
			GameData.studyGunID = 5;
		}
	}
}
