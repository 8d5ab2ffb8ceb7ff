/*
 * Switches between fullscreen at the last listed screen resolution and a fixed 900x675 window,
 * showing whichever of the two buttons leads to the other mode. The static setters raise
 * FULLSCREEN_MODE_CHANGES before changing the resolution, so listeners hear about the new mode
 * first. The module unmounts itself in Start.
 */
using UnityEngine;
using Mobile11x11;

public class ResizeAndZoom : Module11x11
{
	static public ResizeAndZoom Instance;
	/// <summary>
	/// Window size used when leaving fullscreen.
	/// </summary>
	static public readonly int VK_FRAME_WIDTH = 900;
	static public readonly int VK_FRAME_HEIGHT = 675;

	void Start()
	{
		SelravexUIRoot.Instance.Unmount(this);
	}

	void OnScreenResize()
	{
		// Each button is shown only in the mode opposite to the one it switches to.
		Elements["btMaximize"].gameObject.SetActive(!Screen.fullScreen);
		Elements["btMinimize"].gameObject.SetActive(Screen.fullScreen);
	}

	public void Maximize()
	{
		Elements["btMaximize"].gameObject.SetActive(false);
		Elements["btMinimize"].gameObject.SetActive(true);
		ResizeAndZoom.SetFullscreenOn();
	}

	public static void SetFullscreenOn()
	{
		EventManager.Instance.callEvent(InGameEvent.FULLSCREEN_MODE_CHANGES, true);
		// Unity lists Screen.resolutions from lowest to highest, so the last entry is the largest
		// the display reports.
		Resolution r = Screen.resolutions[Screen.resolutions.Length - 1];
		Screen.SetResolution(r.width, r.height, true);
	}

	public void Minimize()
	{
		Elements["btMaximize"].gameObject.SetActive(true);
		Elements["btMinimize"].gameObject.SetActive(false);
		ResizeAndZoom.SetFullscreenOff();
	}

	public static void SetFullscreenOff()
	{
		EventManager.Instance.callEvent(InGameEvent.FULLSCREEN_MODE_CHANGES, false);
		Screen.SetResolution(VK_FRAME_WIDTH, VK_FRAME_HEIGHT, false);
	}

	protected override void OnDestroy()
	{
		// The OnScreenResize handler is detached before the base cleanup.
		UICamera.onScreenResize -= OnScreenResize;
		base.OnDestroy();
	}
}
