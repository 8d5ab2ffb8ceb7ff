/*
 * Fills the defeat dialog's table with three specialist panels: training, master class and
 * transfer. Each panel gets a reference to the dialog so its button can close it.
 */
using Mobile11x11;
using Selravex.UI;
using UnityEngine;
using Selravex;

public class DefeatContent : MonoBehaviour
{
    [SerializeField]
    private UITable table;

    private SpecialistPanel2 trainer;
    private SpecialistPanel2 veteran;
    private SpecialistPanel2 scout;
   

    /// <summary>
    /// Dlg is assigned after each Init call; the panels read it only when a button is clicked, so
    /// this order works.
    /// </summary>
    public void Init(DefeatDialog dlg)
    {
        trainer = table.gameObject.AddChild<SpecialistPanel2>(GlobalVars.SpecialistPanelPath2);
        trainer.InitTraining();
        trainer.Dlg = dlg;

        veteran = table.gameObject.AddChild<SpecialistPanel2>(GlobalVars.SpecialistPanelPath2);
        veteran.InitMasterClass();
        veteran.Dlg = dlg;

        scout = table.gameObject.AddChild<SpecialistPanel2>(GlobalVars.SpecialistPanelPath2);
        scout.InitTransfer();
        scout.Dlg = dlg;
    }
}
