/*
 * Holds the alliance rules read from a YAML mapping: name and motto limits, prices, the required
 * building level, the default logo, per-level member and point caps, and dependency entries. The
 * constructor sets the numeric fields to -1 so that values never loaded can be told apart.
 * InitFromYaml then overwrites them in one pass, using int.Parse, which throws on non-numeric
 * text. MaxMembers and MaxPoints read the per-level tables built from the Progress sequence.
 */
using System.Collections.Generic;
using Mobile11x11;
using Selravex;
using Selravex.Yaml;
using UnityEngine;

public class AllianceParameters
{    
    /// <summary>
    /// Both tables are keyed by alliance level and filled only from the Progress entries.
    /// </summary>
    Dictionary<int, int> _maxMembers;
    Dictionary<int, int> _maxPoints;

    public AllianceParameters()
    {
        TitleMaxLength       = -1;
        TitleMinLength       = -1;
        MottoLength          = -1;
        CreateBoosterPrice   = -1;
        GuildBuildingLevel   = -1;
        AdsBoosterPrice      = -1;
        Dependencies         = new List<Dependency>();
        _maxMembers          = new Dictionary<int, int>();
        _maxPoints           = new Dictionary<int, int>();
    }

    public int TitleMaxLength       { get; private set; }
    public int TitleMinLength       { get; private set; }
    public int MottoLength          { get; private set; }
    public int CreateBoosterPrice   { get; private set; }
    public int GuildBuildingLevel   { get; private set; }
    public int LogoDefaultType            { get; private set; }
    public Color LogoDefaultBackgroundColor { get; private set; }
    public Color LogoDefaultFirstColor      { get; private set; }
    public Color LogoDefaultSecondColor     { get; private set; }
    public int AdsBoosterPrice      { get; private set; }    
    public List<Dependency> Dependencies { get; private set; }

    /// <summary>
    /// A level missing from Progress yields 0 instead of throwing; for example, with levels 1 to 5
    /// configured, MaxMembers(6) returns 0.
    /// </summary>
    public int MaxMembers(int level)
    {
        if (_maxMembers.ContainsKey(level))
            return _maxMembers[level];

        return 0;
    }

    public int MaxPoints(int level)
    {
        if (_maxPoints.ContainsKey(level))
            return _maxPoints[level];

        return 0;
    }

    public void InitFromYaml(Mapping param)
    {
        TitleMaxLength = int.Parse((param.GetText("TitleMaxLength")).text);
        TitleMinLength = int.Parse((param.GetText("TitleMinLength")).text); 
        MottoLength = int.Parse((param.GetText("MottoLength")).text);
        CreateBoosterPrice = int.Parse((param.GetText("BoosterPrice")).text);
        GuildBuildingLevel = int.Parse((param.GetText("BuildingLevel")).text);

        Sequence progSeq = param.GetSequence("Progress");
        foreach (Mapping v in progSeq)
        {
            // If a level appears twice in Progress, the later entry overwrites the earlier one.
            int level = int.Parse((v.GetText("Level")).text);
            _maxMembers[level] = int.Parse((v.GetText("MaxNumberOfMembers")).text);
            _maxPoints[level] = int.Parse((v.GetText("MaxPoints")).text);
        }

        Mapping adsMap = param.GetMapping("Ads");
        AdsBoosterPrice = int.Parse((adsMap.GetText("Price")).text);

        Mapping logoMap = param.GetMapping("Logo");
        LogoDefaultType = int.Parse((logoMap.GetText("Type")).text);
        // Colors are stored in YAML as integers and converted with SelravexUtils.IntToColor.
        LogoDefaultBackgroundColor = SelravexUtils.IntToColor(int.Parse((logoMap.GetText("BackgroundColor")).text));
        LogoDefaultFirstColor = SelravexUtils.IntToColor(int.Parse((logoMap.GetText("FirstColor")).text));
        LogoDefaultSecondColor = SelravexUtils.IntToColor(int.Parse((logoMap.GetText("SecondColor")).text));

        // Dependencies are appended without clearing the list, whereas the level tables are
        // overwritten key by key.
        Sequence depSeq = param.GetSequence("Dependencies");
        foreach (Mapping depMap in depSeq)
        {
            Dependency dep = new Dependency(depMap);
            Dependencies.Add(dep);
        }

    }

    /// <summary>
    /// Lists only four values, each on its own line; the motto limit is labelled SloganLength.
    /// </summary>
    override public string ToString()
    {
        string s = string.Empty;

        s += "\nTitleMaxLength =" + TitleMaxLength;
        s += "\nSloganLength =" + MottoLength;
        s += "\nCreateBoosterPrice =" + CreateBoosterPrice;
        s += "\nGuildBuildingLevel =" + GuildBuildingLevel;

        // base.ToString() supplies the type name ahead of the values.
        return base.ToString() + s;
    }
}
