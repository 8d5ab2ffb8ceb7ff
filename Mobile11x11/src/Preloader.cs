/*
 * Shows a full-screen loading overlay with a spinning indicator and an optional label. Instance
 * creates it from a prefab under the first UIRoot on first access. Show parents and sizes it,
 * activates it, starts the rotation coroutine and runs the optional callback each frame through
 * Update. Hide stops all coroutines and deactivates it. OnDestroy clears the static reference, so
 * the next access to Instance creates a new overlay.
 */
using Selravex.UI;
using System.Collections;
using UnityEngine;

public class Preloader : MonoBehaviour
{
	private const float segmentRotateTime = 0.04f;	
	
	[SerializeField]
	private UIPanel _panel;

	public SelravexUISprite Background
	{
		get{ return _bg; }
	}
	
	[SerializeField]
	private SelravexUISprite _bg;

	[SerializeField]
	private SelravexUISprite _indicator;

	[SerializeField]
	private SelravexUILabel _label;

	private static Preloader _instance = null;
	
	public static Preloader Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = Selravex.SelravexUtils.AddChild<Preloader>(UIRoot.list[0].gameObject, GlobalVars.PreloaderPath);
				_instance.name = "_preloader";
			}
			
			return _instance;
		}
	}

	/// <summary>
	/// show the preloader with the given label alias and an optional per-frame callback
	/// </summary>
	public void Show(string labelAlias = "", System.Action onUpdate = null)
	{		
		_onUpdate = onUpdate;
		
		if (waitInstruction == null)
		{
			// The wait object is created once and reused by every rotation step.
			waitInstruction = new WaitForSeconds(segmentRotateTime);
		}
		
		if (transform.parent == null)
		{
			transform.parent = UIRoot.list[0].transform;
			transform.localPosition = Vector3.zero;
			transform.localRotation = Quaternion.identity;
			transform.localScale = Vector3.one;
			gameObject.layer = UIRoot.list[0].gameObject.layer;
		}
		
		SetSize();

		// Activation comes before StartCoroutine, which Unity refuses on an inactive object.
		_instance.gameObject.SetActive(true);
		
		StartCoroutine(RotateIndicator());

		_label.Alias = labelAlias;
		
		Active = true;
	}

	private System.Action _onUpdate;
	public void HideBG()
	{
		_bg.gameObject.SetActive(false);
	}
	
	public void Hide()
	{
		_onUpdate = null;
		// Stops RotateIndicator, which otherwise loops forever.
		StopAllCoroutines();
		_instance.gameObject.SetActive(false);
		Active = false;
	}
	
	private void Start()
	{
		UICamera.onScreenResize = (UICamera.OnScreenResize) System.Delegate.Combine(UICamera.onScreenResize, new UICamera.OnScreenResize(SetSize));
	}
	
	private void SetSize()
	{
		var size		= NGUITools.screenSize;
		// Converts screen pixels into UIRoot units; the background is then made two units larger
		// than that area.
		size			*= UIRoot.list[0].GetPixelSizeAdjustment(Mathf.RoundToInt(size.y));
		_bg.width		= Mathf.RoundToInt(size.x + 2);
		_bg.height		= Mathf.RoundToInt(size.y + 2);
		
		NGUITools.UpdateWidgetCollider(_bg.gameObject);
	}

	private WaitForSeconds waitInstruction;
	
	private IEnumerator RotateIndicator()
	{
		while(true)
		{
			yield return waitInstruction;
			// A -30 degree turn every 0.04 s gives a full turn in 12 steps, about 0.48 s.
			_indicator.transform.Rotate(0f, 0f, -30f);
		}
	}
	
	private void Update()
	{
		if(_onUpdate != null)
			_onUpdate();
	}
	
	/// <summary>
	/// Whether the preloader is shown
	/// </summary>
	[System.NonSerialized]
	public bool Active;

	private void OnDestroy()
	{
		// A new delegate over the same method and target compares equal, so this removes the one
		// added in Start.
		UICamera.onScreenResize = (UICamera.OnScreenResize) System.Delegate.Remove(UICamera.onScreenResize, new UICamera.OnScreenResize(SetSize));
		_instance = null;			
	}	
}
