/*
 * Runs a top bar with the manager level and XP bar, money, XP and booster counters, the ping
 * indicator position and a PvP league panel. Awake publishes the instance. Start looks up labels
 * and tweens by name, records the widgets' base widths, seeds every value from global state, lays
 * the bar out for the current screen and subscribes UpdateData to resource and league events.
 * Money, XP and booster change by playing TweenDoubleValue tweens whose values SetMoney, SetExp
 * and SetBooster copy back. Manager XP moves through the progress bar's smooth update, which calls
 * SetManagerXp and can step the shown level up one at a time.
 */
using System;
using Mobile11x11;
using Selravex;
using Selravex.UI;
using UnityEngine;

public class TopMenu : Module11x11
{
    /// <summary>
    /// Screen width at which the widgets keep the widths captured in Start: there d is 0, so both
    /// the extra width and the margin are 0.
    /// </summary>
    private const int startWidth = 2048;

    /// <summary>
    /// Set in Awake to the most recently awakened TopMenu; null before any Awake.
    /// </summary>
    private static TopMenu _instance;
    public static TopMenu Instance { get { return _instance; } }

    public UIWidget LevelWidget;
    public UIWidget MoneyWidget;
    public UIWidget XpWidget;
    public UIWidget BoosterWidget;
    public UITable Table;
    public Transform PingIndicator;

    private SelravexUILabel _managerLvlLbl;
    private SelravexUILabel _managerXpLbl;
    private SelravexUILabel _moneyLbl;
    private SelravexUILabel _xpLbl;
    private SelravexUILabel _boosterLbl;

    private TweenDoubleValue _boosterTween;
    private TweenDoubleValue _moneyTween;
    private TweenDoubleValue _xpTween;

    private ProgressBar _managerXpBar;
    private TweenScale _managerLvlTween;

    [SerializeField]
    private PvPRatingInfo pvpInfo;

    /// <summary>
    /// Groups the PvP league panel's widgets and fills them from LeagueManager; it is refreshed on
    /// every UpdateData.
    /// </summary>
    [Serializable]
    public class PvPRatingInfo
    {
        public SelravexUISprite CupSprite;
        public SelravexUILabel CupLbl;
        public SelravexUILabel BarLabel;
        public ProgressBar Bar;
        public SelravexUISprite BarSprite;
        public GameObject Panel;

        public void SetPvPLvl(int lvl)
        {
            // Levels above 0 set both sprites by number, e.g. 3 gives cup-3 and bar_3. Level 0 or
            // below sets only the cup sprite and clears the label, leaving the bar sprite as it
            // was.
            if (lvl > 0)
            {
                CupSprite.spriteName = "cup-" + lvl;
                BarSprite.spriteName = "bar_" + lvl;
                CupLbl.text = lvl.ToString();
            }
            else
            {
                CupSprite.spriteName = "cup-" + lvl;
                CupLbl.text = string.Empty;
            }
        }

        public void UpdateInfo()
        {
            LeagueManager league = Globals.Instance.State.LeagueManager;

            // League ID 0: the panel is shown only from manager level 4 upward, with the points as
            // plain text and an empty bar.
            if (league.CurrentLeagueID == 0)
            {
                if (Globals.Instance.State.ManagerLevel >= 4)
                {
                    if (!Panel.activeInHierarchy) Panel.SetActive(true);

                    SetPvPLvl(0);
                    BarLabel.text = league.CurrentPoints.ToString();
                    Bar.value = 0.0f;
                }
                else
                {
                    Panel.SetActive(false);
                }
            }
            else
            {
                if (!Panel.activeInHierarchy) Panel.SetActive(true);
                // With a next league, the bar shows progress to its threshold: 150 points against
                // 300 shows 150/300 and a value of 0.5. Without one, only the points are shown and
                // the bar stays empty.
                if (league.NextLeagueParam != null)
                {
                    SetPvPLvl(league.CurrentLeague);
                    BarLabel.text = league.CurrentPoints + "/" + league.MinimumPointsForNextLeague;
                    Bar.value = (float)league.CurrentPoints / (float)league.MinimumPointsForNextLeague;
                }
                else
                {
                    SetPvPLvl(league.CurrentLeague);
                    BarLabel.text = league.CurrentPoints.ToString();
                    Bar.value = 0.0f;
                }
            }
        }
    }

