/*
 * Tests small components: a spinner, a periodic garbage collector and a messenger helper that both
 * survive scene loads, and platform fixes that apply a stored transform value on enable. Fix
 * builds each fix on an inactive object so that its platform list and reverse flag are set before
 * OnEnable runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Job 20: spin, periodic collection, listener clean-up and per-platform fixes.</summary>
public class SmallBehaviourTests : GameTest
{
	[Fact]
	public void AutorotationSpinsSpeedDegreesASecondAboutUp()
	{
		Autorotation spin = new GameObject("Pickup").AddComponent<Autorotation>();
		spin.speed = 60f;
		// Three half-second frames at 60 degrees a second give 1.5 × 60 = 90 degrees about y and
		// none about x.
		Tick(3, 0.5f);
		Assert.Equal(90f, spin.transform.eulerAngles.y, 3);
		Assert.Equal(0f, spin.transform.eulerAngles.x, 3);
	}

	[Fact]
	public void CollectGCAndMessengerHelperSurviveLoadsCollectEveryNFramesAndClearListenersOnDisable()
	{
		// The frequency is static, so the finally block puts back 60 for other tests.
		CollectGC.GCFrameFrequency = 3;
		try
		{
			CollectGC gc = new GameObject("GC").AddComponent<CollectGC>();
			MessengerHelper helper = new GameObject("Messenger").AddComponent<MessengerHelper>();
			Engine.RegisterScene("Next", null);
			Application.LoadLevelAsync("Next");
			Tick(3);
			Assert.True(gc);
			Assert.True(helper);

			// Generation 2 counts rise only on a full collection. With a frequency of 3, the next
			// two frames collect nothing and the third collects once.
			int collections = GC.CollectionCount(2);
			Tick(2);
			Assert.Equal(collections, GC.CollectionCount(2));
			Tick();
			Assert.Equal(collections + 1, GC.CollectionCount(2));

			int heard = 0;
			Messenger.AddListener("Ping", () => heard++);
			Messenger.Broadcast("Ping");
			// Disabling the helper clears the Messenger listeners, so the second broadcast goes
			// unheard.
			helper.enabled = false;
			Messenger.Broadcast("Ping");
			Assert.Equal(1, heard);
		}
		finally
		{
			CollectGC.GCFrameFrequency = 60;
		}
	}

	static T Fix<T>(bool reverse, params Platform[] platforms) where T : PlatformsFixBase
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		T fix = go.AddComponent<T>();
		fix.reverse = reverse;
		fix.platforms = new List<Platform>(platforms);
		return fix;
	}

	[Fact]
	public void PlatformFixesApplyOnEnableForListedPlatformsOrUnlistedWithReverse()
	{
		Vector3 v = new Vector3(1f, 2f, 3f);
		// The listed fix names Android and applies. The unlisted one names other platforms and
		// leaves scale at one. Reverse flips the rule, so the reversed fix applies.
		PlatformsFixLocalPosition listed = Fix<PlatformsFixLocalPosition>(false, Platform.Android);
		PlatformsFixLocalScale unlisted = Fix<PlatformsFixLocalScale>(false, Platform.IOS, Platform.Editor);
		PlatformsFixLocalScale reversed = Fix<PlatformsFixLocalScale>(true, Platform.IOS, Platform.Editor);
		listed.localPosition = unlisted.localScale = reversed.localScale = v;
		foreach (PlatformsFixBase f in new PlatformsFixBase[] { listed, unlisted, reversed })
			f.gameObject.SetActive(true);

		Assert.Equal(v, listed.transform.localPosition);
		Assert.Equal(Vector3.one, unlisted.transform.localScale);
		Assert.Equal(v, reversed.transform.localScale);

		// Disabling and re-enabling applies the fix again, restoring the stored position.
		listed.transform.localPosition = Vector3.zero;
		listed.enabled = false;
		listed.enabled = true;
		Assert.Equal(v, listed.transform.localPosition);
	}
}
