/*
 * Holds the shirts placed in one zone of the tactics field in a list and gives each one a world
 * position and a field position based on its index and the shirt count. Every add, remove or swap
 * changes the list and then walks all shirts, setting each to MoveToField and recomputing its
 * CurrentPositionOnField, so positions follow the current count. Highlight drives the zone's light
 * sprite through fixed colours, a coroutine blink or a pulsing alpha tween. Each Highlight call
 * first stops whatever blink, and usually whatever tween, was running.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

using Mobile11x11;

using Library11x11;

public class FieldZone : ExtentionBehaviour {
    public enum HighlightType
    {
        NORMAL,
        INTENSE,
        RED,
        BLINK_RED,
        BLINK_INTENSE
    }
    
    //PARAMS
    [SerializeField]
    private Positions _positionZone;
    public Positions PositionZone { get { return _positionZone; } }

    [SerializeField]
    private Selravex.UI.SelravexUISprite _lightsFieldZone;
    
    public List<BuilderShirt> ShirtObjects = new List<BuilderShirt>();
     
    public int MaxShirt;
    
	float _width;
    
    private Coroutine _blinkCoroutine;
    private TweenAlpha tween;
    //METHODS
    
    void Awake()
    {
        // Width of the light sprite, read once here; GetPositionForShirt spreads shirts across
        // 1.25 times this width.
        _width = _lightsFieldZone.width;
    }
    
    public void AddShirtInteractive(BuilderShirt shirt) {
        ShirtObjects.Add(shirt);
        
        // Sorting by world x makes each shirt's index, and with it its generated field position,
        // match the left-to-right order on screen.
        ShirtObjects.Sort(delegate(BuilderShirt s1, BuilderShirt s2) {
            return s1.transform.position.x < s2.transform.position.x ? -1 : 1;
        });
        
        foreach (BuilderShirt s in ShirtObjects) {
            s.CurrentShirtState = BuilderShirt.ShirtState.MoveToField;
			s.Player.CurrentPositionOnField = GetPositionInField(s);
        }
        if (MonoBehaviourSingleton<TutorialController>.Instance.IsInitPosition())
        {
            EventManager.Instance.callEvent(InGameEvent.TUTORIAL_STEP_DONE, null);
        }
    }
    
    public void AddShirtFromSave(BuilderShirt shirt, eGameState builderType)
    {
        ShirtObjects.Add(shirt);

		// Restored shirts are ordered by the position stored for the current builder: default
		// position in tactics, current field position in substitution, and saved position in every
		// other state.
		switch (builderType)
		{
			case eGameState.E_TEAM_TACTICS:
				ShirtObjects.Sort(delegate(BuilderShirt s1, BuilderShirt s2) {
	            	return s1.Player.DefaultPosition < s2.Player.DefaultPosition ? -1 : 1;
	        	});
				break;
			case eGameState.E_TEAM_SUBSTITUTION:
				ShirtObjects.Sort(delegate(BuilderShirt s1, BuilderShirt s2) {
	            	return s1.Player.CurrentPositionOnField < s2.Player.CurrentPositionOnField ? -1 : 1;
	        	});
				break;
			default:
				ShirtObjects.Sort(delegate(BuilderShirt s1, BuilderShirt s2) {
	            	return s1.Player.SavedPosition < s2.Player.SavedPosition ? -1 : 1;
	        	});
				break;
		}
        
        foreach (BuilderShirt s in ShirtObjects)
        {
            s.CurrentShirtState = BuilderShirt.ShirtState.MoveToField;
            s.Player.CurrentPositionOnField = GetPositionInField(s);
        }
    }
    
    public void AddShirtFromAuto(BuilderShirt shirt)
    {
        // There is no sort here, so shirts keep the order they were added in.
        ShirtObjects.Add(shirt);
        
        foreach (BuilderShirt s in ShirtObjects)
        {
            s.CurrentShirtState = BuilderShirt.ShirtState.MoveToField;
            s.Player.CurrentPositionOnField = GetPositionInField(s);
        }
    }
    
    public void RemoveShirt(BuilderShirt shirt){
        ShirtObjects.Remove(shirt);
        
        foreach (BuilderShirt s in ShirtObjects) {
            s.CurrentShirtState = BuilderShirt.ShirtState.MoveToField;
            s.Player.CurrentPositionOnField = GetPositionInField(s);
        }
    }
    
    public void SwapShirt(BuilderShirt add, BuilderShirt remove){
        // Replacing in place keeps the slot index, so the incoming shirt takes the outgoing
        // shirt's field position.
        ShirtObjects[ShirtObjects.IndexOf(remove)] = add;
        
        foreach (BuilderShirt s in ShirtObjects) {
            s.CurrentShirtState = BuilderShirt.ShirtState.MoveToField;
            s.Player.CurrentPositionOnField = GetPositionInField(s);
        }
        
        MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundBuilderChangePlayer, false, 1f);
    }
   
    public Vector3 GetPositionForShirt(BuilderShirt shirt) {
        if (ShirtObjects.Contains(shirt)) {
            int index = ShirtObjects.IndexOf(shirt);
            float scale = ShirtObjects.Count > 2 ? 1.09f: 1.000f;

            // Shirts are spaced evenly inside a span of 1.25 widths centred on the zone. With
            // width 100 and two shirts, index 0 gives -62.5 + 125/3 ≈ -20.8 and index 1 gives ≈
            // 20.8. With three or more shirts the offsets are stretched by 1.09, and all are
            // multiplied by the field's scale factor before being moved to world space at local y
            // 15.
            float realOffset = -_width * 1.25f / 2 + _width * 1.25f / (ShirtObjects.Count + 1) * (index + 1);
			realOffset *= scale * shirt.Field.Content.FieldScaleFactor;

            return transform.TransformPoint(new Vector3(realOffset, 15, 0f));
        }
        else {
            Debug.LogError("GetPositionForShirt: ShirtObjects doesn't contain shirt");
            return new Vector3(0f, 0f, 0f);
        }
    }
    
    public Positions GetPositionInField(BuilderShirt shirt) {
		// A lone shirt takes the zone's own position; with more shirts, the generated position
		// depends on the 1-based index and the count.
		if (ShirtObjects.Count > 1)
		{
	        return Position.Generate(PositionZone, ShirtObjects.IndexOf(shirt) + 1, ShirtObjects.Count);
		}
		else
		{
			return PositionZone;
		}
    }
    
    public bool IsFree
    {
        get
        {
            // MaxShirt is the zone's capacity, and ShirtInteraction checks this before placing a
            // shirt.
            return ShirtObjects.Count < MaxShirt;   
        }
    }
    
    Color normalColor = new Color32(200,255,0,80);
    Color softColor = new Color32(153,255,153,128);
    Color redColor = new Color32(255,153,153,128);
    Color intenseColor = new Color32(194,255,75,255);
    public void Highlight(HighlightType t)
    {
        // A running blink is stopped and the sprite is shown again at the normal colour, because
        // the blink may have left it hidden.
        if (_blinkCoroutine != null)
        {
            StopCoroutine(_blinkCoroutine);
            _blinkCoroutine = null;
            _lightsFieldZone.gameObject.SetActive(true);
            _lightsFieldZone.color = normalColor;
        }
        
        // A running pulse survives only a repeated BLINK_INTENSE request, so asking for it again
        // does not restart the tween.
        if (tween != null && t != HighlightType.BLINK_INTENSE)
        {
            tween.enabled = false;
            tween = null;
            _lightsFieldZone.color = normalColor;
        }
        
        switch (t)
        {
            case HighlightType.NORMAL:
                _lightsFieldZone.color = normalColor;
                break;
            case HighlightType.INTENSE:
                _lightsFieldZone.color = softColor;
                break;
            case HighlightType.RED:
                _lightsFieldZone.color = redColor;
                break;
            case HighlightType.BLINK_RED:
                _blinkCoroutine = StartCoroutine(Blink(redColor));
                break;
            case HighlightType.BLINK_INTENSE:
                if (tween == null)
                {
                    _lightsFieldZone.color = intenseColor;
                    // This pulses alpha between 0 and 200/255 in ping-pong. tweenFactor is taken
                    // from the current alpha (1 after intenseColor is set), so the pulse starts
                    // from the colour already shown.
                    tween = TweenAlpha.Begin(_lightsFieldZone.gameObject, 1, 200f / 255f);
                    tween.from = 0;
                    tween.tweenFactor = Mathf.InverseLerp(tween.from, tween.to, _lightsFieldZone.color.a);
                    tween.style = UITweener.Style.PingPong;
                }
                break;
        }
    }
    
    IEnumerator Blink(Color color)
    {
        Color prevColor = _lightsFieldZone.color;
        _lightsFieldZone.color = color;
        
        // Five toggles 0.2 s apart leave the sprite hidden, so it is then forced visible and the
        // earlier colour is restored. Clearing the handle tells Highlight there is nothing left to
        // stop.
        for (int i = 0; i < 5; i++)
        {
            yield return (new WaitForSeconds(0.2f));
            _lightsFieldZone.gameObject.SetActive(!_lightsFieldZone.gameObject.activeSelf);
        }
        
        _lightsFieldZone.gameObject.SetActive(true);
        _lightsFieldZone.color = prevColor;
        
        _blinkCoroutine = null;
    }
}