    /// <summary>
    /// Base widths and padding captured once in Start; OnScreenResize always adds to these, so
    /// repeated resizes do not pile up.
    /// </summary>
    private int levelW, moneyW, xpW, boosterW;
    private int tablePadX;

    private double _managerXp;

    public double ManagerXp
    {
        get { return _managerXp; }
        set
        {
            _managerXp = value;
            ManagerLevelParm lvl = Globals.Instance.GetManagerLevelParm(ManagerLvl);
            // The threshold comes from ManagerLvl's parameters; when there are none, the label is
            // cleared.
            if (lvl != null) _managerXpLbl.text = _managerXp + "/" + lvl.Experience;
            else _managerXpLbl.text = string.Empty;
        }
    }

    private int _managerLvl;

    public int ManagerLvl
    {
        get { return _managerLvl; }
        set
        {
            _managerLvl = value;
            _managerLvlLbl.text = _managerLvl.ToString();
        }
    }

    private double _money;

    public double Money
    {
        get { return _money; }
        set
        {
            _money = value;
            _moneyLbl.text = "$" + Utils.FormatNumber(_money, 1000000);
        }
    }

    private double _xp;

    public double XP
    {
        get { return _xp; }
        set
        {
            _xp = value;
            _xpLbl.text = Utils.FormatNumber(_xp, 1000000);
        }
    }

    private double _booster;

    public double Booster
    {
        get { return _booster; }
        set
        {
            _booster = value;
            _boosterLbl.text = _booster.ToString();
        }
    }

    /// <summary>
    /// Set at the end of Start; OnEnable uses it to skip the first enable, when the tweens have not
    /// been looked up yet.
    /// </summary>
    private bool _isInited;

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        _managerXpLbl = Elements.Get<SelravexUILabel>("managerXpLbl");
        _managerLvlLbl = Elements.Get<SelravexUILabel>("managerLvlLbl");
        _moneyLbl = Elements.Get<SelravexUILabel>("moneyLbl");
        _xpLbl = Elements.Get<SelravexUILabel>("xpLbl");
        _boosterLbl = Elements.Get<SelravexUILabel>("boosterLbl");

        // Each tween is looked up under the same element name as its label.
        _boosterTween = Elements.Get<TweenDoubleValue>("boosterLbl");
        _moneyTween = Elements.Get<TweenDoubleValue>("moneyLbl");
        _xpTween = Elements.Get<TweenDoubleValue>("xpLbl");

        _managerXpBar = Elements.Get<ProgressBar>("managerXpBar");
        _managerLvlTween = Elements.Get<TweenScale>("managerLvlTween");

        // Base widths are read here, before the first OnScreenResize changes them.
        levelW = LevelWidget.width;
        moneyW = MoneyWidget.width;
        xpW = XpWidget.width;
        boosterW = BoosterWidget.width;
        tablePadX = (int)Table.padding.x;

