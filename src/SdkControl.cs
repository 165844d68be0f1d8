/*
 * Connects the Unity game to native Android code for account setup, in-app billing, exit and a
 * more-games link. On start, SdkControl gets a user string joined with '~'. In test mode or off
 * Android it builds that string from MyData; otherwise it asks the Java activity, which answers
 * through setUid. setUid fills MyData, starts the HTTP fetches and, on Android, starts analytics
 * and a delayed SDK init. onBilling logs a charge request and picks a Java billing method from
 * GameData flags; the result comes back through OnBillingPublic into successCallBack, which grants
 * the item and saves.
 */
using System;
using System.Collections;
using UnityEngine;

public class PublicSDKAndroid
{
	/// <summary>
	/// Created lazily on first access to Instance; it holds no other state, so its methods only
	/// forward calls to Java.
	/// </summary>
	private static PublicSDKAndroid _instance;

	public static PublicSDKAndroid Instance
	{
		get
		{
			if (PublicSDKAndroid._instance == null)
			{
				PublicSDKAndroid._instance = new PublicSDKAndroid();
			}
			return PublicSDKAndroid._instance;
		}
	}

	public void ExitWithUI()
	{
		// Each wrapper looks up Unity's current activity and posts the Java call to the Android UI
		// thread; the delegate captures curActivity, so the call runs later on that thread rather
		// than on Unity's.
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject curActivity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		curActivity.Call("runOnUiThread", new object[]
		{
			new AndroidJavaRunnable(delegate
			{
				curActivity.Call("exit", new object[0]);
			})
		});
	}

	public void doBilling(int BillingIndex, string runtimeScript)
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject curActivity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		curActivity.Call("runOnUiThread", new object[]
		{
			new AndroidJavaRunnable(delegate
			{
				// onBilling passes "OnBillingPublic" as runtimeScript, naming the method on this
				// game's side that receives the billing result.
				curActivity.Call("doBillingPublicSDK", new object[]
				{
					BillingIndex,
					runtimeScript
				});
			})
		});
	}

	public void doBilling_YD(int BillingIndex, string runtimeScript)
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject curActivity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		curActivity.Call("runOnUiThread", new object[]
		{
			new AndroidJavaRunnable(delegate
			{
				curActivity.Call("doBilling_YD", new object[]
				{
					BillingIndex,
					runtimeScript
				});
			})
		});
	}

	public void doBilling_DX(int BillingIndex, string runtimeScript)
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject curActivity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		curActivity.Call("runOnUiThread", new object[]
		{
			new AndroidJavaRunnable(delegate
			{
				curActivity.Call("doBilling_DX", new object[]
				{
					BillingIndex,
					runtimeScript
				});
			})
		});
	}

	public void doBilling_LT(int BillingIndex, string runtimeScript)
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject curActivity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		curActivity.Call("runOnUiThread", new object[]
		{
			new AndroidJavaRunnable(delegate
			{
				curActivity.Call("doBilling_LT", new object[]
				{
					BillingIndex,
					runtimeScript
				});
			})
		});
	}

	public void doBilling_YF(int BillingIndex, string runtimeScript)
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject curActivity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		curActivity.Call("runOnUiThread", new object[]
		{
			new AndroidJavaRunnable(delegate
			{
				curActivity.Call("doBilling_YF", new object[]
				{
					BillingIndex,
					runtimeScript
				});
			})
		});
	}

	public void Login(string className, string runtimeScript)
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject curActivity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		curActivity.Call("runOnUiThread", new object[]
		{
			new AndroidJavaRunnable(delegate
			{
				curActivity.Call("loginPublicSDK", new object[]
				{
					className,
					runtimeScript
				});
			})
		});
	}
}
public class SdkControl : MonoBehaviour
{
	/// <summary>
	/// When false, onBilling grants the purchase immediately with no charge and no analytics
	/// request.
	/// </summary>
	public static bool enableSDK = true;

	public static bool GameTest = false;

	public static bool useSdkExit = true;

	public static bool isMapTuiJian = false;

	public static bool isPingShen = false;

	/// <summary>
	/// Set in Start; the static onBilling dereferences it, so billing before Start throws a
	/// NullReferenceException.
	/// </summary>
	public static SdkControl _Instance;

	/// <summary>
	/// Rebuilt on each Android charge and never cleared, so successCallBack reports success against
	/// the latest order id.
	/// </summary>
	private static string orderID;

