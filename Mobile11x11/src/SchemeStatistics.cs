/*
 * Fills the scheme summary labels: placed players out of 11, a level total that turns red when
 * someone is out of position, and the formation as defense-midfield-attack, so 4, 4, 2 prints
 * "4-4-2".
 */
using UnityEngine;


using Selravex.UI;

public class SchemeStatistics : ExtentionBehaviour
{	
	//PARAMS
	[SerializeField]
	private Selravex.UI.SelravexUILabel _count = null;
	
	[SerializeField]
	private Selravex.UI.SelravexUILabel _levels = null;
	
	[SerializeField]
	private Selravex.UI.SelravexUILabel _subst = null;
	
	[SerializeField]
	private Selravex.UI.SelravexUILabel _scheme = null;
	
	//PUBLIC
	public eGameState BuilderType
	{
		set
		{
            // Outside substitution mode, the substitutions label is hidden and the level label is
            // moved to local zero.
            if (value != eGameState.E_TEAM_SUBSTITUTION)
            {
                _subst.gameObject.SetActive(false);
                _levels.transform.localPosition = Vector3.zero;
            }
		}
	}
	
	public void SetStatisticsInfo(int count, int levels, int defense, int midfield, int attack, bool isOutOfPosition)
	{
		_count.text = count.ToString() + "/11";
		_levels.text = levels.ToString();
		
		if (isOutOfPosition)
		{
			_levels.color = Color.red;
		}
		else
		{
			_levels.color = Color.black;
		}
		
		_scheme.text = defense.ToString() + "-" + midfield.ToString() + "-" + attack.ToString();
	}

	public void SetSubstInfo(int subst)
	{
		_subst.text = subst.ToString() + "/5";
	}
}
