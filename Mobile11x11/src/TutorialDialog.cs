/*
 * Fullscreen tutorial dialog, mounted from the tutorial_dialog prefab by either Show overload.
 * Each overload only stores a flag or a step on the new instance, and Start reads it after Mount
 * has returned. Start loads a content prefab whose name is the content path plus a suffix; the
 * suffix comes from the given step, or else from the current step of the tutorial controller's
 * current chain. Refresh lifts the panel depth to at least 50000 when the dialog is always on top
 * and sets it to 0 otherwise. It then brings the dialog forward, resizes it and starts the
 * content's show tween using the first flag.
 */
using UnityEngine;
using Selravex.UI;

public class TutorialDialog : FullscreenContentDialog {

    private TutorialContent tutorialContent;
    private bool _first;
    private TutorialStep _step;

	public static void Show(bool first = false) {
        Debug.Log("TutorialDialog.Show");

		var dlgScript = SelravexUIRoot.Instance.Mount<TutorialDialog> (
			"tutorial_dialog"
		);

        Debug.Log("TutorialDialog " + (dlgScript == null ? "null" : "NOT null"));

        // Mount can return null here, so the flag is only set when a dialog was created;
        // Show(TutorialStep) checks this too.
        if (dlgScript != null)
            dlgScript._first = first;
	}

    public static TutorialDialog Show(TutorialStep step) {
        var dlgScript = SelravexUIRoot.Instance.Mount<TutorialDialog> (
			"tutorial_dialog"
		);

        if (dlgScript != null)
            dlgScript._step = step;

        return dlgScript;
    }

	protected override void Awake() {
		base.Awake ();

        CreateDialog();

		CloseOnBack = false;
	}
		
	protected override void Start () {
		base.Start ();
		
        var suffix = _step == null ? MonoBehaviourSingleton<TutorialController>.Instance.GetCurrentChain().GetCurrentStep().ContentSuffix : _step.ContentSuffix;
        tutorialContent = this.AddContent<TutorialContent>(string.Format("{0}{1}.prefab", GlobalVars.TutorialContentPath, suffix));

        if (_step != null) {
            tutorialContent.SetStep (_step);
        }

        tutorialContent.Dialog = this;
	}

	protected override void Refresh() {
		if (_alwaysOnTop)
		{
			if (dialogPanel.depth < 50000)
			{
				Selravex.SelravexUtils.AdjustDepth(dialogPanel.gameObject, 50000, true);
			}
		}
		else
		{
			dialogPanel.depth = 0;
		}

		Selravex.SelravexUtils.BringForward(gameObject);
		
		UpdateSize();
		
		OnRefresh();

		dlgScript.Bg.alpha = 1;

        dlgScript.Bg.GetComponent<SelravexUISprite>().enabled = false;

        tutorialContent.StartShowTween(_first);
	}

    public override void DestroyDialog(GameObject go = null)
    {
        // Whatever object is passed, any close request goes straight to DestroyDialogNow(false).
        DestroyDialogNow(false);
    }
}
