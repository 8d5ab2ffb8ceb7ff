/*
 * Table cell with one action button for a player row: finish training, heal, train, or a coach
 * shortage. Setting Data picks the action from the player's process, injury and training
 * availability. It then restyles the button, shows the cost, runs the countdown only while
 * training, and changes whether the button is enabled. Every listed training event applies Data
 * again, and an event about this row's own player also resorts the table. RowsComparer puts
 * training rows first, then the others, then injured rows.
 */
using UnityEngine;
using Mobile11x11;

public class PlayerListActionCell : TimerCell
{
    [SerializeField]
    private DialogButtonCreator ButtonCreator;

    private Selravex.UI.SelravexUILabel _timeLabel;
    public DialogButton Button;

    /// <summary>
    /// Set only for a coach shortage where Coaches.Max is below the coach max level. In that case
    /// the button stays enabled.
    /// </summary>
    private bool _insufficient = false;

    public enum ActionType
    {
        None,
        InsufficientCoach,
        Finish,
        Train,
        Heal
    };

    /// <summary>
    /// Event ids of the button's click, which OnClick raises as (int)Type with the row as content.
    /// </summary>
    public const int INSUFFICIENT_COACH = (int)ActionType.InsufficientCoach;
    public const int FINISH_PLAYER = (int)ActionType.Finish;
    public const int TRAIN_PLAYER = (int)ActionType.Train;
    public const int HEAL_PLAYER = (int)ActionType.Heal;

    /// <summary>
    /// Kept between Data assignments, which matters when no branch below sets a new type.
    /// </summary>
    private ActionType type;

    public ActionType Type
    {
        get { return type; }
        set { type = value; }
    }

    void Awake()
    {
        Button = ButtonCreator.CreateButton();
        Button.gameObject.AddComponent<UIDragScrollView>();
        Button.Label.SetAnchor(null);
        Button.Label.overflowMethod = UILabel.Overflow.ResizeFreely;
        Button.Label.fontSize = 43;
        Button.Label.transform.localPosition = new Vector3(0, -2, 0);
        Button.Label.DefaultImageOffsetY = 4;
        // Awake is the only user of the creator, so it is dropped once the button exists.
        ButtonCreator = null;

        // _timeLabel is a copy of the button label placed next to it, so it starts with the same
        // style. Its left pivot is what the layout in OnTimerTick assumes.
        _timeLabel = NGUITools.AddChild(Button.Label.transform.parent.gameObject, Button.Label.gameObject).GetComponent<Selravex.UI.SelravexUILabel>();
        _timeLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
        _timeLabel.pivot = UIWidget.Pivot.Left;

        UpdateOnEvents(new InGameEvent[]{
			InGameEvent.PLAYER_TRAINING_START,
			InGameEvent.PLAYER_TRAINING_END,
            InGameEvent.PLAYER_TRAINING_CANCEL
		});
    }

