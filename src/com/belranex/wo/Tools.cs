/*
 * Its public methods only log an error naming the carrier; the static constructor still creates
 * the named Java object on first use.
 */
using UnityEngine;

namespace com.belranex.wo
{
	public static class Tools
	{
		static string _tag;

		static Tools()
		{
			_tag = "WOTools";
			plugin = new AndroidJavaObject("com.belranex.unity.wo.Tools");
		}

		static AndroidJavaObject plugin;

		static void call(string method)
		{
			DEBUG.LogError(string.Format ("[{0}] Tools.{1}() is only valid for ChinaUnicom.", _tag, method));
		}

		public static void MoreGames()
		{
			call("MoreGames");
		}
		public static void Exit()
		{
			call("Exit");
		}
	}
}
