/*
 * Queues manager levels whose level-up dialog is still pending and shows them one at a time. A
 * level is shown at once if the main_gui scene is active, otherwise on the next MAIN_GUI_OPEN
 * event. Each dialog's close calls ShowNextDialog, which shows the next entry.
 */
using System;
using UnityEngine.SceneManagement;
using UnityEngine;
using System.Collections.Generic;

public class ManagerNewLevelController : Singleton<ManagerNewLevelController>
{
    private List<int> lvlToShow = new List<int>();

    public ManagerNewLevelController()
    {
        EventManager.Instance.addEventListener(InGameEvent.MAIN_GUI_OPEN, OnMainScreen);
    }

    public void AddDialogOnLvl(int lvl)
    {
        // Duplicates are dropped only while a level is still queued; a level already shown has
        // been removed and can be added again.
        if (!lvlToShow.Contains(lvl))
        {
            lvlToShow.Add(lvl);
            if (SceneManager.GetActiveScene().name == "main_gui")
            {
                ShowDialog();
            }
        }
    }

    private void OnMainScreen(ExtentionBehaviour.CallEventArgs arg)
    {
        ShowNextDialog();
    }

    public void ShowNextDialog()
    {
        if (lvlToShow.Count > 0)
        {
            ShowDialog();
        }
    }

    private void ShowDialog()
    {
        var dialog = ManagerLvlUpDialog.Show(lvlToShow[0]);
        if (MonoBehaviourSingleton<SoundManager>.Instance.CheckSound(GlobalVars.SoundDialogOpen))
        {
            dialog.openSound = null;
        }
        lvlToShow.RemoveAt(0);
    }
}
