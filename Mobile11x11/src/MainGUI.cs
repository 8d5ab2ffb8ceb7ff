/*
 * Sets up the main screen on Start: a one-time init event and tutorial trigger guarded by a static
 * flag that Reset clears, then pending income and payment dialogs, tutorial-driven dialogs or
 * state changes, and finally background sound and music. OnDestroy stops the main theme.
 */
using System;
using Mobile11x11;
using Selravex.UI;
using UnityEngine;

public class MainGUI : MonoBehaviour
{
    private AudioSource _music = null;
    private AudioSource _bge = null;
    public static bool ShowPaymentResult = false;

    static public selrizo.Income incomeFromAdmin = null;
	
	private static bool inited = false;
	
	void Start()
	{
		// The flag is static, so it survives scene reloads; call Reset to run this block again.
		if (!inited) {
			inited = true;
			EventManager.Instance.callEvent(InGameEvent.GAME_INIT_COMPLETE, null);
			TutorialController.Instance.OnTrigger(eTutorTrigger.MAIN_GUI);
		}

		if (incomeFromAdmin != null)
		{
			Utils.ShowIncomeDialog(incomeFromAdmin);
		}

        // Shown when the static flag is set, or when the saved setting asks for it and the current
        // receipt ID contains the last stored one.
        if ((ShowPaymentResult) || (Settings.Instance.ShowPaymentResult 
            && 
            (Globals.Instance.State.ReceiptID.IndexOf(Settings.Instance.LastReceiptID) != -1)
            ))
        {
            Utils.ShowPaymentResultDialog(true);
        }


        TutorialController.Instance.CheckTutorSteps(null);

        // Once the tutorial is finished, a player with no team is asked to choose one.
        if (TutorialController.Instance.IsFinished(false) &&
              Globals.Instance.State.Team.TeamList.Count == 0)
        {
            ChooseCommandDialog.Show();
        }

        if (TutorialController.Instance.IsNeedShowWT())
        {
            
            GameManager.Instance.SetState(eGameState.E_WT_TOURNMENT,
                Globals.Instance.State.WorldTour.LastTournament, true, null);
        }
        

        SoundManager.Instance.AllowBGE = true;
		SoundManager.Instance.ReInit();
		_bge = SoundManager.Instance.PlayBGE(GlobalVars.NoMusicBackground, true, true);
		_music = SoundManager.Instance.PlayMusic(GlobalVars.MainThemeMusic, true, true);		
		EventManager.Instance.callEvent(InGameEvent.MAIN_GUI_OPEN, null);
	}

	public static void Reset()
	{
		inited = false;
	}

    void OnDestroy()
	{		
		SoundManager.Instance.Stop(GlobalVars.MainThemeMusic);
	}
}
