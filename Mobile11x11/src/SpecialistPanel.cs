/*
 * Shows one staff specialist as a card whose text and buttons follow that specialist's StaffRecord
 * and the game's specialist parameters. Init assigns the per-type text aliases and sprite, wires
 * the upgrade click and two game events, then fills the card through UpdateLabels. UpdateLabels
 * re-reads global state on every call, so the upgrade click, a VIP rank change and a bought
 * specialist all refresh the card. An upgrade either opens the purchase dialog, grants the first
 * scout level directly during the tutorial, or shows a problem dialog. OnDestroy removes the
 * listeners that Init added.
 */
using selrizo;
using Mobile11x11;
using UnityEngine;

/// <summary>
/// One card per staff specialist, showing level, description, discount and either an upgrade price
/// or the VIP rank needed.
/// </summary>
public class SpecialistPanel : MonoBehaviour
{
    
    #region Fields
    
    /// <summary>
    /// Formatted with the specialist's current level on every refresh.
    /// </summary>
    [SerializeField]
    protected Selravex.UI.SelravexUILabel _countLabel;

    /// <summary>
    /// Alias is chosen per type in Init (per level for the scout), and the text is formatted with
    /// the record's ActionValue.
    /// </summary>
    [SerializeField]
    protected Selravex.UI.SelravexUILabel _descriptionLabel;

    /// <summary>
    /// Alias is set per type, and the label is shown only while the current discount is above zero.
    /// </summary>
    [SerializeField]
    protected Selravex.UI.SelravexUILabel _discountLabel;

    /// <summary>
    /// Formatted with the VIP rank needed for the next level; its first embedded image is made
    /// clickable to open VipInfoDialog.
    /// </summary>
    [SerializeField]
    protected Selravex.UI.SelravexUILabel _requiredLabel;

    [SerializeField]
    protected Selravex.UI.SelravexUILabel _titleLabel;

    /// <summary>
    /// Repositioned after each refresh, because labels are shown and hidden.
    /// </summary>
    [SerializeField]
    protected UITable _labelsTable;

    [SerializeField]
    protected UISprite _sprite;

    // UI
    [SerializeField]
    protected DialogButtonCreator _upgradeButtonCreator;

    #endregion

    #region Other

    /// <summary>
    /// Null until Init runs, so anything that touches the button before Init throws.
    /// </summary>
    protected DialogButton _upgradeButton;

    #endregion

    #region Variables

    /// <summary>
    /// Set once in Init; every record, parameter and rank lookup in this class is keyed by it.
    /// </summary>
    protected SpecialistType _specType;

    #endregion

    #region Functions
    
    #region Public
    
    /// <summary>
    /// Must run before UpdateLabels or OnDestroy, because both use _upgradeButton created here.
    /// Adds event listeners that OnDestroy removes.
    /// </summary>
    public void Init(SpecialistType specType)
    {
        // The button is created first because the scout case tags it and the listener below is
        // attached to it.
        _upgradeButton = _upgradeButtonCreator.CreateButton();

        _specType = specType;
        // Read here only to pick the first scout description alias; UpdateLabels sets that alias
        // again from a fresh record.
        StaffRecord record = Globals.Instance.State.Staff.GetStaff(_specType);
        // A type not listed here leaves the aliases and sprite as they are, but the listeners and
        // refresh below still run.
        switch (_specType)
        {
            case SpecialistType.BUILDER:
                _titleLabel.Alias = "spec_builder_title";
                _descriptionLabel.Alias = "spec_builder_description";
                _discountLabel.Alias = "spec_builder_discount";
                _sprite.spriteName = "builder";
                break;
            case SpecialistType.COACH:
                _titleLabel.Alias = "spec_coach_title";
                _descriptionLabel.Alias = "spec_coach_description";
                _discountLabel.Alias = "spec_coach_discount";
                _sprite.spriteName = "coach";
                break;
            case SpecialistType.SCOUT:
                _titleLabel.Alias = "spec_scout_title";
                _descriptionLabel.Alias = record.Level < 1 ? "spec_scout_description_0" : "spec_scout_description_1";
                _discountLabel.Alias = "spec_scout_discount";
                _sprite.spriteName = "scout";
                // Tags the scout sprite for the tutorial, as the comment below explains.
                _sprite.tag = "TutorialScoutImage";
                // Tags let the tutorial find the scout image and button.
                _upgradeButton.tag = "TutorialScoutButton";
                break;
            case SpecialistType.VETERAN:
                _titleLabel.Alias = "spec_veteran_title";
                _descriptionLabel.Alias = "spec_veteran_description";
                _discountLabel.Alias = "spec_veteran_discount";
                _sprite.spriteName = "veteran";
                break;
            case SpecialistType.DOCTOR:
                _titleLabel.Alias = "spec_doctor_title";
                _descriptionLabel.Alias = "spec_doctor_description";
                _discountLabel.Alias = "spec_doctor_discount";
                _sprite.spriteName = "doctor";
                break;
            case SpecialistType.SURGEON:
                _titleLabel.Alias = "spec_surgeon_title";
                _descriptionLabel.Alias = "spec_surgeon_description";
                _discountLabel.Alias = "spec_surgeon_discount";
                _sprite.spriteName = "surgeon";
                break;
        }

        // The card's main handler; SetTransferTutorial can add a second one to the same event.
        EventDelegate.Add(_upgradeButton.Button.onClick, OnUpgradeButtonClick);

        // Each event reruns UpdateLabels, so the card stays current without polling.
        EventManager.Instance.addEventListener(InGameEvent.VIP_RANK_CHANGE, OnVipRankChange);
        EventManager.Instance.addEventListener(InGameEvent.SFS_BUY_SPECIALIST, OnBuySpecialist);

        UpdateLabels();
    }

