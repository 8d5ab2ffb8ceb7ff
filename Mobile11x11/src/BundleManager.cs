/*
 * Parses bundle dependencies from a YAML string. CheckBundle then asks the asset downloader for
 * each bundle whose dependency currently holds and is not already present. InitFromParameters must
 * run before CheckBundle, because it creates the list that CheckBundle iterates.
 * TottalCountLoadBundle counts the dependencies that passed on the last check, including bundles
 * that were already downloaded.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Mobile11x11;
using Selravex;
using Selravex.Yaml;

public class BundleManager : Singleton<BundleManager>
{
    private List<BundleDependency> _dependencies;

    public BundleManager()
    {
    }

    public void InitFromParameters(string initParams)
    {
        Debug.Log(initParams);

        // Each call replaces the previous list rather than adding to it.
        _dependencies = new List<BundleDependency>();

        YamlDocumentSelravex doc = YamlDocumentSelravex.FromYamlContent(initParams);

        Mapping root = doc.GetRoot(0);

        // The key is read with this exact spelling, so the YAML must spell it the same way.
        Node dependecies = root.GetNode("BundleDependecies");

        foreach (Mapping mapping in dependecies)
        {
            BundleDependency dependency = null;
            string type = mapping.GetText("Type").text;

            // Enum.Parse throws on an unknown Type name. The exception escapes this method and
            // leaves the list partly filled.
            eBundleDependencyType autoDep = (eBundleDependencyType)Enum.Parse(typeof(eBundleDependencyType), type);
            string bundle = mapping.GetText("BundleName").text;

            switch (autoDep)
            {
                case eBundleDependencyType.Building:
                    eBuildingType building = (eBuildingType)Enum.Parse(typeof(eBuildingType), mapping.GetText("BuildingType").text);
                    // int.Parse throws if BuildingLevel is not an integer.
                    int level = int.Parse(mapping.GetText("BuildingLevel").text);
                    dependency = new BuildingDependency(bundle, building, level);        
                break;
                case eBundleDependencyType.GameState:
                    eGameState state = (eGameState)Enum.Parse(typeof(eGameState), mapping.GetText("State").text);
                    dependency = new GameStateDependency(bundle, state);
                break;
            }

            // A Type that parses but has no case above leaves dependency null, and that entry is
            // skipped.
            if(dependency != null)
                _dependencies.Add(dependency);
        }
    }

    public int TottalCountLoadBundle{ get; private set; }

    public void CheckBundle()
    {
        // The count is reset here, so it reflects only this pass. For example, two passing
        // dependencies give 2 even if both bundles are already loaded.
        TottalCountLoadBundle = 0;
        foreach (BundleDependency d in _dependencies)
        {
            if (d.Check())
            {
                AddToQueue(d);
                TottalCountLoadBundle++;
            }
        }
    }

    public void AddToQueue(BundleDependency d)
    {
        Debug.Log("BundleManager: AddToQueue");

        bool loadedGoal = MonoBehaviourSingleton<SelravexAssetDownloader>.Instance.HasAssetBundle(d.BundleName);

        
        // A load is started only when the downloader reports that it does not yet have the bundle.
        if (loadedGoal == false)
        {
            MonoBehaviourSingleton<SelravexAssetDownloader>.Instance.LoadByName(d.BundleName);
        }
    }
}