	/// <summary>
	/// payName and payPrice are parallel arrays of 16 entries indexed by billing index; on Android
	/// with the SDK enabled, an index outside 0–15 throws in onBilling.
	/// </summary>
	private static string[] payName = new string[]
	{
		"5000金币",
		"10000金币送1000金币",
		"20000金币送3000金币",
		"30000金币送6000金币",
		"500钻石",
		"1000钻石送100钻石",
		"2000钻石送300钻石",
		"3000钻石送600钻石",
		"加比纳套装",
		"卡维力套装",
		"道具礼包",
		"新手礼包",
		"一键满级",
		"卡维力",
		"全部领取",
		"免费礼包"
	};

	private static double[] payPrice = new double[]
	{
		5.0,
		10.0,
		20.0,
		29.0,
		5.0,
		10.0,
		20.0,
		29.0,
		20.0,
		29.0,
		20.0,
		0.1,
		15.0,
		20.0,
		20.0,
		0.0
	};

	private static int sendIndex = -1;

	[HideInInspector]
	public bool isShowMoreGame;

	public void Start()
	{
		SdkControl._Instance = this;
		this.getUserInfo();
		Debug.Log("SdkControl--->Start name==" + name);
	}

	private void getUserInfo()
	{
		// Off Android, PhoneData.initCeShi runs before the uid is assembled from MyData below.
		if (Application.platform != RuntimePlatform.Android)
		{
			PhoneData.initCeShi();
		}
		// Test mode and non-Android platforms both build the uid locally and send it through
		// setUid, so MyData takes the same path either way; only Android without GameTest asks
		// Java for it.
		if (SdkControl.GameTest)
		{
			this.setUid(string.Concat(new string[]
			{
				MyData.myUid,
				"~",
				MyData.gameVer,
				"~",
				MyData.gameCid,
				"~",
				MyData.gameUid,
				"~",
				MyData.merchant
			}));
		}
		else if (Application.platform != RuntimePlatform.Android)
		{
			this.setUid(string.Concat(new string[]
			{
				MyData.myUid,
				"~",
				MyData.gameVer,
				"~",
				MyData.gameCid,
				"~",
				MyData.gameUid,
				"~",
				MyData.merchant
			}));
		}
		else
		{
			this.getUid();
		}
	}

	private IEnumerator initAllSDK()
	{
		// WaitForSeconds uses scaled game time, so with Time.timeScale at 0 the InitSDK call never
		// happens.
		yield return new WaitForSeconds(1f);
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject curActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		curActivity.Call("runOnUiThread", new object[]
		{
			new AndroidJavaRunnable(delegate
			{
				curActivity.Call("InitSDK", new object[0]);
			})
		});
		yield break;
	}

	public void sdkExit()
	{
		PublicSDKAndroid.Instance.ExitWithUI();
	}

	private void OnDestroy()
	{
		TalkingDataGA.OnEnd();
		Debug.Log("TalkingDataGA onDestroy");
	}

	public void setUid(string uid)
	{
		// Needs at least five parts: "u1~2.0~c7~g9~m" sets myUid "u1", gameVer "2.0" and so on.
		// Extra parts are ignored, and fewer throw IndexOutOfRangeException before any fetch
		// starts.
		string[] uidParts = uid.Split('~');
		MyData.myUid = uidParts[0].Trim();
		MyData.gameVer = uidParts[1].Trim();
		MyData.gameCid = uidParts[2].Trim();
		MyData.gameUid = uidParts[3].Trim();
		MyData.merchant = uidParts[4].Trim();
		// The three requests run as independent coroutines with no ordering between them.
		StartCoroutine(MyHttp.Instance.GetCS());
		StartCoroutine(MyHttp.Instance.GetMailList());
		StartCoroutine(MyHttp.Instance.GetNotice());
		if (Application.platform == RuntimePlatform.Android)
		{
			TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", MyData.gameCid);
			TDGAAccount.SetAccount(MyData.myUid);
		}
		Debug.Log("正常获取到 setUid===" + uid);
		if (Application.platform == RuntimePlatform.Android)
		{
			StartCoroutine(this.initAllSDK());
		}
	}

