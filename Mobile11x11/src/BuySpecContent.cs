/*
 * Fills the body of the staff purchase dialog for one specialist type. SetType stores the type and
 * calls InitLabels. InitLabels reads the next-level action value and discount of the matching
 * staff group, picks the localization aliases and icon for that type, and fills the labels. The
 * discount row is shown only when the discount is positive. The table holding the labels is
 * repositioned after filling and again every frame.
 */
using UnityEngine;
using selrizo;
using Mobile11x11;

public class BuySpecContent : MonoBehaviour {
    [SerializeField]
    private Selravex.UI.SelravexUILabel _discountLabel;

    [SerializeField]
    private Selravex.UI.SelravexUILabel _discount;

    [SerializeField]
    private GameObject _discountContainer;

    [SerializeField]
    private Selravex.UI.SelravexUILabel _specDescription;

    [SerializeField]
    private Selravex.UI.SelravexUILabel _specValue;

    [SerializeField]
    private Selravex.UI.SelravexUISprite _image;

    [SerializeField]
    private UITable _countLabelsTable;

    SpecialistType _type;

    /// <summary>
    /// Set by each InitLabels call and used only to decide whether the discount row appears.
    /// </summary>
    private int _discountValue;

    public void SetType( SpecialistType type )
    {
        _type = type;

        InitLabels();
    }

    private void InitLabels()
    {
        int specValue = 0;
        int discount = 0;

        string descriptionAlias = string.Empty;
        string discountAlias = string.Empty;
        string iconAlias = string.Empty;

        // Each case reads the same two values from a different staff group. A type not listed
        // leaves both values at 0 and the aliases empty, which hides the discount row.
        switch ( _type )
        {
            case SpecialistType.BUILDER:
                specValue = Globals.Instance.State.Staff.Builders.GetNextLevelActionValue();
                discount = Globals.Instance.State.Staff.Builders.GetNextLevelDiscount();

                descriptionAlias = "spec_builder_description";
                discountAlias = "spec_builder_discount";
                iconAlias = "builder";

                break;

            case SpecialistType.COACH:
                specValue = Globals.Instance.State.Staff.Coaches.GetNextLevelActionValue();
                discount = Globals.Instance.State.Staff.Coaches.GetNextLevelDiscount();

                descriptionAlias = "spec_coach_description";
                discountAlias = "spec_coach_discount";
                iconAlias = "coach";

                break;

            case SpecialistType.SCOUT:
                specValue = Globals.Instance.State.Staff.Scouts.GetNextLevelActionValue();
                discount = Globals.Instance.State.Staff.Scouts.GetNextLevelDiscount();

                descriptionAlias = "spec_scout_description_1";
                discountAlias = "spec_scout_discount";
                iconAlias = "scout";

                break;

            case SpecialistType.VETERAN:
                specValue = Globals.Instance.State.Staff.Veterans.GetNextLevelActionValue();
                discount = Globals.Instance.State.Staff.Veterans.GetNextLevelDiscount();

                descriptionAlias = "spec_veteran_description";
                discountAlias = "spec_veteran_discount";
                iconAlias = "veteran";

                break;

            case SpecialistType.DOCTOR:
                specValue = Globals.Instance.State.Staff.Doctors.GetNextLevelActionValue();
                discount = Globals.Instance.State.Staff.Doctors.GetNextLevelDiscount();

                descriptionAlias = "spec_doctor_description";
                discountAlias = "spec_doctor_discount";
                iconAlias = "doctor";

                break;

            case SpecialistType.SURGEON:
                specValue = Globals.Instance.State.Staff.Surgeons.GetNextLevelActionValue();
                discount = Globals.Instance.State.Staff.Surgeons.GetNextLevelDiscount();

                descriptionAlias = "spec_surgeon_description";
                discountAlias = "spec_surgeon_discount";
                iconAlias = "surgeon";

                break;
        }

        _image.spriteName = iconAlias;

        _specDescription.Alias = descriptionAlias;
        _specDescription.Format( string.Empty );

        _specValue.text = specValue.ToString();
        _discountValue = discount;

        // A discount of 15 shows the type's discount alias and the text 15%. Zero or a negative
        // value hides the whole container instead.
        if ( _discountValue > 0 )
        {
            _discountLabel.Alias = discountAlias;
            _discountLabel.Format( string.Empty );
            _discount.text = discount.ToString() + "%";
        }
        else
        {
            _discountContainer.gameObject.SetActive( false );
        }

        // Reposition runs after the labels change so the table spacing follows their new sizes.
        _countLabelsTable.Reposition();
    }

    public void Update()
    {
        // Runs every frame so the table layout keeps up with label sizes that change after
        // InitLabels.
        _countLabelsTable.Reposition();
    }
}
