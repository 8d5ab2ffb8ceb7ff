/*
 * Builds one row of a match event list. An Init overload picks a content block by event type,
 * fills it with shirts, names and icons, then sizes the background to fit. The abstract entry
 * point dispatches on runtime type to one of two overloads. The live-match overload colours shirts
 * by whether the initiator is the local team. The replay overload colours them from the initiating
 * team's kit and gives goalkeepers a keeper shirt. Both end the same way: activate the chosen
 * block, refresh its anchors, then call UpdateSize, which measures that block and fits the
 * background around it.
 */
namespace Viewer.GameEvents {
    using System;
    using Library11x11;
    using Mobile11x11;
    using Selravex;
    using Selravex.UI;
    using UnityEngine;

    public class GameEventRow : MonoBehaviour {
        /// <summary>
        /// Horizontal padding on each side of the content; UpdateSize adds it twice to the
        /// background width and uses it once as the left inset.
        /// </summary>
        public int WidthOffset;

        /// <summary>
        /// Background sprite whose width UpdateSize sets from the measured content.
        /// </summary>
        public SelravexUISprite Back;
        /// <summary>
        /// One of these blocks is activated per row, chosen by event type; the others are not
        /// touched by Init.
        /// </summary>
        public GameObject FoulContent;
        public GameObject PenaltyContent;
        public GameObject InjuryContent;
        public GameObject RedYellowCardContent;
        public GameObject ReplacementContent;
        public GameObject GoalContent;

        //injury
        public SelravexUILabel InjuryLabel;
        public SelravexUISprite InjuryIcon;

        //card
        public SelravexUILabel CardLabel;
        /// <summary>
        /// Only the icon for the event's card kind is switched on; the other two are not touched.
        /// </summary>
        public SelravexUISprite RedCard, YellowCard, SecondYellowCard;

        //replacement
        public SelravexUILabel Replacement1Label, Replacement2Label;

        //goal
        public SelravexUILabel Goal1Label;
        /// <summary>
        /// Holds the assist shirt and Goal2Label; hidden when a goal has no second footballer.
        /// </summary>
        public GameObject AssistContent;
        public SelravexUILabel Goal2Label;

        /// <summary>
        /// Block picked by the last Init call and measured by UpdateSize, so it must be set before
        /// UpdateSize runs.
        /// </summary>
        private GameObject _currentContent;

        /// <summary>
        /// Dispatches by runtime type; any other AbstractGameEvent subtype, or null, matches
        /// neither test and leaves the row untouched.
        /// </summary>
        public void Init(AbstractGameEvent gEvent) {
            if (gEvent is GameEvent)
                Init(gEvent as GameEvent);
            else if (gEvent is ViewerReplay.GameEventForReplay)
                Init(gEvent as ViewerReplay.GameEventForReplay);
        }

