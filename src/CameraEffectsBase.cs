/*
 * Drives a shared effects camera from a list of registered calls. The first call registered sets
 * the camera depth, and the depth -100 turns the camera off. Quality level 0 keeps the camera off,
 * and subclasses override doRender to toggle extra objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class CameraEffectsBase : MonoBehaviour
{
	/// <summary>
	/// Sentinel depth: any depth above it enables the camera.
	/// </summary>
	private const float disable = -100f;

	/// <summary>
	/// Set by whichever instance wakes last; the static Add and Remove do nothing until one exists.
	/// </summary>
	private static CameraEffectsBase instance;

	protected Camera mCamera;

	private List<CameraEffectsCall> calls;

	private void Awake()
	{
		CameraEffectsBase.instance = this;
		this.mCamera = base.camera;
		this.calls = new List<CameraEffectsCall>();
		Messenger.AddListener("OnQualityChange", delegate
		{
			if (QualitySettings.GetQualityLevel() == 0)
			{
				this.doRender(CameraEffectsBase.disable);
			}
			else
			{
				this.render();
			}
		});
	}

	private void Start()
	{
		this.doRender(CameraEffectsBase.disable);
	}

	/// <summary>
	/// Returns true only when the depth actually changes, so overrides toggle their objects only
	/// then.
	/// </summary>
	protected virtual bool doRender(float depth)
	{
		if (this.mCamera && this.mCamera.depth != depth)
		{
			this.mCamera.depth = depth;
			this.mCamera.enabled = (depth > CameraEffectsBase.disable);
			return true;
		}
		return false;
	}

	private void render()
	{
		if (QualitySettings.GetQualityLevel() > 0)
		{
			// The first registered call wins: with A(5) then B(2) the depth is 5, removing A gives
			// 2, and removing both gives -100.
			this.doRender((this.calls.Count > 0) ? this.calls[0].depth : CameraEffectsBase.disable);
		}
	}

	public void add(CameraEffectsCall call)
	{
		// Duplicates are ignored, so a repeated Add does not re-render.
		if (!this.calls.Contains(call))
		{
			this.calls.Add(call);
			this.render();
		}
	}

	public void remove(CameraEffectsCall call)
	{
		if (this.calls.Contains(call))
		{
			this.calls.Remove(call);
			this.render();
		}
	}

	public static void Add(CameraEffectsCall call)
	{
		if (CameraEffectsBase.instance)
		{
			CameraEffectsBase.instance.add(call);
		}
	}

	public static void Remove(CameraEffectsCall call)
	{
		if (CameraEffectsBase.instance)
		{
			CameraEffectsBase.instance.remove(call);
		}
	}
}
