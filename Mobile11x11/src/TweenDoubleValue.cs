/*
 * Tweens a double between from and to, passing each step through the inherited value setter so
 * OnChange listeners fire only when the number actually changes.
 */
using UnityEngine;

[AddComponentMenu("Utils/Tween/Tween Double Value")]
public class TweenDoubleValue : TweenValue<double>
{
	protected override void OnUpdate(float factor, bool isFinished)
	{
		// Linear blend: from 10 to 20 at factor 0.25 gives 12.5, and factors 0 and 1 land exactly
		// on the end points.
		this.value = this.from * (1f - factor) + this.to * factor;
	}
	public static TweenDoubleValue BeginNewTween(GameObject go, float duration, double from, double to, EventDelegate changeDelegate)
   {
       return BeginNewTween<TweenDoubleValue>(go, duration, from, to, changeDelegate);
   }

   public static TweenDoubleValue BeginNewTween(GameObject go, float duration, double from, double to, EventDelegate.Callback changeCallback)
   {
       return BeginNewTween<TweenDoubleValue>(go, duration, from, to, new EventDelegate(changeCallback));
   }

   public static TweenDoubleValue BeginNewTween(GameObject go, float duration, double from, double to)
   {
       return BeginNewTween<TweenDoubleValue>(go, duration, from, to, null);
   }
}
