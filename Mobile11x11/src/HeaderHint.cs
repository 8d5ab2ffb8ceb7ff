/*
 * A BaseHint variant that shows for two seconds with tighter content pads and places its content
 * at half the background height. On every reposition after sizing, it keeps the background on
 * screen and moves the whole hint by any overflow the background cannot absorb; InverseY mirrors
 * it vertically.
 */
using UnityEngine;
using Selravex.UI;

public class HeaderHint : BaseHint
{
    protected float posFactor;

    protected override void Awake()
    {
        base.Awake();

        SetContentPad(60, 60, 16, 20);
        // Set in Awake so that BaseHint.Start builds its wait with two seconds.
        ShowTime = 2;
        // The background's x offset as a fraction of its width, so the offset can scale with the
        // width later.
        posFactor = _bg.transform.localPosition.x / _bg.width;
    }

	protected override void CorrectPosition()
	{
		base.CorrectPosition();
		// Skips clamping until UpdateSize has sized the background.
		if(sizeUpdated)
			UpdateBgPosition(0,0);
	}

    public override GameObject AddContent(string prefabPath)
    {
        // Unlike the base version, this leaves the content active.
        _content = Selravex.SelravexUtils.AddChild(_bg.gameObject, prefabPath);
        _content.transform.localPosition = new Vector2(0, _bg.height/2);
        return _content;
    }

    protected override void UpdateBgPosition(int minShift = 0, int maxShift = 0)
    {
        Vector3 lastPos = startBgPos;
        // Temporarily moves the baseline x to keep the same width fraction and narrows both limits
        // by that move; startBgPos is restored afterwards.
        float shift = _bg.width * posFactor;
        int minX = BgMinShift - (_bg.width - startBgWidth) / 2 + Mathf.RoundToInt(shift - startBgPos.x);
        int maxX = BgMaxShift + (_bg.width - startBgWidth) / 2 - Mathf.RoundToInt(shift - startBgPos.x);
        startBgPos = new Vector3(shift, startBgPos.y, startBgPos.z);
        base.UpdateBgPosition(minX, maxX);
        // Moves the whole hint by the overflow the background could not absorb.
        transform.localPosition += Vector3.right * _additionalGlobalShift;
        startBgPos = lastPos;
    }

    public void InverseY(bool inverse)
    {
        Vector3 scale = transform.localScale;
        transform.localScale = new Vector3(scale.x, scale.y * (inverse ? -1 : 1), scale.z);
        // The content's y scale is flipped in the same way.
        scale = _content.transform.localScale;
        _content.transform.localScale = new Vector3(scale.x, scale.y * (inverse ? -1 : 1), scale.z);
    }
}
