/*
 * Mounts a dialog that holds AllianceSelectRoleContent. Awake builds the title, the content and
 * one green save button. Show passes the chosen member's cell to the content. Saving sends a role
 * update only when the selection differs, then writes the new role into the cell's data and
 * redraws the cell.
 */
using UnityEngine;
using System;
using Mobile11x11;


public class AllianceSelectRoleDialog : MainDialog
{
    private AllianceSelectRoleContent _content;

    public static void Show(AllianceUserCell cell)
    {
        AllianceSelectRoleDialog dialog = SelravexUIRoot.Instance.Mount<AllianceSelectRoleDialog>("alliance_select_role_dialog");

        if (dialog != null)
        {
            dialog.Init(cell);
        }
    }

    public new void Awake()
    {
        base.Awake();

        CreateDialog();
        Title = "select_role_title";

        _content = AddContent<AllianceSelectRoleContent>(GlobalVars.AllianceSelectRoleContentPath);

        DialogButton saveBtn = Utils.CreateDialogButton();
        saveBtn.Type = ButtonType.DialogGreen;
        EventDelegate.Add(saveBtn.Button.onClick, OnSave);
        saveBtn.Label.Alias = "save";

        DialogButton[] buttons = { saveBtn };
        AddButtons(buttons);
        ButtonsPadBottom = 35;
    }

    void Init(AllianceUserCell cell)
    {
        _content.Data = cell;
    }

    void OnSave()
    {
        // An unchanged role sends nothing.
        if (_content.Data.Data.Role != _content.SelectedRole)
        {
            Singleton<Globals>.Instance.State.Alliance.UpdateRole(_content.Data.Data.PlayerId, _content.SelectedRole);
            // The local copy is updated and the cell redrawn so that its role label and buttons
            // match the new role.
            _content.Data.Data.Role = _content.SelectedRole;
            _content.Data.UpdateData();
        }
    }
}
