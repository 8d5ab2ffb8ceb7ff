/*
 * Shows one promo offer's icon, as either a static sprite or an animated one, and can also show a
 * countdown of the offer's remaining time. ShowTimer subscribes OnTimerTick to the global timer's
 * tick. Each tick looks up the offer for Type and rewrites the label, and OnDestroy removes the
 * listener.
 */
using Mobile11x11;
using Selravex.UI;
using Selravex.Utils;
using UnityEngine;

public class PromoIcon : MonoBehaviour
{
    public SelravexUISprite Sprite;
    public SelravexUISprite SpriteAnimated;
    public UISpriteAnimationEx SpriteAnimationEx;
    public SelravexUILabel Label;

    public PromoType Type;

    public string Icon
    {
        set { Sprite.spriteName = value; }
    }

    /// <summary>
    /// Первоначальная инициализация таймера
    /// </summary>
    public void ShowTimer()
    {
        Label.Type = SelravexUILabel.Types.Time;
        GlobalTimer.Instnce.addEventListener(GlobalTimer.EVENT_TICK, OnTimerTick);
        // Fills the label right away instead of leaving it empty until the first tick.
        OnTimerTick(null);
    }

    /// <summary>
    /// Тик таймераа для обновления
    /// </summary>
    /// <param name="arg"></param>
    public void OnTimerTick(ExtentionBehaviour.CallEventArgs arg)
    {
        var offer = Globals.Instance.State.PromoManager.GetOffer(Type);
        // A missing or inactive offer leaves the label's last text in place.
        if (offer != null && offer.Active) Label.text = Utils.FormatTimeDoubleDots(offer.TimeLeft);
    }

    /// <summary>
    /// Останавливаем анимацию
    /// </summary>
    public void StopAnimation()
    {
        Sprite.gameObject.SetActive(true);
        SpriteAnimated.gameObject.SetActive(false);
    }

    /// <summary>
    /// Запускаем анимацию
    /// </summary>
    public void StartAnimation()
    {
        Sprite.gameObject.SetActive(false);
        SpriteAnimated.gameObject.SetActive(true);
        // Both toggles swap which of the two sprite objects is visible, so the static and animated
        // icons are never shown together.
        SpriteAnimationEx.StartPlay();
    }

    private void OnDestroy()
    {
        GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, OnTimerTick);
    }
}
