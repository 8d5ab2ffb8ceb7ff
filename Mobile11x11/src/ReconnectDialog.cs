/*
 * Modal dialog shown when the server connection is lost or refused, with one button that retries
 * the connection. Show allows only one instance at a time through a static flag that OnDestroy
 * clears. A retry hides the dialog behind a preloader and listens for the result: success reloads
 * the game through a reinit scene, and failure brings the dialog back for another try.
 */
using UnityEngine;

public class ReconnectDialog : MainDialog
 {
	public enum ReconnectReason
	{
		DISCONNECT = 0,
		ANOTHER_SESSION_LOGIN,
		MAINTANANCE,
		ERROR
	}

	private ReconnectContent reconnectContent;
	/// <summary>
	/// Shared by all instances; it blocks a second dialog until the current one is destroyed.
	/// </summary>
	private static bool _isShowing = false;

	public static ReconnectDialog Show(ReconnectReason reason = ReconnectReason.DISCONNECT)
	{
		// Returns null in this case, so callers must handle getting no dialog back.
		if (_isShowing || GameApp.Instance.ErrorShown)
			return null;

		UIRoot11x11.MountingInProcess = false;
		
		_isShowing = true;
		
		ReconnectDialog reconnectDialog = SelravexUIRoot.Instance.Mount<ReconnectDialog>("reconnect_dialog");

		UIRoot11x11.MountingInProcess = false;
		
		// Runs after Mount, by which time Awake has created the dialog frame that Init adds
		// content to.
		reconnectDialog.Init(reason);
		
		return reconnectDialog;
	}
	
	protected override void Awake()
	{
		base.Awake();
		
		CreateDialog();
		
		MinHeight = 600;
		MaxHeight = 1400;
		
		openSound = GlobalVars.SoundError;
		
		Title = "attention";
		AlwaysOnTop = true;
	}

	private void Init(ReconnectReason reason)
	{
		reconnectContent = AddContent<ReconnectContent>(GlobalVars.ReconnectContentPath);
		SetContentPad(102, 102, 63, 63);
		ShowCloseButton(false);
		
		DialogButton button = Utils.CreateDialogButton() ;
		button.Type = ButtonType.DialogGreen;
		// The dialog stays open after a click so it can wait for the connection result.
		button.CloseDialogOnClick = false;
		EventDelegate.Add(button.Button.onClick, OnRetryClick);
		DialogButton[] buttons = {button};
		AddButtons(buttons);
		
		// Each reason picks the message and the button text; the button always starts a retry,
		// even for ERROR, where it reads ok. Any other value keeps the default texts.
		switch (reason)
		{
			case ReconnectReason.DISCONNECT:
				reconnectContent.Label.Alias = "ping_error";
				button.Label.Alias = "retry";
				break;
			
			case ReconnectReason.ERROR:
				reconnectContent.Label.Alias = "something_goes_wrong";
				button.Label.Alias = "ok";
				break;
			
			case ReconnectReason.ANOTHER_SESSION_LOGIN:
				reconnectContent.Label.Alias = "login_another_session";
				button.Label.Alias = "retry";
				break;
			
			case ReconnectReason.MAINTANANCE:
				reconnectContent.Label.Alias = "login_error";
				button.Label.Alias = "retry";
				break;
		       default:
			          break;
		}
	}

	protected override void OnRefresh()
	{
		base.OnRefresh();
		
		// If the content made the background taller than 1400, the label loses the excess and
		// shrinks its text to fit; a 1600 background takes 200 off the label.
		if (dlgScript.Bg.height > MaxHeight)
		{
			reconnectContent.Label.overflowMethod = UILabel.Overflow.ShrinkContent;
			reconnectContent.Label.height += MaxHeight - dlgScript.Bg.height;
			UpdateSize();
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		_isShowing = false;
		// Listeners are also dropped here in case the dialog is destroyed while a retry is
		// pending.
		EventManager.Instance.removeEventListener( InGameEvent.SFS_CONNECTION_SUCCESS, OnConnectionSuccess);
		EventManager.Instance.removeEventListener( InGameEvent.SFS_CONNECTION_ERROR, OnConnectionError);
	}

	protected void OnRetryClick()
	{
		// The background goes transparent while the preloader shows.
		dlgScript.Bg.alpha = 0.0f;
		Preloader.Instance.Show("ping_retry");
		SFSllxll.Instance.Connect();
		EventManager.Instance.addEventListener(InGameEvent.SFS_CONNECTION_SUCCESS, OnConnectionSuccess);
		EventManager.Instance.addEventListener(InGameEvent.SFS_CONNECTION_ERROR, OnConnectionError);
	}

	protected void OnConnectionSuccess(ExtentionBehaviour.CallEventArgs callEventArgs = null)
	{
		EventManager.Instance.removeEventListener(InGameEvent.SFS_CONNECTION_SUCCESS, OnConnectionSuccess);
		EventManager.Instance.removeEventListener(InGameEvent.SFS_CONNECTION_ERROR, OnConnectionError);
		// Closes the test connection and reloads everything from the reinit scene.
		SFSllxll.Instance.Disconnect();
		UnityEngine.SceneManagement.SceneManager.LoadScene("ReinitScene");
	}

	protected void OnConnectionError(ExtentionBehaviour.CallEventArgs callEventArgs = null)
	{	
		EventManager.Instance.removeEventListener(InGameEvent.SFS_CONNECTION_SUCCESS, OnConnectionSuccess);
		EventManager.Instance.removeEventListener(InGameEvent.SFS_CONNECTION_ERROR, OnConnectionError);
		// Restores the dialog so the user can retry again.
		Preloader.Instance.Hide();
		dlgScript.Bg.alpha = 1.0f;
	}
}
