/*
 * Adds one camera key marker per call to an NGUI grid, and slides the panel in or out by playing a
 * position tween forward or in reverse.
 */
using UnityEngine;

public class AnimKeyCameraUIController : MonoBehaviourSingleton<AnimKeyCameraUIController>
{
    public UIGrid grid;
    public TweenPosition tween;
    public GameObject keyPrefab;
    
    public AnimKeyCameraUIController() : base (false)
    {        
    }

    public void AddKey(int frame, Viewer.CameraManager.eAnimationCameraKeyType type)
    {
        var obj = NGUITools.AddChild(grid.gameObject, keyPrefab);

		var key = obj.GetComponent<UICameraAnimationKey>();

        key.FrameKey = frame;
        key.Type = type;

        // The frame is zero-padded to eight digits, so names compare in frame order as text: frame
        // 42 gives 00000042, which sorts before 00000100.
        key.gameObject.name = frame.ToString ("D8");

        Reposition();

		// Dragging a key scrolls the list, because its drag script gets the grid's scroll view.
		key.GetComponent<UIDragScrollView>().scrollView = key.transform.parent.GetComponent<UIScrollView>();
    }

    public void ShowPanel()
    {
        tween.PlayForward();
    }

    public void HidePanel()
    {
        tween.PlayReverse();
    }

    public void Reposition()
    {
        Debug.Log("Reposition");
        grid.repositionNow = true;
    }
}