        /// <summary>
        /// Live-match overload: shirt data comes from the Player objects carried on the event, and
        /// colours from whether the initiator is the local team.
        /// </summary>
        public void Init(GameEvent gEvent) {
            // True when the initiating side is the local team; for example, a GUEST event while
            // LocalTeamIsHome is false gives true. Since && binds tighter than ||, each side of
            // the || is a complete team-and-flag pair.
            bool isHome = (gEvent.InitiatorTeam == TeamType.HOME && DataController.Instance.LocalTeamIsHome
                           || gEvent.InitiatorTeam == TeamType.GUEST && !DataController.Instance.LocalTeamIsHome);
            // These casts throw if a footballer is not a Player, while a null footballer passes
            // through as null.
            var firstFootballer = (Player)gEvent.FirstFootballer;
            var secondFootballer = (Player)gEvent.SecondFootballer;

            switch (gEvent.EventType) {
                // Foul and penalty rows show only their static block, with no shirt or name.
                case GameEventType.FOUL:
                    _currentContent = FoulContent;
                    break;
                case GameEventType.PENALTY:
                    _currentContent = PenaltyContent;
                    break;
                case GameEventType.LightInjury:
                // Both injury kinds share one block and differ only in the icon sprite chosen
                // below.
                case GameEventType.HeavyInjury:
                    _currentContent = InjuryContent;
                    // The shirt prefab is instantiated under the chosen block, passed through
                    // AdjustDepth with 6, and placed at a fixed x of -217.
                    var shirtCell = SelravexUtils.AddChild<ShirtCell>(_currentContent, GlobalVars.ShirtCellPath);
                    SelravexUtils.AdjustDepth(shirtCell.gameObject, 6);
                    shirtCell.transform.localPosition = new Vector3(-217f, 0);
                    shirtCell.Data = firstFootballer;
                    // SetColors receives the local-side flag computed above, not the raw TeamType
                    // of the initiator.
                    shirtCell.SetColors(isHome);
                    InjuryLabel.text = firstFootballer.FirstName + " " + firstFootballer.LastName;
                    InjuryIcon.spriteName = gEvent.EventType == GameEventType.HeavyInjury ? "Injury_icon" : "Injury_light_icon";
                    break;
                // The three card cases build the same shirt and label and differ only in which
                // card icon they switch on.
                case GameEventType.YellowCard:
                    _currentContent = RedYellowCardContent;
                    shirtCell = SelravexUtils.AddChild<ShirtCell>(_currentContent, GlobalVars.ShirtCellPath);
                    SelravexUtils.AdjustDepth(shirtCell.gameObject, 6);
                    shirtCell.transform.localPosition = new Vector3(-217f, 0);
                    shirtCell.Data = firstFootballer;
                    shirtCell.SetColors(isHome);
                    CardLabel.text = firstFootballer.FirstName + " " + firstFootballer.LastName;
                    YellowCard.gameObject.SetActive(true);
                    break;
                case GameEventType.SecondYellowCard:
                    _currentContent = RedYellowCardContent;
                    shirtCell = SelravexUtils.AddChild<ShirtCell>(_currentContent, GlobalVars.ShirtCellPath);
                    SelravexUtils.AdjustDepth(shirtCell.gameObject, 6);
                    shirtCell.transform.localPosition = new Vector3(-217f, 0);
                    shirtCell.Data = firstFootballer;
                    shirtCell.SetColors(isHome);
                    CardLabel.text = firstFootballer.FirstName + " " + firstFootballer.LastName;
                    SecondYellowCard.gameObject.SetActive(true);
                    break;
                case GameEventType.RedCard:
                    _currentContent = RedYellowCardContent;
                    shirtCell = SelravexUtils.AddChild<ShirtCell>(_currentContent, GlobalVars.ShirtCellPath);
                    SelravexUtils.AdjustDepth(shirtCell.gameObject, 6);
                    shirtCell.transform.localPosition = new Vector3(-217f, 0);
                    shirtCell.Data = firstFootballer;
                    shirtCell.SetColors(isHome);
                    CardLabel.text = firstFootballer.FirstName + " " + firstFootballer.LastName;
                    RedCard.gameObject.SetActive(true);
                    break;
                // Two shirts: the first footballer's is placed to the left of Replacement1Label,
                // and the second footballer's sits at a fixed x of 103 beside Replacement2Label.
                case GameEventType.Substitution:
                    _currentContent = ReplacementContent;
                    shirtCell = SelravexUtils.AddChild<ShirtCell>(_currentContent, GlobalVars.ShirtCellPath);
                    SelravexUtils.AdjustDepth(shirtCell.gameObject, 6);
                    shirtCell.Data = firstFootballer;
                    shirtCell.SetColors(isHome);
                    // The text is set first because the next line reads this label's width to
                    // place the shirt to its left.
                    Replacement1Label.text = firstFootballer.FirstName + " " + firstFootballer.LastName;
                    // x = label x - label width - 132; for example, a label at x 0.5 with width
                    // 200 puts the shirt at -331.5.
                    shirtCell.transform.localPosition = new Vector3(Replacement1Label.transform.position.x - Replacement1Label.width - 132f, 0);
                    shirtCell = SelravexUtils.AddChild<ShirtCell>(_currentContent, GlobalVars.ShirtCellPath);
                    SelravexUtils.AdjustDepth(shirtCell.gameObject, 6);
                    shirtCell.transform.localPosition = new Vector3(103f, 0f);
                    shirtCell.Data = secondFootballer;
                    shirtCell.SetColors(isHome);
                    Replacement2Label.text = secondFootballer.FirstName + " " + secondFootballer.LastName;
                    break;
                // The scorer shirt goes into GoalContent, placed left of Goal1Label by the same
                // formula as the substitution row; an assist shirt goes into AssistContent at x
                // 58.
                case GameEventType.Goal:
                    _currentContent = GoalContent;
                    shirtCell = SelravexUtils.AddChild<ShirtCell>(_currentContent, GlobalVars.ShirtCellPath);
                    SelravexUtils.AdjustDepth(shirtCell.gameObject, 6);
                    shirtCell.Data = firstFootballer;
                    shirtCell.SetColors(isHome);
                    Goal1Label.text = firstFootballer.FirstName + " " + firstFootballer.LastName;
                    shirtCell.transform.localPosition = new Vector3(Goal1Label.transform.position.x - Goal1Label.width - 132f, 0);
                    // With no second footballer, the whole assist block is deactivated instead of
                    // filled.
                    if (secondFootballer != null) {
                        shirtCell = SelravexUtils.AddChild<ShirtCell>(AssistContent, GlobalVars.ShirtCellPath);
                        SelravexUtils.AdjustDepth(shirtCell.gameObject, 6);
                        shirtCell.transform.localPosition = new Vector3(58f, 0f);
                        shirtCell.Data = secondFootballer;
                        shirtCell.SetColors(isHome);
                        Goal2Label.text = secondFootballer.FirstName + " " + secondFootballer.LastName;
                    } else
                        AssistContent.gameObject.SetActive(false);

                    break;
                // Unhandled types log and return before the activation steps, so no block is shown
                // and the background width is not recalculated.
                default:
                    Debug.Log("Event row is void coz " + gEvent.EventType + " not handled");
                    return;
            }
            // Activation comes before the anchor refresh and UpdateSize so that the bounds are
            // measured on the visible, laid-out content.
            _currentContent.SetActive(true);
            _currentContent.UpdateAnchors();
            UpdateSize();
        }

