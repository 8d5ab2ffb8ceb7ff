/*
 * Holds the summary of one saved replay: both teams' kits, names and country IDs, the match type,
 * the regular and penalty scores, and a date string. It moves that summary to and from attributes
 * of an XmlElement. The XML constructor and ToXml use the same attribute names. Both handle the
 * extra decoration colour only when a kit's Type is at or above GlobalVars.FirstVipShirtID, so an
 * element written by ToXml can be read back by the XML constructor. The id-only constructor leaves
 * every other field at its default until the setters assign it.
 */
using UnityEngine;
using System.Xml;
using Mobile11x11;
using Library11x11;

public class ReplayData
{
    private int _id;
    private KitInfo _homeKit;
    private KitInfo _guestKit;
    private string _homeTeamName;
    private string _guestTeamName;
    private int _homeCountryID;
    private int _guestCountryID;
    private eMatchType _matchType;
    private Scores _score;
    private Scores _penaltyScore;
    private string _date;

    public ReplayData(XmlElement el)
    {
        
        // Every numeric attribute goes through int.Parse. If one is missing or not an integer, the
        // constructor throws, so the element must carry every attribute ToXml writes.
        _id = int.Parse(el.GetAttribute("ID"));
        _homeKit = new KitInfo();
        _homeKit.Type = int.Parse(el.GetAttribute("HomeKitType"));
        // Colours are parsed from offset 0 of the attribute text, which is the form
        // NGUIText.EncodeColor32 produces in ToXml.
        _homeKit.PrimaryColor = NGUIText.ParseColor32(el.GetAttribute("HomeMainColor"), 0);
        _homeKit.SecondaryColor = NGUIText.ParseColor32(el.GetAttribute("HomeDecorColor"), 0);
        // Only kits at or above the VIP threshold carry a third colour. For other kits ThirdColor
        // keeps whatever KitInfo starts with, and no HomeDecorColor2 attribute is read.
        if (_homeKit.Type >= GlobalVars.FirstVipShirtID)
        {
            _homeKit.ThirdColor = NGUIText.ParseColor32(el.GetAttribute("HomeDecorColor2"), 0);
        }
        _homeTeamName = el.GetAttribute("HomeTeamName");
        _guestKit = new KitInfo();
        _guestKit.Type = int.Parse(el.GetAttribute("GuestKitType"));
        _guestKit.PrimaryColor = NGUIText.ParseColor32(el.GetAttribute("GuestMainColor"), 0);
        _guestKit.SecondaryColor = NGUIText.ParseColor32(el.GetAttribute("GuestDecorColor"), 0);
        if (_guestKit.Type >= GlobalVars.FirstVipShirtID)
        {
            _guestKit.ThirdColor = NGUIText.ParseColor32(el.GetAttribute("GuestDecorColor2"), 0);
        }
        _guestTeamName = el.GetAttribute("GuestTeamName");
        _homeCountryID = int.Parse(el.GetAttribute("HomeCountryID"));
        _guestCountryID = int.Parse(el.GetAttribute("GuestCountryID"));
        // Enum.Parse matches the enum member name that ToXml writes with ToString(). A name that
        // is not a member of eMatchType makes it throw.
        _matchType = (eMatchType)System.Enum.Parse(typeof(eMatchType), el.GetAttribute("MatchType"));
        _score = new Scores(int.Parse(el.GetAttribute("HomeScore")), int.Parse(el.GetAttribute("GuestScore")));
        // Penalty scores are read as plain integers like the regular score. Nothing here checks
        // whether a shootout actually took place.
        _penaltyScore = new Scores(int.Parse(el.GetAttribute("HomePenaltyScore")), int.Parse(el.GetAttribute("GuestPenaltyScore")));
        // The date is kept as the raw attribute text and is never parsed or validated.
        _date = el.GetAttribute("Date");
    }

    /// <summary>
    /// Only the id is set. Kits, names and scores must be assigned through the properties before
    /// ToXml is called, because ToXml reads all of them.
    /// </summary>
    public ReplayData(int id)
    {
        _id = id;
    }

    public int Id { get { return _id; } }
    public KitInfo HomeKit { get { return _homeKit; } set { _homeKit = value; } }
    public KitInfo GuestKit { get { return _guestKit; } set { _guestKit = value; } }
    public string HomeTeamName { get { return _homeTeamName; } set { _homeTeamName = value; } }
    public string GuestTeamName { get { return _guestTeamName; } set { _guestTeamName = value; } }
    public int HomeCountryID { get { return _homeCountryID; } set { _homeCountryID = value; } }
    public int GuestCountryID { get { return _guestCountryID; } set { _guestCountryID = value; } }
    public eMatchType MatchType { get { return _matchType; } set { _matchType = value; } }
    public Scores Score { get { return _score; } set { _score = value; } }
    public Scores PenaltyScore { get { return _penaltyScore; } set { _penaltyScore = value; } }
    public string Date { get { return _date; } set { _date = value; } }

    /// <summary>
    /// Writes onto the caller's element and returns that same element. SetAttribute replaces any
    /// attribute already present under the same name.
    /// </summary>
    public XmlElement ToXml(XmlElement el)
    {
        el.SetAttribute("ID", _id.ToString());
        el.SetAttribute("HomeKitType", _homeKit.Type.ToString());
        el.SetAttribute("HomeMainColor", NGUIText.EncodeColor32(_homeKit.PrimaryColor));
        el.SetAttribute("HomeDecorColor", NGUIText.EncodeColor32(_homeKit.SecondaryColor));
        // This repeats the constructor's VIP check, so the third colour is written exactly when
        // the reader will look for it.
        if (_homeKit.Type >= GlobalVars.FirstVipShirtID)
        {
            el.SetAttribute("HomeDecorColor2", NGUIText.EncodeColor32(_homeKit.ThirdColor));
        }
        el.SetAttribute("HomeTeamName", _homeTeamName);
        el.SetAttribute("GuestKitType", _guestKit.Type.ToString());
        el.SetAttribute("GuestMainColor", NGUIText.EncodeColor32(_guestKit.PrimaryColor));
        el.SetAttribute("GuestDecorColor", NGUIText.EncodeColor32(_guestKit.SecondaryColor));
        if (_guestKit.Type >= GlobalVars.FirstVipShirtID)
        {
            el.SetAttribute("GuestDecorColor2", NGUIText.EncodeColor32(_guestKit.ThirdColor));
        }
        el.SetAttribute("GuestTeamName", _guestTeamName);
        el.SetAttribute("HomeCountryID", _homeCountryID.ToString());
        el.SetAttribute("GuestCountryID", _guestCountryID.ToString());
        // ToString gives the enum member name, which Enum.Parse in the XML constructor turns back
        // into the value.
        el.SetAttribute("MatchType", _matchType.ToString());
        el.SetAttribute("HomeScore", _score.Home.ToString());
        el.SetAttribute("GuestScore", _score.Guest.ToString());
        el.SetAttribute("HomePenaltyScore", _penaltyScore.Home.ToString());
        el.SetAttribute("GuestPenaltyScore", _penaltyScore.Guest.ToString());
        el.SetAttribute("Date", _date);
        return el;
    }
}
