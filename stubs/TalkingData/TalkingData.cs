// Stands in for the TalkingData analytics SDK: every report is kept in TalkingData.TalkingDataRecord.calls; nothing leaves the machine.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace TalkingData
{
	public static class TalkingDataRecord
	{
		// every report, as "Class.Method(arg, arg)"
		public static readonly List<string> calls = new List<string>();

		[ModuleInitializer]
		internal static void Hook()
		{
			Engine.OnReset += calls.Clear;
		}

		internal static void add(string call, params object[] args)
		{
			// Unlike the SDK, nothing is sent; each argument is turned to text with the invariant
			// culture, so a double 2.5 is kept as "2.5" whatever the machine's culture.
			calls.Add(call + "(" + string.Join(", ", args.Select(a => System.Convert.ToString(a, CultureInfo.InvariantCulture))) + ")");
		}
	}
}

public static class TalkingDataGA
{
	public static void OnStart(string appID, string channelId)
	{
		TalkingData.TalkingDataRecord.add("TalkingDataGA.OnStart", appID, channelId);
	}

	public static void OnEnd()
	{
		TalkingData.TalkingDataRecord.add("TalkingDataGA.OnEnd");
	}

	public static void OnEvent(string actionId, Dictionary<string, object> parameters)
	{
		TalkingData.TalkingDataRecord.add("TalkingDataGA.OnEvent", actionId, string.Join(" ", parameters.Select(p => p.Key + "=" + p.Value)));
	}

	// the SDK's id of this device
	public static string GetDeviceId()
	{
		return UnityPlayerActivity.deviceId();
	}
}

public class TDGAAccount
{
	public static TDGAAccount SetAccount(string accountId)
	{
		TalkingData.TalkingDataRecord.add("TDGAAccount.SetAccount", accountId);
		return new TDGAAccount();
	}
}

public static class TDGAMission
{
	public static void OnBegin(string missionId)
	{
		TalkingData.TalkingDataRecord.add("TDGAMission.OnBegin", missionId);
	}

	public static void OnCompleted(string missionId)
	{
		TalkingData.TalkingDataRecord.add("TDGAMission.OnCompleted", missionId);
	}

	public static void OnFailed(string missionId, string cause)
	{
		TalkingData.TalkingDataRecord.add("TDGAMission.OnFailed", missionId, cause);
	}
}

public static class TDGAVirtualCurrency
{
	public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
	{
		TalkingData.TalkingDataRecord.add("TDGAVirtualCurrency.OnChargeRequest", orderId, iapId, currencyAmount, currencyType, virtualCurrencyAmount, paymentType);
	}

	public static void OnChargeSuccess(string orderId)
	{
		TalkingData.TalkingDataRecord.add("TDGAVirtualCurrency.OnChargeSuccess", orderId);
	}
}
