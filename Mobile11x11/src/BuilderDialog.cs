/*
 * Mounts a fullscreen dialog whose Awake adds a BuilderContent child and links it back to the
 * dialog, after which close, back and screen-resize requests are passed on to that content. Show
 * sets BuilderType after mounting, and OnShow reads it to fire the builder-open tutorial trigger
 * except during team substitution.
 */
using Mobile11x11;
using System;
using UnityEngine;

public class BuilderDialog : FullscreenContentDialog
{
	private BuilderContent _content;

	[NonSerialized]
	public eGameState BuilderType;

	public static BuilderDialog Show(eGameState type)
	{
		UIRoot11x11.MountingInProcess = false;
		BuilderDialog builderDialog = SelravexUIRoot.Instance.Mount<BuilderDialog>("builder_dialog", null);
		builderDialog.BuilderType = type;
		return builderDialog;
	}

	public void Close()
	{
		this._content.OnCloseClick();
	}

	protected override void Awake()
	{
		base.Awake();
		this.CreateDialog();
		this._content = base.AddContent<BuilderContent>(GlobalVars.BuilderContentPath);
		this._content.Dialog = this;
	}

	protected override void OnScreenResize()
	{
		base.OnScreenResize();
		if (this._content != null)
		{
			this._content.OnScreenResize();
		}
	}

	public override void GoBack()
	{
		if (this.CloseOnBack)
		{
			this._content.OnBackClick();
		}
	}

	protected override void OnShow()
	{
		base.OnShow();
		if (this.BuilderType != eGameState.E_TEAM_SUBSTITUTION)
		{
			MonoBehaviourSingleton<TutorialController>.Instance.OnTrigger(eTutorTrigger.BUILDER_OPEN);
		}
	}
}