    #endregion

    #region Non-Public

    #region MonoBehaviour

    private void Update()
    {
    }

    #endregion

    /// <summary>
    /// Called after Init, after each upgrade click and on both events, so it reads the record and
    /// parameters again each time.
    /// </summary>
    private void UpdateLabels()
    {
        StaffRecord record = Globals.Instance.State.Staff.GetStaff(_specType);
        _countLabel.Format(record.Level);

        BaseSpecialistParams baseParams = Globals.Instance.Parms.SpecialistParameters.GetParams(_specType);

        // Exactly one of three states shows: max level (no button or requirement), VIP rank too
        // low (requirement label only), or upgrade button with price.
        if (record.Level >= baseParams.GetMaxLevel())
        {
            _upgradeButton.gameObject.SetActive(false);
            _requiredLabel.gameObject.SetActive(false);
        }
        else if (!CheckVipRank())
        {
            _requiredLabel.gameObject.SetActive(true);
            // Uses the same rank as CheckVipRank, so the shown requirement matches the test that
            // hid the button.
            string rank = Globals.Instance.State.Staff.GetStaff(_specType).GetNextLevelUpgradeVipRank().ToString();
            _requiredLabel.Format(rank);

            // The scale component, click handler and collider are added to the icon only once,
            // so repeated refreshes do not stack them.
            if (_requiredLabel.GetImageDataByID(0).Sprite.gameObject.GetComponent<UIButtonScale>() == null)
            {
                UIButtonScale scale = _requiredLabel.GetImageDataByID(0).Sprite.gameObject.AddComponent<UIButtonScale>();
                scale.hover = Vector3.one;
                // The icon shrinks to 95% while pressed and keeps full size on hover.
                scale.pressed = new Vector3(0.95f, 0.95f, 0.95f);
                scale.duration = 0.05f;

                // Subscribed only inside the guard above, so repeated refreshes do not make one
                // click open the dialog more than once.
                UIEventListener.Get(_requiredLabel.GetImageDataByID(0).Sprite.gameObject).onClick += OnVipClick;
                _requiredLabel.GetImageDataByID(0).Sprite.pivot = UIWidget.Pivot.Center;
                // Lets a drag that starts on the icon still scroll the parent view.
                _requiredLabel.GetImageDataByID(0).Sprite.gameObject.AddComponent<UIDragScrollView>();
                // Without a collider the icon would get no touch events and OnVipClick would never
                // fire.
                NGUITools.AddWidgetCollider(_requiredLabel.GetImageDataByID(0).Sprite.gameObject);
            }
            
            _upgradeButton.gameObject.SetActive(false);
        }
        else
        {
            // The price is formatted together with "booster_icon_big", which matches the booster
            // currency deducted in the tutorial branch.
            _upgradeButton.Label.Format("booster_icon_big", record.GetNextLevelUpgradePrice());
            _upgradeButton.gameObject.SetActive(true);
            _requiredLabel.gameObject.SetActive(false);
        }

        if (_specType == SpecialistType.SCOUT)
        {
            // Scout text switches after its first level, so it is set again on every refresh.
            _descriptionLabel.Alias = record.Level < 1 ? "spec_scout_description_0" : "spec_scout_description_1";
        }

        _descriptionLabel.Format(record.ActionValue);

        // Discount 0 or below hides the label; 15 shows as "15%".
        int discount = record.GetCurrentDiscount();
        if (discount > 0)
        {
            _discountLabel.Format(discount + "%");
            _discountLabel.gameObject.SetActive(true);
        }
        else
        {
            _discountLabel.gameObject.SetActive(false);
        }

        // Run last, so the table lays out the labels after every visibility change above.
        _labelsTable.Reposition();
    }

