/*
 * Fills the name-change screen with the team's current name and flag, and sets up
 * ChooseCommandContent to start from the current country with no default name and no keyboard
 * opened at start.
 */
using UnityEngine;
using Selravex.UI;
using Mobile11x11;

public class ChangeNameContent : MonoBehaviour
{
    [SerializeField]
    private SelravexUILabel _curName;
    [SerializeField]
    private Flag _curFlag;

    public ChooseCommandContent chooseCommandContent;

    public void Init()
    {
        _curFlag.CountryID = Singleton<Globals>.Instance.State.Team.CountryID;
        _curName.text = Singleton<Globals>.Instance.State.Team.RealName;

        chooseCommandContent.SetDefaultName = false;
        chooseCommandContent.ShowKeyboardOnStart = false;
        chooseCommandContent.CurrentCountryID = Singleton<Globals>.Instance.State.Team.CountryID;
    }
}
