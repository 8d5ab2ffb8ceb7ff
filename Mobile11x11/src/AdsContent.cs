/*
 * Lets the player spend boosters to send an alliance ad message. It creates a green price button,
 * closes its owning AdsDialog when no ads are left or after a paid send, and keeps the ad input
 * under its character limit.
 */
using System;
using Mobile11x11;
using Selravex;
using UnityEngine;

public class AdsContent : MonoBehaviour
{
	/// <summary>
	/// Set by AdsDialog right after creation; every close path here goes through it.
	/// </summary>
	public AdsDialog Dlg;
	
	[SerializeField] private UIInput _message;
	[SerializeField] private DialogButtonCreator _btnCreator;
	[SerializeField] private UIInput _adsInput;

	private DialogButton _btn;
	private string _savedText = string.Empty;
	
	private void Awake()
	{
		_btn = _btnCreator.CreateButton();
		_btnCreator = null;
		_btn.Type = ButtonType.DialogGreen;
		_btn.Label.Format("booster_icon_big", Globals.Instance.Parms.AllianceParam.AdsBoosterPrice);
		EventManager.Instance.addEventListener(InGameEvent.UI_ALLIANCE_UPDATED, OnAdsUpdated);
	}

	private void OnDestroy()
	{
		EventManager.Instance.removeEventListener(InGameEvent.UI_ALLIANCE_UPDATED, OnAdsUpdated);
	}

	private void OnAdsUpdated(ExtentionBehaviour.CallEventArgs arg)
	{
		// Closes as soon as an alliance update reports fewer than one ad left, so the dialog does
		// not stay open at zero.
		if (Globals.Instance.State.Alliance.Local.AdsInfo.Left < 1)
		{
			Dlg.DestroyDialogNow(false);
		}
	}

	public void OnSendClick()
	{
		// Sends only when the booster balance covers the price. The balance is reduced after
		// sending, then the alliance dialog and this one both close.
		if (Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_BOOST) >= Globals.Instance.Parms.AllianceParam.AdsBoosterPrice)
		{
			Globals.Instance.State.Alliance.SendAdsMessage(_message.value);
			Globals.Instance.State.Resources.SubResourceCount(eCurrency.E_BOOST, Globals.Instance.Parms.AllianceParam.AdsBoosterPrice);
			SelravexUIRoot.Instance.GetModuleComponent<AllianceDialog>().DestroyDialog(null);
			Dlg.DestroyDialogNow(false);
		}
		else
		{
			Utils.ShowProblemDialog(eShopProblems.E_NOT_ENOUGH_BOOSTERS, Globals.Instance.Parms.AllianceParam.AdsBoosterPrice, true, null);
		}
	}

	public void OnChange()
	{
		_adsInput.value = _adsInput.value.TrimStart();

		// At the limit the text reverts to the last value that was under it. For example, with a
		// limit of 100 and a saved 99-character text, those 99 characters come back; with nothing
		// saved, the last character is dropped.
		if (_adsInput.value.Length == _adsInput.characterLimit)
		{
		    if(_savedText.Length > 0)
		    {
		        _adsInput.value = _savedText;
		    }
		    else
		    {
                _adsInput.value = _adsInput.value.Substring(0, _adsInput.value.Length - 1);
		    }

		    _adsInput.RemoveFocus();
			// Skips the error popup while another mount is in progress.
			if (!UIRoot11x11.MountingInProcess)
			{
				var buttons = new[] { Utils.CreateDialogButton() };
				buttons[0].Type = ButtonType.DialogGreen;
				buttons[0].Label.Alias = "ok";
			
				var messageDialog = SelravexUIRoot.Instance.Mount<MessageDialog>("message_dialog", null);
			    messageDialog.Title = "error";
			    messageDialog.Label.Alias = "comment_too_long";
			    messageDialog.AddButtons(buttons);
			}
		}
		else
		{
		    // Only texts below the limit are remembered as the fallback.
		    _savedText = _adsInput.value;
		}
	}
}
