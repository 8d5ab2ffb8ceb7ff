using System.Linq;
using System.Threading;
using Mobile11x11;
using UnityEngine;

// The steps the match, PvP and team job tests share: game time passing, and a tap on a dialog's button.
public static class JobSteps
{
    public static void Tick(float seconds)
    {
        for (float t = 0; t < seconds; t += 0.05f)
        {
            Host.Tick(0.05f);
            Thread.Sleep(1);
        }
    }

    /// <summary>Taps the dialog's button that shows <paramref name="alias"/>.</summary>
    public static void Click(Component dialog, string alias)
    {
        UICamera.Click(dialog.GetComponentsInChildren<DialogButton>().First(b => b.Label.Alias == alias).Button.gameObject);
        Tick(0.2f);
    }
}
