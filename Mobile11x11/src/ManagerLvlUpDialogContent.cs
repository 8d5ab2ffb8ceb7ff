/*
 * Fills the level-up dialog body for one level: the plain number, a formatted label, and a
 * description keyed by level, e.g. level 3 uses desc_manager_lvl_3.
 */
using Mobile11x11;
using Selravex;
using Selravex.UI;
using UnityEngine;

public class ManagerLvlUpDialogContent : MonoBehaviour
{
    [SerializeField]
    private UILabel _lvlLbl;
    [SerializeField]
    private SelravexUILabel _lvlLblFormat;
    [SerializeField]
    private SelravexUILabel _desc;

    public void Init(int lvl)
    {
        _lvlLbl.text = lvl.ToString();
        _lvlLblFormat.Format(lvl);
        _desc.Alias = "desc_manager_lvl_" + lvl;
        _desc.Format("list_point");
    }
}
