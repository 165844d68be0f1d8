// The start's typed commands: a tap reaches only a wired control on the screen, show reads and set
// writes saves and inspector fields, so no typed probe grants a paid good.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	// The error lines that the commands print.
	static string[] Run(params string[] lines)
	{
		TextWriter was = Console.Out;
		var w = new StringWriter();
		Console.SetOut(w);
		try { foreach (string l in lines) Program.Run(l); }
		finally { Console.SetOut(was); }
		return w.ToString().Split('\n').Where(l => l.StartsWith("error:")).ToArray();
	}

	[Fact]
	public void TypedProbesCannotGrantAndHiddenButtonsDoNothing()
	{
		Harness.Boot();
		Assert.Equal(7, Run("click SdkControl.OnBillingPublic 1", "click Shop.buyGoldOK 1", "click HeroScript.buyHeroOK",
			"show SdkControl._Instance.successCallBack(4)", "set SdkControl.enableSDK false", "click Shop.buyGold 1",
			"click QiangxieScript.buy").Length);
		Assert.Equal((0, 0, 0), (GameData.gold, GameData.diamond, GameBean.pifuBean[2].yongyou));
		Assert.True(SdkControl.enableSDK);
		// the armoury slides in: its buy is on the screen; closed, it is not
		Assert.Empty(Run("set GameData.gold 9000", "click QiangxieScript.OpenQiangxiePanel 0", "frames 30", "click QiangxieScript.tab 3",
			"click QiangxieScript.buy", "click QiangxieScript.CloseQiangxiePanel", "frames 30"));
		Assert.Equal((1, 1000), (GameBean.qiangxieBean[3].yongyou, GameData.gold));
		Assert.Single(Run("click QiangxieScript.tab 4"));
		// the shop's buy asks billing, which answers unpaid
		Assert.Empty(Run("click Shop.openShop 2", "click Shop.openShop 0", "click Shop.buyGold 1", "frames 1"));
		Assert.Contains(UnityPlayerActivity.calls, c => c.Contains("(1, OnBillingPublic)"));
		Assert.Equal(1000, GameData.gold);
	}
}
