/*
 * Shows one heal dialog per queued injured player, in order, then announces that the sequence is
 * over. AddPlayerToList queues players, and UpdatePlayersWithInjury prunes healed ones and sets
 * NeedToShow. ShowHealDialogs then listens for DIALOG_CLOSED, so that each closed HealPlayerDialog
 * moves playerIndex on to the next player. Past the end, the queue is cleared, the listener
 * removed, NeedToShow reset and HEAL_DIALOGS_CLOSED raised.
 */
using UnityEngine;
using System.Collections.Generic;
using Mobile11x11;
using System;

public class HealPlayersManager : Singleton<HealPlayersManager>
{
    public bool NeedToShow;

    List<Player> playersWithInjury = new List<Player>();
    int playerIndex;

    public HealPlayersManager()
    {}

    public void ShowHealDialogs()
    {
        if (NeedToShow)
        {
            playerIndex = 0;

            EventManager.Instance.addEventListener(InGameEvent.DIALOG_CLOSED, ShowNextDialog);
            ShowNextDialog(null);
        }
    }

    void ShowNextDialog(ExtentionBehaviour.CallEventArgs arg)
    {
        // A null argument marks the first call. Closes of other dialog types are ignored, so only
        // a closed HealPlayerDialog advances the queue.
        if (arg == null || arg.Content is HealPlayerDialog)
        {
            if (playersWithInjury.Count > 0 && playerIndex < playersWithInjury.Count)
            {
                if (playersWithInjury[playerIndex].HasInjury)
                {
                    HealPlayerDialog.Show(playersWithInjury[playerIndex], true);
                    // The index moves on once the dialog is open, so the next close shows the
                    // following player.
                    playerIndex++;
                }
                else { playerIndex++; ShowNextDialog(null); Debug.Log("<color=red>Player HasInjury = false</color>"); }
            }
            else
            {
                playersWithInjury.Clear();

                EventManager.Instance.removeEventListener(InGameEvent.DIALOG_CLOSED, ShowNextDialog);

                NeedToShow = false;

                EventManager.Instance.callEvent(InGameEvent.HEAL_DIALOGS_CLOSED, null);
            }
        }
    }

    /// <summary>
    /// Drops the queued players who are no longer injured; heal dialogs are needed only while one
    /// is left.
    /// </summary>
    public void UpdatePlayersWithInjury()
    {
        playersWithInjury.RemoveAll(p => !p.HasInjury);
        NeedToShow = playersWithInjury.Count > 0;
    }

    public void AddPlayerToList(Player plr)
    {
        playersWithInjury.Add(plr);
    }
}
