/*
 * Loads manager progression settings from YAML text. Each mapping under the root's Levels sequence
 * becomes a ManagerLevelParm, and the Locks mapping supplies the levels needed for PVP,
 * Championship and PVP tournament. InitFromString must run before the lookups, because they search
 * the parsed list by level. The current-level lookup takes its level from the global game state.
 */
using UnityEngine;
using System.Collections.Generic;
using Selravex.Yaml;

public class ManagerProgress
{
    protected List<ManagerLevelParm> mManagerLevels =new List<ManagerLevelParm>();
    protected Mapping _locks;
    protected int _pvpLevel;
    protected int _championshipLevel;
    protected int _pvpTournamentLevel;
    public int PVPLevel
    {
        get { return _pvpLevel; }
    }
    public int ChampionshipLevel
    {
        get { return _championshipLevel; }
    }
    public int PVPTournamentLevel
    {
        get { return _pvpTournamentLevel; }
    }
    public void InitFromString(string str)
    {
        // Clearing first means a repeated call replaces the level list instead of adding to it.
        // The three lock levels are not reset, so a key missing from new text keeps its earlier
        // value, or 0 if it was never set.
        mManagerLevels.Clear();
        YamlDocumentSelravex configDoc = YamlDocumentSelravex.FromYamlContent(str);
        Sequence sq = configDoc.GetRoot(0).GetSequence("Levels");
        foreach (Mapping node in sq)
        {
            ManagerLevelParm mlp = new ManagerLevelParm(node);
            mManagerLevels.Add(mlp);
        }
        _locks = configDoc.GetRoot(0).GetMapping("Locks");
        Scalar mapNode = _locks.GetText("PVP");
        if (mapNode != null)
        {
            _pvpLevel = int.Parse(mapNode.text);
        }

        mapNode = _locks.GetText("Championship");
        if (mapNode != null)
        {
            _championshipLevel = int.Parse(mapNode.text);
        }
        mapNode = _locks.GetText("PVP_Tournament");
        if (mapNode != null)
        {
            _pvpTournamentLevel = int.Parse(mapNode.text);
        }
    }
    public ManagerLevelParm GetCurrentManagerLevelParm()
    {
        return GetManagerLevelParm(Singleton<Mobile11x11.Globals>.Instance.State.ManagerLevel);
    }
    public ManagerLevelParm GetManagerLevelParm(int level)
    {
        // Returns the first entry whose Level matches, or null when none does.
        return mManagerLevels.Find(delegate (ManagerLevelParm ts) { return ts.Level == level; });

    }
}
