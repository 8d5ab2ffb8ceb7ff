/*
 * Colours a progress bar by a player's stamina and keeps it current: assigning Player draws it,
 * and from Awake on, any PLAYER_STAMINA_CHANGED event for the same Player instance redraws it.
 */
using UnityEngine;
using Selravex.UI;
using Mobile11x11;

public class PlayerStamina : MonoBehaviour
{
    public SelravexUISprite SecondBg;
    public SelravexUISprite Sprite;
    public UIProgressBar Bar;
    public SelravexUILabel Text;

    private Player _player;

    void Awake()
    {
        EventManager.Instance.addEventListener(InGameEvent.PLAYER_STAMINA_CHANGED, OnStaminaChanged);
    }

    void OnDestroy()
    {
        EventManager.Instance.removeEventListener(InGameEvent.PLAYER_STAMINA_CHANGED, OnStaminaChanged);
    }

    public Player Player
    {
        set
        {
            _player = value;
            UpdateStamina();
        }
    }

    private void UpdateStamina()
    {
        // Stamina is a percentage, so 75 fills the bar to 0.75. The colour bands are red below
        // Borders[0], yellow below Borders[1], light green below 100 and dark green at 100 or
        // more.
        Bar.value = _player.Stamina /100f;
        if (_player.Stamina < Globals.Instance.Parms.StaminaRegeneration.Borders[0])
            Sprite.color = new Color32(237, 88, 88, 255);
        else if (_player.Stamina < Globals.Instance.Parms.StaminaRegeneration.Borders[1])
            Sprite.color = new Color32(255, 200, 8, 255);
        else if (_player.Stamina < 100)
            Sprite.color = new Color32(157, 203, 18, 255);
        else
            Sprite.color = new Color32(15, 170, 60, 255);

        // The label is optional; the percentage text is written only when one is assigned.
        if (Text != null)
            Text.text = _player.Stamina.ToString() + "%";
    }

    private void OnStaminaChanged(ExtentionBehaviour.CallEventArgs callEventArgs)
    {
        if (ReferenceEquals(_player, callEventArgs.Content))
            UpdateStamina();
    }

    public bool ThickBorder
    {
        set { SecondBg.gameObject.SetActive(value); }
    }
}
