// Stands in for the game's Android activity (UnityPlayer.currentActivity) and the Java SDKs behind it: sign-in, carrier billing (never paid), SDK start, exit, more games.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine
{
	public class UnityPlayerActivity : AndroidJavaObject
	{
		// the activity the game reaches; only tests may swap in another (Engine.Reset puts the unpaid one back)
		public static UnityPlayerActivity current { get; internal set; } = new UnityPlayerActivity();

		// every call the game made on the activity, as "method(arg, arg)"
		public static readonly List<string> calls = new List<string>();

		// the object the game named at sign-in; Java answers it through UnitySendMessage
		static string gameObjectName;

		[ModuleInitializer]
		internal static void Hook()
		{
			Engine.OnReset += () => { current = new UnityPlayerActivity(); calls.Clear(); gameObjectName = null; };
		}

		public override void Call(string methodName, params object[] args)
		{
			if (methodName == "runOnUiThread")
			{
				((AndroidJavaRunnable)args[0])();
				return;
			}
			calls.Add(methodName + "(" + string.Join(", ", args) + ")");
			switch (methodName)
			{
			case "getUID":
				gameObjectName = (string)args[0];
				SendToGame((string)args[1], identity());
				break;
			case "doBillingPublicSDK":
			case "doBilling_YD":
			case "doBilling_DX":
			case "doBilling_LT":
			case "doBilling_YF":
				answerBilling((int)args[0], (string)args[1]);
				break;
			case "InitSDK":
			case "exit":
			case "moreGame":
			case "loginPublicSDK":
				break;
			default:
				base.Call(methodName, args);
				break;
			}
		}

		// the carrier's answer to a charge: here never paid
		protected virtual void answerBilling(int index, string paidCallback)
		{
			SendToGame("failCallBack", index.ToString());
		}

		// UnitySendMessage(gameObjectName, method, arg)
		protected void SendToGame(string method, string arg)
		{
			GameObject.Find(gameObjectName).SendMessage(method, arg);
		}

		// this device's identity "uid~ver~cid~gameUid~merchant": the id kept on the device, the program's version,
		// the platform as channel, the machine's user and the machine
		static string identity()
		{
			return deviceId() + "~" + Assembly.GetEntryAssembly().GetName().Version + "~" + Environment.OSVersion.Platform
				+ "~" + Environment.UserName + "~" + Environment.MachineName;
		}

		// made on first use and kept under persistentDataPath
		internal static string deviceId()
		{
			string file = Path.Combine(Application.persistentDataPath, "device_id.txt");
			if (!File.Exists(file))
				File.WriteAllText(file, Guid.NewGuid().ToString("N"));
			return File.ReadAllText(file).Trim();
		}
	}
}
