/*
 * Queues players waiting for a combination choice and shows a PlayerCombinationDialog for them one
 * at a time. AddDialog ignores a player already queued and shows the dialog at once only on the
 * main screen or its allowed dialog. Otherwise each return to the main screen shows the next
 * queued player.
 */
using System.Collections.Generic;
using Mobile11x11;

public class ManagerPlayerCombinition : Singleton<ManagerPlayerCombinition>
{
    List<Player> combinationsToShow = new List<Player>();

    public ManagerPlayerCombinition()
    {
        EventManager.Instance.addEventListener(InGameEvent.SCREEN_CHANGE_TO_MAIN_SCREEN, OnMainScreen);
    }

    public void AddDialog(Player player, bool fromMasterClass = false)
    {
        if (combinationsToShow.Contains(player)) return;

        combinationsToShow.Add(player);

        if (Utils.CheckMainScreen() || (fromMasterClass ? Utils.CheckMainScreenAndDialog<MasterClassDialog>() : Utils.CheckMainScreenAndDialog<PlayerListDialog>()))
        {
            ShowDialog();
        }
    }

    void OnMainScreen(ExtentionBehaviour.CallEventArgs arg)
    {
        if (combinationsToShow.Count > 0)
        {
            ShowDialog();
        }
    }

    void ShowDialog()
    {
        // Shows the head of the queue and then removes it. Every caller first makes sure the list
        // is not empty.
        PlayerCombinationDialog.Show(combinationsToShow[0]);

        combinationsToShow.RemoveAt(0);
    }
}
