/*
 * Switches between fullscreen at the last entry of Screen.resolutions and a fixed 900x675 window,
 * and swaps which of the two buttons is visible. Before resizing, it broadcasts
 * FULLSCREEN_MODE_CHANGES with the new state. Both buttons start hidden, so one stays invisible
 * until Maximize or Minimize is called.
 */
using UnityEngine;

public class TopRightPanelController : MonoBehaviour {
    [SerializeField]
	private UIButton _maximizeBtn;
	[SerializeField]
    private UIButton _minimizeBtn;
	
	public static readonly int VK_FRAME_WIDTH = 900;
    public static readonly int VK_FRAME_HEIGHT = 675;

	// Use this for initialization
	void Start () {
		_maximizeBtn.gameObject.SetActive(false);
		_minimizeBtn.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void Maximize()
	{
	    _maximizeBtn.gameObject.SetActive(false);
		_minimizeBtn.gameObject.SetActive(true);
		SetFullscreenOn();
	}

	public void SetFullscreenOn()
	{
        EventManager.Instance.callEvent(InGameEvent.FULLSCREEN_MODE_CHANGES, true);
        // This assumes the last listed resolution is the largest. An empty list would make this
        // index throw.
        var maxResolution = Screen.resolutions[Screen.resolutions.Length - 1];
		Screen.SetResolution(maxResolution.width, maxResolution.height, true);
	}

	public void Minimize()
	{
		_maximizeBtn.gameObject.SetActive(true);
		_minimizeBtn.gameObject.SetActive(false);
		SetFullscreenOff();
	}

	public void SetFullscreenOff()
	{
        EventManager.Instance.callEvent(InGameEvent.FULLSCREEN_MODE_CHANGES, false);
        Screen.SetResolution(VK_FRAME_WIDTH, VK_FRAME_HEIGHT, false);
    }
}