        // While TutorialController.IsInitMoney() is true, money shows 0, and UpdateData and
        // OnEnable leave it untouched.
        Money = MonoBehaviourSingleton<TutorialController>.Instance.IsInitMoney() ? 0 : Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_MONEY);
        XP = Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_XP);
        Booster = Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_BOOST);

        // ManagerLvl is set before ManagerXp because the XP label reads the threshold of the
        // current level.
        ManagerLvl = Globals.Instance.State.ManagerLevel;
        ManagerXp = Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_MANAGER_XP);

        eGameState state = GameManager.Instance.PreviousState.state;
        // After the E_REPLAY_VIEW or E_CHAMPIONSHIP_REPLAY states, the money tween's value is
        // seeded with the current money.
        if (state == eGameState.E_REPLAY_VIEW || state == eGameState.E_CHAMPIONSHIP_REPLAY) _moneyTween.value = Money;

        OnScreenResize();
        UpdateData();

        // The handler is attached and smoothing is turned on only after UpdateData has set the
        // bar's first values.
        _managerXpBar.OnSmoothUpdate += SetManagerXp;
        _managerXpBar.SmoothUpdate = true;

        UICamera.onScreenResize += OnScreenResize;

        EventManager.Instance.addEventListener(
            new InGameEvent[]
            {
                InGameEvent.XP_COUNT_CHANGE,
                InGameEvent.MONEY_COUNT_CHANGE,
                InGameEvent.BOOST_COUNT_CHANGE,
                InGameEvent.MANAGER_XP_COUNT_CHANGE,
                InGameEvent.PVP_RATING_COUNT_CHANGE,
                InGameEvent.UI_LEAGUE_DIALOG_UPDATE,
                InGameEvent.UI_PVP_SEASON_REWARD_RECEIVED
            }, UpdateData);

        _isInited = true;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        UICamera.onScreenResize -= OnScreenResize;
        EventManager.Instance.removeEventListener(InGameEvent.XP_COUNT_CHANGE, UpdateData);
        EventManager.Instance.removeEventListener(InGameEvent.MONEY_COUNT_CHANGE, UpdateData);
        EventManager.Instance.removeEventListener(InGameEvent.BOOST_COUNT_CHANGE, UpdateData);
        EventManager.Instance.removeEventListener(InGameEvent.MANAGER_XP_COUNT_CHANGE, UpdateData);
        EventManager.Instance.removeEventListener(InGameEvent.PVP_RATING_COUNT_CHANGE, UpdateData);
        EventManager.Instance.removeEventListener(InGameEvent.UI_LEAGUE_DIALOG_UPDATE, UpdateData);
        EventManager.Instance.removeEventListener(InGameEvent.UI_PVP_SEASON_REWARD_RECEIVED, UpdateData);
    }

    private void OnScreenResize()
    {
        // Example: a 2390-wide screen gives d 342, bonusPartW round(85.5)=86, p floor(10.06)=10,
        // then 86-ceil(15)=71. The table padding grows by 10 and each of the four widgets by 71.
        // Narrower screens make d, p and the bonus negative and shrink them.
        int d = SelravexUIRoot.Instance.ScreenWidth - startWidth;
        int bonusPartW = Mathf.RoundToInt(d/4f);//bonusPartW - be four equal parts.

        int p =  Mathf.FloorToInt(d/34f); //p - margin between widgets.
        bonusPartW -= Mathf.CeilToInt(p*3/2f);

        Table.padding.x = tablePadX + p;
        // The table is moved left by its full padding, keeping position and padding in step.
        Table.transform.localPosition = new Vector3(-Table.padding.x, 0);

        LevelWidget.width = levelW + bonusPartW;
        MoneyWidget.width = moneyW + bonusPartW;
        XpWidget.width = xpW + bonusPartW;
        BoosterWidget.width = boosterW + bonusPartW;

        // Anchors and table layout are refreshed before LevelWidget's position is read; the ping
        // indicator is placed 20 units left of it.
        Utils.UpdateAnchors(gameObject);
        Table.Reposition();
        SetPosX(PingIndicator, LevelWidget.transform.localPosition.x + Table.transform.localPosition.x - 20);
    }

    private void SetPosX(Transform objTransform, float posX)
    {
        var pos = objTransform.localPosition;
        pos.x = posX;
        objTransform.localPosition = pos;
    }

    private void UpdateData(ExtentionBehaviour.CallEventArgs callEventArgs = null)
    {
        // The PvP panel is refreshed on every call, whether or not the bar is active.
        pvpInfo.UpdateInfo();

        // When active, the counters animate to the new totals through their tweens; when inactive,
        // the properties are set directly.
        if (gameObject.activeSelf)
        {
            if (!MonoBehaviourSingleton<TutorialController>.Instance.IsInitMoney())
                _moneyTween.PlayForward(Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_MONEY));
            // XP and booster tweens get an explicit start, the shown value, and an end; the money
            // tween gets only its target.
            _xpTween.PlayForward(XP, Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_XP));
            _boosterTween.PlayForward(Booster, Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_BOOST));
        }
        else
        {
            if (!MonoBehaviourSingleton<TutorialController>.Instance.IsInitMoney())
                Money = Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_MONEY);
            XP = Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_XP);
            Booster = Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_BOOST);
        }

        var matg = Globals.Instance.GetManagerLevelParm(Globals.Instance.State.ManagerLevel);
        if (matg != null)
        {
            _managerXpBar.EndValue = matg.Experience;

            // If the shown level is behind the state, the bar is filled to the threshold so
            // smoothing drives SetManagerXp. SetManagerXp steps the shown level up and calls
            // UpdateData again until the levels match, and then the bar moves to the real XP.
            if (ManagerLvl != Globals.Instance.State.ManagerLevel)
            {
                _managerXpBar.CurrentValue = matg.Experience;
            }
            else if ((int)_managerXpBar.CurrentValue != Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_MANAGER_XP))
            {
                // Reached only when the whole-number bar value differs from the real XP, so an
                // equal value is not reassigned.
                _managerXpBar.CurrentValue = Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_MANAGER_XP);
            }
        }
        else
        {
            // When the current level has no parameters, the bar is emptied.
            _managerXpBar.CurrentValue = 0;
        }
    }

    /// <summary>
    /// Jumps the shown level and XP straight to the state, skipping the step-by-step bar animation.
    /// </summary>
    public void ForcefullyUpdateManagerLvl()
    {
        ManagerLvl = Globals.Instance.State.ManagerLevel;
        ManagerXp = Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_MANAGER_XP);
        _managerXpBar.CurrentValue = ManagerXp;
    }

    public void OnManagerLevelTweenEnd()
    {
        // Plays the level badge's scale tween back after its forward pass; if called after the
        // reverse pass it does nothing, since direction is no longer Forward.
        if (_managerLvlTween.direction == AnimationOrTween.Direction.Forward) _managerLvlTween.PlayReverse();
    }

    /// <summary>
    /// Smooth-update callback: copies the bar's value into ManagerXp and, once it reaches the shown
    /// level's threshold, advances ManagerLvl by one.
    /// </summary>
    private void SetManagerXp()
    {
        ManagerXp = _managerXpBar.CurrentValue;

        ManagerLevelParm matg = Globals.Instance.GetManagerLevelParm(ManagerLvl);
        if (matg != null && ManagerXp >= matg.Experience)
        {
            ManagerLvl++;
            ManagerXp = 0;
            // Smoothing is switched off around the reset so the bar goes to 0 at once, then
            // switched back on for the next climb.
            _managerXpBar.SmoothUpdate = false;
            _managerXpBar.CurrentValue = 0;
            _managerXpBar.SmoothUpdate = true;
            _managerLvlTween.PlayForward();
            // Sets the bar's new target; if the shown level is still behind, this repeats the fill
            // for the next level.
            UpdateData();
        }
    }

    public void SetMoney()
    {
        // Rounded to whole units and assigned only on change, so the label is rewritten only when
        // the shown number changes; SetExp and SetBooster do the same.
        double value = Math.Round(_moneyTween.value);
        if (Money != value) Money = value;
    }

    public void SetExp()
    {
        double value = Math.Round(_xpTween.value);
        if (XP != value) XP = value;
    }

    public void SetBooster()
    {
        double value = Math.Round(_boosterTween.value);
        if (Booster != value) Booster = value;
    }

    public void ShowPayments()
    {
    }

    public void ShowPaymentsBooster()
    {
        GameManager.Instance.SetState(eGameState.E_PAYMENT);
    }

    public void AddXp()
    {

    }

    public void OnManagerXpBarClick()
    {
        QuestsDialog.Show();
    }

    public void OnPvPLeagueInfoClick()
    {
        // Checked in order: an active tournament comes first, then IsPvPMulct sends the player to
        // the match centre, then the league dialog opens only if the league is available.
        // Otherwise the click does nothing.
        if (Globals.Instance.State.PvPTournamentManager.IsInTournament)
        {
            Utils.ShowPvPTournament();
        }
        else if (Globals.Instance.State.LeagueManager.IsPvPMulct)
        {
            GameManager.Instance.SetState(eGameState.E_MATCH_CENTRE);
        }
        else if (Globals.Instance.IsPvPLeagueAvailable())
        {
            LeagueDialog.Show();
        }
    }

    void OnEnable()
    {
        // On the first enable Start has not run yet and the tweens are still null, so nothing
        // plays; later enables animate the counters to the current totals.
        if (_isInited)
        {
            if (!MonoBehaviourSingleton<TutorialController>.Instance.IsInitMoney())
                _moneyTween.PlayForward(Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_MONEY));
            _xpTween.PlayForward(XP, Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_XP));
            _boosterTween.PlayForward(Booster, Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_BOOST));
        }
    }
}
