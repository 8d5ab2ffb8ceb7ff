/*
 * Tweens a long like the double tween, but blends in double precision and rounds each step back to
 * a whole number before assigning value.
 */
using UnityEngine;

[AddComponentMenu("Utils/Tween/Tween Long Value")]
public class TweenLongValue : TweenValue<long>
{
	protected override void OnUpdate( float factor, bool isFinished )
	{
		// System.Math.Round rounds halves to even, so 0 to 5 at factor 0.5 gives 2.5 and stores 2,
		// while 0 to 3 gives 1.5 and also stores 2.
		value = ( long )System.Math.Round( ( double )( from ) * ( 1f - factor ) + ( double )( to ) * factor );
	}

	public static TweenLongValue BeginNewTween(GameObject go, float duration, long from, long to, EventDelegate changeDelegate)
    {
        return BeginNewTween<TweenLongValue>(go, duration, from, to, changeDelegate);
    }

    public static TweenLongValue BeginNewTween(GameObject go, float duration, long from, long to, EventDelegate.Callback changeCallback)
    {
        return BeginNewTween<TweenLongValue>(go, duration, from, to, new EventDelegate(changeCallback));
    }

    public static TweenLongValue BeginNewTween(GameObject go, float duration, long from, long to)
    {
        return BeginNewTween<TweenLongValue>(go, duration, from, to, null);
    }
}
