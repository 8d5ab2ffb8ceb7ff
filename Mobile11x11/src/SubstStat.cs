/*
 * Shows the substitution count against the allowed maximum next to a shirt icon in the team kit,
 * which is built in Start.
 */
using UnityEngine;


using Selravex;
using Selravex.UI;

using Mobile11x11;
using Library11x11;

/// <summary>
/// MonoBehaviour class SubstStat
/// </summary>
public class SubstStat : MonoBehaviour
{
    [SerializeField]
    private UITable _table;
    [SerializeField]
    private SelravexUILabel _stat;
    [SerializeField]
    private SelravexUILabel _substLabel;
    
    bool _repositioned;
    
	void Start()
	{
        ShirtCell shirt = _table.gameObject.AddChild<ShirtCell>(GlobalVars.ShirtCellPath);
        shirt.Align = CellDataAlign.Center;
        shirt.UpdateAlign();
        shirt.KitInfo = Globals.Instance.State.Team.Kit;
        shirt.Num.gameObject.SetActive(false);
        
        shirt.gameObject.AdjustDepth(10, true);
        
        shirt.name = "2Shirt";
	}
	
	public void SetSubstCount(int i)
	{
		// With 2 substitutions made and a maximum of 5, this reads "2/5"; the table is
		// repositioned because the label text has changed.
		_stat.text = i + "/" + Globals.Instance.Parms.MaxSubstCount;
        _table.Reposition();
	}
    
    void Update()
    {
        // The table is laid out once on the first Update, after the shirt child added in Start
        // exists.
        if (!_repositioned)
        {
            _repositioned = true;
            _table.Reposition();
        }
    }
}
