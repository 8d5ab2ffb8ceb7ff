/*
 * Tints a texture to show how recently a ping arrived. Each PING_RECIEVED event resets a timer and
 * sets the last color of _colors. FixedUpdate then fades back through the list towards the first
 * color over _timePeriod seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using Selravex.UI;
using Selravex.Utils;

public class PingIndicator : MonoBehaviour
{
    public List<Color> _colors;
    public float _timePeriod;

    protected Material _material;
    protected SelravexUITexture _texture;
    protected float _timer;

    void Start()
    {
        _texture = GetComponent<SelravexUITexture>();
        _texture.color = _colors[_colors.Count - 1];

        EventManager.Instance.addEventListener(InGameEvent.PING_RECIEVED, PingRecieved);
    }

    void OnDestroy()
    {
        EventManager.Instance.removeEventListener(InGameEvent.PING_RECIEVED, PingRecieved);
    }

    private void PingRecieved(ExtentionBehaviour.CallEventArgs callEventArgs = null)
    {
        _texture.color = _colors[_colors.Count - 1];
        _timer = 0;   
    }

    void FixedUpdate()
    {
        _timer += Time.deltaTime;
        UpdateColorDbg();
    }

    private void UpdateColorDbg()
    {
        int n = _colors.Count - 1;
        // With 3 colors (n=2), period 2 and timer 0.5: t=0.75, position 1.5, curr 1, next 2,
        // weight 2-1.5=0.5, giving the midpoint of colors 1 and 2; once the timer reaches the
        // period the color rests on _colors[0].
        float t = Mathf.Clamp01(1 - _timer / _timePeriod);
        float position = t * n;
        int currIndex = Mathf.Clamp(Mathf.FloorToInt(position), 0, n);
        int nextIndex = Mathf.Clamp(currIndex + 1, 0, n);

        position = nextIndex - position;

        Color currentColor = Color.Lerp(_colors[nextIndex], _colors[currIndex], position);

        _texture.color = currentColor;
    }
}
