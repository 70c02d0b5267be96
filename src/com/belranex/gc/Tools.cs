/*
 * Shows an exit prompt through a Java billing class. Exit creates a receiver GameObject, then asks
 * Java on the Android UI thread to report the user's choice to that object's GameExitCallback,
 * named as strings.
 */
using UnityEngine;

namespace com.belranex.gc
{
	public static class Tools
	{
		static string _tag;

		/// <summary>
		/// Runs on first use of Tools, so the Java object exists before Exit needs it.
		/// </summary>
		static Tools()
		{
			_tag = "GCTools";
			plugin = new AndroidJavaObject("cn.cmgame.billing.api.GamePayUnity");
		}

		static AndroidJavaObject plugin;

		public static void Exit()
		{
			DEBUG.Log(string.Format ("[{0}][{1}]", _tag, "Exit"));

			var gameobject = new GameObject("CMGC_Exit");
			gameobject.AddComponent<CMGC_Exit>();

			var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			var curActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			curActivity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
				// These strings name the GameObject created above and its method; renaming either
				// breaks the reply.
				plugin.CallStatic("exit", curActivity, "CMGC_Exit", "GameExitCallback");
			}));
		}
	}
}

public class CMGC_Exit : MonoBehaviour {
	void GameExitCallback( string result) {
		if( result == "1") { //1表示退出当前游戏
			DEBUG.Log("Application Quit.");
			Application.Quit();
		}
		// Each exit request makes its own receiver, so this one goes once answered.
		Destroy(gameObject);
	}
}
