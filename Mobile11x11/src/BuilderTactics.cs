/*
 * Edits the team's three tactic settings through three option rows and saves them. Awake turns
 * each stored enum value into its position in Enum.GetValues and presets the matching row. OnSave
 * and IsChanged turn row positions back into enum values the same way, so both directions depend
 * on one ordering. Start locks the rows until the building named Base reaches level 1 and rechecks
 * after each building upgrade. BlockChange separately stops the rows' popups from opening.
 */
using System;
using Library11x11;
using Mobile11x11;
using UnityEngine;

public class BuilderTactics : MonoBehaviour
{
    [SerializeField]
    private Builder.Tacticks.TacticRowController _attack;
    [SerializeField]
    private Builder.Tacticks.TacticRowController _attackStyle;
    [SerializeField]
    private Builder.Tacticks.TacticRowController _tacklingStyle;
    [SerializeField]
    private Selravex.UI.SelravexUILabel _locklbl;
    [SerializeField]
    private UIWidget _content;

    private void Awake()
    {
        // Init selection
        Tactic tactic = Globals.Instance.State.Team.Tactic;

        int state = -1;

        // Enum.GetValues returns values ordered by their underlying numbers, and state counts that
        // position. With values 0, 2 and 5 and a stored 5, the row gets index 2. If no value
        // matches, the row keeps its current index.
        foreach ( var val in Enum.GetValues( typeof( GeneralTactic ) ) )
        {
            state++;
            int valueTactic = (int)val;

            if ( valueTactic == (int)tactic.GeneralTactic )
            {
                _attack.CurState = state;
                break;
            }
        }

        state = -1;
        foreach ( var val in Enum.GetValues( typeof( AttackStyle ) ) )
        {
            state++;
            int valueTactic = (int)val;

            if ( valueTactic == (int)tactic.AttackStyle )
            {
                _attackStyle.CurState = state;
                break;
            }
        }

        state = -1;
        foreach ( var val in Enum.GetValues( typeof( TacklingStyle ) ) )
        {
            state++;
            int valueTactic = (int)val;

            if ( valueTactic == (int)tactic.TacklingStyle )
            {
                _tacklingStyle.CurState = state;
                break;
            }
        }
    }


    private void Start()
    {
        // Start subscribes before the first check so a later upgrade can unlock the rows.
        // CheckLock removes the listener itself once the rows are unlocked.
        EventManager.Instance.addEventListener( InGameEvent.BUILDING_UPGRADE_END, CheckLock );
        CheckLock();
    }

    private void OnDestroy()
    {
        EventManager.Instance.removeEventListener( InGameEvent.BUILDING_UPGRADE_END, CheckLock );
    }

    public void OnSave()
    {
        PlayerTeamInfo teamInfo = Globals.Instance.State.Team;

        // CurState is used as an index into Enum.GetValues, so an index past the last value makes
        // GetValue throw.
        teamInfo.GeneralTactic = (GeneralTactic)Enum.GetValues( typeof( GeneralTactic ) ).GetValue( _attack.CurState );
        teamInfo.TacticAttackStyle = (AttackStyle)Enum.GetValues( typeof( AttackStyle ) ).GetValue( _attackStyle.CurState );
        teamInfo.TacticTacklingStyle = (TacklingStyle)Enum.GetValues( typeof( TacklingStyle ) ).GetValue( _tacklingStyle.CurState );

        SFSllxll.Instance.SendUpdatedTactics( Globals.Instance.State.Team.Tactic );
        Debug.Log( string.Concat( teamInfo.GeneralTactic, "    ", teamInfo.TacticAttackStyle, "    ", teamInfo.TacticTacklingStyle ) );
    }

    private void CheckLock( ExtentionBehaviour.CallEventArgs args = null )
    {
        Building glory = Globals.Instance.State.Buildings.Find( b => b.Name == "Base" );

        // Level 1 or higher unlocks for good: the listener is dropped, so later upgrade events no
        // longer call this method.
        if ( glory.Level >= 1 )
        {
            UpdateLock( false );
            EventManager.Instance.removeEventListener( InGameEvent.BUILDING_UPGRADE_END, CheckLock );
            return;
        }

        UpdateLock( true );
    }

    private void UpdateLock( bool locked )
    {
        if ( locked )
        {
            // When locked, the content is dimmed to half alpha, the three row components are
            // disabled and the lock label is shown. The content's anchors are also offset by -50
            // and -150 relative to its parent. The else branch restores alpha 1 and zero offsets.
            _content.alpha = 0.5f;
            _attack.enabled = false;
            _attackStyle.enabled = false;
            _tacklingStyle.enabled = false;

            _locklbl.gameObject.SetActive( true );
            _content.SetAnchor( _content.transform.parent.gameObject, 0, -50, 0, -150 );
        }
        else
        {
            _content.alpha = 1.0f;
            _attack.enabled = true;
            _attackStyle.enabled = true;
            _tacklingStyle.enabled = true;

            _locklbl.gameObject.SetActive( false );
            _content.SetAnchor( _content.transform.parent.gameObject, 0, 0, 0, 0 );
        }
    }

    public void BlockChange()
    {
        // Disabling the triggers' colliders stops the clicks that open each row's popup. Nothing
        // in this class turns them back on.
        _attack.popupTrigerObj.GetComponent<Collider>().enabled = false;
        _attackStyle.popupTrigerObj.GetComponent<Collider>().enabled = false;
        _tacklingStyle.popupTrigerObj.GetComponent<Collider>().enabled = false;
    }

    public bool IsChanged()
    {
        PlayerTeamInfo teamInfo = Globals.Instance.State.Team;

        // True when any row's mapped enum value differs from the stored team value, using the same
        // index-to-value mapping as OnSave.
        if ( teamInfo.GeneralTactic != (GeneralTactic)Enum.GetValues( typeof( GeneralTactic ) ).GetValue( _attack.CurState ) ||
            teamInfo.TacticAttackStyle != (AttackStyle)Enum.GetValues( typeof( AttackStyle ) ).GetValue( _attackStyle.CurState ) ||
            teamInfo.TacticTacklingStyle != (TacklingStyle)Enum.GetValues( typeof( TacklingStyle ) ).GetValue( _tacklingStyle.CurState ) )
        {
            return true;
        }

        return false;
    }
}
