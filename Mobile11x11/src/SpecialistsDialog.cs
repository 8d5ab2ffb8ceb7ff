/*
 * Builds the specialists dialog around a SpecialistsContent, turns on its info button with the
 * staff menu entry, and passes focus, scroll and tutorial calls on to the content.
 */
using selrizo;
using UnityEngine;

public class SpecialistsDialog : MainDialog
{
    #region Private

    private SpecialistsContent _specContent;

    #endregion

    #region Functions

    #region Public static

    public static SpecialistsDialog Show()
    {
        return SelravexUIRoot.Instance.Mount<SpecialistsDialog>("specialists_dialog");
    }
    
    #endregion
    
    #region Protected

    protected override void Awake()
    {
        base.Awake();

        CreateDialog();

        Title = "specialists_dialog_title";
        
        infoMenuAlias.Add("menu_staff");
        
        _specContent = AddContent<SpecialistsContent>(GlobalVars.SpecialistsContentPath);

        dialogScript.InfoBtn.gameObject.SetActive(true);
    }
    
    #endregion
    
    #region Public
    
    public void FocusOnSpec(SpecialistType type)
    {
        _specContent.FocusOnSpec(type);
    }

    public void ScrollToScout()
    {
        _specContent.ScrollToScout();
    }
    
    #endregion

    #region TutorialUsage

    public void SetTransferTutorial()
    {
        _specContent.SetTransferTutorial();
    }

    #endregion
    
    #endregion
}
