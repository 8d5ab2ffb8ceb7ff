// The maker's asset loader: every asset is loaded by its path under Assets/ through
// UnityEngine.Resources; the bundle name is kept for the callers' sake (the bundles' assets ship
// with the program).
using UnityEngine;

public static class GlobalLoad
{
    public static T Get<T>(string path, string bundle = "") where T : Object
    {
        return Resources.Load<T>(path);
    }

    public static Object GetObject(string path, string bundle)
    {
        return Resources.Load(path, typeof(Object));
    }

    /// <summary>
    /// The text of the file at path, or an empty string when there is none.
    /// </summary>
    public static string GetText(GlobalPaths.Path path, string bundle)
    {
        TextAsset asset = Get<TextAsset>(path.ToString(), bundle);
        return asset != null ? asset.text : string.Empty;
    }
}
