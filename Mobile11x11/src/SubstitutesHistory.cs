/*
 * Records the substitutions made against a snapshot of the starting line-up. Init takes the
 * snapshot once; Add and Remove then move players into an in list and an out list, cancelling each
 * other when a change is undone. GetSubstitutions pairs the two lists and empties them.
 * GetInitialAndReset clears the lists and lets the next Init take a fresh snapshot. The static
 * OldSubstCount is added to the count of changes recorded here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Mobile11x11;
using Library11x11;

public class SubstitutesHistory : Singleton<SubstitutesHistory>
{
    public static int OldSubstCount;

    private bool _inited;
    
    public class HistoryElement<T> {
        public T In;
        public T Out;
            
        public HistoryElement(T add, T remove) {
            In = add;
            Out = remove;
            }
    }
    
    /// <summary>
    /// Maps starting players to the field position they had at Init; whether a player is in this
    /// map decides if he counts as going off or coming on.
    /// </summary>
    private Dictionary<Player, Positions> _initial = new Dictionary<Player, Positions>();

    private List<Player> _inList = new List<Player>();
    private List<Player> _outList = new List<Player>();
    
    public List<HistoryElement<Player>> GetSubstitutions()
    {
        // Only valid states are paired, and these have equal list lengths, so the last pass never
        // reads past the shorter list.
        if (!IsValidSubtitutions)
        {
            return new List<HistoryElement<Player>>();
        }
        List<HistoryElement<Player>> subst = new List<HistoryElement<Player>>();
        // The first pass pairs an outgoing starter with the incoming player now at exactly the
        // same position. Matched entries are removed, and i steps back to recheck the item that
        // shifted into its place.
        for (int i=0; i<_outList.Count; i++)
        {
            Positions pos = _initial[_outList[i]];
            Player inPlayer = _inList.Find(p => (p.CurrentPositionOnField == pos));
            if (inPlayer!=null)
            {
                subst.Add(new HistoryElement<Player>(inPlayer, _outList[i]));
                _inList.Remove(inPlayer);
                _outList.RemoveAt(i);
                i--;
            }
        }
        for (int i=0; i<_outList.Count; i++)
        {
            // The second pass matches what is left by primary position only.
            Positions pos = Position.GetPrimaryPosition(_initial[_outList[i]]);
            Player inPlayer = _inList.Find(p => (Position.GetPrimaryPosition(p.CurrentPositionOnField) == pos));
            if (inPlayer!=null)
            {
                subst.Add(new HistoryElement<Player>(inPlayer, _outList[i]));
                _inList.Remove(inPlayer);
                _outList.RemoveAt(i);
                i--;
            }
        }
        // Whatever remains is paired by list order. The loop ends once both lists are empty, so
        // after this call HistoryCount is 0.
        for (int i=0; i<_outList.Count; )
        {
            subst.Add(new HistoryElement<Player>(_inList[i], _outList[i]));
            _outList.RemoveAt(i);
            _inList.RemoveAt(i);
        }
        return subst;
    }
    
    public int SubstCount
    {
        get { 
            return HistoryCount + OldSubstCount;
        }
    }
    
    public bool CanBeRemoved(Player remove)
    {
        if (_inList.Find(p => (p == remove)) != null)
        {
            return true;
        }
        // Undoing an incoming substitute is always allowed. Otherwise a player may go off only
        // while earlier and current outs stay under MaxSubstCount; for example, 2 old outs plus 3
        // current outs with a maximum of 5 is refused.
        return (_outList.Count + OldSubstCount) < Mobile11x11.Globals.Instance.Parms.MaxSubstCount;
    }
    
    public int HistoryCount {
        // A swap adds one entry to each list, so the longer list gives the number of
        // substitutions, and a one-sided move counts as well.
        get { return Mathf.Max(_inList.Count, _outList.Count); }
    }
    
    public void Swap(Player add, Player remove)
    {
        Add(add);
        Remove(remove);
    }
    
    public void Add(Player add)
    {
        // Only a non-starter enters the in list, and only once; a starter coming back just leaves
        // the out list, which undoes his earlier removal.
        if (!_initial.ContainsKey(add))
        {
            if (_inList.Find(p => (p == add)) == null)
            {
                _inList.Add(add);
            }
        }
        _outList.Remove(add);
    }
    
    public void Remove (Player remove)
    {
        // Only a starter enters the out list, and only once; a substitute going off just leaves
        // the in list.
        if (_initial.ContainsKey(remove))
        {
            if (_outList.Find(p => (p == remove)) == null)
            {
                _outList.Add(remove);
            }
        }
        _inList.Remove(remove);
    }
    
    public PlayerAvatar.eSubstType GetSubstType(Player player)
    {
        if (_inList.Find(p => (p == player)) != null)
        {
            return PlayerAvatar.eSubstType.IN;
        }
        if (_outList.Find(p => (p == player)) != null)
        {
            return PlayerAvatar.eSubstType.OUT;
        }
        return PlayerAvatar.eSubstType.NONE;
    }

    public void Init()
    {
        if (!_inited)
        {
            _inited = true;
            _initial = new Dictionary<Player, Positions>();
            foreach(Player p in Globals.Instance.State.Team.TeamList)
            {
                if (p.CurrentPositionOnField != Positions.NONE)
                {
                    _initial.Add(p, p.CurrentPositionOnField);
                    // A player injured in play goes off to the bench. While a substitution and a fit reserve
                    // for his place (a keeper's or a field player's) are left, he counts as gone off so one
                    // can come on for him; else his side plays on without him, as after a red card.
                    if (p.NotAllowedOnFieldByInjury)
                    {
                        // This predicate matches players of the same kind as p: both keepers or
                        // both field players.
                        Predicate<Player> kind = x => (x.Position == Positions.GK) == (p.Position == Positions.GK);
                        int reserves = Globals.Instance.State.Team.TeamList.FindAll(r => r.CurrentPositionOnField == Positions.NONE && r.CanBeOnField() && kind(r)).Count;
                        // Example: two injured field players and one fit field reserve. The first
                        // is removed because 1 > 0; for the second, 1 > 1 is false, so he is
                        // dropped from the snapshot, and ValidPlayersCount falls from 11 to 10.
                        if (CanBeRemoved(p) && reserves > _outList.FindAll(kind).Count)
                        {
                            Remove(p);
                        }
                        else
                        {
                            _initial.Remove(p);
                        }
                        p.CurrentPositionOnField = Positions.SUBSTITUTE;
                    }
                }
            }
            // The number of players that may be placed on the field follows the size of the
            // snapshot.
            FieldInScheme.ValidPlayersCount = _initial.Count;
        }
    }
    
    public Dictionary<Player, Positions> GetInitialAndReset()
    {
        _inList = new List<Player>();
        _outList = new List<Player>();
        _inited = false;
        // Clearing _inited makes the next Init build a new dictionary, so the one returned here is
        // left as it is.
        return _initial;
    }
    
    public bool IsNegativeSubst(Player add, Player remove)
    {
        // Returns true when the change undoes an earlier one: a starter coming back, or an
        // incoming substitute going off.
        return _initial.ContainsKey(add) || (_inList.IndexOf(remove) != -1);
    }
    
    public bool IsValidSubtitutions
    {
        get
        {
            Player pIn = _inList.Find(p => p.Position == Positions.GK);
            Player pOut = _outList.Find(p => p.Position == Positions.GK);
            
            // The state is valid only when the in and out counts match and any keeper going off
            // has a keeper coming on.
            if (_inList.Count != _outList.Count || (pOut != null && pIn == null))
            {
                return false;
            }
            return true;
        }
    }
}
