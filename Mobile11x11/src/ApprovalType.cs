/*
 * Drop-down picker for whether joining an alliance needs approval. The button toggles a list
 * GameObject and flips the arrow sprite to match. Choosing a label copies its Alias into the
 * current label and closes the list, and WhisApproval reads the choice back from that alias text.
 */
using Selravex.UI;
using UnityEngine;

public class ApprovalType : MonoBehaviour
{
    public SelravexUILabel current;
    public UIButton showListButton;
    public GameObject list;
    private bool _state;

    public bool State
    {
        get
        {
            return _state;
        }
    }

    private void Awake()
    {
        showListButton.onClick.Add(new EventDelegate(SwitchList));
    }

    public void SwitchList()
    {
        MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundButtonClick);
        // The new state comes from the list's active flag rather than from _state, so it stays
        // correct even if the list was shown or hidden elsewhere.
        _state = !list.activeSelf;
        SetState(_state);
    }

    private void SetState(bool state)
    {
        if (state)
        {
            showListButton.GetComponentInChildren<UISprite>().flip = UIBasicSprite.Flip.Horizontally;
        }
        else
        {
            showListButton.GetComponentInChildren<UISprite>().flip = UIBasicSprite.Flip.Nothing;
        }
                
        list.SetActive(state);
        _state = state;
    }

    public bool WhisApproval
    {
        // "guild_without_approval" does not contain "guild_with_approval", so only the approval
        // alias matches.
        get { return current.Alias.Contains("guild_with_approval"); }
    }

    public void OnClick(SelravexUILabel lbl)
    {
        MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundButtonClick);
        current.Alias = lbl.Alias;
        Close();
    }

    public void Close()
    {
        SetState(false);
    }

    public void SetApprovalState(bool withApproval)
    {
        current.Alias = withApproval ? "guild_with_approval" : "guild_without_approval";
    }
}