	public void getUid()
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject curActivity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		curActivity.Call("runOnUiThread", new object[]
		{
			new AndroidJavaRunnable(delegate
			{
				// Passes this object's name and "setUid" so the Java side knows where to send the
				// uid string back.
				curActivity.Call("getUID", new object[]
				{
					base.name,
					"setUid"
				});
			})
		});
	}

	public static void onBilling(int index)
	{
		SdkControl.sendIndex = index;
		Debug.Log("计费点ID=" + index);
		if (Application.platform != RuntimePlatform.Android)
		{
			SdkControl._Instance.successCallBack(SdkControl.sendIndex);
			return;
		}
		if (!SdkControl.enableSDK)
		{
			SdkControl._Instance.successCallBack(SdkControl.sendIndex);
			return;
		}
		// Appends DateTime.Now.Ticks to the device id, e.g. "abc" + 638000000000000000 gives
		// "abc638000000000000000"; ticks advance every 100 ns, so repeated purchases get distinct
		// ids.
		SdkControl.orderID = TalkingDataGA.GetDeviceId() + DateTime.Now.Ticks;
		TDGAVirtualCurrency.OnChargeRequest(SdkControl.orderID, SdkControl.payName[index], SdkControl.payPrice[index], "CH", 100.0, "PT");
		// Flags are checked in the order other, YD, DX, LT, and the first one equal to 1 wins; if
		// none is 1, the YD method is used.
		if (GameData.kaiguan_SDK_other_13 == 1)
		{
			PublicSDKAndroid.Instance.doBilling(index, "OnBillingPublic");
			return;
		}
		if (GameData.kaiguan_SDK_YD_14 == 1)
		{
			PublicSDKAndroid.Instance.doBilling_YD(index, "OnBillingPublic");
			return;
		}
		if (GameData.kaiguan_SDK_DX_15 == 1)
		{
			PublicSDKAndroid.Instance.doBilling_DX(index, "OnBillingPublic");
			return;
		}
		if (GameData.kaiguan_SDK_LT_16 == 1)
		{
			PublicSDKAndroid.Instance.doBilling_LT(index, "OnBillingPublic");
			return;
		}
		PublicSDKAndroid.Instance.doBilling_YD(index, "OnBillingPublic");
	}

	private void OnBillingPublic(string result)
	{
		Debug.Log("OnBillingPublic=" + result);
		// int.Parse throws FormatException on a non-numeric result, in which case nothing is
		// granted or saved.
		this.successCallBack(int.Parse(result));
	}

	public void successCallBack(int results)
	{
		Debug.Log("  results=" + results);
		if (Application.platform == RuntimePlatform.Android && !string.IsNullOrEmpty(SdkControl.orderID))
		{
			TDGAVirtualCurrency.OnChargeSuccess(SdkControl.orderID);
		}
		// The billing index is not the shop slot: index 2 grants gift pack 0 and index 3 grants
		// gold slot 3. Index 15 and any other unmatched value grant nothing but still save.
		switch (results)
		{
		case 0:
			Shop.Instance.buyGoldOK(0);
			break;
		case 1:
			Shop.Instance.buyGoldOK(1);
			break;
		case 2:
			Libao.Instance.buyLibaoOK(0);
			break;
		case 3:
			Shop.Instance.buyGoldOK(3);
			break;
		case 4:
			Shop.Instance.buyDiamondOK(0);
			break;
		case 5:
			Shop.Instance.buyDiamondOK(1);
			break;
		case 6:
			Libao.Instance.buyLibaoOK(1);
			break;
		case 7:
			Shop.Instance.buyDiamondOK(3);
			break;
		case 8:
			Libao.Instance.buyLibaoOK(2);
			break;
		case 9:
			Libao.Instance.buyLibaoOK(3);
			break;
		case 10:
			Libao.Instance.buyLibaoOK(4);
			break;
		case 11:
			Libao.Instance.buyLibaoOK(5);
			break;
		case 12:
			LobbyHUDControl.Instance.yijianmanjiOK();
			break;
		case 13:
			HeroScript.Instance.buyHeroOK();
			break;
		case 14:
			// A null GameHUD.Instance means the player is outside a match, so the sign-in screen's
			// buy-all handler receives the purchase instead.
			if (GameHUD.Instance != null)
			{
				GameHUD.Instance.buyOk();
			}
			else
			{
				qiandaoScript.Instance.qiandaoBuyAllOK();
			}
			break;
		}
		SaveData.save();
		Debug.Log("支付成功======");
	}

	public void failCallBack(string results)
	{
		// The results string is ignored; any failure shows the same tip, and cancelCallBack does
		// nothing at all.
		GameData.Instance.openTips("支付失败");
	}

	public void cancelCallBack(string results)
	{
	}

	public void sendMoreGame()
	{
		// Only sets the flag; the Java more-games call happens in linkMoreGame.
		this.isShowMoreGame = true;
	}

	public void linkMoreGame()
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject curActivity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		curActivity.Call("runOnUiThread", new object[]
		{
			new AndroidJavaRunnable(delegate
			{
				curActivity.Call("moreGame", new object[0]);
			})
		});
	}
}