    public override object Data
    {
        set
        {
            base.Data = value;

            // prevType lets the enable step at the end react only to entering or leaving
            // InsufficientCoach.
            ActionType prevType = type;

            Player player = (Player)value;
            // A player in training gets Finish before an injury is considered.
            if (player.Process == ePlayerProcessType.E_TRAINING)
            {
                type = ActionType.Finish;
            }
            else if(player.HasInjury)
            {
                type = ActionType.Heal;
            }
            else
            {
                // If availability fails for any reason other than coach, XP or manager level, type
                // keeps its value from the previous Data.
                eShopProblems problems;
                if (!Globals.Instance.CkTrainAvailability(player, out problems))
                {
                    // A coach shortage wins over missing XP or manager level. For example,
                    // problems with both the coach bit and the XP bit set gives InsufficientCoach.
                    if ((problems & eShopProblems.E_NOT_ENOUGH_COACH) != 0)
                    {
                        type = ActionType.InsufficientCoach;
                    }
                    else if ((problems & eShopProblems.E_NOT_ENOUGH_RESOURCES_XP) != 0 || (problems & eShopProblems.E_NOT_ENOUGH_MANAGER_LEVEL) != 0)
                    {
                        type = ActionType.Train;
                    }
                }
                else
                {
                    type = ActionType.Train;
                }
            }

            // The label's x is reset to 0. For Finish, OnTimerTick moves it again.
            Vector3 pos = Button.Label.transform.localPosition;
            Button.Label.transform.localPosition = new Vector3(0f, pos.y, 0f);

            int healCost = 20000;
            _insufficient = false;
            switch (type)
            {
                case ActionType.InsufficientCoach:
                    int MaxLevel = Globals.Instance.Parms.SpecialistParameters.CoachParams.GetMaxLevel();
                    Debug.Log(string.Format("{0}/{1}", Globals.Instance.State.Staff.Coaches.Max, MaxLevel)); 
                    // When Coaches.Max is below GetMaxLevel, the cell is marked insufficient and
                    // the button turns green. Otherwise the button type is left as it was.
                    if (Globals.Instance.State.Staff.Coaches.Max < MaxLevel)
                    {
                        _insufficient = true;
                        Button.Type = ButtonType.DialogGreen;
                    }
                    
                    _timeLabel.gameObject.SetActive(false);
                    Button.Label.Alias = "image_value47";
                    int xpCost = Globals.Instance.GetTrainCost(player.Level, (int)player.Talent);
                    Button.Label.Format(new object[] { "xp_icon_big_w", xpCost });
                    break;
                case ActionType.Finish:
                    Button.Type = ButtonType.DialogOrange;
                    _timeLabel.gameObject.SetActive(true);
                    Button.Label.Alias = "image_value47";
                    Button.Label.Format(new object[] { "booster_icon_big_w", player.FinishProcessCost });
                    // Lays out the time and cost labels right away instead of waiting for the
                    // first tick.
                    OnTimerTick(null);
                    break;
                case ActionType.Train:
                    Button.Type = ButtonType.DialogGreen;
                    _timeLabel.gameObject.SetActive(false);
                    Button.Label.Alias = "image_value47";
                    int cost = Globals.Instance.GetTrainCost(player.Level, (int)player.Talent);
                    Button.Label.Format(new object[] { "xp_icon_big_w", cost });
                    break;
                case ActionType.Heal:
                    Button.Type = ButtonType.DialogRed;
                    _timeLabel.gameObject.SetActive(false);
                    Button.Label.Alias = "image_value47";
                    Button.Label.Format(new object[] { "money_icon_big_w", healCost });
                    break;
            }

            if (type == ActionType.Finish)
            {
                StartTimer();
            }
            else
            {
                StopTimer();
            }

            // Enablement changes only on these transitions. An insufficient cell forces the button
            // on, entering a coach shortage turns it off, and leaving one turns it back on. In
            // every other case it stays as it was.
            if (_insufficient)
            {
                Button.ButtonEnabled = true;
            }
            else if (prevType != ActionType.InsufficientCoach && type == ActionType.InsufficientCoach)
            {
                Button.ButtonEnabled = false;
            }
            else if (prevType == ActionType.InsufficientCoach && type != ActionType.InsufficientCoach)
            {
                Button.ButtonEnabled = true;
            }
        }
    }

    protected override void UpdateWidth()
    {
        Button.Width = Width;
        Vector3 pos = Button.transform.localPosition;
        // Centres the button in the cell. For example, a Width of 300 puts it at x = 150.
        pos.x = Mathf.RoundToInt(Width / 2.0f);
        Button.transform.localPosition = pos;
    }

    protected override void OnEvent(ExtentionBehaviour.CallEventArgs callEventArgs)
    {
        // A reference comparison, so only an event about this row's own player resorts the table.
        // Every event still applies Data again below.
        if (Data == callEventArgs.Content)
        {
            Row.Table.Sort(PosInRow, true);
        }
        
        // Assigning Data to itself reruns the setter, which recomputes the type, cost and timer.
        Data = Data;
    }

    protected override void OnTimerTick(ExtentionBehaviour.CallEventArgs callEventArgs)
    {
        Utils.FormatTime((int)((Player)Data).ProcessTime, _timeLabel, "time", true);

        int sizeTime = _timeLabel.width;
        int sizeBtn = (int)NGUIMath.CalculateRelativeWidgetBounds(Button.Label.transform).size.x;
        // The time and cost labels are centred together with a 20-unit gap. Example: a time label
        // 80 wide and a cost label 100 wide give size 200. The time label then starts at x = -100,
        // and the cost label is centred at 100 - 50 = 50.
        int size = sizeTime + sizeBtn + 20;
            
        Vector3 pos = _timeLabel.transform.localPosition;
        pos.x = -size * 0.5f;
        _timeLabel.transform.localPosition = pos;

        pos = Button.Label.transform.localPosition;
        pos.x = size * 0.5f - sizeBtn * 0.5f;
        Button.Label.transform.localPosition = pos;
    }

    public void OnClick()
    {
        // Raises the event id equal to the current type, for example HEAL_PLAYER for Heal, with
        // the row as content.
        callEvent((int)type, Row);
    }

    /// <summary>
    /// Sort rank: training is 0, injured is 2, and everything else is 1.
    /// </summary>
    private int GetProcessType(Player p)
    {
        if(p.Process == ePlayerProcessType.E_TRAINING) return 0;
        if(p.HasInjury) return 2;
		return 1;
    }

    public override int RowsComparer(BaseRow a, BaseRow b)
    {
        int result = GetProcessType((Player)a.Data).CompareTo(GetProcessType((Player)b.Data));

        if (result == 0)
        {
            // Within the training or injured rank, the row with the longer ProcessTime comes
            // first, because b is compared with a. Other ties stay at 0.
            if (((Player)a.Data).Process == ePlayerProcessType.E_TRAINING || ((Player)a.Data).HasInjury)
            {
                return ((Player)b.Data).ProcessTime.CompareTo(((Player)a.Data).ProcessTime);
            }
        }

        return result;
    }
}
