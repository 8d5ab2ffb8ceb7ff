/*
 * Holds per-promotion configuration read from YAML nodes. PromoManager.ParsePromoParam picks the
 * subclass from the node key, sets Type and calls Parse, which reads the node as a Mapping. Double
 * boosters get a booster multiplier, and the euro promo gets a list of country ids. The
 * three-kickers and mini-pack promos get lists of purchasable packs with prices and prize
 * resources, searched by pack id through GetItemByPackID.
 */
using System.Collections.Generic;
using UnityEngine;
using Selravex.Yaml;

public class PromoParam
{
    public PromoType Type;

    public PromoParam()
    {

    }

    /// <summary>
    /// The base parse reads nothing; subclasses call it first and then read their own keys.
    /// </summary>
    public virtual void Parse(Node node)
    {

    }
}

public class DoubleBoostersPromoParam : PromoParam
{
    public float BoosterMultiplier;

    public DoubleBoostersPromoParam()
    {

    }

    public override void Parse(Node node)
    {
        base.Parse(node);

        Mapping value;
        value = node as Mapping;
        // Read by PaymentItem.InitBoosterSaleItem to scale pack amounts, so a multiplier of 2
        // turns 150 boosters into 300.
        BoosterMultiplier = float.Parse(value.GetText("BoosterMultiplier").text);
    }
}

public class EuroPromoParam : PromoParam
{
    protected List<int> _countryIds = new List<int>();
    public List<int> CountryIds
    {
        get
        {
            return _countryIds;
        }
    }
    public EuroPromoParam()
    {

    }

    public override void Parse(Node node)
    {
        base.Parse(node);

        Mapping value;
        value = node as Mapping;

        // Each entry of Countries is a mapping whose id text is parsed as an int. Ids are
        // appended, so parsing the same object twice adds duplicates.
        Sequence countries = value.GetSequence("Countries");
        foreach (Mapping country in countries)
        {
            _countryIds.Add(int.Parse(country.GetText("id").text));
        }
    }
}

public class ThreeKickersPromoParam : PromoParam
{
    /// <summary>
    /// Filled by Parse in file order. readonly fixes only the reference; the list contents can
    /// still change.
    /// </summary>
    public readonly List<PromoItem> items = new List<PromoItem>();

    /// <summary>
    /// Linear search that returns the first item with this pack id, or null when none matches.
    /// </summary>
    public PromoItem GetItemByPackID(int id)
    {
        foreach (var item in items)
        {
            if (item.PackID == id)
            {
                return item;
            }
        }
        return null;
    }

    public ThreeKickersPromoParam()
    {

    }

    public override void Parse(Node node)
    {
        base.Parse(node);

        Mapping value;
        value = node as Mapping;

        // Each Items entry becomes one PromoItem. The rewards sit under Prize then Resources, and
        // Vip_Points is stored in VIP.
        Sequence packs = value.GetSequence("Items");
        foreach (Mapping pack in packs)
        {
            PromoItem item = new PromoItem();
            item.PackID = int.Parse(pack.GetText("PackID").text);
            item.Price = float.Parse(pack.GetText("Price").text);
            item.FakePrice = float.Parse(pack.GetText("FakePrice").text);
            item.TitleAlias = pack.GetText("TitleAlias").text;
            item.TitleSprite = pack.GetText("TitleSprite").text;
            item.ContentName = pack.GetText("ContentName").text;
            item.PlayerCellName = pack.GetText("PlayerCellName").text;
            // bool.Parse accepts True or False in any letter case.
            item.NeedCloseBtn = bool.Parse(pack.GetText("NeedCloseBtn").text);
            Mapping prize = pack.GetMapping("Prize");
            Mapping resources = prize.GetMapping("Resources");
            item.Boosters = int.Parse(resources.GetText("Boosters").text);
            item.Money = int.Parse(resources.GetText("Money").text);
            item.XP = int.Parse(resources.GetText("XP").text);
            item.VIP = int.Parse(resources.GetText("Vip_Points").text);
            items.Add(item);
        }
    }

    public class PromoItem
    {
        public int PackID;
        public float Price;
        public float FakePrice;
        public string TitleAlias;
        public string TitleSprite;
        public string ContentName;
        public string PlayerCellName;
        public bool NeedCloseBtn;

        public int Boosters;
        public int Money;
        public int XP;
        public int VIP;
    }
}

public class MiniPackPromoParam : PromoParam
{
    public readonly List<PromoItem> items = new List<PromoItem>();

    /// <summary>
    /// Same first-match-or-null search as the three-kickers list.
    /// </summary>
    public PromoItem GetItemByPackID(int id)
    {
        foreach (var item in items)
        {
            if (item.PackID == id)
            {
                return item;
            }
        }
        return null;
    }

    public MiniPackPromoParam()
    {

    }

    public override void Parse(Node node)
    {
        base.Parse(node);

        Mapping value;
        value = node as Mapping;

        // Same layout as the three-kickers items, without titles, sprites, content names or
        // boosters.
        Sequence packs = value.GetSequence("Items");
        foreach (Mapping pack in packs)
        {
            PromoItem item = new PromoItem();
            item.PackID = int.Parse(pack.GetText("PackID").text);
            item.Price = float.Parse(pack.GetText("Price").text);
            item.FakePrice = float.Parse(pack.GetText("FakePrice").text);
            Mapping prize = pack.GetMapping("Prize");
            Mapping resources = prize.GetMapping("Resources");
            item.Money = int.Parse(resources.GetText("Money").text);
            item.XP = int.Parse(resources.GetText("XP").text);
            item.VIP = int.Parse(resources.GetText("Vip_Points").text);
            items.Add(item);
        }
    }

    public class PromoItem
    {
        public int PackID;
        public float Price;
        public float FakePrice;

        public int Money;
        public int XP;
        public int VIP;
    }
}
