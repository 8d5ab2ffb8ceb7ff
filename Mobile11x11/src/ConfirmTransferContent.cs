/*
 * Shows a player's info block and the number of free team slots for a transfer confirmation.
 */
using Selravex;
using Selravex.UI;
using UnityEngine;

public class ConfirmTransferContent : MonoBehaviour
{
    [SerializeField]
    SelravexUILabel _freeSlotsLabel;

    [SerializeField]
    SelravexUILabel _freeSlotsNumberLabel;

    private PlayerInfoContent _playerInfoContent;

    private void Awake()
    {
        _playerInfoContent = SelravexUtils.AddChild<PlayerInfoContent>(this.gameObject, GlobalVars.PlayerInfoContentPath);
    }

    public void Init(Mobile11x11.Player player)
    {
        _playerInfoContent.Init(player);

        _freeSlotsLabel.transform.localPosition = new Vector3(-256, -265);
        // Free slots are the maximum team size minus the current roster, for example 25 - 22 = 3;
        // the result is not clamped.
        int freeSlots = (Singleton<Mobile11x11.Globals>.Instance.State.Team.MaxTeamSize - Singleton<Mobile11x11.Globals>.Instance.State.Team.TeamList.Count);
        _freeSlotsNumberLabel.text = freeSlots.ToString();
    }
}
