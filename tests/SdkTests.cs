// Sign-in, server sync, billing and analytics on the Android stand-in, and the lobby's paid grants.
using System;
using System.IO;
using System.Linq;
using LitJson;
using TalkingData;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SdkTests
{
	static JsonData Server(string request) =>
		JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Server", request + ".json")));

	// Steps frames until the server's answers have come in (a frame waits up to 1/45 s of real time for them).
	static void StepUntil(Func<bool> done)
	{
		for (int i = 0; i < 200 && !done(); i++)
			Engine.Step(1);
	}

	static string[] Tips() => LobbyHUDControl.Instance.parent.GetComponentsInChildren<Text>(true).Select(t => t.text).ToArray();

	[Fact]
	public void SignInAsksTheDeviceThenFillsSwitchesMailsAndNoticeFromTheServer()
	{
		Harness.Boot();
		Assert.Equal("getUID(SdkControl, setUid)", UnityPlayerActivity.calls[0]);
		string uid = MyData.myUid;
		Assert.False(string.IsNullOrEmpty(uid));
		Assert.Contains("TalkingDataGA.OnStart(YOUR_TALKINGDATA_APP_ID, " + MyData.gameCid + ")", TalkingDataRecord.calls);
		Assert.Contains("TDGAAccount.SetAccount(" + uid + ")", TalkingDataRecord.calls);

		JsonData cs = Server("GetCS"), mails = Server("GetMailList")["mails"], notice = Server("GetNotice")["notice"];
		Func<string, int> kaiguan = k => (int)typeof(GameData).GetField(k).GetValue(null);
		StepUntil(() => GameData.mails.Count > 0 && GameData.noitce.Count > 0 && cs.Keys.All(k => kaiguan(k) == (int)cs[k]));
		Assert.All(cs.Keys, k => Assert.Equal((int)cs[k], kaiguan(k)));
		Assert.Equal(mails.Count, GameData.mails.Count);
		for (int i = 0; i < mails.Count; i++)
		{
			MailData m = GameData.mails[i];
			Assert.Equal(((int)mails[i]["id"], (string)mails[i]["title"], (string)mails[i]["content"], (int)mails[i]["type"], (int)mails[i]["num"]),
				(m.id, m.title, m.content, m.type, m.num));
		}
		Assert.Equal(Enumerable.Range(0, notice.Count).Select(i => (string)notice[i]), GameData.noitce);

		// the SDKs start a second after sign-in
		Engine.Step(50);
		Assert.Contains("InitSDK()", UnityPlayerActivity.calls);

		// a second start on the same device signs in with the same id
		Harness.Boot(freshSave: false);
		Assert.Equal(uid, MyData.myUid);
	}

	[Fact]
	public void UnpaidChargeGrantsNothingAndTells()
	{
		Harness.Boot();
		int gold = GameData.gold;
		Shop.Instance.buyGold(0);
		Assert.Equal(gold, GameData.gold);
		Assert.Contains("支付失败", Tips());
		Assert.Contains("doBilling_YD(0, OnBillingPublic)", UnityPlayerActivity.calls);
		Assert.Single(TalkingDataRecord.calls, c => c.StartsWith("TDGAVirtualCurrency.OnChargeRequest(") && c.EndsWith(", 5000金币, 5, CH, 100, PT)"));
		Assert.DoesNotContain(TalkingDataRecord.calls, c => c.StartsWith("TDGAVirtualCurrency.OnChargeSuccess"));

		// the server's switches pick the carrier: telecom here, still unpaid
		StepUntil(() => GameData.kaiguan_SDK_YD_14 == 1);
		GameData.kaiguan_SDK_YD_14 = 0;
		GameData.kaiguan_SDK_DX_15 = 1;
		QiangxieScript.Instance.OpenQiangxiePanel(0);
		QiangxieScript.Instance.tab(5);
		int lv = GameBean.qiangxieBean[5].lv;
		QiangxieScript.Instance.yijianmanjiButton();
		Assert.Equal("doBilling_DX(12, OnBillingPublic)", UnityPlayerActivity.calls.Last());
		Assert.Equal(lv, GameBean.qiangxieBean[5].lv);
	}

	[Fact]
	public void EachPaidIndexGrantsItsGoods()
	{
		Harness.Boot();
		UnityPlayerActivity.current = new PaidActivity();
		Shop shop = Shop.Instance;
		Func<int[]> items = () => GameData.itemData.Take(3).Select(t => t.num).ToArray();
		Action<int[], int> itemsGrew = (before, n) => Assert.Equal(before.Select(x => x + n), items());

		// 0..3 gold and 4..7 diamonds by the shop's rows (2 and 6 are the gold and diamond packs of Libao, the same rows)
		for (int i = 0; i < 4; i++)
		{
			int gold = GameData.gold, diamond = GameData.diamond;
			shop.buyGold(i);
			Assert.Equal(gold + GameData.goldData[i].num, GameData.gold);
			shop.buyDiamond(i);
			Assert.Equal(diamond + GameData.diamondData[i].num, GameData.diamond);
		}
		// 13 the hero 卡维力 (skin 2)
		Assert.Equal(0, GameBean.pifuBean[2].yongyou);
		SdkControl.onBilling(13);
		Assert.Equal(1, GameBean.pifuBean[2].yongyou);
		// 8 and 9 the suits: skin 1 + guns 3, 14; skin 2 + guns 4, 16
		shop.openLibao(0);
		shop.openLibao(1);
		Assert.All(new[] { GameBean.pifuBean[1].yongyou, GameBean.qiangxieBean[3].yongyou, GameBean.qiangxieBean[14].yongyou,
			GameBean.qiangxieBean[4].yongyou, GameBean.qiangxieBean[16].yongyou }, o => Assert.Equal(1, o));
		// 10 the item pack: 5 of each; 11 the starter pack: 2000 gold and 3 of each, once
		int[] before = items();
		shop.openLibao(2);
		itemsGrew(before, 5);
		int g = GameData.gold;
		before = items();
		shop.openLibao(3);
		itemsGrew(before, 3);
		Assert.Equal((g + 2000, 1), (GameData.gold, GameData.isBuyXinShouBox));
		// 12 one-touch max level of the open gun, through LobbyHUDControl
		QiangxieScript.Instance.OpenQiangxiePanel(0);
		QiangxieScript.Instance.tab(5);
		QiangxieScript.Instance.yijianmanjiButton();
		Assert.Equal(5, GameBean.qiangxieBean[5].lv);
		// 14 in the lobby: every sign-in day's reward at once
		g = GameData.gold;
		int d = GameData.diamond;
		before = items();
		SdkControl.onBilling(14);
		var rest = GameData.qiandaoData.ToList();
		Assert.Equal(g + rest.Where(q => q.type == 0).Sum(q => q.num), GameData.gold);
		Assert.Equal(d + rest.Where(q => q.type == 1).Sum(q => q.num), GameData.diamond);
		Assert.Equal(before.Select((n, k) => n + rest.Where(q => q.type == k + 2).Sum(q => q.num)), items());
		Assert.Equal((GameData.qiandaoData.Count, 1), (GameData.qiandaoNum, GameData.jinriqiandao));

		// every index went to the carrier and was reported paid; the grants were saved
		Assert.Equal(Enumerable.Range(0, 15).Select(i => "doBilling_YD(" + i + ", OnBillingPublic)").OrderBy(s => s),
			UnityPlayerActivity.calls.Where(c => c.StartsWith("doBilling")).OrderBy(s => s));
		Assert.Equal(15, TalkingDataRecord.calls.Count(c => c.StartsWith("TDGAVirtualCurrency.OnChargeSuccess")));
		int savedGold = GameData.gold;
		Harness.Boot(freshSave: false);
		Assert.Equal((savedGold, 1, 5), (GameData.gold, GameBean.pifuBean[2].yongyou, GameBean.qiangxieBean[5].lv));
	}
}
