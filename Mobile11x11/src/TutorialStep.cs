/*
 * Holds the data for one tutorial step: its type and trigger, progress flags, and layout settings
 * for the message, highlight hole, arrow, image and buttons.
 */
using UnityEngine;

public class TutorialStep
{
	public eTutorStep   Type;
	public eTutorTrigger Trigger;
	/// <summary>
	/// TutorialChain treats the first step whose Done is false as current, so writing this field
	/// moves the chain forward or back.
	/// </summary>
	public bool         Done;
	public string       ContentSuffix = string.Empty;
	public string       Alias = string.Empty;
	public Vector3      MessagePos = Vector3.zero;
	public bool         MessageFlipY;
	public int          MessageLineSpacing = 12;
	public object[]     MessageReplacement;
	public Vector3      HoleOffset;
	public float        HoleScale;
	public float        HoleScaleX;
	public bool         AdjustHoleScaleXToAspect;
	public string       ObgectTag = "TutorialContent";
	public bool         ObjectNeedClick = true;
	public bool         NeedArrow;
	public bool         HolePulsating = true;
	/// <summary>
	/// These two-value Vector3 constructors leave z at 0.
	/// </summary>
	public Vector3      ArrowOffset = new Vector3(150f,150f);
	public Vector3      ArrowDelta = new Vector3(-50f,-50f);
	public float        ArrowAngle = 45f;
	public bool         ArrowFlipX;
	public bool         ArrowFlipY;
	public bool         ShowNext = true;
	public float        TweenDelay = 0.5f;
	public string       GirlSuffix = string.Empty;
	public Vector3      GirlPos = Vector3.zero;
	public bool         GirlFlipX;
	public ButtonInfo[] Buttons;
	public bool         CloseOnButtons;
	public bool         InProgress;
	public int          PivotX;
}