    private void OnVipClick(GameObject go)
    {
        VipInfoDialog.Show();
    }

    /// <summary>
    /// Passes when the player's VIP level is at least the rank the next level needs. Example: rank
    /// needed 3 and player level 3 gives true, while level 2 gives false.
    /// </summary>
    private bool CheckVipRank()
    {
        int rank = Globals.Instance.State.Staff.GetStaff(_specType).GetNextLevelUpgradeVipRank();
        return Globals.Instance.State.VipRank.Level >= rank;
    }

    private void OnUpgradeButtonClick()
    {
        StaffRecord record = Globals.Instance.State.Staff.GetStaff(_specType);
        BaseSpecialistParams baseParams = Globals.Instance.Parms.SpecialistParameters.GetParams(_specType);
        int maxLevel = baseParams.GetMaxLevel();
        // Read before any upgrade, so the tutorial deduction charges the price of the level being
        // bought, not the one after it.
        int price = record.GetNextLevelUpgradePrice();
        if (record.Level < maxLevel)
        {
            eShopProblems problem = eShopProblems.E_NONE;
            // Checks the target level (current + 1) and, on failure, sets problem to the reason
            // used by the dialogs below.
            if (Globals.Instance.CkStaffUpgrade(_specType, record.Level + 1, out problem))
            {
                // During the scout-buy tutorial the first level is granted here and boosters are
                // deducted locally, without BuySpecDialog.
                if (MonoBehaviourSingleton<TutorialController>.Instance.IsOnBuyScoutStep() && (record.Level == 0))
                {
                    // The staff level rises first, then the boosters are subtracted using the
                    // price captured above.
                    Globals.Instance.State.Staff.UpgradeStaff(_specType);
                    Globals.Instance.State.Resources.SubResourceCount(eCurrency.E_BOOST, price);
                }
                else
                {
                    // Outside that tutorial case, the purchase goes through BuySpecDialog and the
                    // card refreshes later via SFS_BUY_SPECIALIST.
                    BuySpecDialog.Show(_specType);
                }
            }
            else
            {
                if (problem == eShopProblems.E_NOT_ENOUGH_VIP_LEVEL)
                {
                    // A VIP shortfall also passes the rank needed for the next level.
                    Utils.ShowProblemDialog(problem, baseParams.GetVipRankByLevel(record.Level + 1));
                }
                else
                {
                    // Any other problem shows a dialog with no extra argument.
                    Utils.ShowProblemDialog(problem);
                }
            }
        }

        // Runs on every click, including at max level and after a failed check, so the card
        // matches the current state.
        UpdateLabels();
    }

    /// <summary>
    /// Needs Init to have run, because it dereferences _upgradeButton.
    /// </summary>
    private void OnDestroy()
    {
        EventDelegate.Remove(_upgradeButton.Button.onClick, OnUpgradeButtonClick);
        EventManager.Instance.removeEventListener(InGameEvent.VIP_RANK_CHANGE, OnVipRankChange);
        EventManager.Instance.removeEventListener(InGameEvent.SFS_BUY_SPECIALIST, OnBuySpecialist);
    }

    private void OnVipRankChange(ExtentionBehaviour.CallEventArgs args)
    {
        UpdateLabels();
    }
    
    private void OnBuySpecialist(ExtentionBehaviour.CallEventArgs args)
    {
        UpdateLabels();
    }

    #endregion
    
    #region TutorialUsage
    
    /// <summary>
    /// Needs Init to have run first; the handler is added alongside OnUpgradeButtonClick, not in
    /// its place.
    /// </summary>
    public void SetTransferTutorial()
    {
        // A second click handler: the dialog closes 1 second after the upgrade click.
        EventDelegate.Add(_upgradeButton.Button.onClick, InvokeCloseDialog);
    }
    
    private void InvokeCloseDialog()
    {
        // Invoke looks up the method by its name, so renaming CloseDialog breaks this call without
        // a compile error.
        Invoke("CloseDialog", 1.0f);
    }
    
    private void CloseDialog()
    {
        // Closes the dialog that contains this card by finding a SpecialistsDialog among its
        // parents.
        GetComponentInParent<SpecialistsDialog>().DestroyDialog();
    }
    
    #endregion

    #endregion
}
