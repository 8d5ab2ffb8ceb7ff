/*
 * Shows the team's stamina regeneration countdown and the price of the next stamina refresh, and
 * lets the player buy a refresh. Start hooks the time label press, the regen button and the global
 * timer tick. Each tick redraws the countdown until stamina reaches the show threshold, then stops
 * listening and asks for the panel to be hidden. The button goes through a confirm dialog whose
 * callback redraws the price, while RegenConfirmedBtnClick regenerates directly.
 */
using System;
using Mobile11x11;
using UnityEngine;
using Selravex.UI;
using Selravex.Utils;

public class EnergyRegenBooster : MonoBehaviour {

	public SelravexUILabel timeLbl;

	public SelravexUILabel costLbl;

	public SelravexUISprite regenBtnSprite;

	public UIButton regenBtn;
    
    private HeaderHint hint;

	// Use this for initialization
	void Start()
	{
		UIEventListener.Get(timeLbl.gameObject).onPress += OnTimePress;
        
		// The price label is filled once here and again only after the confirm dialog calls
		// UpdateRegenButton.
		regenBtn.onClick.Add(new EventDelegate(RegenBtnClick));

        GlobalTimer.Instnce.addEventListener(GlobalTimer.EVENT_TICK, OnTimerTick);
		UpdateRegenButton();
	}
    
    private void OnTimePress(GameObject go, bool state)
    {
        // Only the press-down (state true) plays the sound and shows the hint; release does
        // nothing.
        if (state)
        {
            PlaySound();
            ShowHint();
        }
    }
    
    private void PlaySound()
    {
        SoundManager.Instance.PlayFX(GlobalVars.SoundButtonClick);
    }

    private HeaderHint ShowHint()
    {
        return Utils.AddHeaderHint("regen_time_hint", timeLbl.gameObject, new Vector3(0, 30));
    }

    private void OnDestroy()
    {
        GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, OnTimerTick);

        if (hint != null)
        {
            hint.Clear();
        }
    }

	private void OnTimerTick(GlobalTimer.CallEventArgs obj)
	{
        // Ticks arriving while the object is inactive are skipped, but the listener stays
        // registered so the countdown resumes on reactivation.
        if (!gameObject.activeSelf)
            return;

		int secs = Globals.Instance.State.Team.GetRegenerationTime();
		Utils.FormatTime(secs, timeLbl, "time");
        
        if (Globals.Instance.State.Team.GetStamina() >= Parameters.STAMINA_REGENERATION_SHOW_THRESHOLD)
        {
            // Once stamina is at or above the threshold, this removes the tick listener, so later
            // ticks no longer update the label.
            GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, OnTimerTick);

            if (this.hint != null)
            {
                this.hint.Clear();
            }
            
            EventManager.Instance.callEvent(InGameEvent.HIDE_ENERGY_REGEN_PANEL, null);
        }
	}
    
    private void UpdateRegenButton()
    {
        int price = Globals.Instance.State.Team.GetNextStaminaRefreshPrice();
        costLbl.Format("booster_icon_big", price);
    }
    
    private void RegenTeam(bool needConfirm)
    {
        Debug.Log("OnRegenClick");
        if (needConfirm)
        {
            ConfirmResourceUseDialog.Show(
                ConfirmResourceUseDialog.ConfirmType.Stamina,
                new Action(UpdateRegenButton));
        }
        else
        {
            Utils.TryRegenTeamStamina();
        }
    }

	public void RegenBtnClick()
	{
	    RegenTeam(true);
	}
    
    public void RegenConfirmedBtnClick()
    {
        RegenTeam(false);
    }

    public void DisableRegenBtn()
    {
        regenBtnSprite.SetGrayscale(true);
        regenBtn.isEnabled = false;
        // The button sprite goes grayscale, while each non-null sprite embedded in the cost label
        // is set to non-grayscale.
        var images = costLbl.ImagesInfo;
        foreach (var data in images)
        {
	        if (data.Sprite != null)
	        {
		        data.Sprite.SetGrayscale(false);
	        }
        }
    }
}
