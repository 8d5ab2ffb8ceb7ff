/*
 * Data holder for an opponent. The constructor fills name, country id and shirt with fixed values,
 * and MatchType keeps its enum default until it is set.
 */
using Selravex.Utils;
using Mobile11x11;
using UnityEngine;

public class TempClassOpponent
{
    public TempClassOpponent()
    {
        Name = "TempClassOpponent";
        CountryId = 101;
        TShirt = new selrizo.Tshirt();
        TShirt.primary_color = 5;
        TShirt.secondary_color = 8;
        TShirt.type = 4;
    }

    public string Name { get; set; }
    public int CountryId { get; set; }
    public selrizo.Tshirt TShirt { get; set; }
    public eMatchType MatchType { get; set; }
}