        /// <summary>
        /// Replay overload: footballers are looked up by id in the replay controller, and shirt
        /// styling comes from the initiating team's kit info.
        /// </summary>
        public void Init(ViewerReplay.GameEventForReplay gEvent) {
            // HOME picks the player's team and any other value picks the opponent's; unlike the
            // live overload, LocalTeamIsHome is not consulted.
            ViewerReplay.TeamForReplay team = (gEvent.InitiatorTeam == TeamType.HOME ?
                    ViewerReplay.ReplayDataController.Instance.GetPlayerTeam : ViewerReplay.ReplayDataController.Instance.GetOpponentTeam);
            var firstFootballer = ViewerReplay.ReplayDataController.Instance.GetFootballer(gEvent.FirstFootballerId);
            // This lookup runs even when the event has no second footballer; only the goal case
            // checks the result for null.
            var secondFootballer = ViewerReplay.ReplayDataController.Instance.GetFootballer(gEvent.SecondFootballerId);

            ShirtCell shirtCell;
            // One colour set is built from the team kit (number, outline, primary, secondary and
            // third colours) and shared by every non-keeper shirt in the row.
            var shirtColor = new ShirtCell.ShirtColors(team.KitInfo.GetShirtNumberColor(),
                    team.KitInfo.GetShirtOutlineColor(), team.KitInfo.PrimaryColor, team.KitInfo.SecondaryColor,
                    team.KitInfo.ThirdColor);

            switch (gEvent.EventType) {
                case GameEventType.FOUL:
                    _currentContent = FoulContent;
                    break;
                case GameEventType.PENALTY:
                    _currentContent = PenaltyContent;
                    break;
                case GameEventType.LightInjury:
                case GameEventType.HeavyInjury:
                    _currentContent = InjuryContent;
                    shirtCell = SelravexUtils.AddChild<ShirtCell>(_currentContent, GlobalVars.ShirtCellPath);
                    SelravexUtils.AdjustDepth(shirtCell.gameObject, 6);
                    shirtCell.transform.localPosition = new Vector3(-217f, 0);
                    // Goalkeepers get SetupForGk instead of the kit type and colours, while the
                    // shirt number is set in both branches.
                    if (firstFootballer.Position == Positions.GK) {
                        shirtCell.SetupForGk();
                    } else {
                        shirtCell.SetType(team.KitInfo.Type);
                        shirtCell.SetColors(shirtColor);
                    }
                    shirtCell.SetNumber(firstFootballer.Number);
                    InjuryLabel.text = firstFootballer.FirstName + " " + firstFootballer.LastName;
                    InjuryIcon.spriteName = gEvent.EventType == GameEventType.HeavyInjury ? "Injury_icon" : "Injury_light_icon";
                    break;
                case GameEventType.YellowCard:
                    _currentContent = RedYellowCardContent;
                    shirtCell = SelravexUtils.AddChild<ShirtCell>(_currentContent, GlobalVars.ShirtCellPath);
                    SelravexUtils.AdjustDepth(shirtCell.gameObject, 6);
                    shirtCell.transform.localPosition = new Vector3(-217f, 0);
                    if (firstFootballer.Position == Positions.GK) {
                        shirtCell.SetupForGk();
                    } else {
                        shirtCell.SetType(team.KitInfo.Type);
                        shirtCell.SetColors(shirtColor);
                    }
                    shirtCell.SetNumber(firstFootballer.Number);
                    CardLabel.text = firstFootballer.FirstName + " " + firstFootballer.LastName;
                    YellowCard.gameObject.SetActive(true);
                    break;
                case GameEventType.SecondYellowCard:
                    _currentContent = RedYellowCardContent;
                    shirtCell = SelravexUtils.AddChild<ShirtCell>(_currentContent, GlobalVars.ShirtCellPath);
                    SelravexUtils.AdjustDepth(shirtCell.gameObject, 6);
                    shirtCell.transform.localPosition = new Vector3(-217f, 0);
                    if (firstFootballer.Position == Positions.GK) {
                        shirtCell.SetupForGk();
                    } else {
                        shirtCell.SetType(team.KitInfo.Type);
                        shirtCell.SetColors(shirtColor);
                    }
                    shirtCell.SetNumber(firstFootballer.Number);
                    CardLabel.text = firstFootballer.FirstName + " " + firstFootballer.LastName;
                    SecondYellowCard.gameObject.SetActive(true);
                    break;
                case GameEventType.RedCard:
                    _currentContent = RedYellowCardContent;
                    shirtCell = SelravexUtils.AddChild<ShirtCell>(_currentContent, GlobalVars.ShirtCellPath);
                    SelravexUtils.AdjustDepth(shirtCell.gameObject, 6);
                    shirtCell.transform.localPosition = new Vector3(-217f, 0);
                    if (firstFootballer.Position == Positions.GK) {
                        shirtCell.SetupForGk();
                    } else {
                        shirtCell.SetType(team.KitInfo.Type);
                        shirtCell.SetColors(shirtColor);
                    }
                    shirtCell.SetNumber(firstFootballer.Number);
                    CardLabel.text = firstFootballer.FirstName + " " + firstFootballer.LastName;
                    RedCard.gameObject.SetActive(true);
                    break;
                case GameEventType.Substitution:
                    _currentContent = ReplacementContent;
                    shirtCell = SelravexUtils.AddChild<ShirtCell>(_currentContent, GlobalVars.ShirtCellPath);
                    SelravexUtils.AdjustDepth(shirtCell.gameObject, 6);
                    if (firstFootballer.Position == Positions.GK) {
                        shirtCell.SetupForGk();
                    } else {
                        shirtCell.SetType(team.KitInfo.Type);
                        shirtCell.SetColors(shirtColor);
                    }
                    shirtCell.SetNumber(firstFootballer.Number);
                    Replacement1Label.text = firstFootballer.FirstName + " " + firstFootballer.LastName;
                    // Same placement as the live overload: label x minus label width minus 132,
                    // computed after the label text is set.
                    shirtCell.transform.localPosition = new Vector3(Replacement1Label.transform.position.x - Replacement1Label.width - 132f, 0);
                    shirtCell = SelravexUtils.AddChild<ShirtCell>(_currentContent, GlobalVars.ShirtCellPath);
                    SelravexUtils.AdjustDepth(shirtCell.gameObject, 6);
                    shirtCell.transform.localPosition = new Vector3(103f, 0f);
                    shirtCell.SetType(team.KitInfo.Type);
                    if (secondFootballer.Position == Positions.GK) {
                        shirtCell.SetupForGk();
                    } else {
                        shirtCell.SetType(team.KitInfo.Type);
                        shirtCell.SetColors(shirtColor);
                    }
                    shirtCell.SetNumber(secondFootballer.Number);
                    Replacement2Label.text = secondFootballer.FirstName + " " + secondFootballer.LastName;
                    break;
                case GameEventType.Goal:
                    _currentContent = GoalContent;
                    shirtCell = SelravexUtils.AddChild<ShirtCell>(_currentContent, GlobalVars.ShirtCellPath);
                    SelravexUtils.AdjustDepth(shirtCell.gameObject, 6);
                    if (firstFootballer.Position == Positions.GK) {
                        shirtCell.SetupForGk();
                    } else {
                        shirtCell.SetType(team.KitInfo.Type);
                        shirtCell.SetColors(shirtColor);
                    }
                    shirtCell.SetNumber(firstFootballer.Number);
                    Goal1Label.text = firstFootballer.FirstName + " " + firstFootballer.LastName;
                    shirtCell.transform.localPosition = new Vector3(Goal1Label.transform.position.x - Goal1Label.width - 132f, 0);
                    // Null means no assist, in which case the assist block is hidden and
                    // Goal2Label keeps whatever text it had.
                    if (secondFootballer != null) {
                        shirtCell = SelravexUtils.AddChild<ShirtCell>(AssistContent, GlobalVars.ShirtCellPath);
                        SelravexUtils.AdjustDepth(shirtCell.gameObject, 6);
                        shirtCell.transform.localPosition = new Vector3(58f, 0f);
                        if (secondFootballer.Position == Positions.GK) {
                            shirtCell.SetupForGk();
                        } else {
                            shirtCell.SetType(team.KitInfo.Type);
                            shirtCell.SetColors(shirtColor);
                        }
                        shirtCell.SetNumber(secondFootballer.Number);
                        Goal2Label.text = secondFootballer.FirstName + " " + secondFootballer.LastName;
                    } else
                        AssistContent.gameObject.SetActive(false);
                    break;
                default:
                    Debug.Log("Event row is void coz " + gEvent.EventType + " not handled");
                    return;
            }
            _currentContent.SetActive(true);
            _currentContent.UpdateAnchors();
            UpdateSize();
        }

        /// <summary>
        /// Measures the active block's widgets relative to its own transform, sets the background
        /// to that width plus padding, then shifts the block so its left edge sits WidthOffset
        /// inside the background's left edge.
        /// </summary>
        private void UpdateSize() {
            var contentTransform = _currentContent.transform;
            var bounds = NGUIMath.CalculateRelativeWidgetBounds(contentTransform);
            // For example, bounds 400 wide with WidthOffset 20 give a width of 440; the int cast
            // truncates any fractional width.
            Back.width = (int)(bounds.size.x) + WidthOffset * 2;
            // For a background centred on the origin, -width/2 is its left edge, and subtracting
            // bounds.min.x cancels the content's own left offset. With width 440, min.x -50 and
            // offset 20: x = -220 + 50 + 20 = -150, so the content's left edge lands at -200, 20
            // inside. Y and z are kept.
            contentTransform.localPosition = new Vector3(-Back.width * 0.5f - bounds.min.x + WidthOffset, contentTransform.localPosition.y,
                    contentTransform.localPosition.z);
        }
    }
}
