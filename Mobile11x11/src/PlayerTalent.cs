/*
 * Draws a talent value as a row of star sprites in tiers of five, each tier coloured from
 * _colorForTalent; StarWidth resizes the stars and re-lays out their table.
 */
using UnityEngine;
using System.Collections.Generic;
using Mobile11x11;
using Selravex.UI;

public class PlayerTalent : MonoBehaviour
{
    private const int STARS_NUMBER = 5;
    private const int PADDING = 4;

    [SerializeField] private List<Color> _colorForTalent;
    [SerializeField] private UITable _table;
    [SerializeField] private List<SelravexUISprite> _stars;

    private Player _player;
    private int _talent;

    public UITable Table
    {
        get { return _table; }
    }

    public Player Player
    {
        get
        {
            return _player;
        }

        set
        {
            _player = value;

            // A talent of zero or less leaves the stars as they are.
            if ((int)_player.Talent > 0)
                Talent = (int)_player.Talent;
        }
    }

    public int Talent
    {
        get
        {
            return _talent;
        }
        set
        {
            _talent = value;

            if (_talent > 0)
            {
                // small is the count of lit stars in the current tier and big is the tier index.
                // Talent 7 gives small 2 and big 1, so stars 3 to 5 become talent_star in tier 0's
                // colour. Talent 3 gives big 0, so stars 4 and 5 switch to talent_star_0.
                int small = _talent % STARS_NUMBER;
                // A full tier such as 5 or 10 lights every star in the list.
                if (small == 0)
                    small = _stars.Count;

                int big = (_talent - 1) / STARS_NUMBER;
                int i = 1;
                foreach (SelravexUISprite s in _stars)
                {
                    s.color = _colorForTalent[big];

                    if (i > small)
                    {
                        if (big == 0)
                        {
                            s.spriteName = "talent_star_0";
                        }
                        else
                        {
                            s.spriteName = "talent_star";
                            s.color = _colorForTalent[big - 1];
                        }
                    }
                    i++;
                }
            }
        }
    }

    public int StarWidth
    {
        get { return _stars[0].width; }
        set
        {
            foreach (var star in _stars)
            {
                star.width = value;
            }

            _table.Reposition();
        }
    }
}
