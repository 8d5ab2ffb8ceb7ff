/*
 * Adds a TeamsInfo header 1610 wide at y 385, refreshes its anchors, and fills it from the live
 * match or from the replay's player and opponent teams.
 */
using UnityEngine;

public class MatchFormationContent : MonoBehaviour
{
    public void Init(MatchStatisticDialog.DialogType type)
    {
        var teamsInfo = Selravex.SelravexUtils.AddChild<TeamsInfo>(gameObject, GlobalVars.TeamsInfoPath);
        teamsInfo.transform.localPosition = new Vector3(0, 385);
        teamsInfo.Container.width = 1610;
        Utils.UpdateAnchors(teamsInfo.gameObject);

        if (type == MatchStatisticDialog.DialogType.Match)
        {
            teamsInfo.Init();
        }
        else
        {
            teamsInfo.Init(ViewerReplay.ReplayDataController.Instance.GetPlayerTeam, ViewerReplay.ReplayDataController.Instance.GetOpponentTeam);
        }
    }
}
