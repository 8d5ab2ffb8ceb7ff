/*
 * Shrinks the target while it is pressed and tweens it back to its rest or hover scale on release.
 * On press it also lays a copy of the lighting target's sprite over it, tinted with LightingColor.
 * On release that copy fades out and is destroyed. Start records the rest scale once, and the
 * press and hover handlers call it first if the engine has not. Disabling the component snaps any
 * scale tween back to the rest scale and removes the overlay.
 */
using UnityEngine;

/// <summary>
/// Simple tween animation when you click on a button.
/// </summary>

public class ButtonScaleLighting : MonoBehaviour
{
	public Transform tweenTarget;
	public Transform lightingTarget;
	public Vector3 hover = new Vector3(1f, 1f, 1f);
	/// <summary>
	/// This is multiplied component-wise with the rest scale. For example, a rest scale of (2,2,1)
	/// becomes (1.9,1.9,0.95) while pressed.
	/// </summary>
	public Vector3 pressed = new Vector3(0.95f, 0.95f, 0.95f);
	public float duration = 0.05f;
	public Color LightingColor = Color.white;
	/// <summary>
	/// This is the overlay's starting alpha. On release it fades from here to 0 over
	/// LightingDuration seconds.
	/// </summary>
	[Range(0f, 1f)] public float LightingAlpha = 0.2f;
	public float LightingDuration = 0.2f;

	Vector3 mScale;
	bool mStarted = false;
    UITexture mLightTexture;

	void Start()
	{
		if (!mStarted)
		{
			mStarted = true;
			if (tweenTarget == null) tweenTarget = transform;
			// The overlay copies the UISprite found on lightingTarget, so that target needs one.
			if (lightingTarget == null) lightingTarget = tweenTarget;
			mScale = tweenTarget.localScale;
		}
	}

	void OnEnable()
	{
		// On re-enable, the hover scale is restored if the pointer is still over the button.
		if (mStarted) OnHover(UICamera.IsHighlighted(gameObject));
	}

    void CreateLightTexture()
    {
        UISprite sprite = lightingTarget.GetComponent<UISprite>();
		
		if (mLightTexture == null)
		{
            // The sprite's pixel rectangle in the atlas is converted to normalized texture
            // coordinates, so the overlay shows the same region of the atlas texture.
            UISpriteData uv = sprite.GetAtlasSprite();
            Rect uvRect = new Rect(uv.x, uv.y, uv.width, uv.height);
            uvRect = NGUIMath.ConvertToTexCoords(uvRect, sprite.mainTexture.width, sprite.mainTexture.height);

            UITexture tex = NGUITools.AddChild<UITexture>(lightingTarget.gameObject);
            tex.mainTexture = sprite.mainTexture;
            tex.uvRect = uvRect;
            tex.width = sprite.width;
            tex.height = sprite.height;
            tex.pivot = sprite.pivot;

            // The slice, fill and flip settings are copied so the overlay's shape matches the
            // sprite's.
            tex.type = sprite.type;
            tex.leftType = sprite.leftType;
            tex.rightType = sprite.rightType;
            tex.topType = sprite.topType;
            tex.bottomType = sprite.bottomType;
            tex.centerType = sprite.centerType;
            tex.border = sprite.border;

            tex.fillAmount = sprite.fillAmount;
            tex.fillDirection = sprite.fillDirection;
            tex.flip = sprite.flip;

            tex.transform.localPosition = Vector3.zero;
            tex.shader = Shader.Find("Unlit/Text");
            tex.color = LightingColor;
            // One depth above the sprite, so the overlay draws on top of it.
            tex.depth = sprite.depth + 1;
			
			mLightTexture = tex;
		}
		else
		{
			// This branch reuses an overlay that is still fading from the previous release. Its
			// alpha tween is removed so its finish callback cannot destroy the overlay during this
			// press.
			TweenAlpha t = mLightTexture.GetComponent<TweenAlpha>();
			if(t) Destroy(t);
			mLightTexture.transform.parent = sprite.transform;
			mLightTexture.gameObject.layer = lightingTarget.gameObject.layer;
		}
		
		// Both paths reset the alpha and flip, so a reused overlay starts fully lit again.
		mLightTexture.alpha = LightingAlpha;
        mLightTexture.flip = sprite.flip;
    }
	
	void DestroyLightTexture() {
		if(mLightTexture) {
			Destroy(mLightTexture.gameObject);
			mLightTexture = null;
		}
	}

	void OnDisable()
	{
		if (mStarted && tweenTarget != null)
		{
			TweenScale ts = tweenTarget.GetComponent<TweenScale>();

			if (ts != null)
			{
				ts.value = mScale;
				ts.enabled = false;
			}
		}
        // Removing the overlay here keeps a disabled button from leaving a lit copy behind.
        DestroyLightTexture();
	}

	void OnPress (bool isPressed)
	{
		if (enabled)
		{
			if (!mStarted) Start();

			if (isPressed)
			{
                tweenTarget.transform.localScale = Vector3.Scale(mScale, pressed);
				CreateLightTexture();
			}
			else
			{
                // Release relies on CreateLightTexture having run on the matching press, because
                // it fades mLightTexture.
                TweenScale.Begin(tweenTarget.gameObject, duration, UICamera.IsHighlighted(gameObject) ? Vector3.Scale(mScale, hover) : mScale).method = UITweener.Method.EaseInOut;
			    TweenAlpha ta = TweenAlpha.Begin(mLightTexture.gameObject, LightingDuration, 0f);
			    ta.method = UITweener.Method.EaseInOut;
			    // When the fade finishes, the overlay is destroyed and the reference is cleared
			    // for the next press.
			    ta.AddOnFinished(DestroyLightTexture);
			}
		}
	}

	void OnHover (bool isOver)
	{
		if (enabled)
		{
			if (!mStarted) Start();
            TweenScale.Begin(tweenTarget.gameObject, duration, isOver ? Vector3.Scale(mScale, hover) : mScale).method = UITweener.Method.EaseInOut;
		}
	}

	void OnSelect (bool isSelected)
	{
		if (enabled)
		{
			// Selecting scales the button up only under the controller scheme. Deselecting always
			// returns it to the rest scale.
			if (!isSelected || UICamera.currentScheme == UICamera.ControlScheme.Controller)
				OnHover(isSelected);
		}
	}
}
