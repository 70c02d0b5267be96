// Stand-in for NGUI: NGUIDebug.
using UnityEngine;

/// <summary>NGUI's on-screen log; here its lines go to the engine log.</summary>
public class NGUIDebug : MonoBehaviour
{
	/// <summary>Logs the objects as one line, separated by commas.</summary>
	public static void Log(params object[] objs)
	{
		Debug.Log(string.Join(", ", objs));
	}
}
