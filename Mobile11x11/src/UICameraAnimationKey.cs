/*
 * Represents one camera animation key in the timeline UI: it holds the key's frame and type and
 * keeps the icon sprite in step with the type. The Set*Type methods first send the new type to the
 * camera manager and then set Type, which swaps the sprite. Each of them returns early when the
 * key already has the requested type. DeleteKey removes the key from the camera manager and from
 * the replay player's icons, asks the key UI controller to reposition, and then destroys this
 * object.
 */
using UnityEngine;
using ViewerReplay;
using eAnimationCameraKeyType = Viewer.CameraManager.eAnimationCameraKeyType;

public class UICameraAnimationKey : MonoBehaviour
{
   
    public UISprite ico;
    private eAnimationCameraKeyType _type;
    public int FrameKey { get; set; }
    public string linerIco = string.Empty;
    public string pointIco = string.Empty;
    public string curveIco = string.Empty;

    /// <summary>
    /// Setting this changes only the local field and the icon, and does not notify the camera
    /// manager. ico must be assigned, because every known type writes to it. An unknown value is
    /// still stored, but the sprite is left unchanged and a warning is logged.
    /// </summary>
    public eAnimationCameraKeyType Type
    {

        get{ return _type; }
        set
        {
            _type = value;
            switch(_type)
            {
                case eAnimationCameraKeyType.Liner :
                    ico.spriteName = linerIco; 
                    break;
                case eAnimationCameraKeyType.Teleport :
                    ico.spriteName = pointIco;
                    break;
                case eAnimationCameraKeyType.Curve :
                    ico.spriteName = curveIco;                   
                    break;
                default :
                    Debug.LogWarning("[UICameraAnimationKey] Unknown animation type !! ");
                    break;
            }
 
        }
    }

    public void DeleteKey()
    {
        // Deletion runs in order: camera key data first, then the replay icon keyed by the same
        // frame, then layout, and finally this GameObject.
        MonoBehaviourSingleton<Viewer.CameraManager>.Instance.Delete(FrameKey );
        MonoBehaviourSingleton<ReplayMediaPlayerEventController>.Instance.RemoveIco(FrameKey);
        MonoBehaviourSingleton<AnimKeyCameraUIController>.Instance.Reposition();
        Destroy( gameObject );
    }

    public void SetLinerType()
    {
        // Skips the manager call when the type would not change.
        if( Type == eAnimationCameraKeyType.Liner)
        {
            return;
        }
        MonoBehaviourSingleton<Viewer.CameraManager>.Instance.UpdateKeyType(FrameKey, eAnimationCameraKeyType.Liner );
        Type = eAnimationCameraKeyType.Liner;
    }

    public void SetTeleportType()
    {
        if( Type == eAnimationCameraKeyType.Teleport )
        {
            return;
        }
        MonoBehaviourSingleton<Viewer.CameraManager>.Instance.UpdateKeyType(FrameKey, eAnimationCameraKeyType.Teleport);
        Type = eAnimationCameraKeyType.Teleport;
    }

    public void SetCurveType()
    {
        if(Type == eAnimationCameraKeyType.Curve )
        {
            return;
        }
        MonoBehaviourSingleton<Viewer.CameraManager>.Instance.UpdateKeyType( FrameKey, eAnimationCameraKeyType.Curve );
        Type = eAnimationCameraKeyType.Curve;
    }
    public void SetTimeOnMe()
    {
        // The replay is moved to FrameKey before the camera transform for that frame is updated.
        ReplayTimeController.Instance.RewindOn(FrameKey);
        MonoBehaviourSingleton<Viewer.CameraManager>.Instance.UpdateCameraTransform(FrameKey);
    }
}
