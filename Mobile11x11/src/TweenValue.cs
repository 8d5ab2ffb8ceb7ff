using UnityEngine;
using System.Collections.Generic;

public abstract class TweenValue<T> : UITweener
{
	/// <summary>
	/// Value to tween from.
	/// </summary>

	public T from;

	/// <summary>
	/// Value to tween to.
	/// </summary>

	public T to;

	/// <summary>
	/// Optional listener, will be notified when the value changes.
	/// </summary>

	public List<EventDelegate> OnChange = new List<EventDelegate>();

	/// <summary>
	/// Store the cached version.
	/// </summary>

	protected T _value;



	/// <summary>
	/// Put the tween into its default tween group.
	/// </summary>

	protected virtual void Reset ()
	{
		tweenGroup = 1;
	}

	/// <summary>
	/// Current value.
	/// </summary>

	public T value
	{
		get { return _value; }
		set
		{
			// Listeners fire only on a real change, so repeated samples of the same value raise no
			// events.
			if (!EqualityComparer<T>.Default.Equals(_value,value))
			{
				_value = value;
				EventDelegate.Execute(OnChange);
			}
		}
	}

	/// <summary>
	/// Will be called from the inherited classes to set the specified new values.
	/// </summary>

	public virtual void PlayForward(T from, T to)
	{
		this.from = from;
		this.to = to;
		ResetToBeginning();
		PlayForward();
	}

	/// <summary>
	/// Tween the value forward.
	/// </summary>

	public virtual void PlayForward (T to)
	{
		// Starts from the current value, so a running tween can be redirected without a jump.
		PlayForward(value, to);
	}

	static public R BeginNewTween<R>(GameObject go, float duration, T from, T to, EventDelegate changeDelegate) where R : TweenValue<T>
	{
		R comp = Begin<R>(go, duration);
		comp.tweenGroup = 1;
		// The value is set before the listener is attached, so this first assignment never reaches
		// the new delegate.
		comp.value = from;
		comp.from = from;
		comp.to = to;

		// Set, not Add: earlier listeners on a reused component are dropped.
		if (changeDelegate != null) 
		{
			comp.SetOnChange(changeDelegate);
		}
		// A zero or negative duration jumps straight to the end value and stops the tweener; the
		// listener is already attached, so it is told of the end value.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}

	/// <summary>
	/// Helper function to set the callback.
	/// </summary>

	public void SetOnChange(EventDelegate.Callback del) { EventDelegate.Set(OnChange, del); }

	/// <summary>
	/// Helper function to set the callback.
	/// </summary>

	public void SetOnChange(EventDelegate del) { EventDelegate.Set(OnChange, del); }

	/// <summary>
	/// Helper function to add a new callback.
	/// </summary>

	public void AddOnChange(EventDelegate.Callback del) { EventDelegate.Add(OnChange, del); }

	/// <summary>
	/// Helper function to add a new callback.
	/// </summary>

	public void AddOnChange(EventDelegate del) { EventDelegate.Add(OnChange, del); }

	/// <summary>
	/// Helper function to remove a callback that was added with AddOnChange.
	/// </summary>

	public void RemoveOnChange (EventDelegate del)
	{
		if (OnChange != null) OnChange.Remove(del);
	}
}
