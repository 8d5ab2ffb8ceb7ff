/*
 * Opens the player profile as a dialog that hosts one PlayerProfileContent. Show mounts the
 * dialog, lets InitContent choose the full or short content prefab by type and builds the flag
 * title. It then sets Type before Player, because the content's Player setter reads Type. Transfer
 * and PlayersList dialogs close themselves on PLAYER_BOUGHT or PLAYER_SOLD, and OnDestroy removes
 * those listeners and tells the tutorial the profile closed.
 */
using System;
using Mobile11x11;
using Selravex;
using Selravex.UI;
using Selravex.Utils;
using UnityEngine;

public class PlayerProfileDialog : MainDialog
{
    private PlayerProfileContent _playerProfileContent;
    public float FlagOffset = 25f;

    public static void Show(PlayerProfileContent.ProfileType type, Player player)
    {
        var playerProfileDialog = SelravexUIRoot.Instance.Mount<PlayerProfileDialog>("player_profile_dialog");
        // Nothing happens if mounting returns null.
        if (playerProfileDialog != null)
        {
            playerProfileDialog.InitContent(type);
            playerProfileDialog.UpdateTitle(player);
            playerProfileDialog._playerProfileContent.Type = type;
            playerProfileDialog._playerProfileContent.Player = player;
            switch (type)
            {
                case PlayerProfileContent.ProfileType.Transfer:
                    EventManager.Instance.addEventListener(InGameEvent.PLAYER_BOUGHT, playerProfileDialog.OnPlayerBought);
                    break;
                case PlayerProfileContent.ProfileType.PlayersList:
                    EventManager.Instance.addEventListener(InGameEvent.PLAYER_SOLD, playerProfileDialog.OnPlayerSold);
                    break;
            }
        }
    }

    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Opponents get the short content with a larger top pad; every other type gets the full
    /// content. The content receives a back reference so it can close the dialog itself.
    /// </summary>
    public void InitContent(PlayerProfileContent.ProfileType type)
    {
        CreateDialog();
        infoMenuAlias.Add("menu_player");
        if (type == PlayerProfileContent.ProfileType.Opponent)
        {
            _playerProfileContent = this.AddContent<PlayerProfileContent>(GlobalVars.PlayerProfileShortContentPath);
            SetContentPad(25, 40, 50, 40);
        }
        else
        {
            _playerProfileContent = this.AddContent<PlayerProfileContent>(GlobalVars.PlayerProfileContentPath);
            SetContentPad(15, 40, 55, 40);
        }
        _playerProfileContent.Dialog = this;
        dialogScript.InfoBtn.gameObject.SetActive(true);
    }

    private void UpdateTitle(Player player)
    {
        TitleText = player.FirstName + " " + player.LastName;
        FlagCell fc = TitleLabel.gameObject.AddChild<FlagCell>(GlobalVars.FlagCellPath);
        fc.Data = player;
        // The flag sits left of the centred title. A 300-wide title, a 40-wide flag and an offset
        // of 25 give x = -(150 + 40 + 25) = -215, and the title then moves right by (40 + 25) / 2
        // = 32.5 so the pair stays centred.
        var flagPos = new Vector3(0f, 0f, 1f)
        {
            x = -(TitleLabel.width * 0.5f + fc.FlagSprite.width + FlagOffset)
        };

        fc.transform.localPosition = flagPos;

        BoxCollider boxCollider = fc.GetComponentInChildren<BoxCollider>();
        // Setting the collider's centre to half its width makes the box start at the cell's origin
        // instead of straddling it.
        boxCollider.center = new Vector2(boxCollider.size.x / 2.0f, boxCollider.center.y);

        flagPos = TitleLabel.transform.localPosition;
        flagPos.x += (fc.FlagSprite.width + FlagOffset) * 0.5f;
        TitleLabel.transform.localPosition = flagPos;
    }

    private void OnPlayerBought(ExtentionBehaviour.CallEventArgs callEventArgs)
    {
        DestroyDialog();
    }

    private void OnPlayerSold(ExtentionBehaviour.CallEventArgs callEventArgs)
    {
        DestroyDialog();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        EventManager.Instance.removeEventListener(InGameEvent.PLAYER_BOUGHT, OnPlayerBought);
        EventManager.Instance.removeEventListener(InGameEvent.PLAYER_SOLD, OnPlayerSold);
        MonoBehaviourSingleton<TutorialController>.Instance.PlayerProfileClosed();
    }

    protected override void OnShow()
    {
        base.OnShow();
        MonoBehaviourSingleton<TutorialController>.Instance.OnTrigger(eTutorTrigger.PLAYER_PROFILE);
    }
}
