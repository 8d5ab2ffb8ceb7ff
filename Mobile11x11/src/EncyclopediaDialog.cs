/*
 * Mounts the rules dialog and passes an optional menu alias to its rules content. Show relies on
 * Awake having created _rulesContent by the time Mount returns.
 */
using Mobile11x11;
using Selravex.UI;
using UnityEngine;

public class EncyclopediaDialog : MainDialog
{
    private EncyclopediaRulesContent _rulesContent;

    public static void Show(string menuAlias = null)
    {
        EncyclopediaDialog dlg = SelravexUIRoot.Instance.Mount<EncyclopediaDialog>("encyclopedia_dialog");
        if (dlg != null)
        {
            dlg._rulesContent.Init(menuAlias);
        }
    }

    protected override void Awake()
    {
        base.Awake();
        CreateDialog();
        Title = "rules_title";
        _rulesContent = AddContent<EncyclopediaRulesContent>(GlobalVars.EncyclopediaRulesContentPath);
        SetContentPad(30, 30, 25, 25);
    }
}
