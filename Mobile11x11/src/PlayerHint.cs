/*
 * Positions a player hint at its target point and keeps the hint's background from running past
 * the right screen edge.
 */
using UnityEngine;
using Selravex.UI;
using Mobile11x11;

public class PlayerHint : BaseHint
{
  public PlayerHint() {}
  
  protected override void CorrectPosition()
  {
    // Once the size is known, the hint's x is capped so the background's right side, adjusted by
    // the paddings, stays inside half the screen width. Before that, it simply follows the target
    // in world space.
    if (sizeUpdated)
    {
      Vector3 newPos = Utils.TransformPoint(targetObject.transform, SelravexUIRoot.Instance.transform, targetLocalPosition);
      float viewportRightX = SelravexUIRoot.Instance.ScreenWidth/2
        - _bg.transform.localPosition.x - _bg.width
        + BgPadRight - RootPadRight;
      
      if (viewportRightX < newPos.x)
        newPos.x = viewportRightX;
      
      transform.localPosition = newPos;
      UpdateBgPosition();
    }
    else
      transform.position = targetObject.transform.TransformPoint(targetLocalPosition);
  }
}
