/*
 * Drives each pay plug-in component through reflection. It reads the private callbacks proxy and
 * invokes the private doPay entry, then plays the Java side by invoking methods on that proxy, and
 * checks the logged Java calls and the handler results. The Plugins table ties each type to its
 * Java package and log tag so one loop can cover them all. The results list collects what the
 * success, failure and cancel handlers report, and those handlers are only seen to fire on the
 * Tick after a callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Job 19: the Android pay plug-ins, their Java callbacks and tools.</summary>
public class PayPluginTests : GameTest
{
	/// <summary>Each plug-in: its type, its Java package under com.belranex.unity, its log tag.</summary>
	static readonly (Type type, string java, string tag)[] Plugins = {
		(typeof(com.belranex.baidu.PayPlugin), "baidu", "Baidu"),
		(typeof(com.belranex.mi.PayPlugin), "mi", "Mi"),
		(typeof(com.belranex.qh360.PayPlugin), "qh360", "QH360"),
		(typeof(com.belranex.egame.PayPlugin), "egame.smspay.offline", "EGameSMSPayOffline"),
		(typeof(com.belranex.wo.PayPlugin), "wo.smspay.offline", "WOSMSPayOffline"),
	};

	readonly List<string> results = new List<string>();

	/// <summary>
	/// Makes a fresh GameObject named after the type; the cast is needed because AddComponent(Type)
	/// returns a Component.
	/// </summary>
	static MonoBehaviour Add(Type type)
	{
		return (MonoBehaviour)new GameObject(type.Name).AddComponent(type);
	}

	/// <summary>The proxy the plug-in handed to its Java object, which Java calls back.</summary>
	static AndroidJavaProxy Callbacks(MonoBehaviour plugin)
	{
		// Reads a private instance field named callbacks; if a plug-in has no such field, GetField
		// gives null and GetValue throws a NullReferenceException.
		return (AndroidJavaProxy)plugin.GetType().GetField("callbacks", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(plugin);
	}

	/// <summary>Starts a purchase of that code (the channel's own pay entry) with handlers that record the result.</summary>
	void DoPay(MonoBehaviour plugin, string code)
	{
		MethodInfo m = plugin.GetType().GetMethod("doPay", BindingFlags.Instance | BindingFlags.NonPublic);
		// Every doPay overload starts with the product code and ends with three handlers, whatever
		// sits between, so the middle slots are filled with "x". For a five-parameter overload n
		// is 2: the code goes at 0, "x" at 1 and the handlers at 2, 3 and 4.
		object[] args = Enumerable.Repeat<object>("x", m.GetParameters().Length).ToArray();
		int n = args.Length - 3;
		args[0] = code;
		args[n] = new Action<string>(c => results.Add("ok " + c));
		args[n + 1] = new Action<string, int, string>((c, e, msg) => results.Add("failed " + c + " " + e + " " + msg));
		args[n + 2] = new Action<string>(c => results.Add("cancel " + c));
		m.Invoke(plugin, args);
	}

	[Fact]
	public void PluginsKeepOneInstanceBuildJavaWithCallbacksAndReportAtEndOfFrame()
	{
		// Two of each plug-in are added. After a frame only the first must survive, which the
		// asserts check through Unity's bool conversion of destroyed objects, and the scene load
		// checks that the survivors outlive it.
		MonoBehaviour[] first = Plugins.Select(p => Add(p.type)).ToArray();
		MonoBehaviour[] copies = Plugins.Select(p => Add(p.type)).ToArray();
		Tick();
		Engine.RegisterScene("Next", null);
		Application.LoadLevelAsync("Next");
		Tick(4);

		for (int i = 0; i < Plugins.Length; i++)
		{
			string java = "com.belranex.unity." + Plugins[i].java, code = "c" + i;
			Assert.True(first[i]);
			Assert.False(copies[i]);
			AndroidJavaProxy callbacks = Callbacks(first[i]);
			Assert.Equal(java + ".Callbacks", callbacks.javaInterface);
			// Exactly one Java PayPlugin per package was made despite the copies, and the next
			// line shows its constructor received the proxy's type name.
			Assert.Single(Engine.Log, l => l.StartsWith("[Log] [Android] new " + java + ".PayPlugin("));
			Assert.Contains("[Log] [Android] new " + java + ".PayPlugin(" + callbacks.GetType().FullName + ")", Engine.Log);

			DoPay(first[i], code);
			Assert.Contains(Engine.Log, l => l.StartsWith("[Log] [Android] " + java + ".PayPlugin.pay(" + code));
			// The simulated Java success is logged at once, but the handler waits for the next
			// Tick, hence Empty before and one entry after.
			callbacks.Invoke("onPaySuccess", new object[] { code });
			Assert.Contains("[Log] [" + Plugins[i].tag + "][onPaySuccess][" + code + "]", Engine.Log);
			Assert.Empty(results);
			Tick();
			Assert.Equal(new[] { "ok " + code }, results);
			results.Clear();
		}
		AssertRanClean();
	}

	[Fact]
	public void FailuresCarryTheirTextAndCancelsAndTestModeReachTheirHandlers()
	{
		MonoBehaviour baidu = Add(typeof(com.belranex.baidu.PayPlugin));
		MonoBehaviour egame = Add(typeof(com.belranex.egame.PayPlugin));
		MonoBehaviour wo = Add(typeof(com.belranex.wo.PayPlugin));
		foreach (MonoBehaviour p in new[] { baidu, egame, wo })
			DoPay(p, "p");
		// Each plug-in turns failure codes into its own text. Known codes get their message, -999
		// and 0 get the same fallback text, and code 3 on the first plug-in gets an empty text.
		Callbacks(egame).Invoke("onPayFailed", new object[] { "p", -104 });
		Callbacks(egame).Invoke("onPayFailed", new object[] { "p", -999 });
		Callbacks(wo).Invoke("onPayFailed", new object[] { "p", 21 });
		Callbacks(wo).Invoke("onPayFailed", new object[] { "p", 0 });
		Callbacks(baidu).Invoke("onPayFailed", new object[] { "p", 3 });
		Callbacks(baidu).Invoke("onPayCancel", new object[] { "p" });
		// All six callbacks are delivered together on this one Tick, in the order they were made.
		Tick();
		Assert.Equal(new[] {
			"failed p -104 非电信用户", "failed p -999 未知错误",
			"failed p 21 SUCCESS_SMS: 短代支付成功", "failed p 0 未知错误",
			"failed p 3 ", "cancel p" }, results);
		Assert.Contains("[Log] [Baidu][onPayCancel][p]", Engine.Log);

		// Test mode answers success at once, without asking Java.
		results.Clear();
		Engine.Log.Clear();
		((com.belranex.wo.PayPlugin)wo).isTest = true;
		DoPay(wo, "t");
		Assert.Equal(new[] { "ok t" }, results);
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("[Log] [Android]"));
	}

	[Fact]
	public void PublicPayOnlyLogsThatItIsNotValidHere()
	{
		foreach (var p in Plugins)
			Add(p.type);
		// The log is cleared so it can be compared exactly to the five errors below.
		Engine.Log.Clear();
		Action<string> ok = c => results.Add(c);
		Action<string, int, string> failed = (c, e, m) => results.Add(c);
		// The public static Pay entries only log an error and never call a handler, even while
		// instances exist.
		com.belranex.baidu.PayPlugin.Pay("a", "1", "t", ok, failed, ok);
		com.belranex.mi.PayPlugin.Pay("a", ok, failed, ok);
		com.belranex.qh360.PayPlugin.Pay("a", "1", "t", ok, failed, ok);
		com.belranex.egame.PayPlugin.Pay("a", ok, failed, ok);
		com.belranex.wo.PayPlugin.Pay("a", ok, failed, ok);
		Tick();
		Assert.Equal(new[] {
			"[Error] [Baidu] PayPlugin.Pay() is only valid for Baidu",
			"[Error] [Mi] PayPlugin.Pay() is only valid for Mi",
			"[Error] [QH360] PayPlugin.Pay() is only valid for QH360",
			"[Error] [EGameSMSPayOffline] PayPlugin.Pay() is only valid for ChinaTelecom",
			"[Error] [WOSMSPayOffline] PayPlugin.Pay() is only valid for ChinaUnicom" }, Engine.Log);
		Assert.Empty(results);
	}

	/// <summary>The only test that touches these Tools: their Java objects are made once per process.</summary>
	[Fact]
	public void ToolsMakeTheirJavaObjectsOnFirstUseAndLogTheirCalls()
	{
		// The expected log shows each Tools class making its Java object once, just ahead of that
		// class's first logged call.
		com.belranex.baidu.Tools.Pause();
		com.belranex.baidu.Tools.Exit();
		com.belranex.wo.Tools.MoreGames();
		com.belranex.wo.Tools.Exit();
		Assert.False(com.belranex.mi.Tools.IsLogin);
		com.belranex.mi.Tools.Login();
		Assert.Equal(new[] {
			"[Log] [Android] new com.belranex.unity.baidu.Tools()",
			"[Error] [Baidu] Tools.Pause() is only valid for Baidu.",
			"[Error] [Baidu] Tools.Exit() is only valid for Baidu.",
			"[Log] [Android] new com.belranex.unity.wo.Tools()",
			"[Error] [WOTools] Tools.MoreGames() is only valid for ChinaUnicom.",
			"[Error] [WOTools] Tools.Exit() is only valid for ChinaUnicom.",
			"[Log] [Android] new com.belranex.unity.mi.Tools()",
			"[Error] [Mi] Tools.Login() is only valid for Mi." }, Engine.Log);
	}

	[Fact]
	public void GcExitAsksJavaOnTheUiThreadAndQuitsOnlyOnOne()
	{
		// Exit creates a CMGC_Exit object to receive the reply, and the Java exit call must be
		// logged after the request to run on the UI thread.
		com.belranex.gc.Tools.Exit();
		GameObject exit = GameObject.Find("CMGC_Exit");
		Assert.NotNull(exit.GetComponent<CMGC_Exit>());
		int ui = Engine.Log.FindIndex(l => l.StartsWith("[Log] [Android] com.unity3d.player.UnityPlayer.currentActivity.runOnUiThread("));
		int call = Engine.Log.IndexOf("[Log] [Android] cn.cmgame.billing.api.GamePayUnity.exit(com.unity3d.player.UnityPlayer.currentActivity, CMGC_Exit, GameExitCallback)");
		Assert.True(ui >= 0 && call > ui);

		// Only the reply "1" requests a quit; "0" leaves the app running.
		exit.SendMessage("GameExitCallback", "0");
		Assert.False(Engine.QuitRequested);
		exit.SendMessage("GameExitCallback", "1");
		Assert.True(Engine.QuitRequested);
	}
}
