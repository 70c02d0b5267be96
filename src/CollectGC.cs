/*
 * Persists across scene loads and forces garbage collection every GCFrameFrequency frames (default
 * 60).
 */
using System;
using UnityEngine;

public class CollectGC : MonoBehaviour
{
	public static int GCFrameFrequency = 60;

	public void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}

	private void Update()
	{
		if (Time.frameCount % CollectGC.GCFrameFrequency == 0)
		{
			GC.Collect();
		}
	}
}
