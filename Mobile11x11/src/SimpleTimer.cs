/*
 * Provides a timer that moves a value from an initial to a finish value by dt per call to Update.
 * It counts up or down depending on which value is larger. When the finish value is reached,
 * Update runs the action and returns true, and the timer either resets to loop (period) or stops.
 * Init leaves it inactive until Start; Pause keeps the value, while Stop resets it.
 */
using System;
using UnityEngine;

public class SimpleTimer
{
    public bool Active
    {
        get
        { return _active; }
    }

    public SimpleTimer()
    {
        _initial = 0;
        _finish = 0;
        _direction = 0;

        _value = 0;

        _active = false;
        _period = false;
    }

    public void Init( float initialValue, float finishValue, Action action = null, bool period = false)
    {
        _action = action;

        _initial = initialValue;
        _finish = finishValue;

        // Equal values give -1, so the first active Update already meets the finish and fires.
        _direction = (_finish > _initial) ? 1 : -1;

        _active = false;

        _period = period;

        Reset();
    }

    public void Start()
    {
        _active = true;
    }

    public void Reset()
    {
        _value = _initial;
    }

    public void Stop()
    {
        _active = false;
        Reset();
    }

    public void Pause()
    {
        _active = false;
    }

    public bool Update( float dt )
    {
        if( _active )
        {
            // With Init(3, 0), the value falls by dt, so the action fires after 3 seconds of
            // accumulated dt.
            _value += _direction * dt;

            if( _direction < 0 )
            {
                if( _value <= _finish )
                {
                    // The reset or stop happens before the action runs, so the callback can call
                    // Start again to restart the timer.
                    if( _period )
                        Reset();
                    else
                        Stop();

                    if( _action != null )
                    {
                        _action();
                    }

                    return true;
                }
            }
            else
                if( _value >= _finish )
            {
                if( _period )
                    Reset();
                else
                    Stop();

                if( _action != null )
                {
                    _action();
                }

                return true;
            }
        }

        return false;
    }

    private float _initial;
    private float _value;
    private float _finish;
    private float _direction;
    private Action _action;

    private bool _active;
    private bool _period;
}
