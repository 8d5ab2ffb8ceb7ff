/*
 * Renders particle effects through this camera into a screen-sized render texture, which is shown
 * on a UI texture layer created at Start. The texture is rebuilt on each screen resize. When
 * _mapFX is set, Update counter-scales the layer by the map scale and rescales each tracked
 * effect's start size by it. AddFX spawns and tracks effects, and RemoveFX stops tracking them.
 */
using System.Collections.Generic;
using UnityEngine;
using Selravex;

/// <summary>
/// Stores the particle system and its start size at creation, so later scaling works from the
/// original size and does not compound.
/// </summary>
public class FXCameraEffect
{
	protected GameObject _go;
	protected float _initialSize;
	protected ParticleSystem _ptcSys;

	public FXCameraEffect(GameObject fx)
    {
		_go = fx;
		_ptcSys = fx.GetComponent<ParticleSystem>();
		_initialSize = _ptcSys.startSize;
    }

	public GameObject GameObj
    { get { return _go; } }

	public float InitialSize
	{ get { return _initialSize; } }

	public ParticleSystem PtlSystem
    { get { return _ptcSys; } }
}

public class FXCamera : MonoBehaviour
{
    protected static FXCamera _instance = null;
    public static FXCamera Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = FindObjectOfType<FXCamera>();
            }

            return _instance;
        }
    }

    //Parameters
    public Shader _fxLayerShader;
    public Transform _fxParent;
	public string _fxLayerParent = string.Empty;
    public int _fxRelativeDepth;
    public bool _mapFX;

	protected UITexture _fxLayer;
	protected RenderTexture _renderTexture;

	UIRoot _uiRoot;

	Transform _left;
	Transform _top;
	Transform _right;
	Transform _bottom;

	List<FXCameraEffect> _fx;

#region MonoBehaviour functions

	void Start()
	{
		CreateFXLayer();
		OnScreenResize();

		// AddFX adds to this list, so it relies on Start having run first.
		_fx = new List<FXCameraEffect>();

		// Set up the render texture
		_fxLayer.mainTexture = _renderTexture;
		_fxLayer.material.mainTexture = _renderTexture;
		
		EventManager.Instance.addEventListener(InGameEvent.FULLSCREEN_MODE_CHANGES, OnChangeFullscreen);
		// Watch for screen size changes
		UICamera.onScreenResize += OnScreenResize;
	}

	private void OnChangeFullscreen(ExtentionBehaviour.CallEventArgs callEventArgs)
	{
		GetComponent<Camera>().targetTexture = null;
	}

	void OnScreenResize()
	{
		_fxLayer.width = SelravexUIRoot.Instance.ScreenWidth;
		_fxLayer.height = SelravexUIRoot.Instance.ScreenHeight;

		// Recreate the render texture
		Camera c = GetComponent<Camera>();
		// The first call creates the texture with a 16-bit depth buffer. Later calls detach it
		// from the camera and release it before resizing, then reattach it.
		if(_renderTexture == null)
		{
			_renderTexture = new RenderTexture( Screen.width, Screen.height, 16 );
		}
		else
		{
			c.targetTexture = null;
			_renderTexture.Release();
			_renderTexture.width = Screen.width;
			_renderTexture.height = Screen.height;
		}
		
		c.targetTexture = _renderTexture;
		c.ResetAspect();
	}

	void CreateFXLayer()
	{
		GameObject fxLayerObject = new GameObject();
		fxLayerObject.name = "FXLayer";
		fxLayerObject.layer = (LayerMask.NameToLayer( "UI" ));
		
		_fxLayer = fxLayerObject.AddComponent<UITexture>();
		_fxLayer.depth = _fxRelativeDepth;
		_fxLayer.material = new Material( _fxLayerShader );

		// A non-empty _fxLayerParent overrides the inspector's _fxParent, but only when an object
		// with that name is found.
		if(_fxLayerParent.Length > 0)
        {
			GameObject parent = GameObject.Find(_fxLayerParent);
			if (parent)
			{
				_fxParent = parent.transform;
			}
		}
		
		if(_fxParent != null)
		{
			_fxLayer.transform.parent = _fxParent;
		}
	}

	void UpdateFxLayer()
    {
		if (_mapFX)
		{
			var scale = new Vector3();
			
			if (CenterMenu.Instance != null)
			{
				// This is the inverse of the map scale, so MapScale 2 gives a local scale of 0.5
				// on x and y.
				scale.x = 1.0f / CenterMenu.Instance.MapScale;
				scale.y = 1.0f / CenterMenu.Instance.MapScale;
				scale.z = 1.0f;
				_fxLayer.transform.localScale = scale;
				_fxLayer.transform.position = Vector3.zero;
			}
		}
	}

	void UpdateFxSize()
    {
		if (_fx != null && _mapFX && CenterMenu.Instance != null)
		{
			foreach (FXCameraEffect fx in _fx)
			{
				// Scaling starts from the stored initial size, so a start size of 0.3 at MapScale
				// 2 becomes 0.6 no matter what earlier frames did.
				fx.PtlSystem.startSize = fx.InitialSize * CenterMenu.Instance.MapScale;
			}
		}
	}
    
    void Update()
	{
		UpdateFxLayer();
		UpdateFxSize();
	}


	public FXCameraEffect AddFX(Vector3 screenPos, string fxPrefabPath, Transform parent = null)
	{
		var fxState = SelravexUtils.AddChild(this.gameObject, fxPrefabPath);
		var pos = GetComponent<Camera>().ScreenToWorldPoint(screenPos);
		// After the screen-to-world conversion, the effect is moved one unit along world z.
		pos.z++;
		fxState.transform.position = pos;
		if (parent != null)
		{
			fxState.transform.parent = parent;
		}

		var fx = new FXCameraEffect(fxState);
		_fx.Add(fx);
		return fx;
	}

	public void RemoveFX(GameObject fxObj)
	{
		// This drops every tracked entry for that object, but the GameObject itself is not
		// destroyed here.
		_fx.RemoveAll(fx => fx.GameObj == fxObj);
	}

    void OnDestroy()
    {
		EventManager.Instance.removeEventListener(InGameEvent.FULLSCREEN_MODE_CHANGES, OnChangeFullscreen);
		UICamera.onScreenResize -= OnScreenResize;
    }

    #endregion
}
