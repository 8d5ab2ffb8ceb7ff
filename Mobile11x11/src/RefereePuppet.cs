/*
 * Tints the referee's shirt sprites and flies a yellow or red card transform from a start point to
 * a target, taking a time that shrinks as the viewer's playback speed rises.
 */
using UnityEngine;
using System.Collections;
using Library11x11;

public class RefereePuppet : MonoBehaviour
{
    [SerializeField]
    private Transform _startCardTr;

    [SerializeField]
    private Transform _redCard;

    [SerializeField]
    private Transform _yellowCard;

    public Transform  Leg;


    [SerializeField]
    private SpriteRenderer _shirtSpr;

    [SerializeField]
    private SpriteRenderer _decorSpr;
	
    public void SetData(Color main, Color decor)
    {
        _shirtSpr.color = main;
        _decorSpr.color = decor;
		
    }

    /// <summary>
    /// Waits delay seconds, then shows the card at the start point and lerps it toward
    /// target.position. The target is read again each frame, so a moving target is followed. The
    /// card is hidden once moveTime has passed, which can be just before the lerp fraction reaches
    /// 1.
    /// </summary>
    private IEnumerator MoveCard(Transform source, Transform target, float moveTime, float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        source.position = _startCardTr.position;
        source.gameObject.SetActive(true);
        var startTime = Time.time;
        while (Time.time < startTime + moveTime)
        {
            source.position = Vector3.Lerp(_startCardTr.position, target.position, (Time.time - startTime)/moveTime);
            yield return null;
        }

        source.gameObject.SetActive(false);
    }

    public void GiveCard(GameEventType type, Transform target)
    {
        float delay = 0;
        // The flight takes one second divided by the integer value of the speed, e.g. 0.5 s when
        // TimeSpeed casts to 2. Event types other than YellowCard and RedCard start no card.
        float time = 1f/(int)Viewer.TimeController.Instance.TimeSpeed;
        
        if (type == GameEventType.YellowCard) { 
            StartCoroutine(MoveCard(_yellowCard, target, time, delay));
        }
        if (type == GameEventType.RedCard)
        {
            StartCoroutine(MoveCard(_redCard, target, time, delay));
        }
    }
}
